/*
 * Wraps a Java day value that can only be obtained from Java: the class is sealed and its
 * constructor is internal. Instances come from the two static From factories or from other Java
 * calls that return one. Each accessor looks up its Java method ID once, then calls through JNI on
 * every read. No year, month, day or date is stored on the managed side, so each read is a fresh
 * JNI call.
 */
using System;
using Android.Runtime;

namespace MaterialCalendarLibrary {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarDay']"
	[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/CalendarDay", DoNotGenerateAcw=true)]
	public sealed class CalendarDay : global::Java.Lang.Object {

		/// <summary>
		/// Java class reference, filled on the first class_ref read and reused by every method ID
		/// lookup below.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass stores the found class in java_class_handle the first time and returns that
		/// stored handle afterwards.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dorberel/materialcalendarview/CalendarDay", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CalendarDay); }
		}

		/// <summary>
		/// Internal, so outside code cannot create a CalendarDay directly; the runtime uses it to
		/// wrap references returned by Java.
		/// </summary>
		internal CalendarDay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getDate;
		/// <summary>
		/// Each read asks Java for a Date object and wraps it. Nothing is cached, so two reads give
		/// two separate JNI calls.
		/// </summary>
		public unsafe global::Java.Util.Date Date {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarDay']/method[@name='getDate' and count(parameter)=0]"
			[Register ("getDate", "()Ljava/util/Date;", "")]
			get {
				// Zero means getDate has not been looked up yet; after the first read the ID is
				// reused.
				if (id_getDate == IntPtr.Zero)
					id_getDate = JNIEnv.GetMethodID (class_ref, "getDate", "()Ljava/util/Date;");
				try {
					// The class is sealed, so there is no subclass check; the call is always
					// virtual. TransferLocalRef lets the Date wrapper take over the returned local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (JNIEnv.CallObjectMethod  (Handle, id_getDate), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static IntPtr id_getDay;
		/// <summary>
		/// Int read straight from the Java object on every access, with no managed copy.
		/// </summary>
		public unsafe int Day {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarDay']/method[@name='getDay' and count(parameter)=0]"
			[Register ("getDay", "()I", "")]
			get {
				if (id_getDay == IntPtr.Zero)
					id_getDay = JNIEnv.GetMethodID (class_ref, "getDay", "()I");
				try {
					return JNIEnv.CallIntMethod  (Handle, id_getDay);
				} finally {
				}
			}
		}

		static IntPtr id_getMonth;
		/// <summary>
		/// Same pattern as Day: a cached method ID and a plain int JNI call on each read.
		/// </summary>
		public unsafe int Month {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarDay']/method[@name='getMonth' and count(parameter)=0]"
			[Register ("getMonth", "()I", "")]
			get {
				if (id_getMonth == IntPtr.Zero)
					id_getMonth = JNIEnv.GetMethodID (class_ref, "getMonth", "()I");
				try {
					return JNIEnv.CallIntMethod  (Handle, id_getMonth);
				} finally {
				}
			}
		}

		static IntPtr id_getYear;
		/// <summary>
		/// Same pattern as Day and Month, calling the Java getYear method.
		/// </summary>
		public unsafe int Year {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarDay']/method[@name='getYear' and count(parameter)=0]"
			[Register ("getYear", "()I", "")]
			get {
				if (id_getYear == IntPtr.Zero)
					id_getYear = JNIEnv.GetMethodID (class_ref, "getYear", "()I");
				try {
					return JNIEnv.CallIntMethod  (Handle, id_getYear);
				} finally {
				}
			}
		}

		/// <summary>
		/// Method ID for the Calendar overload of from; JNI IDs are per signature, so the int
		/// overload keeps its own.
		/// </summary>
		static IntPtr id_from_Ljava_util_Calendar_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarDay']/method[@name='from' and count(parameter)=1 and parameter[1][@type='java.util.Calendar']]"
		[Register ("from", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/CalendarDay;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarDay From (global::Java.Util.Calendar p0)
		{
			// Static method IDs are looked up against the class reference, not an instance,
			// because from has no receiver.
			if (id_from_Ljava_util_Calendar_ == IntPtr.Zero)
				id_from_Ljava_util_Calendar_ = JNIEnv.GetStaticMethodID (class_ref, "from", "(Ljava/util/Calendar;)Lcom/dorberel/materialcalendarview/CalendarDay;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.CallStaticObjectMethod  (class_ref, id_from_Ljava_util_Calendar_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Method ID for the three-int overload of from.
		/// </summary>
		static IntPtr id_from_III;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.dorberel.materialcalendarview']/class[@name='CalendarDay']/method[@name='from' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("from", "(III)Lcom/dorberel/materialcalendarview/CalendarDay;", "")]
		public static unsafe global::MaterialCalendarLibrary.CalendarDay From (int p0, int p1, int p2)
		{
			if (id_from_III == IntPtr.Zero)
				id_from_III = JNIEnv.GetStaticMethodID (class_ref, "from", "(III)Lcom/dorberel/materialcalendarview/CalendarDay;");
			try {
				// The three ints go to Java in the same order they are passed here; this wrapper
				// does not reorder or check them.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// A null Java result gives a null wrapper. Any other result is wrapped, with
				// ownership of the local reference taken over.
				return global::Java.Lang.Object.GetObject<global::MaterialCalendarLibrary.CalendarDay> (JNIEnv.CallStaticObjectMethod  (class_ref, id_from_III, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
