// Stands in for the Java side of com.obdevel.bottomnavigationviewex.BottomNavigationViewEx (with the Material
// BottomNavigationView it extends) and of its two nested listeners: plain state, and one dispatcher per class keyed
// by method name + signature, so each member of the binding does what its Java method does.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Object = Java.Lang.Object;

namespace Android.Runtime
{
    static class JavaClasses
    {
        const string Ex = "com/obdevel/bottomnavigationviewex/BottomNavigationViewEx";

        internal static JObject New(string name)
        {
            switch (name)
            {
                case Ex:
                    return new BottomNavigationViewExJava();
                case Ex + "$BottomNavigationViewExOnPageChangeListener":
                    return new PageChangeListenerJava(null);
                default:
                    return new JObject(name);
            }
        }

        internal static unsafe JValue CallStatic(string name, string method, JValue* a)
        {
            if (name == Ex && method == "dp2px(Landroid/content/Context;F)I")
                return new JValue(BottomNavigationViewExJava.Dp2px(Object.GetObject<Context>(a[0].l, JniHandleOwnership.DoNotTransfer), a[1].f));
            throw new MissingMethodException(name, method);
        }
    }

    sealed unsafe class BottomNavigationViewExJava : JObject
    {
        internal const string ItemSelected = "onNavigationItemSelected(Landroid/view/MenuItem;)Z";
        const string SetListener = "setOnNavigationItemSelectedListener(Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;)V";

        sealed class Item
        {
            internal MenuItem MenuItem;
            internal ImageView Icon;
            internal TextView SmallLabel;
            internal TextView LargeLabel;
            internal bool? Shifting;
            internal int Background;
        }

        readonly List<Item> items = new List<Item>();
        Context context;
        Menu menu;
        ItemSelectedListenerJava itemSelectedListener;
        PageChangeListenerJava pageListener;
        int current = -1;
        int itemHeight;
        bool? shiftingMode;
        bool itemShiftingMode = true, animation = true, textVisible = true, iconVisible = true;
        internal ViewPager Pager;
        internal bool SmoothScroll;

        internal BottomNavigationViewExJava() : base("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx")
        {
        }

        internal int Current => current;

        internal static int Dp2px(Context context, float dp) => (int)(dp * context.Density + 0.5f);

