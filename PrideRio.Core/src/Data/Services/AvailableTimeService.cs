/*
 * Fetches bookable time slots from the remote API and turns the JSON reply into AvailableTime
 * lists. Each method sends the shared TokenHelper.TokenKey, along with its own ids and date, to
 * the matching ApiCaller call. A non-empty reply is deserialized with Newtonsoft.Json, a null or
 * empty reply yields null, and any exception is rethrown to the caller.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class AvailableTimeService
    {
        /// <summary>
        /// Slots for a new booking of serviceId with staffId on date; interval is handed to the API
        /// unchanged, and null comes back on an empty reply, so callers must null-check before
        /// iterating.
        /// </summary>
        public static List<AvailableTime> GetAvailableTimes(int serviceId, int staffId, DateTime date, int interval)
        {
            try
            {
                List<AvailableTime> timeList = null;
                var result = ApiCaller.GetAvailableTimes(TokenHelper.TokenKey, serviceId, staffId, date, interval);
                if (!string.IsNullOrEmpty(result))
                {
                    timeList = JsonConvert.DeserializeObject<List<AvailableTime>>(result);
                }
                return timeList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static List<AvailableTime> GetAvailableTimesForReschedule(int appointmentId, int staffId, DateTime date)
        {
            try
            {
                List<AvailableTime> timeList = null;
                var result = ApiCaller.GetAvailableTimesForReschedule(TokenHelper.TokenKey, appointmentId, staffId, date);
                if (!string.IsNullOrEmpty(result))
                {
                    timeList = JsonConvert.DeserializeObject<List<AvailableTime>>(result);
                }
                return timeList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// End-time counterpart of GetAvailableTimesForReschedule; it also sends serviceId and
        /// follows the same null-on-empty rule.
        /// </summary>
        public static List<AvailableTime> GetAvailableEndTimesForReschedule(int appointmentId, int staffId, int serviceId, DateTime date)
        {
            try
            {
                List<AvailableTime> timeList = null;
                var result = ApiCaller.GetAvailableEndTimesForReschedule(TokenHelper.TokenKey, appointmentId, staffId, serviceId, date);
                if (!string.IsNullOrEmpty(result))
                {
                    timeList = JsonConvert.DeserializeObject<List<AvailableTime>>(result);
                }
                return timeList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
