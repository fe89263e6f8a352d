/*
 * Exposes a Java enum to C# as a sealed class whose instances are thin wrappers over Java objects
 * reached through JNI. Every static property reads one static field of the Java enum on demand. It
 * resolves the Java class through class_ref, looks up and caches that field's JNI ID on first use,
 * fetches the current object reference, and passes it to Java.Lang.Object.GetObject to get a
 * managed wrapper. ValueOf and Values call the enum's static valueOf and values methods the same
 * way, caching method IDs instead of field IDs. No enum data is kept on the managed side: the
 * class handle and the cached IDs in static fields are the only shared state, and each member
 * reads class_ref before any ID lookup.
 */
using Android.Runtime;
using System;

namespace Com.Squareup.Sdk.Pos
{
    /// <summary>
    /// Ties this managed type to the Java class named in the string, written in JNI slash form.
    /// DoNotGenerateAcw = true tells the Android build not to emit a Java callable wrapper for it,
    /// so the existing Java enum is used directly and no Java subclass is created from C#.
    /// </summary>
    [Register("com/squareup/sdk/pos/CurrencyCode", DoNotGenerateAcw = true)]
    public sealed class CurrencyCode : Java.Lang.Enum
    {
		/// <summary>
		/// Holds the JNI reference to the Java class once it has been found; it starts as
		/// IntPtr.Zero and is filled by the FindClass call in class_ref. The new modifier hides the
		/// member of the same name inherited from Java.Lang.Enum, so code in this class reaches
		/// this enum's handle and not the base class's.
		/// </summary>
		internal new static IntPtr java_class_handle;
        /// <summary>
        /// Every field and method lookup in this class goes through this property, so the Java
        /// class is resolved on the first use of any member and the same handle is returned
        /// afterwards.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                // The ref overload searches for the class only while java_class_handle is zero and
                // stores the result there; later calls return the stored handle without searching
                // again.
                return JNIEnv.FindClass ("com/squareup/sdk/pos/CurrencyCode", ref java_class_handle);
            }
        }

		/// <summary>
		/// Inherited Java.Lang.Object members compare the wrapper's runtime type with
		/// ThresholdType. On a match they call the Java method directly on the object; otherwise
		/// they call non-virtually through ThresholdClass. Returning this enum's class here,
		/// together with its type below, sends CurrencyCode wrappers down the direct path, and
		/// because the class is sealed no managed subtype can differ.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Must name this same class so the runtime-type comparison matches for every CurrencyCode
		/// wrapper; pairing it with a different ThresholdClass would route calls through the wrong
		/// Java class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (CurrencyCode); }
		}

		/// <summary>
		/// The only constructor, and it is internal, so callers cannot create constants. Wrappers
		/// come from Java.Lang.Object.GetObject, which uses this (handle, ownership) signature to
		/// wrap a Java reference it was given, and transfer tells the base class how to treat that
		/// incoming reference.
		/// </summary>
		internal CurrencyCode (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{}

		/// <summary>
		/// Cached JNI field ID for the static field AED; IntPtr.Zero means it has not been resolved
		/// yet. A field ID stays valid while its class is loaded, so one lookup serves all later
		/// reads.
		/// </summary>
		internal static IntPtr AED_jfieldId;
		/// <summary>
		/// Names the Java field this property reads. The C# name only changes the case of that name
		/// (AED becomes Aed), and the string here and the one in the lookup must both keep the Java
		/// spelling.
		/// </summary>
		[Register ("AED")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Aed {
			get {
				// On first access the ID is resolved from the field name and a type descriptor
				// meaning an object of this same enum class; if either does not match the Java
				// declaration, the lookup fails.
				if (AED_jfieldId == IntPtr.Zero)
					AED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AED", "Lcom/squareup/sdk/pos/CurrencyCode;");
				// The field is read again on every access instead of caching a managed object, and
				// the handle returned is a JNI local reference.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AED_jfieldId);
				// TransferLocalRef hands that local reference to GetObject, which releases it once
				// the wrapper exists, so the caller must not delete it. For example, reading Aed
				// twice costs one ID lookup and two field reads.
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Works the same way as Aed: the ID is looked up once by the name AFN, and every read then
		/// fetches the Java constant again.
		/// </summary>
		internal static IntPtr AFN_jfieldId;
		[Register ("AFN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Afn {
			get {
				if (AFN_jfieldId == IntPtr.Zero)
					AFN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AFN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AFN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr ALL_jfieldId;
		/// <summary>
		/// All returns the single constant registered as ALL and is not a collection; Values is the
		/// member that returns every constant.
		/// </summary>
		[Register ("ALL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode All {
			get {
				if (ALL_jfieldId == IntPtr.Zero)
					ALL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ALL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ALL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cache for AMD's field ID. The zero check and the assignment are not synchronized, so
		/// concurrent first reads may each run the lookup, and all of them store the ID of the same
		/// field.
		/// </summary>
		internal static IntPtr AMD_jfieldId;
		[Register ("AMD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Amd {
			get {
				if (AMD_jfieldId == IntPtr.Zero)
					AMD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AMD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AMD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for ANG; after the first read, only the field fetch and the wrapping are left.
		/// </summary>
		internal static IntPtr ANG_jfieldId;
		[Register ("ANG")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ang {
			get {
				if (ANG_jfieldId == IntPtr.Zero)
					ANG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANG", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ANG_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr AOA_jfieldId;
		[Register ("AOA")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Aoa {
			get {
				// class_ref is read inside the lookup arguments, so the Java class is resolved
				// before the field ID is requested, even when Aoa is the first member of this
				// class that is touched.
				if (AOA_jfieldId == IntPtr.Zero)
					AOA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AOA", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AOA_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr ARS_jfieldId;
		[Register ("ARS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ars {
			get {
				if (ARS_jfieldId == IntPtr.Zero)
					ARS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ARS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				// Needs both the class handle and the cached ID; ARS is fetched fresh each time,
				// and a Java enum constant is the same object on every read.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ARS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached field ID for AUD; the name given to the lookup must equal the Register name for
		/// the property to read the right constant.
		/// </summary>
		internal static IntPtr AUD_jfieldId;
		[Register ("AUD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Aud {
			get {
				if (AUD_jfieldId == IntPtr.Zero)
					AUD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AUD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AUD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr AWG_jfieldId;
		[Register ("AWG")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Awg {
			get {
				if (AWG_jfieldId == IntPtr.Zero)
					AWG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AWG", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AWG_jfieldId);
				// Ownership of the local reference passes to GetObject here, so an explicit
				// DeleteLocalRef added after this call would release the same reference a second
				// time.
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// AZN follows the same two-step pattern: a one-time ID resolution, then a field read and
		/// wrap on every call.
		/// </summary>
		internal static IntPtr AZN_jfieldId;
		[Register ("AZN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Azn {
			get {
				if (AZN_jfieldId == IntPtr.Zero)
					AZN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "AZN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, AZN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr BAM_jfieldId;
		[Register ("BAM")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bam {
			get {
				if (BAM_jfieldId == IntPtr.Zero)
					BAM_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BAM", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BAM_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BBD; it is the only per-constant state, and it holds a plain ID, not a
		/// reference to the constant.
		/// </summary>
		internal static IntPtr BBD_jfieldId;
		[Register ("BBD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bbd {
			get {
				if (BBD_jfieldId == IntPtr.Zero)
					BBD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BBD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BBD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr BDT_jfieldId;
		[Register ("BDT")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bdt {
			get {
				// The descriptor string names the field's declared type, not a value; every
				// constant in this class uses the same descriptor because each field holds an
				// instance of this enum.
				if (BDT_jfieldId == IntPtr.Zero)
					BDT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BDT", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BDT_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BGN. A zero value forces a fresh lookup, so clearing this field would only
		/// cost one extra lookup on the next read.
		/// </summary>
		internal static IntPtr BGN_jfieldId;
		[Register ("BGN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bgn {
			get {
				if (BGN_jfieldId == IntPtr.Zero)
					BGN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BGN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BGN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr BHD_jfieldId;
		[Register ("BHD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bhd {
			get {
				if (BHD_jfieldId == IntPtr.Zero)
					BHD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BHD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BHD_jfieldId);
				// The wrapper is built from a local reference, which is only valid on the calling
				// thread until released; GetObject gives back a managed object that can outlive
				// it.
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// BIF's cached ID, resolved against class_ref the first time Bif is read.
		/// </summary>
		internal static IntPtr BIF_jfieldId;
		[Register ("BIF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bif {
			get {
				if (BIF_jfieldId == IntPtr.Zero)
					BIF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BIF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BIF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BMD; reading Bmd before any other member also triggers the class lookup
		/// through class_ref.
		/// </summary>
		internal static IntPtr BMD_jfieldId;
		[Register ("BMD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bmd {
			get {
				if (BMD_jfieldId == IntPtr.Zero)
					BMD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BMD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BMD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// BND's field ID, kept for the life of the process once it is found.
		/// </summary>
		internal static IntPtr BND_jfieldId;
		[Register ("BND")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bnd {
			get {
				if (BND_jfieldId == IntPtr.Zero)
					BND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BND", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BND_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr BOB_jfieldId;
		[Register ("BOB")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bob {
			// Bob is a property name like the others, returning the constant registered as BOB;
			// the name carries no other meaning in this class.
			get {
				if (BOB_jfieldId == IntPtr.Zero)
					BOB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOB", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BOB_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BOV; each read still crosses into Java to fetch the field.
		/// </summary>
		internal static IntPtr BOV_jfieldId;
		[Register ("BOV")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bov {
			get {
				if (BOV_jfieldId == IntPtr.Zero)
					BOV_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BOV", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BOV_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BRL, following the same zero-means-unresolved rule as every other field ID
		/// here.
		/// </summary>
		internal static IntPtr BRL_jfieldId;
		[Register ("BRL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Brl {
			get {
				if (BRL_jfieldId == IntPtr.Zero)
					BRL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BRL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BRL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr BSD_jfieldId;
		[Register ("BSD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bsd {
			get {
				if (BSD_jfieldId == IntPtr.Zero)
					BSD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BSD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				// The class handle passed here is the same global handle used for the lookup, so
				// the field ID and the class always refer to one loaded class.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BSD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BTN; it is separate from every other constant's ID, so each property
		/// resolves its own field the first time it is read.
		/// </summary>
		internal static IntPtr BTN_jfieldId;
		[Register ("BTN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Btn {
			get {
				if (BTN_jfieldId == IntPtr.Zero)
					BTN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BTN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BTN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// BWP's cached field ID, looked up under the exact upper-case Java name.
		/// </summary>
		internal static IntPtr BWP_jfieldId;
		[Register ("BWP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bwp {
			get {
				if (BWP_jfieldId == IntPtr.Zero)
					BWP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BWP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BWP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BYR; the lookup string and the Register name must stay identical if either
		/// is edited.
		/// </summary>
		internal static IntPtr BYR_jfieldId;
		[Register ("BYR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Byr {
			get {
				if (BYR_jfieldId == IntPtr.Zero)
					BYR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BYR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BYR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for BZD, set once and only read after that.
		/// </summary>
		internal static IntPtr BZD_jfieldId;
		[Register ("BZD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Bzd {
			get {
				if (BZD_jfieldId == IntPtr.Zero)
					BZD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "BZD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, BZD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CAD; the property Cad is only a read path to the Java static field of that
		/// name.
		/// </summary>
		internal static IntPtr CAD_jfieldId;
		[Register ("CAD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cad {
			get {
				if (CAD_jfieldId == IntPtr.Zero)
					CAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CAD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// CDF's cached field ID, resolved lazily so that constants which are never used are never
		/// looked up.
		/// </summary>
		internal static IntPtr CDF_jfieldId;
		[Register ("CDF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cdf {
			get {
				if (CDF_jfieldId == IntPtr.Zero)
					CDF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CDF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CDF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CHE; Che and Chf are separate fields with separate IDs even though their
		/// names differ by one letter.
		/// </summary>
		internal static IntPtr CHE_jfieldId;
		[Register ("CHE")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Che {
			get {
				if (CHE_jfieldId == IntPtr.Zero)
					CHE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CHE", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CHE_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CHF, used with class_ref on every read of Chf.
		/// </summary>
		internal static IntPtr CHF_jfieldId;
		[Register ("CHF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Chf {
			get {
				if (CHF_jfieldId == IntPtr.Zero)
					CHF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CHF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CHF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CHW; like the others it is internal, so code in the same assembly could
		/// reset it to force a new lookup.
		/// </summary>
		internal static IntPtr CHW_jfieldId;
		[Register ("CHW")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Chw {
			get {
				if (CHW_jfieldId == IntPtr.Zero)
					CHW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CHW", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CHW_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CLF, resolved from the name and the shared enum descriptor.
		/// </summary>
		internal static IntPtr CLF_jfieldId;
		[Register ("CLF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Clf {
			get {
				if (CLF_jfieldId == IntPtr.Zero)
					CLF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CLF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CLF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// CLP's field ID; after resolution each read of Clp costs one JNI field fetch and one
		/// wrapper lookup.
		/// </summary>
		internal static IntPtr CLP_jfieldId;
		[Register ("CLP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Clp {
			get {
				if (CLP_jfieldId == IntPtr.Zero)
					CLP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CLP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CLP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CNY, zero until Cny is first read.
		/// </summary>
		internal static IntPtr CNY_jfieldId;
		[Register ("CNY")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cny {
			get {
				if (CNY_jfieldId == IntPtr.Zero)
					CNY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CNY", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CNY_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for COP; the pattern is the same as for every other constant, so a change to
		/// the wrapping step has to be applied to each property.
		/// </summary>
		internal static IntPtr COP_jfieldId;
		[Register ("COP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cop {
			get {
				if (COP_jfieldId == IntPtr.Zero)
					COP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, COP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for COU, separate from COP's even though the names share a prefix.
		/// </summary>
		internal static IntPtr COU_jfieldId;
		[Register ("COU")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cou {
			get {
				if (COU_jfieldId == IntPtr.Zero)
					COU_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "COU", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, COU_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CRC; the property reads the enum constant and does not compute anything
		/// from the name.
		/// </summary>
		internal static IntPtr CRC_jfieldId;
		[Register ("CRC")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Crc {
			get {
				if (CRC_jfieldId == IntPtr.Zero)
					CRC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CRC", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CRC_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CUC, filled the first time Cuc runs.
		/// </summary>
		internal static IntPtr CUC_jfieldId;
		[Register ("CUC")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cuc {
			get {
				if (CUC_jfieldId == IntPtr.Zero)
					CUC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUC", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CUC_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr CUP_jfieldId;
		[Register ("CUP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cup {
			get {
				if (CUP_jfieldId == IntPtr.Zero)
					CUP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CUP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CUP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CVE; failing to resolve it would surface on the first read of Cve, not
		/// when the class loads.
		/// </summary>
		internal static IntPtr CVE_jfieldId;
		[Register ("CVE")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Cve {
			get {
				if (CVE_jfieldId == IntPtr.Zero)
					CVE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CVE", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CVE_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for CZK, set from the lookup and reused afterwards.
		/// </summary>
		internal static IntPtr CZK_jfieldId;
		[Register ("CZK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Czk {
			get {
				if (CZK_jfieldId == IntPtr.Zero)
					CZK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CZK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CZK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// DJF's cached ID; the check against IntPtr.Zero is the only guard before the lookup.
		/// </summary>
		internal static IntPtr DJF_jfieldId;
		[Register ("DJF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Djf {
			get {
				if (DJF_jfieldId == IntPtr.Zero)
					DJF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DJF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DJF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for DKK; reads of Dkk after the first skip straight to the field fetch.
		/// </summary>
		internal static IntPtr DKK_jfieldId;
		[Register ("DKK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Dkk {
			get {
				if (DKK_jfieldId == IntPtr.Zero)
					DKK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DKK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DKK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for DOP, resolved against this enum's class and not any base class.
		/// </summary>
		internal static IntPtr DOP_jfieldId;
		[Register ("DOP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Dop {
			get {
				if (DOP_jfieldId == IntPtr.Zero)
					DOP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DOP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DOP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for DZD, holding only the ID and never the constant itself.
		/// </summary>
		internal static IntPtr DZD_jfieldId;
		[Register ("DZD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Dzd {
			get {
				if (DZD_jfieldId == IntPtr.Zero)
					DZD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DZD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DZD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for EGP; it works the same way as every other constant field here.
		/// </summary>
		internal static IntPtr EGP_jfieldId;
		[Register ("EGP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Egp {
			get {
				if (EGP_jfieldId == IntPtr.Zero)
					EGP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EGP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EGP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// ERN's cached ID, resolved the first time Ern is read.
		/// </summary>
		internal static IntPtr ERN_jfieldId;
		[Register ("ERN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ern {
			get {
				if (ERN_jfieldId == IntPtr.Zero)
					ERN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ERN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ERN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for ETB, with the same lazy rule as the rest.
		/// </summary>
		internal static IntPtr ETB_jfieldId;
		[Register ("ETB")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Etb {
			get {
				if (ETB_jfieldId == IntPtr.Zero)
					ETB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ETB", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ETB_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for EUR; because the object is fetched on each read, no stale managed copy of
		/// the constant is kept here.
		/// </summary>
		internal static IntPtr EUR_jfieldId;
		[Register ("EUR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Eur {
			get {
				if (EUR_jfieldId == IntPtr.Zero)
					EUR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "EUR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, EUR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for FJD, set once from the name lookup.
		/// </summary>
		internal static IntPtr FJD_jfieldId;
		[Register ("FJD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Fjd {
			get {
				if (FJD_jfieldId == IntPtr.Zero)
					FJD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FJD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FJD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for FKP, zero until the first use.
		/// </summary>
		internal static IntPtr FKP_jfieldId;
		[Register ("FKP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Fkp {
			get {
				if (FKP_jfieldId == IntPtr.Zero)
					FKP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FKP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FKP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GBP; the property returns whatever object the Java field currently holds.
		/// </summary>
		internal static IntPtr GBP_jfieldId;
		[Register ("GBP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Gbp {
			get {
				if (GBP_jfieldId == IntPtr.Zero)
					GBP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GBP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GBP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GEL, resolved from the exact upper-case field name.
		/// </summary>
		internal static IntPtr GEL_jfieldId;
		[Register ("GEL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Gel {
			get {
				if (GEL_jfieldId == IntPtr.Zero)
					GEL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GEL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GEL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GHS, kept alongside the other per-constant IDs.
		/// </summary>
		internal static IntPtr GHS_jfieldId;
		[Register ("GHS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ghs {
			get {
				if (GHS_jfieldId == IntPtr.Zero)
					GHS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GHS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GHS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GIP; any read of Gip goes through class_ref, which also resolves the class
		/// if needed.
		/// </summary>
		internal static IntPtr GIP_jfieldId;
		[Register ("GIP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Gip {
			get {
				if (GIP_jfieldId == IntPtr.Zero)
					GIP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GIP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GIP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GMD; resolution happens inside the getter, so a failure shows up at the
		/// call site.
		/// </summary>
		internal static IntPtr GMD_jfieldId;
		[Register ("GMD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Gmd {
			get {
				if (GMD_jfieldId == IntPtr.Zero)
					GMD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GMD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GMD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GNF, looked up on the first read.
		/// </summary>
		internal static IntPtr GNF_jfieldId;
		[Register ("GNF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Gnf {
			get {
				if (GNF_jfieldId == IntPtr.Zero)
					GNF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GNF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GNF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GTQ, zero until resolved.
		/// </summary>
		internal static IntPtr GTQ_jfieldId;
		[Register ("GTQ")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Gtq {
			get {
				if (GTQ_jfieldId == IntPtr.Zero)
					GTQ_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GTQ", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GTQ_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for GYD; it does not depend on any other constant's ID.
		/// </summary>
		internal static IntPtr GYD_jfieldId;
		[Register ("GYD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Gyd {
			get {
				if (GYD_jfieldId == IntPtr.Zero)
					GYD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "GYD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, GYD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for HKD, resolved once and then reused.
		/// </summary>
		internal static IntPtr HKD_jfieldId;
		[Register ("HKD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Hkd {
			get {
				if (HKD_jfieldId == IntPtr.Zero)
					HKD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HKD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HKD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for HNL, filled on the first read of Hnl.
		/// </summary>
		internal static IntPtr HNL_jfieldId;
		[Register ("HNL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Hnl {
			get {
				if (HNL_jfieldId == IntPtr.Zero)
					HNL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HNL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HNL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for HRK; the Register name and the lookup name both use HRK.
		/// </summary>
		internal static IntPtr HRK_jfieldId;
		[Register ("HRK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Hrk {
			get {
				if (HRK_jfieldId == IntPtr.Zero)
					HRK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HRK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HRK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for HTG, resolved lazily like every other constant.
		/// </summary>
		internal static IntPtr HTG_jfieldId;
		[Register ("HTG")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Htg {
			get {
				if (HTG_jfieldId == IntPtr.Zero)
					HTG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HTG", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HTG_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for HUF, kept for later field reads.
		/// </summary>
		internal static IntPtr HUF_jfieldId;
		[Register ("HUF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Huf {
			get {
				if (HUF_jfieldId == IntPtr.Zero)
					HUF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HUF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, HUF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for IDR; the getter wraps the Java object and does not copy any value out of
		/// it.
		/// </summary>
		internal static IntPtr IDR_jfieldId;
		[Register ("IDR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Idr {
			get {
				if (IDR_jfieldId == IntPtr.Zero)
					IDR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IDR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IDR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for ILS, zero until Ils is first accessed.
		/// </summary>
		internal static IntPtr ILS_jfieldId;
		[Register ("ILS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ils {
			get {
				if (ILS_jfieldId == IntPtr.Zero)
					ILS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ILS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ILS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for INR, resolved against class_ref.
		/// </summary>
		internal static IntPtr INR_jfieldId;
		[Register ("INR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Inr {
			get {
				if (INR_jfieldId == IntPtr.Zero)
					INR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, INR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for IQD; it is reused on every read after the first.
		/// </summary>
		internal static IntPtr IQD_jfieldId;
		[Register ("IQD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Iqd {
			get {
				if (IQD_jfieldId == IntPtr.Zero)
					IQD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IQD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IQD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for IRR, using the shared enum type descriptor.
		/// </summary>
		internal static IntPtr IRR_jfieldId;
		[Register ("IRR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Irr {
			get {
				if (IRR_jfieldId == IntPtr.Zero)
					IRR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "IRR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, IRR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for ISK, looked up the first time Isk is read.
		/// </summary>
		internal static IntPtr ISK_jfieldId;
		[Register ("ISK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Isk {
			get {
				if (ISK_jfieldId == IntPtr.Zero)
					ISK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ISK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ISK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for JMD; only this ID is cached, not the wrapper.
		/// </summary>
		internal static IntPtr JMD_jfieldId;
		[Register ("JMD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Jmd {
			get {
				if (JMD_jfieldId == IntPtr.Zero)
					JMD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JMD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, JMD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for JOD, set by the first successful lookup.
		/// </summary>
		internal static IntPtr JOD_jfieldId;
		[Register ("JOD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Jod {
			get {
				if (JOD_jfieldId == IntPtr.Zero)
					JOD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JOD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, JOD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for JPY; each read returns a wrapper over the same Java constant.
		/// </summary>
		internal static IntPtr JPY_jfieldId;
		[Register ("JPY")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Jpy {
			get {
				if (JPY_jfieldId == IntPtr.Zero)
					JPY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "JPY", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, JPY_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KES, resolved on demand.
		/// </summary>
		internal static IntPtr KES_jfieldId;
		[Register ("KES")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Kes {
			get {
				if (KES_jfieldId == IntPtr.Zero)
					KES_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KES", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KES_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KGS, zero until first use.
		/// </summary>
		internal static IntPtr KGS_jfieldId;
		[Register ("KGS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Kgs {
			get {
				if (KGS_jfieldId == IntPtr.Zero)
					KGS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KGS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KGS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KHR, following the shared caching rule.
		/// </summary>
		internal static IntPtr KHR_jfieldId;
		[Register ("KHR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Khr {
			get {
				if (KHR_jfieldId == IntPtr.Zero)
					KHR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KHR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KHR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KMF, resolved by name and descriptor.
		/// </summary>
		internal static IntPtr KMF_jfieldId;
		[Register ("KMF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Kmf {
			get {
				if (KMF_jfieldId == IntPtr.Zero)
					KMF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KMF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KMF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KPW; Kpw and Krw use separate IDs.
		/// </summary>
		internal static IntPtr KPW_jfieldId;
		[Register ("KPW")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Kpw {
			get {
				if (KPW_jfieldId == IntPtr.Zero)
					KPW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KPW", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KPW_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KRW, filled on the first read of Krw.
		/// </summary>
		internal static IntPtr KRW_jfieldId;
		[Register ("KRW")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Krw {
			get {
				if (KRW_jfieldId == IntPtr.Zero)
					KRW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KRW", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KRW_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KWD, reused after the first lookup.
		/// </summary>
		internal static IntPtr KWD_jfieldId;
		[Register ("KWD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Kwd {
			get {
				if (KWD_jfieldId == IntPtr.Zero)
					KWD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KWD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KWD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KYD, resolved from this enum's class.
		/// </summary>
		internal static IntPtr KYD_jfieldId;
		[Register ("KYD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Kyd {
			get {
				if (KYD_jfieldId == IntPtr.Zero)
					KYD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KYD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KYD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for KZT, zero until resolved.
		/// </summary>
		internal static IntPtr KZT_jfieldId;
		[Register ("KZT")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Kzt {
			get {
				if (KZT_jfieldId == IntPtr.Zero)
					KZT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "KZT", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, KZT_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LAK, set the first time Lak runs.
		/// </summary>
		internal static IntPtr LAK_jfieldId;
		[Register ("LAK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Lak {
			get {
				if (LAK_jfieldId == IntPtr.Zero)
					LAK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LAK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LAK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LBP; it holds no reference that needs releasing.
		/// </summary>
		internal static IntPtr LBP_jfieldId;
		[Register ("LBP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Lbp {
			get {
				if (LBP_jfieldId == IntPtr.Zero)
					LBP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LBP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LBP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LKR, resolved lazily.
		/// </summary>
		internal static IntPtr LKR_jfieldId;
		[Register ("LKR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Lkr {
			get {
				if (LKR_jfieldId == IntPtr.Zero)
					LKR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LKR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LKR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LRD, looked up by its exact Java name.
		/// </summary>
		internal static IntPtr LRD_jfieldId;
		[Register ("LRD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Lrd {
			get {
				if (LRD_jfieldId == IntPtr.Zero)
					LRD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LRD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LRD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LSL, reused on every later read.
		/// </summary>
		internal static IntPtr LSL_jfieldId;
		[Register ("LSL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Lsl {
			get {
				if (LSL_jfieldId == IntPtr.Zero)
					LSL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LSL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LSL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LTL; it is resolved only if Ltl is ever read.
		/// </summary>
		internal static IntPtr LTL_jfieldId;
		[Register ("LTL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ltl {
			get {
				if (LTL_jfieldId == IntPtr.Zero)
					LTL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LTL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LTL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LVL, zero until first use.
		/// </summary>
		internal static IntPtr LVL_jfieldId;
		[Register ("LVL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Lvl {
			get {
				if (LVL_jfieldId == IntPtr.Zero)
					LVL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LVL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LVL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for LYD, resolved against class_ref.
		/// </summary>
		internal static IntPtr LYD_jfieldId;
		[Register ("LYD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Lyd {
			get {
				if (LYD_jfieldId == IntPtr.Zero)
					LYD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LYD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, LYD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MAD, filled on the first read.
		/// </summary>
		internal static IntPtr MAD_jfieldId;
		[Register ("MAD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mad {
			get {
				if (MAD_jfieldId == IntPtr.Zero)
					MAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MAD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MAD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MDL, using the shared enum descriptor.
		/// </summary>
		internal static IntPtr MDL_jfieldId;
		[Register ("MDL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mdl {
			get {
				if (MDL_jfieldId == IntPtr.Zero)
					MDL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MDL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MDL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MGA, kept for later reads.
		/// </summary>
		internal static IntPtr MGA_jfieldId;
		[Register ("MGA")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mga {
			get {
				if (MGA_jfieldId == IntPtr.Zero)
					MGA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MGA", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MGA_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MKD, resolved once.
		/// </summary>
		internal static IntPtr MKD_jfieldId;
		[Register ("MKD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mkd {
			get {
				if (MKD_jfieldId == IntPtr.Zero)
					MKD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MKD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MKD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MMK, zero until Mmk is accessed.
		/// </summary>
		internal static IntPtr MMK_jfieldId;
		[Register ("MMK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mmk {
			get {
				if (MMK_jfieldId == IntPtr.Zero)
					MMK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MMK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MMK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MNT, looked up lazily.
		/// </summary>
		internal static IntPtr MNT_jfieldId;
		[Register ("MNT")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mnt {
			get {
				if (MNT_jfieldId == IntPtr.Zero)
					MNT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MNT", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MNT_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MOP, set by the first lookup.
		/// </summary>
		internal static IntPtr MOP_jfieldId;
		[Register ("MOP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mop {
			get {
				if (MOP_jfieldId == IntPtr.Zero)
					MOP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MOP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MOP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MRO, resolved on demand.
		/// </summary>
		internal static IntPtr MRO_jfieldId;
		[Register ("MRO")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mro {
			get {
				if (MRO_jfieldId == IntPtr.Zero)
					MRO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MRO", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MRO_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MUR, reused after resolution.
		/// </summary>
		internal static IntPtr MUR_jfieldId;
		[Register ("MUR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mur {
			get {
				if (MUR_jfieldId == IntPtr.Zero)
					MUR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MUR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MUR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MVR, filled the first time Mvr runs.
		/// </summary>
		internal static IntPtr MVR_jfieldId;
		[Register ("MVR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mvr {
			get {
				if (MVR_jfieldId == IntPtr.Zero)
					MVR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MVR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MVR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MWK, zero until resolved.
		/// </summary>
		internal static IntPtr MWK_jfieldId;
		[Register ("MWK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mwk {
			get {
				if (MWK_jfieldId == IntPtr.Zero)
					MWK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MWK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MWK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MXN; Mxn and Mxv are separate fields with their own IDs.
		/// </summary>
		internal static IntPtr MXN_jfieldId;
		[Register ("MXN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mxn {
			get {
				if (MXN_jfieldId == IntPtr.Zero)
					MXN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MXN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MXN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MXV, resolved from its own field name.
		/// </summary>
		internal static IntPtr MXV_jfieldId;
		[Register ("MXV")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mxv {
			get {
				if (MXV_jfieldId == IntPtr.Zero)
					MXV_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MXV", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MXV_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MYR, looked up on the first read.
		/// </summary>
		internal static IntPtr MYR_jfieldId;
		[Register ("MYR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Myr {
			get {
				if (MYR_jfieldId == IntPtr.Zero)
					MYR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MYR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MYR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for MZN, using the shared descriptor.
		/// </summary>
		internal static IntPtr MZN_jfieldId;
		[Register ("MZN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Mzn {
			get {
				if (MZN_jfieldId == IntPtr.Zero)
					MZN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MZN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, MZN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for NAD, resolved once and reused.
		/// </summary>
		internal static IntPtr NAD_jfieldId;
		[Register ("NAD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Nad {
			get {
				if (NAD_jfieldId == IntPtr.Zero)
					NAD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NAD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NAD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for NGN, zero until first use.
		/// </summary>
		internal static IntPtr NGN_jfieldId;
		[Register ("NGN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ngn {
			get {
				if (NGN_jfieldId == IntPtr.Zero)
					NGN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NGN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NGN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for NIO, filled on the first read of Nio.
		/// </summary>
		internal static IntPtr NIO_jfieldId;
		[Register ("NIO")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Nio {
			get {
				if (NIO_jfieldId == IntPtr.Zero)
					NIO_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NIO", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NIO_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for NOK, resolved against this enum's class.
		/// </summary>
		internal static IntPtr NOK_jfieldId;
		[Register ("NOK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Nok {
			get {
				if (NOK_jfieldId == IntPtr.Zero)
					NOK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NOK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NOK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for NPR, kept for later field reads.
		/// </summary>
		internal static IntPtr NPR_jfieldId;
		[Register ("NPR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Npr {
			get {
				if (NPR_jfieldId == IntPtr.Zero)
					NPR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NPR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NPR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for NZD, looked up lazily.
		/// </summary>
		internal static IntPtr NZD_jfieldId;
		[Register ("NZD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Nzd {
			get {
				if (NZD_jfieldId == IntPtr.Zero)
					NZD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NZD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NZD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for OMR, resolved by exact name.
		/// </summary>
		internal static IntPtr OMR_jfieldId;
		[Register ("OMR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Omr {
			get {
				if (OMR_jfieldId == IntPtr.Zero)
					OMR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OMR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, OMR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for PAB, zero until resolved.
		/// </summary>
		internal static IntPtr PAB_jfieldId;
		[Register ("PAB")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Pab {
			get {
				if (PAB_jfieldId == IntPtr.Zero)
					PAB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PAB", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PAB_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr PEN_jfieldId;
		[Register ("PEN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Pen {
			get {
				if (PEN_jfieldId == IntPtr.Zero)
					PEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PEN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PEN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for PGK, filled the first time Pgk runs.
		/// </summary>
		internal static IntPtr PGK_jfieldId;
		[Register ("PGK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Pgk {
			get {
				if (PGK_jfieldId == IntPtr.Zero)
					PGK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PGK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PGK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr PHP_jfieldId;
		[Register ("PHP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Php {
			get {
				if (PHP_jfieldId == IntPtr.Zero)
					PHP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PHP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PHP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for PKR, resolved on demand.
		/// </summary>
		internal static IntPtr PKR_jfieldId;
		[Register ("PKR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Pkr {
			get {
				if (PKR_jfieldId == IntPtr.Zero)
					PKR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PKR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PKR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for PLN, reused after the first lookup.
		/// </summary>
		internal static IntPtr PLN_jfieldId;
		[Register ("PLN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Pln {
			get {
				if (PLN_jfieldId == IntPtr.Zero)
					PLN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PLN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PLN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for PYG, using the shared enum descriptor.
		/// </summary>
		internal static IntPtr PYG_jfieldId;
		[Register ("PYG")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Pyg {
			get {
				if (PYG_jfieldId == IntPtr.Zero)
					PYG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PYG", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PYG_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for QAR, zero until Qar is first accessed.
		/// </summary>
		internal static IntPtr QAR_jfieldId;
		[Register ("QAR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Qar {
			get {
				if (QAR_jfieldId == IntPtr.Zero)
					QAR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "QAR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, QAR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for RON, looked up by name.
		/// </summary>
		internal static IntPtr RON_jfieldId;
		[Register ("RON")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ron {
			get {
				if (RON_jfieldId == IntPtr.Zero)
					RON_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RON", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RON_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for RSD, resolved once.
		/// </summary>
		internal static IntPtr RSD_jfieldId;
		[Register ("RSD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Rsd {
			get {
				if (RSD_jfieldId == IntPtr.Zero)
					RSD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RSD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RSD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for RUB, kept for later reads.
		/// </summary>
		internal static IntPtr RUB_jfieldId;
		[Register ("RUB")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Rub {
			get {
				if (RUB_jfieldId == IntPtr.Zero)
					RUB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RUB", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RUB_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for RWF, filled on the first read.
		/// </summary>
		internal static IntPtr RWF_jfieldId;
		[Register ("RWF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Rwf {
			get {
				if (RWF_jfieldId == IntPtr.Zero)
					RWF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RWF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RWF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SAR, resolved against class_ref.
		/// </summary>
		internal static IntPtr SAR_jfieldId;
		[Register ("SAR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Sar {
			get {
				if (SAR_jfieldId == IntPtr.Zero)
					SAR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SAR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SAR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SBD, zero until resolved.
		/// </summary>
		internal static IntPtr SBD_jfieldId;
		[Register ("SBD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Sbd {
			get {
				if (SBD_jfieldId == IntPtr.Zero)
					SBD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SBD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SBD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SCR, looked up lazily.
		/// </summary>
		internal static IntPtr SCR_jfieldId;
		[Register ("SCR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Scr {
			get {
				if (SCR_jfieldId == IntPtr.Zero)
					SCR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SCR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SDG, reused after resolution.
		/// </summary>
		internal static IntPtr SDG_jfieldId;
		[Register ("SDG")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Sdg {
			get {
				if (SDG_jfieldId == IntPtr.Zero)
					SDG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SDG", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SDG_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SEK, set by the first lookup.
		/// </summary>
		internal static IntPtr SEK_jfieldId;
		[Register ("SEK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Sek {
			get {
				if (SEK_jfieldId == IntPtr.Zero)
					SEK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SEK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SEK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SGD, resolved on demand.
		/// </summary>
		internal static IntPtr SGD_jfieldId;
		[Register ("SGD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Sgd {
			get {
				if (SGD_jfieldId == IntPtr.Zero)
					SGD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SGD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SGD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SHP, using its exact Java name.
		/// </summary>
		internal static IntPtr SHP_jfieldId;
		[Register ("SHP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Shp {
			get {
				if (SHP_jfieldId == IntPtr.Zero)
					SHP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SHP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SHP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SLL, zero until first use.
		/// </summary>
		internal static IntPtr SLL_jfieldId;
		[Register ("SLL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Sll {
			get {
				if (SLL_jfieldId == IntPtr.Zero)
					SLL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SLL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SLL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SOS, filled the first time Sos runs.
		/// </summary>
		internal static IntPtr SOS_jfieldId;
		[Register ("SOS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Sos {
			get {
				if (SOS_jfieldId == IntPtr.Zero)
					SOS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SOS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SOS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SRD, resolved once.
		/// </summary>
		internal static IntPtr SRD_jfieldId;
		[Register ("SRD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Srd {
			get {
				if (SRD_jfieldId == IntPtr.Zero)
					SRD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SRD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SRD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SSP, looked up on the first read.
		/// </summary>
		internal static IntPtr SSP_jfieldId;
		[Register ("SSP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ssp {
			get {
				if (SSP_jfieldId == IntPtr.Zero)
					SSP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SSP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SSP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for STD; the property Std is only a read path to that Java field.
		/// </summary>
		internal static IntPtr STD_jfieldId;
		[Register ("STD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Std {
			get {
				if (STD_jfieldId == IntPtr.Zero)
					STD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, STD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SVC, reused on later reads.
		/// </summary>
		internal static IntPtr SVC_jfieldId;
		[Register ("SVC")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Svc {
			get {
				if (SVC_jfieldId == IntPtr.Zero)
					SVC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SVC", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SVC_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SYP, zero until resolved.
		/// </summary>
		internal static IntPtr SYP_jfieldId;
		[Register ("SYP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Syp {
			get {
				if (SYP_jfieldId == IntPtr.Zero)
					SYP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SYP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SYP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for SZL, resolved against this enum's class.
		/// </summary>
		internal static IntPtr SZL_jfieldId;
		[Register ("SZL")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Szl {
			get {
				if (SZL_jfieldId == IntPtr.Zero)
					SZL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SZL", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SZL_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for THB, filled on the first read.
		/// </summary>
		internal static IntPtr THB_jfieldId;
		[Register ("THB")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Thb {
			get {
				if (THB_jfieldId == IntPtr.Zero)
					THB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "THB", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, THB_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for TJS, looked up lazily.
		/// </summary>
		internal static IntPtr TJS_jfieldId;
		[Register ("TJS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Tjs {
			get {
				if (TJS_jfieldId == IntPtr.Zero)
					TJS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TJS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TJS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for TMT, kept after the first lookup.
		/// </summary>
		internal static IntPtr TMT_jfieldId;
		[Register ("TMT")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Tmt {
			get {
				if (TMT_jfieldId == IntPtr.Zero)
					TMT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TMT", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TMT_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for TND, resolved by name and descriptor.
		/// </summary>
		internal static IntPtr TND_jfieldId;
		[Register ("TND")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Tnd {
			get {
				if (TND_jfieldId == IntPtr.Zero)
					TND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TND", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TND_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr TOP_jfieldId;
		[Register ("TOP")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Top {
			get {
				if (TOP_jfieldId == IntPtr.Zero)
					TOP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TOP", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TOP_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr TRY_jfieldId;
		[Register ("TRY")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Try {
			get {
				if (TRY_jfieldId == IntPtr.Zero)
					TRY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRY", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TRY_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for TTD, zero until first use.
		/// </summary>
		internal static IntPtr TTD_jfieldId;
		[Register ("TTD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ttd {
			get {
				if (TTD_jfieldId == IntPtr.Zero)
					TTD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TTD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TTD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for TWD, resolved once and reused.
		/// </summary>
		internal static IntPtr TWD_jfieldId;
		[Register ("TWD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Twd {
			get {
				if (TWD_jfieldId == IntPtr.Zero)
					TWD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TWD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TWD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for TZS, filled the first time Tzs runs.
		/// </summary>
		internal static IntPtr TZS_jfieldId;
		[Register ("TZS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Tzs {
			get {
				if (TZS_jfieldId == IntPtr.Zero)
					TZS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TZS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TZS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for UAH, looked up on demand.
		/// </summary>
		internal static IntPtr UAH_jfieldId;
		[Register ("UAH")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Uah {
			get {
				if (UAH_jfieldId == IntPtr.Zero)
					UAH_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UAH", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UAH_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for UGX, resolved against class_ref.
		/// </summary>
		internal static IntPtr UGX_jfieldId;
		[Register ("UGX")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Ugx {
			get {
				if (UGX_jfieldId == IntPtr.Zero)
					UGX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UGX", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UGX_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for USD. ValueOf("USD") reaches the same Java constant by a different route, a
		/// method call instead of a field read.
		/// </summary>
		internal static IntPtr USD_jfieldId;
		[Register ("USD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Usd {
			get {
				if (USD_jfieldId == IntPtr.Zero)
					USD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for USN; Usd, Usn and Uss each resolve their own field.
		/// </summary>
		internal static IntPtr USN_jfieldId;
		[Register ("USN")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Usn {
			get {
				if (USN_jfieldId == IntPtr.Zero)
					USN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USN", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USN_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for USS, zero until resolved.
		/// </summary>
		internal static IntPtr USS_jfieldId;
		[Register ("USS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Uss {
			get {
				if (USS_jfieldId == IntPtr.Zero)
					USS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "USS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, USS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for UYI; Uyi and Uyu are separate constants with separate IDs.
		/// </summary>
		internal static IntPtr UYI_jfieldId;
		[Register ("UYI")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Uyi {
			get {
				if (UYI_jfieldId == IntPtr.Zero)
					UYI_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UYI", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UYI_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for UYU, resolved from its own name.
		/// </summary>
		internal static IntPtr UYU_jfieldId;
		[Register ("UYU")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Uyu {
			get {
				if (UYU_jfieldId == IntPtr.Zero)
					UYU_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UYU", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UYU_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for UZS, kept for later reads.
		/// </summary>
		internal static IntPtr UZS_jfieldId;
		[Register ("UZS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Uzs {
			get {
				if (UZS_jfieldId == IntPtr.Zero)
					UZS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UZS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UZS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for VEF, looked up lazily.
		/// </summary>
		internal static IntPtr VEF_jfieldId;
		[Register ("VEF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Vef {
			get {
				if (VEF_jfieldId == IntPtr.Zero)
					VEF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VEF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, VEF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for VND, filled on the first read.
		/// </summary>
		internal static IntPtr VND_jfieldId;
		[Register ("VND")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Vnd {
			get {
				if (VND_jfieldId == IntPtr.Zero)
					VND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VND", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, VND_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for VUV, reused after resolution.
		/// </summary>
		internal static IntPtr VUV_jfieldId;
		[Register ("VUV")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Vuv {
			get {
				if (VUV_jfieldId == IntPtr.Zero)
					VUV_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "VUV", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, VUV_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for WST, zero until first use.
		/// </summary>
		internal static IntPtr WST_jfieldId;
		[Register ("WST")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Wst {
			get {
				if (WST_jfieldId == IntPtr.Zero)
					WST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WST", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, WST_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XAF; the X-prefixed properties follow the same pattern as the others.
		/// </summary>
		internal static IntPtr XAF_jfieldId;
		[Register ("XAF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xaf {
			get {
				if (XAF_jfieldId == IntPtr.Zero)
					XAF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XAF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XAF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XAG, resolved by exact name.
		/// </summary>
		internal static IntPtr XAG_jfieldId;
		[Register ("XAG")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xag {
			get {
				if (XAG_jfieldId == IntPtr.Zero)
					XAG_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XAG", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XAG_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XAU, looked up on demand.
		/// </summary>
		internal static IntPtr XAU_jfieldId;
		[Register ("XAU")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xau {
			get {
				if (XAU_jfieldId == IntPtr.Zero)
					XAU_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XAU", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XAU_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XBA; Xba, Xbb, Xbc and Xbd each cache their own ID.
		/// </summary>
		internal static IntPtr XBA_jfieldId;
		[Register ("XBA")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xba {
			get {
				if (XBA_jfieldId == IntPtr.Zero)
					XBA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XBA", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XBA_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XBB, zero until resolved.
		/// </summary>
		internal static IntPtr XBB_jfieldId;
		[Register ("XBB")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xbb {
			get {
				if (XBB_jfieldId == IntPtr.Zero)
					XBB_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XBB", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XBB_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XBC, filled the first time Xbc runs.
		/// </summary>
		internal static IntPtr XBC_jfieldId;
		[Register ("XBC")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xbc {
			get {
				if (XBC_jfieldId == IntPtr.Zero)
					XBC_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XBC", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XBC_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XBD, resolved against class_ref.
		/// </summary>
		internal static IntPtr XBD_jfieldId;
		[Register ("XBD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xbd {
			get {
				if (XBD_jfieldId == IntPtr.Zero)
					XBD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XBD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XBD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XCD, reused on later reads.
		/// </summary>
		internal static IntPtr XCD_jfieldId;
		[Register ("XCD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xcd {
			get {
				if (XCD_jfieldId == IntPtr.Zero)
					XCD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XCD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XCD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XDR, looked up lazily.
		/// </summary>
		internal static IntPtr XDR_jfieldId;
		[Register ("XDR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xdr {
			get {
				if (XDR_jfieldId == IntPtr.Zero)
					XDR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XDR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XDR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XOF, resolved once.
		/// </summary>
		internal static IntPtr XOF_jfieldId;
		[Register ("XOF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xof {
			get {
				if (XOF_jfieldId == IntPtr.Zero)
					XOF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XOF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XOF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XPD, kept after the first lookup.
		/// </summary>
		internal static IntPtr XPD_jfieldId;
		[Register ("XPD")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xpd {
			get {
				if (XPD_jfieldId == IntPtr.Zero)
					XPD_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XPD", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XPD_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XPF, using its exact Java name.
		/// </summary>
		internal static IntPtr XPF_jfieldId;
		[Register ("XPF")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xpf {
			get {
				if (XPF_jfieldId == IntPtr.Zero)
					XPF_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XPF", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XPF_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XPT, zero until first use.
		/// </summary>
		internal static IntPtr XPT_jfieldId;
		[Register ("XPT")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xpt {
			get {
				if (XPT_jfieldId == IntPtr.Zero)
					XPT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XPT", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XPT_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XTS, filled on the first read.
		/// </summary>
		internal static IntPtr XTS_jfieldId;
		[Register ("XTS")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xts {
			get {
				if (XTS_jfieldId == IntPtr.Zero)
					XTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XTS", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XTS_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for XXX; Xxx reads the Java field of that name like any other constant.
		/// </summary>
		internal static IntPtr XXX_jfieldId;
		[Register ("XXX")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Xxx {
			get {
				if (XXX_jfieldId == IntPtr.Zero)
					XXX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "XXX", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, XXX_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for YER, resolved on demand.
		/// </summary>
		internal static IntPtr YER_jfieldId;
		[Register ("YER")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Yer {
			get {
				if (YER_jfieldId == IntPtr.Zero)
					YER_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "YER", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, YER_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for ZAR, looked up by name and descriptor.
		/// </summary>
		internal static IntPtr ZAR_jfieldId;
		[Register ("ZAR")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Zar {
			get {
				if (ZAR_jfieldId == IntPtr.Zero)
					ZAR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZAR", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZAR_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for ZMK; Zmk and Zmw are separate constants with their own IDs.
		/// </summary>
		internal static IntPtr ZMK_jfieldId;
		[Register ("ZMK")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Zmk {
			get {
				if (ZMK_jfieldId == IntPtr.Zero)
					ZMK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZMK", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZMK_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached ID for ZMW, the last of the constant properties, resolved and used like the rest.
		/// </summary>
		internal static IntPtr ZMW_jfieldId;
		[Register ("ZMW")]
		public static global::Com.Squareup.Sdk.Pos.CurrencyCode Zmw {
			get {
				if (ZMW_jfieldId == IntPtr.Zero)
					ZMW_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ZMW", "Lcom/squareup/sdk/pos/CurrencyCode;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ZMW_jfieldId);
				return Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached JNI method ID for the enum's static valueOf(String); it stays zero until the
		/// first ValueOf call looks it up, and it is private, unlike the internal field IDs above.
		/// </summary>
		static IntPtr id_valueOf_Ljava_lang_String_;
		/// <summary>
		/// Maps ValueOf to the Java method name and signature; the signature string must stay
		/// identical to the one in the lookup below, or the ID cannot be found.
		/// </summary>
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/CurrencyCode;", "")]
		public static unsafe global::Com.Squareup.Sdk.Pos.CurrencyCode ValueOf (string p0)
		{
			// Resolved once, like the field IDs, and reused by every later ValueOf call.
			if (id_valueOf_Ljava_lang_String_ == IntPtr.Zero)
				id_valueOf_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "valueOf", "(Ljava/lang/String;)Lcom/squareup/sdk/pos/CurrencyCode;");
			// Creates a new Java string as a local reference from the managed argument; it has to
			// be released, which the finally block does even when the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// The one-slot argument buffer is allocated on the stack with stackalloc, which is
				// why the method is marked unsafe; it lives only for this call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Java's valueOf matches the exact constant name, case-sensitive. For example,
				// "USD" returns the constant that Usd reads, while "usd" or an unknown code makes
				// the Java side throw IllegalArgumentException, which surfaces as an exception
				// instead of a null result. The returned local reference goes to GetObject under
				// TransferLocalRef.
				global::Com.Squareup.Sdk.Pos.CurrencyCode __ret = Java.Lang.Object.GetObject<global::Com.Squareup.Sdk.Pos.CurrencyCode> (JNIEnv.CallStaticObjectMethod  (class_ref, id_valueOf_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the argument string's local reference on both the success and the
				// exception path, so repeated calls do not pile up local references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached JNI method ID for the enum's static values(), resolved on the first Values call.
		/// </summary>
		static IntPtr id_values;
		/// <summary>
		/// Maps Values to the Java values method, which takes no arguments and returns an array of
		/// this enum type.
		/// </summary>
		[Register ("values", "()[Lcom/squareup/sdk/pos/CurrencyCode;", "")]
		public static unsafe global::Com.Squareup.Sdk.Pos.CurrencyCode[] Values ()
		{
			// Looked up once, then reused on every later call.
			if (id_values == IntPtr.Zero)
				id_values = JNIEnv.GetStaticMethodID (class_ref, "values", "()[Lcom/squareup/sdk/pos/CurrencyCode;");
			try {
				// Java's values() returns a new array holding every constant in declaration order.
				// GetArray turns it into a managed array of wrappers and, under TransferLocalRef,
				// releases the Java array reference, so changing the returned array does not
				// change the enum. Each call builds a new array, which costs more than reading a
				// single constant property.
				return (global::Com.Squareup.Sdk.Pos.CurrencyCode[]) JNIEnv.GetArray (JNIEnv.CallStaticObjectMethod  (class_ref, id_values), JniHandleOwnership.TransferLocalRef, typeof (global::Com.Squareup.Sdk.Pos.CurrencyCode));
			} finally {
			}
		}

	}
}
