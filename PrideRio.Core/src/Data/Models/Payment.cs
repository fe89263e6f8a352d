/*
 * Plain data shapes for payments, booking rules, availability search results, an SCC request and
 * result pair, notifications and several reports. None of them holds logic, so each property
 * carries whatever value its caller sets. Some types nest others: SearchResultModel holds a list
 * of Data entries, SalesReport and BookingAlertReport hold SalesAppointment lists, and SCCRequest
 * wraps AmountMoney and Options. Lists and other reference-typed members start as null and
 * DateTime members start at DateTime.MinValue until assigned, so readers should check them before
 * use.
 */
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Models
{
    /// <summary>
    /// One payment against an order, linked by OrderId. The money fields are decimal, so amounts
    /// such as 0.10 stay exact in base ten, and PaymentTax stays null until a tax list is assigned.
    /// </summary>
    public class Payment
    {
        public int Id { get; set; }
        public int OrderId { get; set; }
        public decimal amountPaid { get; set; }
        public DateTime PaidOn { get; set; }
        public string PaymentType { get; set; }
        public string PaymentNote { get; set; }
        /// <summary>
        /// PaymentMode is the PaymentModes enum here, while SalesReport carries the mode as a
        /// string, so moving data between the two needs a conversion.
        /// </summary>
        public PaymentModes PaymentMode { get; set; }
        public List<Tax> PaymentTax { get; set; }
        public decimal AdditionalAmount { get; set; }
        public decimal Discount { get; set; }
        /// <summary>
        /// Status is a bare int with no enum attached, unlike the string Status in SalesReport.
        /// </summary>
        public int Status { get; set; }
    }

    public class CollectionModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class CustomerNotes
    {
        public int Id { get; set; }
        public DateTime BookingStart { get; set; }
        public string Note { get; set; }
    }

    public class CustomerJourney
    {
        public string Type { get; set; }
        public string Value { get; set; }
        public DateTime Date { get; set; }
        public string Mood { get; set; }
    }

    /// <summary>
    /// Pairs a payment status and a booking status with one Restriction, which is null unless set.
    /// </summary>
    public class BookingRules
    {
        public string PaymentStatus { get; set; }
        public string BookingStatus { get; set; }
        public Restriction Restriction { get; set; }

    }

    /// <summary>
    /// DayFrom and MonthFrom are strings while DateFrom is an int. StartDate and EndDate read
    /// DateTime.MinValue when left unset.
    /// </summary>
    public class Restriction
    {
        public string Type { get; set; }
        public int BookingAllowed { get; set; }
        public string DayFrom { get; set; }
        public int DateFrom { get; set; }
        public string MonthFrom { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    /// <summary>
    /// amount is an int, so it holds only whole numbers; a decimal price such as 12.50 has to
    /// become a whole number before it goes here. SquareDataModel keeps its amount as decimal
    /// instead.
    /// </summary>
    public class AmountMoney
    {
        public int amount { get; set; }
        public string currency_code { get; set; }
    }

    /// <summary>
    /// supported_tender_types is null until assigned, and both flags default to false.
    /// </summary>
    public class Options
    {
        public List<string> supported_tender_types { get; set; }
        public bool clear_default_fees { get; set; }
        public bool auto_return { get; set; }
    }

    /// <summary>
    /// AmountMoney, Options and every string member are null until assigned. The state member name
    /// also appears in SCCResultData and SquareDataModel.
    /// </summary>
    public class SCCRequest
    {
        public AmountMoney amount_money { get; set; }
        public string callback_url { get; set; }
        public string client_id { get; set; }
        public string location_id { get; set; }
        public string version { get; set; }
        public string notes { get; set; }
        public string state { get; set; }
        public Options options { get; set; }
        
    }

    /// <summary>
    /// Every member is a string, including status and error_code, so nothing is parsed in this
    /// type.
    /// </summary>
    public class SCCResultData
    {
        public string status { get; set; }
        public string state { get; set; }
        public string transaction_id { get; set; }
        public string client_transaction_id { get; set; }
        public string error_code { get; set; }
    }

    /// <summary>
    /// CustomData is typed object, so it can hold any value, and a reader must cast or
    /// pattern-match it before using its members.
    /// </summary>
    public class Custom
    {
        public string type { get; set; }
        public object CustomData { get; set; }
    }

    /// <summary>
    /// Unlike AmountMoney, amount here is decimal, and the currency code sits beside it in the same
    /// object.
    /// </summary>
    public class SquareDataModel
    {
        public string id { get; set; }
        public string name { get; set; }
        public string state { get; set; }
        public decimal amount { get; set; }
        public string currencycode { get; set; }
        public string locationId { get; set; }
        public bool clear_default_fees { get; set; }
    }

    /// <summary>
    /// Wraps a single Custom payload; custom is null until set.
    /// </summary>
    public class NotificationRequest
    {
        public Custom custom { get; set; }
    }

    /// <summary>
    /// Top-level availability answer. Each entry in Data carries its own IsAvailable,
    /// IsAvailableButBlock, Reason and StartTime, so the overall values and an entry's values can
    /// differ.
    /// </summary>
    public class SearchResultModel
    {
        public bool IsAvailable { get; set; }
        public bool IsAvailableButBlock { get; set; }
        public string Reason { get; set; }
        public List<Data> Data { get; set; }

        public DateTime StartTime { get; set; }
    }

    /// <summary>
    /// One entry in a search result. Service is a full object, but Staff is only an int.
    /// </summary>
    public class Data
    {
        public bool IsAvailable { get; set; }
        public bool IsAvailableButBlock { get; set; }

        public string Reason { get; set; }
        public Service Service { get; set; }
        public int Staff { get; set; }
        public DateTime StartTime { get; set; }
    }

    /// <summary>
    /// Flat report row for one appointment. The status booleans are independent, so any mix, such
    /// as isCancelled and isPaid both true, can be stored. Any DateTime member left unset reads
    /// DateTime.MinValue, so test for that value before showing it.
    /// </summary>
    public class AppointmentReport
    {
        public string StaffName { get; set; }
        public int StaffId { get; set; }
        public string StaffEmail { get; set; }
        public string StaffMobile { get; set; }
        public string ServiceName { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerUserName { get; set; }
        public string CustomerTimezone { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public CustomerContactNumber ContactNumber { get; set; }
        public string CustomerRemark { get; set; }
        public string OrderNote { get; set; }
        public DateTime appointmentStartTime { get; set; }
        public DateTime appointmentEndTime { get; set; }
        public DateTime appointmentBookingTime { get; set; }
        public DateTime appointmentTimeBeforeReschedule { get; set; }
        public DateTime lastActivityDate { get; set; }
        public List<IntakeFormResult> CustomForm { get; set; }
        public List<AddOns> AddOn { get; set; }
        public int arrivalStatus { get; set; }
        public decimal cost { get; set; }
        public int Quantity { get; set; }
        public string DiscountCode { get; set; }
        public decimal DiscountAmount { get; set; }
        public string OfferDescription { get; set; }
        public string GiftCertificateName { get; set; }
        public decimal GiftCertificateAmount { get; set; }
        public bool isApproved { get; set; }
        public bool isCancelled { get; set; }
        public bool isFailed { get; set; }
        public bool isPaid { get; set; }
        public bool isRescheduled { get; set; }
        public string CancelledByWhom { get; set; }
        public string ResourceName { get; set; }
    }
    /// <summary>
    /// Money fields are decimal, while RefundOn is a string rather than a DateTime like PaidOn.
    /// </summary>
    public class SalesReport
    {
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerUserName { get; set; }
        public string CustomerRemark { get; set; }
        public string OrderNote { get; set; }
        public string PaymentNote { get; set; }
        public DateTime PaidOn { get; set; }
        public string PaymentMode { get; set; }
        public string PaymentType { get; set; }
        public decimal AmountPaid { get; set; }
        public string DiscountCode { get; set; }
        public decimal DiscountAmount { get; set; }
        public string GiftCertificateCode { get; set; }
        public decimal GiftCertificateAmount { get; set; }
        public decimal ExtraCharges { get; set; }
        public string Status { get; set; }
        public string RefundOn { get; set; }
        public List<Tax> Tax { get; set; }
        public List<SalesAppointment> Appointment { get; set; }
        public decimal Tip { get; set; }
    }
    /// <summary>
    /// Trimmed appointment row shared by SalesReport and BookingAlertReport, holding no staff or
    /// customer ids.
    /// </summary>
    public class SalesAppointment
    {
        public string StaffName { get; set; }
        public string StaffEmail { get; set; }
        public string StaffMobile { get; set; }
        public string ServiceName { get; set; }
        public DateTime appointmentStartTime { get; set; }
        public DateTime appointmentEndTime { get; set; }
        public DateTime appointmentBookingTime { get; set; }
        public string ResourceName { get; set; }
        public int Quantity { get; set; }
    }
    /// <summary>
    /// Repeats the customer fields of AppointmentReport without the appointment data, and adds
    /// UserTag and RegistrationDate.
    /// </summary>
    public class CustomerReport
    {
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerUserName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public CustomerContactNumber ContactNumber { get; set; }
        public string CustomerRemark { get; set; }
        public string UserTag { get; set; }
        public List<IntakeFormResult> CustomForm { get; set; }
        public DateTime RegistrationDate { get; set; }
        public DateTime lastActivityDate { get; set; }
    }

    public class BookingAlertReport
    {
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerUserName { get; set; }
        public string Cell { get; set; }
        public DateTime EmailAlertOn { get; set; }
        public List<SalesAppointment> Appointment { get; set; }
    }

    /// <summary>
    /// DeliveryStatus is a list of strings, so one entry can carry several status values.
    /// </summary>
    public class CallAndTextReport
    {
        public string Type { get; set; }
        public DateTime SentOn { get; set; }
        public string ContactNumber { get; set; }
        public string SentTo { get; set; }
        public List<string> DeliveryStatus { get; set; }
        public bool IsText { get; set; }
    }

    public class CreditChargesReport
    {
        public string ChargedFor { get; set; }
        public DateTime ChargeDate { get; set; }
        public decimal AmountCharged { get; set; }
        public string Message { get; set; }
        public string CreditStatus { get; set; }
    }
    /// <summary>
    /// BookingDetail is a list, so one consumption record can point at several orders. BookingType
    /// is a bare int.
    /// </summary>
    public class GiftCertificateHistory
    {
        public DateTime ConsumedOn { get; set; }
        public List<BookingDetail> BookingDetail { get; set; }
        public int BookingType { get; set; }
        public decimal AmountConsumed { get; set; }
        public decimal AmountLeft { get; set; }
    }

    /// <summary>
    /// AppointmentStartTime is a string here rather than a DateTime as in SalesAppointment, so date
    /// arithmetic first needs parsing.
    /// </summary>
    public class BookingDetail
    {
        public int OrderId { get; set; }
        public string AppointmentStartTime { get; set; }
        public string StaffName { get; set; }
        public string ServiceName { get; set; }
    }
    /// <summary>
    /// Has no members, so an instance carries no data.
    /// </summary>
    public class Blocking
    {
    }
}
