using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CymeVel.Api;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.Common;
using CymeVel.Host;
using CymeVel.Tests.Api;
using CymeVel.Tests.Host;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CymeVel.Tests.Jobs.Profile
{
    /// <summary>
    /// The profile jobs as anna does them on the phone: her profile, its update, a new avatar and
    /// the community opt-in. Each test starts the app anew and signs in; the clock steps a second
    /// per command, past the app's debouncer.
    /// </summary>
    public class ProfileTests : IClassFixture<AppFixture>, IDisposable
    {
        private const string Mail = "anna@cymevel.test";

        private readonly AppFixture app;
        private readonly Func<DateTime> clock = SystemTime.Now;
        private int step;
        private Phone phone;

        public ProfileTests(AppFixture app)
        {
            this.app = app;
            SystemTime.Now = () => clock().AddSeconds(step);
            ForgetDebouncedTaps();
        }

        private Store Server => app.Api.Services.GetRequiredService<Store>();

        private UserRec Anna => Server.UserByMail(Mail);

        [Fact]
        public void MyProfile_ShowsTheSignedInMembersProfile()
        {
            var profile = OpenMyProfile();

            Assert.Contains("Anna Smith", profile);
            Assert.Contains($"image: {app.Api.Url}/images/badges/first-course.png", profile);
            Assert.Contains("E-mail\nanna@cymevel.test\nSchool e-mail\nanna.smith@stateu.edu", profile);
            Assert.Contains("Other interests\nEquine\nShelter medicine\nExpertises\nSurgery", profile);
            Assert.Contains("Jobs\nVeterinary assistant at City Animal Clinic, 2023 - Present", profile);
        }

        [Fact]
        public void Update_SavesBasicAdditionalJobsAndPrivacy_AndShowsThemAgain()
        {
            OpenMyProfile();
            Tap("button (Edit)");
            Type("City", "Cleveland");
            Pick("State", "Texas");
            Pick("Expertises", "Dentistry");
            Tap("button (Add)", "", @"picker """": Dentistry .*\n");
            Type("Job title", "Intern");
            Type("Company", "Zoo");
            Pick("Start year", "2024");
            Tap("button (Add job)");
            Tap("switch", "", "Join the community\n");

            var profile = Tap("button (Save)");

            Assert.Contains("== MyProfilePage", profile);
            Assert.Contains("City\nCleveland\nState\nTexas", profile);
            Assert.Contains("Expertises\nSurgery\nDentistry", profile);
            Assert.Contains("Intern at Zoo, 2024 - Present", profile);
            Assert.False(Anna.OptCommunity);
        }

        [Fact]
        public void Avatar_PickedPhotoIsSentAndItsNewAddressShownOnTheProfileAndInTheMenu()
        {
            var photo = Path.Combine(Path.GetTempPath(), $"cymevel-avatar-{Guid.NewGuid():N}.png");
            File.WriteAllBytes(photo, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 });
            try
            {
                OpenMyProfile();
                ((Plugin.Media.MediaImplementation)Plugin.Media.CrossMedia.Current).NextPickPath = photo;
                Tap("button (Edit)");
                Assert.Contains($"image: {photo}", Tap("button (Change photo)"));

                var profile = Tap("button (Save)");

                Assert.Equal("image/png", Server.Avatars[Anna.Id].Type);
                Assert.Equal(File.ReadAllBytes(photo), Server.Avatars[Anna.Id].Content);
                Assert.Contains($"image: {app.Api.Url}/avatars/{Anna.Id}?distinct=", profile);
                Assert.Contains($"image: {app.Api.Url}/avatars/{Anna.Id}?distinct=", Tap("button (Back)"));
            }
            finally
            {
                ((Plugin.Media.MediaImplementation)Plugin.Media.CrossMedia.Current).NextPickPath = null;
                File.Delete(photo);
            }
        }

        [Theory]
        [InlineData("ok", true)]
        [InlineData("cancel", false)]
        public void CommunityOptIn_AMemberWhoNeverAnsweredIsAsked_AndEitherAnswerIsStored(string answer, bool joined)
        {
            Anna.OptCommunityAnswered = null;

            Assert.Contains("-- dialog: Update your profile", SignIn());
            phone.Execute(answer);

            Assert.Equal((joined, true), (Anna.OptCommunity, Anna.OptCommunityAnswered));
            Assert.DoesNotContain("-- dialog", SignIn());
        }

        [Theory]
        [InlineData("First name", "", "Please enter first name.")]
        [InlineData("E-mail", "anna@cymevel", "Invalid email address. Please enter your email address in the format: example@email.com.")]
        [InlineData("E-mail", "ben@cymevel.test", "An account with this email address already exists")]
        [InlineData("New password", "secret99", "Please enter current password.")]
        public void Update_ABadFieldShowsItsMessage_AndNothingIsSaved(string field, string value, string message)
        {
            OpenMyProfile();
            var before = (Anna.City, Anna.FirstName, Anna.Email);
            Tap("button (Edit)");
            Type("City", "Akron");
            // Touching the e-mail entry warns first that the login e-mail changes; the warning is dismissed.
            Assert.Equal(field == "E-mail", Type(field, value).Contains("This change will update your login email."));
            phone.Execute("ok");

            var screen = Tap("button (Save)");

            Assert.Contains($"{message}\n", screen);
            Assert.Contains("-- dialog: \n   Please correct highlighted errors.", screen);
            Assert.Equal(before, (Anna.City, Anna.FirstName, Anna.Email));
        }

        [Theory]
        [InlineData("cymevel123", "== MyProfilePage", "secret99")]
        [InlineData("wrong-one", "-- dialog: \n   The current password is incorrect", ApiFixture.Password)]
        public void Update_APasswordChangeIsStoredOnlyWithTheRightCurrentPassword(string current, string shown, string password)
        {
            OpenMyProfile();
            Tap("button (Edit)");
            Type("Current password", current);
            Type("New password", "secret99");
            Type("Confirm password", "secret99");

            Assert.Contains(shown, Tap("button (Save)"));
            Assert.Equal(password, Anna.Password);
        }

        [Fact]
        public void Update_AJobEndingBeforeItStarts_IsNotAdded()
        {
            OpenMyProfile();
            Tap("button (Edit)");
            Type("Job title", "Locum");
            Type("Company", "Farm");
            Pick("Start year", "2024");
            Pick("End year", "2020");

            var screen = Tap("button (Add job)");

            Assert.Contains("End date cannot be earlier than start date.", screen);
            Assert.DoesNotContain("Locum at Farm", screen);
        }

        public void Dispose()
        {
            SystemTime.Now = clock;
            ForgetDebouncedTaps();
            Anna.Password = ApiFixture.Password;
        }

        /// <summary>
        /// The debouncer keeps the (stepped) time of each tap for the whole process; forgetting them
        /// keeps one test's clock from holding back the taps of the next.
        /// </summary>
        private static void ForgetDebouncedTaps() =>
            ((Dictionary<string, DateTime>)typeof(EventDebouncer).GetField("LastRuns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

        private string SignIn()
        {
            BaseAPIService.Url = app.Api.Url;
            File.Delete(PropertiesStore.FilePath);
            SimpleIoc.Default.Reset();
            phone = new Phone();
            phone.Start();
            Tap("button (Log in)");
            Type("E-mail", Mail);
            Type("Password", ApiFixture.Password);
            return Tap("button (Log in)");
        }

        private string OpenMyProfile()
        {
            Assert.Contains("== MainPage", SignIn());
            Tap("button (Menu)");
            return Tap("button (My profile)");
        }

        private string Tap(string element, string shows = "", string after = "") => Do("tap", after + @"\[(\d+)\] " + Regex.Escape(element) + @"[^\[]*?" + Regex.Escape(shows), null);

        /// <summary>Types into the entry that the label names (or whose placeholder it is).</summary>
        private string Type(string label, string text) =>
            Do("type", $@"(?:{Regex.Escape(label)}\n\[(\d+)\] entry|\[(\d+)\] entry ""{Regex.Escape(label)}"")", text);

        /// <summary>Picks the item in the picker under the label.</summary>
        private string Pick(string label, string item)
        {
            var picker = Regex.Escape(label) + @"\n\[(\d+)\] picker";
            var index = Regex.Match(phone.Show(), picker + @".*?(\d+)\) " + Regex.Escape(item) + "[;}]").Groups[2].Value;
            return Do("pick", picker, index);
        }

        /// <summary>Finds the numbered element by the pattern (its number is the first group that matched) and acts on it.</summary>
        private string Do(string verb, string pattern, string text)
        {
            string screen = phone.Show();
            var match = Regex.Match(screen, pattern);
            var number = match.Groups.Cast<Group>().Skip(1).FirstOrDefault(g => g.Success);
            Assert.True(number != null, $"no {pattern} on{Environment.NewLine}{screen}");
            step++;
            return phone.Execute($"{verb} {number.Value} {text}".TrimEnd());
        }
    }
}
