// Stand-ins for Xamarin.Auth (accounts kept as JSON in the device's data folder, so they last between runs) and Xamarin.Mobile's Xamarin.Contacts (contact records).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account() { }
        public Account(string username) { Username = username; }
        public string Username { get; set; }
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
    }

    public abstract class AccountStore
    {
        public static AccountStore Create() => new FileAccountStore();
        /// <summary>
        /// The context is ignored; every store reads and writes accounts.json under the device's
        /// data folder as plain JSON, while the real Android store keeps accounts in a
        /// password-protected keystore file among the app's files.
        /// </summary>
        public static AccountStore Create(Context context) => new FileAccountStore();
        public abstract IEnumerable<Account> FindAccountsForService(string serviceId);
        public abstract void Save(Account account, string serviceId);
        public abstract void Delete(Account account, string serviceId);
    }

    // Accounts by service, in accounts.json; saving an account replaces the one of the same user name.
    internal sealed class FileAccountStore : AccountStore
    {
        static readonly object gate = new object();
        static string FilePath => Path.Combine(Device.DataDir, "accounts.json");

        static Dictionary<string, List<Account>> Load() => File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, List<Account>>>(File.ReadAllText(FilePath)) : new Dictionary<string, List<Account>>();

        static void Store(Dictionary<string, List<Account>> all)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }

        public override IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            lock (gate) return Load().TryGetValue(serviceId, out var list) ? list : new List<Account>();
        }

        public override void Save(Account account, string serviceId)
        {
            lock (gate)
            {
                var all = Load();
                if (!all.TryGetValue(serviceId, out var list)) all[serviceId] = list = new List<Account>();
                list.RemoveAll(a => a.Username == account.Username);
                list.Add(account);
                Store(all);
            }
        }

        public override void Delete(Account account, string serviceId)
        {
            lock (gate)
            {
                var all = Load();
                if (all.TryGetValue(serviceId, out var list) && list.RemoveAll(a => a.Username == account.Username) > 0) Store(all);
            }
        }
    }
}

namespace Xamarin.Contacts
{
    public class Contact
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DisplayName { get; set; }
        public IEnumerable<Email> Emails { get; set; } = new List<Email>();
        public IEnumerable<Phone> Phones { get; set; } = new List<Phone>();
        public IEnumerable<Address> Addresses { get; set; } = new List<Address>();
    }

    public class Email { public string Address { get; set; } }
    public class Phone { public string Number { get; set; } }
    public class Address
    {
        public string StreetAddress { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
    }
}
