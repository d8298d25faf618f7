using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Dictionary.Output
{
    /// <summary>
    /// An area of expertise; the string Id is what profiles store and what the specialty filter checks.
    /// </summary>
    [ExcludeFromCoverage]
    public class Expertise : BaseModel
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
