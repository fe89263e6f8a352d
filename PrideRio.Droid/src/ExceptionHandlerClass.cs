/*
 * Turns an exception into a message for the user, and reports every exception to App Center
 * Crashes before returning. The checks run in a fixed order against the exception and its direct
 * inner exception only, and the first match wins. An unauthorized error also signs the user out.
 * It clears the stored token, business data, cached searches and offline service and staff
 * records, unregisters push notifications and opens the login screen.
 */
using System;
using System.Net;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    public static class ExceptionHandlerClass
    {
        /// <summary>
        /// Holds the last message returned; each call overwrites it.
        /// </summary>
        public static string message;
        public static string CheckExceptionHandle(Exception exception)
        {
            // An outer OperationCanceledException wrapping a WebException matches here first and
            // gets the connection message. exception must not be null, since its InnerException is
            // read at once.
            if (exception.InnerException is WebException || exception is WebException)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                message = "Unable to Connect..\n are you connected to internet?\n\n Please Try Again.";
                return message;
            }
            else if (exception.InnerException is System.OperationCanceledException || exception is System.OperationCanceledException)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                message = "Something Went Wrong...\n Network Is Responding Slow...";
                return message;
            }
            else if (exception.InnerException is System.AggregateException || exception is System.AggregateException)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                message = "Something Went Wrong...\n Network Is Responding Slow...";
                return message;
            }
            else if (exception.InnerException is System.UnauthorizedAccessException || exception is System.UnauthorizedAccessException)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                CredentialsService.DeleteToken();
                MainApp.Businessprofile = null;
                MainApp.BusinessSetting = null;
                Core.Helpers.Settings.RSKEY = new System.Collections.Generic.List<RecentSearchCustomer>();
                Core.Helpers.TokenHelper.TokenKey = null;
                Core.Helpers.Settings.LocationKEY = string.Empty;
                LogInActivity.StaffUserName = "";
                Pushwoosh.PushNotificationsManager.Instance.UnregisterForPushNotifications();
                Core.Data.Services.ServiceService.DeleteServiceOffline(SQLiteConnection.ConnectionString());
                Core.Data.Services.StaffService.DeleteStaffOffline(SQLiteConnection.ConnectionString());
                Android.Content.Intent loginIntent = new Android.Content.Intent(Android.App.Application.Context, typeof(LogInActivity));
                // NewTask is needed because the activity is started from the application context
                // rather than from an activity. ClearTop drops any activities above an existing
                // login screen.
                loginIntent.AddFlags(Android.Content.ActivityFlags.NewTask | Android.Content.ActivityFlags.ClearTop);
                Android.App.Application.Context.StartActivity(loginIntent);
                message = "Something Went Wrong...\n Network Is Responding Slow...";
                return message;
            }
            else
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                message = "Something Went Wrong...\n Try After Sometime";

                return message;
            }
        }
    }

}
