/*
 * Wraps a Java span class so that managed code can create it from a float and an int. The Java
 * class handle is found once and cached. The constructor ID is looked up on first use. The
 * threshold members name the Java class and managed type that separate this wrapper from any
 * managed subclass.
 */
using System;
using Android.Runtime;

namespace Com.Dorberel.Materialcalendarview.Spans {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.dorberel.materialcalendarview.spans']/class[@name='DotSpan']"
	[global::Android.Runtime.Register ("com/dorberel/materialcalendarview/spans/DotSpan", DoNotGenerateAcw=true)]
	public partial class DotSpan : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dorberel/materialcalendarview/spans/DotSpan", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DotSpan); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, without running a Java
		/// constructor.
		/// </summary>
		protected DotSpan (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_FI;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.dorberel.materialcalendarview.spans']/class[@name='DotSpan']/constructor[@name='DotSpan' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='int']]"
		[Register (".ctor", "(FI)V", "")]
		public unsafe DotSpan (float p0, int p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means Java has already built this object and is activating its
			// managed peer, so no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// For class Foo : DotSpan, GetType() is Foo, so the object is built from Foo's own
				// Java class with the same (FI)V signature, letting Java reach Foo's overrides.
				if (((object) this).GetType () != typeof (DotSpan)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (((object) this).GetType (), "(FI)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(FI)V", __args);
					return;
				}

				// Zero means not yet looked up; later calls reuse the cached constructor ID.
				if (id_ctor_FI == IntPtr.Zero)
					id_ctor_FI = JNIEnv.GetMethodID (class_ref, "<init>", "(FI)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_FI, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_FI, __args);
			} finally {
			}
		}
	}
}
