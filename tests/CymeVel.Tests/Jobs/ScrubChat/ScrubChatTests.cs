/*
 * Tests the scrub chat list and episode pages. The constructor signs in and opens the list from
 * the bottom menu. Some tests tap through the rendered pages; others drive PodcastDetailsViewModel
 * and the list's view model directly inside phone.Run with a PodcastDetailsParameter, which skips
 * navigation. ShowWhen waits for a dump that matches, for playback that advances with the clock.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Host;
using CymeVel.Tests.Host;
using CymeVel.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.Jobs.ScrubChat
{
    /// <summary>
    /// The scrub chat (podcast) jobs as anna runs them on the phone: the seasons list with its cards,
    /// and an episode's page with its player. Each test starts the app anew, signs in and opens Scrub
    /// Chat from the bottom menu; the clock steps a second per command, past the app's debouncer.
    /// </summary>
    public class ScrubChatTests : PhoneTest
    {
        /// <summary>
        /// Expected colours of the previous and next controls: Active when a neighbouring episode
        /// exists, Inactive at either end.
        /// </summary>
        private static readonly Color Active = Color.FromHex("#f26739");
        private static readonly Color Inactive = Color.FromHex("#8d8d8d");

        public ScrubChatTests(AppFixture app) : base(app)
        {
            SignIn();
            Assert.Contains("== ScrubChatListPage", Tap("<StackLayout>", "\nScrub Chat\n"));
        }

        [Fact]
        public void List_ShowsTheSeasonsAndTheirPodcasts_ACardExpandsToItsPresenterAndItsEpisode()
        {
            var list = phone.Show();
            // Seasons and their episode codes must appear in order: season 1 up to its third
            // episode, then season 2.
            Assert.Matches(@"Season 1\n[\s\S]*S1E3\n[\s\S]*Season 2\n[\s\S]*S2E1\n", list);
            // The presenter's label is not rendered until its card is expanded.
            Assert.DoesNotContain("<Label> John Carter", list);

            Assert.Contains("<Label> John Carter", Tap("<StackLayout> S1E2"));
            Assert.Contains("Practice owner and financial educator.", Tap("<Label> John Carter"));
            phone.Execute("back");

            // The episode button on the expanded card opens the details page for that episode.
            var details = Tap("button (S1E2 Owning a practice)");
            Assert.Contains("== PodcastDetailsPage", details);
            Assert.Contains("Episode 2 of 3", details);

            // Opened again: only the page on screen follows the episode loads.
            phone.Execute("back");
            Tap("button (S1E2 Owning a practice)");
            // Reflection reads the private event field. With one subscriber left after two
            // openings, the page that was left has stopped listening.
            var loaded = (Delegate)typeof(ViewModel.ScrubChatViewModels.PodcastDetailsViewModel).GetField("PodcastLoadedEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ViewModelLocator.PodcastDetails);
            Assert.Single(loaded.GetInvocationList());
        }

        [Fact]
        public void Details_PlaysAndPausesTheEpisode_StepsThroughTheSeasons_AndOpensThePresenter()
        {
            Tap("<StackLayout> S1E2");
            Tap("button (S1E2 Owning a practice)");
            // Waits until the playback time reads between 1 and 9 seconds, which shows the player
            // is running.
            var playing = ShowWhen(s => Regex.IsMatch(s, @"\n00:0[1-9] / 01:00\n"));
            Assert.Matches(@"s1e2.mp3 \(Playing[\s\S]*\n00:0[1-9] / 01:00\n", playing);
            var paused = Tap("button (Pause)");
            Assert.Contains("s1e2.mp3 (Paused", paused);
            Assert.Contains("button (Play)", paused);

            // The third episode is not ready yet, so its page shows Coming soon and renders no
            // media element.
            var comingSoon = Tap("button (Next)");
            Assert.Contains("Episode 3 of 3\n", comingSoon);
            Assert.Contains("Coming soon\n", comingSoon);
            Assert.DoesNotContain("<MediaElement>", comingSoon);

            Tap("button (Next)");
            // Next after the last episode of season 1 crosses into season 2 and starts playing its
            // first episode.
            Assert.Matches(@"\(Season 2\)[\s\S]*s2e1.mp3 \(Playing", ShowWhen(s => s.Contains("s2e1.mp3 (Playing")));
            Assert.Contains("Episode 3 of 3\n", Tap("button (Previous)"));

            // Tapping the presenter line opens the contributor page.
            Assert.Contains("== WhoWeAreContributorPage", Tap("<Label> - interview with Maria Gomez"));
        }

        [Theory]
        [InlineData(1, 1, null, "S1E2")]
        [InlineData(1, 3, "S1E2", "S2E1")]
        [InlineData(2, 1, "S1E3", null)]
        public void NextAndPrevious_CrossIntoTheNeighbouringSeason_AndStopAtTheEnds(int season, int episode, string previous, string next)
        {
            var details = Open(season, episode);
            Assert.Equal(previous == null ? Inactive : Active, details.PrevEpisodeColor);
            Assert.Equal(next == null ? Inactive : Active, details.NextEpisodeColor);

            // At an end the command leaves the current episode in place, hence the fallback to the
            // opened code.
            phone.Run(() => details.NextEpisodeCommand.Execute(null));
            Assert.Equal(next ?? $"S{season}E{episode}", details.Podcast.Value.SeasonAndEpisodeCode);
            // Re-opened so Previous starts from the same episode that Next did.
            Open(season, episode);
            phone.Run(() => details.PrevEpisodeCommand.Execute(null));
            Assert.Equal(previous ?? $"S{season}E{episode}", details.Podcast.Value.SeasonAndEpisodeCode);
        }

        [Theory]
        [InlineData(2, true, false)]
        [InlineData(3, false, true)]
        public void AnEpisodePlaysWhenReady_OtherwiseItIsComingSoon(int episode, bool player, bool comingSoon)
        {
            var details = Open(1, episode);
            Assert.Equal(player, details.IsPlayerVisible);
            Assert.Equal(comingSoon, details.IsComingSoonVisible);
        }

        [Theory]
        [InlineData(0, 0, 1, null)]
        [InlineData(2, 1, 2, "S2E1")]
        public void TheList_OpensTheSeasonAndEpisodeAsked_ElseAsTheServiceSays(int season, int episode, int expandedSeason, string expandedEpisode)
        {
            var list = ViewModelLocator.ScrubChatList;
            phone.Run(() => list.RefreshView(new PodcastDetailsParameter { SeasonNumber = season, EpisodeNumber = episode }));

            Assert.Equal(expandedSeason, list.Seasons.Single(s => s.Expanded).SeasonNumber);
            // SingleOrDefault gives null when no episode card is expanded, which is the first
            // case's expectation.
            Assert.Equal(expandedEpisode, list.Seasons.SelectMany(s => s.Podcasts).SingleOrDefault(p => p.Expanded)?.SeasonAndEpisodeCode);
        }


        /// <summary>
        /// Hands the parameter straight to the shared view model, skipping navigation, and returns
        /// it for asserts.
        /// </summary>
        private ViewModel.ScrubChatViewModels.PodcastDetailsViewModel Open(int season, int episode)
        {
            var details = ViewModelLocator.PodcastDetails;
            phone.Run(() => details.OnParameterArrived(new PodcastDetailsParameter { SeasonNumber = season, EpisodeNumber = episode }));
            return details;
        }
    }
}
