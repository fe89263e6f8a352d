using System;
using System.IO;
using Android.App;
using PrideRio.Tests.Server;
using Xunit;

namespace PrideRio.Tests.App
{
    /// <summary>
    /// Starts the app on the stand-in device from its MainLauncher, as a person does, against the
    /// test's server. Each fresh start gets its own settings file, account store and offline
    /// database, as a newly installed app does.
    /// </summary>
    public static class Phone
    {
        public static Device Start() => Device.Start(typeof(PrideRio.Droid.MainApp).Assembly);

        public static Device FreshStart(ServerFixture server)
        {
            var folder = Path.Combine(server.Folder, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("PRIDERIO_SETTINGS", Path.Combine(folder, "settings.json"));
            Environment.SetEnvironmentVariable("HOME", folder);
            return Start();
        }

        /// <summary>A fresh start, signed in as the seed business's admin on the login screen.</summary>
        public static Device SignedIn(ServerFixture server)
        {
            var phone = FreshStart(server);
            SignIn(phone, ServerFixture.AdminUser, ServerFixture.AdminPassword);
            Assert.StartsWith("activity: HomeActivity", phone.Screen());
            return phone;
        }

        public static string SignIn(Device phone, string user, string password)
        {
            phone.Run("type UserNameText " + user);
            phone.Run("type PasswordText " + password);
            return phone.Run("tap LogInButton");
        }
    }
}
