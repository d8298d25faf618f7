using System.Collections.Generic;
using System.Net;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.Models.API.Profile.Input;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.NetworkingService;
using CymeVel.NetworkingService.Exceptions;
using Xunit;
using Input = CymeVel.BusinessLogic.Models.API.Profile.Input;

namespace CymeVel.Tests.Api
{
    [Collection(ApiFixture.Collection)]
    public class AccountApiTests : IClassFixture<ApiFixture>
    {
        private readonly ApiFixture api;

        public AccountApiTests(ApiFixture api)
        {
            this.api = api;
        }

        [Fact]
        public void Login_RefreshToken_Logout_CarryTheSession()
        {
            var client = new NetworkClient();
            var account = new AccountService(client, new ChatHubService());

            Assert.Equal("The user name or password is incorrect.", account.Login("anna@cymevel.test", "wrong").Message);
            var login = account.Login("anna@cymevel.test", ApiFixture.Password);
            Assert.Equal(login.AccessToken, client.Token);
            Assert.True(client.IsUserLogged);

            var refreshed = account.RefreshToken(client.Token);
            Assert.True(refreshed.Succeeded);
            Assert.Equal(refreshed.Token, client.Token);
            Assert.False(account.RefreshToken(login.AccessToken).Succeeded);

            account.Logout();
            Assert.Null(client.Token);
            var ex = Assert.Throws<NetworkClientException>(() => new ProfileService(new NetworkClient { Token = refreshed.Token }).GetProfile());
            Assert.Equal(HttpStatusCode.Unauthorized, ex.StatusCode);
        }

        [Fact]
        public void Register_ThenSignIn_ThenUpdate_ChangesTheProfile()
        {
            var profiles = new ProfileService(new NetworkClient());
            const string mail = "gail@cymevel.test";
            Assert.True(profiles.BeginCreate(new BasicProfile { Mail = mail, MailConfirmation = mail, SchoolId = 1, EducationalLevelId = 1, SchoolName = "" }).Status);
            var create = new ProfileCreate
            {
                Mail = mail,
                FirstName = "Gail",
                LastName = "Young",
                BasicInfo = new Input.BasicInfo { SchoolId = 1, EducationalLevel = 1, GraduationYear = 2028, SchoolName = "" },
                PrivacyInfo = new PrivacyInfo { CurrentPassword = "secret12", ConfirmedPassword = "secret12", OptCommunity = true },
                AdditionalInfo = new Input.AdditionalInfo { PrimaryInterest = "equine", OtherInterests = new List<string> { "shelter" } }
            };
            Assert.True(profiles.CreateProfile(create).Status);
            var again = profiles.CreateProfile(create);
            Assert.False(again.Status);
            Assert.Contains("Email", again.Errors.Keys);

            var client = new NetworkClient();
            new AccountService(client, new ChatHubService()).Login(mail, "secret12");
            var mine = new ProfileService(client);
            var profile = mine.GetProfile();
            Assert.Equal("Gail", profile.FirstName);
            Assert.Equal("Equine", profile.AdditionalInfo.PrimaryInterest);
            Assert.Equal("State University College of Veterinary Medicine", profile.BasicInfo.School);

            var info = mine.UpdateAdditionalInfo(profile.Id, new Input.AdditionalInfo
            {
                PrimaryInterest = "small-animal",
                OtherInterests = new List<string>(),
                Expertises = new List<string> { "surgery" },
                Organizations = new List<int> { 2 }
            });
            Assert.True(info.Status);
            profile = mine.GetProfile();
            Assert.Equal(new[] { "Surgery" }, profile.AdditionalInfo.Expertises);
            Assert.Equal(new[] { "AAEP" }, profile.AdditionalInfo.Organizations);
            Assert.False(mine.GetTermsOfUseIsValidInfo());
            mine.UpdateTermsOfUse(true);
            Assert.True(mine.GetTermsOfUseIsValidInfo());
        }
    }
}
