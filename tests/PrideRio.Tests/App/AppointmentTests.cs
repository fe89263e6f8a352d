/*
 * End-to-end tests of making and then handling an appointment in the app, driven against the
 * shared test server. Each test first calls Phone_WithServiceAndStaff with its own title, which
 * seeds a category, a service, a staff member and a Monday schedule through the Core data
 * services. It then works the app's screens by text commands on the returned device. Each
 * command's reply is the screen text, and the assertions match against it. The helpers
 * ChooseServiceStaffAndTime and BookAndOpen repeat the add-screen steps that most tests share, so
 * they must run while the add screen is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>A new appointment made on the add screen, then its details, payments and order.</summary>
    [Collection(ServerCollection.Name)]
    public class AppointmentTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Given once per test class by xUnit's class fixture. Its server state, including business
        /// settings, lives on across the tests of this class, so a test that changes a setting puts
        /// it back.
        /// </summary>
        readonly ServerFixture server;
        // A Monday one to two weeks ahead; the staff member works 9:00-11:00 on Mondays.
        static readonly DateTime Day = DateTime.Today.AddDays(7 + ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7);

        public AppointmentTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>Signed in, with a service and a staff member who gives it on Monday mornings (set up as the settings screens do).</summary>
        Android.App.Device Phone_WithServiceAndStaff(string title)
        {
            // Each test passes its own title, so its service, its staff member "Bo " + title and
            // its home-screen rows differ from those other tests leave on the same server. Each
            // Insert's Result[0] is taken as the stored row, and its Id is used by the later
            // inserts. The service lasts 30 minutes, costs 20 and has a capacity of 2, and the
            // later tests' totals and seat counts rest on those values. Worked example for Day: if
            // today is a Wednesday (3), (1 - 3 + 7) % 7 = 5, so Day is 12 days ahead. On a Monday
            // the sum is 7.
            var phone = Phone.SignedIn(server);
            var category = ServiceCategoryService.Insert(new Category { Name = "Hair" }).Result[0];
            var service = ServiceService.Insert(new Service { Title = title, DurationInMinutes = 30, Price = 20, Capacity = 2, Category = category }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Bo " + title }).Result[0];
            WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { "MONDAY" }, StartTime = Day.AddHours(9), EndTime = Day.AddHours(11) },
            });
            return phone;
        }

        /// <summary>On the add screen: the service, its staff member, Day and its second free time (9:15).</summary>
        static void ChooseServiceStaffAndTime(Android.App.Device phone, string title)
        {
            // The service list shows the title upper-cased in quotes, and the staff list shows "Bo
            // " + title with a trailing space. Each "tap" opens a picker whose reply Phone.Row
            // searches for the row to pick.
            phone.Run("pick listSelectService " + Phone.Row(phone.Run("tap selectServiceLayout"), "\"" + title.ToUpper() + "\""));
            phone.Run("pick StaffListView " + Phone.Row(phone.Run("tap selectStaffLayout"), "\"Bo " + title + " \""));
            phone.Run("tap selectDateText");
            phone.Run($"date {Day.Year} {Day.Month} {Day.Day}");
            phone.Run("tap selectTimeText");
            // Index 1 is the second offered time. Index 4 in the reschedule test gives 10:00, so
            // the slots start at 9:00 in steps of 15 minutes.
            phone.Run("pick availableTimeListView 1");
            phone.Run("tap selectTimeButton");
        }

        /// <summary>Books the unknown customer at 9:15 through the add screen and opens it from home.</summary>
        static string BookAndOpen(Android.App.Device phone, string title)
        {
            // The first tap of addAppointmentButton opens the add screen, and the second one
            // submits it and returns home, where the new row is found by its title.
            phone.Run("tap addAppointmentButton");
            ChooseServiceStaffAndTime(phone, title);
            phone.Run("tap unkownCustomerLayout");
            phone.Run("tap addAppointmentButton");
            return phone.Run("pick appointmentListView " + Phone.Row(phone.Screen(), title));
        }

        /// <summary>
        /// Checks the add screen's guards and its seat and coupon handling before a booking reaches
        /// home. Opening the time picker before a service and a staff member are chosen lists no
        /// times. After they are chosen, confirming the picker without a pick gives the "Select
        /// available time" message.
        /// </summary>
        [Fact]
        public void NewAppointment_NeedsServiceStaffAndTime_ThenShowsOnHome_WithTwoSeats()
        {
            var phone = Phone_WithServiceAndStaff("Fade");
            phone.Run("tap addAppointmentButton");
            phone.Run("tap selectTimeText");
            Assert.DoesNotContain("availableTimeListView", phone.Screen());
            ChooseServiceStaffAndTime(phone, "Fade");
            Assert.Contains("selectTimeText TextView \"09:15am\"", phone.Screen());
            phone.Run("tap selectTimeText");
            Assert.Contains("textViewMessage TextView \"Select available time\"", phone.Run("tap selectTimeButton"));
            phone.Run("tap buttonOk");
            phone.Run("tap selectTimeText");
            phone.Run("pick availableTimeListView 1");
            phone.Run("tap selectTimeButton");
            Assert.Contains("selectCustomerText TextView \"Unknown \"", phone.Run("tap unkownCustomerLayout"));
            // Both taps of addQuantityButton leave the quantity at 2, because the service's
            // capacity of 2 caps the seats.
            Assert.Contains("quantityText TextView \"2\"", phone.Run("tap addQuantityButton"));
            Assert.Contains("quantityText TextView \"2\"", phone.Run("tap addQuantityButton"));
            // A coupon of an amount off takes that amount, not that percentage of the 40.00.
            DealService.Insert(new Deal { Code = "FIVEOFF", Title = "Five off", Type = "DISCOUNT", DiscountType = "AMOUNT", DiscountValue = 5, IsEnabled = true, StartDateTime = DateTime.Today, ExpiresOn = new DateTime(2070, 1, 1), EndDateTime = new DateTime(2069, 12, 31, 23, 59, 0) });
            Assert.Contains("appliedDiscountAmountText TextView \"- $5.00\"", Phone.Do(phone, "type discountCodeEditText FIVEOFF", "tap discountApplyButton"));
            var home = phone.Run("tap addAppointmentButton");
            Assert.StartsWith("activity: HomeActivity", home);
            Assert.Contains("timeLabel TextView \"09:15 am\"", home);
            Assert.Contains("serviceNameLabel TextView \"Fade \"", home);
            // No lblMessage on the home screen means the booking was submitted without an error
            // dialog.
            Assert.DoesNotContain("lblMessage", home);
        }

        [Fact]
        public void NewAppointment_ForAnExistingCustomer_FoundBySearch()
        {
            var phone = Phone_WithServiceAndStaff("Curl");
            // The customer is stored straight through CustomerService, so only the search path of
            // the app is exercised. The search for "Nia" must list a row containing that name.
            CustomerService.Insert(new Customer { FirstName = "Nia", LastName = "Moss", UserName = "nia@mail.test" });
            phone.Run("tap addAppointmentButton");
            ChooseServiceStaffAndTime(phone, "Curl");
            phone.Run("tap existingCustomerLayout");
            phone.Run("type searchCustomerText Nia");
            var found = phone.Run("tap searchCustomerButton");
            Assert.Contains("selectCustomerText TextView \"Nia Moss \"", phone.Run("pick customerDetailListView " + Phone.Row(found, "Nia")));
            var home = phone.Run("tap addAppointmentButton");
            Assert.Contains("clientNameLabel TextView \"Nia Moss \"", home);
        }

        [Fact]
        public void NewAppointment_ForANewCustomer_AddedOnTheWay()
        {
            var phone = Phone_WithServiceAndStaff("Tint");
            phone.Run("tap addAppointmentButton");
            ChooseServiceStaffAndTime(phone, "Tint");
            // Saving the new customer returns to the add screen with that customer already
            // selected, and the booking then carries the name to home.
            Assert.StartsWith("activity: AddNewCustomer", phone.Run("tap newCustomerLayout"));
            phone.Run("type editTextFirstNameId Ada");
            phone.Run("type editTextLastNameId Lind");
            phone.Run("type editTextEmailId ada@mail.test");
            var back = phone.Run("tap buttonAddNewCustomerId");
            Assert.Contains("selectCustomerText TextView \"Ada Lind \"", back);
            Assert.Contains("clientNameLabel TextView \"Ada Lind \"", phone.Run("tap addAppointmentButton"));
        }

        [Fact]
        public void Payments_OfflineIsRecorded_RefundedAndDeleted_SquareIsNotInstalled_SoStaysUnpaid()
        {
            var phone = Phone_WithServiceAndStaff("Shave");
            // Sets the first payment gateway's "enable" setting to "true" and saves the option
            // before booking. Picking PaymentTypeSpinner 1 later depends on the payment types the
            // app then offers.
            var option = BusinessSettingService.GetBusinessSetting(server.DbPath).PaymentOption;
            option.PaymentGateWay[0].Setting.Single(s => s.Name == "enable").Value = "true";
            BusinessSettingService.UpdateSetting("PaymentOption", option);
            BookAndOpen(phone, "Shave");

            // ToPayEditText starts at the service price of 20.0 for one seat. Paying 15 leaves
            // 5.00 due, which the next check relies on.
            Assert.Contains("ToPayEditText EditText \"20.0\"", phone.Run("tap PayButton"));
            phone.Run("type ToPayEditText 15");
            var paid = phone.Run("tap paymentSaveButton");
            Assert.Contains("amountPaidText TextView \"$ 15.00\"", paid);
            Assert.Contains("modeText TextView \"Cash\"", paid);
            Assert.Contains("typeText TextView \"OFFLINE\"", paid);
            // 5.50 is less than the whole order but more than the 5.00 that remains.
            phone.Run("tap PayButton");
            phone.Run("type ToPayEditText 5.50");
            Assert.Contains("lblMessage TextView \"Paying amount is greater then order amount.\"", phone.Run("tap paymentSaveButton"));
            phone.Run("tap Message_btnOk");
            phone.Run("back");

            // The refund and the delete each need a confirming tap of yesButton. After the refund
            // its button shows REFUNDED and is disabled.
            phone.Run("tap refundButton");
            Assert.Contains("refundButton Button \"REFUNDED\" (disabled)", phone.Run("tap yesButton"));
            phone.Run("tap deleteButton");
            Assert.DoesNotContain("amountPaidText", phone.Run("tap yesButton"));

            // The refunded and the deleted payment no longer count: the whole cost is to pay again.
            Assert.Contains("ToPayEditText EditText \"20.0\"", phone.Run("tap PayButton"));
            // Saving with the second payment type on a device without Square Point of Sale stays
            // on PaymentDetailActivity. It shows the message and a market link, and nothing is
            // recorded as paid.
            phone.Run("pick PaymentTypeSpinner 1");
            var square = phone.Run("tap paymentSaveButton");
            Assert.StartsWith("activity: PaymentDetailActivity", square);
            Assert.Contains("lblMessage TextView \"Square Point of Sale is not installed\"", square);
            Assert.Contains("market://details?id=com.squareup", square);
            phone.Run("tap Message_btnOk");
            Assert.DoesNotContain("amountPaidText", phone.Run("tap back_button"));
        }

        /// <summary>
        /// Works through the details screen of one booking. The reminder setting and a stored
        /// arrival status both survive leaving the screen and opening the booking again from home.
        /// </summary>
        [Fact]
        public void Details_Reminder_ReviewRequest_ArrivalStatus_Reschedule_AndCancel()
        {
            var phone = Phone_WithServiceAndStaff("Wash");
            Assert.Contains("BookingStatusText TextView \"BOOKED\"", BookAndOpen(phone, "Wash"));
            Assert.Contains("reminder_button Button \"Reminder On\"", phone.Run("tap reminder_button"));
            Assert.StartsWith("activity: HomeActivity", phone.Run("back"));
            Assert.Contains("reminder_button Button \"Reminder On\"", phone.Run("pick appointmentListView " + Phone.Row(phone.Screen(), "Wash")));
            var asked = phone.Run("tap ReviewRequestButton");
            Assert.Contains("toast: Review request sent", asked);
            Assert.Contains("reminder_button Button \"Reminder On\"", asked);
            // No status yet: the picker says so, and its first status (Arrived) is stored like any other.
            Assert.Contains("listCustomText TextView \"None\"", asked);
            Assert.Contains("listCustomText TextView \"Arrived\"", phone.Run("pick StatusSpinner 1"));
            phone.Run("back");
            Assert.Contains("listCustomText TextView \"Arrived\"", phone.Run("pick appointmentListView " + Phone.Row(phone.Screen(), "Wash")));

            // Picking entry 4 of the status spinner opens ArrivalStatusListActivity instead of
            // storing a status, and going back shows the stored Arrived status.
            Assert.StartsWith("activity: ArrivalStatusListActivity", phone.Run("pick StatusSpinner 4"));
            Assert.Contains("listCustomText TextView \"Arrived\"", phone.Run("back"));

            Assert.Contains("selectedTime TextView \"09:15 AM\"", phone.Run("tap RescheduleButton"));
            // A failed fetch of the times says so and leaves both time rows to be tapped again.
            Assert.Contains("noInetText", Phone.Unreachable(phone, "tap selectedTime"));
            Assert.Contains("noInetText", Phone.Unreachable(phone, "tap button1", "tap selectedEndTime"));
            // Once the server is reachable again, both time rows open their pickers. Each picker
            // is closed with closeView without a choice.
            Phone.Do(phone, "tap button1", "tap selectedEndTime", "tap closeView");
            // The next day has no hours: its picker lists no time of the day before.
            Phone.Do(phone, "tap selectedTime", "tap closeView", "tap selectedDatelyt", $"date {Day.AddDays(1):yyyy M d}");
            Assert.DoesNotContain("09:15", phone.Run("tap selectedTime"));
            Phone.Do(phone, "tap closeView", "tap selectedDatelyt", $"date {Day.Year} {Day.Month} {Day.Day}");
            phone.Run("tap selectedTime");
            // Index 4 gives a start of 10:00, and the 30-minute service puts the end at 10:30. The
            // booking moves there and its status becomes RESCHEDULED.
            phone.Run("pick timeList 4");
            Assert.Contains("selectedEndTime TextView \"10:30 AM\"", phone.Run("tap closeView"));
            var moved = phone.Run("tap rescheduleAppointment");
            Assert.Contains("AppointmentTimeText TextView \"10:00 AM → 10:30 AM\"", moved);
            Assert.Contains("BookingStatusText TextView \"RESCHEDULED\"", moved);

            // Confirming the cancel returns home, and the booking stays listed with the CANCELLED
            // status.
            Assert.Contains("messageHeader TextView \"Cancel this appointment?\"", phone.Run("tap CancelButton"));
            Assert.StartsWith("activity: HomeActivity", phone.Run("tap yesButton"));
            Assert.Contains("BookingStatusText TextView \"CANCELLED\"", phone.Run("pick appointmentListView " + Phone.Row(phone.Screen(), "Wash")));
        }

        [Fact]
        public void GroupAppointment_TwoBookingsAtOneTime_OpenAsAGroup_ThenEachAppointment()
        {
            // The second booking uses the same service, staff member and 9:15 slot as the first.
            // The service's capacity of 2 admits both, and home then shows them as one group row
            // of two people.
            var phone = Phone_WithServiceAndStaff("Braid");
            phone.Run("tap addAppointmentButton");
            ChooseServiceStaffAndTime(phone, "Braid");
            phone.Run("tap addAppointmentButton");
            phone.Run("tap addAppointmentButton");
            ChooseServiceStaffAndTime(phone, "Braid");
            var home = phone.Run("tap addAppointmentButton");
            Assert.Contains("clientNameLabel TextView \"2 People Coming : [2] \"", home);

            var group = phone.Run("pick appointmentListView " + Phone.Row(home, "Braid"));
            Assert.StartsWith("activity: GroupAppointmentDetailsActivity", group);
            Assert.StartsWith("activity: AppointmentDetailsActivity", phone.Run("pick groupAppointmentlistView 1"));
            // Cancelling one appointment from inside the group returns to the group screen, which
            // still lists it with the Cancelled status.
            phone.Run("tap CancelButton");
            group = phone.Run("tap yesButton");
            Assert.StartsWith("activity: GroupAppointmentDetailsActivity", group);
            Assert.Contains("statusNameLabel TextView \"Cancelled\"", group);
        }

        [Fact]
        public void IntakeForm_MustBeFilledBeforeBooking_WhenTheBusinessAsksForIt_AndIsBookedWithTheChosenAddOn()
        {
            // The test signs in before reading the settings because the intake-form switch has to
            // be on before the phone is set up. The finally block switches it off again even if an
            // assertion fails, so the rest of the class books without the form.
            server.SignIn();
            var option = BusinessSettingService.GetBusinessSetting(server.DbPath).BookingOption;
            option.IsIntakeFormEnable = true;
            BusinessSettingService.UpdateSetting("BookingOption", option);
            try
            {
                // Defines two fields, a free-text "Allergies" field and a "Hair type" list with
                // Curly and Straight. Their answers are read back in this order at the end of the
                // test.
                CustomFormService.CRUD(new IntakeFormSubmit { Items = new List<CustomFormSubmit> { new CustomFormSubmit { Name = "Allergies", Type = "TEXT", ServiceIds = new List<int>(), Options = new List<string>() },
                    new CustomFormSubmit { Name = "Hair type", Type = "LIST", ServiceIds = new List<int> { 0 }, Options = new List<string> { "Curly", "Straight" } } } });
                var phone = Phone_WithServiceAndStaff("Perm");
                AddOnService.Insert(new AddOns { Title = "Hot towel", Type = "SingleChoiceDropDown", AttachOn = "Appointment", ServiceIds = new List<int> { 0 }, Items = new List<Item> { new Item { Title = "Small", Cost = 5 }, new Item { Title = "Large", Cost = 9 } } });
                phone.Run("tap addAppointmentButton");
                ChooseServiceStaffAndTime(phone, "Perm");
                phone.Run("tap firstTaxLayout");
                var addOns = phone.Run("tap serviceAdd_on_layout");
                // Finds the add-ons screen line that holds "Hot towel" and taps its first
                // space-separated token, which is the view path that the tap command takes.
                phone.Run("tap " + addOns.Split('\n').Single(l => l.Contains("\"Hot towel\"")).Trim().Split(' ')[0]);
                // Index 1 of the add-on's items picks Large, which costs 9. The total is then 20 +
                // 9 = $29.00.
                phone.Run("pick /0 1");
                Assert.Contains("grandTotalValue TextView \"$29.00\"", phone.Run("tap appointmentSubmit"));
                // With the form switched on, submitting the appointment does not book it at once.
                // The button asks for the custom form, and only after saving the form does a
                // second submit reach home.
                Assert.Contains("additionalInformationButton Button \"Additional Information (Fill custom form)\"", phone.Run("tap addAppointmentButton"));
                var form = phone.Run("tap additionalInformationButton");
                Assert.StartsWith("activity: CustomFormActivity", form);
                Assert.Contains("linearLayout/0 EditText \"(Allergies)\"", form);
                Assert.Contains("linearLayout/1/0 TextView \"(Hair type)\"", form);
                phone.Run("type linearLayout/0 Nuts");
                phone.Run("tap linearLayout/1/0");
                // Index 1 of the Hair type options is Straight, which appears as the second answer
                // in the stored booking.
                phone.Run("pick /0 1");
                Assert.Contains("additionalInformationButton Button \"Additional Information\"", phone.Run("tap savebutton"));
                Assert.Contains("serviceNameLabel TextView \"Perm \"", phone.Run("tap addAppointmentButton"));
                // Checks the booked data on the server itself. The appointment is the last row of
                // the first business's appointments table, and it must carry the chosen add-on
                // with its cost and both form answers in field order.
                var booked = server.Backend.Businesses[0].Tables["appointments"].Last();
                Assert.Equal("Hot towel Large 9.0", string.Join(" ", booked["AddOn"].Select(a => a["Title"] + " " + a["Value"] + " " + a["Cost"])));
                Assert.Equal("Nuts Straight", string.Join(" ", booked["CustomField"].Select(f => (string)f["Value"])));
            }
            finally
            {
                option.IsIntakeFormEnable = false;
                BusinessSettingService.UpdateSetting("BookingOption", option);
            }
        }

        [Fact]
        public void AddOns_OfTheService_AreOfferedForTheAppointment()
        {
            var phone = Phone_WithServiceAndStaff("Gloss");
            AddOnService.Insert(new AddOns { Title = "Scalp massage", Type = "SingleChoiceDropDown", AttachOn = "Appointment", ServiceIds = new List<int> { 0 }, Items = new List<Item> { new Item { Title = "Ten minutes", Cost = 5 } } });
            phone.Run("tap addAppointmentButton");
            ChooseServiceStaffAndTime(phone, "Gloss");
            phone.Run("tap firstTaxLayout");
            // Tapping firstTaxLayout first lets serviceAdd_on_layout open AddAppointmentAddOnList,
            // and that list offers the service's add-on.
            var addOns = phone.Run("tap serviceAdd_on_layout");
            Assert.StartsWith("activity: AddAppointmentAddOnList", addOns);
            Assert.Contains("TextView \"Scalp massage\"", addOns);
            // Nothing chosen: the total stays the service's.
            Assert.Contains("grandTotalValue TextView \"$20.00\"", phone.Run("tap appointmentSubmit"));
            Assert.Contains("serviceNameLabel TextView \"Gloss \"", phone.Run("tap addAppointmentButton"));
        }

        [Fact]
        public void Recurring_NextWeekToo_MakesAnOrderOfTwo_ShownInFull_OneCancelledThere()
        {
            var phone = Phone_WithServiceAndStaff("Dye");
            phone.Run("tap addAppointmentButton");
            ChooseServiceStaffAndTime(phone, "Dye");
            phone.Run("tap recurringButton");
            // The first confirmation of the recurring option must not crash. The weekly option
            // then lists the same 9:15 time on Day plus seven days.
            Assert.DoesNotContain("crash:", phone.Run("tap confirmationOKButton"));
            var weekly = phone.Run("tap firstWeekDayLayout");
            // The expected text is built with Day plus seven days in the "ddd dd, MMM yy" format,
            // so it matches on any run date.
            Assert.Contains("date_text TextView \"Mon 28, Dec 26 at 09:15AM\"".Replace("Mon 28, Dec 26", Day.AddDays(7).ToString("ddd dd, MMM yy")), weekly);
            // Two weekly appointments at 20 each give the $40.00 total.
            Assert.Contains("grandTotalValue TextView \"$40.00\"", phone.Run("tap confirmationOKButton"));
            phone.Run("tap addAppointmentButton");

            // The details screen's text and the full-order screen's text are joined into one
            // string. The order must list both weeks' dates in the "dddd, MMM dd, yyyy" format.
            var order = phone.Run("pick appointmentListView " + Phone.Row(phone.Screen(), "Dye")) + phone.Run("tap ShowFullOrderButton");
            Assert.Contains("activity: OrderListActivity", order);
            Assert.Contains("DateText TextView \"" + Day.ToString("dddd, MMM dd, yyyy") + "\"", order);
            Assert.Contains("DateText TextView \"" + Day.AddDays(7).ToString("dddd, MMM dd, yyyy") + "\"", order);
            // Cancelling one entry of the order leaves the other as BOOKING, so the cancel applies
            // per appointment and not to the whole order.
            phone.Run("tap cancelBtn#1");
            var cancelled = phone.Run("tap yesButton");
            Assert.Contains("bookingStatus TextView \"BOOKING\"", cancelled);
            Assert.Contains("bookingStatus TextView \"CANCELLED\"", cancelled);
        }
    }
}
