/*
 * Loads every service on a worker thread, then builds the visible list in ShowList. ShowList runs
 * again whenever the mode flips or a load or save finishes. IsEditable decides both what ShowList
 * shows and whether a row tap does anything; the two buttons and a successful save flip it.
 * Vm.ServiceList is the shared source: LoadData fills it, ShowList derives the list from it, and
 * SaveDependency reads ids from the adapter built over it. Worker threads touch only the view
 * model, and every view change goes back through RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.ViewModel;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    /// <summary>
    /// The services that the service in the "ServiceId" extra depends on. The edit button lists
    /// every service that may become a dependency (not the service itself, nor one that already
    /// depends on it) with check marks; a tap checks or unchecks one and Save stores the checked
    /// ones through ServiceSearchViewModel.ServiceDependency.
    /// </summary>
    [Activity(Label = "DependancyServiceActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class DependancyServiceActivity : Activity
    {
        /// <summary>
        /// Written by the worker threads (ServiceList, IntResult) and read on the UI thread once
        /// they post back.
        /// </summary>
        public ServiceSearchViewModel Vm;
        public bool IsEditable;
        /// <summary>
        /// Stays null until the first ShowList, which is why the search handler checks it; each
        /// ShowList replaces it with a new adapter.
        /// </summary>
        private CustomAdapterForDependancyService _customAdapter;
        private ListView _serviceListView;
        private Button _backButton, _editButton;
        private EditText _searchText;
        private TextView _emptyView, _headerLabel;
        private RelativeLayout _loadingLayout;
        /// <summary>
        /// The service whose dependencies are shown; it is 0 when the intent carries no "ServiceId"
        /// extra.
        /// </summary>
        private int _serviceId;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DependancyServiceLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new ServiceSearchViewModel();
            _serviceId = Intent.GetIntExtra("ServiceId", 0);
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _editButton = FindViewById<Button>(Resource.Id.EditButton);
            _searchText = FindViewById<EditText>(Resource.Id.searchText);
            _serviceListView = FindViewById<ListView>(Resource.Id.ServiceListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Dependent Services";
            _headerLabel = FindViewById<TextView>(Resource.Id.headerLabel);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            var serviceName = Intent.GetStringExtra("ServiceName");
            _headerLabel.Text = string.IsNullOrEmpty(serviceName) ? "Dependent Services" : serviceName;
            _editButton.Text = "Edit";

            _backButton.Click += delegate
            {
                // Leaving edit mode drops the changes and shows the saved dependencies again.
                if (IsEditable)
                {
                    IsEditable = false;
                    _editButton.Text = "Edit";
                    LoadData();
                }
                else
                {
                    Finish();
                }
            };

            // The first tap enters edit mode and rebuilds the list as candidates. A later tap, now
            // labelled Save, sends the checked ones, and edit mode stays on until the save
            // succeeds.
            _editButton.Click += delegate
            {
                if (!IsEditable)
                {
                    IsEditable = true;
                    _editButton.Text = "Save";
                    ShowList();
                }
                else
                {
                    SaveDependency();
                }
            };

            // Each keystroke refilters the current adapter. ShowList reapplies the text after it
            // rebuilds the adapter, so switching modes keeps the filter.
            _searchText.TextChanged += (sender, e) =>
            {
                if (_customAdapter != null)
                {
                    _customAdapter.GetFilter(_searchText.Text);
                }
            };

            // Outside edit mode a tap does nothing. In edit mode the flag on the service object
            // itself is flipped, which is what SaveDependency later reads.
            _serviceListView.ItemClick += (sender, e) =>
            {
                if (!IsEditable)
                {
                    return;
                }
                var service = _customAdapter.getItem(e.Position);
                service.IsSelected = !service.IsSelected;
                _customAdapter.NotifyDataSetChanged();
            };

            LoadData();
        }

        /// <summary>
        /// Fetches all services in the background, with the arguments as passed. On failure the
        /// list is set to empty and an alert is shown. ShowList runs in both cases, so a failed
        /// load ends on the empty view.
        /// </summary>
        private void LoadData()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    Vm.GetAllServices(SQLiteConnection.ConnectionString(), false, 0, false);
                    foreach (var service in Vm.ServiceList)
                    {
                        // Resetting the flags on every load is how the back button discards checks
                        // from an unsaved edit, since it reloads through here. DependentServiceIds
                        // is made non-null for every service.
                        service.IsSelected = false;
                        service.DependentServiceIds = service.DependentServiceIds ?? new List<int>();
                    }
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                    Vm.ServiceList = new List<Service>();
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    ShowList();
                });
            }).Start();
        }

        /// <summary>
        /// Outside edit mode the list holds the saved dependencies (marked selected by
        /// FilterDependency); in edit mode every service that may be chosen, the saved ones
        /// checked.
        /// </summary>
        private void ShowList()
        {
            // FilterDependency is called in both modes, and before EditDependencyList, so the
            // saved dependencies are already marked on the shared service objects.
            var dependencies = Vm.FilterDependency(_serviceId);
            var list = IsEditable ? Vm.EditDependencyList(Vm.ServiceList, _serviceId) : dependencies;
            _customAdapter = new CustomAdapterForDependancyService(this, Resource.Layout.CustomListViewForServiceDetail, list);
            _serviceListView.Adapter = _customAdapter;
            if (_searchText.Text.Length > 0)
            {
                _customAdapter.GetFilter(_searchText.Text);
            }
            // The empty view follows the unfiltered list's count, so a search with no hits shows
            // no message.
            _emptyView.Visibility = list.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SaveDependency()
        {
            // Read on the UI thread before the worker starts, so the background thread never
            // touches the adapter.
            var selectedIds = _customAdapter.FilterList.Where(s => s.IsSelected).Select(s => s.Id).ToList();
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    Vm.ServiceDependency(selectedIds, _serviceId);
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    // Success needs both no exception and IntResult.IsSuccess. Ok tells the opener
                    // that the dependencies changed, and the list drops back to the saved ones.
                    if (message == null && Vm.IntResult.IsSuccess)
                    {
                        IsEditable = false;
                        _editButton.Text = "Edit";
                        SetResult(Result.Ok);
                        ShowList();
                    }
                    else
                    {
                        // An exception's message takes precedence over the result's message.
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message ?? Vm.IntResult.Message);
                    }
                });
            }).Start();
        }
    }
}
