using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Input
{
    /// <summary>
    /// Basic details sent on update. The school goes out under "school" as an id, with its name
    /// sent separately under "schoolName".
    /// </summary>
    [ExcludeFromCoverage]
    public class BasicInfo : BaseModel
    {
        /// <summary>
        /// The user city
        /// </summary>
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        /// <summary>
        /// The user educational level
        /// </summary>
        [JsonProperty(PropertyName = "educationalLevel")]
        public int EducationalLevel { get; set; }

        /// <summary>
        /// The user graduation year
        /// </summary>
        [JsonProperty(PropertyName = "graduationYear")]
        public int GraduationYear { get; set; }

        /// <summary>
        /// The school id
        /// </summary>
        [JsonProperty(PropertyName = "school")]
        public int SchoolId { get; set; }

        /// <summary>
        /// The user school mail
        /// </summary>
        [JsonProperty(PropertyName = "schoolMail")]
        public string SchoolMail { get; set; }

        /// <summary>
        /// The school name
        /// </summary>
        [JsonProperty(PropertyName = "schoolName")]
        public string SchoolName { get; set; }

        /// <summary>
        /// The user state
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public string State { get; set; }

        /// <summary>
        /// The user zipcode
        /// </summary>
        [JsonProperty(PropertyName = "zipCode")]
        public string ZipCode { get; set; }
    }
}
