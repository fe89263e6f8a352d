/*
 * Saves a location from a form that has two modes, switched by the link checkbox. In new mode it
 * takes a name, user name and email and can copy services. In link mode it takes a user name and
 * password instead. SaveButtonClick checks the fields visible in the current mode and internet
 * access, then copies the form into Vm.Location. It then runs LinkLocation or Insert, plus
 * CopyLocationService, on a worker thread. Both paths report through Vm.Result, which the
 * UI-thread callback reads to finish with Ok or show an alert.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// Adds a new location to the business (name, admin user name and email), optionally copying
    /// the services to it, or links an existing business as a location through that business's
    /// own login. Opened from LocationListActivity, which it tells of a change with Result.Ok.
    /// </summary>
    [Activity(Label = "AddLocationActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddLocationActivity : Activity
    {
        /// <summary>
        /// Vm.Location is filled from the form right before the worker starts, and Vm.Result
        /// carries the outcome of either path.
        /// </summary>
        public LocationViewModel Vm;
        private Button _backButton, _saveButton;
        private EditText _locationNameText, _userNameText, _emailText, _passwordText;
        private CheckBox _linkLocationCheckBox, _copyServiceCheckBox;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AddLocationLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new LocationViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _saveButton = FindViewById<Button>(Resource.Id.SaveButton);
            _locationNameText = FindViewById<EditText>(Resource.Id.LocationNameText);
            _userNameText = FindViewById<EditText>(Resource.Id.UserNameText);
            _emailText = FindViewById<EditText>(Resource.Id.EmailText);
            _passwordText = FindViewById<EditText>(Resource.Id.PasswordText);
            _linkLocationCheckBox = FindViewById<CheckBox>(Resource.Id.linkLocationCheckBox);
            _copyServiceCheckBox = FindViewById<CheckBox>(Resource.Id.copyServiceCheckBox);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            // Starts in new-location mode, with the password hidden and name, email and copy
            // option shown.
            ShowMode(false);

            _backButton.Click += delegate { Finish(); };
            // A linked location is signed in to with its own user name and password; a new one
            // gets a name and an email address.
            _linkLocationCheckBox.CheckedChange += (sender, e) => ShowMode(e.IsChecked);
            _saveButton.Click += delegate { SaveButtonClick(); };
        }

        private void ShowMode(bool isLink)
        {
            _locationNameText.Visibility = isLink ? ViewStates.Gone : ViewStates.Visible;
            _emailText.Visibility = isLink ? ViewStates.Gone : ViewStates.Visible;
            _copyServiceCheckBox.Visibility = isLink ? ViewStates.Gone : ViewStates.Visible;
            // The user name field stays visible in both modes; only these four views toggle.
            _passwordText.Visibility = isLink ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SaveButtonClick()
        {
            bool isLink = _linkLocationCheckBox.Checked;
            // The user name is always required. Link mode needs a password, where IsNullOrEmpty
            // lets spaces through. New mode needs a name and an email that are not just
            // whitespace.
            if (string.IsNullOrWhiteSpace(_userNameText.Text)
                || (isLink && string.IsNullOrEmpty(_passwordText.Text))
                || (!isLink && (string.IsNullOrWhiteSpace(_locationNameText.Text) || string.IsNullOrWhiteSpace(_emailText.Text))))
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please fill all the fields.");
                return;
            }
            // Connectivity is checked before the overlay is shown, so a failure here leaves the
            // form as it is.
            if (!new InternetConnectionDetector(Application.Context).isConnectingToInternet())
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
                return;
            }

            // The texts are read on the UI thread before the worker starts. The hidden name and
            // email fields are still copied in link mode.
            Vm.Location.LocationName = _locationNameText.Text.Trim();
            Vm.Location.Username = _userNameText.Text.Trim();
            Vm.Location.Email = _emailText.Text.Trim();
            // The password is not stored on Vm.Location; it is passed straight to LinkLocation.
            string password = _passwordText.Text;
            // The checkbox state is captured now so the worker does not read a view.
            bool copyServices = _copyServiceCheckBox.Checked;
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    if (isLink)
                    {
                        Vm.LinkLocation(Vm.Location.Username, password);
                    }
                    else
                    {
                        Vm.Insert();
                        // Services are copied only after the insert reports success, so a failed
                        // insert never triggers a copy.
                        if (Vm.Result.IsSuccess && copyServices)
                        {
                            Vm.CopyLocationService();
                        }
                    }
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    // Success needs both no exception and Vm.Result.IsSuccess. The link path is
                    // judged by the same Vm.Result.
                    if (message == null && Vm.Result.IsSuccess)
                    {
                        SetResult(Result.Ok);
                        Finish();
                    }
                    else
                    {
                        // Text precedence: the exception message first, then Vm.Result.Message,
                        // then a fixed fallback when that is empty.
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message ?? (string.IsNullOrEmpty(Vm.Result.Message) ? "Unable to save the location." : Vm.Result.Message));
                    }
                });
            }).Start();
        }
    }
}
