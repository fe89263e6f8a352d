/*
 * Fetches, adds, changes and deletes add-ons through ApiCaller, passing TokenHelper.TokenKey on
 * each call and turning the JSON reply into models with Json.NET. Both read methods send the same
 * GetAddOns request and differ only in the target type and a text rewrite. Insert and Update
 * return a result object even when the reply is empty. Every method rethrows any exception to its
 * caller.
 */
using Newtonsoft.Json;
using PrideRio.Core.Data;
using System;
using System.Collections.Generic;
using PrideRio.Core.Helpers;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;

using SQLite;

namespace PrideRio.Core
{
    public class AddOnService
    {
        /// <summary>
        /// Returns null when the reply is null or empty, otherwise the reply parsed as a list of
        /// AddOns.
        /// </summary>
        public static List<AddOns> GetAllAddOn()
        {
            List<AddOns> addon = null;
            try
            {
                 string jsonString = ApiCaller.GetAddOns(TokenHelper.TokenKey);
                 if (!string.IsNullOrEmpty(jsonString))
                 {
                     addon = JsonConvert.DeserializeObject<List<AddOns>>(jsonString);
                 }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return addon;
        }

        public static List<AddOnsMaster> GetAddOnMaster()
        {
            List<AddOnsMaster> addon = null;
            try
            {
               
                    string objGroupJsonResultstr = ApiCaller.GetAddOns(TokenHelper.TokenKey);
                    if (!string.IsNullOrEmpty(objGroupJsonResultstr))
                    {
                        // The rewrite runs over the whole JSON text, so every "CHECK BOX", in a
                        // type field or anywhere else, becomes "CHECKBOX" before parsing.
                        // IntakeFormViewModel.CRUD turns the same spelling back before it sends
                        // its items.
                        string updatedJson=objGroupJsonResultstr.Replace("CHECK BOX", "CHECKBOX");
                        addon = JsonConvert.DeserializeObject<List<AddOnsMaster>>(updatedJson);
                    }
                
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return addon;
        }

        public static ResultHelper<AddOns> Insert(AddOns addOn)
        {
            try
            {
                string objResultstr = string.Empty;
                // Starts as a fresh result so that an empty reply returns this default rather than
                // null.
                var result = new ResultHelper<AddOns>();
              
                    objResultstr = ApiCaller.InsertAddOns(TokenHelper.TokenKey, addOn);
                    if (!string.IsNullOrEmpty(objResultstr))
                    {
                        result = JsonConvert.DeserializeObject<ResultHelper<AddOns>>(objResultstr);
                    }
                
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<AddOns> Update(AddOns addOn)
        {
            try
            {
                string objResultstr = string.Empty;
                // Same rule as Insert: an empty reply leaves the fresh default result.
                var result = new ResultHelper<AddOns>();
                
                    objResultstr = ApiCaller.UpdateAddOns(TokenHelper.TokenKey, addOn);
                    if (!string.IsNullOrEmpty(objResultstr))
                    {
                        result = JsonConvert.DeserializeObject<ResultHelper<AddOns>>(objResultstr);
                    }
                
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<int> DeleteById(List<int> Ids)
        {
            var result = new ResultHelper<int>(); string JsonResultstr = string.Empty;
            try
            {
                JsonResultstr = PrideRio.Core.Data.ApiCaller.DeleteAddOns(TokenHelper.TokenKey, Ids);
                // Unlike Insert and Update, the reply goes to the deserializer with no empty
                // check, and whatever it throws is rethrown.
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
