/*
 * Loads the presenter list for the contributors page and opens a presenter's profile when one is
 * chosen. The constructor creates the list wrapper and the details command, then starts LoadData
 * without awaiting it. The constructor therefore returns while the fetch still runs on a
 * background task behind a loading indicator, and the list arrives later through the wrapper's
 * Value.
 */
using Acr.UserDialogs;
using System.Collections.Generic;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Common.Validators.Base;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.WhoWeAreViewModels
{
	public class WhoWeAreContributorsViewModel : BaseViewModel
	{
		private readonly IApplicationInfoService applicationInfoService;

		public WhoWeAreContributorsViewModel(IApplicationInfoService applicationInfoService,INavigationService navigationService,IUserDialogs userDialogs,ITranslationService translationService) 
			: base(navigationService,userDialogs,translationService)
		{
			this.applicationInfoService = applicationInfoService;
			PageTitle = "Who we are";
			Contributors = new ObservableProperty<IList<Presenter>>(null, null,enableValidationAfterPropertyChange:true);
			GoToDetailsCommand = new ObservableProperty<Command>(new Command(GoToDetailsCommandExecute),enableValidationAfterPropertyChange:true);
			LoadData();
		}

		public ObservableProperty<IList<Presenter>> Contributors { get; set; }
		public ObservableProperty<Command> GoToDetailsCommand { get; set; }

		/// <summary>
		/// The command parameter must be a Presenter; the cast throws for any other non-null type.
		/// </summary>
		private void GoToDetailsCommandExecute(object obj)
		{
			var contributor = (Presenter)obj;
			NavigationService.NavigateTo(AppPages.WhoWeAreContributorPage, contributor);
		}

		private async Task LoadData()
		{
			await Task.Run(() =>
			{
				using (UserDialogsService.Loading("Loading"))
				{
					ExecuteAPICall(() =>
					{
						// Assigned through Value on the existing wrapper, since Contributors is an
						// auto-property with no change notification.
						Contributors.Value = applicationInfoService.GetPresenters();
					});
				}
			});
		}
	}
}
