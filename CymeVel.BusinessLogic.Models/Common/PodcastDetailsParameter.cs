namespace CymeVel.BusinessLogic.Models.Common
{
    /// <summary>
    /// Podcast details param
    /// </summary>
    public class PodcastDetailsParameter
    {
        /// <summary>
        /// The season number
        /// </summary>
        public int SeasonNumber { get; set; }

        /// <summary>
        /// The episode number
        /// </summary>
        public int EpisodeNumber { get; set; }
    }
}
