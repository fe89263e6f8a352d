/*
 * Plain property classes carry booking-business data between layers: services, orders and add-ons,
 * appointment feeds, intake forms, business settings and profile, staff, and wrappers for paged or
 * success-flagged results. Almost none hold logic. The only behavior is in Service.Color and
 * BookingFeed.ServiceColor, which return a fixed hex color when no usable color was stored. Types
 * nest into object graphs: BusinessSetting gathers alias, notice-period, display, booking,
 * notification, localization and payment objects, and Order holds appointments, add-ons and a
 * customer. No collection property has an initializer, so every List starts out null until a
 * caller assigns one.
 */
using System;
using System.Collections.Generic;

namespace PrideRio.Core.Data.Models
{
    #region Single Service

    /// <summary>
    /// A bookable service entry. It has a price, a duration in minutes, a capacity and a priority.
    /// It also carries a display color, selection flags and optional cover and gallery images.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// Backing field for Color. It may hold null or an empty string, but the getter hides both
        /// behind a default, so readers of Color never see either.
        /// </summary>
        private string _color;

        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int DurationInMinutes { get; set; }
        public decimal Price { get; set; }
        public int Capacity { get; set; }
        public int Priority { get; set; }

        /// <summary>
        /// The getter returns "#638EDE" when the stored value is null or exactly "". Otherwise it
        /// returns the stored value unchanged. For example, setting "" and then reading gives
        /// "#638EDE", while setting "#FF0000" gives "#FF0000". A whitespace-only string is not
        /// caught and comes back as stored. The setter accepts anything, including null.
        /// </summary>
        public string Color { get { return _color == string.Empty || _color == null ? "#638EDE" : _color; } set { _color = value; } }
        public int AppointmentCount { get; set; }
        public Category Category { get; set; }
        public bool IsDisable { get; set; }
        public bool IsHiddenFromAdmin { get; set; }

        public int SlotType { get; set; }

        public string SlotValue { get; set; }

        /// <summary>
        /// Ids of other services, held as plain ints. It is null until assigned, so callers must
        /// check before iterating.
        /// </summary>
        public List<int> DependentServiceIds { get; set; }

        /// <summary>
        /// The property name is lowercase, unlike its siblings. Any code or serializer that matches
        /// property names by exact case has to use "image".
        /// </summary>
        public Image image { get; set; }

        public bool IsSelected { get; set; }
        public bool IsAllSelected { get; set; }

