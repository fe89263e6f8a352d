/*
 * Wraps the staff calls of ApiCaller and keeps a one-row SQLite copy of the full staff list.
 * GetAllStaff is the only method that uses both. It may read the cache through GetStaffOffline,
 * falls back to the API, and after a good parse writes the raw JSON back through
 * InsertStaffOffline. The static dbStaff field is shared by the three offline methods, and each
 * reassigns it for its dbPath before use. The other methods send TokenHelper.TokenKey and their
 * arguments, then parse the reply into a list, a Staff or a ResultHelper.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.Data.Services
{
    /// <summary>
    /// Staff counterpart of ServiceService, with the same single-row offline cache pattern.
    /// </summary>
    public static class StaffService
    {
        /// <summary>
        /// Same cache rule as GetAllServices: with isDumpData true, the API is hit only when
        /// GetStaffOffline returns null, and only an API answer rewrites the cache.
        /// </summary>
        public static List<Staff> GetAllStaff(string dbPath,bool isDumpData)
        {
            // This stays empty when a usable cache is found, which skips both the parse and the
            // cache rewrite below.
            string staffString = string.Empty;
            List<Staff> staffList = null;
            try
            {
                // The cache is preferred here. For example, a cached row holding [] parses to an
                // empty list, not null, so the API is not called and the empty list is returned.
                if (isDumpData == true)
                {
                    staffList = GetStaffOffline(dbPath);
                    if (staffList == null)
                    {
                        staffString = ApiCaller.GetAllStaff(TokenHelper.TokenKey);
                    }
                }
                else
                {
                    // With isDumpData false the API is called every time, and any non-empty reply
                    // rewrites the cached row.
                    staffString = ApiCaller.GetAllStaff(TokenHelper.TokenKey);
                }
                // This test also fails after a cache hit, where staffList is already set, and
                // after an empty API reply, where null is returned and the cache is left as it
                // was.
                if (!string.IsNullOrEmpty(staffString))
                {
                    staffList = JsonConvert.DeserializeObject<List<Staff>>(staffString);
                    // Runs after a successful parse, so unparseable JSON never replaces the cached
                    // copy.
                    InsertStaffOffline(staffString, dbPath);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return staffList;
        }

        /// <summary>
        /// The search runs on the server on every call. Results are neither read from nor written
        /// to the offline copy.
        /// </summary>
        public static List<Staff> SearchStaff(string searchText)
        {
            List<Staff> staffList = null;
            try
            {
                string staffString = ApiCaller.SearchStaff(TokenHelper.TokenKey, searchText);
                if (!string.IsNullOrEmpty(staffString))
                {
                    staffList = JsonConvert.DeserializeObject<List<Staff>>(staffString);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return staffList;
        }

        /// <summary>
        /// Returns the ids from ResultHelper.Result. Returns null both for an empty response and
        /// when IsSuccess is false, so callers cannot tell those two cases apart.
        /// </summary>
        public static List<int> GetStaffByService(int serviceId)
        {
            List<int> staffList = null;
            ResultHelper<int> result = null;
            try
            {
                string json = ApiCaller.GetStaffByService(TokenHelper.TokenKey, serviceId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<int>>(json);
                    if (result.IsSuccess)
                    {
                        // ToList copies Result into a new List<int>, so the caller can change the
                        // list without touching the parsed ResultHelper.
                        staffList = result.Result.ToList();
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return staffList;
        }

        /// <summary>
        /// An empty response returns a new default ResultHelper, not null. The same holds for
        /// Update and the other ResultHelper methods that check for an empty string.
        /// </summary>
        public static ResultHelper<Staff> Insert(Staff staff)
        {
            try
            {
                ResultHelper<Staff> result = new ResultHelper<Staff>();
                string json = ApiCaller.InsertStaff(TokenHelper.TokenKey, staff);
                if (!string.IsNullOrEmpty((json)))
                {
                    // A non-empty reply that is not valid JSON makes DeserializeObject throw, and
                    // the exception reaches the caller instead of the default result.
                    result = JsonConvert.DeserializeObject<ResultHelper<Staff>>((json));
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Same shape as Insert but through UpdateStaff. No offline row changes, so a list from
        /// GetStaffOffline keeps the old values until GetAllStaff rewrites the cache.
        /// </summary>
        public static ResultHelper<Staff> Update(Staff staff)
        {
            try
            {
                ResultHelper<Staff> result = new ResultHelper<Staff>();
                string json = ApiCaller.UpdateStaff(TokenHelper.TokenKey, staff);
                if (!string.IsNullOrEmpty((json)))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<Staff>>((json));
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Deletes on the server only. The cached SLStaff row still lists this staff until the
        /// cache is rewritten or DeleteStaffOffline runs.
        /// </summary>
        public static ResultHelper<object> DeleteById(int StaffId)
        {
            // Set before the try block, so an empty reply returns this default instance, and only
            // a thrown exception skips the return.
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.DeleteStaffById(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Read from the server on every call, never from the cached list.
        /// </summary>
        public static Staff GetStaffById(int id)
        {
            Staff staffId = null;
            try
            {
                string json = ApiCaller.GetStaffById(TokenHelper.TokenKey, id);
                if (!string.IsNullOrEmpty(json))
                {
                    staffId = JsonConvert.DeserializeObject<Staff>(json);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return staffId;
        }

        /// <summary>
        /// InActiveStaff, ActiveStaff, DisableStaffLogin, EnableStaffLogin, PublicStaff,
        /// PrivateStaff, AllowManagerLogin and DisallowManagerLogin share one shape. The id list
        /// goes in a single request and the reply is parsed into ResultHelper&lt;object&gt;. An
        /// empty or duplicated list is passed on without a check.
        /// </summary>
        public static ResultHelper<object> InActiveStaff(List<int>StaffIds)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.InActiveStaff(TokenHelper.TokenKey, StaffIds);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Same request shape as InActiveStaff but through ApiCaller.ActiveStaff. The parameter
        /// StaffId holds a list of ids.
        /// </summary>
        public static ResultHelper<object> ActiveStaff(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.ActiveStaff(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }
        /// <summary>
        /// Cached staff data is not updated here, so it can differ from the server until
        /// GetAllStaff fetches the list again.
        /// </summary>
        public static ResultHelper<object> DisableStaffLogin(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.DisableStaffLogin(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Same shape as DisableStaffLogin, through ApiCaller.EnableStaffLogin.
        /// </summary>
        public static ResultHelper<object> EnableStaffLogin(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.EnableStaffLogin(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Like the other bulk calls, this sends the whole id list at once and leaves the offline
        /// row untouched.
        /// </summary>
        public static ResultHelper<object> PublicStaff(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.PublicStaff(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Same shape as PublicStaff, through ApiCaller.PrivateStaff.
        /// </summary>
        public static ResultHelper<object> PrivateStaff(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.PrivateStaff(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// The ids go to ApiCaller.AllowManagerLogin as one list, and the reply is returned as
        /// parsed.
        /// </summary>
        public static ResultHelper<object> AllowManagerLogin(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.AllowManagerLogin(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Same shape as AllowManagerLogin, through ApiCaller.DisallowManagerLogin.
        /// </summary>
        public static ResultHelper<object> DisallowManagerLogin(List<int> StaffId)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string json = ApiCaller.DisallowManagerLogin(TokenHelper.TokenKey, StaffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(json);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// The username, password and sendMail flag go straight to the API. No change is made
        /// locally.
        /// </summary>
        public static ResultHelper<object> UpdateStaffLoginDetails(int staffId, string username, string password, bool sendMail)
        {
            try
            {
                ResultHelper<object> result = new ResultHelper<object>();
                string json = ApiCaller.UpdateStaffLoginDetails(TokenHelper.TokenKey, staffId, username,password,sendMail);
                if (!string.IsNullOrEmpty((json)))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>((json));
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The image bytes go to ApiCaller as given. Size and format are not checked here.
        /// </summary>
        public static ResultHelper<object> UploadStaffImage(int Id, byte[] image)
        {
            ResultHelper<object> result = new ResultHelper<object>();
            try
            {
                string imagestring = ApiCaller.UploadStaffImage(TokenHelper.TokenKey, Id, image);
                if (!string.IsNullOrEmpty(imagestring))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>(imagestring);
                }
            }
            catch (Exception e)
            {

                throw e;
            }
            return result;
        }

        /// <summary>
        /// Only the staff id is sent. The caller reads the outcome from the returned ResultHelper,
        /// which is a default instance when the reply is empty.
        /// </summary>
        public static ResultHelper<object> VerifyStaffEmail(int staffId)
        {
            try
            {
                ResultHelper<object> result = new ResultHelper<object>();
                string json = ApiCaller.VerifyStaffEmail(TokenHelper.TokenKey, staffId);
                if (!string.IsNullOrEmpty((json)))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>((json));
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The assignments and staffId travel in one request through ApiCaller.StaffAssignService.
        /// No cached row is changed.
        /// </summary>
        public static ResultHelper<object> StaffAssignedService(List<AssignedService> assignedServices, int staffId)
        {
            try
            {
                ResultHelper<object> result = new ResultHelper<object>();
                string json = ApiCaller.StaffAssignService(TokenHelper.TokenKey, assignedServices, staffId);
                if (!string.IsNullOrEmpty((json)))
                {
                    result = JsonConvert.DeserializeObject<ResultHelper<object>>((json));
                }
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Result position 0 holds List&lt;Staff&gt; or null, and position 1 holds the id list or
        /// null. Both are read from one batch call.
        /// </summary>
        public static List<object> GetStaffBatch(int serviceId)
        {
            // Filled in fixed order, index 0 then index 1, with null placeholders, so without an
            // exception it always holds exactly two entries. Callers must cast each entry to its
            // type.
            List<object> batchRespose = new List<object>();
            try
            {
                List<string> jsonList = ApiCaller.GetStaffBatch(TokenHelper.TokenKey, serviceId);
                // Reads jsonList[0] and jsonList[1], so ApiCaller.GetStaffBatch must return at
                // least two entries or this throws.
                if (!string.IsNullOrEmpty(jsonList[0]))
                {
                    batchRespose.Add(JsonConvert.DeserializeObject<List<Staff>>(jsonList[0]));
                }
                else
                {
                    batchRespose.Add(null);
                }
                if (!string.IsNullOrEmpty(jsonList[1]))
                {
                    // For example, a reply with IsSuccess true and Result holding 3 and 7 puts a
                    // List<int> of 3 and 7 at index 1.
                    ResultHelper<int> serviceResult = JsonConvert.DeserializeObject<ResultHelper<int>>(jsonList[1]);
                    // When the second answer is non-empty but IsSuccess is false, null is added
                    // at index 1.
                    if (serviceResult.IsSuccess)
                    {
                        batchRespose.Add(serviceResult.Result.ToList());
                    }
                    else
                    {
                        batchRespose.Add(null);
                    }
                }
                else
                {
                    batchRespose.Add(null);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return batchRespose;
        }
        /// <summary>
        /// Returns null when the response is empty.
        /// </summary>
        public static List<Integration> GetStaffIntegration(int staffId)
        {
            List<Integration> result = null;
            try
            {
                // Integrations are fetched for staffId on every call and are not cached.
                string json = ApiCaller.GetStaffIntegrations(TokenHelper.TokenKey, staffId);
                if (!string.IsNullOrEmpty(json))
                {
                    result = JsonConvert.DeserializeObject<List<Integration>>((json));
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        #region offline Staff
        /// <summary>
        /// Reassigned on every offline call for the given path, like dbService.
        /// </summary>
        private static SQLDatabase<SLStaff> dbStaff;
        /// <summary>
        /// Each call builds a new SQLDatabase for the path, whose constructor creates the SLStaff
        /// table if it is absent, so the offline methods also work on a fresh file.
        /// </summary>
        public static void EstablishConnectionStaff(string connectionPath)
        {
            dbStaff = OfflineDatabaseFactory.Create<SLStaff>(connectionPath);
        }

        /// <summary>
        /// Replaces the single cached row. RegisteredDate is set to DateTime.Today, which is the
        /// date with the time at midnight, not the current moment.
        /// </summary>
        public static void InsertStaffOffline(string staffString, string dbPath)
        {
            try
            {
                EstablishConnectionStaff(dbPath);
                // Deleting first keeps the table at one row, which GetStaffOffline relies on when
                // it reads only index 0.
                dbStaff.DeleteAll("SLStaff");
                SLStaff staff = new SLStaff();
                staff.StaffString = staffString;
                staff.RegisteredDate = DateTime.Today;
                dbStaff.Add(staff);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Returns null when no row exists or its string is empty; GetAllStaff then falls back to
        /// the API.
        /// </summary>
        public static List<Staff> GetStaffOffline(string dbPath)
        {
            List<Staff> staffs = null;
            try
            {
                EstablishConnectionStaff(dbPath);
                List<SLStaff> sLStaffs = null;

                // InsertStaffOffline clears the table before writing, so at most one row is
                // expected here.
                sLStaffs = dbStaff.GetAll("SLStaff");
                if (sLStaffs.Count > 0)
                {
                    if (!string.IsNullOrEmpty(sLStaffs[0].StaffString))
                    {
                        // If the stored JSON does not parse, DeserializeObject throws and
                        // GetAllStaff rethrows instead of falling back to the API.
                        staffs = JsonConvert.DeserializeObject<List<Staff>>(sLStaffs[0].StaffString);
                    }
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
            return staffs;
        }

        /// <summary>
        /// Clears the staff cache. The declared List&lt;Service&gt; return value is always null.
        /// </summary>
        public static List<Service> DeleteStaffOffline(string dbPath)
        {
            List<Service> services = null;
            try
            {
                EstablishConnectionStaff(dbPath);

                // Only the SLStaff table is cleared. Other tables in the same file stay as they
                // are.
                dbStaff.DeleteAll("SLStaff");

            }
            catch (Exception ex)
            {

                throw ex;
            }
            return services;
        }
        #endregion
    }

}
