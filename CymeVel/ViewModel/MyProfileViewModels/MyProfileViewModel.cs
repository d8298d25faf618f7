/*
 * Loads the user's profile for the profile screen and offers a command to open the update page.
 * The constructor starts LoadData itself, and because that method is async void and not awaited,
 * construction returns before the profile arrives. Profile holds no value until LoadProfile sets
 * it. The fetch runs on a worker thread through ExecuteAPICall while a loading dialog is shown.
 */
using Acr.UserDialogs;
using System;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using CymeVel.ViewModel;
using Xamarin.Forms;

namespace CymeVel.ViewModel.MyProfileViewModels
{
    public class MyProfileViewModel : BaseViewModel
    {
        private readonly ICommunityService communityService;
        private readonly IProfileService profileService;
        public MyProfileViewModel(IProfileService profileService, ICommunityService communityService, 
            INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService) 
            : base(navigationService, userDialogs, translationService)
        {
            GoToUpdateCommand =
                new ObservableProperty<Command>(new Command(GoToUpdateCommandExecute));
            Profile = new ObservableProperty<Profile>();
            PageTitle = "My Profile";
            this.profileService = profileService;
            this.communityService = communityService;
            // Must follow the assignments above, because LoadProfile reads profileService and
            // writes Profile.Value, so both need to exist before the load starts.
            LoadData();
        }
        public ObservableProperty<Command> GoToUpdateCommand { get; set; }
        public ObservableProperty<Profile> Profile { get; set; }

        public async void LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading())
                {
                    ExecuteAPICall(LoadProfile);
                }
            });
        }

        private async void GoToUpdateCommandExecute(object obj)
        {
            NavigationService.NavigateTo(Helpers.AppPages.MyProfileUpdatePage);
        }
        

        private void LoadProfile()
        {
            var profile = profileService.GetProfile();
            // Adds the same "?distinct=" suffix as the menu's profile load, so both screens build
            // avatar URLs the same way.
            profile.BasicInfo.AvatarUrl = profile.BasicInfo.AvatarUrl + "?distinct=" + KeyGenerator.GetUniqueKey(20);
            Profile.Value = profile;
        }
        
    }
}
