/*
 * Plain data carriers for bookings, businesses, deals, reviews and settings: each class holds only
 * auto-implemented properties with public getters and setters, with no constructors, validation or
 * behaviour, so any rule on the values lives with the code that fills or reads them.
 */
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Models
{
    /// <summary>
    /// isCustom is spelled in lower case as the callers read it.
    /// </summary>
    public class Tax
    {
        public int TaxId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Amount and Percentage are stored as separate fields, and neither is derived from the
        /// other in this class.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal Percentage { get; set; }
        public bool isCustom { get; set; }
    }

    public class Location
    {
        public int BusinessId { get; set; }
        public string LocationName { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string LogoUrl { get; set; }
        public bool IsActive { get; set; }
        public bool IsMaster { get; set; }
    }

    /// <summary>
    /// Type is "DISCOUNT" or "OFFER"; DiscountType "PERCENTAGE" makes DiscountValue a percentage.
    /// </summary>
    public class Deal
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string DiscountType { get; set; }
        public decimal DiscountValue { get; set; }
        public decimal MinimumOrderAmount { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        /// <summary>
        /// The three DateTime fields are set independently; one that is never assigned stays at
        /// DateTime.MinValue, since DateTime is a struct with that default.
        /// </summary>
        public DateTime ExpiresOn { get; set; }
        public DateTime CreatedOn { get; set; }
        /// <summary>
        /// UsageLimit and TimesUsed are plain counters that start at 0, and nothing in this class
        /// compares them.
        /// </summary>
        public int UsageLimit { get; set; }
        public int TimesUsed { get; set; }
        public bool IsEnabled { get; set; }
        public bool AppliesOnFirstBookingPerUser { get; set; }
        public bool AppliesOncePerUser { get; set; }
        /// <summary>
        /// The service and staff lists have no initializer, so they are null until assigned;
        /// readers must allow for null as well as for an empty list.
        /// </summary>
        public List<CollectionModel> AppliesOnService { get; set; }
        public List<CollectionModel> AppliesOnStaff { get; set; }
        /// <summary>
        /// Unlike the two lists above, the client target is a single CollectionModel, which is also
        /// null when unset.
        /// </summary>
        public CollectionModel AppliesOnClient { get; set; }
        public List<string> BYDAY { get; set; }
    }

    public class Review
    {
        public int Id { get; set; }
        public int CustomerId { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerProfilePicture { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Rating is a decimal, so fractional values such as 4.5 are kept exactly.
        /// </summary>
        public decimal Rating { get; set; }
        public DateTime ReviewDate { get; set; }
        public string Reply { get; set; }
    }

    public class RecentSearchCustomer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string ProfilePicture { get; set; }
        public DateTime RegisteredDate { get; set; }
    }

    /// <summary>
    /// One choice of an add-on; unlike OrderAddOn its Cost is a number.
    /// </summary>
    public class Item
    {
        public string Title { get; set; }
        public decimal Cost { get; set; }
    }

    /// <summary>
    /// The slim appointment sent inside SubmitOrder.
    /// </summary>
    public class SubmitAppointment
    {
        public int ServiceId { get; set; }
        public int StaffId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// AddOn starts as null and Quantity starts at 0 unless the sender sets them.
        /// </summary>
        public List<OrderAddOn> AddOn { get; set; }
        public int Quantity { get; set; }
    }

    public class Address
    {
        public string Address1 { get; set; }
        /// <summary>
        /// City, State and Country are objects rather than strings, and each is null until
        /// assigned.
        /// </summary>
        public City City { get; set; }
        public State State { get; set; }
        public Country Country { get; set; }
        public string ZipCode { get; set; }
    }

    /// <summary>
    /// One business setting as listed on the settings screen, built from a BusinessSetting property.
    /// </summary>
    public class SettingsInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string HeaderCategory { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Value is typed object, so a bool or number setting is boxed and readers must cast it
        /// back to its real type.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// The signed-in account.
    /// </summary>
    public class Me
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Role { get; set; }
    }
}
