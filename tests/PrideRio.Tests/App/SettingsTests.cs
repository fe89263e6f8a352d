/*
 * Drives the business Settings and Marketing screens on a device and checks both what the screens
 * show and what the backend held by ServerFixture stored. Each test signs in, sends text commands
 * through Device.Run or Phone.Do, and asserts on the screen dump those calls return; the dump
 * starts with "activity: " and the current screen's name. Stored reads a value from the first
 * business's settings JSON, so a check can set the screen against the server copy, and Reopen
 * starts the app again on the same install to prove a value survived a restart. Tests that need
 * services, staff or appointments first insert them through the Core data services, with random
 * suffixes so their rows are told apart from rows other tests left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>The business settings screens (home menu > Settings) and the marketing deals, driven on the device.</summary>
    [Collection(ServerCollection.Name)]
    public class SettingsTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Built by xUnit and handed to the constructor; its Backend is what Stored and the table
        /// checks read, and its SignIn makes the Core service calls run as the admin.
        /// </summary>
        readonly ServerFixture server;

        public SettingsTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>The settings screen, and the setting its row opens.</summary>
        static Device Open(Device phone, string setting)
        {
            // Checking the landing screen first makes a navigation failure show up here, not as a
            // confusing miss on the setting's own screen.
            Assert.StartsWith("activity: SettingsActivity", phone.Run("tap settingsLinearLayout"));
            phone.Run("tap " + setting);
            // The same device comes back, so callers can chain Run and Do on it.
            return phone;
        }

        /// <summary>The app started again on the same install (signed in already), on a setting.</summary>
        static Device Reopen(string setting) => Open(Phone.Start(), setting);

        /// <summary>The number of the first list row on the screen that holds the text.</summary>
        static int Row(string screen, string text)
        {
            // Splitting on a newline and four spaces before "row " cuts only top-level rows;
            // deeper rows keep their extra indent and stay inside the row above. Skip(1) drops the
            // text before the first row, so with "activity: X\n    row a\n    row b" the list is
            // ["a", "b"] and a search for "b" returns 1.
            var rows = screen.Split("\n    row ").Skip(1).ToList();
            int row = rows.FindIndex(r => r.Contains(text));
            // FindIndex gives -1 when no row matches; the whole screen goes into the failure
            // message so the dump can be read from the test output.
            Assert.True(row >= 0, text + " is in no row of:\n" + screen);
            return row;
        }

        /// <summary>
        /// A fresh sign-in, then the setting's row opened from the settings screen.
        /// </summary>
        Device Settings(string setting) => Open(Phone.SignedIn(server), setting);

        /// <summary>
        /// Businesses[0] is taken as the signed-in business. Newtonsoft's string cast turns
        /// booleans and numbers into text, so checks compare "False" or "3", and a missing path
        /// gives null.
        /// </summary>
        string Stored(string path) => (string)server.Backend.Businesses[0].Settings.SelectToken(path);

        [Fact]
        public void BookingPolicies_SaveEachText_KeepTheOthers_AndShowAfterRestart()
        {
            var phone = Phone.SignedIn(server);
            // The detour through booking rules and back checks that the left-side button returns
            // to the settings screen before the policy screen is used.
            phone.Run("tap settingsLinearLayout");
            Assert.StartsWith("activity: BookingRulesActivity", phone.Run("tap AccessRulesLayout"));
            Assert.StartsWith("activity: SettingsActivity", phone.Run("tap LeftSideButtonLayout"));

            phone.Run("tap BookingPolicyLayout");
            // Each policy text is saved through its own dialog, and the dialog is closed before
            // the next one is opened.
            Phone.Do(phone, "tap TermsAndConditionsLayout", "type DetailText Pay at the desk.", "tap ServiceSaveButton", "tap DialogCloseButton");
            Phone.Do(phone, "tap CancellationPolicyLayout", "type DetailText Cancel a day ahead.", "tap ServiceSaveButton", "tap DialogCloseButton");
            // Reading the first text after the second was saved shows that saving one policy does
            // not overwrite the other.
            Assert.Contains("DetailText EditText \"Pay at the desk.\"", phone.Run("tap TermsAndConditionsLayout"));

            // After a restart the cancellation text can only come from what was saved, not from
            // screen state.
            phone = Reopen("BookingPolicyLayout");
            Assert.Contains("DetailText EditText \"Cancel a day ahead.\"", phone.Run("tap CancellationPolicyLayout"));
        }

        [Fact]
        public void BookingRestriction_DomainInternationalTimezoneAndLimit_Persist()
        {
            var phone = Settings("BookingRestictionLayout");
            // The domain is typed and then added as a sales channel before the switches are
            // touched.
            Phone.Do(phone, "type InnerDomainText riostudio.test", "tap BookingRestrictionAddSalesChannelButtonId");
            // This tap turns international clients off, which Stored reads back as "False" below.
            phone.Run("tap BookingInternationalClientSwitchId");
            phone.Run("tap BookingRestrictionClientTimezoneCheckBoxId");
            // The limit is switched on with a custom count: frequency row 1 and weekday row 2 are
            // what the later checks read back as WEEKLY and TUESDAY, with 3 bookings.
            var saved = Phone.Do(phone, "tap BookingLimitSwitchId", "tap radioBtnCustom", "pick FrequencyListId 1", "type NoOfBookingEditText 3", "pick WeeklyListId 2", "tap WorkingHourSaveButtonId");
            // Saving the limit leaves the timezone box as the last change set it.
            Assert.Contains("BookingRestrictionClientTimezoneCheckBoxId CheckBox [x]", saved);

            // Leaving the screen and opening it again makes it reload every value that the checks
            // below compare.
            var shown = Phone.Do(phone, "tap BookingRestrictionBackButtonId", "tap BookingRestictionLayout");
            Assert.Equal("WEEKLY", Stored("BookingLimit.Type"));
            Assert.Equal("False", Stored("BookingAccess.IsInternationalClientAllowed"));
            Assert.Contains("StaffDomainNameTextid TextView \"riostudio.test\"", shown);
            Assert.Contains("BookingInternationalClientSwitchId Switch [ ]", shown);
            Assert.Contains("BookingRestrictionClientTimezoneCheckBoxId CheckBox [x]", shown);
            Assert.Contains("radioBtnCustom RadioButton [x]", shown);
            Assert.Contains("NoOfBookingEditText EditText \"3\"", shown);
            Assert.Contains("textView1 TextView \"WEEKLY\"", shown);
            Assert.Contains("textView1 TextView \"TUESDAY\"", shown);

            // A cleared count keeps the saved one.
            Assert.StartsWith("activity: BookingRestrictionActivity", Phone.Do(phone, "type NoOfBookingEditText", "tap WorkingHourSaveButtonId"));
            // The stored count is still 3 after the cleared box was saved.
            Assert.Equal("3", Stored("BookingLimit.BookingAllowed"));
        }

        [Fact]
        public void AdvanceBookingOptions_TogglesPersist_AndAnEmptyUnitNameIsNotSent()
        {
            var phone = Settings("AdvanceBookingLayout");
            // The customer box and both switches are toggled once each, and the restart below
            // shows their new states were kept.
            phone.Run("tap CustomerCheckBox");
            phone.Run("tap BackToBackBookingSwitch");
            // The quantity switch is turned on, the unit name box is cleared, saved, and the
            // switch is turned off again.
            Phone.Do(phone, "tap QuantityBookingSwitch", "type QuantityTextLayout", "tap QuantityBookingSaveButton", "tap QuantityBookingSwitch");
            // The singular unit name stays "Seat" because the empty name was not sent.
            Assert.Equal("Seat", Stored("QuantityAlias.singular"));

            // Screen returns the current dump without doing anything on the device.
            var shown = Reopen("AdvanceBookingLayout").Screen();
            Assert.Contains("CustomerCheckBox CheckBox [x]", shown);
            Assert.Contains("BackToBackBookingSwitch Switch [ ]", shown);
            Assert.Contains("QuantityBookingSwitch Switch [ ]", shown);
        }

        [Fact]
        public void LeadAndCancellation_EachValueIsSentAsItChanges_AnEmptyBoxAsZero()
        {
            var phone = Settings("LeadCancelationLayout");
            // The number and the day unit for the booking notice are set one after the other, with
            // no save button.
            Phone.Do(phone, "type NoticePeriodForBookingText 2", "tap NoticePeriodForBookingDayButton");
            // Typing 5 and then clearing the box leaves an empty cancelling notice, which the
            // restart shows as "0".
            Phone.Do(phone, "type NoticePeriodForCancellingText 5", "type NoticePeriodForCancellingText");
            Phone.Do(phone, "type NoticePeriodForReschedulingText 4", "type AdvanceAppointmentBookedText 30", "tap backButton");
            // Going back and opening the screen again shows the booking notice without a restart.
            Assert.Contains("NoticePeriodForBookingText EditText \"2\"", phone.Run("tap LeadCancelationLayout"));

            var shown = Reopen("LeadCancelationLayout").Screen();
            Assert.Contains("NoticePeriodForBookingText EditText \"2\"", shown);
            Assert.Contains("NoticePeriodForCancellingText EditText \"0\"", shown);
            Assert.Contains("NoticePeriodForReschedulingText EditText \"4\"", shown);
            Assert.Contains("AdvanceAppointmentBookedText EditText \"30\"", shown);
            Assert.Equal("DAY", Stored("NoticePeriodForBooking.Format"));
            // The admin time slot reads "15" after the four boxes were edited.
            Assert.Equal("15", Stored("AdminTimeSlot"));
        }

        [Fact]
        public void PaymentRules_FixedFee_RefusesText_KeepsANumber_AndOpensTheTaxes()
        {
            var phone = Settings("PaymentRulesLayout");
            // The payment switch starts off on the seeded business.
            Assert.Contains("phone_blocked_switchButton Switch [ ]", phone.Screen());
            // Text in the fee box is refused when the save button is tapped, not while typing.
            Phone.Do(phone, "tap phone_blocked_switchButton", "tap paymentruleBookingFeeRadioButton", "type paymentruleBookingFeeEditText ten");
            Assert.Contains("lblMessage TextView \"Please enter a valid number.\"", phone.Run("tap paymentSaveButton"));
            // Message_btnOk closes the alert; a valid number is then saved and the screen left.
            Phone.Do(phone, "tap Message_btnOk", "type paymentruleBookingFeeEditText 15", "tap paymentSaveButton", "tap back");

            var shown = phone.Run("tap PaymentRulesLayout");
            Assert.Equal("FIXED", Stored("PaymentOption.ChargeType"));
            Assert.Contains("phone_blocked_switchButton Switch [x]", shown);
            Assert.Contains("paymentruleServiceFullAmountRadioButton RadioButton [ ]", shown);
            Assert.Contains("paymentruleBookingFeeRadioButton RadioButton [x]", shown);
            Assert.Contains("paymentruleBookingFeeEditText EditText \"15\"", shown);
            // A second save on the reopened screen replaces the stored fee, 15 becoming 30.
            Phone.Do(phone, "type paymentruleBookingFeeEditText 30", "tap paymentSaveButton");
            Assert.Equal("30", Stored("PaymentOption.ChargeValue"));
            // This layout at the bottom of the payment screen opens the taxes list.
            Assert.StartsWith("activity: TaxesListActivtiy", phone.Run("tap bottomVodafrelLayout"));
            phone.Run("back");
            // Turning the payment switch off is sent at once, without the save button, and sets
            // the charge type to NONE.
            Phone.Do(phone, "tap phone_blocked_switchButton");
            Assert.Equal("NONE", Stored("PaymentOption.ChargeType"));
        }

        [Fact]
        public void Taxes_AddNeedsAName_ThenListsSearchesAndDeletes()
        {
            // Six hex digits from a new GUID keep the tax name unique, so search and delete below
            // find only this test's row.
            var name = "VAT" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var phone = Settings("TaxesLayout");
            phone.Run("tap button_bottomfloatingbutton");
            // Saving with no name gives an alert, and no tax is added.
            Assert.Contains("lblMessage TextView \"Enter Tax Name\"", phone.Run("tap button_save"));
            var list = Phone.Do(phone, "tap Message_btnOk", "type textview_taxname " + name, "type textview_taxamount 7.5", "tap button_save");
            Assert.StartsWith("activity: TaxesListActivtiy", list);
            Assert.Contains("txt_taxname TextView \"" + name + "\"", list);
            // The list shows the rate as typed, with a percent sign added.
            Assert.Contains("txt_taxvalue TextView \"7.5%\"", list);
            // A search that matches nothing hides the new tax.
            Assert.DoesNotContain("\"" + name + "\"", phone.Run("type textview_search zzz"));

            phone = Reopen("TaxesLayout");
            // After a restart the tax is found by search, so it came from the server.
            Assert.Contains("\"" + name + "\"", phone.Run("type textview_search " + name));
            Phone.Do(phone, "tap btn_delete", "tap btn_yes");
            // One more restart confirms the delete held on the server and not only in the list.
            Assert.DoesNotContain("\"" + name + "\"", Reopen("TaxesLayout").Screen());
        }

        [Fact]
        public void Localization_ShowsTheBusinessSettings_AndItsPickersListAndSearch()
        {
            var phone = Settings("LocalizationLayout");
            var shown = phone.Screen();
            // These four values are the seeded business's localization settings.
            Assert.Contains("TimezoneText TextView \"(UTC-08:00) Pacific Time\"", shown);
            Assert.Contains("CurrencyFormat TextView \"USD\"", shown);
            Assert.Contains("LanguageText TextView \"en-US\"", shown);
            Assert.Contains("TimeFormat TextView \"12:00\"", shown);

            // The timezone picker shows its value in its own form, lower-cased prefix and a
            // trailing space included.
            Assert.Contains("txtSelectTimezoneValue AutofitTextView \"(utc-08:00) Pacific Time \"", phone.Run("tap TimezoneText"));
            // Picking a timezone row returns to the localization screen.
            Assert.StartsWith("activity: LocalizationActivity", phone.Run("pick timeZoneList 0"));
            phone.Run("tap CurrencySymbol");
            // With no matching currency the dump has no "row 0", meaning the list is empty.
            Assert.DoesNotContain("row 0", phone.Run("type search zzz"));
            Assert.Contains("serviceText TextView \"Us Dollar  ($)\"", phone.Run("type search dollar"));
            Assert.StartsWith("activity: LocalizationActivity", phone.Run("pick CurrencyListView 0"));
            // The language picker opens on the current language, shown with a trailing space.
            Assert.Contains("langText AutofitTextView \"English \"", phone.Run("tap LanguageText"));
        }

        [Fact]
        public void PostalCodes_AddNeedsACode_AndAnEditUpdatesTheCode()
        {
            // Random.Next's upper bound is exclusive, so the code has five digits, 10000 to 99998.
            var code = new Random().Next(10000, 99999).ToString();
            var phone = Settings("PostalcodeLayout");
            // addButton on the list and AddButton on the form are two controls whose ids differ
            // only in case.
            phone.Run("tap addButton");
            // Adding without a code gives an alert.
            Assert.Contains("lblMessage TextView \"Enter Postal Code\"", phone.Run("tap AddButton"));
            Phone.Do(phone, "tap Message_btnOk", "type PostalCode " + code, "type PostalArea Downtown");
            Assert.Contains("Message TextView \"Success\"", phone.Run("tap AddButton"));
            // Button1 closes the success dialog and EventsBack returns to the list, which is then
            // searched by the new code.
            var list = Phone.Do(phone, "tap Button1", "tap EventsBack", "type searchText " + code);
            // The list shows the code, " - " and the area upper-cased.
            Assert.Contains("CodeText TextView \"" + code + " - DOWNTOWN\"", list);
            Assert.Contains("postal_code_selection_active_tv TextView \"Active\"", list);

            // Row 0 of the filtered list is the new code; picking it opens the form to edit, and
            // AddButton saves the change.
            Phone.Do(phone, "pick postalCodeList 0", "type PostalArea Uptown", "tap AddButton");
            list = Reopen("PostalcodeLayout").Run("type searchText " + code);
            Assert.Contains("CodeText TextView \"" + code + " - UPTOWN\"", list);
            // The edit replaced the area rather than adding a second entry for the code.
            Assert.DoesNotContain("DOWNTOWN", list);
        }

        [Fact]
        public void ArrivalStatuses_FromAnAppointment_AddAndDeleteACustomStatus()
        {
            // Sign in first so the Core service calls below run as the admin.
            server.SignIn();
            var n = Guid.NewGuid().ToString("N").Substring(0, 6);
            // Result[0] is the record the insert returns, used for its Id.
            var service = ServiceService.Insert(new Service { Title = "Trim" + n, DurationInMinutes = 30, Price = 20, Capacity = 1 }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Al" + n }).Result[0];
            var week = new List<string> { "SUNDAY", "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY" };
            // The staff member works from 6 to 8 every day of the week, so a 7 o'clock appointment
            // today falls within their hours.
            Assert.True(WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = week, StartTime = DateTime.Today.AddHours(6), EndTime = DateTime.Today.AddHours(8) },
            }).Single().IsSuccess);
            // Thirty minutes from 7, matching the service's duration.
            var start = DateTime.Today.AddHours(7);
            Assert.True(OrderService.Insert(new SubmitOrder
            {
                CustomerId = 1,
                AddOn = new List<OrderAddOn>(),
                CustomField = new List<CustomField>(),
                DiscountCode = "",
                Appointments = new List<SubmitAppointment> { new SubmitAppointment { ServiceId = service.Id, StaffId = staff.Id, StartTime = start, EndTime = start.AddMinutes(30), Quantity = 1, AddOn = new List<OrderAddOn>() } },
            }).IsSuccess);

            var phone = Phone.SignedIn(server);
            // The appointment row is found by the unique service title, since other tests may have
            // left appointments today.
            phone.Run("pick appointmentListView " + Row(phone.Screen(), "Trim" + n));
            // The spinner's last row, after "None" (no status yet) and the business's statuses, manages them.
            int manage = server.Backend.Businesses[0].Tables["appointmentstatus"].Count;
            // With "None" at row 0 and the statuses at rows 1 to manage, row manage + 1 is the
            // last one; with 3 statuses that is row 4.
            Assert.StartsWith("activity: ArrivalStatusListActivity", phone.Run("pick StatusSpinner " + (manage + 1)));
            Assert.Contains("txtLookupItemName TextView \"No Show\"", phone.Screen());

            // Confirming the add dialog with nothing typed creates no status, so the table count
            // stays as it was.
            Phone.Do(phone, "tap AddButton", "tap btn_yes");
            Assert.Equal(manage, server.Backend.Businesses[0].Tables["appointmentstatus"].Count);
            var list = Phone.Do(phone, "tap AddButton", "type txt_dialog Running late " + n, "tap btn_yes");
            Assert.Contains("txtLookupItemName TextView \"Running late " + n + "\"", list);

            // Without the server the status stays, with an alert.
            var kept = Phone.Unreachable(phone, "type searchText late " + n, "tap btnDeleteLookupList");
            Assert.Contains("txtLookupItemName TextView \"Running late " + n + "\"", kept);
            Assert.Contains("lblMessage", kept);
            phone.Run("tap Message_btnOk");
            // Once the server is reachable again, the same search and delete remove the status
            // from the list and from the table.
            list = Phone.Do(phone, "type searchText late " + n, "tap btnDeleteLookupList");
            Assert.DoesNotContain("Running late " + n, list);
            Assert.DoesNotContain(server.Backend.Businesses[0].Tables["appointmentstatus"], s => (string)s["Status"] == "Running late " + n);
        }

        [Fact]
        public void Discounts_AreAddedListedByType_PreviewLimitsDisablesAndDeletes()
        {
            server.SignIn();
            var n = Guid.NewGuid().ToString("N").Substring(0, 6);
            var code = "SAVE" + n;
            // Two services and one staff member for the coupon to apply to; their inserts are not
            // checked here.
            ServiceService.Insert(new Service { Title = "Cut" + n, DurationInMinutes = 30, Price = 20, Capacity = 1 });
            ServiceService.Insert(new Service { Title = "Dye" + n, DurationInMinutes = 60, Price = 50, Capacity = 1 });
            StaffService.Insert(new Staff { Name = "Lu" + n });

            var phone = Phone.SignedIn(server);
            // Marketing, then discount coupons, then the add form, which is filled in before the
            // service picker is opened.
            var services = Phone.Do(phone, "tap marketingLinearLayout", "tap DiscountCouponsLayout", "tap AddButton", "type CouponTypeText " + code, "type DiscountValueText 15", "type DiscountTitleText Fifteen off", "tap ForServiceText");
            // Both services are picked by their rows in the picker dump returned by the last step.
            Phone.Do(phone, "pick ServiceListView " + Row(services, "Cut" + n), "pick ServiceListView " + Row(services, "Dye" + n), "tap DoneButton");
            var staff = phone.Run("tap ByStaffText");
            var form = Phone.Do(phone, "pick staffListView " + Row(staff, "Lu" + n), "tap DoneButton", "pick WeekDayLayout 1");
            // The summary's line breaks appear in the dump as a literal backslash-n, so the C#
            // text escapes the backslash.
            Assert.Contains("• Fifteen off.\\n• Applies to Cut" + n + ", Dye" + n + " Lu" + n + " .\\n• Works on MONDAY from", form);
            var list = phone.Run("tap SaveButton");
            // Single fails the test unless exactly one deal has this code.
            var saved = server.Backend.Businesses[0].Tables["deals"].Single(d => (string)d["Code"] == code);
            // The type control was not tapped, so the discount is a percentage; two services and
            // Monday come from the picks above.
            Assert.Equal(("DISCOUNT", "PERCENTAGE", 15m, 2, "MONDAY"), ((string)saved["Type"], (string)saved["DiscountType"], (decimal)saved["DiscountValue"], saved["AppliesOnService"].Count(), (string)saved["BYDAY"][0]));

            var preview = phone.Run("pick DiscountListView " + Row(list, code));
            Assert.Contains("txt_discount TextView \"15.0%\"", preview);
            Assert.Contains("txt_address TextView \"Applies to Cut" + n + ",Dye" + n + "\"", preview);
            // Saving an empty booking limit means any number of bookings.
            Assert.Contains("Applicable for any number of bookings.", Phone.Do(phone, "tap btn_editbookinglimit", "type txt_dialog", "tap btn_yes"));
            // A limit of 5 changes the preview text to the first 5 bookings.
            Assert.Contains("Applicable for first 5 bookings.", Phone.Do(phone, "tap btn_editbookinglimit", "type txt_dialog 5", "tap btn_yes"));
            // The coupon is disabled and the preview closed.
            Phone.Do(phone, "tap btn_disable", "tap btn_yes", "tap btn_close");

            // An amount off, in the business's currency; offers are listed apart.
            list = Phone.Do(phone, "tap AddButton", "type CouponTypeText OFF" + n, "type DiscountValueText 10", "tap DiscountType", "tap SaveButton");
            // The amount is shown with the seeded business's dollar sign.
            Assert.Contains("txt_discount TextView \"$10.0\"", phone.Run("pick DiscountListView " + Row(list, "OFF" + n)));
            // The offers list does not show coupons.
            Assert.DoesNotContain(code, Phone.Do(phone, "tap btn_close", "back", "tap OfferLayout"));
            phone.Run("back");

            preview = phone.Run("pick DiscountListView " + Row(phone.Run("tap DiscountCouponsLayout"), code));
            // The earlier disable was kept, so the preview offers to enable it, and the booking
            // limit of 5 is still there.
            Assert.Contains("txt_disable TextView \"Enable\"", preview);
            Assert.Contains("Applicable for first 5 bookings.", preview);
            Assert.Contains("txt_dialog TextView \"Delete Coupon?\"", phone.Run("tap btn_delete"));
            list = phone.Run("tap btn_yes");
            // Confirming the delete returns to the coupon list, which no longer has the code.
            Assert.StartsWith("activity: DiscountActivity", list);
            Assert.DoesNotContain(code, list);
        }
    }
}
