/*
 * Drives the app's sign-in jobs end to end through the PhoneTest harness. Each test taps and types
 * by screen description, then checks the returned screen text, the settings read through
 * ISettingsService, the INetworkClient state and the fixture's server store. Tests that change
 * BaseAPIService.Url do it before Start or Restart. Settings are always read inside phone.Run, and
 * services come from the shared SimpleIoc container through Get. HubHears probes the chat hub by
 * swapping the hub's static listener field for one probe and restoring it afterward.
 */
using System;
using System.Reflection;
using System.Threading;
using Acr.UserDialogs;
using CymeVel.Api;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Community.Input;
using CymeVel.Common;
using CymeVel.NetworkingService.Interfaces;
using CymeVel.Services.Interfaces;
using CymeVel.Tests.Host;
using CymeVel.ViewModel.LoginViewModels;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xunit;

namespace CymeVel.Tests.Jobs.SignIn
{
    /// <summary>
    /// The sign-in jobs as a user runs them on the phone. Each test starts the app anew (as the
    /// phone does at launch) on the fixture's API; "the next start" starts it again on the same
    /// saved settings. The clock steps a second per command, past the app's debouncer.
    /// </summary>
    public class SignInTests : PhoneTest
    {
        /// <summary>
        /// Used as an API address where the tests expect calls to fail: after Restart with it, the
        /// refresh test below sees the connection-failure message.
        /// </summary>
        private const string Unreachable = "http://127.0.0.1:9";

        public SignInTests(AppFixture app) : base(app)
        {
            // Every test therefore begins from a fresh launch on the fixture's API; a test that
            // needs another address sets it and calls Start again.
            Start();
        }

        [Fact]
        public void PreLogin_TheHiddenAddressField_PointsTheServicesAtTheTypedServer()
        {
            BaseAPIService.Url = Unreachable;
            // Start runs again so the launch happens with the unreachable address set.
            Start();
            // Five taps on the title label are the count this test uses to reveal the hidden
            // address field.
            for (int i = 0; i < 5; i++)
            {
                Tap("<Label> CymeVel");
            }

            Type("entry \"API address\"", app.Api.Url);
            // Reaching LoginPage after typing the fixture's address shows the services now use the
            // typed server.
            Assert.Contains("== LoginPage", Tap("button (Log in)"));
        }

        [Fact]
        public void Login_SeededMember_KeepsTheSessionAndItsExpiry_ConnectsTheHub_AndOpensMain()
        {
            Assert.Contains("== MainPage", SignIn("carla@cymevel.test"));

            var client = Get<INetworkClient>();
            // The client's in-memory token must equal the one persisted in settings.
            Assert.Equal(client.Token, phone.Run(() => Get<ISettingsService>().Token));
            Assert.Equal(Guid.Parse("6f1c2b9e-1d2a-4c1e-9b7a-0a1b2c3d4e03"), phone.Run(() => Get<ISettingsService>().UserId));
            // A one-minute window below the store's lifetime is accepted; with a lifetime of 3600
            // that is 3540 to 3600 seconds left. A null expiry makes .Value throw and fails the
            // test.
            Assert.InRange((client.ExpirationDate - SystemTime.Current).Value.TotalSeconds, Store.TokenLifetimeSeconds - 60, Store.TokenLifetimeSeconds);
            // After login the hub must hear an invitation to member 3 within up to 10 one-second
            // tries.
            Assert.True(HubHears(3, 10));
        }

        [Theory]
        [InlineData("wrong", "The user name or password is incorrect.")]
        [InlineData("", "Please enter a password.")]
        public void Login_Refused_ShowsWhyAndKeepsNoSession(string password, string message)
        {
            // The first tap leads from the pre-login screen to the login form; the tap below
            // submits it.
            Tap("button (Log in)");
            Type("entry \"E-mail\"", "anna@cymevel.test");
            Type("entry \"Password\"", password);

            var screen = Tap("button (Log in)");

            Assert.Contains("== LoginPage", screen);
            Assert.Contains(message, screen);
            // Either null or empty counts as no saved session.
            Assert.True(string.IsNullOrEmpty(phone.Run(() => Get<ISettingsService>().Token)));
        }

        /// <summary>
        /// An address without a top-level domain is rejected on the page; either way no dialog may
        /// appear.
        /// </summary>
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
            var terms = LogIn("david@cymevel.test");
            Assert.Contains("== TermsOfUsePage", terms);
            Assert.Contains("web: By using CymeVel you agree", terms);

            Assert.Contains("== MainPage", Tap("button (Accept)"));
            // Acceptance is checked on the server through a fresh ProfileService signed in as the
            // same member, not from the app's own state.
            Assert.True(new ProfileService(app.Api.SignIn("david@cymevel.test")).GetTermsOfUseIsValidInfo());
        }

