/*
 * Android application object that holds process-wide static state read and written by the app's
 * screens, such as business settings, profile, colors, staff and payment flags. It registers
 * itself for activity lifecycle callbacks when created and unregisters when terminated. Each
 * activity creation adds a connectivity handler that shows a toast when the connection drops. Each
 * resume restores the in-memory auth token from stored credentials if it is empty.
 */
using System;

using Android.App;
using Android.Runtime;
using Android.OS;
using Plugin.Connectivity;
using PrideRio.Core.Helpers;
using Newtonsoft.Json;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PrideRio.Core.Data.Models;
using Android.Graphics;
using Android.Content;

namespace PrideRio.Droid
{
    [Application(Debuggable = false)]
    public class MainApp : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// These statics live only as long as the process, so after the process is killed they
        /// start again at their defaults until code sets them.
        /// </summary>
        public static BusinessSetting BusinessSetting;
        public static BusinessProfile Businessprofile;
        public static string ImagePath;
        public static string CurrencySymbol;
        public static Bitmap ImageBitmap;
        public static Android.Graphics.Color StatusBarColor;
        public static Android.Graphics.Color ServiceStatusBarColor;
        public static Android.Graphics.Color ServiceColor;
        public static bool IsLollipop;
        public static bool IsAppOpen;
        public static bool IsLogoUpdate;
        public static Staff StaffInfo;
        public static Me Me;
        public static bool IsSquarePayment;
        public static bool IsOfflinePayment;
        public static bool FromAddAppointment;

        /// <summary>
        /// Xamarin.Android calls this constructor with the native handle to build the managed
        /// wrapper for the Java application object.
        /// </summary>
        public MainApp(IntPtr handle, JniHandleOwnership transer) : base(handle, transer) { }
        public override void OnLowMemory()
        {
            // Low memory goes through OnTrimMemory at the Complete level, which here only passes
            // on to the base class.
            OnTrimMemory(Android.Content.TrimMemory.Complete);
            base.OnLowMemory();
        }
        public override void OnTerminate()
        {
            OnTrimMemory(Android.Content.TrimMemory.Complete);
            base.OnTerminate();
            IsAppOpen = false;
            UnregisterActivityLifecycleCallbacks(this);
        }
        public override void OnCreate()
        {
            base.OnCreate();
            IsAppOpen = true;
            RegisterActivityLifecycleCallbacks(this);
        }
        public override void OnTrimMemory(Android.Content.TrimMemory level)
        {
            base.OnTrimMemory(level);
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            // This adds one more handler on every activity creation. It uses ApplicationContext,
            // so the toast is not tied to the activity being created.
            CrossConnectivity.Current.ConnectivityChanged += (sender, args) =>
            {
                if (!args.IsConnected)
                {
                    Android.Widget.Toast.MakeText(ApplicationContext, "No Internet Connection", Android.Widget.ToastLength.Short).Show();
                }
            };
        }
        public void OnActivityDestroyed(Activity activity)
        {
        }
        public void OnActivityPaused(Activity activity)
        {
        }
        public void OnActivityResumed(Activity activity)
        {
            // The token is copied only when it is null or empty, so a token already set in memory
            // is kept.
            if (string.IsNullOrEmpty(TokenHelper.TokenKey)) {
                TokenHelper.TokenKey = CredentialsService.Token;
            }
        }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }
        public void OnActivityStarted(Activity activity)
        {
        }
        public void OnActivityStopped(Activity activity)
        {
        }

    }
}
