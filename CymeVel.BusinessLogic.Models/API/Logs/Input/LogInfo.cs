using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Logs.Input
{
    /// <summary>
    /// A client error sent to the server log.
    /// </summary>
    [ExcludeFromCoverage]
    public class LogInfo : BaseModel
    {
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        [JsonProperty(PropertyName = "stackTrace")]
        public string StackTrace { get; set; }
    }
}
