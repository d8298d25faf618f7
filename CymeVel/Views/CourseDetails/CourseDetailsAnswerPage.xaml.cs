/*
 * Code-behind for the course answer page: when it appears it sets the shared upper carousel's
 * current page to 2, and when it leaves it asks the view model locator to refresh the course
 * answers.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;

namespace CymeVel.Views.CourseDetails
{
    /// <summary>
    /// CourseDetailsAnswerPage class
    /// </summary>
    [ExcludeFromCoverage]
    public partial class CourseDetailsAnswerPage : CustomPage
    {
        public CourseDetailsAnswerPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModelLocator.UpperCarousel.CurrentPage = 2;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ViewModelLocator.RefreshCourseAnswers();
        }
    }
}
