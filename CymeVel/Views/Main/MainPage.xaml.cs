using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;

namespace CymeVel.Views.Main
{
    /// <summary>
    /// The home page: banners, what's new, my courses, all courses, opportunities, the podcast
    /// and community, bound to ViewModelLocator.Main.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class MainPage : CustomPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model loads banners, courses, community and the podcast once, when it is
        /// built; news, my courses and opportunities are reloaded on every visit.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.Main.RefreshLoadNews();
            ViewModelLocator.Main.RefreshMyCourses();
            ViewModelLocator.Main.RefreshOpportunities();
        }
    }
}
