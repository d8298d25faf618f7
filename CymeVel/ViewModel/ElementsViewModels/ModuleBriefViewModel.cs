/*
 * Backs a module summary card whose GoToModuleCommand opens the learning page for the tapped
 * module while a loading indicator is shown.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using CymeVel.Views.Elements;
using Xamarin.Forms;

namespace CymeVel.ViewModel.ElementsViewModels
{
    public class ModuleBriefViewModel : BaseViewModel
    {
        private Command _goToModuleCommand;
        [ExcludeFromCoverage]
        public Command GoToModuleCommand => _goToModuleCommand ?? (_goToModuleCommand = new Command(ExecuteGoToModuleCommand));

        public ModuleBriefViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
        {
        }

        private async void ExecuteGoToModuleCommand(object obj)
        {
            // The indicator is shown and the method awaits 50 ms before navigating, which gives
            // the UI thread a turn to display it.
            UserDialogsService.ShowLoading();
            await Task.Delay(50);

            // finally hides the indicator even when the cast or the navigation throws; the
            // parameter must be a ModuleBriefView, and it is passed whole as the navigation
            // argument.
            try
            {
                var module = (ModuleBriefView)obj;
                NavigationService.NavigateTo(AppPages.CourseDetailsLearnPage, module);
                await Task.Delay(50);
            }
            finally
            {
                UserDialogsService.HideLoading();
            }
        }
    }
}
