/*
 * Exposes the app's view models as static properties backed by the MvvmLight SimpleIoc default
 * container, so views can reach them by name. Register adds every type that a property resolves to
 * that one shared container. Each property then calls GetInstance for its type. That call builds
 * the object on the first read and returns the same cached object on later reads. The Refresh
 * methods reset chosen types by unregistering them, which drops the cached instance, and then
 * registering them again, so the next property read constructs a new view model with fresh state.
 * All members are static and hold no state of their own, so Register has to run before any
 * property is read.
 */
namespace CymeVel.ViewModel
{
    using GalaSoft.MvvmLight.Ioc;
    using CymeVel.Common;
    using CymeVel.ViewModel.CommunityViewModels;
    using CymeVel.ViewModel.CommunityViewModels.TabPages;
    using CymeVel.ViewModel.ContactUsViewModels;
    using CymeVel.ViewModel.CourseDetailsViewModels;
    using CymeVel.ViewModel.CoursesViewModels;
    using CymeVel.ViewModel.ChatViewModels;
    using CymeVel.ViewModel.ElementsViewModels;
    using CymeVel.ViewModel.LoginViewModels;
    using CymeVel.ViewModel.MainViewModels;
    using CymeVel.ViewModel.MenuViewModels;
    using CymeVel.ViewModel.MyCoursesViewModels;
    using CymeVel.ViewModel.MyProfileViewModels;
    using CymeVel.ViewModel.OpportunitiesViewModels;
    using CymeVel.ViewModel.RegisterViewModels;
    using CymeVel.ViewModel.ScrubChatViewModels;
    using CymeVel.ViewModel.WhoWeAreViewModels;

    /// <summary>
    /// The class keeps no fields. Every lookup and reset goes straight to SimpleIoc.Default, so
    /// behaviour depends only on what that container holds at the moment of the call.
    /// </summary>
    [ExcludeFromCoverage]
    public class ViewModelLocator
    {
        /// <summary>
        /// Each property asks the container again on every read instead of storing the result.
        /// After a Refresh method runs, the next read returns the replacement instance, while a
        /// caller that kept the earlier result still holds the old object.
        /// </summary>
        public static BaseViewModel Base => SimpleIoc.Default.GetInstance<BaseViewModel>();

        public static CategorySimpleViewModel CategorySimple => SimpleIoc.Default.GetInstance<CategorySimpleViewModel>();

        public static CommunityViewModel Community => SimpleIoc.Default.GetInstance<CommunityViewModel>();

        public static CommunityAllViewModel CommunityAll => SimpleIoc.Default.GetInstance<CommunityAllViewModel>();

        public static CommunitySharedInterestsViewModel CommunitySharedInterests => SimpleIoc.Default.GetInstance<CommunitySharedInterestsViewModel>();

        /// <summary>
        /// The property is named Contact but resolves ContactUsViewModel. RefreshContactUs is the
        /// method that replaces the instance returned here.
        /// </summary>
        public static ContactUsViewModel Contact => SimpleIoc.Default.GetInstance<ContactUsViewModel>();

        public static CourseCardViewModel CourseCard => SimpleIoc.Default.GetInstance<CourseCardViewModel>();

        public static CourseDetailsViewModel CourseDetails => SimpleIoc.Default.GetInstance<CourseDetailsViewModel>();

        public static CourseDetailsAnswerViewModel CourseDetailsAnswer => SimpleIoc.Default.GetInstance<CourseDetailsAnswerViewModel>();

        public static CourseDetailsLearnViewModel CourseDetailsLearn => SimpleIoc.Default.GetInstance<CourseDetailsLearnViewModel>();

        public static CourseDetailsModulesViewModel CourseDetailsModules => SimpleIoc.Default.GetInstance<CourseDetailsModulesViewModel>();

        public static CoursesViewModel Courses => SimpleIoc.Default.GetInstance<CoursesViewModel>();

