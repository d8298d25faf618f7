/*
 * Loads one course by id and exposes it as a CourseItem for the course details page. The course
 * service result is mapped in one step. Its modules become the card view's ModuleItem entries
 * sorted by Order, and its hex color becomes a Color. The command sends the user to the ongoing
 * courses page and calls RemovePageBetween afterwards.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Elements.CourseDetailedCardView;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CourseDetailsViewModels
{
    public class CourseDetailsModulesViewModel : BaseViewModel
    {
        /// <summary>
        /// Used only by OnParameterArrivedAsync to fetch the course.
        /// </summary>
        private readonly ICoursesService _coursesService;

        #region Fields

        private CourseItem _detailedCourse;
        private Command _myCoursesCommand;

        #endregion

        #region Constructors

        public CourseDetailsModulesViewModel(
            INavigationService navigationService,
            ICoursesService courseService,
            IUserDialogs userDialogsService,
            ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
            _coursesService = courseService;
            PageTitle = "Course details";
        }

        #endregion

        #region Properties

        [ExcludeFromCoverage]
        public CourseItem DetailedCourse
        {
            get => _detailedCourse;
            set
            {
                _detailedCourse = value;
                OnPropertyChanged(nameof(DetailedCourse));
            }
        }

        #endregion
        #region Commands

        [ExcludeFromCoverage]
        public Command MyCoursesCommand => _myCoursesCommand ?? (_myCoursesCommand = new Command(MyCoursesCommandExecute));

        #endregion

        #region Methods

        private void MyCoursesCommandExecute()
        {
            // RemovePageBetween is called after NavigateTo, in the same order as the learn page's
            // video-ended handler.
            NavigationService.NavigateTo(AppPages.MyCoursesOnGoingPage, null);
            NavigationService.RemovePageBetween();
        }

        /// <summary>
        /// async void, so callers can't await it; the loading dialog stays up until the fetch and
        /// mapping finish.
        /// </summary>
        public async void OnParameterArrivedAsync(int courseId)
        {
            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading();
                ExecuteAPICall(() =>
                {
                    var course = _coursesService.GetCourseById(courseId);
                    // OrderBy is stable, so modules with equal Order keep the service's order;
                    // orders 3, 1, 2 become 1, 2, 3.
                    var modules = course.Modules.Select(module => new ModuleItem
                    {
                        Id = module.Id,
                        IsCompleted = module.IsCompleted,
                        Name = module.Name,
                        Order = module.Order,
                        Presenter = module.Presenter,
                        PresenterId = module.PresenterId,
                        Rating = module.Rating,
                        VideoUrl = module.VideoUrl,
                        Scenario = module.Scenario,
                        Transcript = module.Transcript
                    }).OrderBy(x => x.Order).ToList();

                    // Built in the same action as the fetch, so DetailedCourse is replaced only
                    // after GetCourseById and the module mapping have completed. The course's
                    // Title becomes Name, and AllModulesCount becomes TotalModulesCount.
                    DetailedCourse = new CourseItem
                    {
                        Category = course.Category,
                        Color = ColorHelper.FromHex(course.Color),
                        CompletedModulesCount = course.CompletedModulesCount,
                        Description = course.Description,
                        Id = course.Id,
                        LastAttempt = course.LastAttempt,
                        Modules = modules,
                        Name = course.Title,
                        TotalModulesCount = course.AllModulesCount,
                        IconUrl = course.IconUrl
                    };
                });
            });
        }

        #endregion
    }
}
