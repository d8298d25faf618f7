/*
 * Backs a paged list of community user profiles shared by several tabs. It picks which
 * community-service query to run from the list type fixed at construction and, for some types,
 * from sub-type fields that derived classes set. ReloadList and the protected SearchUsers load
 * from offset 0, and LoadMoreCommand loads from the current item count so that the results are
 * appended. Each load runs Search through Task.Run, which passes a lambda to ExecuteAPICall that
 * fetches a UserList, converts its users to ProfileItem objects, replaces or extends Items, and
 * then calls OnItemsLoadIsDone to recompute the empty, more-to-load and total-text state.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Community.ProfileCard;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels.TabPages
{
    public class BaseUserTabViewModel : BaseViewModel
    {
        /// <summary>
        /// Chooses between the sent and received invitation queries when the list type is
        /// Invitations.
        /// </summary>
        public enum InvitationsType : int
        {
            SENT = 1,
            RECEIVED = 2
        }

        /// <summary>
        /// Chooses between the mutual and full connection queries when the list type is
        /// UserConnections.
        /// </summary>
        public enum UserConnectionsType : int
        {
            CYMEVEL = 1,
            MUTUAL = 2
        }

        /// <summary>
        /// Selects the branch taken in Search; an instance keeps the value it was constructed with.
        /// </summary>
        public enum UserListType : int
        {
            MyCommunity = 1,
            FindNewMembers = 2,
            Invitations = 3,
            UserConnections = 4
        }

        public BaseUserTabViewModel(UserListType listType, INavigationService navigationService, ICommunityService communityService, IUserDialogs userDialogsService,
            ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
            _communityService = communityService;
            // Items starts as an empty list, so the Items.Value.Count reads in OnItemsLoadIsDone
            // and ExecuteLoadMoreCommand work before any load has finished.
            Items = new ObservableProperty<IList<ProfileItem>>(new List<ProfileItem>());
            this.listType = listType;
        }

        protected readonly ICommunityService _communityService;
        /// <summary>
        /// Page size passed to every paged query; GetSuggestedUsers receives no size.
        /// </summary>
        protected const int USERS_TO_LOAD = 10;

        [ExcludeFromCoverage]
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        [ExcludeFromCoverage]
        public bool NoResults
        {
            get
            {
                return _noResults;
            }
            set
            {
                _noResults = value;
                OnPropertyChanged(nameof(NoResults));
            }
        }

        [ExcludeFromCoverage]
        public bool NoFilters
        {
            get
            {
                return _noFilters;
            }
            set
            {
                _noFilters = value;
                OnPropertyChanged(nameof(NoFilters));
            }
        }

        [ExcludeFromCoverage]
        public string SearchPhrase
        {
            get
            {
                return _searchPhrase;
            }
            set
            {
                _searchPhrase = value;
                OnPropertyChanged(nameof(SearchPhrase));
            }
        }

        [ExcludeFromCoverage]
        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                _totalCount = value;
                OnPropertyChanged(nameof(TotalCount));
            }
        }

        [ExcludeFromCoverage]
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged(nameof(IsBusy)); }
        }

        /// <summary>
        /// Recomputed after each load by comparing the loaded item count with TotalCount.
        /// </summary>
        [ExcludeFromCoverage]
        public bool IsMoreToLoad
        {
            get
            {
                return _isMoreToLoad;
            }
            set
            {
                _isMoreToLoad = value;
                OnPropertyChanged(nameof(IsMoreToLoad));
            }
        }

        [ExcludeFromCoverage]
        public ObservableProperty<IList<ProfileItem>> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        [ExcludeFromCoverage]
        public string TotalResultsText
        {
            get
            {
                return _totalResultsText;
            }
            set
            {
                _totalResultsText = value;
                OnPropertyChanged(nameof(TotalResultsText));
            }
        }

        [ExcludeFromCoverage]
        public UserCardType UserCardType
        {
            get
            {
                return _userCardType;
            }
            set
            {
                _userCardType = value;
                OnPropertyChanged(nameof(UserCardType));
            }
        }

        public void ReloadList()
        {
            // Clears the visible list before searching; the search itself uses skip 0, so it would
            // replace Items anyway.
            Items.Value = new List<ProfileItem>();
            SearchUsers();
        }

        protected void SearchUsers(bool showLoadingDialog = false)
        {
            // A skip of 0 makes Search replace Items instead of appending to them.
            SearchUsersAsync(showLoadingDialog, 0);
        }

        /// <summary>
        /// Runs as fire-and-forget, so callers return before any data arrives. With the dialog, the
        /// dialog closes when Search returns. Without it, only IsLoading signals progress, and it is
        /// reset when Search returns, whether the load succeeded or not.
        /// </summary>
        async void SearchUsersAsync(bool showLoadingDialog, int skip)
        {
            if (showLoadingDialog)
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    await Task.Run(() =>
                    {
                        Search(skip);
                    });
                }
            }
            else
            {
                IsLoading = true;

                await Task.Run(() =>
                {
                    Search(skip);
                });
                IsLoading = false;
            }
        }

        private void Search(int skip)
        {
            ExecuteAPICall(() =>
            {
                BusinessLogic.Models.API.Community.Output.UserList list = null;

                // The FindNewMembers branch depends on state held by other view models reached
                // through ViewModelLocator: the suggested-friends flag and the advanced-search
                // options.
                switch (listType)
                {
                    case UserListType.MyCommunity:
                        list = _communityService.SearchMyCommunity(skip, USERS_TO_LOAD, SearchPhrase);
                        break;
                    case UserListType.FindNewMembers:
                        if (ViewModelLocator.FindNewMembersTab.SuggestedFriendsVisible)
                        {
                            // Unlike the other queries, this call gets no skip, page size or
                            // search phrase.
                            list = _communityService.GetSuggestedUsers();
                        }
                        else
                        {
                            list = _communityService.SearchUsers(skip, USERS_TO_LOAD, ViewModelLocator.AdvancedSearch.Options, SearchPhrase);
                        }
                        break;
                    case UserListType.Invitations:
                        if (selectedInvitationsType == InvitationsType.SENT)
                        {
                            list = _communityService.GetUserSentInvitations(skip, USERS_TO_LOAD);
                        }
                        else if (selectedInvitationsType == InvitationsType.RECEIVED)
                        {
                            list = _communityService.GetUserReceivedInvitations(skip, USERS_TO_LOAD);
                        }
                        break;
                    case UserListType.UserConnections:
                        if (selectedUserConnectionsType == UserConnectionsType.MUTUAL)
                        {
                            list = _communityService.GetUserMutualConnections(userId, skip, USERS_TO_LOAD);
                        }
                        else if (selectedUserConnectionsType == UserConnectionsType.CYMEVEL)
                        {
                            list = _communityService.GetUserConnections(userId, skip, USERS_TO_LOAD);
                        }
                        break;
                    default:
                        break;
                }
                
                // TotalCount is the total reported by the service across all pages, not the size
                // of this page; for example, a total of 25 can arrive with only 10 users.
                TotalCount = list.TotalCount;

                // For a later page, copies the current items into a new list, adds the new page,
                // and assigns the combined list back, so Items.Value is replaced as a whole rather
                // than changed in place.
                if (skip > 0)
                {
                    var previousItems = Items.Value.ToList();
                    var newItems = ConvertToProfileItems(list.Users);
                    previousItems.AddRange(newItems);
                    Items.Value = previousItems;
                }
                else
                {
                    Items.Value = ConvertToProfileItems(list.Users);
                }

                // Runs inside the lambda given to ExecuteAPICall, after Items has been updated, so
                // the counts it compares include the page just loaded.
                OnItemsLoadIsDone();
            });
        }

        protected string resPath = "resource://CymeVel.Resources.";
        
        /// <summary>
        /// Protected defaults that derived classes can change before searching; the query chosen in
        /// Search follows the current values.
        /// </summary>
        protected InvitationsType selectedInvitationsType = InvitationsType.SENT;
        protected UserConnectionsType selectedUserConnectionsType = UserConnectionsType.MUTUAL;
        /// <summary>
        /// Read only by the two UserConnections queries.
        /// </summary>
        protected int userId = -1;

        /// <summary>
        /// Produces one ProfileItem per user, in the same order; a missing graduation year becomes
        /// 0.
        /// </summary>
        protected List<ProfileItem> ConvertToProfileItems(List<BusinessLogic.Models.API.Community.Output.User> users)
        {
            var convertedList = new List<ProfileItem>();
            foreach (var item in users)
            {             
                convertedList.Add(new ProfileItem
                {
                    Id = item.UserId,
                    FirstName = item.FirstName,
                    LastName = item.LastName,
                    IsConnected = item.IsConnected,
                    AvatarUrl = item.AvatarUrl,
                    Badges = item.Badges,
                    School = item.School,
                    EducationalLevel = item.EducationalLevel,
                    GraduationYear = item.Graduation ?? 0,
                    City = item.City,
                    State = item.State,
                    PrimaryInterest = item.PrimaryInterest
                });
            }

            return convertedList;
        }

        /// <summary>
        /// The command is typed for ProfileItem, but the as cast still returns early on null or any
        /// other parameter.
        /// </summary>
        private void ExecuteItemTappedCommand(object obj)
        {
            var item = obj as ProfileItem;
            if (item == null) { return; }

            // Navigation goes ahead only when EventDebouncer.ShouldBounce returns true for the key
            // "UserProfile"; the profile page receives the item's Id.
            if (!EventDebouncer.ShouldBounce(eventName: "UserProfile")) { return; }
            NavigationService.NavigateTo(AppPages.CommunityUserProfilePage, item.Id);
        }

        public virtual void OnItemsLoadIsDone()
        {
            IsLoading = false;
            // Any total of 0 or less counts as no results.
            NoResults = TotalCount <= 0;
            // With a total of 25, there is more to load after the first page (10 < 25), still more
            // after the second (20 < 25), and nothing more after the third (25).
            IsMoreToLoad = Items.Value.Count < TotalCount;
            TotalResultsText = $"Results: {TotalCount}";
        }

        public virtual void ExecuteLoadMoreCommand()
        {
            // Uses the number of items already shown as the skip; with 10 loaded, the service is
            // asked for users from offset 10, and Search appends them. This path always shows the
            // loading dialog.
            SearchUsersAsync(true, Items.Value.Count);
        }

        protected void ClearItems()
        {
            Items.Value = new List<ProfileItem>();
        }

        /// <summary>
        /// Created on first access and reused after that; the other commands follow the same
        /// pattern.
        /// </summary>
        [ExcludeFromCoverage]
        public Command ItemTappedCommand
            => _itemTappedCommand ?? (_itemTappedCommand = new Command<ProfileItem>(ExecuteItemTappedCommand));

        [ExcludeFromCoverage]
        public Command LoadMoreCommand
            => _loadMoreCommand ?? (_loadMoreCommand = new Command(ExecuteLoadMoreCommand));

        private bool _isLoading;
        private bool _isBusy;
        private bool _noResults;
        private bool _noFilters;
        private string _searchPhrase;
        private int _totalCount;
        private bool _isMoreToLoad;
        private string _totalResultsText;
        private ObservableProperty<IList<ProfileItem>> _items;
        private UserCardType _userCardType;

        private Command<ProfileItem> _itemTappedCommand;
        private Command _loadMoreCommand;

        private UserListType listType;
    }
}
