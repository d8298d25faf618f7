/*
 * Drives the side menu. MenuNavigateCommand maps a string action to a main-page return, a logout
 * or a page named by AppPages, and LoadData fetches the user's profile for display. Every tap
 * first passes a shared debouncer keyed "menu". LoadData moves the fetch onto a worker thread and
 * keeps a loading dialog open until LoadProfile returns. The profile reaches the view through the
 * Profile observable.
 */
using System;
using CymeVel.ViewModel;
using CymeVel.Services.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Acr.UserDialogs;
using Profile = CymeVel.BusinessLogic.Models.API.Profile.Output.Profile;

namespace CymeVel.ViewModel.MenuViewModels
{
    public class MenuViewModel : BaseViewModel
    {
        private readonly ISettingsService _settingsService;
        private readonly IProfileService profileService;
        private readonly IAccountService accountService;
        private Command _menuNavigateCommand;
        public MenuViewModel(IProfileService profileService, INavigationService navigationService, IUserDialogs userDialogs, 
            ISettingsService settingsService, ITranslationService translationService, IAccountService accountService) 
            : base(navigationService, userDialogs, translationService)
        {
            Profile = new ObservableProperty<Profile>();
            this.profileService = profileService;
            this._settingsService = settingsService;
            this.accountService = accountService;
        }


        [ExcludeFromCoverage]
        public Command MenuNavigateCommand
        {
            get { return _menuNavigateCommand ?? (_menuNavigateCommand = new Command(ExecuteMenuNavigateCommand)); }
        }

        public ObservableProperty<Profile> Profile { get; set; }

        void ExecuteMenuNavigateCommand(object obj)
        {
            // The command continues only when ShouldBounce returns true for the "menu" key;
            // otherwise the tap is dropped with no action.
            if (!EventDebouncer.ShouldBounce("menu"))
            {
                return;
            }

            string action = (string)obj;

            switch (action)
            {
                case "Home":
                    NavigationService.NavigateTo(AppPages.MainPage);
					// Any exception from RemovePageBetween is swallowed, so the navigation to the
					// main page still stands.
					try
					{
						NavigationService.RemovePageBetween();
					}
					catch
					{

					}
					
                    break;

                // The account-service logout and the return to the root page come first. Only then
                // are the stored login, token and user id cleared to empty values.
                case "Logout":
                    accountService.Logout();
                    NavigationService.GoToRoot();
                    _settingsService.Login = string.Empty;
                    _settingsService.Token = string.Empty;
                    _settingsService.UserId = Guid.Empty;
                    break;

                default:
                    // The TryParse result is ignored. An action that names no AppPages member
                    // leaves destinationPage at default(AppPages), numeric 0, and that page is
                    // opened.
                    Enum.TryParse(action, out AppPages destinationPage);
                    NavigationService.NavigateTo(destinationPage);
                    break;
            }
        }

        public async Task LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading())
                {
                    LoadProfile();
                }
            });
        }

        void LoadProfile()
        {
            ExecuteAPICall(() =>
            {
                var profile = profileService.GetProfile();
                // Appending "?distinct=" and a generated key gives the avatar URL a fresh query
                // each load. A null AvatarUrl becomes just the query text, because string
                // concatenation treats null as empty.
                profile.BasicInfo.AvatarUrl = profile.BasicInfo.AvatarUrl + "?distinct=" + KeyGenerator.GetUniqueKey(20);
                Profile.Value = profile;
            });

        }
    }
}
