/*
 * Wraps a Java object that accepts spans through a single AddSpan method, with calls possible in
 * both directions. A managed call goes to Java virtually, or nonvirtually when this object is a
 * managed subclass. A Java call to addSpan on a managed subclass enters through n_AddSpan and
 * reaches the managed override. Instances are only made by wrapping existing Java references,
 * since the one constructor takes a handle.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='DayViewFacade']"
	[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/DayViewFacade", DoNotGenerateAcw=true)]
	public partial class DayViewFacade : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dorberel/materialcalendarview/DayViewFacade", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DayViewFacade); }
		}

		/// <summary>
		/// The only constructor wraps an existing Java reference; managed code cannot create a new
		/// Java facade here.
		/// </summary>
		protected DayViewFacade (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_addSpan_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on AddSpan. The delegate is created once and kept in a
		/// static field, so it stays reachable while Java may call it.
		/// </summary>
		static Delegate GetAddSpan_Ljava_lang_Object_Handler ()
		{
			if (cb_addSpan_Ljava_lang_Object_ == null)
				cb_addSpan_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddSpan_Ljava_lang_Object_);
			return cb_addSpan_Ljava_lang_Object_;
		}

		static void n_AddSpan_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because both references belong to the calling Java frame; the wrappers
			// must not delete them.
			global::MaterialCalendarLibrary.DayViewFacade __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.DayViewFacade> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed subclass override runs when Java calls addSpan.
			__this.AddSpan (p0);
		}
#pragma warning restore 0169

		static IntPtr id_addSpan_Ljava_lang_Object_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='DayViewFacade']/method[@name='addSpan' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("addSpan", "(Ljava/lang/Object;)V", "GetAddSpan_Ljava_lang_Object_Handler")]
		public virtual unsafe void AddSpan (global::Java.Lang.Object p0)
		{
			if (id_addSpan_Ljava_lang_Object_ == IntPtr.Zero)
				id_addSpan_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "addSpan", "(Ljava/lang/Object;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// For a plain DayViewFacade the types match and the virtual call is made. For a
				// subclass, a virtual call would go back through n_AddSpan into the override and
				// recurse, so the Java method is called nonvirtually instead.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_addSpan_Ljava_lang_Object_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addSpan", "(Ljava/lang/Object;)V"), __args);
			} finally {
			}
		}
	}
}
