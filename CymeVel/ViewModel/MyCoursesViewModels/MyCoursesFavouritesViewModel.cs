/*
 * Shows the user's favourite courses by filtering the full my-courses list. LoadData calls
 * GetMyCourses on a worker thread with a loading dialog open, keeps the courses whose IsFavourite
 * equals true, and hands the materialised list to LoadFavouriteCourses. That method maps each
 * course to a CoursesVerticalElement and swaps in a new FavouritesCourses collection with a single
 * property change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using CymeVel.ViewModel;
using CymeVel.Services.Interfaces;
using CymeVel.BusinessLogic.Interfaces.API;
using System.Linq;
using CymeVel.BusinessLogic.Models.API.Profile.Output;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.BusinessLogic.Models.Common;
using static CymeVel.Views.Elements.CoursesVerticalView;
using static CymeVel.BusinessLogic.Models.API.Courses.Output.Course;
using CymeVel.Helpers;
using Acr.UserDialogs;
using CymeVel.Common;

namespace CymeVel.ViewModel.MyCoursesViewModels
{
    public class MyCoursesFavouritesViewModel : MyCoursesViewModel
    {
        private readonly ICoursesService _coursesService;
        private ObservableCollection<CoursesVerticalElement> _favouritesCourses;
        public MyCoursesFavouritesViewModel(INavigationService navigationService, ICoursesService courseServices, 
            IUserDialogs userDialogs, ITranslationService translationService) 
            : base(navigationService, userDialogs, translationService)
        {
            _coursesService = courseServices;
        }
        [ExcludeFromCoverage]
        public ObservableCollection<CoursesVerticalElement> FavouritesCourses
        {
            get { return _favouritesCourses; }
            set
            {
                // Replacing the backing field and then notifying is the only way this list
                // updates; items are never added to an existing collection.
                _favouritesCourses = value;
                OnPropertyChanged(nameof(FavouritesCourses));
            }
        }

        public async Task LoadData()
        {
            await Task.Run(() =>
            {
                using (UserDialogsService.Loading())
                {
                    ExecuteAPICall(() =>
                    {
                        
                        // ToList runs the filter once, before mapping. With three courses and only
                        // the second marked, one element results; with none marked, the view gets
                        // an empty collection.
                        var favouriteCourses = _coursesService.GetMyCourses().Where(x => x.IsFavourite == true).ToList();
                        LoadFavouriteCourses(favouriteCourses);
                    });
                }
            });
        }

        /// <summary>
        /// Same field mapping as the completed and ongoing lists: Title feeds Name, AllModulesCount
        /// feeds TotalModulesCount, and Color is converted from hex.
        /// </summary>
        void LoadFavouriteCourses(IList<Course> favouriteCourses)
        {
            IList<CoursesVerticalElement> Data = new List<CoursesVerticalElement>();
            foreach (Course item in favouriteCourses)
			{
                Data.Add(new CoursesVerticalElement()
                {
                    Category = item.Category,
                    Color = ColorHelper.FromHex(item.Color),
                    CompletedModulesCount = item.CompletedModulesCount,
                    LastAttempt = item.LastAttempt,
                    Name = item.Title,
                    TotalModulesCount = item.AllModulesCount,
                    Id = item.Id,
                    IconUrl = item.IconUrl
                });
			}
            FavouritesCourses = new ObservableCollection<CoursesVerticalElement>(Data);
        }
    }
}
