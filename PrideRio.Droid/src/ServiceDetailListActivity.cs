/*
 * Lists the business's services grouped under category header rows, with a search box that filters
 * the adapter. The services load on a worker thread, and the adapter is rebuilt with sections on
 * the UI thread. OnCreate wires the buttons, the popup menu, the search box and the row taps, then
 * calls LoadData. In edit mode the IsSelected flags on Vm.ServiceList items drive which menu
 * entries appear. The bulk actions end in SetEditMode(false) and LoadData, and any Ok result from
 * the screens opened with request codes 0, 1 or 2 also clears the search and reloads.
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
using PrideRio.Core.ViewModel;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    /// <summary>
    /// The services of the business under their category headers; a service opens for editing in
    /// ServiceActivity, the add button makes a new one. In edit mode taps select services and the
    /// menu suspends (hides) or restores them, makes them private or public, or opens the
    /// dependent services (DependancyServiceActivity) or work schedule (ServiceScheduleActivity)
    /// of one service.
    /// </summary>
    [Activity(Label = "ServiceDetailListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ServiceDetailListActivity : Activity
    {
        /// <summary>
        /// ServiceList is filled by GetAllServices. Its items' IsSelected, IsHiddenFromAdmin and
        /// IsDisable flags decide the menu, and IntResult reports each bulk action.
        /// </summary>
        public ServiceSearchViewModel Vm;
        /// <summary>
        /// Changed through SetEditMode so that the selection flags are cleared whenever the mode
        /// flips.
        /// </summary>
        public bool IsEditMode;
        /// <summary>
        /// Null until the first load completes; a new sectioned adapter replaces it on each reload.
        /// </summary>
        private CustomAdapterForServiceDetailList _customAdapter;
        private ListView _serviceListView;
        private Button _backButton, _addButton, _editButton, _menuButton;
        private ListPopupWindow _menuPopup;
        private ArrayAdapter<string> _menuAdapter;
        private EditText _searchText;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ServiceDetailListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new ServiceSearchViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.addButton);
            _editButton = FindViewById<Button>(Resource.Id.EditButton);
            _menuButton = FindViewById<Button>(Resource.Id.MenuButton);
            _editButton.Text = "Edit";
            _menuButton.Visibility = ViewStates.Gone;
            _menuAdapter = new ArrayAdapter<string>(this, Resource.Layout.ListCustomDisplayLayout, Resource.Id.listCustomText, new List<string>());
            _menuPopup = new ListPopupWindow(this);
            _menuPopup.SetAdapter(_menuAdapter);
            _menuPopup.AnchorView = _menuButton;
            _menuPopup.Modal = true;
            _searchText = FindViewById<EditText>(Resource.Id.searchText);
            _serviceListView = FindViewById<ListView>(Resource.Id.ServiceList);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Services";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { Finish(); };
            // Request code 0 marks an added service; OnActivityResult reloads for any code once
            // the result is Ok.
            _addButton.Click += delegate { StartActivityForResult(typeof(ServiceActivity), 0); };
            _editButton.Click += delegate { SetEditMode(!IsEditMode); };

            _menuButton.Click += delegate
            {
                var selected = Vm.ServiceList.Where(s => s.IsSelected).ToList();
                if (selected.Count == 0)
                {
                    return;
                }
                _menuAdapter.Clear();
                // Each entry appears if any selected service can take it. For example, A suspended
                // and public with B active and private gives RESTORE (A), SUSPEND (B), PUBLIC (B),
                // PRIVATE (A).
                if (selected.Any(s => s.IsHiddenFromAdmin))
                {
                    _menuAdapter.Add("RESTORE");
                }
                if (selected.Any(s => !s.IsHiddenFromAdmin))
                {
                    _menuAdapter.Add("SUSPEND");
                }
                if (selected.Any(s => s.IsDisable))
                {
                    _menuAdapter.Add("PUBLIC");
                }
                if (selected.Any(s => !s.IsDisable))
                {
                    _menuAdapter.Add("PRIVATE");
                }
                // These two open a screen for a single service, so they are offered only when
                // exactly one is selected.
                if (selected.Count == 1)
                {
                    _menuAdapter.Add("DEPENDENT SERVICES");
                    _menuAdapter.Add("WORK SCHEDULE");
                }
                _menuPopup.Show();
            };

            _menuPopup.ItemClick += (sender, e) =>
            {
                _menuPopup.Dismiss();
                // The selection is read again at click time; for the two single-service actions it
                // holds exactly one item, so selected[0] is that service.
                var selected = Vm.ServiceList.Where(s => s.IsSelected).ToList();
                var action = _menuAdapter.GetItem(e.Position);
                if (action == "DEPENDENT SERVICES" || action == "WORK SCHEDULE")
                {
                    // Both screens receive the service's id and title as extras and are started
                    // with request code 2.
                    var intent = new Intent(this, action == "WORK SCHEDULE" ? typeof(ServiceScheduleActivity) : typeof(DependancyServiceActivity));
                    intent.PutExtra("ServiceId", selected[0].Id);
                    intent.PutExtra("ServiceName", selected[0].Title);
                    StartActivityForResult(intent, 2);
                    return;
                }
                // The remaining four actions act on the ids of every selected service at once.
                BulkOperation(action, selected.Select(s => s.Id).ToList());
            };

            // Filters on every keystroke; before the first load there is no adapter, and LoadData
            // applies the current text itself.
            _searchText.TextChanged += (sender, e) =>
            {
                if (_customAdapter != null)
                {
                    _customAdapter.GetFilter(_searchText.Text);
                }
            };

            _serviceListView.ItemClick += (sender, e) =>
            {
                // Category header rows open nothing.
                if (_customAdapter.getItemViewType(e.Position) != 0)
                {
                    return;
                }
                if (IsEditMode)
                {
                    // Toggles the flag on the model object, so the menu button reads the change
                    // from Vm.ServiceList.
                    var service = _customAdapter.getItem(e.Position);
                    service.IsSelected = !service.IsSelected;
                    _customAdapter.NotifyDataSetChanged();
                    return;
                }
                var intent = new Intent(this, typeof(ServiceActivity));
                // The service goes to the editor as JSON under "ServiceObject", with request code
                // 1.
                intent.PutExtra("ServiceObject", JsonConvertionHelper.SerializeObjectOfService(_customAdapter.getItem(e.Position)));
                StartActivityForResult(intent, 1);
            };

            LoadData();
        }

        private void LoadData()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // Runs off the UI thread; any exception becomes a message shown after the
                    // overlay is hidden.
                    Vm.GetAllServices(SQLiteConnection.ConnectionString(), false, 0, true);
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
                    // Built even after an error, over an empty list if ServiceList is null, so the
                    // empty view shows.
                    _customAdapter = new CustomAdapterForServiceDetailList(this, Vm.ServiceList ?? new List<Service>());
                    // Each category gets a header row (its first service) and then its services.
                    foreach (var category in (Vm.ServiceList ?? new List<Service>()).GroupBy(p => p.Category != null ? p.Category.Name : ""))
                    {
                        // Services are grouped by category name, with a null Category under the
                        // empty key. For example, A and B in one category and C with none give
                        // header(A), A, B, header(C), C.
                        _customAdapter.addSection(category.First());
                        foreach (var service in category)
                        {
                            _customAdapter.addItem(service);
                        }
                    }
                    _serviceListView.Adapter = _customAdapter;
                    // Reapplies any search text, so typed text still filters the freshly built
                    // adapter.
                    if (_searchText.Text.Length > 0)
                    {
                        _customAdapter.GetFilter(_searchText.Text);
                    }
                    // Uses the adapter's Count after sections and any filter are in place.
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        private void SetEditMode(bool isEditMode)
        {
            IsEditMode = isEditMode;
            _editButton.Text = IsEditMode ? "Done" : "Edit";
            _menuButton.Visibility = IsEditMode ? ViewStates.Visible : ViewStates.Gone;
            // Clears every selection on each mode change, so edit mode always starts empty.
            foreach (var service in Vm.ServiceList ?? new List<Service>())
            {
                service.IsSelected = false;
            }
            // The null-conditional call covers a mode change before the first load has built the
            // adapter.
            _customAdapter?.NotifyDataSetChanged();
        }

        /// <summary>
        /// Suspend hides the selected services from booking (IsHiddenFromAdmin), restore shows them
        /// again; private lets only the admin book them (IsDisable), public lets anyone.
        /// </summary>
        private void BulkOperation(string action, List<int> ids)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // The strings match the menu entries; PUBLIC reaches the final else as the
                    // only action left.
                    if (action == "SUSPEND")
                    {
                        Vm.InActiveService(ids);
                    }
                    else if (action == "RESTORE")
                    {
                        Vm.ActiveService(ids);
                    }
                    else if (action == "PRIVATE")
                    {
                        Vm.PrivateService(ids);
                    }
                    else
                    {
                        Vm.PublicService(ids);
                    }
                    // All four calls report through IntResult, checked once after the branch.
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
                        // On failure, edit mode and the selection remain so the action can be
                        // retried.
                        return;
                    }
                    // On success edit mode ends, clearing the flags, and then the list is read
                    // again.
                    SetEditMode(false);
                    LoadData();
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A service was added (0) or saved (1), or its dependencies (2): the list is read again.
            if (resultCode == Result.Ok)
            {
                SetEditMode(false);
                // Clearing the text fires TextChanged, which filters the old adapter with empty
                // text before LoadData replaces it.
                _searchText.Text = "";
                LoadData();
            }
        }
    }
}
