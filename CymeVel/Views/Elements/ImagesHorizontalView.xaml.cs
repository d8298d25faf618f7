/*
 * Shows a horizontal row of images from a bindable list of image sources. Each change clears the
 * stack on the main thread, adds one 20-unit-high FFImageLoading CachedImage per string, and
 * forces a new layout.
 */
using System.Collections.Generic;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class ImagesHorizontalView
    {
        public ImagesHorizontalView()
        {
            InitializeComponent();
        }

        public IEnumerable<string> ItemsSource
        {
            get => (IEnumerable<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<string> oldValue)
        {
            // ItemsSource is read when the queued lambda runs, so quick successive changes each
            // rebuild from the latest value.
            Device.BeginInvokeOnMainThread(() =>
            {
                stack.Children.Clear();
                if (ItemsSource == null)
                {
                    // A null source leaves the row empty.
                    return;
                }

                foreach (var item in ItemsSource)
                {
                    // The string is converted to an image source implicitly. Only the height is
                    // fixed, so each image's width depends on how the image is laid out.
                    stack.Children.Add(new FFImageLoading.Forms.CachedImage { Source = item, HeightRequest = 20, BitmapOptimizations = true });
                }

                stack.ForceLayout();
            });
        }

        static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            (bindableObject as ImagesHorizontalView).OnItemsSourceChanged((IEnumerable<string>)oldValue);
        }

        /// <summary>
        /// Default null, so no images are shown until a list is bound.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<string>), typeof(ImagesHorizontalView), default(IEnumerable<string>), BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);
    }
}
