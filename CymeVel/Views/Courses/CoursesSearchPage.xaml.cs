/*
 * Code-behind for the course search page. Each time the page appears it loads its own tab set into
 * the shared upper carousel, picks the current page and refreshes the modules through the view
 * model locator.
 */
using System.Collections.Generic;
using CymeVel.Views.Base;
using Xamarin.Forms;
using CymeVel.Common;
using CymeVel.Views.Elements;
using CymeVel.ViewModel;

namespace CymeVel.Views.Courses
{
	/// <summary>
	/// CoursesSearchPage class
	/// </summary>
	[ExcludeFromCoverage]
	public partial class CoursesSearchPage : CustomPage
    {
		public CoursesSearchPage()
		{
			InitializeComponent();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Three elements are built: the two named tabs and a third with empty title and action
            // text.
            List<UpperCarouselView.UpperCarouselElement> upperCarouselElements = new List<UpperCarouselView.UpperCarouselElement>
            {
                new UpperCarouselView.UpperCarouselElement { Title = "Search", ActionText = "CoursesSearchPage" },
                new UpperCarouselView.UpperCarouselElement { Title = "All courses", ActionText = "CoursesAllCoursesPage" },
                new UpperCarouselView.UpperCarouselElement { Title = "", ActionText = "" }
            };

            ViewModelLocator.UpperCarousel.SetUpUpperCarouselElements(upperCarouselElements);
            // This is set after the new elements are installed, so the page number applies to the
            // list just built and not to the tabs of the previous page.
            ViewModelLocator.UpperCarousel.CurrentPage = 1;

            ViewModelLocator.RefreshModules();
        }
    }
}
