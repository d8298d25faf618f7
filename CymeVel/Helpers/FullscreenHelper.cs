/*
 * Hides or shows the status bar through the platform's IStatusBarService, which is looked up from
 * the Xamarin.Forms DependencyService on each call.
 */
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.Helpers
{
    [ExcludeFromCoverage]
    public static class FullscreenHelper
    {
        public static void HideStatusBar()
        {
            DependencyService.Get<IStatusBarService>().HideStatusBar();
        }

        public static void ShowStatusBar()
        {
            DependencyService.Get<IStatusBarService>().ShowStatusBar();
        }
    }
}
