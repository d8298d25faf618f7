/*
 * Code-behind for a community user profile page: the constructor that takes a user id passes it to
 * the view model from ViewModelLocator.UserProfile, and leaving the page calls
 * RefreshUserProfileCommunity on ViewModelLocator.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Community
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityUserProfilePage : CustomPage
    {
        /// <summary>
        /// Builds only the XAML; this path passes no user id to the view model.
        /// </summary>
        public CommunityUserProfilePage()
        {
            InitializeComponent();
        }

        public CommunityUserProfilePage(int userId)
        {
            InitializeComponent();
            ViewModelLocator.UserProfile.OnParameterArrived(userId);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModelLocator.RefreshUserProfileCommunity();
        }
    }
}
