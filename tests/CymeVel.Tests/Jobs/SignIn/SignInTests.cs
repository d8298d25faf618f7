using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CymeVel.Api;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Host;
using CymeVel.NetworkingService.Interfaces;
using CymeVel.Services.Interfaces;
using CymeVel.Tests.Api;
using CymeVel.Tests.Host;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CymeVel.Tests.Jobs.SignIn
{
    /// <summary>
    /// The sign-in jobs as a user runs them on the phone. Each test starts the app anew (as the
    /// phone does at launch) on the fixture's API; "the next start" starts it again on the same
    /// saved settings. Commands come at least 600 ms apart, past the app's debouncer (500 ms).
    /// </summary>
    public class SignInTests : IClassFixture<AppFixture>, IDisposable
    {
        private const string Unreachable = "http://127.0.0.1:9";

        private readonly AppFixture app;
        private static DateTime lastCommand;
        private Phone phone;

        public SignInTests(AppFixture app)
        {
            this.app = app;
            BaseAPIService.Url = app.Api.Url;
            File.Delete(PropertiesStore.FilePath);
            Start();
        }

        [Fact]
        public void PreLogin_TheHiddenAddressField_PointsTheServicesAtTheTypedServer()
        {
            BaseAPIService.Url = Unreachable;
            Start();
            for (int i = 0; i < 5; i++)
            {
                Tap("<Label> CymeVel");
            }

            Type("entry \"API address\"", app.Api.Url);
            Assert.Contains("== LoginPage", Tap("button (Log in)"));
        }

        [Fact]
        public void Login_SeededMember_KeepsTheSessionAndItsExpiry_ConnectsTheHub_AndOpensMain()
        {
            Assert.Contains("== MainPage", SignIn("carla@cymevel.test"));

            var client = Get<INetworkClient>();
            Assert.Equal(client.Token, phone.Run(() => Get<ISettingsService>().Token));
            Assert.Equal(Guid.Parse("6f1c2b9e-1d2a-4c1e-9b7a-0a1b2c3d4e03"), phone.Run(() => Get<ISettingsService>().UserId));
            Assert.InRange((client.ExpirationDate - SystemTime.Current).Value.TotalSeconds, Store.TokenLifetimeSeconds - 60, Store.TokenLifetimeSeconds);
            Assert.True(HubHears(3, 10));
        }

        [Theory]
        [InlineData("wrong", "The user name or password is incorrect.")]
        [InlineData("", "Please enter a password.")]
        public void Login_Refused_ShowsWhyAndKeepsNoSession(string password, string message)
        {
            Tap("button (Log in)");
            Type("entry \"E-mail\"", "anna@cymevel.test");
            Type("entry \"Password\"", password);

            var screen = Tap("button (Log in)");

            Assert.Contains("== LoginPage", screen);
            Assert.Contains(message, screen);
            Assert.True(string.IsNullOrEmpty(phone.Run(() => Get<ISettingsService>().Token)));
        }

        [Fact]
        public void LoginUmm_UniversityAccount_GoesOnToRegistrationWithWhatItGot()
        {
            // Registration opens the page so when the school needs its university sign-in.
            phone.Run(() => { Get<INavigationService>().NavigateTo(AppPages.LoginUmmPage, "frank@umm.test"); return true; });
            Type("entry \"Password\"", "umm12345");

            var screen = Tap("button (Log in)");

            Assert.Contains("== RegisterUmmPage", screen);
            Assert.Contains("Frank", screen);
            Assert.Contains("Miller", screen);
        }

        [Theory]
        [InlineData("anna@cymevel.test", "-- toast: Please check your e-mail to reset your password.", "== PreLoginPage")]
        [InlineData("anna@cymevel", "Invalid email address.", "== ResetPasswordPage")]
        public void ResetPassword_SendsOnlyAValidAddress(string mail, string shown, string page)
        {
            Tap("button (Log in)");
            Tap("button (Forgot password?)");
            Type("entry \"E-mail\"", mail);

            var screen = Tap("button (Reset password)");

            Assert.Contains(shown, screen);
            Assert.Contains(page, screen);
            Assert.DoesNotContain("-- dialog", screen);
        }

        [Fact]
        public void TermsOfUse_NotYetAccepted_ShowsTheTextAndAcceptingIsStored()
        {
            var terms = SignIn("david@cymevel.test");
            Assert.Contains("== TermsOfUsePage", terms);
            Assert.Contains("web: By using CymeVel you agree", terms);

            Assert.Contains("== MainPage", Tap("button (Accept)"));
            Assert.True(new ProfileService(app.Api.SignIn("david@cymevel.test")).GetTermsOfUseIsValidInfo());
        }

        [Fact]
        public void Logout_EndsTheSession_AndTheNextStartAsksToSignIn()
        {
            SignIn("anna@cymevel.test");
            string token = phone.Run(() => Get<ISettingsService>().Token);
            Tap("button (Menu)");

            Assert.Contains("== PreLoginPage", Tap("button (Log out)"));
            Assert.Equal("", phone.Run(() => Get<ISettingsService>().Token));
            Assert.Equal(Guid.Empty, phone.Run(() => Get<ISettingsService>().UserId));
            Assert.Null(Server.UserByToken(token));
            Assert.False(HubHears(1, 2));

            Start();
            Assert.Contains("== LoginPage", Tap("button (Log in)"));
        }

        [Fact]
        public void NextStart_ValidSavedToken_IsRefreshedAndSkipsTheLogin()
        {
            SignIn("anna@cymevel.test");
            string token = phone.Run(() => Get<ISettingsService>().Token);

            Start();

            Assert.Contains("== MainPage", Tap("button (Log in)"));
            string refreshed = phone.Run(() => Get<ISettingsService>().Token);
            Assert.NotEqual(token, refreshed);
            Assert.Equal(refreshed, Get<INetworkClient>().Token);
        }

        [Fact]
        public void NextStart_SavedTokenPastItsExpiry_IsRefusedAndForgotten()
        {
            SignIn("ben@cymevel.test");
            Server.Tokens[phone.Run(() => Get<ISettingsService>().Token)].Expires = DateTime.UtcNow.AddSeconds(-1);

            Start();

            Assert.Contains("== LoginPage", Tap("button (Log in)"));
            Assert.Equal("", phone.Run(() => Get<ISettingsService>().Token));
        }

        [Fact]
        public void NextStart_RefreshCannotReachTheServer_StaysAndKeepsTheSavedToken()
        {
            SignIn("anna@cymevel.test");
            string token = phone.Run(() => Get<ISettingsService>().Token);
            BaseAPIService.Url = Unreachable;

            Start();

            var screen = Tap("button (Log in)");
            Assert.Contains("== PreLoginPage", screen);
            Assert.Contains("Please check your internet connection.", screen);
            Assert.Equal(token, phone.Run(() => Get<ISettingsService>().Token));
        }

        public void Dispose()
        {
            BaseAPIService.Url = app.Api.Url;
        }

        private Store Server => app.Api.Services.GetRequiredService<Store>();

        private static T Get<T>() where T : class => SimpleIoc.Default.GetInstance<T>();

        /// <summary>Starts the app anew on the settings saved so far, as the phone does at launch.</summary>
        private void Start()
        {
            SimpleIoc.Default.Reset();
            phone = new Phone();
            phone.Start();
        }

        private string SignIn(string mail)
        {
            Tap("button (Log in)");
            Type("entry \"E-mail\"", mail);
            Type("entry \"Password\"", ApiFixture.Password);
            return Tap("button (Log in)");
        }

        private string Tap(string element) => Do("tap", element, null);

        private string Type(string entry, string text) => Do("type", entry, text);

        /// <summary>Finds the numbered element on the screen by what it shows and acts on it.</summary>
        private string Do(string verb, string element, string text)
        {
            string screen = phone.Show();
            var number = Regex.Match(screen, @"\[(\d+)\] " + Regex.Escape(element));
            Assert.True(number.Success, $"no {element} on{Environment.NewLine}{screen}");
            var wait = lastCommand.AddMilliseconds(600) - DateTime.UtcNow;
            Thread.Sleep(wait > TimeSpan.Zero ? wait : TimeSpan.Zero);
            lastCommand = DateTime.UtcNow;
            return phone.Execute($"{verb} {number.Groups[1].Value} {text}");
        }

        /// <summary>
        /// True when the app's own hub gets the notification the server sends the member with this
        /// id when another member invites them (asked up to `seconds` times, once a second). Only
        /// this listener hears meanwhile: the view models' listeners (of this app and the apps
        /// started before) ask the server in turn, and one failing would stop the rest.
        /// </summary>
        private bool HubHears(int memberId, int seconds)
        {
            var hub = Get<IChatHubService>();
            var listeners = typeof(ChatHubService).GetField(nameof(ChatHubService.CheckoutNotifications), BindingFlags.NonPublic | BindingFlags.Static);
            var appListeners = listeners.GetValue(null);
            using var heard = new ManualResetEventSlim();
            listeners.SetValue(null, (EventHandler)((sender, e) =>
            {
                if (sender == hub)
                {
                    heard.Set();
                }
            }));
            try
            {
                var community = new CommunityService(app.Api.SignIn("ben@cymevel.test"));
                for (int i = 0; i < seconds && !heard.IsSet; i++)
                {
                    community.Connect(new ApiSendInvitationToUserRequest { UserId = memberId });
                    heard.Wait(TimeSpan.FromSeconds(1));
                }

                return heard.IsSet;
            }
            finally
            {
                listeners.SetValue(null, appListeners);
            }
        }
    }
}
