using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Com.Obdevel.Bottomnavigationviewex;
using Google.Android.Material.BottomNavigation;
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

        class Listener : Java.Lang.Object, BottomNavigationView.IOnNavigationItemSelectedListener
        {
            public readonly List<int> Selected = new List<int>();

            public bool OnNavigationItemSelected(IMenuItem item)
            {
                Selected.Add(item.ItemId);
                return item.ItemId != 102;
            }
        }

        static readonly Context context = new Context(2f);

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
            foreach (var navigation in new[] { new BottomNavigationViewEx(context, null, 0), new SubNavigation(context) })
            {
                var items = AddItems(navigation, 3);
                Assert.Equal(3, navigation.ItemCount);
                Assert.Equal(0, navigation.CurrentItem);
                Assert.Equal(2, navigation.GetMenuItemPosition(items[2]));
                Assert.Equal("Item 1", navigation.GetLargeLabelAt(1).Text);
                Assert.Equal(112, navigation.ItemHeight);
            }
        }

        [Fact]
        public void Sizes_visibility_and_looks_reach_the_item_views()
        {
            var navigation = new BottomNavigationViewEx(context);
            AddItems(navigation, 4);
            Assert.Equal(ViewStates.Invisible, navigation.GetSmallLabelAt(1).Visibility);
            navigation.EnableShiftingMode(false);
            navigation.EnableAnimation(false);
            navigation.SetTextSize(11);
            navigation.SetLargeTextSize(15);
            navigation.SetIconSize(20, 20);
            navigation.SetIconSizeAt(1, 30, 30);
            navigation.SetIconMarginTop(1, 8);
            navigation.ItemHeight = 100;
            navigation.SetTypeface(Typeface.Create("serif", TypefaceStyle.Normal), (int)TypefaceStyle.Italic);
            navigation.SetTextTintList(2, new ColorStateList(new[] { new int[0] }, new[] { 0x336699 }));

            Assert.Equal(ViewStates.Visible, navigation.GetSmallLabelAt(1).Visibility);
            Assert.Equal(ViewStates.Invisible, navigation.GetLargeLabelAt(0).Visibility);
            Assert.Equal((11f, 15f), (navigation.GetSmallLabelAt(0).TextSize, navigation.GetLargeLabelAt(0).TextSize));
            var icon = (ViewGroup.MarginLayoutParams)navigation.GetIconAt(1).LayoutParameters;
            Assert.Equal((40, 60, 8), (navigation.GetIconAt(0).LayoutParameters.Width, icon.Width, icon.TopMargin));
            Assert.Equal(100, navigation.ItemHeight);
            Assert.Equal(TypefaceStyle.Italic, navigation.GetLargeLabelAt(3).Typeface.Style);
            Assert.Equal(0x336699, navigation.GetSmallLabelAt(2).TextColors.DefaultColor);

            navigation.SetTextVisibility(false);
            navigation.SetIconVisibility(false);
            Assert.Equal(ViewStates.Gone, navigation.GetSmallLabelAt(2).Visibility);
            Assert.Equal(ViewStates.Gone, navigation.GetIconAt(2).Visibility);
        }

        [Fact]
        public void Current_item_is_set_through_the_selected_item_listener()
        {
            var navigation = new BottomNavigationViewEx(context, null);
            var items = AddItems(navigation, 3);
            var listener = new Listener();
            navigation.SetOnNavigationItemSelectedListener(listener);

            navigation.CurrentItem = 1;
            navigation.CurrentItem = 2;

            Assert.Same(listener, navigation.OnNavigationItemSelectedListener);
            Assert.Equal(new[] { 101, 102 }, listener.Selected);
            Assert.Equal(1, navigation.CurrentItem);
            Assert.True(items[1].IsChecked);
            Assert.Equal(ViewStates.Visible, navigation.GetLargeLabelAt(1).Visibility);
        }

        [Fact]
        public void Follows_a_view_pager_and_turns_it()
        {
            var navigation = new BottomNavigationViewEx(context);
            AddItems(navigation, 4);
            var pager = new ViewPager(context);
            navigation.SetupWithViewPager(pager);

            pager.CurrentItem = 2;
            Assert.Equal(2, navigation.CurrentItem);
            navigation.CurrentItem = 3;
            Assert.Equal(3, pager.CurrentItem);

            navigation.SetupWithViewPager(null);
            pager.CurrentItem = 0;
            Assert.Equal(3, navigation.CurrentItem);

            var other = new ViewPager(context);
            other.AddOnPageChangeListener(new BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener(navigation));
            other.CurrentItem = 1;
            Assert.Equal(1, navigation.CurrentItem);
        }
    }
}