        public static CoursesAllCoursesViewModel CoursesAll => SimpleIoc.Default.GetInstance<CoursesAllCoursesViewModel>();

        public static CoursesSearchViewModel CoursesSearch => SimpleIoc.Default.GetInstance<CoursesSearchViewModel>();

        public static CoursesSearchResultsViewModel CoursesSearchResults => SimpleIoc.Default.GetInstance<CoursesSearchResultsViewModel>();

        /// <summary>
        /// The property is named CreateProfile while the type is RegisterViewModel. RefreshRegister
        /// is the method that resets the instance returned here.
        /// </summary>
        public static RegisterViewModel CreateProfile => SimpleIoc.Default.GetInstance<RegisterViewModel>();

        public static OpportunityExpandCardViewModel ExpandCard => SimpleIoc.Default.GetInstance<OpportunityExpandCardViewModel>();

        public static ExternshipsLearnMoreViewModel ExternshipsLearnMore => SimpleIoc.Default.GetInstance<ExternshipsLearnMoreViewModel>();

        /// <summary>
        /// Resolves CommunityFiltersViewModel. RefreshFilters resets it.
        /// </summary>
        public static CommunityFiltersViewModel Filters => SimpleIoc.Default.GetInstance<CommunityFiltersViewModel>();

        public static FormWebViewModel FormWeb => SimpleIoc.Default.GetInstance<FormWebViewModel>();

        public static LoginViewModel Login => SimpleIoc.Default.GetInstance<LoginViewModel>();

        public static LoginUmmViewModel LoginUmm => SimpleIoc.Default.GetInstance<LoginUmmViewModel>();

        public static MainViewModel Main => SimpleIoc.Default.GetInstance<MainViewModel>();

        public static MainPageCardViewModel MainPageCard => SimpleIoc.Default.GetInstance<MainPageCardViewModel>();

        public static MenuViewModel Menu => SimpleIoc.Default.GetInstance<MenuViewModel>();

        public static ModuleBriefViewModel ModuleBrief => SimpleIoc.Default.GetInstance<ModuleBriefViewModel>();

        public static BottomModulePagerViewModel ModulePager => SimpleIoc.Default.GetInstance<BottomModulePagerViewModel>();

        public static MyCommunityViewModel MyCommunity => SimpleIoc.Default.GetInstance<MyCommunityViewModel>();

        public static MyCoursesViewModel MyCourses => SimpleIoc.Default.GetInstance<MyCoursesViewModel>();

        public static MyCoursesCompletedViewModel MyCoursesCompleted => SimpleIoc.Default.GetInstance<MyCoursesCompletedViewModel>();

        public static MyCoursesFavouritesViewModel MyCoursesFavourites => SimpleIoc.Default.GetInstance<MyCoursesFavouritesViewModel>();

        public static MyCoursesOnGoingViewModel MyCoursesOnGoing => SimpleIoc.Default.GetInstance<MyCoursesOnGoingViewModel>();

        public static MyProfileViewModel MyProfile => SimpleIoc.Default.GetInstance<MyProfileViewModel>();

        public static MyProfileUpdateViewModel MyProfileUpdate => SimpleIoc.Default.GetInstance<MyProfileUpdateViewModel>();

        public static OpportunitiesViewModel Opportunities => SimpleIoc.Default.GetInstance<OpportunitiesViewModel>();

        public static PreLoginViewModel PreLogin => SimpleIoc.Default.GetInstance<PreLoginViewModel>();

        public static ResetPasswordViewModel ResetPassword => SimpleIoc.Default.GetInstance<ResetPasswordViewModel>();

        public static ScholarshipLearnMoreViewModel ScholarshipLearnMore => SimpleIoc.Default.GetInstance<ScholarshipLearnMoreViewModel>();

        /// <summary>
        /// Resolves SearchResultsViewModel, which RefreshSearchResultsCommunity resets. It is
        /// unrelated to CoursesSearchResults.
        /// </summary>
        public static SearchResultsViewModel SearchResults => SimpleIoc.Default.GetInstance<SearchResultsViewModel>();

