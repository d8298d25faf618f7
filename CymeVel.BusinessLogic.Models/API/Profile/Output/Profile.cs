using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// A full user profile made of basic, additional and privacy parts. FullName and
    /// CompletenessPercentage are computed and not read from JSON.
    /// </summary>
    [ExcludeFromCoverage]
    public class Profile : BaseModel
    {
        /// <summary>
        /// The user additional info
        /// </summary>
        [JsonProperty(PropertyName = "additionalInfo")]
        public AdditionalInfo AdditionalInfo { get; set; }

        /// <summary>
        /// The user basic info
        /// </summary>
        [JsonProperty(PropertyName = "basicInfo")]
        public BasicInfo BasicInfo { get; set; }

        /// <summary>
        /// The profile completeness
        /// </summary>
        [JsonProperty(PropertyName = "completeness")]
        public int Completeness { get; set; }

        /// <summary>
        /// The completeness percentage (convenient way to get a percentage)
        /// </summary>
        public double CompletenessPercentage => Completeness / 100d;

        /// <summary>
        /// The user first name
        /// </summary>
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// The user full name
        /// </summary>
        public string FullName => $"{FirstName} {LastName}";

        /// <summary>
        /// Teh user id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// The user last name
        /// </summary>
        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// The user mail
        /// </summary>
        [JsonProperty(PropertyName = "mail")]
        public string Mail { get; set; }

        /// <summary>
        /// The user privacy
        /// </summary>
        [JsonProperty(PropertyName = "privacyInfo")]
        public PrivacyInfo PrivacyInfo { get; set; }
    }
}
