/*
 * A plain JSON-bound model with two string properties and no logic; Newtonsoft fills it by the key
 * names given.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output
{
    /// <summary>
    /// Text of the about-us page.
    /// </summary>
    [ExcludeFromCoverage]
    public class WhoWeAreContent : BaseModel
    {
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Content is kept as a single raw string.
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }
    }
}
