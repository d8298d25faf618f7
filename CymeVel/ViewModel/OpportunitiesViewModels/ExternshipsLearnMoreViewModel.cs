/*
 * Shows the details page for one externship. OnParameterArrived stores the chosen Opportunity and
 * starts LoadData. LoadData fetches the externship's details by name, plus the collaborator and
 * corporate partner lists, on a background task while a loading dialog is shown. The fetched
 * details then pass through LoadLearnMore and the two list loaders into the bound properties.
 * LoadLearnMore formats the dates, builds the HTML table and sets the banner flags.
 * GoToSeeRecipients opens the winners page for the same externship name, so Opportunity must be
 * set before either the load or the command runs.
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
	[ExcludeFromCoverage]
	public class ExternshipsLearnMoreViewModel : BaseViewModel
	{
		private readonly IApplicationInfoService _applicationInfoService;

		private readonly IOpportunitiesService _opportunitiesService;
		private ObservableCollection<string> _collaborators;
		private ObservableCollection<string> _corporators;
		/// <summary>
		/// Raw details as returned by the service. LoadLearnMore stores them here before reading
		/// Banner and EnrollmentBannerVisibility back from this property.
		/// </summary>
		private ExternshipLearnMore _externshipLearnMore;
		private Opportunity _opportunity;
		private HtmlWebViewSource _table;
		/// <summary>
		/// True only when the loaded details carry a banner. The view uses it to show the link to
		/// the recipients.
		/// </summary>
		private bool _winnersVisibility;
		private bool _enrollmentBannerVisibility;
		private string _closedEnrollment;
		/// <summary>
		/// Backing field for the lazily created GoToSeeRecipients command, so bindings get the same
		/// instance each time.
		/// </summary>
		private Command _goToSeeRecipients;
		private string _openEnrollment;
		private string _recipientAnnouncement;

		public ExternshipsLearnMoreViewModel(INavigationService navigationService, IUserDialogs userDialogsService, IOpportunitiesService opportunitiesService, IApplicationInfoService applicationInfoService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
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
		public ExternshipLearnMore ExternshipLearnMore
		{
			get => _externshipLearnMore;
			set
			{
				_externshipLearnMore = value;
				OnPropertyChanged(nameof(ExternshipLearnMore));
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
		/// The order matters: LoadData and ExecuteGoToSeeRecipients both read Opportunity.Name, so
		/// the parameter is stored first.
		/// </summary>
		public void OnParameterArrived(Opportunity parameter)
		{
			Opportunity = parameter;
			LoadData();
		}

		private void ExecuteGoToSeeRecipients()
        {
            // The externship's name is the navigation parameter, so the winners page receives a
            // string rather than the whole Opportunity.
            NavigationService.NavigateTo(AppPages.WinnersExternshipPage, Opportunity.Name);
        }

		/// <summary>
		/// Keeps only the dictionary's values and drops the keys; for example, two entries give a
		/// two-item list of their values. When the dictionary is null, Collaborators is left
		/// unchanged, so an earlier list, or null on the first load, stays bound.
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
		/// Task.Run moves the blocking service calls off the UI thread. The using block disposes
		/// the Acr.UserDialogs loading dialog, and so hides it, once the calls and loaders finish.
		/// All three fetches complete before any property is updated.
		/// </summary>
		private async void LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        var learnMore = _opportunitiesService.GetExternshipsLearnMore(Opportunity.Name);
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
		/// Both enrollment dates go through the same "friendly" converter. The announcement date
		/// uses the format that includes the day.
		/// </summary>
		private async void LoadLearnMore(ExternshipLearnMore learnMore)
      {
			OpenEnrollment = DateConverter.GetDateTimeShortFormatFriendly(learnMore.OpenEnrollment);
			ClosedEnrollment= DateConverter.GetDateTimeShortFormatFriendly(learnMore.ClosedEnrollment);
			RecipientAnnouncement = DateConverter.GetDateTimeShortFormatWithDay(learnMore.RecipientAnnouncement);
         // Stored before the flags below because they read the details back through this property,
         // not through learnMore.
         ExternshipLearnMore = learnMore;

         // HtmlWebViewSource is a UI object, so it is created on the main thread. Because the work
         // is queued, Table may be assigned after the flags below are set. A new instance is
         // assigned so the Table setter raises its change notification.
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

         WinnersVisibility = ExternshipLearnMore.Banner != null;
			EnrollmentBannerVisibility= ExternshipLearnMore.EnrollmentBannerVisibility;
		 }
   #region COMMANDS
   /// <summary>
   /// Created on first access and then reused.
   /// </summary>
   [ExcludeFromCoverage]
   public Command GoToSeeRecipients =>
			_goToSeeRecipients ?? (_goToSeeRecipients = new Command(ExecuteGoToSeeRecipients));
   #endregion
	}
}
