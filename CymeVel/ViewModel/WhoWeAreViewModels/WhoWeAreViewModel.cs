/*
 * Fetches the content of the "Who we are" page. The constructor prepares an empty Content wrapper
 * and starts LoadData without awaiting it, so the content arrives later from a background task
 * while a loading indicator is shown.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Common.Validators.Base;
using CymeVel.Services.Interfaces;

namespace CymeVel.ViewModel.WhoWeAreViewModels
{
	public class WhoWeAreViewModel : BaseViewModel
	{
		private readonly IApplicationInfoService applicationInfoService;

		public WhoWeAreViewModel(IApplicationInfoService applicationInfoService, INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService) 
			: base(navigationService,userDialogs,translationService)
		{
			this.applicationInfoService = applicationInfoService;
			PageTitle = "Who we are";
			Content = new ObservableProperty<WhoWeAreContent>(null, null, enableValidationAfterPropertyChange: true);
			LoadData();
		}

		public ObservableProperty<WhoWeAreContent> Content { get; set; }

		private async Task LoadData()
		{
			await Task.Run(() =>
			{
				using (UserDialogsService.Loading("Loading"))
				{
					ExecuteAPICall(() =>
					{
						// Only the wrapper's Value changes, so the instance created in the
						// constructor is kept and carries the result.
						Content.Value = applicationInfoService.GetWhoWeAreContent();
					});
				}
			});
		}
	}
}
