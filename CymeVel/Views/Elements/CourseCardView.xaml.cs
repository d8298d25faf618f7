/*
 * Displays one course as a card with category, accent color, name, days since the last attempt,
 * module progress and icon. Assigning a new Course instance fires CourseChanged, then
 * OnCourseChanged, then the private Refresh, which pushes each field into its named XAML element.
 * The public Refresh(item) instead copies values into the existing Course object and redraws
 * explicitly. Every Update method reads Course directly, so Course must be non-null whenever a
 * refresh runs.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CymeVel.Common;

namespace CymeVel.Views.Elements
{
    [ExcludeFromCoverage]
    public partial class CourseCardView : ContentView
    {
        #region Fields

        /// <summary>
        /// The change callback runs only when a different value is set. Assigning the same instance
        /// again does not trigger a redraw.
        /// </summary>
        public static readonly BindableProperty CourseProperty = BindableProperty.Create("Course", typeof(CourseItem), typeof(CourseCardView), defaultValue: default(CourseItem), defaultBindingMode: BindingMode.TwoWay, propertyChanged: CourseChanged);

        #endregion

        #region Properties

        public CourseItem Course
        {
            get { return (CourseItem)GetValue(CourseProperty); }
            set { SetValue(CourseProperty, value); }
        }

        #endregion

        #region Constructors

        public CourseCardView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// CourseItem raises no change notifications, so changing its properties alone never
        /// redraws the card. With no course yet, assigning item fires the bindable callback and
        /// that draws the card. Otherwise every field is copied onto the current instance, so other
        /// holders of that object see the new values, and the card is then redrawn by hand.
        /// </summary>
        public void Refresh(CourseItem item)
        {
            if (Course is null)
            {
                Course = item;
                return;
            }

            Course.Category = item.Category;
            Course.Color = item.Color;
            Course.CompletedModulesCount = item.CompletedModulesCount;
            Course.IconUrl = item.IconUrl;
            Course.Id = item.Id;
            Course.LastAttempt = item.LastAttempt;
            Course.Name = item.Name;
            Course.TotalModulesCount = item.TotalModulesCount;
            Refresh();
        }

        #endregion

        #region Protected methods

        protected virtual void OnCourseChanged(CourseItem oldValue)
        {
            Refresh();
        }

        #endregion

        #region Private methods

        private void Refresh()
        {
            UpdateCategory();
            UpdateColor();
            UpdateName();
            UpdateLastAttempt();
            UpdateProgress();
            UpdateIcon();
        }

        private void UpdateCategory()
        {
            CourseCategoryLabel.Text = Course.Category;
        }

        private void UpdateColor()
        {
            DownGrid.BackgroundColor = Course.Color;
            CourseCategoryLabel.TextColor = Course.Color;
        }

        private void UpdateIcon()
        {
            // A null URL keeps whatever icon was shown before. The Uri constructor expects an
            // absolute URI string.
            if (Course.IconUrl is null) return;
            CourseIcon.Source = ImageSource.FromUri(new Uri(Course.IconUrl));
        }

        private void UpdateLastAttempt()
        {
            if (Course.LastAttempt.HasValue)
            {
                // The cast truncates toward zero. For example, 66 hours is 2.75 days, which shows
                // "2d ago". Less than a day shows "0d ago".
                var daysSinceLastAttempt = (int) (SystemTime.Current - Course.LastAttempt.Value).TotalDays;
                LastAttemptLabel.Text = string.Format("{0}d ago", daysSinceLastAttempt);
            }
            else LastAttemptLabel.Text = string.Empty;
        }

        private void UpdateName()
        {
            CourseNameLabel.Text = Course.Name;
        }

        private void UpdateProgress()
        {
            ProgressLabel.Text = string.Format("{0} of {1}", Course.CompletedModulesCount, Course.TotalModulesCount);
            // With no modules the bar is set to 0. Without this, 0/0 in double arithmetic would
            // give NaN.
            if (Course.TotalModulesCount == 0)
            {
                ProgressBar.Progress = 0;
                return;
            }

            // The cast forces floating-point division, so 3 of 8 gives 0.375 instead of integer 0.
            ProgressBar.Progress = (double)Course.CompletedModulesCount / Course.TotalModulesCount;
        }

        private static void CourseChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            var cardView = (CourseCardView)bindableObject;
            cardView.OnCourseChanged((CourseItem)oldValue);
        }

        #endregion

        /// <summary>
        /// This is a plain data holder with no change notification. Editing its properties does not
        /// refresh the card.
        /// </summary>
        public class CourseItem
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
    }
}
