/*
 * Defines a customer record and its attached profile as plain data objects; only FullName and
 * CreateUnknownCustomer contain logic.
 */
namespace PrideRio.Core.Data.Models
{
    public class Customer
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string FullName
        {
            // Joins the two names with one space, and a null part counts as empty, so FirstName
            // "Ann" with a null LastName gives "Ann ".
            get { return this.FirstName + " " + this.LastName; }
        }

        public string UserName { get; set; }

        public string ProfilePicture { get; set; }

        public Address Address { get; set; }

        public Timezone Timezone { get; set; }

        public CustomerContactNumber ContactNumber { get; set; }

        public System.DateTime RegistrationDate { get; set; }

        public string Source { get; set; }

        public string Refference { get; set; }

        public string RegisteredUsing { get; set; }

        public bool IsEmailVerified { get; set; }

        public bool IsMobileVerified { get; set; }

        public bool IsHomeVerified { get; set; }

        public bool IsWorkVerified { get; set; }

        public bool IsSelected { get; set; }

        public Profile Profile { get; set; }

        /// <summary>
        /// For Performing Set Operation
        /// </summary>
        /// <returns>Customer: Id = 1 , FirstName = "Unknown"</returns>
        public static Customer CreateUnknownCustomer()
        {
            // Builds a new instance on each call with only Id 1 and FirstName set; every other
            // reference member stays null, and FullName then reads "Unknown " with a trailing
            // space.
            return new Customer() { Id = 1, FirstName = "Unknown" };
        }

        public bool Email { get; set; }
    }

    /// <summary>
    /// Summary data and flags attached to a customer through its Profile property; it has no
    /// behavior of its own.
    /// </summary>
    public class Profile
    {
        public string Note { get; set; }

        public int TotalAppointments { get; set; }

        public System.DateTime LastAppointmentDate { get; set; }

        public string UserTag { get; set; }

        public string Mood { get; set; }

        public bool IsDiscounted { get; set; }

        public bool IsSocial { get; set; }

        public bool IsFBPageFan { get; set; }

        public bool IsRestricted { get; set; }
    }
}
