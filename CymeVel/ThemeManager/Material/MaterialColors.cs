namespace CymeVel.ThemeManager.Material
{
    /// <summary>
    /// Placed in a view's resources under its own key; nothing reads it yet.
    /// </summary>
    public class MaterialColors
    {
    }
}
