using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// Holds a card's content; the platform renderer draws a shadow with these opacities.
    /// </summary>
    public class CardShadow : ContentView
    {
        public double MaximumXShadowOpacity { get; set; }

        public double MinimumXShadowOpacity { get; set; }

        public double MaximumYShadowOpacity { get; set; }

        public double MinimumYShadowOpacity { get; set; }
    }
}
