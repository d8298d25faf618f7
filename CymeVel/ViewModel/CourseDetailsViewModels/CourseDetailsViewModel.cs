/*
 * Base for the learn and answer view models. It sets their page title and holds a static ModuleId
 * that all instances share.
 */
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Services.Interfaces;

namespace CymeVel.ViewModel.CourseDetailsViewModels
{
    public class CourseDetailsViewModel : BaseViewModel
    {
        public CourseDetailsViewModel(
            INavigationService navigationService,
            IUserDialogs userDialogs, 
            ITranslationService translationService) 
            : base(navigationService, userDialogs, translationService)
        {
            PageTitle = "Course details";
        }
        /// <summary>
        /// Static, so a value set by the learn page's OnParameterArrived is the one the answer page
        /// and MarkCompleted calls read; the last write wins.
        /// </summary>
        private static int _moduleId;
        [ExcludeFromCoverage]
        public static int ModuleId
        {
            get => _moduleId;
            set => _moduleId = value;
        }
    }
}
