using System;
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CymeVel.Views.Base;
using CymeVel.Views.Elements;
using static CymeVel.Views.Elements.UpperCarouselView;

namespace CymeVel.Views.CourseDetails
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetailsLearnPage : CustomPage
    {
        /// <summary>
        /// Builds the XAML only; no module is passed to the view models, so they are not reloaded
        /// for this page.
        /// </summary>
        public CourseDetailsLearnPage()
        {
            InitializeComponent();
        }

        //Create a new page from  a series of views that have a Module included. This module is loaded into View Model, which does the rest of the work
        public CourseDetailsLearnPage(ModuleBriefView moduleBriefView)
        {
            // The view models get the module before InitializeComponent, so the XAML bindings are
            // first evaluated against the new module.
            ViewModelLocator.CourseDetailsLearn.OnParameterArrived(moduleBriefView.Module);
            // Only this constructor sets the ScrollToTranscript delegate; the pager constructor
            // leaves it unchanged.
            ViewModelLocator.CourseDetailsLearn.ScrollToTranscript = ScrollToTranscript;
            ViewModelLocator.ModulePager.OnParameterArrived(moduleBriefView.Module, moduleBriefView.AllModules);
            InitializeComponent();
        }

        //Create a new page from  a series of views that have a Module included. This module is loaded into View Model, which does the rest of the work
        public CourseDetailsLearnPage(BottomModulePagerView pagerView)
        {
            ViewModelLocator.CourseDetailsLearn.OnParameterArrived(pagerView.Module);
            ViewModelLocator.ModulePager.OnParameterArrived(pagerView.Module, pagerView.AllModules);
            InitializeComponent();
        }


        /// <summary>
        /// Things to do when the page is loaded 
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            //Load the page names and actions into a list to instantiate the upper carousel
            var UpperCarouselList = new List<UpperCarouselElement>
            {
                new UpperCarouselElement() { Title = "Learn", ActionText = "CourseDetailsLearnPage" },
                new UpperCarouselElement() { Title = "Answer", ActionText = "CourseDetailsAnswerPage" },
                new UpperCarouselElement() { Title = "", ActionText = "" }
            };
            //Set the page names and actions into the upper carousel view model and set the selected page
            ViewModelLocator.UpperCarousel.SetUpUpperCarouselElements(UpperCarouselList);
            // The carousel list is rebuilt on every appearance, so coming back from another page
            // sets it up again.
            ViewModelLocator.UpperCarousel.CurrentPage = 1;
        }

        protected override void OnDisappearing()
        {
            // The player is notified before the base page handling runs.
            VideoPlayer.OnDisappearing();
            base.OnDisappearing();
        }

        private void ScrollToTranscript()
        {
            // The scroll task is not awaited, so this returns before the animated scroll to
            // infoGrid finishes.
            ScrollVw.ScrollToAsync(infoGrid, ScrollToPosition.Start, true);
        }

        /// <summary> 
        /// Executed any time there is a change of the page size.
        /// The page size changes when there is a rotation of the device or the status bar appears or disapears on Android
        /// The method calculates the height and width of the video player depending on the width and height and the platform
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Wider than tall is treated as landscape, and the player fills the whole page.
            if (width > height) {
                VideoPlayer.HeightRequest = height;
                VideoPlayer.WidthRequest = width;
                //hide page padding
                if (Device.RuntimePlatform == Device.iOS) Padding = 0;
            }
            else {
                // In portrait the player takes the full width and keeps the video's aspect ratio,
                // e.g. width 360 with a 1920x1080 video gives 360 / 1920 * 1080 = 202.5. A zero
                // VideoWidth gives an infinite height, or NaN if width is also zero. On other
                // platforms neither case runs and the sizes stay as they were.
                switch (Device.RuntimePlatform) {
                    case Device.iOS:
                        // Puts back the top padding that landscape removes on iOS.
                        Padding = new Thickness(0, 20, 0, 0);
                        VideoPlayer.WidthRequest = width;
                        VideoPlayer.HeightRequest = width / VideoPlayer.VideoWidth * VideoPlayer.VideoHeight;
                        break;
                    case Device.Android:
                        VideoPlayer.WidthRequest = width;
                        VideoPlayer.HeightRequest = width / VideoPlayer.VideoWidth * VideoPlayer.VideoHeight;
                        break;
                }
            }
        }

        /// <summary>
        /// isFullscreen holds the state before the toggle and is flipped only at the end, so true
        /// here means leaving fullscreen: the views are shown again when leaving and hidden when
        /// entering.
        /// </summary>
        private void ToggleFullscreen()
        {
            //toggle visibility of views
            navigationGrid.IsVisible = isFullscreen;
            infoGrid.IsVisible = isFullscreen;
            ratingGrid.IsVisible = isFullscreen;
            transcriptGrid.IsVisible = isFullscreen;
            pagerGrid.IsVisible = isFullscreen;
            if (isFullscreen) {
                //grid is back to normal layout
                rowDefinition1.Height = 70;
                rowDefinition2.Height = GridLength.Auto;
                rowDefinition3.Height = 15;
                //show status bar
                FullscreenHelper.ShowStatusBar();
                //switch to portrait mode
                OrientationHelper.SetPortrait();
                ViewModelLocator.CourseDetailsLearn.TopBarVisible = true;
                ViewModelLocator.CourseDetailsLearn.BottomBarVisible = true;
            }
            else {
                //grid is going to be removed from view
                rowDefinition1.Height = 0;
                rowDefinition2.Height = 0;
                rowDefinition3.Height = 0;
                ViewModelLocator.CourseDetailsLearn.TopBarVisible = false;
                ViewModelLocator.CourseDetailsLearn.BottomBarVisible = false;
                //hide status bar
                FullscreenHelper.HideStatusBar();
                //switch to landscape mode
                OrientationHelper.SetLandscape();
            }
            // Must stay last, since every step above reads the old value.
            isFullscreen = !isFullscreen;
        }

        private void VideoPlayerView_FullscreenButtonClicked(object sender, EventArgs e)
        {
            ToggleFullscreen();
        }

        private void VideoPlayerView_VideoEnded(object sender, EventArgs e)
        {
            // Leaves fullscreen first, so the page is back in portrait layout before the ended
            // command runs.
            if (isFullscreen) {
                ToggleFullscreen();
            }
            ViewModelLocator.CourseDetailsLearn.VideoEndedCommand.Execute(null);
        }

        private bool isFullscreen;
    }
}
