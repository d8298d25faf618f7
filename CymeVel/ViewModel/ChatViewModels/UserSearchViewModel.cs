/*
 * Backs a paged user search used to start chats. It queries the community service and keeps a
 * bindable list of users, together with the server's total count and the flags the page binds to.
 * The search, search exit and load more commands each call SearchUsersAsync, which runs Search on
 * a worker thread, optionally under a loading dialog. Search replaces the list when skip is zero
 * and appends otherwise, then OnItemsLoadIsDone recomputes NoResults and IsMoreToLoad. Search
 * reads SearchPhrase at the moment it runs, so the phrase must be set before a search fires.
 * Tapping a user opens a conversation or that user's profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models;
using CymeVel.BusinessLogic.Models.API.Chat.Input;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Helpers;
using CymeVel.Services.Implementations;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.ChatViewModels
{
    public class UserSearchViewModel : BaseViewModel
    {
        protected readonly ICommunityService communityService;
        protected readonly IChatService chatService;
        /// <summary>
        /// Page size passed as the take count on every search. Load more skips the number already
        /// shown, so with 10 per page the second request skips 10 and the third skips 20.
        /// </summary>
        protected const int ITEMS_TO_LOAD = 10;

        private string _searchPhrase;
        private int _totalCount;
        private bool _isLoading;
        private bool _isSearchModeActive;
        private bool _noResults;
        private bool _isMoreToLoad;
        private ObservableProperty<IList<User>> _items;
        private Command _searchExitCommand;
        private Command _searchCommand;
        private Command<User> _itemTappedCommand;
        private Command _loadMoreCommand;
        protected string resPath = "resource://CymeVel.Resources.";

        public UserSearchViewModel(INavigationService navigationService, IUserDialogs userDialogsService,
            ITranslationService translationService, ICommunityService communityService,
            IChatService chatService) : base(navigationService, userDialogsService, translationService)
        {
            PageTitle = "New Message";
            this.communityService = communityService;
            this.chatService = chatService;

            // The list starts empty rather than null, because OnItemsLoadIsDone and
            // ExecuteLoadMoreCommand read Items.Value.Count and the append branch of Search copies
            // Items.Value.
            Items = new ObservableProperty<IList<User>>(new List<User>(), null, null, true);
        }

        [ExcludeFromCoverage]
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        [ExcludeFromCoverage]
        public bool NoResults
        {
            get { return _noResults; }
            set
            {
                _noResults = value;
                OnPropertyChanged("NoResults");
            }
        }
        [ExcludeFromCoverage]
        public string SearchPhrase
        {
            get { return _searchPhrase; }
            set
            {
                _searchPhrase = value;
                OnPropertyChanged("SearchPhrase");
            }
        }

        [ExcludeFromCoverage]
        public int TotalCount
        {
            get { return _totalCount; }
            set
            {
                _totalCount = value;
                OnPropertyChanged("TotalCount");
            }
        }

        [ExcludeFromCoverage]
        public bool IsSearchModeActive
        {
            get { return _isSearchModeActive; }
            set
            {
                _isSearchModeActive = value;
                OnPropertyChanged("IsSearchModeActive");
            }
        }

        [ExcludeFromCoverage]
        public bool IsMoreToLoad
        {
            get { return _isMoreToLoad; }
            set
            {
                _isMoreToLoad = value;
                OnPropertyChanged("IsMoreToLoad");
            }
        }

        [ExcludeFromCoverage]
        public ObservableProperty<IList<User>> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Unlike the command paths, this runs Search(0) on the calling thread with no dialog, and
        /// it replaces the list with the first page.
        /// </summary>
        public void ReloadList()
        {
            Search(0);
        }

        protected void SearchUsers(bool showLoadingDialog = false)
        {
            SearchUsersAsync(showLoadingDialog, 0);
        }

        /// <summary>
        /// Callers cannot await this method and get control back at the first await. The using
        /// keeps the loading dialog open until Search finishes on the worker thread, and disposing
        /// it closes the dialog.
        /// </summary>
        private async void SearchUsersAsync(bool showLoadingDialog, int skip)
        {
            if (showLoadingDialog)
            {
                using (var loading = UserDialogsService.Loading("Loading", null, null, true))
                {
                    await Task.Run(() =>
                    {
                        Search(skip);
                    });
                }
            }
            else
            {
                await Task.Run(() =>
                {
                    Search(skip);
                });
            }
        }

        /// <summary>
        /// The skip value decides between replacing and appending. Example: 10 users are shown, the
        /// total is 25, and load more passes skip 10. The 10 returned users make 20, so
        /// IsMoreToLoad stays true. The next call passes skip 20 and gets 5, giving 25, so
        /// IsMoreToLoad becomes false.
        /// </summary>
        private void Search(int skip)
        {
            ExecuteAPICall(() =>
            {
                var result = communityService.SearchChatUsers(SearchPhrase, skip, ITEMS_TO_LOAD);
                
                // TotalCount is set before the list changes so that OnItemsLoadIsDone compares the
                // new count against the server's latest total.
                TotalCount = result.TotalCount;

                if (skip > 0)
                {
                    // The current items are copied into a new list, the new page is added, and the
                    // new list is assigned to Value, rather than the existing list being changed
                    // in place.
                    var tempList = Items.Value.ToList();
                    tempList.AddRange(result.Users);
                    Items.Value = tempList;
                }
                else
                {
                    Items.Value = result.Users;
                }

                OnItemsLoadIsDone();
            });
        }

        /// <summary>
        /// Only a connected user who has a Guid gets a conversation lookup, keyed by a list holding
        /// that one Guid. If the lookup succeeds, the conversation page gets the returned id. If it
        /// fails, the page gets the user's full name and no id. Any other user opens the profile
        /// page by UserId.
        /// </summary>
        private void ExecuteItemTappedCommand(User user)
        {
            if (user.IsConnected && user.Guid != null)
            {
                ExecuteAPICall(() =>
                {
                    var users = new List<Guid> { user.Guid.Value };
                    var request = new ApiChatConversationByUsersRequest
                    {
                        Users = users
                    };

                    var result = chatService.GetConversationIdByUsers(request);
                    if (result.IsSuccess)
                    {
                        NavigationService.NavigateTo(AppPages.CommunityConversation, 
                            new ConversationNavigationParams(users, conversationId: result.Data));
                    }
                    else
                    {
                        NavigationService.NavigateTo(AppPages.CommunityConversation,
                            new ConversationNavigationParams(users, userName: user.FullName));
                    }
                });
            }
            else
            {
                NavigationService.NavigateTo(AppPages.CommunityUserProfilePage, user.UserId);
            }
        }

        /// <summary>
        /// NoResults is true when the total is zero or negative. IsMoreToLoad is true while fewer
        /// items are loaded than the server total, so 20 loaded of 25 gives true.
        /// </summary>
        public virtual void OnItemsLoadIsDone()
        {
            NoResults = TotalCount <= 0;
            IsMoreToLoad = Items.Value.Count < TotalCount;
        }

        /// <summary>
        /// The skip is the number of items already loaded, so the next page continues where the
        /// list ends.
        /// </summary>
        public virtual void ExecuteLoadMoreCommand()
        {
            SearchUsersAsync(true, Items.Value.Count);
        }

        /// <summary>
        /// Search mode is switched on before the request. The request itself uses whatever
        /// SearchPhrase is currently bound.
        /// </summary>
        public virtual void ExecuteSearchCommand()
        {
            IsSearchModeActive = true;
            SearchUsersAsync(true, 0);
        }

        /// <summary>
        /// The phrase is cleared before the search starts, so the reload asks for users with an
        /// empty phrase and skip 0.
        /// </summary>
        public virtual void ExecuteSearchExitCommand()
        {
            IsSearchModeActive = false;
            SearchPhrase = string.Empty;
            SearchUsersAsync(true, 0);
        }
        protected void ClearItems()
        {
            Items.Value = new List<User>();
        }

        #region Commands

        [ExcludeFromCoverage]
        public Command SearchCommand
        {
            get
            {
                // Each command is created on first access and cached, so bindings always get the
                // same instance.
                return _searchCommand ?? (_searchCommand = new Command(ExecuteSearchCommand));
            }
        }

        [ExcludeFromCoverage]
        public Command SearchExitCommand 
        {
            get
            {
                return _searchExitCommand ?? (_searchExitCommand = new Command(ExecuteSearchExitCommand));
            }
        }

        [ExcludeFromCoverage]
        public Command ItemTappedCommand
        {
            get
            {
                return _itemTappedCommand ?? (_itemTappedCommand = new Command<User>(ExecuteItemTappedCommand));
            }
        }

        [ExcludeFromCoverage]
        public Command LoadMoreCommand
        {
            get
            {
                return _loadMoreCommand ?? (_loadMoreCommand = new Command(ExecuteLoadMoreCommand));
            }
        }

        #endregion
    }
}
