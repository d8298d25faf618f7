/*
 * Base view model for the course pages. Each construction calls ViewModelLocator.RefreshCourses
 * before setting the title, and CoursesSearchViewModel inherits both steps.
 */
using Acr.UserDialogs;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;

namespace CymeVel.ViewModel.CoursesViewModels
{
    public class CoursesViewModel : BaseViewModel
    {
        public CoursesViewModel(INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
            ViewModelLocator.RefreshCourses();
            PageTitle = "Courses";
        }
    }
}
