/*
 * Read-only calls for static app content; collaborators and corporate partners come back as
 * string-to-string dictionaries rather than typed models.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IApplicationInfoService : IBaseAPIService
    {
        Dictionary<string, string> GetCollaborators();

        Dictionary<string, string> GetCorporatePartners();

        /// <summary>
        /// Fetches one presenter by its int Id.
        /// </summary>
        Presenter GetPresenter(int id);

        IList<Presenter> GetPresenters();

        SocialMedia GetSocialMedia();

        WhoWeAreContent GetWhoWeAreContent();
    }
}
