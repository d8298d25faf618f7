/*
 * Names each page the app can open. NavigationService maps each key to a page type through
 * Configure. NavigateTo builds that page, and it throws ArgumentException for a key that was never
 * configured. CheckCurrentPage compares a key's name, as text, with the page name it is given, so
 * renaming a member changes which taps are ignored.
 */
namespace CymeVel.Helpers
{
    /// <summary>
    /// The navigation keys of the app's pages. Menus and carousels pass a member's name as text,
    /// so the names match the pages they stand for.
    /// </summary>
    public enum AppPages
    {
        /// <summary>
        /// The members have no explicit values, so their numbers follow this order; the shown code
        /// uses only their names.
        /// </summary>
        CommunityAllPage,
        CommunityFiltersPage,
        CommunitySearchResultsPage,
        CommunitySharedInterestsPage,
        CommunityUserProfilePage,
        ContactUsPage,
        CourseDetailsAnswerPage,
        CourseDetailsLearnPage,
        CourseDetailsModulesPage,
        CoursesAllCoursesPage,
        CoursesSearchPage,
        CoursesSearchResultsPage,
        LoginPage,
        MainPage,
        MenuPage,
        MyCommunityPage,
        MyCoursesCompletedPage,
        MyCoursesFavouritesPage,
        MyCoursesOnGoingPage,
        MyProfilePage,
        MyProfileUpdatePage,
        OpportunitiesPage,
        PreLoginPage,
        RegisterStepOnePage,
        RegisterStepTwoPage,
        WhoWeArePage,
        WhoWeAreContributorsPage,
        WhoWeAreContributorPage,
        FormWebPage,
        LoginUmmPage,
        RegisterUmmPage,
        ResetPasswordPage,
        ExternshipLearnMorePage,
        ScholarshipLearnMorePage,
        WinnersExternshipPage,
        WinnersScholarshipPage,
        TermsOfUsePage,
        ScrubChatListPage,
        PodcastDetailsPage,
        CommunityMainPage,
        CommunityEventDetailsPage,
        CommunityConversation,
        AdvancedSearchPage,
        ChatUserSearchPage
    }
}
