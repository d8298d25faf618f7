/*
 * Setting ItemsSource runs ItemsSourcePropertyChanged. That handler calls OnItemsSourceChanged,
 * which clears the stack and adds one MainPageCardView per element. Each card takes the element's
 * title, subtitle, action and action text. Every new list replaces the whole row.
 */
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.Views.Main;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// A horizontal row of home cards, one per opportunity.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class OpportunitiesHorizontalView : ContentView
    {
        /// <summary>
        /// The default is null, which shows an empty row; each new value rebuilds the cards.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<OpportunitiesHorizontalElement>), typeof(OpportunitiesHorizontalView), null, propertyChanged: ItemsSourcePropertyChanged);

        public OpportunitiesHorizontalView()
        {
            InitializeComponent();
        }

        public IEnumerable<OpportunitiesHorizontalElement> ItemsSource
        {
            get => (IEnumerable<OpportunitiesHorizontalElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<OpportunitiesHorizontalElement> oldValue)
        {
            // The view model sets ItemsSource from a worker thread, so the row is rebuilt on the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                stack.Children.Clear();
                // Children are cleared before this check, so a null list leaves no cards behind.
                if (ItemsSource == null)
                {
                    return;
                }

                foreach (var item in ItemsSource)
                {
                    // ActionText becomes the card's ActionTitleText, and an empty icon string is
                    // passed as null. Every card here is 180 high, against 100 in the community
                    // row.
                    stack.Children.Add(new MainPageCardView
                    {
                        ActionTitleText = item.ActionText,
                        Action = item.Action,
                        Icon = string.IsNullOrEmpty(item.Icon) ? null : item.Icon,
                        SubtitleText = item.SubtitleText,
                        TitleText = item.TitleText,
                        HeightCard = 180
                    });
                }
            });
        }

        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((OpportunitiesHorizontalView)bindableObject).OnItemsSourceChanged((IEnumerable<OpportunitiesHorizontalElement>)oldValue);
        }

        /// <summary>
        /// Plain data for one opportunity card, with no change notification; changing it after the
        /// row is built does not update the card.
        /// </summary>
        public class OpportunitiesHorizontalElement
        {
            public string Action { get; set; }

            public string ActionText { get; set; }

            public string Icon { get; set; }

            public string SubtitleText { get; set; }

            public string TitleText { get; set; }
        }
    }
}
