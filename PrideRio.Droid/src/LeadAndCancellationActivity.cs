/*
 * Edits a business's booking-related policies: notice periods for booking, cancelling and
 * rescheduling, a buffer time, an advance-booking period and an admin time slot. OnCreate binds
 * the views and loads the current values from the cached MainApp.BusinessSetting. It then wires
 * every field, unit button and the spinner so that each change builds a small model and hands it
 * to UpdateBusinessPolicy. UpdateBusinessPolicy sends the change through the view model on a
 * background thread. On success it writes the same object back into the cached settings, so the
 * screen opens with it next time.
 */
using System;

using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "LeadAndCancellationActivity", Theme = "@style/ThemeMaterial")]
    public class LeadAndCancellationActivity : Activity
    {
        //Viewmodel

        BusinessSettingViewModel Vm;

        Button BackButton;
        Button NoticePeriodForBookingDayButton;
        Button NoticePeriodForBookingHrsButton;
        Button NoticePeriodForBookingMinButton;
        Button NoticePeriodForCancellingDayButton;
        Button NoticePeriodForCancellingHrsButton;
        Button NoticePeriodForReschedulingDayButton;
        Button NoticePeriodForReschedulingHrsButton;
        Button AppointmentsTimeIntervalDayButton;
        Button AppointmentsTimeIntervalHrsButton;
        EditText NoticePeriodForBookingText;
        EditText NoticePeriodForCancellingText;
        EditText NoticePeriodForReschedulingText;
        EditText AdvanceAppointmentBookedText;
        EditText AppointmentsTimeIntervalText;
        Spinner AdminTimeIntervalSpinner;
        TextView AdminTimeIntervalArrowIcon;
        /// <summary>
        /// Option strings for the admin time spinner; list order equals spinner position, which
        /// SaveAdminTimeIntervalData relies on when it indexes by SelectedItemPosition.
        /// </summary>
        List<string> TimeIntervals;

        RelativeLayout LoadingLayout;
        ArrayAdapter<string> TimeIntervalAdapter;

        /// <summary>
        /// Unit strings ("DAY", "HOUR" and, for booking only, "MINUTE") currently chosen for each
        /// setting, seeded from the stored settings by the Fill methods and changed by the unit
        /// buttons; each is sent as the Format of its setting.
        /// </summary>
        string BookingFormat;
        string ReschedulingFormat;
        string CancellingFormat;
        string BufferTimeFormat;
        /// <summary>
        /// Views are bound and filled before any change handler is attached, so the Text
        /// assignments in FillData do not fire AfterTextChanged and cause saves of unchanged
        /// values.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LeadAndCancellation);
            this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            this.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            InitializeComponents();
            FillData();

            BackButton.Click += delegate
            {
                this.Finish();
            };

            // The first handler on each unit button records the unit and recolours the group: the
            // tapped button gets the accent colour and the others the grey one.
            NoticePeriodForBookingDayButton.Click += delegate
            {
                BookingFormat = "DAY";
                NoticePeriodForBookingDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForBookingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingMinButton.SetTextColor(Color.ParseColor("#85858b"));
            };
            NoticePeriodForBookingHrsButton.Click += delegate
            {
                BookingFormat = "HOUR";
                NoticePeriodForBookingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForBookingMinButton.SetTextColor(Color.ParseColor("#85858b"));
            };
            NoticePeriodForBookingMinButton.Click += delegate
            {
                BookingFormat = "MINUTE";
                NoticePeriodForBookingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingMinButton.SetTextColor(Color.ParseColor("#17a2c4"));
            };
            NoticePeriodForCancellingDayButton.Click += delegate
            {
                CancellingFormat = "DAY";
                NoticePeriodForCancellingDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForCancellingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
            };
            NoticePeriodForCancellingHrsButton.Click += delegate
            {
                CancellingFormat = "HOUR";
                NoticePeriodForCancellingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForCancellingHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
            };
            NoticePeriodForReschedulingDayButton.Click += delegate
            {
                ReschedulingFormat = "DAY";
                NoticePeriodForReschedulingDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForReschedulingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
            };
            NoticePeriodForReschedulingHrsButton.Click += delegate
            {
                ReschedulingFormat = "HOUR";
                NoticePeriodForReschedulingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForReschedulingHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
            };
            AppointmentsTimeIntervalDayButton.Click += delegate
            {
                BufferTimeFormat = "DAY";
                AppointmentsTimeIntervalDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                AppointmentsTimeIntervalHrsButton.SetTextColor(Color.ParseColor("#85858b"));
            };
            AppointmentsTimeIntervalHrsButton.Click += delegate
            {
                BufferTimeFormat = "HOUR";
                AppointmentsTimeIntervalDayButton.SetTextColor(Color.ParseColor("#85858b"));
                AppointmentsTimeIntervalHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
            };

            // Each setting is sent as soon as it changes: its number as typed, its unit as tapped.
            NoticePeriodForBookingText.AfterTextChanged += delegate { SaveBookingData(); };
            // These save handlers are added after the format handlers above, and handlers run in
            // the order added, so BookingFormat and the other unit fields already hold the tapped
            // unit when the save reads them.
            NoticePeriodForBookingDayButton.Click += delegate { SaveBookingData(); };
            NoticePeriodForBookingHrsButton.Click += delegate { SaveBookingData(); };
            NoticePeriodForBookingMinButton.Click += delegate { SaveBookingData(); };
            NoticePeriodForCancellingText.AfterTextChanged += delegate { SaveCancellingData(); };
            NoticePeriodForCancellingDayButton.Click += delegate { SaveCancellingData(); };
            NoticePeriodForCancellingHrsButton.Click += delegate { SaveCancellingData(); };
            NoticePeriodForReschedulingText.AfterTextChanged += delegate { SaveReschedulingData(); };
            NoticePeriodForReschedulingDayButton.Click += delegate { SaveReschedulingData(); };
            NoticePeriodForReschedulingHrsButton.Click += delegate { SaveReschedulingData(); };
            AdvanceAppointmentBookedText.AfterTextChanged += delegate { SaveAdvanceAppointmentBookedData(); };
            AppointmentsTimeIntervalText.AfterTextChanged += delegate { SaveBufferTimeData(); };
            AppointmentsTimeIntervalDayButton.Click += delegate { SaveBufferTimeData(); };
            AppointmentsTimeIntervalHrsButton.Click += delegate { SaveBufferTimeData(); };
            AdminTimeIntervalSpinner.ItemSelected += delegate { SaveAdminTimeIntervalData(); };
        }
        /// <summary>
        /// An empty field is sent as 0. Because AfterTextChanged fires on each keystroke, typing
        /// "12" with HOUR selected sends Value 1 and then Value 12, both with Format "HOUR", under
        /// "noticePeriodForBooking".
        /// </summary>
        void SaveBookingData()
        {
            int Value = 0;
            if (!string.IsNullOrEmpty(NoticePeriodForBookingText.Text))
            {
                // Parsing runs here on the UI thread, before UpdateBusinessPolicy's try block,
                // which covers only the call to the view model.
                Value = Convert.ToInt32(NoticePeriodForBookingText.Text);
            }
            NoticePeriodForBooking NoticePeriodForBooking = new NoticePeriodForBooking()
            {
                Format = BookingFormat,
                Value = Value
            };
            UpdateBusinessPolicy("noticePeriodForBooking", NoticePeriodForBooking);
        }
        void SaveCancellingData()
        {
            int Value = 0;
            if (!string.IsNullOrEmpty(NoticePeriodForCancellingText.Text))
            {
                Value = Convert.ToInt32(NoticePeriodForCancellingText.Text);
            }
            // Cancelling offers only DAY and HOUR, so Format is one of those or whatever value was
            // loaded from the stored settings.
            NoticePeriodForCancellation NoticePeriodForCancellation = new NoticePeriodForCancellation()
            {
                Format = CancellingFormat,
                Value = Value
            };
            UpdateBusinessPolicy("noticePeriodForCancellation", NoticePeriodForCancellation);
        }
        void SaveReschedulingData()
        {
            int Value = 0;
            if (!string.IsNullOrEmpty(NoticePeriodForReschedulingText.Text))
            {
                Value = Convert.ToInt32(NoticePeriodForReschedulingText.Text);
            }
            NoticePeriodForRescheduling NoticePeriodForRescheduling = new NoticePeriodForRescheduling()
            {
                Format = ReschedulingFormat,
                Value = Value
            };
            UpdateBusinessPolicy("noticePeriodForRescheduling", NoticePeriodForRescheduling);
        }
        /// <summary>
        /// This setting has no unit, so a bare int is sent instead of a model object; the cached
        /// AdvanceBookingPeriod later receives it boxed.
        /// </summary>
        void SaveAdvanceAppointmentBookedData()
        {
            int Value = 0;
            if (!string.IsNullOrEmpty(AdvanceAppointmentBookedText.Text))
            {
                Value = Convert.ToInt32(AdvanceAppointmentBookedText.Text);
            }
            UpdateBusinessPolicy("advanceBookingPeriod", Value);
        }
        void SaveBufferTimeData()
        {
            int Value = 0;
            if (!string.IsNullOrEmpty(AppointmentsTimeIntervalText.Text))
            {
                Value = Convert.ToInt32(AppointmentsTimeIntervalText.Text);
            }
            // The "appointments time interval" views feed the bufferTimeForBooking setting; the
            // names differ but the pairing is fixed here and in
            // FillAppointmentsTimeIntervalDetails.
            BufferTimeForBooking BufferTimeForBooking = new BufferTimeForBooking()
            {
                Format = BufferTimeFormat,
                Value = Value
            };
            UpdateBusinessPolicy("bufferTimeForBooking", BufferTimeForBooking);
        }
        /// <summary>
        /// The selected option string itself is the number sent, for example an option "15" gives
        /// Value 15 under "adminTimeSlot".
        /// </summary>
        void SaveAdminTimeIntervalData()
        {
            int Value = 0;
            if (!string.IsNullOrEmpty(TimeIntervals[AdminTimeIntervalSpinner.SelectedItemPosition]))
            {
                Value = Convert.ToInt32(TimeIntervals[AdminTimeIntervalSpinner.SelectedItemPosition]);
            }
            UpdateBusinessPolicy("adminTimeSlot", Value);
        }
        /// <summary>
        /// The key does two jobs: it names the setting for Vm.UpdateSetting and, on success, names
        /// the MainApp.BusinessSetting property to overwrite, matched ignoring case. For example,
        /// "noticePeriodForBooking" maps to NoticePeriodForBooking. Each key passed in must
        /// therefore match a public instance property whose type accepts valueType.
        /// </summary>
        void UpdateBusinessPolicy(string key, object valueType)
        {
            // The overlay goes up on the UI thread before the worker starts; every path through
            // the worker hides it again via RunOnUiThread.
            LoadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(delegate
            {
                try
                {
                    // The call runs synchronously on this worker thread. Its outcome is read
                    // afterwards from Vm.Result rather than from a return value.
                    Vm.UpdateSetting(key, valueType);
                }
                catch
                {
                    // On an exception the overlay is hidden and a generic alert shown here, and the
                    // block below is skipped.
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                    return;
                }

                // This runs only when the call returned without an exception, and reads Vm.Result
                // to decide whether to show the returned message.
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    // A call that completes without throwing can still fail; then only the
                    // server's message is shown, and the cached settings keep their old value.
                    if (!Vm.Result.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                    }
                    else
                    {
                        // The cached settings take the saved value, so the screen shows it when
                        // opened again.
                        MainApp.BusinessSetting.GetType().GetProperty(key, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).SetValue(MainApp.BusinessSetting, valueType);
                    }
                });
            })).Start();
        }


        /// <summary>
        /// The spinner position is picked by matching AdminTimeSlot's text against 5, 10, 15, 20,
        /// 30 and 60, which pair with positions 0 to 5. Any other value leaves the spinner's
        /// selection as it was.
        /// </summary>
        void FillData()
        {
            FillNoticePeriodBookingDetails();
            FillNoticePeriodForCancellingDetails();
            FillNoticePeriodForReschedulingDetails();
            FillAppointmentsTimeIntervalDetails();
            AdvanceAppointmentBookedText.Text = MainApp.BusinessSetting.AdvanceBookingPeriod.ToString();
            if (MainApp.BusinessSetting.AdminTimeSlot.ToString() == "5")
            {
                AdminTimeIntervalSpinner.SetSelection(0);
            }
            else if (MainApp.BusinessSetting.AdminTimeSlot.ToString() == "10")
            {
                AdminTimeIntervalSpinner.SetSelection(1);
            }
            else if (MainApp.BusinessSetting.AdminTimeSlot.ToString() == "15")
            {
                AdminTimeIntervalSpinner.SetSelection(2);
            }
            else if (MainApp.BusinessSetting.AdminTimeSlot.ToString() == "20")
            {
                AdminTimeIntervalSpinner.SetSelection(3);
            } 
            else if (MainApp.BusinessSetting.AdminTimeSlot.ToString() == "30")
            {
                AdminTimeIntervalSpinner.SetSelection(4);
            }
            else if (MainApp.BusinessSetting.AdminTimeSlot.ToString() == "60")
            {
                AdminTimeIntervalSpinner.SetSelection(5);
            }
            
        }
        void FillNoticePeriodBookingDetails()
        {
            NoticePeriodForBookingText.Text = MainApp.BusinessSetting.NoticePeriodForBooking.Value.ToString();
            // Moves the cursor to the end of the loaded number; only the booking field does this.
            NoticePeriodForBookingText.SetSelection(NoticePeriodForBookingText.Text.Length);
            // A Format other than the three handled leaves the buttons in their layout colours.
            // BookingFormat is still copied below, so saves send that stored value until a unit is
            // tapped.
            if (MainApp.BusinessSetting.NoticePeriodForBooking.Format == "DAY")
            {
                NoticePeriodForBookingDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForBookingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingMinButton.SetTextColor(Color.ParseColor("#85858b"));
            }
            else if (MainApp.BusinessSetting.NoticePeriodForBooking.Format == "HOUR")
            {
                NoticePeriodForBookingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForBookingMinButton.SetTextColor(Color.ParseColor("#85858b"));
            }
            else if (MainApp.BusinessSetting.NoticePeriodForBooking.Format == "MINUTE")
            {
                NoticePeriodForBookingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForBookingMinButton.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            BookingFormat = MainApp.BusinessSetting.NoticePeriodForBooking.Format;
        }
        void FillNoticePeriodForCancellingDetails()
        {
            // Same pattern as booking, but with two units: colour the stored unit and copy it into
            // CancellingFormat.
            NoticePeriodForCancellingText.Text = MainApp.BusinessSetting.NoticePeriodForCancellation.Value.ToString();
            if (MainApp.BusinessSetting.NoticePeriodForCancellation.Format == "DAY")
            {
                NoticePeriodForCancellingDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForCancellingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
            }
            else if (MainApp.BusinessSetting.NoticePeriodForCancellation.Format == "HOUR")
            {
                NoticePeriodForCancellingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForCancellingHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            CancellingFormat = MainApp.BusinessSetting.NoticePeriodForCancellation.Format;
        }
        void FillNoticePeriodForReschedulingDetails()
        {
            NoticePeriodForReschedulingText.Text = MainApp.BusinessSetting.NoticePeriodForRescheduling.Value.ToString();
            if (MainApp.BusinessSetting.NoticePeriodForRescheduling.Format == "DAY")
            {
                NoticePeriodForReschedulingDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                NoticePeriodForReschedulingHrsButton.SetTextColor(Color.ParseColor("#85858b"));
            }
            else if (MainApp.BusinessSetting.NoticePeriodForRescheduling.Format == "HOUR")
            {
                NoticePeriodForReschedulingDayButton.SetTextColor(Color.ParseColor("#85858b"));
                NoticePeriodForReschedulingHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            ReschedulingFormat = MainApp.BusinessSetting.NoticePeriodForRescheduling.Format;
        }
        void FillAppointmentsTimeIntervalDetails()
        {
            // Loads the stored buffer time value and unit into the appointments time interval
            // views.
            AppointmentsTimeIntervalText.Text = MainApp.BusinessSetting.BufferTimeForBooking.Value.ToString();
            if (MainApp.BusinessSetting.BufferTimeForBooking.Format == "DAY")
            {
                AppointmentsTimeIntervalDayButton.SetTextColor(Color.ParseColor("#17a2c4"));
                AppointmentsTimeIntervalHrsButton.SetTextColor(Color.ParseColor("#85858b"));
            }
            else if (MainApp.BusinessSetting.BufferTimeForBooking.Format == "HOUR")
            {
                AppointmentsTimeIntervalDayButton.SetTextColor(Color.ParseColor("#85858b"));
                AppointmentsTimeIntervalHrsButton.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            BufferTimeFormat = MainApp.BusinessSetting.BufferTimeForBooking.Format;
        }
        /// <summary>
        /// Must run before FillData and before the handlers in OnCreate, since all of them
        /// dereference the fields assigned here.
        /// </summary>
        void InitializeComponents()
        {
            Vm = new BusinessSettingViewModel();
            BackButton = FindViewById<Button>(Resource.Id.backButton);
            NoticePeriodForBookingDayButton = FindViewById<Button>(Resource.Id.NoticePeriodForBookingDayButton);
            NoticePeriodForBookingHrsButton = FindViewById<Button>(Resource.Id.NoticePeriodForBookingHrsButton);
            NoticePeriodForBookingMinButton = FindViewById<Button>(Resource.Id.NoticePeriodForBookingMinButton);
            NoticePeriodForCancellingDayButton = FindViewById<Button>(Resource.Id.NoticePeriodForCancellingDayButton);
            NoticePeriodForCancellingHrsButton = FindViewById<Button>(Resource.Id.NoticePeriodForCancellingHrsButton);
            NoticePeriodForReschedulingDayButton = FindViewById<Button>(Resource.Id.NoticePeriodForReschedulingDayButton);
            NoticePeriodForReschedulingHrsButton = FindViewById<Button>(Resource.Id.NoticePeriodForReschedulingHrsButton);
            AppointmentsTimeIntervalDayButton = FindViewById<Button>(Resource.Id.AppointmentsTimeIntervalDayButton);
            AppointmentsTimeIntervalHrsButton = FindViewById<Button>(Resource.Id.AppointmentsTimeIntervalHrsButton);

            // The back button and arrow icon draw glyphs from icon fonts in the app's assets.
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            NoticePeriodForBookingText = FindViewById<EditText>(Resource.Id.NoticePeriodForBookingText);
            NoticePeriodForCancellingText = FindViewById<EditText>(Resource.Id.NoticePeriodForCancellingText);
            NoticePeriodForReschedulingText = FindViewById<EditText>(Resource.Id.NoticePeriodForReschedulingText);
            AdvanceAppointmentBookedText = FindViewById<EditText>(Resource.Id.AdvanceAppointmentBookedText);
            AppointmentsTimeIntervalText = FindViewById<EditText>(Resource.Id.AppointmentsTimeIntervalText);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);
            AdminTimeIntervalSpinner = FindViewById<Spinner>(Resource.Id.AdminTimeIntervalSpinner);
            AdminTimeIntervalArrowIcon = FindViewById<TextView>(Resource.Id.AdminTimeIntervalArrowIcon);
            AdminTimeIntervalArrowIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            // One list backs both the adapter and the index lookup in SaveAdminTimeIntervalData,
            // keeping spinner positions and stored strings aligned.
            TimeIntervals = PrideRio.Core.Helpers.FilterHelper.AdminTimeIntervalFilterOption().Select(x => x.Option).ToList();
            TimeIntervalAdapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, Resource.Id.item, TimeIntervals);
            AdminTimeIntervalSpinner.Adapter = TimeIntervalAdapter;
            // The status bar colour is set only when MainApp.IsLollipop is true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }
    }
}
