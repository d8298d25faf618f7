using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// Profile basics as received. Unlike the input model, the school and educational level arrive
    /// here as display strings, not ids.
    /// </summary>
    [ExcludeFromCoverage]
    public class BasicInfo : BaseModel
    {
        /// <summary>
        /// The user avatar url
        /// </summary>
        [JsonProperty(PropertyName = "avatar")]
        public string AvatarUrl { get; set; }

        /// <summary>
        /// The user city
        /// </summary>
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        /// <summary>
        /// The user educational level
        /// </summary>
        [JsonProperty(PropertyName = "educationalLevel")]
        public string EducationalLevel { get; set; }

        /// <summary>
        /// The user graduation year
        /// </summary>
        [JsonProperty(PropertyName = "graduationYear")]
        public int GraduationYear { get; set; }

        /// <summary>
        /// The user school
        /// </summary>
        [JsonProperty(PropertyName = "school")]
        public string School { get; set; }

        /// <summary>
        /// The user school mail
        /// </summary>
        [JsonProperty(PropertyName = "schoolMail")]
        public string SchoolMail { get; set; }

        /// <summary>
        /// The user state
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        /// <summary>
        /// The user zip code
        /// </summary>
        [JsonProperty(PropertyName = "zipCode")]
        public string ZipCode { get; set; }
    }
}
