/*
 * Holds the state for listing, filtering, creating and changing deals, and for turning a deal into
 * readable text. GetAllDeals loads pages into DealList and advances NextUrl, and FilterCount and
 * FilterList then work only on that loaded list. Create, delete, enable, disable and limit calls
 * go straight to DealService, and its reply is left in Result or IntResult.
 * DiscountCouponDescription looks up service titles in ServiceList, so GetAllServices has to run
 * first when a deal is tied to specific services.
 */
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core
{
    public class DealViewModel
    {
        /// <summary>
        /// Creates the editable Deal and its collections up front, so a form can add staff,
        /// services, days and a client without null checks.
        /// </summary>
        public DealViewModel()
        {
            Result = new ResultHelper<Deal>();
            IntResult = new ResultHelper<int>();
            Deal = new Deal();
            Deal.AppliesOnStaff = new List<CollectionModel>();
            Deal.AppliesOnService = new List<CollectionModel>();
            Deal.AppliesOnClient = new CollectionModel();
            Deal.BYDAY = new List<string>();
        }
        public Deal Deal { get; set; }
        public List<Deal> DealList { get; set; }
        public ResultHelper<Deal> Result { get; set; }
        public ResultHelper<int> IntResult { get; set; }
        public List<Staff> StaffList { get; set; }
        public List<WeekDay> WeekDayList { get; set; }
        public List<Service> ServiceList { get; set; }
        public List<string> ServiceNameString { get; set; }
        public PagedResultModel<Deal> DealPageResult { get; set; }
        public string NextUrl { get; set; }

        /// <summary>
        /// NextUrl is the paging cursor. When it is empty or null, DealList starts fresh; any other
        /// value appends the next page. NextUrl only advances when a page has results, and a null
        /// page leaves both the list and the cursor unchanged.
        /// </summary>
        public void GetAllDeals(string type)
        {
            try
            {
                DealPageResult = DealService.GetAllDeals(type, NextUrl);
                if (DealPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                    {
                        DealList = new List<Deal>();
                    }
                    if (DealPageResult.Results.Count > 0)
                    {
                        // The explicit cast requires Results to be a List<Deal> at run time.
                        DealList.AddRange((List<Deal>)DealPageResult.Results);
                        NextUrl = DealPageResult.Next_URL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Insert()
        {
            try
            {
                // The old Result's message is cleared first and the service reply then replaces
                // Result entirely, so if the call throws, the cleared old Result remains.
                Result.Message = string.Empty;
                Result = DealService.Insert(this.Deal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void Delete(List<int> Ids)
        {
            try
            {
                IntResult = new ResultHelper<int>();
                IntResult = DealService.Delete(Ids);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public void InActiveDeal(int Id)
        {
            try
            {
                IntResult = DealService.InActiveDeal(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public void ActiveDeal(int Id)
        {
            try
            {
                IntResult = DealService.ActiveDeal(Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public void SetDealLimit(int Id, int Limit)
        {
            try
            {
                IntResult = DealService.SetDealLimit(Id, Limit);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns four counts in a fixed order: all loaded deals, enabled deals with ExpiresOn
        /// after today, disabled deals with ExpiresOn after today, and deals with ExpiresOn today
        /// or earlier. DateTime.Today is midnight, so a deal whose ExpiresOn is 18:00 today still
        /// counts as active or inactive, while one at midnight today counts as expired.
        /// </summary>
        public List<int> FilterCount()
        {
            try
            {
                List<int> DealFilterTotalCount = new List<int>();

                DealFilterTotalCount.Add(DealList.Count());
                DealFilterTotalCount.Add(DealList.Where(p => p.IsEnabled == true && p.ExpiresOn > DateTime.Today).Count());
                DealFilterTotalCount.Add(DealList.Where(p => p.IsEnabled == false && p.ExpiresOn > DateTime.Today).Count());
                DealFilterTotalCount.Add(DealList.Where(p => p.ExpiresOn <= DateTime.Today).Count());

                return DealFilterTotalCount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Matches the exact, case-sensitive values Active, Inactive and Expired, using the same
        /// date rules as FilterCount. Any other value returns the DealList instance itself rather
        /// than a copy.
        /// </summary>
        public List<Deal> FilterList(string stringValue)
        {
            List<Deal> list = new List<Deal>();
            if (stringValue == "Active")
            {
                list = DealList.Where(p => p.IsEnabled == true && p.ExpiresOn > DateTime.Today).ToList();
            }
            else if (stringValue == "Inactive")
            {
                list = DealList.Where(p => p.IsEnabled == false && p.ExpiresOn > DateTime.Today).ToList();
            }
            else if (stringValue == "Expired")
            {
                list = DealList.Where(p => p.ExpiresOn <= DateTime.Today).ToList();
            }
            else
            {
                list = DealList;
            }
            return list;
        }

        /// <summary>
        /// Builds a bulleted summary with one bullet per line; the final bullet has no trailing
        /// newline.
        /// </summary>
        public string DiscountCouponDescription(Deal deal,string currencySymbol)
        {
            string description = string.Empty;
            // The title bullet appears only when the type is DISCOUNT or OFFER and the title is
            // non-empty; otherwise the text starts at the services bullet.
            if (!string.IsNullOrEmpty(deal.Title))
            {
                if (deal.Type == "DISCOUNT")
                {
                    description = "• " + deal.Title + ".\n";
                }
                if (deal.Type == "OFFER")
                {
                    description = "• " + deal.Title + ".\n";
                }
            }
            if (deal.AppliesOnService == null || deal.AppliesOnService.Count == 0)
            {
                description += "• Applies to all services ";
            }
            else
            {
                description += "• Applies to ";
                // Titles come out in ServiceList order, not the deal's order, and ids not found in
                // ServiceList are skipped. The matched names are also kept in ServiceNameString.
                List<int> ids = deal.AppliesOnService.Select(s => s.Id).ToList();
                ServiceNameString = ServiceList.Where(s => ids.Contains((int)s.Id)).Select(s => s.Title).ToList();
                string serviceNames = string.Join(", ", ServiceNameString);
                description += serviceNames + " ";
            }

            if (deal.AppliesOnStaff == null || deal.AppliesOnStaff.Count == 0)
            {
                description += "by any staff ";
            }
            else
            {
                // Staff names are taken directly from the deal's own entries, with no lookup
                // against StaffList.
                var staffNames = deal.AppliesOnStaff.Select(s => s.Name);
                string dealStaffName = string.Join(", ", staffNames.ToArray());
                description += dealStaffName + " ";
            }

            // With no services, no staff and no client name, this sentence reads "• Applies to all
            // services by any staff .". Reading Name requires AppliesOnClient itself to be
            // non-null.
            if (deal.AppliesOnClient.Name != null)
            {
                description += "for " + deal.AppliesOnClient.Name;
            }
            description += ".\n";

            if (deal.BYDAY == null || deal.BYDAY.Count == 0)
            {
                description += "• Works on any day from ";
            }
            else
            {
                string weekdays = string.Join(", ", deal.BYDAY.ToArray());
                description += "• Works on " + weekdays + " from ";
            }
            // The date span runs from StartDateTime to ExpiresOn. The daily time window takes its
            // start from StartDateTime and its end from EndDateTime, giving text such as "between
            // 9:30AM to 6:00PM".
            description += deal.StartDateTime.ToString("MMMM d yyyy") + " to " + deal.ExpiresOn.ToString("MMMM d yyyy");
            description += " between " + deal.StartDateTime.ToString("h:mmtt") + " to " + deal.EndDateTime.ToString("h:mmtt");
            description += ".\n";

            // A zero minimum is left out. Otherwise the amount follows currencySymbol in decimal's
            // default formatting, so 25.50M becomes the symbol followed by "25.50".
            if (deal.MinimumOrderAmount != 0.0M)
            {
                description += "• Works over " + currencySymbol + deal.MinimumOrderAmount + ".\n";
            }

            if (deal.AppliesOnFirstBookingPerUser)
            {
                description += "• Works on first appointment only.\n";
            }
            if (deal.AppliesOncePerUser)
            {
                description += "• Coupon can be used only once.\n";
            }

            // A limit of zero or below is described as unlimited.
            if (deal.UsageLimit > 0)
            {
                description += "• Applicable for first " + deal.UsageLimit + " bookings.";
            }
            else
            {
                description += "• Applicable for any number of bookings.";
            }

            return description;
        }

        /// <summary>
        /// Fills ServiceList, which DiscountCouponDescription reads to name the services a deal
        /// applies to.
        /// </summary>
        public void GetAllServices(string dbPath, bool isDumpData)
        {
            try
            {
                ServiceList = ServiceService.GetAllServices(dbPath, isDumpData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