        public static TermsOfUseViewModel TermsOfUse => SimpleIoc.Default.GetInstance<TermsOfUseViewModel>();

        public static UpperCarouselViewModel UpperCarousel => SimpleIoc.Default.GetInstance<UpperCarouselViewModel>();

        /// <summary>
        /// The property is named UserProfile and resolves CommunityUserProfileViewModel.
        /// RefreshUserProfileCommunity resets it, while MyProfile is a separate type.
        /// </summary>
        public static CommunityUserProfileViewModel UserProfile => SimpleIoc.Default.GetInstance<CommunityUserProfileViewModel>();

        public static WhoWeAreViewModel WhoWeAre => SimpleIoc.Default.GetInstance<WhoWeAreViewModel>();

        public static WhoWeAreContributorViewModel WhoWeAreContributor => SimpleIoc.Default.GetInstance<WhoWeAreContributorViewModel>();

        public static WhoWeAreContributorsViewModel WhoWeAreContributors => SimpleIoc.Default.GetInstance<WhoWeAreContributorsViewModel>();

        public static WinnersExternshipViewModel WinnersExternship => SimpleIoc.Default.GetInstance<WinnersExternshipViewModel>();

        public static WinnersScholarshipViewModel WinnersScholarship => SimpleIoc.Default.GetInstance<WinnersScholarshipViewModel>();

        public static ScrubChatListViewModel ScrubChatList => SimpleIoc.Default.GetInstance<ScrubChatListViewModel>();

        public static PodcastExpandCardViewModel PodcastExpandCard => SimpleIoc.Default.GetInstance<PodcastExpandCardViewModel>();

        public static PodcastDetailsViewModel PodcastDetails => SimpleIoc.Default.GetInstance<PodcastDetailsViewModel>();

        public static CommunityMainViewModel CommunityMain => SimpleIoc.Default.GetInstance<CommunityMainViewModel>();

        public static MyCommunityTabViewModel MyCommunityTab => SimpleIoc.Default.GetInstance<MyCommunityTabViewModel>();

        public static EventsTabViewModel EventsTab => SimpleIoc.Default.GetInstance<EventsTabViewModel>();

        public static CommunityEventDetailsViewModel EventDetails=> SimpleIoc.Default.GetInstance<CommunityEventDetailsViewModel>();

        public static FindNewMembersTabViewModel FindNewMembersTab => SimpleIoc.Default.GetInstance<FindNewMembersTabViewModel>();

        public static AdvancedSearchViewModel AdvancedSearch => SimpleIoc.Default.GetInstance<AdvancedSearchViewModel>();

        public static InvitationsTabViewModel InvitationsTab => SimpleIoc.Default.GetInstance<InvitationsTabViewModel>();

        public static InboxTabViewModel InboxTab => SimpleIoc.Default.GetInstance<InboxTabViewModel>();

        public static CommunityConversationViewModel CommunityConversation => SimpleIoc.Default.GetInstance<CommunityConversationViewModel>();

        /// <summary>
        /// The property is named ChatUserSearch and resolves UserSearchViewModel. No method in this
        /// class resets it, so the first instance built is the one every read returns.
        /// </summary>
        public static UserSearchViewModel ChatUserSearch => SimpleIoc.Default.GetInstance<UserSearchViewModel>();

        public static void RefreshContactUs()
        {
            // Unregister removes the type together with the instance created for it, so the
            // registration below starts with no cached object.
            SimpleIoc.Default.Unregister<ContactUsViewModel>();
            // Registering again is needed, because after Unregister alone the Contact property
            // would have no registration to resolve. The new object is built lazily on the next
            // read, not here.
            SimpleIoc.Default.Register<ContactUsViewModel>();
        }

