/*
 * Specialises the user list for the tab that switches between suggested users and advanced-search
 * results. The base Search reads SuggestedFriendsVisible through
 * ViewModelLocator.FindNewMembersTab to choose between these two queries, and running a search
 * sets the flag false so the filtered query is used. The number of applied filters is read from
 * the AdvancedSearch options; it drives NoFilters and the applied-filters text added after each
 * load.
 */
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels.TabPages
{
    public class FindNewMembersTabViewModel : BaseUserTabViewModel
    {
        public FindNewMembersTabViewModel(INavigationService navigationService, ICommunityService communityService, IUserDialogs userDialogsService,
            ITranslationService translationService)
            : base(UserListType.FindNewMembers, navigationService, communityService, userDialogsService, translationService)
        {
            // Counts the filters so that NoFilters is correct before the first load. The card type
            // is set here because the field initializer that makes SuggestedFriendsVisible true
            // does not run the property setter.
            GetFiltersCount();
            UserCardType = UserCardType.SuggestedFriend;
        }

        [ExcludeFromCoverage]
        public string AppliedFiltersText
        {
            get
            {
                return _appliedFiltersText;
            }
            set
            {
                _appliedFiltersText = value;
                OnPropertyChanged(nameof(AppliedFiltersText));
            }
        }

        [ExcludeFromCoverage]
        public bool SuggestedFriendsVisible
        {
            get
            {
                return _suggestedFriendsVisible;
            }
            set
            {
                _suggestedFriendsVisible = value;
                // Keeps the card style in step with the flag: suggested-friend cards for
                // suggestions, connection cards for search results.
                UserCardType = value == true ? UserCardType.SuggestedFriend : UserCardType.Connection;
                OnPropertyChanged(nameof(SuggestedFriendsVisible));
            }
        }

        /// <summary>
        /// Recounts the filters before searching, so the text written when the load completes
        /// reflects the new count.
        /// </summary>
        public void OnFiltersChanged()
        {
            GetFiltersCount();
            ExecuteSearchCommand();
        }

        public void GetFiltersCount()
        {
            appliedFiltersCount = ViewModelLocator.AdvancedSearch.Options.GetAppliedFiltersCount();
            NoFilters = appliedFiltersCount == 0;
        }

        public override void OnItemsLoadIsDone() {
            base.OnItemsLoadIsDone();

            // Uses the count captured by the last GetFiltersCount call rather than reading the
            // options again.
            AppliedFiltersText = $"Applied filters: {appliedFiltersCount}";
        }

        private void ExecuteSearchCommand()
        {
            // Must come before SearchUsers: when this is the instance returned by
            // ViewModelLocator.FindNewMembersTab, the base Search then runs the filtered
            // SearchUsers query instead of the suggestions query.
            SuggestedFriendsVisible = false;
            SearchUsers(true);
        }

        private void ExecuteGoToAdvSearchCommand()
        {
            NavigationService.NavigateTo(AppPages.AdvancedSearchPage);
        }

        private void ExecuteClearFiltersCommand()
        {
            // Clears the shared advanced-search options first, so the recount gives the cleared
            // number and the search that follows runs with no filters.
            ViewModelLocator.AdvancedSearch.Clear();
            OnFiltersChanged();
        }

        [ExcludeFromCoverage]
        public Command SearchCommand => _searchCommand ?? (_searchCommand = new Command(ExecuteSearchCommand));

        [ExcludeFromCoverage]
        public Command GoToAdvSearchCommand => _goToAdvSearchCommand ?? (_goToAdvSearchCommand = new Command(ExecuteGoToAdvSearchCommand));

        [ExcludeFromCoverage]
        public Command ClearFiltersCommand => _clearFiltersCommand ?? (_clearFiltersCommand = new Command(ExecuteClearFiltersCommand));

        private bool _suggestedFriendsVisible = true;

        private int appliedFiltersCount;
        private string _appliedFiltersText;

        private Command _searchCommand;
        private Command _goToAdvSearchCommand;
        private Command _clearFiltersCommand;
    }
}
