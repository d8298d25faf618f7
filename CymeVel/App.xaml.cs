/*
 * Builds the app's shared service container and navigation, then shows the first screen. The
 * constructor loads the XAML, initialises FlowListView, fills `SimpleIoc.Default` in `SetupIoC`
 * and then registers the view models. `SetupIoC` must run before `OnStart`, because
 * `SetupNavigation` uses the `_navigationService` field that `SetupIoC` assigns. `OnStart` roots a
 * `NavigationPage` at `PreLoginPage`, clears the image caches and starts App Center with analytics
 * and crash reporting. `OnResume` registers the view models again and resets the tracked-events
 * list.
 */
using DLToolkit.Forms.Controls;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CymeVel.BusinessLogic;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.NetworkingService;
using CymeVel.NetworkingService.Interfaces;
using CymeVel.Services.Implementations;
using CymeVel.Services.Interfaces;
using CymeVel.ViewModel;
using CymeVel.Views.Chat;
using CymeVel.Views.Community;
using CymeVel.Views.CourseDetails;
using CymeVel.Views.Courses;
using CymeVel.Views.Login;
using CymeVel.Views.Main;
using CymeVel.Views.Menu;
using CymeVel.Views.MyCourses;
using CymeVel.Views.MyProfile;
using CymeVel.Views.Opportunities;
using CymeVel.Views.Register;
using CymeVel.Views.ScrubChat;
using CymeVel.Views.WhoWeAre;
using Xamarin.Forms;

namespace CymeVel
{
    [ExcludeFromCoverage]
    public partial class App : Application
    {
        /// <summary>
        /// Root page of the navigation stack; it is created in `SetupNavigation` and becomes
        /// `MainPage`.
        /// </summary>
        private NavigationPage _navigationPage;
        /// <summary>
        /// Either created and configured here or taken from the container, so a later App instance
        /// in the same process shares the navigation service that was registered first.
        /// </summary>
        private INavigationService _navigationService;

        /// <summary>
        /// Services go into the container before `ViewModelLocator.Register` is called.
        /// </summary>
        public App()
        {
            InitializeComponent();
            FlowListView.Init();
            
            SetupIoC();
            ViewModelLocator.Register();
        }

        public static int ScreenHeight { get; set; }

        public static int ScreenWidth { get; set; }

        /// <summary>
        /// Re-registers the view models and empties `TrackedEvents` each time the app comes back to
        /// the foreground.
        /// </summary>
        protected override void OnResume()
        {
            ViewModelLocator.Register();
            TrackedEvents.ResetList();
        }

        protected override void OnSleep()
        {
        }

        /// <summary>
        /// Relies on `_navigationService`, which the constructor has already set through
        /// `SetupIoC`.
        /// </summary>
        protected override void OnStart()
        {
            SetupNavigation();
            // Invalidates every FFImageLoading cache type on each start; startup does not wait for
            // the returned task.
            FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.All);

            var androidKey = BaseAPIService.AppcenterAndroid;
            var iOSKey = BaseAPIService.AppcenterIOS;
            // The App Center secret is built as "android=<key>;ios=<key>;" from the two keys on
            // `BaseAPIService`, and only the Analytics and Crashes modules are started.
            AppCenter.Start($"android={androidKey};" + $"ios={iOSKey};",
                  typeof(Analytics), typeof(Crashes));
        }

