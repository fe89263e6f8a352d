/*
 * Wraps a Java object that implements com.squareup.sdk.pos.PosClient so managed code can use it as
 * IPosClient, and routes calls made from Java back to a managed IPosClient. Managed-to-Java calls
 * look up a JNI method ID by name and signature against class_ref, cache it in an instance field,
 * and invoke it on Handle. class_ref is a global reference to the object's own class, taken in the
 * constructor and released in Dispose. Java-to-managed calls enter through a cached delegate from
 * a Get…Handler method, whose n_ target finds the managed receiver and forwards the call.
 */
using System;
using Android.Runtime;

namespace Com.Squareup.Sdk.Pos {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']"
	[global::Android.Runtime.Register ("com/squareup/sdk/pos/PosClient", DoNotGenerateAcw=true)]
	internal class IPosClientInvoker : global::Java.Lang.Object, global::Com.Squareup.Sdk.Pos.IPosClient {
		/// <summary>
		/// Resolved once, when the type is initialized, and kept for the process lifetime; Validate
		/// tests every incoming handle against this interface class, whatever concrete class the
		/// object has.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/squareup/sdk/pos/PosClient");
		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object; every method ID below
		/// is looked up against it, so it must stay valid from the constructor until Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed IPosClient for a JNI handle; transfer says whether the wrapper takes
		/// over the caller's reference.
		/// </summary>
		public static Com.Squareup.Sdk.Pos.IPosClient GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Squareup.Sdk.Pos.IPosClient> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor's base call, so a handle that is not a PosClient raises
		/// InvalidCastException, naming its actual class, before any wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.squareup.sdk.pos.PosClient"));
			return handle;
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the JNI class this binding stands for, here the object's
		/// own class rather than the interface.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IPosClientInvoker); }
		}

		public IPosClientInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that dies with the current JNI frame;
			// promoting it to a global reference lets later method lookups use it, and deleting
			// the local one frees its slot at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle); 
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the release makes a second Dispose skip DeleteGlobalRef instead of
			// freeing the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Built on first request and then reused; IPosClient's Register attribute names
		/// GetIsPointOfSaleInstalledHandler as the connector, so Java calls to
		/// isPointOfSaleInstalled reach n_IsPointOfSaleInstalled through this delegate.
		/// </summary>
		static Delegate cb_isPointOfSaleInstalled;
		static Delegate GetIsPointOfSaleInstalledHandler ()
		{
			if (cb_isPointOfSaleInstalled == null)
				cb_isPointOfSaleInstalled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPointOfSaleInstalled);
			return cb_isPointOfSaleInstalled;
		}

		/// <summary>
		/// Finds the managed object behind native__this without taking over the reference
		/// (DoNotTransfer) and returns its property value to Java as a boolean.
		/// </summary>
		static bool n_IsPointOfSaleInstalled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Squareup.Sdk.Pos.IPosClient __this = global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.IPosClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPointOfSaleInstalled;
		}

		/// <summary>
		/// Per-instance cache; zero means not yet looked up, so only the first read pays for
		/// GetMethodID.
		/// </summary>
		IntPtr id_isPointOfSaleInstalled;
		public unsafe bool IsPointOfSaleInstalled {
			get {
				// The signature ()Z means no arguments and a boolean result; it must match the
				// Java declaration exactly or the lookup fails.
				if (id_isPointOfSaleInstalled == IntPtr.Zero)
					id_isPointOfSaleInstalled = JNIEnv.GetMethodID (class_ref, "isPointOfSaleInstalled", "()Z");
				return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_isPointOfSaleInstalled);
			}
		}

		static Delegate cb_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_;
