using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.BusinessLogic.Models.Enums;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Profile.Output
{
    /// <summary>
    /// The extra profile details as read from the service. Interests and JobDescriptions are
    /// computed from other fields and are not read from JSON.
    /// </summary>
    [ExcludeFromCoverage]
    public class AdditionalInfo : BaseModel
    {
        /// <summary>
        /// The user badges
        /// </summary>
        [JsonProperty(PropertyName = "badges")]
        public IList<string> Badges { get; set; }

        /// <summary>
        /// The user expertises
        /// </summary>
        [JsonProperty(PropertyName = "expertise")]
        public IList<string> Expertises { get; set; }

        /// <summary>
        /// The user interests
        /// </summary>
        public IList<string> Interests
        {
            // A new list is built on every read, so changes made to the returned list are lost.
            get
            {
                // The primary interest comes first, then the others in their stored order. For
                // example, "Surgery" with ["Equine"] gives ["Surgery", "Equine"].
                List<string> tempInterests = new List<string>();

                // Add the primary interest
                if (!string.IsNullOrEmpty(PrimaryInterest))
                {
                    // A null or empty primary interest is skipped. Duplicates across the two
                    // sources are not removed.
                    tempInterests.Add(PrimaryInterest);
                }

                // Add the other interests, when the payload has them
                tempInterests.AddRange(OtherInterests ?? new List<string>());

                // Return
                return tempInterests;
            }
        }

        /// <summary>
        /// Indicated whether the user is connected to the target user
        /// </summary>
        [JsonProperty(PropertyName = "connected")]
        public bool IsConnected { get; set; }

        /// <summary>
        /// The user job descriptions
        /// </summary>
        public IList<string> JobDescriptions => (Jobs ?? new List<Job>()).Select(x => x.Description).ToList();

        /// <summary>
        /// The user jobs
        /// </summary>
        [JsonProperty(PropertyName = "jobs")]
        public IList<Job> Jobs { get; set; }

        /// <summary>
        /// The user organizations
        /// </summary>
        [JsonProperty(PropertyName = "organizations")]
        public IList<string> Organizations { get; set; }

        /// <summary>
        /// The user other interests
        /// </summary>
        [JsonProperty(PropertyName = "otherInterests")]
        public IList<string> OtherInterests { get; set; }

        /// <summary>
        /// The user primary interests
        /// </summary>
        [JsonProperty(PropertyName = "primaryInterests")]
        public string PrimaryInterest { get; set; }

        /// <summary>
        /// The user zuku code
        /// </summary>
        [JsonProperty(PropertyName = "zukuCode")]
        public string ZukuCode { get; set; }

        /// <summary>
        /// Indicates whether the user actions are enabled
        /// </summary>
        [JsonProperty(PropertyName = "userActionsEnabled")]
        public bool UserActionsEnabled { get; set; }

        /// <summary>
        /// Indicates whether the user is the invitation initiator
        /// </summary>
        [JsonProperty(PropertyName = "isInvitationInitiator")]
        public bool IsInvitationInitiator { get; set; }

        /// <summary>
        /// The state of the received/sent invitation
        /// </summary>
        [JsonProperty(PropertyName = "invitationStatus")]
        public InvitationStatus InvitationStatus { get; set; }
    }
}
