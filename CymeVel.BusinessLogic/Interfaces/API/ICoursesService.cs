/*
 * Course calls that return Course lists for several views, plus one DetailedCourse with its
 * modules by id.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.BusinessLogic.Interfaces.API.Base;

namespace CymeVel.BusinessLogic.Interfaces.API
{
    public interface ICoursesService : IBaseAPIService
    {
        IList<Course> GetCompletedCourses();

        DetailedCourse GetCourseById(int id);

        IList<Course> GetCourses();

        IList<EducationLevel> GetEducationLevels();

        IList<EmploymentStatus> GetEmploymentStatuses();

        IList<FinancialStatus> GetFinancialStatuses();

        IList<Course> GetMyCourses();

        IList<Course> GetOngoingCourses();

        /// <summary>
        /// Takes the three filters as strings that match the Name values of the level and status
        /// lists above.
        /// </summary>
        IList<Course> GetSuggestedCourses(string educationLevel, string employmentStatus, string financialStatus);

        IList<Course> SearchCourses(string query);
    }
}
