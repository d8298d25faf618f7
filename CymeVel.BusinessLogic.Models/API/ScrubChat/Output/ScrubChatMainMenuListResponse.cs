using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CymeVel.BusinessLogic.Models.API.ScrubChat.Output
{
    /// <summary>
    /// A main menu entry. Action holds the target, ActionText holds the label, and each menu entry
    /// may carry its own list of seasons.
    /// </summary>
    public class ScrubChatMainMenuListResponse
    {
        /// <summary>
        /// The action url
        /// </summary>
        [JsonProperty(PropertyName = "action")]
        public string Action { get; set; }

        /// <summary>
        /// The action text
        /// </summary>
        [JsonProperty(PropertyName = "actionText")]
        public string ActionText { get; set; }

        /// <summary>
        /// The content
        /// </summary>
        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }

        /// <summary>
        /// The name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The seasons
        /// </summary>
        [JsonProperty(PropertyName = "seasons")]
        public IList<ApiScrubChatSeasonResponse> Seasons { get; set; }
    }
}
