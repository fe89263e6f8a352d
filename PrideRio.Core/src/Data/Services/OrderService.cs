/*
 * Sends order actions to the API and parses the JSON replies, and keeps a local SQL cache of full
 * orders as raw JSON keyed by order Id. GetOrder and GetAppointmentDetailBatch can write the
 * fetched order text into that cache through InsertOrderOffline, and GetOrderOffline reads it back
 * for use without the network. Every API call passes the current TokenHelper.TokenKey. The cache
 * handle is a static field that is re-created from the given path on each cache call.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace PrideRio.Core.Data.Services
{
    public class OrderService
    {
        /// <summary>
        /// Logs the raw response and the parsed result to the debug output, and rethrows any parse
        /// error after logging it.
        /// </summary>
        public static ResultHelper<Order> Insert(SubmitOrder submitOrder)
        {
            try
            {
                string strResponse = string.Empty;
                ResultHelper<Order> responseStatusresult = new ResultHelper<Order>();
                strResponse = ApiCaller.InsertOrder(TokenHelper.TokenKey, submitOrder);
                try { Debug.WriteLine(strResponse);
                    responseStatusresult = JsonConvert.DeserializeObject<ResultHelper <Order>>(strResponse);
                    Debug.WriteLine("responseStatusresult" + responseStatusresult);
                }
                catch (Exception ex) { Debug.WriteLine(ex); throw ex; }
                return responseStatusresult;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns the available slots for a recurring booking grouped by date, or null when the
        /// API answers with an empty response.
        /// </summary>
        public static Dictionary<DateTime, List<SearchResultModel>> GetAvailableTimesForRecurring(RecurringAvailabilitySubmitModel model)
        {
            string strResponse = string.Empty;
            Dictionary<DateTime, List<SearchResultModel>> listResult = null;
            try
            {
                string jsonString = JsonConvert.SerializeObject(model);
                // The model is sent as Base64 of its UTF-8 JSON. For example, the JSON text {}
                // becomes the bytes 7B 7D and then the string e30=.
                string base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(jsonString));
                strResponse = ApiCaller.GetAvailableTimesForRecurring(TokenHelper.TokenKey, base64);
                if (!string.IsNullOrEmpty(strResponse))
                {
                    // Each dictionary key is a date, and its value is the list of results the API
                    // offered for that date.
                    listResult = JsonConvert.DeserializeObject<Dictionary<DateTime, List<SearchResultModel>>>(strResponse);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return listResult;
        }

        /// <summary>
        /// Returns null without calling the API when OrderId is zero or negative. storeToLocal
        /// controls whether the raw reply is also cached.
        /// </summary>
        public static Order GetOrder(int OrderId, string dbPath, bool storeToLocal)
        {
            string strResponse = string.Empty;
            Order listResult = null;
            try
            {
                if (OrderId > 0)
                {
                    strResponse = ApiCaller.GetFullOrder(TokenHelper.TokenKey, OrderId);

                }
                if (!string.IsNullOrEmpty(strResponse))
                {
                    listResult = JsonConvert.DeserializeObject<Order>(strResponse);
                    // Parsing happens before caching, so a reply that fails to parse is never
                    // written to the local cache.
                    if (storeToLocal)
                    {
                        SLOrder slorder = new SLOrder();
                        slorder.OrderId = OrderId;
                        slorder.Order = strResponse;
                        InsertOrderOffline(slorder, dbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return listResult;
        }

        /// <summary>
        /// Returns null both for an order Id of zero or less and for an empty reply. The email flag
        /// is forwarded to the API unchanged.
        /// </summary>
        public static ResultHelper<object> ApproveOrder(int orderId, bool email)
        {
            string strResponse = string.Empty;
            ResultHelper<object> listResult = null;
            try
            {
                if (orderId > 0)
                {
                    strResponse = ApiCaller.ApproveOrder(TokenHelper.TokenKey, orderId, email);

                }
                if (!string.IsNullOrEmpty(strResponse))
                {
                    listResult = JsonConvert.DeserializeObject<ResultHelper<object>>(strResponse);
                }
                return listResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike ApproveOrder, an empty reply yields a default ResultHelper instead of null.
        /// </summary>
        public static ResultHelper<object> CancelOrder(int orderId, bool isEmailSend)
        {
            string strResponse = string.Empty;
            ResultHelper<object> listResult = new ResultHelper<object>();
            string reason = string.Empty;
            try
            {
                strResponse = ApiCaller.CancelOrder(TokenHelper.TokenKey, orderId, isEmailSend);
                if (!string.IsNullOrEmpty(strResponse))
                {
                    listResult = JsonConvert.DeserializeObject<ResultHelper<object>>(strResponse);
                }
                return listResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<object> UpdateNote(int orderId, string note)
        {
            string strResponse = string.Empty;
            // Stays the result when the reply is empty, giving a default ResultHelper rather than
            // null.
            ResultHelper<object> listResult = new ResultHelper<object>();
            string reason = string.Empty;
            try
            {
                strResponse = ApiCaller.UpdateNote(TokenHelper.TokenKey, orderId, note);
                if (!string.IsNullOrEmpty(strResponse))
                {
                    // A reply of exactly this JSON string literal, quotes included, is not a
                    // ResultHelper object. It is therefore turned into a failed result by hand,
                    // with the quoted text as Message.
                    if (strResponse == "\"Appointment belongs to another staff\"")
                    {
                        listResult.Message = strResponse;
                        listResult.IsSuccess = false;
                    }
                    else
                    {
                        listResult = JsonConvert.DeserializeObject<ResultHelper<object>>(strResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return listResult;
        }

        /// <summary>
        /// All payment values are forwarded to ApiCaller.VerifyPayment unchanged; the result is
        /// null when the reply is empty.
        /// </summary>
        public static ResultHelper<SquareDataModel> VerifyPayment(int GatewayId, int OrderId, decimal AmountToPay, decimal AdditionalAmount, decimal Discount, string GiftcertificateCode, string PaymentNote,  int PaymentModeId, bool IsPos)
        {
            string strResponse = string.Empty;
            ResultHelper<SquareDataModel> listResult = null;
            string reason = string.Empty;
            try
            {
                strResponse = ApiCaller.VerifyPayment(TokenHelper.TokenKey, GatewayId, OrderId, AmountToPay, AdditionalAmount, Discount, GiftcertificateCode, PaymentNote, PaymentModeId, IsPos);
                if (!string.IsNullOrEmpty(strResponse))
                {
                    listResult = JsonConvert.DeserializeObject<ResultHelper<SquareDataModel>>(strResponse);
                }
                return listResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches the order, its appointment statuses and the taxes in one batch. Returns them in
        /// a three-slot list by position: Order at 0, List&lt;AppointmentStatus&gt; at 1 and
        /// List&lt;Tax&gt; at 2, each null when its string is empty.
        /// </summary>
        public static List<object> GetAppointmentDetailBatch(int id, string dbPath, bool storeToLocal)
        {
            List<object> retVal = new List<object>();
            try
            {
                // Expects ApiCaller to return at least three strings in that same order.
                List<string> strResponse =  ApiCaller.GetAppointmentDetailBatch(TokenHelper.TokenKey, id);
                if (!string.IsNullOrEmpty(strResponse[0]))
                {
                    retVal.Add(JsonConvert.DeserializeObject<Order>(strResponse[0]));
                    // Only the order part is cached, stored under the id passed in, just as
                    // GetOrder does.
                    if (storeToLocal)
                    {
                        SLOrder slorder = new SLOrder();
                        slorder.OrderId = id;
                        slorder.Order = strResponse[0];
                       InsertOrderOffline(slorder, dbPath);
                    }
                }
                else
                {
                    retVal.Add(null);
                }
                if (!string.IsNullOrEmpty(strResponse[1]))
                {
                    retVal.Add(JsonConvert.DeserializeObject<List<AppointmentStatus>>(strResponse[1]));
                }
                else
                {
                    retVal.Add(null);
                }
                if (!string.IsNullOrEmpty(strResponse[2]))
                {
                    retVal.Add(JsonConvert.DeserializeObject<List<Tax>>(strResponse[2]));
                }
                else
                {
                    retVal.Add(null);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return retVal;
        }

        /// <summary>
        /// Returns null when the API reply is empty.
        /// </summary>
        public static ResultHelper<Order> UpdateOrderCustomer(int orderId, int customerId)
        {
            ResultHelper<Order> objResult = null;
            string emailString = string.Empty;
            try
            {
                string strResponse = ApiCaller.UpdateOrderCustomer(TokenHelper.TokenKey, orderId, customerId);
                if (!string.IsNullOrEmpty(strResponse))
                {
                    objResult = JsonConvert.DeserializeObject<ResultHelper<Order>>(strResponse);
                }

                return objResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handle for the cached-order table, shared by all cache methods of this class.
        /// </summary>
        private static SQLDatabase<SLOrder> dbOrder;
        public static void EstablishConnectionOrder(string connectionPath)
        {
            dbOrder = OfflineDatabaseFactory.Create<SLOrder>(connectionPath);
        }

        /// <summary>
        /// Deleting by OrderId before adding keeps repeated caching of the same order from piling
        /// up rows, so the newest fetch replaces the old one.
        /// </summary>
        public static void InsertOrderOffline(SLOrder list, string dbPath)
        {
            try
            {
                EstablishConnectionOrder(dbPath);
                dbOrder.DeleteOrderByID(list.OrderId);
                dbOrder.Add(list);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Returns null when nothing is cached for the Id. A cached row whose text cannot be parsed
        /// raises an error instead.
        /// </summary>
        public static Order GetOrderOffline(int OrderId, string dbPath)
        {
            Order order = null;
            try
            {
                EstablishConnectionOrder(dbPath);
                SLOrder slorder = dbOrder.GetOrderByID(OrderId);
                if(slorder!=null)
                {
                    try
                    {
                        order = JsonConvert.DeserializeObject<Order>(slorder.Order);
                    }
                    catch(Exception ex)
                    {
                        throw ex;
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return order;
        }

    }
}
