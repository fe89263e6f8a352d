/*
 * Gathers the fields of a new or existing customer and passes them to CustomerService for insert
 * or update, checking a few required inputs first. A failed check sets Result.Message and returns
 * without calling the service, so the caller reads Result afterwards in every case.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using System;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class CustomerInsertViewModel : BaseViewModel
    {
        /// <summary>
        /// Address and contact number are created up front so that code setting their fields does
        /// not meet null.
        /// </summary>
        public CustomerInsertViewModel()
        {
            this.Customer = new Customer();
            this.Customer.Address = new Address();
            this.Customer.ContactNumber = new CustomerContactNumber();
            this.Result = new ResultHelper<Customer>();
        }
        public Customer Customer { get; set; }

     
        public Country SelectedCountry { get; set; }
        public State SelectedState { get; set; }
        public City SelectedCity { get; set; }
        public Timezone SelectedTimezone { get; set; }
        public Boolean Email { get; set; }
        public ResultHelper<Customer> Result { get; set; }
        public void Insert()
        {
            try
            {
                this.Result.Message = string.Empty;
                // The check passes when any one of first name, last name or user name is
                // non-empty, so a last name alone is enough. All three null or empty fails it.
                bool validFields = new string[] { this.Customer.FirstName, this.Customer.LastName, this.Customer.UserName }.Any(x => !String.IsNullOrEmpty(x));
                if (!validFields)
                {
                    this.Result.Message = "Enter atleast Email, First Name, Last Name.";
                    return;
                }
                // City is checked before timezone, so with both missing the message asks only for
                // the city.
                if (this.SelectedCity == null)
                {
                    this.Result.Message = "Please select City.";
                    return;
                }
                if (this.SelectedTimezone == null)
                {
                    this.Result.Message = "Please select Timezone.";
                    return;
                }
                // The Email flag is copied onto the customer just before sending, so it needs no
                // binding of its own to Customer.
                Customer.Email = Email;
                this.Result  = CustomerService.Insert(this.Customer);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Update repeats the name check but not the city or timezone checks, and it does not copy
        /// the Email flag.
        /// </summary>
        public void UpdateCustomer()
        {
            try
            {
                this.Result.Message = string.Empty;
                bool validFields = new string[] { this.Customer.FirstName, this.Customer.LastName, this.Customer.UserName }.Any(x => !String.IsNullOrEmpty(x));
                if (!validFields)
                {
                    this.Result.Message = "Enter atleast Email, First Name, Last Name.";
                    return;
                }
                this.Result = CustomerService.Update(this.Customer);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