#pragma warning disable 0169
		static Delegate GetCreateChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_Handler ()
		{
			if (cb_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_ == null)
				cb_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_);
			return cb_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_;
		}

		/// <summary>
		/// Wraps the ChargeRequest handle without ownership and returns the resulting Intent to
		/// Java as a new local reference.
		/// </summary>
		static IntPtr n_CreateChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Squareup.Sdk.Pos.IPosClient __this = global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.IPosClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Squareup.Sdk.Pos.ChargeRequest p0 = global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.ChargeRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateChargeIntent (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_;
		public unsafe global::Android.Content.Intent CreateChargeIntent (global::Com.Squareup.Sdk.Pos.ChargeRequest p0)
		{
			if (id_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_ == IntPtr.Zero)
				id_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_ = JNIEnv.GetMethodID (class_ref, "createChargeIntent", "(Lcom/squareup/sdk/pos/ChargeRequest;)Landroid/content/Intent;");
			// The request is passed as a temporary local reference, which the finally block
			// deletes even if the Java call throws.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				// TransferLocalRef hands the returned Intent's local reference to the new wrapper,
				// so no separate delete is needed for the result.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_createChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_launchPointOfSale;
#pragma warning disable 0169
		static Delegate GetLaunchPointOfSaleHandler ()
		{
			if (cb_launchPointOfSale == null)
				cb_launchPointOfSale = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LaunchPointOfSale);
			return cb_launchPointOfSale;
		}

		/// <summary>
		/// Void callbacks need no return conversion; the call is just forwarded to the managed
		/// object.
		/// </summary>
		static void n_LaunchPointOfSale (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Squareup.Sdk.Pos.IPosClient __this = global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.IPosClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LaunchPointOfSale ();
		}
#pragma warning restore 0169

		IntPtr id_launchPointOfSale;
		public unsafe void LaunchPointOfSale ()
		{
			if (id_launchPointOfSale == IntPtr.Zero)
				id_launchPointOfSale = JNIEnv.GetMethodID (class_ref, "launchPointOfSale", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_launchPointOfSale);
		}

		static Delegate cb_openPointOfSalePlayStoreListing;
#pragma warning disable 0169
		static Delegate GetOpenPointOfSalePlayStoreListingHandler ()
		{
			if (cb_openPointOfSalePlayStoreListing == null)
				cb_openPointOfSalePlayStoreListing = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OpenPointOfSalePlayStoreListing);
			return cb_openPointOfSalePlayStoreListing;
		}

		static void n_OpenPointOfSalePlayStoreListing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Squareup.Sdk.Pos.IPosClient __this = global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.IPosClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OpenPointOfSalePlayStoreListing ();
		}
#pragma warning restore 0169

		IntPtr id_openPointOfSalePlayStoreListing;
		public unsafe void OpenPointOfSalePlayStoreListing ()
		{
			if (id_openPointOfSalePlayStoreListing == IntPtr.Zero)
				id_openPointOfSalePlayStoreListing = JNIEnv.GetMethodID (class_ref, "openPointOfSalePlayStoreListing", "()V");
			// Same shape as LaunchPointOfSale: a cached no-argument lookup followed by a void call
			// on this object's handle.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_openPointOfSalePlayStoreListing);
		}

		static Delegate cb_parseChargeError_Landroid_content_Intent_;
#pragma warning disable 0169
		static Delegate GetParseChargeError_Landroid_content_Intent_Handler ()
		{
			if (cb_parseChargeError_Landroid_content_Intent_ == null)
				cb_parseChargeError_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ParseChargeError_Landroid_content_Intent_);
			return cb_parseChargeError_Landroid_content_Intent_;
		}

		static IntPtr n_ParseChargeError_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Squareup.Sdk.Pos.IPosClient __this = global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.IPosClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ParseChargeError (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_parseChargeError_Landroid_content_Intent_;
		/// <summary>
		/// Mirrors CreateChargeIntent: the Intent argument lives as a local reference only for the
		/// call, and the Error result is wrapped with ownership of its returned reference.
		/// </summary>
		public unsafe global::Com.Squareup.Sdk.Pos.ChargeRequest.Error ParseChargeError (global::Android.Content.Intent p0)
		{
			if (id_parseChargeError_Landroid_content_Intent_ == IntPtr.Zero)
				id_parseChargeError_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "parseChargeError", "(Landroid/content/Intent;)Lcom/squareup/sdk/pos/ChargeRequest$Error;");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				return global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.ChargeRequest.Error> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_parseChargeError_Landroid_content_Intent_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_parseChargeSuccess_Landroid_content_Intent_;
#pragma warning disable 0169
		static Delegate GetParseChargeSuccess_Landroid_content_Intent_Handler ()
		{
			if (cb_parseChargeSuccess_Landroid_content_Intent_ == null)
				cb_parseChargeSuccess_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ParseChargeSuccess_Landroid_content_Intent_);
			return cb_parseChargeSuccess_Landroid_content_Intent_;
		}

		static IntPtr n_ParseChargeSuccess_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Squareup.Sdk.Pos.IPosClient __this = global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.IPosClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ParseChargeSuccess (p0));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_parseChargeSuccess_Landroid_content_Intent_;
		/// <summary>
		/// Same flow as ParseChargeError, with the nested Success class as the result type.
		/// </summary>
		public unsafe global::Com.Squareup.Sdk.Pos.ChargeRequest.Success ParseChargeSuccess (global::Android.Content.Intent p0)
		{
			if (id_parseChargeSuccess_Landroid_content_Intent_ == IntPtr.Zero)
				id_parseChargeSuccess_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "parseChargeSuccess", "(Landroid/content/Intent;)Lcom/squareup/sdk/pos/ChargeRequest$Success;");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				return global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.ChargeRequest.Success> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_parseChargeSuccess_Landroid_content_Intent_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
