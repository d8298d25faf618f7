/*
 * Refreshes the stored token before sending the user on to login or registration, and offers a
 * hidden base-URL setting. LoginOrRegisterCommand takes a page name as its parameter and picks
 * which pages to open for a valid or an invalid token. CheckApiAndTokenThenGoTo copies the saved
 * token into the network client, asks the account service to refresh it, and writes the outcome
 * back to settings. Tapping the logo five times shows the configuration area, whose BaseUrl field
 * is tied to the account service's BaseUrl.
 */
using System;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.NetworkingService.Interfaces;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.LoginViewModels
{
    public class PreLoginViewModel : BaseViewModel
    {
        private readonly INetworkClient _networkClient;
        private readonly ISettingsService _settingsService;
        private readonly IAccountService accountService;

        /// <summary>
        /// Counts logo taps. Nothing resets it, so the configuration appears on the fifth tap and
        /// stays visible.
        /// </summary>
        private int tapCount;

        public PreLoginViewModel(IAccountService accountService, INavigationService navigationService,
            Acr.UserDialogs.IUserDialogs userDialogs, ISettingsService settingsService, INetworkClient networkClient, ITranslationService translationService) : base(
            navigationService, userDialogs, translationService)
        {
            this.accountService = accountService;
            _settingsService = settingsService;
            _networkClient = networkClient;

            LogoTappedCommand = new ObservableProperty<Command>(new Command(LogoTappedCommandExecute));
            IsConfigurationVisible = new ObservableProperty<bool>(false);
            // Starts from the service's current BaseUrl and passes a callback that writes the
            // value back to the service.
            BaseUrl = new ObservableProperty<string>(accountService.BaseUrl, null, x => accountService.BaseUrl = x);
        }

        public ObservableProperty<string> BaseUrl { get; set; }
        public ObservableProperty<bool> IsConfigurationVisible { get; set; }

        private async void ExecuteLoginOrRegisterCommand(object parameter)
        {
            if (!EventDebouncer.ShouldBounce("PreLoginCommand")) return;
            
            // The parameter is cast to string, so a non-string argument throws. Any name other
            // than the two cases does nothing.
            switch ((string) parameter)
            {
                case "LoginPage":
                    await CheckApiAndTokenThenGoTo(AppPages.MainPage, AppPages.LoginPage);

                    break;
                case "RegisterStepOnePage":
                    // Registration opens the same page either way, but the token is still
                    // refreshed or cleared.
                    await CheckApiAndTokenThenGoTo(AppPages.RegisterStepOnePage, AppPages.RegisterStepOnePage);

                    break;
            }
        }

        private async Task CheckApiAndTokenThenGoTo(AppPages validTokenPage, AppPages invalidTokenPage)
        {
            BusinessLogic.Models.API.RefreshTokenResponse response = null;

            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        // A missing token is sent as an empty string rather than null.
                        _networkClient.Token = string.IsNullOrEmpty(_settingsService.Token)
                            ? string.Empty
                            : _settingsService.Token;

                        response = accountService.RefreshToken(_networkClient.Token);
                    });
                }
            });

            // A null response means it was never assigned, so the user stays on this page.
            if (response == null) return;
            
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                UserDialogsService.Alert(response.ErrorMessage);
                return;
            }

            // On success the refreshed token replaces the stored one. On failure the stored token
            // is cleared, so the next attempt starts without one.
            if (response.Succeeded)
            {
                _settingsService.Token = response.Token;
                NavigationService.NavigateTo(validTokenPage);
            }
            else
            {
                _settingsService.Token = string.Empty;
                NavigationService.NavigateTo(invalidTokenPage);
            }
        }

        [ExcludeFromCoverage]
        private void LogoTappedCommandExecute(object obj)
        {
            tapCount++;
            if (tapCount == 5) IsConfigurationVisible.Value = true;
        }

        [ExcludeFromCoverage]
        public Command LoginOrRegisterCommand => _loginOrRegisterCommand ??=
            new Command(ExecuteLoginOrRegisterCommand);

        private Command _loginOrRegisterCommand;

        public ObservableProperty<Command> LogoTappedCommand { get; set; }
    }
}
