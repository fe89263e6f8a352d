using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Xunit;

namespace PrideRio.Tests.Server
{
    /// <summary>What the server computes, each through the core call that uses it.</summary>
    [Collection(ServerCollection.Name)]
    public class ComputedTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;
        // A Monday one to two weeks ahead; the staff member works 9:00-11:00 on Mondays.
        static readonly DateTime Day = DateTime.Today.AddDays(7 + ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7);

        public ComputedTests(ServerFixture server)
        {
            this.server = server;
            server.SignIn();
        }

        /// <summary>A new service and staff member with Monday hours (sent as a batch), and a 30-minute booking at 9:30.</summary>
        (Service Service, Staff Staff, Order Order) Book()
        {
            var service = ServiceService.Insert(new Service { Title = "Cut", DurationInMinutes = 30, Price = 20, Capacity = 1 }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Bo" }).Result[0];
            var hours = WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { "MONDAY" }, StartTime = Day.AddHours(9), EndTime = Day.AddHours(11) },
            });
            Assert.True(hours.Single().IsSuccess);
            var order = OrderService.Insert(Order(service, staff, Day.AddHours(9.5)));
            Assert.True(order.IsSuccess);
            return (service, staff, order.Result[0]);
        }

        static SubmitOrder Order(Service service, Staff staff, DateTime start) => new SubmitOrder
        {
            CustomerId = 1,
            AddOn = new List<OrderAddOn>(),
            CustomField = new List<CustomField>(),
            DiscountCode = "",
            Appointments = new List<SubmitAppointment> { new SubmitAppointment { ServiceId = service.Id, StaffId = staff.Id, StartTime = start, EndTime = start.AddMinutes(30), Quantity = 1, AddOn = new List<OrderAddOn>() } },
        };

        [Fact]
        public void AvailableTimes_LeaveOutBookedTime_MarkBlockedTime()
        {
            var (service, staff, _) = Book();
            BlockTimeDateService.Insert(new List<FutureUnavailability> { new FutureUnavailability { Type = "BLOCKTIME", StaffId = staff.Id, StartDateTime = Day.AddHours(10.5), EndDateTime = Day.AddHours(11) } });

            var times = AvailableTimeService.GetAvailableTimes(service.Id, staff.Id, Day, 30);
            Assert.Equal(new[] { 9, 10, 10.5 }, times.Select(t => (t.StartTime - Day).TotalHours));
            Assert.Equal(new[] { false, false, true }, times.Select(t => t.IsBlocked));
            Assert.Empty(AvailableTimeService.GetAvailableTimes(service.Id, staff.Id, Day.AddDays(1), 30));
            Assert.False(OrderService.Insert(Order(service, staff, Day.AddHours(9.5))).IsSuccess);
        }

        [Fact]
        public void PointOfSalePayment_StaysUnpaid_UntilTheTestSetsItPaid()
        {
            var (_, _, order) = Book();
            var option = BusinessSettingService.GetBusinessSetting(server.DbPath).PaymentOption;
            option.PaymentGateWay[0].Setting.Single(s => s.Name == "enable").Value = "true";
            Assert.True(BusinessSettingService.UpdateSetting("PaymentOption", option).IsSuccess);

            var payment = new AddPaymentViewModel { Order = OrderService.GetOrder(order.OrderId, server.DbPath, false) };
            payment.GetBatchForPayment();
            Assert.Contains("SQUARE", payment.GetPaymentOptionList());
            payment.VerifyPayment(20, 0, 0, "", "");
            Assert.Equal(20m, payment.PosResult.Result[0].amount);

            var unpaid = SquareHelper.UpdateSquarePaymentOrder(order.OrderId.ToString(), "transaction-1", "client-1", null);
            Assert.False(unpaid.IsSuccess);
            Assert.Equal(0m, OrderService.GetOrder(order.OrderId, server.DbPath, false).AmountPaid);

            server.Backend.SetPaid(order.OrderId);
            Assert.True(SquareHelper.UpdateSquarePaymentOrder(order.OrderId.ToString(), "transaction-1", "client-1", null).IsSuccess);
            var paid = OrderService.GetOrder(order.OrderId, server.DbPath, false);
            Assert.Equal((20m, true), (paid.AmountPaid, paid.Appointments.Single().IsPaid));
        }
    }
}
