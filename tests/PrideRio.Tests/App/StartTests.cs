/*
 * Drives the Android app end to end against the fixture's server through a Phone helper, which
 * returns each screen as text. That text starts with "activity: " and the current activity name,
 * then lists views as id, type and quoted text. Each test begins with Phone.FreshStart, then signs
 * in, taps views by id and relaunches with Phone.Start, so what a later launch shows depends on
 * what the earlier session kept. The class belongs to the shared server collection, so xUnit never
 * runs it in parallel with other classes that touch the process-wide server address and settings
 * file.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using PrideRio.Droid;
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

            // Phone.Start takes no server, unlike FreshStart, so reaching HomeActivity here shows
            // the token from the sign-in survived a relaunch.
            phone = Phone.Start();
            Assert.StartsWith("activity: HomeActivity", phone.Screen());
            // Logout must drop the kept token: both the current screen and a brand new launch land
            // on LogInActivity.
            Assert.StartsWith("activity: LogInActivity", phone.Run("tap logoutButton"));
            Assert.StartsWith("activity: LogInActivity", Phone.Start().Screen());
        }

        [Fact]
        public void RememberMe_FillsInTheLoginAfterLogout_WithoutThePasswordInTheSettings()
        {
            var phone = Phone.FreshStart(server);
            // The remember box has to be ticked before signing in, because the sign-in is what
            // stores the credentials.
            phone.Run("tap RememberCheckBox");
            Phone.SignIn(phone, ServerFixture.AdminUser, ServerFixture.AdminPassword);
            // The settings file named by PRIDERIO_SETTINGS must not hold the password as plain
            // text, yet the form shown after logout is still expected to be filled with it.
            Assert.DoesNotContain(ServerFixture.AdminPassword, File.ReadAllText(Environment.GetEnvironmentVariable("PRIDERIO_SETTINGS")));

            var login = phone.Run("tap logoutButton");
            Assert.Contains("UserNameText EditText \"" + ServerFixture.AdminUser + "\"", login);
            Assert.Contains("PasswordText EditText \"" + ServerFixture.AdminPassword + "\"", login);
        }

        [Fact]
        public void AddAppointmentShortcut_OpensTheBookingForm_OnlyOnceSignedIn()
        {
            // Each call launches the app fresh from the add-appointment intent instead of the
            // launcher, with no saved state.
            Device Shortcut() => Device.Start(typeof(MainApp).Assembly, null, new Intent("com.mirevio.android.ADD_APPOINTMENT"));

            Phone.FreshStart(server);
            var refused = Shortcut();
            Assert.StartsWith("activity: LogInActivity", refused.Screen());
            // Before sign-in the shortcut must stop at login without ever creating the booking
            // activity.
            Assert.DoesNotContain(refused.Activities, a => a is AddAppointmentActivity);

            // Signs in on the refused device, so the next shortcut launch opens the form directly.
            Phone.SignIn(refused, ServerFixture.AdminUser, ServerFixture.AdminPassword);
            Assert.StartsWith("activity: AddAppointmentActivity", Shortcut().Screen());
        }

        [Fact]
        public void WrongPassword_ShowsTheAppsAlert_AndForgotPasswordOpensItsScreen()
        {
            var phone = Phone.FreshStart(server);
            var refused = Phone.SignIn(phone, ServerFixture.AdminUser, "not-the-password");
            Assert.StartsWith("activity: LogInActivity", refused);
            // The refusal appears in the app's own message dialog, which must be dismissed with
            // Message_btnOk before ForgotPasswordButton can be tapped.
            Assert.Contains("lblMessage TextView \"The user name or password is incorrect.\"", refused);

            phone.Run("tap Message_btnOk");
            Assert.StartsWith("activity: ForgotPasswordActivity", phone.Run("tap ForgotPasswordButton"));
        }
    }
}
