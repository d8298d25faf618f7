using Newtonsoft.Json;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// Profile validation info
    /// </summary>
    [ExcludeFromCoverage]
    public class ProfileValidationInfo : BaseModel
    {
        /// <summary>
        /// The list of errors
        /// </summary>
        [JsonProperty(PropertyName = "listOfErrors")]
        public IDictionary<string, string> Errors { get; set; }

        /// <summary>
        /// Whether the UMM User is already registered
        /// </summary>
        [JsonProperty(PropertyName = "isUmmRegistrationNeeded")]
        public bool IsUMMRegistrationRequired { get; set; }

        /// <summary>
        /// The status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public bool Status { get; set; }
    }
}
