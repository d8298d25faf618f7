/*
 * Fetches the podcast list and the main menu list for the chat section from two /api2 endpoints
 * through the injected network client.
 */
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.ScrubChat.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class ScrubChatService : BaseAPIService, IScrubChatService
    {
        private readonly INetworkClient networkClient;

        public ScrubChatService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// Returns the response wrapper type as it comes from the network client.
        /// </summary>
        public PodcastListResponse GetPodcasts()
        {
            string uri = $"{BaseUrl}/api2/srubchat/podcasts";
            return networkClient.Get<PodcastListResponse>(uri);
        }

        /// <summary>
        /// Returns the main menu items wrapped in their response type, with no filtering here.
        /// </summary>
        public ScrubChatMainMenuListResponse GetScrubChatMainMenuList()
        {
            string uri = $"{BaseUrl}/api2/srubchat/list";
            return networkClient.Get<ScrubChatMainMenuListResponse>(uri);
        }
    }
}
