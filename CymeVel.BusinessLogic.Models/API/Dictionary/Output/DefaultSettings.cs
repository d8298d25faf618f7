/*
 * Holds five separate flags read from JSON; each stays false when its key is absent, because a
 * bool property starts at false.
 */
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Dictionary.Output
{
    /// <summary>
    /// Initial state of the privacy choices on the last registration step.
    /// </summary>
    [ExcludeFromCoverage]
    public class DefaultSettings : BaseModel
    {
        [JsonProperty(PropertyName = "allowPublic")]
        public bool AllowPublic { get; set; }

        [JsonProperty(PropertyName = "optCommunity")]
        public bool OptCommunity { get; set; }

        [JsonProperty(PropertyName = "allowCymeVel")]
        public bool AllowCymeVel { get; set; }

        /// <summary>
        /// No rule here links one flag to another, so any combination can arrive.
        /// </summary>
        [JsonProperty(PropertyName = "allowObdarel")]
        public bool AllowObdarel { get; set; }

        [JsonProperty(PropertyName = "allowSeeFriends")]
        public bool AllowSeeFriends { get; set; }
    }
}
