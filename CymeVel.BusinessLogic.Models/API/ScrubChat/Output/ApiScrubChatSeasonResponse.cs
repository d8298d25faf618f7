using Newtonsoft.Json;
using System.Collections.Generic;

namespace CymeVel.BusinessLogic.Models.API.ScrubChat.Output
{
    /// <summary>
    /// One season as received from the service. Each JSON name maps to a property, and the list of
    /// podcasts belongs to this season.
    /// </summary>
    public class ApiScrubChatSeasonResponse
    {
        /// <summary>
        /// The season header
        /// </summary>
        [JsonProperty(PropertyName = "header")]
        public string Header { get; set; }

        /// <summary>
        /// The season number
        /// </summary>
        [JsonProperty(PropertyName = "seasonNumber")]
        public int SeasonNumber { get; set; }

        /// <summary>
        /// Wethe the season is expanded
        /// </summary>
        [JsonProperty(PropertyName = "expanded")]
        public bool Expanded { get; set; }

        /// <summary>
        /// The podcasts in the season
        /// </summary>
        [JsonProperty(PropertyName = "podcasts")]
        public IList<Podcast> Podcasts { get; set; }
    }
}
