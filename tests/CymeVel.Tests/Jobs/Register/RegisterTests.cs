/*
 * Tests registration from the pre-login page. The constructor only starts the app, and each test
 * taps Register and fills the forms through StepOne and StepTwo. Results are checked in the dump,
 * in the navigation stack through Stack, in the profile read from IProfileService inside
 * phone.Run, and in the API's user records. Graduation years are set relative to the current year,
 * so the level rules give the same result on any day.
 */
using System;
using System.Linq;
using CymeVel.Api;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Tests.Host;
using GalaSoft.MvvmLight.Ioc;
using Xunit;

namespace CymeVel.Tests.Jobs.Register
{
    /// <summary>
    /// The registration jobs as a user runs them on the phone, from the pre-login page's Register.
    /// Each test starts the app anew on the fixture's API; the clock steps a second per command,
    /// past the app's debouncer.
    /// </summary>
    public class RegisterTests : PhoneTest
    {
        /// <summary>
        /// Read when the class is first used. Year - 1 is a past graduation year and Year + 1 or +
        /// 2 a future one.
        /// </summary>
        private static readonly int Year = DateTime.Now.Year;

        public RegisterTests(AppFixture app) : base(app)
        {
            Start();
        }

        [Fact]
        public void TwoSteps_PickersFromTheServer_CreateTheProfile_AndTheNewMemberIsSignedIn()
        {
            StepOne("ivy@cymevel.test", "ivy@cymevel.test", "ivy@school.edu", "Other", "Valley Vet School");
            var two = Tap("button (Next)");
            Assert.Contains("== RegisterStepTwoPage", two);
            // The educational-level picker loaded from the server ends with Other at index 3.
            Assert.Contains("3) Other}", two);

            // A past year fits the Veterinarian level that StepOne picks by default.
            StepTwo((Year - 1).ToString());
            Pick("Primary interest", "Other");
            // Choosing Other as primary interest adds a second picker for the other interest,
            // which is what gets stored.
            Pick("picker \"Other primary interest\"", "Exotics");
            Tap("check [ ]", "\nShelter medicine\n");
            var terms = Tap("button (Register)");

            Assert.Contains("== TermsOfUsePage", terms);
            Assert.Contains("-- toast: User created.", terms);
            // After Register the step pages are gone and Terms of use sits on top of the pre-login
            // page.
            Assert.Equal("PreLoginPage TermsOfUsePage", Stack());
            var me = phone.Run(() => SimpleIoc.Default.GetInstance<IProfileService>().GetProfile());
            Assert.Equal(new object[] { "Ivy", "Valley Vet School", "ivy@school.edu", "Veterinarian", Year - 1, "Exotics", "Shelter medicine" },
                new object[] { me.FirstName, me.BasicInfo.School, me.BasicInfo.SchoolMail, me.BasicInfo.EducationalLevel, me.BasicInfo.GraduationYear, me.AdditionalInfo.PrimaryInterest, me.AdditionalInfo.OtherInterests.Single() });
            // The privacy choices start as the server's default settings.
            Assert.Equal(new[] { false, true, true, true, false },
                new[] { me.PrivacyInfo.AllowOthersToMail, me.PrivacyInfo.RequestorOptCommunity, me.PrivacyInfo.AllowSeeFriends, me.PrivacyInfo.AllowMailsFromCymeVel, me.PrivacyInfo.AllowMailsFromObdarel });
        }

        [Fact]
        public void Umm_UniversityAddress_CompletesTheProfileFromTheUniversityData()
        {
            // The university account's graduation is set two years ahead. The created profile must
            // take this year from the university data.
            Server.UmmAccounts.Single().Graduation = Year + 2;
            StepOne("frank@umm.test", "frank@umm.test", "", "Partner Medical University", level: "Veterinary Student");
            // A university address sends step one to the university login page instead of step
            // two.
            Assert.Contains("== LoginUmmPage", Tap("button (Next)"));
            Type("entry \"Password\"", "umm12345");
            Tap("button (Log in)");

            // Register follows the university login directly, without step two's fields.
            var terms = Tap("button (Register)");

            Assert.Contains("== TermsOfUsePage", terms);
            var me = phone.Run(() => SimpleIoc.Default.GetInstance<IProfileService>().GetProfile());
            // The full name, level, year, interests and both privacy flags must all come from the
            // university data.
            Assert.Equal(new object[] { "Frank Miller", "Veterinary Student", Year + 2, "Small animal", "Public health", true, true },
                new object[] { me.FullName, me.BasicInfo.EducationalLevel, me.BasicInfo.GraduationYear, me.AdditionalInfo.PrimaryInterest, me.AdditionalInfo.OtherInterests.Single(), me.PrivacyInfo.AllowOthersToMail, me.PrivacyInfo.RequestorOptCommunity });
        }

