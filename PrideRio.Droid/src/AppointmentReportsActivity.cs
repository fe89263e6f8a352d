/*
 * An Android screen that shows a list of appointment report records from ReportsViewModel, with a
 * date-range dropdown, a date-basis dropdown, a grouping dropdown, a filter screen and a local
 * text search. OnCreate builds the views and popups through InitializeComponents, wires the
 * handlers, then starts the first load through FilterDate. Every reload ends in LoadData, which
 * calls the view model on a background thread with the filter values held in this activity's
 * fields and then rebuilds the adapter and the totals on the UI thread. Filter values come back as
 * JSON from ReportsFilterActivity in OnActivityResult, and a custom range comes from a dialog with
 * two date pickers. Paging shows MoreButton when the last row is visible and Vm.NextUrl is
 * non-empty; pressing it loads again without clearing the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;
using PrideRio.Core.ViewModel;
using PrideRio.Core;
using Android.Content.PM;
using PrideRio.Core.Helpers;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "AppointmentReportsActivity", Theme = "@style/ThemeMaterial")]
    public class AppointmentReportsActivity : Android.App.Activity
    {
        /// <summary>
        /// Holds the report list, the start and end dates and NextUrl that the paging check reads;
        /// created in InitializeComponents.
        /// </summary>
        ReportsViewModel Vm;
        /// <summary>
        /// Sent as JSON to the filter screen and replaced by the JSON that screen returns, so it
        /// carries the last applied selections.
        /// </summary>
        FilterViewModel FilterVm;
        /// <summary>
        /// The fields from here to appointmentStatus are passed unchanged to
        /// Vm.GetAppointmentReport; ClearFilterData resets them to "" or 0, which are the values
        /// used for no filter.
        /// </summary>
        string clientUsername;
        string userComments;
        string groupBy;
        string addOns;
        string discountCode;
        int arrivalStatus;
        int service;
        int staff;
        int appointmentStatus;
        /// <summary>
        /// Index into the FilterHelper.ReportFilterOption list, passed to Vm.SetFilterDate;
        /// OnCreate sets it to 6 and the date popup overwrites it, including with the index of the
        /// Custom entry.
        /// </summary>
        int position;
        /// <summary>
        /// Either "AppointmentDate" or "BookingDate", chosen by the second dropdown's position.
        /// </summary>
        string appointmentDate = "AppointmentDate";

        /// <summary>
        /// Replaced with a new adapter on every LoadData and null until the first load finishes,
        /// which is why the search handler checks it for null.
        /// </summary>
        CustomAdapterForAppointmentReports CustomAdapterForAppointmentReports;

        StickyListHeaders.StickyListHeadersListView ListView;

        Button BackButton, MoreButton, FilterButton, ClearFilterButton, SearchButton;
        TextView BackText, TotalRecordText, RevenueText, DateText, DateDropdownText, DateDropdownArrowView, SecondDropdownText, SecondDropdownArrowView, ThirdDropdownText; TextView ThirdDropdownArrowView, EmptyView;
        RelativeLayout LoadingLayout, TopLayout, DateDropdownLayout, SecondDropdownLayout, ThirdDropdownLayout;
        LinearLayout RevenueLayout;
        TextView CustomStartDateText, CustomEndDateText;
        /// <summary>
        /// DateTime.MinValue means the date has not been picked yet; the custom dialog's OK button
        /// checks for this value.
        /// </summary>
        DateTime CustomStartDate, CustomEndDate;
        LinearLayout SearchLayout;
        EditText SearchText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RequestedOrientation = ScreenOrientation.Portrait;

            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            Window.SetSoftInputMode(SoftInput.AdjustNothing);
            SetContentView(Resource.Layout.ListPageLayout);
            // Must run before anything below, because it creates Vm and finds every view the
            // handlers use.
            InitializeComponents();

            // The date option index must be set before FilterDate, which passes it to
            // Vm.SetFilterDate before the first load.
            position = 6;
            FilterDate(true);

            SearchText.Focusable = true;
            SearchText.FocusableInTouchMode = true;
            // Each text change filters the current adapter in place; no request is sent, so the
            // search covers only rows already loaded.
            SearchText.TextChanged += (sender, e) =>
            {
                SearchButton.Visibility = ViewStates.Visible;
                if (CustomAdapterForAppointmentReports != null)
                    CustomAdapterForAppointmentReports.GetFilter(SearchText.Text);
            };

            SearchButton.Click += (sender, e) =>
            {
                // Clearing the text fires TextChanged, which makes this button visible again, so
                // hiding it must come after the clear.
                SearchText.Text = "";
                SearchButton.Visibility = ViewStates.Gone;
                InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
            };

            // Touching the field opens the keyboard and switches it to black, left-aligned text
            // with a visible cursor.
            SearchText.Touch += (sender, e) =>
            {
                InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(SearchText, 0);
                SearchText.SetTextColor(Android.Graphics.Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };

            BackButton.Click += (a, b) =>
            {
                Finish();
            };

            // Shows MoreButton only while the last row is on screen; when the list is empty
            // nothing changes.
            ListView.Scroll += (sender, e) =>
            {
                if (e.TotalItemCount != 0)
                {
                    // For example, first visible 15 plus 5 visible gives 20, which equals a total
                    // of 20, so the last row is showing.
                    var lastItem = e.FirstVisibleItem + e.VisibleItemCount;
                    if (lastItem == e.TotalItemCount)
                    {
                        // MoreButton stays hidden when Vm.NextUrl is empty, which is how the end
                        // of the paged results is detected.
                        if (CustomAdapterForAppointmentReports.AppointmentReportList != null && Vm.AppointmentReportList != null && Vm.AppointmentReportList.Count > 0 && !string.IsNullOrEmpty(Vm.NextUrl))
                            MoreButton.Visibility = ViewStates.Visible;
                    }
                    else
                        MoreButton.Visibility = ViewStates.Gone;
                }
            };

            MoreButton.Click += (a, b) =>
            {
                // Passing false keeps the current rows, because LoadData only clears the list when
                // its flag is true.
                FilterDate(false);
            };

            FilterButton.Click += (a, b) =>
            {
                // The current FilterVm goes out as JSON so the filter screen opens with the
                // selections already applied; request code 0 is the one OnActivityResult handles.
                var intent = new Intent(this, typeof(ReportsFilterActivity));
                string listString = JsonConvertionHelper.SerializeObjectOfFilterVm(FilterVm);
                intent.PutExtra("listString", listString);
                intent.PutExtra("Title", "Appointment");
                StartActivityForResult(intent, 0);
            };

            ClearFilterButton.Click += (a, b) =>
            {
                ClearFilterData();
            };
        }

        /// <summary>
        /// Resets only the filter-screen values; groupBy, appointmentDate, the date range and
        /// FilterVm are kept. It then reloads with the list cleared.
        /// </summary>
        void ClearFilterData()
        {
            clientUsername = "";
            arrivalStatus = 0;
            userComments = "";
            addOns = "";
            service = 0;
            staff = 0;
            appointmentStatus = 0;
            discountCode = "";
            ClearFilterButton.Visibility = ViewStates.Gone;
            LoadData(true);
        }

        /// <summary>
        /// Fetches one load of report rows and refreshes the list, count, date label and revenue.
        /// IsChange true replaces the rows, false keeps them and passes false on to the view model.
        /// </summary>
        void LoadData(bool IsChange)
        {
            // Clearing before the fetch lets the new results replace the old ones instead of
            // adding to them.
            if (IsChange && Vm.AppointmentReportList != null)
                Vm.AppointmentReportList.Clear();

            LoadingLayout.Visibility = ViewStates.Visible;

            // The request runs off the UI thread; every view change inside goes through
            // RunOnUiThread.
            new Thread(() =>
            {
                try
                {
                    Vm.GetAppointmentReport(appointmentDate, clientUsername, arrivalStatus, userComments, addOns, service, staff, appointmentStatus, discountCode, groupBy, IsChange);
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }

                // Guarantees a list, so the adapter, Count and Sum below work even when the
                // request returned nothing.
                if (Vm.AppointmentReportList == null)
                    Vm.AppointmentReportList = new List<Core.Data.Models.AppointmentReport>();
                // The adapter is built on the worker thread, but it is only attached to the
                // ListView inside the UI-thread block.
                CustomAdapterForAppointmentReports = new CustomAdapterForAppointmentReports(this, Vm.AppointmentReportList);

                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    ListView.Adapter = CustomAdapterForAppointmentReports;
                    ListView.EmptyView = EmptyView;
                    // Counts the rows held in Vm.AppointmentReportList, including rows from
                    // earlier pages when IsChange was false.
                    TotalRecordText.Text = Vm.AppointmentReportList.Count.ToString();
                    // Shows the range Vm reports after the load, in a form such as "Mar 01, 2024 -
                    // Mar 31, 2024".
                    DateText.Text = Vm.StartDate.ToString("MMM dd, yyyy") + " - " + Vm.EndDate.ToString("MMM dd, yyyy");
                    // Revenue sums cost over rows whose isCancelled is false; rows costing 40, 25
                    // (cancelled) and 60 give 100.
                    RevenueText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(Vm.AppointmentReportList.Where(x => !x.isCancelled).Select(x => x.cost).ToList().Sum());
                });
            }).Start();
        }

        /// <summary>
        /// Lets Vm turn the selected option index into a date range, then loads with that range.
        /// </summary>
        public void FilterDate(bool IsChange)
        {
            Vm.SetFilterDate(position);
            LoadData(IsChange);
        }

        /// <summary>
        /// Builds the custom range dialog; the picked dates are stored in CustomStartDate and
        /// CustomEndDate by the date picker callbacks.
        /// </summary>
        void ShowAlertDialog()
        {
            try
            {
                var builder = new Dialog(this, Resource.Style.Theme_Dialog_Translucent);
                builder.SetContentView(Resource.Layout.CustomPickerLayout);
                CustomStartDateText = builder.FindViewById<TextView>(Resource.Id.customStartTextView);
                CustomEndDateText = builder.FindViewById<TextView>(Resource.Id.customEndTextView);

                // Both values are -2, Android's WRAP_CONTENT, so the dialog sizes to its content.
                builder.Window.SetLayout(-2, -2);

                CustomStartDateText.Click += (a, b) =>
                {
                    onCreateDialog(0).Show();
                };

                CustomEndDateText.Click += (a, b) =>
                {
                    onCreateDialog(1).Show();
                };

                // Shows the dialog only while the activity is not finishing; any exception from
                // Show is swallowed.
                if (!IsFinishing)
                {
                    try
                    {
                        builder.Show();
                    }
                    catch { }
                }

                // The buttons are wired after Show, which is fine because they only react to later
                // clicks.
                Button cancel = (Button)builder.FindViewById(Resource.Id.cancelButton);
                cancel.Click += (a, b) =>
                {
                    builder.Hide();
                    builder.Dismiss();
                };

                Button ok = (Button)builder.FindViewById(Resource.Id.okButton);
                ok.Click += (a, b) =>
                {
                    // Applies the range only when both dates have been picked; otherwise OK just
                    // closes the dialog. Picked dates stay in the fields across openings of the
                    // dialog.
                    if (CustomStartDate != DateTime.MinValue && CustomEndDate != DateTime.MinValue)
                    {
                        Vm.StartDate = CustomStartDate;
                        Vm.EndDate = CustomEndDate;
                        DateDropdownText.Text = "Custom";
                        // Calls LoadData directly instead of FilterDate, so Vm.SetFilterDate does
                        // not run after the dates set just above.
                        LoadData(true);
                    }
                    builder.Hide();
                    builder.Dismiss();
                };

            }
            catch { }
        }

        /// <summary>
        /// Id 0 builds the start date picker and any other id the end date picker. Both open on
        /// today's date, and neither closes on back or outside touch.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            DatePickerDialog picker;

            switch (id)
            {
                case 0:
                    // Android date pickers count months from zero, hence Month - 1.
                    picker = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnStartDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                    picker.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                    picker.SetCancelable(false);
                    picker.SetTitle("");
                    return picker;
                default:
                    picker = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnEndDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                    picker.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                    picker.SetCancelable(false);
                    picker.SetTitle("");
                    return picker;
            }
        }

        void OnStartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Keeps the picked date for the OK button check and shows it as day, short month and
            // year.
            CustomStartDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomStartDate = e.Date;
        }

        void OnEndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            CustomEndDateText.Text = e.Date.ToString("dd MMM yyyy");
            CustomEndDate = e.Date;
        }

        /// <summary>
        /// Handles only the filter screen's request code 0 with a result of Ok; a cancelled result
        /// leaves the filters as they were.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 0)
            {
                if (resultCode == Result.Ok)
                {
                    // An empty or missing listString is treated as clearing every filter; a JSON
                    // string that deserializes to null changes nothing.
                    if (!string.IsNullOrEmpty(data.GetStringExtra("listString")))
                    {
                        FilterVm = JsonConvertionHelper.DeserializeObjectOfFilterVm(data.GetStringExtra("listString"));
                        if (FilterVm != null)
                        {
                            clientUsername = FilterVm.Username;
                            arrivalStatus = FilterVm.SelectedArrivalStatus;
                            userComments = FilterVm.CustomInfo;
                            addOns = FilterVm.Addon;
                            // Only the first selected service is used; with no selection 0 is
                            // sent.
                            if (FilterVm.SelectedService != null && FilterVm.SelectedService.Count > 0)
                                service = FilterVm.SelectedService[0].Id;
                            else
                                service = 0;
                            // The staff filter works the same way: the first selected Id, or 0
                            // when nothing is selected.
                            if (FilterVm.SelectedStaff != null && FilterVm.SelectedStaff.Count > 0)
                                staff = FilterVm.SelectedStaff[0].Id;
                            else
                                staff = 0;
                            discountCode = FilterVm.DiscountCode;
                            // Any returned filter counts as active, so the clear button is shown
                            // even if every value in it is empty.
                            ClearFilterButton.Visibility = ViewStates.Visible;
                            LoadData(true);
                        }
                    }
                    else
                        ClearFilterData();
                }
            }
        }

        /// <summary>
        /// Finds and styles the views and builds the three dropdown popups, each of which triggers
        /// a reload when an item is picked.
        /// </summary>
        void InitializeComponents()
        {
            if (MainApp.IsLollipop)
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#259ac9"));

            Vm = new ReportsViewModel();
            FilterVm = new FilterViewModel();
            CustomStartDate = DateTime.MinValue;
            CustomEndDate = DateTime.MinValue;

            // The default range is the current calendar month: the 1st plus one month minus one
            // day gives the 30th in a 30-day month.
            Vm.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            Vm.EndDate = Vm.StartDate.AddMonths(1).AddDays(-1);

            ListView = FindViewById<StickyListHeaders.StickyListHeadersListView>(Resource.Id.listView);
            BackButton = FindViewById<Button>(Resource.Id.back_button);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MoreButton = FindViewById<Button>(Resource.Id.more_button);
            FilterButton = FindViewById<Button>(Resource.Id.filterButton);
            ClearFilterButton = FindViewById<Button>(Resource.Id.clearFilterButton);
            FilterButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            BackText = FindViewById<TextView>(Resource.Id.backTextView);
            BackText.Text = "Appointment Reports";
            TotalRecordText = FindViewById<TextView>(Resource.Id.totalRecordTextView);
            RevenueText = FindViewById<TextView>(Resource.Id.revenueTextView);
            DateText = FindViewById<TextView>(Resource.Id.dateTextView);
            EmptyView = FindViewById<TextView>(Resource.Id.emptyMessageTextView);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingView);
            TopLayout = FindViewById<RelativeLayout>(Resource.Id.topLayout);
            RevenueLayout = FindViewById<LinearLayout>(Resource.Id.RevenueTextLayout);
            RevenueLayout.Visibility = ViewStates.Visible;

            DateDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.Dropdown1Layout);
            DateDropdownArrowView = FindViewById<TextView>(Resource.Id.Dropdown1ArrowView);
            DateDropdownArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            DateDropdownText = FindViewById<TextView>(Resource.Id.Dropdown1TextView);

            SearchLayout = FindViewById<LinearLayout>(Resource.Id.searchLayout);
            SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.searchEditText);
            SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.cancelButton);
            SearchButton.SetAllCaps(false);

            //Filter
            var MenuDateSource = FilterHelper.ReportFilterOption().Select(x => x.Option).ToList();
            // MenuDateSource holds the option texts, and the same list's index becomes position,
            // so the two must stay in the same order.
            ArrayAdapter dateArrayAdapter = new ArrayAdapter<string>(this, Resource.Layout.DropDownArrayLayout, Resource.Id.itemTextView, MenuDateSource);

            ListPopupWindow listPopupWindow = new ListPopupWindow(this);
            listPopupWindow.SetAdapter(dateArrayAdapter);
            listPopupWindow.VerticalOffset = 4;
            listPopupWindow.AnchorView = DateDropdownLayout;
            listPopupWindow.Modal = true;
            // The position is stored even for Custom, so later FilterDate calls, such as from
            // MoreButton, pass the Custom index to Vm.SetFilterDate.
            listPopupWindow.ItemClick += (sender, e) =>
            {
                position = e.Position;
                if (MenuDateSource[e.Position] == "Custom")
                {
                    // Custom does not reload here; the dialog's OK button reloads once both dates
                    // are picked.
                    ShowAlertDialog();
                }
                else
                {
                    DateDropdownText.Text = MenuDateSource[e.Position];
                    FilterDate(true);
                }
                listPopupWindow.Dismiss();
            };

            DateDropdownLayout.Click += (a, b) =>
            {
                // The anchor layout requests focus before the popup is shown; the other two
                // dropdowns do the same.
                DateDropdownLayout.RequestFocus();
                DateDropdownLayout.FocusableInTouchMode = true;
                listPopupWindow.Show();
            };
            // Third

            ThirdDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.Dropdown3Layout);
            ThirdDropdownArrowView = FindViewById<TextView>(Resource.Id.Dropdown3ArrowView);
            ThirdDropdownArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            ThirdDropdownText = FindViewById<TextView>(Resource.Id.Dropdown3TextView);

            // The grouping popup maps positions 0, 1 and 2 to groupBy values "", "date" and
            // "month".
            var MenuTypeSource1 = new List<string>();
            MenuTypeSource1.Add("Detailed Report");
            MenuTypeSource1.Add("Group By Date");
            MenuTypeSource1.Add("Group By Month");
            ArrayAdapter typeArrayAdapter1 = new ArrayAdapter<string>(this, Resource.Layout.DropDownArrayLayout, Resource.Id.itemTextView, MenuTypeSource1);

            ListPopupWindow listPopupWindow1 = new ListPopupWindow(this);
            listPopupWindow1.SetAdapter(typeArrayAdapter1);
            listPopupWindow1.VerticalOffset = 4;
            listPopupWindow1.AnchorView = ThirdDropdownLayout;
            listPopupWindow1.Modal = true;
            listPopupWindow1.ItemClick += (sender, e) =>
            {
                ThirdDropdownText.Text = MenuTypeSource1[e.Position];
                listPopupWindow1.Dismiss();
                if (e.Position == 0) 
                    groupBy = "";
                if (e.Position == 1) 
                    groupBy = "date";
                if (e.Position == 2) 
                    groupBy = "month";
                // Any grouping choice replaces the list, because the rows come back in a different
                // shape.
                LoadData(true);
            };

            ThirdDropdownLayout.Click += (a, b) =>
            {
                ThirdDropdownLayout.RequestFocus();
                ThirdDropdownLayout.FocusableInTouchMode = true;
                listPopupWindow1.Show();
            };

            SecondDropdownLayout = FindViewById<RelativeLayout>(Resource.Id.Dropdown2Layout);
            SecondDropdownArrowView = FindViewById<TextView>(Resource.Id.Dropdown2ArrowView);
            SecondDropdownArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            SecondDropdownText = FindViewById<TextView>(Resource.Id.Dropdown2TextView);

            // The date-basis popup sets appointmentDate, so position 0 queries by appointment date
            // and position 1 by booking date.
            var MenuTypeSource = new List<string>();
            MenuTypeSource.Add("By Appointment Date");
            MenuTypeSource.Add("By Booking Date");
            ArrayAdapter typeArrayAdapter = new ArrayAdapter<string>(this, Resource.Layout.DropDownArrayLayout, Resource.Id.itemTextView, MenuTypeSource);

            ListPopupWindow listPopupWindow2 = new ListPopupWindow(this);
            listPopupWindow2.SetAdapter(typeArrayAdapter);
            listPopupWindow2.VerticalOffset = 4;
            listPopupWindow2.AnchorView = SecondDropdownLayout;
            listPopupWindow2.Modal = true;
            listPopupWindow2.ItemClick += (sender, e) =>
            {
                SecondDropdownText.Text = MenuTypeSource[e.Position];
                listPopupWindow2.Dismiss();
                if (e.Position == 0)
                    appointmentDate = "AppointmentDate";
                else
                    appointmentDate = "BookingDate";
                // Changing the basis changes which records fall in the range, so the list is
                // cleared and loaded again.
                LoadData(true);
            };

            SecondDropdownLayout.Click += (a, b) =>
            {
                SecondDropdownLayout.RequestFocus();
                SecondDropdownLayout.FocusableInTouchMode = true;
                listPopupWindow2.Show();
            };
        }
    }
}
