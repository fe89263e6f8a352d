/*
 * Checks a coupon deal held on the view model against the appointment being booked and, when it
 * passes, applies its discount and refreshes the tax list and totals on screen. VerifyCouponCode
 * checks the order minimum, the service and staff restrictions, the date and time window, the
 * allowed weekdays and the usage limit, then hands off to CheckValidCode. CheckValidCode checks
 * expiry against the device clock, sets DiscountValue and DiscountAmt and calls UpdateTaxList.
 * UpdateTaxList has the view model recalculate taxes before copying them into TaxList and writing
 * the totals, while ReloadTaxList does the same display work without recalculating. Every alert
 * raised by the coupon checks reads "Invalid Or Expired Code".
 */
using System;
using System.Linq;
using System.Globalization;
using Android.App;
using Android.Widget;
using System.Collections.Generic;
using Android.Views;

namespace PrideRio.Droid
{
    public partial class AddAppointmentActivity : Activity
    {
        /// <summary>
        /// Shows a message in a dialog titled "Appointment" and wires its OK button to dismiss it.
        /// </summary>
        public void ShowInsertAlertDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.FullHeightDialog);
            dialog.SetContentView(Resource.Layout.DialogAlert);
            var title = dialog.FindViewById<TextView>(Resource.Id.alertTitle1);
            title.Text = "Appointment";
            var body = dialog.FindViewById<TextView>(Resource.Id.alertContent);
            body.Text = message;
            // Both dimensions are taken from the activity's screenHeight and screenWidth fields,
            // each halved.
            dialog.Window.SetLayout(screenHeight / 2, screenWidth / 2);
            // Showing a dialog on an activity that is finishing is skipped, and any exception from
            // Show is swallowed so a failed display does not crash the screen; the close handler
            // below is attached either way.
            if (!IsFinishing)
            {
                try { dialog.Show(); } catch { }
            }
            Button btnclose = dialog.FindViewById<Button>(Resource.Id.btnOK);
            // Attaching the handler after Show still works, because clicks can only arrive once
            // the dialog is on screen.
            btnclose.Click += delegate
            {
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Validates Vm.deal for the selected service, staff, date and slot. It calls
        /// CheckValidCode only when every check passes, and otherwise shows the invalid-code alert.
        /// </summary>
        private void VerifyCouponCode()
        {
            if (Vm.deal != null)
            {
                // The minimum is compared with price × quantity only, without add-ons. For
                // example, price 40 × quantity 2 = 80 fails a MinimumOrderAmount of 100.
                if (Vm.deal.MinimumOrderAmount <= (Vm.SelectedService.Price * Vm.Quantity))
                {
                    // The id lists are rebuilt on each call, so ids from an earlier deal do not
                    // carry over. An empty list means the deal has no restriction on that side.
                    AppliedServiceIds = new List<int>();
                    if (Vm.deal.AppliesOnService != null && Vm.deal.AppliesOnService.Count > 0)
                    {
                        AppliedServiceIds = Vm.deal.AppliesOnService.Select(p => p.Id).ToList();
                    }
                    AppliedStaffIds = new List<int>();
                    if (Vm.deal.AppliesOnStaff != null && Vm.deal.AppliesOnStaff.Count > 0)
                    {
                        AppliedStaffIds = Vm.deal.AppliesOnStaff.Select(p => p.Id).ToList();
                    }
                    // These defaults are overwritten in both branches below. They only satisfy
                    // definite assignment.
                    DateTime SelectedDateTime = DateTime.Now;
                    DateTime dealStartDateTime = DateTime.Now;
                    DateTime dealEndDateTime = DateTime.Now;
                    // Both flags start as passing and are cleared only by the weekday and
                    // usage-limit checks below.
                    bool DayBased = true;
                    bool LimitBased = true;
                    // The end time is formatted with the invariant culture's "h:mm tt" pattern, so
                    // the comparison with "11:59 PM" below holds on any device language.
                    string MidNightCheck = Vm.deal.EndDateTime.ToString("h:mm tt", CultureInfo.InvariantCulture);
                    var dealStartDay = Vm.deal.StartDateTime.Date;
                    var dealEndDay = Vm.deal.EndDateTime.Date;
                    // A deal that starts and ends on the same calendar day takes one of two window
                    // rules, depending on whether it ends at 11:59 PM.
                    if (dealStartDay == dealEndDay)
                    {
                        // At 11:59 PM the window runs to ExpiresOn, and the checked time is
                        // ExpiresOn's time of day rather than the chosen slot. The time test
                        // therefore compares ExpiresOn's time with itself and with StartDateTime's
                        // time, and the slot does not matter.
                        if (MidNightCheck == "11:59 PM")
                        {
                            dealStartDateTime = Vm.deal.StartDateTime;
                            dealEndDateTime = Vm.deal.ExpiresOn;
                            SelectedDateTime = Vm.SelectedDate.Date + Vm.deal.ExpiresOn.TimeOfDay;
                        }
                        else
                        {
                            dealStartDateTime = Vm.deal.StartDateTime;
                            // The end keeps ExpiresOn's date but takes its time of day from
                            // EndDateTime.
                            dealEndDateTime = Vm.deal.ExpiresOn.Date + Vm.deal.EndDateTime.TimeOfDay;
                            // The short-date text and the slot text are both read with the current
                            // culture. A slot string that does not parse makes DateTime.Parse
                            // throw a FormatException.
                            SelectedDateTime = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime);
                        }
                    }
                    else
                    {
                        // Multi-day deal. The window is StartDateTime to EndDateTime, and the
                        // checked time is the chosen slot (SelectedAvailableTime) on the selected date.
                        dealStartDateTime = Vm.deal.StartDateTime;
                        dealEndDateTime = Vm.deal.EndDateTime;
                        SelectedDateTime = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime);
                    }
                    // A null or empty BYDAY leaves DayBased true, so the deal applies on any
                    // weekday. Otherwise the selected date's English weekday name, uppercased (e.g.
                    // "MONDAY"), must be in the list.
                    if (Vm.deal.BYDAY != null && Vm.deal.BYDAY.Count > 0)
                    {
                        if (Vm.deal.BYDAY.Contains(Vm.SelectedDate.DayOfWeek.ToString().ToUpper()))
                        {
                            DayBased = true;
                        }
                        else
                        {
                            DayBased = false;
                        }
                    }
                    // The limit is exhausted only when TimesUsed equals UsageLimit. A UsageLimit
                    // of 0 or less means no limit.
                    if (Vm.deal.UsageLimit > 0 && Vm.deal.TimesUsed == Vm.deal.UsageLimit)
                    {
                        LimitBased = false;
                    }
                    // A null Type matches neither branch below, so this is the only alert it gets.
                    // A Type other than null, "DISCOUNT" or "OFFER" shows no alert and applies
                    // nothing.
                    if (Vm.deal.Type == null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                    }
                    // A DISCOUNT needs a positive total of service amount plus both add-on sums.
                    // An OFFER below skips this check.
                    if (Vm.deal.Type == "DISCOUNT")
                    {
                        if (Vm.ServiceAmount + Vm.OrderAddonSum + Vm.AppointmentAddonSum > 0)
                        {
                            // Restrictions are checked from most to least specific. With both
                            // lists set, the service and the staff must both match. With one list
                            // set, only that one must match. With neither set, any service and
                            // staff pass.
                            if (AppliedStaffIds.Count > 0 && AppliedServiceIds.Count > 0)
                            {
                                if (AppliedServiceIds.Contains(Vm.SelectedService.Id) && AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                                {
                                    // Dates and times of day are compared separately, so the time
                                    // window applies on each day of the range. For a deal running
                                    // from 9:00 AM on day 1 to 5:00 PM on day 3, a 6:00 PM slot on
                                    // day 2 fails because 18:00 is past 17:00.
                                    if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                                    {
                                        CheckValidCode();
                                    }
                                    else
                                    {
                                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                    }
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                }
                            }
                            else if (AppliedServiceIds.Count > 0)
                            {
                                if (AppliedServiceIds.Contains(Vm.SelectedService.Id))
                                {
                                    if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                                    {
                                        CheckValidCode();
                                    }
                                    else
                                    {
                                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                    }
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                }
                            }
                            else if (AppliedStaffIds.Count > 0)
                            {
                                if (AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                                {
                                    if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                                    {
                                        CheckValidCode();
                                    }
                                    else
                                    {
                                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                    }
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                }
                            }
                            else
                            {
                                // With no service or staff restriction, only the window, weekday,
                                // usage-limit and IsEnabled checks decide.
                                if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                                {
                                    CheckValidCode();
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                }
                            }
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                        }
                    }
                    // This is the same restriction and window logic as DISCOUNT, minus the
                    // positive-total requirement.
                    if (Vm.deal.Type == "OFFER")
                    {
                        if (AppliedStaffIds.Count > 0 && AppliedServiceIds.Count > 0)
                        {
                            if (AppliedServiceIds.Contains(Vm.SelectedService.Id) && AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                            {
                                if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                                {
                                    CheckValidCode();
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                }
                            }
                            else
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                            }
                        }
                        else if (AppliedServiceIds.Count > 0)
                        {
                            if (AppliedServiceIds.Contains(Vm.SelectedService.Id))
                            {
                                if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                                {
                                    CheckValidCode();
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                }
                            }
                            else
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                            }
                        }
                        else if (AppliedStaffIds.Count > 0)
                        {
                            if (AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                            {
                                if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                                {
                                    CheckValidCode();
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                                }
                            }
                            else
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                            }
                        }
                        else
                        {
                            // With no service or staff restriction, only the window, weekday,
                            // usage-limit and IsEnabled checks decide.
                            if (Vm.deal.IsEnabled && dealEndDateTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= dealStartDateTime.Date && dealEndDateTime.TimeOfDay >= SelectedDateTime.TimeOfDay && SelectedDateTime.TimeOfDay >= dealStartDateTime.TimeOfDay && DayBased && LimitBased)
                            {
                                CheckValidCode();
                            }
                            else
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                            }
                        }
                    }
                }
                else
                {
                    // Reached when price × quantity is below the deal's minimum order amount.
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
                }
            }
            else
            {
                // Reached when no deal is loaded.
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
            }
        }

        /// <summary>
        /// Applies an already-validated deal. It sets the discount on the view model, refreshes
        /// taxes and totals, and switches the coupon area to its applied state.
        /// </summary>
        private void CheckValidCode()
        {
            // ExpiresOn is checked against the device's current time, not the selected appointment
            // date. A deal that expired earlier today fails even for a later booking.
            if (Vm.deal.IsEnabled && Vm.deal.ExpiresOn >= DateTime.Now)
            {
                // For a fixed-amount deal, DiscountAmt gets the same value as this.
                Vm.DiscountValue = (decimal)Vm.deal.DiscountValue;
                // A PERCENTAGE deal, DISCOUNT or OFFER, takes DiscountValue as a percentage of
                // service plus both add-on sums, for example (100 + 20 + 30) × 10 / 100 = 15.00;
                // any other deal takes it as a fixed amount.
                Vm.DiscountAmt = Vm.deal.DiscountType == "PERCENTAGE" ? ((Vm.ServiceAmount + Vm.AppointmentAddonSum + Vm.OrderAddonSum) * (decimal)Vm.deal.DiscountValue) / 100 : Vm.deal.DiscountValue;
                // This has to follow the DiscountAmt assignment, because UpdateTaxList writes
                // DiscountAmt into the discount label.
                UpdateTaxList();
                if (Vm.deal.Type == "DISCOUNT")
                {
                    // The label reads like "DISCOUNT (10%)" for a percentage deal, or the currency
                    // symbol followed by the value for a fixed deal.
                    DiscountText.Text = "DISCOUNT (" + (Vm.deal.DiscountType == "PERCENTAGE" ? Vm.deal.DiscountValue + "%" : MainApp.CurrencySymbol + Vm.deal.DiscountValue) + ")";
                    AppliedDiscountAmountText.Visibility = ViewStates.Visible;
                }
                if (Vm.deal.Type == "OFFER")
                {
                    DiscountText.Text = "Offer Applied";
                    // An offer shows only the "Offer Applied" text, with no amount line.
                    AppliedDiscountAmountText.Visibility = ViewStates.Gone;
                }
                // Hiding the coupon-entry icon and showing the applied layout marks the deal as
                // applied on screen.
                ScissorIcon.Visibility = ViewStates.Gone;
                DiscountAppliedLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Or Expired Code");
            }
        }

        /// <summary>
        /// Has the view model recalculate taxes, then rebuilds the tax list view and writes the
        /// discount and grand-total labels from the recalculated values.
        /// </summary>
        private void UpdateTaxList()
        {
            Vm.ReCalculateTax();
            // TaxList is cleared before the copy so repeated calls do not pile up entries. A null
            // TaxesList leaves it empty.
            TaxList.Clear();
            if (Vm.TaxesList != null)
                TaxList.AddRange(Vm.TaxesList);
            // A new adapter is built over TaxList on each call and set on the list view.
            CustomAdapterForTaxList = new CustomAdapterForTaxList(this, TaxList);
            TaxListView.Adapter = CustomAdapterForTaxList;
            // Amounts use the "0.00" pattern, so 15 shows as "15.00", with the currency symbol
            // prepended when one is set. The pattern is applied with the current culture's decimal
            // separator.
            if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
            {
                // The discount label is only written when a deal is loaded. Otherwise it keeps its
                // previous text.
                if (Vm.deal != null)
                {
                    AppliedDiscountAmountText.Text = "- " + MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.DiscountAmt);
                }
                // The same grand total feeds both the main total label and the dialog's total
                // label.
                GrandTotalValue.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.GrandTotal);
                DialogTotalText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.GrandTotal);
            }
            else
            {
                if (Vm.deal != null)
                {
                    AppliedDiscountAmountText.Text = "- " + string.Format("{0:0.00}", Vm.DiscountAmt);
                }
                GrandTotalValue.Text = string.Format("{0:0.00}", Vm.GrandTotal);
                DialogTotalText.Text = string.Format("{0:0.00}", Vm.GrandTotal);
            }
        }

        /// <summary>
        /// Refreshes the tax list view and the discount and total labels exactly as UpdateTaxList
        /// does, but without ReCalculateTax. It shows whatever TaxesList, DiscountAmt and
        /// GrandTotal already hold.
        /// </summary>
        private void ReloadTaxList()
        {
            // TaxList is cleared before the copy so repeated calls do not pile up entries. A null
            // TaxesList leaves it empty.
            TaxList.Clear();
            if (Vm.TaxesList != null)
                TaxList.AddRange(Vm.TaxesList);
            CustomAdapterForTaxList = new CustomAdapterForTaxList(this, TaxList);
            TaxListView.Adapter = CustomAdapterForTaxList;
            if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
            {
                if (Vm.deal != null)
                {
                    AppliedDiscountAmountText.Text = "- " + MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.DiscountAmt);
                }
                GrandTotalValue.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.GrandTotal);
                DialogTotalText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.GrandTotal);
            }
            else
            {
                if (Vm.deal != null)
                {
                    AppliedDiscountAmountText.Text = "- " + string.Format("{0:0.00}", Vm.DiscountAmt);
                }
                GrandTotalValue.Text = string.Format("{0:0.00}", Vm.GrandTotal);
                DialogTotalText.Text = string.Format("{0:0.00}", Vm.GrandTotal);
            }
        }
    }
}
