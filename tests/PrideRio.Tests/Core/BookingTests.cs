/*
 * Checks the core's booking arithmetic and list shaping without a server or device. It covers
 * grouping feed rows into bookings, a group's status and customer text, the parsed profession
 * catalogue, deal counts, tax totals, the week range and schedule deletion. Feed builds rows whose
 * defaults put them in one group unless a test changes start, staff or service. Ten is a fixed
 * Wednesday morning, so the week maths has a known answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using TalreRia.Core;
using Xunit;

namespace PrideRio.Tests.Core
{
    public class BookingTests
    {
        static readonly DateTime Ten = new DateTime(2024, 3, 6, 10, 0, 0);

        /// <summary>
        /// Id and OrderId get the same number, and every row is approved with the last name Lee, so
        /// customer text reads as the first name followed by Lee.
        /// </summary>
        static BookingFeed Feed(int id, DateTime start, int staff = 1, int service = 1, decimal cost = 20, bool cancelled = false, int quantity = 1, string first = "Ann") =>
            new BookingFeed { Id = id, OrderId = id, AppointmentStartTime = start, StaffId = staff, ServiceId = service, Cost = cost, IsCancelled = cancelled, Quantity = quantity, IsApproved = true, CustomerFirstName = first, CustomerLastName = "Lee" };

        [Fact]
        public void GroupAppointment_GroupsByStartStaffAndService_CostLeavesOutCancelled()
        {
            var groups = AppointmentHelper.GroupAppointment(new List<BookingFeed>
            {
                Feed(1, Ten), Feed(2, Ten, cancelled: true), Feed(3, Ten, staff: 2), Feed(4, Ten.AddHours(1)),
            });
            // Rows 1 and 2 share start, staff 1 and service 1, so they form the first group; row 3
            // differs by staff and row 4 by an hour, which makes three groups. The first group
            // counts both rows but costs 20, because the cancelled row's 20 is left out. Its id is
            // "1-1-" followed by the start time's text.
            Assert.Equal(3, groups.Count);
            Assert.Equal((2, 20m, "1-1-" + Ten), (groups[0].AppointmentCount, groups[0].BookingCost, groups[0].BookingId));
            // Null input yields an empty list, not an exception.
            Assert.Empty(AppointmentHelper.GroupAppointment(null));
        }

        /// <summary>
        /// Flags go in as approved, paid, failed, cancelled. Each later flag that is set overrides
        /// the ones before, so failed beats paid and cancelled beats all. Unapproved with nothing
        /// else set gives "Unapproved", while approved alone leaves the status null.
        /// </summary>
        [Theory]
        [InlineData(false, false, false, false, "Unapproved")]
        [InlineData(false, true, false, false, "Paid")]
        [InlineData(false, true, true, false, "Failed")]
        [InlineData(true, true, true, true, "Cancelled")]
        [InlineData(true, false, false, false, null)]
        public void SetGroupDetail_SingleAppointmentStatus_LaterChecksWin(bool approved, bool paid, bool failed, bool cancelled, string status)
        {
            var feed = Feed(1, Ten);
            feed.IsApproved = approved; feed.IsPaid = paid; feed.IsFailed = failed; feed.IsCancelled = cancelled;
            var booking = AppointmentHelper.SetGroupDetail(AppointmentHelper.GroupAppointment(new List<BookingFeed> { feed })[0]);
            // A lone row is not a group booking and shows the customer's full name.
            Assert.Equal((status, "Ann Lee", false), (booking.AppointmentStatus, booking.BookingCustomerDetail, booking.IsGroupBooking));
        }

        [Fact]
        public void SetGroupDetail_GroupCountsPeopleNotCancelled()
        {
            Booking Group(params BookingFeed[] feeds) => AppointmentHelper.SetGroupDetail(AppointmentHelper.GroupAppointment(feeds.ToList())[0]);

            // With two of the three rows cancelled, the text names the one live customer, Bo.
            Assert.Equal("Bo Lee : [3]", Group(Feed(1, Ten, cancelled: true), Feed(2, Ten, first: "Bo"), Feed(3, Ten, cancelled: true)).BookingCustomerDetail);
            // The live rows' quantities 1 and 2 give "3 People Coming", and the cancelled row's 4
            // is left out. That row's id still appears in AppointmentIdsList.
            var group = Group(Feed(1, Ten, quantity: 1), Feed(2, Ten, quantity: 2), Feed(3, Ten, quantity: 4, cancelled: true));
            Assert.Equal(("3 People Coming : [2]", true), (group.BookingCustomerDetail, group.IsGroupBooking));
            Assert.Equal(new List<int> { 1, 2, 3 }, group.AppointmentIdsList);
            // When every row is cancelled, the group's status is Cancelled.
            Assert.Equal("Cancelled", Group(Feed(1, Ten, cancelled: true), Feed(2, Ten, cancelled: true)).AppointmentStatus);
        }

        [Fact]
        public void ProfessionGroups_ParseFromTheCatalogue()
        {
            // The groups must come back with ids 1 to 15 in order and none empty. The title at
            // index 5 and four profession ids from the second group fix both the order and the
            // content of the parse.
            var groups = ProfessionService.GetProfessionsGroup();
            Assert.Equal(Enumerable.Range(1, 15), groups.Select(g => g.Id));
            Assert.All(groups, g => Assert.NotEmpty(g.Professions));
            Assert.Equal("Photography", groups[5].Title);
            Assert.Equal(new[] { 148, 119, 143, 100 }, groups[1].Professions.Skip(20).Take(4));
        }

        [Fact]
        public void DealCounts_AllActiveInactiveExpired_ExpiringTodayIsExpired()
        {
            // Expiry dates are relative to DateTime.Today, so the counts hold on any day the test
            // runs.
            var vm = new DealViewModel
            {
                DealList = new List<Deal>
                {
                    new Deal { IsEnabled = true, ExpiresOn = DateTime.Today.AddDays(3) },
                    new Deal { IsEnabled = true, ExpiresOn = DateTime.Today.AddDays(1) },
                    new Deal { IsEnabled = false, ExpiresOn = DateTime.Today.AddDays(1) },
                    new Deal { IsEnabled = true, ExpiresOn = DateTime.Today },
                    new Deal { IsEnabled = false, ExpiresOn = DateTime.Today.AddDays(-2) },
                }
            };
            // Counts come as all, active, inactive, expired. Active holds the two enabled deals
            // expiring after today, and inactive holds the one disabled unexpired deal. Expired
            // holds the deal expiring today and the one two days past, whether enabled or not.
            Assert.Equal(new List<int> { 5, 2, 1, 2 }, vm.FilterCount());
            Assert.Equal(2, vm.FilterList("Expired").Count);
            // An unknown filter name returns the very same list instance.
            Assert.Same(vm.DealList, vm.FilterList("Anything"));
        }

        [Fact]
        public void CalculateTax_DiscountsTheServiceThenAddsEachTax()
        {
            var vm = new AppointmentCreateViewModel
            {
                SelectedService = new Service { Price = 100 },
                DiscountValue = 10,
                TaxesList = new List<Tax> { new Tax { Name = "A", Percentage = 5 }, new Tax { Name = "B", Percentage = 8 } },
            };
            // A price of 100 less 10 percent gives 90. The taxes are 5 and 8 percent of that 90,
            // which is 4.5 and 7.2, so the total is 90 + 11.7 = 101.70.
            vm.CalculateTax();
            Assert.Equal((101.70m, 4.5m, 7.2m), (vm.GrandTotal, vm.TaxesList[0].Amount, vm.TaxesList[1].Amount));
            // In the recurring form, two services of 25 give 50, and the 10 percent discount
            // brings it to 45.
            vm.CalculateTax(new List<RecurringModel> { new RecurringModel { Service = new Service { Price = 25 } }, new RecurringModel { Service = new Service { Price = 25 } } }, true);
            Assert.Equal(45m, vm.ServiceAmount - vm.DiscountAmt);
            // A deal of type AMOUNT takes a flat 10 off the 40 price, not 10 percent, which would
            // be 4.
            vm.deal = new Deal { DiscountType = "AMOUNT", DiscountValue = 10 };
            vm.SelectedService.Price = 40;
            vm.CalculateTax();
            Assert.Equal(10m, vm.DiscountAmt);
        }

        [Theory]
        [InlineData("2024-03-06T10:00:00", "2024-03-03T10:00:00", "2024-03-10T09:59:59")] // Wednesday
        public void SetWeekDate_SundayToSaturday(string now, string start, string end)
        {
            var vm = new HomeViewModel();
            vm.SetWeekDate(DateTime.Parse(now));
            Assert.Equal((DateTime.Parse(start), DateTime.Parse(end)), (vm.StartDate, vm.EndDate));
            Assert.Equal(7, vm.weekDateRange.Count);
            Assert.Equal(DayOfWeek.Saturday, vm.weekDateRange.Last().DayOfWeek);
        }

        [Fact]
        public void DeleteSchedule_WithStaffAndService_TakesTheRowsOfBoth()
        {
            var vm = new WorkScheduleViewModel();
            vm.SelectedWorkScheduleList.AddRange(new[] { new WorkSchedule { Id = 1, StaffId = 1, ServiceId = 5 }, new WorkSchedule { Id = 2, StaffId = 2, ServiceId = 5 }, new WorkSchedule { Id = 3, StaffId = 1, ServiceId = 6 } });
            // Only row 1 matches both staff 1 and service 5; the staff-only and service-only
            // matches are not taken.
            Assert.Equal(new[] { 1 }, vm.DeleteSchedule(1, 5, "MONDAY", 1).Select(s => s.Id));
        }
    }
}
