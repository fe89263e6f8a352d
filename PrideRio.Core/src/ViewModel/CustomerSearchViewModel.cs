/*
 * Exposes customer lookup to the UI by forwarding calls to CustomerService and keeping the results
 * in public properties. Paging keeps state between calls: GetAllCustomer reads NextUrl as its
 * cursor, appends each fetched page to Customers and then advances NextUrl. GetOfflineBookingFeed
 * replaces Customers with rows read from the database at dbPath. Exceptions caught by the methods
 * are rethrown.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class CustomerSearchViewModel : BaseViewModel
    {
        public CustomerSearchViewModel()
        {
        }

        public List<Customer> Customers { get; set; }

        public List<RecentSearchCustomer> RecentSearchCustomer { get; set; }

        public string Message { get; set; }
        public PagedResultModel<Customer> CustomerPageResult { get; set; }
        public  string NextUrl { get; set; }

        public List<Customer> SearchCustomer(string searchText)
        {
            try
            {
                // An empty string only sets Message; the search still runs, and a null searchText
                // sets no message.
                if (searchText == string.Empty && searchText == "")
                {
                    this.Message = "Please select Customer.";
                }

                return CustomerService.SearchCustomer(searchText);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetAllCustomer()
        {
            try
            {
                // NextUrl is both the request cursor and the marker of a first call: when it is
                // null or empty the list is rebuilt from scratch, otherwise pages accumulate.
                this.CustomerPageResult = CustomerService.GetAllCustomers(NextUrl);

                if (CustomerPageResult != null)
                {
                    if (string.IsNullOrEmpty(NextUrl))
                    {
                        this.Customers = new List<Customer>();
                    }

                    if (CustomerPageResult.Results.Count > 0)
                    {
                        this.Customers.AddRange((List<Customer>)this.CustomerPageResult.Results);
                        // The filter runs over the whole accumulated list after each append, so a
                        // customer with Id 1 is dropped whichever page it arrived on.
                        this.Customers = Customers.Where(p => p.Id != 1).ToList();
                        // NextUrl only advances when the page had results, so after an empty page
                        // the next call requests the same URL again.
                        NextUrl = CustomerPageResult.Next_URL;
                    }
                }

               
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void GetAllRecentSearchedCustomer()
        {
            try
            {
                this.RecentSearchCustomer = CustomerService.GetAllRecentSearchCustomer();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ClearRecentSearchedCustomer()
        {
            try
            {
                CustomerService.Clear();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void AddRecentSearchCustomer(RecentSearchCustomer recentSearchCustomer, bool IsRemove)
        {
            try
            {
                RecentSearchCustomer RecentSearchCustomer = CustomerService.AddRecentSearch(recentSearchCustomer, IsRemove);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void InsertOffline(List<Customer> list, string dbPath)
        {
             CustomerService.InsertOfflineCustomerList(list,dbPath);
        }

        public void GetOfflineBookingFeed(string dbPath)
        {

            try
            {
                this.Customers = CustomerService.GetOfflineCustomer(dbPath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
