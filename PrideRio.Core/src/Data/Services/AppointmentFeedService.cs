using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    /// <summary>
    /// Bookings of a date window, cached as raw JSON lists (one SLAppointmentFeed row per list).
    /// </summary>
    public class AppointmentFeedService
    {
        private static SQLDatabase<SLAppointmentFeed> db;

        public static void EstablishConnection(string connectionPath)
        {
            db = OfflineDatabaseFactory.Create<SLAppointmentFeed>(connectionPath);
        }

        /// <summary>
        /// Runs synchronously. storeToLocal keeps the reply offline; isRemove and isRemoveDetails are
        /// passed on to InsertOfflineBookingList.
        /// </summary>
        public static List<BookingFeed> GetBookingsAsync(DateTime startDate, DateTime endDate, string dbPath, bool isRemove, bool storeToLocal, bool isRemoveDetails)
        {
            List<BookingFeed> bookings = new List<BookingFeed>();
            try
            {
                var jsonVal = ApiCaller.GetBookings(TokenHelper.TokenKey, startDate, endDate);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    bookings = JsonConvert.DeserializeObject<List<BookingFeed>>(jsonVal);
                    if (storeToLocal)
                    {
                        InsertOfflineBookingList(jsonVal, dbPath, isRemove, isRemoveDetails);
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return bookings;
        }

        /// <summary>
        /// isRemove replaces the cached bookings instead of adding to them; isRemoveDetails also drops
        /// the cached appointment details (SLOrder), which may no longer match.
        /// </summary>
        public static void InsertOfflineBookingList(string bookingsJson, string dbPath, bool isRemove, bool isRemoveDetails)
        {
            try
            {
                EstablishConnection(dbPath);
                if (isRemove)
                {
                    db.DeleteAll("SLAppointmentFeed");
                }
                if (isRemoveDetails)
                {
                    OfflineDatabaseFactory.Create<SLOrder>(dbPath).DeleteAll("SLOrder");
                }
                db.Add(new SLAppointmentFeed { AppointmentFeedString = bookingsJson });
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// All cached bookings, in stored order.
        /// </summary>
        public static List<BookingFeed> GetOfflineBooking(string dbPath)
        {
            List<BookingFeed> bookings = new List<BookingFeed>();
            try
            {
                EstablishConnection(dbPath);
                foreach (SLAppointmentFeed item in db.GetAll("SLAppointmentFeed"))
                {
                    if (!string.IsNullOrEmpty(item.AppointmentFeedString))
                    {
                        bookings.AddRange(JsonConvert.DeserializeObject<List<BookingFeed>>(item.AppointmentFeedString));
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return bookings;
        }

        public static List<LocalNotification> GetOfflineLocalNotificationList(string dbPath)
        {
            return NotificationService.GetOfflineLocalNotificationList(dbPath);
        }
    }
}
