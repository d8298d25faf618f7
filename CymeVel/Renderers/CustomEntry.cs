using Xamarin.Forms;

namespace CymeVel.Renderers
{
    /// <summary>
    /// An Entry whose look comes from its platform renderer.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
