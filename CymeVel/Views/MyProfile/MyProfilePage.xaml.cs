/*
 * Profile page that refreshes the profile view model once, when the page is constructed, rather
 * than each time it appears.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.MyProfile
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MyProfilePage : CustomPage {
        public MyProfilePage()
        {
            // Called before InitializeComponent, so the refresh runs before the XAML loads.
            ViewModelLocator.RefreshMyProfile();
            InitializeComponent();
        }
    }
}