        /// <summary>
        /// Resets only the instance behind CourseDetailsAnswer. CourseDetails, CourseDetailsLearn
        /// and CourseDetailsModules keep their current objects.
        /// </summary>
        public static void RefreshCourseAnswers()
        {
            SimpleIoc.Default.Unregister<CourseDetailsAnswerViewModel>();
            SimpleIoc.Default.Register<CourseDetailsAnswerViewModel>();
        }

        public static void RefreshCourses()
        {
            // Here the three courses view models are reset as one group inside a try with an empty
            // catch. If any call throws, the remaining calls are skipped and the method still
            // returns normally. For example, a throw on the second Register leaves
            // CoursesSearchViewModel and CoursesAllCoursesViewModel unregistered until this method
            // next completes.
            try
            {
                // All three are unregistered before any is registered again, so none of the old
                // cached instances survives into the new registrations.
                SimpleIoc.Default.Unregister<CoursesViewModel>();
                SimpleIoc.Default.Unregister<CoursesSearchViewModel>();
                SimpleIoc.Default.Unregister<CoursesAllCoursesViewModel>();

                // The new registrations create nothing yet. Courses, CoursesSearch and CoursesAll
                // each build a fresh object on their next read.
                SimpleIoc.Default.Register<CoursesViewModel>();
                SimpleIoc.Default.Register<CoursesSearchViewModel>();
                SimpleIoc.Default.Register<CoursesAllCoursesViewModel>();

            }catch {
            }

        }

        /// <summary>
        /// Despite the name, this resets only CoursesSearchResultsViewModel. The instance behind
        /// the CoursesSearch property is reset by RefreshCourses instead.
        /// </summary>
        public static void RefreshCoursesSearch()
        {
            SimpleIoc.Default.Unregister<CoursesSearchResultsViewModel>();
            SimpleIoc.Default.Register<CoursesSearchResultsViewModel>();
        }

        public static void RefreshFilters()
        {
            SimpleIoc.Default.Unregister<CommunityFiltersViewModel>();
            SimpleIoc.Default.Register<CommunityFiltersViewModel>();
        }

        /// <summary>
        /// The scholarship and externship learn-more view models are always reset together, so both
        /// properties return new objects after one call.
        /// </summary>
        public static void RefreshLearnMore()
        {
            SimpleIoc.Default.Unregister<ScholarshipLearnMoreViewModel>();
            SimpleIoc.Default.Unregister<ExternshipsLearnMoreViewModel>();
            SimpleIoc.Default.Register<ScholarshipLearnMoreViewModel>();
            SimpleIoc.Default.Register<ExternshipsLearnMoreViewModel>();
        }

        /// <summary>
        /// Resets only the object behind Login. LoginUmm has its own Refresh method, and PreLogin
        /// has none in this class.
        /// </summary>
        public static void RefreshLogin()
        {
            SimpleIoc.Default.Unregister<LoginViewModel>();
            SimpleIoc.Default.Register<LoginViewModel>();
        }

        /// <summary>
        /// Kept separate from RefreshLogin, so either login view model can be renewed without
        /// disturbing the other.
        /// </summary>
        public static void RefreshLoginUmm()
        {
            SimpleIoc.Default.Unregister<LoginUmmViewModel>();
            SimpleIoc.Default.Register<LoginUmmViewModel>();
        }
        /// <summary>
        /// Renews only the object behind Main. MainPageCard and Menu keep their instances.
        /// </summary>
        public static void RefreshMain()
        {
            SimpleIoc.Default.Unregister<MainViewModel>();
            SimpleIoc.Default.Register<MainViewModel>();
        }

        /// <summary>
        /// Resets the object behind CourseDetailsModules. ModuleBrief and ModulePager are not
        /// touched.
        /// </summary>
        public static void RefreshModules()
        {
            SimpleIoc.Default.Unregister<CourseDetailsModulesViewModel>();
            SimpleIoc.Default.Register<CourseDetailsModulesViewModel>();
        }

