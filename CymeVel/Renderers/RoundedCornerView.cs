using Xamarin.Forms;

namespace CymeVel.Renderers
{
    /// <summary>
    /// A bordered frame around one field; the pages turn its border red when the field is wrong.
    /// </summary>
    public class RoundedCornerView : Frame
    {
    }
}
