/*
 * Seeds gift certificate purchases and their spending history straight into the backend's tables
 * for the first business, makes bookings through the data services, then drives the app through
 * gift certificates, notification settings, push messages and reminders. Each seeded certificate
 * code carries a random tag, and typing that tag into the search narrows the list to this test's
 * certificates. Tests keep the JObjects they seed and read them again after tapping, to check what
 * the app wrote back to the server.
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
    /// <summary>Gift certificates (Home menu > Marketing) and the notices: the notification lists and settings, push messages and reminders.</summary>
    [Collection(ServerCollection.Name)]
    public class NoticeTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// The collection's shared server fixture; its backend holds the tables seeded here.
        /// </summary>
        readonly ServerFixture server;

        public NoticeTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Gets the named table of the first business, creating and storing an empty one on first
        /// use, so rows added later are seen by the server.
        /// </summary>
        List<JObject> Table(string name)
        {
            var business = server.Backend.Businesses[0];
            if (!business.Tables.TryGetValue(name, out var table))
            {
                business.Tables[name] = table = new List<JObject>();
            }
            return table;
        }

        /// <summary>A gift certificate bought from the business (on its booking page or at its desk, outside the app).</summary>
        JObject Purchase(string code, string buyer, int paymentType, decimal balance, DateTime expires, bool enabled = true, string status = "Paid")
        {
            // The Id comes from the backend's shared counter. The payment type is a number, and
            // this document shows 1 listed as "Online". The balance is set by the caller apart
            // from the selling price and service value.
            var purchase = new JObject
            {
                ["Id"] = server.Backend.NextId++, ["GiftCertificateId"] = 0, ["Code"] = code, ["BuyerId"] = 1, ["BuyerName"] = buyer, ["BuyerEmail"] = "",
                ["RecipientName"] = "Ana", ["RecipientEmail"] = "", ["Note"] = "Enjoy", ["PurchaseOption"] = new JObject { ["SellingPrice"] = 50m, ["ServiceValue"] = 60m },
                ["PaymentStatus"] = status, ["PurchasedOn"] = DateTime.Today.AddDays(-10), ["ExpiresOn"] = expires, ["IsEnabled"] = enabled, ["PaymentType"] = paymentType, ["Balance"] = balance, ["ImageUrl"] = null,
            };
            // Stored in the table the app's list reads; the returned object stays live for later
            // checks.
            Table("giftcertificatepurchases").Add(purchase);
            return purchase;
        }

        /// <summary>A one-minute booking for the seed's customer of a new service with a new staff member, as the booking screens make it.</summary>
        (Order Order, string Service, string Staff) Book(DateTime start)
        {
            server.SignIn();
            // Five hex characters keep the service and staff names unique to this booking.
            var n = Guid.NewGuid().ToString("N").Substring(0, 5);
            // One-minute service with no category.
            var service = ServiceService.Insert(new Service { Title = "Trim" + n, DurationInMinutes = 1, Price = 20, Capacity = 1 }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Lu" + n }).Result[0];
            // Works only the start's weekday, e.g. "MONDAY", from midnight to 23:59, so any start
            // on that day lies inside the hours; the result isn't checked, the order insert below
            // is.
            WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { start.DayOfWeek.ToString().ToUpper() }, StartTime = start.Date, EndTime = start.Date.AddHours(23).AddMinutes(59) },
            });
            var order = OrderService.Insert(new SubmitOrder
            {
                CustomerId = 1, AddOn = new List<OrderAddOn>(), CustomField = new List<CustomField>(), DiscountCode = "",
                Appointments = new List<SubmitAppointment> { new SubmitAppointment { ServiceId = service.Id, StaffId = staff.Id, StartTime = start, EndTime = start.AddMinutes(1), Quantity = 1, AddOn = new List<OrderAddOn>() } },
            });
            // On failure the server's message becomes the assertion message.
            Assert.True(order.IsSuccess, order.Message);
            // The first result is the created order, whose OrderId the push test sends.
            return (order.Result[0], service.Title, staff.Name);
        }

        /// <summary>What a gift certificate paid for (spent on the booking page, outside the app).</summary>
        void Spent(string code, DateTime on, string service, decimal amount, decimal left)
        {
            // One spending row: AmountConsumed taken and AmountLeft after it. The start time uses
            // the sortable "yyyy-MM-ddTHH:mm:ss" pattern.
            Table("giftcertificatehistory").Add(new JObject
            {
                ["Id"] = server.Backend.NextId++, ["Code"] = code, ["ConsumedOn"] = on, ["BookingType"] = 1, ["AmountConsumed"] = amount, ["AmountLeft"] = left,
                ["BookingDetail"] = new JArray(new JObject { ["OrderId"] = 0, ["AppointmentStartTime"] = on.ToString("s"), ["StaffName"] = "ines", ["ServiceName"] = service }),
            });
        }

        /// <summary>
        /// Six upper-case hex characters, unique enough to keep searches apart.
        /// </summary>
        static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();

        /// <summary>Home menu > Marketing > Gift Certificates, searched for the tag.</summary>
        Android.App.Device GiftCertificates(string tag)
        {
            var phone = Phone.SignedIn(server);
            // Opens the home menu, then Marketing, then the certificate list.
            phone.Run("tap menuButton");
            phone.Run("tap marketingLinearLayout");
            phone.Run("tap GiftCertificateLayout");
            // Typing the tag leaves only certificates whose code or buyer contains it.
            phone.Run("type searchText " + tag);
            return phone;
        }

        [Fact]
        public void GiftCertificates_AreSearched_AndFilteredByPlace()
        {
            var tag = Tag();
            // An enabled one bought with payment type 1, a disabled one with type 2, and an
            // expired one with type 2 and a buyer name without the tag.
            Purchase("ON" + tag, "Buyer" + tag, 1, 60m, DateTime.Today.AddYears(1));
            Purchase("DE" + tag, "Buyer" + tag, 2, 60m, DateTime.Today.AddYears(1), enabled: false);
            Purchase("EX" + tag, "Other", 2, 60m, DateTime.Today.AddDays(-1));
            var phone = GiftCertificates(tag);
            var list = phone.Screen();
            Assert.Contains("giftCertificateCode TextView \"ON" + tag, list);
            // An expired certificate is still listed.
            Assert.Contains("giftCertificateCode TextView \"EX" + tag, list);
            // Searching by the buyer name drops the expired one, whose buyer and code don't
            // contain that text.
            Assert.DoesNotContain("EX" + tag, phone.Run("type searchText Buyer" + tag));

            // Purchased At: Online
            phone.Run("tap FilterButton");
            // Both picks go by position, the first entry's index being 0.
            phone.Run("pick CategoryListView 1");
            phone.Run("pick FilterList 1");
            list = phone.Run("tap ApplyButton");
            // The chosen option is shown followed by a comma.
            Assert.Contains("FilterText TextView \"Online,\"", list);
            Assert.Contains("ON" + tag, list);
            // The type-2 certificate doesn't pass the Online filter.
            Assert.DoesNotContain("DE" + tag, list);
        }

        [Fact]
        public void GiftCertificatePreview_VoidsAndRestores_AndMarksAnUnpaidOnePaid()
        {
            var tag = Tag();
            var certificate = Purchase("ON" + tag, "Buyer" + tag, 1, 60m, DateTime.Today.AddYears(1));
            // No payment status and a zero balance; the note is then removed too.
            var unpaid = Purchase("NP" + tag, "Buyer" + tag, 2, 0m, DateTime.Today.AddYears(1), status: null);
            unpaid["Note"] = null;
            var phone = GiftCertificates(tag);
            var preview = phone.Run("pick GiftCertificateListView " + Phone.Row(phone.Screen(), "ON" + tag));
            Assert.StartsWith("activity: GiftCertificatePreviewActivity", preview);
            Assert.Contains("purchasedText TextView \"Purchased: Online on", preview);
            Assert.Contains("statusText TextView \"Status: Outstanding\"", preview);

            // Voiding turns the button to "Mark as Active" and clears IsEnabled on the backend
            // object.
            preview = phone.Run("tap voidButton");
            Assert.Contains("voidButton Button \"Mark as Active\"", preview);
            Assert.Contains("statusText TextView \"Status: Void\"", preview);
            Assert.False((bool)certificate["IsEnabled"]);
            // The list is read again: it shows the certificate void.
            Assert.Contains("statusText TextView \"Status: Void\"", phone.Run("tap backButton"));
            phone.Run("pick GiftCertificateListView " + Phone.Row(phone.Screen(), "ON" + tag));
            // Tapping the same button again restores it.
            Assert.Contains("statusText TextView \"Status: Outstanding\"", phone.Run("tap voidButton"));
            Assert.True((bool)certificate["IsEnabled"]);
            phone.Run("tap backButton");

            // A certificate with no payment status shows as Failed.
            preview = phone.Run("pick GiftCertificateListView " + Phone.Row(phone.Screen(), "NP" + tag));
            Assert.Contains("statusText TextView \"Status: Failed\"", preview);
            // Marking it paid hides the button and writes "Paid" back to the backend.
            preview = phone.Run("tap paidButton");
            Assert.DoesNotContain("paidButton", preview);
            Assert.Contains("statusText TextView \"Status: Consumed\"", preview);
            Assert.Equal("Paid", (string)unpaid["PaymentStatus"]);
            // The list is read again: it shows the certificate paid.
            Assert.DoesNotContain("Status: Failed", phone.Run("tap backButton"));
        }

        [Fact]
        public void GiftCertificateHistory_ListsWhatItPaidFor_OrNothing()
        {
            var tag = Tag();
            // Balance 25 matches the history: 60 less 15 for the older spend gives 45, less 20 for
            // the newer one gives 25.
            Purchase("ON" + tag, "Buyer" + tag, 1, 25m, DateTime.Today.AddYears(1));
            // A second certificate with no history, for the empty case.
            Purchase("NO" + tag, "Buyer" + tag, 1, 60m, DateTime.Today.AddYears(1));
            Spent("ON" + tag, DateTime.Today.AddDays(-2), "color", 20m, 25m);
            Spent("ON" + tag, DateTime.Today.AddDays(-5), "cut", 15m, 45m);
            var phone = GiftCertificates(tag);
            phone.Run("pick GiftCertificateListView " + Phone.Row(phone.Screen(), "ON" + tag));
            var history = phone.Run("tap historyButton");
            Assert.StartsWith("activity: GiftCertificateListHistoryActivity", history);
            // The service names appear capitalised.
            Assert.Contains("userForLabel TextView \"Cut", history);
            Assert.Contains("userForLabel TextView \"Color", history);
            // The date is checked in the current culture's "dd MMM yyyy" form.
            Assert.Contains("dateTimeLabel TextView \"" + DateTime.Today.AddDays(-5).ToString("dd MMM yyyy") + "\"", history);
            // Both the certificate's balance and the newest row's amount left are 25.
            Assert.Contains("remainingAmountTextView TextView \"$25.0\"", history);
            Assert.DoesNotContain("emptyTextView", history);

            // Two backs: from the history to the preview, then to the list.
            phone.Run("back");
            phone.Run("back");
            phone.Run("pick GiftCertificateListView " + Phone.Row(phone.Screen(), "NO" + tag));
            history = phone.Run("tap historyButton");
            // With no history the empty view shows and no rows do.
            Assert.Contains("emptyTextView", history);
            Assert.DoesNotContain("userForLabel", history);
        }

        [Fact]
        public void NotificationSettings_TheBookingSwitchSetsBothKinds_AndTheChoicesAreKept()
        {
            var phone = Phone.SignedIn(server);
            phone.Run("tap menuButton");
            Assert.StartsWith("activity: NotificationListActivity", phone.Run("tap notificationLinearLayout"));
            // The type button opens the settings screen.
            var settings = phone.Run("tap type_button");
            Assert.StartsWith("activity: NotificationSettingsActivity", settings);
            // A fresh install starts with every kind on; a first tick of one kind is kept.
            Assert.Contains("parent_switch Switch [x]", settings);
            Assert.Contains("unapproved_checkbox CheckBox [ ]", phone.Run("tap unapproved_checkbox"));
            // With both kinds unticked, the booking switch then ticks both again.
            phone.Run("tap approved_checkbox");
            settings = phone.Run("tap parent_switch");
            Assert.Contains("approved_checkbox CheckBox [x]", settings);
            Assert.Contains("unapproved_checkbox CheckBox [x]", settings);
            // One kind off turns the booking switch off.
            Assert.Contains("parent_switch Switch [ ]", phone.Run("tap approved_checkbox"));
            // Turns cancellations off before leaving, so the reopened screen shows every choice
            // kept.
            phone.Run("tap cancel_switch");
            phone.Run("tap back_button");

            // Reopening reads the stored choices: approved off, unapproved on, cancellations off,
            // rescheduling left on, and the booking switch off because one kind is off.
            settings = phone.Run("tap type_button");
            Assert.Contains("approved_checkbox CheckBox [ ]", settings);
            Assert.Contains("unapproved_checkbox CheckBox [x]", settings);
            Assert.Contains("cancel_switch Switch [ ]", settings);
            Assert.Contains("reschedule_switch Switch [x]", settings);
            Assert.Contains("parent_switch Switch [ ]", settings);
        }

        [Fact]
        public void Push_OpensTheBookingItTellsOf_AndIsListed()
        {
            // Tomorrow at 10:00, so the push refers to a booking the server has.
            var (order, service, staff) = Book(DateTime.Today.AddDays(1).AddHours(10));
            var phone = Phone.SignedIn(server);
            // The payload carries the type and the order's ID under "custom"; this type makes the
            // app open that booking.
            phone.Push("New booking", new JObject { ["custom"] = new JObject { ["type"] = "approve_booking", ["CustomData"] = new JObject { ["OrderId"] = order.OrderId } } }.ToString());
            var details = phone.Screen();
            Assert.StartsWith("activity: AppointmentDetailsActivity", details);
            Assert.Contains("ServiceNameText TextView \"" + service, details);
            Assert.Contains("AppointmentStaffName TextView \"" + staff, details);

            // Back from the details, then the home menu and the notification list.
            phone.Run("back");
            phone.Run("tap menuButton");
            phone.Run("tap notificationLinearLayout");
            // The listed notice shows the payload's type as its title and the message as its
            // detail.
            var listed = phone.Run("tap notification_button");
            Assert.Contains("text_view_title TextView \"approve_booking\"", listed);
            Assert.Contains("text_view_detail TextView \"New booking\"", listed);

            // A kind the app doesn't open itself just starts the app.
            phone.Push("Booking cancelled", new JObject { ["custom"] = new JObject { ["type"] = "cancel_booking" } }.ToString());
            var started = phone.Screen();
            Assert.StartsWith("activity: HomeActivity", started);
            Assert.Contains("toast: Booking cancelled", started);
        }

        [Fact]
        public void Reminder_FiresBeforeTheAppointment_AndIsListedUntilDeleted()
        {
            // Starts in 2 to 3 minutes: the reminder (5 minutes before) is due at once. The one-minute slot
            // can't cross midnight: one that would end past the day's hours (0:00-23:59) starts at 0:00.
            var start = DateTime.Now.AddMinutes(3);
            // Drops the seconds, e.g. 14:37:45 plus three minutes gives 14:40:45, cut to 14:40,
            // between 2 and 3 minutes ahead.
            start = start.Date.AddHours(start.Hour).AddMinutes(start.Minute);
            // Only a 23:59 start ends past 23:59, so only that case moves to 0:00 of the next day.
            if (start.AddMinutes(1) > start.Date.AddHours(23).AddMinutes(59))
            {
                start = start.Date.AddDays(1);
            }
            var (_, service, staff) = Book(start);
            var phone = Phone.SignedIn(server);
            // A next-day booking is in tomorrow's feed, one swipe left.
            if (start.Date > DateTime.Today)
            {
                phone.Run("swipe appointmentListView left");
            }
            phone.Run("pick appointmentListView " + Phone.Row(phone.Screen(), staff));
            // Turning the reminder on posts the notification at once, since its time is already
            // due.
            var details = phone.Run("tap reminder_button");
            Assert.Contains("reminder_button Button \"Reminder On\"", details);
            Assert.Contains("notification: Mirevio: ", details);
            // The notification names the service, the staff member and the five minutes.
            Assert.Contains(" having " + service + " with " + staff + " in 5 min", details);

            phone.Run("back");
            phone.Run("tap menuButton");
            var reminders = phone.Run("tap notificationLinearLayout");
            Assert.Contains("text_view_title TextView \"" + service + "\"", reminders);
            Assert.Contains(" by " + staff + "\"", reminders);
            // The negative button keeps the reminder, so it stays listed.
            phone.Run("tap button_view");
            Assert.Contains(service, phone.Run("tap neative_button"));
            phone.Run("tap button_view");
            // The positive button deletes it from the list.
            Assert.DoesNotContain(service, phone.Run("tap positive_button"));
            Assert.StartsWith("activity: HomeActivity", phone.Run("tap back_button"));
        }
    }
}
