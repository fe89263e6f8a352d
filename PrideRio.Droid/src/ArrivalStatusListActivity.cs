/*
 * Shows the business's arrival statuses and lets the user add custom ones. LoadData fetches
 * Vm.AppointmentStatusList on a worker thread, then on the UI thread builds a fresh adapter over
 * it and re-applies any search text. AddStatus sends the typed status through
 * AppointmentStatusViewModel on its own worker thread and, on success, sets IsUpdated and calls
 * LoadData again. OnBackPressed turns IsUpdated into the activity result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// The arrival (appointment) statuses of the business: custom ones can be added here and
    /// deleted from their row (CustomAdapterForAppointmentStatusList). Opened from the status
    /// spinner of AppointmentDetailsActivity; the caller gets Result.Ok when a status changed.
    /// </summary>
    [Activity(Label = "ArrivalStatusListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ArrivalStatusListActivity : Activity
    {
        /// <summary>
        /// Owns the status list the adapter is built from; each LoadData call refills it.
        /// </summary>
        public SingleAppointmentViewModel Vm;
        /// <summary>
        /// Carries the status being inserted and, after Insert, the Result that AddStatus checks.
        /// </summary>
        public AppointmentStatusViewModel AppointmentStatusViewModel;
        public RelativeLayout LoadingLayout;
        /// <summary>
        /// Starts false and is never reset, so one successful change during the visit is enough for
        /// the caller to get Result.Ok.
        /// </summary>
        public bool IsUpdated;
        private CustomAdapterForAppointmentStatusList _customAdapter;
        private ListView _statusListView;
        private Button _backButton, _addButton;
        private EditText _searchText;
        private TextView _emptyView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ArrivalStatusListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new SingleAppointmentViewModel();
            AppointmentStatusViewModel = new AppointmentStatusViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.AddButton);
            _searchText = FindViewById<EditText>(Resource.Id.searchText);
            _statusListView = FindViewById<ListView>(Resource.Id.ArrivalStatusListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Status";
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { OnBackPressed(); };
            _addButton.Click += delegate { ShowAddStatusDialog(); };
            _searchText.TextChanged += (sender, e) =>
            {
                // The user can type before the first load finishes; until then there is no
                // adapter, and LoadData applies the text once it builds one.
                if (_customAdapter != null)
                {
                    _customAdapter.GetFilter(_searchText.Text);
                }
            };

            LoadData();
        }

        private void LoadData()
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            // The fetch runs off the UI thread, and every view change goes back through
            // RunOnUiThread because Android views may only be touched on the UI thread.
            new Thread(() =>
            {
                string message = null;
                try
                {
                    Vm.GetAppointmentStatusList();
                }
                catch (Exception e)
                {
                    // Failures become a message instead of escaping the thread, so the UI callback
                    // still runs and the list is rebuilt from whatever Vm holds.
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // A null list becomes an empty one, so the adapter always gets a list and the
                    // empty view shows "No Status".
                    Vm.AppointmentStatusList = Vm.AppointmentStatusList ?? new List<AppointmentStatus>();
                    // Any resource other than 0 shows the delete button on custom statuses.
                    _customAdapter = new CustomAdapterForAppointmentStatusList(this, Resource.Layout.lookupitem_detail_layout, Vm.AppointmentStatusList);
                    // Each load replaces the adapter, which drops any earlier filter; that is why
                    // the search text is applied again below.
                    _statusListView.Adapter = _customAdapter;
                    _statusListView.EmptyView = _emptyView;
                    // Example: if the user typed "arr" while a reload ran, the new list is
                    // filtered by "arr" straight away.
                    if (_searchText.Text.Length > 0)
                    {
                        _customAdapter.GetFilter(_searchText.Text);
                    }
                });
            }).Start();
        }

        private void ShowAddStatusDialog()
        {
            Dialog dialog = new Dialog(this, Resource.Style.Theme_Dialog_Translucent);
            dialog.SetContentView(Resource.Layout.layout_edittext_dialog);
            EditText statusText = (EditText)dialog.FindViewById(Resource.Id.txt_dialog);
            statusText.SetMinLines(1);
            TextView title = (TextView)dialog.FindViewById(Resource.Id.Title);
            title.Text = "Add Status";
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Showing a dialog on a closing activity would fail, so Show is skipped then; the
            // handlers below are still wired.
            if (!IsFinishing)
            {
                dialog.Show();
            }
            Button saveButton = (Button)dialog.FindViewById(Resource.Id.btn_yes);
            saveButton.Text = "Save";
            saveButton.Click += (a, b) =>
            {
                // The dialog is dismissed first, so it closes even when nothing is sent.
                dialog.Dismiss();
                // An empty field closes the dialog without sending anything.
                if (!string.IsNullOrWhiteSpace(statusText.Text))
                {
                    // Surrounding spaces are removed, so "  Late " is sent as "Late".
                    AddStatus(statusText.Text.Trim());
                }
            };
        }

        private void AddStatus(string status)
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            // The new status is always marked custom, which gives its row the delete button.
            AppointmentStatusViewModel.AppointmentStatus = new AppointmentStatus { Status = status, IsCustom = true };
            new Thread(() =>
            {
                string message = null;
                try
                {
                    AppointmentStatusViewModel.Insert();
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    // Success needs all three: no exception, a non-null Result and IsSuccess; any
                    // other case shows an alert.
                    if (message == null && AppointmentStatusViewModel.Result != null && AppointmentStatusViewModel.Result.IsSuccess)
                    {
                        IsUpdated = true;
                        // The list is fetched again rather than updated locally, so it shows what
                        // the store now holds.
                        LoadData();
                    }
                    else
                    {
                        // The alert text falls back in order: exception message, then the Result
                        // message, then fixed text.
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message ?? AppointmentStatusViewModel.Result?.Message ?? "Unable to add the status.");
                    }
                });
            }).Start();
        }

        public override void OnBackPressed()
        {
            // A status was added or deleted: the caller reloads its statuses.
            if (IsUpdated)
            {
                SetResult(Result.Ok);
            }
            // SetResult must come before the base call, because the base call finishes the
            // activity and a later result would not reach the caller.
            base.OnBackPressed();
        }
    }
}
