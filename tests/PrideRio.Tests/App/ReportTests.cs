using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.ViewModel;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>The reports (Home menu > Reports) and the reviews (Home menu > Reviews), each over data made as the app makes it.</summary>
    [Collection(ServerCollection.Name)]
    public class ReportTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        /// <summary>
        /// Read once, when the class is first used, so the bookings and the month-start check in a
        /// test use the same date.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;

        public ReportTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>A customer, and a 30-minute booking of a new service with a new staff member on a day (working 0:00-2:00 that day), as the settings and booking screens make them.</summary>
        static (Customer Customer, Staff Staff, Order Order) Book(string name, DateTime day, bool sms = false)
        {
            var customer = CustomerService.Insert(new Customer { FirstName = name, LastName = "Reyes", UserName = name.ToLower() + "@mail.test", ContactNumber = new CustomerContactNumber { Cell = "555" + name.Length } }).Result[0];
            var service = ServiceService.Insert(new Service { Title = "Cut " + name, DurationInMinutes = 30, Price = 20, Capacity = 1 }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Bo " + name }).Result[0];
            // The weekday name is uppercased, so a Monday gives "MONDAY". DateTime.Today is
            // midnight, so the window runs 0:00-2:00, which holds the 30-minute booking made
            // below.
            WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { day.DayOfWeek.ToString().ToUpper() }, StartTime = day, EndTime = day.AddHours(2) },
            });
            // The empty lists and empty discount code give an order with no extras. Only sms
            // decides whether the booking sends a text; SmsAndCreditReports passes true.
            var order = OrderService.Insert(new SubmitOrder
            {
                CustomerId = customer.Id, AddOn = new List<OrderAddOn>(), CustomField = new List<CustomField>(), DiscountCode = "", Sms = sms,
                Appointments = new List<SubmitAppointment> { new SubmitAppointment { ServiceId = service.Id, StaffId = staff.Id, StartTime = day, EndTime = day.AddMinutes(30), Quantity = 1, AddOn = new List<OrderAddOn>() } },
            });
            // Puts the server's message in the failure output when the booking is refused.
            Assert.True(order.IsSuccess, order.Message);
            return (customer, staff, order.Result[0]);
        }

        /// <summary>The row of a list on the screen that shows the text.</summary>
        static int RowOf(string screen, string list, string text)
        {
            // Stays -1 until a row marker has been read, so text that appears before any row, or
            // text that is never found, gives -1.
            int row = -1;
            // Searching starts at the list's name. If that name is not on the screen, IndexOf
            // gives -1 and Substring throws, which fails the test.
            foreach (var line in screen.Substring(screen.IndexOf(" " + list + " ")).Split('\n').Select(l => l.Trim()))
            {
                if (line.StartsWith("row "))
                {
                    // For example, "row 3:" gives "3:" after the first four characters are
                    // dropped, and 3 once the colon is trimmed. The lines are trimmed first so
                    // that indented row markers still match.
                    row = int.Parse(line.Substring(4).TrimEnd(':'));
                }
                else if (line.Contains(text))
                {
                    // Returns the last row marker seen before the matching line, which is the row
                    // that contains it.
                    return row;
                }
            }
            return -1;
        }

        /// <summary>
        /// The live profile of business 1 on the test server. Writing to it changes what the server
        /// reports back, as the SMS credit test does.
        /// </summary>
        JObject Business => server.Backend.Businesses.First(b => b.Id == 1).Profile;

        /// <summary>Adds a review as the business's customers write them (outside the app, which only asks for them).</summary>
        JObject Review(Customer customer, string comment)
        {
            var business = server.Backend.Businesses.First(b => b.Id == 1);
            // Creates the reviews table the first time it is needed, so the first review added to
            // a business has somewhere to go.
            if (!business.Tables.TryGetValue("reviews", out var reviews))
            {
                business.Tables["reviews"] = reviews = new List<JObject>();
            }
            // NextId++ takes the backend's counter and moves it on by one. Reply starts as null so
            // that tests can tell whether a reply was saved.
            var review = new JObject { ["Id"] = server.Backend.NextId++, ["CustomerId"] = customer.Id, ["Rating"] = 100, ["Comment"] = comment, ["ReviewDate"] = DateTime.Now, ["Reply"] = null };
            reviews.Add(review);
            // Returns the same object the table holds, so the reviews test can read from it the
            // reply the app saves.
            return review;
        }

        [Fact]
        public void AppointmentReport_ListsThisMonthsBookings_ForTheStaffPicked()
        {
            var phone = Phone.SignedIn(server);
            Book("Ana", Today);
            // Two bookings today, so the unfiltered month report has to list both names.
            Book("Ben", Today);
            phone.Run("tap menuButton");
            phone.Run("tap reportLinearLayout");
            var report = phone.Run("tap AppointmentReportsLayout");
            Assert.Contains("Ana Reyes", report);
            Assert.Contains("Ben Reyes", report);

            phone.Run("tap filterButton");
            var staff = phone.Run("pick CategoryListView 1");
            // The row is found by the staff member's name instead of a fixed number, because
            // earlier tests leave other staff on the shared server.
            phone.Run("pick StaffListView " + RowOf(staff, "StaffListView", "Bo Ana"));
            report = phone.Run("tap ApplyFilterButton");
            // After filtering on Bo Ana, only Ana's booking is counted.
            Assert.Contains("totalRecordTextView TextView \"1\"", report);
            Assert.Contains("Ana Reyes", report);
            Assert.DoesNotContain("Ben Reyes", report);
            // Reopened and applied again, the filter keeps the staff picked before.
            phone.Run("tap filterButton");
            Assert.DoesNotContain("Ben Reyes", phone.Run("tap ApplyFilterButton"));

            // A custom span with no dates picked: OK only closes the dialog.
            phone.Run("tap Dropdown1Layout");
            phone.Run("pick Dropdown1Layout 8");
            report = phone.Run("tap okButton");
            Assert.StartsWith("activity: AppointmentReportsActivity", report);
            Assert.DoesNotContain("dialog:", report);
            // The span shown still begins on the first of the current month, in "MMM dd, yyyy"
            // form: abbreviated month, two-digit day, four-digit year.
            Assert.Contains(new DateTime(Today.Year, Today.Month, 1).ToString("MMM dd, yyyy") + " - ", report);
        }

        [Fact]
        public void SalesAndTipsReports_ShowThePaymentTaken()
        {
            var phone = Phone.SignedIn(server);
            var (_, _, order) = Book("Eva", Today);
            // Takes payment straight through the view model. The sales report's $25 is the 20 and
            // 5 passed here added together, and the tips report shows the 5.
            new AddPaymentViewModel().CallPayment(0, "", order.OrderId.ToString(), 20, 5, 0, "", "cash", 1, false);

            phone.Run("tap menuButton");
            phone.Run("tap reportLinearLayout");
            var sales = phone.Run("tap SalesReportsLayout");
            Assert.Contains("CustomerText TextView \"Eva Reyes\"", sales);
            Assert.Contains("AmountText TextView \"$25\"", sales);
            // Goes back to the reports menu before the tips report is opened.
            phone.Run("back");
            var tips = phone.Run("tap TipsReportsLayout");
            Assert.Contains("Tips Reports", tips);
            Assert.Contains("Tips: $5.0", tips);
        }

        [Fact]
        public void CustomerReport_ListsNewCustomers_ByVerifiedStatus()
        {
            var phone = Phone.SignedIn(server);
            // Added with no cell number and no verification step. The filter below then leaves her
            // out.
            CustomerService.Insert(new Customer { FirstName = "Olga", LastName = "Reyes", UserName = "olga@mail.test" });
            phone.Run("tap menuButton");
            phone.Run("tap reportLinearLayout");
            Assert.Contains("Olga Reyes", phone.Run("tap CustomerReportsLayout"));

            phone.Run("tap ReportFilterButton");
            // After the filter on row 0 of the status list is applied, Olga is not listed,
            // although the report keeps its own screen.
            phone.Run("pick CustomerStatusListView 0");
            var verified = phone.Run("tap ApplyFilterButton");
            Assert.StartsWith("activity: CustomerReportsActivity", verified);
            Assert.DoesNotContain("Olga Reyes", verified);
        }

        /// <summary>A booking's SMS goes out while the business has SMS credit (bought outside the app).</summary>
        [Fact]
        public void SmsAndCreditReports_ShowBookingTexts()
        {
            var phone = Phone.SignedIn(server);
            // Gives the business credit for two texts, so the booking's SMS can be sent.
            Business["BusinessAddOn"]["SmsCredit"] = 2;
            Book("Ugo", Today, true);

            phone.Run("tap menuButton");
            phone.Run("tap reportLinearLayout");
            var sms = phone.Run("tap SmsReportsLayout");
            Assert.Contains("Sent to: User", sms);
            Assert.Contains("TotalRecordText TextView \"1\"", sms);
            phone.Run("tap FilterButton");
            // Filtering on recipient row 0 leaves nothing, because the one text counted was sent
            // to User.
            phone.Run("pick SmsRecipientListView 0");
            Assert.Contains("TotalRecordText TextView \"0\"", phone.Run("tap ApplyFilterButton"));
            phone.Run("back");

            var credits = phone.Run("tap CreditChargeReportsLayout");
            Assert.Contains("Charged For: SMS", credits);
            Assert.Contains("Booking: Cut Ugo with Bo Ugo", credits);
            // Sets the credit back to 0 so that later tests on the shared server start with none.
            Business["BusinessAddOn"]["SmsCredit"] = 0;
        }

        /// <summary>Reminder e-mails (on, 24 hours ahead, in the seed's settings) for tomorrow's booking went out at booking.</summary>
        [Fact]
        public void AlertReport_ListsRemindersSent()
        {
            var phone = Phone.SignedIn(server);
            // The booking is tomorrow, so it falls inside the 24-hour reminder window the test
            // describes.
            Book("Lea", Today.AddDays(1));

            phone.Run("tap menuButton");
            phone.Run("tap reportLinearLayout");
            var alerts = phone.Run("tap AlertReportsLayout");
            // The double space between the names is the way the alert report shows them.
            Assert.Contains("Lea  Reyes", alerts);
            // The verbatim string holds a backslash and an n as two characters, matching the way
            // the screen text writes the line break.
            Assert.Contains(@"Cut Lea\nBy Bo Lea", alerts);

            phone.Run("tap FilterButton");
            phone.Run("type EmailFilterText nobody@");
            Assert.Contains("TotalRecordText TextView \"0\"", phone.Run("tap ApplyFilterButton"));
            phone.Run("tap FilterButton");
            phone.Run("type EmailFilterText lea@");
            Assert.Contains("Lea  Reyes", phone.Run("tap ApplyFilterButton"));
        }

        [Fact]
        public void Reviews_ListedAndRepliedTo_NotWithAnEmptyReply()
        {
            var phone = Phone.SignedIn(server);
            var (customer, _, _) = Book("Ada", Today);
            var review = Review(customer, "Great cut");
            // A second review with no comment, so the list also has to show a review that has only
            // a rating.
            Review(customer, null);
            phone.Run("tap menuButton");
            var list = phone.Run("tap reviewsLinearLayout");
            Assert.Contains("Great cut", list);
            // "Excellent" is how the list shows the rating of 100 that Review gives.
            Assert.Contains("Excellent", list);
            var row = RowOf(list, "ReviewsListView", "Great cut");

            // The "#row" suffix aims the tap at the reply control inside that row.
            phone.Run("tap replyLinearLayout#" + row);
            phone.Run("tap btn_dia");
            // Sending an empty reply leaves the stored reply as null.
            Assert.Equal(JTokenType.Null, review["Reply"].Type);

            phone.Run("tap replyLinearLayout#" + row);
            phone.Run("type text_name Thank you, Ada");
            phone.Run("tap btn_dia");
            Assert.Equal("Thank you, Ada", (string)review["Reply"]);

            // Picking the row opens the review's detail screen.
            var detail = phone.Run("pick ReviewsListView " + row);
            Assert.Contains("review_text_TextView TextView \"Great cut\"", detail);
        }
    }
}
