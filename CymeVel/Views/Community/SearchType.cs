using CymeVel.ViewModel;

namespace CymeVel.Views.Community
{
    /// <summary>
    /// Search type the search results page starts its filters with: its first option.
    /// </summary>
    public static class SearchType
    {
        public const int SearchResultsPage = (int)SearchFiltersType.ByRelevance;
    }

    /// <summary>
    /// Sort options of the search results page, numbered as the matching FilterType ids.
    /// </summary>
    public enum SearchFiltersType
    {
        ByRelevance = (int)FilterType.Relevancy,
        AlphabeticOrder = (int)FilterType.Alphabetic,
        MostActive = (int)FilterType.Active
    }
}
