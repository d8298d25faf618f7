namespace CymeVel.Helpers
{
    /// <summary>
    /// The tabs of the bottom menu; the selected one shows its orange icon.
    /// </summary>
    public enum BottomMenuTab
    {
        Home,
        Courses,
        Opportunities,
        Community,
        ScrubChat
    }
}
