/*
 * Shows a list of staff loaded through StaffSearchViewModel on a background thread and, when a row
 * is tapped, opens TabbedActivityForBlockDateTime for that staff member. OnCreate sets up the
 * views and handlers first and starts the load last. The adapter only exists once the load's
 * UI-thread callback has run, so the list has no rows to tap before then.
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
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// Picks the staff member whose time is to be blocked; the blocks of that staff member open
    /// in TabbedActivityForBlockDateTime.
    /// </summary>
    [Activity(Label = "StaffActvityForBlockDateTime", Theme = "@android:style/Theme.NoTitleBar")]
    public class StaffActvityForBlockDateTime : Activity
    {
        public StaffSearchViewModel Vm;
        private CustomAdapterForBlockStaff _customAdapter;
        private ListView _staffListView;
        private Button _backButton;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BlockDateTimeStaffLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new StaffSearchViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _staffListView = FindViewById<ListView>(Resource.Id.staffListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Staff";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate
            {
                Finish();
            };

            _staffListView.ItemClick += (sender, e) =>
            {
                var intent = new Intent(this, typeof(TabbedActivityForBlockDateTime));
                // getItem returns the tapped row from the adapter. Its Id travels as an int extra,
                // which TabbedActivityForBlockDateTime reads with GetIntExtra, defaulting to 0.
                intent.PutExtra("Selected Staff", _customAdapter.getItem(e.Position).Id);
                StartActivity(intent);
            };

            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                // Stays null on success. A caught exception becomes the alert text, which is
                // carried over to RunOnUiThread because the dialog must be shown from the UI
                // thread.
                string message = null;
                try
                {
                    // Suspended staff are left out: no time can be blocked for them.
                    Vm.GetAllStaff(SQLiteConnection.ConnectionString(), false, true);
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // The adapter is built even after a failure. If StaffList was never filled it
                    // gets an empty list, so the list still has an adapter and the "No Staff" view
                    // appears.
                    _customAdapter = new CustomAdapterForBlockStaff(this, Resource.Layout.LayoutStaffListAppointment, Vm.StaffList ?? new List<Staff>());
                    _staffListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }
    }
}
