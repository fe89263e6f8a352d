/*
 * Forwards a set of setters on a Java calendar view from C# through JNI, and lets Java call back
 * into managed overrides of them. Each public setter looks up its JNI method ID once and caches it
 * in a static field. It then packs its single argument into a stack-allocated JValue and calls
 * Java, either virtually or, when the instance is a managed subclass, non-virtually against
 * ThresholdClass. Each Get...Handler method builds and caches a delegate to a static n_ method;
 * Java invokes that method on subclass instances, and it maps the raw handles back to managed
 * objects and calls the matching virtual setter. Array setters copy elements across the boundary
 * in both directions, and the string-array overloads wrap strings as Java character sequences and
 * dispose the wrappers afterwards.
 */
using System;
using Android.Runtime;
using Android.Views;
using Com.Dorberel.Materialcalendarview.Format;
using Java.Lang;
using Java.Util;
using JavaObject = Java.Lang.Object;

namespace MaterialCalendarLibrary
{
    public partial class MaterialCalendarView : global::Android.Views.ViewGroup {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnRangeSelectedListener' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.OnRangeSelectedListener']]"
        [Register ("setOnRangeSelectedListener", "(Lcom/dorberel/materialcalendarview/OnRangeSelectedListener;)V", "GetSetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_Handler")]
        public virtual unsafe void SetOnRangeSelectedListener (global::MaterialCalendarLibrary.IOnRangeSelectedListener p0)
        {
            // The method ID is looked up by Java name plus JNI signature on first use only, then
            // reused from the static field. The signature
            // (Lcom/dorberel/materialcalendarview/OnRangeSelectedListener;)V means one object
            // parameter of that type and a void return, and it must match the Java method exactly
            // or the lookup fails.
            if (id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ == IntPtr.Zero)
                id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ = JNIEnv.GetMethodID (class_ref, "setOnRangeSelectedListener", "(Lcom/dorberel/materialcalendarview/OnRangeSelectedListener;)V");
            try
            {
                // One JValue per Java parameter, so one here. Because stackalloc places the buffer
                // on the stack, it needs no freeing and lives only until this method returns.
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                // The listener crosses the boundary as a Java object reference held inside the
                // JValue, not as a managed object.
                __args [0] = new JValue (p0);
                // If the runtime type is exactly the bound type, a normal virtual Java call is
                // made. For a managed subclass, the call is made non-virtually against
                // ThresholdClass. A virtual call there would be dispatched to the subclass's Java
                // peer, back into the managed override, and around again without end.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnRangeSelectedListener", "(Lcom/dorberel/materialcalendarview/OnRangeSelectedListener;)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector named in the Register attribute. When a managed subclass overrides the setter,
        /// this supplies the delegate registered as the native implementation on the subclass's
        /// Java peer. It is built on the first request and kept in a static field, so every later
        /// request returns the same instance and it stays reachable while Java may call it.
        /// </summary>
        static Delegate GetSetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_Handler ()
        {
            if (cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ == null)
                cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_);
            return cb_setOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_;
        }

        /// <summary>
        /// Entry point from Java: jnienv is the JNI environment, native__this the Java object being
        /// called, and native_p0 the listener reference. GetObject with DoNotTransfer finds or
        /// creates the managed wrapper without taking over those references, which remain owned by
        /// the calling JNI frame.
        /// </summary>
        static void n_SetOnRangeSelectedListener_Lcom_dorberel_materialcalendarview_OnRangeSelectedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::MaterialCalendarLibrary.IOnRangeSelectedListener p0 = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.IOnRangeSelectedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual managed method, so a subclass override runs. If that override
            // calls base, the base version reaches Java through the non-virtual branch of the
            // setter above rather than re-entering here.
            __this.SetOnRangeSelectedListener (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setOnTitleClickListener' and count(parameter)=1 and parameter[1][@type='android.view.View.OnClickListener']]"
        [Register ("setOnTitleClickListener", "(Landroid/view/View$OnClickListener;)V", "GetSetOnTitleClickListener_Landroid_view_View_OnClickListener_Handler")]
        public virtual unsafe void SetOnTitleClickListener (global::Android.Views.View.IOnClickListener p0)
        {
            // Same lazy caching as the other setters. The $ in View$OnClickListener is the JNI
            // spelling of the nested Java type View.OnClickListener, and the signature needs it in
            // that form.
            if (id_setOnTitleClickListener_Landroid_view_View_OnClickListener_ == IntPtr.Zero)
                id_setOnTitleClickListener_Landroid_view_View_OnClickListener_ = JNIEnv.GetMethodID (class_ref, "setOnTitleClickListener", "(Landroid/view/View$OnClickListener;)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (p0);
                // Virtual call for the bound type itself; non-virtual call on ThresholdClass for
                // subclasses, which avoids re-entering a managed override. The ThresholdClass
                // method ID is looked up on each call in that branch.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setOnTitleClickListener_Landroid_view_View_OnClickListener_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnTitleClickListener", "(Landroid/view/View$OnClickListener;)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Returns the cached wrapper around n_SetOnTitleClickListener_..., creating it on the
        /// first request only.
        /// </summary>
        static Delegate GetSetOnTitleClickListener_Landroid_view_View_OnClickListener_Handler ()
        {
            if (cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_ == null)
                cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnTitleClickListener_Landroid_view_View_OnClickListener_);
            return cb_setOnTitleClickListener_Landroid_view_View_OnClickListener_;
        }

        /// <summary>
        /// Java-side entry for overrides of setOnTitleClickListener; both handles are borrowed and
        /// are not released here.
        /// </summary>
        static void n_SetOnTitleClickListener_Landroid_view_View_OnClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.View.IOnClickListener p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View.IOnClickListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Routes into the managed virtual method, so subclass code sees a Java click listener
            // as a managed IOnClickListener.
            __this.SetOnTitleClickListener (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setSelectedDate' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
        [Register ("setSelectedDate", "(Ljava/util/Calendar;)V", "GetSetSelectedDate_Ljava_util_Calendar_Handler")]
        public virtual unsafe void SetSelectedDate (global::Java.Util.Calendar p0)
        {
            // The Calendar and Date overloads share the Java name setSelectedDate and differ only
            // in their signatures, so each overload keeps its own cached method ID. Pairing the
            // wrong signature with an ID would reach the other overload or fail the lookup.
            if (id_setSelectedDate_Ljava_util_Calendar_ == IntPtr.Zero)
                id_setSelectedDate_Ljava_util_Calendar_ = JNIEnv.GetMethodID (class_ref, "setSelectedDate", "(Ljava/util/Calendar;)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                // The Calendar goes across as its Java object reference.
                __args [0] = new JValue (p0);
                // Same dispatch split as the other setters: a direct virtual call for the exact
                // bound type, a non-virtual call for managed subclasses.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setSelectedDate_Ljava_util_Calendar_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectedDate", "(Ljava/util/Calendar;)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Handler for the Calendar overload. Its cached delegate is kept separate from the one for
        /// the Date overload.
        /// </summary>
        static Delegate GetSetSelectedDate_Ljava_util_Calendar_Handler ()
        {
            if (cb_setSelectedDate_Ljava_util_Calendar_ == null)
                cb_setSelectedDate_Ljava_util_Calendar_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedDate_Ljava_util_Calendar_);
            return cb_setSelectedDate_Ljava_util_Calendar_;
        }

        /// <summary>
        /// Called from Java for subclass instances. It maps native_p0 to a managed Calendar wrapper
        /// and forwards it to the Calendar overload.
        /// </summary>
        static void n_SetSelectedDate_Ljava_util_Calendar_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Util.Calendar p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (native_p0, JniHandleOwnership.DoNotTransfer);
            // Overload resolution in C# chooses the Calendar version from the static type of p0.
            __this.SetSelectedDate (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setSelectedDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
        [Register ("setSelectedDate", "(Ljava/util/Date;)V", "GetSetSelectedDate_Ljava_util_Date_Handler")]
        public virtual unsafe void SetSelectedDate (global::Java.Util.Date p0)
        {
            // Second setSelectedDate overload, with signature (Ljava/util/Date;)V. Its method-ID
            // and callback fields are separate from the Calendar overload's.
            if (id_setSelectedDate_Ljava_util_Date_ == IntPtr.Zero)
                id_setSelectedDate_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "setSelectedDate", "(Ljava/util/Date;)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (p0);
                // Dispatch split as above; only the signature string distinguishes this call from
                // the Calendar one.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setSelectedDate_Ljava_util_Date_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectedDate", "(Ljava/util/Date;)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Creates the callback delegate for the Date overload once and returns the cached instance
        /// after that.
        /// </summary>
        static Delegate GetSetSelectedDate_Ljava_util_Date_Handler ()
        {
            if (cb_setSelectedDate_Ljava_util_Date_ == null)
                cb_setSelectedDate_Ljava_util_Date_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedDate_Ljava_util_Date_);
            return cb_setSelectedDate_Ljava_util_Date_;
        }

        /// <summary>
        /// Maps the Java Date handle to a managed Date and forwards it to the Date overload of the
        /// virtual setter.
        /// </summary>
        static void n_SetSelectedDate_Ljava_util_Date_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Util.Date p0 = global::Java.Lang.Object.GetObject<global::Java.Util.Date> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetSelectedDate (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTileHeightDp' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setTileHeightDp", "(I)V", "GetSetTileHeightDp_IHandler")]
        public virtual unsafe void SetTileHeightDp (int p0)
        {
            // (I)V is one Java int and a void return. The C# int has the same 32-bit range as the
            // Java int, so any value, including zero or a negative number, is passed unchanged and
            // range checking is left to Java.
            if (id_setTileHeightDp_I == IntPtr.Zero)
                id_setTileHeightDp_I = JNIEnv.GetMethodID (class_ref, "setTileHeightDp", "(I)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                // For a primitive, the JValue holds the value itself rather than a reference.
                __args [0] = new JValue (p0);
                // Virtual call for the exact bound type. Non-virtual call for managed subclasses,
                // so their overrides can reach the Java implementation through base.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setTileHeightDp_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTileHeightDp", "(I)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// The delegate type takes the int directly after the JNI environment and the Java this,
        /// matching the (I)V signature.
        /// </summary>
        static Delegate GetSetTileHeightDp_IHandler ()
        {
            if (cb_setTileHeightDp_I == null)
                cb_setTileHeightDp_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileHeightDp_I);
            return cb_setTileHeightDp_I;
        }

        /// <summary>
        /// Primitive arguments need no handle lookup. Only the target object is mapped back to its
        /// managed wrapper.
        /// </summary>
        static void n_SetTileHeightDp_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetTileHeightDp (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTileSizeDp' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setTileSizeDp", "(I)V", "GetSetTileSizeDp_IHandler")]
        public virtual unsafe void SetTileSizeDp (int p0)
        {
            // Same pattern as SetTileHeightDp, with its own cached method ID for setTileSizeDp.
            if (id_setTileSizeDp_I == IntPtr.Zero)
                id_setTileSizeDp_I = JNIEnv.GetMethodID (class_ref, "setTileSizeDp", "(I)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (p0);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setTileSizeDp_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTileSizeDp", "(I)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Returns the cached delegate for n_SetTileSizeDp_I, creating it on the first request.
        /// </summary>
        static Delegate GetSetTileSizeDp_IHandler ()
        {
            if (cb_setTileSizeDp_I == null)
                cb_setTileSizeDp_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileSizeDp_I);
            return cb_setTileSizeDp_I;
        }

        /// <summary>
        /// Java-side entry for overrides of setTileSizeDp; the int arrives by value.
        /// </summary>
        static void n_SetTileSizeDp_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetTileSizeDp (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTileWidthDp' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setTileWidthDp", "(I)V", "GetSetTileWidthDp_IHandler")]
        public virtual unsafe void SetTileWidthDp (int p0)
        {
            // Same pattern again for setTileWidthDp, which has the same (I)V signature but its own
            // cached ID.
            if (id_setTileWidthDp_I == IntPtr.Zero)
                id_setTileWidthDp_I = JNIEnv.GetMethodID (class_ref, "setTileWidthDp", "(I)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (p0);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setTileWidthDp_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTileWidthDp", "(I)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Builds the setTileWidthDp callback once and reuses it on later requests.
        /// </summary>
        static Delegate GetSetTileWidthDp_IHandler ()
        {
            if (cb_setTileWidthDp_I == null)
                cb_setTileWidthDp_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTileWidthDp_I);
            return cb_setTileWidthDp_I;
        }

        /// <summary>
        /// Forwards a width value from Java to the managed virtual setter.
        /// </summary>
        static void n_SetTileWidthDp_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetTileWidthDp (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTitleFormatter' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.format.TitleFormatter']]"
        [Register ("setTitleFormatter", "(Lcom/dorberel/materialcalendarview/format/TitleFormatter;)V", "GetSetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_Handler")]
        public virtual unsafe void SetTitleFormatter (global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter p0)
        {
            // The formatter interface lives in the format subpackage, so its JNI type path
            // includes /format/.
            if (id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ == IntPtr.Zero)
                id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ = JNIEnv.GetMethodID (class_ref, "setTitleFormatter", "(Lcom/dorberel/materialcalendarview/format/TitleFormatter;)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                // Passes the formatter as a Java reference.
                __args [0] = new JValue (p0);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTitleFormatter", "(Lcom/dorberel/materialcalendarview/format/TitleFormatter;)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for subclasses that override SetTitleFormatter.
        /// </summary>
        static Delegate GetSetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_Handler ()
        {
            if (cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ == null)
                cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_);
            return cb_setTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_;
        }

        /// <summary>
        /// Maps the borrowed formatter handle to a managed ITitleFormatter before forwarding it.
        /// </summary>
        static void n_SetTitleFormatter_Lcom_dorberel_materialcalendarview_format_TitleFormatter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter p0 = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.ITitleFormatter> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetTitleFormatter (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTitleMonths' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setTitleMonths", "(I)V", "GetSetTitleMonths_IHandler")]
        public virtual unsafe void SetTitleMonths (int p0)
        {
            // int overload of setTitleMonths. The array overload below shares the Java name but
            // has the signature ([Ljava/lang/CharSequence;)V, so the two are cached separately.
            if (id_setTitleMonths_I == IntPtr.Zero)
                id_setTitleMonths_I = JNIEnv.GetMethodID (class_ref, "setTitleMonths", "(I)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (p0);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setTitleMonths_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTitleMonths", "(I)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate for the int overload of setTitleMonths.
        /// </summary>
        static Delegate GetSetTitleMonths_IHandler ()
        {
            if (cb_setTitleMonths_I == null)
                cb_setTitleMonths_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTitleMonths_I);
            return cb_setTitleMonths_I;
        }

        /// <summary>
        /// Forwards the int received from Java to the int overload.
        /// </summary>
        static void n_SetTitleMonths_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetTitleMonths (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setTitleMonths' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence[]']]"
        [Register ("setTitleMonths", "([Ljava/lang/CharSequence;)V", "GetSetTitleMonths_arrayLjava_lang_CharSequence_Handler")]
        public virtual unsafe void SetTitleMonths (global::Java.Lang.ICharSequence[] p0)
        {
            // The leading [ in the signature marks a Java array of CharSequence.
            if (id_setTitleMonths_arrayLjava_lang_CharSequence_ == IntPtr.Zero)
                id_setTitleMonths_arrayLjava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "setTitleMonths", "([Ljava/lang/CharSequence;)V");
            // Copies the managed elements into a new Java array before the call. Java receives
            // this local reference, not the managed array itself.
            IntPtr native_p0 = JNIEnv.NewArray (p0);
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                // The JValue wraps the Java array reference created above, not p0.
                __args [0] = new JValue (native_p0);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setTitleMonths_arrayLjava_lang_CharSequence_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTitleMonths", "([Ljava/lang/CharSequence;)V"), __args);
            }
            finally
            {
                // After the Java call, the elements are copied back into the managed array so
                // changes Java made to the array are visible to the caller, and then the local
                // reference is released. Both steps run only when p0 is non-null, and being in
                // finally they also run if the Java call throws.
                if (p0 != null) {
                    JNIEnv.CopyArray (native_p0, p0);
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for overrides of the array overload of SetTitleMonths.
        /// </summary>
        static Delegate GetSetTitleMonths_arrayLjava_lang_CharSequence_Handler ()
        {
            if (cb_setTitleMonths_arrayLjava_lang_CharSequence_ == null)
                cb_setTitleMonths_arrayLjava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitleMonths_arrayLjava_lang_CharSequence_);
            return cb_setTitleMonths_arrayLjava_lang_CharSequence_;
        }

        /// <summary>
        /// Entry from Java when a subclass overrides the CharSequence-array form.
        /// </summary>
        static void n_SetTitleMonths_arrayLjava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetArray builds a managed ICharSequence array from the Java array without taking
            // ownership of native_p0.
            global::Java.Lang.ICharSequence[] p0 = (global::Java.Lang.ICharSequence[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.ICharSequence));
            __this.SetTitleMonths (p0);
            // After the override runs, the managed array is copied back into the Java array, so
            // changes made in managed code reach the Java caller. This is skipped when p0 is null.
            if (p0 != null)
                JNIEnv.CopyArray (p0, native_p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Convenience overload for plain strings. Each string is wrapped as a Java character
        /// sequence, the array overload performs the transfer, and the wrappers are then disposed
        /// so their Java references are dropped at once instead of waiting for garbage collection.
        /// </summary>
        public void SetTitleMonths (string[] p0) {
            var p1 = global::Android.Runtime.CharSequence.ArrayFromStringArray (p0);
            // Overload resolution picks the ICharSequence[] version here because p1 has that type.
            SetTitleMonths (p1);
            // The null check covers a null result from the conversion, and null elements are
            // skipped when disposing.
            if (p1 != null)
                foreach (var v in p1)
                    if (v != null) v.Dispose ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayFormatter' and count(parameter)=1 and parameter[1][@type='com.dorberel.materialcalendarview.format.WeekDayFormatter']]"
        [Register ("setWeekDayFormatter", "(Lcom/dorberel/materialcalendarview/format/WeekDayFormatter;)V", "GetSetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_Handler")]
        public virtual unsafe void SetWeekDayFormatter (global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter p0)
        {
            // The WeekDayFormatter type is also in the format subpackage, which the JNI signature
            // reflects.
            if (id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ == IntPtr.Zero)
                id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ = JNIEnv.GetMethodID (class_ref, "setWeekDayFormatter", "(Lcom/dorberel/materialcalendarview/format/WeekDayFormatter;)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (p0);
                // Usual dispatch split: a virtual call for the bound type, a non-virtual call on
                // ThresholdClass for subclasses.
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setWeekDayFormatter", "(Lcom/dorberel/materialcalendarview/format/WeekDayFormatter;)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for overrides of SetWeekDayFormatter; the delegate is built once and cached.
        /// </summary>
        static Delegate GetSetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_Handler ()
        {
            if (cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ == null)
                cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_);
            return cb_setWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_;
        }

        /// <summary>
        /// Maps the borrowed formatter handle to a managed IWeekDayFormatter and calls the virtual
        /// setter.
        /// </summary>
        static void n_SetWeekDayFormatter_Lcom_dorberel_materialcalendarview_format_WeekDayFormatter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter p0 = global::Java.Lang.Object.GetObject<global::Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatter> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetWeekDayFormatter (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayLabels' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("setWeekDayLabels", "(I)V", "GetSetWeekDayLabels_IHandler")]
        public virtual unsafe void SetWeekDayLabels (int p0)
        {
            // int overload of setWeekDayLabels, separate from the CharSequence-array overload that
            // follows.
            if (id_setWeekDayLabels_I == IntPtr.Zero)
                id_setWeekDayLabels_I = JNIEnv.GetMethodID (class_ref, "setWeekDayLabels", "(I)V");
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (p0);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setWeekDayLabels_I, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setWeekDayLabels", "(I)V"), __args);
            }
            finally
            {
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Caches the delegate for the int form of setWeekDayLabels.
        /// </summary>
        static Delegate GetSetWeekDayLabels_IHandler ()
        {
            if (cb_setWeekDayLabels_I == null)
                cb_setWeekDayLabels_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetWeekDayLabels_I);
            return cb_setWeekDayLabels_I;
        }

        /// <summary>
        /// Forwards the int received from Java to the managed int overload.
        /// </summary>
        static void n_SetWeekDayLabels_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetWeekDayLabels (p0);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/method[@name='setWeekDayLabels' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence[]']]"
        [Register ("setWeekDayLabels", "([Ljava/lang/CharSequence;)V", "GetSetWeekDayLabels_arrayLjava_lang_CharSequence_Handler")]
        public virtual unsafe void SetWeekDayLabels (global::Java.Lang.ICharSequence[] p0)
        {
            // Array overload; the signature ([Ljava/lang/CharSequence;)V tells it apart from the
            // (I)V form.
            if (id_setWeekDayLabels_arrayLjava_lang_CharSequence_ == IntPtr.Zero)
                id_setWeekDayLabels_arrayLjava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "setWeekDayLabels", "([Ljava/lang/CharSequence;)V");
            // Builds the Java array that is actually passed to setWeekDayLabels.
            IntPtr native_p0 = JNIEnv.NewArray (p0);
            try
            {
                global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
                __args [0] = new JValue (native_p0);
                if (((object) this).GetType () == ThresholdType)
                    JNIEnv.CallVoidMethod (Handle, id_setWeekDayLabels_arrayLjava_lang_CharSequence_, __args);
                else
                    JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setWeekDayLabels", "([Ljava/lang/CharSequence;)V"), __args);
            }
            finally
            {
                // Copies any changes back into p0, then frees the local array reference; both
                // steps are skipped when p0 is null.
                if (p0 != null) {
                    JNIEnv.CopyArray (native_p0, p0);
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }
        }

#pragma warning disable 0169
        /// <summary>
        /// Connector for overrides of the array form of SetWeekDayLabels.
        /// </summary>
        static Delegate GetSetWeekDayLabels_arrayLjava_lang_CharSequence_Handler ()
        {
            if (cb_setWeekDayLabels_arrayLjava_lang_CharSequence_ == null)
                cb_setWeekDayLabels_arrayLjava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetWeekDayLabels_arrayLjava_lang_CharSequence_);
            return cb_setWeekDayLabels_arrayLjava_lang_CharSequence_;
        }

        /// <summary>
        /// Java-side entry for the array form. The incoming array is borrowed, not owned.
        /// </summary>
        static void n_SetWeekDayLabels_arrayLjava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the Java array into a managed ICharSequence array for the override.
            global::Java.Lang.ICharSequence[] p0 = (global::Java.Lang.ICharSequence[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.ICharSequence));
            __this.SetWeekDayLabels (p0);
            // Writes managed changes back into the Java array so the Java caller sees them.
            if (p0 != null)
                JNIEnv.CopyArray (p0, native_p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// String convenience overload for week-day labels, working the same way as the one for
        /// SetTitleMonths: wrap, transfer, then dispose each non-null wrapper.
        /// </summary>
        public void SetWeekDayLabels (string[] p0) {
            var p1 = global::Android.Runtime.CharSequence.ArrayFromStringArray (p0);
            SetWeekDayLabels (p1);
            if (p1 != null)
                foreach (var v in p1)
                    if (v != null) v.Dispose ();
        }

        /// <summary>
        /// Cached callback delegate for setWeekDayTextAppearance. It stays null until the handler
        /// below is first asked for it.
        /// </summary>
        static Delegate cb_setWeekDayTextAppearance_I;
#pragma warning disable 0169
        /// <summary>
        /// Connector that supplies the setWeekDayTextAppearance callback for the int signature,
        /// creating it once and reusing it afterwards.
        /// </summary>
        static Delegate GetSetWeekDayTextAppearance_IHandler ()
        {
            if (cb_setWeekDayTextAppearance_I == null)
                cb_setWeekDayTextAppearance_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetWeekDayTextAppearance_I);
            return cb_setWeekDayTextAppearance_I;
        }

        /// <summary>
        /// Entry from Java with the int argument passed by value; only the target object is mapped
        /// to its managed wrapper.
        /// </summary>
        static void n_SetWeekDayTextAppearance_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            global::MaterialCalendarLibrary.MaterialCalendarView __this = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the managed SetWeekDayTextAppearance with the int, so a subclass override
            // receives the call.
            __this.SetWeekDayTextAppearance (p0);
        }
#pragma warning restore 0169

    }
}
