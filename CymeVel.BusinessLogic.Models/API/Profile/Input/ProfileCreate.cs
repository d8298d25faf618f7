using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Input
{
    /// <summary>
    /// Last registration step: the profile with its password and privacy choices and the chosen
    /// interests. The password travels in PrivacyInfo.CurrentPassword.
    /// </summary>
    [ExcludeFromCoverage]
    public class ProfileCreate : Profile
    {
        [JsonProperty(PropertyName = "privacyInfo")]
        public PrivacyInfo PrivacyInfo { get; set; }

        [JsonProperty(PropertyName = "additionalInfo")]
        public AdditionalInfo AdditionalInfo { get; set; }
    }
}
