/*
 * Lets the user pick days for one staff member and saves them with an optional reason. Tapping the
 * date label opens BlockDateActivity with the current picks as JSON, under request code 0.
 * OnActivityResult reads the returned "dateList" JSON back into DateList and relabels the view.
 * Saving hands DateList and the reason to Vm.CreateList on a worker thread and reports back on the
 * UI thread, finishing with Result.Ok only on success. DateList is the state that links the
 * picking step to the saving step.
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
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// Blocks whole days for one staff member ("Selected Staff"): the days are picked on the
    /// calendar of BlockDateActivity, with an optional reason.
    /// </summary>
    [Activity(Label = "BlockDateTimeActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class BlockDateTimeActivity : Activity
    {
        /// <summary>
        /// Vm carries the single staff entry, the chosen days and, after CreateList, the Result
        /// that the save handler reads.
        /// </summary>
        public BlockDatesViewModel Vm;
        private Button _backButton, _saveButton;
        private TextView _selectDateText;
        private EditText _reasonEditText;
        private RelativeLayout _loadingLayout;
        /// <summary>
        /// This is empty until the first calendar result; after that it holds day values only, in
        /// ascending order and without duplicates.
        /// </summary>
        private List<DateTime> DateList = new List<DateTime>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BlockDateTimeLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new BlockDatesViewModel();
            // Only the Id is filled in, and a missing extra gives Id 0.
            Vm.StaffList = new List<Staff> { new Staff { Id = Intent.GetIntExtra("Selected Staff", 0) } };
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _saveButton = FindViewById<Button>(Resource.Id.saveButton);
            _selectDateText = FindViewById<TextView>(Resource.Id.SelectDateText);
            _reasonEditText = FindViewById<EditText>(Resource.Id.ReasonEditText);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _loadingLayout.Visibility = ViewStates.Gone;
            _selectDateText.Text = "Select Date";

            _backButton.Click += delegate { Finish(); };

            _selectDateText.Click += delegate
            {
                var intent = new Intent(this, typeof(BlockDateActivity));
                intent.PutExtra("BlockDate", "BlockDate");
                // The current picks go along so the calendar can reopen with them.
                intent.PutExtra("listString", JsonConvert.SerializeObject(DateList));
                StartActivityForResult(intent, 0);
            };

            _saveButton.Click += delegate
            {
                if (DateList.Count == 0)
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select Block Date.");
                    return;
                }
                Vm.SelectedBlockDate = DateList;
                // The reason is read here on the UI thread, before the worker starts, because
                // Android views must only be touched from that thread.
                string reason = _reasonEditText.Text;
                _loadingLayout.Visibility = ViewStates.Visible;
                new Thread(() =>
                {
                    string message = null;
                    try
                    {
                        Vm.CreateList(reason);
                    }
                    catch (Exception e)
                    {
                        // The exception becomes the text shown below, and a non-null message marks
                        // the save as failed.
                        message = ExceptionHandlerClass.CheckExceptionHandle(e);
                    }
                    RunOnUiThread(() =>
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                        // Because of the short-circuit here and the ?? below, Vm.Result is read
                        // only when CreateList did not throw.
                        if (message == null && Vm.Result.IsSuccess)
                        {
                            // The caller gets Result.Ok only here; the back button finishes
                            // without setting a result.
                            SetResult(Result.Ok);
                            Finish();
                        }
                        else
                        {
                            // CreateList keeps what it built; a retry starts from the chosen days only.
                            Vm.BlockDates.Clear();
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", message ?? Vm.Result.Message);
                        }
                    });
                }).Start();
            };
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 0 && resultCode == Result.Ok && data != null)
            {
                // A JSON null result becomes an empty list, which puts the label back to "Select
                // Date".
                DateList = JsonConvert.DeserializeObject<List<DateTime>>(data.GetStringExtra("dateList")) ?? new List<DateTime>();
                // Times are dropped, then duplicates are removed and the days sorted: picks of day
                // 5 at 14:00, day 3, and day 5 at 09:00 become day 3, day 5.
                DateList = DateList.Select(p => p.Date).Distinct().OrderBy(p => p).ToList();
                _selectDateText.Text = DateList.Count == 0 ? "Select Date" : string.Join(", ", DateList.Select(p => p.ToString("MMM dd yyyy")));
            }
        }
    }
}
