/*
 * Drives the opportunities screens through the phone host and checks the text dump that Show, Tap
 * and Pick return. The constructor signs in and taps the bottom menu's Opportunities entry, so
 * every test starts on the OpportunitiesPage list. Tests then tap cards and buttons and read what
 * is rendered. Where the dump cannot show something, they read view models through
 * ViewModelLocator, read services inside phone.Run, or add records to the API's Store before
 * navigating.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CymeVel.Api;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.Common;
using CymeVel.Host;
using CymeVel.NetworkingService.Interfaces;
using CymeVel.Tests.Host;
using CymeVel.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.Jobs.Opportunities
{
    /// <summary>
    /// The opportunity jobs as anna runs them on the phone: the list, learn more, the recipients and
    /// the application form. Each test starts the app anew, signs in and opens Opportunities from the
    /// bottom menu; the clock steps a second per command, past the app's debouncer.
    /// </summary>
    public class OpportunitiesTests : PhoneTest
    {
        public OpportunitiesTests(AppFixture app) : base(app)
        {
            // The assert on the tap's dump stops the test at once if the menu did not reach the
            // list page. The newlines around the label match it only as a line on its own.
            SignIn();
            Assert.Contains("== OpportunitiesPage", Tap("<StackLayout>", "\nOpportunities\n"));
        }

        [Fact]
        public void Opportunities_ListsScholarshipsAndExternships_AndAnExpandedCardsActionOpensItsRecipients()
        {
            var list = phone.Show();
            foreach (var shown in new[] { "Scholarships are open", "AAVMC Scholarship", "AABP Scholarship", "AAEP Externship" })
            {
                Assert.Contains(shown, list);
            }
            // A card's longer text is not rendered until the card is tapped, so the externship's
            // description must be absent from the unexpanded list.
            Assert.DoesNotContain("Spend a summer", list);

            Assert.Contains("Veterinary students with an equine interest.", Tap("<StackLayout>", "AAEP Externship"));
            // The handler is attached before the tap so it sees the FlowItems change that the
            // recipients load causes. The |= keeps the flag set if any one such change arrives
            // while Device.IsInvokeRequired is true, meaning off the main thread.
            bool offMainThread = false;
            ViewModelLocator.WinnersExternship.PropertyChanged += (sender, e) => offMainThread |= e.PropertyName == "FlowItems" && Device.IsInvokeRequired;
            var recipients = Tap("button (See recipients)");

            Assert.Contains("== WinnersExternshipPage", recipients);
            Assert.Contains("Ben Jones", recipients);
            Assert.False(offMainThread);
        }

        [Fact]
        public void LearnMore_ShowsTheScholarshipsDatesAndContent_OpensOutsideLinksInTheBrowser_AndSeesItsRecipients()
        {
            Tap("<StackLayout>", "AAVMC Scholarship");
            var learnMore = Tap("button (Learn more)");
            Assert.Contains("== ScholarshipLearnMorePage", learnMore);
            Assert.Contains("Closed enrollment: Mar 31st", learnMore);
            Assert.Contains("Write an essay", learnMore);

            // Tapping an outside link reports the opened address in the dump, and the learn-more
            // page stays on screen.
            var linked = Tap("link: About the AAVMC");
            Assert.Contains("(opened http://www.aavmc.org/)", linked);
            Assert.Contains("== ScholarshipLearnMorePage", linked);

            var recipients = Tap("button (See recipients)");
            Assert.Contains("== WinnersScholarshipPage", recipients);
            Assert.Contains("Gina Moore", recipients);
        }

        [Fact]
        public void Apply_OpensTheFormWithTheSignedInToken_AndItsCancelLinkComesBackToTheList()
        {
            Tap("<StackLayout>", "AAVMC Scholarship");
            var form = Tap("button (Apply)");

            // The token is read inside phone.Run so the container lookup happens on the app side.
            // The form's web view address must carry exactly this token as its query.
            string token = phone.Run(() => SimpleIoc.Default.GetInstance<INetworkClient>().Token);
            Assert.Contains($"web: {app.Api.Url}/scholarshipmobile?token={token} - Scholarship application", form);
            Assert.Contains("== OpportunitiesPage", Tap("link: Cancel"));
        }

        [Fact]
        public void Recipients_FollowTheChosenYearAndSchool()
        {
            // Tapping the banner card goes straight to the scholarship recipients, without a
            // learn-more step.
            var page = Tap("<StackLayout>", "Scholarships are open");
            Assert.Contains("== WinnersScholarshipPage", page);
            // The picker dump lists the selected value and then every item with its index. Both
            // pickers are unlabelled, so a text in the dump is what tells them apart.
            Assert.Contains("picker \"\": 2025   {0) 2025; 1) 2024}", page);
            Assert.Contains("picker \"\": Mountain University   {0) Mountain University; 1) State University College of Veterinary Medicine}", page);

            // Picking index 1 of the picker whose dump shows this text changes the school. The
            // recipient list then holds only that school's entries.
            var school = Pick("State University", 1);
            Assert.Contains("Carla Diaz", school);
            Assert.DoesNotContain("Gina Moore", school);

            // Changing the year reloads the school picker with the schools for that year. Here
            // that is one school, selected at index 0, and its recipients replace the earlier
            // school's.
            var year = Pick("1) 2024", 1);
            Assert.Contains("picker \"\": Lakeside University   {0) Lakeside University}", year);
            Assert.Contains("Hank Wu", year);
            Assert.DoesNotContain("Carla Diaz", year);
        }

        [Fact]
        public void Recipients_AllOfTheSchoolsRecipientsLoad_HoweverMany_InNameOrder()
        {
            // The records go straight into the API's in-memory Store before navigation, so the
            // recipients page loads them with the seeded one.
            var server = app.Api.Services.GetRequiredService<Store>();
            foreach (var name in new[] { "Zoe Ward", "Adam Bell", "Lena Ross", "Omar Khan", "Nina Vogt", "Paul Roy" })
            {
                // Each added record shares kind, type, year and school with the seeded externship
                // recipient, so all of them belong to one group.
                server.Recipients.Add(new RecipientRec { Kind = "externship", Type = "aaep", Year = 2025, SchoolId = 1, Name = name, ImageUrl = "/images/ben.png" });
            }
            Tap("<StackLayout>", "AAEP Externship");
            Tap("button (See recipients)");

            // Single() requires that every recipient lands in one group, and the cast fails if
            // FlowItems holds another item type.
            var group = (ViewModel.OpportunitiesViewModels.WinnersExternshipViewModel.Grouping<string, ExternshipRecipient>)ViewModelLocator.WinnersExternship.FlowItems.Single();
            // The six added names plus the seeded one, seven in all, must come back sorted by name
            // whatever order they were added in.
            Assert.Equal(new[] { "Adam Bell", "Ben Jones", "Lena Ross", "Nina Vogt", "Omar Khan", "Paul Roy", "Zoe Ward" }, group.Select(r => r.Name));
            Assert.Contains("Zoe Ward", phone.Show());
        }



        /// <summary>
        /// Do's "pick" picks item index of the unlabelled picker whose dump contains the shows
        /// text.
        /// </summary>
        private string Pick(string shows, int index) => Do("pick", "picker \"\"", index.ToString(), shows);

    }
}