        internal override JValue Invoke(string method, JValue* a)
        {
            switch (method)
            {
                case "<init>(Landroid/content/Context;)V":
                case "<init>(Landroid/content/Context;Landroid/util/AttributeSet;)V":
                case "<init>(Landroid/content/Context;Landroid/util/AttributeSet;I)V":
                    context = Object.GetObject<Context>(a[0].l, JniHandleOwnership.DoNotTransfer);
                    menu = new Menu(Add);
                    itemHeight = Dp2px(context, 56);
                    // The view listens to its own items and hands selections on to the listener the app sets.
                    itemSelectedListener = new ItemSelectedListenerJava(this);
                    return default;
                case "getMenu()Landroid/view/Menu;":
                    return new JValue(JNIEnv.ToLocalJniHandle(menu));
                case SetListener:
                    return JNIEnv.Call(itemSelectedListener, method, a[0]);
                case "getOnNavigationItemSelectedListener()Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;":
                    return new JValue(JNIEnv.NewRef(itemSelectedListener.Listener));
                case "getItemCount()I":
                    return new JValue(items.Count);
                case "getCurrentItem()I":
                    return new JValue(current);
                case "getMenuItemPosition(Landroid/view/MenuItem;)I":
                    return new JValue(Position(Object.GetObject<IMenuItem>(a[0].l, JniHandleOwnership.DoNotTransfer)));
                case "getItemHeight()I":
                    return new JValue(itemHeight);
                case "getIconAt(I)Landroid/widget/ImageView;":
                    return new JValue(JNIEnv.ToLocalJniHandle(items[a[0].i].Icon));
                case "getSmallLabelAt(I)Landroid/widget/TextView;":
                    return new JValue(JNIEnv.ToLocalJniHandle(items[a[0].i].SmallLabel));
                case "getLargeLabelAt(I)Landroid/widget/TextView;":
                    return new JValue(JNIEnv.ToLocalJniHandle(items[a[0].i].LargeLabel));
                case "setCurrentItem(I)V":
                    Select(a[0].i);
                    break;
                case "setItemHeight(I)V":
                    itemHeight = a[0].i;
                    break;
                case "enableAnimation(Z)V":
                    animation = a[0].z;
                    break;
                case "enableShiftingMode(Z)V":
                    shiftingMode = a[0].z;
                    break;
                case "enableShiftingMode(IZ)V":
                    items[a[0].i].Shifting = a[1].z;
                    break;
                case "enableItemShiftingMode(Z)V":
                    itemShiftingMode = a[0].z;
                    break;
                case "setTextVisibility(Z)V":
                    textVisible = a[0].z;
                    break;
                case "setIconVisibility(Z)V":
                    iconVisible = a[0].z;
                    break;
                case "setTextSize(F)V":
                    items.ForEach(x => x.SmallLabel.TextSize = x.LargeLabel.TextSize = a[0].f);
                    break;
                case "setSmallTextSize(F)V":
                    items.ForEach(x => x.SmallLabel.TextSize = a[0].f);
                    break;
                case "setLargeTextSize(F)V":
                    items.ForEach(x => x.LargeLabel.TextSize = a[0].f);
                    break;
                case "setIconSize(FF)V":
                    items.ForEach(x => x.Icon.LayoutParameters = IconSize(x.Icon, a[0].f, a[1].f));
                    break;
                case "setIconSizeAt(IFF)V":
                    items[a[0].i].Icon.LayoutParameters = IconSize(items[a[0].i].Icon, a[1].f, a[2].f);
                    break;
                case "setIconsMarginTop(I)V":
                    items.ForEach(x => ((ViewGroup.MarginLayoutParams)x.Icon.LayoutParameters).TopMargin = a[0].i);
                    break;
                case "setIconMarginTop(II)V":
                    ((ViewGroup.MarginLayoutParams)items[a[0].i].Icon.LayoutParameters).TopMargin = a[1].i;
                    break;
                case "setIconTintList(ILandroid/content/res/ColorStateList;)V":
                    items[a[0].i].Icon.ImageTintList = Object.GetObject<ColorStateList>(a[1].l, JniHandleOwnership.DoNotTransfer);
                    break;
                case "setTextTintList(ILandroid/content/res/ColorStateList;)V":
                    var colors = Object.GetObject<ColorStateList>(a[1].l, JniHandleOwnership.DoNotTransfer);
                    items[a[0].i].SmallLabel.SetTextColor(colors);
                    items[a[0].i].LargeLabel.SetTextColor(colors);
                    break;
                case "setTypeface(Landroid/graphics/Typeface;)V":
                    var typeface = Object.GetObject<Typeface>(a[0].l, JniHandleOwnership.DoNotTransfer);
                    items.ForEach(x => x.SmallLabel.Typeface = x.LargeLabel.Typeface = typeface);
                    break;
                case "setTypeface(Landroid/graphics/Typeface;I)V":
                    var family = Object.GetObject<Typeface>(a[0].l, JniHandleOwnership.DoNotTransfer);
                    items.ForEach(x =>
                    {
                        x.SmallLabel.SetTypeface(family, (TypefaceStyle)a[1].i);
                        x.LargeLabel.SetTypeface(family, (TypefaceStyle)a[1].i);
                    });
                    break;
                case "setItemBackground(II)V":
                    // Only stored, and nothing reads it; the library sets the item view's
                    // background resource from this value.
                    items[a[0].i].Background = a[1].i;
                    break;
                case "setupWithViewPager(Landroidx/viewpager/widget/ViewPager;)V":
                    Setup(Object.GetObject<ViewPager>(a[0].l, JniHandleOwnership.DoNotTransfer), false);
                    break;
                case "setupWithViewPager(Landroidx/viewpager/widget/ViewPager;Z)V":
                    Setup(Object.GetObject<ViewPager>(a[0].l, JniHandleOwnership.DoNotTransfer), a[1].z);
                    break;
                default:
                    return base.Invoke(method, a);
            }
            Refresh();
            return default;
        }

        void Add(MenuItem menuItem)
        {
            int size = Dp2px(context, 24);
            items.Add(new Item
            {
                MenuItem = menuItem,
                Icon = new ImageView(context) { LayoutParameters = new ViewGroup.MarginLayoutParams(size, size) },
                SmallLabel = new TextView(context) { Text = menuItem.Title, TextSize = 12 },
                LargeLabel = new TextView(context) { Text = menuItem.Title, TextSize = 14 },
            });
            // As in BottomNavigationView, the first item starts selected.
            if (current < 0)
                current = 0;
            Refresh();
        }

