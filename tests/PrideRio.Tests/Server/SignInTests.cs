using PrideRio.Core.Data.Services;
using PrideRio.Core.Helpers;
using Xunit;

namespace PrideRio.Tests.Server
{
    [Collection(ServerCollection.Name)]
    public class SignInTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture server;

        public SignInTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void SignIn_HeldLoginGetsTokenAndClaims_WrongPasswordRefused()
        {
            var login = server.SignIn();
            Assert.True(login.Result.IsSuccess);
            Assert.Equal(("ADMIN", login.Me.Name), (Settings.RoleKEY, LoginService.GetAccountClaims().Name));

            var wrong = server.SignIn(password: "not-the-password");
            Assert.False(wrong.Result.IsSuccess);
            Assert.False(string.IsNullOrEmpty(wrong.Result.Message));
            Assert.False(server.SignIn(user: "someone@else.test").Result.IsSuccess);
        }

        [Fact]
        public void Calls_WithoutAValidToken_AreRefused()
        {
            TokenHelper.TokenKey = "not-a-token";
            Assert.Throws<System.UnauthorizedAccessException>(() => CustomerService.GetAllCustomers(null));
            server.SignIn();
            Assert.NotNull(CustomerService.GetAllCustomers(null));
        }
    }
}
