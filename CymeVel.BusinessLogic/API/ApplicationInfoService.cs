/*
 * Reads app content through the shared client: collaborators, corporate partners, presenters,
 * social media and who-we-are content. Each method makes one GET under BaseUrl and deserializes
 * the reply straight into its return type, with no caching or error handling here.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class ApplicationInfoService : BaseAPIService, IApplicationInfoService
    {
        private readonly INetworkClient networkClient;

        public ApplicationInfoService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        public Dictionary<string, string> GetCollaborators()
        {
            // Keys and values come back exactly as the server sends them, and nothing here checks
            // or changes them.
            return networkClient.Get<Dictionary<string, string>>($"{BaseUrl}/mobile/collaborations");
        }

        public Dictionary<string, string> GetCorporatePartners()
        {
            return networkClient.Get<Dictionary<string, string>>($"{BaseUrl}/mobile/corporatepartners");
        }

        public Presenter GetPresenter(int id)
        {
            // The id goes into the path unchanged, so id 5 requests /mobile/presenters/5.
            return networkClient.Get<Presenter>($"{BaseUrl}/mobile/presenters/{id}");
        }

        public IList<Presenter> GetPresenters()
        {
            return networkClient.Get<IList<Presenter>>($"{BaseUrl}/mobile/presenters");
        }

        public SocialMedia GetSocialMedia()
        {
            return networkClient.Get<SocialMedia>($"{BaseUrl}/mobile/socialmedia");
        }

        public WhoWeAreContent GetWhoWeAreContent()
        {
            return networkClient.Get<WhoWeAreContent>($"{BaseUrl}/mobile/whoweare");
        }
    }
}
