/*
 * Exposes two Java toast-manager classes to C# through Xamarin.Android's JNI binding runtime. Each
 * wrapper forwards calls to Java by method ID and finds the Java class handle lazily the first
 * time it is needed. Java can also call back into managed code through registered callback
 * delegates, so overrides in managed subclasses still run. ManagerSuperActivityToast and
 * ManagerSuperToast follow the same pattern: a singleton accessor, add, remove and clear
 * operations, and an opaque nested Messages type. __TypeRegistrations feeds TypeManager with
 * package-to-type mappings.
 */
using System;
using Android.Runtime;
namespace Java.Interop {
	/// <summary>
	/// Gives TypeManager a way to turn Java package names into managed types when it wraps Java
	/// objects.
	/// </summary>
	class  __TypeRegistrations {
		public static void RegisterPackages ()
		{
			// Both arrays are empty, so no package prefixes and no converter functions are
			// registered.
			TypeManager.RegisterPackages (new string[]{ }, new Converter<string, Type>[]{ });
		}

		/// <summary>
		/// Resolves a Java type name to a managed Type in two steps: a table lookup gives an
		/// assembly-qualified name, and Type.GetType loads it.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			// An unmapped Java type yields null here, so Type.GetType is never called with a null
			// name.
			if (t == null)
				return null;
			// Type.GetType returns null rather than throwing when the mapped name cannot be
			// loaded.
			return Type.GetType (t);
		}
	}
}
namespace Com.Github.Quasara.Supertoasts {


	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperActivityToast']"
	[global::Android.Runtime.Register ("com/github/quasara/supertoasts/ManagerSuperActivityToast", DoNotGenerateAcw=true)]
	public class ManagerSuperActivityToast : global::Android.OS.Handler {
		/// <summary>
		/// Cached JNI class reference, zero until class_ref is first read; `new` hides the Handler
		/// member of the same name so this binding keeps its own class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// FindClass looks the class up only while the ref field is still zero, stores the
				// handle there, and returns the cached handle on later reads.
				return JNIEnv.FindClass ("com/github/quasara/supertoasts/ManagerSuperActivityToast", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, this lets each method tell whether the object is exactly
		/// this bound type or a managed subclass of it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ManagerSuperActivityToast); }
		}

