/*
 * Static wrappers that send postal code reads and writes through ApiCaller with the shared
 * TokenHelper.TokenKey, turning each JSON reply into typed objects with Json.NET. Every method
 * follows one pattern: call the API, deserialize only a non-empty reply, and otherwise return a
 * default. The list read returns null on an empty reply, while the write calls return a new empty
 * ResultHelper. PostalCodesViewModel calls each of these methods.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;

namespace PrideRio.Core
{
    public class PostalCodesService
    {
        public static List<PostalCodes> GetAllPostalCodes()
        {
            // Stays null unless the reply is non-empty; GetPostalCodes in the view model
            // substitutes an empty list.
            List<PostalCodes> postalCodes = null;
            try
            {
                var strResult = ApiCaller.GetPostalCodes(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(strResult))
                {
                    postalCodes = JsonConvert.DeserializeObject<List<PostalCodes>>(strResult);
                }
                return postalCodes;
            }
            catch (Exception ex)
            {
                throw ex;
            }           
        }

        public static ResultHelper<PostalCodes> Insert(PostalCodes postalCodes)
        {
            try
            {
                // Returned as is when the reply is empty, so callers get a result object rather
                // than null in that case.
                ResultHelper<PostalCodes> resultObj = new ResultHelper<PostalCodes>();
                var serializedObj = ApiCaller.InsertPostalCodes(TokenHelper.TokenKey, postalCodes);
                if (!string.IsNullOrEmpty(serializedObj))
                {
                    resultObj = JsonConvert.DeserializeObject<ResultHelper<PostalCodes>>(serializedObj);
                }
                return resultObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<PostalCodes> Update(List<PostalCodes> postalCodes)
        {
            try
            {
                ResultHelper<PostalCodes> resultObj = new ResultHelper<PostalCodes>();
                // The whole list goes in one call, and the reply is read as a single result rather
                // than one result per item.
                var serializedObj = ApiCaller.UpdatePostalCodes(TokenHelper.TokenKey, postalCodes);
                if (!string.IsNullOrEmpty(serializedObj))
                {
                    resultObj = JsonConvert.DeserializeObject<ResultHelper<PostalCodes>>(serializedObj);
                }
                return resultObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// As in Insert and Update, an empty reply keeps the default result.
        /// </summary>
        public static ResultHelper<int> DeleteById(List<int> Ids)
        {
            ResultHelper<int> resultObj = new ResultHelper<int>();
            try
            {
                var serializedObj = ApiCaller.DeletePostalCodes(TokenHelper.TokenKey, Ids);
                if (!string.IsNullOrEmpty(serializedObj))
                {
                    // The ?? keeps the default result when the reply parses to null, such as a
                    // JSON null literal.
                    resultObj = JsonConvert.DeserializeObject<ResultHelper<int>>(serializedObj) ?? resultObj;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return resultObj;
        }
    }
}
