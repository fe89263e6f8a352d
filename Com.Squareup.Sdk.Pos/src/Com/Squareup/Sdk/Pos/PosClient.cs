/*
 * Declares the managed counterpart of the Java interface com.squareup.sdk.pos.PosClient, one
 * member per Java method. The interface-level Register attribute names IPosClientInvoker as the
 * wrapper the runtime uses when a Java object has to be seen as IPosClient. Each member's Register
 * attribute carries the Java name, the JNI signature and a connector naming a Get…Handler method
 * on IPosClientInvoker in the SqaureLibrary assembly, which supplies the delegate for calls coming
 * from Java. The signatures must match the Java declarations exactly, since the invoker looks the
 * methods up by them.
 */
using System;
using Android.Runtime;

namespace Com.Squareup.Sdk.Pos {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']"
	[global::Android.Runtime.Register ("com/squareup/sdk/pos/PosClient", "", "Com.Squareup.Sdk.Pos.IPosClientInvoker")]
	public interface IPosClient : global::Android.Runtime.IJavaObject, global::System.IDisposable {
		/// <summary>
		/// A read-only boolean mapped to the Java method isPointOfSaleInstalled with signature ()Z;
		/// an implementation supplies only the getter.
		/// </summary>
		bool IsPointOfSaleInstalled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']/method[@name='isPointOfSaleInstalled' and count(parameter)=0]"
			[global::Android.Runtime.Register ("isPointOfSaleInstalled", "()Z", "GetIsPointOfSaleInstalledHandler:Com.Squareup.Sdk.Pos.IPosClientInvoker, SqaureLibrary")]
			get;
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']/method[@name='createChargeIntent' and count(parameter)=1 and parameter[1][@type='com.squareup.sdk.pos.ChargeRequest']]"
		[global::Android.Runtime.Register ("createChargeIntent", "(Lcom/squareup/sdk/pos/ChargeRequest;)Landroid/content/Intent;", "GetCreateChargeIntent_Lcom_squareup_sdk_pos_ChargeRequest_Handler:Com.Squareup.Sdk.Pos.IPosClientInvoker, SqaureLibrary")]
		global::Android.Content.Intent CreateChargeIntent (global::Com.Squareup.Sdk.Pos.ChargeRequest p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']/method[@name='launchPointOfSale' and count(parameter)=0]"
		[global::Android.Runtime.Register ("launchPointOfSale", "()V", "GetLaunchPointOfSaleHandler:Com.Squareup.Sdk.Pos.IPosClientInvoker, SqaureLibrary")]
		void LaunchPointOfSale ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']/method[@name='openPointOfSalePlayStoreListing' and count(parameter)=0]"
		[global::Android.Runtime.Register ("openPointOfSalePlayStoreListing", "()V", "GetOpenPointOfSalePlayStoreListingHandler:Com.Squareup.Sdk.Pos.IPosClientInvoker, SqaureLibrary")]
		void OpenPointOfSalePlayStoreListing ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']/method[@name='parseChargeError' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[global::Android.Runtime.Register ("parseChargeError", "(Landroid/content/Intent;)Lcom/squareup/sdk/pos/ChargeRequest$Error;", "GetParseChargeError_Landroid_content_Intent_Handler:Com.Squareup.Sdk.Pos.IPosClientInvoker, SqaureLibrary")]
		global::Com.Squareup.Sdk.Pos.ChargeRequest.Error ParseChargeError (global::Android.Content.Intent p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/interface[@name='PosClient']/method[@name='parseChargeSuccess' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[global::Android.Runtime.Register ("parseChargeSuccess", "(Landroid/content/Intent;)Lcom/squareup/sdk/pos/ChargeRequest$Success;", "GetParseChargeSuccess_Landroid_content_Intent_Handler:Com.Squareup.Sdk.Pos.IPosClientInvoker, SqaureLibrary")]
		global::Com.Squareup.Sdk.Pos.ChargeRequest.Success ParseChargeSuccess (global::Android.Content.Intent p0);

	}

}
