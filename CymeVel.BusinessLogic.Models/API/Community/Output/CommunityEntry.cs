/*
 * One community entry as JSON: an action string, an image URL, a name and an int priority. Nothing
 * in this class orders entries by priority.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Community.Output
{
    [ExcludeFromCoverage]
    public class CommunityEntry : BaseModel
    {
        [JsonProperty(PropertyName = "action")]
        public string Action { get; set; }

        [JsonProperty(PropertyName = "image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "priority")]
        public int Priority { get; set; }
    }
}
