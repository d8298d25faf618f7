/*
 * Loads the terms-of-use text into an HTML web-view source when the page model is created, and
 * records acceptance when the user continues to the main page. Setting Text rebuilds Html from it,
 * so the view bound to Html updates whenever the text changes. Loading and accepting both run the
 * service call on a background task under a loading dialog and switch back to the main thread for
 * UI changes.
 */
using System;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.LoginViewModels
{
    public class TermsOfUseViewModel : BaseViewModel
    {
        private readonly IProfileService _profileService;

        private string _text;
        private Command _goToMainCommand;
        private HtmlWebViewSource _html;

        public TermsOfUseViewModel(INavigationService navigationService, Acr.UserDialogs.IUserDialogs userDialogsService, IProfileService profileService, ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
            _profileService = profileService;

            // LoadData is async void, so the constructor returns before the text arrives, and Html
            // stays null until then.
            LoadData();
        }

        #region Properties
        [ExcludeFromCoverage]
        public HtmlWebViewSource Html
        {
            get => _html;
            set
            {
                _html = value;
                OnPropertyChanged(nameof(Html));
            }
        }

        [ExcludeFromCoverage]
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                // A new source object is created rather than the old one being edited, so the Html
                // setter raises its own change notification.
                Html = new HtmlWebViewSource() { Html = value };
                OnPropertyChanged(nameof(Text));
            }
        }
        #endregion

        #region Commands
        [ExcludeFromCoverage]
        public Command GoToMainCommand => _goToMainCommand ??= new Command(ExecuteGoToMainCommand);

        /// <summary>
        /// Marks the terms as accepted, then opens the main page and removes the pages in between.
        /// An exception here shows a generic alert instead of navigating.
        /// </summary>
        public async void ExecuteGoToMainCommand(object obj)
        {
            if (!EventDebouncer.ShouldBounce("Terms")) return;

            try
            {
                await Task.Run(() =>
                {
                    using (UserDialogsService.Loading("Loading"))
                    {
                        ExecuteAPICall(() =>
                        {
                            _profileService.UpdateTermsOfUse(true);
                        });
                    }
                });

                NavigationService.NavigateTo(AppPages.MainPage);
                NavigationService.RemovePageBetween();
            }
            catch (Exception e)
            {
                UserDialogsService.Alert("Something went wrong.");
            }
        }
        #endregion

        #region Methods
        private async void LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        // Text's setter rebuilds Html, which the web view is bound to, so it runs on
                        // the main thread.
                        var text = _profileService.GetTermsOfUseText();
                        Device.BeginInvokeOnMainThread(() => Text = text);
                    });

                    // Html is rebuilt from Text on the main thread, after Text is set there.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Html = new HtmlWebViewSource();
                        Html.Html = Text;
                    });
                }
            });
        }
        #endregion
    }
}
