/*
 * Completed-courses page that, each time it becomes visible, reloads its data, moves the upper
 * carousel to its tab and refreshes the modules through the shared ViewModelLocator.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.MyCourses
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MyCoursesCompletedPage : CustomPage
    {
        public MyCoursesCompletedPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, not only the first load.
            ViewModelLocator.MyCoursesCompleted.LoadData();
            // CurrentPage counts from 1: 2 highlights the second carousel tab, "Completed".
            ViewModelLocator.UpperCarousel.CurrentPage = 2;
            ViewModelLocator.RefreshModules();
        }
    }
}
