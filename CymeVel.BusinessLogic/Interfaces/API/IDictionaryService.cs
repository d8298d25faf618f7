/*
 * Picker data for registration and profiles: plain lists for single choices, and wrapper types
 * with a Maximum for multi-choice sets.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Dictionary.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IDictionaryService : IBaseAPIService
    {
        DefaultSettings GetDefaultSettings();

        IList<EducationalLevel> GetEducationalLevels();

        Expertises GetExpertises();

        int[] GetGraduationYears();

        /// <summary>
        /// Named for organizations but returns Affiliations, the collection with its pick limit.
        /// </summary>
        Affiliations GetOrganizations();

        /// <summary>
        /// Unlike the other interest calls, this returns GuidNameModel items instead of Interest.
        /// </summary>
        IList<GuidNameModel> GetAllInterests();

        Interests GetOtherInterests();

        IList<Interest> GetOtherPrimaryInterests();

        IList<Interest> GetPrimaryInterests();

        IList<School> GetSchools();

        IList<string> GetStates();

        IList<Topic> GetTopics();
    }
}
