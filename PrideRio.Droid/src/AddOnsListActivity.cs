/*
 * Lists the add-ons that Vm.GetAddOn loads and lets the user open, add, delete or preview them.
 * LoadData fetches the list on a worker thread and, back on the UI thread, rebuilds the adapter
 * and the empty view. Adding or editing opens AddAddOnsActivity with request code 0, and a
 * Result.Ok from it triggers LoadData again. Deletion goes through a yes/no dialog, then Vm.Delete
 * on a worker thread, then another LoadData on success. Every load and delete shows the loading
 * overlay until its UI-thread callback runs.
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
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// The add-ons offered with services; an add-on opens for editing in AddAddOnsActivity, the
    /// add button makes a new one, the delete button of a row removes it after a question, the
    /// preview shows them all in AddOnsActivity.
    /// </summary>
    [Activity(Label = "AddOnsListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddOnsListActivity : Activity
    {
        public AddOnViewModel Vm;
        public bool isEditable;
        /// <summary>
        /// Passed to Vm.GetAddOn on every load.
        /// </summary>
        public int ServiceId;
        /// <summary>
        /// A new adapter is built on each load. Row clicks index into it, so positions always match
        /// the list last shown.
        /// </summary>
        private CustomAdapterForAddOns _customAdapter;
        private ListView _addOnListView;
        private Button _backButton, _addButton;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AddOnsListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new AddOnViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.addButton);
            _addOnListView = FindViewById<ListView>(Resource.Id.AddOnListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Add-Ons";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { Finish(); };
            // Adding and editing both use request code 0, so OnActivityResult handles them the
            // same way.
            _addButton.Click += delegate { StartActivityForResult(typeof(AddAddOnsActivity), 0); };
            // AddOnsActivity shows every add-on the way the booking form asks it.
            FindViewById<RelativeLayout>(Resource.Id.PreviewLayout).Click += delegate { StartActivity(typeof(AddOnsActivity)); };

            _addOnListView.ItemClick += (sender, e) =>
            {
                var intent = new Intent(this, typeof(AddAddOnsActivity));
                // The tapped add-on is passed as a JSON string under "AddOnsObject"; the editor
                // treats its presence as edit rather than add.
                intent.PutExtra("AddOnsObject", JsonConvertionHelper.SerializeObjectOfAddOns(_customAdapter[e.Position]));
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
                    Vm.GetAddOn(ServiceId);
                }
                catch (Exception e)
                {
                    // Any exception becomes the alert text instead of escaping the thread.
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    // On an error the alert is shown but the list is still rebuilt, and it is
                    // empty when AddOnList is null.
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    _customAdapter = new CustomAdapterForAddOns(this, Resource.Layout.addon_item_listview, Vm.AddOnList ?? new List<AddOns>());
                    _addOnListView.Adapter = _customAdapter;
                    // The empty view is shown only when the adapter has zero rows.
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        /// <summary>
        /// Asks before the add-on is deleted.
        /// </summary>
        public void ShowMessageDialogForAddOn(string message, AddOns addOn)
        {
            // The dialog is not cancelable, so only Yes or No can close it.
            Dialog deleteMessageDialog = new Dialog(this, Resource.Style.Theme_Build);
            deleteMessageDialog.SetContentView(Resource.Layout.DeleteMessageDialog);
            var headerTitle = (TextView)deleteMessageDialog.FindViewById(Resource.Id.messageHeader);
            headerTitle.Text = message;
            deleteMessageDialog.SetCancelable(false);
            // Show is skipped while the activity is finishing, but the buttons are still wired
            // either way.
            if (!IsFinishing)
            {
                deleteMessageDialog.Show();
            }
            var yesButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.yesButton);
            yesButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
                // The dialog is dismissed first, and the delete then runs on its own worker
                // thread.
                DeleteAddOn(addOn);
            };
            var noButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.noButton);
            noButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
            };
        }

        private void DeleteAddOn(AddOns addOn)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // The delete takes a list of ids; here it is a single-item list with this
                    // add-on's id.
                    Vm.Delete(new List<int> { addOn.Id });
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
                        return;
                    }
                    // On success the list is reloaded through LoadData rather than by removing the
                    // row locally.
                    LoadData();
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A result of Canceled, or any other code, leaves the current list as it is.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                LoadData();
            }
        }
    }
}
