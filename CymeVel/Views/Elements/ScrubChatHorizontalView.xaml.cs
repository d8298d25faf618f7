/*
 * Assigning ScrubChat runs the static change callback, which calls the virtual OnScrubChatChanged;
 * that queues a rebuild on the main thread that empties the stack and refills it from the
 * element's fields. Each change rebuilds the whole row, so no card from an earlier value stays.
 */
using System.Collections.Generic;
using CymeVel.BusinessLogic.Models.API.ScrubChat.Output;
using CymeVel.Common;
using CymeVel.Views.Main;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// A horizontal row for the podcast: its own home card first, then one card per episode of
    /// every season. An episode card's action opens that episode's details.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class ScrubChatHorizontalView : ContentView
    {
        /// <summary>
        /// Defaults to null and registers ScrubChatPropertyChanged, so every new value reaches
        /// OnScrubChatChanged.
        /// </summary>
        public static readonly BindableProperty ScrubChatProperty =
            BindableProperty.Create(nameof(ScrubChat), typeof(ScrubChatHorizontalElement), typeof(ScrubChatHorizontalView), null, propertyChanged: ScrubChatPropertyChanged);

        public ScrubChatHorizontalView()
        {
            InitializeComponent();
        }

        public ScrubChatHorizontalElement ScrubChat
        {
            get => (ScrubChatHorizontalElement)GetValue(ScrubChatProperty);
            set => SetValue(ScrubChatProperty, value);
        }

        protected virtual void OnScrubChatChanged(ScrubChatHorizontalElement oldValue)
        {
            // The view model sets ScrubChat from a worker thread, so the row is rebuilt on the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Clearing comes before the null check, so setting ScrubChat to null leaves the
                // row empty.
                stack.Children.Clear();
                // ScrubChat is read when the queued action runs, not when the change happened, so
                // two quick changes both rebuild from the latest value.
                if (ScrubChat == null)
                {
                    return;
                }

                // The home card is built from the element's own texts and action and always comes
                // first.
                stack.Children.Add(new MainPageCardView
                {
                    ActionTitleText = ScrubChat.ActionText,
                    Action = ScrubChat.Action,
                    SubtitleText = ScrubChat.SubtitleText,
                    TitleText = ScrubChat.TitleText,
                    HeightCard = 180
                });

                // Null Seasons or Podcasts lists are replaced by empty ones and add no cards; for
                // example, two seasons of three episodes give seven cards, counting the home card.
                foreach (var season in ScrubChat.Seasons ?? new List<ApiScrubChatSeasonResponse>())
                {
                    foreach (var podcast in season.Podcasts ?? new List<Podcast>())
                    {
                        // MainPageCardViewModel reads both numbers from this action and opens the
                        // episode's details page.
                        stack.Children.Add(new MainPageCardView
                        {
                            ActionTitleText = podcast.PlayTitle,
                            Action = $"ScrubChatPage?season={podcast.SeasonNumber}&episode={podcast.EpisodeNumber}",
                            SubtitleText = podcast.PresenterName,
                            TitleText = podcast.Title,
                            HeightCard = 180
                        });
                    }
                }
            });
        }

        private static void ScrubChatPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((ScrubChatHorizontalView)bindableObject).OnScrubChatChanged((ScrubChatHorizontalElement)oldValue);
        }

        /// <summary>
        /// Holds the home card's texts and action, plus the seasons whose episodes fill the rest of
        /// the row.
        /// </summary>
        public class ScrubChatHorizontalElement
        {
            public string Action { get; set; }

            public string ActionText { get; set; }

            public IList<ApiScrubChatSeasonResponse> Seasons { get; set; }

            public string SubtitleText { get; set; }

            public string TitleText { get; set; }
        }
    }
}
