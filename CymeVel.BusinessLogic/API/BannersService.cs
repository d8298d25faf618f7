/*
 * Fetches the banner list with one GET to BaseUrl plus /mobile/banners/list and returns the
 * deserialized list as the client produces it, with no caching or filtering.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Banners.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class BannersService : BaseAPIService, IBannersService
    {
        private readonly INetworkClient networkClient;

        public BannersService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        public IList<Banner> GetBanners()
        {
            return networkClient.Get<IList<Banner>>($"{BaseUrl}/mobile/banners/list");
        }
    }
}
