/*
 * Exposes the two constants of a Java enum as static managed properties. Each property caches its
 * field ID on first use and then reads the static field from Java on every access. Instances only
 * come from those reads, because the constructor is internal.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarMode']"
	[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/CalendarMode", DoNotGenerateAcw=true)]
	public sealed class CalendarMode : global::Java.Lang.Enum {

		/// <summary>
		/// The new modifier hides the class cache inherited from Java.Lang.Enum, so this type looks
		/// up its own Java class instead.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dorberel/materialcalendarview/CalendarMode", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CalendarMode); }
		}

		/// <summary>
		/// Used by the runtime to wrap enum constants returned from Java; outside code cannot
		/// construct one.
		/// </summary>
		internal CalendarMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Field ID for MONTHS, zero until Months is first read.
		/// </summary>
		static IntPtr MONTHS_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarMode']/field[@name='MONTHS']"
		[Register ("MONTHS")]
		public static global::MaterialCalendarLibrary.CalendarMode Months {
			get {
				if (MONTHS_jfieldId == IntPtr.Zero)
					MONTHS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MONTHS", "Lcom/dorberel/materialcalendarview/CalendarMode;");
				// The static field is read again on every access. Only the field ID is cached, not
				// the object.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MONTHS_jfieldId);
				// TransferLocalRef hands the returned local reference to the wrapper, so it is not
				// left open in the current JNI frame.
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Field ID for WEEKS, cached separately from the MONTHS ID.
		/// </summary>
		static IntPtr WEEKS_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarMode']/field[@name='WEEKS']"
		[Register ("WEEKS")]
		public static global::MaterialCalendarLibrary.CalendarMode Weeks {
			get {
				if (WEEKS_jfieldId == IntPtr.Zero)
					WEEKS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WEEKS", "Lcom/dorberel/materialcalendarview/CalendarMode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, WEEKS_jfieldId);
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarMode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
