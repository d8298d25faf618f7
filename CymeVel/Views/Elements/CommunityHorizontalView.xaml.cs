/*
 * Setting ItemsSource runs ItemsSourcePropertyChanged. That handler forwards to
 * OnItemsSourceChanged, which clears the stack and adds one MainPageCardView per element. Each new
 * list replaces the whole row; nothing is merged with the old cards.
 */
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.Views.Main;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// A horizontal row of home cards, one per community entry; a tap follows the entry's Action.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class CommunityHorizontalView : ContentView
    {
        /// <summary>
        /// The default is null, which leaves the row empty; the change callback runs on every new
        /// value.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<CommunityHorizontalElement>), typeof(CommunityHorizontalView), null, propertyChanged: ItemsSourcePropertyChanged);

        public CommunityHorizontalView()
        {
            InitializeComponent();
        }

        public IEnumerable<CommunityHorizontalElement> ItemsSource
        {
            get => (IEnumerable<CommunityHorizontalElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<CommunityHorizontalElement> oldValue)
        {
            // The view model sets ItemsSource from a worker thread, so the row is rebuilt on the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                stack.Children.Clear();
                // The children are cleared before this check, so a null ItemsSource removes any
                // earlier cards.
                if (ItemsSource == null)
                {
                    return;
                }

                foreach (var item in ItemsSource)
                {
                    // An empty icon string is passed to the card as null; every card gets the same
                    // height of 100.
                    stack.Children.Add(new MainPageCardView
                    {
                        Action = item.Action,
                        Icon = string.IsNullOrEmpty(item.Icon) ? null : item.Icon,
                        TitleText = item.TitleText,
                        HeightCard = 100
                    });
                }
            });
        }

        /// <summary>
        /// Casts the bindable back to this view and hands on the old list typed as elements.
        /// </summary>
        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((CommunityHorizontalView)bindableObject).OnItemsSourceChanged((IEnumerable<CommunityHorizontalElement>)oldValue);
        }

        /// <summary>
        /// Plain data for one card, with no change notification: editing a field after the row is
        /// built does not update its card.
        /// </summary>
        public class CommunityHorizontalElement
        {
            public string Action { get; set; }

            public string Icon { get; set; }

            public string TitleText { get; set; }
        }
    }
}
