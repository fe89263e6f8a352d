/*
 * Inserts and deletes appointment statuses through AppointmentStatusService and exposes each
 * service result for the caller to read.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;

namespace PrideRio.Core.ViewModel
{
    public class AppointmentStatusViewModel
    {
        public AppointmentStatusViewModel()
        {
            // Only AppointmentStatus is created here; Result and IntResult stay null until Insert
            // or DeleteById assigns them.
            AppointmentStatus = new AppointmentStatus();
        }
        public ResultHelper<AppointmentStatus> Result { get; set; }
        public ResultHelper<object> IntResult { get; set; }
        public AppointmentStatus AppointmentStatus { get; set; }
        public List<AppointmentStatus> AppointmentStatusList { get; set; }

        public void Insert()
        {
            try
            {
                Result = Data.Services.AppointmentStatusService.Insert(AppointmentStatus);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Takes a single id despite the parameter name and stores the service's result in
        /// IntResult.
        /// </summary>
        public void DeleteById(int IDs)
        {
            try
            {
                IntResult = Data.Services.AppointmentStatusService.Delete(IDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


    }
}
