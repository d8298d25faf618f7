/*
 * Builds this tab's layout from its XAML; it holds no logic itself.
 */
using Xamarin.Forms;

namespace CymeVel.Views.Community.TabPages
{
	[CymeVel.Common.ExcludeFromCoverage]
	public partial class FindNewMembersTabContent : ContentView
	{
		public FindNewMembersTabContent()
		{
			InitializeComponent();
		}
	}
}
