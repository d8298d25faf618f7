using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Input
{
    /// <summary>
    /// Profile update: the names, the mail and the basic details of the profile with the given id.
    /// </summary>
    [ExcludeFromCoverage]
    public class Profile : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "mail")]
        public string Mail { get; set; }

        [JsonProperty(PropertyName = "basicInfo")]
        public BasicInfo BasicInfo { get; set; }
    }
}
