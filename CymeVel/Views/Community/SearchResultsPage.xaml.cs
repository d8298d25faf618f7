/*
 * Page listing community search results, backed by the shared SearchResults and Filters view
 * models from ViewModelLocator. The constructor that takes search data resets the filters and
 * marks them as belonging to this page. It then hands the search data to the results view model
 * and fills the filter list with three sort options. OnAppearing sets the title and loads the
 * results each time the page is shown.
 */
using System.Collections.Generic;
using CymeVel.Views.Base;
using CymeVel.Views.Elements;
using CymeVel.ViewModel;
using CymeVel.ViewModel.CommunityViewModels;
using Xamarin.Forms;

namespace CymeVel.Views.Community
{
	[CymeVel.Common.ExcludeFromCoverage]
    public partial class SearchResultsPage : CustomPage
    {
        /// <summary>
        /// Builds only the layout; no search data or filters are passed on.
        /// </summary>
        public SearchResultsPage()
        {
            InitializeComponent();
        }

        public SearchResultsPage(CommunityViewModel.SearchData searchData)
        {
            InitializeComponent();

            ViewModelLocator.RefreshFilters();
            ViewModelLocator.Filters.SearchType = SearchType.SearchResultsPage;
            ViewModelLocator.SearchResults.OnParameterArrived(searchData);

            LoadFilters();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModelLocator.SearchResults.PageTitle = "Search Results";
            // Runs on every appearance, not just the first, so returning to the page reloads the
            // results.
            ViewModelLocator.SearchResults.LoadData();
        }

        void LoadFilters()
        {
            var filters = new List<FiltersRadioGroupView.FilterCheckboxWithTextElement>
            {
                new FiltersRadioGroupView.FilterCheckboxWithTextElement
                {
                    // Each option's Id is the integer value of a SearchFiltersType member, so a
                    // chosen option maps back to that sort order.
                    Id = (int)SearchFiltersType.ByRelevance,
                    Text = "Show by relevance"
                },
                new FiltersRadioGroupView.FilterCheckboxWithTextElement
                {
                    Id = (int)SearchFiltersType.AlphabeticOrder,
                    Text = "Show by alphabetic order"
                },
                new FiltersRadioGroupView.FilterCheckboxWithTextElement
                {
                    Id = (int)SearchFiltersType.MostActive,
                    Text = "Show most active"
                }
            };

            ViewModelLocator.Filters.LoadData(filters);
        }
    }
}
