// <summary>This class is used for showing customer reports</summary> 
namespace PrideRio.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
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
    using static Android.App.DatePickerDialog;

    /// <summary>
    /// This class fetch and shows customer report
    /// </summary>
    [Activity(Label = "CustomerReportsActivity", Theme = "@style/ThemeMaterial")]
    public class CustomerReportsActivity : Activity
    {
        /// <summary>
        /// Store value for viewmodel class
        /// </summary>
        private ReportsViewModel Vm;

        /// <summary>
        /// Lets only one load at a time work on the view model and its list
        /// </summary>
        private readonly object loadLock = new object();

        /// <summary>
        /// Store value for filter viewmodel class
        /// </summary>
        private FilterViewModel FilterVm;

        /// <summary>
        /// Customer tag
        /// </summary>
        private string userTag;

        /// <summary>
        /// Customer Status
        /// </summary>
        private string clientStatus;

        /// <summary>
        /// Store value about dropdown position
        /// </summary>
        private int position;

        /// <summary>
        /// List adapter class
        /// </summary>
        private CustomAdapterForCustomerReports CustomAdapterForCustomerReports;

        /// <summary>
        /// Store value for Sticky List View class
        /// </summary>
        private StickyListHeaders.StickyListHeadersListView ListView;

        /// <summary>
        /// Private variable create for Back Button
        /// </summary>
        private Button BackButton;

        /// <summary>
        /// Private variable create for More Button
        /// </summary>
        private Button MoreButton;

        /// <summary>
        /// Private variable create for Filter Button
        /// </summary>
        private Button FilterButton;

        /// <summary>
        /// Private variable create for Clear Filter Button
        /// </summary>
        private Button ClearFilterButton;

        /// <summary>
        /// Private variable create for Search Button
        /// </summary>
        private Button SearchButton;

        /// <summary>
        /// Private variable create for Back Text
        /// </summary>
        private TextView BackText;

        /// <summary>
        /// Private variable create for Total Record Text
        /// </summary>
        private TextView TotalRecordText;

        /// <summary>
        /// Private variable create for Date Text
        /// </summary>
        private TextView DateText;

        /// <summary>
        /// Private variable create for Date DropdownText
        /// </summary>
        private TextView DateDropdownText;

        /// <summary>
        /// Private variable create for Date DropdownArrowView
        /// </summary>
        private TextView DateDropdownArrowView;

        /// <summary>
        /// Private variable create for Empty View
        /// </summary>
        private TextView EmptyView;

        /// <summary>
        /// Private variable create for Loading Layout
        /// </summary>
        private RelativeLayout LoadingLayout;

        /// <summary>
        /// Private variable create for Top Layout
        /// </summary>
        private RelativeLayout TopLayout;

        /// <summary>
        /// Private variable create for Date Dropdown Layout
        /// </summary>
        private RelativeLayout DateDropdownLayout;

        /// <summary>
        /// Private variable create for Custom StartDate Text
        /// </summary>
        private TextView CustomStartDateText;

        /// <summary>
        /// Private variable create for Custom EndDate Text
        /// </summary>
        private TextView CustomEndDateText;

        /// <summary>
        /// Custom start date store
        /// </summary>
        private DateTime CustomStartDate;

        /// <summary>
        /// Custom end date store
        /// </summary>
        private DateTime CustomEndDate;

        /// <summary>
        /// Variable store value for SearchLayout
        /// </summary>
        private LinearLayout SearchLayout;

        /// <summary>
        /// Private variable create for Search Text
        /// </summary>
        private EditText SearchText;

        /// <summary>
        /// This event occurrs when OnCreate called
        /// </summary>
        /// <param name="savedInstanceState">This obj is savedInstanceState</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RequestedOrientation = ScreenOrientation.Portrait;
            // A second SetSoftInputMode call replaces the first, so only AdjustNothing stays in
            // effect.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            Window.SetSoftInputMode(SoftInput.AdjustNothing);
            SetContentView(Resource.Layout.CustomerReport);

            InitializeComponents();

            // Index into the ReportFilterOption list that picks the first date preset. It is set
            // before FilterDate because SetFilterDate reads it, and it overwrites the month range
            // set in InitializeComponents.
            position = 6;

            // date change for filter
            FilterDate(true);
            SearchText.TextChanged += (sender, e) =>
            {
                SearchButton.Visibility = ViewStates.Visible;
                // Search filters only what the current adapter holds; before the first load
                // finishes there is nothing to filter.
                if (CustomAdapterForCustomerReports != null)
                {
                    CustomAdapterForCustomerReports.GetFilter(SearchText.Text);
                }
            };

            SearchButton.Click += (sender, e) =>
            {
                // Clearing the text fires TextChanged, which makes the search button visible
                // again; setting Gone afterwards keeps it hidden.
                SearchText.Text = "";
                SearchButton.Visibility = ViewStates.Gone;
                var manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                manager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
            };

            // touch event for showing text cursor
            SearchText.Touch += (sender, e) =>
            {
                var manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                manager.ShowSoftInput(SearchText, ShowFlags.None);
                SearchText.SetTextColor(Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };

            // click event for backbutton 
            BackButton.Click += (a, b) =>
            {
                // do work when the button is clicked
                Finish();
            };

            // scroll change for more button
            ListView.Scroll += (sender, e) =>
            {
                // A scroll event on an empty list leaves the More button as it is.
                if (e.TotalItemCount != 0)
                {
                    // check whether the list is on last postion 
                    var lastItemVisibleFlag = e.FirstVisibleItem + e.VisibleItemCount;
                    // True only when the last row is on screen. The More button is shown only
                    // then, and only if there are rows and the view model holds a next page URL;
                    // scrolling away from the end hides it again.
                    if (lastItemVisibleFlag == e.TotalItemCount)
                    {
                        if (this.CustomAdapterForCustomerReports.CustomerReportList != null)
                        {
                            if (Vm.CustomerReportList != null)
                            {
                                if (Vm.CustomerReportList.Count > 0)
                                {
                                    if (!string.IsNullOrEmpty(Vm.NextUrl))
                                    {
                                        MoreButton.Visibility = ViewStates.Visible;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        MoreButton.Visibility = ViewStates.Gone;
                    }
                }
            };

            // click event for more
            MoreButton.Click += (a, b) =>
            {
                // Passing false asks the view model for the next page rather than a fresh range.
                // SetFilterDate still runs first with the current position.
                FilterDate(false);
            };

            // click event for filter
            FilterButton.Click += (a, b) =>
            {
                Intent intent = new Intent(this, typeof(ReportsFilterActivity));
                // The current filter goes out as JSON and comes back under the same "listString"
                // key in OnActivityResult. Request code 0 must match the check made there.
                var FilterJson = JsonConvertionHelper.SerializeObjectOfFilterVm(FilterVm);
                intent.PutExtra("listString", FilterJson);
                intent.PutExtra("Title", "Customer");
                StartActivityForResult(intent, 0);
            };

            // click for clear filter
            ClearFilterButton.Click += (a, b) =>
            {
                ClearFilterData();
            };
        }

        /// <summary>
        /// This function is used for clearing filter
        /// </summary>
        private void ClearFilterData()
        {
            // resetting all the values to initial position null
            clientStatus = "";
            // Empty strings, not null, are sent to GetCustomerListReport to mean no status or tag
            // filter.
            userTag = "";
            ClearFilterButton.Visibility = ViewStates.Gone;
            LoadData(true);
        }

        /// <summary>
        /// This function is used for fetching data from API
        /// </summary>
        /// <param name="IsChange">This obj is check for add or remove</param>
        private void LoadData(bool IsChange)
        {
            // show preloader until the API gets response
            LoadingLayout.Visibility = ViewStates.Visible;
            // The fetch runs on a worker thread, so every view change after it must go through
            // RunOnUiThread; touching the views directly from this thread would throw.
            Thread thr = new Thread(delegate ()
            {
                lock (loadLock)
                {
                    // clearing the exisiting list
                    if (IsChange)
                    {
                        // A fresh fetch starts from a new list, so a reload begins empty; paging
                        // through the More button keeps the loaded rows. The shown adapter keeps its
                        // own list until the new adapter is bound on the UI thread.
                        Vm.CustomerReportList = new List<CustomerReport>();
                    }

                    try
                    {
                        // Fetch customer reports list
                        Vm.GetCustomerListReport(userTag, clientStatus, 0, IsChange);
                    }
                    catch
                    {
                        // fetching report got failed
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                        });
                    }

                    // This check runs even after a failed fetch, so the adapter and the total below
                    // are always built from a list, never from null. An empty list shows the empty
                    // view and a total of 0.
                    if (Vm.CustomerReportList == null)
                    {
                        Vm.CustomerReportList = new List<CustomerReport>();
                    }

                    // adding all the list data to adapter list
                    this.CustomAdapterForCustomerReports = new CustomAdapterForCustomerReports(this, Vm.CustomerReportList);

                    // assigning the adapter to the list view
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        ListView.Adapter = this.CustomAdapterForCustomerReports;

                    ListView.EmptyView = EmptyView;

                    // binding the total filtered records with textview
                    TotalRecordText.Text = Vm.CustomerReportList.Count.ToString();
                    // The period label comes from the view model's dates, not from the dropdown text.
                    // Because of that, a preset range and a custom range show the same way, e.g. "Jun
                    // 01, 2024 - Jun 30, 2024".
                    DateText.Text = Vm.StartDate.ToString("MMM dd, yyyy") + " - " + Vm.EndDate.ToString("MMM dd, yyyy");
                    });
                }
            });
            thr.Start();
        }

        /// <summary>
        /// This function is used for fetching filter date wise data
        /// </summary>
        /// <param name="IsChange">Is API should call or not </param>
        public void FilterDate(bool IsChange)
        {
            // action is already defined in viewmodel
            Vm.SetFilterDate(position);
            LoadData(IsChange);
        }

        /// <summary>
        /// This function is used for showing date picker custom popup
        /// </summary>
        private void ShowAlertDialog()
        {
            // binding the custom popup on dialog
            try
            {
                Dialog dialog = new Dialog(this, Resource.Style.DialogAnimation);
                dialog.SetContentView(Resource.Layout.FilterReports);

                // binding all the popup variable with design component
                CustomStartDateText = (TextView)dialog.FindViewById(Resource.Id.ReportCustomerStartDate);
                CustomEndDateText = (TextView)dialog.FindViewById(Resource.Id.ReportCustomerEndDate);

                // setting the height and width of popup window
                dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                // touch listener for start date control
                CustomStartDateText.Click += (a, b) =>
                {
                    // shows date picker dialog
                    onCreateDialog(0).Show();
                };

                // touch listener for end date control
                CustomEndDateText.Click += (a, b) =>
                {
                    // shows date picker dialog
                    onCreateDialog(1).Show();
                };

                // showing the dialog until the popup window is not closed
                if (!IsFinishing)
                {
                    try
                    {
                        dialog.Show();
                    }
                    catch
                    {
                    }
                }

                // on click listener for cancel button click
                Button CancelButton = (Button)dialog.FindViewById(Resource.Id.ReportFilterCancelButton);
                CancelButton.Click += (a, b) =>
                {
                    // Hide alone would keep the dialog attached to the window, so Dismiss follows.
                    dialog.Hide();
                    dialog.Dismiss();
                };

                // on click lister for apply button click
                Button ApplyButton = (Button)dialog.FindViewById(Resource.Id.ReportFilterApplyButton);
                ApplyButton.Click += (a, b) =>
                {
                    // both value should not be default
                    if (CustomStartDate != DateTime.MinValue && CustomEndDate != DateTime.MinValue)
                    {
                        // set date and filter the data
                        Vm.StartDate = CustomStartDate;
                        Vm.EndDate = CustomEndDate;
                        // Set here and not in the dropdown handler, so the label changes to
                        // "Custom" only once a custom range is actually applied.
                        DateDropdownText.Text = "Custom";
                        // LoadData is called directly, not FilterDate, because SetFilterDate would
                        // overwrite the custom dates with a preset range.
                        LoadData(true);
                    }

                    // dismiss or hide the popup window
                    dialog.Hide();
                    dialog.Dismiss();
                };
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method is used for showing date picker popup
        /// </summary>
        /// <param name="id">Id is used for differentiate the popup</param>
        /// <returns>It return the dialog service</returns>
        protected Dialog onCreateDialog(int id)
        {
            // checking id
            if (id == 0)
            {
                // The Android date picker counts months from 0, hence Month - 1, e.g. June is
                // passed as 5.
                DatePickerDialog datePickerDialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialogMinWidth, OnStartDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                datePickerDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                // Without the back key or an outside tap the picker can't be dismissed, so the
                // user must press one of its buttons.
                datePickerDialog.SetCancelable(false); // calanble the button keyevent Insted of setting cancelable false, you can also use onKeyDown listener
                datePickerDialog.SetTitle(string.Empty);
                return datePickerDialog;
            }

            // returning date picker
            DatePickerDialog datePickerDialog2 = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialogMinWidth, OnEndDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            datePickerDialog2.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            datePickerDialog2.SetCancelable(false); // calanble the button keyevent Insted of setting cancelable false, you can also use onKeyDown listener
            datePickerDialog2.SetTitle(string.Empty);
            return datePickerDialog2;
        }

        /// <summary>
        /// Event handling after on date set occurrs
        /// </summary>
        /// <param name="sender">This obj is sender</param>
        /// <param name="e">This obj is event arg</param>
        private void OnStartDateSet(object sender, DateSetEventArgs e)
        {
            // binding the date to start date textview and variable
            CustomStartDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomStartDate = e.Date;
        }

        /// <summary>
        /// Event handling after on date set occurrs
        /// </summary>
        /// <param name="sender">This obj is sender</param>
        /// <param name="e">This obj is event arg</param>
        private void OnEndDateSet(object sender, DateSetEventArgs e)
        {
            // binding the date to enddate textview and variable
            CustomEndDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomEndDate = e.Date;
        }

        /// <summary>
        /// This event occurred when other class returns data
        /// </summary>
        /// <param name="requestCode">This obj is requestCode</param>
        /// <param name="resultCode">This obj is resultCode</param>
        /// <param name="data">This obj is data</param>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // checking for result code
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                // checking whether there is any filter is done?
                if (!string.IsNullOrEmpty(data.GetStringExtra("listString")))
                {
                    // getting filter result
                    var jsonString = data.GetStringExtra("listString");
                    var FilterVmFromJson = JsonConvertionHelper.DeserializeObjectOfFilterVm(jsonString);
                    FilterVm = FilterVmFromJson;

                    // checking whether list contains data or not
                    if (FilterVm != null)
                    {
                        // setting the data as per result and call API with new value
                        clientStatus = FilterVm.CustomerStatus;
                        userTag = FilterVm.CustomerTag;
                        ClearFilterButton.Visibility = ViewStates.Visible;
                        LoadData(true);
                    }
                }
                else
                {
                    // if list is not containing any data then clearing on filter screen beacuse close button clicked
                    ClearFilterData();
                }
            }
        }

        /// <summary>
        /// This function is used for binding component to design
        /// </summary>
        private void InitializeComponents()
        {
            Vm = new ReportsViewModel();
            FilterVm = new FilterViewModel();
            // MinValue marks each custom date as not yet chosen; Apply depends on this.
            CustomStartDate = DateTime.MinValue;
            CustomEndDate = DateTime.MinValue;

            var ts = DateTime.Now;

            // setting default date
            Vm.StartDate = new DateTime(ts.Year, ts.Month, 1);
            Vm.EndDate = Vm.StartDate.AddMonths(1).AddDays(-1);

            ListView = FindViewById<StickyListHeaders.StickyListHeadersListView>(Resource.Id.CustomerReportListView);
            BackButton = FindViewById<Button>(Resource.Id.ReportBackButton);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MoreButton = FindViewById<Button>(Resource.Id.ReportMoreButton);
            FilterButton = FindViewById<Button>(Resource.Id.ReportFilterButton);
            FilterButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            ClearFilterButton = FindViewById<Button>(Resource.Id.ReportClearFilterButton);
            BackText = FindViewById<TextView>(Resource.Id.ReportTitleBarText);
            BackText.Text = "Customer Reports";
            TotalRecordText = FindViewById<TextView>(Resource.Id.ReportTotalRecords);
            DateText = FindViewById<TextView>(Resource.Id.ReportDateTimeText);
            EmptyView = FindViewById<TextView>(Resource.Id.NoResultTextView);
            SearchLayout = FindViewById<LinearLayout>(Resource.Id.SearchLayout);
            SearchText = (EditText)SearchLayout.FindViewById(Resource.Id.SearchText);
            SearchButton = (Button)SearchLayout.FindViewById(Resource.Id.SearchCancelButton);
            TopLayout = FindViewById<RelativeLayout>(Resource.Id.TopLayout);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);
            // The status bar color can only be set from Lollipop on.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor(""
          + "#259ac9"));
            }

            // binding dropdown with design
            DateDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.ReportsDateDropdownLayout);
            DateDropdownArrowView = FindViewById<TextView>(Resource.Id.ReportsDateDropdownArrow);
            DateDropdownArrowView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            DateDropdownText = FindViewById<TextView>(Resource.Id.ReportsDateDropdownText);
            var items = FilterHelper.ReportFilterOption().Select(x => x.Option).ToList();
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.ReportSimpleSpinnerItem, Resource.Id.reportSpinneritemtxt, items);
            ListPopupWindow listPopupWindow = new ListPopupWindow(this);

            // defining the adapter with values
            listPopupWindow.SetAdapter(adapter);

            // adjusting the window
            listPopupWindow.VerticalOffset = 4;

            // defining the anchor view to the dropdown
            listPopupWindow.AnchorView = DateDropdownLayout;

            // making sure window is moved to popup
            listPopupWindow.Modal = true;

            // position click on popup window
            listPopupWindow.ItemClick += (sender, e) =>
            {
                // setting position and assigning value to dropdown
                position = e.Position;
                // Matched by the option's text, so renaming "Custom" in FilterHelper would make it
                // act like a preset.
                if (items[e.Position] == "Custom")
                {
                    ShowAlertDialog();
                }
                else
                {
                    DateDropdownText.Text = items[e.Position];
                    FilterDate(true);
                }

                // dismissing the popup window
                listPopupWindow.Dismiss();
            };

            // clicking on dropdown contol
            DateDropdownLayout.Click += (a, b) =>
            {
                DateDropdownLayout.RequestFocus();
                // The dropdown is made focusable so that it takes focus away from the search box.
                DateDropdownLayout.FocusableInTouchMode = true;
                listPopupWindow.Show();
            };
        }
    }
}
