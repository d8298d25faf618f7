// Stands in for the Xamarin.Forms.Extended.InfiniteScrolling package (not served here): the
// behaviour a ListView gets in XAML. Each item that appears is reported to the list's items
// (IInfiniteScrollDetector); when they ask for it, their next page loads (IInfiniteScrollLoader).
namespace Xamarin.Forms.Extended
{
    public class InfiniteScrollBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemAppearing -= OnItemAppearing;
            base.OnDetachingFrom(bindable);
        }

        private async void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var items = ((ListView)sender).ItemsSource;
            if (items is IInfiniteScrollDetector detector && detector.ShouldLoadMore(e.Item)
                && items is IInfiniteScrollLoader loader && loader.CanLoadMore && !loader.IsLoadingMore)
            {
                await loader.LoadMoreAsync();
            }
        }
    }
}
