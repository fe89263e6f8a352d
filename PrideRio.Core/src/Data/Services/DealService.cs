/*
 * Wraps the deal calls of ApiCaller: a paged listing by type, insert, bulk delete, activation
 * switches, a usage limit and a discount-code lookup. Each method sends TokenHelper.TokenKey with
 * its arguments and parses the JSON reply. GetAllDeals and VerifyDeal return null on an empty
 * reply. The ResultHelper calls go through Parse and return a default result instead, and nothing
 * is stored offline.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class DealService
    {
        /// <summary>
        /// Every ResultHelper method below shares this helper, so an empty reply never gives null
        /// and a caller can read the result without a null check.
        /// </summary>
        private static ResultHelper<TResult> Parse<TResult>(string jsonVal)
        {
            return string.IsNullOrEmpty(jsonVal) ? new ResultHelper<TResult>() : JsonConvert.DeserializeObject<ResultHelper<TResult>>(jsonVal);
        }

        /// <summary>
        /// One page of deals of the given type; an empty nextUrl gives page one. Null on an empty reply.
        /// </summary>
        public static PagedResultModel<Deal> GetAllDeals(string type, string nextUrl)
        {
            PagedResultModel<Deal> result = null;
            try
            {
                // nextUrl goes to ApiCaller unchanged. The class keeps no paging state, so each
                // page depends only on the arguments of this call.
                var jsonVal = ApiCaller.GetAllDeals(TokenHelper.TokenKey, type, nextUrl);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    result = JsonConvert.DeserializeObject<PagedResultModel<Deal>>(jsonVal);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return result;
        }

        public static ResultHelper<Deal> Insert(Deal deal)
        {
            try
            {
                return Parse<Deal>(ApiCaller.InsertDeal(TokenHelper.TokenKey, deal));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// All ids go in one request, and an empty or duplicated list is sent as it is.
        /// </summary>
        public static ResultHelper<int> Delete(List<int> Ids)
        {
            try
            {
                return Parse<int>(ApiCaller.DeleteDeals(TokenHelper.TokenKey, Ids));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public static ResultHelper<int> InActiveDeal(int Id)
        {
            try
            {
                return Parse<int>(ApiCaller.InActiveDeal(TokenHelper.TokenKey, Id));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public static ResultHelper<int> ActiveDeal(int Id)
        {
            try
            {
                return Parse<int>(ApiCaller.ActiveDeal(TokenHelper.TokenKey, Id));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Limit is not range-checked here, so zero or a negative number reaches the API unchanged.
        /// </summary>
        public static ResultHelper<int> SetDealLimit(int Id, int Limit)
        {
            try
            {
                return Parse<int>(ApiCaller.SetDealLimit(TokenHelper.TokenKey, Id, Limit));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// The deal behind a discount code; null when the reply is empty.
        /// </summary>
        public static Deal VerifyDeal(string discountCode)
        {
            Deal deal = null;
            try
            {
                // The discount code is sent unchanged, with no trimming or change of case.
                var jsonVal = ApiCaller.VerifyDeal(TokenHelper.TokenKey, discountCode);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    deal = JsonConvert.DeserializeObject<Deal>(jsonVal);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return deal;
        }
    }
}
