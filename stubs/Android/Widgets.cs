// Stands in for the bindings of Material's BottomNavigationView (its menu and item-selected listener, called through
// JNI so that a subclass's Java side answers) and of AndroidX's ViewPager (current page and page-change listeners).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Google.Android.Material.BottomNavigation
{
    [Register("com/google/android/material/bottomnavigation/BottomNavigationView", DoNotGenerateAcw = true)]
    public class BottomNavigationView : View
    {
        static IntPtr java_class_handle;

        static IntPtr class_ref => JNIEnv.FindClass("com/google/android/material/bottomnavigation/BottomNavigationView", ref java_class_handle);

        protected BottomNavigationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IMenu Menu =>
            GetObject<IMenu>(JNIEnv.CallObjectMethod(Handle, JNIEnv.GetMethodID(class_ref, "getMenu", "()Landroid/view/Menu;")), JniHandleOwnership.TransferLocalRef);

        public unsafe void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener)
        {
            var arg = new JValue(listener);
            JNIEnv.CallVoidMethod(Handle, JNIEnv.GetMethodID(class_ref, "setOnNavigationItemSelectedListener", "(Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;)V"), &arg);
            GC.KeepAlive(listener);
        }

        [Register("com/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener", "", "")]
        public interface IOnNavigationItemSelectedListener : IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    [Register("androidx/viewpager/widget/ViewPager", DoNotGenerateAcw = true)]
    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateSettling = 2;

        /// <summary>
        /// The Java listener objects, told of page changes by Java calls.
        /// </summary>
        internal readonly List<JObject> Listeners = new List<JObject>();
        int currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, false);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // Any int becomes the current page here, and there is no adapter to check it against;
            // AndroidX's ViewPager clamps the item to its adapter's page range and does nothing
            // when it has no adapter.
            if (item == currentItem)
                return;
            currentItem = item;
            foreach (var listener in Listeners.ToArray())
            {
                if (smoothScroll)
                    JNIEnv.Call(listener, "onPageScrollStateChanged(I)V", new JValue(ScrollStateSettling));
                JNIEnv.Call(listener, "onPageSelected(I)V", new JValue(item));
                // Reported once, with a zero offset and zero pixels, where AndroidX's ViewPager
                // reports onPageScrolled repeatedly while the page moves.
                JNIEnv.Call(listener, "onPageScrolled(IFI)V", new JValue(item), new JValue(0f), new JValue(0));
                if (smoothScroll)
                    JNIEnv.Call(listener, "onPageScrollStateChanged(I)V", new JValue(ScrollStateIdle));
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => Listeners.Add(JNIEnv.Deref(listener.Handle));

        [Register("androidx/viewpager/widget/ViewPager$OnPageChangeListener", "", "")]
        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
    }
}
