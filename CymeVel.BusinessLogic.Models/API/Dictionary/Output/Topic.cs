using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Dictionary.Output
{
    /// <summary>
    /// A contact topic; its Id is sent with the message.
    /// </summary>
    [ExcludeFromCoverage]
    public class Topic : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
