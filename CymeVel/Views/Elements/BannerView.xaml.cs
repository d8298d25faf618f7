/*
 * BannerView shows a banner described by a BannerElement. When the bindable Banner property
 * changes, the view loads four images from the element's URL strings and sets the action button
 * text. It also gives its own Animate and ClearAnimation methods to the element, so any holder of
 * the element can start or reset the background fade. Tapping the action button raises
 * ActionButtonClicked with the element's Action string.
 */
#pragma warning disable CS0618
#pragma warning disable 618

using System;

using CymeVel.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BannerView : ContentView
    {
        /// <summary>
        /// Defaults to null and binds one way; each change goes through BannerPropertyChanged into
        /// OnBannerChanged with the previous value.
        /// </summary>
        public static readonly BindableProperty BannerProperty = BindableProperty.Create(nameof(Banner),
                                                                                         typeof(BannerElement),
                                                                                         typeof(BannerView), null, BindingMode.OneWay, null, BannerPropertyChanged);

        public BannerView()
        {
            InitializeComponent();
        }

        public event EventHandler<string> ActionButtonClicked;

        /// <summary>
        /// Fades backgroundImage from opacity 0 to 1 over 2000 ms, with a tick every 16 ms. Opacity
        /// is set to 0 before IsVisible so the image appears from fully transparent.
        /// </summary>
        public void Animate()
        {
            backgroundImage.Opacity = 0;
            backgroundImage.IsVisible = true;

            const uint rate = 16;
            uint length = 2000;
            var fadeIn = new Animation(x => backgroundImage.Opacity = x, 0, 1, Easing.CubicInOut, null);

            fadeIn.Commit(this, "animation", rate, length, null, null, null);
        }

        /// <summary>
        /// Hides the image and resets opacity, so the next Animate starts again from 0.
        /// </summary>
        public void ClearAnimation()
        {
            backgroundImage.IsVisible = false;
            backgroundImage.Opacity = 0;
        }

        /// <summary>
        /// Needs Banner to be set, because its Action is read directly.
        /// </summary>
        private void ActionButtonTapped(object sender, EventArgs e)
        {
            ActionButtonClicked?.Invoke(this, Banner.Action);
        }

        public BannerElement Banner
        {
            get => (BannerElement)GetValue(BannerProperty);
            set => SetValue(BannerProperty, value);
        }

        protected virtual void OnBannerChanged(BannerElement oldValue)
        {
            // A null Banner leaves the images, text and delegates from the previous banner in
            // place.
            if (Banner == null)
                return;

            // These delegates let code that holds only the element drive this view's animation. A
            // replaced element keeps pointing at this view.
            Banner.Animate = Animate;
            Banner.ClearAnimation = ClearAnimation;

            // new Uri throws for null or relative strings, so each image field must hold an
            // absolute URI.
            backgroundImage.Source = ImageSource.FromUri(new Uri(Banner.BackgroundImage));
            backgroundFadedImage.Source = ImageSource.FromUri(new Uri(Banner.BackgroundFadedImage));
            titleImage.Source = ImageSource.FromUri(new Uri(Banner.TitleImage));
            personImage.Source = ImageSource.FromUri(new Uri(Banner.PersonImage));
            actionButton.Text = Banner.ActionText;
        }

        private static void BannerPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as BannerView).OnBannerChanged(oldValue as BannerElement);
        }

        /// <summary>
        /// Plain data for one banner; Animate and ClearAnimation are filled in by the view when the
        /// element is assigned.
        /// </summary>
        public class BannerElement
        {
            public string Action { get; set; }
            public string ActionText { get; set; }
            public Action Animate { get; set; }
            public string BackgroundFadedImage { get; set; }
            public string BackgroundImage { get; set; }
            public Action ClearAnimation { get; set; }
            public string PersonImage { get; set; }
            public string TitleImage { get; set; }
        }
    }
}
