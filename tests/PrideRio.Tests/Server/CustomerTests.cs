/*
 * Creates a customer on the fixture's server through the view model, then checks that an edit with
 * cleared names is refused. Signing in first sets the process-wide token that the city, timezone
 * and customer calls use.
 */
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
        public void Customer_EditWithEmptyNames_IsRefusedByTheViewModel()
        {
            server.SignIn();
            var add = new CustomerInsertViewModel { SelectedCity = CityService.GetAllCities(1).First(), SelectedTimezone = TimezoneService.GetAllTimezones().First() };
            add.Customer.FirstName = "Maya";
            add.Customer.LastName = "Rivers";
            add.Insert();
            var id = add.Result.Result[0].Id;

            // The edit starts from a fresh read from the server, not from the insert view model's
            // own Customer.
            var empty = new CustomerInsertViewModel { Customer = CustomerService.GetById(id) };
            empty.Customer.FirstName = empty.Customer.LastName = empty.Customer.UserName = "";
            empty.UpdateCustomer();
            // The message is compared word for word, spelling included. The stored last name must
            // still be Rivers, so the server copy stays unchanged.
            Assert.Equal("Enter atleast Email, First Name, Last Name.", empty.Result.Message);
            Assert.Equal("Rivers", CustomerService.GetById(id).LastName);
        }
    }
}
