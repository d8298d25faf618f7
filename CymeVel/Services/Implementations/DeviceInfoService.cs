/*
 * Builds a one-line description of the current device from the cross-platform device info plugin:
 * manufacturer, model, platform and version. It returns an empty string when the plugin reports no
 * support.
 */
using System;
using Plugin.DeviceInfo;
using CymeVel.Common;
using CymeVel.Services.Interfaces;

namespace CymeVel.Services.Implementations
{
    [ExcludeFromCoverage]
    public class DeviceInfoService : IDeviceInfoService
    {
        public string GetInformation()
        {
            if(CrossDeviceInfo.IsSupported)
            {
                return $"{CrossDeviceInfo.Current.Manufacturer} " +
                    $"{CrossDeviceInfo.Current.Model}, " +
                    $"{CrossDeviceInfo.Current.Platform} " +
                    $"{CrossDeviceInfo.Current.Version}";
            }

            return string.Empty;
        }
    }
}
