/*
 * Drives a community screen that has five tabs and a carousel of event banners. OnAppearing calls
 * LoadData, which runs on a background task behind a loading dialog. It fetches notifications and
 * events and splits the events into featured and other lists for the events tab. It builds the
 * carousel from the featured and custom events, then asks the other tab view models to reload.
 * Setting ActiveTabIndex recomputes every tab's icon and colour and shows the add button only on
 * Inbox. Each command first checks EventDebouncer.ShouldBounce and returns when it is false,
 * before it switches tabs, opens an event or navigates to chat search.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using CymeVel.ViewModel;
using CymeVel.Common.Validators;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Models.API.Community.Output;

namespace CymeVel.ViewModel.CommunityViewModels
{
    public class CommunityMainViewModel : BaseViewModel
    {
        /// <summary>
        /// Carousel fallback used when there are no featured or custom events. Its OrderNumber of
        /// -99 sorts it first, and ExecuteSliderNavigateCommand compares against this same instance
        /// so that tapping it does nothing.
        /// </summary>
        private CommunityEvent welcomeBanner;

        private ObservableCollection<CommunityEvent> _events;
        private int _activeTabIndex;
        private bool _floatingAddButtonVisible;

        private string _tabImageMyCommunity;
        private string _tabImageFindNewMembers;
        private string _tabImageInvitations;
        private string _tabImageEvents;
        private string _tabImageInbox;

        private Color _tabColorMyCommunity;
        private Color _tabColorFindNewMembers;
        private Color _tabColorInvitations;
        private Color _tabColorEvents;
        private Color _tabColorInbox;
        private Color greyColor;
        private Color orangeColor;


        /// <summary>
        /// Prefix for embedded image resources; SetImagesPathAndColors appends names such as
        /// ic_chat_white.svg.
        /// </summary>
        private readonly string resPath = "resource://CymeVel.Resources.";
        private readonly ICommunityService _communityService;
        private readonly IChatService _chatService;
        /// <summary>
        /// Plain auto-property with no change notification; it is true between OnAppearing and
        /// OnDisappearing.
        /// </summary>
        public bool IsVisible { get; set; }

        public CommunityMainViewModel(INavigationService navigationService, ICommunityService communityService, IUserDialogs userDialogsService, ITranslationService translationService, IChatService chatService)
            : base(navigationService, userDialogsService, translationService)
        {
            PageTitle = "Community";
            _communityService = communityService;
            _chatService = chatService;
            // Both colours must be read before SetImagesPathAndColors runs, because that method
            // copies them into the tab colour properties.
            greyColor = (Color)Application.Current.Resources["GreyLightCustom"];
            orangeColor = (Color)Application.Current.Resources["OrangeCustom"];

            // Runs with the default index 0 so the icons and colours are filled in before any tab
            // is chosen. It calls the method directly instead of going through the ActiveTabIndex
            // setter, so FloatingAddButtonVisible keeps its default false.
            SetImagesPathAndColors((CommunityTab)ActiveTabIndex);

            // Starts non-null so the carousel binding has a list before LoadData replaces it.
            Events = new ObservableCollection<CommunityEvent>();
            welcomeBanner = new CommunityEvent()
            {
                IsFeatured = true,
                OrderNumber = -99,
                ImageUrl = communityService.BaseUrl + "/Contents/imgs/community/events/community_welcome_mobile.jpg",
                SmallImageUrl = communityService.BaseUrl + "/Contents/imgs/community/events/community_welcome_mobile.jpg",
                ShowGradient = false
            };
        }

        /// <summary>
        /// As async void it cannot be awaited, so OnAppearing returns before the data arrives. The
        /// whole body runs on a thread-pool thread through Task.Run.
        /// </summary>
        public async void LoadData()
        {
            await Task.Run(() =>
            {
                // The dialog is disposed at the end of this block, after both the API work and the
                // tab reloads, which ends the loading indicator.
                using (var progressDialog = UserDialogsService.Loading("Loading"))
                    {
                        ExecuteAPICall(() =>
                        {
                            GetInvitationsNotifications();
                            GetInboxNotifications();

                            var allEvents = _communityService.GetEvents();
                            var customEvents = _communityService.GetCustomEvents();


                            // Both lists are sorted ascending by OrderNumber; for example,
                            // featured events numbered 3 and 1 become [1, 3].
                            var featuredEvents = allEvents.Where(e => e.IsFeatured).OrderBy(e => e.OrderNumber).ToList();
                            var otherEvents = allEvents.Where(e => !e.IsFeatured).OrderBy(e => e.OrderNumber).ToList();

                            // The events tab receives only the service events, taken before the
                            // custom events are merged in. ToList copies the lists, so the Add
                            // calls below do not change what that tab holds.
                            ViewModelLocator.EventsTab.FeaturedEvents = new ObservableProperty<IList<CommunityEvent>>(featuredEvents.ToList());
                            ViewModelLocator.EventsTab.OtherEvents = new ObservableProperty<IList<CommunityEvent>>(otherEvents.ToList());

                            // Custom events go only into the carousel list, never into the events
                            // tab.
                            foreach (var item in customEvents)
                            {
                                featuredEvents.Add(item);
                            }
                            // The welcome banner appears only when both the featured and the
                            // custom lists are empty.
                            if(featuredEvents.Count == 0)
                            {
                                featuredEvents.Add(welcomeBanner);
                            }
                            // Re-sorting after the merge interleaves custom events by OrderNumber;
                            // for example, featured 1 and 3 plus custom 2 give 1, 2, 3.
                            featuredEvents = featuredEvents.OrderBy(e => e.OrderNumber).ToList();
                            // Assigning a new collection raises a single Events notification
                            // instead of one per added item.
                            Events = new ObservableCollection<CommunityEvent>(featuredEvents);
                        });

                        // These reloads run outside ExecuteAPICall but still inside the loading
                        // dialog, after the carousel data has been set.
                        ViewModelLocator.MyCommunityTab.ReloadList();
                        ViewModelLocator.InvitationsTab.ReloadList();
                        ViewModelLocator.FindNewMembersTab.ReloadList();
                        ViewModelLocator.InboxTab.ReloadList();
                    }
            });
        }

        /// <summary>
        /// Each appearance reloads everything, so returning to the page refreshes all tabs.
        /// </summary>
        public void OnAppearing()
        {
            IsVisible = true;
            LoadData();
        }

        public void OnDisappearing()
        {
            IsVisible = false;
        }

        [ExcludeFromCoverage]
        public ObservableCollection<CommunityEvent> Events
        {
            get => _events;
            set
            {
                _events = value;
                OnPropertyChanged("Events");
            }
        }

        [ExcludeFromCoverage]
        public int ActiveTabIndex
        {
            get => _activeTabIndex;
            set
            {
                // The field is stored before OnTabIndexChanged runs, because that method reads
                // ActiveTabIndex.
                _activeTabIndex = value;
                OnTabIndexChanged();
                OnPropertyChanged("ActiveTabIndex");
            }
        }

        #region Tab images

        [ExcludeFromCoverage]
        public string TabImageMyCommunity
        {
            get => _tabImageMyCommunity;
            set
            {
                _tabImageMyCommunity = value;
                OnPropertyChanged("TabImageMyCommunity");
            }
        }

        [ExcludeFromCoverage]
        public string TabImageFindNewMembers
        {
            get => _tabImageFindNewMembers;
            set
            {
                _tabImageFindNewMembers = value;
                OnPropertyChanged("TabImageFindNewMembers");
            }
        }

        [ExcludeFromCoverage]
        public string TabImageInvitations
        {
            get => _tabImageInvitations;
            set
            {
                _tabImageInvitations = value;
                OnPropertyChanged("TabImageInvitations");
            }
        }

        [ExcludeFromCoverage]
        public string TabImageEvents
        {
            get => _tabImageEvents;
            set
            {
                _tabImageEvents = value;
                OnPropertyChanged("TabImageEvents");
            }
        }

        [ExcludeFromCoverage]
        public string TabImageInbox
        {
            get => _tabImageInbox;
            set
            {
                _tabImageInbox = value;
                OnPropertyChanged("TabImageInbox");
            }
        }
        #endregion

        #region Tab colors

        [ExcludeFromCoverage]
        public Color TabColorMyCommunity
        {
            get => _tabColorMyCommunity;
            set
            {
                _tabColorMyCommunity = value;
                OnPropertyChanged("TabColorMyCommunity");
            }
        }

        [ExcludeFromCoverage]
        public Color TabColorFindNewMembers
        {
            get => _tabColorFindNewMembers;
            set
            {
                _tabColorFindNewMembers = value;
                OnPropertyChanged("TabColorFindNewMembers");
            }
        }

        [ExcludeFromCoverage]
        public Color TabColorInvitations
        {
            get => _tabColorInvitations;
            set
            {
                _tabColorInvitations = value;
                OnPropertyChanged("TabColorInvitations");
            }
        }

        [ExcludeFromCoverage]
        public Color TabColorEvents
        {
            get => _tabColorEvents;
            set
            {
                _tabColorEvents = value;
                OnPropertyChanged("TabColorEvents");
            }
        }

        [ExcludeFromCoverage]
        public Color TabColorInbox
        {
            get => _tabColorInbox;
            set
            {
                _tabColorInbox = value;
                OnPropertyChanged("TabColorInbox");
            }
        }

        #endregion

        [ExcludeFromCoverage]
        public bool FloatingAddButtonVisible
        {
            get => _floatingAddButtonVisible;
            set
            {
                _floatingAddButtonVisible = value;
                OnPropertyChanged("FloatingAddButtonVisible");
            }
        }

        private Command _tabOptionCommand;
        [ExcludeFromCoverage]
        public Command TabOptionCommand => _tabOptionCommand ?? (_tabOptionCommand = new Command(ExecuteTabOptionCommand));
        /// <summary>
        /// The parameter is cast to string, so a non-string argument throws here. The option text
        /// is also the debounce key, so each tab name is debounced separately.
        /// </summary>
        private void ExecuteTabOptionCommand(object o)
        {
            var option = (string)o;

            if (!EventDebouncer.ShouldBounce(option)) return;

            // An unrecognised option matches no case and leaves the current tab unchanged.
            switch (option)
            {
                case "MyCommunity":
                    ActiveTabIndex = (int)CommunityTab.MyCommunity;
                    break;
                case "FindNewMembers":
                    ActiveTabIndex = (int)CommunityTab.FindNewMembers;
                    break;
                case "Invitations":
                    ActiveTabIndex = (int)CommunityTab.Invitations;
                    
                    break;
                case "Events":
                    ActiveTabIndex = (int)CommunityTab.Events;
                    break;
                case "Inbox":
                    ActiveTabIndex = (int)CommunityTab.Inbox;
                    break;
            }
        }

        /// <summary>
        /// Switches tabs from code without going through the debouncer.
        /// </summary>
        public void ChangeTab(CommunityTab tab)
        {
            ActiveTabIndex = (int)tab;
        }

        private void OnTabIndexChanged()
        {
            // The icons and colours are updated on every index change, even when the same tab is
            // chosen again.
            SetImagesPathAndColors((CommunityTab)ActiveTabIndex);
            // This Inbox check must stay in step with the one in ExecuteAddClickCommand, or
            // the add button could show without doing anything.
            FloatingAddButtonVisible = ActiveTabIndex == (int)CommunityTab.Inbox;
        }

        /// <summary>
        /// The selected tab gets a white icon and the orange colour; every other tab gets an orange
        /// icon and the grey colour. For example, Inbox yields ic_chat_white.svg with TabColorInbox
        /// orange, and the other four tabs get *_orange.svg with grey. Each of the ten setters
        /// raises its own PropertyChanged.
        /// </summary>
        private void SetImagesPathAndColors(CommunityTab tab)
        {
            var communityImg = $"ic_community_{(tab == CommunityTab.MyCommunity ? "white" : "orange")}.svg";
            var findNewImg = $"ic_search_{(tab == CommunityTab.FindNewMembers ? "white" : "orange")}.svg";
            var invitationsImg = $"ic_notifications_{(tab == CommunityTab.Invitations ? "white" : "orange")}.svg";
            var eventsImg = $"ic_calendar_{(tab == CommunityTab.Events ? "white" : "orange")}.svg";
            var inboxImg = $"ic_chat_{(tab == CommunityTab.Inbox ? "white" : "orange")}.svg";

            TabImageMyCommunity = $"{resPath}{communityImg}";
            TabImageFindNewMembers = $"{resPath}{findNewImg}";
            TabImageInvitations = $"{resPath}{invitationsImg}";
            TabImageEvents = $"{resPath}{eventsImg}";
            TabImageInbox = $"{resPath}{inboxImg}";

            TabColorMyCommunity = tab == CommunityTab.MyCommunity ? orangeColor : greyColor;
            TabColorFindNewMembers = tab == CommunityTab.FindNewMembers ? orangeColor : greyColor;
            TabColorInvitations = tab == CommunityTab.Invitations ? orangeColor : greyColor;
            TabColorEvents = tab == CommunityTab.Events ? orangeColor : greyColor;
            TabColorInbox = tab == CommunityTab.Inbox ? orangeColor : greyColor;
        }

        private Command _sliderNavigateCommand;
        [ExcludeFromCoverage]
        public Command SliderNavigateCommand => _sliderNavigateCommand ?? (_sliderNavigateCommand = new Command(ExecuteSliderNavigateCommand));

        /// <summary>
        /// Uses a fixed debounce key, so rapid taps on different banners are treated as one source.
        /// </summary>
        private void ExecuteSliderNavigateCommand(object obj)
        {
            if (!EventDebouncer.ShouldBounce("SliderNavigateCommand")) return;

            // Parameters that are not a CommunityEvent are ignored.
            if (obj is CommunityEvent evt)
            {
                if (evt == welcomeBanner)
                    return;

                // Click behaviours other than ShowInApp and LinkToWebsite do nothing.
                if (evt.ClickBehavior == BusinessLogic.Models.Enums.CommunityEventClickBehavior.ShowInApp)
                {
                    // show details page
                    NavigationService.NavigateTo(AppPages.CommunityEventDetailsPage, evt);
                }
                else if (evt.ClickBehavior == BusinessLogic.Models.Enums.CommunityEventClickBehavior.LinkToWebsite)
                {
                    // open link
                    OpenLink(evt.Link);
                }
            }
        }

        private Command _addClickCommand;
        [ExcludeFromCoverage]
        public Command AddClickCommand => _addClickCommand ?? (_addClickCommand = new Command(ExecuteAddClickCommand));

        /// <summary>
        /// The command parameter is cast to string and used as the debounce key.
        /// </summary>
        private void ExecuteAddClickCommand(object o)
        {
            if (!EventDebouncer.ShouldBounce((string)o)) return;

            // Navigation happens only on the Inbox tab, the same tab for which OnTabIndexChanged
            // shows the button.
            if(ActiveTabIndex == (int)CommunityTab.Inbox)
            {
                NavigationService.NavigateTo(AppPages.ChatUserSearchPage);
            }
        }

        /// <summary>
        /// A null or empty link is ignored. TryCreate with UriKind.Absolute leaves uri null for
        /// relative or malformed text, so nothing opens in those cases.
        /// </summary>
        private void OpenLink(string link)
        {
            if (string.IsNullOrEmpty(link))
                return;

            Uri uri = null;
            Uri.TryCreate(link, UriKind.Absolute, out uri);
            
            if (uri != null)
                Device.OpenUri(uri);
        }    
    }
}
