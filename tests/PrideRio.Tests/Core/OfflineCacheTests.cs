/*
 * Writes and reads the core services' offline SQLite copies, with the database path passed to
 * every call. The tests check which writes replace and which add: single-row settings, customer
 * lists with nested objects, orders keyed by id, local reminders and cached booking feeds. xUnit
 * builds a new instance for each test, so each test gets its own database file, which Dispose
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using Xunit;

namespace PrideRio.Tests.Core
{
    /// <summary>
    /// The services' offline copies in a temporary SQLite file.
    /// </summary>
    public class OfflineCacheTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps tests from sharing a file, even when they run at the same time
        /// or after an aborted run.
        /// </summary>
        readonly string dbPath = Path.Combine(Path.GetTempPath(), "priderio-core-" + Guid.NewGuid() + ".db3");

        public void Dispose() => File.Delete(dbPath);

        [Fact]
        public void SingleRowCache_ReplacedAndReadAsRowOne()
        {
            // The second insert replaces the first: the read returns the StaffAlias object from
            // the second JSON.
            BusinessSettingService.InsertBusinessSettingOffline("{\"ServiceAlias\":null}", dbPath);
            BusinessSettingService.InsertBusinessSettingOffline("{\"StaffAlias\":{}}", dbPath);
            Assert.NotNull(BusinessSettingService.GetBusinessSettingOffline(dbPath).StaffAlias);
        }

        [Fact]
        public void CustomersWithNestedObjects_RoundTripAsJson()
        {
            var customers = new List<Customer>
            {
                new Customer { Id = 4, FirstName = "Ann", Address = new Address { Address1 = "1 Rua Sol", City = new City { Name = "Rio" } } },
                new Customer { Id = 5, FirstName = "Bo" },
            };
            // Inserting the same list twice still reads back exactly ids 4 and 5, so a repeated
            // insert doesn't duplicate rows. The nested Address and City come back intact.
            CustomerService.InsertOfflineCustomerList(customers, dbPath);
            CustomerService.InsertOfflineCustomerList(customers, dbPath);
            var read = CustomerService.GetOfflineCustomer(dbPath);
            Assert.Equal(new[] { 4, 5 }, read.Select(c => c.Id));
            Assert.Equal("Rio", read[0].Address.City.Name);
        }

        [Fact]
        public void Orders_OneRowPerOrderId()
        {
            // The order's fields come from parsing its Order JSON. A second insert with the same
            // OrderId replaces the first, and an id never stored reads as null.
            OrderService.InsertOrderOffline(new SLOrder { OrderId = 8, Order = "{\"OrderId\":8,\"Note\":\"old\"}" }, dbPath);
            OrderService.InsertOrderOffline(new SLOrder { OrderId = 8, Order = "{\"OrderId\":8,\"Note\":\"new\"}" }, dbPath);
            OrderService.InsertOrderOffline(new SLOrder { OrderId = 9, Order = "{\"OrderId\":9}" }, dbPath);
            var order = OrderService.GetOrderOffline(8, dbPath);
            Assert.Equal((8, "new"), (order.OrderId, order.Note));
            Assert.Null(OrderService.GetOrderOffline(7, dbPath));
        }

        [Fact]
        public void LocalReminders_StartedOnesArePurgedOnRead_DeletedById()
        {
            // Reminder 1 started an hour ago and is purged when the list is read. Reminder 3 is
            // deleted by its id alone, which leaves only reminder 2.
            foreach (var (id, start) in new[] { ("1", DateTime.Now.AddHours(-1)), ("2", DateTime.Now.AddHours(2)), ("3", DateTime.Now.AddDays(1)) })
                NotificationService.InsertOfflineLocalNotification(new LocalNotification { Id = id, AppointmentStartTime = start }, dbPath);
            NotificationService.DeleteOfflineLocalNotification(new LocalNotification { Id = "3" }, dbPath);
            Assert.Equal(new[] { "2" }, NotificationService.GetOfflineLocalNotificationList(dbPath).Select(n => n.Id));
        }

        [Fact]
        public void Bookings_CachedForOfflineHome()
        {
            var day = DateTime.Today.AddDays(1).AddHours(9);
            AppointmentFeedService.InsertOfflineBookingList("[{\"Id\":1,\"StaffId\":2,\"ServiceId\":3,\"AppointmentStartTime\":\"" + day.ToString("s") + "\",\"Cost\":5}]", dbPath, true, true);
            // This second call, with both flags false, adds to the first call's rows instead of
            // replacing them, so the home view model reads two feed rows.
            AppointmentFeedService.InsertOfflineBookingList("[{\"Id\":2,\"AppointmentStartTime\":\"" + day.AddDays(30).ToString("s") + "\"}]", dbPath, false, false);

            var vm = new PrideRio.Core.ViewModel.HomeViewModel();
            vm.GetOfflineBookingFeed(dbPath);
            Assert.Equal(2, vm.BookingFeed.Count);
        }
    }
}
