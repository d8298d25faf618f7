using System;
using System.IO;
using System.Linq;
using CymeVel.Host;
using CymeVel.Tests.Api;
using GalaSoft.MvvmLight.Ioc;

namespace CymeVel.Tests.Host
{
    /// <summary>
    /// A freshly seeded stubs/Api and the app started anew on the phone stand-in (stubs/Host), as the
    /// README's start command joins them: empty container, no saved settings.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public AppFixture()
        {
            Api = new ApiFixture();
            SimpleIoc.Default.Reset();
            PropertiesStore.FilePath = Path.Combine(Path.GetTempPath(), $"cymevel-test-{Guid.NewGuid():N}.json");
            Phone = new Phone();
            FirstScreen = Phone.Start();
        }

        public ApiFixture Api { get; }

        public Phone Phone { get; }

        public string FirstScreen { get; }

        /// <summary>Types the commands into the phone and returns the last screen.</summary>
        public string Do(params string[] commands) => commands.Select(Phone.Execute).ToList().Last();

        /// <summary>Runs on the main thread, as a touch does, and waits until the app is quiet.</summary>
        public T Run<T>(Func<T> func) => Phone.Run(func);

        public void Run(Action action) => Phone.Run(action);

        public void Dispose()
        {
            Api.Dispose();
            File.Delete(PropertiesStore.FilePath);
        }
    }
}
