/*
 * Static wrappers that fetch, insert and delete work schedules through ApiCaller with the shared
 * TokenHelper.TokenKey, turning JSON replies into WorkSchedule, ScheduleGroup, ResultHelper and
 * PagedResultModel objects with Json.NET. Single-reply reads return null on an empty reply. The
 * two batch reads pack two differently typed lists into one List<object> by position. The insert
 * calls send a whole list of submit models at once: the regular one yields one result per reply
 * string, the additional one a single result.
 */
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core
{
    public class WorkScheduleService
    {
        public static List<WorkSchedule> GetAllWorkSchedule()
        {
            // Stays null on an empty reply, so callers must handle null rather than an empty list.
            List<WorkSchedule> workSchedules = null;
            try
            {
                var strResult = ApiCaller.GetWorkSchedule(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(strResult))
                {
                    workSchedules = JsonConvert.DeserializeObject<List<WorkSchedule>>(strResult);
                }
                return workSchedules;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region SERVER SIDE PROCESSING
        public static List<object> GetWorkScheduleBatch(string dbPath)
        {
            // Ends with exactly two entries when no exception occurs: index 0 is a
            // List<WorkSchedule> or null, and index 1 is a List<ScheduleGroup> or null. Callers
            // must cast by position.
            List<object> workSchedules = new List<object>();
            try
            {
                var strResult = ApiCaller.GetWorkScheduleBatch(TokenHelper.TokenKey);

                // Reads slots 0 and 1 of the reply by position; a reply with fewer than two items
                // throws here.
                if (!string.IsNullOrEmpty(strResult[0]))
                {
                    workSchedules.Add(JsonConvert.DeserializeObject<List<WorkSchedule>>(strResult[0]));
                }
                else
                {
                    // Adding null keeps the ScheduleGroup list at index 1 even when the schedules
                    // part is empty.
                    workSchedules.Add(null);
                }

                if (!string.IsNullOrEmpty(strResult[1]))
                {
                    workSchedules.Add(JsonConvert.DeserializeObject<List<ScheduleGroup>>(strResult[1]));
                }
                else
                {
                    workSchedules.Add(null);
                }

                return workSchedules;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }      

        public static List<object> GetRegularWorkScheduleBatch(string dbPath, int staffId)
        {
            // Same two-slot layout as GetWorkScheduleBatch, but the request is narrowed to one
            // staffId.
            List<object> workSchedules = new List<object>();
            try
            {
                var strResult = ApiCaller.GetRegularWorkScheduleBatch(TokenHelper.TokenKey, staffId);

                if (!string.IsNullOrEmpty(strResult[0]))
                {
                    workSchedules.Add(JsonConvert.DeserializeObject<List<WorkSchedule>>(strResult[0]));
                }
                else
                {
                    workSchedules.Add(null);
                }

                if (!string.IsNullOrEmpty(strResult[1]))
                {
                    workSchedules.Add(JsonConvert.DeserializeObject<List<ScheduleGroup>>(strResult[1]));
                }
                else
                {
                    workSchedules.Add(null);
                }

                return workSchedules;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static List<ResultHelper<WorkSchedule>> RegularInsert(List<RegularWorkScheduleSubmitModel> schedules)
        {
            try
            {
                // Holds one result per reply string, in reply order, so the results line up with
                // the strings ApiCaller returns.
                List<ResultHelper<WorkSchedule>> listResult = new List<ResultHelper<WorkSchedule>>();
                var serializedObj = ApiCaller.InsertWorkScheduleBulk(TokenHelper.TokenKey, schedules);

                foreach(var item in serializedObj)
                {
                    // No empty check here, unlike the single-reply methods; every item is passed
                    // straight to the deserializer.
                    listResult.Add(JsonConvert.DeserializeObject<ResultHelper<WorkSchedule>>(item));
                }
                
                return listResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<WorkSchedule> InsertWorkSchedule(List<AdditionalWorkScheduleSubmitModel> schedules)
        {
            try
            {
                string serializedObj = string.Empty;
                // Returned unchanged if the reply is empty, giving a blank result instead of null.
                ResultHelper<WorkSchedule> resultObj = new ResultHelper<WorkSchedule>();
                serializedObj = ApiCaller.InsertAdditionalWorkScheduleBulk(TokenHelper.TokenKey, schedules);
                if (!string.IsNullOrEmpty(serializedObj))
                {
                    resultObj = JsonConvert.DeserializeObject<ResultHelper<WorkSchedule>>(serializedObj);
                }
                return resultObj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        public static List<WorkSchedule> GetRegularWorkSchedule()
        {
            // Null on an empty reply, as in GetAllWorkSchedule.
            List<WorkSchedule> workSchedules = null;
            try
            {
                var strResult = ApiCaller.GetWorkScheduleRegular(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(strResult))
                {
                    workSchedules = JsonConvert.DeserializeObject<List<WorkSchedule>>(strResult);
                }
                return workSchedules;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<object> DeleteRegularById(List<int> Ids)
        {
            ResultHelper<object> workSchedule = new ResultHelper<object>();
            try
            {
                var serializedObj = ApiCaller.DeleteWorkScheduleRegular(TokenHelper.TokenKey, Ids);
                // No empty check: the reply is deserialized whatever it holds, replacing the
                // default created above.
                workSchedule = JsonConvert.DeserializeObject<ResultHelper<object>>(serializedObj);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return workSchedule;
        }

        public static PagedResultModel<WorkSchedule> GetAdditionalWorkSchedule(DateTime startDate, int pageIndex, string nextUrl, int staffId)
        {
            PagedResultModel<WorkSchedule> workSchedules = null;
            try
            {
                // startDate, pageIndex, nextUrl and staffId go to ApiCaller unchanged; this method
                // does no paging of its own.
                var strResult = ApiCaller.GetWorkScheduleAdditional(TokenHelper.TokenKey, startDate, pageIndex, nextUrl, staffId);
                if (!string.IsNullOrEmpty(strResult))
                {
                    // Null on an empty reply; otherwise one page wrapped in PagedResultModel.
                    workSchedules = JsonConvert.DeserializeObject<PagedResultModel<WorkSchedule>>(strResult);
                }
                return workSchedules;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static ResultHelper<object> DeleteAdditionalById(List<int> Ids)
        {
            ResultHelper<object> workSchedule = new ResultHelper<object>();
            try
            {
                var serializedObj = ApiCaller.DeleteWorkScheduleAdditional(TokenHelper.TokenKey, Ids);
                // Same as DeleteRegularById, with no empty check before deserializing.
                workSchedule = JsonConvert.DeserializeObject<ResultHelper<object>>(serializedObj);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return workSchedule;
        }
    }
}
