/*
 * Computes payment amounts for an order, validates what the user enters, and hands payments to
 * PaymentService and OrderService. The amounts are computed in stages that share state.
 * CalculateToPay sets ToPayAmount and ServicePayAmount, RemainingBalanceCalculation uses
 * ServicePayAmount and stores PaidAmtWithoutTax, and Validate_ToPayAmtNotGreaterThenOrder reads
 * that value, so they run in this order. CalculateTax writes each Tax.Amount that
 * CalculateTotalAmount then sums. GetBatchForPayment loads the payment option that
 * GetPaymentOptionList scans to pick gatewayId, which VerifyPayment then sends.
 */
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;



namespace PrideRio.Core.ViewModel
{
    public class AddPaymentViewModel
    {
        public AddPaymentViewModel()
        {
            orderPaymentModel = new OrderPaymentModel();
            Result = new ResultHelper<int>();
        }

        public Data.Models.Order Order { get; set; }
        public OrderPaymentModel orderPaymentModel { get; set; }
        public Appointment SelectedAppointment { get; set; }
        public ResultHelper<int> Result { get; set; }
        public ResultHelper<SquareDataModel> PosResult { get; set; }
        public List<PaymentModes> PaymentModeList { get; set; }
        public PaymentModes SelectedPaymentMode { get; set; }
        public GiftCertificatePurchase giftCertificate { get; set; }
        public List<Tax> TaxList { get; set; }
        public List<Currency> CurrencyList { get; set; }
        public PaymentOption PaymentOption { get; set; }
        public List<string> PaymentOptionList { get; set; }

        public string CurrencyAbbrivation { get; set; }
        public decimal ToPayAmount { get; set; }
        /// <summary>
        /// Non-cancelled appointment cost plus add-ons, before extra charges and discount; set by
        /// CalculateToPay.
        /// </summary>
        public decimal ServicePayAmount { get; set; }
        public decimal FullOrderAmount { get; set; }
        public decimal ServiceAmount { get; set; }
        public decimal OrderAmount { get; set; }
        public decimal RemainingBalanceAmount { get; set; }
        public decimal OrderWithDis_Amount { get; set; }

        public List<Appointment> AppointmentDetail { get; set; }
        public List<GiftCertificateMode> CertificateModeList { get; set; }
        public string SquareLocationId { get; set; }
        /// <summary>
        /// Id of the enabled Square gateway, set by GetPaymentOptionList and sent by VerifyPayment.
        /// </summary>
        public int gatewayId { get; set; }
        /// <summary>
        /// Amount already paid on the order with the tax taken back out, set by
        /// RemainingBalanceCalculation.
        /// </summary>
        public decimal PaidAmtWithoutTax { get; set; }
        public decimal AmountToPayForOrder { get; set; }

