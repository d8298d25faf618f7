// Stands in for the Xamarin.FFImageLoading package (not served here): its image service. The
// stand-in image views are plain Xamarin.Forms Images and keep no cache of their own, so
// invalidating the cache has nothing to drop.
using System.Threading.Tasks;
using FFImageLoading.Cache;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public Task InvalidateCacheAsync(CacheType cacheType)
        {
            return Task.CompletedTask;
        }
    }
}

namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        All
    }
}
