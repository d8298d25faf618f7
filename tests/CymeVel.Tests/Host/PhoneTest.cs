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
using CymeVel.Tests.Api;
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

        /// <summary>
        /// Starts the app anew, as a new process would: the earlier app's hub connection closed, no saved
        /// settings, a fresh container, no taps remembered by the double-tap guard, no listeners of
        /// earlier apps on the hub's static events.
        /// </summary>
        protected string Start()
        {
            File.Delete(PropertiesStore.FilePath);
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
            Tap("button (Log in)");
            Type("entry \"E-mail\"", mail);
            Type("entry \"Password\"", ApiFixture.Password);
            var main = Tap("button (Log in)");
            Assert.Contains("== MainPage", main);
            return main;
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

        protected string Tap(string element, string shows = "") => Do("tap", element, null, shows);

        protected string Type(string entry, string text) => Do("type", entry, text);

        /// <summary>
        /// Finds the numbered element on the screen by what it is and what it shows (on its line or
        /// the lines under it, up to the next number) and acts on it.
        /// </summary>
        protected string Do(string verb, string element, string text, string shows = "")
        {
            string screen = phone.Show();
            var number = Regex.Match(screen, @"\[(\d+)\] " + Regex.Escape(element) + @"[^\[]*?" + Regex.Escape(shows));
            Assert.True(number.Success, $"no {element} on{Environment.NewLine}{screen}");
            step++;
            return phone.Execute($"{verb} {number.Groups[1].Value} {text}");
        }
    }
}
