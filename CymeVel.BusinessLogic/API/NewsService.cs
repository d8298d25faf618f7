/*
 * Fetches the list of news entries from the server through the injected network client.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.News.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class NewsService: BaseAPIService, INewsService
    {
        private readonly INetworkClient networkClient;

        public NewsService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }


        public IList<NewsEntry> GetNews()
        {
            string uri = $"{BaseUrl}/mobile/news/list";
            return networkClient.Get<IList<NewsEntry>>(uri);
        }
    }
}
