// Stands in for Xamarin.Android's Android.Runtime (JNIEnv, JValue, JniHandleOwnership, RegisterAttribute,
// JNINativeWrapper, IJavaObject) and for the Java VM behind it: handles are entries in a table of Java objects,
// method ids name a method by name and signature, and a call runs the Java object's Invoke (see JavaSide.cs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Android.Runtime
{
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>
    /// One JNI argument or result: a boolean, int, float or object handle in the same eight bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal IntPtr l;

        public JValue(bool value) : this() { z = value; }
        public JValue(int value) : this() { i = value; }
        public JValue(float value) : this() { f = value; }
        public JValue(IntPtr value) : this() { l = value; }
        public JValue(IJavaObject value) : this() { l = value == null ? IntPtr.Zero : value.Handle; }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// The real wrapper turns managed exceptions into Java ones; here Java never calls back through
        /// registered natives, so the delegate is handed back as it is.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>
    /// A Java object: its class name and, once a wrapper is bound to it, its managed peer. An object made on the
    /// managed side (an Android callable wrapper) answers Java calls by calling its peer.
    /// </summary>
    internal class JObject
    {
        internal readonly string Class;
        internal Java.Lang.Object Peer;

        internal JObject(string className)
        {
            Class = className;
        }

        internal virtual unsafe JValue Invoke(string method, JValue* a)
        {
            switch (method)
            {
                case "<init>()V":
                    return default;
                case "onNavigationItemSelected(Landroid/view/MenuItem;)Z":
                    return new JValue(((Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener)Peer)
                        .OnNavigationItemSelected(Java.Lang.Object.GetObject<Android.Views.IMenuItem>(a[0].l, JniHandleOwnership.DoNotTransfer)));
                case "onPageSelected(I)V":
                    ((AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener)Peer).OnPageSelected(a[0].i);
                    return default;
                case "onPageScrolled(IFI)V":
                    ((AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener)Peer).OnPageScrolled(a[0].i, a[1].f, a[2].i);
                    return default;
                case "onPageScrollStateChanged(I)V":
                    ((AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener)Peer).OnPageScrollStateChanged(a[0].i);
                    return default;
            }
            throw new MissingMethodException(Class, method);
        }
    }

    /// <summary>
    /// A class object; its Invoke runs the class's static methods.
    /// </summary>
    internal sealed class JClass : JObject
    {
        internal readonly string Name;

        internal JClass(string name) : base("java/lang/Class")
        {
            Name = name;
        }

        internal override unsafe JValue Invoke(string method, JValue* a) => JavaClasses.CallStatic(Name, method, a);
    }

    public static class JNIEnv
    {
        static readonly ConcurrentDictionary<IntPtr, JObject> refs = new ConcurrentDictionary<IntPtr, JObject>();
        static readonly ConcurrentDictionary<string, JClass> classes = new ConcurrentDictionary<string, JClass>();
        static readonly List<string> methods = new List<string>();
        static long lastRef;

        internal static IntPtr NewRef(JObject target)
        {
            if (target == null)
                return IntPtr.Zero;
            var handle = new IntPtr(Interlocked.Increment(ref lastRef));
            refs[handle] = target;
            return handle;
        }

        internal static JObject Deref(IntPtr handle) => handle == IntPtr.Zero ? null : refs[handle];

        internal static void DeleteRef(IntPtr handle) => refs.TryRemove(handle, out _);

        /// <summary>
        /// A call made on the Java side, from one Java object to another.
        /// </summary>
        internal static unsafe JValue Call(JObject target, string method, params JValue[] args)
        {
            fixed (JValue* a = args)
                return target.Invoke(method, a);
        }

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = NewRef(classes.GetOrAdd(classname, name => new JClass(name)));
            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => MethodId(name + signature);

        public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string signature) => MethodId(name + signature);

        static IntPtr MethodId(string method)
        {
            lock (methods)
            {
                int index = methods.IndexOf(method);
                if (index < 0)
                {
                    methods.Add(method);
                    index = methods.Count - 1;
                }
                return new IntPtr(index + 1);
            }
        }

        static string Method(IntPtr id)
        {
            lock (methods)
                return methods[(int)id - 1];
        }

        /// <summary>
        /// The Java class of a managed type: the nearest type, itself or a base, registered with a Java name.
        /// </summary>
        static string ClassName(Type type)
        {
            for (; ; type = type.BaseType)
            {
                var register = type.GetCustomAttribute<RegisterAttribute>(false);
                if (register != null)
                    return register.Name;
            }
        }

        public static unsafe IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) =>
            NewRef(JavaClasses.New(((JClass)Deref(jclass)).Name));

        public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) =>
            NewRef(JavaClasses.New(ClassName(type)));

        public static unsafe void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) =>
            Deref(instance).Invoke(Method(constructorId), constructorParameters);

        public static unsafe void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) =>
            Deref(instance).Invoke("<init>" + jniCtorSignature, constructorParameters);

        static unsafe JValue Invoke(IntPtr jobject, IntPtr jmethod, JValue* parms) => Deref(jobject).Invoke(Method(jmethod), parms);

        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms);

        public static unsafe bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms).z;

        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod) => Invoke(jobject, jmethod, null).i;

        public static unsafe int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms).i;

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => Invoke(jobject, jmethod, null).l;

        public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms).l;

        // Each Java class here has one implementation of each method, so naming the class changes nothing.
        public static unsafe void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms);

        public static unsafe bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms).z;

        public static unsafe int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Invoke(jobject, jmethod, null).i;

        public static unsafe int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms).i;

        public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Invoke(jobject, jmethod, null).l;

        public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms).l;

        public static unsafe int CallStaticIntMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke(jclass, jmethod, parms).i;

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : NewRef(Deref(value.Handle));
    }
}
