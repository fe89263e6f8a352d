/*
 * Backs the screen for one appointment within its order. It forwards approve, cancel, review,
 * note, status and customer changes to the order and appointment services, and it works out order
 * totals, tax and the remaining balance. Server outcomes are kept in Result. When a change
 * succeeds and an offline appointment or note applies, the local copy is changed and OfflineOrder
 * is serialized and saved through UpdateOrderOffline. OfflineOrder is loaded through
 * GetOrderOffline. CalculateOrderAmount should run before RemainingBalanceCalculation, which reads
 * OrderAmount.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Core.ViewModel
{
    public class SingleAppointmentViewModel : BaseViewModel
    {
        public SingleAppointmentViewModel()
        {
            this.Result = new ResultHelper<object>();
        }
        public Order Order { get; set; }
        public Order OfflineOrder { get; set; }
        public Appointment CurrentAppointment { get; set; }
        public Appointment OfflineCurrentAppointment { get; set; }
        public decimal ServiceAmount { get; set; }
        public AppointmentStatus SelectedAppointmentStatus { get; set; }
        public String ServiceColor { get; set; }
        public decimal FullOrderAmount { get; set; }
        public decimal OrderAmount { get; set; }
        public decimal FullOrderAmountWithTax { get; set; }
        public List<Tax> TaxList { get; set; }
        public Boolean Email { get; set; }
        public List<Appointment> AppointmentDetail { get; set; }
        public decimal RemainingBalanceAmount { get; set; }

        /// <summary>
        /// Every field here comes from the current appointment as stored, not from any new
        /// selection. Order and its Customer must be set.
        /// </summary>
        public LocalNotification FillLocalNotificationDetails()
        {
            LocalNotification notification = new LocalNotification();
            notification.Id = this.CurrentAppointment.Id.ToString();
            notification.AppointmentStartTime = this.CurrentAppointment.StartTime;
            notification.ServiceName = this.CurrentAppointment.Service.Title;
            notification.StaffName = this.CurrentAppointment.Staff.Name;
            notification.CustomerName = this.Order.Customer.FullName;
            return notification;
        }
        public ResultHelper<object> Result { get; set; }
        public void ApproveOrder()
        {
            try
            {
                this.Result = OrderService.ApproveOrder(this.Order.OrderId, Email);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void CancelOrder(Boolean isEmailSend)
        {
            try
            {
                this.Result = OrderService.CancelOrder(this.Order.OrderId, isEmailSend);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The offline copy is touched only after the server accepts the cancellation, and only if
        /// an offline appointment was set. OfflineOrder must then be loaded for UpdateOrderOffline
        /// to work.
        /// </summary>
        public void CancelAppointment(Boolean isEmailSend, string dbPath)
        {
            try
            {
                this.Result = AppointmentService.CancelAppointment(this.CurrentAppointment.Id, isEmailSend);
                if (this.Result.IsSuccess)
                {
                    if (this.OfflineCurrentAppointment != null)
                    {
                        this.OfflineCurrentAppointment.IsCancelled = true;
                        this.UpdateOrderOffline(dbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void RequestForReview()
        {
            try
            {
                this.Result = AppointmentService.RequestForReview(this.CurrentAppointment.Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Only the success flag and message are copied from the typed order result into the
        /// existing Result, so Result keeps its object type.
        /// </summary>
        public void UpdateOrderCustomer(int customerId)
        {
            try
            {
                ResultHelper<Order> obj = OrderService.UpdateOrderCustomer(Order.OrderId, customerId);
                Result.IsSuccess = obj.IsSuccess;
                Result.Message = obj.Message;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// The local note changes only when the server call succeeds; the offline copy is saved only
        /// for a non-empty note, so clearing a note never reaches it.
        /// </summary>
        public void UpdateNote(string note, string dbPath)
        {
            try
            {
                this.Result = OrderService.UpdateNote(this.Order.OrderId, note);
                if (!this.Result.IsSuccess)
                    return;
                this.Order.Note = note;

                if (!string.IsNullOrEmpty(this.Order.Note))
                {
                    this.OfflineOrder.Note = note;
                    this.UpdateOrderOffline(dbPath);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void UpdateAppointmentStatus(string dbPath)
        {
            try
            {
                // The status is assigned locally before the server call, so the current
                // appointment shows the new status even when the update fails. The offline copy
                // changes only on success.
                CurrentAppointment.AppointmentStatus = SelectedAppointmentStatus;
                this.Result = AppointmentService.UpdateAppointmentStatus(this.CurrentAppointment.Id, this.CurrentAppointment.AppointmentStatus.Id);

                if(this.Result.IsSuccess)
                {
                    if (this.OfflineCurrentAppointment != null)
                    {
                        this.OfflineCurrentAppointment.AppointmentStatus = this.CurrentAppointment.AppointmentStatus;
                        this.UpdateOrderOffline(dbPath);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public List<AppointmentStatus> AppointmentStatusList { get; set; }
        public void GetAppointmentStatusList()
        {
            try
            {
                this.AppointmentStatusList = AppointmentStatusService.GetAppointmentStatusList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void GetOrderOffline(string dbPath)
        {
            try
            {
                // Reads the stored copy by the order id of the current Order, so Order must be set
                // first.
                Order order = OrderService.GetOrderOffline(Order.OrderId, dbPath);
                this.OfflineOrder = order;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Subtracts the amounts of a removed item from the order's paid, extra-charge and discount
        /// totals. When count is 0, every appointment in the order is marked unpaid. The Select is
        /// forced with ToList only for its side effect of setting IsPaid on each item.
        /// </summary>
        public void AfterDeleteUpdateOrderDetail(decimal AmountPaid, decimal AdditionalAmt, decimal DiscountAmt, int count)
        {
            Order.AmountPaid = Order.AmountPaid - AmountPaid;
            Order.ExtraCharges = Order.ExtraCharges - AdditionalAmt;
            Order.Discount = Order.Discount - DiscountAmt;
            if (count == 0)
                Order.Appointments.Select(c => { c.IsPaid = false; return c; }).ToList();
        }
        /// <summary>
        /// Writes each tax's amount into its TaxList item and returns the amount plus all taxes.
        /// For example, 200 with taxes of 5% and 10% gives 10 and 20, so the result is 230. With no
        /// taxes the amount comes back unchanged, and any exception yields 0.
        /// </summary>
        public decimal CalculateTax(decimal amount)
        {
            decimal totalOrderCost = 0;
            try
            {
                decimal totalTax = 0;
                if (TaxList != null && TaxList.Count > 0)
                {
                    foreach (var t in TaxList)
                    {
                        decimal taxAmount = (amount * t.Percentage) / 100;
                        t.Amount = taxAmount;
                    }
                    totalTax = TaxList.Select(t => t.Amount).Sum();
                }
                totalOrderCost = amount + totalTax;
            }
            catch (Exception)
            {
            }

            return totalOrderCost;
        }
        /// <summary>
        /// OrderAmount is the appointment costs plus add-on times quantity plus the order add-on,
        /// and FullOrderAmount also adds extra charges and subtracts the discount. For example,
        /// costs 50 and 30, add-on 5 times 2 on the first, order add-on 10, extras 4 and discount 6
        /// give OrderAmount 100 and FullOrderAmount 98, before tax.
        /// </summary>
        public decimal CalculateOrderAmount()
        {
            this.OrderAmount = decimal.Zero;
            this.FullOrderAmount = decimal.Zero;
            if (this.Order != null)
            {
                if (this.Order.Appointments != null)
                {
                    // With more than one appointment, cancelled ones are skipped. A single
                    // appointment is counted whatever its state, and an empty list throws on the
                    // index.
                    if (this.Order.Appointments.Count > 1)
                    {
                        ServiceAmount = decimal.Zero;
                        foreach (Appointment appointment in this.Order.Appointments)
                        {
                            if (appointment.IsCancelled == false)
                            {
                                // ServiceAmount is reset before the loop, so each call starts
                                // from zero.
                                ServiceAmount += appointment.Cost;
                                this.OrderAmount = this.OrderAmount + appointment.Cost + (appointment.AddOnAmount * appointment.Quantity);
                                this.FullOrderAmount = FullOrderAmount + appointment.Cost + (appointment.AddOnAmount * appointment.Quantity);
                            }
                        }
                        this.OrderAmount += this.Order.AddOnAmount;
                        this.FullOrderAmount = FullOrderAmount + this.Order.AddOnAmount + this.Order.ExtraCharges - this.Order.Discount;
                    }
                    else
                    {
                        ServiceAmount = this.Order.Appointments[0].Cost;
                        this.OrderAmount = this.Order.Appointments[0].Cost + (this.Order.Appointments[0].AddOnAmount * this.Order.Appointments[0].Quantity) + this.Order.AddOnAmount;
                        this.FullOrderAmount = this.Order.Appointments[0].Cost + (this.Order.Appointments[0].AddOnAmount * this.Order.Appointments[0].Quantity) + this.Order.AddOnAmount + this.Order.ExtraCharges - this.Order.Discount;
                    }
                }
            }
            this.FullOrderAmountWithTax = this.CalculateTax(this.FullOrderAmount);
            return this.FullOrderAmountWithTax;
        }

        /// <summary>
        /// AppointmentDetail is refreshed to the same-day appointments only when Order, its
        /// appointments and CurrentAppointment are all set; otherwise an earlier list is reused.
        /// Order must be set. The balance is what is left on the order after payment, capped at the
        /// same-day amount, with tax added. For example, OrderAmount 100 and 55 paid under 10% tax
        /// leave 50; a same-day amount of 80 is capped to 50, giving 55.
        /// </summary>
        public decimal RemainingBalanceCalculation()
        {
            if (this.Order != null)
            {
                if (this.Order.Appointments != null)
                {
                    if (this.CurrentAppointment != null)
                    {
                        this.AppointmentDetail = this.Order.Appointments.Where(b => b.StartTime.Date == this.CurrentAppointment.StartTime.Date).ToList();
                    }
                }
            }

            //Description: below sum is modified to seperate preBooking Amount and Actual Service Amount
            decimal sumOfMandatory = 0;
            decimal sumOfOptional = 0;
            if (this.AppointmentDetail != null )
            {
                sumOfMandatory = this.AppointmentDetail.Where(x => !x.IsCancelled).Sum(x => x.Cost);
                sumOfOptional =
                this.AppointmentDetail.Where(x => !x.IsCancelled).Sum(
                    x => (x.AddOnAmount) * x.Quantity);
            }

            decimal tempActualOrderAmount = sumOfMandatory + this.Order.AddOnAmount + sumOfOptional;
            decimal totalAmountWithTax = this.OrderAmount + this.Order.ExtraCharges - this.Order.Discount;
               decimal AmountPaidWithoutTax = 0;
            if (this.Order.AmountPaid > decimal.Zero)
            {
                if (this.TaxList != null && this.TaxList.Count > 0)
                {
                    decimal totalTaxPercentage = this.TaxList.Sum(tax => tax.Percentage);
                    // Paid amounts are treated as including tax, so 115 paid with taxes totalling
                    // 15% becomes 100 * 115 / 115 = 100.
                    AmountPaidWithoutTax = (decimal)(100 * this.Order.AmountPaid) / (100 + totalTaxPercentage);
                }
                else
                {
                    AmountPaidWithoutTax = this.Order.AmountPaid;
                }
            }
            else
            {
                AmountPaidWithoutTax = this.Order.AmountPaid;
            }

            totalAmountWithTax = totalAmountWithTax - AmountPaidWithoutTax;

            // The smaller of the two amounts ends up in both variables, so the balance exceeds
            // neither what is left on the order nor the same-day appointment value.
            if (tempActualOrderAmount > totalAmountWithTax)
            {
                tempActualOrderAmount = totalAmountWithTax;
            }
            else
            {
                totalAmountWithTax = tempActualOrderAmount;
            }



            this.RemainingBalanceAmount = this.CalculateTax(totalAmountWithTax);
            return this.RemainingBalanceAmount;
        }
        /// <summary>
        /// The whole OfflineOrder is stored as JSON under its order id. OfflineOrder must be
        /// loaded, for example through GetOrderOffline, or this throws.
        /// </summary>
        public void UpdateOrderOffline(string dbPath)
        {
            string serializedOrder = JsonConvert.SerializeObject(this.OfflineOrder);
            SLOrder order = new SLOrder();
            order.OrderId = this.OfflineOrder.OrderId;
            order.Order = serializedOrder;
            OrderService.InsertOrderOffline(order, dbPath);
        }
    }
}
