namespace CymeVel.BusinessLogic.Models.API.ScrubChat.Output
{
    /// <summary>
    /// Whether a podcast can be played yet.
    /// </summary>
    public enum PodcastStatus
    {
        ComingSoon,
        Pronto
    }
}
