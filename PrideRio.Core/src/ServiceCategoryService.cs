/*
 * Fetches, creates and updates service categories through ApiCaller using TokenHelper.TokenKey,
 * turning the JSON replies into Category lists or ResultHelper<Category> values. The methods are
 * static and share no state.
 */
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core
{
    public class ServiceCategoryService
    {
        /// <summary>
        /// Returns null, not an empty list, when the response is empty.
        /// </summary>
        public static List<Category> GetServiceCategory()
        {
            List<Category> ServiceCategoryList = null;
            try
            {
                var result = ApiCaller.GetServiceCategory(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(result))
                {
                    ServiceCategoryList = JsonConvert.DeserializeObject<List<Category>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ServiceCategoryList;
        }

        /// <summary>
        /// An empty response returns a new default ResultHelper rather than null; Update follows
        /// the same rule.
        /// </summary>
        public static ResultHelper<Category> Insert(Category category)
        {
            try
            {
                ResultHelper<Category> Result = new ResultHelper<Category>();
                var result = ApiCaller.InsertServiceCategory(TokenHelper.TokenKey, category);
                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<Category>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<Category> Update(Category category)
        {
            try
            {
                ResultHelper<Category> Result = new ResultHelper<Category>();
                var result = ApiCaller.UpdateServiceCategory(TokenHelper.TokenKey, category);
                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<Category>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
