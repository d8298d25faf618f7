/*
 * Runs one chat conversation screen. ExtendedInfiniteScrollCollection is an observable list that
 * never loads anything itself; it raises ScrollUp or ScrollDown when the list view reaches its
 * first or last item. CommunityConversationViewModel takes the conversation id, recipients and an
 * optional anchor message id from OnParameterArrived, rebuilds Items with fresh scroll handlers,
 * then loads the conversation and a first batch of messages. With an anchor set, scroll events
 * fetch older or newer batches, and hub messages only reveal a new-message button. Without an
 * anchor, sent and received messages are appended and the list scrolls down. ReloadMessages drops
 * the anchor and reloads the latest batch.
 */
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CommunityViewModels
{
    /// <summary>
    /// CanLoadMore is always true but ShouldLoadMore always returns false, so the scroll view never
    /// asks this collection to load. Paging is driven entirely by the ScrollUp and ScrollDown
    /// events.
    /// </summary>
    public class ExtendedInfiniteScrollCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>, Xamarin.Forms.Extended.IInfiniteScrollDetector, Xamarin.Forms.Extended.IInfiniteScrollLoader

    {
        /// <inheritdoc/>
        public bool IsLoadingMore { get; private set; }

        /// <inheritdoc/>
        public bool CanLoadMore { get => true; }


        /// <summary>
        /// Events fire only while this is true. The view model clears it while a batch is being
        /// fetched.
        /// </summary>
        public bool ScrollUpDownDetectionEnabled { get; set; }


        /// <summary>
        /// Remembers the first item that already raised ScrollUp, so the same top item seen again
        /// raises no second event. LastBottomItem does the same for ScrollDown.
        /// </summary>
        public T LastTopItem { get; private set; }

        public T LastBottomItem { get; private set; }



        public event EventHandler ScrollUp;
        public event EventHandler ScrollDown;


        /// <inheritdoc/>
        public async Task LoadMoreAsync()
        {

        }


        public void AddRange(IEnumerable<T> collection)
        {
            // Each Add raises its own collection change, then a single "Items" property change
            // follows.
            foreach (var item in collection) Add(item);

            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Items"));
        }

        public void AddRangeAtStart(IEnumerable<T> collection)
        {
            // Each item is inserted at index 0, so the input order is reversed at the top. An
            // input of [c, b, a], newest first, ends as [a, b, c, ...]. This is why GetItemsAsync
            // sorts older batches by descending date.
            foreach (var item in collection) InsertItem(0, item);

            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Items"));
        }

        public void AddItem(T item)
        {
            Add(item);

            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Items"));
        }

        /// <summary>
        ///     Invoked by an <see cref="IInfiniteScrollDetectingView" />
        ///     when it has scrolled to within a certain range of an item.
        /// </summary>
        /// <returns>
        ///     Whether to load more.
        /// </returns>
        public bool ShouldLoadMore(object currentItem)
        {
            // The current first item raises ScrollUp once per distinct top item, and the method
            // still returns false.
            if (ScrollUpDownDetectionEnabled && Items.First().Equals((T)currentItem))
            {
                if (LastTopItem == null || !LastTopItem.Equals((T)currentItem))
                {
                    LastTopItem = (T)currentItem;
                    ScrollUp?.Invoke(this, EventArgs.Empty);
                }

                return false;
            }

            // The current last item raises ScrollDown once per distinct bottom item.
            if (ScrollUpDownDetectionEnabled && Items[Items.Count - 1].Equals((T)currentItem))
            {
                if (LastBottomItem == null || !LastBottomItem.Equals((T)currentItem))

                {
                    LastBottomItem = (T)currentItem;

                    ScrollDown?.Invoke(this, EventArgs.Empty);
                }
            }

            return false;
        }
    }

    public class CommunityConversationViewModel : CommunityViewModel
    {
        /// <summary>
        /// Text of the message being typed. It is cleared after a message is added and when a new
        /// conversation is opened.
        /// </summary>
        public ObservableProperty<string> Message { get; set; }= new ObservableProperty<string>();
        public ObservableProperty<Guid> MyId { get; } = new ObservableProperty<Guid>();
        public ObservableProperty<ApiChatConversationResponse> Conversation { get; } = new ObservableProperty<ApiChatConversationResponse>();
        public ObservableProperty<bool> NewMessageButtonVisible { get; set; } = new ObservableProperty<bool>();

        /// <summary>
        /// Batch size for every message request made here.
        /// </summary>
        public const int ITEMS_TO_LOAD = 20;

        /// <summary>
        /// Updated from the TotalCount of each successful message response.
        /// </summary>
        private int TotalItemsCount { get; set; }

        /// <summary>
        /// Last vertical scroll offset, used by the Android check in ListView_Scrolled.
        /// </summary>
        private double scrollY=0;

        private Guid? conversationId;
        public Guid? ConversationId
        {
            get
            {
                return conversationId;
            }
            set
            {
                conversationId = value;
                OnPropertyChanged(nameof(ConversationId));
            }
        }

        /// <summary>
        /// Anchor message id. A non-null value switches on anchored behaviour for scrolling,
        /// sending and incoming hub messages.
        /// </summary>
        private Guid? messageId;


        private bool sending;
        public bool Sending
        {
            get
            {
                return sending;
            }
            set
            {
                sending = value;
                OnPropertyChanged(nameof(Sending));
            }
        }

        private ExtendedInfiniteScrollCollection<ApiChatMessageResponse> _items;

        public ExtendedInfiniteScrollCollection<ApiChatMessageResponse> Items
        {
            get => _items;
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// Both actions are set by the view and invoked with ?., so leaving them null just skips
        /// the scroll.
        /// </summary>
        public Action ScrollToBottom;

        public Action<ApiChatMessageResponse> ScrollToItem;

        private ImageSource currentUserAvatar;
        private string currentUserFirstName;
        private bool isLoading;

        private readonly IProfileService profileService;

        private Command sendCommand;
        private Command scrollToBottomCommand;

        /// <summary>
        /// Sent with every message alongside ConversationId. ConversationId may be null for a new
        /// conversation, and the id returned by the first send is then stored.
        /// </summary>
        public List<Guid> ToUsers { get; private set; }

        public bool IsLoading
        {
            get => isLoading;
            set
            {
                isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public CommunityConversationViewModel(
            INavigationService navigationService,
            IUserDialogs userDialogsService,
            ITranslationService translationService,
            IProfileService profileService,
            IChatService chatService,
            ISettingsService settingsService)
         : base(navigationService, userDialogsService, translationService)
        {
            this.profileService = profileService;
            // The chat service is kept in _chatService and used for every conversation call.
            _chatService = chatService;
            this.MyId.Value = settingsService.UserId;
            LoadProfile();
            // Creates Items before any parameters arrive, so bindings and RemoveEventHandlers
            // always find a collection.
            InitItemsProperty();
        }

        public Command SendCommand => sendCommand ?? (sendCommand = new Command(ExecuteSendCommand));

        public Command ScrollToBottomCommand => scrollToBottomCommand ?? (scrollToBottomCommand = new Command(ExecuteScrollToBottomCommand));

        private void ExecuteSendCommand(object obj)
        {
            SendMessage(Message);
        }

        private async void ExecuteScrollToBottomCommand(object obj)
        {
            // Hides the button, then the reload drops the anchor and shows the latest messages
            // under a loading dialog.
            NewMessageButtonVisible.Value = false;
            using (UserDialogsService.Loading())
            {
                await ReloadMessages();
            }
        }

        /// <summary>
        /// Handlers are removed from the old collection before InitItemsProperty replaces it, so
        /// the old collection no longer calls into this view model. LoadData is async void and is
        /// not awaited.
        /// </summary>
        public void OnParameterArrived(ConversationNavigationParams navigationParams)
        {
            ConversationId = navigationParams.ConversationId;
            PageTitle = navigationParams.NewConversationName;
            ToUsers = navigationParams.ToUsers;
            Message.Value = string.Empty;
            messageId = navigationParams.MessageId;
            RemoveEventHandlers();
            InitItemsProperty();
            LoadData();
        }

        async void Items_ScrollDown(object sender, EventArgs e)
        {
            // Newer batches are fetched only in anchored mode. Without an anchor, the list already
            // ends at the latest messages.
            if (messageId.HasValue)
            {
                Items.ScrollUpDownDetectionEnabled = false;
                IsLoading = true;

                // Passing getPrevious false makes GetItemsAsync sort by ascending date, so
                // appended messages continue in time order after LastBottomItem.
                var items = await GetItemsAsync(ITEMS_TO_LOAD, false, Items.LastBottomItem.ObjectId);

                Items.AddRange(items);
                Items.ScrollUpDownDetectionEnabled = true;
                IsLoading = false;
            }
        }

        async void Items_ScrollUp(object sender, EventArgs e)
        {
            IsLoading = true;

            Items.ScrollUpDownDetectionEnabled = false;

            var items = await GetItemsAsync(ITEMS_TO_LOAD, true, Items.LastTopItem.ObjectId);

            // The current first item is captured before the insert, so the view can scroll back to
            // it and keep the reader's place instead of jumping to the new top.
            var itemToScrollTo = Items[0];


            Items.AddRangeAtStart(items);

            IsLoading = false;


            ScrollToItem?.Invoke(itemToScrollTo);
        }

        public void OnAppearing()
        {
            // Each call adds the handler again, so every OnAppearing needs a matching
            // OnDisappearing to avoid duplicate handling.
            ChatHubService.Message += ChatHubService_Message;
        }

        public void OnDisappearing()
        {
            ChatHubService.Message -= ChatHubService_Message;
        }

        /// <summary>
        /// Hides a visible new-message button and marks the conversation as seen. On iOS any scroll
        /// does this; on Android only an offset below 50 does. ConversationId must have a value
        /// here.
        /// </summary>
        public void ListView_Scrolled(ScrolledEventArgs args)
        {
            scrollY = args.ScrollY;

            if (NewMessageButtonVisible.Value)
            {

                if (Device.RuntimePlatform == "iOS")
                {
                    NewMessageButtonVisible.Value = false;

                    _chatService.MarkAsSeen(ConversationId.Value);
                }
                else if (Device.RuntimePlatform == "Android" && scrollY < 50)
                {
                    NewMessageButtonVisible.Value = false;

                    _chatService.MarkAsSeen(ConversationId.Value);
                }
            }
        }

        /// <summary>
        /// Messages for other conversations are ignored. In anchored mode the list shows messages
        /// around the anchor rather than the latest ones, so only the button is shown.
        /// </summary>
        private void ChatHubService_Message(object sender, ApiChatMessageResponse e)
        {
            if (e.ConversationId == ConversationId)
            {
                if (messageId.HasValue)
                {
                    NewMessageButtonVisible.Value = true;
                }
                else
                {
                    HandleNewMessage(e);
                }
            }
        }

        /// <summary>
        /// A null or empty text, or a send already in progress, returns at once. The Sending flag
        /// blocks double sends until the request finishes. In anchored mode the latest messages are
        /// reloaded first, so the sent message is appended after them.
        /// </summary>
        public void SendMessage(string message)
        {
            if (string.IsNullOrEmpty(message) || Sending)
            {
                return;
            }
            Sending = true;
            Task.Run(() =>
            {
                ExecuteAPICall(async () =>
                {
                    if (messageId.HasValue)
                    {
                        await ReloadMessages();
                    }

                    // ConversationId is null when sending into a new conversation. The id from the
                    // successful result is adopted below, before HandleNewMessage uses it.
                    var result = _chatService.SendMessage(ConversationId, message, ToUsers);

                    if (result.IsSuccess)
                    {
                        if (!ConversationId.HasValue)
                        {
                            ConversationId = result.Data.ConversationId;
                        }
                        HandleNewMessage(result.Data);
                    }
                    else
                    {
                        UserDialogsService.Alert(result.Message);
                    }

                    // Cleared after both the success and the failure branch, allowing the next
                    // send.
                    Sending = false;
                });
            });
        }

        private void HandleNewMessage(ApiChatMessageResponse message)
        {
            // Both the send result and the hub event reach this method, so a message whose
            // ObjectId is already present is skipped.
            if (Items.Any(m => m.ObjectId == message.ObjectId))
            {
                return;
            }

            Items.AddItem(message);

            Message.Value = string.Empty;

            ScrollToBottom?.Invoke();

            // ConversationId must have a value by now; after a first send it was set from the
            // result.
            _chatService.MarkAsSeen(ConversationId.Value);
            GetCommunityNotifications();

        }

        /// <summary>
        /// Async void, shows a loading dialog while the conversation and its first batch load on a
        /// worker thread.
        /// </summary>
        private async void LoadData()
        {
            using (UserDialogsService.Loading())
            {
                await Task.Run(() =>
                {
                    LoadConversation();
                });
            }
        }

        private void LoadProfile()
        {
            Profile profile = profileService.GetProfile();
            currentUserFirstName = profile.FirstName;
            // The avatar is null when the profile URL is not a well-formed absolute URI.
            currentUserAvatar = Uri.TryCreate(profile.BasicInfo.AvatarUrl, UriKind.Absolute, out var avatar) ? ImageSource.FromUri(avatar) : null;
        }

        private void LoadConversation()
        {
            // A new conversation has no id yet, so nothing is loaded and the title stays as passed
            // in.
            if (!ConversationId.HasValue)
            {
                return;
            }

            var conversation = _chatService.GetConversation(ConversationId.Value);

            if (conversation.IsSuccess)
            {
                Conversation.Value = conversation.Data; ;
                // On success the conversation's own name replaces the title from the navigation
                // parameters.
                PageTitle = Conversation.Value.Name;

                LoadMessages(ITEMS_TO_LOAD);
            }
        }

        /// <summary>
        /// Clears the anchor before reloading, so LoadMessages asks for the latest batch into a new
        /// empty Items collection.
        /// </summary>
        private Task ReloadMessages()
        {
            return Task.Run(() =>
                {
                    messageId = null;
                    InitItemsProperty();
                    LoadMessages();
                }
            );

        }

        /// <summary>
        /// Without an anchor, it requests the latest take messages (direction true, no id). With an
        /// anchor, it passes the anchor id and no direction. Items are added in the order the
        /// service returns them, unsorted.
        /// </summary>
        private void LoadMessages(int take = CommunityConversationViewModel.ITEMS_TO_LOAD)
        {
            if (!ConversationId.HasValue)
            {
                return;
            }

            ExecuteAPICall(() =>
            {
                var response = _chatService.GetMessages(ConversationId.Value,
                    take, messageId == null ? (bool?)true : null, messageId);

                if (response.IsSuccess)
                {
                    TotalItemsCount = response.Data.TotalCount;
                    Items.AddRange(response.Data.Items);


                    // Task.WaitAll blocks this worker thread for about 800 ms until the
                    // conversation is marked as seen, so the scroll below runs only after that.
                    Task.WaitAll(Task.Run(async () =>
                    {
                        await Task.Delay(800);

                        _chatService.MarkAsSeen(ConversationId.Value);
                    }));


                    // When the anchor is in the loaded batch, the view scrolls to it; otherwise it
                    // scrolls to the bottom.
                    if (messageId.HasValue)
                    {
                        if (Items.Any(m => m.ObjectId == messageId))
                        {
                            ScrollToItem?.Invoke(Items.First(m => m.ObjectId == messageId));
                            return;
                        }
                    }

                    ScrollToBottom?.Invoke();
                }
            });
        }

        /// <summary>
        /// Returns an empty list when there is no conversation id or the request fails. A null or
        /// true getPrevious sorts newest first for AddRangeAtStart; false sorts oldest first for
        /// AddRange.
        /// </summary>
        public async Task<List<ApiChatMessageResponse>> GetItemsAsync(int take, bool? getPrevious, Guid? lastMessageId)
        {
            var items = new List<ApiChatMessageResponse>();

            if(!ConversationId.HasValue)
            {
                return items;
            }

            await Task.Run(
              () =>
              {
                  ExecuteAPICall(() =>
                  {
                      var response = _chatService.GetMessages(ConversationId.Value,
                          take, getPrevious, lastMessageId);

                      if (response.IsSuccess)
                      {
                          TotalItemsCount = response.Data.TotalCount;
                          items = (getPrevious ?? true)
                          ? response.Data.Items.OrderByDescending(x => x.SendDate).ToList()
                          : response.Data.Items.OrderBy(x => x.SendDate).ToList();
                      }
                  });
              }
             );

            return items;
        }

        /// <summary>
        /// Detaches the hub subscription and the scroll handlers before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ChatHubService.Message -= ChatHubService_Message;

            RemoveEventHandlers();
            base.Cleanup();
        }

        /// <summary>
        /// Starts a new empty collection with both scroll handlers attached. Callers that already
        /// had a collection remove its handlers first.
        /// </summary>
        private void InitItemsProperty()
        {
            // init the logic behind the infinite loading
            Items = new ExtendedInfiniteScrollCollection<ApiChatMessageResponse>();
            Items.ScrollUp += Items_ScrollUp;
            Items.ScrollDown += Items_ScrollDown;
        }

        /// <summary>
        /// The null check lets this run safely before any collection exists.
        /// </summary>
        private void RemoveEventHandlers()
        {
            if (Items != null)
            {
                Items.ScrollUp -= Items_ScrollUp;
                Items.ScrollDown -= Items_ScrollDown;

                
            }
        }
    }
}
