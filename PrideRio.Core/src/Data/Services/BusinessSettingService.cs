/*
 * Fetches business settings, the business profile, bookings and notifications from the server
 * through ApiCaller, and turns the JSON into models with Newtonsoft.Json. The latest settings and
 * profile JSON are also kept in a local SQLite table for offline reads. Every online call passes
 * TokenHelper.TokenKey as its token. Fetchers that receive settings or profile JSON write it
 * straight to the offline store, and the offline getters later read it back by row key 1. Two
 * static database handles are shared by all callers and are recreated from the given path on each
 * offline insert or read.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using PrideRio.Core.Helpers;

namespace PrideRio.Core.Data.Services
{
    /// <summary>
    ///   <para>Don't forget to place SQLDatabase Dependency.</para>
    /// </summary>
    /// <remarks><para>serialize and Deserialize made with c# standard used on the platforms</para></remarks>
    public class BusinessSettingService
    {
        /// <summary>
        /// Shared handle for the settings table. EstablishConnectionBusinessSetting reassigns it
        /// before each offline use, so it reflects the last path given.
        /// </summary>
        private static SQLDatabase<SLBusinessSetting> dbBusinessSetting;
        /// <summary>
        /// Shared handle for the profile table, reassigned the same way.
        /// </summary>
        private static SQLDatabase<SLBusinessProfile> dbBusinessProfile;

        /// <summary>
        /// To get all the requirements for home displayed at the start using batch
        /// </summary>
        /// <returns>Use 4 indexes: BusinessSetting, BusinessProfile,ListOfToadayBookings,Notification
        ///  respectively</returns>
        public static List<object> GetBatchforHome(string dbPath, DateTime startDate, DateTime endDate,
            bool isRemove, bool storeToLocal, bool isRemoveDetails)
        {
            // Slots are added in a fixed order, with null for an empty response, so callers read
            // by position: 0 settings, 1 profile, 2 bookings, 3 notification.
            var batchList = new List<object>();

            try
            {
                // The response is indexed 0 to 3 below. A shorter array throws, and that exception
                // propagates out of the method.
                var jsonVal = ApiCaller.GetBatchforHome(TokenHelper.TokenKey, startDate, endDate);

                if (!string.IsNullOrEmpty(jsonVal[0]))
                {
                    // Deserialize first, then cache the raw JSON. The insert swallows its own
                    // errors, so a cache failure does not change what is returned.
                    batchList.Add(JsonConvert.DeserializeObject<BusinessSetting>(jsonVal[0]));
                    //Store The json to SQLite
                    InsertBusinessSettingOffline(jsonVal[0], dbPath);
                }
                else
                {
                    // Adding null keeps slot 0 in place so later indexes do not shift.
                    batchList.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonVal[1]))
                {
                    batchList.Add(JsonConvert.DeserializeObject<BusinessProfile>(jsonVal[1]));
                    //Store The json to SQLite
                    InsertBusinessProfileOffline(jsonVal[1], dbPath);
                }
                else
                {
                    batchList.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonVal[2]))
                {
                    // Bookings are written locally only when storeToLocal is true; isRemove and
                    // isRemoveDetails are passed through unchanged.
                    batchList.Add(JsonConvert.DeserializeObject<List<BookingFeed>>(jsonVal[2]));

                    //Store The json to SQLite
                    if (storeToLocal)
                    {
                        AppointmentFeedService.InsertOfflineBookingList(jsonVal[2], dbPath, isRemove, isRemoveDetails);
                    }
                }
                else
                {
                    batchList.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonVal[3]))
                {
                    // Notifications are returned but not cached.
                    batchList.Add(JsonConvert.DeserializeObject<Notification>(jsonVal[3]));
                }
                else
                {
                    batchList.Add(null);
                }
            }
            catch (Exception exp)
            {
                // Any exception from the call or from deserialization reaches the caller, and no
                // partial list is returned.
                throw exp;
            }

            return batchList;
        }


        /// <summary>
        /// To get all the requirements for home after the user comes from sleep mode i.e. by timer
        /// </summary>
        /// <returns>Use 2 indexes: ListOfToadayBookings,Notification
        ///  respectively</returns>
        public static List<object> GetBatchToRefreshHome(string dbPath, DateTime startDate, DateTime endDate, bool isRemove, bool storeToLocal, bool isRemoveDetails)
        {
            // Same positional contract as the home batch, but with two slots: 0 bookings, 1
            // notification.
            var batchList = new List<object>();
            try
            {
                // The response needs at least two entries; an index error propagates.
                var jsonVal = ApiCaller.GetBatchToRefreshHome(TokenHelper.TokenKey, startDate, endDate);

                if (!string.IsNullOrEmpty(jsonVal[0]))
                {
                    // Booking storage follows the same storeToLocal rule as the home batch.
                    batchList.Add(JsonConvert.DeserializeObject<List<BookingFeed>>(jsonVal[0]));

                    //Store The json to SQLite
                    if (storeToLocal)
                    {
                        AppointmentFeedService.InsertOfflineBookingList(jsonVal[0], dbPath, isRemove, isRemoveDetails);
                    }
                }
                else
                {
                    batchList.Add(null);
                }

                if (!string.IsNullOrEmpty(jsonVal[1]))
                {
                    batchList.Add(JsonConvert.DeserializeObject<Notification>(jsonVal[1]));
                }
                else
                {
                    batchList.Add(null);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return batchList;
        }

        public static BusinessSetting GetBusinessSetting(string dbPath)
        {
            // Stays null when the server returns null or an empty string, so callers must handle a
            // null setting.
            BusinessSetting setting = null;
            string jsonVal = null;
            try
            {

                // This call returns a single JSON string rather than an array, unlike the batch
                // calls.
                jsonVal = ApiCaller.GetBusinessSetting(TokenHelper.TokenKey);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    setting = JsonConvert.DeserializeObject<BusinessSetting>(jsonVal);
                    // Caching happens only after deserialization succeeds, so JSON that makes
                    // deserialization throw is not stored by this call.
                    InsertBusinessSettingOffline(jsonVal, dbPath);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return setting;
        }

        /// <summary>
        /// To get the details of Business Profile 
        /// </summary>
        /// <returns>
        ///  <para>Model:: <see cref="BusinessProfile" /> </para>
        /// </returns>
        public static BusinessProfile GetBusinessProfile(string dbPath)
        {
            BusinessProfile profile = null;
            string jsonVal = null;

            try
            {
                jsonVal = ApiCaller.GetBusinessProfile(TokenHelper.TokenKey);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    // Same order as for settings: the profile is cached only after it
                    // deserializes.
                    profile = JsonConvert.DeserializeObject<BusinessProfile>(jsonVal);
                    InsertBusinessProfileOffline(jsonVal, dbPath);
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return profile;
        }

        #region BModules

        /// <summary>
        /// To Upload Image for Business Logo (Used on Platform base Options::Setting,BusinessProfile)
        /// </summary>
        /// <remarks>
        ///  PostType: Attached Image of type byte[]
        /// </remarks>
        /// <returns>
        ///  <para>Model:: <see cref="ResultHelper{TResult}" /> Type: string</para>
        /// </returns>
        public static ResultHelper<object> UploadBusinessLogo(byte[] image)
        {
            // Starts as an empty ResultHelper, so an empty response still yields a non-null result
            // rather than null.
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                // The image bytes go to ApiCaller as given, and the reply is deserialized as
                // ResultHelper<object>, so callers get its data as plain objects.
                var jsonVal = ApiCaller.UploadBusinessLogo(TokenHelper.TokenKey, image);
                if (!string.IsNullOrEmpty(jsonVal))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(jsonVal);

                }
            }
            catch (Exception exp)
            {
                throw exp;
            }

            return result;
        }

        /// <summary>
        /// To Save Business Setting by Validation
        /// </summary>
        /// <param name="key"> 
        /// <para>LogoUrl</para>
        /// <para>ReceiveEmail</para>
        /// <para>IsMultilocationModeActive</para>
        /// <para>MinAppointmentSlotTime</para>
        /// <para>IsAutoApprovalEnabled</para>
        /// <para>IsAppointmentExpiryEnabled</para>
        /// <para>IsAutoReminderEnabled</para>
        /// <para>IsSendBookingConfirmation</para>
        /// <para>AppointmentExpirySlotTime</para>
        /// <para>CellPhone</para>
        /// </param>
        /// <param name="valueType">
        /// <para>string if LogoUrl,CellPhone</para>
        /// <para>bool if  ReceiveEmail,IsMultilocationModeActive,IsAutoApprovalEnabled,IsAppointmentExpiryEnabled,IsAutoReminderEnabled,IsSendBookingConfirmation </para>
        /// <para>decimal if MinAppointmentSlotTime,AppointmentExpirySlotTime</para>
        /// </param>
        /// <returns>
        /// <para>Model:: <see cref="ResultHelper" /> with Not Null in Validation and Null 
        /// in Success </para>
        /// </returns>
        /// <remarks>
        /// Invalid Key would be returned with Validation Error
        /// </remarks>
        public static ResultHelper<object> UpdateSetting(string key, object valueType)
        {
            // key and valueType go to the server unchanged. This method does no validation of its
            // own and only deserializes the reply.
            ResultHelper<object> res = new ResultHelper<object>();
            try
            {
                var jsonVal = ApiCaller.UpdateBusinessSetting(TokenHelper.TokenKey, key, valueType);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    res = JsonConvert.DeserializeObject<ResultHelper<object>>(jsonVal);
                }
                return res;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// To Elevate Policy
        /// </summary>
        /// <param name="appointment"></param>
        /// <param name="cancellation"></param>
        /// <param name="termsAndCondition"></param>
        /// <returns>
        ///  <para>Model:: <see cref="ResultHelper{TResult}" /> Type: <see cref="Policy"/></para>
        /// </returns>
        public static ResultHelper<Policy> UpdateBusinessPolicy(string appointment, string cancellation, string termsAndCondition)
        {
            // The default empty result is returned when the reply is empty.
            ResultHelper<Policy> result = new ResultHelper<Policy>();

            try
            {
                var jsonVal = ApiCaller.UpdateBusinessPolicy(TokenHelper.TokenKey, appointment,
                    cancellation, termsAndCondition);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<Policy>>(jsonVal);
                }
                return result;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// To Update Business Profile on Save changes
        /// </summary>
        /// <returns>
        ///  <para>Model:: <see cref="ResultHelper{TResult}" /> Type: <see cref="BusinessProfile"/></para>
        /// </returns>
        public static ResultHelper<BusinessProfile> UpdateProfile(BusinessProfile profile)
        {
            ResultHelper<BusinessProfile> result = new ResultHelper<BusinessProfile>();
            try
            {
                // The whole profile object is sent, and the reply, not the passed object, becomes
                // the returned data.
                var jsonVal = ApiCaller.UpdateBusinessProfile(TokenHelper.TokenKey, profile);

                if (!string.IsNullOrEmpty(jsonVal))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<BusinessProfile>>(jsonVal);
                }
                return result;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        #endregion

        #region Offline BusinessSetting SQLite

        public static void EstablishConnectionBusinessSetting(string connectionPath)
        {
            // Creates a new handle from the path on every call and overwrites the shared field, so
            // the latest path applies to all users of the field.
            dbBusinessSetting = OfflineDatabaseFactory.Create<SLBusinessSetting>(connectionPath);
        }

        public static void InsertBusinessSettingOffline(string settingString, string dbPath)
        {
            try
            {
                // Reconnects before each write so the handle matches dbPath even if another path
                // was used earlier.
                EstablishConnectionBusinessSetting(dbPath);

                // Clears the table before adding so it holds only the newest settings JSON.
                dbBusinessSetting.DeleteAll("SLBusinessSetting");

                SLBusinessSetting setting = new SLBusinessSetting();
                setting.BusinessSettingString = settingString;

                // Any failure in this block, including in the add, is swallowed, so callers cannot
                // tell whether the cache was written.
                dbBusinessSetting.Add(setting);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Offline counterpart of GetBusinessSetting. Every exception is caught, so it returns null
        /// instead of throwing.
        /// </summary>
        public static BusinessSetting GetBusinessSettingOffline(string dbPath)
        {
            BusinessSetting setting = null;

            try
            {
                // Reconnects before reading so the handle targets dbPath.
                EstablishConnectionBusinessSetting(dbPath);

                SLBusinessSetting settingModel = null;

                // Reads the row with key 1. If no row comes back or the read fails, the exception
                // lands in the empty catch and the method returns null.
                settingModel = dbBusinessSetting.Get(1, "SLBusinessSetting");

                if (!string.IsNullOrEmpty(settingModel.BusinessSettingString))
                {
                    // An empty stored string also leaves the result null.
                    setting = JsonConvert.DeserializeObject<BusinessSetting>(settingModel.BusinessSettingString);
                }
            }

            catch (Exception)
            {
            }

            return setting;
        }

        #endregion

        #region Offline BusinessProfile SQLite

        public static void EstablishConnectionBusinessProfile(string connectionPath)
        {
            // Same pattern as the settings handle: each call replaces the shared field.
            dbBusinessProfile = OfflineDatabaseFactory.Create<SLBusinessProfile>(connectionPath);
        }

        public static void InsertBusinessProfileOffline(string profileString, string dbPath)
        {
            try
            {
                EstablishConnectionBusinessProfile(dbPath);

                // Clears the table first so only the newest profile JSON is kept; errors are
                // swallowed as they are for settings.
                dbBusinessProfile.DeleteAll("SLBusinessProfile");

                SLBusinessProfile profile = new SLBusinessProfile();
                profile.BusinessProfileString = profileString;

                dbBusinessProfile.Add(profile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Offline counterpart of GetBusinessProfile. It returns null rather than throwing on any
        /// failure.
        /// </summary>
        public static BusinessProfile GetBusinessProfileOffline(string dbPath)
        {
            BusinessProfile profile = null;

            try
            {
                EstablishConnectionBusinessProfile(dbPath);
                SLBusinessProfile profileModel = null;

                // Reads by key 1; a missing row, an empty string or any failure all give null.
                profileModel = dbBusinessProfile.Get(1, "SLBusinessProfile");

                if (!string.IsNullOrEmpty(profileModel.BusinessProfileString))
                {
                    profile = JsonConvert.DeserializeObject<BusinessProfile>(profileModel.BusinessProfileString);
                }
            }
            catch (Exception)
            {
            }
            return profile;
        }

        #endregion
    }
}
