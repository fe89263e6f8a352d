/*
 * Loads paged report data for several kinds of report. Each method calls a ReportsServices query
 * with the StartDate to EndDate range, the filters and a shared NextUrl cursor, then appends the
 * returned page to that report's list. Passing change as true clears NextUrl, so the query starts
 * at the first page and the list is rebuilt. Later calls with change false fetch the page NextUrl
 * points to. NextUrl is one cursor for every report kind, so switching kinds needs change true.
 * SetFilterDate sets the range from a preset option before a query.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using System;
using System.Collections.Generic;


namespace PrideRio.Core.ViewModel
{
    public class ReportsViewModel
    {
        public ReportsViewModel()
        {
            
        }
        
        /// <summary>
        /// Each report kind has a list that grows with every page fetched, and a page result that
        /// holds only the latest page.
        /// </summary>
        public List<AppointmentReport> AppointmentReportList { get; set; }
        public PagedResultModel<AppointmentReport> AppointmentReportPageResult { get; set; }

        public List<SalesReport> SalesReportList { get; set; }
        public PagedResultModel<SalesReport> SalesReportPageResult { get; set; }

        public List<CustomerReport> CustomerReportList { get; set; }
        public PagedResultModel<CustomerReport> CustomerReportPageResult { get; set; }

        public List<BookingAlertReport> BookingAlertReportList { get; set; }
        public PagedResultModel<BookingAlertReport> BookingAlertReportPageResult { get; set; }

        public List<CallAndTextReport> CallAndTextReportList { get; set; }
        public PagedResultModel<CallAndTextReport> CallAndTextReportPageResult { get; set; }

        public List<CreditChargesReport> CreditChargesReportList { get; set; }
        public PagedResultModel<CreditChargesReport> CreditChargesReportPageResult { get; set; }

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Empty means the next query asks for the first page. After each non-empty page it takes
        /// the server's Next_URL.
        /// </summary>
        public string NextUrl { get; set; }

        public void GetAppointmentReport(string filterBy, string clientUsername, int arrivalStatus, string userComments, string addOns, int service,int staff,int appointmentStatus,string discountCode, string groupBy,
            bool change)
        {
            try
            {
                // A filter or date change drops the cursor, so old pages are not mixed with
                // results from the new filter.
                if (change)
                    NextUrl = string.Empty;
                // Date strips the time of day, so an EndDate of Sunday 23:59:59 goes out as Sunday
                // 00:00.
                AppointmentReportPageResult =  ReportsServices.GetAppointmentReport(StartDate.Date, EndDate.Date, filterBy,clientUsername, arrivalStatus,
                    userComments,addOns,service, staff,appointmentStatus, discountCode, groupBy, NextUrl);
                if(AppointmentReportPageResult != null)
                {
                    // The list is created only when the cursor is empty. The first call for a
                    // report must therefore start with an empty NextUrl, or AddRange meets a null
                    // list.
                    if (string.IsNullOrEmpty(NextUrl))
                        AppointmentReportList = new List<AppointmentReport>();
                    // An empty page leaves both the list and the cursor unchanged, so the next
                    // call asks for the same page again.
                    if(AppointmentReportPageResult.Results.Count > 0)
                    {
                        AppointmentReportList.AddRange(AppointmentReportPageResult.Results);
                        // A null or empty Next_URL makes the next call start over at the first
                        // page and rebuild the list.
                        NextUrl = AppointmentReportPageResult.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same paging pattern as the appointment report, with a smaller set of filters.
        /// </summary>
        public void GetSalesReport(string clientUsername,int service, int staff, string discountCode, string groupBy,bool change)
        {
            try
            {
                if (change)
                    NextUrl = string.Empty;
                SalesReportPageResult = ReportsServices.GetSalesReport(StartDate.Date, EndDate.Date, clientUsername,service, staff, discountCode, groupBy, NextUrl);
                if (SalesReportPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        SalesReportList = new List<SalesReport>();
                    if (SalesReportPageResult.Results.Count > 0)
                    {
                        SalesReportList.AddRange(SalesReportPageResult.Results);
                        NextUrl = SalesReportPageResult.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same paging pattern, filtered by user tag, client status and booking status.
        /// </summary>
        public void GetCustomerListReport(string userTag, string clientStatus, int bookingStatus,bool change)
        {
            try
            {
                if (change)
                    NextUrl = string.Empty;
                CustomerReportPageResult = ReportsServices.GetCustomerListReport(StartDate.Date, EndDate.Date, userTag,
                    clientStatus, bookingStatus, NextUrl);
                if (CustomerReportPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        CustomerReportList = new List<CustomerReport>();
                    if (CustomerReportPageResult.Results.Count > 0)
                    {
                        CustomerReportList.AddRange(CustomerReportPageResult.Results);
                        NextUrl = CustomerReportPageResult.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same paging pattern, filtered by email and cell number.
        /// </summary>
        public void GetAlertReport(string email, string cell, bool change)
        {
            try
            {
                if (change)
                    NextUrl = string.Empty;
                BookingAlertReportPageResult = ReportsServices.GetAlertReport(StartDate.Date, EndDate.Date, email,
                    cell, NextUrl);
                if (BookingAlertReportPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        BookingAlertReportList = new List<BookingAlertReport>();
                    if (BookingAlertReportPageResult.Results.Count > 0)
                    {
                        BookingAlertReportList.AddRange(BookingAlertReportPageResult.Results);
                        NextUrl = BookingAlertReportPageResult.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same paging pattern, filtered by recipient, call or SMS type and client mobile.
        /// </summary>
        public void GetSMSReport(string smsSentTo,string callOrSms,string clientMobile,bool change)
        {
            try
            {
                if (change)
                    NextUrl = string.Empty;
                CallAndTextReportPageResult = ReportsServices.GetSMSReport(StartDate.Date, EndDate.Date,
                    smsSentTo,callOrSms, clientMobile, NextUrl);
                if (CallAndTextReportPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        CallAndTextReportList = new List<CallAndTextReport>();
                    if (CallAndTextReportPageResult.Results.Count > 0)
                    {
                        CallAndTextReportList.AddRange(CallAndTextReportPageResult.Results);
                        NextUrl = CallAndTextReportPageResult.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetCreditReport(string chargeStatus,string chargeType, bool change)
        {
            try
            {
                if (change)
                    NextUrl = string.Empty;
                // Unlike the other queries, this one passes StartDate and EndDate with their time
                // of day, so ranges ending at 23:59:59 keep that time.
                CreditChargesReportPageResult = ReportsServices.GetCreditReport(StartDate, EndDate, chargeStatus, chargeType, NextUrl);
                if (CreditChargesReportPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        CreditChargesReportList = new List<CreditChargesReport>();
                    if (CreditChargesReportPageResult.Results.Count > 0)
                    {
                        CreditChargesReportList.AddRange(CreditChargesReportPageResult.Results);
                        NextUrl = CreditChargesReportPageResult.Next_URL;
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills SalesReportPageResult and SalesReportList, the same storage as GetSalesReport. A
        /// tip query and a sales query overwrite each other's results.
        /// </summary>
        public void GetTipReport(string clientUsername, int service, int staff, string discountCode, string groupBy, bool change)
        {
            try
            {
                if (change)
                    NextUrl = string.Empty;
                SalesReportPageResult = ReportsServices.GetTipReport(StartDate.Date, EndDate.Date, clientUsername, service, staff, discountCode, groupBy, NextUrl);
                if (SalesReportPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        SalesReportList = new List<SalesReport>();
                    if (SalesReportPageResult.Results.Count > 0)
                    {
                        SalesReportList.AddRange(SalesReportPageResult.Results);
                        NextUrl = SalesReportPageResult.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Option ids: 0 today, 1 yesterday, 2 last week, 3 this week, 4 next week, 5 last month, 6
        /// this month, 7 next month. Option 8 and any other value leave StartDate and EndDate
        /// unchanged.
        /// </summary>
        public void SetFilterDate(int optionId)
        {
            var now = DateTime.Today;
            var today = now;
            var yesterday = now.AddDays(-1);
            // Days since Monday, with the +7 and modulo handling Sunday (value 0). On Sunday (7 +
            // (0 - 1)) % 7 = 6 and on Wednesday (7 + 2) % 7 = 2, so firstDayOfWeek is always the
            // Monday of the current week.
            var diff = (7 + (DateTime.Now.DayOfWeek - DayOfWeek.Monday)) % 7;
            var firstDayOfWeek = now.AddDays(-diff);
            // Steps back Day - 1 days to the 1st; on the 15th it subtracts 14 days.
            var firstDayOfMonth = now.AddDays(-(now.Day - 1));
            switch (optionId)
            {
                case 0:
                    // Today and yesterday give a single-day range with both ends at midnight.
                    EndDate = now = DateTime.Today;
                    StartDate = now;
                    break;
                case 1:
                    EndDate = now = now.AddDays(-1);
                    StartDate = now;
                    break;
                case 2:
                    // The previous Monday at 00:00 to the last second before this Monday, which is
                    // Sunday 23:59:59.
                    StartDate = firstDayOfWeek.AddDays(-7);
                    EndDate = firstDayOfWeek.AddSeconds(-1);
                    break;
                case 3:
                    // This week runs from Monday 00:00 through the next Sunday 23:59:59.
                    StartDate = firstDayOfWeek;
                    EndDate = StartDate.AddDays(7).AddSeconds(-1);
                    break;
                case 4:
                    StartDate = firstDayOfWeek.AddDays(8).AddSeconds(-1);
                    EndDate = StartDate.AddDays(6);
                    break;
                case 5:
                    // The 1st of the previous month to one second before this month's 1st, which
                    // is the previous month's last day at 23:59:59.
                    StartDate = firstDayOfMonth.AddMonths(-1);
                    EndDate = firstDayOfMonth.AddSeconds(-1);
                    break;
                case 6:
                    // This month from its 1st, ending one second before the next month's 1st, so
                    // short and long months both end on their last day.
                    StartDate = now.AddDays(-(now.Day - 1));
                    EndDate = StartDate.AddMonths(1).AddSeconds(-1);
                    break;
                case 7:
                    var firstDayOfMonth1 = now.AddDays(-(now.Day - 1));
                    // Next month's 1st through its last day at 23:59:59.
                    StartDate = firstDayOfMonth1.AddMonths(1);
                    EndDate = StartDate.AddMonths(1).AddSeconds(-1);
                    break;
                case 8:
                    break;
            }
        }
    }
}
