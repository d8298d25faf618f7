/*
 * Sends an App Center Analytics event the first time each page type is added since the last reset,
 * and names the event after the app area the page belongs to. AddPage checks the shared static
 * list of seen types, records the new type and then tracks the event. typeDict maps known page and
 * view types to a CustomEvents area, and a type missing from it is reported as SomeOther.
 * ResetList empties the record, so every type is tracked once more.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CymeVel.Views;
using CymeVel.Views.Community;
using CymeVel.Views.CourseDetails;
using CymeVel.Views.Courses;
using CymeVel.Views.MyProfile;
using CymeVel.Views.Opportunities;
using CymeVel.Views.WhoWeAre;
using CymeVel.Common;
using CymeVel.Views.Base;
using CymeVel.Views.Main;

namespace CymeVel.Helpers
{
    public class TrackedEvents
    {
        #region Members

        /// <summary>
        /// Page types already reported; null until first use and after ResetList.
        /// </summary>
        static List<Type> trackedPages;
        /// <summary>
        /// Created lazily, so the first read after ResetList starts a fresh empty list.
        /// </summary>
        public static List<Type> TrackedPages
        {
            get
            {
                if (trackedPages == null)
                {
                    trackedPages = new List<Type>();
                }

                return trackedPages;
            }
        }

        /// <summary>
        /// Maps exact page and view types to the area reported to Analytics. Each type may appear
        /// only once, because a duplicate key makes the collection initializer throw when the class
        /// is first used.
        /// </summary>
        private static readonly Dictionary<Type, CustomEvents> typeDict = new Dictionary<Type, CustomEvents>
        {
            {typeof(MainPage), CustomEvents.Home},

            {typeof(CourseDetailsAnswerPage), CustomEvents.Courses},
            {typeof(CourseDetailsLearnPage), CustomEvents.Courses},
            {typeof(CourseDetailsModulesPage), CustomEvents.Courses},
            {typeof(CoursesAllCoursesPage), CustomEvents.Courses},
            {typeof(CoursesSearchPage), CustomEvents.Courses},
            {typeof(CoursesSearchResultsPage), CustomEvents.Courses},

            {typeof(CommunityAllPage), CustomEvents.Community},
            {typeof(CommunityFiltersPage), CustomEvents.Community},
            {typeof(CommunitySharedInterestsPage), CustomEvents.Community},
            {typeof(CommunityUserProfilePage), CustomEvents.Community},
            {typeof(MyCommunityPage), CustomEvents.Community},
            {typeof(ProfileCard), CustomEvents.Community},
            {typeof(SearchResultsPage), CustomEvents.Community},

            {typeof(ExternshipLearnMorePage), CustomEvents.Opportunity},
            {typeof(FormWebPage), CustomEvents.Opportunity},
            {typeof(OpportunitiesPage), CustomEvents.Opportunity},
            {typeof(ScholarshipLearnMorePage), CustomEvents.Opportunity},
            {typeof(WinnersExternshipPage), CustomEvents.Opportunity},
            {typeof(WinnersScholarshipPage), CustomEvents.Opportunity},

            {typeof(ContributorCardView), CustomEvents.WhoWeAre},
            {typeof(WhoWeAreContributorPage), CustomEvents.WhoWeAre},
            {typeof(WhoWeAreContributorsPage), CustomEvents.WhoWeAre},
            {typeof(WhoWeArePage), CustomEvents.WhoWeAre},

            {typeof(MyProfilePage), CustomEvents.UserProfile},
            {typeof(MyProfileUpdatePage), CustomEvents.UserProfile},

        };

        #endregion

        #region Constructor

        /// <summary>
        /// All members are static, so instances are not created from outside.
        /// </summary>
        private TrackedEvents()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Drops the list instead of clearing it; the TrackedPages getter builds a new empty one on
        /// the next access.
        /// </summary>
        public static void ResetList()
        {
            try
            {
                trackedPages = null;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Only the first call for a given runtime type sends an event, and later instances of that
        /// type are ignored until ResetList. Any exception, including one from a null page, is
        /// reported to App Center Crashes and does not reach the caller.
        /// </summary>
        public static void AddPage(CustomPage page)
        {
            try
            {
                if (!CheckIfPageExist(page))
                {
                    // The type is recorded before the event is sent, so if tracking throws, the
                    // page still counts as seen and is not retried.
                    TrackedPages.Add(page.GetType());
                    RegisterEvent(page);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        static void RegisterEvent(CustomPage page)
        {
            // The event has no properties, only the area name; for example, CoursesSearchPage
            // sends "Courses".
            Analytics.TrackEvent(GetTrackEventName(page.GetType()));
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of a listed page counts as a separate entry.
        /// </summary>
        static bool CheckIfPageExist(CustomPage page)
        {
            return TrackedPages.Contains(page.GetType());
        }

        /// <summary>
        /// Every area stored in typeDict has its own case, so the result equals that area's enum
        /// name. For example, ProfileCard gives "Community", and a type not in the dictionary gives
        /// "SomeOther".
        /// </summary>
        static string GetTrackEventName(Type pageType)
        {
            if (!typeDict.ContainsKey(pageType))
                return CustomEvents.SomeOther.ToString();

            switch (typeDict[pageType])
            {
                case CustomEvents.Home:
                    return CustomEvents.Home.ToString();
                case CustomEvents.Community:
                    return CustomEvents.Community.ToString();
                case CustomEvents.Courses:
                    return CustomEvents.Courses.ToString();
                case CustomEvents.Opportunity:
                    return CustomEvents.Opportunity.ToString();
                case CustomEvents.UserProfile:
                    return CustomEvents.UserProfile.ToString();
                case CustomEvents.WhoWeAre:
                    return CustomEvents.WhoWeAre.ToString();
                default:
                    return CustomEvents.SomeOther.ToString();
            }
        }

        #endregion
    }
}
