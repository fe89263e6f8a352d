using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using PrideRio.Core.ViewModel;
using PrideRio.Server;
using Xunit;

namespace PrideRio.Tests.Server
{
    /// <summary>
    /// Starts the booking server (stubs/Server) on a free loopback port and points the core at it
    /// through PRIDERIO_SERVER; the app's settings file and offline database go to a fresh
    /// temporary folder. The address, the token and the settings are process-wide, so every class
    /// that uses it joins the one "server" collection, so they run one at a time, and each class gets a server of its own.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string AdminUser = "admin@riostudio.test";
        public const string AdminPassword = "Admin#2026";

        public WebApplication App { get; }
        public string Url { get; }
        public string Folder { get; }
        public string DbPath => Path.Combine(Folder, "PrideRio.db3");
        public Backend Backend => ServerApp.Backend(App);

        public ServerFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "priderio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("PRIDERIO_SETTINGS", Path.Combine(Folder, "settings.json"));
            App = ServerApp.Start("http://127.0.0.1:0");
            Url = ServerApp.Address(App);
            Environment.SetEnvironmentVariable("PRIDERIO_SERVER", Url);
        }

        /// <summary>Signs in as the seed business's admin, as the login screen does.</summary>
        public void SignIn()
        {
            new LoginViewModel { Username = AdminUser, Password = AdminPassword, MirevioName = "" }.LoginCommandNew();
        }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("PRIDERIO_SERVER", null);
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>The classes that start a server or the device run one at a time; each class has its own server.</summary>
    [CollectionDefinition(Name)]
    public class ServerCollection
    {
        public const string Name = "server";
    }
}
