/*
 * Holds booking-feed state for list screens and fills it from three sources: paged service
 * results, an offline store, or the appointments of an Order that is already loaded.
 * GetBookingFeed appends pages to BookingFeedList using the NextUrl cursor, GetOfflineBookingFeed
 * replaces the list in one step, and GetAppointments maps Order appointments into the same list,
 * taking customer fields from Order. Helpers turn a single feed item into a status label or an
 * add-on total, and MapObject wraps one item into a Booking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;

namespace PrideRio.Core.ViewModel
{
   public class BookingFeedViewModel
    {
       public List<BookingFeed> BookingFeedList { get; set; }
       public ResultHelper<object> Result { get; set; }
       public Order Order { get; set; }
         /// <summary>
         /// Does nothing unless Order is set. Otherwise it copies the order's appointments into
         /// AppointmentsList and rebuilds BookingFeedList from them, discarding whatever was loaded
         /// before.
         /// </summary>
         public void GetAppointments()
       {
           try
           {
               if(Order!=null)
               {
                   AppointmentsList = Order.Appointments.Select(p => p).ToList();
                   MapFeedToAppointment(AppointmentsList);
               }
             
           }
           catch (Exception ex)
           {

               throw ex;
           }
       }

         #region BookingFeed Result Screen
         public PagedResultModel<BookingFeed> BookingPageResult { get; set; }
         public string NextUrl { get; set; }
         public List<Appointment> AppointmentsList { get; set; }
         /// <summary>
         /// Loads the next page of the feed, passing dbPath, isRemove and the current NextUrl
         /// straight to the service. NextUrl only moves when a page has results, so an empty page
         /// leaves the cursor where it was, and a repeat call asks for the same page.
         /// </summary>
         public void GetBookingFeed(string dbPath,bool isRemove)
         {
             try
             {
                 BookingPageResult = BookingFeedService.GetBookingFeed(dbPath,isRemove, NextUrl);
                 if (BookingPageResult != null)
                 {
                     // An empty cursor means the first page, so earlier items are dropped. On
                     // later pages BookingFeedList must already exist from a first call.
                     if (string.IsNullOrEmpty(NextUrl))
                         BookingFeedList = new List<BookingFeed>();
                     if (BookingPageResult.Results.Count > 0)
                     {
                         BookingFeedList.AddRange(BookingPageResult.Results as List<BookingFeed>);
                         NextUrl = BookingPageResult.Next_URL;
                     }
                 }
             }
             catch (Exception ex)
             {
                 throw ex;
             }
         }
          /// <summary>
          /// Status checks run in priority order, so an item that is both cancelled and rescheduled
          /// reads "Cancelled". "Unapproved" is returned only when neither of those flags is set,
          /// and an approved item with neither flag yields "Booking".
          /// </summary>
          public string GetBookingTypeMessage(BookingFeed bookingFeed)
         {
             string Type = "Booking";
             if (bookingFeed.IsCancelled)
                 Type = "Cancelled";
             else if (bookingFeed.IsRescheduled)
                 Type = "Rescheduled";
             else if (!bookingFeed.IsApproved)
                 Type = "Unapproved";

             return Type;
         }

          /// <summary>
          /// Sums each add-on's Cost as a double and appends a label; for example, costs 5 and 2.5
          /// give "7.5(add-ons)". With no add-ons the result is a bare "0" without the label.
          /// </summary>
          public string CalculateAddons(BookingFeed feed)
          {
              double addonsubtotal = 0;
              if (feed.AddOn.Count > 0)
              {
                  foreach (OrderAddOn addon in feed.AddOn)
                  {
                      addonsubtotal = addonsubtotal + Convert.ToDouble(addon.Cost);
                  }
                  return addonsubtotal + "(add-ons)";
                }
              return "0";
          }
         #endregion
          #region BookingFeed History
          /// <summary>
          /// Stores the service's outcome in Result; the local feed lists are not updated.
          /// </summary>
          public void CancelAppointment(int AppointmentId,bool isEmailSend)
          {
              try
              {
                  Result = AppointmentService.CancelAppointment(AppointmentId, isEmailSend);
              }
              catch (Exception ex)
              {

                  throw ex;
              }
          }

          /// <summary>
          /// Copies staff, service and start time to the Booking and sets its Appointments to a
          /// one-item list that holds this same feed object.
          /// </summary>
          public Booking MapObject(BookingFeed bookingFeed)
          {
              Booking booking = new Booking()
              {
                StaffId = bookingFeed.StaffId,
                ServiceId = bookingFeed.ServiceId,
                AppointmentStartTime=bookingFeed.AppointmentStartTime

              };
              List<BookingFeed> appointmentfeed = new List<BookingFeed>();
              appointmentfeed.Add(bookingFeed);
              booking.Appointments = appointmentfeed;
              return booking;
          }
          /// <summary>
          /// Customer name, user name and picture come from Order.Customer rather than from the
          /// appointment, so Order must be set before calling. Staff and Service are dereferenced
          /// on each appointment. LastActivityDateTime is taken from the appointment's start time.
          /// </summary>
          public void MapFeedToAppointment(List<Appointment> appointmentList)
          {
              BookingFeedList = appointmentList.Select(a => new BookingFeed
              {
                  Id = a.Id,
                  OrderId = a.OrderId,
                  StaffId = a.StaffId,
                  StaffName = a.Staff.Name,
                  ServiceId = a.ServiceId,
                  ServiceName = a.Service.Title,
                  ServiceColor = a.Service.Color,
                  CustomerId = a.CustomerId,
                  CustomerFirstName = Order.Customer.FirstName,
                  CustomerLastName = Order.Customer.LastName,
                  CustomerUserName = Order.Customer.UserName,
                  CustomerProfileImage = Order.Customer.ProfilePicture,
                  AppointmentStartTime = a.StartTime,
                  AppointmentEndTime = a.EndTime,
                  LastActivityDateTime = a.StartTime,
                  Cost = a.Cost,
                  Quantity = a.Quantity,
                  DiscountCode = a.DiscountCode,
                  DiscountAmount = a.DiscountAmount,
                  DiscountDiscription = a.DiscountDescription,
                  IsApproved = a.IsApproved,
                  IsCancelled = a.IsCancelled,
                  IsFailed = a.IsFailed,
                  IsPaid = a.IsPaid,
                  IsRecurring = a.IsRecurring,
                  IsRescheduled = a.IsRescheduled,
                  ResourceName = a.ResourceName,
                  AddOn = a.AddOn

              }).ToList();
          }

          /// <summary>
          /// Replaces BookingFeedList with the stored feed at dbPath; NextUrl is left unchanged.
          /// </summary>
          public void GetOfflineBookingFeed(string dbPath)
          {
              try
              {
                  BookingFeedList = BookingFeedService.GetOfflineBookingFeed(dbPath);
              }
              catch (Exception ex)
              {
                  throw ex;
              }
          }

          #endregion
    }
}
