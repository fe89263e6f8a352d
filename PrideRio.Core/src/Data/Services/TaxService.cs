using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using PrideRio.Core.Helpers;
namespace PrideRio.Core.Data.Services
{
    public class TaxService
    {
        /// <summary>
        /// To get the details of Tax 
        /// </summary>
        /// <returns>
        ///  <para>Model:: <see List"{TResult}" /> Type: <see cref="Tax"/></para>
        /// </returns>
        public static List<Tax> GetTax()
        {
            // Null when the response is empty, so callers must tell no answer apart from an empty
            // list.
            List<Tax> tax = null;

            try
            {
                var jsonVal = ApiCaller.GetTaxes(TokenHelper.TokenKey);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    tax = JsonConvert.DeserializeObject<List<Tax>>(jsonVal);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return tax;
        }

        /// <summary>
        /// To Insert Tax
        /// </summary>
        /// <param name="tax"></param>
        /// <returns>
        /// <para>Model:: <see cref="ResultHelper{TResult}" /> with Data containing Id of Tax</para>
        /// </returns>
        public static ResultHelper<Tax> Insert(Tax tax)
        {
            try
            {
                // Returned as a default result when the body is empty, never null.
                ResultHelper<Tax> res = new ResultHelper<Tax>();
                var jsonVal = ApiCaller.InsertTax(TokenHelper.TokenKey, tax);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    res = JsonConvert.DeserializeObject<ResultHelper<Tax>>(jsonVal);
                }
                return res;
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }

        /// <summary>
        /// To Delete Tax by its ID
        /// </summary>
        /// <param name="taxId"></param>
        /// <returns>
        /// <para>Model:: <see cref="ResultHelper" /> </para>
        /// </returns>
        public static ResultHelper<object> Delete(int taxId)
        {
            // Unlike the other calls there is no empty check; an empty body yields null from the
            // deserializer.
            ResultHelper<object> res = new ResultHelper<object>();
            try
            {
                var jsonVal = ApiCaller.DeleteTax(TokenHelper.TokenKey, taxId);
                res = JsonConvert.DeserializeObject<ResultHelper<object>>(jsonVal);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return res;
        }
    }
}
