/*
 * Holds postal-code screen state and drives PostalCodesService for loading, marking entries linked
 * to a staff member, saving, deleting, and filtering or counting by status and staff links.
 * GetPostalCodes fills PostalCodesList and then marks entries for one staff id. Submit validates
 * PostalCodes, copies the StaffList ids into it, and chooses insert or update. Write outcomes land
 * in Result and deletes in IntResult, and each call replaces that object with the service's reply.
 * The constructor creates Result, IntResult, PostalCodes and StaffList, but not PostalCodesList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Data.Models;

namespace PrideRio.Core
{
    public class PostalCodesViewModel : BaseViewModel
    {
        public PostalCodesViewModel()
        {
            Result = new ResultHelper<PostalCodes>();
            IntResult = new ResultHelper<int>();
            this.PostalCodeIds = new List<int>();
            this.PostalCodes = new PostalCodes();
            this.StaffList = new List<Staff>();
        }

        public ResultHelper<PostalCodes> Result { get; set; }
        public ResultHelper<int> IntResult { get; set; }
        public List<Staff> StaffList { get; set; }
        public PostalCodes PostalCodes { get; set; }
        /// <summary>
        /// Left null until GetPostalCodes runs; FilterByStaff checks for that null.
        /// </summary>
        public List<PostalCodes> PostalCodesList { get; set; }       
        public List<int> PostalCodeIds { get; set; } 

        public void GetPostalCodes(int staffIds)
        {
            try
            {
                this.PostalCodesList = PostalCodesService.GetAllPostalCodes() ?? new List<PostalCodes>();
                // Sorts enabled entries first, since false orders before true. OrderBy is stable,
                // so the service order holds within each group. Example: [A off, B on, C on]
                // becomes [B, C, A].
                this.PostalCodesList = PostalCodesList.OrderBy(p => p.IsEnabled == false).ToList();
                // Depends on PostalCodesList having been set; a null list from the service is
                // replaced by an empty one.
                this.FilterByStaff(staffIds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void FilterByStaff(int staffId)
        {
            if (this.PostalCodesList != null)
            {
                // A staff id of 0 marks nothing.
                if (staffId != 0)
                {
                    // ToList runs the Select so that its side effect sets IsSelected on every
                    // entry whose Staff contains staffId or 0. Marks are only added here; no entry
                    // is unselected.
                    var staffList = this.PostalCodesList.Where(c => c.Staff.Contains(staffId) || c.Staff.Contains(0))
                        .Select(c => { c.IsSelected = true; return c; }).ToList();
                }
            }
        }

        public void Insert()
        {
            try
            {
                // Cleared first so that, if the service throws, the old Result is left without a
                // stale message; on success the whole object is replaced.
                Result.Message = string.Empty;
                Result = PostalCodesService.Insert(this.PostalCodes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Update(List<PostalCodes> postalCodesList)
        {
            try
            {
                // Same clearing as in Insert before the reply replaces Result.
                Result.Message = string.Empty;
                Result = PostalCodesService.Update(postalCodesList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Submit()
        {
            // Checks run in order, and only the first failure sets Result.Message; nothing is sent
            // to the service in that case.
            if (string.IsNullOrEmpty(this.PostalCodes.Code))
            {
                Result.Message = "Postal Code is Empty";
            }
            else if (string.IsNullOrEmpty(this.PostalCodes.Area))
            {
                Result.Message = "Area is Empty";
            }
            else
            {
                // A null StaffList leaves Staff as it is; an empty one unlinks every staff member.
                if(this.StaffList != null)
                {
                    this.PostalCodes.Staff = this.StaffList.Select(p => p.Id).ToList();
                }
                // Id 0 means a new record and goes to Insert; any other id is sent to Update as a
                // one-item list.
                if (this.PostalCodes.Id == 0)
                {
                    Insert();
                }
                else
                {
                    List<PostalCodes> postalCodesList = new List<PostalCodes>();
                    postalCodesList.Add(this.PostalCodes);
                    Update(postalCodesList);
                }                
            }
        }

        public void Delete(List<int> Ids)
        {
            try
            {
                // Same clearing pattern as Insert, but applied to IntResult.
                IntResult.Message = string.Empty;
                IntResult = PostalCodesService.DeleteById(Ids);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns entries matching one of four exact status labels. Any other value, null
        /// included, returns the given list itself, not a copy.
        /// </summary>
        public List<PostalCodes> FilterList(string stringValue, List<PostalCodes> list)
        {
            try
            {
                List<PostalCodes> filteredList = new List<PostalCodes>();
                if (stringValue == "Active")
                {
                    filteredList = list.Where(p => p.IsEnabled).ToList();
                }
                else if (stringValue == "Inactive")
                {
                    filteredList = list.Where(p => p.IsEnabled == false).ToList();
                }
                else if (stringValue == "Linked to Staff")
                {
                    filteredList = list.Where(p => p.Staff.Count > 0).ToList();
                }
                else if (stringValue == "Not Linked to Staff")
                {
                    filteredList = list.Where(p => p.Staff.Count == 0).ToList();
                }
                else
                {
                    filteredList = list;
                }
                return filteredList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns five counts in a fixed order: total, enabled, disabled, linked to staff, and not
        /// linked, matching FilterList's branches. Example: three codes, two enabled and one with
        /// staff, gives [3, 2, 1, 1, 2].
        /// </summary>
        public List<int> FilterCount(List<PostalCodes> list)
        {
            try
            {
                List<int> filteredList = new List<int>();
                filteredList.Add(list.Count());
                filteredList.Add(list.Where(p => p.IsEnabled).ToList().Count());
                filteredList.Add(list.Where(p => p.IsEnabled == false).ToList().Count());                
                filteredList.Add(list.Where(p => p.Staff.Count > 0).ToList().Count());             
                filteredList.Add(list.Where(p => p.Staff.Count == 0).ToList().Count());
                return filteredList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
