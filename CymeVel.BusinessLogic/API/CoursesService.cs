/*
 * Wraps the course endpoints of the server, each method building one address under BaseUrl and
 * asking the injected network client for it. The three suggestion lists feed GetSuggestedCourses,
 * which combines the chosen values into one search query. Results and failures come straight from
 * the network client; nothing is cached here.
 */
using System;
using System.Collections.Generic;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.NetworkingService.Interfaces;

namespace CymeVel.BusinessLogic.API
{
    public class CoursesService : BaseAPIService, ICoursesService
    {
        private readonly INetworkClient networkClient;

        public CoursesService(INetworkClient networkClient)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// Completed, ongoing, "my" and the full list share the /mobile/courses/list prefix and
        /// differ only in the last path segment.
        /// </summary>
        public IList<Course> GetCompletedCourses()
        {
            string uri = $"{BaseUrl}/mobile/courses/list/completed";
            return networkClient.Get<IList<Course>>(uri);
        }
        /// <summary>
        /// The id goes into the path, so id 42 requests "/mobile/courses/42".
        /// </summary>
        public DetailedCourse GetCourseById(int id)
        {
            string uri = $"{BaseUrl}/mobile/courses/{id}";
            return networkClient.Get<DetailedCourse>(uri);
        }
        public IList<Course> GetCourses()
        {
            string uri = $"{BaseUrl}/mobile/courses/list";
            return networkClient.Get<IList<Course>>(uri);
        }
        /// <summary>
        /// These three lookups fill the filter choices whose values GetSuggestedCourses sends back.
        /// </summary>
        public IList<EducationLevel> GetEducationLevels()
        {
            string uri = $"{BaseUrl}/mobile/courses/suggested/educationLevel";
            return networkClient.Get<IList<EducationLevel>>(uri);
        }
        public IList<EmploymentStatus> GetEmploymentStatuses()
        {
            string uri = $"{BaseUrl}/mobile/courses/suggested/employmentStatus";
            return networkClient.Get<IList<EmploymentStatus>>(uri);
        }
        public IList<FinancialStatus> GetFinancialStatuses()
        {
            string uri = $"{BaseUrl}/mobile/courses/suggested/financialStatus";
            return networkClient.Get<IList<FinancialStatus>>(uri);
        }
        public IList<Course> GetMyCourses()
        {
            string uri = $"{BaseUrl}/mobile/courses/list/my";
            return networkClient.Get<IList<Course>>(uri);
        }

        public IList<Course> GetOngoingCourses()
        {
            string uri = $"{BaseUrl}/mobile/courses/list/ongoing";
            return networkClient.Get<IList<Course>>(uri);
        }

        /// <summary>
        /// educationLevel is always added, even when null or empty, which yields "educationLevel="
        /// with no value. The other two are appended only when non-empty, and in this fixed order.
        /// For example, ("BS", null, "Low") gives
        /// ".../suggested/search?educationLevel=BS&amp;financialStatus=Low".
        /// </summary>
        public IList<Course> GetSuggestedCourses(string educationLevel, string employmentStatus, string financialStatus)
        {
            string uri = $"{BaseUrl}/mobile/courses/suggested/search?educationLevel={educationLevel}";

            if (!string.IsNullOrEmpty(employmentStatus))
            {
                uri += $"&employmentStatus={employmentStatus}";
            }

            if (!string.IsNullOrEmpty(financialStatus))
            {
                uri += $"&financialStatus={financialStatus}";
            }

            return networkClient.Get<IList<Course>>(uri);
        }
        /// <summary>
        /// Uri.EscapeDataString turns "a/b c" into "a%2Fb%20c", so a slash cannot add a path level.
        /// A null query throws ArgumentNullException before any request.
        /// </summary>
        public IList<Course> SearchCourses(string query)
        {
            // The query becomes one escaped path segment.
            string uri = $"{BaseUrl}/mobile/courses/list/search/{Uri.EscapeDataString(query)}";
            return networkClient.Get<IList<Course>>(uri);
        }
    }
}
