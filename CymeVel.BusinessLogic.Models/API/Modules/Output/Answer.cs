using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Modules.Output
{
    /// <summary>
    /// One answer of a quiz question. Percentage is the share of users who chose it, from 0 to 1.
    /// </summary>
    [ExcludeFromCoverage]
    public class Answer : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "percentage")]
        public double Percentage { get; set; }
    }
}
