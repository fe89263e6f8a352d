/*
 * Builds the fixed option lists used by filter pickers and form dropdowns, and creates a new List
 * of BasicFilterOption on every call, so a caller can change items or IsSelected without affecting
 * any other call's list. The methods are independent and keep no state. Some lists set only the
 * Option label. Others number their items with a Value equal to their position and mark the first
 * item selected. The staff, service, resource, postal-code and discount-code lists instead take
 * their Values, by position, from a list of integers the caller passes in. Because the labels and
 * Values are fixed here, reordering or inserting an item changes which label a given Value or
 * index refers to.
 */
using PrideRio.Core.Model;
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Helpers
{
    public static class FilterHelper
    {
        /// <summary>
        /// Only labels are set, so a caller picks an entry by position or by its text: index 0 is
        /// All, 1 is Active and 2 is Suspended.
        /// </summary>
        public static List<BasicFilterOption> GetBasicFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All" });
            baseFilter.Add(new BasicFilterOption() { Option = "Active" });
            baseFilter.Add(new BasicFilterOption() { Option = "Suspended" });
            return baseFilter;
        }

        /// <summary>
        /// Seven labels with no Values. MULTIPLE SELECTION sits at index 2 and SINGLE SELECTION at
        /// index 3, the reverse of GetAddonTypeOption, so an index from one list does not carry
        /// over to the other.
        /// </summary>
        public static List<BasicFilterOption> GetIntakeFormTypeOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "HEADING" });
            baseFilter.Add(new BasicFilterOption() { Option = "TEXT" });
            baseFilter.Add(new BasicFilterOption() { Option = "MULTIPLE SELECTION" });
            baseFilter.Add(new BasicFilterOption() { Option = "SINGLE SELECTION" });
            baseFilter.Add(new BasicFilterOption() { Option = "NUMBER" });
            baseFilter.Add(new BasicFilterOption() { Option = "DATE" });
            baseFilter.Add(new BasicFilterOption() { Option = "ADDRESS" });
            return baseFilter;
        }
        /// <summary>
        /// Three labels with no Values: SINGLE SELECTION at index 0, MULTIPLE SELECTION at 1 and
        /// LIST at 2.
        /// </summary>
        public static List<BasicFilterOption> GetAddonTypeOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "SINGLE SELECTION" });
            baseFilter.Add(new BasicFilterOption() { Option = "MULTIPLE SELECTION" });
            baseFilter.Add(new BasicFilterOption() { Option = "LIST" });
            return baseFilter;
        }
        /// <summary>
        /// statusValue is read by position and must hold at least seven entries, from index 0 for
        /// All to index 6 for Who can't Login. A shorter list throws ArgumentOutOfRangeException, a
        /// null list throws NullReferenceException, and entries past index 6 are ignored. For
        /// example, {10, 8, 2, 5, 5, 7, 3} gives Active the Value 8 and Who can't Login the Value
        /// 3.
        /// </summary>
        public static List<BasicFilterOption> GetStaffFilter(List<int> statusValue)
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All", Value = statusValue[0] });
            baseFilter.Add(new BasicFilterOption() { Option = "Active", Value = statusValue[1] });
            baseFilter.Add(new BasicFilterOption() { Option = "Suspended", Value = statusValue[2] });
            baseFilter.Add(new BasicFilterOption() { Option = "Public", Value = statusValue[3] });
            baseFilter.Add(new BasicFilterOption() { Option = "Private", Value = statusValue[4] });
            baseFilter.Add(new BasicFilterOption() { Option = "Who can Login", Value = statusValue[5] });
            baseFilter.Add(new BasicFilterOption() { Option = "Who can't Login", Value = statusValue[6] });
            return baseFilter;
        }

        /// <summary>
        /// Needs at least five entries, read by position. Private comes before Public here (indexes
        /// 3 and 4), the opposite of GetStaffFilter, so statusValue[3] is labelled Private in this
        /// list but Public in the staff list.
        /// </summary>
        public static List<BasicFilterOption> GetServiceFilter(List<int> statusValue)
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All", Value = statusValue[0] });
            baseFilter.Add(new BasicFilterOption() { Option = "Active", Value = statusValue[1] });
            baseFilter.Add(new BasicFilterOption() { Option = "Suspended", Value = statusValue[2] });
            baseFilter.Add(new BasicFilterOption() { Option = "Private", Value = statusValue[3] });
            baseFilter.Add(new BasicFilterOption() { Option = "Public", Value = statusValue[4] });
            return baseFilter;
        }

        /// <summary>
        /// Needs at least five entries. statusValue[2] becomes the Value of Inactive, and [3] and
        /// [4] become the attached and not-attached Values. A shorter or null list throws, as in
        /// GetStaffFilter.
        /// </summary>
        public static List<BasicFilterOption> ResourceFilterOptions(List<int> statusValue)
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All", Value = statusValue[0] });
            baseFilter.Add(new BasicFilterOption() { Option = "Active", Value = statusValue[1] });
            baseFilter.Add(new BasicFilterOption() { Option = "Inactive", Value = statusValue[2] });
            baseFilter.Add(new BasicFilterOption() { Option = "Attached to Service", Value = statusValue[3] });
            baseFilter.Add(new BasicFilterOption() { Option = "Not Attached to Service", Value = statusValue[4] });
            return baseFilter;
        }

        /// <summary>
        /// Uses the same five-slot layout as ResourceFilterOptions, with slots 3 and 4 labelled
        /// Linked to Staff and Not Linked to Staff.
        /// </summary>
        public static List<BasicFilterOption> PostalCodeFilterOptions(List<int> statusValue)
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All", Value = statusValue[0] });
            baseFilter.Add(new BasicFilterOption() { Option = "Active", Value = statusValue[1] });
            baseFilter.Add(new BasicFilterOption() { Option = "Inactive", Value = statusValue[2] });
            baseFilter.Add(new BasicFilterOption() { Option = "Linked to Staff", Value = statusValue[3] });
            baseFilter.Add(new BasicFilterOption() { Option = "Not Linked to Staff", Value = statusValue[4] });
            return baseFilter;
        }

        /// <summary>
        /// Needs only four entries, with index 3 for Expired. Any further entries in statusValue
        /// are ignored.
        /// </summary>
        public static List<BasicFilterOption> DiscountCodeFilterOptions(List<int> statusValue)
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All", Value = statusValue[0] });
            baseFilter.Add(new BasicFilterOption() { Option = "Active", Value = statusValue[1] });
            baseFilter.Add(new BasicFilterOption() { Option = "Inactive", Value = statusValue[2] });
            baseFilter.Add(new BasicFilterOption() { Option = "Expired", Value = statusValue[3] });
            return baseFilter;
        }

        /// <summary>
        /// Three category labels with no Values, with Type selected by default. In order they
        /// match, by name, the GiftCertificateTypeOption, GiftCertificatePurchasedAtOption and
        /// GiftCertificatePurchasedStatusOption lists below.
        /// </summary>
        public static List<BasicFilterOption> GiftCertificateCategory()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "Type", IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "Purchased At" });
            baseFilter.Add(new BasicFilterOption() { Option = "Purchased Status" });

            return baseFilter;
        }

        /// <summary>
        /// Each Value equals the item's position, and the first item starts selected. Value 0 is
        /// All Record, while 1 and 2 choose which date, purchase or expiry, a Between range applies
        /// to.
        /// </summary>
        public static List<BasicFilterOption> GiftCertificateTypeOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All Record", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "Purchases Date Between", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "Expire Date Between", Value = 2 });

            return baseFilter;
        }

        /// <summary>
        /// Anywhere (Value 0) is preselected. Online is 1 and At Desk is 2, each equal to its
        /// index.
        /// </summary>
        public static List<BasicFilterOption> GiftCertificatePurchasedAtOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "Anywhere", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "Online", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "At Desk", Value = 2 });

            return baseFilter;
        }

        /// <summary>
        /// Six statuses numbered 0 to 5 by position, with All preselected; for example, Void is 2
        /// and Failed is 5. Inserting a status shifts every later Value.
        /// </summary>
        public static List<BasicFilterOption> GiftCertificatePurchasedStatusOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "All", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "Outstanding", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "Void", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "Expire", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "Completed", Value = 4 });
            baseFilter.Add(new BasicFilterOption() { Option = "Failed", Value = 5 });
            return baseFilter;
        }

        /// <summary>
        /// Two labels with no Value and no preselection: index 0 is Service Tax and index 1 is VAT.
        /// </summary>
        public static List<BasicFilterOption> GetTaxOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "Service Tax" });
            baseFilter.Add(new BasicFilterOption() { Option = "VAT" });
            return baseFilter;
        }

        /// <summary>
        /// Nine ranges numbered 0 to 8, with Today preselected and 8 for Custom. This numbering
        /// differs from the 0, 1 and 2 that DateTimeHelper.SetFilterDate branches on: This Week is
        /// 3 here, but the week-start branch there is 0.
        /// </summary>
        public static List<BasicFilterOption> ReportFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "Today", Value = 0 , IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "Yesterday", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "Last Week", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "This Week", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "Next Week", Value = 4 });
            baseFilter.Add(new BasicFilterOption() { Option = "Last Month", Value = 5 });
            baseFilter.Add(new BasicFilterOption() { Option = "This Month", Value = 6 });
            baseFilter.Add(new BasicFilterOption() { Option = "Next Month", Value = 7 });
            baseFilter.Add(new BasicFilterOption() { Option = "Custom", Value = 8 });
            return baseFilter;
        }

        /// <summary>
        /// AS PER SETTINGS (Value 0) is preselected. APPROVED is 1 and UNAPPROVED is 2.
        /// </summary>
        public static List<BasicFilterOption> BookingStatusFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "AS PER SETTINGS" , Value = 0 , IsSelected = true});
            baseFilter.Add(new BasicFilterOption() { Option = "APPROVED" , Value = 1});
            baseFilter.Add(new BasicFilterOption() { Option = "UNAPPROVED" , Value = 2});
            return baseFilter;
        }

        /// <summary>
        /// Lower-case unit labels day, week and month, with Values 0, 1 and 2; day is preselected.
        /// </summary>
        public static List<BasicFilterOption> RecurringFreqFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "day", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "week", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "month", Value = 2 });
            return baseFilter;
        }

        /// <summary>
        /// Eight entries. The first three are AS PER SETTINGS, unlimited and not allowed, and the
        /// periods DAILY to FIXEDDATE follow at Values 3 to 7.
        /// BookingRestrictionSettingsFilterOption numbers the same periods from 0, so DAILY is 3
        /// here and 0 there; to map a period between the lists, add or subtract 3.
        /// </summary>
        public static List<BasicFilterOption> BookingRestrictionFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "AS PER SETTINGS", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "ALLOW UNLIMITED BOOKINGS", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "NOT ALLOW TO BOOK", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "DAILY", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "WEEKLY", Value = 4 });
            baseFilter.Add(new BasicFilterOption() { Option = "MONTHLY", Value = 5 });
            baseFilter.Add(new BasicFilterOption() { Option = "YEARLY", Value = 6 });
            baseFilter.Add(new BasicFilterOption() { Option = "FIXEDDATE", Value = 7 });
            return baseFilter;
        }

        /// <summary>
        /// Periods only, from DAILY (preselected, Value 0) to FIXED DATE (Value 4). The last label
        /// contains a space, unlike FIXEDDATE in BookingRestrictionFilterOption, so the two labels
        /// are not equal as strings.
        /// </summary>
        public static List<BasicFilterOption> BookingRestrictionSettingsFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "DAILY", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "WEEKLY", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "MONTHLY", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "YEARLY", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "FIXED DATE", Value = 4 });
            return baseFilter;
        }

        /// <summary>
        /// Values run from 0 for SUNDAY to 6 for SATURDAY, matching the numbering of
        /// System.DayOfWeek, so (int)date.DayOfWeek picks the matching item; SUNDAY is preselected.
        /// </summary>
        public static List<BasicFilterOption> WeekdayFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "SUNDAY", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "MONDAY", Value = 1});
            baseFilter.Add(new BasicFilterOption() { Option = "TUESDAY", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "WEDNESDAY", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "THURSDAY", Value = 4 });
            baseFilter.Add(new BasicFilterOption() { Option = "FRIDAY", Value = 5 });
            baseFilter.Add(new BasicFilterOption() { Option = "SATURDAY", Value = 6 });
            return baseFilter;
        }

        /// <summary>
        /// Labels run from 1 to 31, each with a Value one less than its label; for example, "15"
        /// has Value 14, so add one to get the day of the month. All 31 entries are present
        /// whatever the month's length.
        /// </summary>
        public static List<BasicFilterOption> MonthdayFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "1", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "2", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "3", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "4", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "5", Value = 4 });
            baseFilter.Add(new BasicFilterOption() { Option = "6", Value = 5 });
            baseFilter.Add(new BasicFilterOption() { Option = "7", Value = 6 });
            baseFilter.Add(new BasicFilterOption() { Option = "8", Value = 7 });
            baseFilter.Add(new BasicFilterOption() { Option = "9", Value = 8 });
            baseFilter.Add(new BasicFilterOption() { Option = "10", Value = 9 });
            baseFilter.Add(new BasicFilterOption() { Option = "11", Value = 10 });
            baseFilter.Add(new BasicFilterOption() { Option = "12", Value = 11 });
            baseFilter.Add(new BasicFilterOption() { Option = "13", Value = 12 });
            baseFilter.Add(new BasicFilterOption() { Option = "14", Value = 13 });
            baseFilter.Add(new BasicFilterOption() { Option = "15", Value = 14 });
            baseFilter.Add(new BasicFilterOption() { Option = "16", Value = 15 });
            baseFilter.Add(new BasicFilterOption() { Option = "17", Value = 16 });
            baseFilter.Add(new BasicFilterOption() { Option = "18", Value = 17 });
            baseFilter.Add(new BasicFilterOption() { Option = "19", Value = 18 });
            baseFilter.Add(new BasicFilterOption() { Option = "20", Value = 19 });
            baseFilter.Add(new BasicFilterOption() { Option = "21", Value = 20 });
            baseFilter.Add(new BasicFilterOption() { Option = "22", Value = 21 });
            baseFilter.Add(new BasicFilterOption() { Option = "23", Value = 22 });
            baseFilter.Add(new BasicFilterOption() { Option = "24", Value = 23 });
            baseFilter.Add(new BasicFilterOption() { Option = "25", Value = 24 });
            baseFilter.Add(new BasicFilterOption() { Option = "26", Value = 25 });
            baseFilter.Add(new BasicFilterOption() { Option = "27", Value = 26 });
            baseFilter.Add(new BasicFilterOption() { Option = "28", Value = 27 });
            baseFilter.Add(new BasicFilterOption() { Option = "29", Value = 28 });
            baseFilter.Add(new BasicFilterOption() { Option = "30", Value = 29 });
            baseFilter.Add(new BasicFilterOption() { Option = "31", Value = 30 });
            return baseFilter;
        }

        /// <summary>
        /// Each Value is the month number minus one; for example, MARCH is 2, while DateTime.Month
        /// for March is 3. JANUARY is preselected.
        /// </summary>
        public static List<BasicFilterOption> MonthFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "JANUARY", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "FEBRUARY", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "MARCH", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "APRIL", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "MAY", Value = 4 });
            baseFilter.Add(new BasicFilterOption() { Option = "JUNE", Value = 5 });
            baseFilter.Add(new BasicFilterOption() { Option = "JULY", Value = 6 });
            baseFilter.Add(new BasicFilterOption() { Option = "AUGUST", Value = 7 });
            baseFilter.Add(new BasicFilterOption() { Option = "SEPTEMBER", Value = 8 });
            baseFilter.Add(new BasicFilterOption() { Option = "OCTOBER", Value = 9 });
            baseFilter.Add(new BasicFilterOption() { Option = "NOVEMBER", Value = 10 });
            baseFilter.Add(new BasicFilterOption() { Option = "DECEMBER", Value = 11 });
            return baseFilter;
        }

        /// <summary>
        /// Value is the item's position, not the number shown: "30" has Value 4 and "60" has Value
        /// 5, so the interval itself must be read from Option. "5" is preselected.
        /// </summary>
        public static List<BasicFilterOption> AdminTimeIntervalFilterOption()
        {
            List<BasicFilterOption> baseFilter = new List<BasicFilterOption>();
            baseFilter.Add(new BasicFilterOption() { Option = "5", Value = 0, IsSelected = true });
            baseFilter.Add(new BasicFilterOption() { Option = "10", Value = 1 });
            baseFilter.Add(new BasicFilterOption() { Option = "15", Value = 2 });
            baseFilter.Add(new BasicFilterOption() { Option = "20", Value = 3 });
            baseFilter.Add(new BasicFilterOption() { Option = "30", Value = 4 });
            baseFilter.Add(new BasicFilterOption() { Option = "60", Value = 5 });
            return baseFilter;
        }
    }
}
