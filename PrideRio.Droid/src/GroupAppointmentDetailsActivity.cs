/*
 * Shows the appointments of one group booking. The booking arrives as JSON in the launching
 * intent's "object" extra and is deserialized on a worker thread. The first appointment's service
 * color tints the screen, and the list is filled back on the UI thread. Tapping a row opens
 * AppointmentDetailsActivity for that appointment. Its result is merged back in OnActivityResult,
 * which can mark a row cancelled, remove it, or update the header time. OnBackPressed then reports
 * either the booking date or the reminder-toggled booking to the caller. A connectivity overlay is
 * shown while offline, and a header button toggles a local reminder notification for the booking.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using Square.Picasso;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "GroupAppointmentDetailsActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class GroupAppointmentDetailsActivity : Activity
    {
        /// <summary>
        /// Holds the result intent from the detail screen; once it is non-null, OnBackPressed
        /// reports a date back instead of the booking.
        /// </summary>
        Intent intentData;
        private TextView _serviceNameText, _appointmentTimeText, _appointmentDateText;
        private ListView _groupAppointmentListView;
        private CustomAdapterForGroupAppointment _customAdapterForGroupAppointment;
        private Booking _bookingObject;
        private string _bookingObjectString;
        private RelativeLayout _backButtonLayout, _loadingLayout, _noInternetConnectionLayout;
        private List<BookingFeed> _appointmentList;
        private Button _backButton, _retryButton, _notificationButton;
        private ImageView _serviceColorImageView;
        private View _bookingStatusLinearLayout;
        /// <summary>
        /// Created in InitializeComponents and used to schedule or cancel the reminder when the
        /// notification button is tapped.
        /// </summary>
        private LocalNotification LocalNotification;
        /// <summary>
        /// Set true whenever the reminder button is tapped, in either direction, so that
        /// OnBackPressed knows to send the updated booking back.
        /// </summary>
        bool IsReminderSet;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.GroupAppointmentDetail);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            // Must run before anything below, because every handler and the worker thread use the
            // views and the default _bookingObject and _appointmentList it creates.
            InitializeComponents();

            // Subscribed on a process-wide singleton, which is why OnDestroy unsubscribes.
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += OnConnectivityChanged;

            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            bool isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                _noInternetConnectionLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                _noInternetConnectionLayout.Visibility = ViewStates.Visible;
            }

            _loadingLayout.Visibility = ViewStates.Visible;
            try
            {
                // Deserialization runs off the UI thread. Every view change is marshalled back
                // through RunOnUiThread, because Android views may only be touched on the UI
                // thread.
                new Thread(() =>
                {
                    try
                    {
                        _bookingObjectString = Intent.GetStringExtra("object");
                        if (!string.IsNullOrEmpty(_bookingObjectString))
                        {
                            Booking deserializeBookingObject = DeserializeObject(_bookingObjectString);
                            _bookingObject = deserializeBookingObject;

                            // Posted before FillData, so the tint is applied first.
                            // Color.ParseColor throws on a malformed ServiceColor, and the empty
                            // catch then leaves the default colors in place.
                            RunOnUiThread(() =>
                            {
                                try
                                {
                                    // SetStatusBarColor exists only from Lollipop onward, so older
                                    // devices keep the default status bar and back-button
                                    // background.
                                    if (MainApp.IsLollipop)
                                    {
                                        Window.SetStatusBarColor(Color.ParseColor(_bookingObject.Appointments[0].ServiceColor));
                                        _backButton.SetBackgroundResource(Resource.Drawable.back_button_background);
                                    }
                                    _serviceColorImageView.SetBackgroundColor(Color.ParseColor(_bookingObject.Appointments[0].ServiceColor));
                                    _bookingStatusLinearLayout.SetBackgroundColor(Color.ParseColor(_bookingObject.Appointments[0].ServiceColor));
                                }
                                catch
                                { }
                            });

                            // Assigned on the worker thread before FillData is posted, so FillData
                            // sees the deserialized appointments rather than the empty list from
                            // InitializeComponents.
                            _appointmentList = _bookingObject.Appointments.ToList();
                        }
                        RunOnUiThread(() =>
                        {
                            FillData();
                        });
                    }
                    catch
                    {
                    }
                }).Start();
            }
            catch
            {
            }

            _backButton.Click += (a, b) =>
              {
                  OnBackPressed();
              };

            _groupAppointmentListView.Scroll += (object sender, AbsListView.ScrollEventArgs e) =>
            {
                // Once more than six rows are visible, the back-button strip gets a
                // semi-transparent black background so the button stays readable over the list;
                // otherwise it is cleared.
                if (e.VisibleItemCount > 6)
                {
                    _backButtonLayout.SetBackgroundColor(Color.ParseColor("#4D000000"));
                }
                else
                {
                    _backButtonLayout.SetBackgroundColor(Color.Transparent);
                }
            };

            _groupAppointmentListView.ItemClick += (sender, e) =>
            {
                // The detail screen is only opened while online; offline taps just show an alert.
                if (cd.isConnectingToInternet())
                {
                    // Position 0 is the header added in InitializeComponents, so list positions
                    // are shifted by one. Tapping position 3 selects _appointmentList[2].
                    // ElementAtOrDefault yields null instead of throwing when the index is out of
                    // range.
                    BookingFeed bookingObject = _appointmentList.ElementAtOrDefault(e.Position - 1);
                    // The tapped appointment replaces slot 0 because the detail screen reads the
                    // booking's first appointment; this also changes the _bookingObject kept here.
                    _bookingObject.Appointments[0] = bookingObject;
                    string objectString = SerializeObject(_bookingObject);
                    Intent intent = new Intent(this, typeof(AppointmentDetailsActivity));
                    intent.PutExtra("object", objectString);
                    intent.PutExtra("ActivityName", "Group");
                    // Request code 1 is what OnActivityResult checks before reading the returned
                    // extras.
                    StartActivityForResult(intent, 1);
                }
                else
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Detail not availabe in offline mode.");
                }
            };

            _retryButton.Click += (a, b) =>
            {
                // Only hides the overlay when a connection is found; nothing is reloaded here.
                if (cd.isConnectingToInternet())
                {
                    _noInternetConnectionLayout.Visibility = ViewStates.Gone;
                }
            };

            _notificationButton.Click += (a, b) =>
            {
                try
                {
                    // The settings prompt appears at most once. It is shown when system
                    // notifications are off and the stored flag isn't yet "True", and it sets the
                    // flag afterwards. The reminder is still toggled below either way.
                    if (!Android.Support.V4.App.NotificationManagerCompat.From(Android.App.Application.Context).AreNotificationsEnabled() && PrideRio.Core.Helpers.Settings.ISNotificationSettionFirstTime != "True")
                    {
                        ShowAlertDialog("Message", "Please enable mirevio notification from phone settings.");
                        PrideRio.Core.Helpers.Settings.ISNotificationSettionFirstTime = "True";
                    }
                    IsReminderSet = true;
                    PrideRio.Core.LocalNotification _localNotification = new PrideRio.Core.LocalNotification();
                    int notificationId = 0;
                    // Non-group bookings use notification id 0. Group bookings derive the id from
                    // BookingId's hash, and the same id is then passed to both SetNotification and
                    // CancelNotification.
                    if (_bookingObject.IsGroupBooking)
                    {
                       notificationId = _bookingObject.BookingId.GetHashCode();
                        _localNotification.Id = _bookingObject.BookingId;
                    }
                    // The reminder's details always come from the booking's first appointment.
                    _localNotification.AppointmentStartTime = _bookingObject.Appointments[0].AppointmentStartTime;
                    _localNotification.ServiceName = _bookingObject.Appointments[0].ServiceName;
                    _localNotification.StaffName = _bookingObject.Appointments[0].StaffName;
                    _localNotification.CustomerName = _bookingObject.BookingCustomerDetail;

                    // Toggles the reminder using the booking's own flag. The text color is
                    // switched to match, using the same two colors FillData applies when the
                    // screen loads.
                    if (_bookingObject.IsReminderSet)
                    {
                        _notificationButton.SetTextColor(Color.ParseColor("#E0E0E0"));
                        _bookingObject.IsReminderSet = false;
                        LocalNotification.CancelNotification(_localNotification, notificationId);
                    }
                    else
                    {
                        _notificationButton.SetTextColor(Color.ParseColor("#9933cc"));
                        _bookingObject.IsReminderSet = true;
                        LocalNotification.SetNotification(_localNotification, notificationId);
                    }
                }
                catch
                { }
            };
        }

        /// <summary>
        /// Only shows the offline overlay when the connection drops; it is hidden again by the
        /// retry button or OnActivityResult.
        /// </summary>
        private void OnConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs args)
        {
            if (!args.IsConnected)
            {
                _noInternetConnectionLayout.Visibility = Android.Views.ViewStates.Visible;
            }
        }

        protected override void OnDestroy()
        {
            // Without this, the static connectivity event would keep a reference to this activity
            // and call the handler after it is destroyed.
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged -= OnConnectivityChanged;
            base.OnDestroy();
        }

        public void FillData()
        {
            if (_bookingObject.Appointments[0].AppointmentStartTime.Date >= DateTime.Today && _bookingObject.Appointments[0].AppointmentStartTime >= DateTime.Now)
            {
                _notificationButton.Visibility = ViewStates.Gone;
            }
            else
            {
                _notificationButton.Visibility = ViewStates.Gone;
            }
            if (_appointmentList.Count > 0)
            {
                // Each non-null appointment overwrites the header fields, so the header ends up
                // showing the last non-null entry. Times are upper-cased and joined, e.g. a 09:30
                // to 10:15 slot becomes "09:30 AM → 10:15 AM".
                foreach (var singleAppointment in _appointmentList)
                {
                    if (singleAppointment != null)
                    {
                        _serviceNameText.Text = singleAppointment.ServiceName;
                        _appointmentDateText.Text = singleAppointment.AppointmentStartTime.ToString("D");
                        _appointmentTimeText.Text = singleAppointment.AppointmentStartTime.ToString("hh:mm tt").ToUpper() + " → " + singleAppointment.AppointmentEndTime.ToString("hh:mm tt").ToUpper();
                    }
                }
                // The adapter is only created when there is at least one appointment, so it stays
                // null for an empty list.
                _customAdapterForGroupAppointment = new CustomAdapterForGroupAppointment(this, Resource.Layout.group_appointment_row, _appointmentList);
                _groupAppointmentListView.Adapter = _customAdapterForGroupAppointment;
            }

            if (_bookingObject.IsReminderSet)
            {
                _notificationButton.SetTextColor(Color.ParseColor("#9933cc"));
            }
            else
            {
                _notificationButton.SetTextColor(Color.ParseColor("#E0E0E0"));
            }
            _loadingLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Newtonsoft maps the JSON from the "object" extra back onto a Booking; malformed input
        /// throws, and in OnCreate that exception is swallowed by the worker thread's catch.
        /// </summary>
        public Booking DeserializeObject(string objectstring)
        {
            Booking bookingDeserializeObject = JsonConvert.DeserializeObject<Booking>(objectstring);
            return bookingDeserializeObject;
        }

        public string SerializeObjectOfBookingFeed(Booking booking)
        {
            string appointmentObject = JsonConvert.SerializeObject(booking, Formatting.Indented);
            return appointmentObject;
        }

        /// <summary>
        /// Produces indented JSON for the "object" extra passed to AppointmentDetailsActivity.
        /// </summary>
        public string SerializeObject(Booking booking)
        {
            string objectString = JsonConvert.SerializeObject(booking, Formatting.Indented);
            return objectString;
        }

        public void InitializeComponents()
        {
            LocalNotification = new LocalNotification();
            _groupAppointmentListView = FindViewById<ListView>(Resource.Id.groupAppointmentlistView);
            View footer = new View(this);
            Android.Content.Res.Resources r = Resources;
            // Converts 50dp to pixels by scaling by the display density, e.g. 50dp on a
            // 2.0-density screen gives 100px. The cast truncates any fraction.
            int px = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 50, r.DisplayMetrics);
            footer.SetMinimumHeight(px);
            footer.Visibility = ViewStates.Invisible;
            footer.Enabled = false;
            // The invisible, non-selectable footer adds blank space after the last row and can't
            // be clicked.
            _groupAppointmentListView.AddFooterView(footer, null, false);
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _appointmentList = new List<BookingFeed>();
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            RelativeLayout appointmentDetailLayout = (RelativeLayout)(this.LayoutInflater.Inflate(Resource.Layout.group_appointment_detail, null));
            // The inflated detail layout becomes the list's first row and scrolls with it. Its
            // text views and the notification button are looked up from it rather than from the
            // activity.
            _groupAppointmentListView.AddHeaderView(appointmentDetailLayout, null, false);

            _serviceNameText = (TextView)appointmentDetailLayout.FindViewById(Resource.Id.serviceNameText);
            _appointmentTimeText = (TextView)appointmentDetailLayout.FindViewById(Resource.Id.appointmentTimeText);
            _appointmentDateText = (TextView)appointmentDetailLayout.FindViewById(Resource.Id.appointmentDateText);
            _notificationButton = (Button)appointmentDetailLayout.FindViewById(Resource.Id.notificationButton);
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Color.ParseColor("#4D000000"));

            _serviceColorImageView = FindViewById<ImageView>(Resource.Id.serviceColorImageView);
            _bookingStatusLinearLayout = FindViewById<View>(Resource.Id.bookingStatusLinearLayout);
            _serviceNameText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _appointmentTimeText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _appointmentDateText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");

            _bookingObject = new Booking();

            Typeface typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

            _backButton.Typeface = typeface;
            _backButton.SetTextColor(Color.White);

            _notificationButton.Typeface = typeface;
            
            _noInternetConnectionLayout = FindViewById<RelativeLayout>(Resource.Id.noInternetConnectionLayout);
            RelativeLayout mainLayout = (RelativeLayout)_noInternetConnectionLayout.GetChildAt(0);
            // The retry button is found by position: the second child of the overlay's first
            // child. It depends on that layout order.
            _retryButton = (Button)mainLayout.GetChildAt(1);

            // Clearing the translucent-status flag and enabling system-bar backgrounds is what
            // lets SetStatusBarColor take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            ImageView accountImageView = FindViewById<ImageView>(Resource.Id.accountImageView);
            if (MainApp.ImageBitmap != null)
            {
                accountImageView.SetImageBitmap(MainApp.ImageBitmap);
            }
        }

        /// <summary>
        /// Shows a wrap-content popup with a title and message. Show is guarded against a finishing
        /// activity and wrapped in a try, and the left button both hides and dismisses the dialog.
        /// </summary>
        public void ShowAlertDialog(string alertmessage, string message)
        {
            Dialog intrenetConnectionDialog = new Dialog(this, Resource.Style.DialogThemePopupAnimation);
            intrenetConnectionDialog.SetContentView(Resource.Layout.internet_connection_alert_dialog);
            TextView alert = (TextView)intrenetConnectionDialog.FindViewById(Resource.Id.alertTextView);
            alert.Text = alertmessage;
            TextView text = (TextView)intrenetConnectionDialog.FindViewById(Resource.Id.messageText);
            text.Text = message;
            Android.Util.DisplayMetrics displaymetrics = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            intrenetConnectionDialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            if (!IsFinishing)
            {
                try
                {
                    intrenetConnectionDialog.Show();
                }
                catch
                { }
            }
            Button okButton = (Button)intrenetConnectionDialog.FindViewById(Resource.Id.leftButton);
            okButton.Click += (a, b) =>
            {
                intrenetConnectionDialog.Hide();
                intrenetConnectionDialog.Dismiss();
            };
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Connectivity is rechecked on return, because the network may have changed while the
            // detail screen was in front.
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            bool isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                _noInternetConnectionLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                _noInternetConnectionLayout.Visibility = ViewStates.Visible;
            }

            // -1 is Android's RESULT_OK value, so a successful return redraws the header and the
            // list.
            if ((int)resultCode == -1)
            {
                FillData();
            }
            if (requestCode == 1 && data != null)
            {
                intentData = data;
                // A non-empty "value" extra triggers a customer-detail fetch on a worker thread;
                // afterwards the adapter is told to redraw and the loading overlay is hidden.
                string objectString = data.GetStringExtra("value");
                if (!string.IsNullOrEmpty(objectString))
                {
                    _loadingLayout.Visibility = ViewStates.Visible;
                    new Thread(() =>
                    {
                        CustomerDetailViewModel customerDetailViewModel = new CustomerDetailViewModel();
                        try
                        {
                            customerDetailViewModel.GetCustomerDetail(_bookingObject.Appointments[0].CustomerId);
                        }
                        catch
                        {

                        }
                        RunOnUiThread(() =>
                        {
                            _customAdapterForGroupAppointment.NotifyDataSetChanged();
                            _loadingLayout.Visibility = ViewStates.Gone;
                        });

                    }).Start();
                }

                string IsCancelled = data.GetStringExtra("IsCancelled");
                if (!string.IsNullOrEmpty(IsCancelled))
                {
                    // The "IsCancelled" extra carries the cancelled appointment's id as a string,
                    // so ids are compared as text before that row is marked cancelled.
                    _customAdapterForGroupAppointment.appointmentList.Find((x) => x.Id.ToString() == IsCancelled).IsCancelled = true;
                    _customAdapterForGroupAppointment.NotifyDataSetChanged();
                    _loadingLayout.Visibility = ViewStates.Gone;
                }

                string updatedStartTime = data.GetStringExtra("objectString");
                if (!string.IsNullOrEmpty(updatedStartTime))
                {
                    int id = data.GetIntExtra("id", 0);
                    string bookingTime = data.GetStringExtra("time");
                    // The returned "time" is compared against the booking start formatted with
                    // "F". If they differ, the appointment has moved away from this slot and its
                    // row is removed. If they match, only the header's end time is updated from
                    // the "endtime" extra.
                    if (bookingTime != _bookingObject.AppointmentStartTime.ToString("F"))
                    {
                        BookingFeed bookingFeed = _customAdapterForGroupAppointment.appointmentList.Find((x) => x.Id == id);
                       
                        if (_customAdapterForGroupAppointment.appointmentList.Remove(bookingFeed))
                        {
                            _customAdapterForGroupAppointment.NotifyDataSetChanged();
                        }
                    }
                    else
                    {
                        string updatedEndTime = data.GetStringExtra("endtime");
                        if (!string.IsNullOrEmpty(updatedEndTime))
                        {
                            _appointmentTimeText.Text = _bookingObject.AppointmentStartTime.ToString("hh:mm tt").ToUpper() + " → " + updatedEndTime.ToUpper();
                        }
                    }
                }
            }
        }

        public override void OnBackPressed()
        {
            if (intentData != null)
            {
                // After returning from the detail screen, the caller receives the first
                // appointment's long date string under "objectString", with result code FirstUser.
                if (_bookingObject.Appointments[0] != null)
                {
                    var time = _bookingObject.Appointments[0].AppointmentStartTime.ToLongDateString();
                    Intent intent = new Intent(Android.App.Application.Context, typeof(HomeActivity));
                    intent.PutExtra("objectString", time);
                    SetResult(Result.FirstUser, intent);
                    Finish();
                }
            }
            else
            {
                // Without a detail-screen visit, the booking is returned as JSON under "Booking"
                // with result code Canceled, but only when the reminder button was tapped.
                if (IsReminderSet)
                {
                    Intent intent = new Intent(Android.App.Application.Context, typeof(HomeActivity));
                    var updatedBooking = SerializeObjectOfBookingFeed(_bookingObject);
                    intent.PutExtra("Booking", updatedBooking);
                    SetResult(Result.Canceled, intent);
                    Finish();
                }
                Finish();
            }
        }

        /// <summary>
        /// Shows a full-screen offline dialog sized to the display. Its OK button dismisses it only
        /// once a connection is detected, and when isLoad is true it also shows the loading
        /// overlay.
        /// </summary>
        public void ShowIntrenetConnectionDialogToLoadData(string message, bool isLoad)
        {
            Dialog intrenetConnectionDialog = new Dialog(this, Resource.Style.DialogThemePopupAnimation);
            intrenetConnectionDialog.SetContentView(Resource.Layout.internet_conection_dialog);
            intrenetConnectionDialog.SetOnKeyListener(new KeyListenerImplementation());
            TextView text = (TextView)intrenetConnectionDialog.FindViewById(Resource.Id.messageText);
            text.Text = message;
            Android.Util.DisplayMetrics displaymetrics = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            intrenetConnectionDialog.Window.SetLayout(width, height);
            if (!IsFinishing)
            {
                intrenetConnectionDialog.Show();
            }
            Android.Graphics.Typeface typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button okButton = (Button)intrenetConnectionDialog.FindViewById(Resource.Id.leftButton);
            okButton.Typeface = typeface;
            okButton.Click += (a, b) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
                bool isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    if (isLoad)
                    {
                        _loadingLayout.Visibility = ViewStates.Visible;
                    }
                    intrenetConnectionDialog.Hide();
                    intrenetConnectionDialog.Dismiss();
                }
            };
        }
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            /// <summary>
            /// Returning true consumes every key, including Back, so the offline dialog can only be
            /// closed through its OK button.
            /// </summary>
            public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                return true;
            }
        }
    }
}
