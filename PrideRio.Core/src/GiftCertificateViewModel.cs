/*
 * Drives the gift certificate screens: paged lists of sold certificates and of a certificate's
 * history, creating certificates, and switching or marking them by code. Both page loaders send
 * the NextUrl cursor to GiftCertificateService, then either start a fresh list or append to the
 * current one, depending on whether the cursor was empty. Write operations store the service reply
 * in Result or StringResult for the view to check. The file also holds a static verifier that
 * calls the API directly, the certificate model, and a builder for a selectable weekday list.
 */
using System;
using System.Collections.Generic;
using TalreRia.Core;
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using PrideRio.Core.Model;
using Newtonsoft.Json;

namespace PrideRio.Core
{
    public class GiftCertificateViewModel
    {
        /// <summary>
        /// Lists and result holders start empty so the view can bind before the first load.
        /// GiftCertificateHistories stays null, and NextUrl starts null, which marks a first-page
        /// load.
        /// </summary>
        public GiftCertificateViewModel()
        {
            Result = new ResultHelper<GiftCertificate>();
            StringResult = new ResultHelper<string>();
            GiftCertificate = new GiftCertificate();
            PurchaseOptionItemList = new List<PurchaseOptionItemModel>();
            GiftCertificateList = new List<GiftCertificatePurchase>();
        }
        public List<GiftCertificatePurchase> GiftCertificateList { get; set; }
        public GiftCertificate GiftCertificate { get; set; }
        public List<GiftCertificateHistory> GiftCertificateHistories { get; set; }
        //For Pagination
        public string NextUrl { get; set; }
        public List<PurchaseOptionItemModel> PurchaseOptionItemList { get; set; }
        public ResultHelper<GiftCertificate> Result { get; set; }
        public ResultHelper<string> StringResult { get; set; }

