/*
 * Exposes a Java calendar ViewGroup to managed code. Two constructors create the Java object. Each
 * property and method looks up its Java method ID once, packs its arguments into a stack JValue
 * array and calls through JNI. Calls run in both directions: a managed call goes to Java
 * virtually, or nonvirtually on a managed subclass, while each Get...Handler returns a cached
 * delegate that lets Java reach a managed override through its n_ method. The nested State class
 * follows the same pattern and hands out a StateBuilder from Edit.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']"
	public partial class MaterialCalendarView : global::Android.Views.ViewGroup {

		/// <summary>
		/// Java class reference for this view, filled on the first class_ref read. The nested State
		/// class keeps its own separate cache.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle on first use and returns the stored handle afterwards,
		/// so every method ID lookup in this class uses the same class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dorberel/materialcalendarview/MaterialCalendarView", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose own implementation is called nonvirtually when this object is a
		/// managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Every method compares the runtime type against this. A direct MaterialCalendarView
		/// matches and takes the ordinary virtual JNI call.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MaterialCalendarView); }
		}

		/// <summary>
		/// Lets the runtime wrap a Java calendar view that already exists, for example one returned
		/// by a Java call, without running a Java constructor.
		/// </summary>
		protected MaterialCalendarView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_;
		static Delegate cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_;
		static IntPtr id_setOnTitleClickListener_Landroid_view_View_OnClickListener_;
		static Delegate cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_;
		static IntPtr id_setSelectedDate_Ljava_util_Calendar_;
		static Delegate cb_setSelectedDate_Ljava_util_Calendar_;
		static IntPtr id_setSelectedDate_Ljava_util_Date_;
		static Delegate cb_setSelectedDate_Ljava_util_Date_;
		static IntPtr id_setTileHeightDp_I;
		static Delegate cb_setTileHeightDp_I;
		static IntPtr id_setTileSizeDp_I;
		static Delegate cb_setTileSizeDp_I;
		static IntPtr id_setTileWidthDp_I;
		static Delegate cb_setTileWidthDp_I;
		static IntPtr id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_;
		static Delegate cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_;
		static IntPtr id_setTitleMonths_I;
		static Delegate cb_setTitleMonths_I;
		static IntPtr id_setTitleMonths_arrayLjava_lang_CharSequence_;
		static Delegate cb_setTitleMonths_arrayLjava_lang_CharSequence_;
		static IntPtr id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_;
		static Delegate cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_;
		static IntPtr id_setWeekDayLabels_I;
		static Delegate cb_setWeekDayLabels_I;
		static IntPtr id_setWeekDayLabels_arrayLjava_lang_CharSequence_;
		static Delegate cb_setWeekDayLabels_arrayLjava_lang_CharSequence_;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/field[@name='SELECTION_MODE_SINGLE']"
		[Register ("SELECTION_MODE_SINGLE")]
		public const int SelectionModeSingle = (int) 1;

		/// <summary>
		/// Constructor ID for the Context-only Java constructor, looked up on first use by a direct
		/// instance.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/constructor[@name='MaterialCalendarView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MaterialCalendarView (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Activation from Java sets the handle before this body runs. In that case the Java
			// object already exists and must not be created a second time.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// For a managed subclass the Java object must be an instance of the subclass's own
				// Java class, so that Java calls can reach its overrides. The signature string
				// selects the matching constructor there.
				if (((object) this).GetType () != typeof (MaterialCalendarView)) {
					// StartCreateInstance only allocates the Java object. SetHandle attaches it to
					// this wrapper before the Java constructor runs, so callbacks made during
					// construction find a managed peer.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (((object) this).GetType (), "(Landroid/content/Context;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor on the already registered object with the same
					// Context argument.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
					return;
				}

				if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
					id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
				// Same two-step creation for a direct instance, using the cached class reference
				// and constructor ID instead of a type lookup.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Constructor ID for the Context plus AttributeSet Java constructor, cached separately
		/// from the Context-only ID.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/constructor[@name='MaterialCalendarView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe MaterialCalendarView (global::Android.Content.Context p0, global::Android.Util.IAttributeSet p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the one-argument constructor when Java has already built this
			// object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				// The attribute set fills the second slot; the order must match the (Context,
				// AttributeSet) signature.
				__args [1] = new JValue (p1);
				// Subclass path as in the one-argument constructor, with the two-argument
				// signature string.
				if (((object) this).GetType () != typeof (MaterialCalendarView)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (((object) this).GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args);
					return;
				}

				if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
					id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
				// Allocates first and registers the handle, so the Java constructor in the next
				// step already sees a managed peer.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java's getArrowColor reaches a managed override; it is null until
		/// the handler is first requested.
		/// </summary>
		static Delegate cb_getArrowColor;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the ArrowColor getter. The delegate is created once,
		/// and the static field keeps it reachable while Java can call it.
		/// </summary>
		static Delegate GetGetArrowColorHandler ()
		{
			if (cb_getArrowColor == null)
				cb_getArrowColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetArrowColor);
			return cb_getArrowColor;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed peer of the Java object and returns its
		/// ArrowColor, which on a subclass may be an override.
		/// </summary>
		static int n_GetArrowColor (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the reference belongs to the calling Java frame; the wrapper
			// must not delete it.
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ArrowColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getArrowColor, zero until the getter first runs.
		/// </summary>
		static IntPtr id_getArrowColor;
		static Delegate cb_setArrowColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Registered for setArrowColor, so Java calls to it on a managed subclass reach the
		/// managed setter.
		/// </summary>
		static Delegate GetSetArrowColor_IHandler ()
		{
			if (cb_setArrowColor_I == null)
				cb_setArrowColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetArrowColor_I);
			return cb_setArrowColor_I;
		}

		/// <summary>
		/// Java-to-managed path for setArrowColor. The int arrives unchanged and is assigned
		/// through the virtual managed setter.
		/// </summary>
		static void n_SetArrowColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ArrowColor = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setArrowColor_I;
		/// <summary>
		/// The int lives in the Java object. This property keeps no managed copy and passes values
		/// through unchanged in both directions.
		/// </summary>
		public virtual unsafe int ArrowColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getArrowColor' and count(parameter)=0]"
			[Register ("getArrowColor", "()I", "GetGetArrowColorHandler")]
			get {
				if (id_getArrowColor == IntPtr.Zero)
					id_getArrowColor = JNIEnv.GetMethodID (class_ref, "getArrowColor", "()I");
				try {
					// On a subclass that overrides ArrowColor and calls base, a virtual call would
					// dispatch to the subclass's Java class, back through n_GetArrowColor, into
					// the override and here again without end. The nonvirtual call runs this
					// class's Java code instead.
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getArrowColor);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getArrowColor", "()I"));
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setArrowColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setArrowColor", "(I)V", "GetSetArrowColor_IHandler")]
			set {
				// The setter keeps its own method ID, separate from the getter's.
				if (id_setArrowColor_I == IntPtr.Zero)
					id_setArrowColor_I = JNIEnv.GetMethodID (class_ref, "setArrowColor", "(I)V");
				try {
					// One-slot argument array on the stack; it only has to outlive the JNI call
					// below.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// A plain MaterialCalendarView takes the virtual call. On the nonvirtual path,
					// the setter's method ID is looked up again on every call rather than read
					// from the cache.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setArrowColor_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setArrowColor", "(I)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate through which Java's getCurrentDate reaches a managed override of CurrentDate.
		/// </summary>
		static Delegate cb_getCurrentDate;
#pragma warning disable 0169
		static Delegate GetGetCurrentDateHandler ()
		{
			if (cb_getCurrentDate == null)
				cb_getCurrentDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentDate);
			return cb_getCurrentDate;
		}

		/// <summary>
		/// Turns the managed CurrentDate result into a new local JNI reference, which Java receives
		/// as the return value.
		/// </summary>
		static IntPtr n_GetCurrentDate (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CurrentDate);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getCurrentDate. This property has no setter; the SetCurrentDate overloads
		/// below take its place.
		/// </summary>
		static IntPtr id_getCurrentDate;
		public virtual unsafe global::MaterialCalendarLibrary.CalendarDay CurrentDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getCurrentDate' and count(parameter)=0]"
			[Register ("getCurrentDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;", "GetGetCurrentDateHandler")]
			get {
				if (id_getCurrentDate == IntPtr.Zero)
					id_getCurrentDate = JNIEnv.GetMethodID (class_ref, "getCurrentDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;");
				try {
					// TransferLocalRef lets the CalendarDay wrapper take over the returned local
					// reference, so it does not build up in this JNI frame.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.CallObjectMethod  (Handle, id_getCurrentDate), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate through which Java's getSelectedDate reaches a managed override of
		/// SelectedDate.
		/// </summary>
		static Delegate cb_getSelectedDate;
#pragma warning disable 0169
		static Delegate GetGetSelectedDateHandler ()
		{
			if (cb_getSelectedDate == null)
				cb_getSelectedDate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSelectedDate);
			return cb_getSelectedDate;
		}

		/// <summary>
		/// Same shape as n_GetCurrentDate, but reads SelectedDate from the managed peer.
		/// </summary>
		static IntPtr n_GetSelectedDate (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SelectedDate);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getSelectedDate. A null Java result gives a null CalendarDay wrapper.
		/// </summary>
		static IntPtr id_getSelectedDate;
		public virtual unsafe global::MaterialCalendarLibrary.CalendarDay SelectedDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getSelectedDate' and count(parameter)=0]"
			[Register ("getSelectedDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;", "GetGetSelectedDateHandler")]
			get {
				if (id_getSelectedDate == IntPtr.Zero)
					id_getSelectedDate = JNIEnv.GetMethodID (class_ref, "getSelectedDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;");
				try {
					// Same virtual or nonvirtual choice as the other members, for the same reason:
					// it avoids recursion through a subclass override.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.CallObjectMethod  (Handle, id_getSelectedDate), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSelectedDate", "()Lcom/dorberel/materialcalendarview/CalendarDay;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate through which Java's getSelectionMode reaches a managed override.
		/// </summary>
		static Delegate cb_getSelectionMode;
#pragma warning disable 0169
		static Delegate GetGetSelectionModeHandler ()
		{
			if (cb_getSelectionMode == null)
				cb_getSelectionMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSelectionMode);
			return cb_getSelectionMode;
		}

		/// <summary>
		/// Returns the managed SelectionMode, so an override on a subclass answers Java callers
		/// too.
		/// </summary>
		static int n_GetSelectionMode (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SelectionMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getSelectionMode, cached on the first read.
		/// </summary>
		static IntPtr id_getSelectionMode;
		static Delegate cb_setSelectionMode_I;
#pragma warning disable 0169
		/// <summary>
		/// Registered for setSelectionMode; the delegate is created once and reused.
		/// </summary>
		static Delegate GetSetSelectionMode_IHandler ()
		{
			if (cb_setSelectionMode_I == null)
				cb_setSelectionMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectionMode_I);
			return cb_setSelectionMode_I;
		}

		/// <summary>
		/// Java-to-managed path for setSelectionMode. The int arrives unchanged and goes through
		/// the virtual managed setter.
		/// </summary>
		static void n_SetSelectionMode_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SelectionMode = p0;
		}
#pragma warning restore 0169

		static IntPtr id_setSelectionMode_I;
		/// <summary>
		/// The mode is held by the Java object. SelectionModeSingle is 1; because it is a const,
		/// that value is compiled into calling code.
		/// </summary>
		public virtual unsafe int SelectionMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='getSelectionMode' and count(parameter)=0]"
			[Register ("getSelectionMode", "()I", "GetGetSelectionModeHandler")]
			get {
				if (id_getSelectionMode == IntPtr.Zero)
					id_getSelectionMode = JNIEnv.GetMethodID (class_ref, "getSelectionMode", "()I");
				try {
					if (((object) this).GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getSelectionMode);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSelectionMode", "()I"));
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setSelectionMode' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSelectionMode", "(I)V", "GetSetSelectionMode_IHandler")]
			set {
				// The setter has its own method ID, separate from the getter's.
				if (id_setSelectionMode_I == IntPtr.Zero)
					id_setSelectionMode_I = JNIEnv.GetMethodID (class_ref, "setSelectionMode", "(I)V");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// There is no managed range check. Setting 1 (SelectionModeSingle) or any
					// other int sends that exact value to Java.
					if (((object) this).GetType () == ThresholdType)
						JNIEnv.CallVoidMethod  (Handle, id_setSelectionMode_I, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectionMode", "(I)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate through which Java's addDecorator reaches a managed override of AddDecorator.
		/// </summary>
		static Delegate cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
#pragma warning disable 0169
		static Delegate GetAddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_Handler ()
		{
			if (cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ == null)
				cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_);
			return cb_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		}

		/// <summary>
		/// Java-to-managed path for addDecorator. It wraps both references and calls the virtual
		/// managed method.
		/// </summary>
		static void n_AddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The decorator is wrapped as IDayViewDecorator without taking ownership; the calling
			// Java frame still owns that reference.
			global::MaterialCalendarLibrary.IDayViewDecorator p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IDayViewDecorator> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddDecorator (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for addDecorator.
		/// </summary>
		static IntPtr id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='addDecorator' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.DayViewDecorator']]"
		[Register ("addDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V", "GetAddDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_Handler")]
		public virtual unsafe void AddDecorator (global::MaterialCalendarLibrary.IDayViewDecorator p0)
		{
			if (id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ == IntPtr.Zero)
				id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_ = JNIEnv.GetMethodID (class_ref, "addDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// This wrapper stores no copy of the decorator; it only forwards the Java
				// reference in the single argument slot.
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_addDecorator_Lcom_dorberel_materialcalendarview_DayViewDecorator_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addDecorator", "(Lcom/dorberel/materialcalendarview/DayViewDecorator;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java's removeDecorators reaches a managed override.
		/// </summary>
		static Delegate cb_removeDecorators;
#pragma warning disable 0169
		static Delegate GetRemoveDecoratorsHandler ()
		{
			if (cb_removeDecorators == null)
				cb_removeDecorators = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RemoveDecorators);
			return cb_removeDecorators;
		}

		/// <summary>
		/// Java-to-managed path for removeDecorators; the only argument is the target object.
		/// </summary>
		static void n_RemoveDecorators (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveDecorators ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for removeDecorators.
		/// </summary>
		static IntPtr id_removeDecorators;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='removeDecorators' and count(parameter)=0]"
		[Register ("removeDecorators", "()V", "GetRemoveDecoratorsHandler")]
		public virtual unsafe void RemoveDecorators ()
		{
			if (id_removeDecorators == IntPtr.Zero)
				id_removeDecorators = JNIEnv.GetMethodID (class_ref, "removeDecorators", "()V");
			try {
				// The Java method takes no arguments, so no JValue array is built and the
				// overloads without arguments are called.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_removeDecorators);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeDecorators", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the setCurrentDate overload that takes a CalendarDay and a boolean.
		/// </summary>
		static Delegate cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
#pragma warning disable 0169
		static Delegate GetSetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z == null)
				cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z);
			return cb_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Java-to-managed path for the two-argument setCurrentDate. It goes to the managed
		/// overload with the same parameters, not the Calendar one.
		/// </summary>
		static void n_SetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The CalendarDay is wrapped without taking over the reference, which the calling Java
			// frame owns.
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCurrentDate (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the CalendarDay and boolean overload. The Calendar overload keeps its own
		/// ID, because JNI method IDs are per signature.
		/// </summary>
		static IntPtr id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setCurrentDate' and count(parameter)=2 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay'] and parameter[2][@type='boolean']]"
		[Register ("setCurrentDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V", "GetSetCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler")]
		public virtual unsafe void SetCurrentDate (global::MaterialCalendarLibrary.CalendarDay p0, bool p1)
		{
			if (id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z == IntPtr.Zero)
				id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNIEnv.GetMethodID (class_ref, "setCurrentDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V");
			try {
				// Two slots: the CalendarDay first and the boolean second, matching the
				// (CalendarDay, Z) signature order.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setCurrentDate_Lcom_dorberel_materialcalendarview_CalendarDay_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCurrentDate", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the setCurrentDate overload that takes a java.util.Calendar.
		/// </summary>
		static Delegate cb_setCurrentDate_Ljava_util_Calendar_;
#pragma warning disable 0169
		static Delegate GetSetCurrentDate_Ljava_util_Calendar_Handler ()
		{
			if (cb_setCurrentDate_Ljava_util_Calendar_ == null)
				cb_setCurrentDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCurrentDate_Ljava_util_Calendar_);
			return cb_setCurrentDate_Ljava_util_Calendar_;
		}

		/// <summary>
		/// Java-to-managed path for the Calendar overload. Overload resolution on the Calendar type
		/// picks the one-argument managed method.
		/// </summary>
		static void n_SetCurrentDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCurrentDate (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setCurrentDate(Calendar), distinct from the CalendarDay overload's ID.
		/// </summary>
		static IntPtr id_setCurrentDate_Ljava_util_Calendar_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setCurrentDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[Register ("setCurrentDate", "(Ljava/util/Calendar;)V", "GetSetCurrentDate_Ljava_util_Calendar_Handler")]
		public virtual unsafe void SetCurrentDate (global::Java.Util.Calendar p0)
		{
			if (id_setCurrentDate_Ljava_util_Calendar_ == IntPtr.Zero)
				id_setCurrentDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "setCurrentDate", "(Ljava/util/Calendar;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same virtual or nonvirtual choice as the other members. On the nonvirtual path,
				// the ID is looked up again with this overload's own signature.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setCurrentDate_Ljava_util_Calendar_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCurrentDate", "(Ljava/util/Calendar;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java's setDateSelected reaches a managed override.
		/// </summary>
		static Delegate cb_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
#pragma warning disable 0169
		static Delegate GetSetDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler ()
		{
			if (cb_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z == null)
				cb_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z);
			return cb_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		}

		/// <summary>
		/// Java-to-managed path for setDateSelected. It passes the wrapped CalendarDay and the
		/// boolean to the virtual managed method.
		/// </summary>
		static void n_SetDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::MaterialCalendarLibrary.CalendarDay p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDateSelected (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setDateSelected.
		/// </summary>
		static IntPtr id_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDateSelected' and count(parameter)=2 and parameter[1][@type='com.dorberel.materialcalendarview.CalendarDay'] and parameter[2][@type='boolean']]"
		[Register ("setDateSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V", "GetSetDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_ZHandler")]
		public virtual unsafe void SetDateSelected (global::MaterialCalendarLibrary.CalendarDay p0, bool p1)
		{
			if (id_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z == IntPtr.Zero)
				id_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z = JNIEnv.GetMethodID (class_ref, "setDateSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V");
			try {
				// Same two-slot layout as SetCurrentDate(CalendarDay, bool); the boolean goes as a
				// JNI boolean.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDateSelected_Lcom_dorberel_materialcalendarview_CalendarDay_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDateSelected", "(Lcom/dorberel/materialcalendarview/CalendarDay;Z)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java's setDateTextAppearance reaches a managed override.
		/// </summary>
		static Delegate cb_setDateTextAppearance_I;
#pragma warning disable 0169
		static Delegate GetSetDateTextAppearance_IHandler ()
		{
			if (cb_setDateTextAppearance_I == null)
				cb_setDateTextAppearance_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetDateTextAppearance_I);
			return cb_setDateTextAppearance_I;
		}

		/// <summary>
		/// Java-to-managed path; the int passes through unchanged.
		/// </summary>
		static void n_SetDateTextAppearance_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDateTextAppearance (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setDateTextAppearance.
		/// </summary>
		static IntPtr id_setDateTextAppearance_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setDateTextAppearance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setDateTextAppearance", "(I)V", "GetSetDateTextAppearance_IHandler")]
		public virtual unsafe void SetDateTextAppearance (int p0)
		{
			if (id_setDateTextAppearance_I == IntPtr.Zero)
				id_setDateTextAppearance_I = JNIEnv.GetMethodID (class_ref, "setDateTextAppearance", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// The int is forwarded without any check; the Java method alone decides how it is
				// used.
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setDateTextAppearance_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDateTextAppearance", "(I)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java's setHeaderTextAppearance reaches a managed override.
		/// </summary>
		static Delegate cb_setHeaderTextAppearance_I;
#pragma warning disable 0169
		static Delegate GetSetHeaderTextAppearance_IHandler ()
		{
			if (cb_setHeaderTextAppearance_I == null)
				cb_setHeaderTextAppearance_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHeaderTextAppearance_I);
			return cb_setHeaderTextAppearance_I;
		}

		/// <summary>
		/// Java-to-managed path; the int passes through unchanged.
		/// </summary>
		static void n_SetHeaderTextAppearance_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetHeaderTextAppearance (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setHeaderTextAppearance, cached apart from the date and week-day variants.
		/// </summary>
		static IntPtr id_setHeaderTextAppearance_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setHeaderTextAppearance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setHeaderTextAppearance", "(I)V", "GetSetHeaderTextAppearance_IHandler")]
		public virtual unsafe void SetHeaderTextAppearance (int p0)
		{
			if (id_setHeaderTextAppearance_I == IntPtr.Zero)
				id_setHeaderTextAppearance_I = JNIEnv.GetMethodID (class_ref, "setHeaderTextAppearance", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Virtual call for a direct instance, nonvirtual for a managed subclass, as in the
				// other setters.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setHeaderTextAppearance_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setHeaderTextAppearance", "(I)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for setOnDateChangedListener, whose parameter is an OnDateSelectedListener.
		/// </summary>
		static Delegate cb_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_;
#pragma warning disable 0169
		static Delegate GetSetOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_Handler ()
		{
			if (cb_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_ == null)
				cb_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_);
			return cb_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_;
		}

		/// <summary>
		/// Java-to-managed path for setting the date-selected listener.
		/// </summary>
		static void n_SetOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// If the Java listener has no managed peer, GetObject returns an instance of the
			// invoker type named in the interface's Register attribute.
			global::MaterialCalendarLibrary.IOnDateSelectedListener p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnDateSelectedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnDateChangedListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setOnDateChangedListener; the signature names the OnDateSelectedListener
		/// type.
		/// </summary>
		static IntPtr id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnDateChangedListener' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.OnDateSelectedListener']]"
		[Register ("setOnDateChangedListener", "(Lcom/dorberel/materialcalendarview/OnDateSelectedListener;)V", "GetSetOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_Handler")]
		public virtual unsafe void SetOnDateChangedListener (global::MaterialCalendarLibrary.IOnDateSelectedListener p0)
		{
			if (id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_ == IntPtr.Zero)
				id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_ = JNIEnv.GetMethodID (class_ref, "setOnDateChangedListener", "(Lcom/dorberel/materialcalendarview/OnDateSelectedListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// The listener goes to Java by its handle. A managed implementation therefore
				// needs a Java object behind it, as every IJavaObject has.
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOnDateChangedListener_Lcom_dorberel_materialcalendarview_OnDateSelectedListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnDateChangedListener", "(Lcom/dorberel/materialcalendarview/OnDateSelectedListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java's setOnMonthChangedListener reaches a managed override.
		/// </summary>
		static Delegate cb_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_;
#pragma warning disable 0169
		static Delegate GetSetOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_Handler ()
		{
			if (cb_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_ == null)
				cb_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_);
			return cb_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_;
		}

		/// <summary>
		/// Java-to-managed path for setting the month-changed listener.
		/// </summary>
		static void n_SetOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the listener as IOnMonthChangedListener without taking ownership of the
			// reference.
			global::MaterialCalendarLibrary.IOnMonthChangedListener p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnMonthChangedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetOnMonthChangedListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setOnMonthChangedListener.
		/// </summary>
		static IntPtr id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnMonthChangedListener' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.OnMonthChangedListener']]"
		[Register ("setOnMonthChangedListener", "(Lcom/dorberel/materialcalendarview/OnMonthChangedListener;)V", "GetSetOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_Handler")]
		public virtual unsafe void SetOnMonthChangedListener (global::MaterialCalendarLibrary.IOnMonthChangedListener p0)
		{
			if (id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_ == IntPtr.Zero)
				id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_ = JNIEnv.GetMethodID (class_ref, "setOnMonthChangedListener", "(Lcom/dorberel/materialcalendarview/OnMonthChangedListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// One slot holding the listener's Java handle.
				__args [0] = new JValue (p0);
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOnMonthChangedListener_Lcom_dorberel_materialcalendarview_OnMonthChangedListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnMonthChangedListener", "(Lcom/dorberel/materialcalendarview/OnMonthChangedListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Method ID for setWeekDayTextAppearance. The Register attribute names a handler for
		/// Java-to-managed calls.
		/// </summary>
		static IntPtr id_setWeekDayTextAppearance_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayTextAppearance' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setWeekDayTextAppearance", "(I)V", "GetSetWeekDayTextAppearance_IHandler")]
		public virtual unsafe void SetWeekDayTextAppearance (int p0)
		{
			if (id_setWeekDayTextAppearance_I == IntPtr.Zero)
				id_setWeekDayTextAppearance_I = JNIEnv.GetMethodID (class_ref, "setWeekDayTextAppearance", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same virtual or nonvirtual choice as the other text-appearance setters.
				if (((object) this).GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setWeekDayTextAppearance_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setWeekDayTextAppearance", "(I)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate through which Java's state() reaches a managed override of InvokeState.
		/// </summary>
		static Delegate cb_state;
#pragma warning disable 0169
		static Delegate GetStateHandler ()
		{
			if (cb_state == null)
				cb_state = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_State);
			return cb_state;
		}

		/// <summary>
		/// Java-to-managed path for state(). It returns a new local reference to the State object
		/// that the managed InvokeState produces.
		/// </summary>
		static IntPtr n_State (IntPtr jnienv, IntPtr native__this)
		{
			global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.InvokeState ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The method is called InvokeState because the nested type State already uses that name in
		/// this class. Its Java return type is MaterialCalendarView$State.
		/// </summary>
		static IntPtr id_state;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='state' and count(parameter)=0]"
		[Register ("state", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$State;", "GetStateHandler")]
		public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.State InvokeState ()
		{
			if (id_state == IntPtr.Zero)
				id_state = JNIEnv.GetMethodID (class_ref, "state", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$State;");
			try {
				// The State wrapper takes over the returned local reference. A null Java result
				// gives a null wrapper.
				if (((object) this).GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.State> (JNIEnv.CallObjectMethod  (Handle, id_state), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.State> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "state", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$State;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.State']"
		[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/MaterialCalendarView$State", DoNotGenerateAcw=true)]
		public partial class State : global::Java.Lang.Object {

			/// <summary>
			/// State keeps its own class cache, separate from the outer view's java_class_handle,
			/// because it wraps a different Java class.
			/// </summary>
			internal static IntPtr java_class_handle;
			/// <summary>
			/// Java names nested classes with '$', so the lookup string is the outer class name
			/// followed by $State.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/dorberel/materialcalendarview/MaterialCalendarView$State", ref java_class_handle);
				}
			}

			/// <summary>
			/// Subclasses of State call this Java class nonvirtually, in the same way as subclasses
			/// of the outer view.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Compared in Edit against the runtime type to choose between the virtual and
			/// nonvirtual call.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (State); }
			}

			/// <summary>
			/// The only constructor wraps an existing reference, so State objects come from Java,
			/// for example from InvokeState.
			/// </summary>
			protected State (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Delegate through which Java's edit() reaches a managed override of Edit.
			/// </summary>
			static Delegate cb_edit;
#pragma warning disable 0169
			static Delegate GetEditHandler ()
			{
				if (cb_edit == null)
					cb_edit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Edit);
				return cb_edit;
			}

			/// <summary>
			/// Java-to-managed path for edit(). It returns a new local reference to the managed
			/// StateBuilder result.
			/// </summary>
			static IntPtr n_Edit (IntPtr jnienv, IntPtr native__this)
			{
				global::MaterialCalendarLibrary.MaterialCalendarView.State __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.State> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Edit ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for edit(), which returns the nested Java class
			/// MaterialCalendarView$StateBuilder.
			/// </summary>
			static IntPtr id_edit;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView.State']/method[@name='edit' and count(parameter)=0]"
			[Register ("edit", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetEditHandler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder Edit ()
			{
				// The ID is looked up against State's class reference, not the outer view's, since
				// edit belongs to State.
				if (id_edit == IntPtr.Zero)
					id_edit = JNIEnv.GetMethodID (class_ref, "edit", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					// Same virtual or nonvirtual choice as the outer view, compared against
					// State's own threshold type; TransferLocalRef gives the returned reference to
					// the StateBuilder wrapper.
					if (((object) this).GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod  (Handle, id_edit), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "edit", "()Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
