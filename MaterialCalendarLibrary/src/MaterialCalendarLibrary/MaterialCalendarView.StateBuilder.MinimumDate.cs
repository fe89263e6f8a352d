/*
 * Lets managed code call the Java builder's setMinimumDate through JNI and get back a managed
 * builder wrapper, with missing-doc warnings (CS1591) turned off around it. The method ID is found
 * once and reused. The call then goes either through normal virtual dispatch or directly to the
 * bound Java class.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']"
	public partial class MaterialCalendarView : global::Android.Views.ViewGroup {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/class[@name='StateBuilder']"
		public partial class StateBuilder : global::Java.Lang.Object {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='MaterialCalendarView']/class[@name='StateBuilder']/method[@name='setMinimumDate' and count(parameter)=1 and parameter[1][@type='java.util.Date']]"
			[global::Android.Runtime.Register ("setMinimumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;", "GetSetMinimumDate_Ljava_util_Date_Handler")]
			public virtual unsafe global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder SetMinimumDate (global::Java.Util.Date p0)
			{
				// The JNI lookup runs only while the cached ID is still zero, so only the first
				// call pays for it.
				if (id_setMinimumDate_Ljava_util_Date_ == IntPtr.Zero)
					id_setMinimumDate_Ljava_util_Date_ = JNIEnv.GetMethodID (class_ref, "setMinimumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;");
				try {
					// A one-slot stack buffer holds the single Date argument for the JNI call.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder __ret;
					// When the runtime type is exactly the bound type, normal virtual dispatch is
					// used. A managed subclass instead gets a nonvirtual call on ThresholdClass,
					// which reaches the Java implementation directly, and that ID is looked up on
					// every call.
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallObjectMethod (Handle, id_setMinimumDate_Ljava_util_Date_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.MaterialCalendarView.StateBuilder> (JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMinimumDate", "(Ljava/util/Date;)Lcom/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
					// TransferLocalRef hands the returned local reference to the wrapper.
					return __ret;
				} finally {
				}
			}

		}

	}
}
#pragma warning restore 1591
