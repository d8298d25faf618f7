/*
 * One course module as JSON: id, completion flag, name, order, presenter name and id, a rating,
 * scenario and transcript text, and a video URL.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Courses.Output
{
    [ExcludeFromCoverage]
    public class Module : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "completed")]
        public bool IsCompleted { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "order")]
        public int Order { get; set; }

        /// <summary>
        /// Presenter binds to presentedBy and IsCompleted binds to completed, so for these members
        /// the property names differ from the JSON keys.
        /// </summary>
        [JsonProperty(PropertyName = "presentedBy")]
        public string Presenter { get; set; }

        [JsonProperty(PropertyName = "presenterId")]
        public int PresenterId { get; set; }

        /// <summary>
        /// Rating is a double, so a fractional value such as 4.5 passes through without rounding.
        /// </summary>
        [JsonProperty(PropertyName = "rating")]
        public double Rating { get; set; }

        [JsonProperty(PropertyName = "scenario")]
        public string Scenario { get; set; }

        [JsonProperty(PropertyName = "transcript")]
        public string Transcript { get; set; }

        [JsonProperty(PropertyName = "videoUrl")]
        public string VideoUrl { get; set; }
    }
}
