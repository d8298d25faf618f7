/*
 * A horizontal row of what's new cards, driven by the bindable ItemsSource property. Setting that
 * property fires a static callback, which forwards to OnItemsSourceChanged and then LoadData.
 * LoadData clears the row and adds one card per element on the main thread.
 * WhatsNewHorizontalElement is the plain data holder whose values are copied onto each card.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CymeVel.Common;
using CymeVel.Views.Main;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// This view presents a horizontal row of what's new cards.
    /// </summary>
    // ExcludeFromCodeCoverage because the logic is so small that it doesn't make much sense
    // to test it both as view model and view.
    [ExcludeFromCoverage]
    public partial class WhatsNewHorizontalView : ContentView
    {
        /// <summary>
        /// The default is default(List&lt;...&gt;), which is null, so the row starts empty until a
        /// source is bound.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource),
            typeof(IEnumerable<WhatsNewHorizontalElement>),
            typeof(WhatsNewHorizontalView),
            default(List<WhatsNewHorizontalElement>),
            propertyChanged: ItemsSourcePropertyChanged);

        public WhatsNewHorizontalView()
        {
            InitializeComponent();
        }

        public IEnumerable<WhatsNewHorizontalElement> ItemsSource
        {
            get => (IEnumerable<WhatsNewHorizontalElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<WhatsNewHorizontalElement> oldValue)
        {
            LoadData();
        }

        /// <summary>
        /// The static callback casts the bindable object back to this view and passes only the old
        /// value on. LoadData reads the new value through ItemsSource.
        /// </summary>
        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((WhatsNewHorizontalView)bindableObject).OnItemsSourceChanged((IEnumerable<WhatsNewHorizontalElement>)oldValue);
        }

        /// <summary>
        /// The background task only posts work to the main thread, so the clearing and card
        /// creation happen on the UI thread. As async void, the method cannot be awaited by
        /// OnItemsSourceChanged.
        /// </summary>
        private async void LoadData()
        {
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    // The row is cleared before the null check, so setting ItemsSource to null
                    // removes the cards that were already there.
                    Stack.Children.Clear();
                    if (ItemsSource == null)
                    {
                        return;
                    }
                    foreach (var element in ItemsSource)
                    {
                        // Empty Icon or Logo strings become null on the card. Every card gets a
                        // fixed height of 180 and a title row of 0.1 star.
                        WhatsNewCardView cardView = new WhatsNewCardView
                        {
                            ActionTitleText = element.ActionText,
                            Action = element.Action,
                            Icon = string.IsNullOrEmpty(element.Icon) ? null : element.Icon,
                            Logo = string.IsNullOrEmpty(element.Logo) ? null : element.Logo,
                            SubtitleText = element.SubtitleText,
                            TitleText = element.TitleText,
                            HeightCard = 180,
                            TitleGridLength = new GridLength(0.1, GridUnitType.Star)
                        };
                        Stack.Children.Add(cardView);

                    }
                });
            });
        }

        /// <summary>
        /// Plain data for one card; each property is copied onto a WhatsNewCardView in LoadData.
        /// </summary>
        public class WhatsNewHorizontalElement
        {
            public string Action { get; set; }
            public string ActionText { get; set; }
            public string Icon { get; set; }
            public string SubtitleText { get; set; }
            public string TitleText { get; set; }

            public string Logo { get; set; }
        }

    }
}