		/// <summary>
		/// Only used to wrap a Java object that already exists; transfer says whether the wrapper
		/// takes over the JNI reference. With no public constructor, instances come from Instance
		/// or from Java.
		/// </summary>
		protected ManagerSuperActivityToast (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_getInstance;
		public static unsafe global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperActivityToast']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lcom/github/quasara/supertoasts/ManagerSuperActivityToast;", "GetGetInstanceHandler")]
			get {
				// The static method ID is looked up once and reused on every later read.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/github/quasara/supertoasts/ManagerSuperActivityToast;");
				try {
					// Each read calls Java's getInstance again; TransferLocalRef hands the
					// returned local reference to the wrapper, so the caller does not release it.
					return global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback for Java's add. It is built on first request by the handler method named in
		/// Add's Register attribute and then reused.
		/// </summary>
		static Delegate cb_add_Lcom_github_quasara_supertoasts_SuperActivityToast_;
#pragma warning disable 0169
		static Delegate GetAdd_Lcom_github_quasara_supertoasts_SuperActivityToast_Handler ()
		{
			if (cb_add_Lcom_github_quasara_supertoasts_SuperActivityToast_ == null)
				cb_add_Lcom_github_quasara_supertoasts_SuperActivityToast_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Add_Lcom_github_quasara_supertoasts_SuperActivityToast_);
			return cb_add_Lcom_github_quasara_supertoasts_SuperActivityToast_;
		}

		/// <summary>
		/// Entry point when Java calls add on an object whose type is a managed subclass. Handles
		/// are wrapped with DoNotTransfer because the Java caller still owns them. The call then
		/// goes virtually to Add, so a managed override runs.
		/// </summary>
		static void n_Add_Lcom_github_quasara_supertoasts_SuperActivityToast_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast __this = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Github.Quasara.Supertoasts.SuperActivityToast p0 = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.SuperActivityToast> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Add (p0);
		}
#pragma warning restore 0169

		static IntPtr id_add_Lcom_github_quasara_supertoasts_SuperActivityToast_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperActivityToast']/method[@name='add' and count(parameter)=1 and parameter[1][@type='com.github.quasara.supertoasts.SuperActivityToast']]"
		[Register ("add", "(Lcom/github/quasara/supertoasts/SuperActivityToast;)V", "GetAdd_Lcom_github_quasara_supertoasts_SuperActivityToast_Handler")]
		protected virtual unsafe void Add (global::Com.Github.Quasara.Supertoasts.SuperActivityToast p0)
		{
			// The method ID is cached after the first lookup against class_ref.
			if (id_add_Lcom_github_quasara_supertoasts_SuperActivityToast_ == IntPtr.Zero)
				id_add_Lcom_github_quasara_supertoasts_SuperActivityToast_ = JNIEnv.GetMethodID (class_ref, "add", "(Lcom/github/quasara/supertoasts/SuperActivityToast;)V");
			try {
				// One JValue slot on the stack holds the single object argument for the duration
				// of the JNI call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Example: for a plain ManagerSuperActivityToast the types match and a normal
				// virtual call is made. If a managed subclass overrides Add and calls base.Add,
				// the types differ, so a nonvirtual call runs Java's own add. A virtual call there
				// would reach n_Add and the override again, and the two would call each other
				// without end.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_add_Lcom_github_quasara_supertoasts_SuperActivityToast_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Lcom/github/quasara/supertoasts/SuperActivityToast;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback for Java's clearQueue; it follows the same lazy pattern as the add callback but
		/// takes no object argument.
		/// </summary>
		static Delegate cb_clearQueue;
#pragma warning disable 0169
		static Delegate GetClearQueueHandler ()
		{
			if (cb_clearQueue == null)
				cb_clearQueue = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearQueue);
			return cb_clearQueue;
		}

		/// <summary>
		/// Wraps the receiving object without taking ownership of it and calls ClearQueue
		/// virtually.
		/// </summary>
		static void n_ClearQueue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast __this = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearQueue ();
		}
#pragma warning restore 0169

		static IntPtr id_clearQueue;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperActivityToast']/method[@name='clearQueue' and count(parameter)=0]"
		[Register ("clearQueue", "()V", "GetClearQueueHandler")]
		public virtual unsafe void ClearQueue ()
		{
			// Looked up against class_ref once, then cached.
			if (id_clearQueue == IntPtr.Zero)
				id_clearQueue = JNIEnv.GetMethodID (class_ref, "clearQueue", "()V");
			try {

				// Takes no arguments, so the JNI overloads without an argument array are used. The
				// nonvirtual branch looks up its method ID on every call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_clearQueue);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearQueue", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Callback for clearSuperActivityToastsForActivity, created on first request.
		/// </summary>
		static Delegate cb_clearSuperActivityToastsForActivity_Landroid_app_Activity_;
#pragma warning disable 0169
		static Delegate GetClearSuperActivityToastsForActivity_Landroid_app_Activity_Handler ()
		{
			if (cb_clearSuperActivityToastsForActivity_Landroid_app_Activity_ == null)
				cb_clearSuperActivityToastsForActivity_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ClearSuperActivityToastsForActivity_Landroid_app_Activity_);
			return cb_clearSuperActivityToastsForActivity_Landroid_app_Activity_;
		}

		static void n_ClearSuperActivityToastsForActivity_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast __this = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Activity reference also stays owned by the Java caller, so it is wrapped with
			// DoNotTransfer.
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ClearSuperActivityToastsForActivity (p0);
		}
#pragma warning restore 0169

		static IntPtr id_clearSuperActivityToastsForActivity_Landroid_app_Activity_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperActivityToast']/method[@name='clearSuperActivityToastsForActivity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("clearSuperActivityToastsForActivity", "(Landroid/app/Activity;)V", "GetClearSuperActivityToastsForActivity_Landroid_app_Activity_Handler")]
		public virtual unsafe void ClearSuperActivityToastsForActivity (global::Android.App.Activity p0)
		{
			// Method ID cached after the first lookup.
			if (id_clearSuperActivityToastsForActivity_Landroid_app_Activity_ == IntPtr.Zero)
				id_clearSuperActivityToastsForActivity_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "clearSuperActivityToastsForActivity", "(Landroid/app/Activity;)V");
			try {
				// The Activity is passed in a one-slot stack argument array, as in Add.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same virtual-or-nonvirtual choice as in Add, so a managed override that calls
				// the base does not loop back into itself.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_clearSuperActivityToastsForActivity_Landroid_app_Activity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearSuperActivityToastsForActivity", "(Landroid/app/Activity;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback for removeSuperToast; Java uses it to reach a managed override of
		/// RemoveSuperToast.
		/// </summary>
		static Delegate cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_;
#pragma warning disable 0169
		static Delegate GetRemoveSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_Handler ()
		{
			if (cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_ == null)
				cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_);
			return cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_;
		}

