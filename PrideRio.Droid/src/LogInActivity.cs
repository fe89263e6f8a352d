/*
 * Signs a user in, either as an admin with user name and password or in staff mode with a business
 * name as well. SetLoginMode switches the mode and the IsStaffLogin flag. LogInButtonClick checks
 * the input and the connection, then runs Vm.LoginCommandNew on a worker thread. On success the
 * token, the credentials, the remember-me choice and the business name are stored, MainApp.Me is
 * set and HomeActivity is opened. The static StaffUserName carries the last business name to the
 * next time this screen is created, and it decides which mode the screen opens in.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// The login screen. An admin signs in with user name and password; a manager or staff member
    /// also names the business (the mirevio name) they belong to.
    /// </summary>
    [Activity(Label = "LogInActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class LogInActivity : Activity
    {
        /// <summary>
        /// The business name of the last staff login; cleared at logout.
        /// </summary>
        public static string StaffUserName = "";

        /// <summary>
        /// Vm takes Username, Password and MirevioName into LoginCommandNew and returns Result and
        /// Me.
        /// </summary>
        public LoginViewModel Vm;
        private EditText _userNameText, _passwordText, _staffUserNameText;
        private CheckBox _rememberCheckBox;
        private Button _logInButton, _forgotPasswordButton, _retryButton;
        private TextView _adminText, _managerText, _noInternetText;
        private LinearLayout _staffUserLayout;
        private RelativeLayout _noInternetLayout, _loadingLayout;
        /// <summary>
        /// Set only by SetLoginMode. It decides whether the business name is read and whether it is
        /// required.
        /// </summary>
        private bool IsStaffLogin;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LogInScreen);
            RequestedOrientation = ScreenOrientation.Portrait;

            InitializeComponents();
            // Checked at start, so the login button begins disabled when there is no connection.
            CheckInternetConnection();

            _logInButton.Click += delegate
            {
                LogInButtonClick();
            };

            _forgotPasswordButton.Click += delegate
            {
                StartActivity(typeof(ForgotPasswordActivity));
            };

            _adminText.Click += delegate
            {
                SetLoginMode(false);
            };

            _managerText.Click += delegate
            {
                SetLoginMode(true);
            };

            _retryButton.Click += delegate
            {
                // Retry only hides the overlay and enables the button again when online. It does
                // not sign in.
                CheckInternetConnection();
            };
        }

        private void InitializeComponents()
        {
            Vm = new LoginViewModel();
            _userNameText = FindViewById<EditText>(Resource.Id.UserNameText);
            _passwordText = FindViewById<EditText>(Resource.Id.PasswordText);
            _staffUserLayout = FindViewById<LinearLayout>(Resource.Id.StaffUserLayout);
            _staffUserNameText = FindViewById<EditText>(Resource.Id.StaffUserNameText);
            _rememberCheckBox = FindViewById<CheckBox>(Resource.Id.RememberCheckBox);
            _logInButton = FindViewById<Button>(Resource.Id.LogInButton);
            _forgotPasswordButton = FindViewById<Button>(Resource.Id.ForgotPasswordButton);
            _adminText = FindViewById<TextView>(Resource.Id.AdminText);
            _managerText = FindViewById<TextView>(Resource.Id.ManagerText);
            _noInternetLayout = FindViewById<RelativeLayout>(Resource.Id.NoInternetLayout);
            _noInternetText = FindViewById<TextView>(Resource.Id.NoInternetText);
            _retryButton = FindViewById<Button>(Resource.Id.RetryButton);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _retryButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            // The loading overlay starts hidden and is shown only while a sign-in runs.
            _loadingLayout.Visibility = ViewStates.Gone;

            // Remember me keeps the last user name in the settings and fills in its password from
            // the account store, so both are filled in again on the next visit.
            if (Settings.RememberMeKEY == "TRUE")
            {
                _rememberCheckBox.Checked = true;
                _userNameText.Text = Settings.UsernameKEY;
                // The password is filled in only when the account store's user name matches the
                // remembered one. Otherwise the field is left empty.
                _passwordText.Text = CredentialsService.UserName == Settings.UsernameKEY ? CredentialsService.Password : "";
            }

            // A staff login is kept until logout clears StaffUserName, so the screen opens in
            // staff mode with the business name filled in.
            _staffUserNameText.Text = StaffUserName;
            // A null or empty StaffUserName opens the screen in admin mode.
            SetLoginMode(!string.IsNullOrEmpty(StaffUserName));
        }

        private void SetLoginMode(bool isStaffLogin)
        {
            IsStaffLogin = isStaffLogin;
            _staffUserLayout.Visibility = isStaffLogin ? ViewStates.Visible : ViewStates.Gone;
            // The selected mode's label gets the colour #17a2c4 and the other is light gray.
            _adminText.SetTextColor(isStaffLogin ? Android.Graphics.Color.LightGray : Android.Graphics.Color.ParseColor("#17a2c4"));
            _managerText.SetTextColor(isStaffLogin ? Android.Graphics.Color.ParseColor("#17a2c4") : Android.Graphics.Color.LightGray);
        }

        private bool CheckInternetConnection()
        {
            // Returns whether a connection is present and also sets the overlay and button state,
            // so callers get both from one call.
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            bool isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                _noInternetLayout.Visibility = ViewStates.Gone;
                _logInButton.Enabled = true;
            }
            else
            {
                _noInternetText.Text = "Unable to Connect\n are you connected to internet?\n\n Please Try Again.";
                _noInternetLayout.Visibility = ViewStates.Visible;
                _noInternetLayout.BringToFront();
                _logInButton.Enabled = false;
            }
            return isInternetPresent;
        }

        private void LogInButtonClick()
        {
            // The user name and business name are trimmed, but the password is not, so its spaces
            // count.
            string userName = _userNameText.Text.Trim();
            string password = _passwordText.Text;
            // An admin sign-in sends an empty business name.
            string mirevioName = IsStaffLogin ? _staffUserNameText.Text.Trim() : "";

            // In staff mode an empty business name also stops the sign-in, even when the user name
            // and password are filled in.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password) || (IsStaffLogin && string.IsNullOrEmpty(mirevioName)))
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", IsStaffLogin ? "Please enter business name, user name and password." : "Please enter user name and password.");
                return;
            }
            // With no connection the overlay is shown and the method returns without an alert.
            if (!CheckInternetConnection())
            {
                return;
            }

            Vm.Username = userName;
            Vm.Password = password;
            Vm.MirevioName = mirevioName;
            // The checkbox is read here, before the worker starts, and the worker uses the values
            // captured here.
            bool isRemember = _rememberCheckBox.Checked;
            // The button stays disabled while the request runs, so a second sign-in cannot start,
            // and it is enabled again in every outcome.
            _logInButton.Enabled = false;
            _loadingLayout.Visibility = ViewStates.Visible;
            _loadingLayout.BringToFront();

            // The sign-in runs on a worker thread; the result is shown on the UI thread.
            Thread thread = new Thread(delegate ()
            {
                string message = null;
                try
                {
                    Vm.LoginCommandNew();
                }
                catch (Exception e)
                {
                    // An exception becomes a message shown on the UI thread.
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    _logInButton.Enabled = true;
                    // A caught exception's message takes priority, then the server's Result
                    // decides success.
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    else if (Vm.Result.IsSuccess)
                    {
                        // The token now in TokenHelper.TokenKey is stored before the credentials
                        // and the remember-me choice.
                        CredentialsService.SaveToken(TokenHelper.TokenKey);
                        CredentialsService.SaveCredentials(userName, password, isRemember);
                        Vm.RememberMeSave(userName, password, isRemember);
                        Settings.MirevioNameKEY = mirevioName;
                        // Set to an empty string for an admin, so the next login screen opens in
                        // the same mode as this sign-in.
                        StaffUserName = mirevioName;
                        MainApp.Me = Vm.Me;

                        var homeIntent = new Intent(this, typeof(HomeActivity));
                        homeIntent.AddFlags(ActivityFlags.ClearTask);
                        StartActivity(homeIntent);
                        // Finish closes the login screen after HomeActivity is started.
                        Finish();
                    }
                    else
                    {
                        // A sign-in the server refused shows its Result.Message.
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                    }
                });
            });
            thread.Start();
        }
    }
}
