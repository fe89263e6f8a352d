/*
 * Launcher activity that sets up the app and then sends the user to the right first screen.
 * OnCreate installs a process-exiting uncaught exception handler, registers for push notifications
 * and posts an app-open event, then LoadUI locks portrait mode, creates the LoginViewModel and
 * starts crash and analytics reporting. CheckLogInKey needs that view model: it loads the stored
 * token and starts either HomeActivity or LogInActivity, then finishes. Dynamic shortcuts are
 * restored and refreshed afterwards, and a launch carrying the add-appointment action also opens
 * AddAppointmentActivity when the user is logged in. OnResume and OnPause register this instance
 * with NotificationServiceExtension while it is in the foreground.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Pushwoosh;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using PrideRio.Core.Helpers;
using Android.Views;
using Android.Util;
using Android.Graphics;
using PrideRio.Core.ViewModel;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter;
using Pushwoosh.InApp;
using Pushwoosh.Function;
using Pushwoosh.Tags;
using PrideRio.Droid;
using Result = Pushwoosh.Function.Result;


namespace PrideRio.Droid
{
    [Activity(MainLauncher = true,
      		NoHistory = true, 
		Theme = "@style/Splash")]
    [MetaData("android.app.shortcuts", Resource = "@xml/shortcuts")]
    public class SplashActivity : Activity
    {
        public static string TAG = "ShortcutSample";

        /// <summary>
        /// Compared with the launching intent's action in OnCreate to decide whether to open the
        /// add-appointment screen.
        /// </summary>
        static string ACTION_ADD_APPOINTMENT = "com.mirevio.android.ADD_APPOINTMENT";

        private ShortcutHelper ShortcutHelper;

        /// <summary>
        /// Set only in CheckLogInKey's logged-in branch; it stays false after a failure, which
        /// keeps the shortcut action from opening the appointment screen.
        /// </summary>
        private bool isLoggedIn;

        /// <summary>
        /// The shortcut id passed to ReportShortcutUsed whenever the add-appointment action runs.
        /// </summary>
        static string ID_ADD_Appointment = "add_appointment";
        public LoginViewModel Vm { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Replaces the default handler, so any uncaught Java exception ends the process
            // through AppExceptionHandler instead of showing the system crash dialog.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new AppExceptionHandler();
            // A zero timeout makes cached DNS results expire at once, so each new connection
            // resolves the host again.
            System.Net.ServicePointManager.DnsRefreshTimeout = 0;
            InitializePushWoosh();
            // LoadUI must run before CheckLogInKey, which calls methods on the Vm that LoadUI
            // creates.
            LoadUI();
            CheckLogInKey();

            ShortcutHelper = new ShortcutHelper(this);
            ShortcutHelper.MaybeRestoreAllDynamicShortcuts();
            ShortcutHelper.RefreshShortcuts(false);

            // CheckLogInKey has already started HomeActivity and called Finish by this point, so
            // AddAppointmentActivity is started on top of it.
            if (isLoggedIn && ACTION_ADD_APPOINTMENT.Equals(Intent.Action))
            {
                AddAppointment();
            }
        }


        /// <summary>
        /// The registration callback ignores its result, so a failed push registration is not
        /// reported. The in-app user id and the event tag are fixed literals.
        /// </summary>
        public void InitializePushWoosh()
        {
            PushNotificationsManager.Instance.RegisterForPushNotifications(new CallbackWrapper()
            { Callback = (Result result) => { } });

            PushwooshInApp.Instance.UserId = "%userId%";

            PushwooshInApp.Instance.PostEvent("applicationOpened", new TagsBundle.Builder()
                .PutString("attribute", "value")
                .Build());
        }

        private void LoadUI()
        {       
			RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new LoginViewModel();

            AppCenter.Start("APP_CENTER_APP_SECRET",
                    typeof(Analytics), typeof(Crashes));

            // GetHashCode of the SdkInt enum yields its integer API level, so level 21 and above
            // sets IsLollipop to true and level 20 or below sets it to false.
            if (Build.VERSION.SdkInt.GetHashCode() > 20)
            {
                MainApp.IsLollipop = true;
            }
            else
            {
                MainApp.IsLollipop = false;
            }
        }
         protected override void OnResume()
        {
            base.OnResume();
            NotificationServiceExtension.CurrentActivity = this;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Clears the reference only if it still points to this instance, so a newer activity
            // that registered in its own OnResume is not unregistered.
            if (NotificationServiceExtension.CurrentActivity == this)
            {
                NotificationServiceExtension.CurrentActivity = null;
            }

        }
        /// <summary>
        /// Returns true for every key, consuming key events such as Back, so a dialog using it
        /// cannot be closed from the keyboard.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                return true;
            }
        }

        /// <summary>
        /// The stored token is copied into TokenHelper before IsLoggedIn runs. Account claims are
        /// refreshed only when a connection is present, but MainApp.Me is set from Vm either way.
        /// If anything here throws, an alert shows the handled message and no navigation happens.
        /// </summary>
        public void CheckLogInKey()
        {
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            bool isInternetPresent = cd.isConnectingToInternet();

            try
            {

                TokenHelper.TokenKey = CredentialsService.Token;

                if (Vm.IsLoggedIn())
                {
                    if (isInternetPresent)
                    {
                         Vm.GetAccountClaims();
                    }

                    MainApp.Me = Vm.Me;
                    isLoggedIn = true;
                    var loginIntent = new Intent(this, typeof(HomeActivity));
                    loginIntent.AddFlags(ActivityFlags.ClearTask);
                    StartActivity(loginIntent);
                    Finish();
                }
                else
                {
                    var loginIntent = new Intent(this, typeof(LogInActivity));
                    loginIntent.AddFlags(ActivityFlags.ClearTask);
                    StartActivity(loginIntent);
                    Finish();
                }
            }

            catch (Exception e)
            {
                var message = ExceptionHandlerClass.CheckExceptionHandle(e);
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
            }
        }

        /// <summary>
        /// Export publishes the method to Java under this name, so a layout view's onClick
        /// attribute can call it.
        /// </summary>
        [Java.Interop.Export("OnAddPressed")]
        public void OnAddPressed(View v) => AddAppointment();

        private void AddAppointment()
        {
            ShortcutHelper.ReportShortcutUsed(ID_ADD_Appointment);
            StartActivity(typeof(AddAppointmentActivity));

        }

        /// <summary>
        /// Shows a full-screen dialog that key presses cannot close, sized from the display's pixel
        /// width and height. Retry re-checks connectivity; if a connection is found, the activity
        /// finishes and a new SplashActivity runs the whole startup again, otherwise nothing
        /// changes. Any exception inside is swallowed.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)

        {
            try
            {

                Dialog chooseLanguageDialog = new Dialog(this, Resource.Style.CustomDialogTheme);
                chooseLanguageDialog.SetContentView(Resource.Layout.InternetDialog);
                var tvMessage = chooseLanguageDialog.FindViewById<TextView>(Resource.Id.message_for_inter_tv);
                tvMessage.Text = message;

                chooseLanguageDialog.SetOnKeyListener(new KeyListenerImplementation());
                DisplayMetrics displayMetrics = new DisplayMetrics();
                WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                int width = displayMetrics.WidthPixels;
                int height = displayMetrics.HeightPixels;
                chooseLanguageDialog.Window.SetLayout(width, height);

                // Showing a dialog for a finishing activity can fail, so the show is skipped in
                // that case.
                if (!IsFinishing)
                    chooseLanguageDialog.Show();

                var font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                                                  "fonts/fontawesome-webfont.ttf");

                Button retryBtn = chooseLanguageDialog.FindViewById<Button>(Resource.Id.retry_connection_btn);
                retryBtn.Typeface = font;

                retryBtn.Click += (object sender, EventArgs eventArgs) =>
                   {
                       InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
                       bool isInternetPresent = cd.isConnectingToInternet();
                       if (isInternetPresent)
                       {
                           Finish();
                           StartActivity(typeof(SplashActivity));
                           chooseLanguageDialog.Dismiss();
                           chooseLanguageDialog.Hide();
                       }
                   };
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ends the process with exit code 0 for any uncaught exception on any thread, without
        /// logging it.
        /// </summary>
        public class AppExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
        {
            public void UncaughtException(Java.Lang.Thread thread, Java.Lang.Throwable ex)
            {
                // Exit your Exception and close all the opened activities of the app
                System.Environment.Exit(0);
            }
        }
    }



}
