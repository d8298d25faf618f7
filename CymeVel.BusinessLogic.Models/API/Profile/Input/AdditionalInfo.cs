using Newtonsoft.Json;
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Input
{
    /// <summary>
    /// Additional details sent when updating a profile. Organizations are sent as integer ids here,
    /// while the output model holds them as strings.
    /// </summary>
    [ExcludeFromCoverage]
    public class AdditionalInfo : BaseModel
    {
        /// <summary>
        /// The user expertises
        /// </summary>
        [JsonProperty(PropertyName = "expertise")]
        public IList<string> Expertises { get; set; }

        /// <summary>
        /// The user organizations
        /// </summary>
        [JsonProperty(PropertyName = "organizations")]
        public IList<int> Organizations { get; set; }

        /// <summary>
        /// The other interests
        /// </summary>
        [JsonProperty(PropertyName = "otherInterests")]
        public IList<string> OtherInterests { get; set; }

        /// <summary>
        /// The user primary interest
        /// </summary>
        [JsonProperty(PropertyName = "primaryInterests")]
        public string PrimaryInterest { get; set; }
    }
}
