using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Dictionary.Output
{
    /// <summary>
    /// An interest; the string Id is what profiles store.
    /// </summary>
    [ExcludeFromCoverage]
    public class Interest : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