        [Fact]
        public void TermsOfUse_TheLoadedTextReachesTheWebViewOnTheMainThread()
        {
            LogIn("david@cymevel.test");
            bool offMainThread = false;
            // A second TermsOfUseViewModel is built on the phone thread; `|=` keeps one off-thread
            // PropertyChanged from being masked by later on-thread ones.
            var terms = phone.Run(() =>
            {
                var model = new TermsOfUseViewModel(Get<INavigationService>(), Get<IUserDialogs>(), Get<IProfileService>(), Get<ITranslationService>());
                model.PropertyChanged += (sender, e) => offMainThread |= Device.IsInvokeRequired;
                return model;
            });

            phone.Show();

            Assert.StartsWith("By using CymeVel", terms.Html.Html);
            Assert.False(offMainThread);
        }

        [Fact]
        public void Logout_EndsTheSession_AndTheNextStartAsksToSignIn()
        {
            SignIn("anna@cymevel.test");
            string token = phone.Run(() => Get<ISettingsService>().Token);
            Tap("button (Menu)");

            Assert.Contains("== PreLoginPage", Tap("button (Log out)"));
            // Logout leaves an empty string, not null, as the saved token, and Guid.Empty as the
            // user id.
            Assert.Equal("", phone.Run(() => Get<ISettingsService>().Token));
            Assert.Equal(Guid.Empty, phone.Run(() => Get<ISettingsService>().UserId));
            // The server must also have dropped the token, and the hub must stop hearing within
            // two tries.
            Assert.Null(Server.UserByToken(token));
            Assert.False(HubHears(1, 2));

            // The next start reads the cleared settings, so Log in leads to the login form.
            Restart();
            Assert.Contains("== LoginPage", Tap("button (Log in)"));
        }

        [Fact]
        public void NextStart_ValidSavedToken_IsRefreshedAndSkipsTheLogin()
        {
            SignIn("anna@cymevel.test");
            string token = phone.Run(() => Get<ISettingsService>().Token);

            Restart();

            Assert.Contains("== MainPage", Tap("button (Log in)"));
            string refreshed = phone.Run(() => Get<ISettingsService>().Token);
            // The refresh must replace the token, and the client must use the new one.
            Assert.NotEqual(token, refreshed);
            Assert.Equal(refreshed, Get<INetworkClient>().Token);
        }

        [Fact]
        public void NextStart_SavedTokenPastItsExpiry_IsRefusedAndForgotten()
        {
            SignIn("ben@cymevel.test");
            // The server's record of the saved token is set to have expired a second ago, so the
            // next start's refresh is refused and the app clears the token.
            Server.Tokens[phone.Run(() => Get<ISettingsService>().Token)].Expires = DateTime.UtcNow.AddSeconds(-1);

            Restart();

            Assert.Contains("== LoginPage", Tap("button (Log in)"));
            Assert.Equal("", phone.Run(() => Get<ISettingsService>().Token));
        }

        [Fact]
        public void NextStart_RefreshCannotReachTheServer_StaysAndKeepsTheSavedToken()
        {
            SignIn("anna@cymevel.test");
            string token = phone.Run(() => Get<ISettingsService>().Token);
            // With the services pointed at an address that cannot be reached, the refresh fails on
            // connection rather than being refused, and the saved token must survive.
            BaseAPIService.Url = Unreachable;

            Restart();

            var screen = Tap("button (Log in)");
            Assert.Contains("== PreLoginPage", screen);
            Assert.Contains("Please check your internet connection.", screen);
            Assert.Equal(token, phone.Run(() => Get<ISettingsService>().Token));
        }

        /// <summary>
        /// Resolves from SimpleIoc.Default, the container the app registered its services in.
        /// </summary>
        private static T Get<T>() where T : class => SimpleIoc.Default.GetInstance<T>();

        /// <summary>
        /// True when the app's own hub gets the notification the server sends the member with this
        /// id when another member invites them (asked up to `seconds` times, once a second). Only
        /// this listener hears meanwhile: the view models' listeners (of this app and the apps
        /// started before) ask the server in turn, and one failing would stop the rest.
        /// </summary>
        private bool HubHears(int memberId, int seconds)
        {
            var hub = Get<IChatHubService>();
            // Reflection reads the private static field behind
            // ChatHubService.CheckoutNotifications; GetValue(null) keeps the app's current
            // delegate for restoring.
            var listeners = typeof(ChatHubService).GetField(nameof(ChatHubService.CheckoutNotifications), BindingFlags.NonPublic | BindingFlags.Static);
            var appListeners = listeners.GetValue(null);
            using var heard = new ManualResetEventSlim();
            // Replacing the whole delegate with one handler leaves only this probe listening, and
            // it reacts only when the sender is this app's hub instance.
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
                // Each round sends one invitation as ben and waits up to a second; with seconds =
                // 10 at most ten invitations go out, fewer once one is heard.
                for (int i = 0; i < seconds && !heard.IsSet; i++)
                {
                    community.Connect(new ApiSendInvitationToUserRequest { UserId = memberId });
                    heard.Wait(TimeSpan.FromSeconds(1));
                }

                return heard.IsSet;
            }
            finally
            {
                // Restores the saved listeners even when the probe throws, so they are back for
                // later tests.
                listeners.SetValue(null, appListeners);
            }
        }
    }
}
