/*
 * Exposes the key names, the action string and the limits of the Java class
 * com.squareup.sdk.pos.PosApi as C# constants, so managed code can build and read charge Intents
 * using the Java library's strings. Because they are const, the values are compiled into callers
 * and reading them makes no JNI call. The Register attribute on each ties it to the Java field of
 * the same name. The only constructor is internal and wraps an existing Java reference, so managed
 * code outside the assembly cannot create instances.
 */
using System;
using Android.Runtime;

namespace Com.Squareup.Sdk.Pos {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']"
	[global::Android.Runtime.Register ("com/squareup/sdk/pos/PosApi", DoNotGenerateAcw=true)]
	public sealed class PosApi : global::Java.Lang.Object {
		/// <summary>
		/// Starts at zero and is filled by the first FindClass call made through class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass with a ref field looks the class up on first access and returns the cached
		/// handle afterwards, so later ThresholdClass reads need no new JNI lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/squareup/sdk/pos/PosApi", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports the fixed PosApi class from the shared static cache, not a per-object class as
		/// the interface invoker does.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Paired with ThresholdClass, so the base class sees the managed PosApi type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PosApi); }
		}

		/// <summary>
		/// Below, Error* values are code strings with the com.squareup.pos. prefix, Extra* and
		/// Result* values are Intent extra keys, IntentActionCharge is the action string, and the
		/// rest are numeric limits. Being plain strings, error codes must be compared by value, for
		/// example with ==. ExtraRequestMetadata and ResultRequestMetadata hold the same string, so
		/// metadata is read back under the key it was sent with. The auto-return bounds span 3200
		/// to 10000 ms, with 0 as AutoReturnNoTimeout, and NoteMaxLength is 500; nothing in this
		/// class checks these limits.
		/// </summary>
		internal PosApi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='AUTO_RETURN_NO_TIMEOUT']"
		[global::Android.Runtime.Register ("AUTO_RETURN_NO_TIMEOUT")]
		public const long AutoReturnNoTimeout = (long) 0L;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='AUTO_RETURN_TIMEOUT_MAX_MILLIS']"
		[global::Android.Runtime.Register ("AUTO_RETURN_TIMEOUT_MAX_MILLIS")]
		public const long AutoReturnTimeoutMaxMillis = (long) 10000L;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='AUTO_RETURN_TIMEOUT_MIN_MILLIS']"
		[global::Android.Runtime.Register ("AUTO_RETURN_TIMEOUT_MIN_MILLIS")]
		public const long AutoReturnTimeoutMinMillis = (long) 3200L;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_CUSTOMER_MANAGEMENT_NOT_SUPPORTED']"
		[global::Android.Runtime.Register ("ERROR_CUSTOMER_MANAGEMENT_NOT_SUPPORTED")]
		public const string ErrorCustomerManagementNotSupported = (string) "com.squareup.pos.ERROR_CUSTOMER_MANAGEMENT_NOT_SUPPORTED";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_DISABLED']"
		[global::Android.Runtime.Register ("ERROR_DISABLED")]
		public const string ErrorDisabled = (string) "com.squareup.pos.ERROR_DISABLED";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_GIFT_CARDS_NOT_SUPPORTED']"
		[global::Android.Runtime.Register ("ERROR_GIFT_CARDS_NOT_SUPPORTED")]
		public const string ErrorGiftCardsNotSupported = (string) "com.squareup.pos.ERROR_GIFT_CARDS_NOT_SUPPORTED";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_ILLEGAL_LOCATION_ID']"
		[global::Android.Runtime.Register ("ERROR_ILLEGAL_LOCATION_ID")]
		public const string ErrorIllegalLocationId = (string) "com.squareup.pos.ERROR_ILLEGAL_LOCATION_ID";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_INSUFFICIENT_CARD_BALANCE']"
		[global::Android.Runtime.Register ("ERROR_INSUFFICIENT_CARD_BALANCE")]
		public const string ErrorInsufficientCardBalance = (string) "com.squareup.pos.ERROR_INSUFFICIENT_CARD_BALANCE";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_INVALID_CUSTOMER_ID']"
		[global::Android.Runtime.Register ("ERROR_INVALID_CUSTOMER_ID")]
		public const string ErrorInvalidCustomerId = (string) "com.squareup.pos.ERROR_INVALID_CUSTOMER_ID";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_INVALID_REQUEST']"
		[global::Android.Runtime.Register ("ERROR_INVALID_REQUEST")]
		public const string ErrorInvalidRequest = (string) "com.squareup.pos.ERROR_INVALID_REQUEST";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_NO_EMPLOYEE_LOGGED_IN']"
		[global::Android.Runtime.Register ("ERROR_NO_EMPLOYEE_LOGGED_IN")]
		public const string ErrorNoEmployeeLoggedIn = (string) "com.squareup.pos.ERROR_NO_EMPLOYEE_LOGGED_IN";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_NO_NETWORK']"
		[global::Android.Runtime.Register ("ERROR_NO_NETWORK")]
		public const string ErrorNoNetwork = (string) "com.squareup.pos.ERROR_NO_NETWORK";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_NO_RESULT']"
		[global::Android.Runtime.Register ("ERROR_NO_RESULT")]
		public const string ErrorNoResult = (string) "com.squareup.pos.ERROR_NO_RESULT";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_TRANSACTION_ALREADY_IN_PROGRESS']"
		[global::Android.Runtime.Register ("ERROR_TRANSACTION_ALREADY_IN_PROGRESS")]
		public const string ErrorTransactionAlreadyInProgress = (string) "com.squareup.pos.ERROR_TRANSACTION_ALREADY_IN_PROGRESS";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_TRANSACTION_CANCELED']"
		[global::Android.Runtime.Register ("ERROR_TRANSACTION_CANCELED")]
		public const string ErrorTransactionCanceled = (string) "com.squareup.pos.ERROR_TRANSACTION_CANCELED";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_UNAUTHORIZED_CLIENT_ID']"
		[global::Android.Runtime.Register ("ERROR_UNAUTHORIZED_CLIENT_ID")]
		public const string ErrorUnauthorizedClientId = (string) "com.squareup.pos.ERROR_UNAUTHORIZED_CLIENT_ID";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_UNEXPECTED']"
		[global::Android.Runtime.Register ("ERROR_UNEXPECTED")]
		public const string ErrorUnexpected = (string) "com.squareup.pos.ERROR_UNEXPECTED";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_UNSUPPORTED_API_VERSION']"
		[global::Android.Runtime.Register ("ERROR_UNSUPPORTED_API_VERSION")]
		public const string ErrorUnsupportedApiVersion = (string) "com.squareup.pos.UNSUPPORTED_API_VERSION";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_USER_NOT_ACTIVATED']"
		[global::Android.Runtime.Register ("ERROR_USER_NOT_ACTIVATED")]
		public const string ErrorUserNotActivated = (string) "com.squareup.pos.ERROR_USER_NOT_ACTIVATED";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='ERROR_USER_NOT_LOGGED_IN']"
		[global::Android.Runtime.Register ("ERROR_USER_NOT_LOGGED_IN")]
		public const string ErrorUserNotLoggedIn = (string) "com.squareup.pos.ERROR_USER_NOT_LOGGED_IN";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_API_VERSION']"
		[global::Android.Runtime.Register ("EXTRA_API_VERSION")]
		public const string ExtraApiVersion = (string) "com.squareup.pos.API_VERSION";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_AUTO_RETURN_TIMEOUT_MS']"
		[global::Android.Runtime.Register ("EXTRA_AUTO_RETURN_TIMEOUT_MS")]
		public const string ExtraAutoReturnTimeoutMs = (string) "com.squareup.pos.AUTO_RETURN_TIMEOUT_MS";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_CURRENCY_CODE']"
		[global::Android.Runtime.Register ("EXTRA_CURRENCY_CODE")]
		public const string ExtraCurrencyCode = (string) "com.squareup.pos.CURRENCY_CODE";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_CUSTOMER_ID']"
		[global::Android.Runtime.Register ("EXTRA_CUSTOMER_ID")]
		public const string ExtraCustomerId = (string) "com.squareup.pos.CUSTOMER_ID";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_LOCATION_ID']"
		[global::Android.Runtime.Register ("EXTRA_LOCATION_ID")]
		public const string ExtraLocationId = (string) "com.squareup.pos.LOCATION_ID";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_NOTE']"
		[global::Android.Runtime.Register ("EXTRA_NOTE")]
		public const string ExtraNote = (string) "com.squareup.pos.NOTE";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_POINT_OF_SALE_CLIENT_ID']"
		[global::Android.Runtime.Register ("EXTRA_POINT_OF_SALE_CLIENT_ID")]
		public const string ExtraPointOfSaleClientId = (string) "com.squareup.pos.CLIENT_ID";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_REQUEST_METADATA']"
		[global::Android.Runtime.Register ("EXTRA_REQUEST_METADATA")]
		public const string ExtraRequestMetadata = (string) "com.squareup.pos.REQUEST_METADATA";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_SDK_VERSION']"
		[global::Android.Runtime.Register ("EXTRA_SDK_VERSION")]
		public const string ExtraSdkVersion = (string) "com.squareup.pos.SDK_VERSION";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_TENDER_CARD']"
		[global::Android.Runtime.Register ("EXTRA_TENDER_CARD")]
		public const string ExtraTenderCard = (string) "com.squareup.pos.TENDER_CARD";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_TENDER_CARD_ON_FILE']"
		[global::Android.Runtime.Register ("EXTRA_TENDER_CARD_ON_FILE")]
		public const string ExtraTenderCardOnFile = (string) "com.squareup.pos.TENDER_CARD_ON_FILE";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_TENDER_CASH']"
		[global::Android.Runtime.Register ("EXTRA_TENDER_CASH")]
		public const string ExtraTenderCash = (string) "com.squareup.pos.TENDER_CASH";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_TENDER_OTHER']"
		[global::Android.Runtime.Register ("EXTRA_TENDER_OTHER")]
		public const string ExtraTenderOther = (string) "com.squareup.pos.TENDER_OTHER";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_TENDER_TYPES']"
		[global::Android.Runtime.Register ("EXTRA_TENDER_TYPES")]
		public const string ExtraTenderTypes = (string) "com.squareup.pos.TENDER_TYPES";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='EXTRA_TOTAL_AMOUNT']"
		[global::Android.Runtime.Register ("EXTRA_TOTAL_AMOUNT")]
		public const string ExtraTotalAmount = (string) "com.squareup.pos.TOTAL_AMOUNT";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='INTENT_ACTION_CHARGE']"
		[global::Android.Runtime.Register ("INTENT_ACTION_CHARGE")]
		public const string IntentActionCharge = (string) "com.squareup.pos.action.CHARGE";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='NOTE_MAX_LENGTH']"
		[global::Android.Runtime.Register ("NOTE_MAX_LENGTH")]
		public const int NoteMaxLength = (int) 500;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='RESULT_CLIENT_TRANSACTION_ID']"
		[global::Android.Runtime.Register ("RESULT_CLIENT_TRANSACTION_ID")]
		public const string ResultClientTransactionId = (string) "com.squareup.pos.CLIENT_TRANSACTION_ID";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='RESULT_ERROR_CODE']"
		[global::Android.Runtime.Register ("RESULT_ERROR_CODE")]
		public const string ResultErrorCode = (string) "com.squareup.pos.ERROR_CODE";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='RESULT_ERROR_DESCRIPTION']"
		[global::Android.Runtime.Register ("RESULT_ERROR_DESCRIPTION")]
		public const string ResultErrorDescription = (string) "com.squareup.pos.ERROR_DESCRIPTION";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='RESULT_REQUEST_METADATA']"
		[global::Android.Runtime.Register ("RESULT_REQUEST_METADATA")]
		public const string ResultRequestMetadata = (string) "com.squareup.pos.REQUEST_METADATA";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.squareup.sdk.pos']/class[@name='PosApi']/field[@name='RESULT_SERVER_TRANSACTION_ID']"
		[global::Android.Runtime.Register ("RESULT_SERVER_TRANSACTION_ID")]
		public const string ResultServerTransactionId = (string) "com.squareup.pos.SERVER_TRANSACTION_ID";
	}
}
