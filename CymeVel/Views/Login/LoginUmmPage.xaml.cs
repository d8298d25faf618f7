using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;

namespace CymeVel.Views.Login
{
    [ExcludeFromCoverage]
    public partial class LoginUmmPage : CustomPage
    {
        public LoginUmmPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registration hands on the e-mail it was given, so the sign-in starts with it filled in.
        /// </summary>
        public LoginUmmPage(string email)
        {
            InitializeComponent();
            ViewModelLocator.LoginUmm.OnParameterArrived(email);
        }
    }
}
