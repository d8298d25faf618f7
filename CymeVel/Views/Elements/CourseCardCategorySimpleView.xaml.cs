using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// A small card for one course category: its colour, name and course count. A tap opens the
    /// category in the all courses page through CategorySimpleViewModel.
    /// </summary>
    [ExcludeFromCoverage]
    public partial class CourseCardCategorySimpleView : ContentView
    {
        public static readonly BindableProperty CategorySimpleProperty =
            BindableProperty.Create(nameof(CategorySimple), typeof(CategorySimpleElement), typeof(CourseCardCategorySimpleView), null);

        public CourseCardCategorySimpleView()
        {
            InitializeComponent();
        }

        public CategorySimpleElement CategorySimple
        {
            get => (CategorySimpleElement)GetValue(CategorySimpleProperty);
            set => SetValue(CategorySimpleProperty, value);
        }

        public class CategorySimpleElement
        {
            public Color CardColor { get; set; }

            public string CategoryName { get; set; }

            public int CoursesCount { get; set; }
        }
    }
}
