/*
 * Lists the chat podcasts. Each constructor builds the page and asks the shared list view model to
 * refresh, passing the details parameter along when one is given.
 */
using System.Diagnostics.CodeAnalysis;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.ScrubChat
{
    [ExcludeFromCoverage]
    public partial class ScrubChatListPage : CustomPage
    {
        public ScrubChatListPage()
        {
            InitializeComponent();
            ViewModel.ViewModelLocator.ScrubChatList.RefreshView();
        }

        public ScrubChatListPage(PodcastDetailsParameter parameter)
        {
            InitializeComponent();
            ViewModel.ViewModelLocator.ScrubChatList.RefreshView(parameter);
        }
    }
}
