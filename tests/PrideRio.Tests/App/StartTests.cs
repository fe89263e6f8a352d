using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    [Collection(ServerCollection.Name)]
    public class StartTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public StartTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void NewUser_SignsIn_ToHome_AndTheKeptTokenSkipsTheLogin_UntilLogout()
        {
            var phone = Phone.FreshStart(server);
            Assert.StartsWith("activity: LogInActivity", phone.Screen());

            var home = Phone.SignIn(phone, ServerFixture.AdminUser, ServerFixture.AdminPassword);
            Assert.StartsWith("activity: HomeActivity", home);
            Assert.Contains("customerText TextView \"Rio  Studio \"", home);
            Assert.Contains("calendarView MaterialCalendarView", home);

            phone = Phone.Start();
            Assert.StartsWith("activity: HomeActivity", phone.Screen());
            Assert.StartsWith("activity: LogInActivity", phone.Run("tap logoutButton"));
            Assert.StartsWith("activity: LogInActivity", Phone.Start().Screen());
        }

        [Fact]
        public void WrongPassword_ShowsTheAppsAlert_AndForgotPasswordOpensItsScreen()
        {
            var phone = Phone.FreshStart(server);
            var refused = Phone.SignIn(phone, ServerFixture.AdminUser, "not-the-password");
            Assert.StartsWith("activity: LogInActivity", refused);
            Assert.Contains("lblMessage TextView \"The user name or password is incorrect.\"", refused);

            phone.Run("tap Message_btnOk");
            Assert.StartsWith("activity: ForgotPasswordActivity", phone.Run("tap ForgotPasswordButton"));
        }
    }
}