        /// <summary>
        /// Renews the object behind MyProfile only. MyProfileUpdate is reset separately by
        /// RefreshMyProfileUpdate.
        /// </summary>
        public static void RefreshMyProfile()
        {
            SimpleIoc.Default.Unregister<MyProfileViewModel>();
            SimpleIoc.Default.Register<MyProfileViewModel>();
        }

        /// <summary>
        /// Resets the object behind MyProfileUpdate only. The MyProfile instance stays as it is.
        /// </summary>
        public static void RefreshMyProfileUpdate()
        {
            SimpleIoc.Default.Unregister<MyProfileUpdateViewModel>();
            SimpleIoc.Default.Register<MyProfileUpdateViewModel>();
        }

        /// <summary>
        /// Renews the object behind Opportunities. ExpandCard and the learn-more and winners view
        /// models keep their own instances.
        /// </summary>
        public static void RefreshOpportunities()
        {
            SimpleIoc.Default.Unregister<OpportunitiesViewModel>();
            SimpleIoc.Default.Register<OpportunitiesViewModel>();
        }

        /// <summary>
        /// Resets the RegisterViewModel returned by the CreateProfile property.
        /// </summary>
        public static void RefreshRegister()
        {
            SimpleIoc.Default.Unregister<RegisterViewModel>();
            SimpleIoc.Default.Register<RegisterViewModel>();
        }

        /// <summary>
        /// Resets the object behind ResetPassword, so its next read starts from a new instance.
        /// </summary>
        public static void RefreshResetPassword()
        {
            SimpleIoc.Default.Unregister<ResetPasswordViewModel>();
            SimpleIoc.Default.Register<ResetPasswordViewModel>();
        }

        /// <summary>
        /// Renews the SearchResultsViewModel returned by the SearchResults property.
        /// </summary>
        public static void RefreshSearchResultsCommunity()
        {
            SimpleIoc.Default.Unregister<SearchResultsViewModel>();
            SimpleIoc.Default.Register<SearchResultsViewModel>();
        }

        /// <summary>
        /// Resets the CommunityUserProfileViewModel returned by the UserProfile property.
        /// </summary>
        public static void RefreshUserProfileCommunity()
        {
            SimpleIoc.Default.Unregister<CommunityUserProfileViewModel>();
            SimpleIoc.Default.Register<CommunityUserProfileViewModel>();
        }

        /// <summary>
        /// Both winners view models are unregistered first and then registered again.
        /// WinnersExternship and WinnersScholarship therefore both yield new objects on their next
        /// read.
        /// </summary>
        public static void RefreshWinners()
        {
            SimpleIoc.Default.Unregister<WinnersExternshipViewModel>();
            SimpleIoc.Default.Unregister<WinnersScholarshipViewModel>();
            SimpleIoc.Default.Register<WinnersExternshipViewModel>();
            SimpleIoc.Default.Register<WinnersScholarshipViewModel>();
        }

