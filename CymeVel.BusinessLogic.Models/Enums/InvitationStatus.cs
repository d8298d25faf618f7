namespace CymeVel.BusinessLogic.Models.Enums
{
    /// <summary>
    /// State of an invitation between two users, as sent by the server.
    /// </summary>
    public enum InvitationStatus
    {
        None,
        Pending,
        Accepted,
        Rejected
    }
}
