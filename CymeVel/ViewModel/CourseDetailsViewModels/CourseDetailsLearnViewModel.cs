/*
 * Holds the shown state of one course module on the learning page: the video, the course and
 * presenter details, the transcript and the completion flag. A caller fills it through one of two
 * identical OnParameterArrived overloads. These copy each field from the module item and store the
 * module's Id in the static CourseDetailsViewModel.ModuleId, which later calls use. Video playback
 * drives progress: once the position passes 15 seconds, the module is marked completed locally and
 * on the server. When the video ends, the page moves on to the answer page. The view must assign
 * ScrollToTranscript before the transcript can be expanded.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using Xamarin.Forms;

namespace CymeVel.ViewModel.CourseDetailsViewModels
{
    public class CourseDetailsLearnViewModel : CourseDetailsViewModel
    {
        private readonly IApplicationInfoService applicationInfoService;
        private readonly IModulesService modulesService;

        /// <summary>
        /// Called by ExecuteExpandCommand each time the transcript is expanded; calling it while it
        /// is unassigned throws NullReferenceException.
        /// </summary>
        public Action ScrollToTranscript { get; internal set; }

        #region Fields

        private Command _expandCommand;
        private Command _positionChangedCommand;
        private Command _videoEndedCommand;

        #endregion

        #region Constructors

        public CourseDetailsLearnViewModel(
            IApplicationInfoService applicationInfoService,
            IModulesService modulesService,
            INavigationService navigationService,
            IUserDialogs userDialogs, 
            ITranslationService translationService)
            : base(navigationService, userDialogs, translationService)
        {
            this.applicationInfoService = applicationInfoService;
            this.modulesService = modulesService;

            Color = new ObservableProperty<Color>();
            CourseCategory = new ObservableProperty<string>();
            CourseTitle = new ObservableProperty<string>();
            IconUrl = new ObservableProperty<string>();
            IsCompleted = new ObservableProperty<bool>();
            IsExpanded = new ObservableProperty<bool>();
            ModuleName = new ObservableProperty<string>();
            Order = new ObservableProperty<int>();
            Presenter = new ObservableProperty<string>();
            PresenterId = new ObservableProperty<int>();
            Rating = new ObservableProperty<int>();
            Scenario = new ObservableProperty<string>();
            Transcript = new ObservableProperty<string>();
            VideoSource = new ObservableProperty<string>();

            // Unlike the other commands, this one is created at once and wrapped in an
            // ObservableProperty instead of being built lazily.
            GoToPresenterCommand = new ObservableProperty<Command>(new Command(ExecuteGoToPresenterCommand));
        }
        #endregion

        #region Properties

        public ObservableProperty<Color> Color { get; set; }

        public ObservableProperty<string> CourseCategory { get; set; }

        public ObservableProperty<string> CourseTitle { get; set; }

        public ObservableProperty<string> IconUrl { get; set; }

        public ObservableProperty<bool> IsCompleted { get; set; }

        public ObservableProperty<bool> IsExpanded { get; set; }

        public ObservableProperty<string> ModuleName { get; set; }

        public ObservableProperty<int> Order { get; set; }

        public ObservableProperty<string> Presenter { get; set; }
        
        public ObservableProperty<int> PresenterId { get; set; }

        public ObservableProperty<int> Rating { get; set; }

        public ObservableProperty<string> Scenario { get; set; }

        public ObservableProperty<string> Transcript { get; set; }

        public ObservableProperty<string> VideoSource { get; set; }
        #endregion

        #region Commands

        [ExcludeFromCoverage]
        public Command ExpandCommand => _expandCommand ?? (_expandCommand = new Command(ExecuteExpandCommand));

        public ObservableProperty<Command> GoToPresenterCommand { get; set; }

        [ExcludeFromCoverage]
        public Command PositionChangedCommand => _positionChangedCommand ?? (_positionChangedCommand = new Command(ExecutePositionChangedCommand));

        [ExcludeFromCoverage]
        public Command VideoEndedCommand => _videoEndedCommand ?? (_videoEndedCommand = new Command(ExecuteVideoEndedCommand));
        #endregion

        #region Methods
        /// <summary>
        /// Resets IsExpanded so each module starts with its transcript collapsed, and sets the
        /// static ModuleId that the answer page and MarkCompleted read.
        /// </summary>
        public void OnParameterArrived(Views.Elements.ModuleBriefView.ModuleItem module)
        {
            VideoSource.Value = module.VideoUrl;
            Color.Value = module.Color;
            CourseCategory.Value = module.CourseCategory;
            CourseTitle.Value = module.CourseTitle;
            Presenter.Value = module.Presenter;
            PresenterId.Value = module.PresenterId;
            IsCompleted.Value = module.IsCompleted;
            Order.Value = module.Order;
            ModuleName.Value = module.Name;
            IsExpanded.Value = false;
            Rating.Value = module.Rating;
            Scenario.Value = module.Scenario;
            Transcript.Value = module.Transcript;
            CourseDetailsViewModel.ModuleId= module.Id;
            IconUrl.Value = module.IconUrl;
        }

        /// <summary>
        /// Same copying as the ModuleBriefView overload, for the pager's ModuleItem type; a change
        /// to one overload needs the same change to the other.
        /// </summary>
        public void OnParameterArrived(Views.Elements.BottomModulePagerView.ModuleItem module)
        {
            VideoSource.Value = module.VideoUrl;
            Color.Value = module.Color;
            CourseCategory.Value = module.CourseCategory;
            CourseTitle.Value = module.CourseTitle;
            Presenter.Value = module.Presenter;
            PresenterId.Value = module.PresenterId;
            IsCompleted.Value = module.IsCompleted;
            Order.Value = module.Order;
            ModuleName.Value = module.Name;
            IsExpanded.Value = false;
            Rating.Value = module.Rating;
            Scenario.Value = module.Scenario;
            Transcript.Value = module.Transcript;
            CourseDetailsViewModel.ModuleId= module.Id;
            IconUrl.Value = module.IconUrl;
        }

        private void ExecuteExpandCommand()
        {
            if (!EventDebouncer.ShouldBounce("Expand"))
            {
                return;
            }

            // Toggles the transcript; scrolling happens only on the collapsed-to-expanded step,
            // not when collapsing.
            IsExpanded.Value = !IsExpanded.Value;
            if (IsExpanded.Value)
            {
                ScrollToTranscript();
            }
        }

        private async void ExecuteGoToPresenterCommand(object obj)
        {
            // Stays null unless GetPresenter's result is assigned inside ExecuteAPICall, and the
            // null check below then skips navigation.
            BusinessLogic.Models.API.ApplicationInfo.Output.Presenter presenter = null;

            await Task.Run(() =>
            {
                using var loading = UserDialogsService.Loading("Loading");
                ExecuteAPICall(() =>
                {
                    presenter = applicationInfoService.GetPresenter(PresenterId.Value);
                });
            });

            if (presenter != null)
            {
                NavigationService.NavigateTo(AppPages.WhoWeAreContributorPage, presenter);
            }
        }

        private void ExecutePositionChangedCommand(object obj)
        {
            // The command parameter must be a TimeSpan; any other type makes this cast throw.
            var time = (TimeSpan)obj;
            // The threshold is strictly greater than 15 seconds: 15.0 does not count, 15.1 does.
            // Checking IsCompleted first makes this run once per module, until OnParameterArrived
            // loads a module that is not completed.
            if (!IsCompleted.Value && time > TimeSpan.FromSeconds(15))
            {
                ViewModelLocator.ModulePager.MarkCurrentAsCompleted();
                IsCompleted.Value = true;

                // Fire-and-forget, so position updates are not held up by the server call; it uses
                // the static ModuleId as it is when the task runs.
                Task.Run(() => ExecuteAPICall(() => { modulesService.MarkCompleted(ModuleId); }));
            }
        }

        private void ExecuteVideoEndedCommand()
        {
            if (!EventDebouncer.ShouldBounce("Answers"))
            {
                return;
            }

            // CourseDetailsAnswerViewModel reads its module from the static ModuleId, so no
            // navigation parameter is passed.
            NavigationService.NavigateTo(AppPages.CourseDetailsAnswerPage, null);
            NavigationService.RemovePageBetween();
        }

        #endregion
    }
}
