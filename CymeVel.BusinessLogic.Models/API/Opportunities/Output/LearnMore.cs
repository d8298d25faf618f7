using System;
using Newtonsoft.Json;
using CymeVel.BusinessLogic.Models.Base;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.Opportunities.Output
{
    /// <summary>
    /// Details of one opportunity program, as both learn-more calls return them: enrollment dates, the HTML contents and,
    /// once recipients are announced, a banner.
    /// </summary>
    [ExcludeFromCoverage]
    public abstract class LearnMore : BaseModel
    {
        [JsonProperty(PropertyName = "openEnrollment")]
        public DateTime OpenEnrollment { get; set; }

        [JsonProperty(PropertyName = "closedEnrollment")]
        public DateTime ClosedEnrollment { get; set; }

        [JsonProperty(PropertyName = "recipientAnnouncement")]
        public DateTime RecipientAnnouncement { get; set; }

        [JsonProperty(PropertyName = "contents")]
        public string Contents { get; set; }

        [JsonProperty(PropertyName = "enrollmentBannerVisibility")]
        public bool EnrollmentBannerVisibility { get; set; }

        [JsonProperty(PropertyName = "banner")]
        public BannerLearnMore Banner { get; set; }
    }
}
