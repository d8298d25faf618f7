/*
 * Validates a username and password, signs in through the account service, and routes the user
 * either to the main page or to the terms-of-use page. Each field is an ObservableProperty with a
 * validator that returns one error for an empty value, and the commands are wrapped the same way
 * so the view can bind to them. A successful login stores the token and user id in settings and
 * registers MainViewModel with the container before the terms check runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Common.Validators.Base;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using CymeVel.ViewModel.MainViewModels;
using Xamarin.Forms;

namespace CymeVel.ViewModel.LoginViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        private readonly IAccountService accountService;
        private readonly IProfileService _profileService;
        private readonly ISettingsService _settingsService;

        public LoginViewModel(INavigationService navigationService,
            IAccountService accountService, Acr.UserDialogs.IUserDialogs userDialogs, IProfileService profileService, 
            ISettingsService settingsService, ITranslationService translationService) : base(navigationService,
            userDialogs, translationService)
        {
            this.accountService = accountService;
            _profileService = profileService;
            _settingsService = settingsService;
            GoToRegisterCommand = new ObservableProperty<Command>(new Command(ExecuteGoToRegisterCommand));
            GoToResetCommand = new ObservableProperty<Command>(new Command(ExecuteGoToResetCommand));
            LogInCommand = new ObservableProperty<Command>(new Command(ExecuteLogInCommand));
            // A null or empty value adds one message to the list that ValidationInfo.Create turns
            // into the field's validation result. Password below uses the same rule.
            Login = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();

                if (string.IsNullOrEmpty(x)) errors.Add("Please enter username.");

                return ValidationInfo.Create(errors);
            });
            Password = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();

                if (string.IsNullOrEmpty(x)) errors.Add("Please enter a password.");

                return ValidationInfo.Create(errors);
            });
        }

        public ObservableProperty<Command> GoToRegisterCommand { get; set; }
        public ObservableProperty<Command> GoToResetCommand { get; set; }

        public ObservableProperty<string> Login { get; set; }

        public ObservableProperty<Command> LogInCommand { get; set; }

        public ObservableProperty<string> Password { get; set; }

        private void ExecuteGoToRegisterCommand()
        {
            if (!EventDebouncer.ShouldBounce("RegisterCommand")) return;

            NavigationService.NavigateTo(AppPages.RegisterStepOnePage);
            NavigationService.RemovePageBetween();
        }

        private void ExecuteGoToResetCommand()
        {
            NavigationService.NavigateTo(AppPages.ResetPasswordPage);
        }

        /// <summary>
        /// Both fields are validated before the check, so an empty password is flagged even when
        /// the username is empty too.
        /// </summary>
        private async void ExecuteLogInCommand()
        {
            if (!EventDebouncer.ShouldBounce("LoginCommand")) return;

            Login.Validate();
            Password.Validate();

            if (Login.IsInvalid || Password.IsInvalid) return;

            // Stays null unless the login succeeds and the terms call returns. The code below uses
            // this to tell a failed login from a finished one.
            bool? areTermsOfUseAccepted = null;

            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        CymeVel.NetworkingService.NetworkClient.AuthorizationSuccessResult result = accountService.Login(Login.Value, Password.Value);

                        // Success needs both an empty message and a non-empty access token. For
                        // example, a response with a token and a message still counts as a failure
                        // and shows the message.
                        if (string.IsNullOrEmpty(result.Message) && !string.IsNullOrEmpty(result.AccessToken))
                        {
                            _settingsService.Token = result.AccessToken;
                            _settingsService.UserId = result.UserId;
                            // Registered only after the token and user id are saved, and before
                            // the terms check.
                            SimpleIoc.Default.Register<MainViewModel>();

                            areTermsOfUseAccepted = _profileService.GetTermsOfUseIsValidInfo();
                        }
                        else UserDialogsService.Alert(result.Message);
                    });
                }
            });

            if (areTermsOfUseAccepted == null) return;

            // True opens the main page, and false sends the user to accept the terms first.
            if ((bool)areTermsOfUseAccepted) NavigationService.NavigateTo(AppPages.MainPage);
            else NavigationService.NavigateTo(AppPages.TermsOfUsePage);
        }
    }
}
