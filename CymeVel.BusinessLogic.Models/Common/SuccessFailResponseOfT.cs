using Newtonsoft.Json;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.Common
{
    /// <summary>
    /// Represents a type for API responses with information on whether the operation succeeded or not
    /// </summary>
    [ExcludeFromCoverage]
    public class SuccessFailResponse<T>
    {
        /// <summary>
        /// Whether the operation succeeded or not
        /// </summary>
        [JsonProperty(PropertyName = "isSuccess")]
        public bool IsSuccess { get; set; }

        /// <summary>
        /// The response message
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Whether the response should be shown
        /// </summary>
        [JsonProperty(PropertyName = "showMessage")]
        public bool ShowMessage { get; set; }

        /// <summary>
        /// The object to be sent to the response
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public T Data { get; set; }
    }
}
