/*
 * This card model is shared by scholarships and externships, which derive from it without adding
 * fields. Newtonsoft fills every property from the key named in its attribute. It carries two
 * action pairs, Action/ActionText and HomeAction/HomeActionText, plus a flag for the learn-more
 * button.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Opportunities.Output
{
    /// <summary>
    /// A scholarship or externship card. Type and IsExpanded are set by the app, not sent by the server.
    /// </summary>
    [ExcludeFromCoverage]
    public class Opportunity : BaseModel
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "content")]
        public string Content { get; set; }

        [JsonProperty(PropertyName = "eligibility")]
        public string Eligibility { get; set; }

        [JsonProperty(PropertyName = "imageUrl")]
        public string ImageUrl { get; set; }

        [JsonProperty(PropertyName = "action")]
        public string Action { get; set; }

        [JsonProperty(PropertyName = "actionText")]
        public string ActionText { get; set; }

        [JsonProperty(PropertyName = "homeAction")]
        public string HomeAction { get; set; }

        [JsonProperty(PropertyName = "homeActionText")]
        public string HomeActionText { get; set; }

        /// <summary>
        /// Defaults to false when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "hideLearnMoreButton")]
        public bool HideLearnMoreButton { get; set; }

        /// <summary>
        /// Although the app sets Type and IsExpanded, both still carry JsonProperty names, so they
        /// are written out whenever the model is serialized.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "isExpanded")]
        public bool IsExpanded { get; set; }
    }
}
