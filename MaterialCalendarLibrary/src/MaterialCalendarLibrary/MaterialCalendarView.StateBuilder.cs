/*
 * A managed wrapper for a Java state-builder object nested in the calendar view, whose calls cross
 * into Java through JNI. Each Java method has a cached method ID, a public virtual method that
 * calls into Java, and a static delegate plus an n_ callback that Java uses to reach a managed
 * override. Callers make the builder from a view, chain setter calls that each return a builder,
 * and then call Commit. The static class handle and method IDs are resolved on first use and
 * shared by all instances. Calls from an exact StateBuilder use normal virtual dispatch, while
 * calls from a managed subclass use nonvirtual calls against ThresholdClass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace MaterialCalendarLibrary {
	/// <summary>
	/// <para>Calendar control. </para>
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']"
	[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/MaterialCalendarView", DoNotGenerateAcw=true)]
	public partial class MaterialCalendarView : global::Android.Views.ViewGroup {
	

		/// <summary>
		/// <para>Builds and commits the calendar's configurable state.</para>
		/// </summary>
		// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']"
		[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder", DoNotGenerateAcw=true)]
		public partial class StateBuilder : global::Java.Lang.Object {
			/// <summary>
			/// Holds the global JNI class reference once it has been found, so the lookup in
			/// class_ref only happens the first time.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// JNIEnv.FindClass fills java_class_handle through the ref argument on the first call
			/// and then returns that cached value. Every method ID lookup in this class runs
			/// against this reference.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Returning the Java class here lets the subclass branch of each method bind its
			/// nonvirtual calls to this class's own implementation, not to whatever override the
			/// Java object has.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Each method compares GetType() with this to choose its call path. Only an instance
			/// whose runtime type is exactly StateBuilder takes the plain virtual-call branch.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (StateBuilder); }
			}

			/// <summary>
			/// Used when the runtime wraps a Java object that already exists. The transfer argument
			/// says whether this wrapper takes ownership of the incoming reference.
			/// </summary>
			protected StateBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The constructor's JNI method ID, looked up on the first exact-type construction and
			/// reused after that.
			/// </summary>
			static IntPtr id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/constructor[@name='MaterialCalendarView.StateBuilder' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.MaterialCalendarView']]"
			[Register (".ctor", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;)V", "")]
			public unsafe StateBuilder (MaterialCalendarView __self) : base (	        IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
				// A handle that is already set means a Java peer exists, for example when Java
				// built the object and is now activating its managed side. Creating a second Java
				// instance then would be wrong, so the constructor stops here.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The one JNI argument lives on the stack for the length of the constructor
					// call, which is long enough for both the start and the finish steps.
					JValue* __args = stackalloc JValue [1];
					// Passes the owning view as the Java constructor's only argument, which ties
					// the new builder to that view.
					__args [0] = new JValue (__self);
					// A managed subclass needs a Java instance of its own matching Java type, so
					// this path creates it by type instead of using the cached constructor ID of
					// the base class.
					if (GetType () != typeof (StateBuilder)) {
						// The signature is built at run time by wrapping the JNI name of the
						// runtime type's declaring type as "(L...;)V". The returned local
						// reference becomes the handle, with ownership transferred to this
						// wrapper.
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V", __args),
								JniHandleOwnership.TransferLocalRef);
						// Finishes construction with the same signature and arguments. The start
						// and finish pair has to run in this order, with the handle set in
						// between.
						JNIEnv.FinishCreateInstance (Handle, "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V", __args);
						// Returning here skips the exact-type path below, so only one Java
						// instance is ever created.
						return;
					}

					// The constructor ID is looked up lazily and stored in a static field, so
					// later constructions of the exact type skip the JNI lookup.
					if (id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_ == IntPtr.Zero)
						id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/dorberel/materialcalendarview/MaterialCalendarView;)V");
					// Same two-step creation as the subclass path, but it uses the cached class
					// reference and constructor ID.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_, __args),
							JniHandleOwnership.TransferLocalRef);
					// Completes the Java constructor call after SetHandle has stored the new
					// reference.
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_dorberel_materialcalendarview_MaterialCalendarView_, __args);
				} finally {
				}
			}

			/// <summary>
			/// Caches the delegate that Java calls when its commit method is dispatched to a
			/// managed override. Keeping it in a static field also keeps it reachable.
			/// </summary>
			static Delegate cb_commit;
#pragma warning disable 0169
			/// <summary>
			/// Named in the Register attribute on Commit, so the runtime calls it when it registers
			/// a subclass that overrides Commit.
			/// </summary>
			static Delegate GetCommitHandler ()
			{
				// The wrapper is built once and reused by every later registration.
				if (cb_commit == null)
					cb_commit = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Commit);
				return cb_commit;
			}

			/// <summary>
			/// Java calls this when it invokes commit on an object whose managed type overrides
			/// Commit.
			/// </summary>
			static void n_Commit (IntPtr jnienv, IntPtr native__this)
			{
				// Finds or creates the managed wrapper for the Java object without taking
				// ownership of the reference, because Java still owns it for the length of this
				// call.
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Dispatches virtually, so a managed override of Commit runs here.
				__this.Commit ();
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for the exact-type path of Commit, looked up on the first call.
			/// </summary>
			static IntPtr id_commit;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='commit' and count(parameter)=0]"
			[Register ("commit", "()V", "GetCommitHandler")]
			public virtual unsafe void Commit ()
			{
				// The lookup uses class_ref, so this ID always points at this class's own commit
				// declaration.
				if (id_commit == IntPtr.Zero)
					id_commit = JNIEnv.GetMethodID (class_ref, "commit", "()V");
				try {
					// For a subclass, a virtual Java call would go back into the managed override
					// through n_Commit. A base.Commit() inside that override would then loop
					// forever, so subclasses get a nonvirtual call instead. The ID for that call
					// is looked up again on every call and is not cached.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_commit);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "commit", "()V"));
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for Java callbacks into an overridden IsCacheCalendarPositionEnabled,
			/// built once in the getter below.
			/// </summary>
			static Delegate cb_isCacheCalendarPositionEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Called when the runtime registers an override of IsCacheCalendarPositionEnabled. Its
			/// delegate type takes the JNI environment, the object, and the boolean, and returns a
			/// reference.
			/// </summary>
			static Delegate GetIsCacheCalendarPositionEnabled_ZHandler ()
			{
				if (cb_isCacheCalendarPositionEnabled_Z == null)
					cb_isCacheCalendarPositionEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_IsCacheCalendarPositionEnabled_Z);
				return cb_isCacheCalendarPositionEnabled_Z;
			}

			/// <summary>
			/// The Java boolean comes in as a managed bool, and the builder that comes back has to
			/// be turned into a JNI reference before it returns to Java.
			/// </summary>
			static IntPtr n_IsCacheCalendarPositionEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle turns the returned wrapper into a local reference that Java can
				// receive as the method's result.
				return JNIEnv.ToLocalJniHandle (__this.IsCacheCalendarPositionEnabled (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for the boolean overload, whose JNI signature is (Z) and returns the
			/// builder type.
			/// </summary>
			static IntPtr id_isCacheCalendarPositionEnabled_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='isCacheCalendarPositionEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("isCacheCalendarPositionEnabled", "(Z)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetIsCacheCalendarPositionEnabled_ZHandler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder IsCacheCalendarPositionEnabled (bool p0)
			{
				// The lookup is lazy. The signature string has to match the Java declaration
				// exactly, or GetMethodID fails.
				if (id_isCacheCalendarPositionEnabled_Z == IntPtr.Zero)
					id_isCacheCalendarPositionEnabled_Z = JNIEnv.GetMethodID (class_ref, "isCacheCalendarPositionEnabled", "(Z)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					// One JValue is enough here, because the Java method takes a single boolean.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					// The result is a local reference, and TransferLocalRef hands it to the
					// returned wrapper. The returned builder lets callers keep chaining setters
					// before Commit.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_isCacheCalendarPositionEnabled_Z, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isCacheCalendarPositionEnabled", "(Z)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for callbacks into an overridden SetCalendarDisplayMode, created on
			/// the first registration.
			/// </summary>
			static Delegate cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_;
#pragma warning disable 0169
			static Delegate GetSetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_Handler ()
			{
				if (cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ == null)
					cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_);
				return cb_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_;
			}

			/// <summary>
			/// Bridges a Java call into a managed override. Both the builder and the mode arrive as
			/// raw JNI references that have to be wrapped first.
			/// </summary>
			static IntPtr n_SetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The mode argument is wrapped without taking ownership, since Java keeps that
				// reference for the duration of the call.
				global::MaterialCalendarLibrary.CalendarMode p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (native_p0, JniHandleOwnership.DoNotTransfer);
				// The builder the override returns is converted to a local reference so Java can
				// use it as its return value.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetCalendarDisplayMode (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for setCalendarDisplayMode, keyed by its CalendarMode parameter in the JNI
			/// signature.
			/// </summary>
			static IntPtr id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setCalendarDisplayMode' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarMode']]"
			[Register ("setCalendarDisplayMode", "(Lcom/dorberel/materialcalendarview/CalendarMode;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetCalendarDisplayMode (global::MaterialCalendarLibrary.CalendarMode p0)
			{
				// The lookup happens on the first exact-type call, and every later call reuses the
				// ID.
				if (id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ == IntPtr.Zero)
					id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_ = JNIEnv.GetMethodID (class_ref, "setCalendarDisplayMode", "(Lcom/dorberel/materialcalendarview/CalendarMode;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// The mode wrapper is passed as a Java object argument to the one parameter.
					__args [0] = new JValue (p0);
					global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __ret;
					// Chooses between virtual and nonvirtual dispatch by runtime type, for the
					// same recursion reason given for Commit. Both branches wrap the resulting
					// local reference with TransferLocalRef.
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setCalendarDisplayMode_Lcom_dorberel_materialcalendarview_CalendarMode_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCalendarDisplayMode", "(Lcom/dorberel/materialcalendarview/CalendarMode;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
					// Returns the builder that Java produced, wrapped as a managed object.
					return __ret;
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for Java-to-managed calls of an overridden SetFirstDayOfWeek.
			/// </summary>
			static Delegate cb_setFirstDayOfWeek_I;
#pragma warning disable 0169
			static Delegate GetSetFirstDayOfWeek_IHandler ()
			{
				if (cb_setFirstDayOfWeek_I == null)
					cb_setFirstDayOfWeek_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetFirstDayOfWeek_I);
				return cb_setFirstDayOfWeek_I;
			}

			/// <summary>
			/// The Java int arrives as a plain managed int, so only the builder needs looking up
			/// before the override is called.
			/// </summary>
			static IntPtr n_SetFirstDayOfWeek_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the builder the override returns into a JNI local reference for the
				// Java caller.
				return JNIEnv.ToLocalJniHandle (__this.SetFirstDayOfWeek (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for setFirstDayOfWeek with its single (I) int parameter.
			/// </summary>
			static IntPtr id_setFirstDayOfWeek_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setFirstDayOfWeek' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setFirstDayOfWeek", "(I)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetFirstDayOfWeek_IHandler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetFirstDayOfWeek (int p0)
			{
				// The lazy lookup runs once, against class_ref.
				if (id_setFirstDayOfWeek_I == IntPtr.Zero)
					id_setFirstDayOfWeek_I = JNIEnv.GetMethodID (class_ref, "setFirstDayOfWeek", "(I)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// The int is passed unchanged. This wrapper does no range check, so any int
					// value, say 0 or 9, goes straight to the Java method.
					__args [0] = new JValue (p0);
					// An exact StateBuilder calls Java virtually. A subclass calls the base Java
					// implementation nonvirtually through ThresholdClass, looking up the ID again
					// each time.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setFirstDayOfWeek_I, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFirstDayOfWeek", "(I)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for callbacks into an overridden SetMaximumDate(CalendarDay). Each of
			/// the three SetMaximumDate overloads has its own cache.
			/// </summary>
			static Delegate cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
			static Delegate GetSetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
			{
				if (cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
					cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_);
				return cb_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
			}

			/// <summary>
			/// Java-side entry for the CalendarDay overload of SetMaximumDate in a managed
			/// override.
			/// </summary>
			static IntPtr n_SetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the CalendarDay reference without ownership. Overload resolution in the
				// next line then picks the CalendarDay version by its static type.
				global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMaximumDate (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for the CalendarDay overload. Java tells the overloads apart only by
			/// signature, so each one needs its own ID field.
			/// </summary>
			static IntPtr id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay']]"
			[Register ("setMaximumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMaximumDate (global::MaterialCalendarLibrary.CalendarDay p0)
			{
				// The signature given here picks the CalendarDay overload on the Java side.
				if (id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
					id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "setMaximumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __ret;
					// Uses the same dispatch rule as the other setters. In the subclass branch,
					// the ID lookup again names the CalendarDay signature so it reaches the
					// matching overload.
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setMaximumDate_Lcom_dorberel_materialcalendarview_CalendarDay_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaximumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for callbacks into an overridden SetMaximumDate(Calendar).
			/// </summary>
			static Delegate cb_setMaximumDate_Ljava_util_Calendar_;
#pragma warning disable 0169
			static Delegate GetSetMaximumDate_Ljava_util_Calendar_Handler ()
			{
				if (cb_setMaximumDate_Ljava_util_Calendar_ == null)
					cb_setMaximumDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMaximumDate_Ljava_util_Calendar_);
				return cb_setMaximumDate_Ljava_util_Calendar_;
			}

			/// <summary>
			/// Java-side entry for the Calendar overload of SetMaximumDate.
			/// </summary>
			static IntPtr n_SetMaximumDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the incoming Calendar reference as a Java.Util.Calendar without taking
				// ownership, so the next line resolves to the Calendar overload.
				global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMaximumDate (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for the overload whose JNI signature takes a Calendar object.
			/// </summary>
			static IntPtr id_setMaximumDate_Ljava_util_Calendar_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			[Register ("setMaximumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Ljava_util_Calendar_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMaximumDate (global::Java.Util.Calendar p0)
			{
				// The lazy lookup names the Calendar signature, so the Java Calendar overload is
				// the one that gets called.
				if (id_setMaximumDate_Ljava_util_Calendar_ == IntPtr.Zero)
					id_setMaximumDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "setMaximumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __ret;
					// Calls Java virtually for the exact type and nonvirtually for subclasses, and
					// wraps the returned local reference.
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setMaximumDate_Ljava_util_Calendar_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaximumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for callbacks into an overridden SetMaximumDate(Date).
			/// </summary>
			static Delegate cb_setMaximumDate_Ljava_util_Date_;
#pragma warning disable 0169
			static Delegate GetSetMaximumDate_Ljava_util_Date_Handler ()
			{
				if (cb_setMaximumDate_Ljava_util_Date_ == null)
					cb_setMaximumDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMaximumDate_Ljava_util_Date_);
				return cb_setMaximumDate_Ljava_util_Date_;
			}

			/// <summary>
			/// Java-side entry for the Date overload of SetMaximumDate.
			/// </summary>
			static IntPtr n_SetMaximumDate_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Date argument without ownership, so the next line calls the Date
				// overload.
				global::Java.Util.Date p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMaximumDate (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for the SetMaximumDate overload that takes a Date.
			/// </summary>
			static IntPtr id_setMaximumDate_Ljava_util_Date_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMaximumDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
			[Register ("setMaximumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMaximumDate_Ljava_util_Date_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMaximumDate (global::Java.Util.Date p0)
			{
				// The lookup runs once, and its signature string selects the Date overload on the
				// Java side.
				if (id_setMaximumDate_Ljava_util_Date_ == IntPtr.Zero)
					id_setMaximumDate_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "setMaximumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __ret;
					// Uses the shared dispatch pattern, and the subclass branch looks up the Date
					// signature again on ThresholdClass.
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setMaximumDate_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaximumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for callbacks into an overridden SetMinimumDate(CalendarDay). Its
			/// structure mirrors the maximum-date overloads.
			/// </summary>
			static Delegate cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
#pragma warning disable 0169
			static Delegate GetSetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler ()
			{
				if (cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == null)
					cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_);
				return cb_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
			}

			/// <summary>
			/// Java-side entry for the CalendarDay overload of SetMinimumDate.
			/// </summary>
			static IntPtr n_SetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the CalendarDay without ownership, so the next call resolves to the
				// CalendarDay overload.
				global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMinimumDate (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for the CalendarDay overload of setMinimumDate.
			/// </summary>
			static IntPtr id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay']]"
			[Register ("setMinimumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMinimumDate (global::MaterialCalendarLibrary.CalendarDay p0)
			{
				// The signature string keeps this lookup apart from the Calendar and Date
				// overloads that share the method name.
				if (id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ == IntPtr.Zero)
					id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_ = JNIEnv.GetMethodID (class_ref, "setMinimumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __ret;
					// Calls Java virtually for the exact type and nonvirtually for subclasses, and
					// the result's local reference is handed to the returned wrapper.
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setMinimumDate_Lcom_dorberel_materialcalendarview_CalendarDay_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMinimumDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for callbacks into an overridden SetMinimumDate(Calendar).
			/// </summary>
			static Delegate cb_setMinimumDate_Ljava_util_Calendar_;
#pragma warning disable 0169
			static Delegate GetSetMinimumDate_Ljava_util_Calendar_Handler ()
			{
				if (cb_setMinimumDate_Ljava_util_Calendar_ == null)
					cb_setMinimumDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMinimumDate_Ljava_util_Calendar_);
				return cb_setMinimumDate_Ljava_util_Calendar_;
			}

			/// <summary>
			/// Java-side entry for the Calendar overload of SetMinimumDate.
			/// </summary>
			static IntPtr n_SetMinimumDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Calendar argument without ownership, so the next line picks the
				// Calendar overload.
				global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMinimumDate (p0));
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached ID for the Calendar overload of setMinimumDate.
			/// </summary>
			static IntPtr id_setMinimumDate_Ljava_util_Calendar_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
			[Register ("setMinimumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Ljava_util_Calendar_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMinimumDate (global::Java.Util.Calendar p0)
			{
				// The lookup runs on the first exact-type call, with a signature that takes a
				// Calendar.
				if (id_setMinimumDate_Ljava_util_Calendar_ == IntPtr.Zero)
					id_setMinimumDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "setMinimumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __ret;
					// The same type check as the other methods decides between the direct and
					// nonvirtual calls, and the builder wrapper it returns supports chaining.
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setMinimumDate_Ljava_util_Calendar_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMinimumDate", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for callbacks into an overridden SetMinimumDate(Date).
			/// </summary>
			static Delegate cb_setMinimumDate_Ljava_util_Date_;
#pragma warning disable 0169
			static Delegate GetSetMinimumDate_Ljava_util_Date_Handler ()
			{
				if (cb_setMinimumDate_Ljava_util_Date_ == null)
					cb_setMinimumDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMinimumDate_Ljava_util_Date_);
				return cb_setMinimumDate_Ljava_util_Date_;
			}

			/// <summary>
			/// Java-side entry for the Date overload of SetMinimumDate, called when a managed
			/// override is registered.
			/// </summary>
			static IntPtr n_SetMinimumDate_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Date reference without ownership, so the next line picks the Date
				// overload.
				global::Java.Util.Date p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_p0, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMinimumDate (p0));
				return __ret;
			}
#pragma warning restore 0169

			static IntPtr id_setMinimumDate_Ljava_util_Date_;
		}

	}
}
