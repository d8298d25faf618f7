/*
 * Maps each app page to the bottom menu tab it belongs to: Community, Courses, Home, Opportunities
 * or ScrubChat.
 */
using CymeVel.Views.Main;

namespace CymeVel.Helpers
{
    public static class BottomMenuTabHelper
    {
        /// <summary>
        /// Holds no state, so a call depends only on the page passed in.
        /// </summary>
        public static BottomMenuTab ConvertEnum(AppPages page)
        {
            switch (page)
            {
                // Community listing, search, profile, event, conversation and chat user search
                // pages, including AdvancedSearchPage, all resolve to the Community tab.
                case AppPages.CommunityAllPage:
                case AppPages.CommunityFiltersPage:
                case AppPages.CommunitySearchResultsPage:
                case AppPages.CommunitySharedInterestsPage:
                case AppPages.CommunityUserProfilePage:
                case AppPages.MyCommunityPage:
                case AppPages.CommunityMainPage:
                case AppPages.CommunityEventDetailsPage:
                case AppPages.CommunityConversation:
                case AppPages.AdvancedSearchPage:
                case AppPages.ChatUserSearchPage:
                    return BottomMenuTab.Community;

                // Course detail pages, course search and listing pages, and all three My Courses
                // lists resolve to Courses.
                case AppPages.CourseDetailsAnswerPage:
                case AppPages.CourseDetailsLearnPage:
                case AppPages.CourseDetailsModulesPage:
                case AppPages.CoursesAllCoursesPage:
                case AppPages.CoursesSearchPage:
                case AppPages.CoursesSearchResultsPage:
                case AppPages.MyCoursesCompletedPage:
                case AppPages.MyCoursesFavouritesPage:
                case AppPages.MyCoursesOnGoingPage:
                    return BottomMenuTab.Courses;

                // Login, registration, password reset, profile, menu, contact, who-we-are and
                // terms pages are listed under Home. This gives the same result as the default
                // branch, so leaving one of them out of this group would not change its tab.
                case AppPages.ContactUsPage:
                case AppPages.LoginPage:
                case AppPages.MainPage:
                case AppPages.MenuPage:
                case AppPages.MyProfilePage:
                case AppPages.MyProfileUpdatePage:
                case AppPages.PreLoginPage:
                case AppPages.RegisterStepOnePage:
                case AppPages.RegisterStepTwoPage:
                case AppPages.WhoWeArePage:
                case AppPages.WhoWeAreContributorPage:
                case AppPages.WhoWeAreContributorsPage:
                case AppPages.LoginUmmPage:
                case AppPages.RegisterUmmPage:
                case AppPages.ResetPasswordPage:
                case AppPages.TermsOfUsePage:
                    return BottomMenuTab.Home;

                // Opportunity listing, form web, learn-more and winners pages map to
                // Opportunities.
                case AppPages.OpportunitiesPage:
                case AppPages.FormWebPage:
                case AppPages.ExternshipLearnMorePage:
                case AppPages.ScholarshipLearnMorePage:
                case AppPages.WinnersScholarshipPage:
                case AppPages.WinnersExternshipPage:
                    return BottomMenuTab.Opportunities;

                // Podcast details share the ScrubChat tab with the chat list.
                case AppPages.ScrubChatListPage:
                case AppPages.PodcastDetailsPage:
                    return BottomMenuTab.ScrubChat;

                // Any AppPages value not named above selects Home without an error, so a page
                // missing from every group quietly shows the Home tab.
                default:
                    return BottomMenuTab.Home;
            }

        }
            
    }
}
