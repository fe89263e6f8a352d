/*
 * Keeps the user's notification tag choices in persistent Settings and stores offline remote and
 * local notifications through NotificationService. NotificationSetting must be loaded, by
 * GetNotificationSetting or GetNotificationTags, before SetNotificationSetting edits it, and each
 * edit saves the whole setting back. SetDefaultNotificationTags seeds four tags when the
 * ISFIRSTTIME setting is empty.
 */
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Models;
using PrideRio.Core.Helpers;
using System;
using System.Linq;
namespace PrideRio.Core.ViewModel
{
    public class NotificationSettingsViewModal : BaseViewModel
    {
        public NotificationSettings NotificationSetting { get; set; }
        public List<PushNotification> RemoteNotificationList { get; set; }
        public List<LocalNotification> LocalNotificationList { get; set; }

        /// <summary>
        /// Adds tagString when switchValue is true and removes it when false, then persists the
        /// whole NotificationSetting.
        /// </summary>
        public void SetNotificationSetting(string tagString,bool switchValue)
        {
            try
            {
                // With no tag list yet, a fresh one is created, so a false switch finds nothing to
                // remove in this branch.
                if (NotificationSetting.NotificationTags == null) //for fresh installation
                {
                    NotificationSetting.NotificationTags = new List<string>();
                    if (switchValue)
                    {
                        NotificationSetting.NotificationTags.Add(tagString);
                    }
                    else
                    {
                        var tag=NotificationSetting.NotificationTags.FirstOrDefault(s => s.Contains(tagString));
                        if(tag != null)
                        {
                            NotificationSetting.NotificationTags.Remove(tagString);
                        }
                    }
                }
                else
                {
                    if (switchValue)
                    {
                        // Adds without checking, so turning on a tag that is already present
                        // stores it twice.
                        NotificationSetting.NotificationTags.Add(tagString);
                    }
                    else
                    {
                        // The lookup matches any tag containing tagString, but Remove deletes only
                        // an exact match and only its first occurrence. E.g. a stored
                        // cancel_booking with tagString cancel removes nothing.
                        var tag = NotificationSetting.NotificationTags.FirstOrDefault(s => s.Contains(tagString));
                        if (tag != null)
                        {
                            NotificationSetting.NotificationTags.Remove(tagString);
                        }
                    }
                }
                Settings.NotificationSettingKEY = NotificationSetting;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public void GetNotificationSetting()
        {
            NotificationSetting = Settings.NotificationSettingKEY;
        }
        public string[] GetNotificationTags()
        {
            try
            {
                NotificationSetting = Settings.NotificationSettingKEY;
                // Needs a stored setting with a tag list; a null at either level throws.
                var notificationList = NotificationSetting.NotificationTags.ToArray();
                return notificationList;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public void SetDefaultNotificationTags()
        {
            try
            {
                // Writes the four defaults only when the ISFIRSTTIME setting is empty; otherwise
                // the stored tags are left alone.
                if (Settings.ISFIRSTTIME == "")
                {
                    NotificationSettings ObjNotificationSettings = new NotificationSettings();
                    Settings.NotificationSettingKEY = new NotificationSettings();
                    ObjNotificationSettings.NotificationTags = new List<string>() { "approve_booking", "unapprove_booking", "reschedule_booking", "cancel_booking" };
                    Settings.NotificationSettingKEY = ObjNotificationSettings;
                }
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Passes straight through to the service with no try block, unlike the list loaders.
        /// </summary>
        public void InsertOfflineRemoteNotification(PushNotification list, string dbPath)
        {
            PrideRio.Core.Data.Services.NotificationService.InsertOfflineRemoteNotification(list, dbPath);
        }
        public void GetOfflineRemoteNotificationList(string dbPath)
        {
            try
            {
                RemoteNotificationList=PrideRio.Core.Data.Services.NotificationService.GetOfflineRemoteNotificationList(dbPath);
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        public void InsertOfflineLocalNotification(LocalNotification list, string dbPath)
        {
            PrideRio.Core.Data.Services.NotificationService.InsertOfflineLocalNotification(list, dbPath);
        }

        public void DeleteOfflineLocalNotification(LocalNotification list, string dbPath)
        {
            PrideRio.Core.Data.Services.NotificationService.DeleteOfflineLocalNotification(list, dbPath);
        }

        public void GetOfflineLocalNotificationList(string dbPath)
        {
            try
            {
                LocalNotificationList = PrideRio.Core.Data.Services.NotificationService.GetOfflineLocalNotificationList(dbPath);
                // Sorted by AppointmentStartTime, earliest first, before it is exposed.
                LocalNotificationList = LocalNotificationList.OrderBy(p => p.AppointmentStartTime).ToList();
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

}
