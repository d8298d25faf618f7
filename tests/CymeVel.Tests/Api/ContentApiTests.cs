using System.Linq;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.Models.API.Logs.Input;
using CymeVel.NetworkingService.Exceptions;
using Xunit;

namespace CymeVel.Tests.Api
{
    [Collection(ApiFixture.Collection)]
    public class ContentApiTests : IClassFixture<ApiFixture>
    {
        private readonly ApiFixture api;

        public ContentApiTests(ApiFixture api)
        {
            this.api = api;
        }

        [Fact]
        public void Dictionaries_ServeTheSeededFormChoices()
        {
            var dictionary = new DictionaryService(new CymeVel.NetworkingService.NetworkClient());
            Assert.Contains(dictionary.GetSchools(), s => s.Name == "Mountain University");
            Assert.Equal(new[] { "Small animal", "Equine", "Food animal", "Exotics", "Research", "Shelter medicine", "Public health" }, dictionary.GetOtherInterests().Collection.Select(i => i.Name));
            Assert.Equal(3, dictionary.GetExpertises().Maximum);
            Assert.Equal(8, dictionary.GetAllInterests().Count);
        }

        [Fact]
        public void Opportunities_RecipientsFollowTheChosenYearAndSchool()
        {
            var opportunities = new OpportunitiesService(api.SignIn("anna@cymevel.test"));
            Assert.Equal(new[] { "aavmc", "aabp" }, opportunities.GetScholarships().Select(s => s.Type));
            Assert.Equal(new[] { 2025, 2024 }, opportunities.GetScholarshipYears("aavmc"));
            var school = opportunities.GetScholarshipSchools("aavmc", "2025").First().Name;
            Assert.Equal(1, opportunities.GetScholarshipRecipientsCount(2025, "aavmc", school));
            Assert.Equal("Gina Moore", opportunities.GetScholarshipRecipients(2025, "aavmc", school, 0, 1).Single().Name);
            Assert.True(opportunities.GetExternshipsLearnMore("aaep").EnrollmentBannerVisibility);
        }

        [Fact]
        public void Podcasts_CarryTheirPresenters_AndTranslationsAreDownloaded()
        {
            var client = api.SignIn("anna@cymevel.test");
            var season = new ScrubChatService(client).GetPodcasts().Seasons.First();
            Assert.Equal("Carter", season.Podcasts.Single(p => p.EpisodeNumber == 2).Presenter.LastName);
            Assert.Equal("Gomez", new ApplicationInfoService(client).GetPresenter(1).LastName);
            var translations = new TranslationService(client);
            translations.DownloadTranslations();
            Assert.Equal("Accept", translations.Common.accept);
            Assert.Equal("Mutual connections", translations.Community.mutualConnections);
        }

        [Fact]
        public void ExceptionLog_KeepsTheReportsNewestFirst_AndContactMessagesNeedAKnownTopic()
        {
            var client = api.SignIn("anna@cymevel.test");
            var logs = new LogService(client);
            logs.RegisterLog(new LogInfo { Message = "first", StackTrace = "at A" });
            logs.RegisterLog(new LogInfo { Message = "second", StackTrace = "at B" });
            Assert.Equal(new[] { "second" }, logs.GetLogs(0, 1).Select(l => l.Message));
            Assert.Equal(new[] { "first" }, logs.GetLogs(1, 5).Select(l => l.Message));

            var messages = new MessageService(client);
            messages.SendMessage("The video does not start", 2, "test");
            Assert.Throws<NetworkClientException>(() => messages.SendMessage("Hello", 99, "test"));
        }
    }
}
