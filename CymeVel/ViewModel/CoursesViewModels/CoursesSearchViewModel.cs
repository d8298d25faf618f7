/*
 * Drives the course search page: a free-text search box and three chained pickers for education
 * level, employment status and financial status. The constructor starts loading the picker options
 * in the background and dims and disables the employment and financial pickers. Choosing an
 * education level unlocks the employment picker, and choosing an employment status unlocks the
 * financial one. SearchCommand navigates to the results page with the search text, while
 * SearchSuggestedCommand sends a list of the three picker values. Every property setter raises its
 * own change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;

namespace CymeVel.ViewModel.CoursesViewModels
{
    /// <summary>
    /// Inherits from CoursesViewModel, so constructing this class also runs
    /// ViewModelLocator.RefreshCourses.
    /// </summary>
    public class CoursesSearchViewModel : CoursesViewModel
    {
        private readonly ICoursesService _coursesService;
        private ObservableCollection<string> _educationalLevels;
        private string _educationLevel;
        private string _employmentStatus;
        private ObservableCollection<string> _employmentStatuses;
        /// <summary>
        /// Opacity of the employment picker: 0.4 while it is locked, 1 once an education level has
        /// been set.
        /// </summary>
        private double _empOpacity;
        private string _financialStatus;
        private ObservableCollection<string> _financialStatuses;
        private double _finOpacity;
        private string _searchText;
        private bool _empEnabled;
        private bool _finEnabled;
        private Command _searchCommand;
        private Command _searchSuggestedCommand;

        public CoursesSearchViewModel(INavigationService navigationService, ICoursesService coursesService, IUserDialogs userDialogs, ITranslationService translationService) : base(
            navigationService, userDialogs, translationService)
        {
            _coursesService = coursesService;
            PageTitle = "Courses";
            // The dependent pickers start dimmed and disabled; the EducationLevel and
            // EmploymentStatus setters unlock them.
            EmpOpacity = 0.4f;
            FinOpacity = 0.4f;
            EmpEnabled = false;
            FinEnabled = false;
            // Not awaited, so the constructor returns before the lists arrive. The picker sources
            // stay null until their setters fire.
            LoadPickers();
        }

        [ExcludeFromCoverage]
        public ObservableCollection<string> EducationalLevels
        {
            get => _educationalLevels;
            set
            {
                _educationalLevels = value;
                OnPropertyChanged("EducationalLevels");
            }
        }

        [ExcludeFromCoverage]
        public string EducationLevel
        {
            get => _educationLevel;
            // Any assignment, including null or an unchanged value, unlocks the employment picker,
            // and nothing in this class locks it again.
            set
            {
                _educationLevel = value;
                EmpOpacity = 1d;
                EmpEnabled = true;
                OnPropertyChanged("EducationLevel");
            }
        }

        [ExcludeFromCoverage]
        public bool EmpEnabled
        {
            get => _empEnabled;
            set
            {
                _empEnabled = value;
                OnPropertyChanged("EmpEnabled");
            }
        }

        [ExcludeFromCoverage]
        public string EmploymentStatus
        {
            get => _employmentStatus;
            // Like EducationLevel, any assignment unlocks the financial picker for good.
            set
            {
                _employmentStatus = value;
                FinOpacity = 1d;
                FinEnabled = true;
                OnPropertyChanged("EmploymentStatus");
            }
        }

        [ExcludeFromCoverage]
        public ObservableCollection<string> EmploymentStatuses
        {
            get => _employmentStatuses;
            set
            {
                _employmentStatuses = value;
                OnPropertyChanged("EmploymentStatuses");
            }
        }

        [ExcludeFromCoverage]
        public double EmpOpacity
        {
            get => _empOpacity;
            set
            {
                _empOpacity = value;
                OnPropertyChanged("EmpOpacity");
            }
        }

        [ExcludeFromCoverage]
        public string FinancialStatus
        {
            // This is the last picker in the chain, so setting it unlocks nothing.
            get => _financialStatus;
            set
            {
                _financialStatus = value;
                OnPropertyChanged("FinancialStatus");
            }
        }

        [ExcludeFromCoverage]
        public ObservableCollection<string> FinancialStatuses
        {
            get => _financialStatuses;
            set
            {
                _financialStatuses = value;
                OnPropertyChanged("FinancialStatuses");
            }
        }

        [ExcludeFromCoverage]
        public bool FinEnabled
        {
            get => _finEnabled;
            set
            {
                _finEnabled = value;
                OnPropertyChanged("FinEnabled");
            }
        }

        [ExcludeFromCoverage]
        public double FinOpacity
        {
            get => _finOpacity;
            set
            {
                _finOpacity = value;
                OnPropertyChanged("FinOpacity");
            }
        }

        [ExcludeFromCoverage]
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                OnPropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// The ??= operator builds the command on first read and returns that same instance
        /// afterwards.
        /// </summary>
        [ExcludeFromCoverage]
        public Command SearchCommand => _searchCommand ??= new Command(SearchCommandExecute);

        [ExcludeFromCoverage]
        public Command SearchSuggestedCommand => _searchSuggestedCommand ??= new Command(SearchSuggestedCommandExecute);

        private void LoadEducationalLevels(IList<BusinessLogic.Models.API.Courses.Output.EducationLevel> eduLevels)
        {
            // Only each item's Name is kept for the picker. Nothing else on the API models is
            // carried into the collection.
            var strEduLevels = eduLevels.Select(eduLevel => eduLevel.Name).ToList();
            EducationalLevels = new ObservableCollection<string>(strEduLevels);
        }

        private void LoadEmploymentStatuses(IList<BusinessLogic.Models.API.Courses.Output.EmploymentStatus> empStatuses)
        {
            var strEmpStatuses = empStatuses.Select(empStatus => empStatus.Name).ToList();
            EmploymentStatuses = new ObservableCollection<string>(strEmpStatuses);
        }

        private void LoadFinancialStatuses(IList<BusinessLogic.Models.API.Courses.Output.FinancialStatus> finStatuses)
        {
            var strFinStatuses = finStatuses.Select(finStatus => finStatus.Name).ToList();
            FinancialStatuses = new ObservableCollection<string>(strFinStatuses);
        }

        /// <summary>
        /// The three lists are fetched one after another on a background thread inside a single
        /// ExecuteAPICall body. The Load helpers then assign the collections from that same thread.
        /// </summary>
        private async void LoadPickers()
        {
            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading("Loading");

                ExecuteAPICall(() =>
                {
                    var eduLevels = _coursesService.GetEducationLevels();
                    var empStatuses = _coursesService.GetEmploymentStatuses();
                    var finStatuses = _coursesService.GetFinancialStatuses();

                    // These assignments run only after all three fetches have returned. If any
                    // fetch throws, none of the pickers gets its list from this call.
                    LoadEducationalLevels(eduLevels);
                    LoadEmploymentStatuses(empStatuses);
                    LoadFinancialStatuses(finStatuses);
                });
            });
        }

        private void SearchCommandExecute()
        {
            // Null or empty text does nothing, but text made only of whitespace still navigates.
            if (!string.IsNullOrEmpty(SearchText))
                NavigationService.NavigateTo(AppPages.CoursesSearchResultsPage, SearchText);
        }

        private void SearchSuggestedCommandExecute()
        {
            // Only the education level is mandatory, so the other two values may still be null
            // when the list is sent.
            if (string.IsNullOrEmpty(EducationLevel))
                UserDialogsService.Toast("Choose Educational Level");
            else
            {
                // The values are in the same order as the parameters of the three-string
                // OnParameterArrivedAsync in CoursesSearchResultsViewModel.
                IList<string> parameters = new List<string>
                {
                    EducationLevel,
                    EmploymentStatus,
                    FinancialStatus
                };

                NavigationService.NavigateTo(AppPages.CoursesSearchResultsPage, parameters);
            }
        }
    }
}
