// Stands in for the Xam.Plugin.DeviceInfo package (not served here): the facts of the machine the
// app runs on, read from the runtime (and, on Linux, from /sys/class/dmi/id).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static bool IsSupported => true;

        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
    }

    public interface IDeviceInfo
    {
        string Manufacturer { get; }

        string Model { get; }

        string Platform { get; }

        string Version { get; }
    }

    internal class DeviceInfoImplementation : IDeviceInfo
    {
        public string Manufacturer => ReadDmi("sys_vendor") ?? "unknown";

        public string Model => ReadDmi("product_name") ?? Environment.MachineName;

        public string Platform => RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Windows"
            : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "macOS"
            : RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? "Linux"
            : RuntimeInformation.OSDescription;

        public string Version => Environment.OSVersion.Version.ToString();

        private static string ReadDmi(string name)
        {
            var path = Path.Combine("/sys/class/dmi/id", name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }
    }
}