        public PagedResultModel<GiftCertificatePurchase> GiftCertificatePageResult { get; set; }
        public PagedResultModel<GiftCertificateHistory> GiftCertificateHistoryPageResult { get; set; }
        /// <summary>
        /// With NextUrl empty, the list is rebuilt from this page; otherwise the page is appended
        /// and NextUrl moves to the service's Next_URL. Example: the first call gets 20 rows and a
        /// next link, so the list holds 20; the second call sends that link and the list grows to
        /// 40. New filters go out with whatever cursor is still held.
        /// </summary>
        public void GetAllGiftCertificate(int dateType, int payementType, int paymentStatus, string code,
            DateTime startDate, DateTime endDate, int cusomerId)
        {
            try
            {
                GiftCertificatePageResult = GiftCertificateService.GetAllGiftCertificate(dateType, payementType,
                    paymentStatus, code, startDate, endDate, cusomerId, NextUrl);
                // A null reply leaves both the list and the cursor unchanged.
                if (GiftCertificatePageResult != null)
                {
                    if (GiftCertificatePageResult.Results.Count >= 0)
                    {
                        if (string.IsNullOrEmpty(NextUrl))
                        {
                            GiftCertificateList = new List<GiftCertificatePurchase>();
                        }
                        GiftCertificateList.AddRange(GiftCertificatePageResult.Results);
                        // When no next link comes back, NextUrl becomes empty, and the following
                        // call counts as a first page again, which replaces the list.
                        NextUrl = GiftCertificatePageResult.Next_URL;
                    }
                }
             }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Pages history the same way, through the same NextUrl property, so a cursor left over
        /// from the purchase list is sent here unless it has been cleared.
        /// </summary>
        public void GetGiftCertificateHistory(string code, int gcId)
        {
            try
            {
               GiftCertificateHistoryPageResult = GiftCertificateService.GetGiftCertificateHistory(code,gcId,NextUrl);
                if (GiftCertificateHistoryPageResult != null)
                {
                    // As with the list, an empty page still resets the history on a first-page
                    // load and updates NextUrl.
                    if (GiftCertificateHistoryPageResult.Results.Count >= 0)
                    {
                        if (string.IsNullOrEmpty(NextUrl))
                        {
                            GiftCertificateHistories = new List<GiftCertificateHistory>();
                        }
                        GiftCertificateHistories.AddRange(GiftCertificateHistoryPageResult.Results);
                        NextUrl = GiftCertificateHistoryPageResult.Next_URL;
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void Insert()
        {
            try
            {
                Result.Message = string.Empty;
                Result = GiftCertificateService.Insert(this.GiftCertificate);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void Update()
        {
            try
            {
                Result.Message = string.Empty;
                Result = GiftCertificateService.Insert(this.GiftCertificate);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Replaces StringResult with the service reply; GiftCertificate and the loaded lists are
        /// not refreshed.
        /// </summary>
        public void InActiveGC(string code)
        {
            try
            {
                StringResult = GiftCertificateService.InActiveGiftCertificate(code);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        public void ActiveGC(string code)
        {
            try
            {
                StringResult = GiftCertificateService.ActiveGiftCertificate(code);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        public void MarkPaidGiftCertificate(string code)
        {
            try
            {
                StringResult = GiftCertificateService.MarkPaidGiftCertificate(code);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Adds each option whose Value is above zero, in the order date, payment type, payment
        /// status, with a comma after each of the first two. Example: Options A, B and C all set
        /// give "A,B,C"; all three at zero or below give "All".
        /// </summary>
        public string CreateFilterStatus(BasicFilterOption dateType, BasicFilterOption payementType, BasicFilterOption paymentStatus)
        {
            string result = string.Empty;
            if (dateType.Value > 0)
            {
                result = result + dateType.Option + ",";
            }
            if (payementType.Value > 0)
            {
                result = result + payementType.Option + ",";
            }
            if (paymentStatus.Value > 0)
            {
                result = result + paymentStatus.Option;
            }
            if (string.IsNullOrEmpty(result))
            {
                result = "All";
            }
            return result;
        }
    }

    public class GiftCertificatePurchaseService
    {
        /// <summary>
        /// Fetches one purchase by code using the stored token. An empty response returns null, and
        /// any error, including a JSON parse failure, is rethrown.
        /// </summary>
        public static GiftCertificatePurchase VerifyGiftCertificate(string giftCertificateCode)
        {
            GiftCertificatePurchase result = null;
            try
            {
                string resultJsonString = ApiCaller.VerifyGiftCertificate(TokenHelper.TokenKey, giftCertificateCode);
                if (!string.IsNullOrEmpty(resultJsonString))
                {
                    result = JsonConvert.DeserializeObject<GiftCertificatePurchase>(resultJsonString);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return result;
        }
        
    }

    /// <summary>
    /// The certificate definition that GiftCertificateViewModel sends to GiftCertificateService.
    /// </summary>
    public class GiftCertificate
    {
        public int Id { get; set; }
        public List<PurchaseOptionItemModel> PurchaseOption { get; set; }
        public DateTime ExpiresOn { get; set; }
        public int ExpiresType { get; set; }
        public int ExpiresAfter { get; set; }
        public int UsageLimit { get; set; }
        public DateTime VisibleTill { get; set; }
        public string ImageUrl { get; set; } 
        public int TotalSold { get; set; }
        public DateTime CreatedOn { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class WeekdayViewModel
    {
        public WeekdayViewModel()
        {
            WeekDaySelectedList=new List<WeekDay>();
        }
        public List<WeekDay> WeekDayList { get; set; }
        //To Hold Selected Weekdays
        public List<WeekDay> WeekDaySelectedList { get; set; }

        /// <summary>
        /// Each call rebuilds the seven days, Sunday first with Ids 1 to 7 and none selected, and
        /// replaces WeekDayList; WeekDaySelectedList is left untouched, so earlier selections
        /// survive only there.
        /// </summary>
        public List<WeekDay> GetWeekdayList()
        {
            try
            {
                List<WeekDay> weekDayList = new List<WeekDay>()  
                    {  
                        new WeekDay { Id = 1, Title = "SUNDAY", IsSelected=false },  
                        new WeekDay { Id = 2, Title = "MONDAY", IsSelected=false  },  
                        new WeekDay { Id = 3, Title = "TUESDAY" ,IsSelected=false },  
                        new WeekDay { Id = 4, Title = "WEDNESDAY", IsSelected=false },  
                        new WeekDay { Id = 5, Title = "THURSDAY", IsSelected=false },  
                        new WeekDay { Id = 6, Title = "FRIDAY", IsSelected=false },  
                        new WeekDay { Id = 7, Title = "SATURDAY", IsSelected=false },   
                    };
                WeekDayList = weekDayList;
                return WeekDayList;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
    }

    public class WeekDay
    {
        public bool IsSelected;
        public string Title;
        public int Id;
    }
}
