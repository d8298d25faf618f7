/*
 * Who we are page. Each time it appears, it replaces the shared upper carousel's entries with this
 * section's three entries and then sets the current page to 1.
 */
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using static CymeVel.Views.Elements.UpperCarouselView;

namespace CymeVel.Views.WhoWeAre
{
    [ExcludeFromCoverage]
    public partial class WhoWeArePage : CustomPage
    {
        public WhoWeArePage()
        {
            InitializeComponent();
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // `ActionText` holds the name of the page an entry points to. The third entry has an
            // empty title and an empty action.
            var upperCarouselElements = new List<UpperCarouselElement>()
            {
                new UpperCarouselElement { Title = "Who we are", ActionText = "WhoWeArePage" },
                new UpperCarouselElement { Title = "Contributors", ActionText = "WhoWeAreContributorsPage" },
                new UpperCarouselElement { Title = "", ActionText = "" }
            };

            ViewModelLocator.UpperCarousel.SetUpUpperCarouselElements(upperCarouselElements);
            // The entries are replaced before the current page is set; the contributors page sets
            // 2 on the same carousel.
            ViewModelLocator.UpperCarousel.CurrentPage = 1;
        }
    }
}
