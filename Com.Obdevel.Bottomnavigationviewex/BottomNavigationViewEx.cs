/*
 * Wraps a Java bottom-navigation view class and the two listener classes nested in it, so managed
 * code can create the Java objects and call their methods through JNI, and Java can call back into
 * managed overrides. Each instance member looks up its Java method ID on first use and caches it
 * in a static field shared by all instances. It then packs its arguments into a stack array and
 * calls Java: virtually when the object is exactly this type, or nonvirtually on ThresholdClass
 * when it is a managed subclass. Each virtual member has a handler getter, named in its Register
 * attribute, that lazily builds a delegate to a static n_ callback; the callback finds the managed
 * peer and calls the virtual member. The class handle and every cached ID and delegate are static
 * state that is filled on first use and never reset.
 */
using System;
using Android.Runtime;

namespace Com.Obdevel.Bottomnavigationviewex
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']"
	[global::Android.Runtime.Register ("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx", DoNotGenerateAcw=true)]
	public class BottomNavigationViewEx : global::Google.Android.Material.BottomNavigation.BottomNavigationView {
		/// <summary>
		/// Backing store for the Java class reference that FindClass caches through its ref
		/// parameter. The new modifier hides the inherited member of the same name, so this type
		/// resolves its own Java class and not its base view's.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// The first read looks up the Java class by its slash-separated name and stores the handle
		/// in java_class_handle, and later reads return the stored handle. Every GetMethodID call
		/// in this class uses it, so the name must be the Java class that declares the methods
		/// looked up below.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class that nonvirtual calls target when the runtime type is a managed subclass.
		/// Those calls run this class's Java implementation rather than whatever the subclass's
		/// Java type overrides.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each member compares this with GetType(). Equality means the object is exactly this
		/// wrapper and has no managed overrides, so a plain virtual JNI call cannot loop back into
		/// managed code.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (BottomNavigationViewEx); }
		}

		/// <summary>
		/// Wraps an existing Java reference, and transfer says whether the wrapper takes ownership
		/// of it. GetObject relies on this constructor in the n_ callbacks when a Java object
		/// reaches managed code with no managed peer yet.
		/// </summary>
		protected BottomNavigationViewEx (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/constructor[@name='BottomNavigationViewEx' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe BottomNavigationViewEx (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1, int p2)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so normally no Java object exists at this point. A
			// non-zero Handle means a peer was already attached during construction, and the
			// constructor stops so that no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// The JNI constructor signature: Context, AttributeSet and int in, void out. The
			// subclass branch passes it so that the runtime can find the matching constructor on
			// the subclass's own Java type.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
			// One slot per Java parameter, in signature order, so the three parameters of
			// "(Landroid/content/Context;Landroid/util/AttributeSet;I)V" need three slots. The
			// array lives on the stack and is gone when the constructor returns.
			JValue* __jargs = stackalloc JValue [3];
			// The context and attribute set travel as their Java references, read from the
			// wrappers' handles.
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// The int goes across by value and needs no KeepAlive below.
			__jargs [2] = new JValue (p2);
			// A managed subclass gets an instance of the Java type that the runtime associates
			// with it, so Java-side virtual calls reach the subclass's overrides.
			// StartCreateInstance allocates the object, SetHandle attaches it and takes over the
			// local reference, and FinishCreateInstance runs the Java constructor. The handle is
			// set before the constructor runs so that callbacks made during construction can find
			// this managed peer.
			if (GetType () != typeof (BottomNavigationViewEx)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, __jargs),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, __jargs);
				return;
			}
			// The exact-type path looks up the constructor ID on this class's Java class once and
			// keeps it in the static field for every later construction.
			if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I == IntPtr.Zero)
				id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V");
			// This uses the same two-step creation as the subclass branch, but with the cached
			// constructor ID on class_ref.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __jargs),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __jargs);
			// The JValue slots hold only raw handles, so the GC could otherwise finalize p0 and p1
			// after their last managed use and release their Java references while the Java
			// constructor still reads them. Keeping them alive up to this point covers both JNI
			// calls.
			global::System.GC.KeepAlive (p0);
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// Stays zero until the first exact-type construction with three arguments. It is shared by
		/// all instances and never cleared.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/constructor[@name='BottomNavigationViewEx' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe BottomNavigationViewEx (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// As in the three-argument constructor, a handle that is already attached means the
			// Java peer exists and nothing is created.
			if (Handle != IntPtr.Zero)
				return;

			// Context and AttributeSet in, void out; this is the signature the subclass path
			// searches for on the subclass's Java type.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			// The two Java parameters need two slots, filled in signature order.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// The subclass branch creates the subclass's Java type so that its overrides are
			// reachable from Java, and sets the handle before the Java constructor runs.
			if (GetType () != typeof (BottomNavigationViewEx)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, __jargs),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, __jargs);
				return;
			}
			// The two-argument constructor has its own cached ID, distinct from the three-argument
			// one because the signatures differ.
			if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __jargs),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __jargs);
			// Both reference arguments must stay alive until after FinishCreateInstance, because
			// their handles sit unmanaged in __jargs.
			global::System.GC.KeepAlive (p0);
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// The static cache for the two-argument constructor ID, filled on first exact-type use.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/constructor[@name='BottomNavigationViewEx' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe BottomNavigationViewEx (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A peer attached during base construction ends the constructor here, as in the other
			// constructors.
			if (Handle != IntPtr.Zero)
				return;

			// The JNI signature for a constructor taking only a Context.
			const string __id = "(Landroid/content/Context;)V";
			// Only one slot is needed, for the context's Java reference.
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// A managed subclass is instantiated as its own Java type, using the same start,
			// set-handle and finish sequence as the other constructors.
			if (GetType () != typeof (BottomNavigationViewEx)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), __id, __jargs),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, __id, __jargs);
				return;
			}
			// The exact-type path resolves and caches the one-argument constructor ID on first
			// use.
			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __jargs),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __jargs);
			// Keeps the context wrapper reachable until the Java constructor has finished reading
			// its handle.
			global::System.GC.KeepAlive (p0);
		}

		/// <summary>
		/// Shared cache for the one-argument constructor ID.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;

		/// <summary>
		/// Holds the wrapped callback delegate after its first creation. Keeping it in a static
		/// field also keeps it reachable for as long as Java may call through it.
		/// </summary>
		static Delegate cb_getCurrentItem;
		#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the CurrentItem getter names this method. The runtime calls it
		/// when a managed subclass's Java type registers its native override, and CreateDelegate
		/// wraps n_GetCurrentItem for calls arriving from Java, once per process.
		/// </summary>
		static Delegate GetGetCurrentItemHandler ()
		{
			if (cb_getCurrentItem == null)
				cb_getCurrentItem = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCurrentItem);
			return cb_getCurrentItem;
		}

		/// <summary>
		/// Entry point from Java: jnienv is the JNI environment and native__this the Java object.
		/// GetObject finds or creates the managed peer without taking ownership (DoNotTransfer),
		/// because the reference belongs to the JNI caller. Reading the virtual CurrentItem lets a
		/// managed override supply the value Java receives.
		/// </summary>
		static int n_GetCurrentItem (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CurrentItem;
		}
		#pragma warning restore 0169

		static Delegate cb_setCurrentItem_I;
		#pragma warning disable 0169
		/// <summary>
		/// Handler for the setter half of CurrentItem, referenced by name from the setter's
		/// Register attribute and built once.
		/// </summary>
		static Delegate GetSetCurrentItem_IHandler ()
		{
			if (cb_setCurrentItem_I == null)
				cb_setCurrentItem_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetCurrentItem_I);
			return cb_setCurrentItem_I;
		}

		/// <summary>
		/// Java calls this with the new int. It is written through the virtual setter, so a managed
		/// override sees every assignment made from Java.
		/// </summary>
		static void n_SetCurrentItem_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CurrentItem = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// The getter's method ID, resolved against class_ref on first read.
		/// </summary>
		static IntPtr id_getCurrentItem;
		/// <summary>
		/// The setter's method ID, separate because getter and setter are distinct Java methods
		/// with signatures "()I" and "(I)V".
		/// </summary>
		static IntPtr id_setCurrentItem_I;
		/// <summary>
		/// Maps a Java getter and setter pair onto one managed property. Overriding it in a
		/// subclass routes Java's calls to either method through the n_ callbacks above.
		/// </summary>
		public virtual unsafe int CurrentItem {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getCurrentItem' and count(parameter)=0]"
			[Register ("getCurrentItem", "()I", "GetGetCurrentItemHandler")]
			get {
				// Resolved once on this class's Java class and reused for every instance of the
				// exact type.
				if (id_getCurrentItem == IntPtr.Zero)
					id_getCurrentItem = JNIEnv.GetMethodID (class_ref, "getCurrentItem", "()I");
				// An exact-type object uses a virtual call, and Java picks the implementation. A
				// subclass uses a nonvirtual call on ThresholdClass, which is what a
				// base.CurrentItem call inside an override must reach. A virtual call there would
				// go to the Java override, back into n_GetCurrentItem and into the managed
				// override again, recursing without end. The nonvirtual path looks up its method
				// ID on every call instead of caching it.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getCurrentItem);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentItem", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setCurrentItem' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCurrentItem", "(I)V", "GetSetCurrentItem_IHandler")]
			set {
				// The setter caches its own ID, independent of the getter's.
				if (id_setCurrentItem_I == IntPtr.Zero)
					id_setCurrentItem_I = JNIEnv.GetMethodID (class_ref, "setCurrentItem", "(I)V");
				// One slot carries the assigned int, which is passed by value.
				JValue* __jargs = stackalloc JValue [1];
				__jargs [0] = new JValue (value);
				// This uses the same exact-type versus subclass dispatch as the getter, for the
				// same recursion reason.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setCurrentItem_I, __jargs);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCurrentItem", "(I)V"), __jargs);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getItemCount on a managed subclass.
		/// </summary>
		static Delegate cb_getItemCount;
		#pragma warning disable 0169
		/// <summary>
		/// Named by the ItemCount getter's Register attribute. The property has no setter, so this
		/// is its only handler.
		/// </summary>
		static Delegate GetGetItemCountHandler ()
		{
			if (cb_getItemCount == null)
				cb_getItemCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetItemCount);
			return cb_getItemCount;
		}

		/// <summary>
		/// Returns the managed ItemCount to Java, so an override in a subclass decides the count
		/// Java code sees.
		/// </summary>
		static int n_GetItemCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ItemCount;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getItemCount, signature "()I": no arguments, int result.
		/// </summary>
		static IntPtr id_getItemCount;
		/// <summary>
		/// Read-only, because only a Java getter is bound.
		/// </summary>
		public virtual int ItemCount {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getItemCount' and count(parameter)=0]"
			[Register ("getItemCount", "()I", "GetGetItemCountHandler")]
			get {
				// This is resolved against class_ref on first use, so the Java class must declare
				// getItemCount with exactly this signature.
				if (id_getItemCount == IntPtr.Zero)
					id_getItemCount = JNIEnv.GetMethodID (class_ref, "getItemCount", "()I");
				// Exact type calls virtually; a managed subclass calls this class's Java
				// implementation nonvirtually.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getItemCount);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getItemCount", "()I"));
			}
		}

		/// <summary>
		/// Delegate cache for the ItemHeight getter callback.
		/// </summary>
		static Delegate cb_getItemHeight;
		#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this by the name in the getter's Register attribute, so renaming
		/// either side breaks registration of the override.
		/// </summary>
		static Delegate GetGetItemHeightHandler ()
		{
			if (cb_getItemHeight == null)
				cb_getItemHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetItemHeight);
			return cb_getItemHeight;
		}

		/// <summary>
		/// Wraps the Java object without owning its reference and returns the virtual ItemHeight to
		/// Java.
		/// </summary>
		static int n_GetItemHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ItemHeight;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the ItemHeight setter callback.
		/// </summary>
		static Delegate cb_setItemHeight_I;
		#pragma warning disable 0169
		/// <summary>
		/// This is the name listed in the setter's Register attribute.
		/// </summary>
		static Delegate GetSetItemHeight_IHandler ()
		{
			if (cb_setItemHeight_I == null)
				cb_setItemHeight_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetItemHeight_I);
			return cb_setItemHeight_I;
		}

		/// <summary>
		/// Forwards the int from Java into the virtual setter.
		/// </summary>
		static void n_SetItemHeight_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ItemHeight = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Getter ID for getItemHeight, filled on first read.
		/// </summary>
		static IntPtr id_getItemHeight;
		/// <summary>
		/// Setter ID for setItemHeight, filled on first write.
		/// </summary>
		static IntPtr id_setItemHeight_I;
		/// <summary>
		/// Int getter and setter pair. Each accessor has its own ID, its own handler and its own
		/// callback.
		/// </summary>
		public virtual unsafe int ItemHeight {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getItemHeight' and count(parameter)=0]"
			[Register ("getItemHeight", "()I", "GetGetItemHeightHandler")]
			get {
				// The lookup is lazy, so a wrong name or signature surfaces as a JNI failure on
				// first access rather than at construction.
				if (id_getItemHeight == IntPtr.Zero)
					id_getItemHeight = JNIEnv.GetMethodID (class_ref, "getItemHeight", "()I");
				// Virtual call for the exact type; for a subclass, a nonvirtual call whose ID is
				// looked up anew each time.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getItemHeight);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getItemHeight", "()I"));
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setItemHeight' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setItemHeight", "(I)V", "GetSetItemHeight_IHandler")]
			set {
				// Lazily resolves setItemHeight with signature "(I)V": one int in, nothing out.
				if (id_setItemHeight_I == IntPtr.Zero)
					id_setItemHeight_I = JNIEnv.GetMethodID (class_ref, "setItemHeight", "(I)V");
				// The assigned value is the single argument.
				JValue* __jargs = stackalloc JValue [1];
				__jargs [0] = new JValue (value);
				// This uses the same dispatch rule as the getter, so base.ItemHeight = x in a
				// subclass override reaches the Java implementation and does not recurse.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setItemHeight_I, __jargs);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setItemHeight", "(I)V"), __jargs);
			}
		}

		/// <summary>
		/// Delegate cache for the listener getter callback.
		/// </summary>
		static Delegate cb_getOnNavigationItemSelectedListener;
		#pragma warning disable 0169
		/// <summary>
		/// Handler named by the OnNavigationItemSelectedListener getter's Register attribute.
		/// </summary>
		static Delegate GetGetOnNavigationItemSelectedListenerHandler ()
		{
			if (cb_getOnNavigationItemSelectedListener == null)
				cb_getOnNavigationItemSelectedListener = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOnNavigationItemSelectedListener);
			return cb_getOnNavigationItemSelectedListener;
		}

		/// <summary>
		/// Java expects a JNI reference back, so the managed listener returned by the virtual
		/// getter is converted to a new local reference that the Java caller receives.
		/// </summary>
		static IntPtr n_GetOnNavigationItemSelectedListener (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnNavigationItemSelectedListener);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for the listener getter, whose result type is the Material
		/// BottomNavigationView listener interface.
		/// </summary>
		static IntPtr id_getOnNavigationItemSelectedListener;
		/// <summary>
		/// Exposes only a getter. The result is typed as the Material listener interface that the
		/// base view uses.
		/// </summary>
		public virtual global::Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener OnNavigationItemSelectedListener {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getOnNavigationItemSelectedListener' and count(parameter)=0]"
			[Register ("getOnNavigationItemSelectedListener", "()Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;", "GetGetOnNavigationItemSelectedListenerHandler")]
			get {
				// Resolved on first access against this class, with the full object return type in
				// the signature.
				if (id_getOnNavigationItemSelectedListener == IntPtr.Zero)
					id_getOnNavigationItemSelectedListener = JNIEnv.GetMethodID (class_ref, "getOnNavigationItemSelectedListener", "()Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;");
				// CallObjectMethod returns a local reference. TransferLocalRef makes GetObject
				// take it over and release it, so repeated reads do not pile up local references.
				// The subclass branch does the same after a nonvirtual call.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener> (JNIEnv.CallObjectMethod  (Handle, id_getOnNavigationItemSelectedListener), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOnNavigationItemSelectedListener", "()Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for the static dp2px method, resolved with GetStaticMethodID rather than
		/// GetMethodID.
		/// </summary>
		static IntPtr id_dp2px_Landroid_content_Context_F;
		/// <summary>
		/// The signature "(Landroid/content/Context;F)I" means a Context and a float in and an int
		/// out. A static method has no instance to dispatch on and cannot be overridden, so it
		/// needs no ThresholdType check and no callback handler.
		/// </summary>
		[Register ("dp2px", "(Landroid/content/Context;F)I", "")]
		public static unsafe int Dp2px (global::Android.Content.Context p0, float p1)
		{
			if (id_dp2px_Landroid_content_Context_F == IntPtr.Zero)
				id_dp2px_Landroid_content_Context_F = JNIEnv.GetStaticMethodID (class_ref, "dp2px", "(Landroid/content/Context;F)I");
			// Two slots: the context's reference, then the float.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// The call goes to the class, not to an instance, so no Handle is involved. The result
			// is stored first so that KeepAlive can follow the call.
			var __ret = JNIEnv.CallStaticIntMethod  (class_ref, id_dp2px_Landroid_content_Context_F, __jargs);
			// Only the context needs keeping alive; the float was copied into its slot by value.
			global::System.GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the enableAnimation callback used by managed subclasses.
		/// </summary>
		static Delegate cb_enableAnimation_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Named by EnableAnimation's Register attribute; the delegate is built once and reused.
		/// </summary>
		static Delegate GetEnableAnimation_ZHandler ()
		{
			if (cb_enableAnimation_Z == null)
				cb_enableAnimation_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_EnableAnimation_Z);
			return cb_enableAnimation_Z;
		}

		/// <summary>
		/// Java hands over a boolean, which goes to the virtual EnableAnimation on the managed
		/// peer, so an override receives calls made from Java.
		/// </summary>
		static void n_EnableAnimation_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableAnimation (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for enableAnimation, signature "(Z)V": one boolean, no result.
		/// </summary>
		static IntPtr id_enableAnimation_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='enableAnimation' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableAnimation", "(Z)V", "GetEnableAnimation_ZHandler")]
		public virtual unsafe void EnableAnimation (bool p0)
		{
			// Resolved on first call against this class's Java class.
			if (id_enableAnimation_Z == IntPtr.Zero)
				id_enableAnimation_Z = JNIEnv.GetMethodID (class_ref, "enableAnimation", "(Z)V");
			// A single slot holds the boolean; primitive arguments need no KeepAlive.
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// Exact type uses a virtual call; a subclass uses a nonvirtual call so that
			// base.EnableAnimation from an override does not bounce back through
			// n_EnableAnimation_Z.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableAnimation_Z, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableAnimation", "(Z)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the enableItemShiftingMode callback.
		/// </summary>
		static Delegate cb_enableItemShiftingMode_Z;
		#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on EnableItemShiftingMode refers to this handler by name.
		/// </summary>
		static Delegate GetEnableItemShiftingMode_ZHandler ()
		{
			if (cb_enableItemShiftingMode_Z == null)
				cb_enableItemShiftingMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_EnableItemShiftingMode_Z);
			return cb_enableItemShiftingMode_Z;
		}

		/// <summary>
		/// Passes the boolean from Java into the managed virtual method.
		/// </summary>
		static void n_EnableItemShiftingMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableItemShiftingMode (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for enableItemShiftingMode, signature "(Z)V".
		/// </summary>
		static IntPtr id_enableItemShiftingMode_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='enableItemShiftingMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableItemShiftingMode", "(Z)V", "GetEnableItemShiftingMode_ZHandler")]
		public virtual unsafe void EnableItemShiftingMode (bool p0)
		{
			// Filled on the first call and shared by every instance.
			if (id_enableItemShiftingMode_Z == IntPtr.Zero)
				id_enableItemShiftingMode_Z = JNIEnv.GetMethodID (class_ref, "enableItemShiftingMode", "(Z)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// Dispatch follows the same exact-type versus subclass rule as every other instance
			// member.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableItemShiftingMode_Z, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableItemShiftingMode", "(Z)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the one-argument enableShiftingMode callback.
		/// </summary>
		static Delegate cb_enableShiftingMode_Z;
		#pragma warning disable 0169
		/// <summary>
		/// This handler belongs to the "(Z)V" overload only; the two-argument overload has its own.
		/// </summary>
		static Delegate GetEnableShiftingMode_ZHandler ()
		{
			if (cb_enableShiftingMode_Z == null)
				cb_enableShiftingMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_EnableShiftingMode_Z);
			return cb_enableShiftingMode_Z;
		}

		/// <summary>
		/// Routes Java's one-boolean call to the managed overload that takes only a bool.
		/// </summary>
		static void n_EnableShiftingMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableShiftingMode (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// ID for the "(Z)V" overload. Java tells overloads apart only by signature, so each
		/// overload needs a separate cache.
		/// </summary>
		static IntPtr id_enableShiftingMode_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='enableShiftingMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableShiftingMode", "(Z)V", "GetEnableShiftingMode_ZHandler")]
		public virtual unsafe void EnableShiftingMode (bool p0)
		{
			// The signature string picks this overload out of the two with the same Java name.
			if (id_enableShiftingMode_Z == IntPtr.Zero)
				id_enableShiftingMode_Z = JNIEnv.GetMethodID (class_ref, "enableShiftingMode", "(Z)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// Exact type calls virtually; a subclass calls this class's Java code nonvirtually.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableShiftingMode_Z, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableShiftingMode", "(Z)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the two-argument enableShiftingMode callback.
		/// </summary>
		static Delegate cb_enableShiftingMode_IZ;
		#pragma warning disable 0169
		/// <summary>
		/// Handler for the "(IZ)V" overload. Its delegate type carries an int and a bool after the
		/// two JNI pointers.
		/// </summary>
		static Delegate GetEnableShiftingMode_IZHandler ()
		{
			if (cb_enableShiftingMode_IZ == null)
				cb_enableShiftingMode_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_EnableShiftingMode_IZ);
			return cb_enableShiftingMode_IZ;
		}

		/// <summary>
		/// Java's int and boolean arrive as p0 and p1 and go to the managed two-argument overload
		/// in the same order.
		/// </summary>
		static void n_EnableShiftingMode_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnableShiftingMode (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Separate ID for "(IZ)V"; it cannot share the "(Z)V" cache because the method IDs differ.
		/// </summary>
		static IntPtr id_enableShiftingMode_IZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='enableShiftingMode' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("enableShiftingMode", "(IZ)V", "GetEnableShiftingMode_IZHandler")]
		public virtual unsafe void EnableShiftingMode (int p0, bool p1)
		{
			if (id_enableShiftingMode_IZ == IntPtr.Zero)
				id_enableShiftingMode_IZ = JNIEnv.GetMethodID (class_ref, "enableShiftingMode", "(IZ)V");
			// Two slots, in signature order. For example, EnableShiftingMode(2, true) puts the int
			// 2 in slot 0 and true in slot 1.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// Same dispatch rule as the one-argument overload.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enableShiftingMode_IZ, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableShiftingMode", "(IZ)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the getIconAt callback.
		/// </summary>
		static Delegate cb_getIconAt_I;
		#pragma warning disable 0169
		/// <summary>
		/// Handler for an int-in, object-out callback. The delegate's last type argument is the
		/// IntPtr returned to Java.
		/// </summary>
		static Delegate GetGetIconAt_IHandler ()
		{
			if (cb_getIconAt_I == null)
				cb_getIconAt_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetIconAt_I);
			return cb_getIconAt_I;
		}

		/// <summary>
		/// Calls the virtual GetIconAt with Java's index and converts the returned ImageView to a
		/// new local reference for Java.
		/// </summary>
		static IntPtr n_GetIconAt_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetIconAt (p0));
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getIconAt, signature "(I)Landroid/widget/ImageView;": int in, ImageView
		/// out.
		/// </summary>
		static IntPtr id_getIconAt_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getIconAt' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getIconAt", "(I)Landroid/widget/ImageView;", "GetGetIconAt_IHandler")]
		public virtual unsafe global::Android.Widget.ImageView GetIconAt (int p0)
		{
			// Resolved once on this class's Java class.
			if (id_getIconAt_I == IntPtr.Zero)
				id_getIconAt_I = JNIEnv.GetMethodID (class_ref, "getIconAt", "(I)Landroid/widget/ImageView;");
			// The index is the only argument.
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// The object result comes back as a local reference that GetObject takes ownership of
			// (TransferLocalRef) and releases. Both branches wrap the result the same way.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (JNIEnv.CallObjectMethod  (Handle, id_getIconAt_I, __jargs), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getIconAt", "(I)Landroid/widget/ImageView;"), __jargs), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the getLargeLabelAt callback.
		/// </summary>
		static Delegate cb_getLargeLabelAt_I;
		#pragma warning disable 0169
		/// <summary>
		/// Named by GetLargeLabelAt's Register attribute.
		/// </summary>
		static Delegate GetGetLargeLabelAt_IHandler ()
		{
			if (cb_getLargeLabelAt_I == null)
				cb_getLargeLabelAt_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetLargeLabelAt_I);
			return cb_getLargeLabelAt_I;
		}

		/// <summary>
		/// Gives Java a local reference to the TextView returned by the managed virtual method.
		/// </summary>
		static IntPtr n_GetLargeLabelAt_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetLargeLabelAt (p0));
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getLargeLabelAt, signature "(I)Landroid/widget/TextView;".
		/// </summary>
		static IntPtr id_getLargeLabelAt_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getLargeLabelAt' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getLargeLabelAt", "(I)Landroid/widget/TextView;", "GetGetLargeLabelAt_IHandler")]
		public virtual unsafe global::Android.Widget.TextView GetLargeLabelAt (int p0)
		{
			// Filled on first call.
			if (id_getLargeLabelAt_I == IntPtr.Zero)
				id_getLargeLabelAt_I = JNIEnv.GetMethodID (class_ref, "getLargeLabelAt", "(I)Landroid/widget/TextView;");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// The local reference returned by Java is handed to the wrapper, so nothing is left
			// for the caller to delete.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (JNIEnv.CallObjectMethod  (Handle, id_getLargeLabelAt_I, __jargs), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLargeLabelAt", "(I)Landroid/widget/TextView;"), __jargs), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the getMenuItemPosition callback.
		/// </summary>
		static Delegate cb_getMenuItemPosition_Landroid_view_MenuItem_;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes a reference argument and returns an int.
		/// </summary>
		static Delegate GetGetMenuItemPosition_Landroid_view_MenuItem_Handler ()
		{
			if (cb_getMenuItemPosition_Landroid_view_MenuItem_ == null)
				cb_getMenuItemPosition_Landroid_view_MenuItem_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_GetMenuItemPosition_Landroid_view_MenuItem_);
			return cb_getMenuItemPosition_Landroid_view_MenuItem_;
		}

		/// <summary>
		/// Two references arrive from Java, the view and the menu item. Both are wrapped with
		/// DoNotTransfer because the caller still owns them; then the managed override computes the
		/// int.
		/// </summary>
		static int n_GetMenuItemPosition_Landroid_view_MenuItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.IMenuItem p0 = global::Java.Lang.Object.GetObject<global::Android.Views.IMenuItem> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.GetMenuItemPosition (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getMenuItemPosition, signature "(Landroid/view/MenuItem;)I".
		/// </summary>
		static IntPtr id_getMenuItemPosition_Landroid_view_MenuItem_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getMenuItemPosition' and count(parameter)=1 and parameter[1][@type='android.view.MenuItem']]"
		[Register ("getMenuItemPosition", "(Landroid/view/MenuItem;)I", "GetGetMenuItemPosition_Landroid_view_MenuItem_Handler")]
		public virtual unsafe int GetMenuItemPosition (global::Android.Views.IMenuItem p0)
		{
			// Resolved on first use against this class.
			if (id_getMenuItemPosition_Landroid_view_MenuItem_ == IntPtr.Zero)
				id_getMenuItemPosition_Landroid_view_MenuItem_ = JNIEnv.GetMethodID (class_ref, "getMenuItemPosition", "(Landroid/view/MenuItem;)I");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// The result is held in a local so that KeepAlive can run after the JNI call instead
			// of being skipped by an early return.
			int __ret;
			// Exact type calls virtually; a subclass calls nonvirtually on ThresholdClass.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallIntMethod  (Handle, id_getMenuItemPosition_Landroid_view_MenuItem_, __jargs);
			else
				__ret = JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMenuItemPosition", "(Landroid/view/MenuItem;)I"), __jargs);
			// Keeps the menu item wrapper alive until Java has finished with the handle in
			// __jargs.
			global::System.GC.KeepAlive (p0);
			return __ret;
		}

		/// <summary>
		/// Delegate cache for the getSmallLabelAt callback.
		/// </summary>
		static Delegate cb_getSmallLabelAt_I;
		#pragma warning disable 0169
		/// <summary>
		/// Handler named by GetSmallLabelAt's Register attribute.
		/// </summary>
		static Delegate GetGetSmallLabelAt_IHandler ()
		{
			if (cb_getSmallLabelAt_I == null)
				cb_getSmallLabelAt_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetSmallLabelAt_I);
			return cb_getSmallLabelAt_I;
		}

		/// <summary>
		/// Returns a new local reference to the managed method's TextView result.
		/// </summary>
		static IntPtr n_GetSmallLabelAt_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetSmallLabelAt (p0));
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for getSmallLabelAt, signature "(I)Landroid/widget/TextView;".
		/// </summary>
		static IntPtr id_getSmallLabelAt_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='getSmallLabelAt' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getSmallLabelAt", "(I)Landroid/widget/TextView;", "GetGetSmallLabelAt_IHandler")]
		public virtual unsafe global::Android.Widget.TextView GetSmallLabelAt (int p0)
		{
			// Filled on first call and shared across instances.
			if (id_getSmallLabelAt_I == IntPtr.Zero)
				id_getSmallLabelAt_I = JNIEnv.GetMethodID (class_ref, "getSmallLabelAt", "(I)Landroid/widget/TextView;");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// The TextView local reference is taken over by the wrapper on both branches.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (JNIEnv.CallObjectMethod  (Handle, id_getSmallLabelAt_I, __jargs), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Android.Widget.TextView> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSmallLabelAt", "(I)Landroid/widget/TextView;"), __jargs), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the setIconMarginTop callback.
		/// </summary>
		static Delegate cb_setIconMarginTop_II;
		#pragma warning disable 0169
		/// <summary>
		/// Handler for a callback taking two ints after the JNI pointers.
		/// </summary>
		static Delegate GetSetIconMarginTop_IIHandler ()
		{
			if (cb_setIconMarginTop_II == null)
				cb_setIconMarginTop_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_SetIconMarginTop_II);
			return cb_setIconMarginTop_II;
		}

		/// <summary>
		/// Forwards both ints, in order, to the managed virtual method.
		/// </summary>
		static void n_SetIconMarginTop_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetIconMarginTop (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setIconMarginTop, signature "(II)V".
		/// </summary>
		static IntPtr id_setIconMarginTop_II;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setIconMarginTop' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setIconMarginTop", "(II)V", "GetSetIconMarginTop_IIHandler")]
		public virtual unsafe void SetIconMarginTop (int p0, int p1)
		{
			// Resolved once per process.
			if (id_setIconMarginTop_II == IntPtr.Zero)
				id_setIconMarginTop_II = JNIEnv.GetMethodID (class_ref, "setIconMarginTop", "(II)V");
			// Two int slots, both passed by value, so no KeepAlive follows.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// Standard dispatch: virtual for the exact type, nonvirtual for subclasses.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setIconMarginTop_II, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIconMarginTop", "(II)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setIconSize callback.
		/// </summary>
		static Delegate cb_setIconSize_FF;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes two floats.
		/// </summary>
		static Delegate GetSetIconSize_FFHandler ()
		{
			if (cb_setIconSize_FF == null)
				cb_setIconSize_FF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, float>) n_SetIconSize_FF);
			return cb_setIconSize_FF;
		}

		/// <summary>
		/// Passes Java's two floats straight to the managed virtual method.
		/// </summary>
		static void n_SetIconSize_FF (IntPtr jnienv, IntPtr native__this, float p0, float p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetIconSize (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setIconSize, signature "(FF)V": two floats, no result.
		/// </summary>
		static IntPtr id_setIconSize_FF;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setIconSize' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("setIconSize", "(FF)V", "GetSetIconSize_FFHandler")]
		public virtual unsafe void SetIconSize (float p0, float p1)
		{
			// Filled on first call.
			if (id_setIconSize_FF == IntPtr.Zero)
				id_setIconSize_FF = JNIEnv.GetMethodID (class_ref, "setIconSize", "(FF)V");
			// Both slots hold floats copied by value.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// A subclass override calling base.SetIconSize reaches Java through the nonvirtual
			// branch.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setIconSize_FF, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIconSize", "(FF)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setIconSizeAt callback.
		/// </summary>
		static Delegate cb_setIconSizeAt_IFF;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes an int followed by two floats, matching "(IFF)V".
		/// </summary>
		static Delegate GetSetIconSizeAt_IFFHandler ()
		{
			if (cb_setIconSizeAt_IFF == null)
				cb_setIconSizeAt_IFF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, float, float>) n_SetIconSizeAt_IFF);
			return cb_setIconSizeAt_IFF;
		}

		/// <summary>
		/// Java's int and two floats map to p0, p1 and p2 unchanged.
		/// </summary>
		static void n_SetIconSizeAt_IFF (IntPtr jnienv, IntPtr native__this, int p0, float p1, float p2)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetIconSizeAt (p0, p1, p2);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setIconSizeAt.
		/// </summary>
		static IntPtr id_setIconSizeAt_IFF;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setIconSizeAt' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
		[Register ("setIconSizeAt", "(IFF)V", "GetSetIconSizeAt_IFFHandler")]
		public virtual unsafe void SetIconSizeAt (int p0, float p1, float p2)
		{
			if (id_setIconSizeAt_IFF == IntPtr.Zero)
				id_setIconSizeAt_IFF = JNIEnv.GetMethodID (class_ref, "setIconSizeAt", "(IFF)V");
			// Three slots, filled in order. For example, SetIconSizeAt(1, 24f, 24f) gives slot 0
			// the int 1 and slots 1 and 2 the float 24.
			JValue* __jargs = stackalloc JValue [3];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			__jargs [2] = new JValue (p2);
			// Dispatch follows the shared exact-type versus subclass rule.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setIconSizeAt_IFF, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIconSizeAt", "(IFF)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setIconTintList callback.
		/// </summary>
		static Delegate cb_setIconTintList_ILandroid_content_res_ColorStateList_;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes an int and a reference.
		/// </summary>
		static Delegate GetSetIconTintList_ILandroid_content_res_ColorStateList_Handler ()
		{
			if (cb_setIconTintList_ILandroid_content_res_ColorStateList_ == null)
				cb_setIconTintList_ILandroid_content_res_ColorStateList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_SetIconTintList_ILandroid_content_res_ColorStateList_);
			return cb_setIconTintList_ILandroid_content_res_ColorStateList_;
		}

		/// <summary>
		/// The int passes through as is. The ColorStateList reference is wrapped without ownership
		/// because it belongs to the Java caller.
		/// </summary>
		static void n_SetIconTintList_ILandroid_content_res_ColorStateList_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Res.ColorStateList p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Res.ColorStateList> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetIconTintList (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setIconTintList, signature "(ILandroid/content/res/ColorStateList;)V".
		/// </summary>
		static IntPtr id_setIconTintList_ILandroid_content_res_ColorStateList_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setIconTintList' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.content.res.ColorStateList']]"
		[Register ("setIconTintList", "(ILandroid/content/res/ColorStateList;)V", "GetSetIconTintList_ILandroid_content_res_ColorStateList_Handler")]
		public virtual unsafe void SetIconTintList (int p0, global::Android.Content.Res.ColorStateList p1)
		{
			// Resolved on first use.
			if (id_setIconTintList_ILandroid_content_res_ColorStateList_ == IntPtr.Zero)
				id_setIconTintList_ILandroid_content_res_ColorStateList_ = JNIEnv.GetMethodID (class_ref, "setIconTintList", "(ILandroid/content/res/ColorStateList;)V");
			// Slot 0 holds the int and slot 1 the color list's Java reference.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// Virtual call for the exact type; nonvirtual for subclasses.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setIconTintList_ILandroid_content_res_ColorStateList_, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIconTintList", "(ILandroid/content/res/ColorStateList;)V"), __jargs);
			// Only p1 needs keeping alive, because it is the one argument passed as a Java
			// reference.
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// Delegate cache for the setIconVisibility callback.
		/// </summary>
		static Delegate cb_setIconVisibility_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Handler named by SetIconVisibility's Register attribute.
		/// </summary>
		static Delegate GetSetIconVisibility_ZHandler ()
		{
			if (cb_setIconVisibility_Z == null)
				cb_setIconVisibility_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetIconVisibility_Z);
			return cb_setIconVisibility_Z;
		}

		/// <summary>
		/// Forwards the boolean from Java to the managed override.
		/// </summary>
		static void n_SetIconVisibility_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetIconVisibility (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setIconVisibility, signature "(Z)V".
		/// </summary>
		static IntPtr id_setIconVisibility_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setIconVisibility' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setIconVisibility", "(Z)V", "GetSetIconVisibility_ZHandler")]
		public virtual unsafe void SetIconVisibility (bool p0)
		{
			// Filled once and shared by every instance.
			if (id_setIconVisibility_Z == IntPtr.Zero)
				id_setIconVisibility_Z = JNIEnv.GetMethodID (class_ref, "setIconVisibility", "(Z)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// The same two-way dispatch as the other members.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setIconVisibility_Z, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIconVisibility", "(Z)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setIconsMarginTop callback.
		/// </summary>
		static Delegate cb_setIconsMarginTop_I;
		#pragma warning disable 0169
		/// <summary>
		/// This is a different handler from setIconMarginTop's, since the names and signatures
		/// differ.
		/// </summary>
		static Delegate GetSetIconsMarginTop_IHandler ()
		{
			if (cb_setIconsMarginTop_I == null)
				cb_setIconsMarginTop_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetIconsMarginTop_I);
			return cb_setIconsMarginTop_I;
		}

		/// <summary>
		/// Passes the one int to the managed virtual method.
		/// </summary>
		static void n_SetIconsMarginTop_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetIconsMarginTop (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setIconsMarginTop, signature "(I)V".
		/// </summary>
		static IntPtr id_setIconsMarginTop_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setIconsMarginTop' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setIconsMarginTop", "(I)V", "GetSetIconsMarginTop_IHandler")]
		public virtual unsafe void SetIconsMarginTop (int p0)
		{
			// Resolved on first call.
			if (id_setIconsMarginTop_I == IntPtr.Zero)
				id_setIconsMarginTop_I = JNIEnv.GetMethodID (class_ref, "setIconsMarginTop", "(I)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// Exact type calls virtually; a subclass calls nonvirtually.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setIconsMarginTop_I, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIconsMarginTop", "(I)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setItemBackground callback.
		/// </summary>
		static Delegate cb_setItemBackground_II;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes two ints.
		/// </summary>
		static Delegate GetSetItemBackground_IIHandler ()
		{
			if (cb_setItemBackground_II == null)
				cb_setItemBackground_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_SetItemBackground_II);
			return cb_setItemBackground_II;
		}

		/// <summary>
		/// Both ints pass from Java to the managed method in order.
		/// </summary>
		static void n_SetItemBackground_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetItemBackground (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setItemBackground, signature "(II)V".
		/// </summary>
		static IntPtr id_setItemBackground_II;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setItemBackground' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setItemBackground", "(II)V", "GetSetItemBackground_IIHandler")]
		public virtual unsafe void SetItemBackground (int p0, int p1)
		{
			// Filled on first use.
			if (id_setItemBackground_II == IntPtr.Zero)
				id_setItemBackground_II = JNIEnv.GetMethodID (class_ref, "setItemBackground", "(II)V");
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// Both arguments are primitives, so there is nothing to keep alive after the call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setItemBackground_II, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setItemBackground", "(II)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setLargeTextSize callback.
		/// </summary>
		static Delegate cb_setLargeTextSize_F;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes one float.
		/// </summary>
		static Delegate GetSetLargeTextSize_FHandler ()
		{
			if (cb_setLargeTextSize_F == null)
				cb_setLargeTextSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetLargeTextSize_F);
			return cb_setLargeTextSize_F;
		}

		/// <summary>
		/// Forwards the float from Java to the managed override.
		/// </summary>
		static void n_SetLargeTextSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetLargeTextSize (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setLargeTextSize, signature "(F)V".
		/// </summary>
		static IntPtr id_setLargeTextSize_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setLargeTextSize' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setLargeTextSize", "(F)V", "GetSetLargeTextSize_FHandler")]
		public virtual unsafe void SetLargeTextSize (float p0)
		{
			// Resolved on first call.
			if (id_setLargeTextSize_F == IntPtr.Zero)
				id_setLargeTextSize_F = JNIEnv.GetMethodID (class_ref, "setLargeTextSize", "(F)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// The usual dispatch choice between virtual and nonvirtual calls.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setLargeTextSize_F, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLargeTextSize", "(F)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setSmallTextSize callback.
		/// </summary>
		static Delegate cb_setSmallTextSize_F;
		#pragma warning disable 0169
		/// <summary>
		/// Handler named by SetSmallTextSize's Register attribute.
		/// </summary>
		static Delegate GetSetSmallTextSize_FHandler ()
		{
			if (cb_setSmallTextSize_F == null)
				cb_setSmallTextSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetSmallTextSize_F);
			return cb_setSmallTextSize_F;
		}

		/// <summary>
		/// Passes Java's float to the managed virtual method.
		/// </summary>
		static void n_SetSmallTextSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSmallTextSize (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setSmallTextSize, signature "(F)V".
		/// </summary>
		static IntPtr id_setSmallTextSize_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setSmallTextSize' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setSmallTextSize", "(F)V", "GetSetSmallTextSize_FHandler")]
		public virtual unsafe void SetSmallTextSize (float p0)
		{
			// Filled on first use.
			if (id_setSmallTextSize_F == IntPtr.Zero)
				id_setSmallTextSize_F = JNIEnv.GetMethodID (class_ref, "setSmallTextSize", "(F)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// A subclass reaches this class's Java implementation through the nonvirtual branch.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setSmallTextSize_F, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSmallTextSize", "(F)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setTextSize callback.
		/// </summary>
		static Delegate cb_setTextSize_F;
		#pragma warning disable 0169
		/// <summary>
		/// Handler named by SetTextSize's Register attribute.
		/// </summary>
		static Delegate GetSetTextSize_FHandler ()
		{
			if (cb_setTextSize_F == null)
				cb_setTextSize_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetTextSize_F);
			return cb_setTextSize_F;
		}

		/// <summary>
		/// Sends the float from Java to the managed SetTextSize, so an override sees it.
		/// </summary>
		static void n_SetTextSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTextSize (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setTextSize, signature "(F)V".
		/// </summary>
		static IntPtr id_setTextSize_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setTextSize' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setTextSize", "(F)V", "GetSetTextSize_FHandler")]
		public virtual unsafe void SetTextSize (float p0)
		{
			// Resolved once per process.
			if (id_setTextSize_F == IntPtr.Zero)
				id_setTextSize_F = JNIEnv.GetMethodID (class_ref, "setTextSize", "(F)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// The standard dispatch rule applies.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setTextSize_F, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTextSize", "(F)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the setTextTintList callback.
		/// </summary>
		static Delegate cb_setTextTintList_ILandroid_content_res_ColorStateList_;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes an int and a reference, like setIconTintList's.
		/// </summary>
		static Delegate GetSetTextTintList_ILandroid_content_res_ColorStateList_Handler ()
		{
			if (cb_setTextTintList_ILandroid_content_res_ColorStateList_ == null)
				cb_setTextTintList_ILandroid_content_res_ColorStateList_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_SetTextTintList_ILandroid_content_res_ColorStateList_);
			return cb_setTextTintList_ILandroid_content_res_ColorStateList_;
		}

		/// <summary>
		/// The ColorStateList arrives as a borrowed reference and is wrapped with DoNotTransfer;
		/// the int passes by value.
		/// </summary>
		static void n_SetTextTintList_ILandroid_content_res_ColorStateList_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Res.ColorStateList p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Res.ColorStateList> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetTextTintList (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setTextTintList, signature "(ILandroid/content/res/ColorStateList;)V".
		/// </summary>
		static IntPtr id_setTextTintList_ILandroid_content_res_ColorStateList_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setTextTintList' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.content.res.ColorStateList']]"
		[Register ("setTextTintList", "(ILandroid/content/res/ColorStateList;)V", "GetSetTextTintList_ILandroid_content_res_ColorStateList_Handler")]
		public virtual unsafe void SetTextTintList (int p0, global::Android.Content.Res.ColorStateList p1)
		{
			// Filled on first call.
			if (id_setTextTintList_ILandroid_content_res_ColorStateList_ == IntPtr.Zero)
				id_setTextTintList_ILandroid_content_res_ColorStateList_ = JNIEnv.GetMethodID (class_ref, "setTextTintList", "(ILandroid/content/res/ColorStateList;)V");
			// The int goes in slot 0 and the color list reference in slot 1.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// Virtual for the exact type, nonvirtual for subclasses.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setTextTintList_ILandroid_content_res_ColorStateList_, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTextTintList", "(ILandroid/content/res/ColorStateList;)V"), __jargs);
			// Keeps the color list wrapper alive past the JNI call that reads its handle.
			global::System.GC.KeepAlive (p1);
		}

		/// <summary>
		/// Delegate cache for the setTextVisibility callback.
		/// </summary>
		static Delegate cb_setTextVisibility_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Handler named by SetTextVisibility's Register attribute.
		/// </summary>
		static Delegate GetSetTextVisibility_ZHandler ()
		{
			if (cb_setTextVisibility_Z == null)
				cb_setTextVisibility_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetTextVisibility_Z);
			return cb_setTextVisibility_Z;
		}

		/// <summary>
		/// Forwards Java's boolean to the managed override.
		/// </summary>
		static void n_SetTextVisibility_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTextVisibility (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for setTextVisibility, signature "(Z)V".
		/// </summary>
		static IntPtr id_setTextVisibility_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setTextVisibility' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setTextVisibility", "(Z)V", "GetSetTextVisibility_ZHandler")]
		public virtual unsafe void SetTextVisibility (bool p0)
		{
			// Resolved on first use.
			if (id_setTextVisibility_Z == IntPtr.Zero)
				id_setTextVisibility_Z = JNIEnv.GetMethodID (class_ref, "setTextVisibility", "(Z)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// Same dispatch as SetIconVisibility.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setTextVisibility_Z, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTextVisibility", "(Z)V"), __jargs);
		}

		/// <summary>
		/// Delegate cache for the one-argument setTypeface callback.
		/// </summary>
		static Delegate cb_setTypeface_Landroid_graphics_Typeface_;
		#pragma warning disable 0169
		/// <summary>
		/// Handler for the "(Landroid/graphics/Typeface;)V" overload only.
		/// </summary>
		static Delegate GetSetTypeface_Landroid_graphics_Typeface_Handler ()
		{
			if (cb_setTypeface_Landroid_graphics_Typeface_ == null)
				cb_setTypeface_Landroid_graphics_Typeface_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTypeface_Landroid_graphics_Typeface_);
			return cb_setTypeface_Landroid_graphics_Typeface_;
		}

		/// <summary>
		/// Wraps the borrowed Typeface reference and calls the managed one-argument overload.
		/// </summary>
		static void n_SetTypeface_Landroid_graphics_Typeface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Typeface p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetTypeface (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// ID for the one-argument setTypeface; the two-argument overload keeps its own.
		/// </summary>
		static IntPtr id_setTypeface_Landroid_graphics_Typeface_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setTypeface' and count(parameter)=1 and parameter[1][@type='android.graphics.Typeface']]"
		[Register ("setTypeface", "(Landroid/graphics/Typeface;)V", "GetSetTypeface_Landroid_graphics_Typeface_Handler")]
		public virtual unsafe void SetTypeface (global::Android.Graphics.Typeface p0)
		{
			// The signature string selects the one-argument overload.
			if (id_setTypeface_Landroid_graphics_Typeface_ == IntPtr.Zero)
				id_setTypeface_Landroid_graphics_Typeface_ = JNIEnv.GetMethodID (class_ref, "setTypeface", "(Landroid/graphics/Typeface;)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// Exact type calls virtually; a subclass calls nonvirtually.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setTypeface_Landroid_graphics_Typeface_, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTypeface", "(Landroid/graphics/Typeface;)V"), __jargs);
			// Keeps the Typeface wrapper alive until Java has used its handle.
			global::System.GC.KeepAlive (p0);
		}

		/// <summary>
		/// Delegate cache for the two-argument setTypeface callback.
		/// </summary>
		static Delegate cb_setTypeface_Landroid_graphics_Typeface_I;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes a reference and then an int.
		/// </summary>
		static Delegate GetSetTypeface_Landroid_graphics_Typeface_IHandler ()
		{
			if (cb_setTypeface_Landroid_graphics_Typeface_I == null)
				cb_setTypeface_Landroid_graphics_Typeface_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetTypeface_Landroid_graphics_Typeface_I);
			return cb_setTypeface_Landroid_graphics_Typeface_I;
		}

		/// <summary>
		/// The Typeface is wrapped without ownership, and the int passes through to the managed
		/// two-argument overload.
		/// </summary>
		static void n_SetTypeface_Landroid_graphics_Typeface_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Typeface p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetTypeface (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// ID for "(Landroid/graphics/Typeface;I)V", separate from the one-argument ID.
		/// </summary>
		static IntPtr id_setTypeface_Landroid_graphics_Typeface_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setTypeface' and count(parameter)=2 and parameter[1][@type='android.graphics.Typeface'] and parameter[2][@type='int']]"
		[Register ("setTypeface", "(Landroid/graphics/Typeface;I)V", "GetSetTypeface_Landroid_graphics_Typeface_IHandler")]
		public virtual unsafe void SetTypeface (global::Android.Graphics.Typeface p0, int p1)
		{
			// Resolved on first call.
			if (id_setTypeface_Landroid_graphics_Typeface_I == IntPtr.Zero)
				id_setTypeface_Landroid_graphics_Typeface_I = JNIEnv.GetMethodID (class_ref, "setTypeface", "(Landroid/graphics/Typeface;I)V");
			// Slot 0 holds the Typeface reference and slot 1 the int.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// The usual dispatch between virtual and nonvirtual calls.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setTypeface_Landroid_graphics_Typeface_I, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTypeface", "(Landroid/graphics/Typeface;I)V"), __jargs);
			// Only the Typeface needs keeping alive; the int was copied.
			global::System.GC.KeepAlive (p0);
		}

		/// <summary>
		/// Delegate cache for the one-argument setupWithViewPager callback.
		/// </summary>
		static Delegate cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_;
		#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on SetupWithViewPager names this handler by its exact spelling,
		/// so the two strings must stay equal.
		/// </summary>
		static Delegate GetSetupWithViewPager_Landroid_support_v4_view_ViewPager_Handler ()
		{
			if (cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_ == null)
				cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetupWithViewPager_Landroid_support_v4_view_ViewPager_);
			return cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_;
		}

		/// <summary>
		/// Wraps the borrowed ViewPager reference and calls the managed one-argument overload.
		/// </summary>
		static void n_SetupWithViewPager_Landroid_support_v4_view_ViewPager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::AndroidX.ViewPager.Widget.ViewPager p0 = global::Java.Lang.Object.GetObject<global::AndroidX.ViewPager.Widget.ViewPager> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetupWithViewPager (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for "(Landroidx/viewpager/widget/ViewPager;)V".
		/// </summary>
		static IntPtr id_setupWithViewPager_Landroid_support_v4_view_ViewPager_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setupWithViewPager' and count(parameter)=1 and parameter[1][@type='androidx.viewpager.widget.ViewPager']]"
		[Register ("setupWithViewPager", "(Landroidx/viewpager/widget/ViewPager;)V", "GetSetupWithViewPager_Landroid_support_v4_view_ViewPager_Handler")]
		public virtual unsafe void SetupWithViewPager (global::AndroidX.ViewPager.Widget.ViewPager p0)
		{
			// The lookup uses the AndroidX class path in the signature, so the Java class must
			// declare the method with that parameter type.
			if (id_setupWithViewPager_Landroid_support_v4_view_ViewPager_ == IntPtr.Zero)
				id_setupWithViewPager_Landroid_support_v4_view_ViewPager_ = JNIEnv.GetMethodID (class_ref, "setupWithViewPager", "(Landroidx/viewpager/widget/ViewPager;)V");
			JValue* __jargs = stackalloc JValue [1];
			__jargs [0] = new JValue (p0);
			// Exact type calls virtually; a subclass calls this class's Java code nonvirtually.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setupWithViewPager_Landroid_support_v4_view_ViewPager_, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setupWithViewPager", "(Landroidx/viewpager/widget/ViewPager;)V"), __jargs);
			// Keeps the ViewPager wrapper alive through the call.
			global::System.GC.KeepAlive (p0);
		}

		/// <summary>
		/// Delegate cache for the two-argument setupWithViewPager callback.
		/// </summary>
		static Delegate cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z;
		#pragma warning disable 0169
		/// <summary>
		/// Handler whose delegate takes a reference and a boolean.
		/// </summary>
		static Delegate GetSetupWithViewPager_Landroid_support_v4_view_ViewPager_ZHandler ()
		{
			if (cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z == null)
				cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetupWithViewPager_Landroid_support_v4_view_ViewPager_Z);
			return cb_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z;
		}

		/// <summary>
		/// The ViewPager is wrapped without ownership and the boolean passes through to the managed
		/// two-argument overload.
		/// </summary>
		static void n_SetupWithViewPager_Landroid_support_v4_view_ViewPager_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::AndroidX.ViewPager.Widget.ViewPager p0 = global::Java.Lang.Object.GetObject<global::AndroidX.ViewPager.Widget.ViewPager> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetupWithViewPager (p0, p1);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Cached ID for "(Landroidx/viewpager/widget/ViewPager;Z)V".
		/// </summary>
		static IntPtr id_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx']/method[@name='setupWithViewPager' and count(parameter)=2 and parameter[1][@type='androidx.viewpager.widget.ViewPager'] and parameter[2][@type='boolean']]"
		[Register ("setupWithViewPager", "(Landroidx/viewpager/widget/ViewPager;Z)V", "GetSetupWithViewPager_Landroid_support_v4_view_ViewPager_ZHandler")]
		public virtual unsafe void SetupWithViewPager (global::AndroidX.ViewPager.Widget.ViewPager p0, bool p1)
		{
			// Resolved on first use.
			if (id_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z == IntPtr.Zero)
				id_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z = JNIEnv.GetMethodID (class_ref, "setupWithViewPager", "(Landroidx/viewpager/widget/ViewPager;Z)V");
			// Slot 0 holds the pager's reference and slot 1 the boolean.
			JValue* __jargs = stackalloc JValue [2];
			__jargs [0] = new JValue (p0);
			__jargs [1] = new JValue (p1);
			// Same dispatch rule as the one-argument overload.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setupWithViewPager_Landroid_support_v4_view_ViewPager_Z, __jargs);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setupWithViewPager", "(Landroidx/viewpager/widget/ViewPager;Z)V"), __jargs);
			// Only the pager is a reference argument that needs keeping alive.
			global::System.GC.KeepAlive (p0);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener']"
		[global::Android.Runtime.Register ("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx$BottomNavigationViewExOnPageChangeListener", DoNotGenerateAcw=true)]
		public class BottomNavigationViewExOnPageChangeListener : global::Java.Lang.Object, global::AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener {
			/// <summary>
			/// Backing store for this nested class's own cached Java class handle.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Resolves the nested Java class, whose binary name uses $. Inside this nested class,
			/// unqualified class_ref refers to this property, not the outer view's, so the IDs
			/// below are looked up on the listener's Java class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx$BottomNavigationViewExOnPageChangeListener", ref java_class_handle);
				}
			}

			/// <summary>
			/// Nonvirtual target for managed subclasses of this listener.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Compared with GetType() in each listener method to choose the call form.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener); }
			}

			/// <summary>
			/// Wraps a Java listener reference that already exists, with ownership set by transfer.
			/// </summary>
			protected BottomNavigationViewExOnPageChangeListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener']/constructor[@name='BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener' and count(parameter)=1 and parameter[1][@type='com.obdevel.bottomnavigationviewex.BottomNavigationViewEx']]"
			[Register (".ctor", "(Lcom/obdevel/bottomnavigationviewex/BottomNavigationViewEx;)V", "")]
			public unsafe BottomNavigationViewExOnPageChangeListener (global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx p0)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A peer attached during base construction means the Java object already exists,
				// so nothing more is done.
				if (Handle != IntPtr.Zero)
					return;

				// The Java constructor takes a BottomNavigationViewEx as its only argument.
				const string __id = "(Lcom/obdevel/bottomnavigationviewex/BottomNavigationViewEx;)V";
				// One slot, for the view's Java reference.
				JValue* __jargs = stackalloc JValue [1];
				__jargs [0] = new JValue (p0);
				// A managed subclass of the listener gets its own Java type so that its overrides
				// of the page callbacks are reachable from Java.
				if (GetType () != typeof (BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), __id, __jargs),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, __id, __jargs);
					return;
				}
				// The exact-type path caches the constructor ID on the listener's class.
				if (id_ctor_Lcom_obdevel_bottomnavigationviewex_BottomNavigationViewEx_ == IntPtr.Zero)
					id_ctor_Lcom_obdevel_bottomnavigationviewex_BottomNavigationViewEx_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/obdevel/bottomnavigationviewex/BottomNavigationViewEx;)V");
				// Creates and attaches the Java listener, then runs its constructor with the view
				// argument.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_obdevel_bottomnavigationviewex_BottomNavigationViewEx_, __jargs),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_obdevel_bottomnavigationviewex_BottomNavigationViewEx_, __jargs);
				// The view must stay alive until the Java constructor has read its handle.
				global::System.GC.KeepAlive (p0);
			}

			/// <summary>
			/// Shared cache for the listener constructor ID.
			/// </summary>
			static IntPtr id_ctor_Lcom_obdevel_bottomnavigationviewex_BottomNavigationViewEx_;

			/// <summary>
			/// Delegate cache for the onPageScrollStateChanged callback.
			/// </summary>
			static Delegate cb_onPageScrollStateChanged_I;
			#pragma warning disable 0169
			/// <summary>
			/// Handler named by OnPageScrollStateChanged's Register attribute. The runtime uses it
			/// when a managed subclass of the listener registers overrides.
			/// </summary>
			static Delegate GetOnPageScrollStateChanged_IHandler ()
			{
				if (cb_onPageScrollStateChanged_I == null)
					cb_onPageScrollStateChanged_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnPageScrollStateChanged_I);
				return cb_onPageScrollStateChanged_I;
			}

			/// <summary>
			/// Finds the managed listener for the Java object and passes the int state to its
			/// virtual method.
			/// </summary>
			static void n_OnPageScrollStateChanged_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPageScrollStateChanged (p0);
			}
			#pragma warning restore 0169

			/// <summary>
			/// Cached ID for onPageScrollStateChanged, signature "(I)V", on the listener's class.
			/// </summary>
			static IntPtr id_onPageScrollStateChanged_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener']/method[@name='onPageScrollStateChanged' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onPageScrollStateChanged", "(I)V", "GetOnPageScrollStateChanged_IHandler")]
			public virtual unsafe void OnPageScrollStateChanged (int p0)
			{
				// Resolved on first call.
				if (id_onPageScrollStateChanged_I == IntPtr.Zero)
					id_onPageScrollStateChanged_I = JNIEnv.GetMethodID (class_ref, "onPageScrollStateChanged", "(I)V");
				JValue* __jargs = stackalloc JValue [1];
				__jargs [0] = new JValue (p0);
				// Exact type calls virtually. A subclass calls nonvirtually, so
				// base.OnPageScrollStateChanged from an override does not recurse through the
				// callback.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onPageScrollStateChanged_I, __jargs);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPageScrollStateChanged", "(I)V"), __jargs);
			}

			/// <summary>
			/// Delegate cache for the onPageScrolled callback.
			/// </summary>
			static Delegate cb_onPageScrolled_IFI;
			#pragma warning disable 0169
			/// <summary>
			/// Handler whose delegate takes an int, a float and an int.
			/// </summary>
			static Delegate GetOnPageScrolled_IFIHandler ()
			{
				if (cb_onPageScrolled_IFI == null)
					cb_onPageScrolled_IFI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, float, int>) n_OnPageScrolled_IFI);
				return cb_onPageScrolled_IFI;
			}

			/// <summary>
			/// The three values from Java go to the managed virtual method unchanged and in order.
			/// </summary>
			static void n_OnPageScrolled_IFI (IntPtr jnienv, IntPtr native__this, int p0, float p1, int p2)
			{
				global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPageScrolled (p0, p1, p2);
			}
			#pragma warning restore 0169

			/// <summary>
			/// Cached ID for onPageScrolled, signature "(IFI)V".
			/// </summary>
			static IntPtr id_onPageScrolled_IFI;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener']/method[@name='onPageScrolled' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='float'] and parameter[3][@type='int']]"
			[Register ("onPageScrolled", "(IFI)V", "GetOnPageScrolled_IFIHandler")]
			public virtual unsafe void OnPageScrolled (int p0, float p1, int p2)
			{
				if (id_onPageScrolled_IFI == IntPtr.Zero)
					id_onPageScrolled_IFI = JNIEnv.GetMethodID (class_ref, "onPageScrolled", "(IFI)V");
				// Three slots. For example, OnPageScrolled(1, 0.5f, 240) stores 1, 0.5 and 240 in
				// slots 0, 1 and 2.
				JValue* __jargs = stackalloc JValue [3];
				__jargs [0] = new JValue (p0);
				__jargs [1] = new JValue (p1);
				__jargs [2] = new JValue (p2);
				// Same dispatch choice as the other listener methods.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onPageScrolled_IFI, __jargs);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPageScrolled", "(IFI)V"), __jargs);
			}

			/// <summary>
			/// Delegate cache for the onPageSelected callback.
			/// </summary>
			static Delegate cb_onPageSelected_I;
			#pragma warning disable 0169
			/// <summary>
			/// Handler named by OnPageSelected's Register attribute.
			/// </summary>
			static Delegate GetOnPageSelected_IHandler ()
			{
				if (cb_onPageSelected_I == null)
					cb_onPageSelected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnPageSelected_I);
				return cb_onPageSelected_I;
			}

			/// <summary>
			/// Passes the selected int from Java to the managed override.
			/// </summary>
			static void n_OnPageSelected_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPageSelected (p0);
			}
			#pragma warning restore 0169

			/// <summary>
			/// Cached ID for onPageSelected, signature "(I)V".
			/// </summary>
			static IntPtr id_onPageSelected_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.BottomNavigationViewExOnPageChangeListener']/method[@name='onPageSelected' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("onPageSelected", "(I)V", "GetOnPageSelected_IHandler")]
			public virtual unsafe void OnPageSelected (int p0)
			{
				// Filled on first use.
				if (id_onPageSelected_I == IntPtr.Zero)
					id_onPageSelected_I = JNIEnv.GetMethodID (class_ref, "onPageSelected", "(I)V");
				JValue* __jargs = stackalloc JValue [1];
				__jargs [0] = new JValue (p0);
				// Virtual call for the exact type; nonvirtual for subclasses.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onPageSelected_I, __jargs);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onPageSelected", "(I)V"), __jargs);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.MyOnNavigationItemSelectedListener']"
		[global::Android.Runtime.Register ("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx$MyOnNavigationItemSelectedListener", DoNotGenerateAcw=true)]
		public class MyOnNavigationItemSelectedListener : global::Java.Lang.Object, global::Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener {
			/// <summary>
			/// Backing store for this listener class's cached Java class handle.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Resolves the Java class by its $-separated nested name. Unqualified uses inside this
			/// class refer to this property, not the outer one.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/obdevel/bottomnavigationviewex/BottomNavigationViewEx$MyOnNavigationItemSelectedListener", ref java_class_handle);
				}
			}

			/// <summary>
			/// Nonvirtual target for managed subclasses of this listener.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Compared with GetType() to pick the call form.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (BottomNavigationViewEx.MyOnNavigationItemSelectedListener); }
			}

			/// <summary>
			/// This class's only constructor wraps an existing Java reference, so managed instances
			/// come from Java objects or from subclasses that call it.
			/// </summary>
			protected MyOnNavigationItemSelectedListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Delegate cache for the onNavigationItemSelected callback.
			/// </summary>
			static Delegate cb_onNavigationItemSelected_Landroid_view_MenuItem_;
			#pragma warning disable 0169
			/// <summary>
			/// Handler whose delegate takes a reference and returns a bool.
			/// </summary>
			static Delegate GetOnNavigationItemSelected_Landroid_view_MenuItem_Handler ()
			{
				if (cb_onNavigationItemSelected_Landroid_view_MenuItem_ == null)
					cb_onNavigationItemSelected_Landroid_view_MenuItem_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnNavigationItemSelected_Landroid_view_MenuItem_);
				return cb_onNavigationItemSelected_Landroid_view_MenuItem_;
			}

			/// <summary>
			/// Wraps the listener and the borrowed menu item, then returns the managed override's
			/// boolean as the Java result.
			/// </summary>
			static bool n_OnNavigationItemSelected_Landroid_view_MenuItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.MyOnNavigationItemSelectedListener __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.MyOnNavigationItemSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Views.IMenuItem p0 = global::Java.Lang.Object.GetObject<global::Android.Views.IMenuItem> (native_p0, JniHandleOwnership.DoNotTransfer);
				return __this.OnNavigationItemSelected (p0);
			}
			#pragma warning restore 0169

			/// <summary>
			/// Cached ID for onNavigationItemSelected, signature "(Landroid/view/MenuItem;)Z": a
			/// menu item in, a boolean out.
			/// </summary>
			static IntPtr id_onNavigationItemSelected_Landroid_view_MenuItem_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.MyOnNavigationItemSelectedListener']/method[@name='onNavigationItemSelected' and count(parameter)=1 and parameter[1][@type='android.view.MenuItem']]"
			[Register ("onNavigationItemSelected", "(Landroid/view/MenuItem;)Z", "GetOnNavigationItemSelected_Landroid_view_MenuItem_Handler")]
			public virtual unsafe bool OnNavigationItemSelected (global::Android.Views.IMenuItem p0)
			{
				// Resolved on first call against the listener class.
				if (id_onNavigationItemSelected_Landroid_view_MenuItem_ == IntPtr.Zero)
					id_onNavigationItemSelected_Landroid_view_MenuItem_ = JNIEnv.GetMethodID (class_ref, "onNavigationItemSelected", "(Landroid/view/MenuItem;)Z");
				JValue* __jargs = stackalloc JValue [1];
				__jargs [0] = new JValue (p0);
				// Held in a local so that KeepAlive runs after the call.
				bool __ret;
				// A boolean-returning call, virtual for the exact type and nonvirtual for
				// subclasses.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod  (Handle, id_onNavigationItemSelected_Landroid_view_MenuItem_, __jargs);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onNavigationItemSelected", "(Landroid/view/MenuItem;)Z"), __jargs);
				// Keeps the menu item wrapper alive until Java returns.
				global::System.GC.KeepAlive (p0);
				return __ret;
			}

			/// <summary>
			/// Delegate cache for the listener's setOnNavigationItemSelectedListener callback.
			/// </summary>
			static Delegate cb_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_;
			#pragma warning disable 0169
			/// <summary>
			/// The Register attribute below names this handler by this exact spelling, so the two
			/// strings must match for override registration to work.
			/// </summary>
			static Delegate GetSetOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_Handler ()
			{
				if (cb_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_ == null)
					cb_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_);
				return cb_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_;
			}

			/// <summary>
			/// Wraps the incoming Material listener interface reference without taking ownership
			/// and passes it to the managed virtual method.
			/// </summary>
			static void n_SetOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.MyOnNavigationItemSelectedListener __this = global::Java.Lang.Object.GetObject<global::Com.Obdevel.Bottomnavigationviewex.BottomNavigationViewEx.MyOnNavigationItemSelectedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener p0 = global::Java.Lang.Object.GetObject<global::Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.SetOnNavigationItemSelectedListener (p0);
			}
			#pragma warning restore 0169

			/// <summary>
			/// Cached ID for setOnNavigationItemSelectedListener on this nested listener class.
			/// </summary>
			static IntPtr id_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.obdevel.bottomnavigationviewex']/class[@name='BottomNavigationViewEx.MyOnNavigationItemSelectedListener']/method[@name='setOnNavigationItemSelectedListener' and count(parameter)=1 and parameter[1][@type='com.google.android.material.bottomnavigation.BottomNavigationView.OnNavigationItemSelectedListener']]"
			[Register ("setOnNavigationItemSelectedListener", "(Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;)V", "GetSetOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_Handler")]
			public virtual unsafe void SetOnNavigationItemSelectedListener (global::Google.Android.Material.BottomNavigation.BottomNavigationView.IOnNavigationItemSelectedListener p0)
			{
				// The signature names the Material BottomNavigationView listener interface, whose
				// binary name uses $.
				if (id_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_ == IntPtr.Zero)
					id_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_ = JNIEnv.GetMethodID (class_ref, "setOnNavigationItemSelectedListener", "(Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;)V");
				// One slot, for the listener's Java reference.
				JValue* __jargs = stackalloc JValue [1];
				__jargs [0] = new JValue (p0);
				// Exact type calls virtually; a subclass calls nonvirtually on ThresholdClass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOnNavigationItemSelectedListener_Landroid_support_design_widget_BottomNavigationView_OnNavigationItemSelectedListener_, __jargs);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnNavigationItemSelectedListener", "(Lcom/google/android/material/bottomnavigation/BottomNavigationView$OnNavigationItemSelectedListener;)V"), __jargs);
				// Keeps the passed listener alive until Java has received its handle.
				global::System.GC.KeepAlive (p0);
			}

		}

	}
}
