using Xamarin.Forms;

namespace CymeVel.ThemeManager.Material
{
    /// <summary>
    /// One color for the light theme and one for the dark theme.
    /// </summary>
    public class ThemeColor
    {
        public Color Light { get; set; }

        public Color Dark { get; set; }
    }
}
