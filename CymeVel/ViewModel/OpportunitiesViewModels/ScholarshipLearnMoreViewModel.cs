/*
 * Shows the details page for one scholarship. OnParameterArrived stores the chosen Opportunity and
 * calls LoadData. LoadData fetches that scholarship's details by name, plus the collaborator and
 * corporate partner lists, on a background task while a loading dialog is shown. LoadLearnMore
 * formats the enrollment and announcement dates, keeps the details, builds the HTML table on the
 * main thread and sets the banner flags. GoToSeeRecipients opens the scholarship winners page for
 * the same name, so Opportunity must be set first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.Converters;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.OpportunitiesViewModels
{
	public class ScholarshipLearnMoreViewModel : BaseViewModel
	{
		private readonly IApplicationInfoService _applicationInfoService;

		private readonly IOpportunitiesService _opportunitiesService;
		private ObservableCollection<string> _collaborators;
		private ObservableCollection<string> _corporators;
		private Opportunity _opportunity;
		/// <summary>
		/// Raw details from the service; the visibility flags are read back from this property
		/// after it is assigned.
		/// </summary>
		private ScholarshipLearnMore _scholarshipLearnMore;
		private bool _winnersVisibility;
		private bool _enrollmentBannerVisibility;
		private string _closedEnrollment;
		private Command _goToSeeRecipients;
		private string _openEnrollment;
		private string _recipientAnnouncement;
		/// <summary>
		/// HTML content shown in a web view; replaced with a new instance on every load.
		/// </summary>
		private HtmlWebViewSource _table;

		public ScholarshipLearnMoreViewModel(INavigationService navigationService, IUserDialogs userDialogsService, IOpportunitiesService opportunitiesService, IApplicationInfoService applicationInfoService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
		{
			PageTitle = "Learn More";

			_opportunitiesService = opportunitiesService;
			_applicationInfoService = applicationInfoService;
		}

		[ExcludeFromCoverage]
		public string ClosedEnrollment
		{
			get => _closedEnrollment;
			set
			{
				_closedEnrollment = value;
				OnPropertyChanged(nameof(ClosedEnrollment));
			}
		}

		[ExcludeFromCoverage]
		public ObservableCollection<string> Collaborators
		{
			get => _collaborators;
			set
			{
				_collaborators = value;
				OnPropertyChanged(nameof(Collaborators));
			}
		}

		[ExcludeFromCoverage]
		public ObservableCollection<string> Corporators
		{
			get => _corporators;
			set
			{
				_corporators = value;
				OnPropertyChanged(nameof(Corporators));
			}
		}

		[ExcludeFromCoverage]
		public string OpenEnrollment
		{
			get => _openEnrollment;
			set
			{
				_openEnrollment = value;
				OnPropertyChanged(nameof(OpenEnrollment));
			}
		}

		[ExcludeFromCoverage]
		public Opportunity Opportunity
		{
			get => _opportunity;
			set
			{
				_opportunity = value;
				OnPropertyChanged(nameof(Opportunity));
			}
		}

		[ExcludeFromCoverage]
		public string RecipientAnnouncement
		{
			get => _recipientAnnouncement;
			set
			{
				_recipientAnnouncement = value;
				OnPropertyChanged(nameof(RecipientAnnouncement));
			}
		}

		[ExcludeFromCoverage]
		public ScholarshipLearnMore ScholarshipLearnMore
		{
			get => _scholarshipLearnMore;
			set
			{
				_scholarshipLearnMore = value;
				OnPropertyChanged(nameof(ScholarshipLearnMore));
			}
		}

		[ExcludeFromCoverage]
		public HtmlWebViewSource Table
		{
			get => _table;
			set
			{
				_table = value;
				OnPropertyChanged(nameof(Table));
			}
		}

		[ExcludeFromCoverage]
		public bool WinnersVisibility
		{
			get => _winnersVisibility;
			set
			{
				_winnersVisibility = value;
				OnPropertyChanged(nameof(WinnersVisibility));
			}
		}

		[ExcludeFromCoverage]
		public bool EnrollmentBannerVisibility
		{
			get => _enrollmentBannerVisibility;
			set
			{
				_enrollmentBannerVisibility = value;
				OnPropertyChanged(nameof(EnrollmentBannerVisibility));
			}
		}

		/// <summary>
		/// Public, but it reads Opportunity.Name, so it must not be called before
		/// OnParameterArrived has set Opportunity. All three fetches finish before any property
		/// changes. Disposing the loading handle at the end of the using block hides the dialog.
		/// </summary>
		public async void LoadData()
		{
			await Task.Run(() =>
			{
				using (UserDialogsService.Loading("Loading"))
				{
					ExecuteAPICall(() =>
					{
						var learnMore = _opportunitiesService.GetScholarshipsLearnMore(Opportunity.Name);
						var collaborators = _applicationInfoService.GetCollaborators();
						var corporators = _applicationInfoService.GetCorporatePartners();

						LoadLearnMore(learnMore);
						LoadCollaborators(collaborators);
						LoadCorporators(corporators);
					});
				}
			});
		}

		/// <summary>
		/// Stores the parameter before loading because LoadData depends on it.
		/// </summary>
		public void OnParameterArrived(Opportunity parameter)
		{
			Opportunity = parameter;
			LoadData();
		}

		private void ExecuteGoToSeeRecipients()
		{
			// Passes only the scholarship's name to the winners page.
			NavigationService.NavigateTo(AppPages.WinnersScholarshipPage, Opportunity.Name);
		}

		/// <summary>
		/// Copies just the values, so the keys are lost. A null input keeps the previous
		/// Collaborators.
		/// </summary>
		private void LoadCollaborators(Dictionary<string, string> collaborators)
		{
			if (collaborators != null && collaborators.Values != null)
			{
				var coll = collaborators.Values.ToList();
				Collaborators = new ObservableCollection<string>(coll);
			}
		}

		private void LoadCorporators(Dictionary<string, string> corporators)
		{
			if (corporators != null && corporators.Values != null)
			{
				var corp = corporators.Values.ToList();
				Corporators = new ObservableCollection<string>(corp);
			}
		}

		/// <summary>
		/// Unlike the externship page, the announcement date uses the short format without the day.
		/// The enrollment dates share the "friendly" converter.
		/// </summary>
		private void LoadLearnMore(ScholarshipLearnMore learnMore)
		{
			OpenEnrollment = DateConverter.GetDateTimeShortFormatFriendly(learnMore.OpenEnrollment);
			ClosedEnrollment = DateConverter.GetDateTimeShortFormatFriendly(learnMore.ClosedEnrollment);
			RecipientAnnouncement = DateConverter.GetDateTimeShortFormat(learnMore.RecipientAnnouncement);
			ScholarshipLearnMore = learnMore;

			// Queued onto the main thread because HtmlWebViewSource is a UI object; Table may
			// therefore change after the flags below.
			Device.BeginInvokeOnMainThread(() =>
	        {
		        Table = new HtmlWebViewSource();
		        Table.Html = learnMore.Contents;
	        });

			Device.BeginInvokeOnMainThread(() =>
	        {
		        Table = new HtmlWebViewSource();
		        Table.Html = learnMore.Contents;
	        });

			// True only when the details include a banner; the view uses it to show the link to
			// the recipients.
			WinnersVisibility = ScholarshipLearnMore.Banner != null;
			EnrollmentBannerVisibility= ScholarshipLearnMore.EnrollmentBannerVisibility;
		}

		#region COMMANDS

		/// <summary>
		/// Lazily created once, so bindings keep one command instance.
		/// </summary>
		[ExcludeFromCoverage]
		public Command GoToSeeRecipients => _goToSeeRecipients ?? (_goToSeeRecipients = new Command(ExecuteGoToSeeRecipients));

		#endregion
	}
}
