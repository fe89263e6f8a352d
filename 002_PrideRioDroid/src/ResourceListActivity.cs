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
    /// The bookable resources (rooms, equipment); a row opens it for editing in
    /// AddResourceActivity, the add button makes a new one.
    /// </summary>
    [Activity(Label = "ResourceListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ResourceListActivity : Activity
    {
        public ResourcesViewModel Vm;
        public bool IsEditable;
        private CustomAdapterForResources _customAdapter;
        private ListView _resourceListView;
        private Button _backButton, _addButton;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ResourceListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new ResourcesViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.addButton);
            _resourceListView = FindViewById<ListView>(Resource.Id.ResourceListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Resources";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { Finish(); };
            _addButton.Click += delegate { StartActivityForResult(typeof(AddResourceActivity), 0); };

            // The row's own edit button is kept hidden by the adapter, so a tap on the row opens it.
            _resourceListView.ItemClick += (sender, e) =>
            {
                var intent = new Intent(this, typeof(AddResourceActivity));
                intent.PutExtra("ResourceObject", JsonConvertionHelper.SerializeObjectOfResources(_customAdapter.getItem(e.Position)));
                StartActivityForResult(intent, 0);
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
                    Vm.GetResources(0);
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
                    _customAdapter = new CustomAdapterForResources(this, Resource.Layout.singleresourcelistview, Vm.ResourcesList ?? new List<Resources>());
                    _resourceListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // AddResourceActivity answers Ok after a save or a delete.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                LoadData();
            }
        }
    }
}
