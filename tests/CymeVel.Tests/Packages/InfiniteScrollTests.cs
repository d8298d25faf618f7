using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Extended;
using Xunit;

namespace CymeVel.Tests.Packages
{
    public class InfiniteScrollTests
    {
        // The community lists load their next page when the list shows its last item, until
        // OnCanLoadMore says the total is reached.
        [Fact]
        public async Task ReachingTheLastItemLoadsTheNextPageUntilTheTotal()
        {
            TestPlatform.Init();
            const int pageSize = 5, total = 12;
            var items = new InfiniteScrollCollection<int>();
            items.OnLoadMore = () => Task.FromResult(Enumerable.Range(items.Count, pageSize).Where(i => i < total));
            items.OnCanLoadMore = () => items.Count < total;
            items.AddRange(Enumerable.Range(0, pageSize));
            var list = new ListView { ItemsSource = items };
            list.Behaviors.Add(new InfiniteScrollBehavior());

            async Task Appear(int index)
            {
                list.SendCellAppearing(list.TemplatedItems[index]);
                while (items.IsLoadingMore) await Task.Yield();
            }

            await Appear(3);
            Assert.Equal(5, items.Count);
            await Appear(4);
            Assert.Equal(10, items.Count);
            await Appear(9);
            Assert.Equal(total, items.Count);
            await Appear(11);
            Assert.Equal(Enumerable.Range(0, total), items);
        }
    }
}
