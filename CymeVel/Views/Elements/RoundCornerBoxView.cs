using Xamarin.Forms;

namespace CymeVel.Views.Elements
{
    /// <summary>
    /// A BoxView drawn with the rounded corners its platform renderer gives it.
    /// </summary>
    public class RoundCornerBoxView : BoxView
    {
    }
}
