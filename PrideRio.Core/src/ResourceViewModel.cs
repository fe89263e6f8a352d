/*
 * Defines the Resources record and ResourcesService, which loads, inserts, updates and deletes
 * resources through ApiCaller. Every call passes TokenHelper.TokenKey and turns a non-empty JSON
 * reply into the return value with Newtonsoft.Json. GetAllResources returns null on an empty
 * reply, while the others return a fresh ResultHelper.
 */
using PrideRio.Core.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;

namespace PrideRio.Core
{
    /// <summary>
    /// Each resource lists the service Ids it is attached to. ResourcesViewModel.FilterByService
    /// treats an Id of 0 in ServiceIds as matching any service.
    /// </summary>
    public class Resources
    {
        public int Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// FilterList and FilterCount read Count on this list, so a null list throws there.
        /// </summary>
        public List<int> ServiceIds
        {
            get;
            set;
        }
        public bool IsEnabled
        {
            get;
            set;
        }
        public bool IsSelected
        {
            get;
            set;
        }
    }

    public class ResourcesService
    {
        /// <summary>
        /// Returns null, not an empty list, when the reply is null or empty.
        /// </summary>
        public static List<Resources> GetAllResources()
        {
            List<Resources> resources = null;
            try
            {
                var result = ApiCaller.GetResources(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(result))
                {
                    resources = JsonConvert.DeserializeObject<List<Resources>>(result);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return resources;
        }

        /// <summary>
        /// Inserts a single resource. The reply's Message and IsSuccess describe the outcome.
        /// </summary>
        public static ResultHelper<Resources> Insert(Resources Resources)
        {
            try
            {
                ResultHelper<Resources> helper = new ResultHelper<Resources>();
                var result = ApiCaller.InsertResources(TokenHelper.TokenKey, Resources);
                if (!string.IsNullOrEmpty(result))
                {
                    helper = JsonConvert.DeserializeObject<ResultHelper<Resources>>(result);
                }
                return helper;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Takes a list so that several resources can be saved in one request.
        /// ResourcesViewModel.Submit wraps a single resource in a list to call it.
        /// </summary>
        public static ResultHelper<Resources> Update(List<Resources> ResourcesList)
        {
            try
            {
                ResultHelper<Resources> helper = new ResultHelper<Resources>();
                var result = ApiCaller.UpdateResources(TokenHelper.TokenKey, ResourcesList);
                if (!string.IsNullOrEmpty(result))
                {
                    helper = JsonConvert.DeserializeObject<ResultHelper<Resources>>(result);
                }
                return helper;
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
            ResultHelper<int> helper = new ResultHelper<int>();
            try
            {
                var result = ApiCaller.DeleteResources(TokenHelper.TokenKey, Ids);
                if (!string.IsNullOrEmpty(result))
                {
                    // The ?? fallback also keeps the default result when the reply parses to null,
                    // as the JSON text null does.
                    helper = JsonConvert.DeserializeObject<ResultHelper<int>>(result) ?? helper;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return helper;
        }
    }
}
