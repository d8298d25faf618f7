namespace CymeVel.ViewModel
{
    /// <summary>
    /// Ids of the community sort and filter options. The filters radio group writes the chosen id
    /// to CommunityFiltersViewModel.SearchType, and the community view models turn it back into
    /// the service's SearchType by member name.
    /// </summary>
    public enum FilterType
    {
        Relevancy = 0,
        Alphabetic = 1,
        Active = 2,
        CommunitySchool = 3,
        CommunityGraduation = 4
    }
}
