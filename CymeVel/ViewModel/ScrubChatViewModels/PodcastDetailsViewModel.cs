/*
 * Drives a podcast details screen: from a season and episode number it fetches all seasons through
 * the scrub chat service, picks the matching episode, and exposes its URL, episode counter,
 * presenter color and player or coming-soon flags for binding. OnParameterArrived resets the view
 * with ClearView, then starts LoadEpisodes on a background task; each lookup failure shows an
 * alert that navigates back. The next and previous commands walk the current season's list and
 * cross into a neighbouring season through the cached season list, after which LoadPodcast swaps
 * the current episode and refreshes the bars. PodcastLoadedEvent is raised after each successful
 * load or switch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Models.API.ScrubChat.Output;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Common.Validators;
using CymeVel.Common.Validators.Base;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace CymeVel.ViewModel.ScrubChatViewModels
{
    public class PodcastDetailsViewModel : BaseViewModel
    {
        //Private properties

        private readonly IScrubChatService _scrubChatService;

        #region PrivateProperties

        /// <summary>
        /// Every season returned by the last successful LoadEpisodes; GetNextSeason, GetPrevSeason
        /// and LoadPodcast search it to cross season boundaries, so it must be filled before any of
        /// them runs.
        /// </summary>
        private List<ApiScrubChatSeasonResponse> _seasons;
        /// <summary>
        /// Wrapper around the current episode; LoadPodcast changes its Value in place, while
        /// ClearView and LoadEpisodes replace the whole wrapper.
        /// </summary>
        private ObservableProperty<Podcast> _podcast;
        /// <summary>
        /// Holds only the episodes of the current episode's season; its Count is the Y of the
        /// episode counter, and it is the first list the next and previous lookups search.
        /// </summary>
        private ObservableCollection<Podcast> _podcasts;
        private string _url;
        private string _episodeXofY;
        private string _seasonText;
        private Color _prevEpisodeColor;
        private Color _nextEpisodeColor;
        private Color _presenterNameColor;
        private string _prevEpisodeImage;
        private string _nextEpisodeImage;
        private bool _isComingSoonVisible;
        private bool _isPlayerVisible;
        private bool _isBuffering;

        #endregion

        //Constructor

        public PodcastDetailsViewModel(INavigationService navigationService,
            IUserDialogs userDialogs, ITranslationService translationService, IScrubChatService scrubChatService)
            : base(navigationService, userDialogs, translationService)
        {
            PageTitle = "Podcast Details";
            _scrubChatService = scrubChatService;
        }

        //Methods

        public void OnParameterArrived(PodcastDetailsParameter parameter)
        {
            // Resetting first means values from a previous episode are gone while loading runs;
            // LoadEpisodes is async void, so this method returns before the load finishes.
            ClearView();
            LoadEpisodes(parameter.SeasonNumber, parameter.EpisodeNumber);
        }

        /// <summary>
        /// Raised after LoadEpisodes succeeds and each time LoadPodcast switches episodes; it is
        /// not raised when any lookup in LoadEpisodes fails.
        /// </summary>
        public event EventHandler PodcastLoadedEvent;

        #region properties
        [ExcludeFromCoverage]
        public ObservableProperty<Podcast> Podcast
        {
            get { return _podcast; }
            set
            {
                _podcast = value;
                OnPropertyChanged(nameof(Podcast));
            }
        }
        [ExcludeFromCoverage]
        public ObservableCollection<Podcast> Podcasts
        {
            get { return _podcasts; }
            set
            {
                _podcasts = value;
                OnPropertyChanged(nameof(Podcasts));
            }
        }
        /// <summary>
        /// Copied from the current episode by LoadEpisodes and LoadPodcast, and emptied when the
        /// episode cannot be played.
        /// </summary>
        [ExcludeFromCoverage]
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                OnPropertyChanged(nameof(Url));
            }
        }
        [ExcludeFromCoverage]
        public string EpisodeXofY
        {
            get { return _episodeXofY; }
            set
            {
                _episodeXofY = value;
                OnPropertyChanged(nameof(EpisodeXofY));
            }
        }
        [ExcludeFromCoverage]
        public string SeasonText
        {
            get { return _seasonText; }
            set
            {
                _seasonText = value;
                OnPropertyChanged(nameof(SeasonText));
            }
        }
        [ExcludeFromCoverage]
        public Color PrevEpisodeColor
        {
            get { return _prevEpisodeColor; }
            set
            {
                _prevEpisodeColor = value;
                OnPropertyChanged(nameof(PrevEpisodeColor));
            }
        }
        [ExcludeFromCoverage]
        public Color NextEpisodeColor
        {
            get { return _nextEpisodeColor; }
            set
            {
                _nextEpisodeColor = value;
                OnPropertyChanged(nameof(NextEpisodeColor));
            }
        }
        [ExcludeFromCoverage]
        public Color PresenterNameColor
        {
            get { return _presenterNameColor; }
            set
            {
                _presenterNameColor = value;
                OnPropertyChanged(nameof(PresenterNameColor));
            }
        }
        [ExcludeFromCoverage]
        public string PrevEpisodeImage
        {
            get { return _prevEpisodeImage; }
            set
            {
                _prevEpisodeImage = value;
                OnPropertyChanged(nameof(PrevEpisodeImage));
            }
        }
        [ExcludeFromCoverage]
        public string NextEpisodeImage
        {
            get { return _nextEpisodeImage; }
            set
            {
                _nextEpisodeImage = value;
                OnPropertyChanged(nameof(NextEpisodeImage));
            }
        }
        /// <summary>
        /// Set by UpdatePlayerBar when the current episode's status is ComingSoon.
        /// </summary>
        [ExcludeFromCoverage]
        public bool IsComingSoonVisible
        {
            get { return _isComingSoonVisible; }
            set
            {
                _isComingSoonVisible = value;
                OnPropertyChanged(nameof(IsComingSoonVisible));
            }
        }

        /// <summary>
        /// Computed in UpdatePlayerBar as true only for a non-empty Url and status Pronto;
        /// LoadPodcast sets it false while switching to a playable episode.
        /// </summary>
        [ExcludeFromCoverage]
        public bool IsPlayerVisible
        {
            get { return _isPlayerVisible; }
            set
            {
                _isPlayerVisible = value;
                OnPropertyChanged(nameof(IsPlayerVisible));
            }
        }
        /// <summary>
        /// Set true by LoadPodcast before it delays and assigns Url; UpdatePlayerBar is what resets
        /// it to false.
        /// </summary>
        [ExcludeFromCoverage]
        public bool IsBuffering
        {
            get { return _isBuffering; }
            set
            {
                _isBuffering = value;
                OnPropertyChanged(nameof(IsBuffering));
            }
        }

        #endregion

        /// <summary>
        /// Replaces the list and wraps a null episode, then recomputes presenter color, player
        /// flags and the prev/next bar from that empty state, so every bound value left by the
        /// earlier episode is overwritten.
        /// </summary>
        public void ClearView()
        {
            Podcasts = new ObservableCollection<Podcast>();
            Podcast = new ObservableProperty<Podcast>(null, null, enableValidationAfterPropertyChange: true);
            SetPresenterColor();
            Url = string.Empty;
            UpdatePlayerBar();
            UpdatePrevNextBar();
        }

        /// <summary>
        /// Runs the whole fetch on a thread-pool task behind a loading indicator that is disposed
        /// when the call returns. Each stage (season list, season by number, episode by number)
        /// stops at its first miss with an alert whose OK navigates back, leaving the cleared view.
        /// Example: season 2, episode 3 takes the season whose SeasonNumber is 2, then its episode
        /// numbered 3.
        /// </summary>
        public async void LoadEpisodes(int seasonNumber, int episodeNumber)
        {
            await Task.Run(()=> {
                using (UserDialogsService.Loading("Loading"))
                {

                    ExecuteAPICall(() =>
                    {
                        // The 'as' cast yields null when Seasons is not a List of season
                        // responses, which lands in the same alert as a null Seasons.
                        _seasons = _scrubChatService.GetPodcasts().Seasons as List<ApiScrubChatSeasonResponse>;
                        if (_seasons == null)
                        {
                            UserDialogsService.Alert(new AlertConfig { Message = "Cannot get ScrubChat seasons", OkText = "Ok", OnAction = () => NavigationService.GoBack() });
                            return;
                        }

                        var season = _seasons.FirstOrDefault(s => s.SeasonNumber == seasonNumber);
                        if (season == null)
                        {
                            UserDialogsService.Alert(new AlertConfig { Message = $"Season {seasonNumber} doeasn't exists", OkText = "Ok", OnAction = () => NavigationService.GoBack() });
                            return;
                        }

                        var podcast = season.Podcasts.FirstOrDefault(p => p.EpisodeNumber == episodeNumber);
                        if (podcast == null)
                        {
                            UserDialogsService.Alert(new AlertConfig { Message = $"Episode {episodeNumber} doeasn't exists", OkText = "Ok", OnAction = () => NavigationService.GoBack() });
                            return;
                        }

                        // Both the season list and the current episode are set before the helpers
                        // below run, because the counter and the next/previous lookups read both.
                        Podcasts = new ObservableCollection<Podcast>(season.Podcasts);
                        Podcast = new ObservableProperty<Podcast>(podcast, null, enableValidationAfterPropertyChange: true);

                        SetPresenterColor();

                        // Url is set before UpdatePlayerBar, since player visibility requires a
                        // non-empty Url.
                        Url = Podcast.Value.Url;

                        UpdatePlayerBar();
                        UpdatePrevNextBar();

                        // Raised only after every bound value for the new episode is in place.
                        PodcastLoadedEvent?.Invoke(this, EventArgs.Empty);
                    });
                }
            });
            
        }

        /// <summary>
        /// Does nothing when the current episode has no presenter; otherwise it opens the
        /// contributor page with that presenter, the same page and parameter type
        /// WhoWeAreContributorsViewModel navigates with.
        /// </summary>
        private void ExecutePresenterDetailsCommand()
        {
            if (Podcast.Value.Presenter != null)
            {
                NavigationService.NavigateTo(AppPages.WhoWeAreContributorPage, Podcast.Value.Presenter);
            }
        }

        /// <summary>
        /// Example: episode 3 in a season list of 8 episodes of season 2 gives "Episode 3 of 8" and
        /// "(Season 2)"; Y is the list count, not the highest episode number. Both texts are
        /// blanked when there is no current episode or no list.
        /// </summary>
        private void UpdateEpisodeNumber()
        {
            if (Podcast.HasValue && Podcasts != null)
            {
                EpisodeXofY = $"Episode {Podcast.Value.EpisodeNumber} of {Podcasts.Count}";
                SeasonText = $"(Season {Podcast.Value.SeasonNumber})";
            }
            else
            {
                EpisodeXofY = string.Empty;
                SeasonText = string.Empty;
            }
        }

        /// <summary>
        /// Each lookup runs once and feeds both its button's color and its image: when a neighbour
        /// exists the button gets the first color and the regular expand icon, otherwise the second
        /// color and the light-gray icon.
        /// </summary>
        private void UpdatePrevNextButtons()
        {
            var nextPodcast = GetNextPodcast();
            var prevPodcast = GetPrevPodcast();

            NextEpisodeColor = nextPodcast != null
                ? Color.FromHex("#f26739")
                : Color.FromHex("#8d8d8d");
            PrevEpisodeColor = prevPodcast != null
                ? Color.FromHex("#f26739")
                : Color.FromHex("#8d8d8d");

            NextEpisodeImage = nextPodcast != null
                ? "resource://CymeVel.Resources.ic_expand.svg"
                : "resource://CymeVel.Resources.ic_expand_light_gray.svg";
            PrevEpisodeImage = prevPodcast != null
                ? "resource://CymeVel.Resources.ic_expand.svg"
                : "resource://CymeVel.Resources.ic_expand_light_gray.svg";
        }

        /// <summary>
        /// LoadPodcast ignores a null result, so pressing next past the last episode of the last
        /// season changes nothing.
        /// </summary>
        private void NextEpisode()
        {
            LoadPodcast(GetNextPodcast());
        }

        private void PrevEpisode()
        {
            LoadPodcast(GetPrevPodcast());
        }

        /// <summary>
        /// Takes the first episode, in list order, numbered above the current one; if there is none
        /// it falls back to episode 1 of the next season. Example: season 2 episode 5 with no
        /// higher episode moves to season 3 episode 1 when GetNextSeason finds season 3. Returns
        /// null when there is no current episode, or when that season has no episode numbered 1.
        /// </summary>
        private Podcast GetNextPodcast()
        {
            if (!Podcast.HasValue)
            {
                return null;
            }

            var nextPodcast = Podcasts.FirstOrDefault(p => p.EpisodeNumber > Podcast.Value.EpisodeNumber);

            if (nextPodcast == null)
            {
                var nextSeason = GetNextSeason();
                if (nextSeason != null)
                {
                    nextPodcast = nextSeason.Podcasts.FirstOrDefault(p => p.EpisodeNumber == 1);
                }
            }

            return nextPodcast;
        }

        /// <summary>
        /// Picks the first season in list order with a higher number, which is the nearest one only
        /// when _seasons is in ascending order.
        /// </summary>
        private ApiScrubChatSeasonResponse GetNextSeason()
        {
            return _seasons.FirstOrDefault(s => s.SeasonNumber > Podcast.Value.SeasonNumber);
        }

        /// <summary>
        /// Sorting descending makes the nearest lower episode win; at the start of a season it
        /// falls back to the highest-numbered episode of the previous season. Example: season 3
        /// episode 1, with season 2 holding episodes 1 to 6, gives season 2 episode 6.
        /// </summary>
        private Podcast GetPrevPodcast()
        {
            if (!Podcast.HasValue)
            {
                return null;
            }

            var prevPodcast = Podcasts.OrderByDescending(p => p.EpisodeNumber).FirstOrDefault(p => p.EpisodeNumber < Podcast.Value.EpisodeNumber);

            if (prevPodcast == null)
            {
                var prevSeason = GetPrevSeason();
                if (prevSeason != null)
                {
                    prevPodcast = prevSeason.Podcasts.OrderBy(p => p.EpisodeNumber).LastOrDefault();
                }
            }

            return prevPodcast;
        }

        /// <summary>
        /// Sorting descending makes this the nearest lower season whatever order _seasons is in.
        /// </summary>
        private ApiScrubChatSeasonResponse GetPrevSeason()
        {
            return _seasons.OrderByDescending(s => s.SeasonNumber).FirstOrDefault(s => s.SeasonNumber < Podcast.Value.SeasonNumber);
        }

        /// <summary>
        /// Podcast.Value is changed before Podcasts is rebuilt from the new episode's season, so
        /// UpdatePrevNextBar counts and searches that season. A playable episode (non-empty Url,
        /// status Pronto) hides the player, marks buffering, refreshes the bars, then sets Url
        /// after a 100 ms delay; UpdatePlayerBar is not called on that path, so this method leaves
        /// IsBuffering true. Otherwise Url is emptied and UpdatePlayerBar recomputes the flags.
        /// </summary>
        private async void LoadPodcast(Podcast podcast)
        {
            if (podcast != null)
            {
                Podcast.Value = podcast;
                Podcasts = new ObservableCollection<Podcast>(_seasons.FirstOrDefault(s => s.SeasonNumber == podcast.SeasonNumber).Podcasts);

                PodcastLoadedEvent?.Invoke(this, EventArgs.Empty);

                if (!string.IsNullOrEmpty(podcast.Url) && podcast.Status == PodcastStatus.Pronto)
                {
                    IsBuffering = true;
                    IsPlayerVisible = false;
                    IsComingSoonVisible = false;
                    SetPresenterColor();
                    UpdatePrevNextBar();
                    await Task.Delay(100);
                    Url = Podcast.Value.Url;
                }
                else
                {
                    SetPresenterColor();
                    Url = string.Empty;
                    UpdatePrevNextBar();
                    UpdatePlayerBar();
                }
            }
        }

        /// <summary>
        /// Recomputes both visibility flags from the current Url and status and clears IsBuffering
        /// on every call; unlike the other update helpers it is public.
        /// </summary>
        public void UpdatePlayerBar() 
        {
            IsPlayerVisible = !string.IsNullOrEmpty(Url) && Podcast.HasValue && Podcast.Value.Status == PodcastStatus.Pronto;
            IsComingSoonVisible = Podcast.HasValue && Podcast.Value.Status == PodcastStatus.ComingSoon;
            IsBuffering = false;
        }

        /// <summary>
        /// Keeps the counter text and the button states refreshed together.
        /// </summary>
        private void UpdatePrevNextBar()
        {
            UpdateEpisodeNumber();
            UpdatePrevNextButtons();
        }

        /// <summary>
        /// A presenter gets the application's BlueCustom resource color; no episode, or an episode
        /// without a presenter, gets the fixed hex color.
        /// </summary>
        private void SetPresenterColor()
        {
            if (Podcast.HasValue)
            {
                PresenterNameColor = Podcast.Value.Presenter != null
                    ? (Color)Application.Current.Resources["BlueCustom"]
                    : Color.FromHex("#000000");
            }
            else
            {
                PresenterNameColor = Color.FromHex("#000000");
            }
        }

        #region Commands

        /// <summary>
        /// Each command is created on first access and cached, so bindings always receive the same
        /// instance.
        /// </summary>
        private Command _presenterDetailsCommand;
        private Command _nextEpisodeCommand;
        private Command _prevEpisodeCommand;
        [ExcludeFromCoverage]
        public Command PresenterDetailsCommand
        {
            get
            {
                return _presenterDetailsCommand ?? (_presenterDetailsCommand = new Command(ExecutePresenterDetailsCommand));
            }
        }
        [ExcludeFromCoverage]
        public Command NextEpisodeCommand
        {
            get
            {
                return _nextEpisodeCommand ?? (_nextEpisodeCommand = new Command(NextEpisode));
            }
        }
        [ExcludeFromCoverage]
        public Command PrevEpisodeCommand
        {
            get
            {
                return _prevEpisodeCommand ?? (_prevEpisodeCommand = new Command(PrevEpisode));
            }
        }

        #endregion

    }
}
