/*
 * Backs an expandable podcast card with two lazily created commands: one opens the presenter's
 * contributor page and the other opens the episode details page. Both expect the
 * PodcastExpandCardView itself as the command parameter and read its PodcastElement.
 */
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Acr.UserDialogs;
using CymeVel.Views.Elements;
using Xamarin.Forms;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;

namespace CymeVel.ViewModel.ElementsViewModels
{
    public class PodcastExpandCardViewModel : BaseViewModel
    {
        private Command _presenterDetailsCommand;

        [ExcludeFromCoverage]
        public Command PresenterDetailsCommand => _presenterDetailsCommand ?? 
                                                  (_presenterDetailsCommand = new Command(ExecutePresenterDetailsCommand));

        private Command _listenCommand;

        [ExcludeFromCoverage]
        public Command ListenCommand => _listenCommand ?? (_listenCommand = new Command(ExecuteListenCommand));

        #region Constructor

        public PodcastExpandCardViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
        {
        }

        #endregion

        #region Commands implementation

        private void ExecutePresenterDetailsCommand(object obj)
        {
            var item = (PodcastExpandCardView)obj;
            // Without a presenter the command does nothing, so a card lacking one stays on the
            // current page.
            if (item.PodcastElement.Presenter != null)
            {
                NavigationService.NavigateTo(AppPages.WhoWeAreContributorPage, item.PodcastElement.Presenter);
            }
        }

        private void ExecuteListenCommand(object obj)
        {
            var item = (PodcastExpandCardView)obj;
            // Only the season and episode numbers are passed, and the details page receives them
            // together in one PodcastDetailsParameter.
            NavigationService.NavigateTo(AppPages.PodcastDetailsPage, new PodcastDetailsParameter
            {
                SeasonNumber = item.PodcastElement.SeasonNumber,
                EpisodeNumber = item.PodcastElement.EpisodeNumber
            });
        }

        #endregion
    }
}
