// Stand-in for the Java side of the Square Point of Sale SDK (com.squareup.sdk.pos) that Com.Squareup.Sdk.Pos binds: PosSdk.createClient,
// the client, ChargeRequest with its Builder, Error and Success. Written in the Java classes' shape. The Point of Sale app
// (package com.squareup) is not installed on the stand-in device, so the platform refuses a charge intent with
// ActivityNotFoundException; the store listing opens as a market:// view intent; a result without a transaction reads as
// an error (no result), never as paid.
using System.Collections.Generic;
using Android.Content;

namespace JavaSide.Squareup
{
    [JavaClass("com/squareup/sdk/pos/PosSdk")]
    public static class PosSdk
    {
        public static PosClient createClient(Context context, string clientId) => new RealPosClient(context, clientId);
    }

    [JavaClass("com/squareup/sdk/pos/PosClient")]
    public interface PosClient
    {
        Intent createChargeIntent(ChargeRequest request);
        void openPointOfSalePlayStoreListing();
        ChargeRequest.Error parseChargeError(Intent data);
        ChargeRequest.Success parseChargeSuccess(Intent data);
    }

    sealed class RealPosClient : PosClient
    {
        const string Pos = "com.squareup.pos.";
        const string PosPackage = "com.squareup";
        readonly Context context;
        readonly string clientId;

        public RealPosClient(Context context, string clientId) { this.context = context; this.clientId = clientId; }

        public Intent createChargeIntent(ChargeRequest request)
        {
            var intent = new Intent(Pos + "action.CHARGE").SetPackage(PosPackage)
                .PutExtra(Pos + "CLIENT_ID", clientId)
                .PutExtra(Pos + "TOTAL_AMOUNT", request.totalAmount)
                .PutExtra(Pos + "CURRENCY_CODE", request.currencyCode.Name)
                .PutExtra(Pos + "AUTO_RETURN_TIMEOUT_MS", request.autoReturnMillis);
            if (request.note != null) intent.PutExtra(Pos + "NOTE", request.note);
            if (request.requestMetadata != null) intent.PutExtra(Pos + "REQUEST_METADATA", request.requestMetadata);
            if (request.locationId != null) intent.PutExtra(Pos + "LOCATION_ID", request.locationId);
            if (request.customerId != null) intent.PutExtra(Pos + "CUSTOMER_ID", request.customerId);
            return intent;
        }

        public void openPointOfSalePlayStoreListing()
        {
            context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + PosPackage)).AddFlags(ActivityFlags.NewTask));
        }

        public ChargeRequest.Error parseChargeError(Intent data)
        {
            var code = data?.GetStringExtra(Pos + "ERROR_CODE");
            var codes = Jvm.FindClass("com/squareup/sdk/pos/ChargeRequest$ErrorCode");
            JEnum errorCode = codes.Constant("NO_RESULT");
            if (code != null)
            {
                var name = code.StartsWith(Pos) ? code.Substring(Pos.Length) : code;
                errorCode = System.Array.Find(codes.Constants, c => c.Name == (name.StartsWith("ERROR_") ? name.Substring(6) : name) || c.Name == name)
                    ?? codes.Constant("UNEXPECTED");
            }
            return new ChargeRequest.Error(errorCode, data?.GetStringExtra(Pos + "ERROR_DESCRIPTION"), data?.GetStringExtra(Pos + "REQUEST_METADATA"));
        }

        public ChargeRequest.Success parseChargeSuccess(Intent data)
            => new ChargeRequest.Success(data.GetStringExtra(Pos + "CLIENT_TRANSACTION_ID"), data.GetStringExtra(Pos + "SERVER_TRANSACTION_ID"), data.GetStringExtra(Pos + "REQUEST_METADATA"));
    }

    [JavaClass("com/squareup/sdk/pos/ChargeRequest")]
    public sealed class ChargeRequest
    {
        public int totalAmount;
        public JEnum currencyCode;
        public string note, requestMetadata, customerId, locationId;
        public HashSet<object> tenderTypes = new HashSet<object>();
        public long autoReturnMillis;

        [JavaClass("com/squareup/sdk/pos/ChargeRequest$Builder")]
        public sealed class Builder
        {
            readonly ChargeRequest request = new ChargeRequest();

            public Builder(int totalAmount, JEnum currencyCode) { request.totalAmount = totalAmount; request.currencyCode = currencyCode; }

            /// <summary>
            /// The timeout is stored without a range check in this stub; the SDK's builder rejects
            /// timeouts outside its minimum and maximum auto-return bounds.
            /// </summary>
            public Builder autoReturn(long timeout, Java.Util.Concurrent.TimeUnit unit) { request.autoReturnMillis = unit.ToMillis(timeout); return this; }
            public Builder note(string note) { request.note = note; return this; }
            public Builder requestMetadata(string metadata) { request.requestMetadata = metadata; return this; }
            public Builder customerId(string customerId) { request.customerId = customerId; return this; }
            public Builder enforceBusinessLocation(string locationId) { request.locationId = locationId; return this; }

            public ChargeRequest build()
            {
                var r = request;
                return new ChargeRequest
                {
                    totalAmount = r.totalAmount, currencyCode = r.currencyCode, note = r.note, requestMetadata = r.requestMetadata,
                    customerId = r.customerId, locationId = r.locationId, tenderTypes = new HashSet<object>(r.tenderTypes), autoReturnMillis = r.autoReturnMillis,
                };
            }
        }

        [JavaClass("com/squareup/sdk/pos/ChargeRequest$Error")]
        public sealed class Error
        {
            public JEnum code;
            public string debugDescription, requestMetadata;
            public Error(JEnum code, string debugDescription, string requestMetadata) { this.code = code; this.debugDescription = debugDescription; this.requestMetadata = requestMetadata; }
        }

        [JavaClass("com/squareup/sdk/pos/ChargeRequest$Success")]
        public sealed class Success
        {
            public string clientTransactionId, serverTransactionId, requestMetadata;
            public Success(string clientTransactionId, string serverTransactionId, string requestMetadata)
            {
                this.clientTransactionId = clientTransactionId; this.serverTransactionId = serverTransactionId; this.requestMetadata = requestMetadata;
            }
        }
    }
}
