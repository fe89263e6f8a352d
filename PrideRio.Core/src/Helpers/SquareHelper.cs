/*
 * Sends a payment state for an order through Data.ApiCaller.UpdatePaymentAgainstOrder and
 * deserializes the returned JSON text with Newtonsoft.Json into a ResultHelper<int>. Any exception
 * is rethrown to the caller.
 */
using PrideRio.Core.Data.Models;
using System;

namespace PrideRio.Core.Helpers
{
    public static class SquareHelper
    {
        public static ResultHelper<int> UpdateSquarePaymentOrder(string state, string transaction_id, string client_transaction_id, string error)
        {
             try
            {
                ResultHelper<int> resultObj = new ResultHelper<int>();
                string result = string.Empty;
                result = Data.ApiCaller.UpdatePaymentAgainstOrder(state, transaction_id, client_transaction_id, error);
                // The deserialized object replaces the one created above.
                resultObj = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultHelper<int>>(result);
                return resultObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