        /// <summary>
        /// Registers every type that a property above resolves. The parameterless
        /// Register&lt;T&gt;() only records the type and defers construction until the first
        /// GetInstance, so this method builds no view model itself. It has to complete before any
        /// view reads a property.
        /// </summary>
        public static void Register()
        {
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<LoginViewModel>();
            SimpleIoc.Default.Register<PreLoginViewModel>();
            SimpleIoc.Default.Register<LoginUmmViewModel>();
            SimpleIoc.Default.Register<ResetPasswordViewModel>();
            SimpleIoc.Default.Register<RegisterViewModel>();
            SimpleIoc.Default.Register<OpportunitiesViewModel>();
            // BaseViewModel is registered as its own concrete type, so the Base property gets an
            // object cached under that type alone.
            SimpleIoc.Default.Register<BaseViewModel>();
            SimpleIoc.Default.Register<MenuViewModel>();
            SimpleIoc.Default.Register<ContactUsViewModel>();
            SimpleIoc.Default.Register<MainPageCardViewModel>();
            SimpleIoc.Default.Register<CoursesViewModel>();
            SimpleIoc.Default.Register<CoursesSearchViewModel>();
            SimpleIoc.Default.Register<CoursesAllCoursesViewModel>();
            SimpleIoc.Default.Register<CoursesSearchResultsViewModel>();
            SimpleIoc.Default.Register<MyCoursesViewModel>();
            SimpleIoc.Default.Register<MyCoursesOnGoingViewModel>();
            SimpleIoc.Default.Register<MyCoursesFavouritesViewModel>();
            SimpleIoc.Default.Register<MyCoursesCompletedViewModel>();
            SimpleIoc.Default.Register<CourseDetailsLearnViewModel>();
            SimpleIoc.Default.Register<CourseDetailsAnswerViewModel>();
            SimpleIoc.Default.Register<CourseDetailsModulesViewModel>();
            SimpleIoc.Default.Register<CourseDetailsViewModel>();
            SimpleIoc.Default.Register<CourseDetailsViewModel>();
            SimpleIoc.Default.Register<CommunityViewModel>();
            SimpleIoc.Default.Register<CommunityAllViewModel>();
            SimpleIoc.Default.Register<CommunitySharedInterestsViewModel>();
            SimpleIoc.Default.Register<CommunityUserProfileViewModel>();
            SimpleIoc.Default.Register<CommunityFiltersViewModel>();
            SimpleIoc.Default.Register<SearchResultsViewModel>();
            SimpleIoc.Default.Register<MyCommunityViewModel>();
            SimpleIoc.Default.Register<CourseCardViewModel>();
            SimpleIoc.Default.Register<ModuleBriefViewModel>();
            SimpleIoc.Default.Register<UpperCarouselViewModel>();
            SimpleIoc.Default.Register<BottomModulePagerViewModel>();
            SimpleIoc.Default.Register<CategorySimpleViewModel>();
            SimpleIoc.Default.Register<MyProfileViewModel>();
            SimpleIoc.Default.Register<MyProfileUpdateViewModel>();
            SimpleIoc.Default.Register<WhoWeAreViewModel>();
            SimpleIoc.Default.Register<WhoWeAreContributorsViewModel>();
            SimpleIoc.Default.Register<WhoWeAreContributorViewModel>();
            SimpleIoc.Default.Register<FormWebViewModel>();
            SimpleIoc.Default.Register<ExternshipsLearnMoreViewModel>();
            SimpleIoc.Default.Register<ScholarshipLearnMoreViewModel>();
            SimpleIoc.Default.Register<WinnersExternshipViewModel>();
            SimpleIoc.Default.Register<WinnersScholarshipViewModel>();
            SimpleIoc.Default.Register<TermsOfUseViewModel>();
            SimpleIoc.Default.Register<OpportunityExpandCardViewModel>();
            SimpleIoc.Default.Register<ScrubChatListViewModel>();
            SimpleIoc.Default.Register<PodcastExpandCardViewModel>();
            SimpleIoc.Default.Register<PodcastDetailsViewModel>();

            // The community tab, events, member search, invitation, inbox, conversation and chat
            // user search view models registered from here on have no Refresh method in this
            // class. The first instance each property builds is the one it keeps returning.
            SimpleIoc.Default.Register<CommunityMainViewModel>();
            SimpleIoc.Default.Register<MyCommunityTabViewModel>();
            SimpleIoc.Default.Register<EventsTabViewModel>();
            SimpleIoc.Default.Register<CommunityEventDetailsViewModel>();
            SimpleIoc.Default.Register<FindNewMembersTabViewModel>();
            SimpleIoc.Default.Register<AdvancedSearchViewModel>();
            SimpleIoc.Default.Register<InvitationsTabViewModel>();
            SimpleIoc.Default.Register<InboxTabViewModel>();
            SimpleIoc.Default.Register<CommunityConversationViewModel>();
            SimpleIoc.Default.Register<UserSearchViewModel>();

        }
    }
}
