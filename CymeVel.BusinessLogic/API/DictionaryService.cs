/*
 * Fetches the reference lists the app offers as choices, such as schools, states, topics,
 * interests and graduation years. Each method builds one address under BaseUrl and returns
 * whatever the injected network client gives back for it. Most addresses sit under /mobile, and
 * two sit under /api2. Nothing is cached, so every call makes a new request.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Dictionary.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class DictionaryService: BaseAPIService, IDictionaryService
    {
        private readonly INetworkClient networkClient;

        public DictionaryService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// Returns one settings object rather than a list.
        /// </summary>
        public DefaultSettings GetDefaultSettings()
        {
            string uri = $"{BaseUrl}/mobile/defaultSettings";
            return networkClient.Get<DefaultSettings>(uri);
        }
        public IList<EducationalLevel> GetEducationalLevels()
        {
            string uri = $"{BaseUrl}/mobile/educationalLevels";
            return networkClient.Get<IList<EducationalLevel>>(uri);
        }
        /// <summary>
        /// Expertises, Affiliations and Interests are wrapper types, unlike the plain lists
        /// returned by the other methods.
        /// </summary>
        public Expertises GetExpertises()
        {
            string uri = $"{BaseUrl}/mobile/expertises";
            return networkClient.Get<Expertises>(uri);
        }
        /// <summary>
        /// Comes from the /api2 path and returns the years as a plain int array.
        /// </summary>
        public int[] GetGraduationYears()
        {
            string uri = $"{BaseUrl}/api2/graduationyears";
            return networkClient.Get<int[]>(uri);
        }
        /// <summary>
        /// The method name says organizations, but the result type is Affiliations.
        /// </summary>
        public Affiliations GetOrganizations()
        {
            string uri = $"{BaseUrl}/mobile/organizations";
            return networkClient.Get<Affiliations>(uri);
        }
        /// <summary>
        /// Returns plain GuidNameModel pairs from /api2, not the Interest type used by the other
        /// interest methods.
        /// </summary>
        public IList<GuidNameModel> GetAllInterests()
        {
            string uri = $"{BaseUrl}/api2/interests/all";
            return networkClient.Get<IList<GuidNameModel>>(uri);
        }
        /// <summary>
        /// "/mobile/interests" returns the Interests wrapper, while "/mobile/otherinterests" and
        /// "/mobile/primaryinterests" return lists of Interest.
        /// </summary>
        public Interests GetOtherInterests()
        {
            string uri = $"{BaseUrl}/mobile/interests";
            return networkClient.Get<Interests>(uri);
        }
        public IList<Interest> GetOtherPrimaryInterests()
        {
            string uri = $"{BaseUrl}/mobile/otherinterests";
            return networkClient.Get<IList<Interest>>(uri);
        }
        public IList<Interest> GetPrimaryInterests()
        {
            string uri = $"{BaseUrl}/mobile/primaryinterests";
            return networkClient.Get<IList<Interest>>(uri);
        }
        public IList<School> GetSchools()
        {
            string uri = $"{BaseUrl}/mobile/schools";
            return networkClient.Get<IList<School>>(uri);
        }
        /// <summary>
        /// The states arrive as bare strings with no ids.
        /// </summary>
        public IList<string> GetStates()
        {
            string uri = $"{BaseUrl}/mobile/states";
            return networkClient.Get<IList<string>>(uri);
        }
        public IList<Topic> GetTopics()
        {
            string uri = $"{BaseUrl}/mobile/topics";
            return networkClient.Get<IList<Topic>>(uri);
        }
    }
}
