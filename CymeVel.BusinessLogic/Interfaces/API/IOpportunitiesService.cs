/*
 * Parallel scholarship and externship calls: lists, learn-more details, and a recipient browser
 * that narrows by year, type and school and pages with skip and take.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface IOpportunitiesService : IBaseAPIService
    {
        IList<ExternshipRecipient> GetExternshipRecipients(int year, string type, string school, int skip, int take);

        /// <summary>
        /// The count takes the same filters as the recipient list, so callers can size pages.
        /// </summary>
        int GetExternshipRecipientsCount(int year, string type, string school);

        IList<Externship> GetExternships();

        /// <summary>
        /// Here year is a string, while the recipient calls take it as an int.
        /// </summary>
        IList<School> GetExternshipSchools(string type, string year);

        ExternshipLearnMore GetExternshipsLearnMore(string type);

        IList<int> GetExternshipYears(string type);

        IList<Opportunity> GetOpportunities();

        IList<ScholarshipRecipient> GetScholarshipRecipients(int year, string type, string school, int skip, int take);

        int GetScholarshipRecipientsCount(int year, string type, string school);

        IList<Scholarship> GetScholarships();

        IList<School> GetScholarshipSchools(string type, string year);

        ScholarshipLearnMore GetScholarshipsLearnMore(string type);

        IList<int> GetScholarshipYears(string type);
    }
}
