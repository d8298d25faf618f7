/*
 * Drives the app's community screens through the phone host as the signed-in member. It checks
 * what each screen shows and also what the server then holds, by signing other seeded members in
 * through CommunityService against the same API. The constructor reloads the seed into the shared
 * Server store and clears its blocks before signing in, so each test starts from the same members,
 * connections and invitations. Most tests tap through pages and search the returned screen text;
 * others navigate directly or run view-model commands inside phone.Run. AddMembers grows the
 * member list past the first page of ten that the counts expect, and WaitFor polls values that
 * change on another thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CymeVel.Api;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.BusinessLogic.Models.Enums;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Host;
using CymeVel.Services.Interfaces;
using CymeVel.Tests.Host;
using CymeVel.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CymeVel.Tests.Jobs.Community
{
    /// <summary>
    /// The community jobs as anna does them on the phone, with ben, carla and david answering through
    /// the app's services. Each test starts the app anew on the seeded members, connections and
    /// invitations (anna-ben connected, carla has invited anna); the clock steps a second per command,
    /// past the app's debouncer.
    /// </summary>
    public class CommunityTests : PhoneTest
    {
        public CommunityTests(AppFixture app) : base(app)
        {
            // xUnit builds a new instance of the class for each test, so this reload replaces the
            // lists that the previous test changed on the shared Server.
            var seed = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            Server.Users = seed.Users;
            Server.Connections = seed.Connections;
            Server.Invitations = seed.Invitations;
            // Blocks is not part of the seed, so it is emptied here rather than replaced.
            Server.Blocks.Clear();
            // Signing in only after the store is reset means whatever the app loads at sign-in
            // already reflects the seed.
            SignIn();
        }

        [Fact]
        public void CommunityMain_ShowsTheTabsTheBadgeAndTheEvents()
        {
            // The line breaks on both sides pick the bottom-menu entry whose own line reads
            // Community, not text that merely contains the word.
            var main = Tap("<StackLayout>", "\nCommunity\n");
            Assert.Contains("== CommunityMainPage", main);
            // The seeded pending invitation from carla gives the badge count of one, and the
            // seeded anna-ben connection gives one connected member.
            Assert.Contains("button (Invitations (1))", main);
            Assert.Contains("Connected Members: 1", main);
            // The main tab's events are compared in order, so both which events appear and their
            // order are checked.
            Assert.Equal(new[] { "Veterinary careers fair", "Scrub Chat live" }, ViewModelLocator.CommunityMain.Events.Select(e => e.Title));

            var events = Tap("button (Events)");
            Assert.Contains("Featured events", events);
            // This event appears only under the Events tab, and tapping it opens the details page
            // with its description.
            var details = Tap("<StackLayout>", "Student chapter meetup");
            Assert.Contains("== CommunityEventDetailsPage", details);
            Assert.Contains("Meet other students of your region.", details);

            var back = phone.Execute("back");
            Assert.DoesNotContain("!!", back);
            // An event that carries a link is opened outside the app instead of on the details
            // page, and the screen text reports the link that was opened.
            Assert.Contains("(opened https://cymevel.test/events/1)", Tap("<StackLayout>", "Veterinary careers fair"));
            Assert.Contains("A live podcast recording.", Tap("<StackLayout>", "Scrub Chat live"));
        }

        [Fact]
        public void FindNewMembers_SuggestsThenSearchesByText_AndMyCommunitySearchesConnections()
        {
            // David has no photo.
            Server.Users.Single(u => u.Email == "david@cymevel.test").Avatar = null;
            Tap("<StackLayout>", "\nCommunity\n");
            // The search on the default tab covers anna's connections only, so carla, who has sent
            // an invitation but is not connected, yields no results.
            Type("entry \"Search\"", "carla");
            Assert.Contains("No results", Tap("button (Search)"));

            var suggested = Tap("button (Find New Members)");
            Assert.DoesNotContain("!!", suggested);
            Assert.Contains("Suggested friends", suggested);
            Assert.Contains("David Lee", suggested);
            // The query word is not part of Carla's name, so the match must come from other text
            // on her record.
            Type("entry \"Search\"", "mountain");
            var found = Tap("button (Search)");
            Assert.Contains("Results: 1", found);
            Assert.Contains("Carla Diaz", found);
        }

        [Fact]
        public void AdvancedSearch_AddsAndRemovesFilters_AppliesThem_AndClearsThem()
        {
            Tap("<StackLayout>", "\nCommunity\n");
            Tap("button (Find New Members)");
            Tap("button (Advanced search)");
            Do("pick", "picker", "1", "AAEP Foundation");
            Tap("button (Add)", "Interests");
            Do("pick", "picker", "0", "Small animal");
            Tap("button (Add)", "Organizations");
            Do("pick", "picker", "0", "0) AAVMC");
            Tap("button (Add)", "Expertises");
            // Three filters are added and the last is removed again, so two remain, which is what
            // the applied-filters count checks.
            Tap("button (Remove)", "Expertises");

            var results = Tap("button (Apply filters)");
            Assert.Contains("Applied filters: 2", results);
            Assert.Contains("Results: 1", results);
            Assert.Contains("Ben Jones", results);

            // Clearing resets the count to zero and drops every restriction, so the result list
            // grows from one member to four.
            var cleared = Tap("button (Clear filters)");
            Assert.Contains("Applied filters: 0", cleared);
            Assert.Contains("Results: 4", cleared);
            // The view model's own list of added filters is emptied too, not only the count on
            // screen.
            Assert.Empty(ViewModelLocator.AdvancedSearch.AddedRecipients.Value);
        }

        [Fact]
        public void Profile_ShowsTheMember_AndConnectSendsAnInvitationTheOtherReceives_UntilRemoved()
        {
            Tap("<StackLayout>", "\nCommunity\n");
            Tap("button (Find New Members)");
            var profile = Tap("<ProfileCard>", "David Lee");
            Assert.Contains("== CommunityUserProfilePage", profile);
            Assert.Contains("Results: 1", profile);
            Assert.Contains("Ben Jones", profile);
            // Before Connect is pressed the profile offers no invitation to withdraw.
            Assert.DoesNotContain("button (Remove invitation)", profile);

            var sent = Tap("button (Connect)");
            Assert.Contains("button (Remove invitation)", sent);
            Assert.DoesNotContain("button (Connect)", sent);
            // A separate API session for David reads the server side, so the check does not depend
            // on the app's screens.
            var david = new CommunityService(app.Api.SignIn("david@cymevel.test"));
            Assert.Equal("Anna", david.GetUserReceivedInvitations(0, 10).Users.Single().FirstName);
            phone.Execute("back");
            // The label is given without its closing part so that it matches the Invitations
            // button whatever count it shows.
            Tap("button (Invitations");
            Assert.Contains("David Lee", phone.Show());

            Tap("<ProfileCard>", "David Lee");
            // Removing the invitation brings the Connect button back and deletes the invitation
            // from the server, as the next line confirms.
            Assert.Contains("button (Connect)", Tap("button (Remove invitation)"));
            Assert.Empty(david.GetUserReceivedInvitations(0, 10).Users);
        }

        [Fact]
        public void Invitations_AReceivedOneIsAcceptedFromTheProfile_AndBothMembersAreConnected()
        {
            Tap("<StackLayout>", "\nCommunity\n");
            Tap("button (Invitations");
            // The Received tab lists the seeded invitation from Carla.
            var received = Tap("button (Received)");
            Assert.Contains("Carla Diaz", received);

            Tap("<ProfileCard>", "Carla Diaz");
            Tap("button (Accept)");
            Assert.True(ViewModelLocator.UserProfile.IsConnected);
            var main = phone.Execute("back");
            Assert.Contains("button (Invitations (0))", main);
            Assert.Contains("No results", main);

            var carla = new CommunityService(app.Api.SignIn("carla@cymevel.test"));
            // Accepting removes the invitation from Carla's sent list and adds anna to Carla's
            // community, so the connection exists from both sides.
            Assert.Empty(carla.GetUserSentInvitations(0, 10).Users);
            Assert.Contains("Anna", carla.SearchMyCommunity(0, 10).Users.Select(u => u.FirstName));
            Assert.Contains("Carla Diaz", Tap("button (My Community)"));
        }

        [Fact]
        public void Profile_Disconnect_LeavesBothMembersUnconnected()
        {
            Tap("<StackLayout>", "\nCommunity\n");
            Tap("<ProfileCard>", "Ben Jones");
            Tap("button (Disconnect)");
            Assert.False(ViewModelLocator.UserProfile.IsConnected);

            // Going back rereads the main page, where the connected count drops from one to zero.
            Assert.Contains("Connected Members: 0", phone.Execute("back"));
            var ben = new CommunityService(app.Api.SignIn("ben@cymevel.test"));
            Assert.DoesNotContain("Anna", ben.SearchMyCommunity(0, 10).Users.Select(u => u.FirstName));
        }

        [Fact]
        public void Invitations_FromAnotherMember_ReachTheBadgeThroughTheHub()
        {
            var ben = new CommunityService(app.Api.SignIn("ben@cymevel.test"));
            // The seeded connection is removed so that ben can invite anna; the badge still shows
            // one for Carla's invitation.
            Server.Connections.Clear();
            Assert.Equal(1, ViewModelLocator.Base.InvitationTabNotificationCount);

            // Sent again until the app's hub connection, started at sign-in, is up.
            for (int i = 0; i < 5 && ViewModelLocator.Base.InvitationTabNotificationCount != 2; i++)
            {
                ben.Connect(new ApiSendInvitationToUserRequest { UserId = 1, InvitationText = "Hi" });
                // Each attempt polls for up to about five seconds, and the loop stops once the
                // count reaches two, so at most five invitations are sent.
                WaitFor(() => ViewModelLocator.Base.InvitationTabNotificationCount, 2);
            }
            Assert.Equal(2, ViewModelLocator.Base.InvitationTabNotificationCount);
            // The count is drawn on its own line just above the Community tab label.
            Assert.Matches(@"\n2\nCommunity\n", phone.Show());

            // Withdrawing the invitation also reaches the app through the hub, and the badge
            // returns to one without any tap.
            ben.RemoveInvitationFromUser(1);
            Assert.Equal(1, WaitFor(() => ViewModelLocator.Base.InvitationTabNotificationCount, 1));
        }

        /// <summary>
        /// Carla has invited anna: each of anna's answers on carla's profile leaves the invitation,
        /// the connection and carla's sent list as the rules say; answers that do not fit say why.
        /// </summary>
        [Theory]
        [InlineData("Reject", InvitationStatus.Rejected, false, 0, null)]
        [InlineData("Remove", InvitationStatus.Pending, false, 1, "There is no invitation.")]
        [InlineData("Disconnect", InvitationStatus.Pending, false, 1, "You are not connected.")]
        public void InvitationStates_FollowTheAnswer(string action, InvitationStatus status, bool connected, int carlaSent, string alert)
        {
            phone.Run(() => SimpleIoc.Default.GetInstance<INavigationService>().NavigateTo(AppPages.CommunityUserProfilePage, 3));
            phone.Show();
            // The action name is the command parameter. With only an invitation received, Reject
            // marks it rejected and empties Carla's sent list. Remove leaves it pending and alerts
            // that there is no invitation, and Disconnect leaves it pending and alerts that there
            // is no connection.
            phone.Run(() => ViewModelLocator.UserProfile.ConnectionActionCommand.Execute(action));
            phone.Show();

            var carla = new CommunityService(app.Api.SignIn("carla@cymevel.test"));
            // Carla's search for anna returns how the invitation and the connection look from the
            // sender's side.
            var anna = carla.SearchUsers(0, 10, new AdvSearchOptions(), "Anna").Users.Single();
            Assert.Equal((status, connected), (anna.InvitationStatus, anna.IsConnected));
            Assert.Equal(carlaSent, carla.GetUserSentInvitations(0, 10).TotalCount);
            // FirstOrDefault gives null when no dialog is open, so a row with a null alert also
            // checks that no dialog appeared.
            Assert.Equal(alert, phone.Dialogs.OpenDialogs.FirstOrDefault()?.Message);
            // The profile's own IsConnected is compared only for answers that passed without an
            // alert.
            if (alert == null)
            {
                Assert.Equal(connected, ViewModelLocator.UserProfile.IsConnected);
            }
        }

        [Fact]
        public void CommunityAll_LoadsTheNextPageAtTheEndOfTheList_UntilAllAreShown_AndSortsAndSearches()
        {
            // Seven more members make eleven listed others, one more than the ten items the first
            // page holds.
            AddMembers(7);
            Navigate(AppPages.CommunityAllPage);
            Assert.Equal(new[] { "Ben", "David", "Carla", "Eve" }, ViewModelLocator.CommunityAll.Items.Take(4).Select(p => p.FirstName));

            // Items are counted after each of three renders: ten at first, eleven once the next
            // page has loaded, and still eleven because nothing is left to load.
            var counts = Enumerable.Range(0, 3).Select(_ => { phone.Show(); return ViewModelLocator.CommunityAll.Items.Count; }).ToList();
            Assert.Equal(new[] { 10, 11, 11 }, counts);

            Navigate(AppPages.CommunityFiltersPage);
            // Ticking the alphabetic filter reorders the same members by first name, which swaps
            // Carla and David.
            Tap("<FilterCheckboxView>", "Show by alphabetic order");
            Tap("button (Back)");
            Assert.Equal(new[] { "Ben", "Carla", "David", "Eve" }, ViewModelLocator.CommunityAll.Items.Take(4).Select(p => p.FirstName));

            Type("entry \"Search\"", "state university");
            var results = Tap("button (Search)");
            Assert.Contains("== SearchResultsPage", results);
            // Of the listed members, only Ben and David match the search text.
            Assert.Equal(new[] { "Ben", "David" }, ViewModelLocator.SearchResults.Items.Select(p => p.FirstName));
        }

        [Fact]
        public void SearchResults_ACountThatFails_ShowsTheConnectionAlert()
        {
            Navigate(AppPages.CommunityAllPage);
            Type("entry \"Search\"", "state university");
            // Pointing the API at port 9 on the local machine makes the count request fail, and
            // the app turns that failure into its connection alert.
            BaseAPIService.Url = "http://127.0.0.1:9";

            var failed = Tap("button (Search)");

            Assert.DoesNotContain("!!", failed);
            Assert.Contains("Please check your internet connection.", failed);
        }

        [Fact]
        public void FindNewMembers_LoadMore_AddsTheNextPage_AndHidesAtTheEnd()
        {
            AddMembers(7);
            Tap("<StackLayout>", "\nCommunity\n");
            Tap("button (Find New Members)");
            var first = Tap("button (Search)");
            Assert.Contains("Results: 11", first);
            // Eleven results are counted, but only the first ten are loaded as items.
            Assert.Equal(10, ViewModelLocator.FindNewMembersTab.Items.Value.Count);

            var all = Tap("button (Load more)");
            Assert.Equal(11, ViewModelLocator.FindNewMembersTab.Items.Value.Count);
            // Once all eleven are loaded, the Load more button is no longer shown.
            Assert.DoesNotContain("button (Load more)", all);
        }

        [Fact]
        public void MyCommunityAndSharedInterests_ListConnectionsSchoolmatesAndClassmates()
        {
            Navigate(AppPages.MyCommunityPage);
            Assert.Equal(new[] { "Ben" }, ViewModelLocator.MyCommunity.Items.Select(p => p.FirstName));

            Navigate(AppPages.CommunitySharedInterestsPage);
            // Names are sorted before comparing because only which members appear is checked here,
            // not their order.
            Assert.Equal(new[] { "Ben", "David" }, ViewModelLocator.CommunitySharedInterests.Items.Select(p => p.FirstName).OrderBy(n => n));
            Navigate(AppPages.CommunityFiltersPage);
            // The graduation-year filter keeps only the classmate, which drops David.
            Tap("<FilterCheckboxView>", "graduating in the same year");
            Tap("button (Back)");
            Assert.Equal(new[] { "Ben" }, ViewModelLocator.CommunitySharedInterests.Items.Select(p => p.FirstName));
        }

        private void AddMembers(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Ids start at 100, and the email and names carry the index, so each added member
                // is distinct. First names starting with Member sort after the seeded names, so
                // the first four names in alphabetic order stay Ben, Carla, David and Eve.
                Server.Users.Add(new UserRec
                {
                    Id = 100 + i, Guid = Guid.NewGuid(), Email = $"member{i}@cymevel.test", FirstName = $"Member{i}", LastName = $"Zed{i}",
                    SchoolId = 2, Graduation = 2020, EducationalLevelId = 2, Avatar = "/images/eve.png", OptCommunity = true
                });
            }
        }

        private void Navigate(AppPages page)
        {
            // Advances step the way a command does, then navigates inside phone.Run and renders
            // with Show so that the next assertions read the new page.
            step++;
            phone.Run(() => SimpleIoc.Default.GetInstance<INavigationService>().NavigateTo(page));
            phone.Show();
        }

        private static int WaitFor(Func<int> value, int expected)
        {
            // Polls at most 50 times, 100 ms apart, so it gives up after about five seconds. It
            // returns the last value read whether or not that value matched, so callers assert on
            // the result themselves.
            for (int i = 0; i < 50 && value() != expected; i++)
            {
                Thread.Sleep(100);
            }
            return value();
        }
    }
}
