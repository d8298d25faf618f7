/*
 * Lists courses the user has started and offers a jump to course search. LoadData fetches
 * GetOngoingCourses on a worker thread through ExecuteAPICall while a loading dialog is shown.
 * LoadOngoingCourses turns each Course into a CoursesVerticalElement and replaces OnGoingCourses
 * in one assignment. SearchCoursesCommand is created on first access and opens the search page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using CymeVel.ViewModel;
using CymeVel.Services.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.BusinessLogic.Models.Common;
using static CymeVel.Views.Elements.CoursesVerticalView;
using static CymeVel.BusinessLogic.Models.API.Courses.Output.Course;
using CymeVel.Helpers;
using Acr.UserDialogs;
using System.Drawing;
using CymeVel.Common;

namespace CymeVel.ViewModel.MyCoursesViewModels
{
    public class MyCoursesOnGoingViewModel : MyCoursesViewModel
    {
        private readonly ICoursesService _coursesService;
        private ObservableCollection<CoursesVerticalElement> _onGoingCourses;
        private Command _searchCoursesCommand;
        public MyCoursesOnGoingViewModel(INavigationService navigationService, ICoursesService coursesService,
            IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
            _coursesService = coursesService;
        }

		[ExcludeFromCoverage]
		public ObservableCollection<CoursesVerticalElement> OnGoingCourses
        {
            get { return _onGoingCourses; }
            set
            {
                // Assigning a new collection and raising the change is how the view learns of
                // fresh data; the property is null before LoadData completes.
                _onGoingCourses = value;
                OnPropertyChanged(nameof(OnGoingCourses));
            }
        }

		[ExcludeFromCoverage]
		public Command SearchCoursesCommand
		{
			// The parameterless handler binds through Command's Action overload, so any command
			// parameter from the view is ignored.
			get { return _searchCoursesCommand ?? (_searchCoursesCommand = new Command(ExecuteSearchCoursesCommand)); }
		}

        public async Task LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading())
                {
                    ExecuteAPICall(() =>
                    {
                         ExecuteAPICall(() =>
                         {
                            var ongoingCourses = _coursesService.GetOngoingCourses();
                            LoadOngoingCourses(ongoingCourses);
                         });
                    });
                }
            });
        }

		void ExecuteSearchCoursesCommand()
		{
			NavigationService.NavigateTo(AppPages.CoursesSearchPage);
			// Runs only after the search page has been pushed. Unlike the menu's Home case, no try
			// block surrounds it here, so an exception reaches the caller.
			NavigationService.RemovePageBetween();
		}

        /// <summary>
        /// Preserves the service order and copies the progress counts unchanged. The hex Color
        /// string is parsed by ColorHelper, and Title and AllModulesCount are renamed to Name and
        /// TotalModulesCount.
        /// </summary>
        void LoadOngoingCourses(IList<Course> ongoingCourses)
        {
            IList<CoursesVerticalElement> Data = new List<CoursesVerticalElement>();
            foreach (Course item in ongoingCourses)
            {
                Data.Add(new CoursesVerticalElement()
                {
                    Category = item.Category,
                    Color = ColorHelper.FromHex(item.Color),
                    CompletedModulesCount = item.CompletedModulesCount,
                    LastAttempt = item.LastAttempt,
                    Name = item.Title,
                    TotalModulesCount = item.AllModulesCount,
                    Id = item.Id,
                    IconUrl = item.IconUrl
                });
            }
            OnGoingCourses = new ObservableCollection<CoursesVerticalElement>(Data);
        }
    }
}
