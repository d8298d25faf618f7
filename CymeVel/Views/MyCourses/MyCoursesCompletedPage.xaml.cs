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

            // Reloaded here, not in the constructor, so completed courses refresh on every visit.
            ViewModelLocator.MyCoursesCompleted.LoadData();
            // Zero-based index: 2 selects the third carousel tab.
            ViewModelLocator.UpperCarousel.CurrentPage = 2;
            ViewModelLocator.RefreshModules();
        }
    }
}
