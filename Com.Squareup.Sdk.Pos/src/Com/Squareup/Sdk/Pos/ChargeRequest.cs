/*
 * Lets .NET code use the Java ChargeRequest class and its nested Builder, Error, ErrorCode,
 * Success and TenderType types over JNI, reading and writing their fields and calling their
 * methods. Each member follows the same path: look up a JNI field or method ID once and cache it
 * in a static, call JNIEnv with the wrapper's Handle (or the class reference for statics), then
 * wrap any returned local reference in a managed object or string that takes ownership of it.
 * Requests are built through Builder, whose setters each return a Builder so calls can chain, and
 * Build turns the builder into a ChargeRequest; NewBuilder goes the other way. Strings, arrays and
 * collections sent to Java become local references that are released in finally blocks after the
 * Java call returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Squareup.Sdk.Pos
{
	/// <summary>
	/// Maps this managed type to the Java class named in the attribute. DoNotGenerateAcw means no
	/// Java callable wrapper is produced, because the Java class already exists and the managed
	/// side only calls into it. The class is sealed and declares no public constructor, so
	/// instances come from Builder.Build or from runtime wrapping.
	/// </summary>
	[global::Android.Runtime.Register("com/squareup/sdk/pos/ChargeRequest", DoNotGenerateAcw=true)]
	public sealed class ChargeRequest : global::Java.Lang.Object
	{

		/// <summary>
		/// JNI field ID for autoReturnMillis, shared by every instance. It stays IntPtr.Zero until
		/// the first get or set resolves it, and both accessors test it, so either one may run
		/// first.
		/// </summary>
		static IntPtr autoReturnMillis_jfieldId;

		/// <summary>
		/// Reads and writes the Java long field directly, with no range check on either side.
		/// Descriptor J is the JNI code for a 64-bit long and matches C# long. A descriptor that
		/// doesn't match the Java field makes the ID lookup fail.
		/// </summary>
		[Register ("autoReturnMillis")]
		public long AutoReturnMillis {
			get {
				if (autoReturnMillis_jfieldId == IntPtr.Zero)
					autoReturnMillis_jfieldId = JNIEnv.GetFieldID (class_ref, "autoReturnMillis", "J");
				// A primitive comes back by value, so there is no local reference to wrap or free.
				return JNIEnv.GetLongField (Handle, autoReturnMillis_jfieldId);
			}
			set {
				if (autoReturnMillis_jfieldId == IntPtr.Zero)
					autoReturnMillis_jfieldId = JNIEnv.GetFieldID (class_ref, "autoReturnMillis", "J");
				// The value is passed as a plain long, so nothing is allocated that the finally
				// block would have to release.
				try {
					JNIEnv.SetField (Handle, autoReturnMillis_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached field ID for currencyCode, resolved lazily against class_ref like the others.
		/// </summary>
		static IntPtr currencyCode_jfieldId;

		/// <summary>
		/// Object-typed field: in the descriptor, L...; names a Java class, here the CurrencyCode
		/// type.
		/// </summary>
		[Register ("currencyCode")]
		public CurrencyCode CurrencyCode {
			get {
				if (currencyCode_jfieldId == IntPtr.Zero)
					currencyCode_jfieldId = JNIEnv.GetFieldID (class_ref, "currencyCode", "Lcom/squareup/sdk/pos/CurrencyCode;");
				// GetObjectField yields a new local reference. TransferLocalRef hands it to
				// GetObject, which makes the returned wrapper responsible for it, so it must not
				// be deleted here.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, currencyCode_jfieldId);
				return global::Java.Lang.Object.GetObject<CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (currencyCode_jfieldId == IntPtr.Zero)
					currencyCode_jfieldId = JNIEnv.GetFieldID (class_ref, "currencyCode", "Lcom/squareup/sdk/pos/CurrencyCode;");
				// ToLocalJniHandle gives a local reference to the wrapper's Java object. SetField
				// stores the object in the Java field, which keeps it reachable on its own, so the
				// local reference can be dropped right afterwards.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, currencyCode_jfieldId, native_value);
				} finally {
					// Runs even if SetField throws, so repeated sets don't grow the JNI local
					// reference table.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Each string-valued field gets its own cached ID, because IDs are bound to one field
		/// name. Reusing another property's ID field by mistake would read or write the wrong Java
		/// field.
		/// </summary>
		static IntPtr customerId_jfieldId;

		/// <summary>
		/// Strings cross as java.lang.String. The getter turns the returned local reference into a
		/// managed string, and the setter builds a new Java string on every call.
		/// </summary>
		[Register ("customerId")]
		public string CustomerId {
			get {
				if (customerId_jfieldId == IntPtr.Zero)
					customerId_jfieldId = JNIEnv.GetFieldID (class_ref, "customerId", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, customerId_jfieldId);
				// GetString takes over the local reference under TransferLocalRef and returns the
				// text as a managed string.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (customerId_jfieldId == IntPtr.Zero)
					customerId_jfieldId = JNIEnv.GetFieldID (class_ref, "customerId", "Ljava/lang/String;");
				// Created before the try so the finally block always has a reference to delete.
				// The Java field keeps the string itself once SetField has run.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, customerId_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for locationId, filled on first access by either accessor.
		/// </summary>
		static IntPtr locationId_jfieldId;

		/// <summary>
		/// Same string pattern as CustomerId, aimed at the locationId field.
		/// </summary>
		[Register ("locationId")]
		public string LocationId {
			get {
				if (locationId_jfieldId == IntPtr.Zero)
					locationId_jfieldId = JNIEnv.GetFieldID (class_ref, "locationId", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, locationId_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (locationId_jfieldId == IntPtr.Zero)
					locationId_jfieldId = JNIEnv.GetFieldID (class_ref, "locationId", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, locationId_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for note.
		/// </summary>
		static IntPtr note_jfieldId;

		/// <summary>
		/// Same string pattern as CustomerId, aimed at the note field.
		/// </summary>
		[Register ("note")]
		public string Note {
			get {
				if (note_jfieldId == IntPtr.Zero)
					note_jfieldId = JNIEnv.GetFieldID (class_ref, "note", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, note_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (note_jfieldId == IntPtr.Zero)
					note_jfieldId = JNIEnv.GetFieldID (class_ref, "note", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, note_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for requestMetadata on ChargeRequest. Error and Success keep their own IDs for
		/// fields of the same name, because IDs are resolved per class.
		/// </summary>
		static IntPtr requestMetadata_jfieldId;

		/// <summary>
		/// Same string pattern as CustomerId, aimed at requestMetadata.
		/// </summary>
		[Register ("requestMetadata")]
		public string RequestMetadata {
			get {
				if (requestMetadata_jfieldId == IntPtr.Zero)
					requestMetadata_jfieldId = JNIEnv.GetFieldID (class_ref, "requestMetadata", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, requestMetadata_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (requestMetadata_jfieldId == IntPtr.Zero)
					requestMetadata_jfieldId = JNIEnv.GetFieldID (class_ref, "requestMetadata", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, requestMetadata_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for tenderTypes, whose descriptor names java.util.Set.
		/// </summary>
		static IntPtr tenderTypes_jfieldId;

		/// <summary>
		/// Exposes the Java Set field as a non-generic ICollection, so elements come out typed as
		/// object.
		/// </summary>
		[Register ("tenderTypes")]
		public ICollection TenderTypes {
			get {
				if (tenderTypes_jfieldId == IntPtr.Zero)
					tenderTypes_jfieldId = JNIEnv.GetFieldID (class_ref, "tenderTypes", "Ljava/util/Set;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, tenderTypes_jfieldId);
				// JavaSet.FromJniHandle takes over the local reference and returns it as an
				// ICollection.
				return JavaSet.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (tenderTypes_jfieldId == IntPtr.Zero)
					tenderTypes_jfieldId = JNIEnv.GetFieldID (class_ref, "tenderTypes", "Ljava/util/Set;");
				// JavaSet.ToLocalJniHandle turns the managed collection into a local reference to
				// a Java Set. The finally block releases it once the field holds the set.
				IntPtr native_value = JavaSet.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, tenderTypes_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Cached ID for totalAmount.
		/// </summary>
		static IntPtr totalAmount_jfieldId;

		[Register ("totalAmount")]
		public int TotalAmount {
			get {
				if (totalAmount_jfieldId == IntPtr.Zero)
					totalAmount_jfieldId = JNIEnv.GetFieldID (class_ref, "totalAmount", "I");
				return JNIEnv.GetIntField (Handle, totalAmount_jfieldId);
			}
			set {
				if (totalAmount_jfieldId == IntPtr.Zero)
					totalAmount_jfieldId = JNIEnv.GetFieldID (class_ref, "totalAmount", "I");
				try {
					JNIEnv.SetField (Handle, totalAmount_jfieldId, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache slot for the Java class reference. new hides the base Java.Lang.Object member of
		/// the same name, so this type looks up its own class.
		/// </summary>
		new internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle through ref on the first call and returns the cached
		/// value after that. Every field and method ID above is resolved against this class, so its
		/// name must agree with the Register attribute on the type.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/squareup/sdk/pos/ChargeRequest", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
		/// managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ChargeRequest); }
		}

		/// <summary>
		/// Wraps an existing Java reference, as happens when GetObject&lt;ChargeRequest&gt; in
		/// Builder.Build materialises the result. transfer says whether the wrapper takes ownership
		/// of javaReference.
		/// </summary>
		internal ChargeRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached method ID for newBuilder.
		/// </summary>
		static IntPtr id_newBuilder;

		/// <summary>
		/// Calls the Java instance method newBuilder on this request and wraps the Builder it
		/// returns. The descriptor ()L...Builder; means no arguments and a Builder result. It runs
		/// in the opposite direction to Builder.Build.
		/// </summary>
		[Register ("newBuilder", "()Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
		public ChargeRequest.Builder NewBuilder ()
		{
			// Method IDs, like field IDs, are looked up once and kept in a static.
			if (id_newBuilder == IntPtr.Zero)
				id_newBuilder = JNIEnv.GetMethodID (class_ref, "newBuilder", "()Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
			try {
				// CallObjectMethod returns a local reference that GetObject takes over under
				// TransferLocalRef.
				return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_newBuilder), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Wraps the nested Java class ChargeRequest$Builder; in a JNI name, $ marks a nested
		/// class. The type is sealed and only calls into Java.
		/// </summary>
		[global::Android.Runtime.Register ("com/squareup/sdk/pos/ChargeRequest$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object
		{

			static IntPtr id_ctor_ILcom_squareup_sdk_pos_CurrencyCode_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/constructor[@name='ChargeRequest.Builder' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.squareup.sdk.pos.CurrencyCode']]"
			[Register (".ctor", "(ILcom/squareup/sdk/pos/CurrencyCode;)V", "")]
			public Builder (int arg0, CurrencyCode arg1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// base(IntPtr.Zero, DoNotTransfer) leaves the wrapper without a Java object. If a
				// handle was attached by that point anyway, the existing Java object is kept and
				// no second one is created.
				if (Handle != IntPtr.Zero)
					return;

				// Creation takes two steps. StartCreateInstance yields the new Java object,
				// SetHandle binds it to this wrapper and takes the local reference, and
				// FinishCreateInstance runs the Java constructor. The descriptor
				// (ILcom/.../CurrencyCode;)V reads as int, then CurrencyCode, returning void. It
				// must agree with arg0 and arg1 in both calls.
				try {
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, "(ILcom/squareup/sdk/pos/CurrencyCode;)V", new JValue (arg0), new JValue (arg1)),
							JniHandleOwnership.TransferLocalRef);
					// Passes the same descriptor and argument values as the Start call, so the
					// constructor that runs matches the instance already bound to Handle.
					JNIEnv.FinishCreateInstance (Handle, class_ref, "(ILcom/squareup/sdk/pos/CurrencyCode;)V", new JValue (arg0), new JValue (arg1));
				} finally {
				}
			}

			/// <summary>
			/// Builder's own class cache, hiding the outer ChargeRequest one; every Builder method
			/// ID below is resolved against it.
			/// </summary>
			new internal static IntPtr java_class_handle;
			/// <summary>
			/// Looks up the nested class by its $ name and caches it through ref, as
			/// ChargeRequest.class_ref does.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/squareup/sdk/pos/ChargeRequest$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Reports the Builder class and managed type to the base Java.Lang.Object.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ChargeRequest.Builder); }
			}

			/// <summary>
			/// Wraps Java Builders returned by the chained setters and by ChargeRequest.NewBuilder,
			/// through GetObject&lt;ChargeRequest.Builder&gt;.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached method ID for the (long, TimeUnit) form of autoReturn.
			/// </summary>
			static IntPtr id_autoReturn_JLjava_util_concurrent_TimeUnit_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='autoReturn' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='java.util.concurrent.TimeUnit']]"
			[Register ("autoReturn", "(JLjava/util/concurrent/TimeUnit;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
			public unsafe ChargeRequest.Builder AutoReturn (long arg0, global::Java.Util.Concurrent.TimeUnit arg1)
			{
				// Sends a long count and a java.util.concurrent.TimeUnit to the Java autoReturn
				// method. The count is neither checked nor converted here, so for example (3,
				// TimeUnit.Seconds) reaches Java as 3 plus the TimeUnit object. How that relates
				// to AutoReturnMillis is left to the Java side.
				if (id_autoReturn_JLjava_util_concurrent_TimeUnit_ == IntPtr.Zero)
					id_autoReturn_JLjava_util_concurrent_TimeUnit_ = JNIEnv.GetMethodID (class_ref, "autoReturn", "(JLjava/util/concurrent/TimeUnit;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
				try {
					// stackalloc is why the method is unsafe. The two slots match the two
					// parameters: slot 0 holds the long by value and slot 1 the TimeUnit's handle,
					// in the order the descriptor J then TimeUnit sets. The block lives only for
					// this call.
					JValue* __args = stackalloc JValue [2];
					__args [0] = new JValue (arg0);
					__args [1] = new JValue (arg1);
					// Returns the Builder that Java hands back, which lets callers chain further
					// setters.
					return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_autoReturn_JLjava_util_concurrent_TimeUnit_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached method ID for build.
			/// </summary>
			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/squareup/sdk/pos/ChargeRequest;", "")]
			public ChargeRequest Build ()
			{
				// Asks Java to produce a ChargeRequest from the builder's current state. The
				// result is wrapped through ChargeRequest's internal wrapping constructor.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/squareup/sdk/pos/ChargeRequest;");
				try {
					// The new request arrives as a local reference and is handed straight to
					// GetObject, so nothing is left to free here.
					return global::Java.Lang.Object.GetObject<ChargeRequest> (JNIEnv.CallObjectMethod (Handle, id_build), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached method ID for the customerId setter.
			/// </summary>
			static IntPtr id_customerId_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='customerId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("customerId", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
			public unsafe ChargeRequest.Builder CustomerId (string arg0)
			{
				// The string setters share one shape: make a Java string, pass its reference as
				// the single JValue, wrap the returned Builder, then free the string's local
				// reference in finally whatever the outcome.
				if (id_customerId_Ljava_lang_String_ == IntPtr.Zero)
					id_customerId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "customerId", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
				// If creating the string throws, the try is never entered and there is nothing to
				// free.
				IntPtr native_arg0 = JNIEnv.NewString (arg0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_arg0);
					return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_customerId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Only the argument string is released; the returned Builder's reference
					// already belongs to its wrapper.
					JNIEnv.DeleteLocalRef (native_arg0);
				}
			}

			/// <summary>
			/// Cached method ID for enforceBusinessLocation.
			/// </summary>
			static IntPtr id_enforceBusinessLocation_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='enforceBusinessLocation' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("enforceBusinessLocation", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
			public unsafe ChargeRequest.Builder EnforceBusinessLocation (string arg0)
			{
				// Passes one string to the Java enforceBusinessLocation method. Whether it affects
				// the LocationId field is decided in Java, not here.
				if (id_enforceBusinessLocation_Ljava_lang_String_ == IntPtr.Zero)
					id_enforceBusinessLocation_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "enforceBusinessLocation", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
				IntPtr native_arg0 = JNIEnv.NewString (arg0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_arg0);
					return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_enforceBusinessLocation_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_arg0);
				}
			}

			/// <summary>
			/// Cached method ID for the note setter.
			/// </summary>
			static IntPtr id_note_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='note' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("note", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
			public unsafe ChargeRequest.Builder Note (string arg0)
			{
				// Sends the string to the Java note method, in the same shape as CustomerId.
				if (id_note_Ljava_lang_String_ == IntPtr.Zero)
					id_note_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "note", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
				IntPtr native_arg0 = JNIEnv.NewString (arg0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_arg0);
					return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_note_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_arg0);
				}
			}

			/// <summary>
			/// Cached method ID for the requestMetadata setter.
			/// </summary>
			static IntPtr id_requestMetadata_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='requestMetadata' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("requestMetadata", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
			public unsafe ChargeRequest.Builder RequestMetadata (string arg0)
			{
				// Sends the string to the Java requestMetadata method, in the same shape as
				// CustomerId.
				if (id_requestMetadata_Ljava_lang_String_ == IntPtr.Zero)
					id_requestMetadata_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "requestMetadata", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
				IntPtr native_arg0 = JNIEnv.NewString (arg0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_arg0);
					return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_requestMetadata_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_arg0);
				}
			}

			/// <summary>
			/// Cached method ID for the array overload of restrictTendersTo.
			/// </summary>
			static IntPtr id_restrictTendersTo_arrayLcom_squareup_sdk_pos_ChargeRequest_TenderType_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='restrictTendersTo' and count(parameter)=1 and parameter[1][@type='com.squareup.sdk.pos.ChargeRequest.TenderType[]']]"
			[Register ("restrictTendersTo", "([Lcom/squareup/sdk/pos/ChargeRequest$TenderType;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
			public unsafe ChargeRequest.Builder RestrictTendersTo (params ChargeRequest.TenderType[] arg0)
			{
				// params lets callers write RestrictTendersTo(TenderType.Card, TenderType.Cash),
				// and the C# array becomes a Java TenderType array. The leading [ in the
				// descriptor marks an array parameter.
				if (id_restrictTendersTo_arrayLcom_squareup_sdk_pos_ChargeRequest_TenderType_ == IntPtr.Zero)
					id_restrictTendersTo_arrayLcom_squareup_sdk_pos_ChargeRequest_TenderType_ = JNIEnv.GetMethodID (class_ref, "restrictTendersTo", "([Lcom/squareup/sdk/pos/ChargeRequest$TenderType;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
				// NewArray builds a local Java array holding the elements' Java references.
				IntPtr native_arg0 = JNIEnv.NewArray (arg0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_arg0);
					return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_restrictTendersTo_arrayLcom_squareup_sdk_pos_ChargeRequest_TenderType_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// After the call, CopyArray writes the Java array's contents back into arg0,
					// and only then is the local reference freed. Both steps are skipped when arg0
					// is null.
					if (arg0 != null) {
						JNIEnv.CopyArray (native_arg0, arg0);
						JNIEnv.DeleteLocalRef (native_arg0);
					}
				}
			}

			/// <summary>
			/// Second overload of the same Java name, told apart by the descriptor
			/// (Ljava/util/Collection;), so it needs its own cached method ID. C# overload
			/// resolution picks it for ICollection&lt;TenderType&gt; arguments such as a
			/// List&lt;TenderType&gt;.
			/// </summary>
			static IntPtr id_restrictTendersTo_Ljava_util_Collection_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Builder']/method[@name='restrictTendersTo' and count(parameter)=1 and parameter[1][@type='java.util.Collection&lt;com.squareup.sdk.pos.ChargeRequest.TenderType&gt;']]"
			[Register ("restrictTendersTo", "(Ljava/util/Collection;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;", "")]
			public unsafe ChargeRequest.Builder RestrictTendersTo (ICollection<ChargeRequest.TenderType> arg0)
			{
				// Resolved separately from the array overload, because a method ID is tied to one
				// exact descriptor.
				if (id_restrictTendersTo_Ljava_util_Collection_ == IntPtr.Zero)
					id_restrictTendersTo_Ljava_util_Collection_ = JNIEnv.GetMethodID (class_ref, "restrictTendersTo", "(Ljava/util/Collection;)Lcom/squareup/sdk/pos/ChargeRequest$Builder;");
				// JavaCollection<TenderType>.ToLocalJniHandle turns the managed collection into a
				// local reference to a Java Collection, which is released in finally after the
				// call.
				IntPtr native_arg0 = JavaCollection<global::Com.Squareup.Sdk.Pos.ChargeRequest.TenderType>.ToLocalJniHandle (arg0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_arg0);
					return global::Java.Lang.Object.GetObject<ChargeRequest.Builder> (JNIEnv.CallObjectMethod (Handle, id_restrictTendersTo_Ljava_util_Collection_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_arg0);
				}
			}

		}

		/// <summary>
		/// Wraps the Java ChargeRequest$Error. Unlike Builder and ChargeRequest it isn't sealed,
		/// and its wrapping constructor is protected, so it can be subclassed.
		/// </summary>
		[global::Android.Runtime.Register ("com/squareup/sdk/pos/ChargeRequest$Error", DoNotGenerateAcw=true)]
		public class Error : global::Java.Lang.Object
		{

			static IntPtr id_ctor_Lcom_squareup_sdk_pos_ChargeRequest_ErrorCode_Ljava_lang_String_Ljava_lang_String_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Error']/constructor[@name='ChargeRequest.Error' and count(parameter)=3 and parameter[1][@type='com.squareup.sdk.pos.ChargeRequest.ErrorCode'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
			[Register (".ctor", "(Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe Error (global::Com.Squareup.Sdk.Pos.ChargeRequest.ErrorCode arg0, string arg1, string arg2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// As in Builder, a handle already attached means no new Java object is made.
				if (Handle != IntPtr.Zero)
					return;

				// Both strings are made before the try. The ErrorCode needs no conversion, because
				// JValue takes the handle of its existing Java object.
				IntPtr native_arg1 = JNIEnv.NewString (arg1);
				IntPtr native_arg2 = JNIEnv.NewString (arg2);
				try {
					// Three slots in descriptor order: ErrorCode, then the two strings. The same
					// block feeds both StartCreateInstance and FinishCreateInstance, and
					// stackalloc memory stays valid until the constructor returns.
					JValue* __args = stackalloc JValue [3];
					__args [0] = new JValue (arg0);
					__args [1] = new JValue (native_arg1);
					__args [2] = new JValue (native_arg2);
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, "(Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;Ljava/lang/String;Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, "(Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;Ljava/lang/String;Ljava/lang/String;)V", __args);
				} finally {
					// Frees only the two strings made here. The ErrorCode's reference belongs to
					// arg0's wrapper and is left alone.
					JNIEnv.DeleteLocalRef (native_arg1);
					JNIEnv.DeleteLocalRef (native_arg2);
				}
			}

			/// <summary>
			/// Error's own class cache. Error's field IDs are resolved against it and can't be
			/// swapped with ChargeRequest's.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/squareup/sdk/pos/ChargeRequest$Error", ref java_class_handle);
				}
			}

			/// <summary>
			/// Reports the Error class and managed type to the base Java.Lang.Object.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ChargeRequest.Error); }
			}

			/// <summary>
			/// Protected wrapping constructor for an existing Java Error reference; subclasses can
			/// chain to it.
			/// </summary>
			protected Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached ID for the code field, typed by the nested ErrorCode descriptor.
			/// </summary>
			static IntPtr code_jfieldId;

			/// <summary>
			/// Moves an ErrorCode constant in and out as an object reference, the same way
			/// ChargeRequest.CurrencyCode does.
			/// </summary>
			[Register ("code")]
			public ChargeRequest.ErrorCode Code {
				get {
					if (code_jfieldId == IntPtr.Zero)
						code_jfieldId = JNIEnv.GetFieldID (class_ref, "code", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, code_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (code_jfieldId == IntPtr.Zero)
						code_jfieldId = JNIEnv.GetFieldID (class_ref, "code", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
					try {
						JNIEnv.SetField (Handle, code_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Cached ID for debugDescription.
			/// </summary>
			static IntPtr debugDescription_jfieldId;

			/// <summary>
			/// Plain string field, handled with NewString and GetString like the other string
			/// fields.
			/// </summary>
			[Register ("debugDescription")]
			public string DebugDescription {
				get {
					if (debugDescription_jfieldId == IntPtr.Zero)
						debugDescription_jfieldId = JNIEnv.GetFieldID (class_ref, "debugDescription", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, debugDescription_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (debugDescription_jfieldId == IntPtr.Zero)
						debugDescription_jfieldId = JNIEnv.GetFieldID (class_ref, "debugDescription", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, debugDescription_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Resolved against Error's class_ref, so it isn't interchangeable with the like-named
			/// ID in ChargeRequest or Success, even though the field name is the same.
			/// </summary>
			static IntPtr requestMetadata_jfieldId;

			/// <summary>
			/// Error's requestMetadata string, read and written only on this Error instance.
			/// </summary>
			[Register ("requestMetadata")]
			public string RequestMetadata {
				get {
					if (requestMetadata_jfieldId == IntPtr.Zero)
						requestMetadata_jfieldId = JNIEnv.GetFieldID (class_ref, "requestMetadata", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, requestMetadata_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (requestMetadata_jfieldId == IntPtr.Zero)
						requestMetadata_jfieldId = JNIEnv.GetFieldID (class_ref, "requestMetadata", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, requestMetadata_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

		}

		/// <summary>
		/// Wraps a Java enum. Each constant is a static field of the Java enum, read on demand, so
		/// the managed side keeps no list of its own and fetches values from the JVM.
		/// </summary>
		[global::Android.Runtime.Register ("com/squareup/sdk/pos/ChargeRequest$ErrorCode", DoNotGenerateAcw=true)]
		public sealed class ErrorCode : global::Java.Lang.Enum
		{

			/// <summary>
			/// Static field IDs come from GetStaticFieldID, not GetFieldID, and are cached the same
			/// way.
			/// </summary>
			static IntPtr CUSTOMER_MANAGEMENT_NOT_SUPPORTED_jfieldId;

			[Register ("CUSTOMER_MANAGEMENT_NOT_SUPPORTED")]
			public static ChargeRequest.ErrorCode CustomerManagementNotSupported {
				get {
					if (CUSTOMER_MANAGEMENT_NOT_SUPPORTED_jfieldId == IntPtr.Zero)
						CUSTOMER_MANAGEMENT_NOT_SUPPORTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUSTOMER_MANAGEMENT_NOT_SUPPORTED", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					// Each read goes to Java again; no managed copy of the constant is kept here.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CUSTOMER_MANAGEMENT_NOT_SUPPORTED_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr DISABLED_jfieldId;

			[Register ("DISABLED")]
			public static ChargeRequest.ErrorCode Disabled {
				get {
					if (DISABLED_jfieldId == IntPtr.Zero)
						DISABLED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DISABLED", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DISABLED_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same three-step pattern. Only the Java name differs, and it must be identical in the
			/// Register attribute and the lookup.
			/// </summary>
			static IntPtr ERROR_INVALID_CUSTOMER_ID_jfieldId;

			[Register ("ERROR_INVALID_CUSTOMER_ID")]
			public static ChargeRequest.ErrorCode ErrorInvalidCustomerId {
				get {
					if (ERROR_INVALID_CUSTOMER_ID_jfieldId == IntPtr.Zero)
						ERROR_INVALID_CUSTOMER_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ERROR_INVALID_CUSTOMER_ID", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ERROR_INVALID_CUSTOMER_ID_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr GIFT_CARDS_NOT_SUPPORTED_jfieldId;

			[Register ("GIFT_CARDS_NOT_SUPPORTED")]
			public static ChargeRequest.ErrorCode GiftCardsNotSupported {
				get {
					if (GIFT_CARDS_NOT_SUPPORTED_jfieldId == IntPtr.Zero)
						GIFT_CARDS_NOT_SUPPORTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GIFT_CARDS_NOT_SUPPORTED", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GIFT_CARDS_NOT_SUPPORTED_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same pattern. A typo in the Java name only shows up when the property is first read,
			/// since lookups happen lazily.
			/// </summary>
			static IntPtr ILLEGAL_LOCATION_ID_jfieldId;

			[Register ("ILLEGAL_LOCATION_ID")]
			public static ChargeRequest.ErrorCode IllegalLocationId {
				get {
					if (ILLEGAL_LOCATION_ID_jfieldId == IntPtr.Zero)
						ILLEGAL_LOCATION_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ILLEGAL_LOCATION_ID", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ILLEGAL_LOCATION_ID_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr INSUFFICIENT_CARD_BALANCE_jfieldId;

			[Register ("INSUFFICIENT_CARD_BALANCE")]
			public static ChargeRequest.ErrorCode InsufficientCardBalance {
				get {
					if (INSUFFICIENT_CARD_BALANCE_jfieldId == IntPtr.Zero)
						INSUFFICIENT_CARD_BALANCE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INSUFFICIENT_CARD_BALANCE", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INSUFFICIENT_CARD_BALANCE_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same pattern for INVALID_REQUEST.
			/// </summary>
			static IntPtr INVALID_REQUEST_jfieldId;

			[Register ("INVALID_REQUEST")]
			public static ChargeRequest.ErrorCode InvalidRequest {
				get {
					if (INVALID_REQUEST_jfieldId == IntPtr.Zero)
						INVALID_REQUEST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INVALID_REQUEST", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INVALID_REQUEST_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NO_EMPLOYEE_LOGGED_IN_jfieldId;

			[Register ("NO_EMPLOYEE_LOGGED_IN")]
			public static ChargeRequest.ErrorCode NoEmployeeLoggedIn {
				get {
					if (NO_EMPLOYEE_LOGGED_IN_jfieldId == IntPtr.Zero)
						NO_EMPLOYEE_LOGGED_IN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_EMPLOYEE_LOGGED_IN", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_EMPLOYEE_LOGGED_IN_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr NO_NETWORK_jfieldId;

			[Register ("NO_NETWORK")]
			public static ChargeRequest.ErrorCode NoNetwork {
				get {
					if (NO_NETWORK_jfieldId == IntPtr.Zero)
						NO_NETWORK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_NETWORK", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_NETWORK_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same pattern for NO_RESULT.
			/// </summary>
			static IntPtr NO_RESULT_jfieldId;

			[Register ("NO_RESULT")]
			public static ChargeRequest.ErrorCode NoResult {
				get {
					if (NO_RESULT_jfieldId == IntPtr.Zero)
						NO_RESULT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_RESULT", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_RESULT_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr TRANSACTION_ALREADY_IN_PROGRESS_jfieldId;

			[Register ("TRANSACTION_ALREADY_IN_PROGRESS")]
			public static ChargeRequest.ErrorCode TransactionAlreadyInProgress {
				get {
					if (TRANSACTION_ALREADY_IN_PROGRESS_jfieldId == IntPtr.Zero)
						TRANSACTION_ALREADY_IN_PROGRESS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRANSACTION_ALREADY_IN_PROGRESS", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TRANSACTION_ALREADY_IN_PROGRESS_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr TRANSACTION_CANCELED_jfieldId;

			[Register ("TRANSACTION_CANCELED")]
			public static ChargeRequest.ErrorCode TransactionCanceled {
				get {
					if (TRANSACTION_CANCELED_jfieldId == IntPtr.Zero)
						TRANSACTION_CANCELED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRANSACTION_CANCELED", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TRANSACTION_CANCELED_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr UNAUTHORIZED_CLIENT_ID_jfieldId;

			[Register ("UNAUTHORIZED_CLIENT_ID")]
			public static ChargeRequest.ErrorCode UnauthorizedClientId {
				get {
					if (UNAUTHORIZED_CLIENT_ID_jfieldId == IntPtr.Zero)
						UNAUTHORIZED_CLIENT_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNAUTHORIZED_CLIENT_ID", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNAUTHORIZED_CLIENT_ID_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same pattern for UNEXPECTED.
			/// </summary>
			static IntPtr UNEXPECTED_jfieldId;

			[Register ("UNEXPECTED")]
			public static ChargeRequest.ErrorCode Unexpected {
				get {
					if (UNEXPECTED_jfieldId == IntPtr.Zero)
						UNEXPECTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNEXPECTED", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNEXPECTED_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr UNSUPPORTED_API_VERSION_jfieldId;

			[Register ("UNSUPPORTED_API_VERSION")]
			public static ChargeRequest.ErrorCode UnsupportedApiVersion {
				get {
					if (UNSUPPORTED_API_VERSION_jfieldId == IntPtr.Zero)
						UNSUPPORTED_API_VERSION_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNSUPPORTED_API_VERSION", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNSUPPORTED_API_VERSION_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr USER_NOT_ACTIVATED_jfieldId;

			[Register ("USER_NOT_ACTIVATED")]
			public static ChargeRequest.ErrorCode UserNotActivated {
				get {
					if (USER_NOT_ACTIVATED_jfieldId == IntPtr.Zero)
						USER_NOT_ACTIVATED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_NOT_ACTIVATED", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USER_NOT_ACTIVATED_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same pattern for USER_NOT_LOGGED_IN, the last constant wrapped here.
			/// </summary>
			static IntPtr USER_NOT_LOGGED_IN_jfieldId;

			[Register ("USER_NOT_LOGGED_IN")]
			public static ChargeRequest.ErrorCode UserNotLoggedIn {
				get {
					if (USER_NOT_LOGGED_IN_jfieldId == IntPtr.Zero)
						USER_NOT_LOGGED_IN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USER_NOT_LOGGED_IN", "Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USER_NOT_LOGGED_IN_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.ErrorCode> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// ErrorCode's class cache; every static field lookup above runs against it.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/squareup/sdk/pos/ChargeRequest$ErrorCode", ref java_class_handle);
				}
			}

			/// <summary>
			/// Reports the enum class and managed type to the base Java.Lang.Enum.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ChargeRequest.ErrorCode); }
			}

			/// <summary>
			/// Internal wrapping constructor, used when a constant or a Values element becomes a
			/// managed ErrorCode.
			/// </summary>
			internal ErrorCode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached static method ID for values.
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.ErrorCode']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;", "")]
			public static unsafe ChargeRequest.ErrorCode[] Values ()
			{
				// Calls the Java enum's static values() and converts the Java array into a managed
				// ErrorCode[]. Its length is whatever the Java enum declares, which need not equal
				// the seventeen properties wrapped here.
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/squareup/sdk/pos/ChargeRequest$ErrorCode;");
				try {
					// GetArray takes over the local array reference, builds each element as an
					// ErrorCode and returns object, hence the cast. The cast holds because
					// typeof(ChargeRequest.ErrorCode) is passed as the element type.
					return (ChargeRequest.ErrorCode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (ChargeRequest.ErrorCode));
				} finally {
				}
			}

		}

		/// <summary>
		/// Wraps the Java ChargeRequest$Success, which holds three strings. Like Error, it isn't
		/// sealed and has a protected wrapping constructor.
		/// </summary>
		[global::Android.Runtime.Register ("com/squareup/sdk/pos/ChargeRequest$Success", DoNotGenerateAcw=true)]
		public class Success : global::Java.Lang.Object
		{

			static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.Success']/constructor[@name='ChargeRequest.Success' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe Success (string arg0, string arg1, string arg2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle already attached by the base constructor means no new Java object is
				// created.
				if (Handle != IntPtr.Zero)
					return;

				// All three Java strings are made up front and freed together in finally. arg0,
				// arg1 and arg2 feed slots 0, 1 and 2, the order the descriptor expects.
				IntPtr native_arg0 = JNIEnv.NewString (arg0);
				IntPtr native_arg1 = JNIEnv.NewString (arg1);
				IntPtr native_arg2 = JNIEnv.NewString (arg2);
				try {
					JValue* __args = stackalloc JValue [3];
					__args [0] = new JValue (native_arg0);
					__args [1] = new JValue (native_arg1);
					__args [2] = new JValue (native_arg2);
					// Two-step creation as in Builder: allocate and bind the handle, then run the
					// constructor with the same arguments.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", __args);
				} finally {
					// Runs even if creation throws, so no string's local reference outlives the
					// constructor.
					JNIEnv.DeleteLocalRef (native_arg0);
					JNIEnv.DeleteLocalRef (native_arg1);
					JNIEnv.DeleteLocalRef (native_arg2);
				}
			}

			/// <summary>
			/// Success's class cache, against which its three field IDs are resolved.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/squareup/sdk/pos/ChargeRequest$Success", ref java_class_handle);
				}
			}

			/// <summary>
			/// Reports the Success class and managed type to the base Java.Lang.Object.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ChargeRequest.Success); }
			}

			/// <summary>
			/// Protected wrapping constructor for an existing Java Success reference.
			/// </summary>
			protected Success (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached ID for clientTransactionId.
			/// </summary>
			static IntPtr clientTransactionId_jfieldId;

			/// <summary>
			/// String field read and written with the same GetString and NewString pattern as
			/// ChargeRequest.CustomerId.
			/// </summary>
			[Register ("clientTransactionId")]
			public string ClientTransactionId {
				get {
					if (clientTransactionId_jfieldId == IntPtr.Zero)
						clientTransactionId_jfieldId = JNIEnv.GetFieldID (class_ref, "clientTransactionId", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, clientTransactionId_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (clientTransactionId_jfieldId == IntPtr.Zero)
						clientTransactionId_jfieldId = JNIEnv.GetFieldID (class_ref, "clientTransactionId", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, clientTransactionId_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Success's own ID for requestMetadata, separate from the IDs in ChargeRequest and
			/// Error.
			/// </summary>
			static IntPtr requestMetadata_jfieldId;

			[Register ("requestMetadata")]
			public string RequestMetadata {
				get {
					if (requestMetadata_jfieldId == IntPtr.Zero)
						requestMetadata_jfieldId = JNIEnv.GetFieldID (class_ref, "requestMetadata", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, requestMetadata_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (requestMetadata_jfieldId == IntPtr.Zero)
						requestMetadata_jfieldId = JNIEnv.GetFieldID (class_ref, "requestMetadata", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, requestMetadata_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Cached ID for serverTransactionId.
			/// </summary>
			static IntPtr serverTransactionId_jfieldId;

			/// <summary>
			/// String field handled like ClientTransactionId; the two differ only in the Java field
			/// they target.
			/// </summary>
			[Register ("serverTransactionId")]
			public string ServerTransactionId {
				get {
					if (serverTransactionId_jfieldId == IntPtr.Zero)
						serverTransactionId_jfieldId = JNIEnv.GetFieldID (class_ref, "serverTransactionId", "Ljava/lang/String;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, serverTransactionId_jfieldId);
					return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (serverTransactionId_jfieldId == IntPtr.Zero)
						serverTransactionId_jfieldId = JNIEnv.GetFieldID (class_ref, "serverTransactionId", "Ljava/lang/String;");
					IntPtr native_value = JNIEnv.NewString (value);
					try {
						JNIEnv.SetField (Handle, serverTransactionId_jfieldId, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

		}

		/// <summary>
		/// Wraps the Java TenderType enum, whose values are passed to Builder.RestrictTendersTo.
		/// Four constants are exposed here as static properties.
		/// </summary>
		[global::Android.Runtime.Register ("com/squareup/sdk/pos/ChargeRequest$TenderType", DoNotGenerateAcw=true)]
		public sealed class TenderType : global::Java.Lang.Enum
		{

			/// <summary>
			/// Cached static field ID for CARD.
			/// </summary>
			static IntPtr CARD_jfieldId;

			[Register ("CARD")]
			public static ChargeRequest.TenderType Card {
				get {
					if (CARD_jfieldId == IntPtr.Zero)
						CARD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CARD", "Lcom/squareup/sdk/pos/ChargeRequest$TenderType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CARD_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.TenderType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr CARD_ON_FILE_jfieldId;

			[Register ("CARD_ON_FILE")]
			public static ChargeRequest.TenderType CardOnFile {
				get {
					if (CARD_ON_FILE_jfieldId == IntPtr.Zero)
						CARD_ON_FILE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CARD_ON_FILE", "Lcom/squareup/sdk/pos/ChargeRequest$TenderType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CARD_ON_FILE_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.TenderType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr CASH_jfieldId;

			[Register ("CASH")]
			public static ChargeRequest.TenderType Cash {
				get {
					if (CASH_jfieldId == IntPtr.Zero)
						CASH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CASH", "Lcom/squareup/sdk/pos/ChargeRequest$TenderType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CASH_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.TenderType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			static IntPtr OTHER_jfieldId;

			[Register ("OTHER")]
			public static ChargeRequest.TenderType Other {
				get {
					if (OTHER_jfieldId == IntPtr.Zero)
						OTHER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OTHER", "Lcom/squareup/sdk/pos/ChargeRequest$TenderType;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, OTHER_jfieldId);
					return global::Java.Lang.Object.GetObject<ChargeRequest.TenderType> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// TenderType's class cache, used by both the constant lookups and Values.
			/// </summary>
			new internal static IntPtr java_class_handle;
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/squareup/sdk/pos/ChargeRequest$TenderType", ref java_class_handle);
				}
			}

			/// <summary>
			/// Reports the enum class and managed type to the base Java.Lang.Enum.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ChargeRequest.TenderType); }
			}

			/// <summary>
			/// Internal wrapping constructor, used when constants and Values elements become
			/// managed TenderTypes.
			/// </summary>
			internal TenderType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached static method ID for values.
			/// </summary>
			static IntPtr id_values;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='ChargeRequest.TenderType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/squareup/sdk/pos/ChargeRequest$TenderType;", "")]
			public static unsafe ChargeRequest.TenderType[] Values ()
			{
				// Returns every constant the Java enum declares, which may differ from the four
				// properties above.
				if (id_values == IntPtr.Zero)
					id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/squareup/sdk/pos/ChargeRequest$TenderType;");
				try {
					// GetArray takes over the local array reference and builds TenderType
					// elements. The cast is valid because that element type is passed in.
					return (ChargeRequest.TenderType[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (ChargeRequest.TenderType));
				} finally {
				}
			}

		}
	}
}
