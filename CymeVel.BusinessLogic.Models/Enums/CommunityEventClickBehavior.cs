namespace CymeVel.BusinessLogic.Models.Enums
{
    /// <summary>
    /// What tapping a community event does.
    /// </summary>
    public enum CommunityEventClickBehavior
    {
        None,
        ShowInApp,
        LinkToWebsite
    }
}
