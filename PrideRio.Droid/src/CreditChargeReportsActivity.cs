/*
 * Shows a credit charge report in a sticky-header list and lets the user narrow it by date range,
 * charge status and type, and search text. The ReportsViewModel fetches rows on a background
 * thread, and the activity rebuilds the list adapter and header text on the UI thread. The date
 * dropdown, the custom date dialog, the filter screen result and the clear button all reload with
 * IsChange true, which starts a fresh list. The More button reloads with IsChange false so fetched
 * rows stay. The fields chargeStatus, chargeType, position and the custom dates are shared state
 * that every reload reads.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Content;
using PrideRio.Droid;
using PrideRio.Core.ViewModel;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using StickyListHeaders;
using PrideRio.Core.Model;

namespace PrideRio.Droid
{
    [Activity(Label = "CreditChargeReportsActivity", Theme = "@style/ThemeMaterial")]
    public class CreditChargeReportsActivity : Activity
    {
      

        /// <summary>
        /// Holds the fetched rows, the active StartDate/EndDate and NextUrl; created in
        /// InitializeComponents, so every other member assumes it is non-null.
        /// </summary>
        ReportsViewModel Vm;
        FilterViewModel FilterVm;
        /// <summary>
        /// Passed to GetCreditReport on every load; null until a filter result arrives, and set to
        /// "" by ClearFilterData.
        /// </summary>
        string chargeStatus;
        string chargeType;

        /// <summary>
        /// Index into the date options from FilterHelper.ReportFilterOption, handed to
        /// SetFilterDate whenever FilterDate runs.
        /// </summary>
        int position = 0;
        private CustomAdapterForCreditChargeReports CustomAdapterForCreditChargeReports;
        private StickyListHeadersListView ListView;
        Button BackButton, MoreButton, FilterButton, ClearFilterButton, SearchButton;
        TextView BackText, TotalRecordText;
        TextView DateText, DateDropdownText, DateDropdownArrowView, EmptyView;

        RelativeLayout LoadingLayout, TopLayout, DateDropdownLayout;
        TextView CustomStartDateText;
        TextView CustomEndDateText;
        /// <summary>
        /// DateTime.MinValue means "not picked yet"; the custom dialog's submit only applies the
        /// range once both are set, and they keep their values between dialogs.
        /// </summary>
        DateTime CustomStartDate;
        DateTime CustomEndDate;

        LinearLayout SearchLayout;
        EditText SearchText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            RequestedOrientation = ScreenOrientation.Portrait;
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            Window.SetSoftInputMode(SoftInput.AdjustNothing);
            SetContentView(Resource.Layout.CreditChargeReport);
            // Must run before FilterDate, because it creates Vm and looks up every view the load
            // touches.
            InitializeComponents();
            // The first load uses option index 6 and a fresh list; the dropdown label is not
            // changed here.
            position = 6;
            FilterDate(true);

            SearchText.TextChanged += (sender, e) =>
            {

                SearchButton.Visibility = ViewStates.Visible;
                // Search is skipped until a report adapter exists.
                if (CustomAdapterForCreditChargeReports != null)
                {
                    // Re-filters the adapter on every keystroke, with the full current text.
                    CustomAdapterForCreditChargeReports.GetFilter(SearchText.Text);
                }
            };

            // Setting Text to "" raises TextChanged, which makes this button visible again and
            // re-filters with empty text; hiding it afterwards leaves it gone.
            SearchButton.Click += (sender, e) =>
            {
                SearchText.Text = "";
                SearchButton.Visibility = ViewStates.Gone;
                var inputMethodService = (Android.Views.InputMethods.InputMethodManager)GetSystemService(InputMethodService);
                inputMethodService.HideSoftInputFromWindow(SearchText.WindowToken, 0);
            };
            SearchText.Touch += (sender, e) =>
            {
                var inputMethodService = (Android.Views.InputMethods.InputMethodManager)GetSystemService(InputMethodService);
                inputMethodService.ShowSoftInput(SearchText, 0);

                // reset text color and gravity, and show the cursor
                SearchText.SetTextColor(Android.Graphics.Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };


            BackButton.Click += (a, b) => Finish();
            // Shows More only when the last row is on screen and the view model has a NextUrl; for
            // example, first 5, visible 10, total 15 gives 15 == 15, so it shows. An empty list
            // leaves the button as it was.
            ListView.Scroll += (sender, e) =>
            {
                if (e.TotalItemCount != 0)
                {
                    var lastItem = e.FirstVisibleItem + e.VisibleItemCount;
                    if (lastItem == e.TotalItemCount)
                    {
                        if (CustomAdapterForCreditChargeReports.CreditChargesReportList != null && Vm.CreditChargesReportList != null && Vm.CreditChargesReportList.Count > 0 && !string.IsNullOrEmpty(Vm.NextUrl))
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
            MoreButton.Click += (a, b) =>
            {
                // Reapplies the current date option, then loads with IsChange false so existing
                // rows are kept and new ones are added by the view model.
                FilterDate(false);
            };

            FilterButton.Click += (a, b) =>
            {
                // Request code 0 is the one OnActivityResult checks; the current filter travels as
                // JSON so the filter screen can show it.
                Intent intent = new Intent(this, typeof(ReportsFilterActivity));
                string listString = JsonConvertionHelper.SerializeObjectOfFilterVm(FilterVm);
                intent.PutExtra("listString", listString);
                intent.PutExtra("Title", "Credit");
                StartActivityForResult(intent, 0);
            };

            ClearFilterButton.Click += (a, b) =>
            {
                ClearFilterData();
            };

        }

        /// <summary>
        /// Drops status and type filters and reloads from scratch; the date range is left as it is.
        /// </summary>
        void ClearFilterData()
        {
            chargeStatus = "";
            chargeType = "";
            ClearFilterButton.Visibility = ViewStates.Gone;
            LoadData(true);
        }
        /// <summary>
        /// The fetch runs on a new thread and every view change goes through RunOnUiThread. After a
        /// failure the code still goes on to build an adapter from whatever list exists, so the
        /// alert is followed by a list refresh.
        /// </summary>
        private void LoadData(bool IsChange)
        {
            // On a new query the list is cleared before the reload so the old rows are not kept
            // while the new request runs; paging keeps them.
            if (IsChange && Vm.CreditChargesReportList != null)
                Vm.CreditChargesReportList.Clear();
            LoadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    Vm.GetCreditReport(chargeStatus, chargeType, IsChange);
                }
                catch
                {
                    RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong.."); });
                }
                // Guarantees a list so the adapter and the Count shown below never see null.
                if (Vm.CreditChargesReportList == null)
                    Vm.CreditChargesReportList = new List<CreditChargesReport>();
                // A new adapter wraps the view model's own list on each load; it is built off the
                // UI thread and only attached inside RunOnUiThread.
                CustomAdapterForCreditChargeReports = new CustomAdapterForCreditChargeReports(this, Vm.CreditChargesReportList);
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    ListView.Adapter = CustomAdapterForCreditChargeReports;
                    ListView.EmptyView = (EmptyView);
                    // Counts the rows loaded so far, so after paging it grows with each More.
                    TotalRecordText.Text = Vm.CreditChargesReportList.Count.ToString();
                    // Reads the range the view model ended up with, so preset, custom and default
                    // ranges are all shown the same way.
                    DateText.Text = Vm.StartDate.ToString("MMM dd, yyyy") + " - " + Vm.EndDate.ToString("MMM dd, yyyy");

                });
            })).Start();
        }

        /// <summary>
        /// SetFilterDate must come before LoadData so the request uses the dates of the chosen
        /// option.
        /// </summary>
        public void FilterDate(bool IsChange)
        {
            Vm.SetFilterDate(position);
            LoadData(IsChange);
        }

        /// <summary>
        /// Builds the custom range dialog. Exceptions from building or showing it are swallowed, so
        /// a failure simply shows nothing.
        /// </summary>
        void ShowAlertDialog()
        {
            try
            {
                var dialog = new Dialog(this, Resource.Style.Theme_Dialog_Translucent);
                dialog.SetContentView(Resource.Layout.CustomDate);
                CustomStartDateText = dialog.FindViewById<TextView>(Resource.Id.tvfromdate);
                CustomEndDateText = dialog.FindViewById<TextView>(Resource.Id.tvtodate);

                dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                CustomStartDateText.Click += (a, b) =>
                {
                    // Id 0 opens the start-date picker; any other id opens the end-date picker.
                    onCreateDialog(0).Show();
                };

                CustomEndDateText.Click += (a, b) =>
                {
                    onCreateDialog(1).Show();
                };
                // Showing a dialog on a finishing activity can throw, so it is skipped then.
                if (!IsFinishing)
                {
                    try
                    {
                        dialog.Show();
                    }
                    catch { }
                }

                Button cancelButton = dialog.FindViewById<Button>(Resource.Id.cancelbutton);
                cancelButton.Click += (a, b) =>
                {
                    dialog.Hide();
                    dialog.Dismiss();
                };
                Button submitButton = dialog.FindViewById<Button>(Resource.Id.submitbutton);
                submitButton.Click += (a, b) =>
                {
                    // Applies and reloads only when both dates were picked; otherwise the dialog
                    // closes and the current range stays.
                    if (CustomStartDate != DateTime.MinValue && CustomEndDate != DateTime.MinValue)
                    {
                        Vm.StartDate = CustomStartDate;
                        Vm.EndDate = CustomEndDate;
                        DateDropdownText.Text = "Custom";
                        LoadData(true);
                    }
                    dialog.Hide();
                    dialog.Dismiss();
                };
            }
            catch { }
        }
        /// <summary>
        /// Both pickers open on today. DatePickerDialog months are zero-based, so Month - 1 turns
        /// month 3 into 2. The two branches differ only in which handler receives the chosen date.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            if (id == 0)
            {
                var datePickerDialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog,
                                                      OnStartDateSet,
                                                      DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                //set dialog transparent
                datePickerDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                datePickerDialog.SetCancelable(false);
                datePickerDialog.SetTitle("");

                return datePickerDialog;
            }
            else
            {
                var datePickerDialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog,
                                                      OnEndDateSet,
                                                      DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                //set dialog transparent
                datePickerDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                datePickerDialog.SetCancelable(false);
                datePickerDialog.SetTitle("");

                return datePickerDialog;
            }
        }
        /// <summary>
        /// Shows the chosen start date as "dd MMM yyyy" and keeps it for the submit check.
        /// </summary>
        void OnStartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            CustomStartDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomStartDate = e.Date;
        }

        void OnEndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            CustomEndDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomEndDate = e.Date;
        }

        /// <summary>
        /// Finds the views, creates both view models, and wires the date dropdown popup. It also
        /// sets a default range of the current month, which is the range before the first
        /// FilterDate call.
        /// </summary>
        void InitializeComponents()
        {
            Vm = new ReportsViewModel();
            FilterVm = new FilterViewModel();
            CustomStartDate = DateTime.MinValue;
            CustomEndDate = DateTime.MinValue;


            Vm.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // One month after the 1st, minus one day, is the month's last day; for a 30-day month
            // that gives day 1 to day 30.
            Vm.EndDate = Vm.StartDate.AddMonths(1).AddDays(-1);

            ListView = FindViewById<StickyListHeadersListView>(Resource.Id.stickyList);
            BackButton = FindViewById<Button>(Resource.Id.back_button);
            // The icon font turns the button's text into a glyph.
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            MoreButton = FindViewById<Button>(Resource.Id.more_btn);

            FilterButton = FindViewById<Button>(Resource.Id.footer_btn2);
            ClearFilterButton = FindViewById<Button>(Resource.Id.footer_btn1);
            FilterButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            BackText = FindViewById<TextView>(Resource.Id.header_text);
            BackText.Text = "Credit Charge Reports";

            TotalRecordText = FindViewById<TextView>(Resource.Id.totalrecordText);
            DateText = FindViewById<TextView>(Resource.Id.dateText);

            EmptyView = FindViewById<TextView>(Resource.Id.emptyElement);

            TopLayout = FindViewById<RelativeLayout>(Resource.Id.topLayout);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            SearchLayout = FindViewById<LinearLayout>(Resource.Id.searchBar);
            SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.searchedttxt);
            SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.deleteButton);

            // Window.SetStatusBarColor needs Lollipop or later.
            if (MainApp.IsLollipop)
                Window.SetStatusBarColor(Color.ParseColor("#259ac9"));

            //Time Filter
            DateDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.dateDropdownLayout);
            DateDropdownArrowView = FindViewById<TextView>(Resource.Id.dateDropdownArrow);
            DateDropdownArrowView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            DateDropdownText = FindViewById<TextView>(Resource.Id.dateDropdownText);
            // The popup index equals the index in this list, so e.Position can be stored straight
            // into position.
            List<string> dateDropdownItems = Core.Helpers.FilterHelper.ReportFilterOption().Select(x => x.Option).ToList();
            var EditTextAdapter = new ArrayAdapter<string>(this, Resource.Layout.SimpleListItem1, Resource.Id.TextViewItem, dateDropdownItems);
            var searchKeywordpopup = new ListPopupWindow(this);
            searchKeywordpopup.SetAdapter(EditTextAdapter);
            searchKeywordpopup.VerticalOffset = 4;
            searchKeywordpopup.AnchorView = DateDropdownLayout;
            searchKeywordpopup.Modal = true;

            searchKeywordpopup.ItemClick += (sender, e) =>
            {
                // Stored even for "Custom", so a later More tap runs SetFilterDate with the Custom
                // index.
                position = e.Position;
                // "Custom" defers loading to the dialog's submit; every other option reloads at
                // once.
                if (dateDropdownItems[e.Position] == "Custom")
                {
                    ShowAlertDialog();
                }
                else
                {
                    DateDropdownText.Text = dateDropdownItems[e.Position];
                    FilterDate(true);
                }
                searchKeywordpopup.Dismiss();
            };
            DateDropdownLayout.Click += (a, b) =>
            {
                // Taking focus moves it off the search box before the popup opens.
                DateDropdownLayout.RequestFocus();
                DateDropdownLayout.FocusableInTouchMode = true;
                searchKeywordpopup.Show();
            };
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Only the filter screen's result (request 0) with OK is handled; a cancelled result
            // leaves the filters unchanged.
            if (requestCode == 0)
            {
                if (resultCode == Result.Ok)
                {
                    // An empty returned string is treated as "no filter", so status and type are
                    // cleared and the list reloads.
                    if (!string.IsNullOrEmpty(data.GetStringExtra("listString")))
                    {
                        FilterViewModel filterViewModelResult = JsonConvertionHelper.DeserializeObjectOfFilterVm(data.GetStringExtra("listString"));
                        // FilterVm is replaced even when deserializing gives null; in that case
                        // nothing reloads.
                        FilterVm = filterViewModelResult;
                        if (FilterVm != null)
                        {
                            // CreditFor feeds the status argument and CreditType the type argument
                            // of GetCreditReport.
                            chargeStatus = FilterVm.CreditFor;
                            chargeType = FilterVm.CreditType;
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
        }
    }
}
