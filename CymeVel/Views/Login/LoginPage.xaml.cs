/*
 * Login page that calls locator refreshes around loading its XAML and refreshes the main entry
 * when shown.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Login
{
    [ExcludeFromCoverage]
    public partial class LoginPage : CustomPage
    {
        public LoginPage()
        {
            ViewModelLocator.RefreshLogin();
            InitializeComponent();
            ViewModelLocator.RefreshLoginUmm();
            ViewModelLocator.RefreshRegister();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Repeats on every appearance, including returns to this page.
            ViewModelLocator.RefreshMain();
        }
    }
}
