namespace CymeVel.Helpers
{
    /// <summary>
    /// The tabs of the community main page, numbered as its ActiveTabIndex.
    /// </summary>
    public enum CommunityTab
    {
        MyCommunity = 0,
        FindNewMembers = 1,
        Invitations = 2,
        Events = 3,
        Inbox = 4
    }
}
