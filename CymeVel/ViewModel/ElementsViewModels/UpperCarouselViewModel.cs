/*
 * Drives a three-label top carousel that also serves as navigation. Setting CurrentPage raises its
 * change notification and then recolours the labels so that only the matching one is highlighted.
 * SetUpUpperCarouselElements replaces the bound item collection. UpperCarouselCommand navigates to
 * the page named by the tapped label. The three label colour properties are set only by
 * SetActivePage.
 */
using CymeVel.Services.Interfaces;
using Acr.UserDialogs;
using CymeVel.Views.Elements;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Helpers;

namespace CymeVel.ViewModel.ElementsViewModels
{
    public class UpperCarouselViewModel : BaseViewModel
    {
        /// <summary>
        /// One-based index of the shown carousel page, matched against Label1 to Label3 in
        /// SetActivePage.
        /// </summary>
        private int _currentPage;

        [ExcludeFromCoverage]
        public int CurrentPage
        {
            get => _currentPage;
            set
            {
                _currentPage = value;
                OnPropertyChanged(nameof(CurrentPage));
                // SetActivePage runs after the notification, so synchronous listeners of
                // CurrentPage can still see the previous label colours.
                SetActivePage(value);
            }
        }

        private Color _label1Color;
        [ExcludeFromCoverage]
        public Color Label1Color
        {
            get => _label1Color;
            set
            {
                _label1Color = value;
                OnPropertyChanged(nameof(Label1Color));
            }
        }

        private Color _label2Color;
        [ExcludeFromCoverage]
        public Color Label2Color
        {
            get => _label2Color;
            set
            {
                _label2Color = value;
                OnPropertyChanged(nameof(Label2Color));
            }
        }

        private Color _label3Color;
        [ExcludeFromCoverage]
        public Color Label3Color
        {
            get => _label3Color;
            set
            {
                _label3Color = value;
                OnPropertyChanged(nameof(Label3Color));
            }
        }

        private ObservableCollection<UpperCarouselView.UpperCarouselElement> _upperCarouselElements;

        [ExcludeFromCoverage]
        public ObservableCollection<UpperCarouselView.UpperCarouselElement> UpperCarouselElements
        {
            get => _upperCarouselElements;
            set
            {
                _upperCarouselElements = value;
                OnPropertyChanged(nameof(UpperCarouselElements));
            }
        }

        #region Constructor

        public UpperCarouselViewModel(INavigationService navigationService, IUserDialogs userDialogs, ITranslationService translationService) : base(navigationService, userDialogs, translationService)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This method is used to set the Upper carousel items.
        /// </summary>
        public void SetUpUpperCarouselElements(List<UpperCarouselView.UpperCarouselElement> elements)
        {
            // Each call creates a new collection rather than refilling the old one, so the view
            // rebinds once through the property setter; a null list throws ArgumentNullException.
            UpperCarouselElements = new ObservableCollection<UpperCarouselView.UpperCarouselElement>(elements);
        }

        #endregion

        #region Commands implementation

        private Command _upperCarouselCommand;

        [ExcludeFromCoverage]
        public Command UpperCarouselCommand => _upperCarouselCommand ?? 
                                               (_upperCarouselCommand = new Command(ExecuteUpperCarouselCommand));

        /// <summary>
        /// The parameter is the tapped Label, and its ClassId holds the name of an AppPages member.
        /// </summary>
        private void ExecuteUpperCarouselCommand(object obj)
        {
            var label = (Label)obj;
            var classId = label.ClassId;
            // The method returns early when CheckCurrentPage returns false and again when the
            // debouncer keyed on "UpperCarouselCommand" returns false, so a tap navigates only
            // when both checks pass.
            if (!NavigationService.CheckCurrentPage(classId)) return;

            if (!EventDebouncer.ShouldBounce("UpperCarouselCommand")) return;
            
            // The ClassId is parsed into the page enum, navigation passes no parameter, and
            // RemovePageBetween is called only after NavigateTo.
            AppPages.TryParse(classId, out AppPages page);
            NavigationService.NavigateTo(page, null);
            NavigationService.RemovePageBetween();
        }

        [ExcludeFromCoverage]
        private void SetActivePage(int which)
        {
            // Values 1 to 3 colour the matching label with the OrangeCustom resource and the other
            // two with GreyCustom; any other value, such as 0 or 4, leaves all three colours
            // unchanged. Example: which = 2 gives grey, orange, grey.
            switch (which)
            {
                case 1:
                    Label1Color = (Color) Application.Current.Resources["OrangeCustom"];
                    Label2Color = (Color) Application.Current.Resources["GreyCustom"];
                    Label3Color = (Color) Application.Current.Resources["GreyCustom"];
                    break;
                case 2:
                    Label1Color = (Color) Application.Current.Resources["GreyCustom"];
                    Label2Color = (Color) Application.Current.Resources["OrangeCustom"];
                    Label3Color = (Color) Application.Current.Resources["GreyCustom"];
                    break;
                case 3:
                    Label1Color = (Color) Application.Current.Resources["GreyCustom"];
                    Label2Color = (Color) Application.Current.Resources["GreyCustom"];
                    Label3Color = (Color) Application.Current.Resources["OrangeCustom"];
                    break;
            }
        }

        #endregion
    }
}
