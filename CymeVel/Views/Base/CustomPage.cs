/*
 * Base page that hides the navigation bar and registers itself with TrackedEvents when built, then
 * shows the status bar and forces portrait on every appearance.
 */
using Xamarin.Forms;
using CymeVel.Helpers;

namespace CymeVel.Views.Base
{
	[Common.ExcludeFromCoverage]
	public class CustomPage : ContentPage
	{
		public CustomPage()
		{
			NavigationPage.SetHasNavigationBar(this, false);

			TrackedEvents.AddPage(this);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            FullscreenHelper.ShowStatusBar();
            OrientationHelper.SetPortrait();
        }
	}
}
