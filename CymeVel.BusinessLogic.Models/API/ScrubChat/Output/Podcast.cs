using Newtonsoft.Json;
using System;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.Common;

namespace CymeVel.BusinessLogic.Models.API.ScrubChat.Output
{
    /// <summary>
    /// Properties marked JsonProperty without a name bind by their own names. Url and the computed
    /// properties are not mapped to any JSON field.
    /// </summary>
    [ExcludeFromCoverage]
    public class Podcast
    {
        /// <summary>
        /// The podcast title
        /// </summary>
        [JsonProperty]
        public string Title { get; set; }

        /// <summary>
        /// The podcast description
        /// </summary>
        [JsonProperty]
        public string Description { get; set; }

        /// <summary>
        /// The podcast presenter name
        /// </summary>
        [JsonProperty]
        public string PresenterName { get; set; }

        /// <summary>
        /// The podcast season number
        /// </summary>
        [JsonProperty]
        public int SeasonNumber { get; set; }

        /// <summary>
        /// The podcast episode number
        /// </summary>
        [JsonProperty]
        public int EpisodeNumber { get; set; }

        /// <summary>
        /// The podcast video id
        /// </summary>
        [JsonProperty]
        public string VideoId { get; set; }

        /// <summary>
        /// The podcast status
        /// </summary>
        [JsonProperty]
        public PodcastStatus Status { get; set; }

        /// <summary>
        /// The presenter id
        /// </summary>
        [JsonProperty]
        public int PresenterId { get; set; }

        /// <summary>
        /// The presenter
        /// </summary>
        [JsonProperty]
        public Presenter Presenter { get; set; }

        /// <summary>
        /// The video url
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The episode title
        /// </summary>
        [JsonProperty]
        public string EpisodeTitle { get; set; }

        /// <summary>
        /// The part of the title before the first dash
        /// </summary>
        public string TitleOnly => Title.Split('-')[0].Trim();

        /// <summary>
        /// The interview prefix text
        /// </summary>
        public string InterviewWith => $"- interview with ";

        /// <summary>
        /// Used to display season
        /// </summary>
        public string SeasonAndEpisodeCode => $"S{SeasonNumber}E{EpisodeNumber}";

        /// <summary>
        /// The Podcast title for the playing page
        /// </summary>
        [JsonProperty]
        public string PlayTitle { get; set; }

        /// <summary>
        /// Whether the podcast is expanded
        /// </summary>
        [JsonProperty]
        public bool Expanded { get; set; }
    }
}
