/*
 * Fetches pages of the booking feed from the API, flags entries that already have a stored local
 * reminder, and caches each raw page in a local SQL table so the feed can be rebuilt offline.
 * GetBookingFeed reads reminders through GetOfflineLocalNotificationList and then saves the page
 * with InsertOffline. GetOfflineBookingFeed later re-parses every cached page and joins their
 * results. Both static database handles are shared by all methods, and each method that uses them
 * first re-creates them from the given path through EstablishConnection.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.Data.Services
{
    public class BookingFeedService
    {

        private static SQLDatabase<SLBookingFeed> db;
        private static SQLDatabase<LocalNotification> dbLocal;
        /// <summary>
        /// nextUrl selects the page to fetch. isRemove decides whether the cache is cleared before
        /// this page is stored, so true replaces all cached pages and false appends another one.
        /// </summary>
        public static PagedResultModel<BookingFeed> GetBookingFeed(string dbPath, bool isRemove, string nextUrl)
        {
            PagedResultModel<BookingFeed> bookingFeedResult = null;
            List<BookingFeed> bookingFeedList = null;
            try
            {
                string bookingFeedResponseString = ApiCaller.GetBookingFeed(TokenHelper.TokenKey, nextUrl);
                if (!string.IsNullOrEmpty(bookingFeedResponseString))
                {
                    bookingFeedResult = JsonConvert.DeserializeObject<PagedResultModel<BookingFeed>>(bookingFeedResponseString);
                    if (bookingFeedResult.Results.Count > 0)
                    {
                        bookingFeedList = (List<BookingFeed>)bookingFeedResult.Results;
                        if (bookingFeedList != null && bookingFeedList.Count > 0)
                        {
                            List<LocalNotification> localnotificationList = GetOfflineLocalNotificationList(dbPath);
                            if (localnotificationList != null && localnotificationList.Count > 0)
                            {
                                // Notification Ids are compared as strings against each booking Id
                                // turned into text, so a booking with Id 42 matches a notification
                                // whose Id is "42".
                                var reminderIds = localnotificationList.Select(p => p.Id).ToList();
                                // ToList forces the lazy Select to run; without it the
                                // IsReminderSet assignments would never execute.
                                List<BookingFeed> reminder = bookingFeedList.Where(c => reminderIds.Contains(c.Id.ToString())).Select(c =>
                                {
                                    c.IsReminderSet = true;
                                    return c;
                                }).ToList();

                            }
                        }
                        // Only pages with at least one result are cached. The stored text is the
                        // unmodified API response, so the reminder flags set above are not part of
                        // the cache.
                        InsertOffline(bookingFeedResponseString, dbPath, isRemove);
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return bookingFeedResult;
        }
         public static void EstablishConnection(string connectionPath)
        {
            db = OfflineDatabaseFactory.Create<SLBookingFeed>(connectionPath);
            dbLocal = OfflineDatabaseFactory.Create<LocalNotification>(connectionPath);
        }
        /// <summary>
        /// Any failure while writing the cache is swallowed, so a caching problem never stops the
        /// online feed from being returned.
        /// </summary>
        public static void InsertOffline(string bookingFeedResponseString, string dbPath, bool isRemove)
        {
            try
            {
                EstablishConnection(dbPath);
                if (isRemove)
                {
                    // Clearing first leaves this page as the only cached row.
                    db.DeleteAll("SLBookingFeed");
                }

                SLBookingFeed slbookingFeed = new SLBookingFeed();
                slbookingFeed.BookingFeedString = bookingFeedResponseString;
                db.Add(slbookingFeed);
            }
            catch (Exception exp)
            { }

        }
        /// <summary>
        /// Rebuilds the feed from every cached page in the order GetAll returns them. If anything
        /// fails, the entries collected up to that point are returned instead of an error.
        /// </summary>
        public static List<BookingFeed> GetOfflineBookingFeed(string dbPath)
        {
            List<BookingFeed> wrapper = new List<BookingFeed>();
            try
            {
                PagedResultModel<BookingFeed> bookingFeedResult = null;
                EstablishConnection(dbPath);
                List<SLBookingFeed> CatalogList = null;
                CatalogList = db.GetAll("SLBookingFeed");
                foreach (SLBookingFeed item in CatalogList)
                {
                    if (!string.IsNullOrEmpty(item.BookingFeedString))
                    {
                        bookingFeedResult = JsonConvert.DeserializeObject<PagedResultModel<BookingFeed>>(item.BookingFeedString);
                        if (bookingFeedResult.Results.Count > 0)
                        {
                            wrapper.AddRange(bookingFeedResult.Results);
                        }
                    }
                }

            }
            catch (Exception exp)
            {
            }
            return wrapper;
        }
        /// <summary>
        /// Deletes old reminders through DeleteOldLocalNotification before reading, so the returned
        /// list holds only what survives that pruning. Unlike the feed methods, errors here are
        /// rethrown.
        /// </summary>
        public static List<LocalNotification> GetOfflineLocalNotificationList(string dbPath)
        {
            try
            {
                EstablishConnection(dbPath);
                List<LocalNotification> notificationList = null;
                dbLocal.DeleteOldLocalNotification();
                notificationList = dbLocal.GetAll("LocalNotification");
                return notificationList;
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }
    }
}
