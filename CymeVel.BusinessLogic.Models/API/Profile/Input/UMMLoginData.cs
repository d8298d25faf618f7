using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Input
{
    /// <summary>
    /// Credentials of an existing UMM account, sent to fetch its data for registration.
    /// </summary>
    [ExcludeFromCoverage]
    public class UMMLoginData : BaseModel
    {
        [JsonProperty(PropertyName = "login")]
        public string Login { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }
    }
}
