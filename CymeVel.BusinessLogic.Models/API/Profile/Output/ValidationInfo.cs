using Newtonsoft.Json;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// Validation info
    /// </summary>
    [ExcludeFromCoverage]
    public class ValidationInfo : BaseModel
    {
        /// <summary>
        /// The list of errors
        /// </summary>
        [JsonProperty(PropertyName = "listOfErrors")]
        public IDictionary<string, string> Errors { get; set; }

        /// <summary>
        /// Whether the profile is valid
        /// </summary>
        [JsonProperty(PropertyName = "valid")]
        public bool IsValid { get; set; }
    }
}
