/*
 * Holds the state for staff management screens and forwards each action to StaffService, keeping
 * what it returns in properties the view reads. Single-record edits go through Staff and Result,
 * while bulk, status and login actions put their outcome in IntResult. Listing methods fill
 * StaffList and then, for roles other than STAFF, mark the members whose ids are in staffIdList as
 * selected and move them to the front, so staffIdList has to be loaded (by GetStaffByService or
 * GetStaffBatch) before the list for those marks to appear. The service-assignment methods flag
 * ServiceList entries from Staff.AssignedService and write accepted assignments back to it.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class StaffSearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Creates an empty Staff and both result holders so that Insert, Update and
        /// AssignedServices can clear Message on them before any service call has run.
        /// </summary>
        public StaffSearchViewModel()
        {
            this.Staff = new Staff();
            this.Result = new ResultHelper<Staff>();
            this.IntResult = new ResultHelper<object>();
        }
        public List<Staff> StaffList { get; set; }
        public List<Service> ServiceList { get; set; }
        public List<Staff> StaffSelectedList { get; set; }
        /// <summary>
        /// Ids of staff linked to a service; ShowStaffActive matches them against StaffList to set
        /// IsSelected.
        /// </summary>
        public List<int> staffIdList { get; set; }
        public string Message { get; set; }
        public Staff Staff { get; set; }
        public ResultHelper<Staff> Result { get; set; }
        public ResultHelper<Object> IntResult { get; set; }

        public string StaffIntegrations { get; set; }

        public void Insert()
        {
            try
            {
                // The old message is cleared first; if the service throws, the previous Result
                // object stays in place with an empty message.
                Result.Message = string.Empty;
                Result = StaffService.Insert(Staff);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Update()
        {
            try
            {
                Result.Message = string.Empty;
                Result = StaffService.Update(Staff);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// An Id of 0 marks a staff member not yet saved, so it is inserted; any other Id updates
        /// the existing record, and either way the outcome lands in Result.
        /// </summary>
        public void Submit()
        {
            if (this.Staff.Id == 0)
            {
                this.Insert();
            }
            else
            {
                this.Update();
            }
        }

        public void DeleteStaffById(int Id)
        {
            // IntResult is reset before the call so that, if the service throws, the view does not
            // keep showing the previous action's outcome.
            this.IntResult = new ResultHelper<object>();

            try
            {
                this.IntResult = StaffService.DeleteById(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetStaffByID(int Id)
        {
            try
            {
                this.Staff = StaffService.GetStaffById(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each status method below passes the id list to the matching StaffService call and keeps
        /// only the returned result in IntResult; StaffList is not touched, so callers reload it to
        /// see the change.
        /// </summary>
        public void InActiveStaff(List<int> Ids)
        {
            try
            {
                this.IntResult = StaffService.InActiveStaff(Ids);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ActiveStaff(List<int> Ids)
        {
            try
            {
                this.IntResult = StaffService.ActiveStaff(Ids);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DisableStaffLogin(List<int> Id)
        {
            try
            {
                this.IntResult = StaffService.DisableStaffLogin(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void EnableStaffLogin(List<int> Id)
        {
            try
            {
                this.IntResult = StaffService.EnableStaffLogin(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void PublicStaff(List<int> Id)
        {
            try
            {
                this.IntResult = StaffService.PublicStaff(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void PrivateStaff(List<int> Id)
        {
            try
            {
                this.IntResult = StaffService.PrivateStaff(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AllowManagerLogin(List<int> Id)
        {
            try
            {
                this.IntResult = StaffService.AllowManagerLogin(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DisallowManagerLogin(List<int> Id)
        {
            try
            {
                this.IntResult = StaffService.DisallowManagerLogin(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateStaffLoginDetails(int staffId, string username, string password, bool sendMail)
        {
            try
            {
                this.IntResult = new ResultHelper<object>();
                this.IntResult = StaffService.UpdateStaffLoginDetails(staffId, username, password, sendMail);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetAllStaff(string dbPath, bool isDumpData, bool removeSuspended)
        {
            try
            {
                // isDumpData is passed straight through; with removeSuspended, staff hidden from
                // admin are dropped before the selection marks are applied.
                this.StaffList = StaffService.GetAllStaff(dbPath, isDumpData);
                if (removeSuspended)
                {
                    StaffList = StaffList.Where(q => !q.IsHiddenFromAdmin).ToList();
                }

                ShowStaffActive();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// For any role other than STAFF, sets IsSelected on each StaffList entry whose Id is in
        /// staffIdList, then sorts selected staff first: the key IsSelected == false is false for
        /// selected entries, and OrderBy is stable, so service order holds within each group. With
        /// staffIdList [3] and ids [1, 3, 5] the result is [3, 1, 5]. This method only sets flags,
        /// never clears them. For STAFF the list is left as loaded.
        /// </summary>
        public void ShowStaffActive()
        {
            if (this.GetRole() != "STAFF")
            {
                if (this.staffIdList != null)
                {
                    if (this.staffIdList.Count > 0)
                    {
                        foreach (var k in staffIdList)
                        {
                            if (this.StaffList != null)
                            {
                                foreach (var r in StaffList)
                                {
                                    if (r.Id == k)
                                        r.IsSelected = true;
                                }
                            }
                        }
                    }
                }
                this.StaffList = StaffList.OrderBy(p => p.IsSelected == false).ToList();
            }
        }


        public void SearchStaff(string searchText)
        {
            try
            {
                // Any text other than the empty string, null included, sets the prompt message;
                // StaffList is replaced either way.
                if (searchText != string.Empty && searchText != "")
                {
                    this.Message = "Please select Staff.";
                }
                this.StaffList = StaffService.SearchStaff(searchText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetStaffByService(int serviceId)
        {
            try
            {
                // A serviceId of 0 skips the prompt but still queries the service; the returned
                // ids drive ShowStaffActive's selection marks.
                if (serviceId != 0)
                {
                    this.Message = "Please select Staff.";
                }
                this.staffIdList = StaffService.GetStaffByService(serviceId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public void UplaodStaffImage(int Id, byte[] image)
        {
            try
            {
                // The outcome goes to IntResult only; the Staff property is not refreshed with the
                // new image.
                this.IntResult = StaffService.UploadStaffImage(Id, image);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetStaffIntegration(int Id)
        {
            try
            {
                var integrations = StaffService.GetStaffIntegration(Id);
                // Names are joined with commas and no spaces, so integrations named A and B give
                // "A,B"; a null or empty result gives the fixed text instead.
                if (integrations != null && integrations.Count > 0)
                {
                    List<string> listOfIntegrationsString = integrations.Select(p => p.Name).ToList();
                    this.StaffIntegrations = string.Join(",", listOfIntegrationsString);
                }
                else
                {
                    StaffIntegrations = "No Integrations";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void VerifyStaffEmail(int staffId)
        {
            this.IntResult = new ResultHelper<object>();
            try
            {
                this.IntResult = StaffService.VerifyStaffEmail(staffId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps a filter label to a predicate: Active and Suspended split on IsHiddenFromAdmin,
        /// Public and Private split on IsDisable among non-hidden staff only, and the two login
        /// labels split on IsLoginEnable whatever the hidden state. Labels must match exactly, case
        /// included; any other value, null too, returns the input list itself rather than a copy.
        /// </summary>
        public List<Staff> FilterList(string stringValue, List<Staff> list)
        {
            List<Staff> toReturn = new List<Staff>();

            if (stringValue == "Active")
            {
                toReturn = list.Where(p => !p.IsHiddenFromAdmin).ToList();
            }
            else if (stringValue == "Suspended")
            {
                toReturn = list.Where(p => p.IsHiddenFromAdmin).ToList();
            }
            else if (stringValue == "Public")
            {
                toReturn = list.Where(p => p.IsDisable == false && !p.IsHiddenFromAdmin).ToList();
            }
            else if (stringValue == "Private")
            {
                toReturn = list.Where(p => p.IsDisable == true && !p.IsHiddenFromAdmin).ToList();
            }
            else if (stringValue == "Who can Login")
            {
                toReturn = list.Where(p => p.IsLoginEnable == true).ToList();
            }
            else if (stringValue == "Who can't Login")
            {
                toReturn = list.Where(p => p.IsLoginEnable == false).ToList();
            }
            else
            {
                toReturn = list;
            }

            return toReturn;
        }

        /// <summary>
        /// Returns seven counts in the order total, active, suspended, public, private, can log in,
        /// cannot log in, matching FilterList's labels. Active plus suspended equals the total and
        /// public plus private equals active: 10 staff with 2 hidden and 3 of the other 8 disabled
        /// give 10, 8, 2, 5, 3, then the two login counts, which also sum to 10.
        /// </summary>
        public List<int> FilterCount(List<Staff> list)
        {
            try
            {
                List<int> countList = new List<int>();
                countList.Add(list.Count());
                countList.Add(list.Where(p => !p.IsHiddenFromAdmin).Count());
                countList.Add(list.Where(p => p.IsHiddenFromAdmin).Count());
                countList.Add(list.Where(p => !p.IsDisable && !p.IsHiddenFromAdmin).Count());
                countList.Add(list.Where(p => p.IsDisable && !p.IsHiddenFromAdmin).Count());
                countList.Add(list.Where(p => p.IsLoginEnable).Count());
                countList.Add(list.Where(p => !p.IsLoginEnable).Count());
                return countList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetStaffBatch(int serviceId)
        {
            // Both results are reset first so a failed load leaves no stale outcome or selection
            // ids behind.
            this.IntResult = new ResultHelper<object>();
            this.staffIdList = new List<int>();

            try
            {
                List<object> publist = new List<object>();
                // Positional batch: index 0 is the staff list and index 1 the ids linked to the
                // service; hidden staff are removed before ShowStaffActive marks and reorders the
                // rest.
                publist = StaffService.GetStaffBatch(serviceId);
                StaffList = (List<Staff>)publist[0];
                staffIdList = (List<int>)publist[1];
                StaffList = StaffList.Where(q => !q.IsHiddenFromAdmin).ToList();
                ShowStaffActive();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Service Assignment

        public void GetAllServices(string dbPath, Staff staff)
        {
            try
            {
                // Services are loaded with the second flag false, then those already assigned to
                // the Staff property are flagged.
                ServiceList = ServiceService.GetAllServices(dbPath, false);
                FilterAssignedList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void FilterAssignedList()
        {
            try
            {
                // Staff must be set with a non-null AssignedService list, or this throws before
                // any flag is set.
                var assigned = Staff.AssignedService;
                var ids = assigned.Select(x => x.ServiceId);
                // The Select carries the side effect of setting IsSelected; ToList forces the lazy
                // query to run, without it no flag would change. Services not assigned keep
                // whatever flag they already had.
                ServiceList.Where(x => ids.Contains(x.Id)).Select(c => {
                    c.IsSelected = true;
                    return c;
                }).ToList();
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AssignedServices(List<Service> serviceList)
        {
            try
            {
                IntResult.Message = String.Empty;
                // One AssignedService per chosen service is built with ShowSelected false, and the
                // full set is sent for Staff.Id.
                List<AssignedService> select = serviceList.Select(a => new AssignedService { ServiceId = a.Id, ShowSelected = false }).ToList();
                IntResult = StaffService.StaffAssignedService(select, Staff.Id);
                // Only on success is the local assignment list replaced with the sent set, so
                // Staff matches what the service accepted; on failure the old assignments remain.
                if (IntResult.IsSuccess)
                {
                    Staff.AssignedService = new List<AssignedService>();
                    Staff.AssignedService.AddRange(select);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region SyncServices

        public void GetServiceOffline(string dbPath)
        {
            try
            {
                // Fills StaffList from the local store at dbPath without removing hidden staff or
                // applying selection marks and ordering.
                this.StaffList = StaffService.GetStaffOffline(dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
