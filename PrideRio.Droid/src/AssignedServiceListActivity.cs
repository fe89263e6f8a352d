/*
 * Lets an admin or manager tick which services a staff member performs and save them. OnCreate
 * deserializes the staff from the "StaffObject" extra and loads every service for that staff on a
 * worker thread. It then binds Vm.ServiceList to the list, and taps flip each item's IsSelected.
 * SaveAssignedServices collects the ticked services from Vm.ServiceList, sends them through
 * Vm.AssignedServices and, on success, returns the serialized staff with Result.Ok. IsEditable
 * gates both the taps and the save button.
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
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    /// <summary>
    /// The services one staff member ("StaffObject") performs, ticked among all services. Admins
    /// and managers change the ticks and save; the staff member comes back with its new
    /// assignment in "StaffObject".
    /// </summary>
    [Activity(Label = "AssignedServiceListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AssignedServiceListActivity : Activity
    {
        /// <summary>
        /// Holds Staff, ServiceList (the adapter's data, whose IsSelected flags are the ticks) and
        /// IntResult from the save.
        /// </summary>
        public StaffSearchViewModel Vm;
        /// <summary>
        /// False only when the role is exactly "STAFF"; any other value, null included, allows
        /// editing.
        /// </summary>
        public bool IsEditable;
        private CustomAdapterForAssignedService _customAdapter;
        private ListView _serviceListView;
        private Button _backButton, _saveButton;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AssignedServiceListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new StaffSearchViewModel();
            Vm.Staff = JsonConvertionHelper.DeserializeObjectOfStaff(Intent.GetStringExtra("StaffObject"));
            // A null assignment becomes an empty list before the services are loaded against this
            // staff.
            if (Vm.Staff.AssignedService == null)
            {
                Vm.Staff.AssignedService = new List<AssignedService>();
            }
            // Staff see their services; only admins and managers assign them.
            IsEditable = Vm.GetRole() != "STAFF";
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _saveButton = FindViewById<Button>(Resource.Id.saveButton);
            _serviceListView = FindViewById<ListView>(Resource.Id.ServiceList);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Services";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _saveButton.Visibility = IsEditable ? ViewStates.Visible : ViewStates.Gone;

            // Back leaves without SetResult, so unsaved ticks are dropped and the caller sees a
            // cancelled result.
            _backButton.Click += delegate { Finish(); };
            _saveButton.Click += delegate { SaveAssignedServices(); };

            _serviceListView.ItemClick += (sender, e) =>
            {
                if (!IsEditable)
                {
                    return;
                }
                // Save reads IsSelected from Vm.ServiceList, the list this adapter was built from.
                var service = _customAdapter[e.Position];
                service.IsSelected = !service.IsSelected;
                // Redraws the rows so each tick matches its flag.
                _customAdapter.NotifyDataSetChanged();
            };

            _loadingLayout.Visibility = ViewStates.Visible;
            // The services are loaded only once, here in OnCreate.
            new Thread(() =>
            {
                string message = null;
                try
                {
                    Vm.GetAllServices(SQLiteConnection.ConnectionString(), Vm.Staff);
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
                    // The adapter is built even after a failure; a null ServiceList gives an empty
                    // list. Unlike the status screen, this one sets the empty view's visibility by
                    // hand.
                    _customAdapter = new CustomAdapterForAssignedService(this, Resource.Layout.InviteOthersForServices, Vm.ServiceList ?? new List<Service>());
                    _serviceListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        private void SaveAssignedServices()
        {
            // The selection is taken on the UI thread before the worker starts, so taps during the
            // save don't change what is sent. Example: five services with two ticked sends two,
            // and none ticked sends an empty list.
            var selected = (Vm.ServiceList ?? new List<Service>()).Where(x => x.IsSelected).ToList();
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    Vm.AssignedServices(selected);
                    // A save that runs without throwing can still fail, and IntResult carries its
                    // message.
                    if (!Vm.IntResult.IsSuccess)
                    {
                        message = Vm.IntResult.Message;
                    }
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
                        // On failure the screen stays open with the ticks intact, so the user can
                        // retry.
                        return;
                    }
                    // Only the extras reach the caller through SetResult; the target class is not
                    // used to start anything.
                    var intent = new Intent(this, typeof(StaffDetailActivity));
                    intent.PutExtra("StaffObject", JsonConvertionHelper.SerializeObjectOfStaff(Vm.Staff));
                    SetResult(Result.Ok, intent);
                    Finish();
                });
            }).Start();
        }
    }
}
