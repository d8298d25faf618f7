/*
 * Reads the scrub chat podcasts and main menu list, on top of the shared API contract.
 */
using CymeVel.BusinessLogic.Models.API.ScrubChat.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IScrubChatService : IBaseAPIService
    {
        PodcastListResponse GetPodcasts();

        ScrubChatMainMenuListResponse GetScrubChatMainMenuList();
    }
}
