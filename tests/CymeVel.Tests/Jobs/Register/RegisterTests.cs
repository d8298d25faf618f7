using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CymeVel.Api;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Host;
using CymeVel.Tests.Host;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CymeVel.Tests.Jobs.Register
{
    /// <summary>
    /// The registration jobs as a user runs them on the phone, from the pre-login page's Register.
    /// Each test starts the app anew on the fixture's API; the clock steps a second per command,
    /// past the app's debouncer.
    /// </summary>
    public class RegisterTests : IClassFixture<AppFixture>, IDisposable
    {
        private static readonly int Year = DateTime.Now.Year;

        private readonly AppFixture app;
        private readonly Func<DateTime> clock = SystemTime.Now;
        private int step;
        private Phone phone;

        public RegisterTests(AppFixture app)
        {
            this.app = app;
            SystemTime.Now = () => clock().AddSeconds(step);
            BaseAPIService.Url = app.Api.Url;
            File.Delete(PropertiesStore.FilePath);
            SimpleIoc.Default.Reset();
            phone = new Phone();
            phone.Start();
        }

        [Fact]
        public void TwoSteps_PickersFromTheServer_CreateTheProfile_AndTheNewMemberIsSignedIn()
        {
            StepOne("ivy@cymevel.test", "ivy@cymevel.test", "ivy@school.edu", "Other", "Valley Vet School");
            var two = Act("tap", "button (Next)");
            Assert.Contains("== RegisterStepTwoPage", two);
            Assert.Contains("3) Other}", two);

            StepTwo((Year - 1).ToString());
            Pick("Primary interest", "Other");
            Pick("picker \"Other primary interest\"", "Exotics");
            phone.Execute($"tap {Regex.Match(phone.Show(), @"(?m)\[(\d+)\] check \[ \]\r?\nShelter medicine\r?$").Groups[1].Value}");
            var terms = Act("tap", "button (Register)");

            Assert.Contains("== TermsOfUsePage", terms);
            Assert.Contains("-- toast: User created.", terms);
            Assert.Equal("PreLoginPage TermsOfUsePage", phone.Run(() => string.Join(" ", phone.App.MainPage.Navigation.NavigationStack.Select(p => p.GetType().Name))));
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
            Server.UmmAccounts.Single().Graduation = Year + 2;
            StepOne("frank@umm.test", "frank@umm.test", "", "Partner Medical University", level: "Veterinary Student");
            Assert.Contains("== LoginUmmPage", Act("tap", "button (Next)"));
            Act("type", "entry \"Password\"", "umm12345");
            Act("tap", "button (Log in)");

            var terms = Act("tap", "button (Register)");

            Assert.Contains("== TermsOfUsePage", terms);
            var me = phone.Run(() => SimpleIoc.Default.GetInstance<IProfileService>().GetProfile());
            Assert.Equal(new object[] { "Frank Miller", "Veterinary Student", Year + 2, "Small animal", "Public health", true, true },
                new object[] { me.FullName, me.BasicInfo.EducationalLevel, me.BasicInfo.GraduationYear, me.AdditionalInfo.PrimaryInterest, me.AdditionalInfo.OtherInterests.Single(), me.PrivacyInfo.AllowOthersToMail, me.PrivacyInfo.RequestorOptCommunity });
        }

        [Theory]
        [InlineData("button (I already have an account)", "PreLoginPage LoginPage")]
        [InlineData("button (Back)", "PreLoginPage")]
        public void StepOne_GoToLoginPage_AndGoToPreLogin_LeadWhereTheySay(string button, string stack)
        {
            Act("tap", "button (Register)");

            Act("tap", button);

            Assert.Equal(stack, phone.Run(() => string.Join(" ", phone.App.MainPage.Navigation.NavigationStack.Select(p => p.GetType().Name))));
        }

        [Theory]
        [InlineData("hugo@cymevel.test", "hugo@cymevel.tes", "", "Mountain University", null, "Please correct highlighted errors.")]
        [InlineData("anna@cymevel.test", "anna@cymevel.test", "", "Mountain University", null, "An account with this email address already exists")]
        [InlineData("hugo@cymevel.test", "hugo@cymevel.test", "hugo@school.com", "Mountain University", null, "Please enter your school (.edu) email address")]
        [InlineData("hugo@cymevel.test", "hugo@cymevel.test", "", "Other", "AB", "Please enter the name of your school")]
        public void StepOne_WrongInput_IsRefusedWithItsMessage(string mail, string confirm, string eduMail, string school, string otherSchool, string message)
        {
            StepOne(mail, confirm, eduMail, school, otherSchool);

            var screen = Act("tap", "button (Next)");

            Assert.Contains("== RegisterStepOnePage", screen);
            Assert.Contains($"-- dialog: {Environment.NewLine}   {message}", screen);
        }

        [Fact]
        public void StepTwo_GraduationYearNotFittingTheLevel_IsRefusedWithItsMessage()
        {
            StepOne("hugo@cymevel.test", "hugo@cymevel.test", "", "Mountain University");
            Act("tap", "button (Next)");
            StepTwo((Year + 1).ToString());

            var screen = Act("tap", "button (Register)");

            Assert.Contains("A graduate's graduation year cannot be in the future", screen);
            Assert.Contains("Please correct highlighted errors.", screen);
            Assert.Null(Server.UserByMail("hugo@cymevel.test"));
        }

        [Fact]
        public void StepTwo_AddressTakenMeanwhile_CreateIsRefusedWithItsMessage()
        {
            StepOne("jack@cymevel.test", "jack@cymevel.test", "", "Mountain University", level: "Veterinary Student");
            Act("tap", "button (Next)");
            StepTwo((Year + 1).ToString());
            Server.Users.Add(new UserRec { Id = 99, Email = "jack@cymevel.test" });

            var screen = Act("tap", "button (Register)");

            Assert.Contains("== RegisterStepTwoPage", screen);
            Assert.Contains($"-- dialog: {Environment.NewLine}   An account with this email address already exists", screen);
        }

        public void Dispose()
        {
            SystemTime.Now = clock;
        }

        private Store Server => app.Api.Services.GetRequiredService<Store>();

        private void StepOne(string mail, string confirm, string eduMail, string school, string otherSchool = null, string level = "Veterinarian")
        {
            Act("tap", "button (Register)");
            Act("type", "E-mail", mail);
            Act("type", "Confirm e-mail", confirm);
            Act("type", "School e-mail", eduMail);
            Pick("Educational level", level);
            Pick("School", school);
            if (otherSchool != null)
            {
                Act("type", "entry \"School name\"", otherSchool);
            }
        }

        private void StepTwo(string year)
        {
            Act("type", "First name", "Ivy");
            Act("type", "Last name", "Young");
            Act("type", "Password", "secret12");
            Act("type", "Confirm password", "secret12");
            Pick("Graduation year", year);
            Pick("Primary interest", "Equine");
        }

        /// <summary>Picks the item by what it shows from the picker's list.</summary>
        private void Pick(string element, string item)
        {
            var line = Regex.Match(phone.Show(), Pattern(element) + ".*").Value;
            Act("pick", element, Regex.Match(line, $@"(\d+)\) {Regex.Escape(item)}[;}}]").Groups[1].Value);
        }

        private static string Pattern(string element) => $@"(?m)(?:^{Regex.Escape(element)}\r?\n\[(\d+)\]|\[(\d+)\] {Regex.Escape(element)})";

        /// <summary>Acts on the element numbered right under the label, or on the one showing the text.</summary>
        private string Act(string verb, string element, string text = null)
        {
            var screen = phone.Show();
            var found = Regex.Match(screen, Pattern(element));
            Assert.True(found.Success, $"no {element} on{Environment.NewLine}{screen}");
            step++;
            return phone.Execute($"{verb} {found.Groups[1].Value}{found.Groups[2].Value} {text}");
        }
    }
}
