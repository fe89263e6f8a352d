/*
 * Static wrappers over the gift certificate calls on ApiCaller. Each call passes
 * TokenHelper.TokenKey plus its arguments, gets back a JSON string, and deserializes it with
 * Newtonsoft into a ResultHelper or a PagedResultModel. Empty responses are handled differently
 * per method: Insert and Update return a new empty ResultHelper, the two paged queries return
 * null, and Delete and the three status calls deserialize the response without an emptiness check.
 * Any exception is rethrown to the caller. GiftCertificatePurchase is the row type of the paged
 * purchase list.
 */
using System;
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;


namespace PrideRio.Core
{
    public class GiftCertificateService
    {
        /// <summary>
        /// Returns a new, empty ResultHelper when the response is null or empty. Otherwise it
        /// returns whatever the deserializer produces from the response.
        /// </summary>
        public static ResultHelper<GiftCertificate> Insert(GiftCertificate giftCertificate)
        {
            try
            {
                var result = new ResultHelper<GiftCertificate>();
                var response = ApiCaller.InsertGiftCertificate(TokenHelper.TokenKey, giftCertificate);
                if (!String.IsNullOrEmpty(response))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<GiftCertificate>>(response);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as Insert, through the update call. An empty response yields an empty
        /// ResultHelper rather than null.
        /// </summary>
        public static ResultHelper<GiftCertificate> Update(GiftCertificate giftCertificate)
        {
            try
            {
                var result = new ResultHelper<GiftCertificate>();
                var response = ApiCaller.UpdateGiftCertificate(TokenHelper.TokenKey, giftCertificate);
                if (!String.IsNullOrEmpty(response))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<GiftCertificate>>(response);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The initial ResultHelper is always replaced, because the response is deserialized
        /// without the emptiness check that Insert and Update use.
        /// </summary>
        public static ResultHelper<int> Delete(int Id)
        {
            try
            {
                var result = new ResultHelper<int>();
                var response = ApiCaller.DeleteGiftCertificate(TokenHelper.TokenKey, Id);
                result = JsonConvert.DeserializeObject<ResultHelper<int>>(response);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Forwards every filter, including nextUrl, to ApiCaller unchanged. Returns null when the
        /// response is null or empty, so callers must check for null before paging.
        /// </summary>
        public static PagedResultModel<GiftCertificatePurchase> GetAllGiftCertificate(int dateType,int payementType, int paymentStatus,
            string code, DateTime startDate, DateTime endDate, int cusomerId, string nextUrl)
        {
            PagedResultModel<GiftCertificatePurchase> result = null;
            try
            {
                var response = ApiCaller.GetAllGiftCertificate(TokenHelper.TokenKey, dateType, payementType, paymentStatus,code, startDate, endDate, cusomerId, nextUrl);
                if (!String.IsNullOrEmpty(response))
                {
                    result = JsonConvert.DeserializeObject<PagedResultModel<GiftCertificatePurchase>>(response);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Looks up history by code and gcId, passing nextUrl through unchanged. Returns null on an
        /// empty response, just as the purchase query does.
        /// </summary>
        public static PagedResultModel<GiftCertificateHistory> GetGiftCertificateHistory(string code, int gcId,string nextUrl)
        {
            PagedResultModel<GiftCertificateHistory> result = null;
            try
            {
                var response = ApiCaller.GetGiftCertificateHistory(TokenHelper.TokenKey,code, gcId,nextUrl);
                if (!String.IsNullOrEmpty(response))
                {
                    result = JsonConvert.DeserializeObject<PagedResultModel<GiftCertificateHistory>>(response);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// The instance created here is overwritten by the deserialized value, so the caller
        /// receives whatever the deserializer returns for the response.
        /// </summary>
        public static ResultHelper<string> InActiveGiftCertificate(string code)
        {
            ResultHelper<string> result = new ResultHelper<string>();
            try
            {
                var response = ApiCaller.InActiveGiftCertificate(TokenHelper.TokenKey, code);
                result = JsonConvert.DeserializeObject<ResultHelper<string>>(response);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Mirrors InActiveGiftCertificate through the activate call. Its result likewise comes
        /// directly from deserializing the response.
        /// </summary>
        public static ResultHelper<string> ActiveGiftCertificate(string code)
        {
            ResultHelper<string> result = new ResultHelper<string>();
            try
            {
                var response = ApiCaller.ActiveGiftCertificate(TokenHelper.TokenKey, code);
                result = JsonConvert.DeserializeObject<ResultHelper<string>>(response);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Same pattern as the activate and deactivate calls. The returned
        /// ResultHelper&lt;string&gt; is the deserialized response.
        /// </summary>
        public static ResultHelper<string> MarkPaidGiftCertificate(string code)
        {
            ResultHelper<string> result = new ResultHelper<string>();
            try
            {
                var response = ApiCaller.MarkPaidGiftCertificate(TokenHelper.TokenKey, code);
                result = JsonConvert.DeserializeObject<ResultHelper<string>>(response);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }

    /// <summary>
    /// One purchased certificate as returned by the paged query. PaymentStatus is text, while
    /// PaymentType is numeric.
    /// </summary>
    public class GiftCertificatePurchase
    {
        public int Id { get; set; }
        public int GiftCertificateId { get; set; }
        public string Code { get; set; }
        public int BuyerId { get; set; }
        public string BuyerName { get; set; }
        public string BuyerEmail { get; set; }
        public string RecipientName { get; set; }
        public string RecipientEmail { get; set; }
        public string Note { get; set; }
        public PurchaseOptionItemModel PurchaseOption { get; set; }
        public string PaymentStatus { get; set; }
        public DateTime PurchasedOn { get; set; }
        public DateTime ExpiresOn { get; set; }
        public bool IsEnabled { get; set; }
        public int PaymentType { get; set; }
        public decimal Balance { get; set; }
        public string ImageUrl { get; set; }
    }
}
