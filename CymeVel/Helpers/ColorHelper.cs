/*
 * Parses a hex colour string; for a null or empty string it returns the caller's fallback colour,
 * or a fixed default colour when no fallback is given.
 */
using CymeVel.Common;
using Xamarin.Forms;

namespace CymeVel.Helpers
{
    [ExcludeFromCoverage]
    public static class ColorHelper
    {
        public static Color FromHex(string hex, Color? fallbackColor = null)
        {
            if (string.IsNullOrEmpty(hex))
            {
                if (fallbackColor.HasValue)
                    return fallbackColor.Value;
                return Color.FromHex("#3f7dc8");
            }

            return Color.FromHex(hex);
        }
    }
}
