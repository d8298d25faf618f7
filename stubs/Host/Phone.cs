// Stand-in for the phone that runs the app (the part an Android head plays): it initialises
// Xamarin.Forms on its platform stand-in, registers the phone's device services and dialogs,
// creates the App and starts it, then takes the user's commands and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Acr.UserDialogs;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CymeVel.Host
{
    public class Phone
    {
        public const string Commands = "show | tap N | type N text | pick N index | back | ok | cancel | choose N | quit";

        private readonly MainThread mainThread;
        private readonly Screen screen = new Screen();
        private readonly UserDialogs dialogs = new UserDialogs();
        private readonly StringBuilder log = new StringBuilder();
        private Page shown;
        private MediaPlayer player;

        public Phone(string photoPath = null)
        {
            mainThread = new MainThread(ex => Log($"!! {ex.GetType().Name}: {ex.Message}"));
            player = new MediaPlayer(mainThread, screen);
            var platform = new PlatformServices(mainThread) { UriOpened = uri => Log($"(opened {uri})") };
            Device.PlatformServices = platform;
            Device.Info = new DeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            DependencyService.RegisterSingleton<IStatusBarService>(new StatusBarService(Log));
            DependencyService.RegisterSingleton<IOrientationService>(new OrientationService(Log));
            DependencyService.RegisterSingleton<IBrowserService>(new BrowserService());
            UserDialogs.Instance = dialogs;
            HttpWatch.Start();
            ((Plugin.Media.MediaImplementation)Plugin.Media.CrossMedia.Current).NextPickPath = photoPath;
        }

        public App App { get; private set; }

        public UserDialogs Dialogs => dialogs;

        /// <summary>Creates and starts the app as the phone does at launch, and shows its first screen.</summary>
        public string Start()
        {
            mainThread.Invoke(() =>
            {
                App = new App();
                App.ScreenWidth = 360;
                App.ScreenHeight = 640;
                App.SendStart();
            });
            return Show();
        }

        /// <summary>Runs one command of the user and returns what the screen shows after it.</summary>
        public string Execute(string command)
        {
            var parts = (command ?? string.Empty).Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts.FirstOrDefault()?.ToLowerInvariant();
            int.TryParse(parts.ElementAtOrDefault(1), out var number);
            bool done = true;
            switch (verb)
            {
                case "show":
                    break;
                case "tap":
                    done = Act(null);
                    break;
                case "type":
                case "pick":
                    // "type N" with no text empties the entry.
                    done = (parts.Length == 3 || verb == "type" && parts.Length == 2) && Act(parts.ElementAtOrDefault(2) ?? string.Empty);
                    break;
                case "back":
                    mainThread.Invoke(() => App.MainPage.SendBackButtonPressed());
                    break;
                case "ok":
                case "cancel":
                    done = mainThread.Invoke(() => dialogs.Answer(verb == "ok"));
                    break;
                case "choose":
                    done = mainThread.Invoke(() => number == 1 ? dialogs.Answer(true) : number == 2 && dialogs.Answer(false));
                    break;
                default:
                    return $"commands: {Commands}{Environment.NewLine}";
            }
            var shown = Show();
            return done ? shown : $"(nothing to {verb} there){Environment.NewLine}{shown}";

            // What the app throws at a touch is printed, as a phone's crash report would show it.
            bool Act(string argument)
            {
                try
                {
                    return mainThread.Invoke(() => screen.Act(number, argument));
                }
                catch (Exception ex)
                {
                    Log($"!! {ex.GetType().Name}: {ex.Message}");
                    return true;
                }
            }
        }

        /// <summary>
        /// Waits until the app is quiet (nothing queued on the main thread, no loading dialog up),
        /// then prints the page on top, the open dialog and what happened since the last screen.
        /// </summary>
        public string Show()
        {
            WaitQuiet();
            var text = new StringBuilder();
            lock (log)
            {
                text.Append(log);
                log.Clear();
            }
            try
            {
                text.Append(mainThread.Invoke(() => screen.Render(Screen.CurrentPage(App?.MainPage))));
            }
            catch (Exception ex)
            {
                text.AppendLine($"!! {ex.GetType().Name}: {ex.Message}");
            }
            if (dialogs.IsLoading)
            {
                text.AppendLine($"-- loading: {dialogs.LoadingTitle}");
            }
            var dialog = dialogs.OpenDialogs.FirstOrDefault();
            if (dialog != null)
            {
                text.AppendLine($"-- dialog: {dialog.Title}{Environment.NewLine}   {dialog.Message}");
                text.AppendLine(dialog.CancelText == null ? $"   ok ({dialog.OkText})" : $"   ok ({dialog.OkText}) | cancel ({dialog.CancelText})");
            }
            if (dialogs.LastToast != null)
            {
                text.AppendLine($"-- toast: {dialogs.LastToast}");
                dialogs.ClearToast();
            }
            return text.ToString();
        }

        /// <summary>Runs the function on the main thread, as the user's touch would, and waits for the app to be quiet.</summary>
        public T Run<T>(Func<T> func)
        {
            var result = mainThread.Invoke(func);
            WaitQuiet();
            return result;
        }

        public void Run(Action action) => Run(() => { action(); return true; });

        /// <summary>
        /// Waits until nothing is queued on the main thread and no loading dialog is up. A page that
        /// has come on top meanwhile appears (and the one it covers disappears), as the phone's
        /// renderers do when they show it, and its web views load what they were given.
        /// </summary>
        public void WaitQuiet()
        {
            var quiet = 0;
            var deadline = DateTime.UtcNow.AddSeconds(15);
            while (quiet < 4 && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(50);
                quiet = mainThread.IsIdle && !dialogs.IsLoading && HttpWatch.InFlight == 0 && ThreadPool.PendingWorkItemCount == 0 ? quiet + 1 : 0;
                if (quiet == 4 && mainThread.Invoke(() => Appear() || WebPages.LoadNew(Screen.CurrentPage(App?.MainPage))))
                {
                    quiet = 0;
                }
            }
        }

        private bool Appear()
        {
            var page = Screen.CurrentPage(App?.MainPage);
            if (page == shown)
            {
                return false;
            }
            shown?.SendDisappearing();
            shown = page;
            page?.SendAppearing();
            return true;
        }

        private void Log(string line)
        {
            lock (log)
            {
                log.AppendLine(line);
            }
        }

        /// <summary>Counts the HTTP requests on their way, from the events HttpClient reports.</summary>
        private sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public static int InFlight;

            static HttpWatch()
            {
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
            }

            public static void Start()
            {
            }

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(this);
                }
            }

            public void OnNext(KeyValuePair<string, object> value)
            {
                if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                {
                    Interlocked.Increment(ref InFlight);
                }
                else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    Interlocked.Decrement(ref InFlight);
                }
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }

        private class DeviceInfo : Xamarin.Forms.Internals.DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }
    }
}
