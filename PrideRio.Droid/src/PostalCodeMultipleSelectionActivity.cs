/*
 * Shows a searchable list of postal codes, loaded on a background thread through
 * PostalCodesViewModel, in one of two modes chosen in OnCreate by whether a staff JSON extra
 * arrived. Without the extra, tapping a row or the add button opens AddPostalCodeActivity with
 * request code 0, and a successful result reloads the list. With the extra, taps flip IsSelected
 * on the adapter's items. Save then compares those flags with each code's Staff id list, sends
 * only the differences through Vm.Update and finishes with Result.Ok. Vm.PostalCodesList is the
 * shared state: LoadData fills it, the adapter is built over it, and the save pass reads its
 * IsSelected flags.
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
using PrideRio.Core;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    /// <summary>
    /// The postal codes the business serves. From the settings a code opens for editing in
    /// AddPostalCodeActivity; for one staff member ("objectString") the list is editable: the
    /// codes that staff member serves are ticked, and Save stores the choice.
    /// </summary>
    [Activity(Label = "PostalCodeMultipleSelectionActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class PostalCodeMultipleSelectionActivity : Activity
    {
        /// <summary>
        /// Written on worker threads and read on the UI thread only after RunOnUiThread, so the two
        /// sides never touch it at the same time within one load or save.
        /// </summary>
        public PostalCodesViewModel Vm;
        /// <summary>
        /// Set only when the staff extra is non-empty. It picks which of Save and Add is shown and
        /// what a row tap does.
        /// </summary>
        public bool IsEditable;
        /// <summary>
        /// Null in browse mode. SaveStaffPostalCodes reads its Id, but only the Save button calls
        /// it, and that button is shown only when a staff member was passed in.
        /// </summary>
        private Staff _staff;
        /// <summary>
        /// Stays null until the first LoadData callback runs, which is why the search handler
        /// checks it.
        /// </summary>
        private CustomAdapterForPostalCodeMultiselection _customAdapter;
        private ListView _postalCodeListView;
        private Button _backButton, _addButton, _saveButton;
        private EditText _searchText;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PostalCodeMultipleSelectionLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new PostalCodesViewModel();
            string staffString = Intent.GetStringExtra("objectString");
            if (!string.IsNullOrEmpty(staffString))
            {
                _staff = JsonConvertionHelper.DeserializeObjectOfStaff(staffString);
                IsEditable = true;
            }
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.addButton);
            _saveButton = FindViewById<Button>(Resource.Id.saveButton);
            _searchText = FindViewById<EditText>(Resource.Id.searchText);
            _postalCodeListView = FindViewById<ListView>(Resource.Id.postalCodeList);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Postal Codes";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _saveButton.Visibility = IsEditable ? ViewStates.Visible : ViewStates.Gone;
            _addButton.Visibility = IsEditable ? ViewStates.Gone : ViewStates.Visible;

            _backButton.Click += delegate { Finish(); };
            _addButton.Click += delegate { StartActivityForResult(typeof(AddPostalCodeActivity), 0); };
            _saveButton.Click += delegate { SaveStaffPostalCodes(); };

            // Typing can happen before the load finishes, so this is skipped until an adapter
            // exists.
            _searchText.TextChanged += (sender, e) =>
            {
                if (_customAdapter != null)
                {
                    _customAdapter.GetFilter(_searchText.Text);
                }
            };

            _postalCodeListView.ItemClick += (sender, e) =>
            {
                var postalCode = _customAdapter.getItem(e.Position);
                if (IsEditable)
                {
                    // This only changes the flag in memory. Nothing reaches the server until Save.
                    postalCode.IsSelected = !postalCode.IsSelected;
                    _customAdapter.NotifyDataSetChanged();
                }
                else
                {
                    var intent = new Intent(this, typeof(AddPostalCodeActivity));
                    intent.PutExtra("PostalCodeObject", JsonConvertionHelper.SerializeObjectOfPostalCode(postalCode));
                    // Request code 0 matches the check in OnActivityResult, so a saved edit
                    // reloads the list.
                    StartActivityForResult(intent, 0);
                }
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
                    // With no staff member, 0 is passed as the id.
                    Vm.GetPostalCodes(_staff != null ? _staff.Id : 0);
                }
                catch (Exception e)
                {
                    // The message is kept and shown on the UI thread, because dialogs cannot be
                    // shown from this worker thread.
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // The adapter is rebuilt even after an error. A null list falls back to empty,
                    // so the empty view shows instead of a crash.
                    _customAdapter = new CustomAdapterForPostalCodeMultiselection(this, Resource.Layout.singlepostalcodeselectionlayout, Vm.PostalCodesList ?? new List<PostalCodes>());
                    _postalCodeListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        /// <summary>
        /// Adds the staff member to the ticked codes and takes them off the others; only the codes
        /// that change are sent. A code open to all staff (0) is left as it is.
        /// </summary>
        private void SaveStaffPostalCodes()
        {
            var changed = new List<PostalCodes>();
            foreach (var postalCode in Vm.PostalCodesList ?? new List<PostalCodes>())
            {
                if (postalCode.Staff == null)
                {
                    // A null list is replaced on the object itself, so the Contains, Add and
                    // Remove calls below work and the change is kept.
                    postalCode.Staff = new List<int>();
                }
                if (postalCode.Staff.Contains(0))
                {
                    continue;
                }
                // Example with staff id 7: a ticked code with Staff [3] becomes [3,7] and is sent,
                // an unticked code with [3,7] becomes [3] and is sent, and a ticked code already
                // holding [3,7] is not sent.
                bool isServed = postalCode.Staff.Contains(_staff.Id);
                if (postalCode.IsSelected && !isServed)
                {
                    postalCode.Staff.Add(_staff.Id);
                    changed.Add(postalCode);
                }
                else if (!postalCode.IsSelected && isServed)
                {
                    postalCode.Staff.Remove(_staff.Id);
                    changed.Add(postalCode);
                }
            }
            // If nothing changed, the screen closes without a network call or Result.Ok, so the
            // caller sees Android's default cancelled result and does not reload.
            if (changed.Count == 0)
            {
                Finish();
                return;
            }
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    Vm.Update(changed);
                    // Update can return without throwing and still report failure through Result,
                    // so both paths fill message.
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
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                        // On failure the screen stays open so Save can be tapped again.
                        return;
                    }
                    SetResult(Result.Ok);
                    Finish();
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The add button and the row taps both use request code 0, so either one triggers a
            // reload after a successful save.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                LoadData();
            }
        }
    }
}
