using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Input
{
    /// <summary>
    /// An avatar upload. Content holds the image as a base64 string, and Length is sent as given,
    /// with nothing checking it against the content.
    /// </summary>
    [ExcludeFromCoverage]
    public class AvatarInfo : BaseModel
    {
        /// <summary>
        /// The avatar as base64 string
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }

        /// <summary>
        /// E.g. image/png
        /// </summary>
        [JsonProperty(PropertyName = "contentType")]
        public string ContentType { get; set; }

        /// <summary>
        /// The file name
        /// </summary>
        [JsonProperty(PropertyName = "fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// The length
        /// </summary>
        [JsonProperty(PropertyName = "length")]
        public int Length { get; set; }
    }
}
