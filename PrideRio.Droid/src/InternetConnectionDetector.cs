/*
 * Wraps a Context to report whether an active network is connected, and offers a static helper
 * that deletes the stored token and clears the app's cached business profile and settings.
 */
using Android.Content;
using Android.Net;
using Android.Widget;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    public class InternetConnectionDetector
    {
        Context _context;
        public InternetConnectionDetector(Context context)
        {
            _context = context;
        }
        public bool isConnectingToInternet()
        {

            ConnectivityManager connectivity = (ConnectivityManager)_context.GetSystemService(Context.ConnectivityService);
            NetworkInfo networkInfo = connectivity.ActiveNetworkInfo;
            // A null ActiveNetworkInfo means there is no active network, so the result is false.
            bool isConnected = networkInfo != null && networkInfo.IsConnected;
            return isConnected;
        }

        public static void LogoutKeys()
        {
            CredentialsService.DeleteToken();
            
            MainApp.Businessprofile = null;
            MainApp.BusinessSetting = null;
            
        }
    }


}
