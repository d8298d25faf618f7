using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// Privacy and mail choices. Both password fields sit in this model, and they go out under the
    /// JSON names "confirmedPassword" and "currentPassword".
    /// </summary>
    [ExcludeFromCoverage]
    public class PrivacyInfo : BaseModel
    {
        //Whether the user allows emails from cymevel
        [JsonProperty(PropertyName = "allowMailFromCymevel")]
        public bool AllowMailsFromCymeVel { get; set; }

        //Whether the user allows emails from obdarel
        [JsonProperty(PropertyName = "allowMailFromObdarel")]
        public bool AllowMailsFromObdarel { get; set; }

        // Whether the user allows others to mail him
        [JsonProperty(PropertyName = "allowOthersToSeeMyMail")]
        public bool AllowOthersToMail { get; set; }

        //Whether the user allows others to see his friends
        [JsonProperty(PropertyName = "allowSeeFriends")]
        public bool AllowSeeFriends { get; set; }

        //The confirmed password
        [JsonProperty(PropertyName = "confirmedPassword")]
        public string ConfirmedPassword { get; set; }

        #region Update password

        /// <summary>
        /// The current user password
        /// </summary>
        [JsonProperty(PropertyName = "currentPassword")]
        public string CurrentPassword { get; set; }

        /// <summary>
        /// The new user password; null leaves the password unchanged
        /// </summary>
        [JsonProperty(PropertyName = "newPassword")]
        public string NewPassword { get; set; }
        #endregion

        /// <summary>
        /// Whether the user opted to the communitu
        /// </summary>
        [JsonProperty(PropertyName = "requestorOptCommunity")]
        public bool RequestorOptCommunity { get; set; }

        /// <summary>
        /// Whether the user allows others to connect with him 
        /// </summary>
        [JsonProperty(PropertyName = "allowOthersToConnect")]
        public bool OptCommunity { get; set; }
    }
}
