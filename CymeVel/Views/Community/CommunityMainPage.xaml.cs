/*
 * Code-behind for the community main page: the constructor sets which tab starts active on the
 * view model from ViewModelLocator.CommunityMain, and the page's appearing and disappearing events
 * are forwarded to that view model after the base handling.
 */
using CymeVel.Common;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CymeVel.ViewModel;

namespace CymeVel.Views.Community
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityMainPage : CustomPage
    {
        /// <summary>
        /// Chains to the indexed constructor, so the first tab, index 0, is active.
        /// </summary>
        public CommunityMainPage() : this(0)
        {
        }

        public CommunityMainPage(int index)
        {
            InitializeComponent();
            // Set after InitializeComponent, before the page appears.
            ViewModelLocator.CommunityMain.ActiveTabIndex = index;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.CommunityMain.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModelLocator.CommunityMain.OnDisappearing();
        }
    }
}