        ViewGroup.LayoutParams IconSize(ImageView icon, float width, float height)
        {
            var layout = (ViewGroup.MarginLayoutParams)icon.LayoutParameters;
            layout.Width = Dp2px(context, width);
            layout.Height = Dp2px(context, height);
            return layout;
        }

        int Position(IMenuItem menuItem) => items.FindIndex(x => x.MenuItem == menuItem);

        /// <summary>
        /// What a tap on the item does: the item listener decides, and an accepted item becomes the checked one.
        /// </summary>
        internal void Select(int index)
        {
            if (JNIEnv.Call(itemSelectedListener, ItemSelected, new JValue(items[index].MenuItem)).z)
                Check(index);
        }

        internal void Check(int index)
        {
            current = index;
            Refresh();
        }

        void Setup(ViewPager pager, bool smoothScroll)
        {
            Pager?.Listeners.Remove(pageListener);
            Pager = pager;
            SmoothScroll = smoothScroll;
            if (pager == null)
                return;
            pageListener = pageListener ?? new PageChangeListenerJava(this);
            pager.Listeners.Add(pageListener);
        }

        /// <summary>
        /// Lays the items out: the checked item shows its large label when animated (else its small one); the others
        /// show their small label unless shifting, which by default is on for more than three items.
        /// </summary>
        void Refresh()
        {
            // Only checked state and visibility are set here; no widths or shift animation are
            // applied, unlike Android's menu view with shifting items.
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                bool selected = i == current;
                bool shifting = item.Shifting ?? shiftingMode ?? items.Count > 3;
                bool large = selected && animation;
                item.MenuItem.IsChecked = selected;
                item.Icon.Visibility = iconVisible ? ViewStates.Visible : ViewStates.Gone;
                item.LargeLabel.Visibility = !textVisible ? ViewStates.Gone : large ? ViewStates.Visible : ViewStates.Invisible;
                item.SmallLabel.Visibility = !textVisible ? ViewStates.Gone : large || (!selected && shifting) ? ViewStates.Invisible : ViewStates.Visible;
            }
        }
    }

    /// <summary>
    /// BottomNavigationViewEx$BottomNavigationViewExOnPageChangeListener: the view follows the pager's page.
    /// </summary>
    sealed unsafe class PageChangeListenerJava : JObject
    {
        BottomNavigationViewExJava view;

        internal PageChangeListenerJava(BottomNavigationViewExJava view) : base("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx$BottomNavigationViewExOnPageChangeListener")
        {
            this.view = view;
        }

        internal override JValue Invoke(string method, JValue* a)
        {
            switch (method)
            {
                case "<init>(Lcom/obdevel/bottomnavigationviewex/BottomNavigationViewEx;)V":
                    view = (BottomNavigationViewExJava)JNIEnv.Deref(a[0].l);
                    return default;
                case "onPageSelected(I)V":
                    if (view.Current != a[0].i)
                        view.Select(a[0].i);
                    return default;
                case "onPageScrolled(IFI)V":
                case "onPageScrollStateChanged(I)V":
                    return default;
            }
            return base.Invoke(method, a);
        }
    }

    /// <summary>
    /// BottomNavigationViewEx$MyOnNavigationItemSelectedListener: asks the app's listener, then checks the item and
    /// turns the linked pager to it.
    /// </summary>
    sealed unsafe class ItemSelectedListenerJava : JObject
    {
        readonly BottomNavigationViewExJava view;
        internal JObject Listener;

        internal ItemSelectedListenerJava(BottomNavigationViewExJava view) : base("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx$MyOnNavigationItemSelectedListener")
        {
            this.view = view;
        }

        internal override JValue Invoke(string method, JValue* a)
        {
            switch (method)
            {
                case "setOnNavigationItemSelectedListener(Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;)V":
                    Listener = JNIEnv.Deref(a[0].l);
                    return default;
                case BottomNavigationViewExJava.ItemSelected:
                    bool selected = Listener == null || JNIEnv.Call(Listener, method, a[0]).z;
                    if (selected)
                    {
                        int position = JNIEnv.Call(view, "getMenuItemPosition(Landroid/view/MenuItem;)I", a[0]).i;
                        view.Check(position);
                        view.Pager?.SetCurrentItem(position, view.SmoothScroll);
                    }
                    return new JValue(selected);
            }
            return base.Invoke(method, a);
        }
    }
}
