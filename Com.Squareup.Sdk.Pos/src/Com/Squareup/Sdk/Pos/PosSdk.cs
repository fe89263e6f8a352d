/*
 * Binds the Java class com.squareup.sdk.pos.PosSdk as a sealed wrapper that carries only the JNI
 * class lookup and an internal constructor for an existing Java reference.
 */
using System;
using Android.Runtime;

namespace Com.Squareup.Sdk.Pos {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosSdk']"
	[global::Android.Runtime.Register ("com/squareup/sdk/pos/PosSdk", DoNotGenerateAcw=true)]
	public sealed class PosSdk : global::Java.Lang.Object {
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Looked up on first access and cached in java_class_handle, as in PosApi.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/squareup/sdk/pos/PosSdk", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PosSdk); }
		}

		internal PosSdk (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_createClient_Landroid_content_Context_Ljava_lang_String_;
	}
}
