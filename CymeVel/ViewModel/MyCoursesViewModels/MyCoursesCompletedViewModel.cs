/*
 * Loads the user's completed courses and exposes them as CompletedCourses for a vertical course
 * list. LoadData runs the service call on a worker thread inside ExecuteAPICall, with a loading
 * dialog open. LoadCompletedCourses then maps each Course to a CoursesVerticalElement. The list is
 * replaced as a whole, so bound views see one property change rather than per-item updates.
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
using CymeVel.Common;

namespace CymeVel.ViewModel.MyCoursesViewModels
{
    public class MyCoursesCompletedViewModel : MyCoursesViewModel
    {
        private readonly ICoursesService _coursesService;
        private ObservableCollection<CoursesVerticalElement> _completedCourses;
        public MyCoursesCompletedViewModel(INavigationService navigationService, ICoursesService courseServices,
            IUserDialogs userDialogs, ITranslationService translationService)
            : base(navigationService, userDialogs, translationService)
        {
            _coursesService = courseServices;
        }
        [ExcludeFromCoverage]

        public ObservableCollection<CoursesVerticalElement> CompletedCourses
        {
            get { return _completedCourses; }
            // Raising the change here is what makes a replaced collection reach the bindings. The
            // property stays null until the first load finishes.
            set
            {
                _completedCourses = value;
                OnPropertyChanged(nameof(CompletedCourses));
            }
        }

        /// <summary>
        /// Keeps the order the service returned. Title becomes Name, AllModulesCount becomes
        /// TotalModulesCount, and the hex Color string is converted through ColorHelper.
        /// </summary>
        void LoadCompletedCourses(IList<Course> completedCourses)
        {
            IList<CoursesVerticalElement> Data = new List<CoursesVerticalElement>();
            foreach (Course item in completedCourses)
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
            // Building the collection from the finished list means one assignment and one
            // notification; an empty input gives an empty collection, not null.
            CompletedCourses = new ObservableCollection<CoursesVerticalElement>(Data);
        }

        public async Task LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading())
                {
                    ExecuteAPICall(() =>
                    {
                        var completedCourses = _coursesService.GetCompletedCourses();
                        LoadCompletedCourses(completedCourses);
                    });
                }
            });
        }
    }
}
