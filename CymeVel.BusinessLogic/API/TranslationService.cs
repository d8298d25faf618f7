/*
 * Downloads two translation sets and keeps them in fields that the Community and Common properties
 * expose.
 */
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Translation;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class TranslationService : BaseAPIService, ITranslationService
    {
        private readonly INetworkClient networkClient;

        public TranslationService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// Stays null until DownloadTranslations has run.
        /// </summary>
        private CommunityTranslation community;
        public CommunityTranslation Community
        {
            get
            {
                return community;
            }
        }

        private CommonTranslation common;
        public CommonTranslation Common
        {
            get
            {
                return common;
            }
        }

        /// <summary>
        /// The two requests run in order. If the second one throws, community already holds the new
        /// data while common keeps its previous value, which is null on a first call.
        /// </summary>
        public void DownloadTranslations()
        {
            community = networkClient.Get<CommunityTranslation>($"{BaseUrl}/api2/mobile/translations/community");
            common = networkClient.Get<CommonTranslation>($"{BaseUrl}/api2/mobile/translations/common");
        }
    }
}
