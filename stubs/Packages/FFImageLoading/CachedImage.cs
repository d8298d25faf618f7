// Stands in for Xamarin.FFImageLoading.Forms' CachedImage and Xamarin.FFImageLoading.Svg.Forms'
// SvgCachedImage (not served here): image views that are Xamarin.Forms Images showing their Source.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        /// <summary>
        /// Asks for the bitmap to be scaled down to the view's size; the Image draws it as it is.
        /// </summary>
        public bool BitmapOptimizations { get; set; }
    }
}

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