        public void CalculateTax(decimal serviceCost)
        {
            try
            {
                if (TaxList != null && TaxList.Count > 0)
                {
                    foreach (Tax tax in TaxList)
                    {
                        // E.g. a cost of 200 at 8.5 percent gives 17. Every tax is based on the
                        // same untaxed cost, so taxes do not compound.
                        decimal amount = (serviceCost * (tax.Percentage) / 100);
                        tax.Amount = amount;
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Adds the Tax.Amount values already stored by CalculateTax to serviceCost, so
        /// CalculateTax must run first with the same cost. E.g. 200 with taxes of 17 and 3 gives
        /// 220. With no taxes the cost is returned unchanged.
        /// </summary>
        public decimal CalculateTotalAmount(decimal serviceCost, decimal AdditionalAmt, decimal Discount)
        {
            try
            {
                decimal totalTax;
                totalTax = 0;
                decimal totalAmount;

                if (TaxList != null && TaxList.Count > 0)
                {
                    foreach (Tax tax in TaxList)
                    {
                        totalTax = totalTax + tax.Amount;
                    }
                }
                totalAmount = (serviceCost + totalTax);
                return totalAmount;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public decimal RemainingBalanceCalculation()
        {
            decimal balance = ServicePayAmount;
            // Order value still due before tax: the order amount plus extra charges minus the
            // discount.
            decimal orderamt = OrderAmount + Order.ExtraCharges - Order.Discount;
            if (Order.AmountPaid > 0)
            {
                if (TaxList != null && TaxList.Count > 0)
                {
                    decimal totaltax = TaxList.Sum(x => x.Percentage);
                    // Removes tax from the paid amount by treating it as the net amount plus the
                    // summed tax percentages, e.g. 110 paid at 10 percent total tax gives 100.
                    PaidAmtWithoutTax = (100 * Order.AmountPaid) / (100 + totaltax);
                }
                else
                {
                    PaidAmtWithoutTax = Order.AmountPaid;
                }
            }
            else
            {
                PaidAmtWithoutTax = Order.AmountPaid;
            }
            orderamt = orderamt - PaidAmtWithoutTax;
            // The balance is the smaller of ServicePayAmount and the unpaid order value. E.g.
            // ServicePayAmount 150, OrderAmount 200 and 100 paid net leave 100.
            if (balance > orderamt)
            {
                balance = orderamt;
            }
            else
            {
                orderamt = balance;
            }
            RemainingBalanceAmount = balance;
            return RemainingBalanceAmount;
        }

        public void CalculateToPay()
        {
            decimal unpaidSAmtApp = 0;
            decimal unpaidPaymentApp = 0;
            if (AppointmentDetail != null)
            {
                // Cancelled appointments are excluded from both sums; with no AppointmentDetail
                // both stay 0.
                unpaidSAmtApp = AppointmentDetail.Where(x => x.IsCancelled == false).Sum(x => x.Cost);
                unpaidPaymentApp = AppointmentDetail.Where(x => x.IsCancelled == false).Sum(x => (x.AddOnAmount * x.Quantity));
            }
            // E.g. costs 50 and 70, one add-on of 10 with quantity 2, an order add-on of 5, extra
            // charges of 10 and a discount of 15 give ToPayAmount 140 and ServicePayAmount 145.
            ToPayAmount = unpaidSAmtApp + Order.AddOnAmount + unpaidPaymentApp + Order.ExtraCharges - Order.Discount;
            ServicePayAmount = unpaidSAmtApp + Order.AddOnAmount + unpaidPaymentApp;
            // Only orders with more than one appointment are capped at OrderAmount.
            if (Order.Appointments.Count > 1)
            {
                if (OrderAmount <= ToPayAmount)
                {
                    ToPayAmount = OrderAmount;
                }
            }
        }

        public string SetAmountFormat(decimal amount)
        {
            decimal totalAmount = Convert.ToDecimal(amount);
            // Reads the decimal's scale, the count of digits after the point, from the third byte
            // of its flags word on a little-endian platform.
            int places = BitConverter.GetBytes(Decimal.GetBits(totalAmount)[3])[2];
            // More than two digits are formatted to two, e.g. 12.3456 gives "12.35" and 12.500
            // gives "12.50", while 12.5 keeps its own form "12.5".
            if (places > 2)
                return totalAmount.ToString("0.00");
            else
                return amount.ToString();
        }

        public void VerifyGiftCertificate(string giftCretificateCode)
        {
            try
            {
                giftCertificate = GiftCertificatePurchaseService.VerifyGiftCertificate(giftCretificateCode);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void Validate_ToPayAmtNotGreaterThenOrder(string topaytext)
        {
            Result = new ResultHelper<int>();
            Result.Message = string.Empty;
            // Relies on PaidAmtWithoutTax from RemainingBalanceCalculation. E.g. FullOrderAmount
            // 300 with 100 paid net allows up to 200, so entering 250 sets the message.
            AmountToPayForOrder = FullOrderAmount - PaidAmtWithoutTax;
            // Convert.ToDecimal parses with the current culture and throws FormatException on text
            // that is not a number.
            var totalTopayAmount = Convert.ToDecimal(topaytext);
            var AmontForSelectedappointments = AmountToPayForOrder;
            if (AmontForSelectedappointments < totalTopayAmount)
            {
                Result.Message = "Paying amount is greater then order amount.";
            }

        }

        /// <summary>
        /// The argument is the amount left after the discount is applied, and a negative value
        /// means the discount exceeded the amount due. An empty Message means the discount fits.
        /// Result must already exist, which the constructor provides.
        /// </summary>
        public void Validate_DisAmtNotGreaterThenToPay(decimal topaytext)
        {
            Result.Message = string.Empty;
            if (topaytext < 0)
            {
                Result.Message = "Discount cannot be greater than the amount that has to be paid.";
            }
        }

        public HttpResponseMessage CallPayment(int gatewayId, string redirectUri, string orderId, decimal amountToPay, decimal additionalAmount, decimal discount, string giftcertificateCode, string paymentNote, int paymentModeId, bool isPos)
        {
            try
            {

                return PaymentService.CallPayment(gatewayId, redirectUri, orderId, amountToPay, additionalAmount, discount, giftcertificateCode, paymentNote, paymentModeId,isPos);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void VerifyPayment(decimal AmountToPay, decimal AdditionalAmount, decimal Discount, string GiftcertificateCode, string PaymentNote)
        {
            Result = new ResultHelper<int>();
            try
            {
                // Sends the gatewayId chosen by GetPaymentOptionList, so that must run first; the
                // outcome goes to PosResult while Result is left fresh.
                PosResult = PrideRio.Core.Data.Services.OrderService.VerifyPayment(this.gatewayId, Order.OrderId, AmountToPay, AdditionalAmount, Discount, GiftcertificateCode, PaymentNote, 5, true);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void GetGiftCertificateModeList(decimal giftCertificateAmt, decimal modeAmt)
        {
            try
            {
                // A zero certificate amount yields an empty list. Otherwise the certificate row
                // comes first, and a remaining balance row follows only when modeAmt is positive.
                if (giftCertificateAmt == 0)
                {
                    CertificateModeList = new List<GiftCertificateMode>();
                }
                else
                {
                    CertificateModeList = new List<GiftCertificateMode>();
                    CertificateModeList.Add(new GiftCertificateMode() { Mode = "Gift Certificate", Amount = giftCertificateAmt });
                    if (modeAmt > 0)
                    {
                        CertificateModeList.Add(new GiftCertificateMode() { Mode = "Remaining Balance", Amount = modeAmt });
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Type cast return object from PaymentService.GetBatchForPayment into PaymentModeList and PaymentOption
        /// </summary>
        public void GetBatchForPayment()
        {
            try
            {
                List<Object> objeBatchPayment = new List<object>();

                objeBatchPayment = PaymentService.GetBatchforPayment();
                // Index 0 must hold the payment mode list and index 1 the payment option. A
                // different shape throws InvalidCastException or ArgumentOutOfRangeException,
                // which is rethrown.
                PaymentModeList = (List<PaymentModes>)objeBatchPayment[0];
                PaymentOption = (Data.Models.PaymentOption)objeBatchPayment[1];
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public List<string> GetPaymentOptionList()
        {
            try
            {
                // The list is rebuilt on each call and always starts with OFFLINE.
                List<string> paymentOptionList = new List<string>();
                paymentOptionList.Add("OFFLINE");
                PaymentOptionList = paymentOptionList;
                if (PaymentOption != null)
                {
                    if (PaymentOption.PaymentGateWay != null)
                    {
                        foreach (PaymentGateWay ObjPGA in PaymentOption.PaymentGateWay)
                        {
                            // The gateway name must match Square exactly, while the setting name
                            // is compared case-insensitively and its value must be exactly the
                            // text true. Each such enabled setting appends SQUARE, so two of them
                            // add it twice. If none is found, gatewayId keeps its earlier value.
                            if (ObjPGA.Name == "Square")
                            {
                                foreach (PaymentGateWaysetting ObjPGS in ObjPGA.Setting)
                                {
                                    if (ObjPGS.Name.ToLower() == "enable" && ObjPGS.Value == "true")
                                    {
                                        PaymentOptionList.Add(ObjPGA.Name.ToUpper());
                                        gatewayId = ObjPGA.GatewayId;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return PaymentOptionList;
        }
    }
    /// <summary>
    /// One labelled amount row for splitting a payment between a gift certificate and the remaining
    /// balance, built by GetGiftCertificateModeList.
    /// </summary>
    public class GiftCertificateMode
    {
        public string Mode { get; set; }
        public decimal Amount { get; set; }
    }
}
