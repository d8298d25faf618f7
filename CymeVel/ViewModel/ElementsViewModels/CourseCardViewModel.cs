/*
 * Backs a course card whose lazily created, cached GoToCourseCommand opens the course modules page
 * for the course id passed as the command parameter.
 */
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Acr.UserDialogs;
using Xamarin.Forms;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;

namespace CymeVel.ViewModel.ElementsViewModels
{
    public class CourseCardViewModel : BaseViewModel
    {
        private Command _goToCourseCommand;
        [ExcludeFromCoverage]
        public Command GoToCourseCommand => _goToCourseCommand ?? (_goToCourseCommand = new Command(ExecuteGoToCourseCommand));

        public CourseCardViewModel(INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
        }

        private void ExecuteGoToCourseCommand(object obj)
        {
            // The parameter must be a boxed int; unboxing any other type throws
            // InvalidCastException, and unboxing null throws NullReferenceException.
            NavigationService.NavigateTo(AppPages.CourseDetailsModulesPage, (int)obj);
        }
    }
}
