// Stands in for the Xam.Plugin.Media package (not served here): picking a photo from the phone's
// gallery. The host plays the gallery: it sets MediaImplementation.NextPickPath to an image file,
// and each pick returns that file (no path: the pick is cancelled and gives null).
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; set; } = new MediaImplementation();
    }

    public class MediaImplementation : IMedia
    {
        /// <summary>
        /// The image file the next pick returns; null cancels the pick.
        /// </summary>
        public string NextPickPath { get; set; }

        public bool IsPickPhotoSupported => true;

        /// <summary>
        /// Returns the file as it is: it is not scaled to the options' size.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var path = NextPickPath;
            return Task.FromResult(string.IsNullOrEmpty(path) ? null : new MediaFile(Path.GetFullPath(path)));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsPickPhotoSupported { get; }

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }

        public int MaxWidthHeight { get; set; }

        public bool SaveMetaData { get; set; }
    }

    public enum PhotoSize
    {
        MaxWidthHeight
    }

    public class MediaFile : System.IDisposable
    {
        private Stream stream;

        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            stream?.Dispose();
            stream = File.OpenRead(Path);
            return stream;
        }

        public void Dispose()
        {
            stream?.Dispose();
        }
    }
}
