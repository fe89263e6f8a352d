/*
 * Defines the schedule group model, a static service that reads, inserts, updates and deletes
 * groups through ApiCaller with TokenHelper.TokenKey, and a view model. The view model keeps the
 * current group, the group list and the latest results. Its methods call the service and replace
 * Result or intResult with the returned object. Submit picks Insert for a group whose Id is 0 and
 * Update otherwise, and exceptions from the service pass up to the caller.
 */
namespace PrideRio.Core
{
    using PrideRio.Core.Data;
    using PrideRio.Core.Data.Models;
    using PrideRio.Core.Helpers;
    using Newtonsoft.Json;
    using SQLite;
    using System;
    using System.Collections.Generic;

    public class ScheduleGroup
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class ScheduleGroupService
    {
        /// <summary>
        /// Returns null when the reply is null or empty.
        /// </summary>
        public static List<ScheduleGroup> GetAllScheduleGroup()
        {
            List<ScheduleGroup> list = null;
            try
            {
                string jsonString = ApiCaller.GetScheduleGroup(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(jsonString))
                {
                    list = JsonConvert.DeserializeObject<List<ScheduleGroup>>(jsonString);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return list;
        }
        public static ResultHelper<ScheduleGroup> Insert(ScheduleGroup ScheduleGroup)
        {
            try
            {
                // A fresh result is returned as is when the reply is empty; Update follows the
                // same rule.
                var result = new ResultHelper<ScheduleGroup>();
                string JsonResultstr = ApiCaller.InsertScheduleGroup(TokenHelper.TokenKey, ScheduleGroup);
                if (!string.IsNullOrEmpty(JsonResultstr))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<ScheduleGroup>>(JsonResultstr);
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<ScheduleGroup> Update(ScheduleGroup ScheduleGroup)
        {
            try
            {
                var result = new ResultHelper<ScheduleGroup>();
                string JsonResultstr = ApiCaller.UpdateScheduleGroup(TokenHelper.TokenKey, ScheduleGroup);
                if (!string.IsNullOrEmpty(JsonResultstr))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<ScheduleGroup>>(JsonResultstr);
                }

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static ResultHelper<int> DeleteById(int Id)
        {
            var result = new ResultHelper<int>();
            try
            {
                string JsonResultstr = ApiCaller.DeleteScheduleGroup(TokenHelper.TokenKey, Id);
                // As in Insert and Update, an empty or null response keeps the default result.
                if (!string.IsNullOrEmpty(JsonResultstr))
                {
                    // The ?? also keeps the default when the text parses to null, as the JSON
                    // literal null does.
                    result = JsonConvert.DeserializeObject<ResultHelper<int>>(JsonResultstr) ?? result;
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return result;
        }

    }


    public class ScheduleGroupViewModel
    {
        /// <summary>
        /// Both results exist up front so the methods can clear Message before their first service
        /// call.
        /// </summary>
        public ScheduleGroupViewModel()
        {
            Result = new ResultHelper<ScheduleGroup>();
            intResult = new ResultHelper<int>();
        }
        public ResultHelper<ScheduleGroup> Result { get; set; }
        public ResultHelper<int> intResult { get; set; }
        public ScheduleGroup ScheduleGroup { get; set; }
        public List<ScheduleGroup> ScheduleGroupList { get; set; }
        public void GetAll()
        {
            try
            {
                // The list may be null when the reply is empty.
                ScheduleGroupList = ScheduleGroupService.GetAllScheduleGroup();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void Delete(int Id)
        {
            try
            {
                // Clearing first means that if the service throws, the old result stays with an
                // empty message rather than a stale one. On success the whole object is replaced.
                intResult.Message = string.Empty;
                intResult = ScheduleGroupService.DeleteById(Id);

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void Insert()
        {
            try
            {
                // Same clearing rule as Delete. ScheduleGroup must be set before Insert, Update or
                // Submit is called.
                Result.Message = string.Empty;
                this.Result = ScheduleGroupService.Insert(this.ScheduleGroup);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void Update()
        {
            try
            {
                Result.Message = string.Empty;
                this.Result = ScheduleGroupService.Update(this.ScheduleGroup);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void Submit()
        {
            // Id 0 marks a group not yet stored: a group with Id 0 goes to Insert and one with Id
            // 5 goes to Update. A null ScheduleGroup throws here.
            if (this.ScheduleGroup.Id == 0)
            {
                this.Insert();
            }
            else
            {
                this.Update();
            }
        }
    }
}
