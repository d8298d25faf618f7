/*
 * Wraps the opportunity endpoints, where externships and scholarships use mirrored method pairs
 * that differ only in the path segment and result type. For each kind, the years and schools
 * lookups give the values that the recipient methods then use as path parts. A separate count call
 * sits beside each paged recipient list.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class OpportunitiesService : BaseAPIService, IOpportunitiesService
    {
        private readonly INetworkClient networkClient;

        public OpportunitiesService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// type, year and school become path segments, and take and skip are query parameters. Year
        /// 3, type "a", school "b", skip 0 and take 25 give
        /// ".../externships/a/recipient/3/b?take=25&amp;skip=0".
        /// </summary>
        public IList<ExternshipRecipient> GetExternshipRecipients(int year, string type, string school, int skip, int take)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/externships/{type}/recipient/{year}/{school}?take={take}&skip={skip}";
            return networkClient.Get<IList<ExternshipRecipient>>(uri);
        }
        /// <summary>
        /// Same path as the paged list plus "/count", with no paging parameters, so it reports the
        /// total for that type, year and school.
        /// </summary>
        public int GetExternshipRecipientsCount(int year, string type, string school)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/externships/{type}/recipient/{year}/{school}/count";
            return networkClient.Get<int>(uri);
        }
        public IList<Externship> GetExternships()
        {
            string uri = $"{BaseUrl}/mobile/opportunities/externships/list";
            return networkClient.Get<IList<Externship>>(uri);
        }
        /// <summary>
        /// Here the year is a string in the query, while the recipient methods take it as an int in
        /// the path.
        /// </summary>
        public IList<School> GetExternshipSchools(string type, string year)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/externships/schools?type={type}&year={year}";
            return networkClient.Get<IList<School>>(uri);
        }
        public ExternshipLearnMore GetExternshipsLearnMore(string type)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/externships/learnmore?type={type}";
            return networkClient.Get<ExternshipLearnMore>(uri);
        }
        /// <summary>
        /// Returns the years on offer for one externship type.
        /// </summary>
        public IList<int> GetExternshipYears(string type)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/externships/years?type={type}";
            return networkClient.Get<IList<int>>(uri);
        }
        public IList<Opportunity> GetOpportunities()
        {
            string uri = $"{BaseUrl}/mobile/opportunities/list";
            return networkClient.Get<IList<Opportunity>>(uri);
        }
        /// <summary>
        /// Builds the same shape as GetExternshipRecipients under /scholarships.
        /// </summary>
        public IList<ScholarshipRecipient> GetScholarshipRecipients(int year, string type, string school, int skip, int take)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/scholarships/{type}/recipient/{year}/{school}?take={take}&skip={skip}";
            return networkClient.Get<IList<ScholarshipRecipient>>(uri);
        }
        /// <summary>
        /// Total recipients for the scholarship type, year and school.
        /// </summary>
        public int GetScholarshipRecipientsCount(int year, string type, string school)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/scholarships/{type}/recipient/{year}/{school}/count";
            return networkClient.Get<int>(uri);
        }
        public IList<Scholarship> GetScholarships()
        {
            string uri = $"{BaseUrl}/mobile/opportunities/scholarships/list";
            return networkClient.Get<IList<Scholarship>>(uri);
        }
        /// <summary>
        /// School choices for a scholarship type and year, passed as query values.
        /// </summary>
        public IList<School> GetScholarshipSchools(string type, string year)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/scholarships/schools?type={type}&year={year}";
            return networkClient.Get<IList<School>>(uri);
        }
        public ScholarshipLearnMore GetScholarshipsLearnMore(string type)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/scholarships/learnmore?type={type}";
            return networkClient.Get<ScholarshipLearnMore>(uri);
        }
        /// <summary>
        /// Years on offer for one scholarship type.
        /// </summary>
        public IList<int> GetScholarshipYears(string type)
        {
            string uri = $"{BaseUrl}/mobile/opportunities/scholarships/years?type={type}";
            return networkClient.Get<IList<int>>(uri);
        }
    }
}
