/*
 * Feeds the opportunities page with scholarship and externship cards, the collaborator and
 * corporate partner names, and a banner. Loading starts in the constructor and can be repeated
 * through RefreshView. Each load fetches everything on a background task, converts the scholarship
 * and externship records into Opportunity cards and replaces the bound collections. ExpandCardName
 * is compared with each card's name only while cards are built, so it must be set before the load
 * it should affect. After the externship list is replaced, a MessagingCenter message tells
 * subscribers the cards changed. The banner and the recipients command both use the same fixed
 * scholarship name.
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
using CymeVel.BusinessLogic.Models;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

using CymeVel.Helpers;

namespace CymeVel.ViewModel.OpportunitiesViewModels
{
    [ExcludeFromCoverage]
    public class OpportunitiesViewModel : BaseViewModel
    {
        private readonly IApplicationInfoService _applicationInfoService;
        private readonly IOpportunitiesService _opportunitiesService;
        private ObservableCollection<string> _collaborators;
        private ObservableCollection<string> _corporators;
        private ObservableCollection<Opportunity> _externships;
        private ObservableCollection<Opportunity> _scholarships;
        private BannerLearnMore _bannerLearnMore;
        /// <summary>
        /// Name of the card to show expanded; read only inside LoadExternships and
        /// LoadScholarships.
        /// </summary>
        private string _expandCardName;
        private Command _goToSeeRecipients;

        public OpportunitiesViewModel(INavigationService navigationService, IApplicationInfoService applicationInfoService, IOpportunitiesService opportunitiesService, IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
            PageTitle = "Opportunities";

            _opportunitiesService = opportunitiesService;
            _applicationInfoService = applicationInfoService;
            // The first load starts as soon as the view model is built, before any
            // OnParameterArrived call can set ExpandCardName.
            LoadData();
        }

        /// <summary>
        /// Only stores the name: cards already built stay as they are until the next LoadData, for
        /// example one triggered by RefreshView.
        /// </summary>
        public void OnParameterArrived(string expandCardName)
        {
            ExpandCardName = expandCardName;
        }

        /// <summary>
        /// Re-fetches all lists and replaces every collection with a new one, which resets
        /// expansion to whatever ExpandCardName now matches.
        /// </summary>
        public void RefreshView()
        {
            LoadData();
        }

        [ExcludeFromCoverage]
        public BannerLearnMore BannerLearnMore
        {
            get => _bannerLearnMore;
            set
            {
                _bannerLearnMore = value;
                OnPropertyChanged(nameof(BannerLearnMore));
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
        public string ExpandCardName
        {
            get => _expandCardName;
            set
            {
                _expandCardName = value;
                OnPropertyChanged(nameof(ExpandCardName));
            }
        }

        [ExcludeFromCoverage]
        public ObservableCollection<Opportunity> Externships
        {
            get => _externships;
            set
            {
                _externships = value;
                OnPropertyChanged(nameof(Externships));
            }
        }

        [ExcludeFromCoverage]
        public ObservableCollection<Opportunity> Scholarships
        {
            get => _scholarships;
            set
            {
                _scholarships = value;
                OnPropertyChanged(nameof(Scholarships));
            }
        }

        /// <summary>
        /// The five service calls run in sequence on a thread-pool task under the loading dialog,
        /// and the loaders run only after all of them return. Scholarships are loaded before
        /// externships, so both lists are already updated when LoadExternships sends its message.
        /// The collaborators, corporators and banner are not yet updated at that point.
        /// </summary>
        public async void LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        var scholarships = _opportunitiesService.GetScholarships();
                        var externships = _opportunitiesService.GetExternships();
                        var collaborators = _applicationInfoService.GetCollaborators();
                        var corporators = _applicationInfoService.GetCorporatePartners();

                        // The banner comes from one fixed scholarship's details, the same name
                        // ExecuteGoToSeeRecipients passes on.
                        var learnMoreScholar = _opportunitiesService.GetScholarshipsLearnMore("aavmc");

                        LoadScholarships(scholarships);
                        LoadExternships(externships);
                        LoadCollaborators(collaborators);
                        LoadCorporators(corporators);

                        LoadBanner(learnMoreScholar);


                    });
                }
            });
        }

        private void ExecuteGoToSeeRecipients()
        {
            NavigationService.NavigateTo(AppPages.WinnersScholarshipPage, "aavmc");
        }

        private void LoadBanner(ScholarshipLearnMore learnMoreScholar)
        {
            // Assigned as returned; when the details have no banner, BannerLearnMore becomes null.
            BannerLearnMore = learnMoreScholar.Banner;
        }

        /// <summary>
        /// Keeps only the dictionary's values. A null dictionary leaves the previous Collaborators
        /// in place.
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
        /// Each record becomes a new Opportunity of type "EXTERNSHIP". Unlike scholarships, no
        /// image URL is copied. Every card whose name equals ExpandCardName is expanded: with
        /// "abc", records "abc" and "def" give one expanded card. A null ExpandCardName matches
        /// only cards whose Name is null.
        /// </summary>
        private void LoadExternships(IList<Externship> externships)
        {
            IList<Opportunity> opportunities = new List<Opportunity>();

            foreach (var externship in externships)
              {
				Opportunity opp = new Opportunity()
				{
						Action = externship.Action,
						ActionText = externship.ActionText,
						HomeAction = externship.HomeAction,
						HomeActionText = externship.HomeActionText,
						Content = externship.Content,
						Eligibility = externship.Eligibility,
						Title = externship.Title,
						Name = externship.Name,
						Type = "EXTERNSHIP",
						IsExpanded = false,
						HideLearnMoreButton = externship.HideLearnMoreButton
				};


                if (opp.Name == ExpandCardName)
                {
                  opp.IsExpanded = true;
                }

                opportunities.Add(opp);
              }

              // The list is built in full and then wrapped, so the view gets one property change
              // instead of one event per card.
              Externships = new ObservableCollection<Opportunity>(opportunities);
              
              // The message has no payload; subscribers registered for "MessageReceived" with an
              // object sender receive this view model as the sender.
              MessagingCenter.Send<object>(this, "MessageReceived");
        }

        /// <summary>
        /// Same mapping as LoadExternships, except that it copies ImageUrl, uses type "SCHOLARSHIP"
        /// and sends no message.
        /// </summary>
        private void LoadScholarships(IList<Scholarship> scholarships)
        {
            IList<Opportunity> opportunities = new List<Opportunity>();

            foreach (var scholarship in scholarships)
            {
				Opportunity opp = new Opportunity()
				{
						Action = scholarship.Action,
						ActionText = scholarship.ActionText,
						HomeAction = scholarship.HomeAction,
						HomeActionText = scholarship.HomeActionText,
						Content = scholarship.Content,
						Eligibility = scholarship.Eligibility,
						Title = scholarship.Title,
						Name = scholarship.Name,
						ImageUrl = scholarship.ImageUrl,
						Type = "SCHOLARSHIP",
						IsExpanded = false,
						HideLearnMoreButton = scholarship.HideLearnMoreButton
				};

				if (opp.Name == ExpandCardName)
                {
                    opp.IsExpanded = true;
                }

                opportunities.Add(opp);
            }

            Scholarships = new ObservableCollection<Opportunity>(opportunities);
          }

        #region COMMANDS

        /// <summary>
        /// Created on first use and reused; it always opens the recipients of the fixed banner
        /// scholarship.
        /// </summary>
        [ExcludeFromCoverage]
        public Command GoToSeeRecipients =>
            _goToSeeRecipients ?? (_goToSeeRecipients = new Command(ExecuteGoToSeeRecipients));

        #endregion
    }
}
