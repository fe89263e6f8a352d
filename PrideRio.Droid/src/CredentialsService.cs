/*
 * Stores and reads one sign-in record and a separate auth token through Xamarin.Auth's
 * AccountStore. Each is kept under its own service name. Every read takes the first account saved
 * for that service and returns null when there is none, so callers must handle null user name,
 * password and token.
 */
using System.Linq;
using Android.App;
using Xamarin.Auth;

namespace PrideRio.Droid
{
    public class CredentialsService
    {

        public static string UserName
        {
            get
            {
                // Only the first account stored for the service counts; any others saved under it
                // are ignored here.
                var account = AccountStore.Create(Application.Context).FindAccountsForService("mirevio").FirstOrDefault();
                return
                    (account != null)
                        ? account.Username : null;
            }
        }

        public static string Password
        {
            get
            {
                var account = AccountStore.Create(Application.Context).FindAccountsForService("mirevio").FirstOrDefault();
                // The password is held in the account's Properties dictionary under the same key
                // that SaveCredentials writes, not in a dedicated field.
                return (account != null)
                    ? account.Properties["Password"] : null;

            }
        }

        public static string Token
        {
            get
            {
                // The token is read from its own service, so DeleteCredentials leaves it in place
                // and DeleteToken leaves the credentials in place.
                var authToken = AccountStore.Create().FindAccountsForService("mirevioTOKEN").FirstOrDefault();
                return (authToken != null)
                    ? authToken.Properties["Token"] : null;

            }
        }

        public static void SaveCredentials(string userName, string password, bool isRemember)
        {

            // Blank or whitespace-only input saves nothing and leaves any stored record as it was.
            if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(password))
            {
                var acc = new Account
                {
                    Username = userName,
                };
                acc.Properties.Add("Password", password);
                AccountStore.Create(Application.Context).Save(acc, "mirevio");
            }
        }

        public static void DeleteCredentials()
        {
            var account = AccountStore.Create(Application.Context).FindAccountsForService("mirevio").FirstOrDefault();

            if (account != null)
            {
                AccountStore.Create(Application.Context).Delete(account, "mirevio");
            }
        }

        public bool DoCredentialsExist()
        {
            return AccountStore.Create(Application.Context).FindAccountsForService("mirevio").Any();
        }

        public static void SaveToken(string token)
        {
            // Uses IsNullOrEmpty, so unlike the credential check a whitespace-only token is still
            // saved.
            if (!string.IsNullOrEmpty(token))
            {
                // The token account gets no user name; only its Token property is filled.
                var acc = new Account();
                acc.Properties.Add("Token", token);
                AccountStore.Create().Save(acc, "mirevioTOKEN");
            }
        }

        public static void DeleteToken()
        {
            var authToken = AccountStore.Create().FindAccountsForService("mirevioTOKEN").FirstOrDefault();
            if (authToken != null)
                AccountStore.Create().Delete(authToken, "mirevioTOKEN");
        }

    }
}
