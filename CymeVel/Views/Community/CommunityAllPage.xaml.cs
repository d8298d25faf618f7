/*
 * Sets up the community "All" tab on view models shared through ViewModelLocator. The constructor
 * calls RefreshFilters, sets the filter search type to Relevancy and loads three sort options.
 * Each time the page appears, it rebuilds the upper carousel, marks its first entry current,
 * refreshes community search results and loads the page data. Filters are built once per page
 * instance, while the carousel and results are rebuilt on every appearance.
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
    public partial class CommunityAllPage
    {
        public CommunityAllPage()
        {
            InitializeComponent();
            ViewModelLocator.RefreshFilters();
            // Search type Relevancy is shared with MyCommunityPage; the shared-interests page uses
            // CommunitySchool.
            ViewModelLocator.Filters.SearchType = (int)FilterType.Relevancy;
            LoadFilters();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The carousel entries are loaded before CurrentPage is set, so the page number
            // applies to the list built here.
            LoadUpperCarousel();
            // The value 1 here and 2 on the shared-interests page pair with the first and second
            // carousel entries, "All" and "Shared Interests".
            ViewModelLocator.UpperCarousel.CurrentPage = 1;
            ViewModelLocator.RefreshSearchResultsCommunity();
            ViewModelLocator.CommunityAll.LoadData();
            ViewModelLocator.CommunityAll.PageTitle = "Community";
        }

        void LoadFilters()
        {
            // Ids are FilterType values cast to int, the same form as the SearchType set in the
            // constructor; Relevancy, listed first, matches that preset type.
            List<Views.Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement> theList = new List<Views.Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement>()
            {
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.Relevancy, Text="Show by relevance"},
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.Alphabetic, Text="Show by alphabetic order"},
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.Active, Text="Show most active"},
            };
            ViewModelLocator.Filters.LoadData(theList);
        }

        void LoadUpperCarousel()
        {
            // Each ActionText is the class name of a community page, and the order of the entries
            // fixes which page number each one takes.
            List<Views.Elements.UpperCarouselView.UpperCarouselElement> theList = new List<Views.Elements.UpperCarouselView.UpperCarouselElement>()
            {
                new Elements.UpperCarouselView.UpperCarouselElement {Title="All", ActionText="CommunityAllPage"},
                new Elements.UpperCarouselView.UpperCarouselElement {Title="Shared Interests", ActionText="CommunitySharedInterestsPage"},
                new Elements.UpperCarouselView.UpperCarouselElement {Title="", ActionText=""},
            };
            ViewModelLocator.UpperCarousel.SetUpUpperCarouselElements(theList);
        }
    }
}
