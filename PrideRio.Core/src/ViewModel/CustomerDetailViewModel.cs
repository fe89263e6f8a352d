/*
 * Gathers what is shown about one customer: profile, stats, circle groups, booking rules, and
 * paged lists of bookings, gift certificates, reviews, payments and notes, each fetched through
 * CustomerService. The five paged getters follow one cursor pattern and share the single NextUrl
 * property, so the cursor one of them leaves behind is what the next getter sends. Write actions
 * store the service outcome in Result and, on success, mirror the change in the loaded Customer or
 * CustomerRestriction. GetCustomerJourneyBatchDetails builds a merged, newest-first activity
 * timeline by stepping back through five-month windows, using StartDate and EndDate kept between
 * calls.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrideRio.Core.ViewModel
{
    public class CustomerDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// CustomerJourneyList starts empty because the journey loader only ever appends to it.
        /// </summary>
        public CustomerDetailViewModel()
        {
            CustomerJourneyList = new List<CustomerJourney>();
        }
        #region DataSources
        public Customer Customer { get; set; }
        public string Message { get; set; }
        
        public ResultHelper<int> Result { get; set; }
        public Stats Stats { get; set; }
        #endregion

        #region List Variables
        public PagedResultModel<BookingFeed> BookingPageResult { get; set; }
        public List<BookingFeed> BookingFeedList { get; set; }

        public PagedResultModel<GiftCertificatePurchase> GiftCertificatePageResult { get; set; }
        public List<GiftCertificatePurchase> GiftCertificateList { get; set; }

        public PagedResultModel<Review> ReviewPageResult { get; set; }
        public List<Review> ReviewsList { get; set; }

        public PagedResultModel<Payment> PaymentPageResult { get; set; }
        public List<Payment> PaymentsList { get; set; }

        public PagedResultModel<CustomerNotes> CustomerNotesPageResult { get; set; }
        public List<CustomerNotes> CustomerNotesList { get; set; }

        public BookingRules CustomerRestriction { get; set; }
        public List<CustomerJourney> CustomerJourneyList { get; set; }
        public List<CustomerCircleGroup> CustomerCircleGroup { get; set; }

        /// <summary>
        /// Paging cursor shared by the five paged getters below. A null or empty value means the
        /// next call starts from the first page.
        /// </summary>
        public string NextUrl { get; set; }
        #endregion
        #region Method
        /// <summary>
        /// An empty NextUrl starts a new BookingFeedList; otherwise the page is appended. The
        /// cursor advances only when the page has results, so a call that returns an empty page
        /// keeps the old NextUrl.
        /// </summary>
        public void GetCustomerAppointments(int id)
        {
            try
            { 
                BookingPageResult = CustomerService.GetCustomerAppointments(id, NextUrl);
                if (BookingPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        BookingFeedList = new List<BookingFeed>();
                    if (BookingPageResult.Results.Count > 0)
                    {
                        BookingFeedList.AddRange(BookingPageResult.Results as List<BookingFeed>);
                        NextUrl = BookingPageResult.Next_URL;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Same paging rule as GetCustomerAppointments, applied to gift certificate purchases. It
        /// reads and moves the same shared NextUrl.
        /// </summary>
        public void GetCustomerGiftCertificates(int id)
        {
            try
            {
                GiftCertificatePageResult= CustomerService.GetCustomerGiftCertificates(id, NextUrl);
                if (GiftCertificatePageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        GiftCertificateList = new List<GiftCertificatePurchase>();
                    if (GiftCertificatePageResult.Results.Count > 0)
                    {
                        GiftCertificateList.AddRange(GiftCertificatePageResult.Results as List<GiftCertificatePurchase>);
                        NextUrl = GiftCertificatePageResult.Next_URL;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Same paging rule for reviews, with the shared NextUrl as both input and output.
        /// </summary>
        public void GetCustomerReviews(int id)
        {
            try
            {
                ReviewPageResult = CustomerService.GetCustomerReviews(id, NextUrl);
                if (ReviewPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        ReviewsList = new List<Review>();
                    if (ReviewPageResult.Results.Count > 0)
                    {
                        ReviewsList.AddRange(ReviewPageResult.Results as List<Review>);
                        NextUrl = ReviewPageResult.Next_URL;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Same paging rule for payments, again on the shared NextUrl.
        /// </summary>
        public void GetCustomerPayments(int id)
        {
            try
            {
                PaymentPageResult = CustomerService.GetCustomerPayments(id, NextUrl);
                if (PaymentPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        PaymentsList = new List<Payment>();
                    if (PaymentPageResult.Results.Count > 0)
                    {
                        PaymentsList.AddRange(PaymentPageResult.Results as List<Payment>);
                        NextUrl = PaymentPageResult.Next_URL;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Same paging rule for customer notes, again on the shared NextUrl.
        /// </summary>
        public void GetCustomerNotes(int id)
        {
            try
            {
                CustomerNotesPageResult = CustomerService.GetCustomerNotes(id, NextUrl);
                if (CustomerNotesPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                        CustomerNotesList = new List<CustomerNotes>();
                    if (CustomerNotesPageResult.Results.Count > 0)
                    {
                        CustomerNotesList.AddRange(CustomerNotesPageResult.Results as List<CustomerNotes>);
                        NextUrl = CustomerNotesPageResult.Next_URL;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Replaces CustomerRestriction with the service's copy; UpdateCustomerRestriction later
        /// sends this object back.
        /// </summary>
        public void GetCustomerRestriction(int id)
        {
            try
            {
                CustomerRestriction = CustomerService.GetCustomerRestriction(id);
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// An id of 0 sets Message. The GetById lookup runs in either case, so Customer is assigned
        /// whatever the service returns for that id.
        /// </summary>
        public void GetCustomerDetail(int customerId)
        {
            try
            {
                if (customerId==0)
                {
                    Message = "Please select Customer.";
                }
                Customer = CustomerService.GetById(customerId);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public void GetCustomerStats(int id)
        {
            try
            {
                Stats = CustomerService.GetCustomerStats(id);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public void GetCustomerCircleGroup(int id)
        {
            try
            {
                CustomerCircleGroup = CustomerService.GetCustomerCircleGroup(id);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Sends the current CustomerRestriction and keeps only the success flag and message in
        /// Result. On success, the first element the service returns replaces the local rules, so
        /// later edits start from the saved version. On failure the local edits stay in place.
        /// </summary>
        public void UpdateCustomerRestriction(int customerId)
        {
            try
            {
                var response = CustomerService.UpdateCustomerRestriction(customerId, CustomerRestriction);
                Result = new ResultHelper<int>
                {
                    IsSuccess = response.IsSuccess,
                    Message = response.Message
                };
                if (Result.IsSuccess)
                {
                    CustomerRestriction = response.Result[0];
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// To Insert Customer Private Note
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="privateNote"></param>
        public void InsertPrivateNote(int custId, string privateNote)
        {
            // Result is reset before the call, so if the service throws, Result holds an empty
            // outcome rather than one from an earlier action.
            Result = new ResultHelper<int>();
            try
            {
                Result = CustomerService.InsertPrivateNote(custId, privateNote);
                if (Result.IsSuccess)
                {
                    // The loaded Customer is updated only after the service reports success, so
                    // the note held here matches what was saved. Customer and its Profile must
                    // already be loaded.
                    Customer.Profile.Note = privateNote;
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// To add Customer tag
        /// </summary>
        /// <param name="custId"></param>
        /// <param name="Tags"></param>
        public void AddCustomerTags(int custId, string Tags)
        {
            Result = new ResultHelper<int>();
            try
            {
                Result = CustomerService.AddCustomerTag(custId, Tags);
                if (Result.IsSuccess)
                {
                    // Same rule as for the private note: the tag string replaces
                    // Customer.Profile.UserTag only on success.
                    Customer.Profile.UserTag = Tags;
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// To upload Customer Image.
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="image"></param>
        /// <returns></returns>
        public string UplaodCustomerImage(int customerId,byte[] image)
        {
            try
            {
                // Returns the first entry of the service result's Result list; the Customer held
                // here is not updated.
                var profile=CustomerService.UploadCustomerImage(customerId, image);
                return profile.Result[0];
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// To Delete Customer by Id.
        /// </summary>
        /// <param name="customerId"></param>
        public void DeleteCustomerById(int customerId)
        {
            Result = new ResultHelper<int>();
            try
            {
                // Only Result is set; Customer still holds the data loaded earlier.
                Result = CustomerService.DeleteById(customerId);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// To Verify Customer.
        /// </summary>
        /// <param name="customerId"></param>
        public void VerifyCustomer(int customerId)
        {
            Result = new ResultHelper<int>();
            try
            {
                // Only Result changes; Customer is not reloaded to reflect the verification.
                Result = CustomerService.VerifyCustomer(customerId);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// Invite customer to schedule online.
        /// </summary>
        /// <param name="customerId"></param>
        public void InviteToScheduleOnline(int customerId)
        {
            Result = new ResultHelper<int>();
            try
            {
                // Only Result changes; nothing else here is updated.
                Result = CustomerService.InvitetoSchduleOnline(customerId);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// Method to get all details by using batch service.
        /// </summary>
        /// <param name="id"></param>
        public void GetCustomerBatchDetails(int id)
        {
            try
            {
                List<object> response = new List<object>();
                // The batch reply is positional: index 0 is the Customer, 1 the circle groups and
                // 2 the Stats. The casts throw InvalidCastException if the service returns them in
                // another order or type.
                response = CustomerService.GetCustomerBatchDetails(id);
                Customer = (Customer)response[0];
                CustomerCircleGroup = (List<CustomerCircleGroup>)response[1];
                Stats = (Stats)response[2];
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Bounds of the journey window loaded last. Index 0 sets them from today, and each later
        /// call steps back from StartDate.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// To get Customer Journey based on Batch Service
        /// </summary>
        /// <param name="id"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetCustomerJourneyBatchDetails(int id, int index)
        {
            bool dataExist = false;
            try
            {
                // First window runs from the first day of the month four months back to the last
                // day of the current month, five whole months. For a call made in month M,
                // StartDate is the 1st of M-4 and EndDate is the last day of M.
                if (index == 0)
                {
                    DateTime dNow = DateTime.Now;
                    DateTime dtFirstDayThisMonth = new DateTime(dNow.Year, dNow.Month, 1);
                    StartDate = dtFirstDayThisMonth.AddMonths(-4);
                    EndDate = dtFirstDayThisMonth.AddMonths(1).AddDays(-1);
                }
                else
                {
                    // Later windows end the day before the previous StartDate and start five
                    // months before it, so windows join with no gap or overlap. After the first
                    // window, the next runs from the 1st of M-9 to the last day of M-5. This
                    // relies on StartDate from the previous call, so index 0 must come first.
                    DateTime ed = StartDate;
                    StartDate = StartDate.AddMonths(-5);
                    EndDate = ed.AddDays(-1);
                }
                var response = new List<object>();
                // The journey reply is positional: bookings, payments, reviews and gift
                // certificate purchases at indexes 0 to 3. Any of them that is null or empty is
                // skipped below.
                response = CustomerService.GetCustomerJourneyDetails(id, StartDate, EndDate);
                var bookings = (List<BookingFeed>)response[0];
                var payments = (List<Payment>)response[1];
                var reviews = (List<Review>)response[2];
                var giftCertificates = (List<GiftCertificatePurchase>)response[3];
                List<CustomerJourney> customerJourney = new List<CustomerJourney>();
                if (bookings != null && bookings.Count > 0)
                {
                    foreach (var item in bookings)
                    {
                        // Cancelled bookings read "Cancelled <service> with <staff>" and others
                        // read "Booked ...". Each entry is dated by the booking's last activity
                        // time.
                        if (item.IsCancelled)
                        {
                            customerJourney.Add(new CustomerJourney
                               {
                                   Type = "Appointment",
                                   Value = "Cancelled " + item.ServiceName + " with " + item.StaffName,
                                   Date = item.LastActivityDateTime
                               });
                        }
                        else
                        {
                            customerJourney.Add(new CustomerJourney
                            {
                                Type = "Appointment",
                                Value = "Booked " + item.ServiceName + " with " + item.StaffName,
                                Date = item.LastActivityDateTime
                            });
                        }
                    }
                }
                if (payments != null && payments.Count > 0)
                {
                    foreach (var item in payments)
                    {
                        // Payment text joins the trimmed amount from SetDecimalFormat, the payment
                        // mode's name and the payment type. An amount of 25.50 is shown as "25.5".
                        customerJourney.Add(new CustomerJourney
                        {
                            Type = "Payment",
                            Value = SetDecimalFormat(item.amountPaid) + " by " + item.PaymentMode.Name + " for " + item.PaymentType,
                            Date = item.PaidOn
                        });
                    }
                }
                if (reviews != null && reviews.Count > 0)
                {
                    foreach (var item in reviews)
                    {
                        // Mood is derived from the review's Rating through MiscellaneousHelper,
                        // and the review comment is used as the text.
                        customerJourney.Add(new CustomerJourney
                        {
                            Type = "Review",
                            Value = item.Comment,
                            Date = item.ReviewDate,
                            Mood = MiscellaneousHelper.GetReviewRatingType(item.Rating)
                        });
                    }
                }
                if (giftCertificates != null && giftCertificates.Count > 0)
                {
                    foreach (var item in giftCertificates)
                    {
                        decimal amountUsed = item.PurchaseOption.ServiceValue - item.Balance;
                        // The text shows the recipient's name, email and remaining Balance, and
                        // the entry is dated by the purchase time.
                        customerJourney.Add(new CustomerJourney
                        {
                            Type = "Gift Certificate",
                            Value = "Purchased for " + item.RecipientName + " (" + item.RecipientEmail + ") with balance " + item.Balance,
                            Date = item.PurchasedOn
                        });
                    }
                }
                
                // Sorted newest first within this window only. Windows load going back in time, so
                // the accumulated list stays newest first as long as each entry's date lies inside
                // its window.
                customerJourney = customerJourney.OrderByDescending(p => p.Date).ToList();
                // The return value tells the caller whether this window added anything.
                if (customerJourney.Count > 0)
                {
                    dataExist = true;
                }
                CustomerJourneyList.AddRange(customerJourney);
                return dataExist;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Formats an amount without trailing zeros. The flags word from decimal.GetBits holds the
        /// scale (digits after the point) in bits 16 to 23, read here as byte 2 on a little-endian
        /// platform. With more than two decimals the value is first rounded to two places: 3.14159
        /// gives "3.14", and 2.500 gives "2.50" and then "2.5". With two or fewer decimals the
        /// default string is trimmed, so 12.50 gives "12.5" and 7.00 gives "7". A value with no
        /// point, such as 40, stays "40" and keeps its zero.
        /// </summary>
        public string SetDecimalFormat(decimal amount)
        {
            decimal price = Convert.ToDecimal(amount);
            int flag = BitConverter.GetBytes(decimal.GetBits(price)[3])[2];
            if (flag > 2)
            {
                return (string.Format("{0:0.00}", amount)).TrimEnd('0').TrimEnd('.');
            }
            else
            {
                if (amount.ToString().Contains("."))
                {
                    return amount.ToString().TrimEnd('0').TrimEnd('.');
                }
                else
                {
                    return amount.ToString();
                }
            }
        }
        #endregion
    }
}