		/// <summary>
		/// Both the receiver and the toast argument are wrapped without taking ownership, then
		/// RemoveSuperToast is called virtually.
		/// </summary>
		static void n_RemoveSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast __this = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperActivityToast> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Github.Quasara.Supertoasts.SuperActivityToast p0 = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.SuperActivityToast> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveSuperToast (p0);
		}
#pragma warning restore 0169

		static IntPtr id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperActivityToast']/method[@name='removeSuperToast' and count(parameter)=1 and parameter[1][@type='com.github.quasara.supertoasts.SuperActivityToast']]"
		[Register ("removeSuperToast", "(Lcom/github/quasara/supertoasts/SuperActivityToast;)V", "GetRemoveSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_Handler")]
		protected virtual unsafe void RemoveSuperToast (global::Com.Github.Quasara.Supertoasts.SuperActivityToast p0)
		{
			// The method ID is fetched from class_ref the first time only.
			if (id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_ == IntPtr.Zero)
				id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_ = JNIEnv.GetMethodID (class_ref, "removeSuperToast", "(Lcom/github/quasara/supertoasts/SuperActivityToast;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Types match only when the object is exactly ManagerSuperActivityToast;
				// subclasses take the nonvirtual path to Java's implementation.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperActivityToast_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeSuperToast", "(Lcom/github/quasara/supertoasts/SuperActivityToast;)V"), __args);
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperActivityToast$Messages']"
		[global::Android.Runtime.Register ("com/github/quasara/supertoasts/ManagerSuperActivityToast$Messages", DoNotGenerateAcw=true)]
		public sealed class Messages : global::Java.Lang.Object {
			/// <summary>
			/// Wraps the Java nested Messages class without exposing any members. The internal
			/// constructor means instances only come from wrapping existing Java objects.
			/// </summary>
			internal Messages (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}


	// Metadata.xml XPath class reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperToast']"
	[global::Android.Runtime.Register ("com/github/quasara/supertoasts/ManagerSuperToast", DoNotGenerateAcw=true)]
	public class ManagerSuperToast : global::Android.OS.Handler {
		/// <summary>
		/// Class handle cached separately from ManagerSuperActivityToast's, because the hiding
		/// `new` field is static per class.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				// Same lazy FindClass and caching as the other manager, but for the
				// ManagerSuperToast class.
				return JNIEnv.FindClass ("com/github/quasara/supertoasts/ManagerSuperToast", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used with ThresholdType below to choose between virtual and nonvirtual dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ManagerSuperToast); }
		}

		/// <summary>
		/// Wraps an existing Java instance; ownership of the reference follows transfer.
		/// </summary>
		protected ManagerSuperToast (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_getInstance;
		public static unsafe global::Com.Github.Quasara.Supertoasts.ManagerSuperToast Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperToast']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lcom/github/quasara/supertoasts/ManagerSuperToast;", "GetGetInstanceHandler")]
			get {
				// The getInstance ID for this class is kept in its own static field, apart from
				// the other manager's.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/github/quasara/supertoasts/ManagerSuperToast;");
				try {
					// Returns a wrapper around whatever Java's getInstance returns, taking over
					// its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperToast> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_add_Lcom_github_quasara_supertoasts_SuperToast_;
#pragma warning disable 0169
		static Delegate GetAdd_Lcom_github_quasara_supertoasts_SuperToast_Handler ()
		{
			if (cb_add_Lcom_github_quasara_supertoasts_SuperToast_ == null)
				cb_add_Lcom_github_quasara_supertoasts_SuperToast_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Add_Lcom_github_quasara_supertoasts_SuperToast_);
			return cb_add_Lcom_github_quasara_supertoasts_SuperToast_;
		}

		/// <summary>
		/// Java calls this for add on managed subclasses; it wraps handles without owning them and
		/// dispatches to the possibly overridden Add.
		/// </summary>
		static void n_Add_Lcom_github_quasara_supertoasts_SuperToast_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Quasara.Supertoasts.ManagerSuperToast __this = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperToast> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Github.Quasara.Supertoasts.SuperToast p0 = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.SuperToast> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Add (p0);
		}
#pragma warning restore 0169

		static IntPtr id_add_Lcom_github_quasara_supertoasts_SuperToast_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperToast']/method[@name='add' and count(parameter)=1 and parameter[1][@type='com.github.quasara.supertoasts.SuperToast']]"
		[Register ("add", "(Lcom/github/quasara/supertoasts/SuperToast;)V", "GetAdd_Lcom_github_quasara_supertoasts_SuperToast_Handler")]
		protected virtual unsafe void Add (global::Com.Github.Quasara.Supertoasts.SuperToast p0)
		{
			// Method ID resolved against this class's class_ref and cached.
			if (id_add_Lcom_github_quasara_supertoasts_SuperToast_ == IntPtr.Zero)
				id_add_Lcom_github_quasara_supertoasts_SuperToast_ = JNIEnv.GetMethodID (class_ref, "add", "(Lcom/github/quasara/supertoasts/SuperToast;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same guard as the activity manager: a managed subclass calling base.Add goes
				// straight to Java's add instead of back through the callback.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_add_Lcom_github_quasara_supertoasts_SuperToast_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "add", "(Lcom/github/quasara/supertoasts/SuperToast;)V"), __args);
			} finally {
			}
		}

		static Delegate cb_clearQueue;
#pragma warning disable 0169
		static Delegate GetClearQueueHandler ()
		{
			if (cb_clearQueue == null)
				cb_clearQueue = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearQueue);
			return cb_clearQueue;
		}

		/// <summary>
		/// Calls ClearQueue virtually on the wrapped receiver, whose reference Java still owns.
		/// </summary>
		static void n_ClearQueue (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Github.Quasara.Supertoasts.ManagerSuperToast __this = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperToast> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearQueue ();
		}
#pragma warning restore 0169

		static IntPtr id_clearQueue;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperToast']/method[@name='clearQueue' and count(parameter)=0]"
		[Register ("clearQueue", "()V", "GetClearQueueHandler")]
		public virtual unsafe void ClearQueue ()
		{
			// Cached after first use.
			if (id_clearQueue == IntPtr.Zero)
				id_clearQueue = JNIEnv.GetMethodID (class_ref, "clearQueue", "()V");
			try {

				// Exact-type objects use the cached ID; subclasses look up the ID on
				// ThresholdClass again on every call and call nonvirtually.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_clearQueue);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearQueue", "()V"));
			} finally {
			}
		}

		static Delegate cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_;
#pragma warning disable 0169
		static Delegate GetRemoveSuperToast_Lcom_github_quasara_supertoasts_SuperToast_Handler ()
		{
			if (cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_ == null)
				cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveSuperToast_Lcom_github_quasara_supertoasts_SuperToast_);
			return cb_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_;
		}

		/// <summary>
		/// Wraps the receiver and the SuperToast argument with DoNotTransfer before dispatching to
		/// RemoveSuperToast.
		/// </summary>
		static void n_RemoveSuperToast_Lcom_github_quasara_supertoasts_SuperToast_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Github.Quasara.Supertoasts.ManagerSuperToast __this = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.ManagerSuperToast> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Github.Quasara.Supertoasts.SuperToast p0 = global::Java.Lang.Object.GetObject<global::Com.Github.Quasara.Supertoasts.SuperToast> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveSuperToast (p0);
		}
#pragma warning restore 0169

