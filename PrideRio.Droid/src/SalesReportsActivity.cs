/*
 * Shows a paginated sales or tips report in a sticky-header list, with dropdowns for the date
 * range and grouping, a separate filter screen, a custom date dialog and a text search over the
 * loaded rows. InitializeComponents builds the view models and views, so OnCreate must run it
 * after SetContentView and before the first FilterDate. Each control writes the shared query
 * fields (clientUsername, service, staff, discountCode, groupBy, position and the view model's
 * dates) and then calls LoadData. LoadData fetches on a worker thread, builds a new adapter over
 * Vm.SalesReportList and updates the list, the totals and the date label back on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using StickyListHeaders;

namespace PrideRio.Droid
{
    /// <summary>
    /// Portrait-only report screen that works in tips mode or sales mode, picked from the launching
    /// intent's "Tips" extra.
    /// </summary>
    [Activity(Label = "SalesReportsActivity", Theme = "@style/ThemeMaterial")]
    public class SalesReportsActivity : Activity
    {
        //VARIABLES
        ReportsViewModel Vm;
        /// <summary>
        /// Holds the last filter choices; it is serialized for ReportsFilterActivity and replaced
        /// by the object that screen returns.
        /// </summary>
        FilterViewModel FilterVm;

        /// <summary>
        /// Rebuilt on every load and null until the first load finishes, which is why the search
        /// handler checks it first.
        /// </summary>
        CustomAdapterForSalesReports CustomAdapterForSalesReports;

        /// <summary>
        /// Query parameters passed unchanged to the view model; ClearFilterData resets the first
        /// two to empty strings, and groupBy stays null until a grouping option is picked.
        /// </summary>
        string clientUsername, discountCode, groupBy;
        /// <summary>
        /// Ids of the first selected service and staff member, or 0 when none is selected.
        /// </summary>
        int service, staff;
        /// <summary>
        /// Index into the time-span option list, which FilterDate passes to Vm.SetFilterDate.
        /// </summary>
        int position = 0;

        //VIEWS
        StickyListHeadersListView ListView;
        Button BackButton, MoreButton, FilterButton, ClearFilterButton, SearchButton;
        TextView BackText, RevenueText, TotalRecordText, DateText, DateDropdownText, DateDropdownArrowView, ThirdDropdownArrowView, ThirdDropdownText,
            EmptyView;
        RelativeLayout LoadingLayout, TopLayout, DateDropdownLayout, ThirdDropdownLayout;
        LinearLayout RevenueLayout;

        

        TextView CustomStartDateText, CustomEndDateText;

        /// <summary>
        /// DateTime.MinValue marks a date that has not been picked yet; the dialog's OK button
        /// checks for it.
        /// </summary>
        DateTime CustomStartDate, CustomEndDate;

        /// <summary>
        /// Chooses GetTipReport over GetSalesReport and makes the revenue label sum Tip instead of
        /// AmountPaid.
        /// </summary>
        bool IsTipsReport;

        //SEARCH VIEWS
        LinearLayout SearchLayout;
        EditText SearchText;

        /// <summary>
        /// The order matters: the layout must be set before InitializeComponents looks up views,
        /// and Vm exists only after InitializeComponents, so FilterDate comes last.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            RequestedOrientation = ScreenOrientation.Portrait;

            Window.SetSoftInputMode(
                          SoftInput.StateAlwaysHidden);

            Window.SetSoftInputMode(
                SoftInput.AdjustNothing);

            SetContentView(Resource.Layout.reportsLayout);

            InitializeComponents();

            // The first load uses option 6 of the time-span list; the dropdown label is not
            // changed here.
            position = 6;

            FilterDate(true);

            SearchText.TextChanged += (sender, e) =>
            {
                SearchButton.Visibility = ViewStates.Visible;

                if (CustomAdapterForSalesReports != null)
                {
                    // Filters only the rows already held by the adapter; no new request is sent.
                    CustomAdapterForSalesReports.GetFilter(SearchText.Text);
                }
            };

            SearchButton.Click += (sender, e) =>
            {
                // Setting the text fires TextChanged right away, which shows this button and
                // reapplies the filter with an empty string, so hiding the button has to come
                // after this line.
                SearchText.Text = "";
                SearchButton.Visibility = ViewStates.Gone;

                InputMethodManager imm = (InputMethodManager)
                    GetSystemService(Context.InputMethodService);
                    imm.HideSoftInputFromWindow(SearchText.WindowToken, 0);

            };

            SearchText.Touch += (sender, e) =>
            {
                InputMethodManager imm = (InputMethodManager)
                        GetSystemService(Android.Content.Context.InputMethodService);
                imm.ShowSoftInput(SearchText, 0);
                SearchText.SetTextColor(Android.Graphics.Color.Black);
                SearchText.Gravity = GravityFlags.Left;

                SearchText.SetCursorVisible(true);
            };

            BackButton.Click += (a, b) => { Finish(); };

            // Shows More only when the last row is on screen and the view model has a NextUrl for
            // another page. For example, first visible 10 plus 5 visible rows equals a total of
            // 15, so the button appears. Scrolling away hides it, and an empty list leaves it
            // unchanged.
            ListView.Scroll += (sender, e) =>
            {
                if (e.TotalItemCount != 0)
                {
                    int lastInScreen = e.FirstVisibleItem + e.VisibleItemCount;

                    if (lastInScreen == e.TotalItemCount)
                    {
                        if (CustomAdapterForSalesReports.SalesReportList != null)
                        {
                            if (Vm.SalesReportList != null && Vm.SalesReportList.Count > 0 && !String.IsNullOrEmpty(Vm.NextUrl))
                            {
                                MoreButton.Visibility = ViewStates.Visible;
                            }
                        }
                    }
                    else
                    {
                        MoreButton.Visibility = ViewStates.Gone;
                    }
                }
            };

            // Passes IsChange false, so the loaded rows are kept and the view model is told this
            // is not a new query.
            MoreButton.Click += (a, b) => { FilterDate(false); };

            FilterButton.Click += (a, b) =>
            {
                Intent intent = new Intent(this, typeof(ReportsFilterActivity));

                // The filter screen receives the current choices under "listString" and sends its
                // result back under the same key to OnActivityResult with request code 0.
                string listString = JsonConvertionHelper.SerializeObjectOfFilterVm(FilterVm);

                intent.PutExtra("listString", listString);
                intent.PutExtra("Title", "Sales");

                StartActivityForResult(intent, 0);
            };

            ClearFilterButton.Click += (a, b) => { ClearFilterData(); };
        }

        /// <summary>
        /// Clears only the filter-screen fields; groupBy, the date range and FilterVm are kept, so
        /// the filter screen reopens with its earlier choices.
        /// </summary>
        void ClearFilterData()
        {
            clientUsername = "";
            service = 0;
            staff = 0;
            discountCode = "";
            ClearFilterButton.Visibility = ViewStates.Gone;

            LoadData(true);
        }

        /// <summary>
        /// IsChange true means a new query; false keeps the current rows, as the More button does.
        /// </summary>
        void LoadData(bool IsChange)
        {

            // On a new query, old rows are dropped before the request starts, so the totals are
            // never computed from a stale list.
            if (IsChange && Vm.SalesReportList != null)
            {
                Vm.SalesReportList.Clear();
            }

            LoadingLayout.Visibility = ViewStates.Visible;

            // The network call runs off the UI thread; every view change inside goes through
            // RunOnUiThread.
            var TokenThread = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    if(IsTipsReport)
                    {
                        Vm.GetTipReport(clientUsername, service, staff, discountCode, groupBy, IsChange);
                    }
                    else
                    {
                        Vm.GetSalesReport(clientUsername, service, staff, discountCode, groupBy, IsChange);
                    }
                }
                catch
                {
                    // After a failure the alert is shown, and the code below still runs and
                    // rebinds whatever list the view model holds.
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;

                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }

                // A null list is swapped for an empty one so Count and Sum work; an empty list
                // shows 0 records and a zero revenue.
                if (Vm.SalesReportList == null)
                {
                    Vm.SalesReportList = new List<SalesReport>();
                }

                // The adapter is created on the worker thread but attached to the ListView only
                // inside RunOnUiThread.
                CustomAdapterForSalesReports = new CustomAdapterForSalesReports(this, Vm.SalesReportList, IsTipsReport);

                // Anything inside RunOnUiThread below
                this.RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;

                    ListView.Adapter = CustomAdapterForSalesReports;
                    ListView.EmptyView = EmptyView;

                    // Counts every row held, so after a More load it includes earlier pages as
                    // well.
                    TotalRecordText.Text = Vm.SalesReportList.Count.ToString();

                    DateText.Text = Vm.StartDate.ToString("MMM dd, yyyy") + " - " + Vm.EndDate.ToString("MMM dd, yyyy");

                    if (IsTipsReport)
                    {
                        // Sums Tip over all loaded rows and formats it with the app's currency
                        // symbol.
                        RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Vm.SalesReportList.Select(x => x.Tip).ToList().Sum());
                    }
                    else
                    {
                        RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Vm.SalesReportList.Select(x => x.AmountPaid).ToList().Sum());
                    }
                });
            }));

            TokenThread.Start();
        }

        /// <summary>
        /// SetFilterDate turns the option index into the view model's date range, and then the data
        /// is loaded.
        /// </summary>
        public void FilterDate(bool IsChange)
        {
            Vm.SetFilterDate(position);

            LoadData(IsChange);
        }

        /// <summary>
        /// Builds the custom-range dialog. Each date label opens a date picker, and OK applies the
        /// range only when both dates are set. The picked dates stay in the fields, so a later OK
        /// without new picks reuses them.
        /// </summary>
        void ShowAlertDialog()
        {
            try
            {
                Dialog d = new Dialog(this, Resource.Style.CustomDialogTheme);

                d.SetContentView(Resource.Layout.dateAlertLayout);

                CustomStartDateText = d.FindViewById<TextView>(Resource.Id.customStartDateText);
                CustomEndDateText = d.FindViewById<TextView>(Resource.Id.customEndDateText);

                d.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                CustomStartDateText.Click += (a, b) => { onCreateDialog(0).Show(); };

                CustomEndDateText.Click += (a, b) => { onCreateDialog(1).Show(); };

                // The dialog is not shown while the activity is finishing, and any error from Show
                // is ignored.
                if (!IsFinishing)
                {
                    try
                    {
                        d.Show();
                    }
                    catch
                    {

                    }
                }

                Button cancelButton = (Button)d.FindViewById(Resource.Id.cencelButton);
                cancelButton.Click += (a, b) =>
                {
                    d.Hide();
                    d.Dismiss();
                };

                Button okButton = (Button)d.FindViewById(Resource.Id.doneButton);
                okButton.Click += (a, b) =>
                {
                    // Dates not picked yet are still MinValue, and in that case OK just closes the
                    // dialog without reloading.
                    if (CustomStartDate != DateTime.MinValue && CustomEndDate != DateTime.MinValue)
                    {

                        Vm.StartDate = CustomStartDate;
                        Vm.EndDate = CustomEndDate;

                        DateDropdownText.Text = "Custom";

                        LoadData(true);
                    }

                    d.Hide();
                    d.Dismiss();
                };
            }
            catch
            {

            }
        }

        /// <summary>
        /// Id 0 opens the start-date picker and any other id opens the end-date picker. Both start
        /// on today's date and can't be dismissed with back or an outside tap.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            if (id == 0)
            {
                // Android's picker counts months from 0 and DateTime.Month from 1, so month 3 is
                // passed as 2.
                DatePickerDialog dpd = new DatePickerDialog(this, 16973939, OnStartDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                dpd.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                dpd.SetCancelable(false);
                dpd.SetTitle("");

                return dpd;
            }
            else
            {
                DatePickerDialog dpd = new DatePickerDialog(this, 16973939, OnEndDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                dpd.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                dpd.SetCancelable(false);
                dpd.SetTitle("");

                return dpd;
            }
        }

        void OnStartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Shows the picked date in the dialog and stores it for the OK handler.
            CustomStartDateText.Text = e.Date.ToString("dd MMM yyyy");

            CustomStartDate = e.Date;
        }

        void OnEndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Same as the start date, but for the end of the custom range.
            CustomEndDateText.Text = e.Date.ToString("dd MMM yyyy");

            CustomEndDate = e.Date;
        }

        /// <summary>
        /// Handles the result from the filter screen started with request code 0; any other result
        /// code is ignored.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 0)
            {
                if (resultCode == Result.Ok)
                {
                    // An empty or missing result clears all filters and reloads.
                    if (!String.IsNullOrEmpty(data.GetStringExtra("listString")))
                    {
                        var rsultString = data.GetStringExtra("listString");

                        var list = JsonConvertionHelper.DeserializeObjectOfFilterVm(rsultString);

                        // If deserialization gives null, FilterVm becomes null and nothing is
                        // reloaded.
                        FilterVm = list;

                        if (FilterVm != null)
                        {
                            clientUsername = FilterVm.Username;

                            // Only the first selected service and the first selected staff member
                            // reach the query; 0 stands for none.
                            service = 0;
                            if (FilterVm.SelectedService != null && FilterVm.SelectedService.Count > 0)
                            {
                                service = FilterVm.SelectedService[0].Id;
                            }

                            staff = 0;
                            if (FilterVm.SelectedStaff != null && FilterVm.SelectedStaff.Count > 0)
                            {
                                staff = FilterVm.SelectedStaff[0].Id;
                            }

                            discountCode = FilterVm.DiscountCode;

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

        /// <summary>
        /// Looks up the views, wires both dropdowns and reads the tips/sales mode. It must run
        /// after SetContentView.
        /// </summary>
        void InitializeComponents()
        {
            //VM
            Vm = new ReportsViewModel();
            FilterVm = new FilterViewModel();

            CustomStartDate = DateTime.MinValue;
            CustomEndDate = DateTime.MinValue;

            // Default range is the whole current month: day 1, then one month later minus a day.
            // For February in a non-leap year this gives day 28.
            Vm.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            Vm.EndDate = Vm.StartDate.AddMonths(1).AddDays(-1);

            ListView = FindViewById<StickyListHeadersListView>(Resource.Id.listView);
            BackButton = FindViewById<Button>(Resource.Id.backButton);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MoreButton = FindViewById<Button>(Resource.Id.moreButton);
            FilterButton = FindViewById<Button>(Resource.Id.filterButton);
            ClearFilterButton = FindViewById<Button>(Resource.Id.clearFilterButton);
            FilterButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            BackText = FindViewById<TextView>(Resource.Id.backText);

            // Any non-empty "Tips" extra turns on tips mode.
            if(!String.IsNullOrEmpty(Intent.GetStringExtra("Tips")))
            {
                IsTipsReport = true;
                BackText.Text = "Tips Reports";
            }
            else
            {
                IsTipsReport = false;
                BackText.Text = "Sales Reports";
            }

            TotalRecordText = FindViewById<TextView>(Resource.Id.totalRecordText);
            DateText = FindViewById<TextView>(Resource.Id.dateText);
            EmptyView = FindViewById<TextView>(Resource.Id.emptyText);
            TopLayout = FindViewById<RelativeLayout>(Resource.Id.topLayout);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            RevenueLayout = FindViewById<LinearLayout>(Resource.Id.revenueLayout);
            RevenueLayout.Visibility = ViewStates.Visible;

            SearchLayout = FindViewById<LinearLayout>(Resource.Id.searchLayout);
            SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.searchText);
            SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.searchButton);

            // SetStatusBarColor exists only from API 21, so the call is guarded by
            // MainApp.IsLollipop.
            if (MainApp.IsLollipop)
            {
                // Statud bar color
                Window.SetStatusBarColor(Color.ParseColor("#259ac9"));
            }

            DateDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.dateDropdownLayout);
            DateDropdownArrowView = FindViewById<TextView>(Resource.Id.dateDropdownArrowView);
            DateDropdownArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf"); ;
            DateDropdownText = FindViewById<TextView>(Resource.Id.dateDropdownText);

            RevenueText = FindViewById<TextView>(Resource.Id.revenueText);

            // The index picked from these labels is the position that SetFilterDate receives, so
            // the two must stay in the same order.
            List<string> timeSpan = FilterHelper.ReportFilterOption().Select(x => x.Option).ToList();

            var timeSpanListAdapter = new ArrayAdapter<string>(this, Resource.Layout.listItemLayout, Resource.Id.listItemText, timeSpan);

            ListPopupWindow TimeSpanListPopupWindow = new ListPopupWindow(this);
            TimeSpanListPopupWindow.SetAdapter(timeSpanListAdapter);

            TimeSpanListPopupWindow.VerticalOffset = 4;
            TimeSpanListPopupWindow.AnchorView = DateDropdownLayout;
            TimeSpanListPopupWindow.Modal = true;

            TimeSpanListPopupWindow.ItemClick += (sender, e) =>
            {
                position = e.Position;

                // The custom option only opens the date dialog. Data reloads only when that dialog
                // is confirmed with both dates set. Position is still updated; SetFilterDate leaves
                // the dates unchanged for it, so More keeps the custom range.
                if (timeSpan[e.Position] == "Custom")
                {
                    ShowAlertDialog();
                }
                else
                {
                    // Only preset options update the label here; the OK button in the custom
                    // dialog sets "Custom".
                    DateDropdownText.Text = timeSpan[e.Position];

                    FilterDate(true);
                }

                TimeSpanListPopupWindow.Dismiss();
            };

            DateDropdownLayout.Click += (a, b) =>
            {
                DateDropdownLayout.RequestFocus();
                DateDropdownLayout.FocusableInTouchMode = true;

                TimeSpanListPopupWindow.Show();
            };

            //-----------Sorting section---------//

            ThirdDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.thirdDropdownLayout);
            ThirdDropdownArrowView = FindViewById<TextView>(Resource.Id.thirdDropdownArrowView);
            ThirdDropdownArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf"); ;
            ThirdDropdownText = FindViewById<TextView>(Resource.Id.thirdDropdownText);

            // Grouping options map by index to groupBy: 0 gives "", 1 gives "date", 2 gives
            // "month".
            List<string> sortList = new List<string>();

            sortList.Add("Detailed Report");
            sortList.Add("Group By Date");
            sortList.Add("Group By Month");

            var sortListAdapter = new ArrayAdapter<string>(this, Resource.Layout.listItemLayout, Resource.Id.listItemText, sortList);

            ListPopupWindow sortListPopupWindow = new ListPopupWindow(this);
            sortListPopupWindow.SetAdapter(sortListAdapter);

            sortListPopupWindow.VerticalOffset = 4;
            sortListPopupWindow.AnchorView = ThirdDropdownLayout;
            sortListPopupWindow.Modal = true;

            sortListPopupWindow.ItemClick += (sender, e) =>
            {
                ThirdDropdownText.Text = sortList[e.Position];

                sortListPopupWindow.Dismiss();

                if (e.Position == 0)
                {
                    groupBy = "";
                }

                if (e.Position == 1)
                {
                    groupBy = "date";
                }

                if(e.Position==2)
                {
                    groupBy = "month";
                }

                // Reloads as a new query with the current date range and filters.
                LoadData(true);
            };

            ThirdDropdownLayout.Click += (a, b) =>
            {
                ThirdDropdownLayout.RequestFocus();
                ThirdDropdownLayout.FocusableInTouchMode = true;

                sortListPopupWindow.Show();
            };
        }
    }
}
