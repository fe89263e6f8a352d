/*
 * Wraps three appointment-status API calls. Each call passes the current TokenHelper.TokenKey to
 * ApiCaller and parses the JSON text that comes back with Json.NET. The list and insert calls
 * start from an empty default and keep it when the response is empty, while delete parses whatever
 * text is returned.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class AppointmentStatusService
    {
        /// <summary>
        /// Get Appointment Status
        /// </summary>
        public static List<AppointmentStatus> GetAppointmentStatusList()
        {
            try
            {
                List<AppointmentStatus> list = new List<AppointmentStatus>();
                string result = ApiCaller.GetAppointmentStatusList(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(result))
                {
                    list = JsonConvert.DeserializeObject<List<AppointmentStatus>>(result);
                }
                return list;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Insert Appointment Status
        /// </summary>
        public static ResultHelper<AppointmentStatus> Insert(AppointmentStatus appointmentStatus)
        {
            try
            {
                // Stays the returned value when the response is empty, so an empty answer yields a
                // default ResultHelper instead of null.
                ResultHelper<AppointmentStatus> responseStatusresult = new ResultHelper<AppointmentStatus>();
                string result = ApiCaller.InsertAppointmentStatus(TokenHelper.TokenKey, appointmentStatus);
                if (!string.IsNullOrEmpty(result))
                {
                    responseStatusresult = JsonConvert.DeserializeObject<ResultHelper<AppointmentStatus>>(result);
                }
                return responseStatusresult;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        public static ResultHelper<object> Delete(int Id)
        {
            ResultHelper<object> responseStatusresult = new ResultHelper<object>();
            try
            {
                string result = ApiCaller.DeleteAppointmentStatus(TokenHelper.TokenKey, Id);
                // The raw response is parsed without the empty-string guard that the other two
                // methods use.
                responseStatusresult = JsonConvert.DeserializeObject<ResultHelper<object>>(result);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return responseStatusresult;
        }
    }
}
