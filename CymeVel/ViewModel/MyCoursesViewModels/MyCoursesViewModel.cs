/*
 * Shared base for the completed, favourite and ongoing course lists. It passes the navigation,
 * dialog and translation services to BaseViewModel and sets the page title.
 */
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using CymeVel.Services.Interfaces;
using CymeVel.ViewModel;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using static CymeVel.Views.Elements.CoursesVerticalView;
using CymeVel.Helpers;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.Common;
using Acr.UserDialogs;

namespace CymeVel.ViewModel.MyCoursesViewModels
{
    public class MyCoursesViewModel : BaseViewModel
    {
        public MyCoursesViewModel(INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
            // Each derived list shows this same literal title, set before the subclass constructor
            // body runs.
            PageTitle = "My Courses";
        }
    }
}
