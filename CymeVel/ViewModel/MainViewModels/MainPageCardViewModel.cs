/*
 * Turns the string parameter of a main-page card tap into a page navigation.
 * ExecuteMainPageCardCommand tests the string for page-name substrings in a fixed order, and the
 * first match wins. Most matches then read a trailing value after a key such as "name=", "id=",
 * "index=" or "season="/"episode=". A value that is present but fails to parse sends the user to a
 * fallback page with no parameter instead of throwing. MainNavigateCommand is the bound entry
 * point and is built once, on first read.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Opportunities;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.ViewModel.ElementsViewModels;
using CymeVel.Views.Opportunities;
using CymeVel.Helpers;
using CymeVel.Common;
using CymeVel.NetworkingService.Interfaces;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.Services.Interfaces;
using System.Linq.Expressions;
using System.Linq;
using CymeVel.Views.Main;
using Acr.UserDialogs;
using System.Windows;

namespace CymeVel.ViewModel.MainViewModels
{
    public class MainPageCardViewModel : BaseViewModel
    {
        private Command _mainPageCardCommand;
        readonly INetworkClient networkClient;
        public MainPageCardViewModel(INetworkClient networkClient, INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
            this.networkClient = networkClient;
        }

        /// <summary>
        /// Created lazily on first access and then reused, so every binding shares one Command
        /// instance.
        /// </summary>
        [ExcludeFromCoverage]
        public Command MainNavigateCommand => _mainPageCardCommand ??= new Command(ExecuteMainPageCardCommand);

        /// <summary>
        /// The parameter must be a non-null string, because the cast and the Contains tests sit
        /// outside any try block. Only the parsing and navigation inside each branch is guarded.
        /// Branches are tried top to bottom, so a string containing several page names goes to the
        /// first one listed.
        /// </summary>
        void ExecuteMainPageCardCommand(object obj)
        {
            string action = (string)obj;
            if (action.Contains("OpportunitiesPage"))
            {
                ExecuteOpportunityNavigation(action);
            }
            else if (action.Contains("ExternshipRecipientsPage"))
            {
                try
                {
                    // Without "name=" the page opens with no name.
                    int index = action.LastIndexOf("name=", StringComparison.Ordinal);
                    // Everything after the last "name=" up to the end of the string is the name.
                    // For example, "ExternshipRecipientsPage?name=Surgery" passes "Surgery".
                    string name = index < 0 ? null : action.Substring(index + 5);
                    NavigationService.NavigateTo(AppPages.WinnersExternshipPage, name);
                }
                catch(Exception ex)
                {
                    // Reached only if the extraction or the navigation above throws; it retries
                    // the same page without a name.
                    NavigationService.NavigateTo(AppPages.WinnersExternshipPage, null);
                }
            }
            else if (action.Contains("ScholarshipRecipientsPage"))
            {
                try 
                {
                    // Same extraction as the externship branch: the remainder after the last
                    // "name=" becomes the page parameter, or null when the key is absent.
                    int index = action.LastIndexOf("name=", StringComparison.Ordinal);
                    string name = index < 0 ? null : action.Substring(index + 5);
                    NavigationService.NavigateTo(AppPages.WinnersScholarshipPage, name);
                }
                catch (Exception ex) 
                {
                    NavigationService.NavigateTo(AppPages.WinnersScholarshipPage, null);
                }
            }
            else if (action.Contains("CourseDetailsModules"))
            {
                try
                {
                    // For "CourseDetailsModules?id=42" the text after the last "id=" is "42", and
                    // the module page gets 42. Without "id=", the index is -1, Substring(2) keeps
                    // almost the whole string, and int.Parse throws.
                    int index = action.LastIndexOf("id=", StringComparison.Ordinal);
                    string id = action.Substring(index + 3);
                    NavigationService.NavigateTo(AppPages.CourseDetailsModulesPage, int.Parse(id));
                }
                catch (Exception ex)
                {
                    // Any extraction or parse failure opens the all-courses list rather than the
                    // module page, since no course id is known.
                    NavigationService.NavigateTo(AppPages.CoursesAllCoursesPage, null);
                }
            }
            else if (action.Contains("CommunityMainPage"))
            {
                try
                {
                    int index = action.LastIndexOf("index=", StringComparison.Ordinal);

                    // A key found at position 0 counts as absent. For "CommunityMainPage?index=2"
                    // the text after "index=" is "2", and the page opens at 2.
                    if(index > 0)
                    {
                        string result = action.Substring(index + 6);
                        NavigationService.NavigateTo(AppPages.CommunityMainPage, int.Parse(result));
                    }
                    else
                    {
                        NavigationService.NavigateTo(AppPages.CommunityMainPage, null);
                    }
                }
                catch (Exception ex)
                {
                    // A non-numeric index such as "index=two" ends here and opens the page with no
                    // index.
                    NavigationService.NavigateTo(AppPages.CommunityMainPage, null);
                }
            }
            else if (action.Contains("ScrubChatListPage"))
            {
                try
                {
                    int indexSeason = action.LastIndexOf("season=", StringComparison.Ordinal);
                    int indexEpisode = action.LastIndexOf("episode=", StringComparison.Ordinal);

                    // Both keys must be found past the start of the string; otherwise the list
                    // opens without a parameter.
                    if(indexSeason > 0 && indexEpisode > 0)
                    {
                        // The season value stops at the next '&', while the episode value runs to
                        // the end of the string, so episode must be the last key.
                        // "season=2&episode=5" gives 2 and 5. "episode=5&season=2" leaves
                        // "5&season=2" for the episode, so int.Parse throws and the catch opens
                        // the plain list.
                        string season_result = action.Substring(indexSeason + 7).Split('&')[0];
                        string episode_result = action.Substring(indexEpisode + 8);

                        var season = int.Parse(season_result);
                        var episode = int.Parse(episode_result);

                        NavigationService.NavigateTo(AppPages.ScrubChatListPage, new PodcastDetailsParameter { SeasonNumber = season, EpisodeNumber = episode });
                    }
                    else
                    {
                        NavigationService.NavigateTo(AppPages.ScrubChatListPage, null);
                    }
                }
                catch (Exception ex)
                {
                    NavigationService.NavigateTo(AppPages.ScrubChatListPage, null);
                }
            }
            else if (action.Contains("ScrubChatPage"))
            {
                try
                {
                    int indexSeason = action.LastIndexOf("season=", StringComparison.Ordinal);
                    int indexEpisode = action.LastIndexOf("episode=", StringComparison.Ordinal);

                    // Same parsing as the list branch, but a parsed pair opens the podcast details
                    // page. A missing key or a parse failure falls back to the list page.
                    if(indexSeason > 0 && indexEpisode > 0)
                    {
                        string season_result = action.Substring(indexSeason + 7).Split('&')[0];
                        string episode_result = action.Substring(indexEpisode + 8);

                        var season = int.Parse(season_result);
                        var episode = int.Parse(episode_result);

                        NavigationService.NavigateTo(AppPages.PodcastDetailsPage, new PodcastDetailsParameter { SeasonNumber = season, EpisodeNumber = episode });
                    }
                    else
                    {
                        NavigationService.NavigateTo(AppPages.ScrubChatListPage, null);
                    }
                }
                catch (Exception ex)
                {
                    NavigationService.NavigateTo(AppPages.ScrubChatListPage, null);
                }
            }
            else if (action == "FormWebPage")
            {
                // Both platforms navigate to the form page with true as the parameter; Android
                // also resolves IBrowserService from DependencyService first.
                var platform = Device.RuntimePlatform;
                if (platform == "Android")
                {
                    DependencyService.Get<IBrowserService>();
                    NavigationService.NavigateTo(AppPages.FormWebPage, true);
                }
                else
                {
                    NavigationService.NavigateTo(AppPages.FormWebPage, true);
                }
            }
			else if (action == "MyProfilePage")
			{
				// This branch and the ones after it compare the whole string exactly and pass no
				// parameter.
				NavigationService.NavigateTo(AppPages.MyProfilePage);
			}
            else if (action == "CommunityAllPage")
            {
                NavigationService.NavigateTo(AppPages.CommunityMainPage);
            }
            else if (action == "CoursesSearchPage")
            {
                NavigationService.NavigateTo(AppPages.CoursesSearchPage);
            }
            else if (action == "ScrubChatPage")
            {
                NavigationService.NavigateTo(AppPages.ScrubChatListPage);
            }
        }

        /// <summary>
        /// Passes the text after the last "name=" as the opportunity filter; without one, or if the
        /// lookup fails, the page opens without one.
        /// </summary>
        void ExecuteOpportunityNavigation(string action)
        {
            try
            {
                // For "OpportunitiesPage?name=Grants" the filter passed is "Grants".
                int index = action.LastIndexOf("name=", StringComparison.Ordinal);
                string name = index < 0 ? null : action.Substring(index + 5);
                NavigationService.NavigateTo(AppPages.OpportunitiesPage, name);
            }
            catch (Exception ex)
            {
                NavigationService.NavigateTo(AppPages.OpportunitiesPage, null);
            }
        }
    }
}
