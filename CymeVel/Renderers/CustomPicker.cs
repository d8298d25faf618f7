using Xamarin.Forms;

namespace CymeVel.Renderers
{
    /// <summary>
    /// A Picker whose look comes from its platform renderer.
    /// </summary>
    public class CustomPicker : Picker
    {
    }
}
