// Stands in for Xamarin.Android's Java.Lang.Object: the managed peer of a Java object, bound to it by a handle.
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject
    {
        static IntPtr java_class_handle;

        /// <summary>
        /// A managed-side object gets a new Java object of its nearest registered Java class.
        /// </summary>
        public unsafe Object()
        {
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V", null), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, "()V", null);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }

        protected virtual IntPtr ThresholdClass => JNIEnv.FindClass("java/lang/Object", ref java_class_handle);

        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>
        /// Binds this peer to the Java object. A transferred reference becomes this peer's own; otherwise a new one is taken.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero)
                return;
            Handle = transfer == JniHandleOwnership.DoNotTransfer ? JNIEnv.NewRef(JNIEnv.Deref(value)) : value;
            JNIEnv.Deref(Handle).Peer = this;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            GetObject<T>(handle, transfer);

        /// <summary>
        /// The peer of the Java object, or a new wrapper of type T made by its activation constructor.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            var peer = JNIEnv.Deref(handle).Peer;
            if (peer == null)
                return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JNIEnv.DeleteRef(handle);
            return (T)(object)peer;
        }
    }
}
