/*
 * Switches the screen to landscape or portrait through the platform's IOrientationService, which
 * is looked up from the Xamarin.Forms DependencyService on each call.
 */
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.Helpers
{
    [ExcludeFromCoverage]
    public static class OrientationHelper
    {
        public static void SetLandscape()
        {
            DependencyService.Get<IOrientationService>().SetLandscape();
        }

        public static void SetPortrait()
        {
            DependencyService.Get<IOrientationService>().SetPortrait();
        }
    }
}
