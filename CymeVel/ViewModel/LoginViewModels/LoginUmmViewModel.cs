/*
 * Signs a user in through the UMM login call and, on success, hands the returned result together
 * with the typed password to the UMM registration page. Login and Password are bindable
 * properties, and Login can be prefilled through OnParameterArrived. The three commands are
 * created on first read. The login runs on a background task under a loading dialog. An error in
 * the result is shown as an alert and ends the attempt by clearing Password, as does any exception
 * thrown along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Profile.Input;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.LoginViewModels
{
    public class LoginUmmViewModel : BaseViewModel
    {
        private readonly IProfileService _profileService;

        private string _login;
        private string _password;

        private Command _goToLoginPageCommand;
        private Command _goToRegisterCommand;
        private Command _logInCommand;

        public LoginUmmViewModel(INavigationService navigationService, IProfileService profileService, Acr.UserDialogs.IUserDialogs userDialogs, ITranslationService translationService)
            : base(navigationService, userDialogs, translationService)
        {
            _profileService = profileService;
        }

        /// <summary>
        /// Prefills the login field with the given email, and the property setter raises the change
        /// notification so the view shows it.
        /// </summary>
        public void OnParameterArrived(string email)
        {
            Login = email;
        }

        void ExecuteGoToLoginPage()
        {
            NavigationService.NavigateTo(AppPages.LoginPage);
            NavigationService.RemovePageBetween();
        }

        void ExecuteGoToRegister()
        {
            NavigationService.NavigateTo(AppPages.RegisterStepOnePage);
            NavigationService.RemovePageBetween();
        }

        async void ExecuteLogInCommand()
        {
            // Goes on only when ShouldBounce returns true for the "LoginCommand" key.
            if (!EventDebouncer.ShouldBounce("LoginCommand")) return;

            try
            {
                // Starts as an empty result so the checks below have an object even if the call
                // inside ExecuteAPICall never assigns one.
                UMMLoginResult ummLoginResult = new UMMLoginResult();

                await Task.Run(() =>
                {
                    using (UserDialogsService.Loading("Loading"))
                    {
                        ExecuteAPICall(() =>
                        {
                            ummLoginResult = _profileService.UMMLogin(new UMMLoginData()
                            {
                                Login = Login,
                                Password = Password
                            });
                        });
                    }
                });

                // Only the first error is shown, and only if its message is non-empty. The throw
                // then sends every error case into the catch below, so the user stays on this page
                // with the password cleared.
                if (ummLoginResult.Errors.Count >= 1)
                {
                    KeyValuePair<string, string> error = ummLoginResult.Errors.FirstOrDefault();

                    if (!string.IsNullOrEmpty(error.Value)) UserDialogsService.Alert(error.Value, null, "Ok");

                    throw new Exception();
                }

                // The password travels with the result because the registration page receives only
                // this object as its navigation parameter.
                UmmLogin umm = new UmmLogin()
                {
                    UmmLoginResult = ummLoginResult,
                    Password = Password
                };

                NavigationService.NavigateTo(AppPages.RegisterUmmPage, umm);
                NavigationService.RemovePageBetween();
            }
            catch (Exception e)
            {
                Password = string.Empty;
            }
        }

        #region Properties

        [ExcludeFromCoverage]
        public string Login
        {
            get => _login;
            set
            {
                _login = value;
                OnPropertyChanged(nameof(Login));
            }
        }

        [ExcludeFromCoverage]
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        #endregion

        #region Commands

        [ExcludeFromCoverage]
        public Command GoToLoginPageCommand => _goToLoginPageCommand ??= new Command(ExecuteGoToLoginPage);

        [ExcludeFromCoverage]
        public Command GoToRegisterCommand => _goToRegisterCommand ??= new Command(ExecuteGoToRegister);

        /// <summary>
        /// Each command is built on first read and cached in its field, so bindings get the same
        /// instance on every read.
        /// </summary>
        [ExcludeFromCoverage]
        public Command LogInCommand => _logInCommand ??= new Command(ExecuteLogInCommand);

        #endregion
    }

    /// <summary>
    /// Navigation parameter for the UMM registration page, pairing the login result with the
    /// password used to obtain it.
    /// </summary>
    public class UmmLogin
    {
        public UMMLoginResult UmmLoginResult { get; set; }

        public string Password { get; set; }
    }
}
