using System;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.CourseDetails
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetailsModulesPage : CustomPage
    {
        public CourseDetailsModulesPage(int courseId)
        {
            InitializeComponent();
            // CourseId is only read in OnAppearing, so setting it after InitializeComponent is
            // enough.
            CourseId = courseId;
        }

        public int CourseId { get; set; }

        /// <summary>
        /// Things to do when the page is loaded 
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Reloads on every appearance; the task is not awaited, so the page shows before
            // loading ends.
            ViewModelLocator.CourseDetailsModules.OnParameterArrivedAsync(CourseId);

            // To dispose memory leaks in iOS
            GC.Collect();
        }
    }
}
