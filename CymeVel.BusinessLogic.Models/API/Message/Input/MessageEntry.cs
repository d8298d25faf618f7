using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Message.Input
{
    /// <summary>
    /// A contact message; Topic is the id of one of the dictionary topics.
    /// </summary>
    [ExcludeFromCoverage]
    public class MessageEntry : BaseModel
    {
        [JsonProperty(PropertyName = "body")]
        public string Body { get; set; }

        [JsonProperty(PropertyName = "topic")]
        public int Topic { get; set; }

        [JsonProperty(PropertyName = "environment")]
        public string Environment { get; set; }
    }
}
