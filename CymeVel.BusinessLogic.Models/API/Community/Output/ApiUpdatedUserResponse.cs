/*
 * Reply carrying a user's connection flag and invitation status, the status being an enum value.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Enums;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Community.Output
{
    [ExcludeFromCoverage]
    public class ApiUpdatedUserResponse
    {
        [JsonProperty(PropertyName = "isConnected")]
        public bool IsConnected { get; set; }

        [JsonProperty(PropertyName = "invitationStatus")]
        public InvitationStatus InvitationStatus { get; set; }
    }
}
