/*
 * Each time the page appears, reloads the favourites, selects the third tab of the shared upper
 * carousel and refreshes the modules. Compilation is skipped, so the XAML is parsed at run time.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.MyCourses
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MyCoursesFavouritesPage : CustomPage
    {
        public MyCoursesFavouritesPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.MyCoursesFavourites.LoadData();
            // Favourites is the third tab of the carousel that MyCoursesOnGoingPage sets up.
            ViewModelLocator.UpperCarousel.CurrentPage = 3;
            ViewModelLocator.RefreshModules();
        }
    }
}
