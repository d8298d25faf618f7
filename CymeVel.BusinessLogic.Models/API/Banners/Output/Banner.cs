/*
 * Banner data as JSON: an action value, its display text, and four image URLs. Every property is a
 * plain string with no validation.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Banners.Output
{
    [ExcludeFromCoverage]
    public class Banner : BaseModel
    {
        [JsonProperty(PropertyName = "action")]
        public string Action { get; set; }

        [JsonProperty(PropertyName = "actionText")]
        public string ActionText { get; set; }

        /// <summary>
        /// The keys mix naming styles, such as camelCase actionText next to snake_case image keys.
        /// Json.NET maps by these exact attribute strings, so each one must match the payload.
        /// </summary>
        [JsonProperty(PropertyName = "background_faded_image_url")]
        public string BackgroundFadedImageUrl { get; set; }

        [JsonProperty(PropertyName = "background_image_url")]
        public string BackgroundImageUrl { get; set; }

        [JsonProperty(PropertyName = "person_image_url")]
        public string PersonImageUrl { get; set; }

        [JsonProperty(PropertyName = "title_image_url")]
        public string TitleImageUrl { get; set; }
    }
}
