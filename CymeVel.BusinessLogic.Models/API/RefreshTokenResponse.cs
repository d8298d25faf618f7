using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API
{
    /// <summary>
    /// Result of a token refresh. Token and Succeeded map to JSON names. ErrorMessage has no
    /// attribute, so it binds by its own name.
    /// </summary>
    [ExcludeFromCoverage]
    public class RefreshTokenResponse : BaseModel
    {
        /// <summary>
        /// The refreshed token
        /// </summary>
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        /// <summary>
        /// Equals true if refresh succeeded
        /// Equals false otherwise
        /// </summary>
        [JsonProperty(PropertyName = "succeeded")]
        public bool Succeeded { get; set; }

        /// <summary>
        /// Contains the error message if the refresh process failed
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
