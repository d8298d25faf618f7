/*
 * Backs an expandable opportunity card, turning the card's Action string into a navigation target
 * when its ActionCommand runs.
 */
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Acr.UserDialogs;
using CymeVel.Views.Elements;
using Xamarin.Forms;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;

namespace CymeVel.ViewModel.ElementsViewModels
{
    public class OpportunityExpandCardViewModel : BaseViewModel
    {
        private Command _actionCommand;
        [ExcludeFromCoverage]
        public Command ActionCommand => _actionCommand ?? (_actionCommand = new Command(ExecuteActionCommand));

        public OpportunityExpandCardViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
        {
        }

        private async void ExecuteActionCommand(object obj)
        {
            // The parameter must be the OpportunitiesExpandCardView itself, because its
            // OpportunityElement supplies both the action and the name passed on.
            var item = (OpportunitiesExpandCardView)obj;

            // Matching is exact and case-sensitive. SendReminderPage, and any unlisted or null
            // action, does nothing. The two recipients pages receive the opportunity's Name, and
            // the apply page receives false.
            switch (item.OpportunityElement.Action)
            {
                case "ScholarshipRecipientsPage":
                    NavigationService.NavigateTo(AppPages.WinnersScholarshipPage, item.OpportunityElement.Name);
                    break;

                case "ExternshipRecipientsPage":
                    NavigationService.NavigateTo(AppPages.WinnersExternshipPage, item.OpportunityElement.Name);
                    break;

                case "ScholarshipApplyPage":
                    NavigationService.NavigateTo(AppPages.FormWebPage, false);
                    break;

                case "SendReminderPage":
                    break;
            }
        }
    }
}
