/*
 * Lets the user tick any number of staff, using a text filter and a select-all toggle, and returns
 * the ticked ones to the caller. LoadData fetches the staff on a background thread and ticks the
 * preselection that GetPreselectedIds reads from the launching intent. The adapter is created only
 * when that thread reports back on the UI thread. Done writes the whole view model as JSON into
 * the result intent and finishes.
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
    /// Picks several staff members, the staff counterpart of ServiceMultiSelectionActivity. The
    /// preselection comes in "ObjectString": a postal code (its Staff ids) or, with
    /// "IsWorkSchedule", a list of staff ids (a single 0 meaning all). Done hands back the view
    /// model with StaffSelectedList in "ObjectString".
    /// </summary>
    [Activity(Label = "StaffMultiSelectionActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class StaffMultiSelectionActivity : Activity
    {
        public StaffSearchViewModel Vm;
        private CustomAdapterForBlockStaff _customAdapter;
        private ListView _staffListView;
        private Button _backButton, _doneButton, _selectAllButton;
        private EditText _searchText;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.StaffMultiSelectionLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new StaffSearchViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _doneButton = FindViewById<Button>(Resource.Id.DoneButton);
            _selectAllButton = FindViewById<Button>(Resource.Id.selectAllButton);
            _searchText = FindViewById<EditText>(Resource.Id.searchText);
            _staffListView = FindViewById<ListView>(Resource.Id.staffListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Staff";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { Finish(); };

            _searchText.TextChanged += (sender, e) =>
            {
                // Without this check, typing before the load finishes would reach a null adapter.
                // The adapter's GetFilter receives the whole current text on each change.
                if (_customAdapter != null)
                {
                    _customAdapter.GetFilter(_searchText.Text);
                }
            };

            _staffListView.ItemClick += (sender, e) =>
            {
                // The tick is flipped on the Staff object the adapter returns for that position.
                // Done later reads IsSelected from Vm.StaffList, the list the adapter was built
                // from.
                var staff = _customAdapter.getItem(e.Position);
                staff.IsSelected = !staff.IsSelected;
                _customAdapter.NotifyDataSetChanged();
            };

            // Select all works as a toggle: when everything is ticked it clears the ticks.
            _selectAllButton.Click += delegate
            {
                if (Vm.StaffList == null)
                {
                    return;
                }
                // The toggle covers the whole StaffList, not only the rows a filter leaves
                // visible. Example: with 3 of 5 ticked, All is false, so select is true and all
                // five get ticked; pressing again with 5 of 5 ticked clears them all.
                bool select = !Vm.StaffList.All(x => x.IsSelected);
                Vm.StaffList.ForEach(x => x.IsSelected = select);
                _customAdapter.NotifyDataSetChanged();
            };

            _doneButton.Click += delegate
            {
                // Only ticked staff are kept. A failed load that left StaffList null gives an
                // empty selection, not a null one.
                Vm.StaffSelectedList = (Vm.StaffList ?? new List<Staff>()).Where(x => x.IsSelected).ToList();
                var intent = new Intent(this, typeof(AddPostalCodeActivity));
                intent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfStaffSearchViewModel(Vm));
                // The result goes back to whichever activity started this one for a result; the
                // class named in the intent does not choose the receiver.
                SetResult(Result.Ok, intent);
                Finish();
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
                    Vm.GetAllStaff(SQLiteConnection.ConnectionString(), false, true);
                    List<int> selectedIds = GetPreselectedIds();
                    foreach (var staff in Vm.StaffList)
                    {
                        // Example: preselection [0] ticks every staff member, [4, 9] ticks only
                        // the staff with Id 4 or 9, and an empty list ticks none. A 0 among other
                        // ids has no special meaning.
                        staff.IsSelected = selectedIds.Contains(staff.Id) || (selectedIds.Count == 1 && selectedIds[0] == 0);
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
                    }
                    _customAdapter = new CustomAdapterForBlockStaff(this, Resource.Layout.LayoutStaffListAppointment, Vm.StaffList ?? new List<Staff>());
                    _staffListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        /// <summary>
        /// Returns the ids to tick and never returns null. With IsWorkSchedule the extra is read as
        /// a JSON list of ints; otherwise it is read as a postal code whose Staff list is used. A
        /// missing or empty extra, or a value that deserializes to null, gives an empty list.
        /// </summary>
        private List<int> GetPreselectedIds()
        {
            string objectString = Intent.GetStringExtra("ObjectString");
            if (string.IsNullOrEmpty(objectString))
            {
                return new List<int>();
            }
            if (Intent.GetBooleanExtra("IsWorkSchedule", false))
            {
                return JsonConvertionHelper.DeserializeObjectOfListOfInt(objectString) ?? new List<int>();
            }
            var postalCode = JsonConvertionHelper.DeserializeObjectOfPostalCode(objectString);
            return postalCode != null && postalCode.Staff != null ? postalCode.Staff : new List<int>();
        }
    }
}
