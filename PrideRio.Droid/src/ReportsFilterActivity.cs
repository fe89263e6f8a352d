/*
 * Runs a report filter screen with a category list on one side and, for the tapped category, an
 * option list or a set of text fields on the other. The "Title" extra picks the report kind, which
 * sets one of the Is* flags, hides text fields that kind does not use, and decides which option
 * pane shows first. When online, a delayed runnable starts a background thread that may restore an
 * earlier filter from the "listString" extra, then LoadData has the view model build the
 * categories and options, builds adapters on the UI thread and attaches the click listeners. Every
 * listener and text field writes into the shared FilterViewModel Vm and calls SetFilter to recolor
 * the filter icons. Apply returns Vm serialized in "listString" to the caller, and Clear resets Vm
 * and the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data;
using Android.Graphics;
using PrideRio.Core.Data.Models;
using Android.Runtime;
using System.Threading;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    [Activity(Label = "ReportsFilterActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ReportsFilterActivity : Activity
    {
        /// <summary>
        /// Holds the filter state that every listener, text handler and Apply read and write. It is
        /// created in InitializeComponents and may be swapped for a restored filter before LoadData
        /// runs, so listeners built in LoadData get whichever instance is current at that point.
        /// </summary>
        FilterViewModel Vm;
        /// <summary>
        /// Created when the field is initialized, from the application's assets. It renders the
        /// icon glyph on FilterImage and ClearButtonImage.
        /// </summary>
        Android.Graphics.Typeface icomoon = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        /// <summary>
        /// Receives the filter deserialized from "listString". It becomes Vm only when its
        /// SelectedStaff list is non-null.
        /// </summary>
        FilterViewModel viewModelObject;
        /// <summary>
        /// FilterImage and ClearButtonImage are buttons that show an icon-font glyph, and their
        /// text color shows whether any filter criterion is set.
        /// </summary>
        Button
               ClearButton,
        StaffButton,
         StatusButton,
        ApplyFilterButton,
        CloseButton,
        FilterImage,
        ClearButtonImage;
        /// <summary>
        /// Only the pane for the tapped category (or the default pane for the report kind) is
        /// visible at a time. The category handler and Clear toggle the Visibility of each pane one
        /// by one.
        /// </summary>
        ListView StatusListView;
        ListView StaffListView;
        /// <summary>
        /// CategoryListView stays visible. The others are option panes whose visibility the
        /// category listener switches.
        /// </summary>
        ListView CategoryListView, ServiceListView, ArrivalStatusListView, FilterByListView, CustomerStatusListView, SmsTypeListView, SmsRecipientListView, CreditForListView, CreditStatusTypeListView;
        RelativeLayout loadingLayout;
        /// <summary>
        /// Adapters stay null until their Fill method runs on the UI thread during LoadData. After
        /// that, the same instances are handed to the click listeners and reattached by Clear.
        /// </summary>
        CustomAdapterForAppointmentStatusFilter StatusListadapter;
        CustomAdapterForReportStaffFilterList StaffListadapter;
        CustomAdapterForReportServiceFilterList ServiceListadapter;
        CustomAdapterForArrivalStatusFilter ArrivalStatusListadapter;
        CustomAdapterForReportDateOption FilterByListadapter, CustomerStatusListadapter, SmsRecipientListadapter, SmsTypeListadapter, CreditStatusListadapter, CreditForListadapter;
        /// <summary>
        /// Assigned on the loading thread in LoadData before any UI work is posted. Clear treats a
        /// null value as "nothing loaded yet" and returns early.
        /// </summary>
        CustomAdapterForFilterCategory CategoryListAdapter;
        /// <summary>
        /// Passed by value into the status, arrival-status and service listeners, so each listener
        /// keeps and updates its own copy. Nothing in this class assigns the field, so every
        /// listener starts from its default of 0.
        /// </summary>
        int selectedStatusIndex;
        EditText UsernameFilterText, DiscountCouponFilterText, CustomInfoFilterText, AddonFilterText, CustomerTagFilterText, EmailFilterText, PhoneNoFilterText;
        LinearLayout MoreFilterLayout;
        /// <summary>
        /// Plural names from the business settings. The category listener compares category names
        /// against them to find the service and staff categories. They stay null when there is no
        /// Title extra or no matching setting.
        /// </summary>
        string ServiceAlias;
        string StaffAlias;
        /// <summary>
        /// At most one of these flags is set, from the Title extra in InitializeComponents. They
        /// are passed to GetCategory and decide which pane shows by default after a load and after
        /// Clear.
        /// </summary>
        bool IsAppointment = false;
        bool IsSales = false;
        bool IsSms = false;
        bool IsAlert = false;
        bool IsCustomer = false;
        bool IsCredit = false;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout must be inflated before InitializeComponents, which looks up every view
            // with FindViewById.
            SetContentView(Resource.Layout.ReportsFilterScreen);
            InitializeComponents();
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            // The load only starts with a connection. Without one, the lists stay empty and only
            // the dialog appears.
            Boolean isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                // The overlay covers the screen until the final UI block of LoadData hides it.
                loadingLayout.Visibility = Android.Views.ViewStates.Visible;
                // Posting with a 100 ms delay lets OnCreate return and the first frame draw with
                // the overlay. The runnable then moves the load onto its own thread.
                new Handler().PostDelayed(new RunnableImplementation(this), 100);
            }
            else
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
            // The handlers are attached even when there is no connection. Vm exists from
            // InitializeComponents, so Apply and Close still work, and Clear does nothing until a
            // load has created the adapters.
            ClearButton.Click += (a, b) =>
            {
                FilterClearButtonClick();
            };
            ApplyFilterButton.Click += (a, b) =>
            {
                var intent = new Intent(this, typeof(ReportsActivity));
                // Sixteen criteria are checked, the same set as in SetFilter; the date option is
                // not among them. When none is set, an empty "listString" is returned, and this
                // screen skips restoring when it is opened again with that value.
                if (Vm.SelectedStaff.Count == 0 && String.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0 && String.IsNullOrEmpty(Vm.CustomerStatus) && String.IsNullOrEmpty(Vm.Recipient) && String.IsNullOrEmpty(Vm.Type) && String.IsNullOrEmpty(Vm.Username) && String.IsNullOrEmpty(Vm.DiscountCode) && String.IsNullOrEmpty(Vm.CustomInfo) && String.IsNullOrEmpty(Vm.Addon) && String.IsNullOrEmpty(Vm.CustomerTag) && String.IsNullOrEmpty(Vm.Email) && String.IsNullOrEmpty(Vm.Phone) && String.IsNullOrEmpty(Vm.CreditFor) && String.IsNullOrEmpty(Vm.CreditType))
                {
                    intent.PutExtra("listString", "");
                }
                else
                {
                    // Any set criterion sends the serialized Vm, which the background thread can
                    // restore from the same extra on the next open.
                    var ss = JsonConvertionHelper.SerializeObjectOfFilterVm(Vm);
                    intent.PutExtra("listString", ss);
                }
                // The result reaches the activity that started this one for a result. Close
                // finishes without SetResult, so the caller gets the platform's canceled result
                // instead.
                SetResult(Result.Ok, intent);
                Finish();
            };
            CloseButton.Click += (a, b) =>
            {
                Finish();
            };
            // Each field writes straight into Vm on every change and recolors the icons. Setting
            // Text from code, as Clear does, also fires these handlers.
            UsernameFilterText.AfterTextChanged += (a, b) =>
            {
                Vm.Username = UsernameFilterText.Text;
                SetFilter();
            };
            DiscountCouponFilterText.AfterTextChanged += (a, b) =>
            {
                Vm.DiscountCode = DiscountCouponFilterText.Text;
                SetFilter();
            };
            CustomInfoFilterText.AfterTextChanged += (a, b) =>
            {
                Vm.CustomInfo = CustomInfoFilterText.Text;
                SetFilter();
            };
            AddonFilterText.AfterTextChanged += (a, b) =>
            {
                Vm.Addon = AddonFilterText.Text;
                SetFilter();
            };
            CustomerTagFilterText.AfterTextChanged += (a, b) =>
            {
                Vm.CustomerTag = CustomerTagFilterText.Text;
                SetFilter();
            };
            EmailFilterText.AfterTextChanged += (a, b) =>
            {
                Vm.Email = EmailFilterText.Text;
                SetFilter();
            };
            PhoneNoFilterText.AfterTextChanged += (a, b) =>
            {
                Vm.Phone = PhoneNoFilterText.Text;
                SetFilter();
            };
        }

        /// <summary>
        /// Resets every selection flag in the option lists, every selected value in Vm and every
        /// text field. It then restores the default pane layout that LoadData shows after loading.
        /// </summary>
        void FilterClearButtonClick()
        {
            // CategoryListAdapter is set only once LoadData has run. Without it, the adapters used
            // below would still be null.
            if (CategoryListAdapter == null)
            {
                return;
            }
            // Select is lazy, so ToList is what forces the lambda to run on each item and clear
            // its IsSelected. Without it, nothing would be reset.
            Vm.AppointmentStatus.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.StaffList.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.ServiceList.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.ArrivalStatusList.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.FilterByDateOption.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.CustomerStatusOption.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.RecipientOption.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.SmsTypeOption.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.CreditForOption.Select(x => { x.IsSelected = false; return x; }).ToList();
            Vm.CreditTypeOption.Select(x => { x.IsSelected = false; return x; }).ToList();
            // Every pane is hidden first, so that only the default pane for the current report
            // kind is shown again below.
            ServiceListView.Visibility = ViewStates.Gone;
            StaffListView.Visibility = ViewStates.Gone;
            StatusListView.Visibility = ViewStates.Gone;
            ArrivalStatusListView.Visibility = ViewStates.Gone;
            FilterByListView.Visibility = ViewStates.Gone;
            SmsRecipientListView.Visibility = ViewStates.Gone;
            SmsTypeListView.Visibility = ViewStates.Gone;
            CustomerStatusListView.Visibility = ViewStates.Gone;
            MoreFilterLayout.Visibility = ViewStates.Gone;
            CreditStatusTypeListView.Visibility = ViewStates.Gone;
            CreditForListView.Visibility = ViewStates.Gone;

            // Same default as LoadData. For example, a "Sales" title sets IsSales, so the service
            // list reappears, matching the first category that is highlighted next.
            if (IsAppointment || IsSales)
            {
                ServiceListView.Visibility = ViewStates.Visible;
            }
            if (IsCustomer)
            {
                CustomerStatusListView.Visibility = ViewStates.Visible;
            }
            if (IsSms)
            {
                SmsRecipientListView.Visibility = ViewStates.Visible;
            }
            if (IsAlert)
            {
                MoreFilterLayout.Visibility = ViewStates.Visible;
            }
            if (IsCredit)
            {
                CreditForListView.Visibility = ViewStates.Visible;
            }
            // Reattaching the existing adapters makes each list view rebind and redraw its rows
            // with the cleared IsSelected flags.
            CategoryListAdapter.setSelectedIndex(0);
            StaffListView.Adapter = StaffListadapter;
            StatusListView.Adapter = StatusListadapter;
            ServiceListView.Adapter = ServiceListadapter;
            ArrivalStatusListView.Adapter = ArrivalStatusListadapter;
            FilterByListView.Adapter = FilterByListadapter;
            CustomerStatusListView.Adapter = CustomerStatusListadapter;
            SmsRecipientListView.Adapter = SmsRecipientListadapter;
            SmsTypeListView.Adapter = SmsTypeListadapter;
            CreditForListView.Adapter = CreditForListadapter;
            CreditStatusTypeListView.Adapter = CreditStatusListadapter;
            FilterImage.SetText(Resource.String.icon_text_filter);
            ClearButtonImage.SetText(Resource.String.icon_text_filter);
            FilterImage.SetTextColor(Color.White);
            ClearButtonImage.SetTextColor(Color.White);
            // An index of -1 leaves no row highlighted in these adapters.
            StatusListadapter.setSelectedIndex(-1);
            StaffListadapter.setSelectedIndex(-1);
            ServiceListadapter.setSelectedIndex(-1);
            CustomerStatusListadapter.setSelectedIndex(-1);
            SmsRecipientListadapter.setSelectedIndex(-1);
            SmsTypeListadapter.setSelectedIndex(-1);
            CreditForListadapter.setSelectedIndex(-1);
            CreditStatusListadapter.setSelectedIndex(-1);
            // New lists replace the old ones. Listeners read Vm.SelectedStaff and
            // Vm.SelectedService on each tap, not a stored list, so they pick up the new ones.
            Vm.SelectedStatus = null;
            Vm.SelectedStaff = new List<Staff>();
            Vm.SelectedArrivalStatus = 0;
            Vm.SelectedService = new List<Service>();
            Vm.CustomerStatus = string.Empty;
            Vm.Recipient = string.Empty;
            Vm.Type = string.Empty;
            Vm.Username = string.Empty;
            Vm.DiscountCode = string.Empty;
            Vm.CustomInfo = string.Empty;
            Vm.Addon = string.Empty;
            Vm.CustomerTag = string.Empty;
            Vm.Email = string.Empty;
            Vm.Phone = string.Empty;
            Vm.CreditFor = string.Empty;
            Vm.CreditType = string.Empty;
            // Each assignment fires that field's AfterTextChanged handler, which writes an empty
            // value back into Vm and calls SetFilter. After the last one the icons end up white.
            PhoneNoFilterText.Text = "";
            EmailFilterText.Text = "";
            CustomerTagFilterText.Text = "";
            AddonFilterText.Text = "";
            CustomInfoFilterText.Text = "";
            DiscountCouponFilterText.Text = "";
            UsernameFilterText.Text = "";
        }

        /// <summary>
        /// Runs on the thread started by RunnableImplementation, so the view-model calls happen off
        /// the UI thread. Every view change inside is sent through RunOnUiThread.
        /// </summary>
        void LoadData()
        {
            // The aliases and report-kind flags let the view model build the category list that
            // fits this report.
            Vm.GetCategory(false, ServiceAlias, StaffAlias, IsAppointment, IsSales, IsCustomer, IsAlert, IsSms, IsCredit);
            // Fills the option lists from the local SQLite database.
            Vm.GetAllSubCategory(SQLiteConnection.ConnectionString());
            // The adapter is built on this thread but attached to the list view only on the UI
            // thread.
            CategoryListAdapter = new CustomAdapterForFilterCategory(this, Resource.Layout.Filter_Category, Vm.FilterCategory);
            RunOnUiThread(() => { CategoryListView.Adapter = CategoryListAdapter; });
            // Each Fill method posts its own UI action. Posts from this thread run in the order
            // they are queued, so the block below runs only after all adapters have been assigned.
            FillStaff();
            FillStatus();
            FillService();
            FillArrivalStatus();
            FillFilterByDate();
            FillCustomerStatus();
            FillSmsRecipient();
            FillSmsType();
            FillCreditStatusType();
            FillCreditFor(); RunOnUiThread(() =>
            {
                // This check uses only staff, status, service and arrival status, not the sixteen
                // criteria SetFilter uses. A restored filter that holds only text criteria
                // therefore starts with white icons.
                if (Vm.SelectedStaff.Count == 0 && String.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0)
                {
                    FilterImage.SetTextColor(Color.White);
                    ClearButtonImage.SetTextColor(Color.White);
                }
                else
                {
                    FilterImage.SetTextColor(Color.ParseColor("#17a2c4"));
                    ClearButtonImage.SetTextColor(Color.ParseColor("#17a2c4"));
                }
                // Highlights the first category and the first date option. The pane shown comes
                // from the report-kind flags, not from the highlighted category.
                CategoryListAdapter.setSelectedIndex(0);
                FilterByListadapter.setSelectedIndex(0);
                if (IsAppointment || IsSales)
                {
                    ServiceListView.Visibility = ViewStates.Visible;
                }
                if (IsCustomer)
                {
                    CustomerStatusListView.Visibility = ViewStates.Visible;
                }
                if (IsSms)
                {
                    SmsRecipientListView.Visibility = ViewStates.Visible;
                }
                if (IsAlert)
                {
                    MoreFilterLayout.Visibility = ViewStates.Visible;
                }
                if (IsCredit)
                {
                    CreditForListView.Visibility = ViewStates.Visible;
                }
                // Listeners are built here, once the adapters exist. Each one keeps the adapter
                // instance and the Vm it is given, so later changes to either must go through
                // those same objects.
                CategoryListView.OnItemClickListener = new ItemClickListenerForCategory(this, CategoryListAdapter, Vm);
                StatusListView.OnItemClickListener = new ItemClickListenerForStatus(this, StatusListadapter, Vm, selectedStatusIndex);
                StaffListView.OnItemClickListener = new ItemClickListenerForStaff(this, StaffListadapter, Vm);
                ArrivalStatusListView.OnItemClickListener = new ItemClickListenerForArrivalStatus(this, ArrivalStatusListadapter, Vm, selectedStatusIndex);
                FilterByListView.OnItemClickListener = new ItemClickListenerForFilterByDate(this, FilterByListadapter, Vm);
                CustomerStatusListView.OnItemClickListener = new ItemClickListenerForCustomerStatus(this, CustomerStatusListadapter, Vm);
                SmsRecipientListView.OnItemClickListener = new ItemClickListenerForSmsRecipient(this, SmsRecipientListadapter, Vm);
                SmsTypeListView.OnItemClickListener = new ItemClickListenerForSmsType(this, SmsTypeListadapter, Vm);
                CreditForListView.OnItemClickListener = new ItemClickListenerForCreditFor(this, CreditForListadapter, Vm);
                CreditStatusTypeListView.OnItemClickListener = new ItemClickListenerForCreditStatus(this, CreditStatusListadapter, Vm);
                ServiceListView.OnItemClickListener = new ItemClickListenerForService(this, ServiceListadapter, Vm, selectedStatusIndex);
                // The overlay is hidden only when loading succeeds. If an exception is thrown, the
                // runnable shows a dialog instead.
                loadingLayout.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// Wraps the load start as a Java runnable so Handler.PostDelayed can run it on the main
        /// looper.
        /// </summary>
        class RunnableImplementation : Java.Lang.Object, Java.Lang.IRunnable
        {
            private ReportsFilterActivity _activity;
            public RunnableImplementation(ReportsFilterActivity activity)
            {
                _activity = activity;
            }
            public void Run()
            {
                // A separate .NET thread keeps deserialization and the view-model and database
                // work off the UI thread.
                new Thread(new ThreadStart(() =>
                {
                    // A filter passed in by the caller arrives as JSON in "listString". An empty
                    // or missing value means no prior filter. One applied here before carries its
                    // selection lists and becomes Vm, so the next Apply keeps its selections; a
                    // caller's empty filter has none and Vm stays as InitializeComponents made it.
                    var listString = _activity.Intent.GetStringExtra("listString");
                    if (!string.IsNullOrEmpty(listString))
                    {
                        // Deserialization sits outside the try block, so only failures inside
                        // LoadData reach the dialog below.
                        _activity.viewModelObject = JsonConvertionHelper.DeserializeObjectOfFilterVm(listString);
                        if (_activity.viewModelObject?.SelectedStaff != null) _activity.Vm = _activity.viewModelObject;
                    }
                    // Any exception from LoadData is turned into a message by
                    // ExceptionHandlerClass. The dialog is posted to the UI thread because it must
                    // be shown from there.
                    try
                    {
                        _activity.LoadData();
                    }
                    catch (Exception ex)
                    {
                        var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        _activity.RunOnUiThread(() =>
                        {
                            JsonConvertionHelper.ShowIntrenetConnectionDialog(_activity, exceptionMessage);
                        });
                    }
                })).Start();
            }
        }

        /// <summary>
        /// Switches the option panes when a category is tapped. The staff and service categories
        /// are matched by their alias names, the others by fixed category texts. A tapped category
        /// that matches none changes nothing, not even the highlight.
        /// </summary>
        private class ItemClickListenerForCategory : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            ReportsFilterActivity activity;
            private CustomAdapterForFilterCategory Adapter;

            public ItemClickListenerForCategory(ReportsFilterActivity activity, CustomAdapterForFilterCategory Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                // The tapped category item is marked selected before the branch, so the branch
                // below is always taken.
                var selectedItem = Adapter.getItem(position);
                selectedItem.IsSelected = true;
                if (selectedItem.IsSelected)
                {
                    // The alias is compared before the fixed names, so an alias equal to one of
                    // them would take this branch first.
                    if (selectedItem.Category == activity.StaffAlias)
                    {
                        // Each branch writes the visibility of all eleven panes. When a pane is
                        // added, it must be hidden in every branch and in Clear.
                        activity.StaffListView.Visibility = ViewStates.Visible;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Appointment Status")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Visible;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == activity.ServiceAlias)
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Visible;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Arrival Status")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Visible;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Customer Status")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Visible;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Recipient")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Visible;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Type")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Visible;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Credit For")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Visible;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        // Second visible pane for this category, next to the date options.
                        activity.CreditForListView.Visibility = ViewStates.Visible;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Status Type")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Visible;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Visible;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "Filter By")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Visible;
                        activity.MoreFilterLayout.Visibility = ViewStates.Gone;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                    else if (selectedItem.Category == "+ more filter")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.FilterByListView.Visibility = ViewStates.Gone;
                        activity.MoreFilterLayout.Visibility = ViewStates.Visible;
                        activity.SmsTypeListView.Visibility = ViewStates.Gone;
                        activity.SmsRecipientListView.Visibility = ViewStates.Gone;
                        activity.CustomerStatusListView.Visibility = ViewStates.Gone;
                        activity.CreditStatusTypeListView.Visibility = ViewStates.Gone;
                        activity.CreditForListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at most one staff member in Vm.SelectedStaff and toggles it. For example, with
        /// staff id 5 selected, tapping id 5 empties the list and clears the highlight, while
        /// tapping id 7 leaves a list holding only 7 and highlights that row.
        /// </summary>
        private class ItemClickListenerForStaff : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportStaffFilterList Adapter;
            ReportsFilterActivity activity;
            FilterViewModel Vm;

            public ItemClickListenerForStaff(ReportsFilterActivity activity, CustomAdapterForReportStaffFilterList Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                // Only the id is compared. Name and IsSelected are copied from the list item at
                // tap time.
                if (!Vm.SelectedStaff.Exists(x => x.Id == selectedItem.Id))
                {
                    Vm.SelectedStaff.Clear();
                    var staff = new Staff() { Id = selectedItem.Id, IsSelected = selectedItem.IsSelected, Name = selectedItem.Title };
                    Vm.SelectedStaff.Add(staff);
                    Adapter.setSelectedIndex(position);
                }
                else
                {
                    Vm.SelectedStaff.Clear();
                    Adapter.setSelectedIndex(-1);
                }
                // The icon color is updated before the adapter redraws its rows.
                activity.SetFilter();
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Keeps at most one service in Vm.SelectedService, with the same toggle as the staff
        /// listener. The service copy takes the item's Title as its Title.
        /// </summary>
        private class ItemClickListenerForService : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportServiceFilterList Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;

            public ItemClickListenerForService(ReportsFilterActivity activity, CustomAdapterForReportServiceFilterList Adapter, FilterViewModel Vm, int selectedStatusIndex)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                if (!Vm.SelectedService.Exists(x => x.Id == selectedItem.Id))
                {
                    Vm.SelectedService.Clear();
                    var service = new Service() { Id = selectedItem.Id, IsSelected = selectedItem.IsSelected, Title = selectedItem.Title };
                    Vm.SelectedService.Add(service);
                    Adapter.setSelectedIndex(position);
                }
                else
                {
                    Vm.SelectedService.Clear();
                    Adapter.setSelectedIndex(-1);
                }
                activity.SetFilter();
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Selects a single appointment status by title. The remembered position starts at the
        /// index given at construction (0 here). Trace: tap row 2 and the status becomes row 2's
        /// title and the remembered position 2; tap row 2 again and, since the item is now
        /// selected, the status becomes null and the item is deselected; a third tap selects it
        /// again.
        /// </summary>
        private class ItemClickListenerForStatus : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForAppointmentStatusFilter Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;
            int selectedStatusIndex;

            public ItemClickListenerForStatus(ReportsFilterActivity activity, CustomAdapterForAppointmentStatusFilter Adapter, FilterViewModel Vm, int selectedStatusIndex)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
                this.selectedStatusIndex = selectedStatusIndex;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                // Only a repeat tap on the remembered row can clear the status. A tap on any other
                // row always selects.
                if (selectedStatusIndex == position)
                {
                    if (!selectedItem.IsSelected)
                    {
                        selectedItem.IsSelected = true;
                        Vm.SelectedStatus = selectedItem.Title;
                    }
                    else
                    {
                        Vm.SelectedStatus = null;
                        selectedItem.IsSelected = false;
                    }
                    selectedStatusIndex = position;
                }
                else
                {
                    Vm.SelectedStatus = selectedItem.Title;
                    selectedStatusIndex = position;
                    selectedItem.IsSelected = true;
                }
                activity.SetFilter();
                // The highlight moves to the tapped row even when that tap cleared the status.
                Adapter.setSelectedIndex(position);
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Same toggle as the status listener, but it stores the item's Id in
        /// Vm.SelectedArrivalStatus. Zero means no arrival status, and the Apply and SetFilter
        /// checks treat it that way.
        /// </summary>
        private class ItemClickListenerForArrivalStatus : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForArrivalStatusFilter Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;
            int selectedStatusIndex;

            public ItemClickListenerForArrivalStatus(ReportsFilterActivity activity, CustomAdapterForArrivalStatusFilter Adapter, FilterViewModel Vm, int selectedStatusIndex)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
                this.selectedStatusIndex = selectedStatusIndex;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                if (selectedStatusIndex == position)
                {
                    if (!selectedItem.IsSelected)
                    {
                        selectedItem.IsSelected = true;
                        Vm.SelectedArrivalStatus = selectedItem.Id;
                    }
                    else
                    {
                        Vm.SelectedArrivalStatus = 0;
                        selectedItem.IsSelected = false;
                    }
                    selectedStatusIndex = position;
                }
                else
                {
                    Vm.SelectedArrivalStatus = selectedItem.Id;
                    selectedStatusIndex = position;
                    selectedItem.IsSelected = true;
                }
                activity.SetFilter();
                Adapter.setSelectedIndex(position);
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Moves the date-option highlight and recolors the icons. It does not write a date choice
        /// into Vm.
        /// </summary>
        private class ItemClickListenerForFilterByDate : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportDateOption Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;

            public ItemClickListenerForFilterByDate(ReportsFilterActivity activity, CustomAdapterForReportDateOption Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                // Only two highlight states exist. Position 0 maps to index 0, and any other
                // position, such as 3, maps to index 1.
                if (position == 0)
                {
                    Adapter.setSelectedIndex(0);
                }
                else
                {
                    Adapter.setSelectedIndex(1);
                }
                // Uses the same four-criterion check as the end of LoadData.
                if (Vm.SelectedStaff.Count == 0 && String.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0)
                {
                    activity.FilterImage.SetTextColor(Color.White);
                    activity.ClearButtonImage.SetTextColor(Color.White);
                }
                else
                {
                    activity.FilterImage.SetTextColor(Color.ParseColor("#17a2c4"));
                    activity.ClearButtonImage.SetTextColor(Color.ParseColor("#17a2c4"));
                }
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Toggles a single customer status by title, ignoring case. For example, if Vm holds "abc"
        /// and the tapped title is "ABC", the status is cleared and the highlight removed; any
        /// other title replaces it.
        /// </summary>
        private class ItemClickListenerForCustomerStatus : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportDateOption Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;

            public ItemClickListenerForCustomerStatus(ReportsFilterActivity activity, CustomAdapterForReportDateOption Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                if (!string.IsNullOrEmpty(Vm.CustomerStatus) && Vm.CustomerStatus.ToLower() == selectedItem.Title.ToLower())
                {
                    Vm.CustomerStatus = String.Empty;
                    Adapter.setSelectedIndex(-1);
                }
                else
                {
                    Vm.CustomerStatus = selectedItem.Title;
                    Adapter.setSelectedIndex(position);
                }
                activity.SetFilter();
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Same case-insensitive toggle, applied to Vm.Recipient for the recipient options.
        /// </summary>
        private class ItemClickListenerForSmsRecipient : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportDateOption Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;

            public ItemClickListenerForSmsRecipient(ReportsFilterActivity activity, CustomAdapterForReportDateOption Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                if (!string.IsNullOrEmpty(Vm.Recipient) && Vm.Recipient.ToLower() == selectedItem.Title.ToLower())
                {
                    Vm.Recipient = string.Empty;
                    Adapter.setSelectedIndex(-1);
                }
                else
                {
                    Vm.Recipient = selectedItem.Title;
                    Adapter.setSelectedIndex(position);
                }
                activity.SetFilter();
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Same case-insensitive toggle, applied to Vm.CreditFor.
        /// </summary>
        private class ItemClickListenerForCreditFor : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportDateOption Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;

            public ItemClickListenerForCreditFor(ReportsFilterActivity activity, CustomAdapterForReportDateOption Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                if (!string.IsNullOrEmpty(Vm.CreditFor) && Vm.CreditFor.ToLower() == selectedItem.Title.ToLower())
                {
                    Vm.CreditFor = string.Empty;
                    Adapter.setSelectedIndex(-1);
                }
                else
                {
                    Vm.CreditFor = selectedItem.Title;
                    Adapter.setSelectedIndex(position);
                }
                activity.SetFilter();
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Same case-insensitive toggle, applied to Vm.CreditType for the credit status types.
        /// </summary>
        private class ItemClickListenerForCreditStatus : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportDateOption Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;

            public ItemClickListenerForCreditStatus(ReportsFilterActivity activity, CustomAdapterForReportDateOption Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                if (!string.IsNullOrEmpty(Vm.CreditType) && Vm.CreditType.ToLower() == selectedItem.Title.ToLower())
                {
                    Vm.CreditType = string.Empty;
                    Adapter.setSelectedIndex(-1);
                }
                else
                {
                    Vm.CreditType = selectedItem.Title;
                    Adapter.setSelectedIndex(position);
                }
                activity.SetFilter();
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Same case-insensitive toggle, applied to Vm.Type for the message type options.
        /// </summary>
        private class ItemClickListenerForSmsType : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForReportDateOption Adapter;
            FilterViewModel Vm;
            ReportsFilterActivity activity;

            public ItemClickListenerForSmsType(ReportsFilterActivity activity, CustomAdapterForReportDateOption Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                if (!string.IsNullOrEmpty(Vm.Type) && Vm.Type.ToLower() == selectedItem.Title.ToLower())
                {
                    Vm.Type = string.Empty;
                    Adapter.setSelectedIndex(-1);
                }
                else
                {
                    Vm.Type = selectedItem.Title;
                    Adapter.setSelectedIndex(position);
                }
                activity.SetFilter();
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Each Fill method builds its adapter on the UI thread from a Vm list and attaches it.
        /// When the list is null, no adapter is built and the field keeps its previous value, which
        /// is null on the first load.
        /// </summary>
        void FillStatus()
        {
            if (Vm.AppointmentStatus != null)
            {
                RunOnUiThread(() =>
                {
                    // The adapter wraps Vm.AppointmentStatus itself, so the IsSelected changes
                    // made by the status listener and Clear show up when the list redraws.
                    StatusListadapter = new CustomAdapterForAppointmentStatusFilter(this, Resource.Layout.ReportsFilterListItem, Vm.AppointmentStatus);
                    StatusListView.Adapter = StatusListadapter;
                });
            }
        }

        void FillStaff()
        {
            if (Vm.StaffList != null) 
            {
                RunOnUiThread(() =>
                {
                    // Staff rows come from Vm.StaffList, which starts empty in
                    // InitializeComponents and is filled by the view-model calls in LoadData.
                    StaffListadapter = new CustomAdapterForReportStaffFilterList(this, Vm.StaffList);
                    StaffListView.Adapter = StaffListadapter;
                });

            }
        }

        void FillArrivalStatus()
        {
            if (Vm.ArrivalStatusList != null)
            {
                RunOnUiThread(() =>
                {
                    ArrivalStatusListadapter = new CustomAdapterForArrivalStatusFilter(this, Vm.ArrivalStatusList);
                    ArrivalStatusListView.Adapter = ArrivalStatusListadapter;
                });
            }
        }

        void FillFilterByDate()
        {
            if (Vm.FilterByDateOption != null)
            {
                RunOnUiThread(() =>
                {
                    // The date options, customer status, message type, recipient and both credit
                    // lists share CustomAdapterForReportDateOption and differ only in the Vm list
                    // they wrap.
                    FilterByListadapter = new CustomAdapterForReportDateOption(this, Vm.FilterByDateOption);
                    FilterByListView.Adapter = FilterByListadapter;
                });
            }
        }

        void FillCustomerStatus()
        {
            if (Vm.CustomerStatusOption != null)
            {
                RunOnUiThread(() =>
                {
                    CustomerStatusListadapter = new CustomAdapterForReportDateOption(this, Vm.CustomerStatusOption);
                    CustomerStatusListView.Adapter = CustomerStatusListadapter;
                });
            }
        }

        void FillSmsType()
        {
            if (Vm.SmsTypeOption != null)
            {
                RunOnUiThread(() =>
                {
                    SmsTypeListadapter = new CustomAdapterForReportDateOption(this, Vm.SmsTypeOption);
                    SmsTypeListView.Adapter = SmsTypeListadapter;
                });
            }
        }

        void FillSmsRecipient()
        {
            if (Vm.RecipientOption != null)
            {
                RunOnUiThread(() =>
                {
                    SmsRecipientListadapter = new CustomAdapterForReportDateOption(this, Vm.RecipientOption);
                    SmsRecipientListView.Adapter = SmsRecipientListadapter;
                });
            }
        }

        void FillCreditStatusType()
        {
            if (Vm.CreditTypeOption != null)
            {
                RunOnUiThread(() =>
                {
                    CreditStatusListadapter = new CustomAdapterForReportDateOption(this, Vm.CreditTypeOption);
                    CreditStatusTypeListView.Adapter = CreditStatusListadapter;
                });
            }
        }

        void FillCreditFor()
        {
            if (Vm.CreditForOption != null)
            {
                RunOnUiThread(() =>
                {
                    CreditForListadapter = new CustomAdapterForReportDateOption(this, Vm.CreditForOption);
                    CreditForListView.Adapter = CreditForListadapter;
                });
            }
        }

        void FillService()
        {
            if (Vm.ServiceList != null)
            {
                RunOnUiThread(() =>
                {
                    // The service adapter wraps Vm.ServiceList. Its highlight is what the service
                    // listener and Clear set.
                    ServiceListadapter = new CustomAdapterForReportServiceFilterList(this, Vm.ServiceList);
                    ServiceListView.Adapter = ServiceListadapter;
                });

            }
        }

        /// <summary>
        /// Colors the icons cyan when any of the sixteen criteria is set and white when none is.
        /// For example, a single letter typed into the email field turns them cyan, and deleting it
        /// turns them white again.
        /// </summary>
        void SetFilter()
        {
            if (Vm.SelectedStaff.Count == 0 && String.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0 && String.IsNullOrEmpty(Vm.CustomerStatus) && String.IsNullOrEmpty(Vm.Recipient) && String.IsNullOrEmpty(Vm.Type) && String.IsNullOrEmpty(Vm.Username) && String.IsNullOrEmpty(Vm.DiscountCode) && String.IsNullOrEmpty(Vm.CustomInfo) && String.IsNullOrEmpty(Vm.Addon) && String.IsNullOrEmpty(Vm.CustomerTag) && String.IsNullOrEmpty(Vm.Email) && String.IsNullOrEmpty(Vm.Phone) && String.IsNullOrEmpty(Vm.CreditFor) && String.IsNullOrEmpty(Vm.CreditType))
            {
                FilterImage.SetTextColor(Color.White);
                ClearButtonImage.SetTextColor(Color.White);
            }
            else
            {
                FilterImage.SetTextColor(Color.ParseColor("#17a2c4"));
                ClearButtonImage.SetTextColor(Color.ParseColor("#17a2c4"));
            }
        }

        /// <summary>
        /// Must run after SetContentView. It creates a fresh Vm whose selection lists are empty
        /// rather than null, so the Count checks in Apply, SetFilter and the listeners work before
        /// any load. It also looks up all views and applies the Title extra.
        /// </summary>
        private void InitializeComponents()
        {
            //Orientation
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Clearing the translucent flag and allowing the window to draw the system bar
            // background lets the status bar color set below take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Vm = new FilterViewModel();
            Vm.SelectedStatus = null;
            Vm.SelectedStaff = new List<Staff>();
            Vm.FilterCategory = new List<Core.FilterCategory>();
            Vm.StaffList = new List<FilterListItem>();
            Vm.AppointmentStatus = new List<FilterListItem>();
            Vm.ReminderOption = new List<FilterListItem>();
            Vm.SelectedArrivalStatus = 0;
            Vm.SelectedService = new List<Service>();
            Vm.ServiceList = new List<FilterListItem>();
            Vm.ArrivalStatusList = new List<FilterListItem>();
            TextView textview = FindViewById<TextView>(Resource.Id.strFilterMessage);
            StatusListView = FindViewById<ListView>(Resource.Id.StatusListView);
            StaffListView = FindViewById<ListView>(Resource.Id.StaffListView);
            ServiceListView = FindViewById<ListView>(Resource.Id.ServiceListView);
            ArrivalStatusListView = FindViewById<ListView>(Resource.Id.ArrivalStatusListView);
            CategoryListView = FindViewById<ListView>(Resource.Id.CategoryListView);
            FilterByListView = FindViewById<ListView>(Resource.Id.DateOptionListView);
            CustomerStatusListView = FindViewById<ListView>(Resource.Id.CustomerStatusListView);
            SmsRecipientListView = FindViewById<ListView>(Resource.Id.SmsRecipientListView);
            SmsTypeListView = FindViewById<ListView>(Resource.Id.SmsTypeListView);
            CreditForListView = FindViewById<ListView>(Resource.Id.CreditForListView);
            CreditStatusTypeListView = FindViewById<ListView>(Resource.Id.CreditStatusTypeListView);
            CategoryListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            StaffListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            ServiceListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            ArrivalStatusListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            StatusListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            FilterByListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            CustomerStatusListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            SmsRecipientListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            SmsTypeListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            CreditForListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            CreditStatusTypeListView.SetSelector(Resource.Drawable.filter_item_background_selector);
            // Status rows use single choice, in line with the one-status rule in its listener.
            StatusListView.ChoiceMode = ChoiceMode.Single;
            FilterImage = FindViewById<Button>(Resource.Id.FilterImage);
            ClearButtonImage = FindViewById<Button>(Resource.Id.ClearButtonImage);
            // The icon font turns the icon_text_filter string into the filter glyph.
            FilterImage.Typeface = icomoon;
            ClearButtonImage.Typeface = icomoon;
            FilterImage.SetText(Resource.String.icon_text_filter);
            ClearButtonImage.SetText(Resource.String.icon_text_filter);
            FilterImage.SetTextColor(Color.White);
            ClearButtonImage.SetTextColor(Color.White);
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            ClearButton = FindViewById<Button>(Resource.Id.ClearButton);

            StaffButton = FindViewById<Button>(Resource.Id.StaffButton);
            StatusButton = FindViewById<Button>(Resource.Id.StatusButton);
            ApplyFilterButton = FindViewById<Button>(Resource.Id.ApplyFilterButton);
            CloseButton = FindViewById<Button>(Resource.Id.CloseButton);

            // Each call loads its typeface from the application's assets.
            CloseButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
            ApplyFilterButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
            ClearButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
            textview.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");

            MoreFilterLayout = FindViewById<LinearLayout>(Resource.Id.MoreFilterLayout);
            UsernameFilterText = FindViewById<EditText>(Resource.Id.UsernameFilterText);
            DiscountCouponFilterText = FindViewById<EditText>(Resource.Id.DiscountCouponFilterText);
            CustomInfoFilterText = FindViewById<EditText>(Resource.Id.CustomInfoFilterText);
            AddonFilterText = FindViewById<EditText>(Resource.Id.AddonFilterText);
            CustomerTagFilterText = FindViewById<EditText>(Resource.Id.CustomerTagFilterText);
            EmailFilterText = FindViewById<EditText>(Resource.Id.EmailFilterText);
            PhoneNoFilterText = FindViewById<EditText>(Resource.Id.PhoneNoFilterText);

            // Shows the app-wide user bitmap only when one exists. Otherwise the layout's own
            // image stays.
            var userImageView = FindViewById<ImageView>(Resource.Id.circular_theam);
            if (MainApp.ImageBitmap != null)
            {
                userImageView.SetImageBitmap(MainApp.ImageBitmap);
            }

            // The status bar color and button background are applied only when MainApp reports
            // Lollipop.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(MainApp.StatusBarColor);
                CloseButton.SetBackgroundResource(Resource.Drawable.icon_button_background);
            }
            // A missing or empty title leaves all report flags false, all text fields visible and
            // both aliases null.
            var title = Intent.GetStringExtra("Title");
            if (!string.IsNullOrEmpty(title))
            {
                // Each branch hides the text fields the report kind does not use and sets its
                // flag. A title that matches no branch keeps all fields visible with no flag set.
                if (title == "Appointment")
                {
                    CustomerTagFilterText.Visibility = ViewStates.Gone;
                    EmailFilterText.Visibility = ViewStates.Gone;
                    PhoneNoFilterText.Visibility = ViewStates.Gone;
                    IsAppointment = true;
                }
                if (title == "Sales")
                {
                    // Sales reuses the username field, only with a different hint text.
                    UsernameFilterText.Hint = "Client Username";
                    CustomInfoFilterText.Visibility = ViewStates.Gone;
                    AddonFilterText.Visibility = ViewStates.Gone;
                    CustomerTagFilterText.Visibility = ViewStates.Gone;
                    EmailFilterText.Visibility = ViewStates.Gone;
                    PhoneNoFilterText.Visibility = ViewStates.Gone;
                    IsSales = true;
                }
                if (title == "Alert")
                {
                    UsernameFilterText.Visibility = ViewStates.Gone;
                    DiscountCouponFilterText.Visibility = ViewStates.Gone;
                    CustomInfoFilterText.Visibility = ViewStates.Gone;
                    AddonFilterText.Visibility = ViewStates.Gone;
                    CustomerTagFilterText.Visibility = ViewStates.Gone;
                    IsAlert = true;
                }
                if (title == "Credit")
                {
                    UsernameFilterText.Visibility = ViewStates.Gone;
                    DiscountCouponFilterText.Visibility = ViewStates.Gone;
                    CustomInfoFilterText.Visibility = ViewStates.Gone;
                    AddonFilterText.Visibility = ViewStates.Gone;
                    CustomerTagFilterText.Visibility = ViewStates.Gone;
                    EmailFilterText.Visibility = ViewStates.Gone;
                    PhoneNoFilterText.Visibility = ViewStates.Gone;
                    IsCredit = true;
                }
                if (title == "Customer")
                {
                    UsernameFilterText.Visibility = ViewStates.Gone;
                    DiscountCouponFilterText.Visibility = ViewStates.Gone;
                    CustomInfoFilterText.Visibility = ViewStates.Gone;
                    AddonFilterText.Visibility = ViewStates.Gone;
                    EmailFilterText.Visibility = ViewStates.Gone;
                    PhoneNoFilterText.Visibility = ViewStates.Gone;
                    IsCustomer = true;
                }
                if (title == "Sms")
                {
                    UsernameFilterText.Visibility = ViewStates.Gone;
                    DiscountCouponFilterText.Visibility = ViewStates.Gone;
                    CustomInfoFilterText.Visibility = ViewStates.Gone;
                    AddonFilterText.Visibility = ViewStates.Gone;
                    CustomerTagFilterText.Visibility = ViewStates.Gone;
                    EmailFilterText.Visibility = ViewStates.Gone;
                    IsSms = true;
                }
                // The plural aliases must match the category names from GetCategory for the staff
                // and service branches of the category listener to fire. Without settings they
                // stay null.
                if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.StaffAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
                {
                    StaffAlias = MainApp.BusinessSetting.StaffAlias.plural;
                }
                if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
                {
                    ServiceAlias = MainApp.BusinessSetting.ServiceAlias.plural;
                }
            }
        }
    }
}
