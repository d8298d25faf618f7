// Example: builds a BottomNavigationViewEx with four items on the Android stand-in, calls its members and prints
// what it reads back.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Com.Obdevel.Bottomnavigationviewex;
using Google.Android.Material.BottomNavigation;

namespace Example
{
    class Listener : Java.Lang.Object, BottomNavigationView.IOnNavigationItemSelectedListener
    {
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            Console.WriteLine($"  listener: item {item.ItemId} selected");
            return true;
        }
    }

    static class Program
    {
        static void Main()
        {
            var context = new Context(2f);
            var navigation = new BottomNavigationViewEx(context, null);
            foreach (var title in new[] { "Home", "Courses", "Community", "Profile" })
                navigation.Menu.Add(0, 100 + navigation.ItemCount, navigation.ItemCount, title);
            Print("four items added (shifting, as for more than three)", navigation);

            navigation.EnableAnimation(false);
            navigation.EnableShiftingMode(false);
            navigation.EnableItemShiftingMode(false);
            navigation.SetTextSize(11);
            navigation.SetLargeTextSize(13);
            navigation.SetIconSize(28, 28);
            navigation.SetIconsMarginTop(6);
            navigation.ItemHeight = BottomNavigationViewEx.Dp2px(context, 64);
            navigation.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), (int)TypefaceStyle.Bold);
            navigation.SetIconTintList(0, new ColorStateList(new[] { new int[0] }, new[] { unchecked((int)0xFF0061A8) }));
            Print("no animation, no shifting, sizes and typeface set", navigation);

            navigation.SetOnNavigationItemSelectedListener(new Listener());
            var pager = new ViewPager(context);
            navigation.SetupWithViewPager(pager, true);
            Console.WriteLine("CurrentItem = 2:");
            navigation.CurrentItem = 2;
            Console.WriteLine($"  pager page {pager.CurrentItem}");
            Console.WriteLine("pager turned to page 3:");
            pager.CurrentItem = 3;
            Print("after the pager turned", navigation);
        }

        static void Print(string title, BottomNavigationViewEx navigation)
        {
            Console.WriteLine($"{title}: {navigation.ItemCount} items, current {navigation.CurrentItem}, item height {navigation.ItemHeight}px");
            for (int i = 0; i < navigation.ItemCount; i++)
            {
                var small = navigation.GetSmallLabelAt(i);
                var large = navigation.GetLargeLabelAt(i);
                var icon = navigation.GetIconAt(i);
                var margins = (ViewGroup.MarginLayoutParams)icon.LayoutParameters;
                Console.WriteLine($"  {i} {small.Text,-10} small {small.TextSize}sp {small.Visibility,-9} large {large.TextSize}sp {large.Visibility,-9}"
                    + $" {small.Typeface?.Style} icon {margins.Width}x{margins.Height}px top {margins.TopMargin} {icon.Visibility}"
                    + (icon.ImageTintList == null ? "" : $" tint #{icon.ImageTintList.DefaultColor:X8}"));
            }
        }
    }
}