        /// <summary>
        /// Pairs each `AppPages` key with a page type on the given navigation service. It is called
        /// only from `SetupIoC`, on a freshly created service, before that service is registered. A
        /// new page must be added here to be paired with its key.
        /// </summary>
        private void Registration(INavigationService navigation)
        {
            navigation.Configure(AppPages.CommunityAllPage, typeof(CommunityAllPage));
            navigation.Configure(AppPages.CommunityFiltersPage, typeof(CommunityFiltersPage));
            navigation.Configure(AppPages.CommunitySearchResultsPage, typeof(SearchResultsPage));
            navigation.Configure(AppPages.CommunitySearchResultsPage, typeof(SearchResultsPage));
            navigation.Configure(AppPages.CommunitySharedInterestsPage, typeof(CommunitySharedInterestsPage));
            navigation.Configure(AppPages.CommunityUserProfilePage, typeof(CommunityUserProfilePage));
            navigation.Configure(AppPages.ContactUsPage, typeof(Views.Contact.ContactUsPage));
            navigation.Configure(AppPages.CourseDetailsAnswerPage, typeof(CourseDetailsAnswerPage));
            navigation.Configure(AppPages.CourseDetailsLearnPage, typeof(CourseDetailsLearnPage));
            navigation.Configure(AppPages.CourseDetailsModulesPage, typeof(CourseDetailsModulesPage));
            navigation.Configure(AppPages.CoursesAllCoursesPage, typeof(CoursesAllCoursesPage));
            navigation.Configure(AppPages.CoursesSearchPage, typeof(CoursesSearchPage));
            navigation.Configure(AppPages.CoursesSearchResultsPage, typeof(CoursesSearchResultsPage));
            navigation.Configure(AppPages.LoginPage, typeof(LoginPage));
            navigation.Configure(AppPages.MainPage, typeof(MainPage));
            navigation.Configure(AppPages.MenuPage, typeof(MenuPage));
            navigation.Configure(AppPages.MyCommunityPage, typeof(MyCommunityPage));
            navigation.Configure(AppPages.MyCoursesCompletedPage, typeof(MyCoursesCompletedPage));
            navigation.Configure(AppPages.MyCoursesFavouritesPage, typeof(MyCoursesFavouritesPage));
            navigation.Configure(AppPages.MyCoursesOnGoingPage, typeof(MyCoursesOnGoingPage));
            navigation.Configure(AppPages.MyProfilePage, typeof(MyProfilePage));
            navigation.Configure(AppPages.MyProfileUpdatePage, typeof(MyProfileUpdatePage));
            navigation.Configure(AppPages.OpportunitiesPage, typeof(Views.OpportunitiesPage));
            navigation.Configure(AppPages.PreLoginPage, typeof(PreLoginPage));
            navigation.Configure(AppPages.RegisterStepOnePage, typeof(RegisterStepOnePage));
            navigation.Configure(AppPages.RegisterStepTwoPage, typeof(RegisterStepTwoPage));
            navigation.Configure(AppPages.WhoWeArePage, typeof(WhoWeArePage));
            navigation.Configure(AppPages.WhoWeAreContributorsPage, typeof(WhoWeAreContributorsPage));
            navigation.Configure(AppPages.WhoWeAreContributorPage, typeof(WhoWeAreContributorPage));
            navigation.Configure(AppPages.FormWebPage, typeof(FormWebPage));
            navigation.Configure(AppPages.LoginUmmPage, typeof(LoginUmmPage));
            navigation.Configure(AppPages.RegisterUmmPage, typeof(RegisterUmmPage));
            navigation.Configure(AppPages.ResetPasswordPage, typeof(ResetPasswordPage));
            navigation.Configure(AppPages.ExternshipLearnMorePage, typeof(ExternshipLearnMorePage));
            navigation.Configure(AppPages.ScholarshipLearnMorePage, typeof(ScholarshipLearnMorePage));
            navigation.Configure(AppPages.WinnersExternshipPage, typeof(WinnersExternshipPage));
            navigation.Configure(AppPages.WinnersScholarshipPage, typeof(WinnersScholarshipPage));
            navigation.Configure(AppPages.TermsOfUsePage, typeof(TermsOfUsePage));
            navigation.Configure(AppPages.ScrubChatListPage, typeof(ScrubChatListPage));
            navigation.Configure(AppPages.PodcastDetailsPage, typeof(PodcastDetailsPage));
            navigation.Configure(AppPages.CommunityMainPage, typeof(CommunityMainPage));
            navigation.Configure(AppPages.CommunityEventDetailsPage, typeof(CommunityEventDetailsPage));
            navigation.Configure(AppPages.CommunityConversation, typeof(CommunityConversationPage));
            navigation.Configure(AppPages.AdvancedSearchPage, typeof(AdvancedSearchPage));
            navigation.Configure(AppPages.ChatUserSearchPage, typeof(UserSearchPage));
        }

