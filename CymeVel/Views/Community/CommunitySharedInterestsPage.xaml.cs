/*
 * Sets up the community "Shared Interests" tab the same way as the All tab, but with search type
 * CommunitySchool and two filter options: same school and same graduation year. Each time the page
 * appears, it marks carousel page 2, sets the title and loads data. Unlike the All tab, it neither
 * rebuilds the carousel nor refreshes search results, so it uses whatever carousel entries are
 * already loaded.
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
    public partial class CommunitySharedInterestsPage
    {
        public CommunitySharedInterestsPage()
        {
            InitializeComponent();
            ViewModelLocator.RefreshFilters();
            // Search type CommunitySchool distinguishes shared-interest searches from the Relevancy
            // type used by the all and my-community pages.
            ViewModelLocator.Filters.SearchType = (int)FilterType.CommunitySchool;
            LoadFilters();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModelLocator.UpperCarousel.CurrentPage = 2;
            ViewModelLocator.CommunitySharedInterests.PageTitle = "Community";
            ViewModelLocator.CommunitySharedInterests.LoadData();
        }

        void LoadFilters()
        {
            // The first option's Id equals the preset SearchType, so the options start in line
            // with the initial search type.
            List<Views.Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement> theList = new List<Views.Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement>()
            {
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.CommunitySchool,  Text="Show Members from my school" },
                new Elements.FiltersRadioGroupView.FilterCheckboxWithTextElement { Id = (int)FilterType.CommunityGraduation, Text="Show Members graduating in the same year" },
            };
            ViewModelLocator.Filters.LoadData(theList);
        }
    }
}