        public int PrecisionTime { get; set; }
    }

    public class AssignedService
    {
        public int ServiceId { get; set; }
        public bool ShowSelected { get; set; }
    }

    public class DependentIds
    {
        public int id { get; set; }
    }

    public class Image
    {
        public string Cover { get; set; }
        public List<GalleryModel> Gallery { get; set; }
    }

    public class GalleryModel
    {
        public string Thumb { get; set; }
        public string Large { get; set; }
    }

    /// <summary>
    /// A generic page of results. It carries both offset-style fields (Offset, Limit, TotalRecord)
    /// and id-style fields (Max_Id, Since_Id) plus next and previous URLs. Nothing here keeps these
    /// fields consistent with each other or with the number of items in Results, so readers get
    /// whatever the producer filled in.
    /// </summary>
    public class PagedResultModel<T>
    {
        public IList<T> Results { get; set; }
        public int Offset { get; set; }
        public int Limit { get; set; }
        public int TotalRecord { get; set; }
        public int Max_Id { get; set; }
        public int Since_Id { get; set; }
        public string Next_URL { get; set; }
        public string Prev_URL { get; set; }
    }

    public class Country
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class State
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class City
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Timezone
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public int TimezoneOffset { get; set; }
    }

    /// <summary>
    /// An order that groups appointments for one customer, with decimal money fields. CustomerId
    /// and Customer are set independently, so nothing guarantees they refer to the same record.
    /// </summary>
    public class Order
    {
        public int OrderId { get; set; }
        public decimal Discount { get; set; }
        public decimal ExtraCharges { get; set; }
        public decimal AmountPaid { get; set; }
        public List<OrderAddOn> AddOn { get; set; }
        /// <summary>
        /// A separate total that is not computed from the AddOn list in this class. Any code that
        /// edits AddOn must update this value as well, or the two will disagree.
        /// </summary>
        public decimal AddOnAmount { get; set; }
        public string Note { get; set; }
        public List<Appointment> Appointments { get; set; }
        public int CustomerId { get; set; }
        public Customer Customer { get; set; }
        public string PaymentMode { get; set; }
        public bool HasPaymentHistory { get; set; }
    }

    /// <summary>
    /// Payment request for a single order, matched by OrderId. It holds the amount, the payment
    /// mode id, any extra amount or discount, an optional gift certificate code and a note.
    /// </summary>
    public class OrderPaymentModel
    {
        public int OrderId { get; set; }
        public decimal AmountToPay { get; set; }
        public int PaymentModeId { get; set; }
        public decimal AdditionalAmount { get; set; }
        public decimal Discount { get; set; }
        public string GiftcertificateCode { get; set; }
        public string PaymentNote { get; set; }
    }

    /// <summary>
    /// Add-on definition whose Type is the CustomFormType enum and which has a Value. It otherwise
    /// matches AddOns, which uses a string Type and an IsSelected flag instead, so copying between
    /// the two needs an enum-to-string mapping.
    /// </summary>
    public class AddOnsMaster
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public CustomFormType Type { get; set; }
        public string AttachOn { get; set; }
        public List<int> ServiceIds { get; set; }
        public List<Item> Items { get; set; }
        public int Priority { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Add-on shape with a string Type and a selection flag. ServiceIds and Items are null until
    /// assigned, as in AddOnsMaster.
    /// </summary>
    public class AddOns
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public string AttachOn { get; set; }
        public List<int> ServiceIds { get; set; }
        public List<Item> Items { get; set; }
        public int Priority { get; set; }
        public bool IsSelected { get; set; }

    }

    /// <summary>
    /// An add-on line chosen on an order. Cost is a string, not a decimal, so any sum such as
    /// Order.AddOnAmount requires parsing it first.
    /// </summary>
    public class OrderAddOn
    {
        public string Title { get; set; }
        public string Value { get; set; }
        public string Cost { get; set; }
    }

    public class CustomField
    {
        public string Option { get; set; }
        public string Value { get; set; }
    }

    public class IntakeFormResult
    {
        public List<CustomFormMaster> Items { get; set; }
    }

    /// <summary>
    /// Definition of one intake-form field, with a typed Type, a required flag, the service ids it
    /// applies to, its option list and a current Value.
    /// </summary>
    public class CustomFormMaster
    {
        public string Name { get; set; }
        public CustomFormType Type { get; set; }        // DropDown , TextBox , RadioButton, Heading
        public bool IsRequired { get; set; }
        public List<int> ServiceIds { get; set; }
        public List<string> Options { get; set; }
        public string Value { get; set; }
    }
    /// <summary>
    /// The payload for a submitted intake form, built from CustomFormSubmit items rather than
    /// CustomFormMaster items.
    /// </summary>
    public class IntakeFormSubmit
    {
        public List<CustomFormSubmit> Items { get; set; }
    }

    /// <summary>
    /// Submitted counterpart of CustomFormMaster. Type is a string instead of the enum, and there
    /// is an IsSelected flag but no Value, so moving data from the master shape into this one loses
    /// the Value.
    /// </summary>
    public class CustomFormSubmit
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public bool IsRequired { get; set; }
        public List<int> ServiceIds { get; set; }
        public List<string> Options { get; set; }
        public bool IsSelected { get; set; }
    }

    public class AppointmentStatus
    {
        public int Id { get; set; }
        public string Status { get; set; }
        public bool IsCustom { get; set; }
    }


    /// <summary>
    /// Wraps a list result with a success flag and a message. Nothing here ties IsSuccess to
    /// whether Result is null or empty, so callers must check both.
    /// </summary>
    public class ResultHelper<T>
    {
        public bool IsSuccess { get; set; }
        public IList<T> Result { get; set; }
        public string Message { get; set; }
    }


    public class Notification
    {
        public int NewBookings { get; set; }
        public int NewUsers { get; set; }
        public int NewReviews { get; set; }
    }

    #endregion

    #region Booking

    /// <summary>
    /// A flattened appointment record with service, staff, customer, timing, pricing, offer,
    /// payment, status and review details all in one object.
    /// </summary>
    public class BookingFeed
    {
        /// <summary>
        /// Backing field for ServiceColor.
        /// </summary>
        private string _serviceColor;
        public int Id { get; set; }
        public int OrderId { get; set; }
        public int StaffId { get; set; }
        public string StaffName { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        /// <summary>
        /// Only an exact empty string is replaced by "#638EDE". Null is returned as null, unlike
        /// Service.Color, which also replaces null. For example, setting "" returns "#638EDE",
        /// setting null returns null, and setting "#00AA00" returns "#00AA00".
        /// </summary>
        public string ServiceColor { get { return _serviceColor == string.Empty ? "#638EDE" : _serviceColor; } set { _serviceColor = value; } }
        public int CustomerId { get; set; }
        public string CustomerFirstName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerUserName { get; set; }
        public string CustomerProfileImage { get; set; }
        public CustomerContactNumber CustomerContact { get; set; }
        public string CustomerTimezone { get; set; }
        public string CustomerAddress { get; set; }
        public int CustomerMood { get; set; }
        public bool IsCustomerFBPageFan { get; set; }
        public string CustomerRemark { get; set; }
        public string CustomerLastAppointmentStatus { get; set; }
        public int InviteCustomerId { get; set; }
        public DateTime AppointmentStartTime { get; set; }
        public DateTime AppointmentEndTime { get; set; }
        public DateTime AppointmentBookingTime { get; set; }
        public DateTime LastActivityDateTime { get; set; }
        public DateTime AppointmentTimeBeforeReschedule { get; set; }
        public string UserComment { get; set; }
        public int ArrivalStatus { get; set; }
        /// <summary>
        /// Cost and DiscountAmount are decimal, while OfferAmount and GiftCertificateAmount below
        /// are double. Combining them requires explicit casts and can pick up double rounding.
        /// </summary>
        public decimal Cost { get; set; }
        public int Quantity { get; set; }
        public string DiscountCode { get; set; }
        public decimal DiscountAmount { get; set; }
        public string DiscountDiscription { get; set; }
        public double OfferAmount { get; set; }
        public bool IsOfferGiven { get; set; }
        public bool IsOfferApplied { get; set; }
        public string OfferDiscription { get; set; }
        public int OfferIn { get; set; }
        public bool IsPromoted { get; set; }
        public string PromotedType { get; set; }
        public string GiftCertificateName { get; set; }
        public double GiftCertificateAmount { get; set; }
        public bool IsApproved { get; set; }
        public bool IsCancelled { get; set; }
        public bool IsFailed { get; set; }
        public bool IsPaid { get; set; }
        public bool IsRecurring { get; set; }
        public bool IsRescheduled { get; set; }
        public bool IsShowFaliedBooking { get; set; }
        public int PaymentModeId { get; set; }
        public bool isPaymentNotificationValid { get; set; }
        public bool isAskedForReview { get; set; }
        public bool isReviewGiven { get; set; }
        public int BookedByWhom { get; set; }
        public string Platform { get; set; }
        public string Integration { get; set; }
        public string ReferenceName { get; set; }
        public int ReferenceId { get; set; }
        public string ResourceName { get; set; }
        public int ResourceId { get; set; }
        public bool IsReminderSet { get; set; }
        public List<OrderAddOn> AddOn { get; set; }
    }

    /// <summary>
    /// Groups BookingFeed appointments under one booking id and start time. AppointmentCount,
    /// AppointmentIdsList and BookingCost are stored fields, not derived from Appointments here, so
    /// they stay correct only if whoever fills them keeps them in step.
    /// </summary>
    public class Booking
    {
        public string BookingId { get; set; }
        public DateTime AppointmentStartTime { get; set; }
        public int StaffId { get; set; }
        public int ServiceId { get; set; }
        public List<BookingFeed> Appointments { get; set; }
        public int AppointmentCount { get; set; }
        public string AppointmentStatus { get; set; }
        public string BookingCustomerDetail { get; set; }
        public bool IsGroupBooking { get; set; }
        public bool IsReminderSet { get; set; }
        public List<int> AppointmentIdsList { get; set; }
        public decimal BookingCost { get; set; }
    }

    #endregion

    public class CustomerContactNumber
    {
        public string Cell { get; set; }
        public string Home { get; set; }
        public string Work { get; set; }
    }

    /// <summary>
    /// Summary figures that use double for money values, while Order and BookingFeed costs use
    /// decimal.
    /// </summary>
    public class Stats
    {
        public int TotalAppointment { get; set; }
        public Double AppointmentValue { get; set; }
        public Double AmountPaid { get; set; }
    }

    #region Business Setting

    /// <summary>
    /// Aggregate of a business's booking configuration. Most sub-objects are separate reference
    /// types that stay null unless assigned, so reading something like DisplaySetting.StartDay
    /// needs a null check on the parent first.
    /// </summary>
    public class BusinessSetting
    {
        public ServiceAlias ServiceAlias { get; set; }
        public StaffAlias StaffAlias { get; set; }
        public ResourceAlias ResourceAlias { get; set; }
        public QuantityAlias QuantityAlias { get; set; }
        public int AdminTimeSlot { get; set; }
        public int ClientSlotType { get; set; }
        public int ClientTimeSlot { get; set; }
        /// <summary>
        /// A string here, while Service.PrecisionTime is an int. Any comparison between them needs
        /// a conversion.
        /// </summary>
        public string PrecisionTimes { get; set; }
        public DateTime BookingLastViewed { get; set; }
        public DateTime CustomerLastViewed { get; set; }
        public DateTime ReviewLastViewed { get; set; }
        public bool IsAccountReady { get; set; }
        public int WizardStep { get; set; }
        public bool IsStaffSelectionRequired { get; set; }          // "Let your clients select staffs before booking" checkbox in web
        public string AppointmentAllocationType { get; set; }       // ManualAssignFirst , AutoAssignFirst , AutoAssignOnly.         If IsStaffSelectionRequired is True then AppointmentAllocationType  = AutoAssignFirst else AutoAssignOnly
        public bool IsCategorySelectionRequired { get; set; }
        public string BookingFlow { get; set; }       //   ServiceStaffDate , DateServiceStaff

        public NoticePeriodForBooking NoticePeriodForBooking { get; set; }
        public NoticePeriodForCancellation NoticePeriodForCancellation { get; set; }
        public NoticePeriodForRescheduling NoticePeriodForRescheduling { get; set; }
        public BufferTimeForBooking BufferTimeForBooking { get; set; }
        public int AdvanceBookingPeriod { get; set; }
        public List<SignUpFormData> SignUpFormData { get; set; }
        public string UrlToExecuteAfterBooking { get; set; }
        public string RunScript { get; set; }
        public string CalendarImageUrl { get; set; }
        public string SiteUrl { get; set; }
        public string FacebookPageUrl { get; set; }
        public string TwitterUrl { get; set; }
        public bool ShowReviewerName { get; set; }
        public bool IsPromotionEnableForBooking { get; set; }

        public BookingAccess BookingAccess { get; set; }
        public DisplaySetting DisplaySetting { get; set; }
        public BookingOption BookingOption { get; set; }
        public BookingLimit BookingLimit { get; set; }
        public List<LoginOption> LoginOption { get; set; }
        public BookingNotification BookingNotification { get; set; }
        public Localization Localization { get; set; }
        public PaymentOption PaymentOption { get; set; }

    }

    public class ServiceAlias
    {
        public string singular { get; set; }
        public string plural { get; set; }
    }

    public class StaffAlias
    {
        public string singular { get; set; }
        public string plural { get; set; }
    }

    public class QuantityAlias
    {
        public string singular { get; set; }
        public string plural { get; set; }
    }

    public class ResourceAlias
    {
        public string singular { get; set; }
        public string plural { get; set; }
    }

    /// <summary>
    /// Value is read together with Format. Using the listed units, Value 2 with Format "Day"
    /// describes two days.
    /// </summary>
    public class NoticePeriodForBooking
    {
        public int Value { get; set; }
        public string Format { get; set; }      //  Hour , Day , Week
    }

    /// <summary>
    /// Same Value/Format shape as NoticePeriodForBooking but a distinct type with no shared base,
    /// so code handling both must handle each type separately.
    /// </summary>
    public class NoticePeriodForCancellation
    {
        public int Value { get; set; }
        public string Format { get; set; }
    }

    public class NoticePeriodForRescheduling
    {
        public int Value { get; set; }
        public string Format { get; set; }
    }

    /// <summary>
    /// Same Value/Format pair as the notice-period classes, used for the buffer between bookings.
    /// </summary>
    public class BufferTimeForBooking
    {
        public int Value { get; set; }
        public string Format { get; set; }
    }

    public class SignUpFormData
    {
        public string Name { get; set; }                    // Email , CellNumber , Address etc..
        public bool IsVisible { get; set; }
    }

    /// <summary>
    /// Pairs of Allowed/Approved flags per check, plus domain and international-client options.
    /// AllowedDomains is null until assigned, not an empty list.
    /// </summary>
    public class BookingAccess
    {
        public bool IsBlocked { get; set; }
        public bool IsPrePayingAllowed { get; set; }                 // "Admin" required "paying in advance"
        public bool IsPrepayingApproved { get; set; }                // "Allow booking without paying in advance" checkbox in web
        public bool IsPhoneVerifiedAllowed { get; set; }
        public bool IsPhoneVerifiedApproved { get; set; }               // "Allow booking without phone number verification" checkbox in web
        public bool IsEmailVerifiedAllowed { get; set; }
        public bool IsEmailVerifiedApproved { get; set; }              // "Allow booking without email verification" checkbox in web
        public bool IsNonEmailVerifiedApproved { get; set; }              // "Ask users for an email address, required for booking confirmation and changes" checkbox in web
        public bool IsInternationalClientAllowed { get; set; }
        public List<string> AllowedDomains { get; set; }

    }

    /// <summary>
    /// Calendar layout and display switches. CalendarStartTime and CalendarEndTime are full
    /// DateTime values, even though they describe calendar bounds.
    /// </summary>
    public class DisplaySetting
    {
        public DateTime CalendarStartTime { get; set; }
        public DateTime CalendarEndTime { get; set; }
        public string StartDay { get; set; }
        public DateTime StartDate { get; set; }
        public int CalendarColumnWidth { get; set; }
        public string DefaultBookingView { get; set; }
        public string DefaultCalendarView { get; set; }
        public bool IsServiceCostVisible { get; set; }
        public bool IsServiceTimeVisible { get; set; }
        public bool IsStaffVisible { get; set; }        // client staff selection must be visible
        public bool IsUnavailableTimeStrikeOut { get; set; }
        public bool IsBlockTimeStrikeOut { get; set; }
        public bool IsMirevioBrandingHidden { get; set; }
        public string CustomCss { get; set; }
        public string LocationName { get; set; }
    }

    public class BookingOption
    {
        public bool IsMultipleServiceSelectionEnable { get; set; }
        public bool IsRecurringBookingForClientEnable { get; set; }
        public bool IsRecurringBookingForAdminEnable { get; set; }
        public bool IsQuantityBookingEnable { get; set; }
        public bool IsIntakeFormEnable { get; set; }                // if true then ask users for additional details
        public bool IsAutoFillIntakeFormEnable { get; set; }        //  Automatically fill in client's detail if they are signed in
    }

    /// <summary>
    /// Describes a cap on bookings. Type is a free string, and the From fields and the Start/End
    /// dates are all stored side by side without any rule here about which apply for a given Type.
    /// </summary>
    public class BookingLimit
    {
        public string Type { get; set; }
        public int BookingAllowed { get; set; }
        public string DayFrom { get; set; }
        public int DateFrom { get; set; }
        public string MonthFrom { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class LoginOption
    {
        public string Name { get; set; }
        public bool IsEnable { get; set; }
    }

    public class BookingNotification
    {
        public SMS Sms { get; set; }
        public Email Email { get; set; }
    }

    /// <summary>
    /// SMS notification settings. The reminder hour count only has meaning when IsBookingAlertOn is
    /// true, as the existing comment notes.
    /// </summary>
    public class SMS
    {
        public string When { get; set; }

        /// <summary>
        /// This declaration spans three lines, and the property name ends with a repeated
        /// "IsEnable". That full name is what serializers and callers must use.
        /// </summary>
        public bool
            IsBookingNotificationEnableForAdminIsEnable
        { get; set; }       // "Cancellation/Reschedualing notification" checkbox in web to "admin"

        public bool IsBookingNotificationEnableForStaff { get; set; }      // "Cancellation/Reschedualing notification" checkbox in web to "staff"
        public bool IsBookingAlertOn { get; set; }      // "Send appointment reminders" this true/if this checked then below "hour" field must be show
        public int HourBeforeAlertIsSent { get; set; }
    }

    public class Email
    {
        public bool IsBookingAlertOn { get; set; }      // "Send notification email for appointment"
        public int HourBeforeAlertIsSent { get; set; }
    }

    /// <summary>
    /// Currency, timezone, time format, date format and language settings for the business.
    /// Timezone and Language are nested objects that may be null.
    /// </summary>
    public class Localization
    {
        public string CurrencyFormat { get; set; }
        public int CurrencyId { get; set; }
        public string CurrencySymbol { get; set; }
        public string CurrencyCulture { get; set; }
        public Timezone Timezone { get; set; }
        public bool DetectClientTimezone { get; set; }              // turn on timezone detection when client booking
        public bool IsMilitaryTime { get; set; }                    //  select time format
        public string DateFormat { get; set; }                      //  select date format
        public Language Language { get; set; }

    }

    /// <summary>
    /// The charge rule (type and integer value) plus the list of configured payment gateways.
    /// </summary>
    public class PaymentOption
    {
        public string ChargeType { get; set; }
        public int ChargeValue { get; set; }

        public List<PaymentGateWay> PaymentGateWay { get; set; }
    }

    /// <summary>
    /// A gateway has both a string Id and an int GatewayId. Its settings are a list of name/value
    /// string pairs rather than typed properties, so lookups go by Name.
    /// </summary>
    public class PaymentGateWay
    {
        public string Id { get; set; }
        public int GatewayId { get; set; }
        public string Name { get; set; }
        public List<PaymentGateWaysetting> Setting { get; set; }
    }

    /// <summary>
    /// One name/value setting for a payment gateway. Both are plain strings, so numeric or boolean
    /// settings need parsing.
    /// </summary>
    public class PaymentGateWaysetting
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    #endregion

    public class CustomerCircleGroup
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int Count { get; set; }
    }

    #region Business Profile

    /// <summary>
    /// The business owner's profile, with contact details, address, subscription state, policy
    /// texts, gallery, add-on quotas and feature flags.
    /// </summary>
    public class BusinessProfile
    {
        public int Id { get; set; }
        public string BusinessIdText { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string BusinessName { get; set; }
        public string BusinessPhone { get; set; }
        public string BusinessDescription { get; set; }
        public string BusinessTitle { get; set; }
        public int ProfessionId { get; set; }
        public string CellNumber { get; set; }
        public bool IsCellVerified { get; set; }
        public Address Address { get; set; }
        public int PackageId { get; set; }
        public DateTime ValidityDate { get; set; }
        public bool IsPaid { get; set; }                //false - Trial account , true - Paid account
        public string Membership { get; set; }          //Free,Trial,Single,Location,LocationPlus
        public decimal SubscriptionCost { get; set; }   //membership cost
        public string MembershipPeriod { get; set; }    //monthly/2-month/quarterly/semi-annual/annual
        public bool IsInTrial { get; set; }
        public string LastPaymentStatus { get; set; }   //Success/Failed/Pending
        public bool IsAffiliate { get; set; }
        public Policy Policy { get; set; }
        public string LogoImageURL { get; set; }
        public List<GalleryModel> Gallery { get; set; }
        public BusinessAddOn BusinessAddOn { get; set; }
        public List<PaidFeature> PaidFeature { get; set; }
        public int ParentLocationId { get; set; }
    }

    /// <summary>
    /// Numeric quotas per add-on kind. SmsCredit is decimal while the others are int.
    /// </summary>
    public class BusinessAddOn
    {
        public int StaffLogin { get; set; }
        public int Location { get; set; }
        public decimal SmsCredit { get; set; }
        public int Staff { get; set; }
        public int Service { get; set; }
    }

    public class PaidFeature
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsAvailable { get; set; }
    }

    public class Policy
    {
        public string Appointment { get; set; }              //This Policy text inserted while booking an appointment from client side
        public string Cancellation { get; set; }             //This Policy text inserted while canceling an appointment from client side
        public string TermsAndCondition { get; set; }
    }


    #endregion

    /// <summary>
    /// Uses public fields, not properties. XAML data binding and serializers that read only
    /// properties will not see these members.
    /// </summary>
    public class FilterListItem
    {
        public bool IsSelected;
        public string Title;
        public int Id;
    }

    #region StaffModel

    /// <summary>
    /// A staff member with contact details, role and visibility flags, an appointment count and the
    /// services assigned to them. AssignedService is null until set.
    /// </summary>
    public class Staff
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Description { get; set; }
        public bool EmailVerified { get; set; }
        public bool IsManager { get; set; }
        public bool IsDisable { get; set; }
        public bool IsHiddenFromAdmin { get; set; }
        public bool IsLoginEnable { get; set; }
        public bool IsSelected { get; set; }
        public int AppointmentCount { get; set; }
        public List<AssignedService> AssignedService { get; set; }

        public string ProfilePicture { get; set; }

        public DateTime RegisteredDate { get; set; }

    }

    /// <summary>
    /// Each SL class wraps a single string named after a full model class. These classes do no
    /// conversion between the string and that model.
    /// </summary>
    public class SLBusinessSetting
    {
        public string BusinessSettingString { get; set; }
    }
    public class SLBusinessProfile
    {
        public string BusinessProfileString { get; set; }
    }
    public class SLBookingFeed
    {
        public string BookingFeedString { get; set; }
    }
    public class SLService
    {
        public string ServiceString { get; set; }
    }
    /// <summary>
    /// Also carries RegisteredDate as its own field, next to the string, just as Staff does.
    /// </summary>
    public class SLStaff
    {
        public string StaffString { get; set; }
        public DateTime RegisteredDate { get; set; }
    }

    /// <summary>
    /// A single push message with its type, date and read flag.
    /// </summary>
    public class PushNotification
    {
        public string Message { get; set; }
        public string Type { get; set; }
        public DateTime Date { get; set; }
        public bool IsRead { get; set; }
    }
    #endregion

    /// <summary>
    /// Payload for placing an order. It carries appointments, add-ons, custom fields, the customer
    /// id, an optional discount code and two flags for mail and SMS. Unlike Order it holds no
    /// computed amounts.
    /// </summary>
    public class SubmitOrder
    {
        public List<OrderAddOn> AddOn { get; set; }
        public List<SubmitAppointment> Appointments { get; set; }
        public List<CustomField> CustomField { get; set; }
        public int CustomerId { get; set; }
        public string DiscountCode { get; set; }
        public bool Mail { get; set; }
        public bool Sms { get; set; }
    }
}
