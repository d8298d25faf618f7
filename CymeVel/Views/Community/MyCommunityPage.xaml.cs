/*
 * Sets up the My Community screen by writing into view models shared through ViewModelLocator
 * rather than holding state of its own. The constructor resets the shared filters, marks the
 * search as a relevancy search and installs three sort options. Each time the page appears it
 * clears earlier community results, selects carousel page 2, sets the title and asks the view
 * model to load data.
 */
using System.Collections.Generic;
using CymeVel.Common;
using CymeVel.ViewModel;
using CymeVel.Views.Base;
using Xamarin.Forms.Xaml;

namespace CymeVel.Views.Community
{
    [ExcludeFromCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCommunityPage
    {
        public MyCommunityPage()
        {
            InitializeComponent();
            // SearchType and the options are set after RefreshFilters, so they land on the fresh
            // filters and not on ones left by another page.
            ViewModelLocator.RefreshFilters();
            ViewModelLocator.Filters.SearchType = (int)FilterType.Relevancy;
            LoadFilters();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Results are cleared before LoadData so results from another community page are not
            // shown first.
            ViewModelLocator.RefreshSearchResultsCommunity();
            // CurrentPage is set to 2 without rebuilding the carousel, so it relies on elements
            // set up elsewhere.
            ViewModelLocator.UpperCarousel.CurrentPage = 2;
            ViewModelLocator.MyCommunity.PageTitle = "My Community";
            ViewModelLocator.MyCommunity.LoadData();
        }

        void LoadFilters()
        {
            // These three entries, with their FilterType Ids and order, match the ones
            // CommunityAllPage builds.
            List<Views.Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement> theList = new List<Views.Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement>()
            {
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.Relevancy, Text="Show by relevance"},
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.Alphabetic, Text="Show by alphabetic order"},
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.Active, Text="Show most active"},
            };
            ViewModelLocator.Filters.LoadData(theList);
        }
    }
}
