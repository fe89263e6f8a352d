/*
 * Drives the app's customer screens through a device that takes text commands and returns the
 * screen as text, then checks that text and the rows kept in the server fixture's backend. Each
 * test signs in, opens the customer list and adds a customer whose last name carries a random
 * suffix, so later searches by that name find only that customer even though every test shares one
 * backend. Add and Open bundle the command sequences the tests repeat, and BackToList returns the
 * device so calls can be chained. Row and IdOf read and write the first business's tables
 * directly, which lets a test plant data the screens must then show. Commands only work in order:
 * a field can be typed into only once its screen is showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>
    /// Belonging to the named collection keeps these tests from running in parallel with the other
    /// classes in that collection, since they change the same backend.
    /// </summary>
    [Collection(ServerCollection.Name)]
    public class CustomerTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// xUnit passes one fixture instance to every test in this class.
        /// </summary>
        readonly ServerFixture server;

        public CustomerTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// The GUID's "N" format is 32 hex digits with no hyphens, and the first six are appended,
        /// so "Stone" becomes something like "Stone3fa91c".
        /// </summary>
        static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>A row the server holds for what is done outside these screens (payments, reviews, gift certificates bought online).</summary>
        void Row(string table, JObject row)
        {
            // Rows always go into the first business, the same one IdOf and the tests read from.
            var business = server.Backend.Businesses[0];
            // The post-increment gives the row the counter's current value and moves the counter
            // on, so the next id drawn from it differs.
            row["Id"] = server.Backend.NextId++;
            // A table seen for the first time gets an empty list, which is also stored in the
            // dictionary before the row is added.
            if (!business.Tables.TryGetValue(table, out var rows))
            {
                business.Tables[table] = rows = new List<JObject>();
            }
            rows.Add(row);
        }

        /// <summary>
        /// First throws if no customer has this last name; the unique suffix keeps it from matching
        /// an older customer by mistake.
        /// </summary>
        int IdOf(string last) => (int)server.Backend.Businesses[0].Tables["customers"].First(c => (string)c["LastName"] == last)["Id"];

        /// <summary>Adds a customer through the customer list's add screen and goes back to the list.</summary>
        static string Add(Android.App.Device phone, string first, string last)
        {
            // The steps run in screen order: open the add screen, fill the fields, save, dismiss
            // the confirmation dialog, then close the add screen. The last step's text is
            // returned, which is the list screen.
            phone.Run("tap addTextView");
            phone.Run("type editTextFirstNameId " + first);
            phone.Run("type editTextLastNameId " + last);
            // The edit test later expects this street at the start of the detail screen's address
            // line.
            phone.Run("type editTextAddressId 12 Harbor Rd");
            phone.Run("tap buttonAddNewCustomerId");
            phone.Run("tap alertDialogOk");
            return phone.Run("tap buttonCrossId");
        }

        /// <summary>Opens the detail screen of the customer found by a search of the customer list.</summary>
        static string Open(Android.App.Device phone, string last)
        {
            // This taps the usernameText row after the search, so the search has to narrow the
            // list to this one customer.
            phone.Run("type searchCustomerText " + last);
            phone.Run("tap searchCustomerButton");
            return phone.Run("tap usernameText");
        }

        [Fact]
        public void AddCustomer_PicksCountryStateCity_EmptyNameRefused_UnknownCountryListsNone()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap customersLinearLayout");
            phone.Run("tap addTextView");
            // Saving before any name is typed shows a message, and its OK button must be tapped
            // before the form can be used again.
            Assert.Contains("lblMessage TextView \"Please enter customer name.\"", phone.Run("tap buttonAddNewCustomerId"));
            phone.Run("tap Message_btnOk");

            var last = Unique("Stone");
            phone.Run("type editTextFirstNameId Maya");
            phone.Run("type editTextLastNameId " + last);
            phone.Run("type editTextEmailId " + last + "@example.test");
            // Until a search is typed, the country list shows United States, with a trailing space
            // on the row text.
            Assert.Contains("txtCountryValue TextView \"United States \"", phone.Run("tap textViewSelectCountryId"));
            // "can" matches no row, so no txtCountryValue appears. The tap on the next line brings
            // the United States row back.
            Assert.DoesNotContain("txtCountryValue", phone.Run("type searchCountryEditText can"));
            Assert.Contains("txtCountryValue TextView \"United States \"", phone.Run("tap customerstyleSearchAContact"));
            // Picking row 0 fills the form field with the name, without the trailing space the
            // list row has.
            Assert.Contains("textViewSelectCountryId TextView \"United States\"", phone.Run("pick selectCountryListView 0"));
            Assert.Contains("txtStateValue TextView \"California \"", phone.Run("tap textViewSelectState"));
            phone.Run("pick stateListView 0");
            Assert.Contains("txtCityValue TextView \"San Diego \"", phone.Run("tap textViewSelectCityId"));
            Assert.Contains("textViewSelectCityId TextView \"San Diego\"", phone.Run("pick cityList 0"));
            Assert.Contains("alertDialogErrorTextId TextView \"Customer saved successfully.\"", phone.Run("tap buttonAddNewCustomerId"));
            phone.Run("tap alertDialogOk");
            // The next customer, given only a first name, takes nothing of the one saved before.
            phone.Run("type editTextFirstNameId Noa" + last);
            phone.Run("tap buttonAddNewCustomerId");
            phone.Run("tap alertDialogOk");
            // Single fails if no row, or more than one row, has this first name. The unique suffix
            // keeps the match to one.
            var next = server.Backend.Businesses[0].Tables["customers"].Single(c => (string)c["FirstName"] == "Noa" + last);
            // The row's JSON is given as the failure message so a failing run shows what was
            // saved.
            Assert.True(string.IsNullOrEmpty((string)next["LastName"]) && string.IsNullOrEmpty((string)next["UserName"]), next.ToString());

            var list = phone.Run("tap buttonCrossId");
            // Closing the add screen goes back to the customer list, where the first customer
            // appears by full name.
            Assert.StartsWith("activity: SelectExistingCustomerActivity", list);
            Assert.Contains("usernameText TextView \"Maya " + last + " \"", list);
        }

        [Fact]
        public void CustomerList_SearchFindsByName_AndAnUnmatchedSearchSaysNoResult()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap customersLinearLayout");
            var last = Unique("Quill");
            Add(phone, "Ann", last);

            // The search text is lowercased, yet the customer is still found, so the search does
            // not depend on letter case.
            phone.Run("type searchCustomerText " + last.ToLower());
            var found = phone.Run("tap searchCustomerButton");
            // Splitting on "usernameText " and skipping the text before the first match leaves one
            // piece per row. For example, two rows produce three pieces, two remain after Skip,
            // and Single fails.
            Assert.Single(found.Split("usernameText ").Skip(1));
            Assert.Contains("usernameText TextView \"Ann " + last + " \"", found);

            phone.Run("type searchCustomerText nobody" + last);
            Assert.Contains("lblMessage TextView \"No Result Found\"", phone.Run("tap searchCustomerButton"));
        }

        [Fact]
        public void PickingACustomerForABooking_KeepsItInRecentSearches()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap customersLinearLayout");
            var last = Unique("Reed");
            Add(phone, "Ida", last);
            // backButton leaves the customer list for the screen that has addAppointmentButton.
            phone.Run("tap backButton");

            phone.Run("tap addAppointmentButton");
            phone.Run("tap existingCustomerLayout");
            phone.Run("type searchCustomerText " + last);
            phone.Run("tap searchCustomerButton");
            // A search that finds nothing leaves the shown rows, and a tap still picks the row shown.
            phone.Run("type searchCustomerText nobody" + last);
            Assert.Contains("lblMessage TextView \"No Result Found\"", phone.Run("tap searchCustomerButton"));
            phone.Run("tap Message_btnOk");
            // The row left from the first search is still listed, so picking row 0 selects this
            // customer for the booking.
            Assert.Contains("selectCustomerText TextView \"Ida " + last + " \"", phone.Run("pick customerDetailListView 0"));

            // When the picker is opened again, it shows a Recent Searches section that lists the
            // customer just picked. Picking that row selects the customer again.
            var search = phone.Run("tap existingCustomerLayout");
            Assert.Contains(" TextView \"Recent Searches\"", search);
            Assert.Contains("customerLabel TextView \"Ida " + last + " \"", search);
            Assert.Contains("selectCustomerText TextView \"Ida " + last + " \"", phone.Run("pick customerListView 0"));
        }

        [Fact]
        public void EditCustomer_UpdatesTheDetailScreen_AndEmptyNamesAreRefused()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap customersLinearLayout");
            var last = Unique("Lark");
            Add(phone, "Eve", last);
            var detail = Open(phone, last);
            Assert.StartsWith("activity: CustomerDetailActivity", detail);
            Assert.Contains("CustomerInfoAddress TextView \"12 Harbor Rd San Diego California United States\"", detail);
            // Only the start of the text is matched, with no closing quote, so anything after
            // today's date in "dd MMM yyyy" form is allowed.
            Assert.Contains("CustomerInfoRegistered TextView \"" + DateTime.Today.ToString("dd MMM yyyy"), detail);

            var edit = phone.Run("tap EditButton");
            Assert.Contains("BackText TextView \"Edit Customer\"", edit);
            Assert.Contains("editTextLastNameId EditText \"" + last + "\"", edit);
            // Typing with no text empties the field, so both name fields are blank when save is
            // tapped.
            phone.Run("type editTextFirstNameId");
            phone.Run("type editTextLastNameId");
            Assert.Contains("lblMessage TextView \"Please enter customer name.\"", phone.Run("tap buttonAddNewCustomerId"));
            phone.Run("tap Message_btnOk");

            phone.Run("type editTextFirstNameId Eva");
            phone.Run("type editTextLastNameId " + last);
            phone.Run("type editTextHomePhoneText 6195550111");
            detail = phone.Run("tap buttonAddNewCustomerId");
            Assert.StartsWith("activity: CustomerDetailActivity", detail);
            Assert.Contains("HeaderCustomerText TextView \"Eva " + last + " \"", detail);
            // The detail screen shows the home phone after a leading comma and space, with an
            // "(H)" suffix.
            Assert.Contains("CustomerInfoPhoneNumber TextView \", 6195550111(H)\"", detail);
            // BackToList returns the device so it can feed straight into Open, and the reopened
            // detail screen names who created the customer.
            Assert.Contains("Created By Admin", Open(BackToList(phone), last));

            // An update keeps the customer's own city and time zone, set elsewhere.
            var row = server.Backend.Businesses[0].Tables["customers"].Single(c => (string)c["LastName"] == last);
            // The backend row is changed directly, and the edit screen is then saved unchanged.
            // The check below shows the save keeps these values.
            row["Address"]["City"] = new JObject { ["Id"] = 2, ["Name"] = "Fresno", ["StateId"] = 1 };
            row["Timezone"] = new JObject { ["Id"] = 2, ["Description"] = "(UTC-05:00) Eastern Time" };
            phone.Run("tap CancelButton");
            Open(phone, last);
            Phone.Do(phone, "tap EditButton", "tap buttonAddNewCustomerId");
            // The tuple compares the city name and the time zone id in one assertion.
            Assert.Equal(("Fresno", 2), ((string)row["Address"]["City"]["Name"], (int)row["Timezone"]["Id"]));
            // A country picked anew empties the city, and no city is saved with it.
            Phone.Do(phone, "tap EditButton", "tap textViewSelectCountryId");
            // When the city field's text is missing, no city is shown after the new country is
            // picked.
            Assert.DoesNotContain("textViewSelectCityId TextView \"", phone.Run("pick selectCountryListView 0"));
            phone.Run("tap buttonAddNewCustomerId");
            // After saving, the row's city is a JSON null and not an object.
            Assert.Equal(JTokenType.Null, row["Address"]["City"].Type);
        }

        /// <summary>The detail screen's close button, back to the customer list.</summary>
        static Android.App.Device BackToList(Android.App.Device phone)
        {
            // The detail screen's CancelButton leads back to the list, so Open can search from
            // there.
            phone.Run("tap CancelButton");
            return phone;
        }

        [Fact]
        public void Notes_AreAddedAndEditedOnTheDetailScreen_AndListedWithTheirTimes()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap customersLinearLayout");
            var last = Unique("Moss");
            Add(phone, "Uma", last);
            Open(phone, last);

            // A note is started from NoteEditText, typed into CustomerText and saved with
            // FirstButton, after which the detail screen shows it.
            phone.Run("tap NoteEditText");
            phone.Run("type CustomerText Prefers mornings");
            Assert.Contains("NoteEditText TextView \"Prefers mornings\"", phone.Run("tap FirstButton"));
            var edit = phone.Run("tap CustomerEditButton");
            Assert.Contains("CustomerText EditText \"Prefers mornings\"", edit);
            // The note text is emptied and saved. The detail screen still shows the earlier note,
            // so an empty note does not replace it.
            phone.Run("type CustomerText");
            Assert.Contains("NoteEditText TextView \"Prefers mornings\"", phone.Run("tap FirstButton"));
            phone.Run("tap CustomerEditButton");
            // The edited text is saved as a further note. The list below holds both the old and
            // the new text.
            phone.Run("type CustomerText Prefers evenings");
            phone.Run("tap FirstButton");

            var notes = phone.Run("tap NotesLabel");
            Assert.StartsWith("activity: CustomerNoteActivity", notes);
            Assert.Contains("NameText TextView \"Prefers mornings\"", notes);
            Assert.Contains("NameText TextView \"Prefers evenings\"", notes);
            // Only the start of the text is matched: the current date in "MMM dd,yyyy" form,
            // upper-cased to match the screen.
            Assert.Contains("DueAmount TextView \"" + DateTime.Now.ToString("MMM dd,yyyy").ToUpper(), notes);
            phone.Run("tap back_button");
            // After the notes list is left, the detail screen shows the newest note.
            Assert.Contains("NoteEditText TextView \"Prefers evenings\"", Open(BackToList(phone), last));
        }

        [Fact]
        public void BookingRestriction_MarksTheCustomer_ZeroBookingsRefused_AsPerSettingsLiftsIt()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap customersLinearLayout");
            var last = Unique("Finch");
            Add(phone, "Oli", last);
            // The label's text starts with a space, which the assertion must include.
            Assert.Contains("BookingRestrictionText TextView \" Not Restricted\"", Open(phone, last));

            phone.Run("tap BookingRestrictionButton");
            // Row 4 of the spinner is the rule that later shows as WEEKLY when the restriction
            // screen is reopened.
            phone.Run("pick BookingRestrictionListSpinner 4");
            phone.Run("type AllowedBookingText 0");
            // An allowed count of 0 is refused with a message, which has to be dismissed before a
            // new count can be typed.
            Assert.Contains("lblMessage TextView \"Booking count should be greater than 0.\"", phone.Run("tap DoneButton"));
            phone.Run("tap Message_btnOk");
            phone.Run("type AllowedBookingText 2");
            Assert.Contains("BookingRestrictionText TextView \" Restricted\"", phone.Run("tap DoneButton"));

            var rules = phone.Run("tap BookingRestrictionButton");
            Assert.Contains("itemSpinnerText TextView \"WEEKLY\"", rules);
            Assert.Contains("AllowedBookingText EditText \"2\"", rules);
            // Pre-paying and post-paying exclude each other.
            Assert.Contains("PostPayingRadioButton RadioButton [ ]", phone.Run("tap PrePayingRadioButton"));
            Assert.Contains("PrePayingRadioButton RadioButton [ ]", phone.Run("tap PostPayingRadioButton"));
            // Spinner row 0 removes the restriction, and the label goes back to Not Restricted.
            phone.Run("pick BookingRestrictionListSpinner 0");
            Assert.Contains("BookingRestrictionText TextView \" Not Restricted\"", phone.Run("tap DoneButton"));
        }

        [Fact]
        public void CustomerTabs_ListTheCustomersBookingsPaymentsGiftCertificatesReviewsAndJourney_AndBookForThem()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap customersLinearLayout");
            var last = Unique("Wren");
            Add(phone, "Zoe", last);
            var id = IdOf(last);
            // Ten o'clock, 40 days before today, puts the booking in the past.
            var day = DateTime.Today.AddDays(-40).AddHours(10);
            // Result waits for the insert and takes the first element of the list it returns.
            var service = ServiceService.Insert(new Service { Title = "Trim", DurationInMinutes = 30, Price = 25, Capacity = 1 }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Bo Tabs" }).Result[0];
            // The staff member works on the booking's weekday, its name upper-cased, for example
            // "MONDAY". The hours run from 10:00 to 11:00, so the 30-minute booking at 10:00 fits
            // inside them.
            WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { day.DayOfWeek.ToString().ToUpper() }, StartTime = day, EndTime = day.AddHours(1) },
            });
            // The order ties the booking to the new customer's id. Its OrderId links the payment
            // row below.
            var order = OrderService.Insert(new SubmitOrder
            {
                CustomerId = id, AddOn = new List<OrderAddOn>(), CustomField = new List<CustomField>(), DiscountCode = "",
                Appointments = new List<SubmitAppointment> { new SubmitAppointment { ServiceId = service.Id, StaffId = staff.Id, StartTime = day, EndTime = day.AddMinutes(30), Quantity = 1, AddOn = new List<OrderAddOn>() } },
            }).Result[0];
            // These three rows are planted straight into the backend for the payments, gift
            // certificate and reviews tabs to show.
            Row("payments", new JObject { ["CustomerId"] = id, ["OrderId"] = order.OrderId, ["amountPaid"] = 25m, ["PaidOn"] = day, ["PaymentType"] = "OFFLINE", ["PaymentNote"] = "at the desk", ["PaymentMode"] = new JObject { ["Id"] = 1, ["Name"] = "Cash" }, ["PaymentTax"] = new JArray(), ["AdditionalAmount"] = 0m, ["Discount"] = 0m, ["Status"] = 1 });
            Row("giftcertificatepurchases", new JObject { ["GiftCertificateId"] = 0, ["BuyerId"] = id, ["BuyerName"] = "Zoe " + last, ["RecipientName"] = "Zoe " + last, ["RecipientEmail"] = last + "@example.test", ["Note"] = "", ["Code"] = "GIFT-" + last, ["BuyerEmail"] = last + "@example.test", ["PaymentType"] = 1, ["PurchaseOption"] = new JObject { ["SellingPrice"] = 40m, ["ServiceValue"] = 50m }, ["PaymentStatus"] = "PAID", ["PurchasedOn"] = day, ["ExpiresOn"] = day.AddYears(1), ["IsEnabled"] = true, ["Balance"] = 50m });
            Row("reviews", new JObject { ["CustomerId"] = id, ["Rating"] = 100, ["Comment"] = "Lovely trim", ["Reply"] = null, ["ReviewDate"] = day.AddHours(2) });
            Open(phone, last);

            var bookings = phone.Run("tap AppointmentLabel");
            Assert.Contains("Trim", bookings);
            Assert.Contains("Bo Tabs", bookings);
            phone.Run("tap back_button");
            Assert.Contains("at the desk", phone.Run("tap PaymentsLabel"));
            phone.Run("tap back_button");
            Assert.Contains("GIFT-" + last, phone.Run("tap GiftCertificateLabel"));
            phone.Run("tap back_button");
            Assert.Contains("Lovely trim", phone.Run("tap ReviewsLabel"));
            // A reply the server could not take is said to have failed and is not shown as sent.
            var failed = Phone.Unreachable(phone, "tap ReplyButton", "type Note Thanks", "tap OkButton");
            Assert.Contains("lblMessage", failed);
            Assert.Contains("ReplyButton Button \"Reply\"", failed);
            phone.Run("tap Message_btnOk");
            phone.Run("tap back_button");
            // The journey screen lists both the booking and the review.
            var journey = phone.Run("tap JourneyLabel");
            Assert.StartsWith("activity: CustomerJourneyActivity", journey);
            Assert.Contains("Trim", journey);
            Assert.Contains("Lovely trim", journey);
            phone.Run("tap back_button");

            phone.Run("tap AppointmentLabel");
            // BottomFloatingButton on the bookings tab starts a booking with this customer already
            // selected.
            Assert.Contains("selectCustomerText TextView \"Zoe " + last + " \"", phone.Run("tap BottomFloatingButton"));
        }
    }
}
