/*
 * Builds this tab's layout from its XAML; it holds no logic.
 */
using Xamarin.Forms;

namespace CymeVel.Views.Community.TabPages
{
	[CymeVel.Common.ExcludeFromCoverage]
	public partial class EventsTabContent : ContentView
	{
		public EventsTabContent()
		{
			InitializeComponent();
		}
	}
}
