/*
 * Opens a SignalR hub connection over WebSockets with the bearer token and joins the group named
 * after a business id. It turns the hub's booking, customer and review messages into three .NET
 * events that carry the message text. SplitNotificationMessage parses booking feed JSON and
 * collects start times for a chosen staff member.
 */
using System;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.Http.Connections;
using System.Collections.Generic;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    public class NotificationListener
    {
        /// <summary>
        /// Raised from the hub handlers below; subscribers receive the message as a raw string.
        /// </summary>
        public event EventHandler<string> NewBookingReceived;
        public event EventHandler<string> NewCustomerReceived;
        public event EventHandler<string> NewReviewReceived;

        /// <summary>
        /// Returns false when the connection cannot be started or the group cannot be joined. The
        /// connection is held only in a local variable.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> StartListening(int businessId)
        {
            try
            {
                // The server base comes from the PRIDERIO_SERVER environment variable, or the
                // built-in default when it is unset. A trailing '/' is trimmed first so that
                // "/signalr/hubs" is not added after a double slash.
                HubConnection connection = new HubConnectionBuilder()
                                              .WithUrl((Environment.GetEnvironmentVariable("PRIDERIO_SERVER") ?? "https://dev-api.bookingservice.example").TrimEnd('/') + "/signalr/hubs", options =>
                                              {
                                                  // The token is read once, when the connection
                                                  // options are built.
                                                  options.Headers.Add("Authorization", "Bearer " + TokenHelper.TokenKey);
                                                  options.Transports = HttpTransportType.WebSockets;
                                              }).Build();


                // A failed start throws here and is reported to the caller as false.
                await connection.StartAsync();

                //after signalr connection established, this will join the group of business Id
                await connection.InvokeAsync("JoinGroupMobile", businessId.ToString());
                
                // Add, cancel and update all use OnBooking, so subscribers get one event for all
                // three kinds of change.
                connection.On<object>("AddBooking", OnBooking);
                connection.On<object>("CancelBooking", OnBooking);
                connection.On<object>("UpdateBooking", OnBooking);

                connection.On<object>("Addcustomer", OnCustomer);

                connection.On<object>("newReviewAlert", OnReview);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }


        public void OnCustomer(object message)
        {
            try
            {
                if (NewCustomerReceived != null)
                {
                    // Exceptions thrown by subscribers are swallowed, so they never reach the hub
                    // connection.
                    NewCustomerReceived.Invoke(this, message.ToString());
                }
            }
            catch (Exception)
            {

            }
        }

        public void OnReview(object message)
        {
            try
            {
                if (NewReviewReceived != null)
                {
                    NewReviewReceived.Invoke(this, message.ToString());
                }
            }
            catch (Exception)
            {

            }
        }

        public void OnBooking(object message)
        {
            // The message is expected to be a JSON array of strings, and only its first element is
            // forwarded. Parsing happens before the try block, so only exceptions from subscribers
            // are swallowed.
            string[] models = JsonConvert.DeserializeObject<string[]>(message.ToString());
            try
            {
                if (NewBookingReceived != null)
                {
                    NewBookingReceived.Invoke(this, models[0]);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A field that this class never clears, so dates build up across calls and the same list
        /// instance is returned each time.
        /// </summary>
        public List<DateTime> bookingDateList = new List<DateTime>();
        /// <summary>
        /// Only the first feed in the JSON array is checked. A staffId of 0 accepts any staff
        /// member: with staffId 0 and a feed staff of 7 the start time is added, but with staffId 5
        /// and a feed staff of 7 nothing is added.
        /// </summary>
        public List<DateTime> SplitNotificationMessage(string message, int staffId, List<int> appointmentIds)
        {
            List<BookingFeed> bookingFeeds = JsonConvert.DeserializeObject<List<BookingFeed>>(message);
            int bookingStaffId = bookingFeeds[0].StaffId;
            DateTime bookingStartTime = bookingFeeds[0].AppointmentStartTime;
            if (staffId == 0 || staffId == bookingStaffId)
            {
                bookingDateList.Add(bookingStartTime);
            }
            return bookingDateList;
        }

    }
}
