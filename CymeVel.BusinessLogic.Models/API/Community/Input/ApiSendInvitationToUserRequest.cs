/*
 * Request body with the int id of the user to invite and the invitation text; unlike most models
 * here it does not derive from BaseModel.
 */
using Newtonsoft.Json;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Community.Input
{
    [ExcludeFromCoverage]
    public class ApiSendInvitationToUserRequest
    {
        [JsonProperty(PropertyName = "userId")]
        public int UserId { get; set; }

        [JsonProperty(PropertyName = "invitationText")]
        public string InvitationText { get; set; }
    }
}
