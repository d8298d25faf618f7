/*
 * Tests the profile screens. The helper OpenMyProfile signs in and opens My profile from the menu,
 * then each test edits, saves and checks two things: the rendered dump and the API's stored user
 * record. Anna looks the record up by mail on every read, so asserts made after a save see the
 * server's new state. xUnit builds and disposes one instance per test, so Dispose restores the
 * stored password after every test. A second member, who has not answered the community question,
 * covers the opt-in dialog.
 */
using System;
using System.IO;
using CymeVel.Api;
using CymeVel.Tests.Host;
using Xunit;

namespace CymeVel.Tests.Jobs.Profile
{
    /// <summary>
    /// The profile jobs as anna does them on the phone: her profile, its update, a new avatar; and
    /// the community opt-in, asked of eve, who has not answered it. Each test starts the app anew and signs in; the clock steps a second
    /// per command, past the app's debouncer.
    /// </summary>
    public class ProfileTests : PhoneTest, IDisposable
    {
        private const string Mail = "anna@cymevel.test";

        public ProfileTests(AppFixture app) : base(app)
        {
        }

        /// <summary>
        /// Re-read on each access rather than cached, so a value checked after Save comes from the
        /// server.
        /// </summary>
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
            // Type and Pick fill the editor's fields by label. The fields changed here are in the
            // basic and additional sections, the jobs and the privacy switch, all saved by a
            // single Save.
            Type("City", "Cleveland");
            Pick("State", "Texas");
            Pick("Expertises", "Dentistry");
            Tap("button (Add)", "Surgery");
            Type("Job title", "Intern");
            Type("Company", "Zoo");
            Pick("Start year", "2024");
            Tap("button (Add job)");
            // The stored opt-in ends false after Save, so this tap turns off an opt-in that was
            // set.
            Tap("Join the community");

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
            // A fresh name in the temp folder keeps this file apart from any other run's file.
            var photo = Path.Combine(Path.GetTempPath(), $"cymevel-avatar-{Guid.NewGuid():N}.png");
            // The test compares these bytes one for one with what the server stores.
            File.WriteAllBytes(photo, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 });
            // The finally clears the media plugin's pick path and deletes the file even if an
            // assert fails, so later tests pick no stale photo.
            try
            {
                OpenMyProfile();
                ((Plugin.Media.MediaImplementation)Plugin.Media.CrossMedia.Current).NextPickPath = photo;
                Tap("button (Edit)");
                Assert.Contains($"image: {photo}", Tap("button (Change photo)"));

                var profile = Tap("button (Save)");

                Assert.Equal("image/png", Server.Avatars[Anna.Id].Type);
                Assert.Equal(File.ReadAllBytes(photo), Server.Avatars[Anna.Id].Content);
                // The avatar address carries a distinct query value. Both the profile and the menu
                // reached by Back must show the new address.
                Assert.Contains($"image: {app.Api.Url}/avatars/{Anna.Id}?distinct=", profile);
                Assert.Contains($"image: {app.Api.Url}/avatars/{Anna.Id}?distinct=", Tap("button (Back)"));
            }
            finally
            {
                ((Plugin.Media.MediaImplementation)Plugin.Media.CrossMedia.Current).NextPickPath = null;
                File.Delete(photo);
            }
        }

        [Fact]
        public void CommunityOptIn_AMemberWhoNeverAnsweredIsAsked_AndTheAnswerIsStored()
        {
            // SignIn with a mail address returns the first screen, and for a member who never
            // answered it holds the profile dialog.
            Assert.Contains("-- dialog: Update your profile", SignIn("eve@cymevel.test"));
            phone.Execute("ok");

            var eve = Server.UserByMail("eve@cymevel.test");
            // Both flags must be stored: the answer given and the fact that it was given.
            Assert.Equal((true, true), (eve.OptCommunity, eve.OptCommunityAnswered));
            // Once the answer is stored, signing in again raises no dialog.
            Assert.DoesNotContain("-- dialog", SignIn("eve@cymevel.test"));
        }

        [Theory]
        [InlineData("First name", "", "Please enter first name.")]
        [InlineData("E-mail", "anna@cymevel", "Invalid email address. Please enter your email address in the format: example@email.com.")]
        [InlineData("E-mail", "ben@cymevel.test", "An account with this email address already exists")]
        [InlineData("New password", "secret99", "Please enter current password.")]
        public void Update_ABadFieldShowsItsMessage_AndNothingIsSaved(string field, string value, string message)
        {
            OpenMyProfile();
            // Snapshot of the fields a bad input could touch, compared after the refused save.
            var before = (Anna.City, Anna.FirstName, Anna.Email);
            Tap("button (Edit)");
            // A valid change is made as well. The refused save must not store it either, so
            // nothing is saved in part.
            Type("City", "Akron");
            // Touching the e-mail entry warns first that the login e-mail changes; the warning is dismissed.
            Assert.Equal(field == "E-mail", Type(field, value).Contains("This change will update your login email."));
            phone.Execute("ok");

            var screen = Tap("button (Save)");

            // The trailing newline requires the message as a whole line, not a prefix of a longer
            // one.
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
            // An end year before the start year triggers the date check when Add job is tapped.
            Pick("End year", "2020");

            var screen = Tap("button (Add job)");

            Assert.Contains("End date cannot be earlier than start date.", screen);
            Assert.DoesNotContain("Locum at Farm", screen);
        }

        /// <summary>
        /// Resets the shared record's password, which the password theory may have changed, so
        /// later tests sign in with the fixture password.
        /// </summary>
        public void Dispose()
        {
            Anna.Password = ApiFixture.Password;
        }

        private string OpenMyProfile()
        {
            SignIn();
            Tap("button (Menu)");
            return Tap("button (My profile)");
        }
    }
}
