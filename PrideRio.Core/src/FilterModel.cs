/*
 * Builds the option lists and category tabs that a filter screen shows, and holds the chosen
 * values as plain properties. GetCategory decides which tabs appear for a report, from flags the
 * caller passes. GetAllSubCategory fills the option lists in one pass. Staff, service and
 * arrival-status lists come from data services on the first call and are reused after that, with
 * their selections cleared. The fixed option lists are rebuilt from literals on every call, so any
 * selection on them is lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;

namespace PrideRio.Core
{
    public class FilterViewModel:BaseViewModel
    {
        public FilterViewModel()
        {
        }
        public List<FilterListItem> StaffList { get; set; }
        public List<FilterListItem> ServiceList { get; set; }
        public List<Service> Services { get; set; }
        public List<FilterListItem> ArrivalStatusList { get; set; }
        public List<FilterListItem> AppointmentStatus { get; set; }
        public List<FilterCategory> FilterCategory { get; set; }
        public List<FilterListItem> ReminderOption { get; set; }
        public List<FilterListItem> FilterByDateOption { get; set; }
        public List<FilterListItem> CustomerStatusOption { get; set; }
        public List<FilterListItem> RecipientOption { get; set; }
        public List<FilterListItem> SmsTypeOption { get; set; }
        public List<FilterListItem> CreditForOption { get; set; }
        public List<FilterListItem> CreditTypeOption { get; set; }
        public List<Staff> Staffs { get; set; }
        public string SelectedReminder { get; set; }
        public string SelectedStatus { get; set; }
        public List<Staff> SelectedStaff { get; set; }
        public List<Service> SelectedService { get; set; }
        public int SelectedArrivalStatus { get; set; }
        public string Username { get; set; }
        public string DiscountCode { get; set; }
        public string CustomInfo { get; set; }
        public string Addon { get; set; }
        public string CustomerTag { get; set; }
        public int SelectedAppointmentStatus { get; set; }
        public string FilterBy { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string CustomerStatus { get; set; }
        public string Recipient { get; set; }
        public string Type { get; set; }
        public string CreditFor { get; set; }
        public string CreditType { get; set; }
        /// <summary>
        /// Loads arrival statuses once, mapping each status record's Id and Status into an
        /// unselected FilterListItem. Later calls keep the same list and item instances and only
        /// clear IsSelected, so any code holding a reference to this list sees the reset.
        /// </summary>
        public void GetArrivalStatus(string dbPath)
        {
            List<FilterListItem> list = new List<FilterListItem>();
            try
            {
                if (ArrivalStatusList == null || ArrivalStatusList.Count==0)
                {                    
                    var result = AppointmentStatusService.GetAppointmentStatusList();
                    list = result.Select(k => new FilterListItem { Id = k.Id, Title = k.Status, IsSelected = false }).ToList();
                }
                else
                {
                    // The lambda changes each item in place. ToList forces the lazy Select to run;
                    // without it no item would be cleared.
                    ArrivalStatusList.Select(c => { c.IsSelected = false; return c; }).ToList();
                    list = ArrivalStatusList;
                }
                ArrivalStatusList = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// A fetch happens only while StaffList is null or empty. Staffs keeps the full fetched
        /// list, and StaffList keeps only the staff not hidden from admin. For example, 5 staff
        /// with 2 hidden gives Staffs 5 entries and StaffList 3. If every staff member is hidden,
        /// StaffList stays empty, so each call fetches again.
        /// </summary>
        public void GetAllStaff(string dbPath)
        {
            List<FilterListItem> list = new List<FilterListItem>();
            try
            {
                if (StaffList == null || StaffList.Count==0)
                {
                    Staffs = StaffService.GetAllStaff(dbPath, true);
                    list = Staffs.Where(k=>!k.IsHiddenFromAdmin).Select(k => new FilterListItem { Id = k.Id, Title = k.Name, IsSelected = false }).ToList();
                }
                else
                {
                    // Clears selections on the cached items in place. ToList is what makes the
                    // Select run.
                    StaffList.Select(c => { c.IsSelected = false; return c; }).ToList();
                    list = StaffList;
                }

                StaffList = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Works the same way as GetAllStaff for services. Services keeps every fetched service,
        /// and ServiceList keeps the ones not hidden from admin, using Title as the label. An empty
        /// ServiceList makes the next call fetch again.
        /// </summary>
        public void GetAllService(string dbPath)
        {
            List<FilterListItem> list = new List<FilterListItem>();
            try
            {
                if (ServiceList == null || ServiceList.Count==0)
                {
                    Services = ServiceService.GetAllServices(dbPath, true);
                    list = Services.Where(k => !k.IsHiddenFromAdmin).Select(k => new FilterListItem { Id = k.Id, Title = k.Title, IsSelected = false }).ToList();
                }
                else
                {
                    ServiceList.Select(c => { c.IsSelected = false; return c; }).ToList();
                    list = ServiceList;
                }
                
                ServiceList = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        
        }
        /// <summary>
        /// Builds six fixed statuses with ids 1 to 6 in the order shown. The list is replaced on
        /// each call, so earlier selections are dropped, unlike the cached staff and service lists.
        /// </summary>
        public void GetAppointmentStatus()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "PAID", IsSelected = false });
                list.Add(new FilterListItem { Id = 2, Title = "UNPAID", IsSelected = false });
                list.Add(new FilterListItem { Id = 3, Title = "CONFIRMED", IsSelected = false });
                list.Add(new FilterListItem { Id = 4, Title = "UNAPPROVED", IsSelected = false });
                list.Add(new FilterListItem { Id = 5, Title = "FAILED", IsSelected = false });
                list.Add(new FilterListItem { Id = 6, Title = "CANCELLED", IsSelected = false });
                AppointmentStatus = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds two fixed options with ids 1 and 2. GetAllSubCategory does not call this, so
        /// ReminderOption stays null until this is called directly.
        /// </summary>
        public void GetReminderOption()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "ON", IsSelected = false });
                list.Add(new FilterListItem { Id = 2, Title = "OFF", IsSelected = false });
                ReminderOption = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Unlike the other fixed lists, the first option starts selected, so one date basis is
        /// always chosen by default.
        /// </summary>
        public void GetFilterByDate()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "AppointmentDate", IsSelected = true });
                list.Add(new FilterListItem { Id = 2, Title = "BookingDate", IsSelected = false });
                FilterByDateOption = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds two fixed verification options with ids 1 and 2, replaced on every call.
        /// </summary>
        public void GetCustomerStatus()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "Verified", IsSelected = false });
                list.Add(new FilterListItem { Id = 2, Title = "Not Verified", IsSelected = false });
                CustomerStatusOption = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds three fixed recipient options with ids 1 to 3, replaced on every call.
        /// </summary>
        public void GetRecipientOption()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "Staff", IsSelected = false });
                list.Add(new FilterListItem { Id = 2, Title = "Admin", IsSelected = false });
                list.Add(new FilterListItem { Id = 3, Title = "User", IsSelected = false });
                RecipientOption = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds two fixed type options with ids 1 and 2, replaced on every call.
        /// </summary>
        public void GetSmsTypeOption()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "call", IsSelected = false });
                list.Add(new FilterListItem { Id = 2, Title = "sms", IsSelected = false });
                SmsTypeOption = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds three fixed options with ids 1 to 3, replaced on every call.
        /// </summary>
        public void GetCreditForOption()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "SMS", IsSelected = false });
                list.Add(new FilterListItem { Id = 2, Title = "Call", IsSelected = false });
                list.Add(new FilterListItem { Id = 3, Title = "Email", IsSelected = false });
                CreditForOption = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds two fixed options with ids 1 and 2 and stores them in CreditTypeOption.
        /// </summary>
        public void GetCreditStatusTypeOption()
        {
            try
            {
                List<FilterListItem> list = new List<FilterListItem>();
                list.Add(new FilterListItem { Id = 1, Title = "Charged", IsSelected = false });
                list.Add(new FilterListItem { Id = 2, Title = "Refund", IsSelected = false });
                CreditTypeOption = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The first true report flag wins, checked in this order: appointment, sales, customer,
        /// alert, sms, credit. For example, if both isSalesReport and isSmsReport are set, the
        /// result is the four sales tabs. openForQuickView matters only when no flag is set. The
        /// first tab in every branch starts selected. serviceAlias and staffAlias become the tab
        /// text, and the category text is the only identifier each entry carries.
        /// </summary>
        public void GetCategory(bool openForQuickView, string serviceAlias, string staffAlias,bool isAppointmentReport,bool isSalesReport,
            bool isCustomerReport,bool isAlertReport,bool isSmsReport,bool isCreditReport)
        {
            List<FilterCategory> list = new List<FilterCategory>();
            if (isAppointmentReport)
            {
                list.Add(new FilterCategory { Category = serviceAlias, IsSelected = true });
                list.Add(new FilterCategory { Category = staffAlias, IsSelected = false });
                list.Add(new FilterCategory { Category = "Appointment Status", IsSelected = false });
                list.Add(new FilterCategory { Category = "Arrival Status", IsSelected = false });
                list.Add(new FilterCategory { Category = "Filter By", IsSelected = false });
                list.Add(new FilterCategory { Category = "+ more filter", IsSelected = false });
            }
            else if (isSalesReport)
            {
                list.Add(new FilterCategory { Category = serviceAlias, IsSelected = true });
                list.Add(new FilterCategory { Category = staffAlias, IsSelected = false });
                list.Add(new FilterCategory { Category = "Appointment Status", IsSelected = false });
                list.Add(new FilterCategory { Category = "+ more filter", IsSelected = false });
            }
            else if (isCustomerReport)
            {
                list.Add(new FilterCategory { Category = "Customer Status", IsSelected = true });
                list.Add(new FilterCategory { Category = "+ more filter", IsSelected = false });
            }
            else if (isAlertReport)
            {
                list.Add(new FilterCategory { Category = "+ more filter", IsSelected = true });
            }
            else if (isSmsReport)
            {
                list.Add(new FilterCategory { Category = "Recipient", IsSelected = true });
                list.Add(new FilterCategory { Category = "Type", IsSelected = false });
                list.Add(new FilterCategory { Category = "+ more filter", IsSelected = false });
            }
            else if (isCreditReport)
            {
                list.Add(new FilterCategory { Category = "Credit For", IsSelected = true });
                list.Add(new FilterCategory { Category = "Status Type", IsSelected = false });

            }
            else
            {
                // This is the fallback when no report flag is set. It gives four tabs, or only the
                // service and staff tabs when openForQuickView is true.
                list.Add(new FilterCategory { Category = serviceAlias, IsSelected = true });
                list.Add(new FilterCategory { Category = staffAlias, IsSelected = false });
                if (!(openForQuickView))
                {
                    list.Add(new FilterCategory { Category = "Appointment Status", IsSelected = false });
                    list.Add(new FilterCategory { Category = "Arrival Status", IsSelected = false });
                }
            }
            // Replaces the whole tab list, so selection state from a previous build is not carried
            // over.
            FilterCategory = list;
        }
        /// <summary>
        /// Calls ten loaders. GetReminderOption and GetCategory are not among them, so
        /// ReminderOption and FilterCategory must be filled separately. The staff, service and
        /// arrival-status calls reuse cached lists when those are already filled.
        /// </summary>
        public void GetAllSubCategory(string dbPath)
        {
            GetAllStaff(dbPath);
            GetAppointmentStatus();
            GetAllService(dbPath);
            GetArrivalStatus(dbPath);
            GetFilterByDate();
            GetCustomerStatus();
            GetRecipientOption();
            GetSmsTypeOption();
            GetCreditForOption();
            GetCreditStatusTypeOption();

        }
    }


    /// <summary>
    /// One category tab: its display text and whether it is the active tab. It uses public fields
    /// rather than properties.
    /// </summary>
    public class FilterCategory
    {
        public string Category;
        public bool IsSelected;
    }

}
