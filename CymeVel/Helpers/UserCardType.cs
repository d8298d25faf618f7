namespace CymeVel.Helpers
{
    /// <summary>
    /// How a profile card is shown: a connection shows the member's city, a suggested friend the
    /// primary interest.
    /// </summary>
    public enum UserCardType
    {
        Connection,
        SuggestedFriend
    }
}
