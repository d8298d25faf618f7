/*
 * Setting ItemsSource runs ItemsSourcePropertyChanged. That handler calls OnItemsSourceChanged,
 * which clears the stack and adds one CourseCardView per element. Each card gets a new
 * CourseCardView.CourseItem copied field by field from the element, so the element and the card do
 * not share an object. A new list replaces every card in the row.
 */
using System;
using System.Collections.Generic;
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// A horizontal row of course cards for the courses the user has started.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class MyCoursesHorizontalView : ContentView
    {
        /// <summary>
        /// The default is null, which leaves the row empty; every new value triggers a rebuild.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<MyCoursesHorizontalElement>), typeof(MyCoursesHorizontalView), null, propertyChanged: ItemsSourcePropertyChanged);

        public MyCoursesHorizontalView()
        {
            InitializeComponent();
        }

        public IEnumerable<MyCoursesHorizontalElement> ItemsSource
        {
            get => (IEnumerable<MyCoursesHorizontalElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<MyCoursesHorizontalElement> oldValue)
        {
            // The view model sets ItemsSource from a worker thread, so the row is rebuilt on the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                stack.Children.Clear();
                // The stack is already cleared here, so a null list also removes the earlier
                // cards.
                if (ItemsSource == null)
                {
                    return;
                }

                foreach (var item in ItemsSource)
                {
                    // Each card is given a width request of 300, and all eight element fields are
                    // copied into its CourseItem.
                    stack.Children.Add(new CourseCardView
                    {
                        WidthRequest = 300,
                        Course = new CourseCardView.CourseItem
                        {
                            Id = item.Id,
                            Category = item.Category,
                            Color = item.Color,
                            CompletedModulesCount = item.CompletedModulesCount,
                            IconUrl = item.IconUrl,
                            LastAttempt = item.LastAttempt,
                            Name = item.Name,
                            TotalModulesCount = item.TotalModulesCount
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Casts the bindable back to this view and hands on the old list typed as elements.
        /// </summary>
        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((MyCoursesHorizontalView)bindableObject).OnItemsSourceChanged((IEnumerable<MyCoursesHorizontalElement>)oldValue);
        }

        /// <summary>
        /// Plain data for one course card, with no change notification; edits after the row is
        /// built are not shown.
        /// </summary>
        public class MyCoursesHorizontalElement
        {
            public string Category { get; set; }

            public Color Color { get; set; }

            public int CompletedModulesCount { get; set; }

            public string IconUrl { get; set; }

            public int Id { get; set; }

            /// <summary>
            /// Null for a course without a recorded attempt; it is copied unchanged into the card.
            /// </summary>
            public DateTime? LastAttempt { get; set; }

            public string Name { get; set; }

            public int TotalModulesCount { get; set; }
        }
    }
}
