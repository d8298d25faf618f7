/*
 * Contributors tab of the Who we are section. Each time it appears, it sets the shared upper
 * carousel's current page to 2, the Contributors entry that `WhoWeArePage` sets up.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using static CymeVel.Views.Elements.UpperCarouselView;

namespace CymeVel.Views.WhoWeAre
{
    [ExcludeFromCoverage]
    public partial class WhoWeAreContributorsPage : CustomPage
    {
        public WhoWeAreContributorsPage()
        {
            InitializeComponent();
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.UpperCarousel.CurrentPage = 2;
        }
    }
}
