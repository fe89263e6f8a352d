/*
 * Wraps the customer endpoints of the remote API and keeps two kinds of local customer state. Most
 * methods take one path: they send TokenHelper.TokenKey and their arguments through ApiCaller,
 * deserialize a non-empty JSON reply into a model, a ResultHelper or a PagedResultModel page, and
 * rethrow any exception. Recent customer searches live in Settings.RSKEY as a list that
 * GetAllRecentSearchCustomer, Clear and AddRecentSearch read and reassign. An offline copy of
 * customers goes through the static db field, which EstablishConnection must set before any
 * offline read or write, so both offline methods call it first with their path.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace PrideRio.Core.Data.Services
{
    /// <summary>
    /// Contains CRUD Operation related to Customer
    /// </summary>
    public class CustomerService
    {
        /// <summary>
        /// Offline store for Customer rows; it is null until EstablishConnection runs and is
        /// replaced on each call, so it points at the most recently given path.
        /// </summary>
        static SQLDatabase<Customer> db;

        /// <summary>
        /// Returns null when the API reply is null or empty instead of throwing, so callers must
        /// null-check the result.
        /// </summary>
        public static Customer GetById(int id)
        {
            Customer customer = null;
            try
            {
                var result = ApiCaller.GetCustomerById(TokenHelper.TokenKey, id);
                if (!string.IsNullOrEmpty(result))
                {
                    customer = JsonConvert.DeserializeObject<Customer>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customer;
        }
        /// <summary>
        /// The reply is a paged wrapper, but only its Results items are returned, so any paging
        /// data in the wrapper is dropped; null comes back on an empty reply.
        /// </summary>
        public static List<Customer> SearchCustomer(string searchText)
        {
            List<Customer> customer = null;
            PagedResultModel<Customer> customerResult = null;
            try
            {
                var result = ApiCaller.SearchCustomer(TokenHelper.TokenKey, searchText);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<PagedResultModel<Customer>>(result);
                    // Results is read without a null check, so a wrapper with no Results makes
                    // ToList throw, and the catch below rethrows that.
                    customer = customerResult.Results.ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customer;
        }
        /// <summary>
        /// Starts with an empty ResultHelper so an empty reply still yields a non-null object; a
        /// non-empty reply replaces it wholesale with the server's deserialized result.
        /// </summary>
        public static ResultHelper<Customer> Insert(Customer customer)
        {
            try
            {
                ResultHelper<Customer> Result = new ResultHelper<Customer>();
                var result = ApiCaller.InsertCustomer(TokenHelper.TokenKey, customer);
                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<Customer>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same reply handling as Insert: an empty reply returns the default ResultHelper, a
        /// non-empty one the deserialized server result.
        /// </summary>
        public static ResultHelper<Customer> Update(Customer customer)
        {
            try
            {
                ResultHelper<Customer> Result = new ResultHelper<Customer>();
                var result = ApiCaller.UpdateCustomer(TokenHelper.TokenKey, customer);

                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<Customer>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends the booking rules for customerId and returns the server's
        /// ResultHelper&lt;BookingRules&gt;, or an empty one when the reply is empty;
        /// GetCustomerRestriction reads the same rules back.
        /// </summary>
        public static ResultHelper<BookingRules> UpdateCustomerRestriction(int customerId, BookingRules rules)
        {
            try
            {
                ResultHelper<BookingRules> Result = new ResultHelper<BookingRules>();
                var result = ApiCaller.UpdateCustomerRestriction(TokenHelper.TokenKey, customerId, rules);

                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<BookingRules>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Unlike the other writes, this passes the reply to the deserializer without an emptiness
        /// check, so the pre-built ResultHelper is discarded on every path that does not throw.
        /// </summary>
        public static ResultHelper<int> DeleteById(int customerId)
        {
            ResultHelper<int> Result = new ResultHelper<int>();
            try
            {
                var result = ApiCaller.DeleteCustomerById(TokenHelper.TokenKey, customerId);

                Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }
        /// <summary>
        /// Returns the deserialized ResultHelper&lt;int&gt; from the verify call, or the empty
        /// default when the reply is empty.
        /// </summary>
        public static ResultHelper<int> VerifyCustomer(int customerid)
        {
            try
            {
                ResultHelper<int> Result = new ResultHelper<int>();
                var result = ApiCaller.VerifyCustomer(TokenHelper.TokenKey, customerid);

                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same pattern as VerifyCustomer, against the ApiCaller method of the same name.
        /// </summary>
        public static ResultHelper<int> InvitetoSchduleOnline(int customerId)
        {
            try
            {
                ResultHelper<int> Result = new ResultHelper<int>();
                var result = ApiCaller.InvitetoSchduleOnline(TokenHelper.TokenKey, customerId);

                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// nextUrl is passed unchanged to ApiCaller, which decides which page to fetch; the whole
        /// PagedResultModel is returned, or null on an empty reply.
        /// </summary>
        public static PagedResultModel<Customer> GetAllCustomers(string nextUrl)
        {
            PagedResultModel<Customer> customer = null;
            try
            {
                var result = ApiCaller.GetAllCustomers(TokenHelper.TokenKey, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    customer = JsonConvert.DeserializeObject<PagedResultModel<Customer>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customer;
        }
        /// <summary>
        /// Makes the same ApiCaller.GetAllCustomers call with the same handling as GetAllCustomers,
        /// so both return equivalent results for the same nextUrl.
        /// </summary>
        public static PagedResultModel<Customer> GetCustomersPageResult(string nextUrl)
        {
            PagedResultModel<Customer> customerResult = null;
            try
            {
                var result = ApiCaller.GetAllCustomers(TokenHelper.TokenKey, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<PagedResultModel<Customer>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        /// <summary>
        /// Null on an empty reply; GetCustomerBatchDetails deserializes the same Stats model as its
        /// third entry.
        /// </summary>
        public static Stats GetCustomerStats(int id)
        {
            Stats customerResult = null;
            try
            {
                var result = ApiCaller.GetCustomerStats(TokenHelper.TokenKey, id);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<Stats>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        /// <summary>
        /// Null on an empty reply; the same list type fills the second entry of
        /// GetCustomerBatchDetails.
        /// </summary>
        public static List<CustomerCircleGroup> GetCustomerCircleGroup(int id)
        {
            List<CustomerCircleGroup> customerResult = null;
            try
            {
                var result = ApiCaller.GetCustomerCircleGroup(TokenHelper.TokenKey, id);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<List<CustomerCircleGroup>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        /// <summary>
        /// Posts note for customerId and returns the server's ResultHelper&lt;int&gt;, or an empty
        /// one when the reply is empty.
        /// </summary>
        public static ResultHelper<int> InsertPrivateNote(int customerId, string note)
        {
            try
            {
                ResultHelper<int> Result = new ResultHelper<int>();
                var result = ApiCaller.InsertCustomerPrivateNote(TokenHelper.TokenKey, customerId, note);
                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// tags is sent as one string, unchanged, and the reply handling matches InsertPrivateNote.
        /// </summary>
        public static ResultHelper<int> AddCustomerTag(int customerId, string tags)
        {
            try
            {
                ResultHelper<int> Result = new ResultHelper<int>();
                var result = ApiCaller.AddCustomerTags(TokenHelper.TokenKey, customerId, tags);
                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<int>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Lazily creates the recent-search list: when Settings.RSKEY is null, an empty list is
        /// stored there and returned, so the setting is non-null after this call.
        /// </summary>
        public static List<RecentSearchCustomer> GetAllRecentSearchCustomer()
        {
            if (Settings.RSKEY == null)
            {
                List<RecentSearchCustomer> tempList = new List<RecentSearchCustomer>();
                Settings.RSKEY = tempList;
                return tempList;
            }
            else
            {
                return Settings.RSKEY;
            }
        }

        /// <summary>
        /// Assigns a new list instead of emptying the stored one, so a list object a caller got
        /// earlier from GetAllRecentSearchCustomer is not altered by this.
        /// </summary>
        public static void Clear()
        {
            Settings.RSKEY = new List<RecentSearchCustomer>();
        }
        /// <summary>
        /// Appends recentSearchCustomer to the end of the stored list, so the newest search is
        /// last, and returns that same object. Example: stored Ids [1, 2]; adding Id 2 with
        /// IsRemove true gives [1, 2], with IsRemove false gives [1, 2, 2].
        /// </summary>
        public static RecentSearchCustomer AddRecentSearch(RecentSearchCustomer recentSearchCustomer, bool IsRemove)
        {
            try
            {
                List<RecentSearchCustomer> tempList = Settings.RSKEY;
                // With no stored list yet, a new one holding just this entry is built; IsRemove
                // has no effect here since there is nothing to remove.
                if (tempList == null)
                {
                    tempList = new List<RecentSearchCustomer>();
                    tempList.Add(recentSearchCustomer);
                }
                else
                {
                    if (IsRemove)
                    {
                        // With IsRemove false, duplicates can build up, so every stored entry
                        // sharing this Id is dropped here.
                        // When no entry matches, RemoveAll leaves the list as it was.
                        tempList.RemoveAll(p => p.Id == recentSearchCustomer.Id);
                    }
                    tempList.Add(recentSearchCustomer);
                }
                // Assigning back stores the list in the setting; for a newly built list this is
                // the only way it reaches Settings.RSKEY.
                Settings.RSKEY = tempList;
                return recentSearchCustomer;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends the raw image bytes for customerId; the ResultHelper&lt;string&gt; reply replaces
        /// the empty default only when the reply is non-empty.
        /// </summary>
        public static ResultHelper<string> UploadCustomerImage(int customerId, byte[] image)
        {
            try
            {
                ResultHelper<string> Result = new ResultHelper<string>();
                var result = ApiCaller.UploadCustomerImage(TokenHelper.TokenKey, customerId, image);
                if (!string.IsNullOrEmpty(result))
                {
                    Result = JsonConvert.DeserializeObject<ResultHelper<string>>(result);
                }
                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fetches customer, circle groups and stats in one batch call and returns them as a
        /// positional list: index 0 Customer, 1 List&lt;CustomerCircleGroup&gt;, 2 Stats. Each slot
        /// is filled, with null for an empty reply part, so callers can cast by index; the batch
        /// result must hold at least three strings or indexing throws.
        /// </summary>
        public static List<object> GetCustomerBatchDetails(int id)
        {
            List<object> AtLocationData = new List<object>();
            try
            {
                List<string> result = ApiCaller.GetCustomerBatchDetails(TokenHelper.TokenKey, id);

                // Example: reply parts ["{...}", "", "{...}"] give [Customer, null, Stats],
                // keeping Stats at index 2.
                if (!string.IsNullOrEmpty(result[0]))
                {
                    AtLocationData.Add(JsonConvert.DeserializeObject<Customer>(result[0]));
                }
                else
                {
                    AtLocationData.Add(null);
                }
                if (!string.IsNullOrEmpty(result[1]))
                {
                    AtLocationData.Add(JsonConvert.DeserializeObject<List<CustomerCircleGroup>>(result[1]));
                }
                else
                {
                    AtLocationData.Add(null);
                }
                if (!string.IsNullOrEmpty(result[2]))
                {
                    AtLocationData.Add(JsonConvert.DeserializeObject<Stats>(result[2]));
                }
                else
                {
                    AtLocationData.Add(null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return AtLocationData;
        }
        /// <summary>
        /// Paged appointment feed for customer id; nextUrl goes to ApiCaller unchanged and null
        /// comes back on an empty reply. The gift certificate, payment, review and note methods
        /// below follow the same shape with their own item types.
        /// </summary>
        public static PagedResultModel<BookingFeed> GetCustomerAppointments(int id, string nextUrl)
        {
            string result = string.Empty;
            PagedResultModel<BookingFeed> customerResult = null;
            try
            {
                result = ApiCaller.GetCustomerAppointments(TokenHelper.TokenKey, id, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<PagedResultModel<BookingFeed>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        public static PagedResultModel<GiftCertificatePurchase> GetCustomerGiftCertificates(int id, string nextUrl)
        {
            string result = string.Empty;
            PagedResultModel<GiftCertificatePurchase> customerResult = null;
            try
            {
                result = ApiCaller.GetCustomerGiftCertificates(TokenHelper.TokenKey, id, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<PagedResultModel<GiftCertificatePurchase>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        public static PagedResultModel<Payment> GetCustomerPayments(int id, string nextUrl)
        {
            string result = string.Empty;
            PagedResultModel<Payment> customerResult = null;
            try
            {
                result = ApiCaller.GetCustomerPayments(TokenHelper.TokenKey, id, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<PagedResultModel<Payment>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        public static PagedResultModel<Review> GetCustomerReviews(int id, string nextUrl)
        {
            string result = string.Empty;
            PagedResultModel<Review> customerResult = null;
            try
            {
                result = ApiCaller.GetCustomerReviews(TokenHelper.TokenKey, id, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<PagedResultModel<Review>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        public static PagedResultModel<CustomerNotes> GetCustomerNotes(int id, string nextUrl)
        {
            string result = string.Empty;
            PagedResultModel<CustomerNotes> customerResult = null;
            try
            {
                result = ApiCaller.GetCustomerNotes(TokenHelper.TokenKey, id, nextUrl);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<PagedResultModel<CustomerNotes>>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        /// <summary>
        /// Reads back the rules that UpdateCustomerRestriction sends; null on an empty reply.
        /// </summary>
        public static BookingRules GetCustomerRestriction(int id)
        {
            string result = string.Empty;
            BookingRules customerResult = null;
            try
            {
                result = ApiCaller.GetCustomerRestriction(TokenHelper.TokenKey, id);
                if (!string.IsNullOrEmpty(result))
                {
                    customerResult = JsonConvert.DeserializeObject<BookingRules>(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return customerResult;
        }
        /// <summary>
        /// Same positional scheme as GetCustomerBatchDetails over startDate to endDate: index 0
        /// List&lt;BookingFeed&gt;, 1 List&lt;Payment&gt;, 2 List&lt;Review&gt;, 3
        /// List&lt;GiftCertificatePurchase&gt;, each null when its reply part is empty; the batch
        /// must return at least four strings.
        /// </summary>
        public static List<object> GetCustomerJourneyDetails(int id, DateTime startDate, DateTime endDate)
        {
            List<object> AtLocationData = new List<object>();
            try
            {
                List<string> result = ApiCaller.GetCustomerJourneyBatch(TokenHelper.TokenKey, id, startDate, endDate);

                if (!string.IsNullOrEmpty(result[0]))
                {
                    AtLocationData.Add(JsonConvert.DeserializeObject<List<BookingFeed>>(result[0]));
                }
                else
                {
                    AtLocationData.Add(null);
                }
                if (!string.IsNullOrEmpty(result[1]))
                {
                    AtLocationData.Add(JsonConvert.DeserializeObject<List<Payment>>(result[1]));
                }
                else
                {
                    AtLocationData.Add(null);
                }
                if (!string.IsNullOrEmpty(result[2]))
                {
                    AtLocationData.Add(JsonConvert.DeserializeObject<List<Review>>(result[2]));
                }
                else
                {
                    AtLocationData.Add(null);
                }
                if (!string.IsNullOrEmpty(result[3]))
                {
                    AtLocationData.Add(JsonConvert.DeserializeObject<List<GiftCertificatePurchase>>(result[3]));
                }
                else
                {
                    AtLocationData.Add(null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return AtLocationData;
        }
        /// <summary>
        /// A new store is created from OfflineDatabaseFactory on every call, even when
        /// connectionPath is unchanged.
        /// </summary>
        public static void EstablishConnection(string connectionPath)
        {
            db = OfflineDatabaseFactory.Create<Customer>(connectionPath);
        }
        /// <summary>
        /// Replaces the offline snapshot: all rows of the Customer table are deleted before list is
        /// added, so rows from earlier saves do not remain alongside the new ones. Connecting first
        /// points db at dbPath, since db otherwise refers to whatever path was used last.
        /// </summary>
        public static void InsertOfflineCustomerList(List<Customer> list,string dbPath)
        {
            try
            {
                EstablishConnection(dbPath);
                db.DeleteAll("Customer"); 
                db.AddList(list);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Connects to dbPath first, then returns every row of the Customer table as loaded by
        /// db.GetAll.
        /// </summary>
        public static List<Customer> GetOfflineCustomer(string dbPath)
        {
            try
            {
                EstablishConnection(dbPath);
                List<Customer> customerlist = null;
                customerlist = db.GetAll("Customer");
                return customerlist;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
