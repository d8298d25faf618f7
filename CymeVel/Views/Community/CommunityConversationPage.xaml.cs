/*
 * Shows a chat conversation whose state lives in the shared CommunityConversation view model. The
 * constructor forwards ListView scroll events to it, passes in the navigation parameters, and
 * gives it two callbacks, ScrollToBottom and ScrollToItem. Both callbacks post a non-animated
 * scroll to the UI thread, then wait 500 ms on a background task before setting
 * Items.ScrollUpDownDetectionEnabled to true. Appearing and disappearing are passed straight to
 * the view model.
 */
using System;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Models;
using CymeVel.BusinessLogic.Models.API.Chat.Output;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Community
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunityConversationPage
    {
        public CommunityConversationPage(ConversationNavigationParams navigationParams)
        {
            InitializeComponent();

            ListView.Scrolled += ListView_Scrolled;
            ViewModelLocator.CommunityConversation.OnParameterArrived(navigationParams);            
            ViewModelLocator.CommunityConversation.ScrollToBottom = ScrollToBottom;
            // The view model decides which item to jump to; the page only performs the scroll and
            // re-enables detection.
            ViewModelLocator.CommunityConversation.ScrollToItem = (item) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ListView.ScrollTo(item, ScrollToPosition.Start, false);

                    Task.Run(async () =>
                    {
                        // Because of this 500 ms wait, scroll events raised at once by the
                        // programmatic jump arrive before detection is switched back on here.
                        await Task.Delay(500);
                        ViewModelLocator.CommunityConversation.Items.ScrollUpDownDetectionEnabled = true;
                    });
                });
            };
        }

        void ListView_Scrolled(object sender, ScrolledEventArgs e)
        {
            ViewModelLocator.CommunityConversation.ListView_Scrolled(e);
        }

        void ScrollToBottom()
        {
            // The scroll is queued to the main thread from a pool thread, so the caller returns at
            // once, from any thread.
            Task.Run(() => Device.BeginInvokeOnMainThread(() =>
            {
                // This targets the last item, so Items must hold at least one entry when the
                // queued action runs.
                ListView.ScrollTo(ViewModelLocator.CommunityConversation.Items[ViewModelLocator.CommunityConversation.Items.Count - 1], ScrollToPosition.Start, false);

                Task.Run(async () =>
                {
                    await Task.Delay(500);
                    ViewModelLocator.CommunityConversation.Items.ScrollUpDownDetectionEnabled = true;
                });
            }));           
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.CommunityConversation.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModelLocator.CommunityConversation.OnDisappearing();
        }
    }
}
