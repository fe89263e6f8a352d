/*
 * Holds the state of an appointment booking screen and turns it into an order submission. Callers
 * set the service, staff, customer, date and time. The query methods then fill AvailableTimeList,
 * recurringOptionList or the seven per-weekday slot lists from the order and availability
 * services. Discount, add-on sums and TaxesList feed CalculateTax and ReCalculateTax, which write
 * each tax Amount and GrandTotal. CreateAppointment builds submitAppointmentListModel and then
 * Insert sends a SubmitOrder, leaving the outcome in Result for FillLocalNotificationDetails to
 * read. Call order matters: SetWeekDate or FillRecurringModel builds recurringSubmitModel before
 * the availability queries, and FillCustomData builds recurringOptionList before
 * GetAvailableTimesForRecurring filters it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;

namespace PrideRio.Core.ViewModel
{
    public class AppointmentCreateViewModel : BaseViewModel
    {
        /// <summary>
        /// Defaults to 1. CalculateTax multiplies the service price by it, ReCalculateTax
        /// multiplies AppointmentAddonSum by it, and every SubmitAppointment carries it.
        /// </summary>
        public int Quantity { get; set; } = 1;
        /// <summary>
        /// Filled by SetWeekDate with each day from StartDate to EndDate, both included.
        /// GetQuickAvailableTimes reads its first seven entries by index.
        /// </summary>
        public List<DateTime> weekDateRange;
        /// <summary>
        /// Defaults to true and is sent as SubmitOrder.Mail.
        /// </summary>
        public bool Email { get; set; } = true;
        /// <summary>
        /// These seven per-weekday slot lists start empty. GetQuickAvailableTimes replaces them
        /// with the slots found for the matching entry of weekDateRange.
        /// </summary>
        public List<SearchResultModel> SunResultvalue = new List<SearchResultModel>();
        public List<SearchResultModel> MonResultvalue  = new List<SearchResultModel>();
        public List<SearchResultModel> TuesResultvalue  = new List<SearchResultModel>();
        public List<SearchResultModel> WedResultvalue = new List<SearchResultModel>();
        public List<SearchResultModel> ThursResultvalue = new List<SearchResultModel>();
        public List<SearchResultModel> FriResultvalue = new List<SearchResultModel>();
        public List<SearchResultModel> SatResultvalue = new List<SearchResultModel>();
        /// <summary>
        /// Most methods dereference this without a null check, using its Id, Price,
        /// DurationInMinutes, Capacity and Title. Only GetAvailableTimes and Insert test it first.
        /// </summary>
        public Service SelectedService { get; set; }

        /// <summary>
        /// Insert sends an empty string when this is null. VerifyDeal takes its code as a parameter
        /// and does not read this property.
        /// </summary>
        public string DiscountCode { get; set; }

        /// <summary>
        /// Insert turns each entry's Name and Value into a CustomField of the order.
        /// </summary>
        public List<CustomFormMaster> CustomFormMasterList;
        /// <summary>
        /// After GetTaxes or GetCustomForm_TaxesBatch, element 0 is an added SUBTOTAL row and the
        /// real taxes follow it. ReCalculateTax relies on that layout.
        /// </summary>
        public List<Tax> TaxesList;
        /// <summary>
        /// Add-ons that apply to the selected service. OrderAddonsList and AppointmentAddonsList
        /// split this by AttachOn.
        /// </summary>
        public List<AddOnsMaster> AddonsList;
        public List<AddOnsMaster> OrderAddonsList;
        public List<AddOnsMaster> AppointmentAddonsList;

        /// <summary>
        /// Attached to the single appointment built when there are no recurring options. Recurring
        /// appointments take each option's AddonList instead.
        /// </summary>
        public List<OrderAddOn> AppointmentAddonList;
         /// <summary>
         /// Sent as the order's add-ons. Insert sends an empty list when this is null.
         /// </summary>
         public List<OrderAddOn> OrderAddonList;
        /// <summary>
        /// The methods here only read these sums and never assign them, so they stay zero until a
        /// caller sets them.
        /// </summary>
        public decimal OrderAddonSum;
        public decimal AppointmentAddonSum;


        /// <summary>
        /// Sent as SubmitOrder.Sms.
        /// </summary>
        public bool SMS { get; set; }

        /// <summary>
        /// Written by CalculateTax and ReCalculateTax: the amount before tax plus that amount times
        /// the summed tax percentages.
        /// </summary>
        public decimal GrandTotal { get; set; }

        public Staff SelectedStaff { get; set; }

        public Customer SelectedCustomer { get; set; }

        /// <summary>
        /// DiscountAmt is derived by CalculateTax. ServiceAmount is price times Quantity, summed
        /// over options for recurring bookings. DiscountValue comes from the caller and is a
        /// percentage or a fixed amount depending on deal.
        /// </summary>
        public decimal DiscountAmt;
        public decimal ServiceAmount;
        public decimal DiscountValue;


        /// <summary>
        /// Set by GetAllStaff. When it holds exactly one member, that member becomes SelectedStaff.
        /// </summary>
        public List<Staff> StaffList { get; set; }

        /// <summary>
        /// Saved with a separate UpdateNote call, and only after a successful insert.
        /// </summary>
        public string CustomerNote { get; set; }

        /// <summary>
        /// Built by FillLocalNotificationDetails from the inserted order.
        /// </summary>
        public LocalNotification LocalNotification { get; set; }

        /// <summary>
        /// SetWeekDate sets StartDate and EndDate with an Unspecified kind. Their date parts bound
        /// weekDateRange.
        /// </summary>
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Request for the availability queries. SetWeekDate builds a DateFreeSlot request and
        /// FillRecurringModel builds a RecurringSlot request.
        /// </summary>
        public RecurringAvailabilitySubmitModel recurringSubmitModel { get; set; }

        /// <summary>
        /// For a single booking only its date part is used, joined with SelectedAvailableTime.
        /// FillCustomData also takes its time of day for every generated option.
        /// </summary>
        public DateTime SelectedDate { get; set; }

        /// <summary>
        /// Time text appended to the short date string and parsed by DateTime.Parse. Insert refuses
        /// to run while this is null.
        /// </summary>
        public string SelectedAvailableTime { get; set; }


        /// <summary>
        /// Result is created here so Insert can write Message before any service call. Both add-on
        /// lists start non-null.
        /// </summary>
        public AppointmentCreateViewModel()
        {
            Result = new ResultHelper<Order>();
            OrderAddonList = new List<OrderAddOn>();
            AppointmentAddonList = new List<OrderAddOn>();
        }

        /// <summary>
        /// Insert replaces this with whatever OrderService.Insert returns. Result.Result[0] is then
        /// the first order, which FillLocalNotificationDetails and the note update read.
        /// </summary>
        public ResultHelper<Order> Result { get; set; }
        /// <summary>
        /// Holds the UpdateNote outcome. It stays unset unless a note was saved.
        /// </summary>
        public ResultHelper<Object> IntResult { get; set; }

        /// <summary>
        /// Set only when both a service and a staff member are selected. Otherwise the previous
        /// list is kept.
        /// </summary>
        public List<AvailableTime> AvailableTimeList { get; set; }


        /// <summary>
        /// Set by VerifyDeal. When null, CalculateTax treats DiscountValue as a percentage.
        /// </summary>
        public Deal deal { get; set; }


        /// <summary>
        /// Slots keyed by date. Lookups use date-only keys, so a key carrying a time of day would
        /// not match.
        /// </summary>
        public Dictionary<DateTime, List<SearchResultModel>> RecurringAvailableList { get; set; }

        /// <summary>
        /// Built by CreateSubmitAppointmentList and sent as the order's appointments by Insert.
        /// </summary>
        public List<SubmitAppointment> submitAppointmentListModel { get; set; }

        /// <summary>
        /// Loads free times for the selected service and staff on SelectedDate. It does nothing
        /// when either selection is missing.
        /// </summary>
        public void GetAvailableTimes()
        {
            try
            {
                if (SelectedService != null && SelectedStaff != null)
                {
                    var serviceId = SelectedService.Id;
                    var staffId = SelectedStaff.Id;
                    // SpecifyKind changes only the Kind flag, not the clock value, so the date is
                    // passed as picked.
                    var selectedDate = DateTime.SpecifyKind(SelectedDate, DateTimeKind.Unspecified);
                    AvailableTimeList = AvailableTimeService.GetAvailableTimes(serviceId, staffId, selectedDate, 15);
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Asks for availability with recurringSubmitModel and copies each option's flags from the
        /// first slot found for its date. It drops options that are neither available nor
        /// available-but-blocked, then keeps those on or after selectedDate. A null or empty answer
        /// leaves recurringOptionList untouched, including the date filter.
        /// </summary>
        public void GetAvailableTimesForRecurring(DateTime selectedDate)
        {
            try
            {
                RecurringAvailableList = OrderService.GetAvailableTimesForRecurring(recurringSubmitModel);

                if (RecurringAvailableList != null && RecurringAvailableList.Count > 0)
                {

                    // An option whose date has no entry keeps its flags. FillCustomData sets both
                    // flags true, so such an option survives the removal below.
                    foreach (var x in recurringOptionList)
                    {
                        List<SearchResultModel> result;
                        if (RecurringAvailableList.TryGetValue(x.Date.Date, out result))
                        {
                            // Only the first slot of each date decides the option's flags.
                            x.IsAvailable = result[0].IsAvailable;
                            x.IsAvailablebutBlock = result[0].IsAvailableButBlock;
                        }
                    }

                    recurringOptionList.RemoveAll(x => !x.IsAvailable
                    && !x.IsAvailablebutBlock);
                    // Each option's full date and time is compared with selectedDate at midnight,
                    // so a 10:00 option on that same day is kept.
                    List<RecurringModel> filteredRecurringList = recurringOptionList.Where(p => p.Date >= selectedDate.Date).ToList();

                    recurringOptionList = filteredRecurringList;

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Fills the seven per-weekday lists for the week built by SetWeekDate and keeps only slots
        /// that are available or available-but-blocked, so blocked slots stay listed. When the
        /// answer is null or empty, the day lists keep their previous contents.
        /// </summary>
        public void GetQuickAvailableTimes()
        {
            try
            {

                RecurringAvailableList = OrderService.GetAvailableTimesForRecurring(recurringSubmitModel);

                if (RecurringAvailableList != null && RecurringAvailableList.Count > 0)
                {


                    // weekDateRange must hold at least seven days, Sunday first, as built by
                    // SetWeekDate. TryGetValue sets the day field to null when that date is
                    // missing from the result; it then gets an empty list.
                    RecurringAvailableList.TryGetValue(weekDateRange[0].Date, out SunResultvalue);
                    RecurringAvailableList.TryGetValue(weekDateRange[1].Date, out MonResultvalue);
                    RecurringAvailableList.TryGetValue(weekDateRange[2].Date, out TuesResultvalue);
                    RecurringAvailableList.TryGetValue(weekDateRange[3].Date, out WedResultvalue);
                    RecurringAvailableList.TryGetValue(weekDateRange[4].Date, out ThursResultvalue);
                    RecurringAvailableList.TryGetValue(weekDateRange[5].Date, out FriResultvalue);
                    RecurringAvailableList.TryGetValue(weekDateRange[6].Date, out SatResultvalue);

                    (SunResultvalue ??= new List<SearchResultModel>()).RemoveAll(x => !x.IsAvailable && !x.IsAvailableButBlock);
                    (MonResultvalue ??= new List<SearchResultModel>()).RemoveAll(x => !x.IsAvailable && !x.IsAvailableButBlock);
                    (TuesResultvalue ??= new List<SearchResultModel>()).RemoveAll(x => !x.IsAvailable && !x.IsAvailableButBlock);
                    (WedResultvalue ??= new List<SearchResultModel>()).RemoveAll(x => !x.IsAvailable && !x.IsAvailableButBlock);
                    (ThursResultvalue ??= new List<SearchResultModel>()).RemoveAll(x => !x.IsAvailable && !x.IsAvailableButBlock);
                    (FriResultvalue ??= new List<SearchResultModel>()).RemoveAll(x => !x.IsAvailable && !x.IsAvailableButBlock);
                    (SatResultvalue ??= new List<SearchResultModel>()).RemoveAll(x => !x.IsAvailable && !x.IsAvailableButBlock);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns the filter option and date into a start and end date, lists every day between
        /// them, and builds a DateFreeSlot request for the given staff and service ids. The request
        /// covers all seven weekdays, daily, until EndDate.
        /// </summary>
        public void SetWeekDate(int option, DateTime date,List<int> staffIds, List<int>serviceIds)
        {
         
            // Index 0 is taken as the start and index 1 as the end.
            var dateValue = DateTimeHelper.SetFilterDate(option, date);
            StartDate = DateTime.SpecifyKind(dateValue[0], DateTimeKind.Unspecified);
            EndDate = DateTime.SpecifyKind(dateValue[1], DateTimeKind.Unspecified);

            weekDateRange = new List<DateTime>();
            // The loop steps over date parts, so times on StartDate or EndDate do not change the
            // count. A Sunday-to-Saturday range gives seven entries, and an end before the start
            // gives none.
            for (DateTime d = StartDate.Date; d <= EndDate.Date; d = d.AddDays(1).Date)
            {
                weekDateRange.Add(d);
            }


            recurringSubmitModel = new RecurringAvailabilitySubmitModel();
            // AddRange appends to the lists a new request already holds, so their contents come
            // only from these arguments.
            recurringSubmitModel.StaffId.AddRange(staffIds);
            recurringSubmitModel.Service.AddRange(serviceIds);
            // A single start date, with Until set to EndDate, bounds the request to the listed
            // days.
            recurringSubmitModel.Startdate = new List<DateTime>() { StartDate.Date };
            recurringSubmitModel.Type = "DateFreeSlot";
            recurringSubmitModel.returnType = "Client";
            recurringSubmitModel.RecurringRule = new RecuringRule()
            {
                Byday = new List<string>(){ "SUNDAY", "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY" },
                Count = 1,
                Freq = "DAILY",
                RepeatEvery=1,
                Until= EndDate.Date

            };
        }

        /// <summary>
        /// One call returns a two-element list: element 0 is the intake form and element 1 the tax
        /// list.
        /// </summary>
        public void GetCustomForm_TaxesBatch()
        {
            try
            {
                List<object> formtaxes = new List<object>();
                formtaxes = CustomFormService.GetCustomForm_TaxesBatch(this.SelectedService.Id);

                IntakeFormResult intakeFormResult =
                    (IntakeFormResult)(formtaxes[0]);
                CustomFormMasterList = intakeFormResult.Items;

                TaxesList = (List<Tax>)formtaxes[1];
                if (TaxesList != null)
                {
                   // Taxes are computed before the SUBTOTAL row is inserted, so that row is left
                   // out of the Amount loop and the percentage sum in CalculateTax.
                   this.CalculateTax(null, false);
                   
                    // The SUBTOTAL row shows the unit price, not price times Quantity and not net
                    // of discount. ReCalculateTax later overwrites it.
                    TaxesList.Insert(0, new Tax()
                                    {
                                        Name = "SUBTOTAL",
                                        Amount = this.SelectedService.Price
                                    });
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same steps as GetCustomForm_TaxesBatch, but taxes come alone from TaxService.
        /// </summary>
        public void GetTaxes()
        {
            try
            {
                TaxesList = TaxService.GetTax();
                if (TaxesList != null)
                {
                    this.CalculateTax(null, false);
                    TaxesList.Insert(0, new Tax() { Name = "SUBTOTAL", Amount = this.SelectedService.Price });
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces CustomFormMasterList with the items of the selected service's form.
        /// </summary>
        public void GetCustomForm()
        {
            try
            {
                CustomFormMasterList = CustomFormService.GetCustomForm(this.SelectedService.Id).Items;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Keeps add-ons whose ServiceIds contain the selected service id or 0, so an add-on
        /// listing 0 applies to every service. Entries with an AttachOn other than Order or
        /// Appointment stay only in AddonsList.
        /// </summary>
        public void GetServiceAddOns()
        {
            try
            {
                AddonsList = AddOnService.GetAddOnMaster();
                AddonsList = AddonsList.Where<AddOnsMaster>(p => p.ServiceIds.Contains(this.SelectedService.Id) || p.ServiceIds.Contains(0)).ToList<AddOnsMaster>();
                OrderAddonsList = AddonsList.Where<AddOnsMaster>(o => o.AttachOn == "Order").ToList<AddOnsMaster>();
                AppointmentAddonsList = AddonsList.Where<AddOnsMaster>(q => q.AttachOn == "Appointment").ToList<AddOnsMaster>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

       
        /// <summary>
        /// Example: ServiceAmount 200 and DiscountAmt 30 with add-on sums 10 and 0 give a base of
        /// 180. Taxes of 5 and 10 percent then get Amounts 9 and 18, and GrandTotal becomes 180 +
        /// 27 = 207.
        /// </summary>
        public void CalculateTax(List<RecurringModel> recurringList = null, bool IsRecurring = false)
        {
            try
            {
                if(IsRecurring)
                {
                    // recurringList must be non-null when IsRecurring is true. Each option adds
                    // its own service price times Quantity.
                    this.ServiceAmount =recurringList.Sum(t => t.Service.Price * this.Quantity);
                }
                else
                {
                    this.ServiceAmount = this.SelectedService.Price * this.Quantity;
                }
               
                // DiscountValue is a percentage of ServiceAmount unless the deal is a fixed
                // amount. For example, ServiceAmount 200 with DiscountValue 15 gives DiscountAmt 30.
                this.DiscountAmt = deal != null && deal.DiscountType != "PERCENTAGE" ? this.DiscountValue : (this.ServiceAmount * this.DiscountValue) / 100;
                // The appointment add-on sum is added once here, while ReCalculateTax multiplies
                // it by Quantity.
                decimal amountWithoutTax = ((this.ServiceAmount- this.DiscountAmt)+ (this.AppointmentAddonSum)+(OrderAddonSum));
                if (TaxesList != null && TaxesList.Count > 0)
                {
                    foreach (Tax t in TaxesList)
                        t.Amount = (amountWithoutTax * t.Percentage) / 100;
                }
                // Tax is applied as one summed percentage, which equals the total of the per-row
                // Amounts above.
                decimal TaxPercentage = decimal.Zero;
                if (TaxesList != null)
                    TaxPercentage = TaxesList.Sum(t => t.Percentage);

                this.GrandTotal = amountWithoutTax + (amountWithoutTax * TaxPercentage) / 100;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reuses the ServiceAmount and DiscountAmt of the last CalculateTax without recomputing
        /// them. Example: 200 minus 30, plus AppointmentAddonSum 10 times Quantity 2, plus
        /// OrderAddonSum 5 gives a base of 195.
        /// </summary>
        public void ReCalculateTax()
        {
            try
            {
               
                decimal amountWithoutTax = ((this.ServiceAmount - this.DiscountAmt) +this.AppointmentAddonSum*this.Quantity+ (OrderAddonSum));
                if (TaxesList != null && TaxesList.Count > 0)
                {
                    foreach (Tax t in TaxesList)
                        t.Amount = (amountWithoutTax * t.Percentage) / 100;
                }
                decimal TaxPercentage = decimal.Zero;
                if (TaxesList != null)
                {
                    TaxPercentage = TaxesList.Sum(t => t.Percentage);
                    // Row 0 is assumed to be the SUBTOTAL row. Its Amount set by the loop above is
                    // overwritten with the pre-tax base.
                    TaxesList[0].Amount = (this.ServiceAmount - this.DiscountAmt) + this.AppointmentAddonSum * this.Quantity + (OrderAddonSum);
                }
                this.GrandTotal = amountWithoutTax + (amountWithoutTax * TaxPercentage) / 100;
              

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool IsCustomFromUpdated { get; set; }

        /// <summary>
        /// Reads the first appointment of the first order in Result, so it belongs after a
        /// successful Insert.
        /// </summary>
        public void FillLocalNotificationDetails()
        {
            this.LocalNotification = new LocalNotification();

            if (this.SelectedService.Capacity > 1)
            {
                //here insert capacity condition to prevent 
                //local notification delay with same appointment Id
                LocalNotification.Id = this.SelectedStaff.Id + "-" + this.SelectedService.Id + "-" + Result.Result[0].Appointments[0].StartTime;
            }
            else
            {
                // For single-capacity services, the appointment id alone identifies the
                // notification.
                LocalNotification.Id = this.Result.Result[0].Appointments[0].Id.ToString();
            }
            
            // The start time comes from the first appointment only, even for a recurring order.
            LocalNotification.AppointmentStartTime = this.Result.Result[0].Appointments[0].StartTime;
            LocalNotification.ServiceName = this.SelectedService.Title;
            LocalNotification.StaffName = this.SelectedStaff.Name;
            if (this.SelectedService.Capacity > 1)
            {
                // With capacity 3, the name gets "+3" appended.
                LocalNotification.CustomerName = this.SelectedCustomer.FullName + "+" + this.SelectedService.Capacity;
            }
            else
            {
                LocalNotification.CustomerName = this.SelectedCustomer.FullName;
            }
        }

        /// <summary>
        /// Checks the selections in a fixed order: service, staff, time, customer. It stops at the
        /// first missing one, leaving only that message in Result.Message and calling no service.
        /// It sends submitAppointmentListModel, so CreateSubmitAppointmentList must run first.
        /// </summary>
        public void Insert(bool isSetNotification)
        {
            Result.Message = string.Empty;
            try
            {
                if (SelectedService == null)
                {
                    Result.Message = "Select Service";
                    return;
                }
                else if (SelectedStaff == null)
                {
                    Result.Message = "Select Staff";
                    return;
                }
                else if (SelectedAvailableTime == null)
                {
                    Result.Message = "Select Time";
                    return;
                }
                else if (SelectedCustomer == null)
                {
                    Result.Message = "Select Customer";
                    return;
                }


                List<CustomField> customfieldList = null;
                if (CustomFormMasterList != null)
                {
                    // Each form field becomes an Option and Value pair. customfieldList stays null
                    // when no form was loaded.
                    customfieldList = CustomFormMasterList.Select(p => new CustomField()
                    {
                        Option = p.Name,
                        Value = p.Value

                    }).ToList();
                }

                var submitOrder = new SubmitOrder();

                if (OrderAddonList == null)
                {
                    submitOrder.AddOn = new List<OrderAddOn>();
                }
                else
                {
                    submitOrder.AddOn = OrderAddonList;
                }

                submitOrder.Appointments = new List<SubmitAppointment>();

                submitOrder.CustomField = customfieldList;
                submitOrder.Appointments = submitAppointmentListModel;
                submitOrder.CustomerId = SelectedCustomer.Id;

                if (DiscountCode == null) submitOrder.DiscountCode = "";
                else submitOrder.DiscountCode = DiscountCode;
                submitOrder.Mail = Email;
                submitOrder.Sms = SMS;

                // Result is replaced by the service's answer, which later steps read.
                Result = OrderService.Insert(submitOrder);

                if (!string.IsNullOrEmpty(CustomerNote))
                {
                    if (Result.IsSuccess)
                    {
                        // The note goes to the first order of the result.
                        IntResult = OrderService.UpdateNote(Result.Result[0].OrderId, CustomerNote);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Books the selection: one appointment per recurring option when there are any, else the
        /// selected date and time. True when the order was made.
        /// </summary>
        public bool CreateAppointment()
        {
            // An empty option list is passed as null, which makes one appointment from
            // SelectedDate and SelectedAvailableTime.
            CreateSubmitAppointmentList(recurringOptionList != null && recurringOptionList.Count > 0 ? recurringOptionList : null);
            Insert(false);
            return Result != null && Result.IsSuccess;
        }

        /// <summary>
        /// Each recurring option becomes an appointment with that option's staff, date and add-ons,
        /// but the ServiceId always comes from SelectedService. The end time is the start plus the
        /// service duration.
        /// </summary>
        public void CreateSubmitAppointmentList(List<RecurringModel> recurringList)
        {
            try
            {
                submitAppointmentListModel = new List<SubmitAppointment>();

                if (recurringList != null)
                {
                    foreach (var x in recurringList)
                    {
                        submitAppointmentListModel.Add(new SubmitAppointment
                        {
                            ServiceId = SelectedService.Id,
                            StaffId = x.Staff.Id,
                            StartTime = x.Date,
                            EndTime = x.Date.AddMinutes(SelectedService.DurationInMinutes),
                            AddOn = x.AddonList,
                            Quantity=Quantity
                        });
                    }
                }
                else
                {
                    submitAppointmentListModel.Add(new SubmitAppointment
                    {
                        ServiceId = SelectedService.Id,
                        StaffId = this.SelectedStaff.Id,
                        StartTime = DateTime.Parse(SelectedDate.ToString("d") + " " + this.SelectedAvailableTime),
                        EndTime = DateTime.Parse(SelectedDate.ToString("d") + " " + this.SelectedAvailableTime).AddMinutes(SelectedService.DurationInMinutes),
                        AddOn = AppointmentAddonList,
                        Quantity = Quantity
                    });
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only sets deal. DiscountValue and the totals are left for the caller to update.
        /// </summary>
        public void VerifyDeal(string discountCode)
        {
            try
            {
                deal = DealService.VerifyDeal(discountCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds bullet lines describing deal, which must be non-null along with AppliesOnClient.
        /// A percentage deal of 10 with no service, staff or client limits starts "• 10% off on Any
        /// Service with Any Staff for Any Client .\n".
        /// </summary>
        public string DiscountCouponDescription(string currencySymbol)
        {
            string result = string.Empty;
            // Discount Coupon

            if (deal.Type == "DISCOUNT")
            {

                if (deal.DiscountType == "PERCENTAGE")
                {
                    result = "• " + deal.DiscountValue + "% off on ";
                }
                else
                {
                    result = "• " + currencySymbol + deal.DiscountValue + " off on ";
                }
            }

            // Types other than DISCOUNT and OFFER leave the prefix empty.
            if (deal.Type == "OFFER")
            {
                result = "• " + deal.Title + " on ";
            }

            // Service
            if (deal.AppliesOnService == null || deal.AppliesOnService.Count == 0)
            {
                result = result + "Any Service ";
            }
            else
            {
                string service = string.Join(", ", deal.AppliesOnService.Select(s => s.Name).ToArray());
                result = result + service + " ";
            }

            // Staff
            if (deal.AppliesOnStaff == null || deal.AppliesOnStaff.Count == 0)
            {
                result = result + "with Any Staff ";
            }
            else
            {
                string staff = string.Join(", ", deal.AppliesOnStaff.Select(s => s.Name).ToArray());
                result = result + staff + " ";
            }

            // Customer
            if (deal.AppliesOnClient.Name == null)
            {
                result = result + "for Any Client ";
            }
            else
            {
                result = result + "for " + deal.AppliesOnClient.Name;
            }
            result = result + ".\n";
            // An ExpiresOn equal to this value adds no end date to the text.
            DateTime checkDateTime = new DateTime(2050, 1, 1);

            // Weekday
            if (deal.BYDAY == null || deal.BYDAY.Count == 0)
            {
                // The start date appears only when no weekdays are listed. With weekdays, only the
                // end date follows.
                result = result + "• Works on Any Weekday from " + String.Format("{0:dd MMM yyyy}", deal.StartDateTime);
            }
            else
            {
                string weekDay = string.Join(", ", deal.BYDAY.ToArray());
                result = result + "• Works on " + weekDay + " ";
            }

            if (deal.ExpiresOn != checkDateTime)
            {
                result = result + " to " + String.Format("{0:dd MMM yyyy}", deal.ExpiresOn);
            }

            // Start and End Time
            string dealStartTime = deal.StartDateTime.ToString("h:mm tt", CultureInfo.InvariantCulture);
            string dealEndTime = deal.EndDateTime.ToString("h:mm tt", CultureInfo.InvariantCulture);

            // A midnight start with an 11:59 PM end adds nothing. A midnight start with any other
            // end reads "from opening to" that time.
            if (dealStartTime == "12:00 AM")
            {
                if (dealEndTime != "11:59 PM")
                    result = result + " from opening to " + dealEndTime;
            }
            else
            {
                result = result + " between " + dealStartTime + " to " + dealEndTime;
            }

            result = result + ".\n";

            // Minimum Amount
            if (deal.MinimumOrderAmount != decimal.Zero)
            {
                result = result + "• Redeemable over " + currencySymbol + deal.MinimumOrderAmount + ".\n";
            }

            // Applies on First Booking
            if (deal.AppliesOnFirstBookingPerUser)
            {
                result = result + "• Works on first appointment only.\n";
            }

            // Works once per user
            if (deal.AppliesOncePerUser)
            {
                result = result + "• Coupon valid for one time use only.\n";
            }

            // Works on first 'Usage Limit'
            if (deal.UsageLimit > 1)
            {
                result = result + "• Applicable for first " + deal.UsageLimit + " bookings.";

            }

            return result;
        }

        /// <summary>
        /// Replaces recurringSubmitModel with a RecurringSlot request for one staff, one service
        /// and one start date. It has an empty Byday, and Freq and Until are left unset.
        /// </summary>
        public void FillRecurringModel(Staff staff,Service service,DateTime date)
        {
            recurringSubmitModel = new RecurringAvailabilitySubmitModel();
            recurringSubmitModel.RecurringRule = new RecuringRule();
            recurringSubmitModel.StaffId = new List<int>() { staff.Id };
            recurringSubmitModel.Service = new List<int>() { service.Id };
           
            recurringSubmitModel.Startdate = new List<DateTime>();

            recurringSubmitModel.Startdate.Add(date);
            recurringSubmitModel.RecurringRule.Byday = new List<string>();
            recurringSubmitModel.Type = "RecurringSlot";
            recurringSubmitModel.RecurringRule.Count = 1;
            recurringSubmitModel.RecurringRule.RepeatEvery = 1;
          

        }

        /// <summary>
        /// Builds candidate options from SelectedDate to pickerSelectedDate inclusive, each at
        /// SelectedDate's time of day. Both flags start true so the options survive filtering until
        /// availability replaces them. Modes are chosen in order: listed weekdays, the same weekday
        /// as SelectedDate, every repeatEvery months, or every day days.
        /// </summary>
        public void FillCustomData(bool week, bool month, List<string> weekList, int day, int repeatEvery, DateTime pickerSelectedDate)
        {
            recurringOptionList = new List<RecurringModel>();

            if (week)
            {
                if (weekList != null && weekList.Count > 0)
                {
                    // Blocks of 7 * repeatEvery days start at SelectedDate and only their first
                    // seven days are scanned. With repeatEvery 2 from a Wednesday, it scans
                    // Wednesday to Tuesday, skips a week, then repeats.
                    if (repeatEvery > 1)
                    {
                        for (DateTime d = SelectedDate.Date; d <= pickerSelectedDate.Date; d = d.AddDays(7 * repeatEvery).Date)

                        {
                            DateTime weekEndDate = d;
                            for (int i = 0; i <= 6; i++)
                            {

                                // DayOfWeek names are English enum names, so weekList entries must
                                // look like "MONDAY".
                                if (weekList.Contains(weekEndDate.DayOfWeek.ToString().ToUpper()))
                                {
                                    // Days of the last block that fall past the end date are
                                    // skipped.
                                    if(weekEndDate<= pickerSelectedDate.Date)
                                    {
                                        recurringOptionList.Add(new RecurringModel()
                                        {
                                            Service = this.SelectedService,
                                            Staff = this.SelectedStaff,
                                            Date = weekEndDate.Date + SelectedDate.TimeOfDay,
                                            IsAvailable = true,
                                            IsAvailablebutBlock = true
                                        });
                                    }
                                   
                                }

                                weekEndDate = weekEndDate.AddDays(1);
                            }
                        }
                       
                    }
                    else
                    {
                        // With repeatEvery 1 or less, every day in the range is checked against
                        // weekList.
                        for (DateTime d = SelectedDate.Date; d <= pickerSelectedDate.Date; d = d.AddDays(1).Date)
                        {
                            if (weekList.Contains(d.DayOfWeek.ToString().ToUpper()))
                            {
                                DateTime checkDate = d.Date + SelectedDate.TimeOfDay;
                                recurringOptionList.Add(new RecurringModel()
                                {
                                    Service = this.SelectedService,
                                    Staff = this.SelectedStaff,
                                    Date = checkDate,
                                    IsAvailable = true,
                                    IsAvailablebutBlock = true
                                });

                            }
                        }
                    }
                }
                else
                {
                    if (repeatEvery > 1)
                    {
                        for (DateTime d = SelectedDate.Date; d <= pickerSelectedDate.Date; d = d.AddDays(7 * repeatEvery).Date)
                        {
                            DateTime weekEndDate = d;
                            for (int i = 0; i <= 6; i++)
                            {
                                // Each block yields just the day matching SelectedDate's weekday,
                                // giving one date every repeatEvery weeks.
                                if (weekEndDate.DayOfWeek == SelectedDate.DayOfWeek)
                                {
                                    if (weekEndDate<= pickerSelectedDate.Date)
                                    {
                                        recurringOptionList.Add(new RecurringModel()
                                        {
                                            Service = this.SelectedService,
                                            Staff = this.SelectedStaff,
                                            Date = weekEndDate.Date + SelectedDate.TimeOfDay,
                                            IsAvailable = true,
                                            IsAvailablebutBlock = true
                                        });
                                    }
                                   
                                }
                                weekEndDate = weekEndDate.AddDays(1);
                            }
                        }
                       
                    }
                    else
                    {
                        for (DateTime d = SelectedDate.Date; d <= pickerSelectedDate.Date; d = d.AddDays(1).Date)
                        {
                            if (d.DayOfWeek == SelectedDate.DayOfWeek)
                            {
                                DateTime checkDate = d.Date + SelectedDate.TimeOfDay;
                                recurringOptionList.Add(new RecurringModel()
                                {
                                    Service = this.SelectedService,
                                    Staff = this.SelectedStaff,
                                    Date = checkDate,
                                    IsAvailable = true,
                                    IsAvailablebutBlock = true
                                });

                            }
                        }
                    }

                }

            }
            else if (month)
            {
                // Steps build on the previous result, so starting on the 31st, a shorter month
                // gives its last day and later steps continue from that day.
                for (DateTime d = SelectedDate.Date; d <= pickerSelectedDate.Date; d = d.AddMonths(repeatEvery))
                {
                    DateTime checkDate = d.Date + SelectedDate.TimeOfDay;
                    recurringOptionList.Add(new RecurringModel()
                    {
                        Service = this.SelectedService,
                        Staff = this.SelectedStaff,
                        Date = checkDate,
                        IsAvailable = true,
                        IsAvailablebutBlock = true
                    });
                }
            }
            else
            {
                // With day 3, options fall on SelectedDate, then three and six days later, and so
                // on.
                for (DateTime d = SelectedDate.Date; d <= pickerSelectedDate.Date; d = d.AddDays(day))
                {
                    DateTime checkDate = d.Date + SelectedDate.TimeOfDay;
                    recurringOptionList.Add(new RecurringModel()
                    {
                        Service = this.SelectedService,
                        Staff = this.SelectedStaff,
                        Date = checkDate,
                        IsAvailable = true,
                        IsAvailablebutBlock = true
                    });
                }
            }
        }

        /// <summary>
        /// Built by FillCustomData, filtered by GetAvailableTimesForRecurring, and read by
        /// CreateAppointment.
        /// </summary>
        public List<RecurringModel> recurringOptionList;

        /// <summary>
        /// SelectedStaff is set automatically only when exactly one staff member comes back.
        /// Otherwise the current selection stays.
        /// </summary>
        public void GetAllStaff(string dbPath,bool isDumpData)
        {
            try
            {
                StaffList =StaffService.GetAllStaff(dbPath,isDumpData);

                if (StaffList!=null)
                {
                    if (StaffList.Count == 1)
                    {

                        SelectedStaff = StaffList[0];
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string SetAmountFormat(decimal amount)
        {
            decimal d = Convert.ToDecimal(amount);
            // Byte 2 of the decimal's flags word is its scale, the number of stored decimal
            // places.
            int valueDecimalPlace = BitConverter.GetBytes(decimal.GetBits(d)[3])[2];

            // A scale above 2 is rounded to two places, so 12.3456 becomes "12.35". Otherwise the
            // stored digits are kept, so 12.5 stays "12.5".
            if (valueDecimalPlace > 2)
            {
                return string.Format("{0:0.00}", amount);
            }
            else
            {
                return amount.ToString();
            }

        }
    }

}
