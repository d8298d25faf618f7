/*
 * Shows the full course list grouped by category and can preselect one category passed in by a
 * caller. Each time the page appears, it loads the categories, builds the upper carousel and
 * refreshes modules through ViewModelLocator. CategoryName is cleared right after use, so the
 * preselection applies only to the first appearance after the category is set.
 */
using System;
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Elements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static CymeVel.Common.XFConstants;

namespace CymeVel.Views.Courses
{
    [ExcludeFromCoverage]
    public partial class CoursesAllCoursesPage : Base.CustomPage
    {
        public CoursesAllCoursesPage()
        {
            InitializeComponent();
            CategoryName = string.Empty;
        }

        public CoursesAllCoursesPage(string categoryName)
        {
            InitializeComponent();
            CategoryName = categoryName;
        }

        public string CategoryName { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The category name is captured as an argument here, so clearing CategoryName below
            // does not affect the population that is still running.
            PopulateStack(CategoryName);
            CategoryName = string.Empty;
            LoadUpperCarousel();
            ViewModelLocator.UpperCarousel.CurrentPage = 2;
            ViewModelLocator.RefreshModules();
        }

        void LoadUpperCarousel()
        {
            var list = new List<UpperCarouselView.UpperCarouselElement>
            {
                new UpperCarouselView.UpperCarouselElement
                {
                    Title = "Search",
                    ActionText = nameof(CoursesSearchPage),
                },
                new UpperCarouselView.UpperCarouselElement
                {
                    Title = "All courses",
                    ActionText = nameof(CoursesAllCoursesPage),
                },
                new UpperCarouselView.UpperCarouselElement
                {
                    Title = "",
                    ActionText = "",
                }
            };

            ViewModelLocator.UpperCarousel.SetUpUpperCarouselElements(list);
            ViewModelLocator.UpperCarousel.CurrentPage = 2;
        }


        /// <summary>
        /// The method is async void and is not awaited, so OnAppearing continues while categories
        /// load. Clearing ChosenCategory first means the following assignment is a change from the
        /// previous value whenever categoryName is non-empty.
        /// </summary>
        async void PopulateStack(string categoryName)
        {
            IEnumerable<CategoriesCoursesVerticalView.CategoryCoursesElement> categories = await ViewModelLocator.CoursesAll.GetCategoriesWithItems();
            stackCat.Refresh(categories);
            stackCat.ChosenCategory = string.Empty;
            stackCat.ChosenCategory = categoryName;
        }

    }
}
