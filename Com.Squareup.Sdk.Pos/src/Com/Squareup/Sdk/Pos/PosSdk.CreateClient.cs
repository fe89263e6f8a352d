using System;
using Android.Runtime;

namespace Com.Squareup.Sdk.Pos {
	// PosSdk is sealed and not partial, so its one static method is bound as a static extension member of it.
	public static class PosSdkMethods {
		static IntPtr id_createClient_Landroid_content_Context_Ljava_lang_String_;

		extension (PosSdk) {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosSdk']/method[@name='createClient' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
			[Register ("createClient", "(Landroid/content/Context;Ljava/lang/String;)Lcom/squareup/sdk/pos/PosClient;", "")]
			public static unsafe global::Com.Squareup.Sdk.Pos.IPosClient CreateClient (global::Android.Content.Context p0, string p1)
			{
				if (id_createClient_Landroid_content_Context_Ljava_lang_String_ == IntPtr.Zero)
					id_createClient_Landroid_content_Context_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (PosSdk.class_ref, "createClient", "(Landroid/content/Context;Ljava/lang/String;)Lcom/squareup/sdk/pos/PosClient;");
				IntPtr native_p1 = JNIEnv.NewString (p1);
				try {
					JValue* __args = stackalloc JValue [2];
					__args [0] = new JValue (p0);
					__args [1] = new JValue (native_p1);
					return global::Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.IPosClient> (JNIEnv.CallStaticObjectMethod  (PosSdk.class_ref, id_createClient_Landroid_content_Context_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}
	}
}
