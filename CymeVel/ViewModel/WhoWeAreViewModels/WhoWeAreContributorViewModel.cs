/*
 * Holds one presenter for the contributor profile page. The constructor wraps a null value, and
 * OnParameterArrived stores the Presenter given to it, the type PodcastDetailsViewModel and
 * WhoWeAreContributorsViewModel navigate with.
 */
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Common.Validators.Base;
using CymeVel.Services.Interfaces;

namespace CymeVel.ViewModel.WhoWeAreViewModels
{
	public class WhoWeAreContributorViewModel : BaseViewModel
	{
		public WhoWeAreContributorViewModel(INavigationService navigationService, IUserDialogs userDialogs,ITranslationService translationService) 
			: base(navigationService,userDialogs,translationService)
		{
			PageTitle = "Contributor Profile";
			Contributor = new ObservableProperty<Presenter>(null,null,enableValidationAfterPropertyChange: true);
		}

		public ObservableProperty<Presenter> Contributor { get; set; }

		public void OnParameterArrived(Presenter contributor)
		{
			// Sets Value on the existing wrapper, because Contributor is an auto-property that
			// raises no change notification of its own.
			Contributor.Value = contributor;
		}
	}
}