		static IntPtr id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperToast']/method[@name='removeSuperToast' and count(parameter)=1 and parameter[1][@type='com.github.quasara.supertoasts.SuperToast']]"
		[Register ("removeSuperToast", "(Lcom/github/quasara/supertoasts/SuperToast;)V", "GetRemoveSuperToast_Lcom_github_quasara_supertoasts_SuperToast_Handler")]
		protected virtual unsafe void RemoveSuperToast (global::Com.Github.Quasara.Supertoasts.SuperToast p0)
		{
			// Method ID resolved once from class_ref.
			if (id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_ == IntPtr.Zero)
				id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_ = JNIEnv.GetMethodID (class_ref, "removeSuperToast", "(Lcom/github/quasara/supertoasts/SuperToast;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The nonvirtual branch keeps a managed override's base call from re-entering
				// n_RemoveSuperToast.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_removeSuperToast_Lcom_github_quasara_supertoasts_SuperToast_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeSuperToast", "(Lcom/github/quasara/supertoasts/SuperToast;)V"), __args);
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.github.quasara.supertoasts']/class[@name='ManagerSuperToast$Messages']"
		[global::Android.Runtime.Register ("com/github/quasara/supertoasts/ManagerSuperToast$Messages", DoNotGenerateAcw=true)]
		public sealed class Messages : global::Java.Lang.Object {
			/// <summary>
			/// Opaque wrapper for the nested Java Messages class; only existing Java objects can be
			/// wrapped.
			/// </summary>
			internal Messages (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
