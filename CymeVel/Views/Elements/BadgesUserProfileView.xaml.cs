/*
 * Renders a row of badge images, one for each URL string in the bindable ItemsSource. Assigning
 * ItemsSource calls OnItemsSourceChanged, which calls UpdateBadges. UpdateBadges clears
 * `badgesStackLayout` and adds a cached image for each URL.
 */
using System;
using System.Collections.Generic;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class BadgesUserProfileView : ContentView
    {
        /// <summary>
        /// The default is null. The changed callback does not fire for that default, so no badges
        /// appear until ItemsSource is assigned.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable<string>), typeof(BadgesUserProfileView), null, propertyChanged: ItemsSourcePropertyChanged);

        public BadgesUserProfileView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the row rather than patching it, so the images always match the current
        /// collection in order.
        /// </summary>
        private void UpdateBadges()
        {
            badgesStackLayout.Children.Clear();

            foreach (var url in ItemsSource)
            {
                // Each image is rotated 180 degrees and anchored to the end on both axes. Each
                // string must be an absolute URI, because the Uri constructor throws on relative
                // or malformed text.
                badgesStackLayout.Children.Add(new FFImageLoading.Forms.CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    BitmapOptimizations = true,
                    Rotation = 180,
                    HorizontalOptions= LayoutOptions.End,
                    VerticalOptions= LayoutOptions.End,
                    Source = ImageSource.FromUri(new Uri(url))
                });
            }
        }

        public IEnumerable<string> ItemsSource
        {
            get => (IEnumerable<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// oldValue is not used; the entire row is redrawn from the new value.
        /// </summary>
        protected virtual void OnItemsSourceChanged(IEnumerable<string> oldValue)
        {
            UpdateBadges();
        }

        /// <summary>
        /// Called when Items Source property changes
        /// </summary>
        /// <param name="bindableObject">Bindable object (BadgesUserProfileView).</param>
        /// <param name="oldValue">Previous value.</param>
        /// <param name="newValue">New value.</param>
        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var control = (BadgesUserProfileView)bindableObject;
            control.OnItemsSourceChanged((IEnumerable<string>)oldValue);
        }
    }
}
