/*
 * Fetches payment modes from the API with the token key and deserializes the JSON array into id
 * and name pairs. Returns null when the response is null or empty, and rethrows any failure.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data;
using Newtonsoft.Json;
using PrideRio.Core.Helpers;

namespace PrideRio.Core
{
    public class PaymentModesService
    {
        public static List<PaymentModes> GetPaymentMode() {
            List<PaymentModes> list = null;
            try
            {
                var response = ApiCaller.GetPaymentModes(TokenHelper.TokenKey);
                if (!String.IsNullOrEmpty(response))
                {
                    list = JsonConvert.DeserializeObject<List<PaymentModes>>(response);
                }
            }
           catch (Exception ex)
            {
                throw ex;
            } 
            // This is null when the response was empty, so callers must check for null before
            // iterating.
            return list;
        }
    }


    /// <summary>
    /// One payment mode: a numeric id and its display name.
    /// </summary>
    public class PaymentModes {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
