/*
 * Shows the fields of one service's intake form as a list and keeps it in step with the server.
 * LoadData calls Vm.GetIntakeForm on a worker thread, then on the UI thread turns a missing form
 * into an empty one, builds a new adapter and shows the empty view when there are no rows. Adding
 * and tapping a row both start AddIntakeFormActivity with request code 0, and an Ok result reloads
 * the list. A delete is confirmed by ShowMessageDialogForIntakeForm, then DeleteField removes the
 * field from Vm.IntakeFormList.Items and saves with Vm.CRUD.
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
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    /// <summary>
    /// The fields of the intake form customers fill in when they book. The whole form is saved at
    /// once, so AddIntakeFormActivity gets the whole form ("IntakeFormObject") and, to edit a
    /// field, its position ("SelectedPosition"); a deleted field is taken out and the form saved.
    /// </summary>
    [Activity(Label = "IntakeFormActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class IntakeFormActivity : Activity
    {
        /// <summary>
        /// Vm holds IntakeFormList, the in-memory form that the add and edit screens are sent and
        /// that DeleteField changes before it saves.
        /// </summary>
        public IntakeFormViewModel Vm;
        public bool IsEditable;
        /// <summary>
        /// Passed to both GetIntakeForm and CRUD, so loading and saving use the same service.
        /// </summary>
        public int ServiceId;
        private CustomAdapterForIntakeForm _customAdapter;
        private ListView _intakeFormListView;
        private Button _backButton, _addButton;
        private TextView _emptyView;
        /// <summary>
        /// Shown while a worker thread runs and hidden on the UI thread when the thread ends,
        /// whatever the outcome.
        /// </summary>
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.IntakeFormListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new IntakeFormViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            // The back button's text is drawn with the icomoon font from the app assets.
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.addButton);
            _intakeFormListView = FindViewById<ListView>(Resource.Id.IntakeFormListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Intake Form";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { Finish(); };

            _addButton.Click += delegate
            {
                var intent = new Intent(this, typeof(AddIntakeFormActivity));
                // Only the form is sent, with no SelectedPosition extra.
                intent.PutExtra("IntakeFormObject", JsonConvertionHelper.SerializeObjectOfIntakeForm(Vm.IntakeFormList));
                // Request code 0 is the code OnActivityResult checks before it reloads.
                StartActivityForResult(intent, 0);
            };

            _intakeFormListView.ItemClick += (sender, e) =>
            {
                var intent = new Intent(this, typeof(AddIntakeFormActivity));
                intent.PutExtra("IntakeFormObject", JsonConvertionHelper.SerializeObjectOfIntakeForm(Vm.IntakeFormList));
                // e.Position is the index of the tapped row in the list view.
                intent.PutExtra("SelectedPosition", e.Position);
                StartActivityForResult(intent, 0);
            };

            LoadData();
        }

        private void LoadData()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            // The load runs on a plain thread, and every view change goes back through
            // RunOnUiThread.
            new Thread(() =>
            {
                string message = null;
                try
                {
                    Vm.GetIntakeForm(ServiceId);
                }
                catch (Exception e)
                {
                    // An exception becomes a message that the UI thread shows in an alert, so the
                    // thread does not end with an unhandled error.
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // Whether the load failed or returned nothing, the form and its Items are
                    // replaced with empty ones, so later adds and deletes always have a list to
                    // work on. A failed load then shows the alert over the "No Intake Form" view.
                    if (Vm.IntakeFormList == null)
                    {
                        Vm.IntakeFormList = new IntakeFormSubmit();
                    }
                    if (Vm.IntakeFormList.Items == null)
                    {
                        Vm.IntakeFormList.Items = new List<CustomFormSubmit>();
                    }
                    // A new adapter is built on every load, so a reload after OnActivityResult
                    // replaces all the old rows.
                    _customAdapter = new CustomAdapterForIntakeForm(this, Resource.Layout.addon_item_listview, Vm.IntakeFormList.Items);
                    _intakeFormListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        /// <summary>
        /// Asks before the field is deleted.
        /// </summary>
        public void ShowMessageDialogForIntakeForm(string message, CustomFormSubmit customForm)
        {
            Dialog deleteMessageDialog = new Dialog(this, Resource.Style.Theme_Build);
            deleteMessageDialog.SetContentView(Resource.Layout.DeleteMessageDialog);
            var headerTitle = (TextView)deleteMessageDialog.FindViewById(Resource.Id.messageHeader);
            headerTitle.Text = message;
            // The dialog cannot be cancelled, so it closes only through Yes or No.
            deleteMessageDialog.SetCancelable(false);
            // When the activity is finishing, Show is skipped, but the button handlers are still
            // attached.
            if (!IsFinishing)
            {
                deleteMessageDialog.Show();
            }
            var yesButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.yesButton);
            yesButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
                // The delete starts only after Yes.
                DeleteField(customForm);
            };
            var noButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.noButton);
            noButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
            };
        }

        private void DeleteField(CustomFormSubmit customForm)
        {
            // The index is taken before removal so that a failed save can put the field back in
            // its place. For example, deleting the third of five fields gives position 2, and
            // Insert(2, ...) puts it back third.
            int position = Vm.IntakeFormList.Items.IndexOf(customForm);
            Vm.IntakeFormList.Items.Remove(customForm);
            Vm.CustomFormMaster = null;
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // The remaining list is saved. A false Result and a thrown exception both set
                    // message, and both lead to the field being put back.
                    Vm.CRUD(true, ServiceId);
                    if (!Vm.Result.IsSuccess)
                    {
                        message = Vm.Result.Message;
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
                        // Not saved: the field goes back where it was.
                        Vm.IntakeFormList.Items.Insert(position, customForm);
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // Runs on success and on failure alike: the row is gone after a save and back
                    // again after a failed one.
                    _customAdapter.NotifyDataSetChanged();
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only an Ok result for request code 0 reloads. A cancel leaves the list as it is.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                LoadData();
            }
        }
    }
}
