/*
 * Shows course categories as a vertical stack of CourseCategoryView children inside a scroll view,
 * one child per CategoryCoursesElement. Assigning ItemsSource rebuilds the stack through its
 * property-changed callback, while Refresh builds the stack only on its first call and afterwards
 * pushes new course lists into existing children matched by Name. Setting ChosenCategory finds the
 * child with that Name, runs its tap handler when its Content is not its SecondaryContent, and
 * scrolls it into view.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [CymeVel.Common.ExcludeFromCoverage]
    public partial class CategoriesCoursesVerticalView : ContentView
    {
        public CategoriesCoursesVerticalView()
        {
            this.InitializeComponent();

            // Stores the current Y layout value as text, for example 0 becomes "0", so the two-way
            // PositionY binding starts with a value.
            this.PositionY = Y + "";
        }

        public void Refresh(IEnumerable<CategoryCoursesElement> items)
        {
            // The first call goes through the ItemsSource setter so the property-changed callback
            // creates the children. Later calls leave the stack as it is, so a category whose Name
            // has no child is skipped and no child is added or removed.
            if (this.ItemsSource == null)
            {
                this.ItemsSource = items;
                return;
            }

            foreach (var category in items)
            {
                // Children are matched to categories by Name. If two children share a Name, only
                // the first one is refreshed.
                var item = this.Stack.Children.OfType<CourseCategoryView>().FirstOrDefault(x => x.Name == category.Name);

                item?.Refresh(category.CourseItems);
            }
        }

        public static readonly BindableProperty ChosenCategoryProperty =
            BindableProperty.Create("ChosenCategory", typeof(string), typeof(CategoriesCoursesVerticalView), "", BindingMode.TwoWay, propertyChanged: ChosenCategoryPropertyChanged);

        public string ChosenCategory
        {
            get
            {
                return (string)GetValue(ChosenCategoryProperty);
            }
            set
            {
                SetValue(ChosenCategoryProperty, value);
            }
        }

        protected virtual void OnChosenCategoryChanged(string oldValue)
        {
            foreach (var item in this.Stack.Children)
            {
                var viewItem = item as CourseCategoryView;

                // Only the first child whose Name equals the new value is handled, because the
                // loop breaks after it.
                if (viewItem.Name == this.ChosenCategory)
                {
                    if (viewItem.Content != viewItem.SecondaryContent)
                    {
                        viewItem.TapGestureRecognizer_OnTapped(null, new System.EventArgs());
                    }

                    // OnPlatform runs the first action on iOS and the second on Android. The null
                    // arguments mean other platforms get no scrolling. On iOS the element's scroll
                    // offset is computed and the view scrolls to that Y with X at 0.
                    Device.OnPlatform(() =>
                    {
                        var pos = this.ScrollViewObject.GetScrollPositionForElement(viewItem, ScrollToPosition.MakeVisible);
                        this.ScrollViewObject.ScrollToAsync(0, pos.Y, true);
                    }, () =>
                    {
                        this.ScrollViewObject.ScrollToAsync(viewItem, ScrollToPosition.MakeVisible, true);
                    }, null, null);
                    break;
                }
            }
        }

        private static void ChosenCategoryPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var control = (CategoriesCoursesVerticalView)bindableObject;
            // The static callback recovers the instance from the bindable object and forwards the
            // old value to the overridable instance hook.
            control.OnChosenCategoryChanged((string)oldValue);
        }

        public static readonly BindableProperty PositionYProperty =
            BindableProperty.Create("PositionY", typeof(string), typeof(CategoriesCoursesVerticalView), "", BindingMode.TwoWay, propertyChanged: PositionYPropertyChanged);

        public string PositionY
        {
            get
            {
                return (string)GetValue(PositionYProperty);
            }
            set
            {
                SetValue(PositionYProperty, value);
            }
        }

        /// <summary>
        /// This hook is empty, so a PositionY change only updates the stored value.
        /// </summary>
        protected virtual void OnPositionYChanged(string oldValue)
        {
        }

        private static void PositionYPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var control = (CategoriesCoursesVerticalView)bindableObject;
            control.OnPositionYChanged((string)oldValue);
        }

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable<CategoryCoursesElement>), typeof(CategoriesCoursesVerticalView), null, BindingMode.TwoWay, propertyChanged: ItemsSourcePropertyChanged);

        public IEnumerable<CategoryCoursesElement> ItemsSource
        {
            get
            {
                return (IEnumerable<CategoryCoursesElement>)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        protected virtual void OnItemsSourceChanged(IEnumerable<CategoryCoursesElement> oldValue)
        {
            // The stack is cleared before the null check, so setting ItemsSource to null leaves
            // the view empty.
            this.Stack.Children.Clear();
            if (this.ItemsSource == null)
            {
                return;
            }

            foreach (var item in this.ItemsSource)
            {
                // Each element is copied into a new child view, so later changes to the element
                // object do not reach an existing child.
                var element = new CourseCategoryView
                {
                    Courses = item.CourseItems,
                    Name = item.Name,
                    CategoryColor = item.CategoryColor
                };

                this.Stack.Children.Add(element);
            }
        }

        private static void ItemsSourcePropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var control = (CategoriesCoursesVerticalView)bindableObject;
            control.OnItemsSourceChanged((IEnumerable<CategoryCoursesElement>)oldValue);
        }

        public class CategoryCoursesElement
        {
            public Color CategoryColor
            {
                get; set;
            }

            public IList<CourseCardView.CourseItem> CourseItems { get; set; }

            public string Name { get; set; }
        }
    }
}
