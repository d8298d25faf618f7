using System;
using System.IO;
using CymeVel.Host;

namespace CymeVel.Tests.Host
{
    /// <summary>
    /// A freshly seeded stubs/Api and a settings file of its own for the app that the tests start
    /// on the phone stand-in (stubs/Host).
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public AppFixture()
        {
            Api = new ApiFixture();
            PropertiesStore.FilePath = Path.Combine(Path.GetTempPath(), $"cymevel-test-{Guid.NewGuid():N}.json");
        }

        public ApiFixture Api { get; }

        public void Dispose()
        {
            Api.Dispose();
            File.Delete(PropertiesStore.FilePath);
        }
    }
}
