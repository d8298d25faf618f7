/*
 * Drives the main page, the bottom menu, the side menu, Who we are and Contact us through the
 * phone host after the constructor signs in. Tests tap cards and banners and check the page that
 * opens, the navigation stack depth, badge counts pushed through the hub, and the contact messages
 * that reach the server. The last test runs the main-page card command alone with
 * RecordingNavigation, which keeps only the page and parameter of the last NavigateTo call, to
 * check how action strings are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CymeVel.Api;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Host;
using CymeVel.Services.Interfaces;
using CymeVel.Tests.Host;
using CymeVel.ViewModel;
using CymeVel.ViewModel.MainViewModels;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.Jobs.Main
{
    /// <summary>
    /// The main page, the bottom and side menus, who we are and contact us, as anna uses them on the
    /// phone. Each test starts the app anew and signs in; the clock steps a second per command, past
    /// the app's debouncer.
    /// </summary>
    public class MainTests : PhoneTest
    {
        public MainTests(AppFixture app) : base(app)
        {
            SignIn();
        }

        [Fact]
        public void MainPage_FillsEverySectionFromTheApi_AndBannersAndCardsOpenWhatTheyName()
        {
            var main = phone.Show();
            foreach (var shown in new[] { "START LEARNING", "Scholarship applications are open", "Personal Finance", "Professional skills", "AAEP Externship", "Owning a practice", "Find members", "Follow us" })
            {
                Assert.Contains(shown, main);
            }
            // Four collaborators are loaded into the main view model.
            Assert.Equal(4, ViewModelLocator.Main.Collaborators.Count);
            // Image paths are shown prefixed with the API's base address.
            Assert.Contains($"image: {app.Api.Url}/images/community-members.png", main);

            Assert.Contains("== CoursesAllCoursesPage", Tap("button (START LEARNING)"));
            phone.Execute("back");
            Assert.Contains("Wellbeing at Work", Tap("<Grid>", "New course: Wellbeing at Work"));
            phone.Execute("back");
            Assert.Contains("== OpportunitiesPage", Tap("<Grid>", "AABP Scholarship"));
            // The scholarship card opens Opportunities with the matching card marked for
            // expansion.
            Assert.Equal("aabp", ViewModelLocator.Opportunities.ExpandCardName);
            phone.Execute("back");
            Assert.Contains("== PodcastDetailsPage", Tap("<Grid>", "Owning a practice"));
            phone.Execute("back");
            Assert.Contains("== ScrubChatListPage", Tap("<HeaderSeeMoreView>", "Scrub Chat"));
        }

        [Fact]
        public void BottomMenu_SwitchesBetweenTheTabs()
        {
            Assert.Contains("== CoursesSearchPage", Tap("<StackLayout>", "\nCourses\n"));
            Assert.Contains("== OpportunitiesPage", Tap("<StackLayout>", "\nOpportunities\n"));
            Assert.Contains("== ScrubChatListPage", Tap("<StackLayout>", "\nScrub Chat\n"));
            Assert.Contains("== MainPage", Tap("<StackLayout>", "\nHome\n"));
            // After four tab switches that end at Home, the stack holds three pages, not one page
            // for each tap.
            Assert.Equal(3, phone.Run(() => Application.Current.MainPage.Navigation.NavigationStack.Count));
        }

        [Fact]
        public void BottomMenu_CommunityBadgeCountsChatNotifications_AndOpeningCommunityClearsIt()
        {
            // The badge is compared against its count before the message arrives, so it does not
            // depend on earlier notifications.
            int before = ViewModelLocator.Base.CommunityBadgeCount;
            var anna = Server.Users.Single(u => u.Email == "anna@cymevel.test").Guid;

            var ben = new ChatService(app.Api.SignIn("ben@cymevel.test"));

            // The message is sent only after the hub is up, so its notification can reach the app.
            WaitForHub();
            ben.SendMessage(null, "Hi Anna", new List<Guid> { anna });
            // Polls for up to about five seconds until the badge changes.
            for (int i = 0; i < 50 && ViewModelLocator.Base.CommunityBadgeCount == before; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(before + 1, ViewModelLocator.Base.CommunityBadgeCount);
            Assert.Matches($@"\n{before + 1}\nCommunity\n", phone.Show());

            Assert.Contains("== CommunityMainPage", Tap("<StackLayout>", "\nCommunity\n"));
            // After Community is opened, no number line remains above the tab label.
            Assert.DoesNotMatch(@"\n\d+\nCommunity\n", phone.Show());
            Assert.Equal(0, ViewModelLocator.Base.CommunityBadgeCount);
        }

        [Fact]
        public void Menu_ShowsTheUserFromTheProfile_AndOpensItsEntries()
        {
            var menu = Tap("button (Menu)");

            Assert.Contains("Anna Smith", menu);
            // The avatar address is made absolute from the API's base address.
            Assert.StartsWith(app.Api.Url, ViewModelLocator.Menu.Profile.Value.BasicInfo.AvatarUrl);
            Assert.Contains("== MainPage", Tap("button (Home)"));
            // Home from the side menu returns to the main page with four pages on the stack.
            Assert.Equal(4, phone.Run(() => Application.Current.MainPage.Navigation.NavigationStack.Count));
            Tap("button (Menu)");
            Assert.Contains("== MyCoursesOnGoingPage", Tap("button (My courses)"));
        }

        [Fact]
        public void WhoWeAre_ShowsTheContent_ThePresenters_AndAPresentersDetails()
        {
            Tap("button (Menu)");
            Assert.Contains("brings veterinary students", Tap("button (Who we are)"));

            var presenters = Tap("<Label> Contributors");
            Assert.Contains("== WhoWeAreContributorsPage", presenters);
            Assert.Contains("John Carter", presenters);

            var details = Tap("<ContributorCardView>", "John Carter");
            Assert.Contains("== WhoWeAreContributorPage", details);
            Assert.Contains("Practice owner and financial educator.", details);
        }

        [Fact]
        public void ContactUs_AnEmptyMessageShowsWhy_AFullOneIsSentWithTheDevice()
        {
            Tap("button (Menu)");
            var form = Tap("button (Contact us)");
            Assert.Contains("Technical problem", form);

            Assert.Contains("This field is required.", Tap("button (Submit)"));
            // A submit with an empty message sends nothing to the server.
            Assert.Empty(Server.ContactMessages);

            Do("pick", "picker \"Topic\"", "1");
            Type("editor", "The quiz froze.");
            var sent = Tap("button (Submit)");

            Assert.Contains("-- toast: Message sent", sent);
            var message = Assert.Single(Server.ContactMessages);
            Assert.Equal("The quiz froze.", (string)message["body"]);
            // The picker index and the sent topic differ: index 1 is sent as topic 2.
            Assert.Equal(2, (int)message["topic"]);
            // The environment field must equal the device information that the app's own service
            // produces.
            Assert.Equal(new Services.Implementations.DeviceInfoService().GetInformation(), (string)message["environment"]);
        }

        [Fact]
        public void ContactUs_ASendThatFails_IsNotReportedAsSent()
        {
            Tap("button (Menu)");
            Tap("button (Contact us)");
            Do("pick", "picker \"Topic\"", "1");
            Type("editor", "The quiz froze.");
            // Port 9 on the local machine makes the send fail, so the success toast must not
            // appear.
            BaseAPIService.Url = "http://127.0.0.1:9";

            var failed = Tap("button (Submit)");

            Assert.Contains("Please check your internet connection.", failed);
            Assert.DoesNotContain("-- toast: Message sent", failed);
        }

        [Theory]
        [InlineData("ScrubChatPage?season=2&episode=5", AppPages.PodcastDetailsPage, "S2E5")]
        [InlineData("ScrubChatListPage?season=1", AppPages.ScrubChatListPage, null)]
        [InlineData("CourseDetailsModules?id=", AppPages.CoursesAllCoursesPage, null)]
        [InlineData("CommunityMainPage?index=3", AppPages.CommunityMainPage, "3")]
        [InlineData("ExternshipRecipientsPage?name=aaep", AppPages.WinnersExternshipPage, "aaep")]
        [InlineData("ExternshipRecipientsPage", AppPages.WinnersExternshipPage, null)]
        [InlineData("ScholarshipRecipientsPage", AppPages.WinnersScholarshipPage, null)]
        [InlineData("OpportunitiesPage", AppPages.OpportunitiesPage, null)]
        [InlineData("CommunityAllPage", AppPages.CommunityMainPage, null)]
        public void MainPageCard_ReadsThePageAndItsValueFromTheAction(string action, AppPages page, string parameter)
        {
            var navigation = new RecordingNavigation();
            // Only the navigation and translation services are passed; the other dependencies are
            // null.
            var card = new MainPageCardViewModel(null, navigation, null, SimpleIoc.Default.GetInstance<ITranslationService>());

            card.MainNavigateCommand.Execute(action);

            Assert.Equal(page, navigation.Page);
            // A podcast parameter is turned into an SxEy string and any other parameter into its
            // ToString, so a missing value compares as null. An empty course id falls back to All
            // courses, and the list page's season value is dropped.
            Assert.Equal(parameter, navigation.Parameter is PodcastDetailsParameter p ? $"S{p.SeasonNumber}E{p.EpisodeNumber}" : navigation.Parameter?.ToString());
        }




        /// <summary>
        /// Keeps the page and parameter of the last NavigateTo. Every other member throws
        /// NotSupportedException, so a card that calls anything else fails the test.
        /// </summary>
        private class RecordingNavigation : INavigationService
        {
            public AppPages? Page { get; private set; }

            public object Parameter { get; private set; }

            /// <summary>
            /// The one-argument overload stores a null parameter, so a value left from an earlier
            /// call is not reported.
            /// </summary>
            public void NavigateTo(AppPages pageKey) => NavigateTo(pageKey, null);

            public void NavigateTo(AppPages pageKey, object parameter)
            {
                Page = pageKey;
                Parameter = parameter;
            }

            public void Configure(AppPages pageKey, Type pageType) => throw new NotSupportedException();

            public void Initialize(NavigationPage navigation) => throw new NotSupportedException();

            public void GoBack() => throw new NotSupportedException();

            public void GoToRoot() => throw new NotSupportedException();

            public void RemovePageBetween() => throw new NotSupportedException();

            public bool CheckCurrentPage(string pageName) => throw new NotSupportedException();
        }
    }
}
