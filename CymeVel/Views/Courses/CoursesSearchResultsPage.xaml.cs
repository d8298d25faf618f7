/*
 * Code-behind for the course search results page. Each constructor starts a search at once, either
 * from free text or from a list of statuses, by passing its arguments to the shared search results
 * view model. When the page leaves, the search state is refreshed, and modules are refreshed each
 * time it appears.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;

namespace CymeVel.Views.Courses
{
    /// <summary>
    /// CoursesSearchResultsPage class
    /// </summary>
    [ExcludeFromCoverage]
    public partial class CoursesSearchResultsPage : CustomPage
    {
        public CoursesSearchResultsPage(string searchText)
        {
            InitializeComponent();
            SearchCourses(searchText);
        }

        /// <summary>
        /// The list must hold at least three entries, because SearchCourses reads indexes 0 to 2
        /// and a shorter list throws ArgumentOutOfRangeException.
        /// </summary>
        public CoursesSearchResultsPage(List<string> statuses)
        {
            InitializeComponent();
            SearchCourses(statuses);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModelLocator.RefreshModules();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // When the page leaves, the search results are refreshed through the locator.
            ViewModelLocator.RefreshCoursesSearch();
        }

        private void SearchCourses(string searchText)
        {

            // The call is not awaited, so the constructor returns without waiting for it.
            ViewModelLocator.CoursesSearchResults.OnParameterArrivedAsync(searchText);
        }

        private void SearchCourses(List<string> statuses)
        {
            // Only the first three statuses are passed on, and any further entries are ignored.
            ViewModelLocator.CoursesSearchResults.OnParameterArrivedAsync(statuses[0], statuses[1], statuses[2]);
        }
    }
}
