using Newtonsoft.Json;
using System.Collections.Generic;

namespace CymeVel.BusinessLogic.Models.API.ScrubChat.Output
{
    /// <summary>
    /// The podcast page payload holds tab and page headings, a description, and the seasons, which
    /// each carry their own podcasts.
    /// </summary>
    public class PodcastListResponse
    {
        /// <summary>
        /// The tab header
        /// </summary>
        [JsonProperty(PropertyName = "tabHeader")]
        public string TabHeader { get; set; }

        /// <summary>
        /// The header
        /// </summary>
        [JsonProperty(PropertyName = "header")]
        public string Header { get; set; }

        /// <summary>
        /// The description
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// The seasons
        /// </summary>
        [JsonProperty(PropertyName = "seasons")]
        public IList<ApiScrubChatSeasonResponse> Seasons { get; set; }
    }
}
