using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Data.Models;
using PrideRio.Core;
using PrideRio.Core.Data.Services;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    [Collection(ServerCollection.Name)]
    public class AppointmentTests
    {
        readonly ServerFixture server;
        // A Monday one to two weeks ahead; the staff member works 9:00-11:00 on Mondays.
        static readonly DateTime Day = DateTime.Today.AddDays(7 + ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7);

        public AppointmentTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>A service and a staff member who gives it on Monday mornings (set up as the settings screens do).</summary>
        static (Service Service, Staff Staff) ServiceAndStaff(string title)
        {
            var category = ServiceCategoryService.Insert(new Category { Name = "Hair" }).Result[0];
            var service = ServiceService.Insert(new Service { Title = title, DurationInMinutes = 30, Price = 20, Capacity = 2, Category = category }).Result[0];
            var staff = StaffService.Insert(new Staff { Name = "Bo " + title }).Result[0];
            WorkScheduleService.RegularInsert(new List<RegularWorkScheduleSubmitModel>
            {
                new RegularWorkScheduleSubmitModel { StaffId = new List<int> { staff.Id }, ServiceId = new List<int> { service.Id }, WorkDay = new List<string> { "MONDAY" }, StartTime = Day.AddHours(9), EndTime = Day.AddHours(11) },
            });
            return (service, staff);
        }

        static string Dump(Android.App.Device phone, params string[] commands)
        {
            var all = "";
            foreach (var c in commands)
            {
                all += "> " + c + "\n" + phone.Run(c);
            }
            System.IO.File.WriteAllText("/tmp/pr/appointments/dump/last.txt", all);
            return all;
        }

        [Fact]
        public void Explore()
        {
            var phone = Phone.SignedIn(server);
            var (service, staff) = ServiceAndStaff("Cut");
            Dump(phone, "tap addAppointmentButton", "tap selectServiceLayout", "pick listSelectService 1", "tap selectStaffLayout", "pick StaffListView 0", "tap selectDateText", $"date {Day.Year} {Day.Month} {Day.Day}", "tap selectTimeText", "pick availableTimeListView 1", "tap selectTimeButton", "tap unkownCustomerLayout", "tap addAppointmentButton", "pick appointmentListView 0");
        }
    }
}
