/*
 * Shows a horizontal strip of course cards: a fixed "Find your course" search card first, then one
 * category card per element of the bindable ItemsSource. Setting ItemsSource runs the
 * property-changed callback, which calls OnItemsSourceChanged and then LoadItems. LoadItems
 * rebuilds the `stack` layout's children from scratch on the main thread.
 * AllCoursesHorizontalElement is the element type that callers bind.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CymeVel.Common;
using CymeVel.Views.Main;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class AllCoursesHorizontalView : ContentView
    {
        /// <summary>
        /// Backing store for ItemsSource, with a default of null. The changed callback does not run
        /// for that default, so the strip stays empty until a value is assigned.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
           BindableProperty.Create("ItemsSource", typeof(IEnumerable<AllCoursesHorizontalElement>), typeof(AllCoursesHorizontalView), null, propertyChanged: ItemsSourcePropertyChanged);

        public AllCoursesHorizontalView()
        {
            InitializeComponent();
        }

        public IEnumerable<AllCoursesHorizontalElement> ItemsSource
        {
            get => (IEnumerable<AllCoursesHorizontalElement>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Ignores oldValue and rebuilds the whole strip from the current ItemsSource each time.
        /// </summary>
        protected virtual void OnItemsSourceChanged(IEnumerable<AllCoursesHorizontalElement> oldValue)
        {
            LoadItems();
        }

        /// <summary>
        /// Called when Items Source property changes
        /// </summary>
        /// <param name="bindableObject">Bindable object (AllCoursesHorizontalView).</param>
        /// <param name="oldValue">Previous value.</param>
        /// <param name="newValue">New value.</param>
        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            // The cast holds because this callback is only registered on a property owned by
            // AllCoursesHorizontalView.
            var control = (AllCoursesHorizontalView)bindableObject;
            control.OnItemsSourceChanged((IEnumerable<AllCoursesHorizontalElement>)oldValue);
        }

        private async void LoadItems()
        {
            // The background task does nothing itself except queue the rebuild on the UI thread.
            // Layout children must only be changed there.
            await Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Clearing first keeps cards from piling up when ItemsSource is assigned
                    // several times.
                    stack.Children.Clear();

                    // The search card is always at index 0, ahead of the category cards. Its
                    // Action string names the page that the card opens.
                    stack.Children.Add(new MainPageCardView
                    {
                        ActionTitleText = "SEARCH COURSES",
                        Action = "CoursesSearchPage",
                        Icon = "resource://CymeVel.Resources.ic_courses.svg",
                        SubtitleText = "Describe yourself - Education level, Employment and Financial Status - Let's find the course",
                        TitleText = "Find your course",
                        HeightCard = 140,
                        TitleGridLength = new GridLength(1, GridUnitType.Star)
                    });

                    // Only Category, Color and TotalCoursesCount are read from each element. With
                    // three elements, the stack ends up holding four children.
                    foreach (var item in ItemsSource)
                    {
                        var control = new CourseCardCategorySimpleView
                        {
                            CategorySimple = new CourseCardCategorySimpleView.CategorySimpleElement
                            {
                                CategoryName = item.Category,
                                CardColor = item.Color,
                                CoursesCount = item.TotalCoursesCount
                            }
                        };

                        stack.Children.Add(control);
                    }
                });
            });
        }

        /// <summary>
        /// Row model for ItemsSource. Of its properties, only Category, Color and TotalCoursesCount
        /// reach the cards built in LoadItems.
        /// </summary>
        public class AllCoursesHorizontalElement
        {
            public string Category { get; set; }

            public Color Color { get; set; }

            public int CompletedModulesCount { get; set; }

            public string IconUrl { get; set; }

            public int Id { get; set; }

            public DateTime? LastAttempt { get; set; }

            public string Name { get; set; }

            public int TotalCoursesCount { get; set; }
        }
    }
}
