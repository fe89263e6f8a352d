/*
 * Shows a list of booking alert reports for a chosen date range, with local search, a filter
 * screen and paging through a More button. OnCreate wires the views and starts the first load
 * through FilterDate, which has the ReportsViewModel set a date range from the current dropdown
 * position and then calls LoadData. LoadData calls Vm.GetAlertReport on a background thread with
 * the email and cell filter values. It then returns to the UI thread to rebuild the adapter, the
 * total count and the date caption. The filter screen sends back a serialized FilterViewModel in
 * OnActivityResult, and the custom date dialog writes its chosen range straight into the view
 * model before reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using StickyListHeaders;
using FilterViewModel = PrideRio.Core.FilterViewModel;

namespace PrideRio.Droid
{
    [Activity(Label = "AlertReportsActivity", Theme = "@style/ThemeMaterial")]
    public class AlertReportsActivity : Activity
    {
        /// <summary>
        /// Holds the report list, the next-page url and the date range, which are read both by the
        /// background load and by UI-thread handlers.
        /// </summary>
        ReportsViewModel Vm;
        private FilterViewModel FilterVm;

        /// <summary>
        /// Filter values passed to every GetAlertReport call; they start as null and become empty
        /// strings once the filter is cleared.
        /// </summary>
        string email;
        string cell;

        /// <summary>
        /// Row index from the date dropdown, handed to Vm.SetFilterDate; the row click sets it even
        /// when the "Custom" row is chosen.
        /// </summary>
        int position;

        StickyListHeadersListView ListView;

        Button BackButton;
        Button MoreButton;
        Button FilterButton;
        Button ClearFilterButton;

        Button SearchButton;

        TextView BackText;
        TextView TotalRecordText;
        TextView DateText;

        TextView DateDropdownText;
        TextView DateDropdownArrowView;
        TextView EmptyView;

        RelativeLayout LoadingLayout;
        RelativeLayout TopLayout;
        RelativeLayout DateDropdownLayout;

        CustomAdapterForAlertReports CustomAdapterForAlertReports;

        TextView CustomStartDateText;
        TextView CustomEndDateText;
        /// <summary>
        /// DateTime.MinValue marks a date not yet picked; the dialog's Done button applies the
        /// range only when both differ from it.
        /// </summary>
        DateTime CustomStartDate;
        DateTime CustomEndDate;

        LinearLayout SearchLayout;
        EditText SearchText;

        #region OnCreate
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            Window.SetSoftInputMode(SoftInput.AdjustNothing);

            #region SetContentView
            SetContentView(Resource.Layout.AlertReports);
            #endregion
            InitializeComponents();

            // Starting dropdown index for the first load; FilterDate(true) asks for a fresh list
            // rather than keeping old rows.
            position = 6;
            FilterDate(true);

            SearchText.Focusable = true;
            SearchText.FocusableInTouchMode = true;
            // Each keystroke re-filters whichever adapter is current; the adapter is null until
            // the first load reaches the UI thread, hence the guard.
            SearchText.TextChanged += (sender, e) =>
            {
                SearchButton.Visibility = ViewStates.Visible;
                if (CustomAdapterForAlertReports != null)
                    CustomAdapterForAlertReports.GetFilter(SearchText.Text);
            };

            SearchButton.Click += (sender, e) =>
            {
                // Clearing the text also raises TextChanged, which re-filters with empty text and
                // shows this button again before the next line hides it.
                SearchText.Text = "";
                SearchButton.Visibility = ViewStates.Gone;
                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(SearchText.WindowToken, 0);
            };

            SearchText.Touch += (sender, e) =>
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(SearchText, 0);
                SearchText.SetTextColor(Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };

            BackButton.Click += (a, b) =>
            {
                Finish();
            };

            #region ListView Scroll

            // Shows More only at the bottom of the list when the server gave a NextUrl; e.g.
            // FirstVisibleItem 5 + VisibleItemCount 5 = 10 equals TotalItemCount 10, so the last
            // row is on screen. While the list is empty, nothing changes.
            ListView.Scroll += (sender, e) =>
            {
                if (e.TotalItemCount != 0)
                {
                    int lastInScreen = e.FirstVisibleItem + e.VisibleItemCount;
                    if (lastInScreen == e.TotalItemCount)
                    {

                        if (CustomAdapterForAlertReports.BookingAlertReportList != null && Vm.BookingAlertReportList != null && Vm.BookingAlertReportList.Count > 0 && !string.IsNullOrEmpty(Vm.NextUrl))
                        {
                            MoreButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        MoreButton.Visibility = ViewStates.Gone;
                    }
                }
            };
            #endregion

            MoreButton.Click += (a, b) =>
            {
                // IsChange false leaves the loaded rows in place for the next-page request;
                // SetFilterDate(position) still runs first.
                FilterDate(false);
            };

            FilterButton.Click += (a, b) =>
            {
                Intent intent = new Intent(this, typeof(ReportsFilterActivity));
                // The current filter goes out under "listString" with request code 0, the same key
                // and code OnActivityResult checks.
                string filtervmserialize = JsonConvertionHelper.SerializeObjectOfFilterVm(FilterVm);
                intent.PutExtra("listString", filtervmserialize);
                intent.PutExtra("Title", "Alert");
                StartActivityForResult(intent, 0);
            };

            ClearFilterButton.Click += (a, b) =>
            {
                ClearFilterData();
            };

        }
        #endregion

        /// <summary>
        /// Resets both filter values and reloads from scratch, keeping the current date range.
        /// </summary>
        private void ClearFilterData()
        {
            email = "";
            cell = "";

            ClearFilterButton.Visibility = ViewStates.Gone;

            LoadData(true);
        }

        /// <summary>
        /// IsChange true empties the list in place before fetching, so a new query starts from no
        /// rows; false leaves existing items in place.
        /// </summary>
        private void LoadData(bool IsChange)
        {
            if (IsChange && Vm.BookingAlertReportList != null)
                Vm.BookingAlertReportList.Clear();

            LoadingLayout.Visibility = ViewStates.Visible;
            // The fetch runs on a plain thread. Every view change goes through RunOnUiThread,
            // because Android views may only be touched on the UI thread.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    Vm.GetAlertReport(email, cell, IsChange);
                }
                catch (Exception ex)
                {
                    // On failure the overlay is hidden and an alert shown. Execution then carries
                    // on to the update below, which rebuilds the list from whatever the view model
                    // holds.
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }

                RunOnUiThread(() =>
                {
                    // Guarantees the adapter and the count below never receive a null list.
                    if (Vm.BookingAlertReportList == null)
                        Vm.BookingAlertReportList = new List<BookingAlertReport>();

                    // A new adapter is built on every load instead of refreshing the old one, and
                    // the search handler filters whichever instance is current.
                    CustomAdapterForAlertReports = new CustomAdapterForAlertReports(this, Vm.BookingAlertReportList);

                    LoadingLayout.Visibility = ViewStates.Gone;
                    ListView.Adapter = CustomAdapterForAlertReports;
                    ListView.EmptyView = EmptyView;
                    // Counts every loaded item, not only those matching the search text.
                    TotalRecordText.Text = Vm.BookingAlertReportList.Count.ToString();
                    // The "MMM dd, yyyy" format gives a three-letter month, a two-digit day and a
                    // four-digit year for each end of the range.
                    DateText.Text = Vm.StartDate.ToString("MMM dd, yyyy") + " - " + Vm.EndDate.ToString("MMM dd, yyyy");
                });

            })).Start();
        }

        public void FilterDate(bool IsChange)
        {
            Vm.SetFilterDate(position);
            LoadData(IsChange);
        }

        /// <summary>
        /// Builds the custom-range dialog. Its handlers are attached after Show, which still works
        /// because clicks arrive later, and the outer catch swallows any setup failure.
        /// </summary>
        private void ShowAlertDialog()
        {
            try
            {
                var dialog = new Dialog(this, Resource.Style.FilterActivityTheme);
                dialog.SetContentView(Resource.Layout.CustomDateRange);

                CustomStartDateText = dialog.FindViewById<TextView>(Resource.Id.StartDateText);
                CustomEndDateText = dialog.FindViewById<TextView>(Resource.Id.EndDateText);

                dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                CustomStartDateText.Click += (a, b) =>
                {
                    var dialogStart = onCreateDialog(0);
                    dialogStart.Show();
                };

                CustomEndDateText.Click += (a, b) =>
                {
                    var dialogStart = onCreateDialog(1);
                    dialogStart.Show();
                };

                // Showing a dialog on a finishing activity throws, so the call is both skipped and
                // wrapped in a catch.
                if (!IsFinishing)
                {
                    try { dialog.Show(); } catch { }
                }



                var DialogCancel = dialog.FindViewById<Button>(Resource.Id.DialogCancel);
                DialogCancel.Click += (a, b) =>
                {
                    dialog.Hide();
                    dialog.Dismiss();
                };

                var DialogDone = dialog.FindViewById<Button>(Resource.Id.DialogDone);
                DialogDone.Click += (a, b) =>
                {
                    // The picked dates persist across dialogs because the fields are never reset,
                    // so a later dialog can reuse earlier picks.
                    if (CustomStartDate != DateTime.MinValue && CustomEndDate != DateTime.MinValue)
                    {
                        Vm.StartDate = CustomStartDate;
                        Vm.EndDate = CustomEndDate;
                        DateDropdownText.Text = "Custom";

                        // Calls LoadData directly rather than FilterDate, so SetFilterDate cannot
                        // overwrite the custom range just stored.
                        LoadData(true);
                    }

                    dialog.Hide();
                    dialog.Dismiss();
                };

            }
            catch { }
        }

        #region CustomDatePicker
        /// <summary>
        /// Id 0 builds the start-date picker and any other id the end-date picker. Both open on
        /// today, and Month - 1 converts to the picker's zero-based month, e.g. month 3 becomes 2.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            switch (id)
            {
                case 0:
                    var dp1 = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnStartDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                    dp1.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                    // The picker can't be dismissed by tapping outside or pressing back; it closes
                    // only through its own buttons.
                    dp1.SetCancelable(false);
                    dp1.SetTitle("");
                    return dp1;
                default:
                    var dp2 = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnEndDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                    dp2.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                    dp2.SetCancelable(false);
                    dp2.SetTitle("");
                    return dp2;
            }
        }

        private void OnStartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Shows the picked start date in the dialog and keeps it for the Done handler.
            CustomStartDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomStartDate = e.Date;
        }

        private void OnEndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Same as the start picker, for the end of the range.
            CustomEndDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomEndDate = e.Date;
        }
        #endregion

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only the filter screen's request code 0 with an Ok result is handled. A missing or
            // empty "listString" clears the filter, while a non-null filter copies Email and Phone
            // and reloads.
            if (requestCode == 0 && (int)resultCode == (int)Result.Ok)
            {
                if (!string.IsNullOrEmpty(data.GetStringExtra("listString")))
                {
                    var result = JsonConvertionHelper.DeserializeObjectOfFilterVm(data.GetStringExtra("listString"));
                    FilterVm = result;

                    if (FilterVm != null)
                    {
                        email = FilterVm.Email;
                        cell = FilterVm.Phone;

                        ClearFilterButton.Visibility = ViewStates.Visible;
                        LoadData(true);
                    }
                }
                else
                {
                    ClearFilterData();
                }


            }
        }

        private void InitializeComponents()
        {
            // Creates fresh view models, so each launch starts with no filter values and no loaded
            // rows.
            Vm = new ReportsViewModel();
            FilterVm = new FilterViewModel();

            CustomStartDate = DateTime.MinValue;
            CustomEndDate = DateTime.MinValue;

            DateTime now = DateTime.Now;

            Vm.StartDate = new DateTime(now.Year, now.Month, 1);
            // The default range is the current calendar month: the first day plus one month is the
            // first of the next month, and minus one day gives this month's last day.
            Vm.EndDate = Vm.StartDate.AddMonths(1).AddDays(-1);

            ListView = FindViewById<StickyListHeadersListView>(Resource.Id.ListView);

            BackButton = FindViewById<Button>(Resource.Id.BackButton);
            // The button text is drawn with glyphs from a bundled icon font.
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            MoreButton = FindViewById<Button>(Resource.Id.MoreButton);
            FilterButton = FindViewById<Button>(Resource.Id.FilterButton);
            FilterButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            ClearFilterButton = FindViewById<Button>(Resource.Id.ClearFilterButton);

            BackText = FindViewById<TextView>(Resource.Id.BackText);
            BackText.Text = "Alert Reports";

            TotalRecordText = FindViewById<TextView>(Resource.Id.TotalRecordText);
            DateText = FindViewById<TextView>(Resource.Id.DateText);

            TopLayout = FindViewById<RelativeLayout>(Resource.Id.TopLayout);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);

            SearchLayout = FindViewById<LinearLayout>(Resource.Id.SearchLinearLayout);
            SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.SearchText);
            SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.CancelButton);

            // Window.SetStatusBarColor only exists from API 21, hence the version check.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#259ac9"));
            }

            DateDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.DateDropdownLayout);
            DateDropdownArrowView = FindViewById<TextView>(Resource.Id.DateDropdownArrowView);
            DateDropdownArrowView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            DateDropdownText = FindViewById<TextView>(Resource.Id.DateDropdownText);

            EmptyView = FindViewById<TextView>(Resource.Id.EmptyView);

            // The row index of this list becomes position for SetFilterDate, so its order must
            // match what SetFilterDate expects.
            List<string> list = FilterHelper.ReportFilterOption().Select(x => x.Option).ToList();
            var arrayAdapter = new ArrayAdapter<string>(this, Resource.Layout.SimpleListItemWithCheckbox, Resource.Id.text1, list);

            var popup = new ListPopupWindow(this);
            popup.SetAdapter(arrayAdapter);
            popup.VerticalOffset = 4;
            popup.AnchorView = DateDropdownLayout;
            popup.Modal = true;

            popup.ItemClick += (sender, e) =>
            {
                position = e.Position;
                // The "Custom" label is matched literally. Choosing it opens the range dialog, and
                // the dropdown text changes only when Done applies a range.
                if (list[e.Position] == "Custom")
                {
                    ShowAlertDialog();
                }
                else
                {
                    DateDropdownText.Text = list[e.Position];
                    FilterDate(true);
                }
                popup.Dismiss();
            };

            DateDropdownLayout.Click += (a, b) =>
            {
                // Takes focus away from the search box before the modal popup opens under the
                // dropdown.
                DateDropdownLayout.RequestFocus();
                DateDropdownLayout.FocusableInTouchMode = true;
                popup.Show();
            };
        }
    }
}
