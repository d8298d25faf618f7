/*
 * Holds four string values that Json.NET reads and writes under keys that are full web addresses
 * rather than plain identifiers. Each property maps to exactly one such key.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output
{
    [ExcludeFromCoverage]
    public class Collaborators : BaseModel
    {
        /// <summary>
        /// Only the attribute string decides which JSON value lands here, so a property can be
        /// renamed freely, but an edited key no longer matches the payload.
        /// </summary>
        [JsonProperty(PropertyName = "https://www.aaha.org/")]
        public string Aaha { get; set; }

        [JsonProperty(PropertyName = "http://www.aavmc.org/")]
        public string Aavmc { get; set; }

        [JsonProperty(PropertyName = "http://www.aaep.org/")]
        public string Aaep { get; set; }

        [JsonProperty(PropertyName = "http://www.aabp.org/")]
        public string Aabp { get; set; }
    }
}
