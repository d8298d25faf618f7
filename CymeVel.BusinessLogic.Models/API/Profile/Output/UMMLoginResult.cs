using Newtonsoft.Json;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// Sign-in result. Note that the JSON names for the two mail flags are "optOut…" while the
    /// properties read "Accept…". Keep that mapping as it is, since the service sends these names.
    /// </summary>
    [ExcludeFromCoverage]
    public class UMMLoginResult : BaseModel
    {
        /// <summary>
        /// The terms acceptance result
        /// </summary>
        [JsonProperty(PropertyName = "optTerms")]
        public bool AcceptTerms { get; set; }

        /// <summary>
        /// The result of accepting cymevel mails
        /// </summary>
        [JsonProperty(PropertyName = "optOutCymevelEmail")]
        public bool AcceptVetVaneMails { get; set; }

        /// <summary>
        /// The result of accepting obdarel emails
        /// </summary>
        [JsonProperty(PropertyName = "optOutObdarelEmail")]
        public bool AcceptObdarelMails { get; set; }

        /// <summary>
        /// The educational level id
        /// </summary>
        [JsonProperty(PropertyName = "educationalLevelId")]
        public int EducationalLevelId { get; set; }

        /// <summary>
        /// The mail at school
        /// </summary>
        [JsonProperty(PropertyName = "eduEmail")]
        public string EduMail { get; set; }

        /// <summary>
        /// List of errors
        /// </summary>
        [JsonProperty(PropertyName = "listOfErrors")]
        public IDictionary<string, string> Errors { get; set; }

        /// <summary>
        /// First name
        /// </summary>
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Graduation
        /// </summary>
        [JsonProperty(PropertyName = "graduation")]
        public int Graduation { get; set; }

        /// <summary>
        /// Is public
        /// </summary>
        [JsonProperty(PropertyName = "optPublic")]
        public bool IsPublic { get; set; }

        /// <summary>
        /// Whether the user has been authenticated
        /// </summary>
        [JsonProperty(PropertyName = "ummAuthenticated")]
        public bool IsUMMAuthenticated { get; set; }

        /// <summary>
        /// Last name
        /// </summary>
        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Mail
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Mail { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// Primary interest id
        /// </summary>
        [JsonProperty(PropertyName = "primaryInterestId")]
        public string PrimaryInterestId { get; set; }

        /// <summary>
        /// School's id
        /// </summary>
        [JsonProperty(PropertyName = "schoolId")]
        public int SchoolId { get; set; }

        /// <summary>
        /// Secondary interests' ids
        /// </summary>
        [JsonProperty(PropertyName = "secondaryInterests")]
        public IList<string> SecondaryInterests { get; set; }

        /// <summary>
        /// The process status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public bool Status { get; set; }

        /// <summary>
        /// Whether the user opted to the commnuty module
        /// </summary>
        [JsonProperty(PropertyName = "optCommunity")]
        public bool OptCommunity { get; set; }

        /// <summary>
        /// Whether the user allows others to connect with him
        /// </summary>
        [JsonProperty(PropertyName = "allowSeeFriends")]
        public bool AllowSeeFriends { get; set; }
    }
}
