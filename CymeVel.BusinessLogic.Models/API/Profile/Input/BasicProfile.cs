using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Input
{
    /// <summary>
    /// Registration basics. The mail and its confirmation are sent as two separate fields, and no
    /// comparison between them is made in this model.
    /// </summary>
    [ExcludeFromCoverage]
    public class BasicProfile : BaseModel
    {
        /// <summary>
        /// The educational level id
        /// </summary>
        [JsonProperty(PropertyName = "educationalLevelId")]
        public int EducationalLevelId { get; set; }

        /// <summary>
        /// The mail of the school
        /// </summary>
        [JsonProperty(PropertyName = "eduEmail")]
        public string EduMail { get; set; }

        /// <summary>
        /// The mail address
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Mail { get; set; }

        /// <summary>
        /// The mail confirmation
        /// </summary>
        [JsonProperty(PropertyName = "confirmEmail")]
        public string MailConfirmation { get; set; }

        /// <summary>
        /// The school id
        /// </summary>
        [JsonProperty(PropertyName = "school")]
        public int SchoolId { get; set; }

        /// <summary>
        /// The school name
        /// </summary>
        [JsonProperty(PropertyName = "schoolName")]
        public string SchoolName { get; set; }
    }
}
