/*
 * Builds a BottomNavigationViewEx with each of its two constructors, adds three menu items and
 * checks what it reports back: the item count, the current item, an item's position and a large
 * label's text.
 */
using Android.Content;
using Android.Views;
using Com.Obdevel.Bottomnavigationviewex;
using Xunit;

namespace CymeVel.Tests.AndroidBinding
{
    public class BottomNavigationViewExTests
    {
        class SubNavigation : BottomNavigationViewEx
        {
            public SubNavigation(Context context) : base(context)
            {
            }
        }

        static readonly Context context = new Context(2f);

        /// <summary>
        /// Adds count items with ids 100 + i, order i and title "Item i", and returns them in the
        /// order they were added.
        /// </summary>
        static IMenuItem[] AddItems(BottomNavigationViewEx navigation, int count)
        {
            var items = new IMenuItem[count];
            for (int i = 0; i < count; i++)
                items[i] = navigation.Menu.Add(0, 100 + i, i, "Item " + i);
            return items;
        }

        [Fact]
        public void Constructs_with_the_views_of_its_menu_items()
        {
            // The subclass passes only a context, so this loop checks that both construction paths
            // end up with the same working menu views.
            foreach (var navigation in new[] { new BottomNavigationViewEx(context, null, 0), new SubNavigation(context) })
            {
                var items = AddItems(navigation, 3);
                Assert.Equal(3, navigation.ItemCount);
                Assert.Equal(0, navigation.CurrentItem);
                Assert.Equal(2, navigation.GetMenuItemPosition(items[2]));
                Assert.Equal("Item 1", navigation.GetLargeLabelAt(1).Text);
            }
        }
    }
}
