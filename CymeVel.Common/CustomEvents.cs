namespace CymeVel.Common
{
    /// <summary>
    /// The app areas reported to analytics.
    /// </summary>
    public enum CustomEvents
    {
        Home,
        Community,
        Courses,
        Opportunity,
        UserProfile,
        WhoWeAre,
        SomeOther
    }
}
