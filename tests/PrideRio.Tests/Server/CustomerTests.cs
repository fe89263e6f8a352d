using System;
using System.Linq;
using PrideRio.Core.Data.Services;
using PrideRio.Core.ViewModel;
using Xunit;

namespace PrideRio.Tests.Server
{
    [Collection(ServerCollection.Name)]
    public class CustomerTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public CustomerTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Customer_AddSearchEdit_EmptyNamesRefused()
        {
            server.SignIn();
            var last = "Stone" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var add = new CustomerInsertViewModel { SelectedCity = CityService.GetAllCities(1).First(), SelectedTimezone = TimezoneService.GetAllTimezones().First() };
            add.Customer.FirstName = "Maya";
            add.Customer.LastName = last;
            add.Insert();
            Assert.True(add.Result.IsSuccess);
            var id = add.Result.Result[0].Id;

            Assert.Equal(new[] { id }, new CustomerSearchViewModel().SearchCustomer(last.ToLower()).Select(c => c.Id));

            var edit = new CustomerInsertViewModel { Customer = CustomerService.GetById(id) };
            edit.Customer.LastName = "Rivers";
            edit.UpdateCustomer();
            Assert.True(edit.Result.IsSuccess);
            Assert.Equal(("Maya", "Rivers"), (CustomerService.GetById(id).FirstName, CustomerService.GetById(id).LastName));

            var empty = new CustomerInsertViewModel { Customer = CustomerService.GetById(id) };
            empty.Customer.FirstName = empty.Customer.LastName = empty.Customer.UserName = "";
            empty.UpdateCustomer();
            Assert.Equal("Enter atleast Email, First Name, Last Name.", empty.Result.Message);
            Assert.Equal("Rivers", CustomerService.GetById(id).LastName);
        }
    }
}
