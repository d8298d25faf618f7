/*
 * Calls ViewModelLocator.RefreshResetPassword before InitializeComponent, so the refresh runs
 * before the XAML layout is loaded.
 */
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;

namespace CymeVel.Views.Login
{
    [ExcludeFromCoverage]
    public partial class ResetPasswordPage : CustomPage
    {
        public ResetPasswordPage()
        {
            ViewModelLocator.RefreshResetPassword();
            InitializeComponent();
        }
    }
}
