/*
 * Loads an order and its related lookup data for one appointment into properties a view can bind
 * to. The booking in AppointmentFeedViewModel supplies the order id through its first appointment,
 * so it must be set before GetOrder, GetAppointmentDetailBatch or GetOrderOffline run;
 * GetOrderFromNotification takes the id directly instead. CurrentAppointment then picks the
 * matching appointment out of whichever Order was loaded last.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class AppointmentDetailViewModel : BaseViewModel
    {
        public AppointmentDetailViewModel()
        {

        }
        public Order Order { get; set; }
        public List<AppointmentStatus> AppointmentStatusList { get; set; }
        public Booking AppointmentFeedViewModel { get; set; }

        public List<Tax> TaxList { get; set; }
        #region Methods

        public void GetOrder(string dbPath, bool storeToLocal)
        {
            try
            {
                // The order id comes from the booking's first appointment, so a null booking or an
                // empty Appointments list fails here before the service is reached.
                this.Order = OrderService.GetOrder(this.AppointmentFeedViewModel.Appointments[0].OrderId, dbPath, storeToLocal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetAppointmentDetailBatch(string dbPath, bool storeToLocal)
        {
            try
            {
                List<object> list = new List<object>();
                // The batch result is positional: index 0 holds the Order, 1 the status list and 2
                // the tax list, and the casts below throw if the shape or types differ.
                list = OrderService.GetAppointmentDetailBatch(AppointmentFeedViewModel.Appointments[0].OrderId, dbPath, storeToLocal);
                this.Order = (Order)list[0];
                this.AppointmentStatusList = (List<AppointmentStatus>)list[1];
                // A placeholder with Id 0 is appended after the loaded statuses so it shows last;
                // it is added once per call to whatever list the service returned.
                this.AppointmentStatusList.Add(new AppointmentStatus() { Id = 0, Status = "Add New Status" });
                this.TaxList = (List<Tax>)list[2];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetOrderFromNotification(int orderId, string dbPath, bool storeToLocal)
        {
            try
            {
                List<object> list = new List<object>();
                // Uses the same positional batch but reads only indexes 0 and 1, so TaxList keeps
                // its previous value and no booking is needed.
                list = OrderService.GetAppointmentDetailBatch(orderId, dbPath, storeToLocal);
                this.Order = (Order)list[0];
                this.AppointmentStatusList = (List<AppointmentStatus>)list[1];

                this.AppointmentStatusList.Add(new AppointmentStatus() { Id = 0, Status = "Add New Status" });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetOrderOffline(string dbPath)
        {
            try
            {
                this.Order = OrderService.GetOrderOffline(this.AppointmentFeedViewModel.Appointments[0].OrderId, dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public Appointment CurrentAppointment
        {
            get
            {
                Appointment app = null;
                if (this.AppointmentFeedViewModel != null)
                {
                    if (this.Order != null)
                    {
                        // With a booking, the appointment in the order whose Id matches the
                        // booking's first appointment is returned; none gives null and more than
                        // one match throws from SingleOrDefault.
                        app = this.Order.Appointments.Where(p => p.Id == this.AppointmentFeedViewModel.Appointments[0].Id).SingleOrDefault();
                    }
                }
                else
                {
                    if (this.Order != null)
                    {
                        // Without a booking, the order's first appointment is used, and an order
                        // with no appointments throws here.
                        app = this.Order.Appointments[0];
                    }
                }

                return app;

            }
        }


        #endregion

    }
}
