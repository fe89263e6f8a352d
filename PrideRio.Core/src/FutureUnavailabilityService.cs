/*
 * Fetches the unavailability details of one batch and deletes block dates, block times and the
 * third kind of block time by id, each through ApiCaller with TokenHelper.TokenKey. The batch call
 * gets back an array of JSON strings and packs its first three into a list of objects whose
 * meaning is fixed by position. FutureUnavailabilityViewModel casts those entries back by
 * position. Each delete method parses the reply into a ResultHelper<int> and rethrows any failure.
 */
namespace PrideRio.Core
{
    using PrideRio.Core.Data;
    using PrideRio.Core.Data.Models;
    using PrideRio.Core.Helpers;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;

    public class FutureUnavailabilityService
    {
        /// <summary>
        /// When it returns, the list holds exactly three entries in order: paged block dates, paged
        /// block times, then a plain list that the view model stores as googleBlockTime. A slot is
        /// null when its JSON string is null or empty. The reply must hold at least three strings,
        /// or the indexing throws.
        /// </summary>
        public static List<Object> GetFutureUnavailabilityBatchDetails(int id)
        {
            List<Object> lstUnavailability = new List<Object>();
            try
            {
                var jsonResult = ApiCaller.GetFutureUnavailabiltyBatchDetails(TokenHelper.TokenKey, id);
                if(!string.IsNullOrEmpty(jsonResult[0]))
                {
                    lstUnavailability.Add(JsonConvert.DeserializeObject<PagedResultModel<FutureUnavailability>>(jsonResult[0]));
                }
                else
                {
                    // Adding null keeps the later entries at their fixed index.
                    lstUnavailability.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonResult[1]))
                {
                    lstUnavailability.Add(JsonConvert.DeserializeObject<PagedResultModel<FutureUnavailability>>(jsonResult[1]));
                }
                else
                {
                    lstUnavailability.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonResult[2]))
                {
                    lstUnavailability.Add(JsonConvert.DeserializeObject<List<FutureUnavailability>>(jsonResult[2]));
                }
                else
                {
                    lstUnavailability.Add(null);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return lstUnavailability;
        }

        /// <summary>
        /// The three delete methods differ only in the ApiCaller request, and none checks the reply
        /// for emptiness before parsing.
        /// </summary>
        public static ResultHelper<int> DeleteDateById(List<int> blockDatesIds)
        {
            var result = new ResultHelper<int>();
            string JsonResultstr = string.Empty;
            try
            {
                JsonResultstr = ApiCaller.DeleteBlockDatesById(TokenHelper.TokenKey, blockDatesIds);
                result = JsonConvert.DeserializeObject<ResultHelper<int>>(JsonResultstr);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return result;
        }

        public static ResultHelper<int> DeleteTimeById(List<int> blockTimeDateIds)
        {
            var result = new ResultHelper<int>();
            string JsonResultstr = string.Empty;
            try
            {
                JsonResultstr = ApiCaller.DeleteBlockTimeDateById(TokenHelper.TokenKey, blockTimeDateIds);
                result = JsonConvert.DeserializeObject<ResultHelper<int>>(JsonResultstr);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return result;
        }
        public static ResultHelper<int> DeleteGoogleTimeById(List<int> blockTimeDateIds)
        {
            var result = new ResultHelper<int>();
            string JsonResultstr = string.Empty;
            try
            {
                JsonResultstr = ApiCaller.DeleteGoogleBlockTimesById(TokenHelper.TokenKey, blockTimeDateIds);
                result = JsonConvert.DeserializeObject<ResultHelper<int>>(JsonResultstr);
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return result;
        }
    }
}
