/*
 * Displays a course in detail with category, color, description, name and icon, followed by a
 * stack of module summary views. Assigning a new Course instance fires CourseChanged and then
 * OnCourseChanged, which runs every Update method. UpdateModules rebuilds ModulesStack with one
 * ModuleBriefView per module. Each of those views receives a ModuleItem carrying course-level
 * fields plus the whole module sequence. Replacing the Course instance is the only way the display
 * updates here.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using CymeVel.Common;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class CourseDetailedCardView : ContentView
    {
        #region Fields

        public static readonly BindableProperty CourseProperty = BindableProperty.Create("Course", typeof(CourseItem), typeof(CourseDetailedCardView), defaultValue: default(CourseItem), defaultBindingMode: BindingMode.TwoWay, propertyChanged: CourseChanged);

        #endregion

        #region Properties

        public CourseItem Course
        {
            get { return (CourseItem)GetValue(CourseProperty); }
            set { SetValue(CourseProperty, value); }
        }

        #endregion

        #region Constructors

        public CourseDetailedCardView()
        {
            InitializeComponent();
        }


        #endregion

        #region Protected methods

        /// <summary>
        /// Each step reads Course, so the new value must be non-null.
        /// </summary>
        protected virtual void OnCourseChanged(CourseItem oldValue)
        {
            UpdateCategory();
            UpdateColor();
            UpdateDescription();
            UpdateName();
            UpdateIcon();
            UpdateModules();
        }

        #endregion

        #region Private methods

        private void UpdateCategory()
        {
            CourseCategoryLabel.Text = Course.Category;
        }

        private void UpdateColor()
        {
            CourseCategoryLabel.TextColor = Course.Color;
        }

        private void UpdateDescription()
        {
            DescriptionLabel.Text = Course.Description;
        }

        private void UpdateIcon()
        {
            if (Course.IconUrl is null) return;
            CourseIcon.Source = ImageSource.FromUri(new Uri(Course.IconUrl));
        }

        private void UpdateModules()
        {
            // Modules starts as an empty list from the CourseItem constructor. The label is shown
            // only when at least one module exists.
            if (Course.Modules.Count() == 0)
            {
                ClickOnModulesLabel.IsVisible = false;
            }
            else
            {
                ClickOnModulesLabel.IsVisible = true;
            }

            // The stack is cleared before it is filled again, so switching courses does not append
            // duplicate module views.
            ModulesStack.Children.Clear();

            // Select is deferred, so modules is a query rather than a list. It runs again on each
            // enumeration and reads Course at that moment. Rating is truncated, so 4.7 becomes 4.
            var modules = Course.Modules.Select(x => new ModuleBriefView.ModuleItem
            {
                Color = Course.Color,
                CourseCategory = Course.Category,
                CourseTitle = Course.Name,
                IconUrl = Course.IconUrl,
                Id = x.Id,
                Name = x.Name,
                Order = x.Order,
                Presenter = x.Presenter,
                PresenterId = x.PresenterId,
                Rating = (int) x.Rating,
                Scenario = x.Scenario,
                Transcript = x.Transcript,
                VideoUrl = x.VideoUrl,
                IsCompleted = x.IsCompleted
            });

            foreach (var item  in modules)
            {
                // Every view shares the same modules query as AllModules, alongside its own item.
                var view = new ModuleBriefView()
                {
                    Module = item,
                    AllModules = modules
                };

                ModulesStack.Children.Add(view);
            }
        }

        private void UpdateName()
        {
            CourseNameLabel.Text = Course.Name;
        }

        private static void CourseChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var cardView = (CourseDetailedCardView)bindableObject;
            cardView.OnCourseChanged((CourseItem)oldValue);
        }

        #endregion

        #region Helper classes

        /// <summary>
        /// Modules is initialized here so that UpdateModules can call Count() and Select() on a
        /// course that has no modules assigned.
        /// </summary>
        public class CourseItem
        {
            public CourseItem()
            {
                Modules = new List<ModuleItem>();
            }

            #region Properties

            public string Category { get; set; }
            public Color Color { get; set; }
            public int CompletedModulesCount { get; set; }
            public string Description { get; set; }
            public string IconUrl { get; set; }
            public int Id { get; set; }
            public DateTime? LastAttempt { get; set; }
            public IList<ModuleItem> Modules { get; set; }
            public string Name { get; set; }
            public int TotalModulesCount { get; set; }

            #endregion
        }

        public class ModuleItem
        {
            #region Properties

            public int Id { get; set; }
            public Boolean IsCompleted { get; set; }
            public string Name { get; set; }
            public int Order { get; set; }
            public string Presenter { get; set; }
            public int PresenterId { get; set; }
            /// <summary>
            /// The card converts this to int by truncation before handing it to ModuleBriefView.
            /// </summary>
            public double Rating { get; set; }
            public string Scenario { get; set; }
            public string Transcript { get; set; }
            public string VideoUrl { get; set; }

            #endregion
        }
        #endregion
    }
}
