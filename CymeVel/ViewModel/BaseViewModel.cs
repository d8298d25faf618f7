/*
 * Base view model that holds the top and bottom bar layout, the bottom-menu icon paths, the
 * community and inbox badge counters and the shared navigation commands. Derived view models call
 * ExecuteAPICall to turn failures into an alert that returns to the root page. Notification counts
 * are refreshed by GetCommunityNotifications, either directly or when ChatHubService raises
 * CheckoutNotifications after SubscribeToHubNotifications. Invitations are fetched before the
 * inbox because the combined badge total reads the invitation count. Cleanup removes that
 * subscription.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using GalaSoft.MvvmLight.Ioc;
using CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Translation;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.NetworkingService.Exceptions;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel
{
    public class BaseViewModel : GalaSoft.MvvmLight.ViewModelBase, INotifyPropertyChanged
    {
        protected readonly INavigationService NavigationService;
        protected readonly IUserDialogs UserDialogsService;
        protected readonly ITranslationService TranslationService;
        protected IChatService ChatService;
        protected ICommunityService CommunityService;

        /// <summary>
        /// Set from CommunityBadgeCount's setter, so it stays true only while that count is above
        /// zero.
        /// </summary>
        public ObservableProperty<bool> IsCommunityBadgeVisible { get; set; } = new ObservableProperty<bool>(null, null, true);

        /// <summary>
        /// TranslationService is read right away, so it must not be null, and IChatService and
        /// ICommunityService must already be registered in SimpleIoc.Default.
        /// </summary>
        public BaseViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService)
        {
            NavigationService = navigationService;
            UserDialogsService = userDialogsService;
            TranslationService = translationService;
            CommunityTranslation = TranslationService.Community;
            CommonTranslation = TranslationService.Common;
            // Assigning through the setters computes the bar heights. The fields already start
            // true, but without these calls both heights would stay 0.
            TopBarVisible = true;
            BottomBarVisible = true;
            ChatService = SimpleIoc.Default.GetInstance<IChatService>();
            CommunityService = SimpleIoc.Default.GetInstance<ICommunityService>();
        }

        public CommunityTranslation CommunityTranslation { get; set; }
        public CommonTranslation CommonTranslation { get; set; }

        /// <summary>
        /// The five bottom-menu image properties are plain backing-field properties and raise no
        /// PropertyChanged. SetImagesPath writes all of them.
        /// </summary>
        [ExcludeFromCoverage]
        public string BottomMenuImageHome
        {
            get { return _bottomMenuImageHome; }
            set { _bottomMenuImageHome = value; }
        }
        [ExcludeFromCoverage]
        public string BottomMenuImageCommunity
        {
            get { return _bottomMenuImageCommunity; }
            set { _bottomMenuImageCommunity = value; }
        }
        [ExcludeFromCoverage]
        public string BottomMenuImageCourses
        {
            get { return _bottomMenuImageCourses; }
            set { _bottomMenuImageCourses = value; }
        }
        [ExcludeFromCoverage]
        public string BottomMenuImageOpportunities
        {
            get { return _bottomMenuImageOpportunities; }
            set { _bottomMenuImageOpportunities = value; }
        }
        [ExcludeFromCoverage]
        public string BottomMenuImageScrubChat
        {
            get { return _bottomMenuImageScrubChat; }
            set { _bottomMenuImageScrubChat = value; }
        }

        private string _bottomMenuImageHome;
        private string _bottomMenuImageCommunity;
        private string _bottomMenuImageCourses;
        private string _bottomMenuImageOpportunities;
        private string _bottomMenuImageScrubChat;

        [ExcludeFromCoverage]
        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value;
                // CallerMemberName supplies "PageTitle" here, as it supplies the property name in
                // every setter below.
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public float TopBarHeight
        {
            get { return _topBarHeight; }
            set
            {
                _topBarHeight = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public bool TopBarVisible
        {
            get { return _topBarVisible; }
            set
            {
                _topBarVisible = value;
                // Height follows visibility. With App.ScreenHeight at 800, a visible top bar is 80
                // tall and a hidden one is 0.
                TopBarHeight = _topBarVisible ? App.ScreenHeight * 0.1f : 0;
                OnPropertyChanged();
            }
        }
        [ExcludeFromCoverage]
        public float BottomBarHeight
        {
            get { return _bottomBarHeight; }
            set
            {
                _bottomBarHeight = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public bool BottomBarVisible
        {
            get { return _bottomBarVisible; }
            set
            {
                _bottomBarVisible = value;
                // The bottom bar uses 8% of the screen height, so 800 gives 64.
                BottomBarHeight = _bottomBarVisible ? App.ScreenHeight * 0.08f : 0;
                OnPropertyChanged();
            }
        }

        public int CommunityBadgeCount
        {
            get => _communityBadgeCount;
            set
            {
                _communityBadgeCount = value;
                // Any count above zero shows the badge. Zero or a negative value hides it.
                IsCommunityBadgeVisible.Value = _communityBadgeCount > 0;
                OnPropertyChanged();
            }
        }

        public int InboxTabNotificationCount
        {
            get => _inboxTabNotificationCount;
            set
            {
                _inboxTabNotificationCount = value;
                // Visibility is set before the count's own notification is raised. A count of 3
                // makes the badge visible, and a count of 0 hides it.
                InboxTabNotificationBadgeVisible = _inboxTabNotificationCount > 0;
                OnPropertyChanged();
            }
        }

        public bool InboxTabNotificationBadgeVisible
        {
            get => _inboxTabNotificationBadgeVisible;
            set
            {
                _inboxTabNotificationBadgeVisible = value;
                OnPropertyChanged();
            }
        }

        public int InvitationTabNotificationCount
        {
            get => _invitationTabNotificationCount;
            set
            {
                _invitationTabNotificationCount = value;
                // Same rule as the inbox counter: the badge shows only for counts above zero.
                InvitationTabNotificationBadgeVisible = _invitationTabNotificationCount > 0;
                OnPropertyChanged();
            }
        }

        public bool InvitationTabNotificationBadgeVisible
        {
            get => _invitationTabNotificationBadgeVisible;
            set
            {
                _invitationTabNotificationBadgeVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each command is created on first read and cached, so bindings always get the same
        /// instance.
        /// </summary>
        [ExcludeFromCoverage]
        public Command BottomMenuOptionCommand => _bottomMenuOptionCommand ?? (_bottomMenuOptionCommand = new Command(ExecuteBottomMenuOptionCommand));

        [ExcludeFromCoverage]
        public Command GoBackCommand => _goBackCommand ?? (_goBackCommand = new Command(ExecuteGoBackCommand));

        [ExcludeFromCoverage]
        public Command GoToMenuCommand => _goToMenuCommand ?? (_goToMenuCommand = new Command(ExecuteGoToMenuCommand));

        [ExcludeFromCoverage]
        public Command GoToSortingCommand => _goToSortingCommand ?? (_goToSortingCommand = new Command(ExecuteGoToSortingCommand));

        private string _pageTitle;
        private float _topBarHeight;
        private float _bottomBarHeight;
        private bool _topBarVisible = true;
        private bool _bottomBarVisible = true;
        private Command _bottomMenuOptionCommand;
        private Command _goBackCommand;
        private Command _goToMenuCommand;
        private Command _goToSortingCommand;
        private int _communityBadgeCount;
        private int _inboxTabNotificationCount;
        private bool _inboxTabNotificationBadgeVisible;
        private int _invitationTabNotificationCount;
        private bool _invitationTabNotificationBadgeVisible;
        /// <summary>
        /// Prefix that SetImagesPath joins with each icon file name.
        /// </summary>
        private string resPath = "resource://CymeVel.Resources.";

        public void SubscribeToHubNotifications()
        {
            // Each call adds another handler, and each Cleanup call removes one.
            ChatHubService.CheckoutNotifications += ChatHubService_CheckoutNotifications;
        }

        private void ChatHubService_CheckoutNotifications(object sender, EventArgs e)
        {
            GetCommunityNotifications();
        }

        #region Private methods

        /// <summary>
        /// Runs the action and catches every exception. The caller continues after the alert, with
        /// whatever state the action left behind.
        /// </summary>
        [ExcludeFromCoverage]
        protected void ExecuteAPICall(Action action)
        {
            try
            {
                action();
            }
            catch (InternetConnectionException)
            {
                var config = new AlertConfig
                {
                    Message = "Please check your internet connection.",
                    OkText = "Ok",
                    OnAction = () => { NavigationService.GoToRoot(); }
                };

                UserDialogsService.Alert(config);
            }
            catch (Exception)
            {
                var config = new AlertConfig
                {
                    Message = "Unexpected error occured.\r\nPlease try again.",
                    OkText = "Ok",
                    OnAction = () => { NavigationService.GoToRoot(); }
                };

                UserDialogsService.Alert(config);
            }
        }

        private void ExecuteBottomMenuOptionCommand(object o)
        {
            // The command parameter must be a string, or the cast throws. Its value is matched
            // against the case labels below.
            var menuName = (string)o;
            // Navigation continues only when CheckCurrentPage returns true for this name.
            if (!NavigationService.CheckCurrentPage(menuName))
                return;

            // A false result from ShouldBounce for this name stops the command, the same gate the
            // other commands use.
            if (!EventDebouncer.ShouldBounce(menuName))
                return;

            // For each known tab, the icons are updated before navigating. An unknown name skips
            // both steps but still reaches RemovePageBetween.
            switch (menuName)
            {
                case "Home":
                    SetImagesPath(BottomMenuTab.Home);
                    NavigationService.NavigateTo(AppPages.MainPage);
                    break;

                case "My Courses":
                    SetImagesPath(BottomMenuTab.Courses);
                    NavigationService.NavigateTo(AppPages.CoursesSearchPage);
                    break;

                case "Opportunities":
                    SetImagesPath(BottomMenuTab.Opportunities);
                    NavigationService.NavigateTo(AppPages.OpportunitiesPage);
                    break;

                case "Community":
                    SetImagesPath(BottomMenuTab.Community);
                    // Opening Community clears the badge and the invitation count. Their setters
                    // also hide the related badges.
                    CommunityBadgeCount = 0;
                    InvitationTabNotificationCount = 0;
                    NavigationService.NavigateTo(AppPages.CommunityMainPage);
                    break;
                case "ScrubChat":
                    SetImagesPath(BottomMenuTab.ScrubChat);
                    NavigationService.NavigateTo(AppPages.ScrubChatListPage);
                    break;
                default:
                    break;
            }

            try
            {
                // Any exception from removing intermediate pages is discarded, so the navigation
                // above stands either way.
                NavigationService.RemovePageBetween();
            }
            catch
            {

            }
        }

        public void SetImagesPath(BottomMenuTab bottomMenuTab)
        {
            BottomMenuImageHome = string.Concat(resPath, string.Format(@"ic_home{0}.svg", bottomMenuTab == BottomMenuTab.Home ? "_orange" : string.Empty));
            BottomMenuImageCourses = string.Concat(resPath, string.Format(@"ic_courses{0}.svg", bottomMenuTab == BottomMenuTab.Courses ? "_orange" : string.Empty));
            BottomMenuImageOpportunities = string.Concat(resPath, string.Format(@"ic_opportunities{0}.svg", bottomMenuTab == BottomMenuTab.Opportunities ? "_orange" : string.Empty));
            BottomMenuImageCommunity = string.Concat(resPath, string.Format(@"ic_community{0}.svg", bottomMenuTab == BottomMenuTab.Community ? "_orange" : string.Empty));
            BottomMenuImageScrubChat = string.Concat(resPath, string.Format(@"ic_scrubchat{0}.svg", bottomMenuTab == BottomMenuTab.ScrubChat ? "_orange" : string.Empty));
        }

        /// <summary>
        /// Virtual so derived pages can change back navigation. It is debounced under the command's
        /// name.
        /// </summary>
        protected virtual void ExecuteGoBackCommand()
        {
            if (!EventDebouncer.ShouldBounce(nameof(GoBackCommand)))
                return;

            NavigationService.GoBack();
        }

        private void ExecuteGoToMenuCommand()
        {
            if (!EventDebouncer.ShouldBounce(nameof(GoToMenuCommand)))
                return;

            NavigationService.NavigateTo(AppPages.MenuPage);
        }

        /// <summary>
        /// Opens the community filters page, gated by the same debounce check as the other
        /// commands.
        /// </summary>
        private void ExecuteGoToSortingCommand()
        {
            if (!EventDebouncer.ShouldBounce(nameof(GoToSortingCommand)))
                return;

            NavigationService.NavigateTo(AppPages.CommunityFiltersPage);
        }

        public void GetCommunityNotifications()
        {
            // The order matters because GetInboxNotifications adds InvitationTabNotificationCount
            // into the community badge. Running it first would use the old invitation count.
            GetInvitationsNotifications();
            GetInboxNotifications();
        }

        public void GetInvitationsNotifications()
        {
            var invitations = CommunityService.GetUserReceivedInvitations(0, 5);
            // Only TotalCount is used, not the items returned for the arguments 0 and 5.
            InvitationTabNotificationCount = invitations.TotalCount;
        }

        public void GetInboxNotifications()
        {
            SuccessFailResponse<BusinessLogic.Models.API.Chat.Output.ApiChatNotificationResponse> notifications = ChatService.GetNotifications();

            // On failure nothing changes, and the earlier counts and badges stay as they were.
            if (notifications.IsSuccess)
            {
                InboxTabNotificationCount = notifications.Data.Count;
                // While CommunityMain is visible the badge is forced to 0. Otherwise, 3 inbox
                // notifications and 2 invitations give a badge of 5.
                CommunityBadgeCount = ViewModelLocator.CommunityMain.IsVisible ? 0 : InboxTabNotificationCount + InvitationTabNotificationCount;
            }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// This class declares its own PropertyChanged event, and every setter above raises it
        /// through OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        [ExcludeFromCoverage]
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        public override void Cleanup()
        {
            // Detaches the handler that SubscribeToHubNotifications added, then runs the base
            // cleanup.
            ChatHubService.CheckoutNotifications -= ChatHubService_CheckoutNotifications;
            base.Cleanup();
        }
    }
}
