// Stands in for the Android framework types the binding names (Context, AttributeSet, View, TextView, ImageView,
// Menu and MenuItem, Typeface, ColorStateList) with the few members that the stand-in Java side and its callers use.
// Their state lives on the managed object, which is its own Java object's peer.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public class Context : Java.Lang.Object
    {
        /// <summary>
        /// Android's Context is abstract and has no such constructor; this stub is built directly
        /// and by default maps one dp to one pixel.
        /// </summary>
        public Context() : this(1f)
        {
        }

        public Context(float density)
        {
            Density = density;
        }

        /// <summary>
        /// Pixels per dp of the screen (Resources.DisplayMetrics.Density on a phone).
        /// </summary>
        public float Density { get; }
    }
}

namespace Android.Content.Res
{
    [Register("android/content/res/ColorStateList", DoNotGenerateAcw = true)]
    public class ColorStateList : Java.Lang.Object
    {
        readonly int[][] states;
        readonly int[] colors;

        public ColorStateList(int[][] states, int[] colors)
        {
            this.states = states;
            this.colors = colors;
        }

        /// <summary>
        /// The color of the entry that names no state, else the first.
        /// </summary>
        public int DefaultColor => colors[Math.Max(0, Array.FindIndex(states, s => s.Length == 0))];
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    [Register("android/graphics/Typeface", DoNotGenerateAcw = true)]
    public class Typeface : Java.Lang.Object
    {
        readonly string familyName;

        Typeface(string familyName, TypefaceStyle style)
        {
            this.familyName = familyName;
            Style = style;
        }

        public TypefaceStyle Style { get; }

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.familyName, style);
    }
}

namespace Android.Util
{
    [Register("android/util/AttributeSet", "", "")]
    public interface IAttributeSet : IJavaObject
    {
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    [Register("android/view/View", DoNotGenerateAcw = true)]
    public class View : Java.Lang.Object
    {
        /// <summary>
        /// The context is dropped here; Android's View keeps it for getContext.
        /// </summary>
        public View(Context context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ViewStates Visibility { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }
    }

    [Register("android/view/ViewGroup", DoNotGenerateAcw = true)]
    public abstract class ViewGroup : View
    {
        protected ViewGroup(Context context) : base(context)
        {
        }

        public class LayoutParams
        {
            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int TopMargin { get; set; }
        }
    }

    [Register("android/view/Menu", "", "")]
    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    [Register("android/view/MenuItem", "", "")]
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        bool IsChecked { get; }
    }

    /// <summary>
    /// A navigation view's menu: each added item is handed to the view, which builds its icon and labels.
    /// </summary>
    sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly Action<MenuItem> added;

        internal Menu(Action<MenuItem> added)
        {
            this.added = added;
        }

        /// <summary>
        /// groupId and order are ignored and items are appended in call order with no limit on
        /// their number; Android menus sort by order, and BottomNavigationView's menu throws past
        /// five items.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title);
            added(item);
            return item;
        }
    }

    sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public int ItemId { get; }
        internal string Title { get; }
        public bool IsChecked { get; internal set; }
    }
}

namespace Android.Widget
{
    [Register("android/widget/TextView", DoNotGenerateAcw = true)]
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }
        /// <summary>
        /// Stored and returned exactly as given; on Android this setter takes sp and the getter
        /// returns pixels.
        /// </summary>
        public float TextSize { get; set; }
        public Typeface Typeface { get; set; }
        public ColorStateList TextColors { get; private set; }

        public void SetTextColor(ColorStateList colors) => TextColors = colors;

        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
    }

    [Register("android/widget/ImageView", DoNotGenerateAcw = true)]
    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ColorStateList ImageTintList { get; set; }
    }
}
