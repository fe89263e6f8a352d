/*
 * Sends appointment changes (cancel, review request, status update, reschedule) to ApiCaller with
 * the current TokenHelper.TokenKey. Each JSON reply becomes a ResultHelper through the shared
 * Parse helper. The class has no fields, so every call stands alone, and an exception from
 * ApiCaller or from JSON parsing is rethrown to the caller.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;

namespace PrideRio.Core.Data.Services
{
    /// <summary>
    /// Changes to one appointment. Each call returns a default result when the reply is empty.
    /// </summary>
    public class AppointmentService
    {
        /// <summary>
        /// TResult is the payload type: object for the three calls whose payload is not read here,
        /// and Appointment for a reschedule. A reply that is non-empty but not valid JSON throws
        /// instead of falling back to a default result.
        /// </summary>
        private static ResultHelper<TResult> Parse<TResult>(string jsonVal)
        {
            return string.IsNullOrEmpty(jsonVal) ? new ResultHelper<TResult>() : JsonConvert.DeserializeObject<ResultHelper<TResult>>(jsonVal);
        }

        public static ResultHelper<object> CancelAppointment(int appointmentId, bool isEmailSend)
        {
            try
            {
                return Parse<object>(ApiCaller.CancelAppointment(TokenHelper.TokenKey, appointmentId, isEmailSend));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public static ResultHelper<object> RequestForReview(int appointmentId)
        {
            try
            {
                return Parse<object>(ApiCaller.RequestForReview(TokenHelper.TokenKey, appointmentId));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        public static ResultHelper<object> UpdateAppointmentStatus(int appointmentId, int statusId)
        {
            try
            {
                return Parse<object>(ApiCaller.UpdateAppointmentStatus(TokenHelper.TokenKey, appointmentId, statusId));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// All eight arguments go to ApiCaller as given. Nothing here checks that startTime comes
        /// before endTime or that quantity is positive.
        /// </summary>
        public static ResultHelper<Appointment> RescheduleAppointment(int appointmentId, int staffId, DateTime startTime, DateTime endTime, bool isBreakTime, int quantity, bool email, bool sms)
        {
            try
            {
                return Parse<Appointment>(ApiCaller.RescheduleAppointment(TokenHelper.TokenKey, appointmentId, staffId, startTime, endTime, isBreakTime, quantity, email, sms));
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
    }
}