        /// <summary>
        /// `SimpleIoc.Default` is static for the whole process, so each registration is guarded by
        /// `IsRegistered`. A second App construction then skips types that are already present
        /// instead of registering them again. Types registered with `Register&lt;TInterface,
        /// TClass&gt;` are created by the container on first request, and it returns that same
        /// instance afterwards.
        /// </summary>
        private void SetupIoC()
        {
            // The first time through, the navigation service is created, all pages are configured
            // on it, and a factory returning this App's field is registered. Later times reuse the
            // container's instance.
            if (!SimpleIoc.Default.IsRegistered<INavigationService>())
            {
                _navigationService = new NavigationService();
                Registration(_navigationService);
                // The factory reads `_navigationService` of the App instance that registered it.
                SimpleIoc.Default.Register(() =>
                {
                    return _navigationService;
                });
            }
            else
            {
                _navigationService =  SimpleIoc.Default.GetInstance<INavigationService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<ISettingsService>())
            {
                SimpleIoc.Default.Register<ISettingsService>(() =>
                {
                    return new SettingsService();
                });
            }
            
            if (!SimpleIoc.Default.IsRegistered<INetworkClient>())
            {
                SimpleIoc.Default.Register<INetworkClient, NetworkClient>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<IAccountService>())
            {
                SimpleIoc.Default.Register<IAccountService, AccountService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<IBannersService>())
            {
                SimpleIoc.Default.Register<IBannersService, BannersService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<ICommunityService>())
            {
                SimpleIoc.Default.Register<ICommunityService, CommunityService>();
            }
            if (!SimpleIoc.Default.IsRegistered<ICoursesService>())
            {
                SimpleIoc.Default.Register<ICoursesService, CoursesService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<IDictionaryService>())
            {
                SimpleIoc.Default.Register<IDictionaryService, DictionaryService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<IMessageService>())
            {
                SimpleIoc.Default.Register<IMessageService, MessageService>();
            }

            if (!SimpleIoc.Default.IsRegistered<IModulesService>())
            {
                SimpleIoc.Default.Register<IModulesService, ModulesService>();
            }

            if (!SimpleIoc.Default.IsRegistered<INewsService>())
            {
                SimpleIoc.Default.Register<INewsService, NewsService>();
            }

            if (!SimpleIoc.Default.IsRegistered<IOpportunitiesService>())
            {
                SimpleIoc.Default.Register<IOpportunitiesService, OpportunitiesService>();
            }

            if (!SimpleIoc.Default.IsRegistered<IProfileService>())
            {
                SimpleIoc.Default.Register<IProfileService, ProfileService>();
            }

            if (!SimpleIoc.Default.IsRegistered<IApplicationInfoService>())
            {
                SimpleIoc.Default.Register<IApplicationInfoService, ApplicationInfoService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<Acr.UserDialogs.IUserDialogs>())
            {
                // Registers the library's own `UserDialogs.Instance`. The service type is inferred
                // from the type of that property, which is `IUserDialogs`.
                SimpleIoc.Default.Register(() =>  Acr.UserDialogs.UserDialogs.Instance);
            }
            
            if (!SimpleIoc.Default.IsRegistered<IValidationService>())
            {
                SimpleIoc.Default.Register<IValidationService, ValidationService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<IDeviceInfoService>())
            {
                SimpleIoc.Default.Register<IDeviceInfoService, DeviceInfoService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<IScrubChatService>())
            {
                SimpleIoc.Default.Register<IScrubChatService, ScrubChatService>();
            }
            if (!SimpleIoc.Default.IsRegistered<ITranslationService>())
            {
                SimpleIoc.Default.Register<ITranslationService, TranslationService>();
            }
            if (!SimpleIoc.Default.IsRegistered<IChatService>())
            {
                SimpleIoc.Default.Register<IChatService, ChatService>();
            }
            if (!SimpleIoc.Default.IsRegistered<IChatHubService>())
            {
                SimpleIoc.Default.Register<IChatHubService, ChatHubService>();
            }
            
            if (!SimpleIoc.Default.IsRegistered<ConfigurationSettings>())
            {
                // The factory calls `Configuration.GetConfiguration()` when the settings are first
                // requested. The registered type is inferred from that method's return type.
                SimpleIoc.Default.Register(() => 
                {
                    return Configuration.GetConfiguration();
                });
            }
        }

        /// <summary>
        /// The navigation service is initialised with the page before it becomes `MainPage`, so any
        /// navigation from `PreLoginPage` onward goes through that stack.
        /// </summary>
        private void SetupNavigation()
        {
            _navigationPage = new NavigationPage(new PreLoginPage());
            _navigationService.Initialize(_navigationPage);
            MainPage = _navigationPage;
        }
    }
}
