// Stand-in for the phone's Xamarin.Forms platform (what Forms.Init of an Android head sets up):
// one main thread with its own queue, Device.PlatformServices, the system resources and the
// store of Application.Properties. Nothing is drawn; Screen prints the pages as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CymeVel.Host
{
    /// <summary>
    /// The UI thread: everything posted to it runs in order on one thread, and awaits started on it
    /// come back to it, as on a phone.
    /// </summary>
    public sealed class MainThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread;
        private int running;

        public MainThread(Action<Exception> onError)
        {
            thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    Interlocked.Increment(ref running);
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        onError(ex);
                    }
                    finally
                    {
                        Interlocked.Decrement(ref running);
                    }
                }
            }) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>True while nothing is queued or running on the main thread.</summary>
        public bool IsIdle => queue.Count == 0 && Volatile.Read(ref running) == 0;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        /// <summary>Runs the function on the main thread and waits for its result.</summary>
        public T Invoke<T>(Func<T> func)
        {
            if (IsCurrent)
            {
                return func();
            }
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            queue.Add(() =>
            {
                try
                {
                    done.SetResult(func());
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action action) => Invoke(() => { action(); return true; });
    }

    /// <summary>
    /// Device.PlatformServices of the stand-in phone: RuntimePlatform Android, the main thread
    /// above, timers, and sizes estimated from the text a view shows.
    /// </summary>
    public class PlatformServices : IPlatformServices
    {
        private readonly MainThread mainThread;

        public PlatformServices(MainThread mainThread)
        {
            this.mainThread = mainThread;
        }

        public bool IsInvokeRequired => !mainThread.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here, whatever the system setting is, which the Android platform reads.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public Action<Uri> UriOpened { get; set; }

        public void BeginInvokeOnMainThread(Action action) => mainThread.Post(_ => action(), null);

        public Ticker CreateTicker() => new MainThreadTicker(mainThread);

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", string.Empty);
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? string.Empty;
            // Sizes are guessed, not measured as the Android platform does: 8 units per character
            // plus one, at most the width constraint (360 when unbounded), and always 20 high. For
            // example, "Save" gives 33 by 20.
            var width = Math.Min(double.IsInfinity(widthConstraint) ? 360 : widthConstraint, 8 * text.Length + 1);
            return new SizeRequest(new Size(width, 20));
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new System.Net.Http.HttpClient())
            {
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

        public void OpenUriAction(Uri uri) => UriOpened?.Invoke(uri);

        public void QuitApplication() => Environment.Exit(0);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => mainThread.Post(__ =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }, null), null, interval, interval);
        }

        private class MainThreadTicker : Ticker
        {
            private readonly MainThread mainThread;
            private Timer timer;

            public MainThreadTicker(MainThread mainThread)
            {
                this.mainThread = mainThread;
            }

            protected override void EnableTimer()
            {
                timer = new Timer(_ => mainThread.Post(__ => SendSignals(), null), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }

    /// <summary>The app's private storage (Forms caches downloaded images there), in a temporary folder.</summary>
    public class AppStorage : IIsolatedStorageFile
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "cymevel-host-storage");

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));

        private static string Full(string path) => Path.Combine(Root, path);
    }

    /// <summary>The phone's system styles, which Application asks for when it is created.</summary>
    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Empty here, so Device.Styles keys such as TitleStyle find nothing, unlike the Android
        /// provider, which fills them.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Properties in a file, so what the app saves is there at its next start,
    /// as the phone's app storage keeps it.
    /// </summary>
    public class PropertiesStore : IDeserializer
    {
        public static string FilePath { get; set; } =
            Environment.GetEnvironmentVariable("CYMEVEL_HOST_PROPERTIES")
            ?? Path.Combine(Path.GetTempPath(), "cymevel-host-properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            // Values come back as Newtonsoft's JSON types (whole numbers as long, objects as
            // JObject), not as the types that were saved.
            IDictionary<string, object> properties = File.Exists(FilePath)
                ? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                : new Dictionary<string, object>();
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllText(FilePath, Newtonsoft.Json.JsonConvert.SerializeObject(properties));
            return Task.CompletedTask;
        }
    }
}
