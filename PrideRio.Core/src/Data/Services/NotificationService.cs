/*
 * Reads the notification count from the API and keeps two local SQL tables, one for received push
 * notifications and one for scheduled local notifications. Both table handles are static. Each
 * storage method first re-creates them from the given path through EstablishConnection, so every
 * call works on the database at the path it is given.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Services
{
    public class NotificationService
    {
        /// <summary>
        /// Never throws: on any failure, or when the response is empty, it returns a newly created
        /// Notification with default values.
        /// </summary>
        public static Notification GetNotification()
        {
                Notification objnotification = new Notification();
                try
                {
                    string resultNotifiaction = ApiCaller.GetNotificationCount(TokenHelper.TokenKey);
                    if (!string.IsNullOrEmpty(resultNotifiaction))
                    {
                        objnotification = JsonConvert.DeserializeObject<Notification>(resultNotifiaction);

                    }
                }
                catch (Exception ex)
                {

                }
            return objnotification;
        }


        private static SQLDatabase<PushNotification> dbRemote;
        private static SQLDatabase<LocalNotification> dbLocal;
        public static void EstablishConnection(string connectionPath)
        {
            dbRemote = OfflineDatabaseFactory.Create<PushNotification>(connectionPath);
            dbLocal = OfflineDatabaseFactory.Create<LocalNotification>(connectionPath);
        }
        /// <summary>
        /// Stores one received push notification; storage errors are rethrown to the caller.
        /// </summary>
        public static void InsertOfflineRemoteNotification(PushNotification list, string dbPath)
        {
            try
            {
                EstablishConnection(dbPath);
                dbRemote.Add(list);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        public static List<PushNotification> GetOfflineRemoteNotificationList(string dbPath)
        {
            try
            {
                EstablishConnection(dbPath);
                List<PushNotification> notificationList = null;
                // Returns every stored push notification, with no pruning step like the one the
                // local list has.
                notificationList = dbRemote.GetAll("PushNotification");
                return notificationList;
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }

        public static void InsertOfflineLocalNotification(LocalNotification list, string dbPath)
        {
            try
            {
                EstablishConnection(dbPath);
                dbLocal.Add(list);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Only the Id of the passed notification is used to find the row to delete.
        /// </summary>
        public static void DeleteOfflineLocalNotification(LocalNotification list, string dbPath)
        {
            try
            {
                EstablishConnection(dbPath);
                dbLocal.DeleteLocalNotificationByID(list.Id);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Prunes old entries with DeleteOldLocalNotification before reading, the same steps as the
        /// reminder lookup in BookingFeedService.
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
