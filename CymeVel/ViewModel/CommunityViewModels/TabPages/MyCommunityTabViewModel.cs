/*
 * Backs the My Community tab, a BaseUserTabViewModel using the MyCommunity list type. It adds a
 * connected-members caption and a shortcut to the Find New Members tab. InitIfNeeded loads the
 * list once without a dialog, and the search command reloads it with a dialog. Each finished load
 * refreshes the caption from TotalCount. InboxTabViewModel reaches this instance through
 * ViewModelLocator to reload it after blocking a user.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight.Command;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels.TabPages
{
    public class MyCommunityTabViewModel : BaseUserTabViewModel
    {
        /// <summary>
        /// Guards InitIfNeeded so the first load runs only once.
        /// </summary>
        private bool isAfterInit = false;

        private string _connectedMembersText;

        private Command _searchCommand;
        private Command _goToFindNewMembersCommand;

        public MyCommunityTabViewModel(INavigationService navigationService,
            ICommunityService communityService, IUserDialogs userDialogsService,
            ITranslationService translationService) : base(UserListType.MyCommunity,
                navigationService, communityService, userDialogsService, translationService)
        {
        }

        [ExcludeFromCoverage]
        public string ConnectedMembersText
        {
            get { return _connectedMembersText; }
            set
            {
                _connectedMembersText = value;
                OnPropertyChanged("ConnectedMembersText");
            }
        }

        public void InitIfNeeded()
        {
            if (!isAfterInit)
            {
                isAfterInit = true;
                SearchUsers(false);
            }
        }

        /// <summary>
        /// The base handler runs first, then the caption is rebuilt from the total just loaded. A
        /// total of 7 gives "Connected Members: 7".
        /// </summary>
        public override void OnItemsLoadIsDone()
        {
            base.OnItemsLoadIsDone();
            ConnectedMembersText = $"Connected Members: {TotalCount}";
        }

        private void ExecuteSearchCommand()
        {
            SearchUsers(true);
        }

        private void ExecuteGoToFindNewMembersCommand()
        {
            // Switches tabs on the main community view model instead of navigating to a new page.
            ViewModelLocator.CommunityMain.ChangeTab(CommunityTab.FindNewMembers);
        }


        #region Commands

        [ExcludeFromCoverage]
        public Command SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new Command(ExecuteSearchCommand));
            }
        }

        [ExcludeFromCoverage]
        public Command GoToFindNewMembersCommand
        {
            get
            {
                return _goToFindNewMembersCommand ?? (_goToFindNewMembersCommand = new Command(ExecuteGoToFindNewMembersCommand));
            }
        }

        #endregion
    }
}
