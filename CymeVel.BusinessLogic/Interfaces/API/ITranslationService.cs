/*
 * Exposes community and common translation sets; DownloadTranslations is the separate call that
 * downloads translations.
 */
using CymeVel.BusinessLogic.Models.API.Translation;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface ITranslationService : IBaseAPIService
    {
        CommunityTranslation Community { get; }

        CommonTranslation Common { get; }

        void DownloadTranslations();
    }
}
