/*
 * Code-behind for the community filters page; it only loads the XAML, and its OnAppearing override
 * adds nothing beyond calling the base behavior.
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
    public partial class CommunityFiltersPage : CustomPage
    {
        public CommunityFiltersPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
