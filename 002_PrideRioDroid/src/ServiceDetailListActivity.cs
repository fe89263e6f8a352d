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
    /// ServiceActivity, the add button makes a new one.
    /// </summary>
    [Activity(Label = "ServiceDetailListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ServiceDetailListActivity : Activity
    {
        public ServiceSearchViewModel Vm;
        public bool IsEditMode;
        private CustomAdapterForServiceDetailList _customAdapter;
        private ListView _serviceListView;
        private Button _backButton, _addButton;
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
            _searchText = FindViewById<EditText>(Resource.Id.searchText);
            _serviceListView = FindViewById<ListView>(Resource.Id.ServiceList);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Services";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { Finish(); };
            _addButton.Click += delegate { StartActivityForResult(typeof(ServiceActivity), 0); };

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
                var intent = new Intent(this, typeof(ServiceActivity));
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
                    _customAdapter = new CustomAdapterForServiceDetailList(this, Vm.ServiceList ?? new List<Service>());
                    // Each category gets a header row (its first service) and then its services.
                    foreach (var category in (Vm.ServiceList ?? new List<Service>()).GroupBy(p => p.Category != null ? p.Category.Name : ""))
                    {
                        _customAdapter.addSection(category.First());
                        foreach (var service in category)
                        {
                            _customAdapter.addItem(service);
                        }
                    }
                    _serviceListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A service was added (0) or saved (1): the list is read again.
            if (resultCode == Result.Ok)
            {
                _searchText.Text = "";
                LoadData();
            }
        }
    }
}