        [Theory]
        [InlineData("button (I already have an account)", "PreLoginPage LoginPage")]
        [InlineData("button (Back)", "PreLoginPage")]
        public void StepOne_GoToLoginPage_AndGoToPreLogin_LeadWhereTheySay(string button, string stack)
        {
            // Register on the pre-login page opens step one, where the two buttons under test sit.
            Tap("button (Register)");

            Tap(button);

            Assert.Equal(stack, Stack());
        }

        [Theory]
        [InlineData("hugo@cymevel.test", "hugo@cymevel.tes", "", "Mountain University", null, "Please correct highlighted errors.")]
        [InlineData("anna@cymevel.test", "anna@cymevel.test", "", "Mountain University", null, "An account with this email address already exists")]
        public void StepOne_WrongInput_IsRefusedWithItsMessage(string mail, string confirm, string eduMail, string school, string otherSchool, string message)
        {
            StepOne(mail, confirm, eduMail, school, otherSchool);

            var screen = Tap("button (Next)");

            Assert.Contains("== RegisterStepOnePage", screen);
            // The dialog dump puts the message on its own indented line after a newline.
            Assert.Contains($"-- dialog: {Environment.NewLine}   {message}", screen);
        }

        [Fact]
        public void StepOne_OtherSchoolLeftEmpty_IsRefused_UntilARegularSchoolIsPicked()
        {
            // Other as school with no school name must be refused.
            StepOne("hugo@cymevel.test", "hugo@cymevel.test", "", "Other");
            Assert.Contains("Please enter your school name.", Tap("button (Next)"));
            // Dismisses the dialog so the page can be used again.
            phone.Execute("ok");

            // Switching to a listed school drops the need for a school name, and Next goes
            // through.
            Pick("School", "Mountain University");

            Assert.Contains("== RegisterStepTwoPage", Tap("button (Next)"));
        }

        [Fact]
        public void StepTwo_GraduationYearNotFittingTheLevel_IsRefusedWithItsMessage()
        {
            StepOne("hugo@cymevel.test", "hugo@cymevel.test", "", "Mountain University");
            Tap("button (Next)");
            // A future year with the default Veterinarian level breaks the graduation rule.
            StepTwo((Year + 1).ToString());

            var screen = Tap("button (Register)");

            Assert.Contains("A graduate's graduation year cannot be in the future", screen);
            Assert.Contains("Please correct highlighted errors.", screen);
            // No account must exist for the address after the refusal.
            Assert.Null(Server.UserByMail("hugo@cymevel.test"));
        }

        [Fact]
        public void StepTwo_AddressTakenMeanwhile_CreateIsRefusedWithItsMessage()
        {
            // The student level makes a future graduation year valid, so only the address check
            // can refuse.
            StepOne("jack@cymevel.test", "jack@cymevel.test", "", "Mountain University", level: "Veterinary Student");
            Tap("button (Next)");
            StepTwo((Year + 1).ToString());
            // The account is added after step one's check has passed, so only the create request
            // can catch the taken address.
            Server.Users.Add(new UserRec { Id = 99, Email = "jack@cymevel.test" });

            var screen = Tap("button (Register)");

            Assert.Contains("== RegisterStepTwoPage", screen);
            Assert.Contains($"-- dialog: {Environment.NewLine}   An account with this email address already exists", screen);
        }

        /// <summary>
        /// Level defaults to Veterinarian. The school name is typed only when otherSchool is given,
        /// since that field is used with Other.
        /// </summary>
        private void StepOne(string mail, string confirm, string eduMail, string school, string otherSchool = null, string level = "Veterinarian")
        {
            Tap("button (Register)");
            Type("E-mail", mail);
            Type("Confirm e-mail", confirm);
            Type("School e-mail", eduMail);
            Pick("Educational level", level);
            Pick("School", school);
            if (otherSchool != null)
            {
                Type("entry \"School name\"", otherSchool);
            }
        }

        /// <summary>
        /// Fixed names and a matching password pair, so only the year varies between tests.
        /// </summary>
        private void StepTwo(string year)
        {
            Type("First name", "Ivy");
            Type("Last name", "Young");
            Type("Password", "secret12");
            Type("Confirm password", "secret12");
            Pick("Graduation year", year);
            Pick("Primary interest", "Equine");
        }

        /// <summary>The names of the pages on the navigation stack, the root first.</summary>
        private string Stack() => phone.Run(() => string.Join(" ", phone.App.MainPage.Navigation.NavigationStack.Select(p => p.GetType().Name)));
    }
}
