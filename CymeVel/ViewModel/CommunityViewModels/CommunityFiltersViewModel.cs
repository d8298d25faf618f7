/*
 * Holds the community list filters. LoadData wraps a given list in an ObservableCollection for
 * binding, and SearchType keeps the chosen search type as an integer with change notification.
 * CommunityAllViewModel reads SearchType through ViewModelLocator.Filters and converts it by enum
 * name when querying users.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.Common;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Elements.FiltersRadioGroupView;

namespace CymeVel.ViewModel.CommunityViewModels
{
    public class CommunityFiltersViewModel: BaseViewModel
    {
        private ObservableCollection<FilterCheckboxWithTextElement> _filters;
        private int _searchType;

        public CommunityFiltersViewModel(INavigationService navigationService, IUserDialogs userDialogsService, ITranslationService translationService) : base(navigationService, userDialogsService, translationService)
        {
        }

        [ExcludeFromCoverage]
        public ObservableCollection<FilterCheckboxWithTextElement> Filters
        {
            get => _filters;
            set
            {
                _filters = value;
                OnPropertyChanged(nameof(Filters));
            }
        }

        [ExcludeFromCoverage]
        public int SearchType
        {
            get => _searchType;
            set
            {
                _searchType = value;
                OnPropertyChanged(nameof(SearchType));
            }
        }

        /// <summary>
        /// Replaces the whole collection, so the Filters setter's notification makes bindings pick
        /// up the new list. The ObservableCollection constructor copies the elements, so later
        /// changes to the passed list do not show.
        /// </summary>
        public void LoadData(List<FilterCheckboxWithTextElement> filters)
        {
            Filters = new ObservableCollection<FilterCheckboxWithTextElement>(filters);
        }
    }
}
