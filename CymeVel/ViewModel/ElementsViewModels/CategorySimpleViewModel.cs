/*
 * A view model whose only action is a command that opens the all-courses page. The command
 * parameter is passed along as a string.
 */
namespace CymeVel.ViewModel.ElementsViewModels
{
    using Acr.UserDialogs;
    using CymeVel.BusinessLogic.Interfaces.API;
    using CymeVel.Common;
    using CymeVel.Helpers;
    using CymeVel.Services.Interfaces;
    using Xamarin.Forms;

    /// <summary>
    /// CategorySimpleViewModel
    /// </summary>
    public class CategorySimpleViewModel : BaseViewModel
    {
        private Command _goToAllCourses;

        /// <summary>
        /// Initializes a new instance of the <see cref="CategorySimpleViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">The navigationService<see cref="INavigationService"/>.</param>
        /// <param name="userDialogsService">The userDialogsService<see cref="IUserDialogs"/>.</param>
        /// <param name="translationService">The translationService<see cref="ITranslationService"/>.</param>
        public CategorySimpleViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService)
            : base(navigationService, userDialogsService, translationService)
        {
        }

        /// <summary>
        /// The parameter is cast to string, so a null parameter passes through as null. A parameter
        /// of any other type throws InvalidCastException before navigation.
        /// </summary>
        private void ExecuteGoToAllCoursesMethod(object obj)
        {
            NavigationService.NavigateTo(AppPages.CoursesAllCoursesPage, (string)obj);
        }

        /// <summary>
        /// The command is created on first access and then reused for every later binding.
        /// </summary>
        [ExcludeFromCoverage]
        public Command GoToAllCoursesCommand => _goToAllCourses ?? (_goToAllCourses = new Command(ExecuteGoToAllCoursesMethod));
    }
}
