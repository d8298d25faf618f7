/*
 * Fetches the podcast seasons from the scrub chat service on a background task while a loading
 * dialog shows, and publishes them with a tab header and a "Read more" card through bindable
 * properties that raise change notifications. RefreshView must set the target season and episode
 * numbers before LoadData runs, because LoadData reads those fields to decide which season and
 * episode start expanded.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.ScrubChat.Output;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Services.Interfaces;

namespace CymeVel.ViewModel.ScrubChatViewModels
{
    public class ScrubChatListViewModel : BaseViewModel
    {
        private readonly IScrubChatService _scrubChatService;

        private ObservableCollection<ApiScrubChatSeasonResponse> _seasons;
        private ObservableProperty<SimpleExpandCard> _simpleElement;
        private string _tabHeader;

        /// <summary>
        /// Zero means no target, so the expansion flags come back as the service returned them.
        /// </summary>
        private int _seasonToBeExpanded;
        private int _episodeToBeExpanded;

        public ScrubChatListViewModel(INavigationService navigationService, IUserDialogs userDialogs,
            IScrubChatService scrubChatService, ITranslationService translationService) : base(navigationService,
            userDialogs, translationService)
        {
            PageTitle = "Scrub Chat Podcast";
            _scrubChatService = scrubChatService;
        }

        public void RefreshView()
        {
            RefreshView(null);
        }

        public void RefreshView(PodcastDetailsParameter parameter)
        {
            // A null parameter gives 0 for both targets, so LoadData leaves every Expanded flag as
            // the service set it.
            _seasonToBeExpanded = parameter?.SeasonNumber ?? 0;
            _episodeToBeExpanded = parameter?.EpisodeNumber ?? 0;
            LoadData();
        }

        /// <summary>
        /// Returns to the caller before loading finishes, so the results are only visible through
        /// the change notifications of the properties set below.
        /// </summary>
        public async void LoadData()
        {
            await Task.Run(() =>
            {
                // Disposing the dialog hides it once the API call completes.
                using (UserDialogsService.Loading("Loading"))
                {
                    ExecuteAPICall(() =>
                    {
                        var response = _scrubChatService.GetPodcasts();

                        // The flags are rewritten only when a positive target season exists in the
                        // response; otherwise nothing is changed.
                        if (_seasonToBeExpanded > 0)
                        {
                            var selectedSeason =
                                response.Seasons.FirstOrDefault(s => s.SeasonNumber == _seasonToBeExpanded);

                            if (selectedSeason != null)
                            {
                                // With seasons 1, 2 and 3 and a target of 2, only season 2 ends up
                                // with Expanded true.
                                foreach (var season in response.Seasons)
                                {
                                    season.Expanded = season == selectedSeason;

                                    Podcast selectedEpisode = null;

                                    // The episode is searched only in the selected season, and an
                                    // episode target of 0 or a missing number leaves this null,
                                    // which collapses every episode of that season.
                                    if (_episodeToBeExpanded > 0)
                                        selectedEpisode = selectedSeason.Podcasts.FirstOrDefault(p =>
                                            p.EpisodeNumber == _episodeToBeExpanded);

                                    // Only the selected season's episodes are changed, so the
                                    // result is the same on every pass of the outer loop, and
                                    // other seasons' episodes keep their flags.
                                    foreach (var podcast in selectedSeason.Podcasts)
                                    {
                                        podcast.Expanded = podcast == selectedEpisode;
                                    }
                                }
                            }
                        }

                        TabHeader = response.TabHeader;

                        // The season list is replaced as a whole, so bindings see one Seasons
                        // change.
                        Seasons = new ObservableCollection<ApiScrubChatSeasonResponse>(response.Seasons);
                        SimpleElement = new ObservableProperty<SimpleExpandCard>(
                            new SimpleExpandCard()
                            {
                                Header = "Read more",
                                HeaderExpanded = "Read more",
                                Content = response.Description,
                                ContentHeader = response.Header
                            });
                    });
                }
            });
        }

        /// <summary>
        /// Each setter replaces the value and raises the change notification under the property's
        /// name.
        /// </summary>
        [ExcludeFromCoverage]
        public ObservableCollection<ApiScrubChatSeasonResponse> Seasons
        {
            get => _seasons;
            set
            {
                _seasons = value;
                OnPropertyChanged("Seasons");
            }
        }

        [ExcludeFromCoverage]
        public ObservableProperty<SimpleExpandCard> SimpleElement
        {
            get => _simpleElement;
            set
            {
                _simpleElement = value;
                OnPropertyChanged("SimpleElement");
            }
        }

        [ExcludeFromCoverage]
        public string TabHeader
        {
            get => _tabHeader;
            set
            {
                _tabHeader = value;
                OnPropertyChanged("TabHeader");
            }
        }
    }
}
