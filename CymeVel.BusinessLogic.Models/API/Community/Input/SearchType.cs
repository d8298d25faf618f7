namespace CymeVel.BusinessLogic.Models.API.Community.Input
{
    /// <summary>
    /// Order of a community user search, sent as its number in the sort/searchType query value.
    /// </summary>
    public enum SearchType
    {
        Name,
        Relevancy,
        Alphabetic,
        Active,
        CommunitySchool,
        CommunityGraduation
    }
}
