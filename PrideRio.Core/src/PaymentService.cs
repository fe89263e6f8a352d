/*
 * Static wrappers around ApiCaller for the payment endpoints. Each call passes
 * TokenHelper.TokenKey, takes the response text and deserializes it with Json.NET into paging or
 * result models. CallPayment is the exception: it returns the raw HTTP response. No state is kept
 * between calls.
 */
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace PrideRio.Core
{
    public class PaymentService
    {
        /// <summary>
        /// Returns null when the response is empty; nextUrl is passed through unchanged to choose
        /// which page is fetched.
        /// </summary>
        public static PagedResultModel<Payment> GetPaymentDetail(int orderId,string nextUrl)
        {
            PagedResultModel<Payment> Payment = null;
            try
            {
                var result = ApiCaller.PaymentDetails(TokenHelper.TokenKey, orderId, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    Payment = JsonConvert.DeserializeObject<PagedResultModel<Payment>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Payment;
        }

        /// <summary>
        /// The response is deserialized without an empty check, so the pre-created Result is
        /// replaced by whatever Json.NET produces; RefundById and UpdatePaymentDate behave the same
        /// way.
        /// </summary>
        public static ResultHelper<int> DeleteById(int paymentId)
        {
            ResultHelper<int> Result = new ResultHelper<int>();
            try
            {
                var result = ApiCaller.DeletePaymentDetail(TokenHelper.TokenKey, paymentId);
                Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }

        public static ResultHelper<int> RefundById(int paymentId)
        {
            ResultHelper<int> Result = new ResultHelper<int>();
            try
            {
                var result = ApiCaller.RefundPayment(TokenHelper.TokenKey, paymentId);
                Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }

        /// <summary>
        /// The response is returned without deserializing, so the caller must read the status and
        /// body itself.
        /// </summary>
        public static HttpResponseMessage CallPayment(int gatewayId, string redirectUri, string orderId, decimal amountToPay, decimal additionalAmount, decimal discount, string giftcertificateCode, string paymentNote, int paymentModeId, bool isPos)
        {
            HttpResponseMessage message = new HttpResponseMessage();
            try
            {
                message = ApiCaller.CallPayment(TokenHelper.TokenKey, gatewayId, redirectUri, orderId, amountToPay, additionalAmount, discount, giftcertificateCode, paymentNote, paymentModeId, isPos);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return message;
        }

        public static ResultHelper<int> UpdatePaymentDate(int paymentId, DateTime date, int locationId)
        {
            ResultHelper<int> Result = new ResultHelper<int>();
            try
            {
                var result = ApiCaller.UpdatePaymentDate(TokenHelper.TokenKey, paymentId, date, locationId);
                Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }

        /// <summary>
        /// Returns two entries at fixed positions: index 0 holds the List&lt;PaymentModes&gt; from
        /// result[0], and index 1 holds the PaymentOption from result[1]. An empty response part
        /// puts null in its slot, so the positions never shift. result must have at least two
        /// elements.
        /// </summary>
        public static List<object> GetBatchforPayment()
        {
            List<object> list = new List<object>();
            try
            {
                var result = ApiCaller.GetBatchforPayment(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(result[0]))
                {
                    list.Add(JsonConvert.DeserializeObject<List<PaymentModes>>(result[0]));
                }
                else
                {
                    list.Add(null);
                }
                if (!string.IsNullOrEmpty(result[1]))
                {
                    list.Add(JsonConvert.DeserializeObject<PaymentOption>(result[1]));
                }
                else
                {
                    list.Add(null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return list;
        }
    }

}
