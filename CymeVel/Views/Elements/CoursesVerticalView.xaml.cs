/*
 * Shows a vertical list of course cards built from ItemsSource. When a different sequence is
 * assigned to ItemsSource, the change callback clears Stack. It then adds one CourseCardView per
 * element, copying the element's fields into a new CourseCardView.CourseItem. Changes made inside
 * an already-assigned sequence are not observed, because only assigning a new sequence triggers a
 * rebuild.
 */
using System;

using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CymeVel.Common;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class CoursesVerticalView : ContentView
    {
        #region Fields

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable<CoursesVerticalElement>), typeof(CoursesVerticalView), defaultValue: default(IEnumerable<CoursesVerticalElement>), defaultBindingMode: BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);

        #endregion

        #region Properties

        public IEnumerable<CoursesVerticalElement> ItemsSource
        {
            get { return (IEnumerable<CoursesVerticalElement>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        #endregion

        public CoursesVerticalView()
        {
            InitializeComponent();
        }

        #region Protected methods

        /// <summary>
        /// ItemsSource must be non-null, since foreach enumerates it directly. The sequence is
        /// enumerated once per change, and existing cards are discarded.
        /// </summary>
        protected virtual void OnItemsSourceChanged(IEnumerable<CoursesVerticalElement> oldValue)
        {
            Stack.Children.Clear();

            foreach (var item in ItemsSource)
            {
                // Setting Course in the initializer fires the card's own change callback, which
                // fills in its labels, progress and icon.
                var card = new CourseCardView
                {
                    Course = new CourseCardView.CourseItem
                    {
                        Id = item.Id,
                        Category = item.Category,
                        Color = item.Color,
                        CompletedModulesCount = item.CompletedModulesCount,
                        LastAttempt = item.LastAttempt,
                        Name = item.Name,
                        TotalModulesCount = item.TotalModulesCount,
                        IconUrl = item.IconUrl
                    }
                };

                Stack.Children.Add(card);
            }
        }

        #endregion

        #region Private methods

        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var view = (CoursesVerticalView)bindableObject;
            view.OnItemsSourceChanged((IEnumerable<CoursesVerticalElement>)oldValue);
        }

        #endregion

        #region Helper classes

        /// <summary>
        /// These fields mirror CourseCardView.CourseItem one to one, and each is copied across when
        /// the card is built.
        /// </summary>
        public class CoursesVerticalElement
        {
            #region Properties

            public string Category { get; set; }
            public Color Color { get; set; }
            public int CompletedModulesCount { get; set; }
            public string IconUrl { get; set; }
            public int Id { get; set; }
            public DateTime? LastAttempt { get; set; }
            public string Name { get; set; }
            public int TotalModulesCount { get; set; }

            #endregion
        }
        #endregion
    }
}
