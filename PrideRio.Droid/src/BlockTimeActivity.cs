/*
 * Builds and saves time blocks for one staff member: one block per chosen day, all covering the
 * same start-to-end span. Days come back from BlockDateActivity (request code 0) as JSON and are
 * normalised in OnActivityResult. The two time labels share one TimePickerDialog callback, and
 * _currentTimeText records which label opened it. SaveBlockTime checks both inputs, fills
 * Vm.BlockTimeDate, then runs Vm.Insert on a worker thread and reports the outcome on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// Blocks a time span on chosen days for one staff member ("Selected Staff"): the days come
    /// from the calendar of BlockDateActivity, the span from two time pickers.
    /// </summary>
    [Activity(Label = "BlockTimeActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class BlockTimeActivity : Activity
    {
        public BlockTimeDateViewModel Vm;
        private Button _backButton, _saveButton;
        private TextView _selectDateText, _startTimeText, _endTimeText, _currentTimeText;
        private EditText _reasonEditText;
        private RelativeLayout _loadingLayout;
        /// <summary>
        /// Once a calendar result has arrived, this holds day values only, ascending and distinct.
        /// </summary>
        private List<DateTime> DateList = new List<DateTime>();
        /// <summary>
        /// These are times of day; both stay null until picked, and SaveBlockTime rejects a null
        /// value.
        /// </summary>
        private TimeSpan? StartTime, EndTime;
        /// <summary>
        /// This is 0 when the launching intent has no "Selected Staff" extra.
        /// </summary>
        private int StaffId;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BlockTimeLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new BlockTimeDateViewModel();
            StaffId = Intent.GetIntExtra("Selected Staff", 0);
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _saveButton = FindViewById<Button>(Resource.Id.saveButton);
            _selectDateText = FindViewById<TextView>(Resource.Id.SelectDateText);
            _startTimeText = FindViewById<TextView>(Resource.Id.startTimeText);
            _endTimeText = FindViewById<TextView>(Resource.Id.endtimeText);
            _reasonEditText = FindViewById<EditText>(Resource.Id.ReasonEditText);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _loadingLayout.Visibility = ViewStates.Gone;
            _selectDateText.Text = "Select Date";

            _backButton.Click += delegate { Finish(); };

            _selectDateText.Click += delegate
            {
                var intent = new Intent(this, typeof(BlockDateActivity));
                // Unlike BlockDateTimeActivity, no "BlockDate" extra is sent here, only the
                // current picks.
                intent.PutExtra("listString", JsonConvert.SerializeObject(DateList));
                StartActivityForResult(intent, 0);
            };

            // Both labels go through ShowTimePicker, which remembers the tapped label so OnTimeSet
            // knows which field to set.
            _startTimeText.Click += delegate { ShowTimePicker(_startTimeText); };
            _endTimeText.Click += delegate { ShowTimePicker(_endTimeText); };
            _saveButton.Click += delegate { SaveBlockTime(); };
        }

        private void ShowTimePicker(TextView timeText)
        {
            _currentTimeText = timeText;
            // The dialog opens at the current time, and the final false selects the 12-hour clock.
            var timePicker = new TimePickerDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialog, OnTimeSet, DateTime.Now.Hour, DateTime.Now.Minute, false);
            timePicker.Show();
        }

        private void OnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // Seconds are always zero, so the two times compare at minute precision.
            var time = new TimeSpan(e.HourOfDay, e.Minute, 0);
            // This is a reference comparison, so any label other than the start label sets
            // EndTime.
            if (_currentTimeText == _startTimeText)
            {
                StartTime = time;
            }
            else
            {
                EndTime = time;
            }
            // Only the label uses the 12-hour format: picking 13:05 stores 13:05 but shows "01:05
            // PM".
            _currentTimeText.Text = DateTime.Today.Add(time).ToString("hh:mm tt");
        }

        private void SaveBlockTime()
        {
            if (DateList.Count == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select Block Date.");
                return;
            }
            // The end must be strictly later on the same day. 09:00 to 09:00 fails, and so does
            // 22:00 to 01:00, because both times are added to the same date below.
            if (StartTime == null || EndTime == null || EndTime <= StartTime)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a start time before the end time.");
                return;
            }
            // This is read here on the UI thread, before the worker starts.
            string reason = _reasonEditText.Text;
            // One TIME block per chosen day, not repeating.
            Vm.BlockTimeDate = DateList.Select(p => new FutureUnavailability
            {
                Type = "TIME",
                StaffId = StaffId,
                StartDateTime = p.Date.Add(StartTime.Value),
                EndDateTime = p.Date.Add(EndTime.Value),
                RecurringRule = new RecuringRule { Byday = new List<string>(), Freq = "0" },
                Reason = reason
            }).ToList();

            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // Insert sends Vm.BlockTimeDate, which is rebuilt on every save, so a retry
                    // after a failure sends a fresh list.
                    Vm.Insert();
                }
                catch (Exception e)
                {
                    // A non-null message marks failure, and the UI callback then skips reading
                    // Vm.Result.
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message == null && Vm.Result.IsSuccess)
                    {
                        // The caller gets Result.Ok only here; the back button finishes without
                        // setting a result.
                        SetResult(Result.Ok);
                        Finish();
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message ?? Vm.Result.Message);
                    }
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 0 && resultCode == Result.Ok && data != null)
            {
                // A JSON null result becomes an empty list, and the label resets to "Select Date".
                DateList = JsonConvert.DeserializeObject<List<DateTime>>(data.GetStringExtra("dateList")) ?? new List<DateTime>();
                // Time parts are dropped before Distinct, so two picks on the same day keep a
                // single entry.
                DateList = DateList.Select(p => p.Date).Distinct().OrderBy(p => p).ToList();
                _selectDateText.Text = DateList.Count == 0 ? "Select Date" : string.Join(", ", DateList.Select(p => p.ToString("MMM dd yyyy")));
            }
        }
    }
}
