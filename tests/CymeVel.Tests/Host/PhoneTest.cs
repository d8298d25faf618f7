using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CymeVel.Api;
using CymeVel.BusinessLogic.API;
using CymeVel.BusinessLogic.API.Base;
using CymeVel.BusinessLogic.Interfaces;
using CymeVel.Common;
using CymeVel.Host;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace CymeVel.Tests.Host
{
    /// <summary>
    /// A job test as a member runs it on the phone: each test starts the app anew on the fixture's
    /// API and acts on the elements it finds on the screen by what they show. The clock steps a
    /// second per command and never goes back, across all tests, so the app's double-tap guard
    /// lets every command through.
    /// </summary>
    public abstract class PhoneTest : IClassFixture<AppFixture>
    {
        protected static int step;

        protected readonly AppFixture app;
        protected Phone phone;

        protected PhoneTest(AppFixture app)
        {
            this.app = app;
            SystemTime.Now = () => DateTime.Now.AddSeconds(step);
            BaseAPIService.Url = app.Api.Url;
        }

        protected Store Server => app.Api.Services.GetRequiredService<Store>();

        /// <summary>Starts the app anew with no saved settings.</summary>
        protected string Start()
        {
            File.Delete(PropertiesStore.FilePath);
            return Restart();
        }

        /// <summary>
        /// Starts the app anew on the settings saved so far, as a new process would: the earlier app's
        /// hub connection closed, a fresh container, no taps remembered by the double-tap guard, no
        /// listeners of earlier apps on the hub's static events.
        /// </summary>
        protected string Restart()
        {
            if (SimpleIoc.Default.IsRegistered<IChatHubService>())
            {
                SimpleIoc.Default.GetInstance<IChatHubService>().Disconnect();
            }
            SimpleIoc.Default.Reset();
            ((Dictionary<string, DateTime>)typeof(EventDebouncer).GetField("LastRuns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            foreach (var name in new[] { "Message", "CheckoutNotifications" })
            {
                typeof(ChatHubService).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
            phone = new Phone();
            return phone.Start();
        }

        /// <summary>Starts the app and signs in as the seeded member, as far as the main page.</summary>
        protected string SignIn(string mail = "anna@cymevel.test")
        {
            Start();
            var main = LogIn(mail);
            Assert.Contains("== MainPage", main);
            return main;
        }

        /// <summary>Logs in from the start page as the seeded member with this e-mail.</summary>
        protected string LogIn(string mail)
        {
            Tap("button (Log in)");
            Type("entry \"E-mail\"", mail);
            Type("entry \"Password\"", ApiFixture.Password);
            return Tap("button (Log in)");
        }

        /// <summary>Waits until the app's chat hub is connected, as it is a moment after signing in.</summary>
        protected void WaitForHub()
        {
            var hub = SimpleIoc.Default.GetInstance<IChatHubService>();
            var connection = typeof(ChatHubService).GetField("hubConnection", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 100 && (connection.GetValue(hub) as HubConnection)?.State != HubConnectionState.Connected; i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>Shows the screen again until it passes the check (media plays on in real time).</summary>
        protected string ShowWhen(Func<string, bool> check)
        {
            var screen = phone.Show();
            for (int i = 0; i < 50 && !check(screen); i++)
            {
                Thread.Sleep(100);
                screen = phone.Show();
            }
            return screen;
        }

        protected string Tap(string element, string shows = "") => Do("tap", element, null, shows);

        protected string Type(string entry, string text) => Do("type", entry, text);

        /// <summary>Picks the item that shows this text from the picker's list.</summary>
        protected string Pick(string picker, string item)
        {
            string screen = phone.Show();
            var found = Find(screen, picker, "");
            var index = Regex.Match(screen.Substring(found.Index + found.Length), @"^[^\n]*?(\d+)\) " + Regex.Escape(item) + "[;}]").Groups[1].Value;
            return Do("pick", picker, index);
        }

        /// <summary>
        /// Finds the numbered element on the screen by what it is (or by the label on the line above
        /// it) and what it shows (on its line or the lines under it, up to the next number) and acts on it.
        /// </summary>
        protected string Do(string verb, string element, string text, string shows = "")
        {
            var found = Find(phone.Show(), element, shows);
            step++;
            return phone.Execute($"{verb} {found.Groups[1].Value}{found.Groups[2].Value} {text}");
        }

        private static Match Find(string screen, string element, string shows)
        {
            var found = Regex.Match(screen, $@"(?m)(?:\[(\d+)\] {Regex.Escape(element)}|^ *{Regex.Escape(element)}\r?\n *\[(\d+)\] )[^\[]*?{Regex.Escape(shows)}");
            Assert.True(found.Success, $"no {element} on{Environment.NewLine}{screen}");
            return found;
        }
    }
}
