/*
 * Shows the business's gift certificates in a list loaded through GiftCertificateViewModel on a
 * background thread, with a popup that filters them by three categories and a search box that
 * narrows the rows already loaded. The filter state is a chosen option index per category plus two
 * dates, and SelectedOption turns it into BasicFilterOption values. Choosing options changes only
 * this state, and nothing is fetched until Apply, which reloads from the first page. Get More asks
 * the view model for the page its NextUrl points to. A row opens a preview for result, and an Ok
 * result reloads the list.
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
using PrideRio.Core.Helpers;
using PrideRio.Core.Model;

namespace PrideRio.Droid
{
    /// <summary>
    /// The gift certificates sold by the business, one page at a time, searchable by code or
    /// buyer and filtered by date, place of purchase and status; a certificate opens in
    /// GiftCertificatePreviewActivity.
    /// </summary>
    [Activity(Label = "GiftCertificateListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class GiftCertificateListActivity : Activity
    {
        /// <summary>
        /// Holds the paging state (NextUrl) and the loaded GiftCertificateList, and is created in
        /// InitializeComponents, so that must run before any LoadData.
        /// </summary>
        public GiftCertificateViewModel Vm;
        private CustomAdapterForGiftCertificateList _customAdapter;
        private CustomAdapterForGiftCertificateCategoryList _categoryAdapter;
        private CustomAdapterForGiftCertificateFilterList _optionAdapter;
        private ListView _giftCertificateListView, _categoryListView, _optionListView;
        private Button _backButton, _getMoreButton, _filterButton, _filterCancelButton, _applyButton;
        private EditText _searchText;
        private TextView _emptyView, _filterText, _fromDateText, _tillDateText;
        private RelativeLayout _loadingLayout, _filterPopupLayout;
        private LinearLayout _dateLayout;
        // One option list per filter category, in the order of FilterHelper.GiftCertificateCategory.
        private List<List<BasicFilterOption>> _optionLists;
        /// <summary>
        /// Option index per category, all starting at 0, so each category first uses the first
        /// entry of its option list. The three slots match the three lists built in
        /// InitializeComponents.
        /// </summary>
        private int[] _selectedOptions = new int[3];
        /// <summary>
        /// The category shown in the popup, and the slot in _selectedOptions that option taps write
        /// to.
        /// </summary>
        private int _selectedCategory;
        /// <summary>
        /// Both dates start at today and are sent with every load, whether or not the date row is
        /// visible.
        /// </summary>
        private DateTime _fromDate = DateTime.Today, _tillDate = DateTime.Today;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.GiftCertificateListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;
            // Must come before the handlers below, which use the views it looks up.
            InitializeComponents();

            _backButton.Click += delegate { Finish(); };

            _searchText.TextChanged += (sender, e) =>
            {
                // The adapter is null until the first load finishes, so text typed earlier is
                // applied later by LoadData.
                if (_customAdapter != null)
                {
                    _customAdapter.GetFilter(_searchText.Text);
                }
            };

            _giftCertificateListView.ItemClick += (sender, e) =>
            {
                var intent = new Intent(this, typeof(GiftCertificatePreviewActivity));
                // The chosen certificate is passed to the preview as JSON, and request code 0
                // brings the result back to OnActivityResult.
                intent.PutExtra("GiftCertificateObject", JsonConvertionHelper.SerializeObjectOfGiftCertificate(_customAdapter[e.Position]));
                StartActivityForResult(intent, 0);
            };

            // false keeps Vm.NextUrl, so the view model fetches the page it points to.
            _getMoreButton.Click += delegate { LoadData(false); };

            _filterButton.Click += delegate
            {
                _filterPopupLayout.Visibility = ViewStates.Visible;
                // Reopens on the last category shown, with its chosen option still highlighted.
                ShowCategory(_selectedCategory);
            };
            _filterCancelButton.Click += delegate { _filterPopupLayout.Visibility = ViewStates.Gone; };

            _categoryListView.ItemClick += (sender, e) => ShowCategory(e.Position);

            _optionListView.ItemClick += (sender, e) =>
            {
                // Only records the choice. The list is not reloaded until Apply.
                _selectedOptions[_selectedCategory] = e.Position;
                _optionAdapter.setSelectedIndex(e.Position);
                _optionAdapter.NotifyDataSetChanged();
                // The date row depends on which option is chosen, so it is checked again.
                ShowDateLayout();
            };

            _fromDateText.Click += delegate
            {
                // DatePickerDialog takes a zero-based month, hence Month - 1. For example, March 5
                // is passed as month 2.
                new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, (s, e) =>
                {
                    _fromDate = e.Date;
                    _fromDateText.Text = _fromDate.ToString("MMM dd, yyyy");
                }, _fromDate.Year, _fromDate.Month - 1, _fromDate.Day).Show();
            };
            _tillDateText.Click += delegate
            {
                new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, (s, e) =>
                {
                    _tillDate = e.Date;
                    _tillDateText.Text = _tillDate.ToString("MMM dd, yyyy");
                }, _tillDate.Year, _tillDate.Month - 1, _tillDate.Day).Show();
            };

            _applyButton.Click += delegate
            {
                _filterPopupLayout.Visibility = ViewStates.Gone;
                // Reads the chosen option of every category, including categories not opened in
                // this popup visit.
                _filterText.Text = Vm.CreateFilterStatus(SelectedOption(0), SelectedOption(1), SelectedOption(2));
                // true clears NextUrl so the new filter starts from the first page.
                LoadData(true);
            };

            LoadData(true);
        }

        private void InitializeComponents()
        {
            Vm = new GiftCertificateViewModel();
            var face = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = face;
            _searchText = FindViewById<EditText>(Resource.Id.searchText);
            _searchText.Hint = "Search Code or Buyer";
            _giftCertificateListView = FindViewById<ListView>(Resource.Id.GiftCertificateListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Gift Certificates";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _getMoreButton = FindViewById<Button>(Resource.Id.GetMoreButton);
            _getMoreButton.Visibility = ViewStates.Gone;
            _filterButton = FindViewById<Button>(Resource.Id.FilterButton);
            _filterButton.Typeface = face;
            _filterText = FindViewById<TextView>(Resource.Id.FilterText);
            _filterText.Text = "All";
            _filterPopupLayout = FindViewById<RelativeLayout>(Resource.Id.FilterPopupLayout);
            _filterPopupLayout.Visibility = ViewStates.Gone;
            _filterCancelButton = _filterPopupLayout.FindViewById<Button>(Resource.Id.FilterCancel);
            _applyButton = _filterPopupLayout.FindViewById<Button>(Resource.Id.ApplyButton);
            _categoryListView = _filterPopupLayout.FindViewById<ListView>(Resource.Id.CategoryListView);
            _optionListView = _filterPopupLayout.FindViewById<ListView>(Resource.Id.FilterList);
            _dateLayout = _filterPopupLayout.FindViewById<LinearLayout>(Resource.Id.DateLayout);
            _fromDateText = _dateLayout.FindViewById<TextView>(Resource.Id.FromDateText);
            _tillDateText = _dateLayout.FindViewById<TextView>(Resource.Id.TillDateText);
            _fromDateText.Text = _fromDate.ToString("MMM dd, yyyy");
            _tillDateText.Text = _tillDate.ToString("MMM dd, yyyy");

            _optionLists = new List<List<BasicFilterOption>>
            {
                FilterHelper.GiftCertificateTypeOption(),
                FilterHelper.GiftCertificatePurchasedAtOption(),
                FilterHelper.GiftCertificatePurchasedStatusOption()
            };
            _categoryAdapter = new CustomAdapterForGiftCertificateCategoryList(this, FilterHelper.GiftCertificateCategory());
            _categoryListView.Adapter = _categoryAdapter;
        }

        private BasicFilterOption SelectedOption(int category)
        {
            // The first index picks the category's list and the second picks the option in it. For
            // example, category 1 with a stored 2 returns the third purchased-at option.
            return _optionLists[category][_selectedOptions[category]];
        }

        private void ShowCategory(int category)
        {
            _selectedCategory = category;
            _categoryAdapter.setSelectedIndex(category);
            _categoryAdapter.NotifyDataSetChanged();
            // Each category has its own options, so a new adapter is built each time one is shown,
            // with its stored choice marked.
            _optionAdapter = new CustomAdapterForGiftCertificateFilterList(this, _optionLists[category]);
            _optionAdapter.setSelectedIndex(_selectedOptions[category]);
            _optionListView.Adapter = _optionAdapter;
            ShowDateLayout();
        }

        /// <summary>
        /// The dates are asked for only while the "Type" category is shown and one of its date
        /// options (purchased or expiring between) is chosen.
        /// </summary>
        private void ShowDateLayout()
        {
            // An option whose Value is 0 hides the dates, and any positive Value shows them.
            _dateLayout.Visibility = _selectedCategory == 0 && SelectedOption(0).Value > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// firstPage starts the list again with the current filter; otherwise the next page is
        /// added to the rows already shown.
        /// </summary>
        private void LoadData(bool firstPage)
        {
            if (firstPage)
            {
                // With no NextUrl, the view model starts again from the first page.
                Vm.NextUrl = null;
            }
            // Hidden while a load runs so Get More can't start a second load on top of it.
            _getMoreButton.Visibility = ViewStates.Gone;
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // The filter fields are read on the worker thread, and the dates are passed
                    // even when no date option is chosen.
                    Vm.GetAllGiftCertificate(SelectedOption(0).Value, SelectedOption(1).Value, SelectedOption(2).Value, "", _fromDate, _tillDate, 0);
                }
                catch (Exception e)
                {
                    // message stays null on success. On failure the list below is still rebuilt
                    // from whatever the view model holds.
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // A null list becomes an empty one so the adapter and its Count still work.
                    // The adapter is recreated on every load.
                    _customAdapter = new CustomAdapterForGiftCertificateList(this, Resource.Layout.GiftCertificates, Vm.GiftCertificateList ?? new List<GiftCertificatePurchase>());
                    _giftCertificateListView.Adapter = _customAdapter;
                    // Reapplies the search text so a reload keeps the rows narrowed to the search.
                    if (_searchText.Text.Length > 0)
                    {
                        _customAdapter.GetFilter(_searchText.Text);
                    }
                    // The empty view follows the adapter's Count after any search filter has been
                    // applied.
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                    // Get More appears only while the view model reports a further page.
                    _getMoreButton.Visibility = string.IsNullOrEmpty(Vm.NextUrl) ? ViewStates.Gone : ViewStates.Visible;
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The certificate was voided, restored or marked paid: the list is read again.
            if (resultCode == Result.Ok)
            {
                // Reloads from the first page with the current filter.
                LoadData(true);
            }
        }
    }
}
