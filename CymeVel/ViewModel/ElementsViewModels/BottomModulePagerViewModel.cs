/*
 * A view model for a pager that steps through a course's modules one at a time. It is seeded
 * through OnParameterArrived, either with ModuleBriefView items that are first copied into
 * BottomModulePagerView items or with pager items directly. From the current module's Order it
 * derives the position text and whether a previous or next module exists. The next and previous
 * commands take the pager view as their parameter, set its Module to the neighbouring Order, hand
 * it the shared AllModules list, and open the course learn page with it while a loading indicator
 * is shown.
 */
namespace CymeVel.ViewModel.ElementsViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using CymeVel.BusinessLogic.Interfaces.API;
    using CymeVel.Common;
    using CymeVel.Helpers;
    using CymeVel.Services.Interfaces;
    using CymeVel.Views.Elements;
    using Xamarin.Forms;

    using BottomModulePagerView = CymeVel.Views.Elements.BottomModulePagerView;

    /// <summary>
    /// BottomModulePagerViewModel
    /// </summary>
    public class BottomModulePagerViewModel : BaseViewModel
    {
        private ObservableCollection<BottomModulePagerView.ModuleItem> _allModules;
        private bool _allowGoToNext;
        private bool _allowGoToPrevious;
        private BottomModulePagerView.ModuleItem _module;
        private string _text;
        private Command _goToNextCommand;
        private Command _goToPreviousCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="BottomModulePagerViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">The navigationService<see cref="INavigationService"/>.</param>
        /// <param name="userDialogs">The userDialogs<see cref="IUserDialogs"/>.</param>
        /// <param name="translationService">The translationService<see cref="ITranslationService"/>.</param>
        public BottomModulePagerViewModel(INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService)
            : base(navigationService, userDialogs, translationService)
        {
        }

        /// <summary>
        /// Every property setter here raises OnPropertyChanged on each assignment, even when the
        /// new value equals the old one.
        /// </summary>
        [ExcludeFromCoverage]
        public ObservableCollection<BottomModulePagerView.ModuleItem> AllModules
        {
            get => _allModules;
            set
            {
                _allModules = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public bool AllowGoToNext
        {
            get => _allowGoToNext;
            set
            {
                _allowGoToNext = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public bool AllowGoToPrevious
        {
            get => _allowGoToPrevious;
            set
            {
                _allowGoToPrevious = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public BottomModulePagerView.ModuleItem Module
        {
            get => _module;
            set
            {
                _module = value;
                OnPropertyChanged();
            }
        }

        [ExcludeFromCoverage]
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// OnParameterArrived
        /// </summary>
        /// <param name="module">The module<see cref="ModuleBriefView.ModuleItem"/>.</param>
        /// <param name="allModules">The allModules<see cref="IEnumerable{T}"/>.</param>
        public void OnParameterArrived(ModuleBriefView.ModuleItem module, IEnumerable<ModuleBriefView.ModuleItem> allModules)
        {
            // The Select is deferred, so each enumeration of collection builds fresh
            // BottomModulePagerView items. The item found on the next line is therefore a
            // different object from the matching entry later copied into AllModules.
            var collection = allModules.Select(x => new BottomModulePagerView.ModuleItem()
            {
                Color = x.Color,
                CourseCategory = x.CourseCategory,
                CourseTitle = x.CourseTitle,
                IconUrl = x.IconUrl,
                Id = x.Id,
                IsCompleted = x.IsCompleted,
                Name = x.Name,
                Order = x.Order,
                Presenter = x.Presenter,
                PresenterId = x.PresenterId,
                Rating = x.Rating,
                Scenario = x.Scenario,
                Transcript = x.Transcript,
                VideoUrl = x.VideoUrl,
            });
            // The current module is matched on both Id and Order. FirstOrDefault yields null if no
            // copied item matches.
            var data = collection.FirstOrDefault(x => x.Id == module.Id && x.Order == module.Order);
            // Because data and collection are pager types, this call resolves to the pager
            // overload below.
            this.OnParameterArrived(data, collection);
        }

        /// <summary>
        /// OnParameterArrived
        /// </summary>
        /// <param name="module">The module<see cref="BottomModulePagerView.ModuleItem"/>.</param>
        /// <param name="allModules">The allModules<see cref="IEnumerable{T}"/>.</param>
        public void OnParameterArrived(BottomModulePagerView.ModuleItem module, IEnumerable<BottomModulePagerView.ModuleItem> allModules)
        {
            this.AllModules = new ObservableCollection<BottomModulePagerView.ModuleItem>(allModules);
            this.Module = module;
            // The position is the module's own Order, not its index. For example, a module with
            // Order 3 in a list of 5 gives "Module 3 of 5".
            this.Text = $"Module {module.Order} of {allModules.Count()}";
            // Both flags compare Order values. For Orders 1 to 5 with the current Order 1,
            // previous is false and next is true; with Order 5 it is the reverse.
            this.AllowGoToPrevious = allModules.Any(x => x.Order < module.Order);
            this.AllowGoToNext = allModules.Any(x => x.Order > module.Order);
        }

        /// <summary>
        /// MarkCurrentAsCompleted
        /// </summary>
        public void MarkCurrentAsCompleted()
        {
            // Module and the matching AllModules entry can be separate objects (see the copy
            // above), so both are flagged. First throws InvalidOperationException if no entry has
            // the current Id.
            this.Module.IsCompleted = true;
            this.AllModules.First(x => x.Id == this.Module.Id).IsCompleted = true;
        }

        /// <summary>
        /// obj must be the BottomModulePagerView itself; the cast inside the try throws otherwise,
        /// and the finally still hides the loading indicator.
        /// </summary>
        private async void ExecuteGoToNextCommand(object obj)
        {
            // The loading indicator is shown, then the method awaits 50 ms before starting the
            // navigation work.
            UserDialogsService.ShowLoading();
            await Task.Delay(50);
            try
            {
                var pager = (BottomModulePagerView)obj;
                // The next module is the one whose Order is exactly one higher. Gaps in Order give
                // null here, because FirstOrDefault returns null when nothing matches.
                pager.Module = AllModules.FirstOrDefault(x => x.Order == pager.Module.Order + 1);
                // The pager receives this view model's own collection, so the page opened next
                // works with the same list and its completion flags.
                pager.AllModules = this.AllModules;
                // The page is opened with the updated pager as its parameter, and then
                // RemovePageBetween is called.
                NavigationService.NavigateTo(AppPages.CourseDetailsLearnPage, pager);
                NavigationService.RemovePageBetween();
                await Task.Delay(50);
            }
            finally
            {
                UserDialogsService.HideLoading();
            }
        }

        /// <summary>
        /// This mirrors ExecuteGoToNextCommand but targets the module whose Order is exactly one
        /// lower.
        /// </summary>
        private async void ExecuteGoToPreviousCommand(object obj)
        {
            UserDialogsService.ShowLoading();
            await Task.Delay(50);
            try
            {
                var pager = (BottomModulePagerView)obj;
                pager.Module = AllModules.FirstOrDefault(x => x.Order == pager.Module.Order - 1);
                pager.AllModules = this.AllModules;
                NavigationService.NavigateTo(AppPages.CourseDetailsLearnPage, pager);
                NavigationService.RemovePageBetween();
                await Task.Delay(50);
            }
            finally
            {
                UserDialogsService.HideLoading();
            }
        }

        /// <summary>
        /// Each command is created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        [ExcludeFromCoverage]
        public Command GoToNextCommand => _goToNextCommand ?? (_goToNextCommand = new Command(ExecuteGoToNextCommand));

        [ExcludeFromCoverage]
        public Command GoToPreviousCommand => _goToPreviousCommand ?? (_goToPreviousCommand = new Command(ExecuteGoToPreviousCommand));
    }
}
