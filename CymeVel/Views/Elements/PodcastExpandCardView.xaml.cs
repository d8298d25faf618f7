using System;
using CymeVel.BusinessLogic.Models.API.ScrubChat.Output;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// One podcast episode: a header that expands the details, the presenter (tap opens the
    /// contributor page) and the listen button, both handled by PodcastExpandCardViewModel.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class PodcastExpandCardView : ContentView
    {
        public static readonly BindableProperty PodcastElementProperty =
            BindableProperty.Create(nameof(PodcastElement), typeof(Podcast), typeof(PodcastExpandCardView), null, propertyChanged: PodcastElementPropertyChanged);

        public PodcastExpandCardView()
        {
            InitializeComponent();
        }

        public Podcast PodcastElement
        {
            get => (Podcast)GetValue(PodcastElementProperty);
            set => SetValue(PodcastElementProperty, value);
        }

        /// <summary>
        /// A new episode opens expanded when the list asked for it (its Expanded flag).
        /// </summary>
        protected virtual void OnPodcastElementChanged(Podcast oldValue)
        {
            detailsStack.IsVisible = PodcastElement?.Expanded ?? false;
        }

        private static void PodcastElementPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((PodcastExpandCardView)bindableObject).OnPodcastElementChanged((Podcast)oldValue);
        }

        private void Header_Tapped(object sender, EventArgs e)
        {
            detailsStack.IsVisible = !detailsStack.IsVisible;
        }
    }
}
