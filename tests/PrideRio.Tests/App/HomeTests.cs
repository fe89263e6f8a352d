/*
 * Drives the app on a device against the shared server fixture and checks the home feed, the day,
 * week and month calendar views, the quick view, the bookings list and the screens reached from
 * the home menu. Each test first seeds data through the data services with `Book`, which gives
 * every staff member and service a fresh name. It then signs a phone in, runs commands that return
 * a text dump of the new screen, and reads lists out of that dump with `Rows`. Tests that change
 * the fixture's backend (profile, reference places, account settings) put the old values back in
 * `finally`, because later tests in the collection see the same backend.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>The home feed, the calendar views and the screens of the home menu, driven on the device.</summary>
    [Collection(ServerCollection.Name)]
    public class HomeTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// The one server fixture of the collection; every test's bookings stay in it, so
        /// assertions only look for this test's uniquely named staff and services.
        /// </summary>
        readonly ServerFixture server;
        /// <summary>
        /// Counter kept across all instances, since xUnit builds a new instance for each test; it
        /// is only touched through Interlocked.
        /// </summary>
        static int made;

        public HomeTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>A service (in a category, as the app makes them) and a staff member of their own (working 8:00-21:00 every day), booked at the given hours from today's midnight.</summary>
        (string Staff, string Service) Book(params double[] hours)
        {
            // Signs in on the fixture before any data service is called.
            server.SignIn();
            // Counter plus four hex characters, e.g. 7 and "3fa2" give "73fa2", so "Cut73fa2" and
            // "Bo73fa2" match no other test's rows and a DoesNotContain on another test's name
            // holds.
            var n = Interlocked.Increment(ref made) + Guid.NewGuid().ToString("N").Substring(0, 4);
            // Insert answers with a result list; its first item is the stored record, whose Id the
            // later inserts use.
            var category = ServiceCategoryService.Insert(new Category { Name = "Hair" }).Result[0];
            var service = ServiceService.Insert(new Service { Title = "Cut" + n, DurationInMinutes = 30, Price = 20, Capacity = 1, Category = category }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Bo" + n }).Result[0];
            // All seven days are listed, so the schedule covers today and whichever other day of
            // the month a test books.
            var week = new List<string> { "SUNDAY", "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY", "SATURDAY" };
            // The schedule must succeed before the orders, since each booking has to fall inside
            // the staff member's 8:00-21:00 hours; the callers book between 10 and 16 hours past
            // their day's midnight.
            Assert.True(WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = week, StartTime = DateTime.Today.AddHours(8), EndTime = DateTime.Today.AddHours(21) },
            }).Single().IsSuccess);
            // Hours count from today's midnight and may pass 24 or be negative, e.g. 24 + 10 is
            // tomorrow at 10:00 and -14 is yesterday at 10:00.
            foreach (var h in hours)
            {
                var start = DateTime.Today.AddHours(h);
                // One 30-minute appointment for customer 1, with empty add-on, custom field and
                // discount values; a failed insert stops the test here rather than on a screen
                // assertion later.
                Assert.True(OrderService.Insert(new SubmitOrder
                {
                    CustomerId = 1,
                    AddOn = new List<OrderAddOn>(),
                    CustomField = new List<CustomField>(),
                    DiscountCode = "",
                    Appointments = new List<SubmitAppointment> { new SubmitAppointment { ServiceId = service.Id, StaffId = staff.Id, StartTime = start, EndTime = start.AddMinutes(30), Quantity = 1, AddOn = new List<OrderAddOn>() } },
                }).IsSuccess);
            }
            // Returns the names the service stored, which the screen assertions search for.
            return (staff.Name, service.Title);
        }

        /// <summary>The rows of the list shown as ID, each as its lines joined.</summary>
        static List<string> Rows(string screen, string id)
        {
            var rows = new List<string>();
            // -1 stands for "list not reached yet".
            int depth = -1;
            foreach (var line in screen.Split('\n'))
            {
                int indent = line.Length - line.TrimStart().Length;
                var text = line.Trim();
                if (depth < 0)
                {
                    // The trailing space keeps "listView" from matching "listView_filterMenu".
                    if (text.StartsWith(id + " ")) depth = indent;
                    continue;
                }
                // Blank lines are passed over rather than ending the list.
                if (text.Length > 0 && indent <= depth) break;
                if (text.StartsWith("row ")) rows.Add("");
                else if (rows.Count > 0) rows[^1] += text + " | ";
            }
            return rows;
        }

        static int RowOf(string screen, string id, string text)
        {
            // The index is that of the first row holding the text, which is the number the "pick
            // ID N" command takes.
            int row = Rows(screen, id).FindIndex(r => r.Contains(text));
            // On a miss the message carries the whole dump, so the failure shows what was on
            // screen.
            Assert.True(row >= 0, text + " is not in " + id + ":\n" + screen);
            return row;
        }

        /// <summary>
        /// All texts must sit in the same row: a time and a staff name shown in two different rows
        /// don't count.
        /// </summary>
        static bool Shows(string screen, string id, params string[] texts) => Rows(screen, id).Any(r => texts.All(r.Contains));

        /// <summary>
        /// E.g. the 5th of March gives "MARCH 05"; the invariant culture keeps month names in
        /// English on any machine.
        /// </summary>
        static string DayTitle(DateTime day) => day.ToString("MMMM dd", CultureInfo.InvariantCulture).ToUpperInvariant();

        [Fact]
        public void Feed_ListsTodaysBookings_AndACalendarDayShowsThatDaysOwn()
        {
            // Another day of this month: yesterday, or tomorrow on the first.
            var other = DateTime.Today.Day > 1 ? -1 : 1;
            // And a day of this month outside the days loaded at the start (three before, eleven after).
            var far = DateTime.Today.Day > 6 ? -5 : 15;
            // Today at 15:00, the other day at 10:00 and the far day at 11:00. On the 20th, -14
            // hours is yesterday at 10:00 and -109 is the 15th at 11:00. On the 1st, 34 is the 2nd
            // at 10:00 and 371 is the 16th at 11:00. The days stay in this month: far is -5 only
            // from the 7th on, and +15 only up to the 6th.
            var (staff, _) = Book(15, other * 24 + 10, far * 24 + 11);
            var phone = Phone.SignedIn(server);
            var home = phone.Screen();
            // 15:00 is shown in 12-hour form as "03:00 pm".
            Assert.True(Shows(home, "appointmentListView", "03:00 pm", staff));
            // The other day's 10:00 booking must stay out of today's feed.
            Assert.False(Shows(home, "appointmentListView", "10:00 am", staff));

            // The calendar shows the current month, so only the day number is passed; both chosen
            // days lie in this month.
            var day = phone.Run("pick calendarView " + DateTime.Today.AddDays(other).Day);
            Assert.Contains(DayTitle(DateTime.Today.AddDays(other)), day);
            Assert.True(Shows(day, "appointmentListView", "10:00 am", staff));
            Assert.False(Shows(day, "appointmentListView", "03:00 pm", staff));
            // The days with bookings keep their dots after the day has changed.
            Assert.Matches("DotSpan[^,]* on [^,]*\\b" + DateTime.Today.AddDays(other).Day + "\\b", day);
            // The far day lies outside the days loaded at start, so picking it must fetch that
            // day's bookings.
            Assert.True(Shows(phone.Run("pick calendarView " + DateTime.Today.AddDays(far).Day), "appointmentListView", "11:00 am", staff));
        }

        [Fact]
        public void SwipeLeft_ShowsTheNextDay_AndRightTheDayBefore()
        {
            // Today at 15:00 and tomorrow at 10:00.
            var (staff, _) = Book(15, 24 + 10);
            var phone = Phone.SignedIn(server);

            // Swiping left moves one day forward.
            var next = phone.Run("swipe appointmentListView left");
            Assert.Contains(DayTitle(DateTime.Today.AddDays(1)), next);
            Assert.True(Shows(next, "appointmentListView", "10:00 am", staff, "Tomorrow"));

            // Two right swipes from tomorrow: the first returns to today, the second goes to
            // yesterday.
            phone.Run("swipe appointmentListView right");
            var before = phone.Run("swipe appointmentListView right");
            Assert.Contains(DayTitle(DateTime.Today.AddDays(-1)), before);
            // Nothing was booked yesterday, and the staff name is unique, so it must appear
            // nowhere on the screen.
            Assert.DoesNotContain(staff, before);
        }

        [Fact]
        public void Refresh_ShowsABookingMadeSinceTheFeedLoaded()
        {
            // The phone signs in before the booking exists, so the feed it loads lacks it.
            var phone = Phone.SignedIn(server);
            var (staff, _) = Book(16);
            Assert.DoesNotContain(staff, phone.Screen());
            // 16:00 shows as "04:00 pm" once the list is reloaded.
            Assert.True(Shows(phone.Run("tap refresh_list_btn"), "appointmentListView", "04:00 pm", staff));
        }

        [Fact]
        public void Filters_ByStaffAndService_NarrowTheFeed_AndAStatusWithoutBookingsSaysSo()
        {
            // Two bookings with separate staff and services, at 15:00 and 16:00.
            var a = Book(15);
            var b = Book(16);
            var phone = Phone.SignedIn(server);

            var filter = phone.Run("tap filter_btn");
            Assert.StartsWith("activity: ListFilterActivity", filter);
            // The leading quote matches only a label whose text begins with "Staff ". The picked
            // menu entry's screen holds the staff list used next.
            filter = phone.Run("pick listView_filterMenu " + RowOf(filter, "listView_filterMenu", "\"Staff "));
            phone.Run("pick listView_filterStaff " + RowOf(filter, "listView_filterStaff", a.Staff));
            // The pop-up's button applies the filter and returns to the feed.
            var byStaff = phone.Run("tap punchPopButton");
            Assert.True(Shows(byStaff, "appointmentListView", a.Staff));
            Assert.DoesNotContain(b.Staff, byStaff);

            // Clearing the filter brings the other staff member back.
            Assert.Contains(b.Staff, phone.Run("tap clear_filter_btn"));
            filter = phone.Run("tap filter_btn");
            // The service list is read from the filter screen as it opens, without picking a menu
            // entry first.
            phone.Run("pick listView_filterService " + RowOf(filter, "listView_filterService", b.Service));
            var byService = phone.Run("tap punchPopButton");
            Assert.True(Shows(byService, "appointmentListView", b.Staff, b.Service));
            Assert.DoesNotContain(a.Staff, byService);

            phone.Run("tap clear_filter_btn");
            filter = phone.Run("tap filter_btn");
            filter = phone.Run("pick listView_filterMenu " + RowOf(filter, "listView_filterMenu", "Appointment Status"));
            // The test then expects the no-result message for this status.
            phone.Run("pick listView_FilterStatus " + RowOf(filter, "listView_FilterStatus", "Unapproved"));
            Assert.Contains("lblMessage TextView \"No matching result found !\"", phone.Run("tap punchPopButton"));
        }

        [Fact]
        public void TapOnABooking_OpensItsDetails()
        {
            var (staff, service) = Book(17);
            var phone = Phone.SignedIn(server);
            // The index of this staff member's row in the home list is the one picked.
            var details = phone.Run("pick appointmentListView " + RowOf(phone.Screen(), "appointmentListView", staff));
            Assert.StartsWith("activity: AppointmentDetailsActivity", details);
            Assert.Contains("ServiceNameText TextView \"" + service, details);
            Assert.Contains("AppointmentStaffName TextView \"" + staff, details);
        }

        [Fact]
        public void NoticesHub_CountsABookingMadeElsewhere_WhileHomeIsOpen()
        {
            var phone = Phone.SignedIn(server);
            // The first dump line naming the badge text; whole lines are compared, so any change
            // in the count shows. First throws if the badge is missing.
            string Count(string screen) => screen.Split('\n').First(l => l.Contains("bookingNotificationText"));
            var before = Count(phone.Screen());
            // The hub is joined in the background once home has loaded.
            for (int i = 0; i < 5; i++)
            {
                phone.Run("wait");
            }
            // The booking is made through the services, not through the app, so only the hub can
            // make the count change.
            Book(18);
            var after = before;
            // Polls up to 50 waits and stops at the first change.
            for (int i = 0; i < 50 && after == before; i++)
            {
                after = Count(phone.Run("wait"));
            }
            Assert.NotEqual(before, after);
        }

        [Fact]
        public void WeekView_ListsTheWeeksBookingsUnderTheirDay_AndOpensOne()
        {
            var (staff, _) = Book(15);
            var phone = Phone.SignedIn(server);
            var week = phone.Run("tap weekViewLabel");
            Assert.StartsWith("activity: CalendarViewActivity", week);
            // The date header uses English day and month names and a zero-padded day.
            Assert.Contains("dateLabel TextView \"" + DateTime.Today.ToString("dddd, MMM dd, yyyy", CultureInfo.InvariantCulture), week);
            Assert.True(Shows(week, "listView", "03:00 pm", staff));

            // A row opens its booking: the K-th service label on screen is that of the booking's row.
            var k = week.Substring(0, week.IndexOf(staff)).Split("serviceNameLabel TextView").Length - 2;
            // "#k" addresses the k-th widget with that ID.
            var details = phone.Run("tap serviceNameLabel#" + k);
            Assert.StartsWith("activity: AppointmentDetailsActivity", details);
            Assert.Contains("AppointmentStaffName TextView \"" + staff, details);
        }

        [Fact]
        public void WeekView_FilteredByStaff_ShowsOnlyTheirBookingsAndRevenue()
        {
            var a = Book(15);
            var b = Book(16);
            var phone = Phone.SignedIn(server);
            phone.Run("tap weekViewLabel");
            var filter = phone.Run("tap filterButton");
            // Same filter steps as on the home feed, reached from the week view's own filter
            // button.
            filter = phone.Run("pick listView_filterMenu " + RowOf(filter, "listView_filterMenu", "\"Staff "));
            phone.Run("pick listView_filterStaff " + RowOf(filter, "listView_filterStaff", a.Staff));
            var week = phone.Run("tap punchPopButton");
            Assert.True(Shows(week, "listView", "03:00 pm", a.Staff));
            Assert.DoesNotContain(b.Staff, week);
            // Revenue is the price of staff a's single booking; staff b's booking is left out.
            Assert.Contains("revenueText TextView \"$20\"", week);
        }

        [Fact]
        public void MonthView_CountsBookingsByStaffAndService_AndListsThoseOfOne()
        {
            // Two bookings of the same staff and service today, at 15:00 and 16:00.
            var (staff, service) = Book(15, 16);
            var phone = Phone.SignedIn(server);
            var month = phone.Run("tap monthViewLabel");
            // The staff member's row counts both bookings.
            Assert.True(Shows(month, "monthViewStaffListView", staff, "countTextView TextView \"2\""));

            // Switches the month view from grouping by staff to grouping by service.
            var byService = phone.Run("tap monthViewServiceButton");
            Assert.True(Shows(byService, "monthViewStaffListView", service, "\"2\""));
            var list = phone.Run("pick monthViewStaffListView " + RowOf(byService, "monthViewStaffListView", service));
            Assert.StartsWith("activity: MonthViewAppointmentListActivity", list);
            // Both of the service's bookings appear in its list.
            Assert.Equal(2, Rows(list, "appointmentListView").Count(r => r.Contains(staff)));
        }

        [Fact]
        public void QuickView_AsksForAServiceFirst_ThenShowsItsOpenTimes_AndBooksOne()
        {
            var (staff, service) = Book(15);
            var phone = Phone.SignedIn(server);
            var filter = phone.Run("tap quickViewLabel");
            Assert.StartsWith("activity: ListFilterActivity", filter);
            // Applying with no service picked shows a message instead of times.
            Assert.Contains("lblMessage TextView \"Please select a Services first\"", phone.Run("tap punchPopButton"));

            // Dismissing the message returns to the filter screen, whose dump is reused below.
            filter = phone.Run("tap Message_btnOk");
            phone.Run("pick listView_filterService " + RowOf(filter, "listView_filterService", service));
            filter = phone.Run("pick listView_filterMenu " + RowOf(filter, "listView_filterMenu", "\"Staff "));
            phone.Run("pick listView_filterStaff " + RowOf(filter, "listView_filterStaff", staff));
            // DayOfWeek's enum name is English on any culture, e.g. "fridayTimesListView" for
            // today's column.
            var today = DateTime.Today.DayOfWeek.ToString().ToLowerInvariant() + "TimesListView";
            var times = Rows(phone.Run("tap punchPopButton"), today);
            // The 30-minute booking holds 15:00-15:30, so the 3:00 slot is taken while 2:30
            // (ending at 3:00) and 3:30 stay open.
            Assert.Contains(times, t => t.Contains("02:30 pm"));
            Assert.Contains(times, t => t.Contains("03:30 pm"));
            Assert.DoesNotContain(times, t => t.Contains("03:00 pm"));

            // Picking the 3:30 slot opens the booking form filled with the chosen service, staff
            // and time.
            var booking = phone.Run("pick " + today + " " + times.FindIndex(t => t.Contains("03:30 pm")));
            Assert.StartsWith("activity: AddAppointmentActivity", booking);
            Assert.Contains("selectServiceText TextView \"" + service, booking);
            Assert.Contains("selectStaffText TextView \"" + staff, booking);
            // The form writes the time without a space, unlike the lists.
            Assert.Contains("selectTimeText TextView \"03:30pm\"", booking);
        }
        [Fact]
        public void Bookings_ListsTheNewBooking_AndOpensIt()
        {
            var (staff, _) = Book(15, 16);
            var phone = Phone.SignedIn(server);
            var bookings = phone.Run("tap bookingLinearLayout");
            Assert.StartsWith("activity: BookingActivity", bookings);
            // Bookings made today at different moments share one date header.
            Assert.Single(Regex.Matches(bookings, "DateforList TextView \"" + DateTime.Today.ToString("dddd, MMM dd, yyyy")));
            // This list writes the time with an upper-case "PM".
            Assert.True(Shows(bookings, "BookingListView", "BOOKING", "03:00 PM", staff));
            var details = phone.Run("pick BookingListView " + RowOf(bookings, "BookingListView", staff));
            Assert.StartsWith("activity: AppointmentDetailsActivity", details);
            Assert.Contains("AppointmentStaffName TextView \"" + staff, details);
        }

        [Fact]
        public void Marketing_OpensGiftCertificatesCouponsAndOffers()
        {
            var phone = Phone.SignedIn(server);
            Assert.StartsWith("activity: MarketingActivity", phone.Run("tap marketingLinearLayout"));
            Assert.StartsWith("activity: GiftCertificateListActivity", phone.Run("tap GiftCertificateLayout"));
            // Going back returns to the marketing screen, so the next tap finds its layout.
            phone.Run("back");
            Assert.StartsWith("activity: DiscountActivity", phone.Run("tap DiscountCouponsLayout"));
            phone.Run("back");
            // Coupons and offers open the same activity.
            Assert.StartsWith("activity: DiscountActivity", phone.Run("tap OfferLayout"));
        }

        [Fact]
        public void BusinessProfile_NeedsAName_ThenSavesNameAndAddressWithTheProfessionPicked()
        {
            // The profile is the backend's live object: the app's saves change it in place, which
            // the assertion near the end reads.
            var profile = server.Backend.Businesses[0].Profile;
            // The address is deep-cloned so the copy stays as it was whatever the save does to the
            // live one.
            var (name, address) = ((string)profile["BusinessName"], profile["Address"].DeepClone());
            // Each place has Id 2 and is linked to its parent by CountryId or StateId, so the new
            // country's state list holds the state and that state's city list holds the city.
            var places = new[] { ("countries", new JObject { ["Id"] = 2, ["Name"] = "Canada" }), ("states", new JObject { ["Id"] = 2, ["Name"] = "Ontario", ["CountryId"] = 2 }), ("cities", new JObject { ["Id"] = 2, ["Name"] = "Toronto", ["StateId"] = 2 }) };
            foreach (var (table, place) in places)
            {
                // Added to the shared reference tables; `finally` removes the same objects again.
                server.Backend.Reference[table].Add(place);
            }
            try
            {
                var phone = Phone.SignedIn(server);
                var screen = phone.Run("tap logoImageTextViewLayout");
                Assert.Contains("BusinessNameText EditText \"" + name + "\"", screen);
                Assert.Contains("BusinessCityText TextView \"San Diego\"", screen);
                // Types a blank name, which saving must refuse.
                phone.Run("type BusinessNameText  ");
                Assert.Contains("lblMessage TextView \"Enter Business Name.\"", phone.Run("tap saveButton"));
                // Dismisses the message so the profile screen is back.
                phone.Run("tap Message_btnOk");

                var professions = phone.Run("tap BusinessTypeLayout");
                Assert.StartsWith("activity: ProfessionListActivity", professions);
                // Picking a profession returns to the profile, which shows it.
                Assert.Contains("BusinessTypeText TextView \"Hair Salon\"", phone.Run("pick ProfessionList " + RowOf(professions, "ProfessionList", "Hair Salon")));
                phone.Run("type BusinessNameText Rio Salon");
                phone.Run("type BusinessPhoneText 555-0100");
                phone.Run("type BusinessAddressText 12 Ocean Ave");

                // A new country clears the state and the city, and the city waits for a state.
                var countries = phone.Run("tap BusinessCountryLayout");
                screen = phone.Run("pick selectCountryListView " + RowOf(countries, "selectCountryListView", "Canada"));
                Assert.Contains("BusinessCountryText TextView \"Canada\"", screen);
                // Changing country drops the former state from the screen.
                Assert.DoesNotContain("California", screen);
                // Tapping the city with no state picked shows none of the former state's cities.
                Assert.DoesNotContain("San Diego", phone.Run("tap BusinessCityText"));
                var states = phone.Run("tap BusinessStateText");
                Assert.False(Shows(states, "stateListView", "California"));
                phone.Run("pick stateListView " + RowOf(states, "stateListView", "Ontario"));
                var cities = phone.Run("tap BusinessCityText");
                phone.Run("pick cityList " + RowOf(cities, "cityList", "Toronto"));
                phone.Run("type BusinessZipcodeText M5V 2T6");
                // A complete save returns to home.
                Assert.StartsWith("activity: HomeActivity", phone.Run("tap saveButton"));
                // Reopening the profile reads the saved values back from the server.
                screen = phone.Run("tap logoImageTextViewLayout");
                Assert.Contains("BusinessNameText EditText \"Rio Salon\"", screen);
                Assert.Contains("BusinessStateText TextView \"Ontario\"", screen);
                Assert.Contains("BusinessCityText TextView \"Toronto\"", screen);
                Assert.Contains("BusinessZipcodeText EditText \"M5V 2T6\"", screen);
                // The backend holds each saved value at the place of the profile the app writes
                // to.
                Assert.Equal(("Rio Salon", "12 Ocean Ave", "Canada", "Ontario", "Toronto", "M5V 2T6"), ((string)profile["BusinessName"], (string)profile["Address"]["Address1"], (string)profile["Address"]["Country"]["Name"], (string)profile["Address"]["State"]["Name"], (string)profile["Address"]["City"]["Name"], (string)profile["Address"]["ZipCode"]));

                // The new logo is cropped from a picture of the gallery, which the device doesn't have.
                Assert.StartsWith("activity: ChangeBackgroundActivity", phone.Run("tap Logo"));
                // The device records the launched intent instead of opening a gallery.
                Assert.Contains("act=android.intent.action.GET_CONTENT", phone.Run("tap LayoutStartTemplate"));
            }
            finally
            {
                // Restores the name and address and removes the added places even when an
                // assertion failed, since later tests share the backend.
                profile["BusinessName"] = name;
                profile["Address"] = address;
                foreach (var (table, place) in places)
                {
                    server.Backend.Reference[table].Remove(place);
                }
            }
        }

        [Fact]
        public void ChangeBackground_AsksTheGalleryForAPicture_OrPutsTheDefaultBack()
        {
            var phone = Phone.SignedIn(server);
            Assert.StartsWith("activity: ChangeBackgroundActivity", phone.Run("tap changeBackgroundLinearLayout"));
            // Browsing asks for content of any image type.
            Assert.Contains("intent: Intent { act=android.intent.action.GET_CONTENT typ=image/* }", phone.Run("tap LayoutBrowseImage"));
            var home = phone.Run("tap LayoutDefaultImage");
            Assert.StartsWith("activity: HomeActivity", home);
            // The dump must carry no crash text after the default image is put back.
            Assert.DoesNotContain("crash", home);
        }

        [Fact]
        public void Feedback_SendsAMailThroughTheChooser_AndAboutShowsTheVersion()
        {
            var phone = Phone.SignedIn(server);
            Assert.StartsWith("activity: FeedBackActivity", phone.Run("tap feedbackLinearLayout"));
            // Sending wraps a plain-text SEND intent in a chooser.
            var sent = phone.Run("tap sendButton");
            Assert.Contains("act=android.intent.action.CHOOSER", sent);
            Assert.Contains("act=android.intent.action.SEND typ=plain/text", sent);
            // Back returns to the home menu for the next tap.
            phone.Run("back");
            var about = phone.Run("tap aboutLinearLayout");
            Assert.Contains("VersionInfo TextView \"Version ", about);
            // Its sign-up button (RegistrationActivity) is hidden.
            Assert.DoesNotContain("TopBarRightButton", about);
        }

        [Fact]
        public void AnAccountNotReady_AsksForSetup_UntilTheServerSaysItIs()
        {
            // The settings object the backend answers with; the test flips its flag while the
            // phone runs.
            var settings = server.Backend.Businesses[0].Settings;
            // Booked before the flag changes, so the feed has something to show once the account
            // is ready.
            var (staff, _) = Book(15);
            try
            {
                settings["IsAccountReady"] = false;
                var phone = Phone.SignedIn(server);
                Assert.Contains("buttonSetupAccount Button", phone.Screen());
                // While the flag is still false, tapping setup leaves the setup button on screen.
                Assert.Contains("buttonSetupAccount Button", phone.Run("tap buttonSetupAccount"));

                settings["IsAccountReady"] = true;
                // After the flag flips, the same tap lets the app through to the normal home
                // screen.
                var home = phone.Run("tap buttonSetupAccount");
                Assert.DoesNotContain("buttonSetupAccount", home);
                Assert.True(Shows(home, "appointmentListView", "03:00 pm", staff));
            }
            finally
            {
                // Always set back to true, since every later test shares these settings.
                settings["IsAccountReady"] = true;
            }
        }
    }
}
