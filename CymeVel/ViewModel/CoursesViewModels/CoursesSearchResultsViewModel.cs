/*
 * Builds the course list shown on the search results page, either from a free-text search or from
 * suggested courses that match three profile values. Each overload runs the service call on a
 * background thread while a loading dialog is shown. It maps every returned course into a
 * CoursesVerticalElement. Only after the background work finishes does it replace SearchResult
 * with a new collection, whose setter raises the change notification for the bound view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Elements.CoursesVerticalView;

namespace CymeVel.ViewModel.CoursesViewModels
{
    public class CoursesSearchResultsViewModel : BaseViewModel
    {
        private readonly ICoursesService _coursesService;
        /// <summary>
        /// This class only ever replaces this collection whole and never edits it in place, so
        /// bound views refresh through the SearchResult change notification.
        /// </summary>
        private ObservableCollection<CoursesVerticalElement> _searchResult;

        public CoursesSearchResultsViewModel(INavigationService navigationService, ICoursesService coursesService, IUserDialogs userDialogsService, ITranslationService translationService) : base(
            navigationService, userDialogsService, translationService)
        {
            _coursesService = coursesService;
            PageTitle = "Search Results";
        }

        [ExcludeFromCoverage]
        public ObservableCollection<CoursesVerticalElement> SearchResult
        {
            get => _searchResult;
            set
            {
                _searchResult = value;
                OnPropertyChanged("SearchResult");
            }
        }

        /// <summary>
        /// Free-text search. SearchResult is assigned only after the background task completes, so
        /// until then the page keeps its previous list, which is null on first use.
        /// </summary>
        public async void OnParameterArrivedAsync(string searchText)
        {
            // Filled off the UI thread as a plain list; the bound observable collection is created
            // from it once, after the task returns.
            IList<CoursesVerticalElement> elements = new List<CoursesVerticalElement>();

            await Task.Run(() =>
            {
                // The using declaration disposes the loading dialog when this lambda ends, which
                // is after ExecuteAPICall returns.
                using var loading = UserDialogsService.Loading("Loading");

                ExecuteAPICall(() =>
                {
                    // Title becomes Name, AllModulesCount becomes TotalModulesCount, and the hex
                    // color string is converted by ColorHelper.FromHex.
                    foreach (var course in _coursesService.SearchCourses(searchText))
                        elements.Add(new CoursesVerticalElement
                        {
                            Category = course.Category,
                            Color = ColorHelper.FromHex(course.Color),
                            CompletedModulesCount = course.CompletedModulesCount,
                            LastAttempt = course.LastAttempt,
                            Name = course.Title,
                            TotalModulesCount = course.AllModulesCount,
                            Id = course.Id,
                            IconUrl = course.IconUrl
                        });
                });
            });

            // An empty service result still yields a new empty collection rather than null.
            SearchResult = new ObservableCollection<CoursesVerticalElement>(elements);
        }

        /// <summary>
        /// Suggested courses, using the same flow as the search overload. EmploymentStatus and
        /// FinancialStatus can arrive null, because CoursesSearchViewModel requires only the
        /// education level.
        /// </summary>
        public async void OnParameterArrivedAsync(string educationLevel, string employmentStatus, string financialStatus)
        {
            IList<CoursesVerticalElement> elements = new List<CoursesVerticalElement>();

            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading("Loading");

                ExecuteAPICall(() =>
                {
                    foreach (var course in _coursesService.GetSuggestedCourses(educationLevel, employmentStatus, financialStatus))
                        elements.Add(new CoursesVerticalElement
                        {
                            Id = course.Id,
                            Category = course.Category,
                            Color = ColorHelper.FromHex(course.Color),
                            Name = course.Title,
                            TotalModulesCount = course.AllModulesCount,
                            IconUrl = course.IconUrl,
                            LastAttempt = course.LastAttempt,
                            CompletedModulesCount = course.CompletedModulesCount
                        });
                });
            });

            SearchResult = new ObservableCollection<CoursesVerticalElement>(elements);
        }
    }
}
