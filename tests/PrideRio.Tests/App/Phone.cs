using System;
using System.IO;
using System.Linq;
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

        /// <summary>Runs the commands one after another and returns the screen after the last.</summary>
        public static string Do(Device phone, params string[] commands)
        {
            string screen = null;
            foreach (var command in commands)
            {
                screen = phone.Run(command);
            }
            return screen;
        }

        /// <summary>Runs the commands while the server cannot be reached, as with no network, and returns the screen after the last.</summary>
        public static string Unreachable(Device phone, params string[] commands)
        {
            var url = Environment.GetEnvironmentVariable("PRIDERIO_SERVER");
            Environment.SetEnvironmentVariable("PRIDERIO_SERVER", "http://127.0.0.1:9");
            try
            {
                return Do(phone, commands);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PRIDERIO_SERVER", url);
            }
        }

        /// <summary>The number of the first list row on the screen that shows this text.</summary>
        public static int Row(string screen, string text)
        {
            return int.Parse(screen.Split("    row ").Skip(1).First(r => r.Contains(text)).Split(':')[0]);
        }

        public static string SignIn(Device phone, string user, string password)
        {
            phone.Run("type UserNameText " + user);
            phone.Run("type PasswordText " + password);
            return phone.Run("tap LogInButton");
        }
    }
}
