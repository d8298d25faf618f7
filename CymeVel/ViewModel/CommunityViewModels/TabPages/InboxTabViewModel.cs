/*
 * Backs the inbox tab's list of chat conversations. It pages conversations from the chat service,
 * either all of them or filtered by SearchPhrase while search mode is on, and keeps them in a
 * bindable list with count and state flags. Reload, search, search exit and load more all go
 * through SearchConversationsAsync to Search on a worker thread. Search replaces the list or
 * appends to it depending on skip, then OnItemsLoadIsDone updates the flags. The constructor
 * subscribes to ChatHubService.Message and Cleanup unsubscribes. Each incoming message either
 * patches the matching conversation and re-sorts the list or triggers a fresh first-page load.
 */
using Acr.UserDialogs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Chat.Input;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.BusinessLogic.Models;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using BL = CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels.TabPages
{
    public class InboxTabViewModel : BaseViewModel
    {
        protected readonly IChatService chatService;
        protected readonly ICommunityService communityService;
        protected readonly ISettingsService settingsService;
        /// <summary>
        /// Page size for every conversation request. Load more skips the number already shown.
        /// </summary>
        protected const int CONVERSATIONS_TO_LOAD = 10;
        private string _searchPhrase;
        private int _totalCount;
        private bool _isLoading;
        private bool _isSearchModeActive;
        private bool _noResults;
        private bool _isMoreToLoad;
        private ObservableProperty<IList<ApiChatConversationResponse>> _items;
        private Command _searchExitCommand;
        private Command _searchCommand;
        private Command<ApiChatConversationResponse> _itemTappedCommand;
        private Command<ApiChatConversationResponse> _blockUserCommand;
        private Command _loadMoreCommand;
        protected string resPath = "resource://CymeVel.Resources.";
        protected int userId = -1;

        /// <summary>
        /// Holds the "Results for:" caption while search mode is on. ExecuteSearchExitCommand sets
        /// it back to an empty string.
        /// </summary>
        public ObservableProperty<string> SearchResultText { get; set; } = new ObservableProperty<string>(null, null, true);

        public InboxTabViewModel(INavigationService navigationService, IUserDialogs userDialogsService,
            ITranslationService translationService, IChatService chatService, ICommunityService communityService, 
            ISettingsService settingsService) : base(navigationService, userDialogsService, translationService)
        {
            this.chatService = chatService;
            this.communityService = communityService;
            this.settingsService = settingsService;
            Items = new ObservableProperty<IList<ApiChatConversationResponse>>(new List<ApiChatConversationResponse>(), null, null, true);
            // This subscription stays in place until Cleanup runs. Without Cleanup, every chat
            // message keeps reaching ChatHubService_Message.
            ChatHubService.Message += ChatHubService_Message;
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
        public ObservableProperty<IList<ApiChatConversationResponse>> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// ReloadList returns before the data arrives because SearchConversationsAsync is not
        /// awaited. Search reads IsSearchModeActive, so a reload during search mode keeps the
        /// current filter and resets to skip 0.
        /// </summary>
        public void ReloadList()
        {
            SearchConversations(false);
        }

        protected void SearchConversations(bool showLoadingDialog = false)
        {
            SearchConversationsAsync(showLoadingDialog, 0);
        }

        /// <summary>
        /// Only the branch without a dialog toggles IsLoading. The dialog branch relies on the
        /// dialog, and OnItemsLoadIsDone also sets IsLoading to false.
        /// </summary>
        private async void SearchConversationsAsync(bool showLoadingDialog, int skip)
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
                // IsLoading is cleared when Search returns, whether the load succeeded or not.
                IsLoading = true;
                await Task.Run(() =>
                {
                    Search(skip);
                });
                IsLoading = false;
            }
        }

        /// <summary>
        /// Search mode picks the overload that takes SearchPhrase. Otherwise all conversations are
        /// paged. With skip 0 the list is replaced, and with a positive skip the new page is
        /// appended to a copy of the current items.
        /// </summary>
        private void Search(int skip)
        {
            ExecuteAPICall(() =>
            {
                var result = IsSearchModeActive ?
                chatService.GetConversations(SearchPhrase, skip, CONVERSATIONS_TO_LOAD) :
                chatService.GetConversations(skip, CONVERSATIONS_TO_LOAD);

                TotalCount = result.TotalCount;

                if (skip > 0)
                {
                    var tempList = Items.Value.ToList();
                    tempList.AddRange(result.Items);
                    Items.Value = tempList;
                }
                else
                {
                    Items.Value = result.Items;
                }

                OnItemsLoadIsDone();
            });
        }

        /// <summary>
        /// The navigation list holds the conversation's other user and then the signed-in user from
        /// settings. A last message id is passed only in search mode, otherwise null.
        /// </summary>
        private void ExecuteItemTappedCommand(ApiChatConversationResponse item)
        {
            var users = new List<Guid>();
            users.Add(item.UserId);
            users.Add(settingsService.UserId);

            var navParameter = new ConversationNavigationParams(users, item.ObjectId,
                lastMessageId: IsSearchModeActive ? item.LastMessageId : null);

            NavigationService.NavigateTo(AppPages.CommunityConversation, navParameter);
        }

        /// <summary>
        /// Blocking happens only if the user accepts the confirmation dialog. Declining does
        /// nothing.
        /// </summary>
        private void ExecuteBlockUserCommand(ApiChatConversationResponse item)
        {
            var message = $"Are you sure that you want block {item.Name}?\nYou will be no longer connected";
            UserDialogsService.Confirm(new ConfirmConfig
            {
                Message = message,
                OnAction = (bool accepted) =>
                {
                    if (accepted)
                    {
                        BlockUser(item.UserId);
                    }
                }
            });
        }

        private void BlockUser(Guid userId)
        {
            // The loading dialog stays open while the block request runs inside ExecuteAPICall. On
            // success both this inbox and the My Community tab reload, since the block changes who
            // is connected. On failure the server's message is shown in an alert.
            using (var loading = UserDialogsService.Loading("Loading", null, null, true))
            {
                ExecuteAPICall(() =>
                {
                    var result = communityService.BlockUser(userId);
                    if (result.IsSuccess)
                    {
                        ReloadList();
                        ViewModelLocator.MyCommunityTab.ReloadList();
                    }
                    else
                    {
                        UserDialogsService.Alert(result.Message);
                    }
                });
            }
        }

        /// <summary>
        /// IsLoading is cleared here as well, so the flag drops after every completed load,
        /// including loads started with a dialog.
        /// </summary>
        public virtual void OnItemsLoadIsDone()
        {
            IsLoading = false;
            NoResults = TotalCount <= 0;
            IsMoreToLoad = Items.Value.Count < TotalCount;
        }

        public virtual void ExecuteLoadMoreCommand()
        {
            SearchConversationsAsync(true, Items.Value.Count);
        }

        public virtual void ExecuteSearchCommand()
        {
            IsSearchModeActive = true;
            SearchResultText.Value = $"Results for: {SearchPhrase}";
            SearchConversationsAsync(true, 0);
        }

        public virtual void ExecuteSearchExitCommand()
        {
            IsSearchModeActive = false;
            SearchPhrase = string.Empty;
            SearchResultText.Value = string.Empty;
            SearchConversationsAsync(true, 0);
        }

        protected void ClearItems()
        {
            Items.Value = new List<ApiChatConversationResponse>();
        }

        /// <summary>
        /// A full first-page reload happens in search mode, or when the message belongs to a
        /// conversation not in the list. Otherwise the matching conversation is updated in place
        /// and the list is re-sorted newest first. Example: A was last active at 10:00 and B at
        /// 09:00. A message for B at 10:05 gives the order B, A. HasUnreadMessages is false when
        /// the signed-in user sent the message.
        /// </summary>
        private void ChatHubService_Message(object sender, ApiChatMessageResponse message)
        {
            if (IsSearchModeActive || !Items.Value.Any(c => c.ObjectId == message.ConversationId))
            {
                SearchConversations();
                return;
            }

            var tempList = Items.Value.ToList();
            // First always finds a match here, because the Any check above returns early when no
            // conversation matches.
            var conversation = tempList.First(c => c.ObjectId == message.ConversationId);
            conversation.LastMessage = message.Message;
            conversation.LastMessageDate = message.SendDate;
            conversation.LastMessageUserName = message.FromUser;
            conversation.HasUnreadMessages = message.FromUserId != settingsService.UserId;

            tempList = tempList.OrderByDescending(c => c.LastMessageDate).ToList();

            // Value gets a new list built from the sorted items. The conversation objects
            // themselves are the same ones just changed.
            Items.Value = new List<ApiChatConversationResponse>(tempList);
        }

        /// <summary>
        /// The base cleanup runs first, then the message handler is detached.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            ChatHubService.Message -= ChatHubService_Message;
        }

        #region Commands

        [ExcludeFromCoverage]
        public Command SearchCommand
        {
            get
            {
                // Each command is created on first access and cached for reuse.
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
                return _itemTappedCommand ?? (_itemTappedCommand = new Command<ApiChatConversationResponse>(ExecuteItemTappedCommand));
            }
        }

        [ExcludeFromCoverage]
        public Command BlockUserCommand
        {
            get
            {
                return _blockUserCommand ?? (_blockUserCommand = new Command<ApiChatConversationResponse>(ExecuteBlockUserCommand));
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
