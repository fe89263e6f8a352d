/*
 * Collects one block of working hours on a chosen date, with an optional daily or weekly repeat,
 * and saves it for the staff and service ids passed in the intent. OnCreate reads those ids, wires
 * the views and shows defaults of today with no repeat. The two date pickers share OnDateSet, and
 * the two time pickers share OnTimeSet, so each picker first records which field it is editing.
 * SaveSchedule checks the ids and times, builds Vm.Temp and a recurring rule, then runs
 * Vm.IrregularInsert on a worker thread. The outcome is posted back to the UI thread, and on
 * success the activity finishes with Result.Ok.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;

namespace PrideRio.Droid
{
    /// <summary>
    /// Adds working hours on a given date (an irregular schedule, the counterpart of
    /// AddRegularScheduleActivity) for the staff in "StaffId" and the services in "ServiceId"
    /// (each a JSON list of ids, or one id). The hours may repeat daily or weekly until a date.
    /// "FirstName" (service) and "SecondName" (staff) name whom it is for.
    /// </summary>
    [Activity(Label = "AddIrregularWorkScheduleActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddIrregularWorkScheduleActivity : Activity
    {
        // The repeat choices in the order a tap on the repeat label cycles through them.
        private static readonly string[] Frequencies = { "NONE", "DAILY", "WEEKLY" };
        /// <summary>
        /// Parallel to Frequencies: FrequencyIndex indexes both arrays, so they must keep the same
        /// length and order.
        /// </summary>
        private static readonly string[] FrequencyLabels = { "Does not repeat", "Repeats daily", "Repeats weekly" };

        public WorkScheduleViewModel Vm;
        private Button _backButton, _doneButton;
        private TextView _scheduleLabel, _dateLabel, _startTimeText, _endTimeText, _repeatLabel, _untilText, _currentTimeText;
        private RelativeLayout _loadingLayout;
        private List<int> StaffIds, ServiceIds;
        /// <summary>
        /// Both dates start at today. When a later SelectedDate is picked, OnDateSet moves
        /// UntilDate up to match it.
        /// </summary>
        private DateTime SelectedDate = DateTime.Today, UntilDate = DateTime.Today;
        /// <summary>
        /// Null until the user picks a time; SaveSchedule refuses to save while either one is null.
        /// </summary>
        private TimeSpan? StartTime, EndTime;
        /// <summary>
        /// 0 means NONE, so a new schedule starts as not repeating.
        /// </summary>
        private int FrequencyIndex;
        /// <summary>
        /// Tells the shared OnDateSet which date the open dialog edits; it is set just before each
        /// date dialog is shown.
        /// </summary>
        private bool IsUntilDate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AddIrregularScheduleLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new WorkScheduleViewModel();
            StaffIds = ReadIds("StaffId");
            ServiceIds = ReadIds("ServiceId");
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _doneButton = FindViewById<Button>(Resource.Id.DoneButton);
            _scheduleLabel = FindViewById<TextView>(Resource.Id.ScheduleLabel);
            _dateLabel = FindViewById<TextView>(Resource.Id.DateLabel);
            _startTimeText = FindViewById<TextView>(Resource.Id.StartTimeText);
            _endTimeText = FindViewById<TextView>(Resource.Id.EndTimeText);
            _repeatLabel = FindViewById<TextView>(Resource.Id.RepeatLabel);
            _untilText = FindViewById<TextView>(Resource.Id.UntilText);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _loadingLayout.Visibility = ViewStates.Gone;

            var names = new List<string>();
            if (!string.IsNullOrEmpty(Intent.GetStringExtra("FirstName"))) names.Add(FormatHelper.ProperCase(Intent.GetStringExtra("FirstName")).Trim());
            if (!string.IsNullOrEmpty(Intent.GetStringExtra("SecondName"))) names.Add(FormatHelper.ProperCase(Intent.GetStringExtra("SecondName")).Trim());
            // With both names the label reads "service - staff", joined by " - ". With neither
            // name, the ServiceSchedule flag picks the fallback title.
            _scheduleLabel.Text = names.Count > 0 ? string.Join(" - ", names) : (Intent.GetBooleanExtra("ServiceSchedule", false) ? "Service Schedule" : "Work Schedule");
            ShowDates();
            ShowFrequency();

            _backButton.Click += delegate { Finish(); };
            _dateLabel.Click += delegate { ShowDatePicker(false); };
            _untilText.Click += delegate { ShowDatePicker(true); };
            _startTimeText.Click += delegate { ShowTimePicker(_startTimeText); };
            _endTimeText.Click += delegate { ShowTimePicker(_endTimeText); };
            _repeatLabel.Click += delegate
            {
                // Cycles 0 → 1 → 2 → 0, so a third tap returns to "Does not repeat".
                FrequencyIndex = (FrequencyIndex + 1) % Frequencies.Length;
                ShowFrequency();
            };
            _doneButton.Click += delegate { SaveSchedule(); };
        }

        /// <summary>
        /// The callers send the ids as a JSON list, or a single id as an int.
        /// </summary>
        private List<int> ReadIds(string name)
        {
            string json = Intent.GetStringExtra(name);
            if (!string.IsNullOrEmpty(json))
            {
                // A JSON string takes precedence over the int extra, and a null parse result
                // becomes an empty list so the Count checks in SaveSchedule never meet null.
                return JsonConvertionHelper.DeserializeObjectOfListOfInt(json) ?? new List<int>();
            }
            int id = Intent.GetIntExtra(name, 0);
            // GetIntExtra returns the default 0 when the extra is absent, so 0 is read as no id at
            // all.
            return id != 0 ? new List<int> { id } : new List<int>();
        }

        private void ShowDates()
        {
            _dateLabel.Text = SelectedDate.ToString("dddd, MMM dd, yyyy");
            _untilText.Text = "Until " + UntilDate.ToString("MMM dd, yyyy");
        }

        private void ShowFrequency()
        {
            _repeatLabel.Text = FrequencyLabels[FrequencyIndex];
            // The until date is hidden for NONE, since SaveSchedule then uses SelectedDate as
            // Until anyway.
            _untilText.Visibility = FrequencyIndex == 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        private void ShowDatePicker(bool isUntilDate)
        {
            IsUntilDate = isUntilDate;
            DateTime date = isUntilDate ? UntilDate : SelectedDate;
            // DatePickerDialog takes zero-based months, so March (3) is passed as 2.
            var datePicker = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet, date.Year, date.Month - 1, date.Day);
            datePicker.Show();
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            if (IsUntilDate)
            {
                UntilDate = e.Date.Date;
            }
            else
            {
                SelectedDate = e.Date.Date;
                // For example, with Until on Mar 5, picking Mar 10 as the main date moves Until to
                // Mar 10.
                if (UntilDate < SelectedDate)
                {
                    UntilDate = SelectedDate;
                }
            }
            ShowDates();
        }

        private void ShowTimePicker(TextView timeText)
        {
            _currentTimeText = timeText;
            // The picker always opens at the current time, not at a time chosen earlier, and it
            // uses 12-hour mode.
            var timePicker = new TimePickerDialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialog, OnTimeSet, DateTime.Now.Hour, DateTime.Now.Minute, false);
            timePicker.Show();
        }

        private void OnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            var time = new TimeSpan(e.HourOfDay, e.Minute, 0);
            // _currentTimeText was set by ShowTimePicker, so this routes the shared callback to
            // the right field.
            if (_currentTimeText == _startTimeText)
            {
                StartTime = time;
            }
            else
            {
                EndTime = time;
            }
            // For example, 14:30 is shown as "02:30 PM".
            _currentTimeText.Text = DateTime.Today.Add(time).ToString("hh:mm tt");
        }

        private void SaveSchedule()
        {
            if (StaffIds.Count == 0 || ServiceIds.Count == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "There is no staff or service to add the schedule for.");
                return;
            }
            // End must be strictly after start on the same day, so 09:00–09:00 is rejected, and so
            // is an overnight range such as 22:00–02:00.
            if (StartTime == null || EndTime == null || EndTime <= StartTime)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Fill valid time");
                return;
            }
            string frequency = Frequencies[FrequencyIndex];
            Vm.Temp = new List<WorkScheduleTemp>
            {
                new WorkScheduleTemp
                {
                    // A single entry: the weekday name of SelectedDate (e.g. "Monday") and start
                    // and end as full date-times on that date.
                    Weekday = SelectedDate.DayOfWeek.ToString(),
                    StartTime = SelectedDate.Add(StartTime.Value),
                    EndTime = SelectedDate.Add(EndTime.Value)
                }
            };
            // Repeats every 1 day or week with Count 0. WEEKLY limits it to the selected weekday,
            // and NONE sets Until to SelectedDate so only that one date is covered.
            var recurringRule = new RecuringRule
            {
                Freq = frequency,
                RepeatEvery = 1,
                Count = 0,
                Byday = frequency == "WEEKLY" ? new List<string> { SelectedDate.DayOfWeek.ToString() } : new List<string>(),
                Until = frequency == "NONE" ? SelectedDate : UntilDate
            };

            // The overlay is hidden again only inside the RunOnUiThread callback, whether the save
            // succeeds or fails.
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // Failure is checked in order: the view model's messaage text first, then
                    // AdditionalResult. A null message means success.
                    Vm.IrregularInsert(recurringRule, StaffIds, ServiceIds, false);
                    if (!string.IsNullOrEmpty(Vm.messaage))
                    {
                        message = Vm.messaage;
                    }
                    else if (!Vm.AdditionalResult.IsSuccess)
                    {
                        message = Vm.AdditionalResult.Message;
                    }
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                // Views may only be touched on the UI thread, so the result is handled here and
                // not on the worker.
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                        return;
                    }
                    // Result.Ok tells the caller that a schedule was added.
                    SetResult(Result.Ok);
                    Finish();
                });
            }).Start();
        }
    }
}
