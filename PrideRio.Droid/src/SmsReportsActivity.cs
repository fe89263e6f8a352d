/*
 * Shows SMS report rows for a date range in a sticky-header list, with paging, filtering and local
 * search. OnCreate wires the handlers. FilterDate passes the dropdown index to the view model and
 * then calls LoadData, which fetches on a background thread and binds a new adapter on the UI
 * thread. Filter criteria go as JSON to a filter screen under request code 0 and come back into
 * three string fields that every fetch uses. A custom range comes from a bottom-sheet dialog whose
 * two date pickers fill CustomStartDate and CustomEndDate.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Java.Lang;
using Java.Util;
using Newtonsoft.Json;
using StickyListHeaders;
using System;
using System.Collections.Generic;
using System.Linq;
namespace PrideRio.Droid
{
    [Activity(Label = "SmsReportsActivity", Theme = "@style/ThemeMaterial")]
    public class SmsReportsActivity : Activity
    {
        /// <summary>
        /// The UI thread and the loader thread share this view model; it holds the date range, the
        /// row list and NextUrl.
        /// </summary>
        ReportsViewModel Vm;
        FilterViewModel FilterVm;
        /// <summary>
        /// These are the filter criteria passed to GetSMSReport on every load. They stay null until
        /// a filter result arrives, and clearing sets them to empty strings.
        /// </summary>
        string smsSentTo, callOrSms, clientMobile;
        CustomAdapterForSmsReports CustomAdapterForSmsReports;

        StickyListHeadersListView ListView;

        Button BackButton, MoreButton, FilterButton, ClearFilterButton, SearchButton;
        TextView BackText, TotalRecordText, DateText, DateDropdownText, DateDropdownArrowView, EmptyView;
        RelativeLayout LoadingLayout, TopLayout, DateDropdownLayout;
        TextView CustomStartDateText, CustomEndDateText;
        /// <summary>
        /// DateTime.MinValue means not picked yet. Apply is not reset afterwards, so a later custom
        /// dialog reuses earlier picks.
        /// </summary>
        DateTime CustomStartDate, CustomEndDate;
        LinearLayout SearchLayout;
        EditText SearchText;
        /// <summary>
        /// Index of the chosen date option, handed to Vm.SetFilterDate each time FilterDate runs.
        /// </summary>
        int position;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RequestedOrientation = ScreenOrientation.Portrait;
            this.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            this.Window.SetSoftInputMode(SoftInput.AdjustNothing);
            SetContentView(Resource.Layout.SmsReportsLayout);
            InitializeComponents();
            // Set after InitializeComponents and before the first load, so the first SetFilterDate
            // call gets this index.
            position = 6;
            FilterDate(true);

            // Each edit shows the clear button and filters the current adapter's rows in place
            // without refetching. Before the first load binds an adapter, typing only shows the
            // button.
            SearchText.TextChanged += delegate
            {
                SearchButton.Visibility = ViewStates.Visible;
                if (this.CustomAdapterForSmsReports != null)
                {
                    this.CustomAdapterForSmsReports.GetFilter(SearchText.Text);
                }
            };

            // The search button clears the search. Setting Text fires TextChanged first, which
            // reshows the button and refilters with empty text. Hiding it afterwards is what
            // leaves it gone, so the order of these lines matters.
            SearchButton.Click += delegate
            {
                SearchText.Text = "";
                SearchButton.Visibility = ViewStates.Gone;
                var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
            };

            SearchText.Touch += delegate
            {
                var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(SearchText, 0);
                SearchText.SetTextColor(Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };

            BackButton.Click += (a, b) =>
            {
                Finish();
            };

            // The More button appears only when the last row is on screen, rows exist and
            // Vm.NextUrl is non-empty. Any scroll position above the bottom hides it. With zero
            // items the visibility is left as it was.
            ListView.Scroll += delegate (object sender, AbsListView.ScrollEventArgs e)
            {

                if (e.TotalItemCount != 0)
                {
                    int totalVisibleItem = e.FirstVisibleItem + e.VisibleItemCount;
                    if (totalVisibleItem == e.TotalItemCount)
                    {
                        if (this.CustomAdapterForSmsReports.CallAndTextReportList != null && this.Vm.CallAndTextReportList != null && Vm.CallAndTextReportList.Count > 0 && !string.IsNullOrEmpty(Vm.NextUrl))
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

            // Passes IsChange false, so LoadData keeps the current rows and the view model is
            // asked for the next part of the result.
            MoreButton.Click += (a, b) =>
            {
                FilterDate(false);
            };

            // The current filter state travels as JSON in the "listString" extra. OnActivityResult
            // reads the reply under the same key and request code.
            FilterButton.Click += (a, b) =>
            {
                Intent intent = new Intent(this, typeof(ReportsFilterActivity));
                string v = JsonConvertionHelper.SerializeObjectOfFilterVm(FilterVm);
                intent.PutExtra("listString", v);
                intent.PutExtra("Title", "Sms");

                StartActivityForResult(intent, 0);
            };

            ClearFilterButton.Click += (a, b) =>
            {
                ClearFilterData();
            };
        }

        /// <summary>
        /// Empties all three criteria, hides the clear button and reloads from the start.
        /// </summary>
        private void ClearFilterData()
        {
            smsSentTo = callOrSms = clientMobile = "";
            ClearFilterButton.Visibility = ViewStates.Gone;
            LoadData(true);
        }

        /// <summary>
        /// IsChange true means a new query. The view model call runs on a plain thread, and every
        /// view change is posted back with RunOnUiThread.
        /// </summary>
        private void LoadData(bool IsChange)
        {
            // On a new query, clears the list in place, so an adapter still holding this list
            // shows no rows until the new adapter is bound.
            if (IsChange && Vm.CallAndTextReportList != null)
            {
                // On a new query, clears the list in place, so an adapter still holding this list shows no rows
                // until the new adapter is bound.
                Vm.CallAndTextReportList.Clear();
            }
            LoadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(delegate ()
            {
                try
                {
                    Vm.GetSMSReport(smsSentTo, callOrSms, clientMobile, IsChange);
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }

                // Ensures the adapter and the Count below never see a null list.
                if (Vm.CallAndTextReportList == null)
                {
                    Vm.CallAndTextReportList = new List<CallAndTextReport>();
                }

                // The adapter is built on the worker thread but only assigned to the ListView on
                // the UI thread.
                CustomAdapterForSmsReports = new CustomAdapterForSmsReports(this, Vm.CallAndTextReportList);
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    ListView.Adapter = CustomAdapterForSmsReports;
                    ListView.EmptyView = EmptyView;
                    // Shows the number of rows currently held, which grows as More pages are
                    // loaded; it is not a server total.
                    TotalRecordText.Text = Vm.CallAndTextReportList.Count.ToString();
                    DateText.Text = Vm.StartDate.ToString("MMM dd, yyyy") + " - " + Vm.EndDate.ToString("MMM dd, yyyy");
                });
            }).Start();
        }

        public void FilterDate(bool IsChange)
        {
            // The stored dropdown index is applied to the view model before every load, including
            // More loads.
            Vm.SetFilterDate(position);
            LoadData(IsChange);
        }

        /// <summary>
        /// Builds the custom-range bottom sheet. Each date text opens its own picker. The sheet is
        /// only shown if the activity isn't finishing, and failures while building or showing it
        /// are swallowed.
        /// </summary>
        void ShowAlertDialog()
        {
            try
            {
                Dialog mBottomSheetDialog = new Dialog(this, Resource.Style.MaterialDialogSheet);
                mBottomSheetDialog.SetContentView(Resource.Layout.MaterialProductPickerLayout);
                CustomStartDateText = mBottomSheetDialog.FindViewById<TextView>(Resource.Id.BirthdateText);
                CustomEndDateText = mBottomSheetDialog.FindViewById<TextView>(Resource.Id.AnniversatyDate);

                mBottomSheetDialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                CustomStartDateText.Click += delegate
                {
                    onCreateDialog(0).Show();
                };

                CustomEndDateText.Click += delegate
                {
                    onCreateDialog(1).Show();
                };
                if (!this.IsFinishing)
                {
                    try
                    {
                        mBottomSheetDialog.Show();
                    }
                    catch
                    {

                    }
                }

                Button cancel = (Button)mBottomSheetDialog.FindViewById(Resource.Id.cancelButton);
                cancel.Click += (s, e) =>
                {
                    mBottomSheetDialog.Hide();
                    mBottomSheetDialog.Dismiss();
                };

                Button ApplyButton = (Button)mBottomSheetDialog.FindViewById(Resource.Id.doneButton);
                ApplyButton.Click += (s, e) =>
                {
                    // Reloads only when both dates have been picked; otherwise Apply just closes
                    // the sheet. The dropdown label changes to "Custom" only here.
                    if (CustomStartDate != DateTime.MinValue && CustomEndDate != DateTime.MinValue)
                    {
                        Vm.StartDate = CustomStartDate;
                        Vm.EndDate = CustomEndDate;
                        DateDropdownText.Text = "Custom";

                        LoadData(true);
                    }
                    mBottomSheetDialog.Hide();
                    mBottomSheetDialog.Dismiss();
                };
            }
            catch
            {

            }
        }

        /// <summary>
        /// Id 0 builds the start-date picker; any other id builds the end-date picker. Both open on
        /// today's date. DateTime.Month runs 1–12 while the picker expects a zero-based month, so
        /// March (3) is passed as 2. SetCancelable(false) stops back or an outside tap from closing
        /// the picker.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            if (id == 0)
            {
                DatePickerDialog dialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnStartDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                dialog.SetCancelable(false);
                dialog.SetTitle("");
                return dialog;
            }
            DatePickerDialog auxDialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnEndDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            auxDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            auxDialog.SetCancelable(false);
            auxDialog.SetTitle("");
            return auxDialog;
        }
        /// <summary>
        /// Stores the picked start date for Apply and shows it in the sheet in day-month-year form.
        /// </summary>
        private void OnStartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            CustomStartDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomStartDate = e.Date;
        }
        /// <summary>
        /// Same as the start handler, but for the end of the custom range.
        /// </summary>
        private void OnEndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            CustomEndDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomEndDate = e.Date;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only the filter screen's OK reply is handled; cancelled results leave the filter
            // unchanged.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                if (!string.IsNullOrEmpty(data.GetStringExtra("listString")))
                {
                    // A non-empty reply replaces the filter and reloads. If it deserializes to
                    // null, nothing else happens.
                    FilterViewModel filterVm1 = JsonConvertionHelper.DeserializeObjectOfFilterVm(data.GetStringExtra("listString"));
                    FilterVm = filterVm1;
                    if (FilterVm != null)
                    {
                        smsSentTo = FilterVm.Recipient;
                        callOrSms = FilterVm.Type;
                        clientMobile = FilterVm.Phone;
                        ClearFilterButton.Visibility = ViewStates.Visible;
                        LoadData(true);
                    }
                }
                else
                {
                    // An empty or missing reply is treated as "no filter" and resets everything.
                    ClearFilterData();
                }
            }
        }

        /// <summary>
        /// Must run before OnCreate attaches handlers, since they use the views and view models
        /// found or created here.
        /// </summary>
        void InitializeComponents()
        {
            Vm = new ReportsViewModel();
            FilterVm = new FilterViewModel();
            ListView = FindViewById<StickyListHeadersListView>(Resource.Id.AppointmentReportsListView);

            CustomStartDate = DateTime.MinValue;
            CustomEndDate = DateTime.MinValue;

            // Defaults the range to the current month: the 1st, then one month later minus a day.
            // For a 30-day month that gives the 1st to the 30th. OnCreate's FilterDate then passes
            // position to the view model before the first load.
            Vm.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            Vm.EndDate = Vm.StartDate.AddMonths(1).AddDays(-1);

            BackButton = FindViewById<Button>(Resource.Id.BackButton);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            MoreButton = FindViewById<Button>(Resource.Id.MoreButton);

            FilterButton = FindViewById<Button>(Resource.Id.FilterButton);
            FilterButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            ClearFilterButton = FindViewById<Button>(Resource.Id.ClearFilterButton);

            BackText = FindViewById<TextView>(Resource.Id.BackText);
            BackText.Text = "SMS Reports";

            TotalRecordText = FindViewById<TextView>(Resource.Id.TotalRecordText);
            DateText = FindViewById<TextView>(Resource.Id.DateText);
            EmptyView = FindViewById<TextView>(Resource.Id.emptyview);
            TopLayout = FindViewById<RelativeLayout>(Resource.Id.TopLayout);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);

            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#259ac9"));
            }

            DateDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.DateDropdownLayout);
            DateDropdownArrowView = FindViewById<TextView>(Resource.Id.DateDropdownArrowView);
            DateDropdownArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            DateDropdownText = FindViewById<TextView>(Resource.Id.DateDropdownText);

            SearchLayout = FindViewById<LinearLayout>(Resource.Id.SearchLayout);
            SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.SearchText);
            SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.SearchButton);

            // The index of the clicked item in this option list is what later reaches
            // SetFilterDate through position.
            var datalist = FilterHelper.ReportFilterOption().Select(x => x.Option).ToList();
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.ReportDateDropdownItemLayout, Resource.Id.dateDropownText, datalist);
            ListPopupWindow listPopupWindow = new ListPopupWindow(this);
            listPopupWindow.SetAdapter(adapter);
            listPopupWindow.VerticalOffset = 4;
            listPopupWindow.AnchorView = DateDropdownLayout;
            listPopupWindow.Modal = true;
            listPopupWindow.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                position = e.Position;
                // Choosing "Custom" (matched by exact text) records the index but loads nothing.
                // Loading waits for the sheet's Apply.
                if (datalist[e.Position] == "Custom")
                {
                    ShowAlertDialog();
                }
                else
                {
                    // Any other option updates the label and starts a new query for that range.
                    DateDropdownText.Text = datalist[e.Position];
                    FilterDate(true);
                }
                listPopupWindow.Dismiss();
            };

            // Opens the option list as a modal popup anchored under the date dropdown.
            DateDropdownLayout.Click += delegate
            {
                DateDropdownLayout.RequestFocus();
                DateDropdownLayout.FocusableInTouchMode = true;
                listPopupWindow.Show();
            };
        }
    }
}
