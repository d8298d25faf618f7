/*
 * Shows a podcast's details. The page hands its parameter to the shared podcast-details view model
 * and fills the presenter labels when the view model raises its loaded event. The handler is
 * subscribed in the constructor, removed when the page disappears and added again when it appears.
 * The embedded player is told about each appearance and disappearance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CymeVel.BusinessLogic.Models.Common;
using CymeVel.Common;
using CymeVel.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.ScrubChat
{
    [ExcludeFromCoverage]
    public partial class PodcastDetailsPage : CustomPage
    {
        public PodcastDetailsPage(PodcastDetailsParameter parameter)
        {
            InitializeComponent();
            // Subscribed before the parameter is passed on, so a load raised during
            // OnParameterArrived is still handled.
            ViewModel.ViewModelLocator.PodcastDetails.PodcastLoadedEvent += PodcastDetails_PodcastLoadedEvent;
            ViewModel.ViewModelLocator.PodcastDetails.OnParameterArrived(parameter);
        }

        private void PodcastDetails_PodcastLoadedEvent(object sender, EventArgs e)
        {
            // The label updates are marshalled to the main thread, so the handler also works when
            // the event is raised from another thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The interview line is shown only when there is a presenter name. The name is
                // drawn in BlueCustom when a Presenter object exists, and in black otherwise.
                InterviewWithPresenterLabel.IsVisible = !string.IsNullOrEmpty(ViewModel.ViewModelLocator.PodcastDetails.Podcast.Value.PresenterName);
                InterviewWithLabel.Text = !string.IsNullOrEmpty(ViewModel.ViewModelLocator.PodcastDetails.Podcast.Value.PresenterName) ? ViewModel.ViewModelLocator.PodcastDetails.Podcast.Value.InterviewWith : string.Empty;
                PresenterNameLabel.Text = ViewModel.ViewModelLocator.PodcastDetails.Podcast.Value.PresenterName;
                PresenterNameLabel.ForegroundColor = (ViewModel.ViewModelLocator.PodcastDetails.Podcast.Value.Presenter != null) ? (Color)Application.Current.Resources["BlueCustom"] : Color.FromHex("#000000");
            });
        }

        protected override void OnDisappearing()
        {
            podcastPlayer.OnDisappearing();
            // Off screen the page stops following the loads, so a closed page is let go.
            ViewModel.ViewModelLocator.PodcastDetails.PodcastLoadedEvent -= PodcastDetails_PodcastLoadedEvent;
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Follows the loads again, once, however often the page reappears.
            ViewModel.ViewModelLocator.PodcastDetails.PodcastLoadedEvent -= PodcastDetails_PodcastLoadedEvent;
            ViewModel.ViewModelLocator.PodcastDetails.PodcastLoadedEvent += PodcastDetails_PodcastLoadedEvent;
            podcastPlayer.OnAppearing();
        }

        private void PodcastPlayer_VideoLoaded(object sender, EventArgs e)
        {
            // Once the video has loaded, the view model updates the player bar.
            ViewModel.ViewModelLocator.PodcastDetails.UpdatePlayerBar();
        }
    }
}
