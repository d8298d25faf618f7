/*
 * Holds one string, which Newtonsoft.Json reads and writes under the JSON key "token".
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API
{
    [ExcludeFromCoverage]
    public class ApiRefreshTokenRequest : BaseModel
    {
        /// <summary>
        /// The token
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }
    }
}
