/*
 * Stores the app's preferences and flags in the Plugin.Settings store from CrossSettings.Current,
 * one string key per property. Each property reads or writes that store on every access and caches
 * nothing, so a value set anywhere is seen by the next get. Most values are plain strings,
 * including flags that look boolean. The recent search list and the notification settings are
 * stored as JSON text and rebuilt with Newtonsoft.Json on each read.
 */
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Models;

namespace PrideRio.Core.Helpers
{
    public static class Settings
    {
        /// <summary>
        /// Returned by most getters when their key has never been written, so callers get an empty
        /// string rather than null.
        /// </summary>
        static readonly string SettingsDefault = String.Empty;
        const string RoleKey = "rr_rolekey";
        const string LocationKey = "location_key";
        const string MirevioNameKey = "rs_mirevioname";

        const string ProfileName = "rs_profilename";
       
        /// <summary>
        /// The whole recent search list is kept as one JSON string under this key.
        /// </summary>
        const string RecentSearchKey = "rs_key";
        /// <summary>
        /// Default for reading RecentSearchKey; because it is empty, the getter skips deserializing
        /// and starts from an empty list.
        /// </summary>
        static string recentSearchCustomer = string.Empty;

        const string FirstTimeKey = "rs_firsttime";
        const string VersionKey = "rs_version";
        const string GettingStartedKey = "rs_gettingstarted";
        const string RememberMeKey = "FALSE";
        const string UsernameKey = "username";
        const string PasswordKey = "password";

        const string ReminderBeforeTime = "rs_reminderBeforeTime";

        //for the Notification
        static string staffInfo = string.Empty;
        /// <summary>
        /// NotificationSettingKEY keeps its JSON under this key; unlike the other keys it is a
        /// static field rather than a const.
        /// </summary>
        static string NotiSettings = "noti_key";
        /// <summary>
        /// Empty default for the notification read, which makes the getter return a new
        /// NotificationSettings instead of deserializing.
        /// </summary>
        static string notificationSetting = string.Empty;
        const string NotificationSettingFirstTimeKey = "rs_nsfirsttime";
        const string BackgroundImageForMobile = "rs_backgroundimageformobile";

        /// <summary>
        /// Looked up on each use rather than stored, so every property goes to whatever store
        /// CrossSettings.Current returns at that moment.
        /// </summary>
        static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        #region Setting Constants
        public static string ReminderBeforeTimeKEY
        {
            get
            {
                return AppSettings.GetValueOrDefault(ReminderBeforeTime, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(ReminderBeforeTime, value);
            }
        }

        public static string UsernameKEY
        {
            get
            {
                return AppSettings.GetValueOrDefault(UsernameKey, SettingsDefault);
            }  set
            {
                AppSettings.AddOrUpdateValue(UsernameKey, value);
            }
        }
        public static string PasswordKEY
        {
            get
            {
                return AppSettings.GetValueOrDefault(PasswordKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(PasswordKey, value);
            }
        }

        public static string RememberMeKEY
        {
            get
            {
                // The key and the default are the same constant, so before any write this returns
                // the string FALSE.
                return AppSettings.GetValueOrDefault(RememberMeKey, RememberMeKey);
            }
            set
            {
                AppSettings.AddOrUpdateValue(RememberMeKey, value);
            }
        }
        public static string RoleKEY
        {
            get
            {
                return AppSettings.GetValueOrDefault(RoleKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(RoleKey, value);
            }
        }

        public static string LocationKEY
        {
            get
            {
                return AppSettings.GetValueOrDefault(LocationKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LocationKey, value);
            }
        }
        public static string MirevioNameKEY
        {
            get
            {
                return AppSettings.GetValueOrDefault(MirevioNameKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(MirevioNameKey, value);
            }
        }

        public static string ISFIRSTTIME
        {
            get
            {
                return AppSettings.GetValueOrDefault(FirstTimeKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(FirstTimeKey, value);
            }
        }
        public static string IsVersionUpdated
        {
            get
            {
                return AppSettings.GetValueOrDefault(VersionKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(VersionKey, value);
            }
        }
        public static string ISGETTINGSTARTED
        {
            get
            {
                return AppSettings.GetValueOrDefault(GettingStartedKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(GettingStartedKey, value);
            }
        }

        /// <summary>
        /// Each get deserializes a new list, so changes to the returned list are not saved until it
        /// is assigned back. Each set serializes the whole value and replaces the stored list.
        /// </summary>
        public static List<RecentSearchCustomer> RSKEY
        {
            get
            {
                var json = AppSettings.GetValueOrDefault(RecentSearchKey, recentSearchCustomer);
                var RecentSearchCustomer = new List<RecentSearchCustomer>();
                if (json != string.Empty)
                {
                    RecentSearchCustomer = JsonConvert.DeserializeObject<List<RecentSearchCustomer>>(json);
                }
                // Sorting happens only on read, newest RegisteredDate first; the stored JSON keeps
                // the order of the last list assigned.
                var list = RecentSearchCustomer.OrderByDescending(k => k.RegisteredDate).ToList();
                return list;
            }
            set
            {
                var json = JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(RecentSearchKey, json);
            }
        }


        ////For Notification Key Only
        public static NotificationSettings NotificationSettingKEY
        {
            // Returns a new default NotificationSettings when nothing is stored, so a first run
            // gets an object rather than null.
            get
            {
                var json = AppSettings.GetValueOrDefault(NotiSettings, notificationSetting);
                var NotificationSetting = new NotificationSettings();
                if (json != string.Empty)
                {
                    NotificationSetting = JsonConvert.DeserializeObject<NotificationSettings>(json);
                }
                return NotificationSetting;
            }
            // Replaces the whole stored object; to change one option, read it, change it and
            // assign it back.
            set
            {
                var json = JsonConvert.SerializeObject(value);
                AppSettings.AddOrUpdateValue(NotiSettings, json);
            }
        }
        public static string ISNotificationSettionFirstTime
        {
            get
            {
                return AppSettings.GetValueOrDefault(NotificationSettingFirstTimeKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(NotificationSettingFirstTimeKey, value);
            }
        }
        public static string BackgroundImageForMobileKey
        {
            get
            {
                // Unlike most keys, which default to an empty string, an unset value reads as the
                // string FALSE.
                return AppSettings.GetValueOrDefault(BackgroundImageForMobile, "FALSE");
            }
            set
            {
                AppSettings.AddOrUpdateValue(BackgroundImageForMobile, value);
            }
        }
        #endregion

    }
}
