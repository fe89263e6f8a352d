/*
 * Decides whether the deal held in Vm.deal may be applied to the appointment being booked, and
 * switches the coupon views between a redeemed label and an "Invalid Or Expired Code" prompt. It
 * checks the minimum order, the service and staff scope, the date and time window, the weekday and
 * the enabled state. CheckCouponAndFillValue runs these checks and hands a passing deal to
 * ValidCoupon, which checks enabled state and expiry against the current clock before filling the
 * label and animating the coupon panel away. OnActivityResult takes add-on selections returned as
 * JSON, recomputes the add-on sums and the discount amount, then calls UpdateTaxList. The rest
 * shows an alert dialog and starts the app's launch activity when saved state is restored.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Java.Lang;
using Newtonsoft.Json;
using Square.Picasso;
using System;
using System.Linq;
using System.Globalization;
using Plugin.Connectivity;
using View = Android.Views.View;
using Android.Support.V4.Content;
using Android.Support.V4.View;

namespace PrideRio.Droid
{
    public partial class AddAppointmentActivity : Android.App.Activity
    {
        /// <summary>
        /// Reads Vm.deal together with the selected service, staff, date, time and quantity, then
        /// either calls ValidCoupon or resets the coupon views to the invalid state. Every check
        /// that fails here ends in the same reset, so the user sees one message whatever the
        /// reason. Nothing is returned: the outcome is only the view state and the two shared id
        /// lists.
        /// </summary>
        void CheckCouponAndFillValue()
        {
            // The three views are looked up inside DiscountCouponLayout rather than in the
            // activity, so that layout must already be inflated before this runs.
            RelativeLayout ValidLayout = DiscountCouponLayout.FindViewById<RelativeLayout>(Resource.Id.valid_discount_code_layout);
            EditText TryCodeEditText = (EditText)DiscountCouponLayout.FindViewById(Resource.Id.editTextTryCode);
            Button TryCodeButton = (Button)DiscountCouponLayout.FindViewById(Resource.Id.buttonTryCode);
            // With no deal at all, the final else resets the views to the invalid state.
            if (Vm.deal != null)
            {
                // The minimum is compared with unit price times quantity only, without add-ons.
                // For example, a price of 40 and a quantity of 2 give 80, so a deal with a minimum
                // of 100 is rejected and one with a minimum of exactly 80 passes, because the test
                // is inclusive.
                if (Vm.deal.MinimumOrderAmount <= Vm.SelectedService.Price * Vm.Quantity)
                {

                    // The id lists are only assigned when the deal names services or staff;
                    // otherwise they keep whatever they held before this call. Both are read with
                    // Count further down, so they must be non-null whenever this runs.
                    if (Vm.deal.AppliesOnService != null && Vm.deal.AppliesOnService.Count > 0)
                    {
                        // Only the Id of each listed entry is kept, and the selected service and
                        // staff are later matched against these ids.
                        AppliedServiceIds = Vm.deal.AppliesOnService.Select(p => p.Id).ToList();
                    }

                    if (Vm.deal.AppliesOnStaff != null && Vm.deal.AppliesOnStaff.Count > 0)
                    {
                        AppliedStaffIds = Vm.deal.AppliesOnStaff.Select(p => p.Id).ToList();
                    }
                    // Each branch below overwrites all three values, so the current time never
                    // reaches the checks. The window test later requires ApplyEndTime.Date ≤
                    // selected date ≤ ApplyExpirationTime.Date, and ApplyEndTime.TimeOfDay ≤
                    // ApplyStartTime.TimeOfDay ≤ ApplyExpirationTime.TimeOfDay.
                    DateTime ApplyEndTime = DateTime.Now;
                    DateTime ApplyStartTime = DateTime.Now;
                    DateTime ApplyExpirationTime = DateTime.Now;
                    // Stays true when the deal has no BYDAY entries, so a deal without weekday
                    // rules applies on any day.
                    bool IsDayForCoupon = true;

                    // The "h:mm tt" format uses the invariant culture, so the "11:59 PM"
                    // comparison below matches whatever the device language is.
                    var DealEndTime = Vm.deal.EndDateTime.ToString("h:mm tt", CultureInfo.InvariantCulture);
                    // The branch depends on whether the deal starts and ends on the same calendar
                    // day.
                    if (Vm.deal.StartDateTime.Date == Vm.deal.EndDateTime.Date)
                    {

                        // In this case ApplyStartTime and ApplyExpirationTime both take their time
                        // of day from ExpiresOn. The time test therefore reduces to
                        // StartDateTime's time being no later than ExpiresOn's time, and the
                        // chosen slot time plays no part. Only the selected date is compared with
                        // the deal's start and expiry dates.
                        if (DealEndTime == "11:59 PM")
                        {
                            ApplyEndTime = Vm.deal.StartDateTime;
                            ApplyExpirationTime = Vm.deal.ExpiresOn;
                            ApplyStartTime = Vm.SelectedDate.Date + Vm.deal.ExpiresOn.TimeOfDay;
                        }
                        else
                        {
                            // Here the selected slot time is checked against the deal's daily
                            // hours. Take a deal running from 9:00 AM to 5:00 PM on its start day,
                            // booked for a day between its start and expiry dates. A 2:00 PM slot
                            // gives 9:00 ≤ 14:00 ≤ 17:00 and passes; a 6:00 PM slot fails.
                            ApplyEndTime = Vm.deal.StartDateTime;
                            ApplyExpirationTime = Vm.deal.ExpiresOn.Date + Vm.deal.EndDateTime.TimeOfDay;
                            // The date is written with the device culture's short date pattern and
                            // parsed back with the same culture. DateTime.Parse throws
                            // FormatException if the joined text cannot be read as a date and time
                            // in that culture.
                            ApplyStartTime = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime);
                        }

                        
                    }
                    else
                    {
                        // For a deal spanning several days, the slot time is not used.
                        // ApplyStartTime takes EndDateTime's time of day, so the time test only
                        // requires the deal's start time of day to be no later than its end time
                        // of day. The date test requires the selected day to fall between the
                        // start and end dates.
                        ApplyEndTime = Vm.deal.StartDateTime;
                        ApplyExpirationTime = Vm.deal.EndDateTime;
                        // Unlike the end-time string above, this time is formatted with the device
                        // culture, and the combined string is parsed back with that same culture.
                        ApplyStartTime = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.deal.EndDateTime.ToString("h:mm tt"));
                    }
                    // A null or empty BYDAY list leaves IsDayForCoupon true.
                    if (Vm.deal.BYDAY != null && Vm.deal.BYDAY.Count > 0)
                    {
                        // The selected date's weekday name is upper-cased before the lookup, for
                        // example "MONDAY". The name comes from the invariant culture, so it
                        // does not depend on the device language.
                        if (Vm.deal.BYDAY.Contains(Vm.SelectedDate.ToString("dddd", CultureInfo.InvariantCulture).ToUpperInvariant()))
                        {
                            IsDayForCoupon = true;
                        }
                        else
                        {
                            IsDayForCoupon = false;
                        }
                    }

                    // A DISCOUNT needs a positive running total before any scope check; the OFFER
                    // block below has no such requirement. A Type other than these two matches
                    // neither block and leaves the views as they were.
                    if (Vm.deal.Type == "DISCOUNT")
                    {
                        // The total is the service amount plus both add-on sums. A total of 0, for
                        // example a free service with no add-ons, goes straight to the invalid
                        // state.
                        if ((Vm.ServiceAmount + Vm.OrderAddonSum + Vm.AppointmentAddonSum) > 0)
                        {
                            // Scope rules are tried from most to least specific. When the deal
                            // names both services and staff, the selected service and the selected
                            // staff must both be listed. When it names only one kind, only that
                            // one must match. When it names neither, only the window, weekday and
                            // enabled checks apply.
                            if (AppliedStaffIds.Count > 0 && AppliedServiceIds.Count > 0)
                            {
                                if (AppliedServiceIds.Contains(Vm.SelectedService.Id) && AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                                {
                                    // The same combined test repeats in every branch. The deal
                                    // must be enabled, and the selected date must lie between
                                    // ApplyEndTime and ApplyExpirationTime by date.
                                    // ApplyStartTime's time of day must lie between the other two
                                    // times of day, and the weekday must be allowed.
                                    if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                                    {
                                        ValidCoupon(ValidLayout, TryCodeEditText);
                                    }
                                    else
                                    {
                                        // This invalid state is repeated in every branch of this
                                        // method that rejects the deal. The redeemed label is
                                        // emptied and shows its placeholder hint, and the arrow
                                        // and edit button are hidden. The entry field is cleared
                                        // with a red "Invalid Or Expired Code" hint, and its try
                                        // button is shown again so another code can be entered.
                                        _redeemedCodeText.Text = "";
                                        _redeemedCodeText.Hint = "Discount/Offer Code";
                                        _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                        _editCodeButton.Visibility = ViewStates.Gone;
                                        TryCodeEditText.Text = "";
                                        TryCodeEditText.Hint = "Invalid Or Expired Code";
                                        TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                        TryCodeButton.Visibility = ViewStates.Visible;
                                    }
                                }
                                else
                                {
                                    _redeemedCodeText.Text = "";
                                    _redeemedCodeText.Hint = "Discount/Offer Code";
                                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                    _editCodeButton.Visibility = ViewStates.Gone;
                                    TryCodeEditText.Text = "";
                                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                    TryCodeButton.Visibility = ViewStates.Visible;
                                }
                            }
                            else if (AppliedServiceIds.Count > 0)
                            {
                                // Reached only when the deal lists services but no staff, so only
                                // the selected service has to match.
                                if (AppliedServiceIds.Contains(Vm.SelectedService.Id))
                                {
                                    if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                                    {
                                        ValidCoupon(ValidLayout, TryCodeEditText);
                                    }
                                    else
                                    {
                                        _redeemedCodeText.Text = "";
                                        _redeemedCodeText.Hint = "Discount/Offer Code";
                                        _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                        _editCodeButton.Visibility = ViewStates.Gone;
                                        TryCodeEditText.Text = "";
                                        TryCodeEditText.Hint = "Invalid Or Expired Code";
                                        TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                        TryCodeButton.Visibility = ViewStates.Visible;
                                    }
                                }
                                else
                                {
                                    _redeemedCodeText.Text = "";
                                    _redeemedCodeText.Hint = "Discount/Offer Code";
                                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                    _editCodeButton.Visibility = ViewStates.Gone;
                                    TryCodeEditText.Text = "";
                                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                    TryCodeButton.Visibility = ViewStates.Visible;
                                }
                            }
                            else if (AppliedStaffIds.Count > 0)
                            {
                                // Reached only when the deal lists staff but no services, so only
                                // the selected staff member has to match.
                                if (AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                                {
                                    if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                                    {
                                        ValidCoupon(ValidLayout, TryCodeEditText);
                                    }
                                    else
                                    {
                                        _redeemedCodeText.Text = "";
                                        _redeemedCodeText.Hint = "Discount/Offer Code";
                                        _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                        _editCodeButton.Visibility = ViewStates.Gone;
                                        TryCodeEditText.Text = "";
                                        TryCodeEditText.Hint = "Invalid Or Expired Code";
                                        TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                        TryCodeButton.Visibility = ViewStates.Visible;
                                    }
                                }
                                else
                                {
                                    _redeemedCodeText.Text = "";
                                    _redeemedCodeText.Hint = "Discount/Offer Code";
                                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                    _editCodeButton.Visibility = ViewStates.Gone;
                                    TryCodeEditText.Text = "";
                                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                    TryCodeButton.Visibility = ViewStates.Visible;
                                }
                            }
                            else
                            {
                                // Neither list has entries, so the deal applies to any service and
                                // staff that pass the window, weekday and enabled checks.
                                if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                                {
                                    ValidCoupon(ValidLayout, TryCodeEditText);
                                }
                                else
                                {
                                    _redeemedCodeText.Text = "";
                                    _redeemedCodeText.Hint = "Discount/Offer Code";
                                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                    _editCodeButton.Visibility = ViewStates.Gone;
                                    TryCodeEditText.Text = "";
                                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                    TryCodeButton.Visibility = ViewStates.Visible;
                                }
                            }
                        }
                        else
                        {
                            _redeemedCodeText.Text = "";
                            _redeemedCodeText.Hint = "Discount/Offer Code";
                            _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                            _editCodeButton.Visibility = ViewStates.Gone;
                            TryCodeEditText.Text = "";
                            TryCodeEditText.Hint = "Invalid Or Expired Code";
                            TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                            TryCodeButton.Visibility = ViewStates.Visible;
                        }
                    }
                    // An OFFER goes through the same scope and window checks as a DISCOUNT but
                    // skips the positive-total test.
                    if (Vm.deal.Type == "OFFER")
                    {
                        if (AppliedStaffIds.Count > 0 && AppliedServiceIds.Count > 0)
                        {
                            if (AppliedServiceIds.Contains(Vm.SelectedService.Id) && AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                            {
                                if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                                {
                                    ValidCoupon(ValidLayout, TryCodeEditText);
                                }
                                else
                                {
                                    _redeemedCodeText.Text = "";
                                    _redeemedCodeText.Hint = "Discount/Offer Code";
                                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                    _editCodeButton.Visibility = ViewStates.Gone;
                                    TryCodeEditText.Text = "";
                                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                    TryCodeButton.Visibility = ViewStates.Visible;
                                }
                            }
                            else
                            {
                                _redeemedCodeText.Text = "";
                                _redeemedCodeText.Hint = "Discount/Offer Code";
                                _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                _editCodeButton.Visibility = ViewStates.Gone;
                                TryCodeEditText.Text = "";
                                TryCodeEditText.Hint = "Invalid Or Expired Code";
                                TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                TryCodeButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else if (AppliedServiceIds.Count > 0)
                        {
                            if (AppliedServiceIds.Contains(Vm.SelectedService.Id))
                            {
                                if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                                {
                                    ValidCoupon(ValidLayout, TryCodeEditText);
                                }
                                else
                                {
                                    _redeemedCodeText.Text = "";
                                    _redeemedCodeText.Hint = "Discount/Offer Code";
                                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                    _editCodeButton.Visibility = ViewStates.Gone;
                                    TryCodeEditText.Text = "";
                                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                    TryCodeButton.Visibility = ViewStates.Visible;
                                }
                            }
                            else
                            {
                                _redeemedCodeText.Text = "";
                                _redeemedCodeText.Hint = "Discount/Offer Code";
                                _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                _editCodeButton.Visibility = ViewStates.Gone;
                                TryCodeEditText.Text = "";
                                TryCodeEditText.Hint = "Invalid Or Expired Code";
                                TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                TryCodeButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else if (AppliedStaffIds.Count > 0)
                        {
                            if (AppliedStaffIds.Contains(Vm.SelectedStaff.Id))
                            {
                                if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                                {
                                    ValidCoupon(ValidLayout, TryCodeEditText);
                                }
                                else
                                {
                                    _redeemedCodeText.Text = "";
                                    _redeemedCodeText.Hint = "Discount/Offer Code";
                                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                    _editCodeButton.Visibility = ViewStates.Gone;
                                    TryCodeEditText.Text = "";
                                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                    TryCodeButton.Visibility = ViewStates.Visible;
                                }
                            }
                            else
                            {
                                _redeemedCodeText.Text = "";
                                _redeemedCodeText.Hint = "Discount/Offer Code";
                                _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                _editCodeButton.Visibility = ViewStates.Gone;
                                TryCodeEditText.Text = "";
                                TryCodeEditText.Hint = "Invalid Or Expired Code";
                                TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                TryCodeButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else
                        {

                            if (Vm.deal.IsEnabled && ApplyExpirationTime.Date >= Vm.SelectedDate.Date && Vm.SelectedDate.Date >= ApplyEndTime.Date && ApplyExpirationTime.TimeOfDay >= ApplyStartTime.TimeOfDay && ApplyStartTime.TimeOfDay >= ApplyEndTime.TimeOfDay && IsDayForCoupon)
                            { 
                                ValidCoupon(ValidLayout, TryCodeEditText);
                            }
                            else
                            {
                                _redeemedCodeText.Text = "";
                                _redeemedCodeText.Hint = "Discount/Offer Code";
                                _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                                _editCodeButton.Visibility = ViewStates.Gone;
                                TryCodeEditText.Text = "";
                                TryCodeEditText.Hint = "Invalid Or Expired Code";
                                TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                                TryCodeButton.Visibility = ViewStates.Visible;
                            }
                        }
                    }
                }
                else
                {
                    // Reached when unit price times quantity is below the deal's minimum order
                    // amount.
                    _redeemedCodeText.Text = "";
                    _redeemedCodeText.Hint = "Discount/Offer Code";
                    _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                    _editCodeButton.Visibility = ViewStates.Gone;
                    TryCodeEditText.Text = "";
                    TryCodeEditText.Hint = "Invalid Or Expired Code";
                    TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                    TryCodeButton.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                // Reached when Vm.deal is null.
                _redeemedCodeText.Text = "";
                _redeemedCodeText.Hint = "Discount/Offer Code";
                _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
                _editCodeButton.Visibility = ViewStates.Gone;
                TryCodeEditText.Text = "";
                TryCodeEditText.Hint = "Invalid Or Expired Code";
                TryCodeEditText.SetHintTextColor(Android.Graphics.Color.Red);
                TryCodeButton.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Runs after the scope and window checks have passed and checks again that the deal is
        /// enabled and that ExpiresOn is not earlier than DateTime.Now. That comparison uses the
        /// current clock, not the booked date. On success it writes the redeemed label and
        /// description, shows the arrow and edit button, animates the coupon entry layout away and
        /// hides the keyboard. On failure it only marks the entry field invalid and leaves the
        /// redeemed label untouched.
        /// </summary>
        void ValidCoupon(RelativeLayout parentLayout, EditText text)
        {
            if (Vm.deal.IsEnabled && Vm.deal.ExpiresOn >= DateTime.Now)
            {
                if (Vm.deal.Type == "DISCOUNT")
                {
                    // A PERCENTAGE deal with a value of 10 reads "10% Discount". Any other
                    // discount type is shown as an amount, such as "$5 Discount" when the currency
                    // symbol is "$", or "5 Discount" when no symbol is set.
                    if (Vm.deal.DiscountType == "PERCENTAGE")
                    {
                        _redeemedCodeText.Hint = "";
                        _redeemedCodeText.Text = Vm.deal.DiscountValue.ToString() + "% Discount";
                    }
                    else
                    {
                        _redeemedCodeText.Hint = "";
                        if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                        {
                            _redeemedCodeText.Text = MainApp.CurrencySymbol + Vm.deal.DiscountValue.ToString() + " Discount";
                        }
                        else
                        {
                            _redeemedCodeText.Text = Vm.deal.DiscountValue.ToString() + " Discount";
                        }

                    }
                }
                else
                {
                    // Anything that is not a DISCOUNT shows the deal's title instead of an amount.
                    _redeemedCodeText.Hint = "";
                    _redeemedCodeText.Text = Vm.deal.Title;
                }
                _redeemedCodeArrowImage.Visibility = ViewStates.Visible;
                if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                {
                    // An empty string is passed when no currency symbol is set, so the description
                    // call never receives null from here.
                    _discountCodeDetailText.Text = Vm.DiscountCouponDescription(MainApp.CurrencySymbol);
                }
                else
                {
                    _discountCodeDetailText.Text = Vm.DiscountCouponDescription("");
                }
                _editCodeButton.Visibility = ViewStates.Visible;
                // Both calls go through the view's ViewPropertyAnimator, so the fade and the
                // vertical move run together. A DialogHideAnimation built with
                // DiscountCouponLayout is run when the animation ends.
                parentLayout.Animate().Alpha(0);
                parentLayout.Animate().TranslationYBy(-200).TranslationY(250).WithEndAction(new DialogHideAnimation(DiscountCouponLayout));
                // The hint colour is changed back from the red used for invalid codes to the gray2
                // resource colour.
                text.SetHintTextColor(new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.gray2)));

                // The keyboard is closed using the entry field's window token.
                Android.Views.InputMethods.InputMethodManager inputMethodManager = GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                inputMethodManager.HideSoftInputFromWindow(text.WindowToken, 0);
            }
            else
            {
                // Only the entry field is marked invalid here; the redeemed label, arrow and edit
                // button keep their current state.
                text.Text = "";
                text.Hint = "Invalid Or Expired Code";
                text.SetHintTextColor(Android.Graphics.Color.Red);
            }
        }
        /// <summary>
        /// Resets the coupon state when a code is rejected. It hides the loading overlay and
        /// animates the coupon layout away as ValidCoupon does. It then clears the redeemed label
        /// and Vm.DiscountCode, hides the arrow and edit button, and closes the keyboard. Unlike
        /// the invalid branches above, it leaves the entry field's text and hint as they are.
        /// </summary>
        void InvalidCoupon(RelativeLayout parentLayout, EditText text)
        {
            _loadingLayout.Visibility = ViewStates.Gone;
            parentLayout.Animate().Alpha(0);
            parentLayout.Animate().TranslationYBy(-200).TranslationY(250).WithEndAction(new DialogHideAnimation(DiscountCouponLayout));
            _redeemedCodeText.Text = "";
            _redeemedCodeText.Hint = "Discount/Offer Code";
            Vm.DiscountCode = "";
            _redeemedCodeArrowImage.Visibility = ViewStates.Gone;
            _editCodeButton.Visibility = ViewStates.Gone;
            Android.Views.InputMethods.InputMethodManager inputMethodManager = GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
            inputMethodManager.HideSoftInputFromWindow(text.WindowToken, 0);
        }

        /// <summary>
        /// Handles two request codes: 1 schedules a reload, and 2 carries add-on selections back as
        /// JSON. A request code of 1 with a non-Ok result or null data is ignored. Any other code
        /// is ignored.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 1 && resultCode == Result.Ok && data != null)
            {
                // The reload is not run inline. It is posted 100 milliseconds later through a
                // Handler created on the thread running this callback, and the runnable receives
                // this activity and the returned intent.
                new Android.OS.Handler().PostDelayed(new RunnableImplementationForReload(this, data), 100);
            }


            if (requestCode == 2)
            {
                if (resultCode == Result.Ok && data != null)
                {
                    // A missing or empty extra leaves all sums and views unchanged.
                    var AddOnsObject = data.GetStringExtra("AddOnsObject");
                    if (!string.IsNullOrEmpty(AddOnsObject))
                    {
                        // The three lists are copied from the returned object, replacing the
                        // previous selection rather than merging with it.
                        var SelectedObject = JsonConvertionHelper.DeserializeObjectOfAppointmentCreateViewModel(AddOnsObject);
                        Vm.AppointmentAddonList = SelectedObject.AppointmentAddonList;
                        Vm.OrderAddonList = SelectedObject.OrderAddonList;
                        Vm.recurringOptionList = SelectedObject.recurringOptionList;
                        // Both sums are zeroed before being rebuilt, so repeated results from the
                        // add-on screen do not add the same add-ons twice.
                        Vm.OrderAddonSum = default(decimal);
                        Vm.AppointmentAddonSum = default(decimal);
                        if (Vm.OrderAddonList != null && Vm.OrderAddonList.Count > 0)
                        {
                            OrderAddOnAmountText.Visibility = ViewStates.Visible;
                            foreach (var orderAddOn in Vm.OrderAddonList)
                            {
                                // Each Cost is converted with Convert.ToDecimal and added, so
                                // costs of 10 and 2.5 give 12.5.
                                Vm.OrderAddonSum = Vm.OrderAddonSum + Convert.ToDecimal(orderAddOn.Cost);
                            }

                            if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                            {
                                // The "{0:0.00}" format gives two decimals with the device
                                // culture's separator, so 12.5 is shown as "12.50".
                                OrderAddOnAmountText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.OrderAddonSum);
                            }
                            else
                            {
                                OrderAddOnAmountText.Text = string.Format("{0:0.00}", Vm.OrderAddonSum);
                            }
                        }
                        else
                        {
                            OrderAddOnAmountText.Visibility = ViewStates.Invisible;
                        }

                        // Recurring options take precedence over appointment add-ons. When any
                        // exist, their Addonamount values are summed into AppointmentAddonSum, and
                        // the AppointmentAddonList branch below is skipped.
                        if (Vm.recurringOptionList != null && Vm.recurringOptionList.Count > 0)
                        {
                            decimal totalmount;
                            var costs = Vm.recurringOptionList.Select(p => p.Addonamount).ToList();
                            totalmount = costs.Sum();
                            Vm.AppointmentAddonSum = Vm.AppointmentAddonSum + totalmount;

                            //Recurring custom design
                            if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null)
                            {
                                // The adapter is refreshed only when it already exists with a
                                // list, so the recurring list on screen follows the new selection.
                                customAdapterForRecurringAppointment.RecurringList = Vm.recurringOptionList;
                                customAdapterForRecurringAppointment.NotifyDataSetChanged();
                            }

                            // A recurring total of exactly 0 hides the amount instead of showing
                            // "0.00".
                            if (Vm.AppointmentAddonSum != 0)
                            {
                                ServiceAddOnAmountText.Visibility = ViewStates.Visible;
                                // With a quantity above 1, the per-unit sum is shown with its
                                // multiplier, for example "$15.00 * 2"; the product is not
                                // computed here. A null currency symbol adds nothing, because C#
                                // string concatenation treats null as empty.
                                if (Vm.Quantity > 1)
                                {
                                    ServiceAddOnAmountText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.AppointmentAddonSum) + " * " + Vm.Quantity;
                                }
                                else
                                {
                                    ServiceAddOnAmountText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.AppointmentAddonSum);
                                }
                            }
                            else
                            {
                                ServiceAddOnAmountText.Visibility = ViewStates.Invisible;
                            }
                        }
                        else if (Vm.AppointmentAddonList != null && Vm.AppointmentAddonList.Count > 0)
                        {
                            // Unlike the recurring branch, this branch shows the amount even when
                            // the summed costs come to 0.
                            ServiceAddOnAmountText.Visibility = ViewStates.Visible;
                            foreach (var orderAddOn in Vm.AppointmentAddonList)
                            {
                                Vm.AppointmentAddonSum = Vm.AppointmentAddonSum + Convert.ToDecimal(orderAddOn.Cost);
                            }
                            if (Vm.Quantity > 1)
                            {
                                ServiceAddOnAmountText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.AppointmentAddonSum) + " * " + Vm.Quantity;
                            }
                            else
                            {
                                ServiceAddOnAmountText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.AppointmentAddonSum);
                            }
                        }
                        else
                        {
                            ServiceAddOnAmountText.Visibility = ViewStates.Invisible;
                        }
                        // When no deal is set, DiscountAmt keeps its previous value.
                        if (Vm.deal != null)
                        {
                            // A PERCENTAGE deal takes DiscountValue as a percentage of the service
                            // plus both add-on sums, for example (80 + 15 + 5) × 10 / 100 = 10; any
                            // other deal takes it as a fixed amount.
                            Vm.DiscountAmt = Vm.deal.DiscountType == "PERCENTAGE" ? ((Vm.ServiceAmount + Vm.AppointmentAddonSum + Vm.OrderAddonSum) * Convert.ToDecimal(Vm.deal.DiscountValue)) / 100 : Vm.deal.DiscountValue;
                        }
                        // Runs last so that it sees the rebuilt add-on sums and the recomputed
                        // discount.
                        UpdateTaxList();
                    }
                }
            }
            
        }
        /// <summary>
        /// Builds a dialog from the ErrorMessage layout, with the header "Alert" and the given
        /// message, and hides the loading overlay. The dialog is shown unless the activity is
        /// finishing, and its OK button dismisses it.
        /// </summary>
        public void ShowAlertDialog(string message)
        {
            Dialog loginDialog = new Dialog(this, Resource.Style.CustomDialog);
            loginDialog.SetContentView(Resource.Layout.ErrorMessage);
            TextView HeaderText = (TextView)loginDialog.FindViewById(Resource.Id.textViewHeader);
            HeaderText.Text = "Alert";
            TextView MessageText = (TextView)loginDialog.FindViewById(Resource.Id.textViewMessage);
            MessageText.Text = message;
            // This local hides the _loadingLayout field inside the method and is found by id in
            // the activity's own layout. The overlay is hidden before the dialog appears and again
            // when it is dismissed.
            RelativeLayout _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _loadingLayout.Visibility = ViewStates.Gone;
            // A value of -2 is WrapContent, for both width and height, so the dialog sizes to its
            // content.
            loginDialog.Window.SetLayout(-2, -2);
            // The dialog is shown only while the activity is not finishing, and any exception from
            // Show is discarded, leaving the dialog unshown.
            if (!this.IsFinishing)
            {
                try
                {
                    loginDialog.Show();
                }
                catch
                {
                }
            }
            // Dismissing through OK also hides the overlay again.
            Button ok = (Button)loginDialog.FindViewById(Resource.Id.buttonOk);
            ok.Click += delegate
            {
                loginDialog.Dismiss();
                _loadingLayout.Visibility = ViewStates.Gone;
            };
        }

        /// <summary>
        /// After the base class restores state, this starts the package's launch intent with
        /// ClearTop. Restoring this activity therefore leads to the app's launch activity being
        /// started, and if that activity is already in the task, the activities above it are
        /// cleared. This activity does not call Finish here.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            Intent i = BaseContext.PackageManager.GetLaunchIntentForPackage(BaseContext.PackageName);
            i.AddFlags(ActivityFlags.ClearTop);
            StartActivity(i);
        }
    }
}
