/*
 * Shows one course category as a view that switches between two content layouts on each tap and
 * fills a stack with one course card per item. Three bindable properties drive it: setting Courses
 * rebuilds the card stack, while Name and CategoryColor copy their values onto two name labels.
 * Each property's static change callback casts the bindable object back to this view and forwards
 * to an overridable instance handler. Refresh either supplies the first course list or, once a
 * list exists, updates matching cards in place by Id without rebuilding the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CymeVel.Common;
using CymeVel.Views.Base;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class CourseCategoryView : ContentManagerView
    {
        /// <summary>
        /// The default is null, so Courses stays null until it is first assigned; Refresh relies on
        /// that null to decide whether to build the cards or update them.
        /// </summary>
        public static readonly BindableProperty CoursesProperty =
            BindableProperty.Create(nameof(Courses), typeof(IEnumerable<CourseCardView.CourseItem>),
                                    typeof(CourseCategoryView), default(IEnumerable<CourseCardView.CourseItem>),
                                    propertyChanged: CoursesPropertyChanged);

        public static readonly BindableProperty NameProperty =
            BindableProperty.Create(nameof(Name), typeof(string),
                                    typeof(CourseCategoryView), string.Empty,
                                    propertyChanged: NameChanged);

        /// <summary>
        /// The callback runs only when the value changes, so the labels get a colour only after
        /// CategoryColor is first set to something other than black.
        /// </summary>
        public static readonly BindableProperty CategoryColorProperty =
            BindableProperty.Create(nameof(CategoryColor), typeof(Color),
                                    typeof(CourseCategoryView), Color.Black,
                                    propertyChanged: CategoryColorChanged);

        public CourseCategoryView()
        {
            InitializeComponent();
            // Starts on the primary layout, which the tap handler compares against to choose the
            // next layout.
            Content = PrimaryContent;
        }

        public void Refresh(IEnumerable<CourseCardView.CourseItem> items)
        {
            // On the first call, assigning Courses fires CoursesPropertyChanged, which rebuilds
            // the stack through UpdateCourses.
            if (Courses == null)
            {
                Courses = items;
            }
            else
            {
                foreach (var course in items)
                {
                    // Matching is by Id, so an incoming item with no existing card is skipped, and
                    // Courses keeps its earlier sequence.
                    var card = CoursesPerCategoryStack.Children.OfType<CourseCardView>().
                                                       FirstOrDefault(x => x.Course.Id == course.Id);
                    card?.Refresh(course);
                }
            }
        }
        
        public void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // This is a reference comparison, so any content other than PrimaryContent switches
            // back to it.
            if(Content == PrimaryContent)
            {
                Content = SecondaryContent;
            }
            else
            {
                Content = PrimaryContent;
            }
        }

        private void UpdateCourses()
        {
            // Clearing first keeps exactly one card per item; without it, a second assignment
            // would add its cards after the old ones.
            CoursesPerCategoryStack.Children.Clear();
            foreach (var item in Courses)
            {
                CoursesPerCategoryStack.Children.Add(new CourseCardView { Course = item });
            }
        }

        public IEnumerable<CourseCardView.CourseItem> Courses
        {
            get => (IEnumerable<CourseCardView.CourseItem>)GetValue(CoursesProperty);
            set => SetValue(CoursesProperty, value);
        }

        public virtual void OnCoursesChanged(IEnumerable<CourseCardView.CourseItem> oldValue, IEnumerable<CourseCardView.CourseItem> newValue)
        {
            UpdateCourses();
        }

        private static void CoursesPropertyChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((CourseCategoryView)bindableObject).OnCoursesChanged((IEnumerable<CourseCardView.CourseItem>)oldValue, (IEnumerable<CourseCardView.CourseItem>)newValue);
        }

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        protected virtual void OnNameChanged(string oldValue)
        {
            // Reads the new value from Name, which already holds it when the callback runs.
            CategoryNameBeforeLabel.Text = Name;
            CategoryNameAfterLabel.Text = Name;
        }

        private static void NameChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((CourseCategoryView)bindableObject).OnNameChanged((string)oldValue);
        }

        public Color CategoryColor
        {
            get => (Color)GetValue(CategoryColorProperty);
            set => SetValue(CategoryColorProperty, value);
        }

        protected virtual void OnCategoryColorChanged(Color oldValue)
        {
            CategoryNameBeforeLabel.TextColor = CategoryColor;
            CategoryNameAfterLabel.TextColor = CategoryColor;
        }

        private static void CategoryColorChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((CourseCategoryView)bindableObject).OnCategoryColorChanged((Color)oldValue);
        }
    }
}
