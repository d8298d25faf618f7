/*
 * Each time the page appears, loads the ongoing courses, rebuilds the shared upper carousel's
 * three tabs, selects the first tab and then refreshes the modules. Compilation is skipped, so the
 * XAML is parsed at run time.
 */
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using CymeVel.Views.Elements;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.MyCourses
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MyCoursesOnGoingPage : CustomPage
    {
        public MyCoursesOnGoingPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.MyCoursesOnGoing.LoadData();
            // The ongoing page opens My Courses, so it sets up the three tabs the completed and
            // favourites pages select.
            ViewModelLocator.UpperCarousel.SetUpUpperCarouselElements(new List<UpperCarouselView.UpperCarouselElement>
            {
                new UpperCarouselView.UpperCarouselElement { Title = "On going", ActionText = nameof(MyCoursesOnGoingPage) },
                new UpperCarouselView.UpperCarouselElement { Title = "Completed", ActionText = nameof(MyCoursesCompletedPage) },
                new UpperCarouselView.UpperCarouselElement { Title = "Favourites", ActionText = nameof(MyCoursesFavouritesPage) }
            });
            // CurrentPage counts from 1 here, matching the 3 the favourites page sets for its
            // third tab.
            ViewModelLocator.UpperCarousel.CurrentPage = 1;
            // Called last, after the carousel is set up, as the favourites page also does.
            ViewModelLocator.RefreshModules();
        }
    }
}
