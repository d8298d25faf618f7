namespace CymeVel.Common
{
    /// <summary>
    /// Imported statically by the player and course views; they use none of its members yet.
    /// </summary>
    public static class XFConstants
    {
    }
}
