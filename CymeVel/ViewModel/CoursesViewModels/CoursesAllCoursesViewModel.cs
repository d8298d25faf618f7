/*
 * Loads the user's courses from the courses service, turns each one into a CourseItem for the card
 * views, and groups those items into category elements for the vertical categories view.
 * GetCategoriesWithItems fetches and maps the courses inside a loading dialog on a background
 * task. It then hands the flat list to SortCoursesPerCategories, stores the grouped result in the
 * bindable CategoryCoursesItems, and returns that same collection.
 */
using CymeVel.Services.Interfaces;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.Common;
using CymeVel.Helpers;
using static CymeVel.Views.Elements.CategoriesCoursesVerticalView;
using static CymeVel.Views.Elements.CourseCardView;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CymeVel.ViewModel.CoursesViewModels
{
    public class CoursesAllCoursesViewModel : CoursesViewModel
    {
        private ObservableCollection<CategoryCoursesElement> _categoryCoursesItems;
        [ExcludeFromCoverage]
        public ObservableCollection<CategoryCoursesElement> CategoryCoursesItems
        {
            get => _categoryCoursesItems;
            set       
            {
                _categoryCoursesItems = value;
                OnPropertyChanged(nameof(CategoryCoursesItems));
            }
        }

        private readonly ICoursesService _coursesService;

        public CoursesAllCoursesViewModel(INavigationService navigationService, ICoursesService coursesService, 
             IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
            _coursesService = coursesService;
        }
    
        public async Task<IEnumerable<CategoryCoursesElement>> GetCategoriesWithItems()
        {
            IList<CourseItem> elements = new List<CourseItem>();
            var coursesCategoriesWithItems = new List<CategoryCoursesElement>();

            // All the work, including the service call and the grouping, runs on a thread-pool
            // task, and the loading dialog is disposed only when the using block ends, after
            // grouping has finished.
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading("Loading", null))
                {
                    ExecuteAPICall(() =>
                    {
                        // Each course's fields map one to one onto a CourseItem: Title becomes
                        // Name, AllModulesCount becomes TotalModulesCount, and the hex Color
                        // string becomes a Color through ColorHelper.
                        var courses = _coursesService.GetCourses();
                        foreach (var course in courses)
                        {
                            elements.Add(new CourseItem
                            {
                                Id = course.Id,
                                Category = course.Category,
                                Color = ColorHelper.FromHex(course.Color),
                                CompletedModulesCount = course.CompletedModulesCount,
                                LastAttempt = course.LastAttempt,
                                Name = course.Title,
                                TotalModulesCount = course.AllModulesCount,
                                IconUrl = course.IconUrl
                            });
                        }
                    });

                    // Grouping works on whatever elements holds after ExecuteAPICall returns, and
                    // an empty list gives an empty collection.
                    coursesCategoriesWithItems = SortCoursesPerCategories(elements);
                    CategoryCoursesItems = new ObservableCollection<CategoryCoursesElement>(coursesCategoriesWithItems);
                }
            });

            // Returns the property, which holds the same elements as the local grouped list built
            // above.
            return CategoryCoursesItems;
        }

        /// <summary>
        /// Groups courses by their exact, case-sensitive Category string. Categories keep the order
        /// in which they first appear, and courses keep their input order within each category. The
        /// category colour comes from the first course seen in that category. Example: A(X), B(Y),
        /// C(X) gives [X: A, C] then [Y: B].
        /// </summary>
        private List<CategoryCoursesElement> SortCoursesPerCategories(IList<CourseItem> courses)
        {
            var coursesCategoriesWithItems = new List<CategoryCoursesElement>();
            
            foreach (var course in courses)
            {
                // All returns true on an empty list, so the first course always opens a new
                // category; each course scans every category seen so far.
                if (coursesCategoriesWithItems.All(x => x.Name != course.Category))
                {
                    coursesCategoriesWithItems.Add(new CategoryCoursesElement
                    {
                        Name = course.Category,
                        CourseItems = new List<CourseItem> {course},
                        CategoryColor = course.Color
                    });
                }
                else
                {
                    var category = coursesCategoriesWithItems.FirstOrDefault(x => x.Name == course.Category);
                    category?.CourseItems.Add(course);
                }
            }

            return coursesCategoriesWithItems;
        }
    }
}
