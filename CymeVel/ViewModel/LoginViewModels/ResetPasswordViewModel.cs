/*
 * Asks the account service to send a password-reset mail for the entered address, then returns to
 * the root page. The Mail field validates itself: an empty value and a value rejected by
 * IValidationService each produce one message. The reset command runs only when that validation
 * passes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Common.Validators.Base;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.LoginViewModels
{
    public class ResetPasswordViewModel : BaseViewModel
    {
        private readonly IAccountService accountService;
        private readonly IValidationService validationService;

        public ResetPasswordViewModel(IValidationService validationService, INavigationService navigationService,
            IAccountService accountService, Acr.UserDialogs.IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService,
            userDialogs, translationService)
        {
            this.accountService = accountService;
            this.validationService = validationService;

            ResetPasswordCommand = new ObservableProperty<Command>(new Command(ExecuteResetPasswordCommand));
            Mail = new ObservableProperty<string>(x =>
            {
                IList<string> errors = new List<string>();

                // The checks run inside ExecuteAPICall, the same wrapper the API calls use, and
                // their messages go into the list captured here.
                ExecuteAPICall(() =>
                {
                    if (string.IsNullOrEmpty(x))
                        errors.Add("Please enter your mail.");
                    else if (!this.validationService.IsValidEmail(x))
                        errors.Add("Invalid email address. Please enter your email address in the format: example@email.com.");
                });

                return ValidationInfo.Create(errors);
            });
        }

        public ObservableProperty<string> Mail { get; set; }

        public ObservableProperty<Command> ResetPasswordCommand { get; set; }

        /// <summary>
        /// The toast and the return to root follow the background task whatever the reset call
        /// returned. GoToRoot is posted to the main thread.
        /// </summary>
        private async void ExecuteResetPasswordCommand()
        {
            if (!EventDebouncer.ShouldBounce("ResetPassword")) return;

            Mail.Validate();

            // An invalid address stops here, and no request is sent.
            if (Mail.IsInvalid) return;

            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        accountService.ResetPassword(Mail.Value);
                    });
                }
            });

            UserDialogsService.Toast("Please check your e-mail to reset your password.");
            Device.BeginInvokeOnMainThread(() => NavigationService.GoToRoot());
        }
    }
}
