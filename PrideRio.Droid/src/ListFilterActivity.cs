/*
 * Lets the user choose appointment filters (services, staff, appointment status, reminder, arrival
 * status) and returns the choices to the calling screen as JSON. OnCreate sets up the views and an
 * empty FilterViewModel, then, if online, posts RunnableImplementation, which reads the caller's
 * "listString" extra into viewModelObject on a worker thread and calls LoadData. LoadData builds
 * the category list, merges each incoming list and selection into Vm through the Fill methods, and
 * then, on the UI thread, attaches one click listener per list; every listener holds the same Vm
 * and edits its selections directly. Apply serializes Vm back into "listString" with Result.Ok,
 * Clear resets every selection in place, and Close finishes without sending filter data. After
 * each click, the filter and clear icons turn white when nothing is selected and the highlight
 * colour otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System.Threading;
using Newtonsoft.Json;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    /// <summary>
    /// Full-screen activity with no title bar; it is meant to be started for a result so that Apply
    /// and Close can pass data back through SetResult.
    /// </summary>
    [Activity(Label = "ListFilterActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ListFilterActivity : Activity
    {
        /// <summary>
        /// Icon font used only for the OK button of the connectivity dialog; it is loaded from the
        /// application's assets each time an instance is created.
        /// </summary>
        Android.Graphics.Typeface font = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

        /// <summary>
        /// Icon font for the filter and clear image buttons, which show the icon_Filter glyph and
        /// change colour to show whether a filter is active.
        /// </summary>
        Android.Graphics.Typeface icomoon = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        /// <summary>
        /// Working view model that the listeners edit and Apply serializes; InitializeComponents
        /// gives it empty lists so that Count checks work before data arrives.
        /// </summary>
        private FilterViewModel Vm;
        /// <summary>
        /// Incoming filter state deserialized from the "listString" extra; the Fill methods read it
        /// and copy its lists and selections into Vm.
        /// </summary>
        private FilterViewModel viewModelObject;
        /// <summary>
        /// The list adapters are built in the Fill methods and LoadData, and are also reassigned to
        /// their list views by Clear to redraw them.
        /// </summary>
        CustomAdapterForAppointmentStatusFilter StatusListadapter;
        CustomAdapterForStaffFilterList StaffListadapter;
        CustomAdapterForReportServiceFilterList ServiceListadapter;
        CustomAdapterForArrivalStatusFilter ArrivalStatusListadapter;
        CustomAdapterForFilterCategory CategoryListAdapter;
        CustomAdapterForReminderOption ReminderOptionAdapter;
        private Button ClearButton;
        private Button StaffButton;
        private Button StatusButton;
        private Button ApplyFilterButton;
        private Button CloseButton;
        private Button FilterImage;
        private Button ClearButtonImage;
        private ListView StatusListView;
        private ListView StaffListView;
        private ListView CategoryListView;
        private ListView ReminderListView;
        private ListView ServiceListView;
        private ListView ArrivalStatusListView;
        /// <summary>
        /// Overlay that stays visible from the start of loading until the last UI block of LoadData
        /// hides it.
        /// </summary>
        private RelativeLayout loadingLayout;
        /// <summary>
        /// Written by FillStatus and FillReminderOption when a stored selection matches an item,
        /// then passed by value to four listeners in LoadData; later clicks change only each
        /// listener's own copy.
        /// </summary>
        private int selectedStatusIndex;
        /// <summary>
        /// Index of the arrival-status item whose Id matched the stored selection in
        /// FillArrivalStatus.
        /// </summary>
        private int selectedArrivalStatusIndex;
        /// <summary>
        /// Plural alias from the business settings; it is matched against category names to find
        /// the service category and used in the "select a … first" alert. It stays null when no
        /// alias is configured.
        /// </summary>
        private string ServiceAlias;
        private string StaffAlias;
        /// <summary>
        /// Read from the "QuickView" intent extra; it turns the staff and service lists into
        /// single-choice lists and makes Apply require a service.
        /// </summary>
        private bool IsQuickView;

        /// <summary>
        /// The order of steps matters: views and Vm must exist before loading starts or the buttons
        /// are wired, because the handlers and the posted loader use them.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Sets the process-wide default handler for uncaught Java exceptions; each new
            // instance of this activity replaces it.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new AppExceptionHandler();
            SetContentView(Resource.Layout.ListFilter);
            InitializeComponents();


            // Loading starts only when a connection is present; otherwise the dialog's OK button
            // retries and starts the same loader once a connection is found.
            InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
            // get Internet status
            Boolean isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                this.loadingLayout.Visibility = ViewStates.Visible;
                // Posted on the UI thread's looper with a 100 ms delay, so OnCreate returns and
                // the loading overlay can draw before RunnableImplementation starts its worker
                // thread.
                new Handler().PostDelayed(new RunnableImplementation(this), 100);
            }
            else
            {
                // isLoad is true, so a successful retry from this dialog posts the loader just as
                // the online path does.
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.", true);
            }

            // Clears every selection without reloading. The same item objects stay in the
            // adapters; they are only unflagged, and the adapters are rebound so the rows redraw.
            ClearButton.Click += (a, b) =>
            {

                // These are set to null first and replaced by empty lists at the end of the
                // handler, so when it finishes, Count on SelectedStaff and SelectedService is 0,
                // not a null dereference.
                Vm.SelectedStatus = null;
                Vm.SelectedStaff = null;
                Vm.SelectedService = null;
                Vm.SelectedArrivalStatus = 0;
                // Select is lazy, so ToList is what actually runs the lambda that sets IsSelected
                // to false on every item; without it nothing would be unflagged.
                Vm.AppointmentStatus.Select(x => { x.IsSelected = false; return x; }).ToList();
                Vm.StaffList.Select(x => { x.IsSelected = false; return x; }).ToList();
                Vm.ServiceList.Select(x => { x.IsSelected = false; return x; }).ToList();
                Vm.ArrivalStatusList.Select(x => { x.IsSelected = false; return x; }).ToList();
                Vm.ReminderOption.Select(x => { x.IsSelected = false; return x; }).ToList();
                Vm.SelectedReminder = null;
                // Returns to the same layout LoadData sets up: category 0 highlighted and only the
                // service list visible.
                ServiceListView.Visibility = ViewStates.Visible;
                StaffListView.Visibility = ViewStates.Gone;
                ReminderListView.Visibility = ViewStates.Gone;
                StatusListView.Visibility = ViewStates.Gone;
                ArrivalStatusListView.Visibility = ViewStates.Gone;
                CategoryListAdapter.setSelectedIndex(0);
                // Setting each adapter again makes its list view rebuild its rows from the
                // now-unflagged items.
                StaffListView.Adapter = StaffListadapter;
                StatusListView.Adapter = StatusListadapter;
                ReminderListView.Adapter = ReminderOptionAdapter;
                ServiceListView.Adapter = ServiceListadapter;
                ArrivalStatusListView.Adapter = ArrivalStatusListadapter;
                FilterImage.SetText(Resource.String.icon_Filter);
                ClearButtonImage.SetText(Resource.String.icon_Filter);
                FilterImage.SetTextColor(Android.Graphics.Color.White);
                ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
                // -1 removes the status adapter's highlight, because no status index is selected
                // after clearing.
                StatusListadapter.setSelectedIndex(-1);
                Vm.SelectedStatus = null;
                // Fresh empty lists, which the listeners read through Vm on every click, so they
                // see these new lists.
                Vm.SelectedStaff = new List<Core.Data.Models.Staff>();
                Vm.SelectedArrivalStatus = 0;
                Vm.SelectedService = new List<Core.Data.Models.Service>();
            };


            // Returns the current Vm to the caller. In quick view, at least one service must be
            // chosen; otherwise an alert is shown and the activity stays open.
            ApplyFilterButton.Click += (a, b) =>
            {
                if (IsQuickView)
                {

                    // SelectedService is non-null here because InitializeComponents, FillService
                    // (only when the incoming value is non-null) and Clear always leave a list in
                    // place.
                    if (Vm.SelectedService.Count == 0)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select a " + this.ServiceAlias + " first");
                        return;
                    }
                }

                // Records the status index found while loading the lists; clicks made in the
                // status list update the listener's copy, not this field.
                StatusListadapter.lastSelectedIndex = selectedStatusIndex;
                Intent returnIntent = new Intent(this, typeof(HomeActivity));
                // The whole view model, including the lists and selections, goes back under the
                // same "listString" key that RunnableImplementation reads on the next open.
                string filterObject = JsonConvertionHelper.SerializeObjectOfFilterVm(Vm);
                returnIntent.PutExtra("listString", filterObject);
                SetResult(Result.Ok, returnIntent);
                Finish();
            };

            // Close sends no filter JSON. Outside quick view it sets no result, so the caller
            // receives Android's default cancelled result.
            CloseButton.Click += (a, b) =>
            {
                if (IsQuickView)
                {
                    Intent returnIntent = new Intent(this, typeof(CalendarViewActivity));
                    // "Selected Service" is set to 0 only when no service is selected; when one or
                    // more are selected, the extra is left out.
                    if (Vm.SelectedService == null)
                        returnIntent.PutExtra("Selected Service", 0);
                    else if (Vm.SelectedService.Count == 0)
                        returnIntent.PutExtra("Selected Service", 0);
                    returnIntent.PutExtra("QuickView", IsQuickView);
                    // In quick view, the result is Canceled but still carries the QuickView flag,
                    // so the caller can tell which mode was closed.
                    SetResult(Result.Canceled, returnIntent);
                }
                Finish();
            };



        }

        /// <summary>
        /// Sets up the window, the empty view model, the view references, the fonts and the
        /// aliases. It must run before the loader, because LoadData and the Fill methods use every
        /// field set here.
        /// </summary>
        void InitializeComponents()
        {
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // All lists start empty rather than null, and SelectedArrivalStatus starts at 0, which
            // the rest of the code treats as "no arrival status selected".
            Vm = new FilterViewModel();
            Vm.SelectedStatus = null;

            Vm.SelectedStaff = new List<Core.Data.Models.Staff>();
            Vm.FilterCategory = new List<Core.FilterCategory>();
            Vm.StaffList = new List<Core.Data.Models.FilterListItem>();
            Vm.AppointmentStatus = new List<Core.Data.Models.FilterListItem>();
            Vm.ReminderOption = new List<Core.Data.Models.FilterListItem>();
            Vm.SelectedArrivalStatus = 0;
            Vm.SelectedService = new List<Core.Data.Models.Service>();
            Vm.ServiceList = new List<Core.Data.Models.FilterListItem>();
            Vm.ArrivalStatusList = new List<Core.Data.Models.FilterListItem>();



            TextView HeaderText = FindViewById<TextView>(Resource.Id.cutomtitle);
            StatusListView = FindViewById<ListView>(Resource.Id.listView_FilterStatus);
            StaffListView = FindViewById<ListView>(Resource.Id.listView_filterStaff);
            ServiceListView = FindViewById<ListView>(Resource.Id.listView_filterService);
            ArrivalStatusListView = FindViewById<ListView>(Resource.Id.listView_filterArrivalStatus);
            ReminderListView = FindViewById<ListView>(Resource.Id.listView_FilterReminder);
            CategoryListView = FindViewById<ListView>(Resource.Id.listView_filterMenu);
            // Every list uses the same pressed-state selector drawable.
            CategoryListView.SetSelector(Resource.Drawable.list_item_focused_state);
            StaffListView.SetSelector(Resource.Drawable.list_item_focused_state);
            ServiceListView.SetSelector(Resource.Drawable.list_item_focused_state);
            ArrivalStatusListView.SetSelector(Resource.Drawable.list_item_focused_state);
            StatusListView.SetSelector(Resource.Drawable.list_item_focused_state);
            ReminderListView.SetSelector(Resource.Drawable.list_item_focused_state);
            // Status and reminder allow one choice each. Staff and service use their own toggle
            // logic in the listeners instead.
            StatusListView.ChoiceMode = ChoiceMode.Single;
            ReminderListView.ChoiceMode = ChoiceMode.Single;
            FilterImage = FindViewById<Button>(Resource.Id.filter_button);
            ClearButtonImage = FindViewById<Button>(Resource.Id.clear_button);
            // Both icon buttons use the icomoon glyph and start white, meaning no filter is active
            // yet; LoadData recolours them once the incoming selections are known.
            FilterImage.Typeface = icomoon;
            ClearButtonImage.Typeface = icomoon;
            FilterImage.SetText(Resource.String.icon_Filter);
            ClearButtonImage.SetText(Resource.String.icon_Filter);
            FilterImage.SetTextColor(Android.Graphics.Color.White);
            ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
            // popupActionBar is used as the loading overlay.
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.popupActionBar);
            ClearButton = FindViewById<Button>(Resource.Id.unpunchbutton);
            StaffButton = FindViewById<Button>(Resource.Id.filterPopButtonStaff);
            StatusButton = FindViewById<Button>(Resource.Id.filterPopButtonStatus);
            ApplyFilterButton = FindViewById<Button>(Resource.Id.punchPopButton);
            CloseButton = FindViewById<Button>(Resource.Id.okBtn);
            // Each assignment loads a new typeface from assets; Roboto-Light is created three
            // separate times.
            CloseButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
            ApplyFilterButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
            ClearButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf"); ;
            HeaderText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");

            ImageView BusinessImage = FindViewById<ImageView>(Resource.Id.BusinessImage);
            // The business image is shown only if MainApp has already loaded a bitmap; otherwise
            // the layout's default image stays.
            if (MainApp.ImageBitmap != null)
            {
                BusinessImage.SetImageBitmap(MainApp.ImageBitmap);
            }
            // Status bar colouring and the rounded close button are applied only when MainApp
            // reports Lollipop.
            if (MainApp.IsLollipop)
            {
                this.Window.SetStatusBarColor(MainApp.StatusBarColor);
                CloseButton.SetBackgroundResource(Resource.Drawable.roundedbluecornerButton);
            }

            // Each alias is copied only when its plural form is non-empty, so a missing setting
            // leaves the field null instead of empty.
            if (MainApp.BusinessSetting != null)
            {
                if (MainApp.BusinessSetting.StaffAlias != null && !String.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
                {
                    this.StaffAlias = MainApp.BusinessSetting.StaffAlias.plural;
                }

                if (MainApp.BusinessSetting.ServiceAlias != null && !String.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
                {
                    this.ServiceAlias = MainApp.BusinessSetting.ServiceAlias.plural;
                }
            }

            // Defaults to false when the extra is absent, which gives multi-select staff and
            // service lists and no required service on Apply.
            IsQuickView = Intent.GetBooleanExtra("QuickView", false);
        }

        /// <summary>
        /// Runs on the loader's worker thread. It requires viewModelObject to be set, so the caller
        /// must have passed "listString". When an incoming status list exists, it replaces Vm's
        /// list and its selected title is matched to an index; otherwise Vm's current list is bound
        /// as it is.
        /// </summary>
        public void FillStatus()
        {

            // The selected status is copied only when non-null, so Vm keeps its null default when
            // nothing was selected before.
            if (viewModelObject.AppointmentStatus != null)
            {
                if (viewModelObject.SelectedStatus != null)
                {
                    Vm.SelectedStatus = viewModelObject.SelectedStatus;
                }
                Vm.AppointmentStatus = viewModelObject.AppointmentStatus;
                // The adapter is built on the worker thread but bound on the UI thread; the posted
                // block runs before LoadData's final UI block, which depends on StatusListadapter.
                StatusListadapter = new CustomAdapterForAppointmentStatusFilter(this, Resource.Layout.FilterStatusArray, Vm.AppointmentStatus);
                this.RunOnUiThread(() =>
                {
                    foreach (Core.Data.Models.FilterListItem item in Vm.AppointmentStatus)
                    {
                        // Matches by Title. For example, if SelectedStatus is "Confirmed" and that
                        // title sits at index 2, the adapter highlights row 2 and
                        // selectedStatusIndex becomes 2. If several items share the title, the
                        // last one wins.
                        if (item.Title == Vm.SelectedStatus)
                        {
                            StatusListadapter.setSelectedIndex(Vm.AppointmentStatus.IndexOf(item));
                            selectedStatusIndex = Vm.AppointmentStatus.IndexOf(item);
                        }
                    }
                    StatusListView.Adapter = StatusListadapter;
                });
            }
            else
            {
                if (Vm.AppointmentStatus != null)
                {
                    // The fallback builds the adapter inside the UI block, so StatusListadapter is
                    // assigned only when that block runs.
                    Vm.AppointmentStatus = Vm.AppointmentStatus;
                    this.RunOnUiThread(() =>
                    {
                        StatusListadapter = new CustomAdapterForAppointmentStatusFilter(this, Resource.Layout.FilterStatusArray, Vm.AppointmentStatus);
                        StatusListView.Adapter = StatusListadapter;
                    });
                }

            }

        }

        /// <summary>
        /// Same merge as FillStatus, applied to the reminder list, with the selection matched by
        /// Title.
        /// </summary>
        public void FillReminderOption()
        {
            if (viewModelObject.ReminderOption != null)
            {
                if (viewModelObject.SelectedReminder != null)
                {
                    Vm.SelectedReminder = viewModelObject.SelectedReminder;
                }
                Vm.ReminderOption = viewModelObject.ReminderOption;
                // The reminder adapter takes no layout id, unlike the status adapter.
                ReminderOptionAdapter = new CustomAdapterForReminderOption(this, Vm.ReminderOption);
                this.RunOnUiThread(() =>
                {
                    foreach (Core.Data.Models.FilterListItem item in Vm.ReminderOption)
                    {
                        if (item.Title == Vm.SelectedReminder)
                        {
                            // A match is reported through the two-argument setSelectedIndex. Its
                            // index is stored in selectedStatusIndex, the same field FillStatus
                            // writes, so a reminder match runs later on the UI queue and replaces
                            // a status match.
                            ReminderOptionAdapter.setSelectedIndex(Vm.ReminderOption.IndexOf(item), true);
                            selectedStatusIndex = Vm.ReminderOption.IndexOf(item);
                        }
                    }

                    ReminderListView.Adapter = ReminderOptionAdapter;
                });
            }
            else
            {
                // Without incoming reminder options, the adapter is built from Vm's current list
                // on the UI thread.
                if (Vm.ReminderOption != null)
                {
                    this.RunOnUiThread(() =>
                    {

                        ReminderOptionAdapter = new CustomAdapterForReminderOption(this, Vm.ReminderOption);
                        ReminderListView.Adapter = ReminderOptionAdapter;
                    });
                }
            }
        }

        /// <summary>
        /// Copies the incoming staff list and selection into Vm and binds the list. Unlike status
        /// and reminder, no index is matched here; the adapter receives the items with whatever
        /// IsSelected flags they carry.
        /// </summary>
        public void FillStaff()
        {

            if (viewModelObject.StaffList != null)
            {
                if (viewModelObject.SelectedStaff != null)
                {
                    Vm.SelectedStaff = viewModelObject.SelectedStaff;
                }
                // The staff listener later changes these same item objects and Vm.SelectedStaff,
                // so the list that Apply serializes shows the clicks.
                Vm.StaffList = viewModelObject.StaffList;
                StaffListadapter = new CustomAdapterForStaffFilterList(this, Vm.StaffList);
                this.RunOnUiThread(() =>
                {
                    StaffListView.Adapter = StaffListadapter;
                });
            }
            else
            {
                // Fallback when the caller sent no staff list: bind Vm's own list, which starts
                // empty after InitializeComponents unless GetAllSubCategory filled it.
                if (Vm.StaffList != null)
                {
                    Vm.StaffList = Vm.StaffList;
                    this.RunOnUiThread(() =>
                    {
                        StaffListadapter = new CustomAdapterForStaffFilterList(this, Vm.StaffList);
                        StaffListView.Adapter = StaffListadapter;
                    });
                }
            }
        }

        /// <summary>
        /// Arrival status is matched by numeric Id rather than Title, with 0 meaning "none
        /// selected".
        /// </summary>
        public void FillArrivalStatus()
        {
            if (viewModelObject.ArrivalStatusList != null)
            {
                // Unlike the other Fill methods, this copies the selected value even when it is 0,
                // overwriting Vm's default.
                Vm.SelectedArrivalStatus = viewModelObject.SelectedArrivalStatus;
                Vm.ArrivalStatusList = viewModelObject.ArrivalStatusList;
                ArrivalStatusListadapter = new CustomAdapterForArrivalStatusFilter(this, Vm.ArrivalStatusList);
                this.RunOnUiThread(() =>
                {
                    foreach (Core.Data.Models.FilterListItem item in Vm.ArrivalStatusList)
                    {
                        // For example, if SelectedArrivalStatus is 3 and the item with Id 3 sits
                        // at index 1, row 1 is highlighted and selectedArrivalStatusIndex becomes
                        // 1. A value of 0 matches nothing unless an item has Id 0.
                        if (item.Id == Vm.SelectedArrivalStatus)
                        {
                            ArrivalStatusListadapter.setSelectedIndex(Vm.ArrivalStatusList.IndexOf(item));
                            selectedArrivalStatusIndex = Vm.ArrivalStatusList.IndexOf(item);
                        }
                    }
                    ArrivalStatusListView.Adapter = ArrivalStatusListadapter;
                });
            }
            else
            {
                // Without an incoming arrival list, Vm's own list is bound with no preselection.
                if (Vm.ArrivalStatusList != null)
                {
                    Vm.ArrivalStatusList = Vm.ArrivalStatusList;
                    this.RunOnUiThread(() =>
                    {
                        ArrivalStatusListadapter = new CustomAdapterForArrivalStatusFilter(this, Vm.ArrivalStatusList);
                        ArrivalStatusListView.Adapter = ArrivalStatusListadapter;
                    });
                }
            }
        }

        /// <summary>
        /// Same merge as FillStaff for services: the incoming list and the non-null selection
        /// replace Vm's values, and no index is computed.
        /// </summary>
        public void FillService()
        {
            if (viewModelObject.ServiceList != null)
            {
                if (viewModelObject.SelectedService != null)
                {
                    Vm.SelectedService = viewModelObject.SelectedService;
                }
                // These service items are the objects that ItemClickListenerForService toggles,
                // and SelectedService is the list Apply checks in quick view.
                Vm.ServiceList = viewModelObject.ServiceList;
                ServiceListadapter = new CustomAdapterForReportServiceFilterList(this, Vm.ServiceList);
                this.RunOnUiThread(() =>
                {
                    ServiceListView.Adapter = ServiceListadapter;
                });
            }
            else
            {
                if (Vm.ServiceList != null)
                {
                    Vm.ServiceList = Vm.ServiceList;
                    this.RunOnUiThread(() =>
                    {
                        ServiceListadapter = new CustomAdapterForReportServiceFilterList(this, Vm.ServiceList);
                        ServiceListView.Adapter = ServiceListadapter;
                    });
                }
            }
        }


        /// <summary>
        /// Shows a full-screen message dialog. Its OK button checks the connection again and, if a
        /// connection is found, closes the dialog and, when isLoad is true, posts the loader again.
        /// Offline taps leave the dialog open.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message, bool isLoad)
        {


            // The dialog uses the custom dialog theme and the internetDialog layout; the message
            // goes into its text view.
            Dialog dialog = new Dialog(this, Resource.Style.CustomDialogTheme);

            dialog.SetContentView(Resource.Layout.internetDialog);
            TextView text = (TextView)dialog.FindViewById(Resource.Id.text);
            text.Text = message;

            // The key listener finishes the activity on Back and consumes every key, so the dialog
            // cannot be dismissed any other way.
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));

            // The dialog window is sized to the display's full pixel width and height.
            DisplayMetrics displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            dialog.Window.SetLayout(width, height);
            // Showing a dialog on a finishing activity would fail, so it is shown only while the
            // activity is still alive; the OK handler is attached either way.
            if (!IsFinishing)
            {
                dialog.Show();
            }
            Button ok = (Button)dialog.FindViewById(Resource.Id.bt_intenet_ok);

            ok.Typeface = font;
            // Each tap creates a new detector and checks the connection again.
            ok.Click += (a, b) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                // get Internet status
                Boolean isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    // Also used by RunnableImplementation's error path, which passes true, so a
                    // failed load can be retried from the dialog.
                    if (isLoad)
                    {
                        new Handler().PostDelayed(new RunnableImplementation(this), 100);
                    }


                    // Dismiss is what releases the dialog; Hide just before it only makes it
                    // invisible.
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }

        /// <summary>
        /// Runs on the UI looper after the posted delay and moves the loading work to a new managed
        /// thread, so the view model calls in LoadData do not block the UI.
        /// </summary>
        private class RunnableImplementation : Java.Lang.Object, Java.Lang.IRunnable
        {
            private ListFilterActivity _activity;
            public RunnableImplementation(ListFilterActivity activity)
            {
                this._activity = activity;
            }
            public void Run()
            {
                // Everything below runs off the UI thread. The Fill methods and LoadData post
                // their view changes back with RunOnUiThread.
                Thread thread = new Thread(() =>
                {
                    var listString = _activity.Intent.GetStringExtra("listString");
                    // viewModelObject is set only when the extra is present and non-empty; the
                    // Fill methods dereference it.
                    if (!String.IsNullOrEmpty(listString))
                    {
                        _activity.viewModelObject = JsonConvertionHelper.DeserializeObjectOfFilterVm(listString);
                    }

                    // Any exception from LoadData, including one from the view model calls or the
                    // Fill methods, becomes a message from ExceptionHandlerClass shown in the
                    // connectivity dialog with a retry.
                    try
                    {
                        _activity.LoadData();
                    }
                    catch (Exception ex)
                    {
                        // The exception is turned into display text on the worker thread; only
                        // showing the dialog is moved back onto the UI thread.
                        string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        _activity.RunOnUiThread(() =>
                        {
                            _activity.ShowIntrenetConnectionDialog(exceptionMessage, true);
                        });
                    }
                });
                thread.Start();
            }
        }

        /// <summary>
        /// Switches the right-hand pane: tapping a category shows the one matching list, hides the
        /// other four and highlights the tapped category row.
        /// </summary>
        private class ItemClickListenerForCategory : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            ListFilterActivity activity;
            CustomAdapterForFilterCategory Adapter;
            /// <summary>
            /// The Vm argument is accepted but not stored.
            /// </summary>
            public ItemClickListenerForCategory(ListFilterActivity activity, CustomAdapterForFilterCategory Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;

            }

            /// <summary>
            /// The checks run in a fixed order and the first match returns, so if an alias equals a
            /// fixed name such as "Reminder", the alias branch wins. A category matching none of
            /// them changes nothing.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var tempSelectedCategoty = Adapter.getItem(position);
                // IsSelected is set on the category item before the checks, so the else branch
                // handles every tap.
                tempSelectedCategoty.IsSelected = true;

                if (!tempSelectedCategoty.IsSelected)
                {
                    return;
                }
                else
                {
                    // Staff and service categories are matched by the business aliases, so both
                    // aliases must equal the category names that GetCategory produced.
                    if (tempSelectedCategoty.Category == activity.StaffAlias) // done for get staff list
                    {
                        activity.StaffListView.Visibility = ViewStates.Visible;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        activity.ReminderListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                        return;
                    }
                    // Appointment status, reminder and arrival status are matched by fixed English
                    // names.
                    if (tempSelectedCategoty.Category == "Appointment Status") // Appointment Status
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.ReminderListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Visible;

                        Adapter.setSelectedIndex(position);
                        return;
                    }

                    if (tempSelectedCategoty.Category == "Reminder") // Reminder
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.ReminderListView.Visibility = ViewStates.Visible;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                        return;
                    }

                    // Service category, found by the service alias as set in InitializeComponents.
                    if (tempSelectedCategoty.Category == activity.ServiceAlias)
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Visible;
                        activity.ReminderListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                        return;
                    }
                    // Arrival status is the last check; after this block, an unmatched category
                    // falls through with no change.
                    if (tempSelectedCategoty.Category == "Arrival Status")
                    {
                        activity.StaffListView.Visibility = ViewStates.Gone;
                        activity.ArrivalStatusListView.Visibility = ViewStates.Visible;
                        activity.ReminderListView.Visibility = ViewStates.Gone;
                        activity.ServiceListView.Visibility = ViewStates.Gone;
                        activity.StatusListView.Visibility = ViewStates.Gone;
                        Adapter.setSelectedIndex(position);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Toggles staff members in Vm.SelectedStaff. In quick view, at most one staff member can
        /// be selected; otherwise any number can be.
        /// </summary>
        private class ItemClickListenerForStaff : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private CustomAdapterForStaffFilterList Adapter;
            private ListFilterActivity activity;


            private FilterViewModel Vm;
            public ItemClickListenerForStaff(ListFilterActivity activity, CustomAdapterForStaffFilterList Adapter, FilterViewModel Vm)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;

            }

            /// <summary>
            /// The row view is cast to RelativeLayout so its title text can be recoloured directly
            /// in multi-select mode.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                var rel = (RelativeLayout)view;
                var tv = (TextView)rel.FindViewById(Resource.Id.txt_detailView_category);

                // Quick view: tapping the selected member clears all selections; tapping another
                // member clears the rest and selects only that one, so SelectedStaff holds at most
                // one entry.
                if (activity.IsQuickView)
                {
                    if (selectedItem.IsSelected == true)
                    {
                        selectedItem.IsSelected = false;
                        // ToList forces the lazy Select, so every staff item is actually
                        // unflagged.
                        Adapter.StaffList.Select(x => { x.IsSelected = false; return x; }).ToList();
                        Vm.SelectedStaff.Clear();
                    }
                    else
                    {
                        Adapter.StaffList.Select(x => { x.IsSelected = false; return x; }).ToList();
                        Vm.SelectedStaff.Clear();
                        selectedItem.IsSelected = true;
                        // A new Staff is created from the list item's Id and Title; removal later
                        // matches entries by Id.
                        Staff SelectedStaff = new Staff { Id = selectedItem.Id, IsSelected = selectedItem.IsSelected, Name = selectedItem.Title };
                        Vm.SelectedStaff.Add(SelectedStaff);
                    }
                    // Quick view changes the flags on several rows, so the whole list is redrawn;
                    // the multi-select path recolours only the tapped row.
                    Adapter.NotifyDataSetChanged();
                }
                else
                {
                    // Multi-select: each tap flips only this item. For example, tapping Ids 4,
                    // then 7, then 4 leaves SelectedStaff holding only Id 7.
                    if (selectedItem.IsSelected == true)
                    {
                        tv.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
                        selectedItem.IsSelected = false;
                        // RemoveAll removes every entry with this Id, including duplicates.
                        Vm.SelectedStaff.RemoveAll(x => x.Id == selectedItem.Id);
                    }
                    else
                    {
                        selectedItem.IsSelected = true;
                        tv.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                        Staff SelectedStaff = new Staff { Id = selectedItem.Id, IsSelected = selectedItem.IsSelected, Name = selectedItem.Title };
                        Vm.SelectedStaff.Add(SelectedStaff);
                    }
                }
                // The icons are white only when all five selections are empty: no staff, a null or
                // empty status, no reminder, no service and arrival status 0. Any single selection
                // turns them to the highlight colour.
                if (Vm.SelectedStaff.Count == 0 && string.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedReminder == null && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0)
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.White);
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }

            }
        }
        /// <summary>
        /// Single-choice reminder filter. Tapping the current row toggles it off and on, and
        /// tapping another row selects that one.
        /// </summary>
        private class ItemClickListenerForReminderOption : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private CustomAdapterForReminderOption Adapter;
            private FilterViewModel Vm;
            private ListFilterActivity activity;
            /// <summary>
            /// Starts as the index LoadData passed in and then tracks the last row tapped in this
            /// list only.
            /// </summary>
            private int selectedStatusIndex;
            public ItemClickListenerForReminderOption(ListFilterActivity activity, CustomAdapterForReminderOption Adapter, FilterViewModel Vm, int selectedStatusIndex)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
                this.selectedStatusIndex = selectedStatusIndex;

            }

            /// <summary>
            /// Updates Vm.SelectedReminder, recolours the icons and highlights the tapped row
            /// through the adapter.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var item = Adapter.getItem(position);

                // Same row as last time: toggle. For example, with index 2 selected, tapping row 2
                // sets SelectedReminder to null; tapping it again restores row 2's title.
                if (selectedStatusIndex == position)
                {
                    if (!item.IsSelected)
                    {
                        item.IsSelected = true;
                        Vm.SelectedReminder = item.Title;
                    }
                    else
                    {
                        Vm.SelectedReminder = null;
                        item.IsSelected = false;
                    }
                    selectedStatusIndex = position;
                }
                else
                {
                    // A different row becomes the selection. The flag on the previously tapped
                    // item is not cleared here; the adapter's selected index controls which row is
                    // highlighted.
                    Vm.SelectedReminder = item.Title;
                    selectedStatusIndex = position;
                    item.IsSelected = true;
                }


                // Same five-way emptiness check as the other listeners, so the icon colour follows
                // the shared Vm whichever list was changed.
                if (Vm.SelectedStaff.Count == 0 && string.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedReminder == null && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0)
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.White);
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }
                // The row is highlighted even when this tap deselected it; only the item's flag
                // and Vm show the deselection.
                Adapter.setSelectedIndex(position, true);
                Adapter.NotifyDataSetChanged();
            }
        }
        /// <summary>
        /// Single-choice arrival status filter that works like the reminder listener but stores the
        /// item's numeric Id, with 0 meaning none.
        /// </summary>
        private class ItemClickListenerForArrivalStatus : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private CustomAdapterForArrivalStatusFilter Adapter;
            private FilterViewModel Vm;
            private ListFilterActivity activity;
            private int selectedStatusIndex;
            public ItemClickListenerForArrivalStatus(ListFilterActivity activity, CustomAdapterForArrivalStatusFilter Adapter, FilterViewModel Vm, int selectedStatusIndex)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
                this.selectedStatusIndex = selectedStatusIndex;
            }

            /// <summary>
            /// Updates Vm.SelectedArrivalStatus from the tapped item, recolours the icons and
            /// highlights the row.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var item = Adapter.getItem(position);
                // The starting index comes from LoadData's selectedStatusIndex argument, not from
                // the arrival match computed in FillArrivalStatus.
                if (selectedStatusIndex == position)
                {
                    if (!item.IsSelected)
                    {
                        item.IsSelected = true;
                        Vm.SelectedArrivalStatus = item.Id;
                    }
                    else
                    {
                        // Deselecting writes 0, which the emptiness check treats as no arrival
                        // filter.
                        Vm.SelectedArrivalStatus = 0;
                        item.IsSelected = false;
                    }
                    selectedStatusIndex = position;
                }
                else
                {
                    Vm.SelectedArrivalStatus = item.Id;
                    selectedStatusIndex = position;
                    item.IsSelected = true;
                }


                if (Vm.SelectedStaff.Count == 0 && string.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedReminder == null && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0)
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.White);
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }
                Adapter.setSelectedIndex(position);
                Adapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Toggles services in Vm.SelectedService. In quick view, at most one service can be
        /// selected, which is what Apply requires there; otherwise any number can be selected.
        /// </summary>
        private class ItemClickListenerForService : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private CustomAdapterForReportServiceFilterList Adapter;
            private FilterViewModel Vm;
            private ListFilterActivity activity;
            private int selectedStatusIndex;
            public ItemClickListenerForService(ListFilterActivity activity, CustomAdapterForReportServiceFilterList Adapter, FilterViewModel Vm, int selectedStatusIndex)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
                this.selectedStatusIndex = selectedStatusIndex;

            }

            /// <summary>
            /// The selectedStatusIndex stored by the constructor is not read here; selection is
            /// tracked only by each item's IsSelected flag.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);
                var rel = (RelativeLayout)view;
                var tv = (TextView)rel.FindViewById(Resource.Id.txt_detailView_category);

                // Quick view: unflag every item the adapter exposes as StaffList and empty
                // SelectedService, then add the tapped service unless it was already the selected
                // one.
                if (activity.IsQuickView)
                {
                    if (selectedItem.IsSelected == true)
                    {
                        selectedItem.IsSelected = false;
                        // ToList forces the lazy Select so the unflagging really runs.
                        Adapter.StaffList.Select(x => { x.IsSelected = false; return x; }).ToList();
                        Vm.SelectedService.Clear();
                    }
                    else
                    {
                        Adapter.StaffList.Select(x => { x.IsSelected = false; return x; }).ToList();
                        Vm.SelectedService.Clear();
                        selectedItem.IsSelected = true;
                        Service SelectedService = new Service { Id = selectedItem.Id, IsSelected = selectedItem.IsSelected, Title = selectedItem.Title };
                        Vm.SelectedService.Add(SelectedService);
                    }
                }
                else
                {
                    // Multi-select: flip only the tapped service and recolour its title at once;
                    // for example, tapping Ids 5 and 9 leaves both in SelectedService.
                    if (selectedItem.IsSelected == true)
                    {
                        tv.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
                        selectedItem.IsSelected = false;
                        // Entries are removed by Id, so a service added twice is removed in one
                        // tap.
                        Vm.SelectedService.RemoveAll(x => x.Id == selectedItem.Id);

                    }
                    else
                    {
                        selectedItem.IsSelected = true;
                        tv.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                        Service SelectedService = new Service { Id = selectedItem.Id, IsSelected = selectedItem.IsSelected, Title = selectedItem.Title };
                        Vm.SelectedService.Add(SelectedService);
                    }
                }

                // After any toggle, the icons show whether any of the five filters is still
                // active.
                if (Vm.SelectedStaff.Count == 0 && string.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedReminder == null && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0)
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.White);
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }
                // Unlike the staff listener, the service listener redraws the list in both modes.
                Adapter.NotifyDataSetChanged();
            }
        }
        /// <summary>
        /// Single-choice appointment status filter that stores the tapped item's Title in
        /// Vm.SelectedStatus.
        /// </summary>
        private class ItemClickListenerForStatus : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private CustomAdapterForAppointmentStatusFilter Adapter;
            private FilterViewModel Vm;
            private ListFilterActivity activity;
            private int selectedStatusIndex;

            public ItemClickListenerForStatus(ListFilterActivity activity, CustomAdapterForAppointmentStatusFilter Adapter, FilterViewModel Vm, int selectedStatusIndex)
            {
                this.activity = activity;
                this.Adapter = Adapter;
                this.Vm = Vm;
                this.selectedStatusIndex = selectedStatusIndex;
            }

            /// <summary>
            /// Toggles or changes Vm.SelectedStatus from the tapped row, then recolours the icons
            /// and highlights the row.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                var selectedItem = Adapter.getItem(position);

                // Tapping the same row again clears the status; string.IsNullOrEmpty in the
                // emptiness check treats the resulting null as no status filter.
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
                    // For example, with row 1 selected, tapping row 3 sets SelectedStatus to row
                    // 3's title and moves the tracked index to 3.
                    Vm.SelectedStatus = selectedItem.Title;
                    selectedStatusIndex = position;
                    selectedItem.IsSelected = true;
                }


                // The same five-way check keeps the icon colour in step with every list.
                if (Vm.SelectedStaff.Count == 0 && string.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedReminder == null && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus == 0)
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.White);
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    activity.FilterImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    activity.ClearButtonImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }



                // The adapter's highlighted index moves to the tapped row even when the tap
                // cleared the selection.
                Adapter.setSelectedIndex(position);
                Adapter.NotifyDataSetChanged();
            }
        }
        /// <summary>
        /// Installed as the default handler in OnCreate; it applies to uncaught Java exceptions on
        /// any thread without its own handler.
        /// </summary>
        private class AppExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
        {
            public AppExceptionHandler()
            {

            }
            /// <summary>
            /// The process ends at once with exit code 0; the exception and thread are not
            /// recorded.
            /// </summary>
            void Java.Lang.Thread.IUncaughtExceptionHandler.UncaughtException(Java.Lang.Thread thread, Java.Lang.Throwable ex)
            {
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Runs on the worker thread from RunnableImplementation. The view model calls build the
        /// categories and sub-lists, then each Fill method merges the caller's state and queues its
        /// UI binding. The final UI block runs after all of them because it was queued last from
        /// the same thread.
        /// </summary>
        public void LoadData()
        {
            // Builds Vm.FilterCategory for the current mode using both aliases; the six false
            // flags are passed as they are.
            Vm.GetCategory(IsQuickView, ServiceAlias, StaffAlias, false, false, false, false, false, false);
            // Fills the sub-lists from the local SQLite database; the Fill methods below may then
            // replace them with the caller's lists.
            Vm.GetAllSubCategory(SQLiteConnection.ConnectionString());
            // The category adapter wraps Vm.FilterCategory, which ItemClickListenerForCategory
            // reads by position.
            CategoryListAdapter = new CustomAdapterForFilterCategory(this, Resource.Layout.FilterMenu, Vm.FilterCategory);

            this.RunOnUiThread(() =>
            {
                CategoryListView.Adapter = CategoryListAdapter;
            });

            // The order matters for selectedStatusIndex: FillReminderOption runs after FillStatus,
            // so a reminder match replaces a status match before the listeners receive the value.
            FillStaff();
            FillStatus();
            FillReminderOption();
            FillService();

            FillArrivalStatus();

            // By the time this block runs, every adapter field has been assigned and
            // selectedStatusIndex is final, because the earlier UI blocks were queued first.
            this.RunOnUiThread(() =>
            {
                // The icons start out matching the selections restored from the caller, using the
                // same rule the listeners apply after each click.
                if (Vm.SelectedStaff.Count == 0 && string.IsNullOrEmpty(Vm.SelectedStatus) && Vm.SelectedReminder == null && Vm.SelectedService.Count == 0 && Vm.SelectedArrivalStatus==0)
                {
                    FilterImage.SetTextColor(Android.Graphics.Color.White);
                    ClearButtonImage.SetTextColor(Android.Graphics.Color.White);
                }
                else
                {
                    FilterImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    ClearButtonImage.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }
                // Category 0 is highlighted and the service list is shown, the same starting state
                // the Clear handler restores.
                CategoryListAdapter.setSelectedIndex(0);
                ServiceListView.Visibility = ViewStates.Visible;

                // The listeners are attached only now, so no click can reach a list before its
                // adapter and Vm lists are in place.
                CategoryListView.OnItemClickListener = new ItemClickListenerForCategory(this, CategoryListAdapter, Vm);
                // The same selectedStatusIndex value seeds the status, reminder, arrival and
                // service listeners; each keeps its own copy from here on.
                StatusListView.OnItemClickListener = new ItemClickListenerForStatus(this, StatusListadapter, Vm, selectedStatusIndex);
                StaffListView.OnItemClickListener = new ItemClickListenerForStaff(this, StaffListadapter, Vm);
                ReminderListView.OnItemClickListener = new ItemClickListenerForReminderOption(this, ReminderOptionAdapter, Vm, selectedStatusIndex);
                ArrivalStatusListView.OnItemClickListener = new ItemClickListenerForArrivalStatus(this, ArrivalStatusListadapter, Vm, selectedStatusIndex);
                ServiceListView.OnItemClickListener = new ItemClickListenerForService(this, ServiceListadapter, Vm, selectedStatusIndex);
                // Hiding the overlay is the last step, so it stays up until the lists are bound
                // and clickable.
                this.loadingLayout.Visibility = ViewStates.Gone;
            });



        }
        /// <summary>
        /// Handles keys on the connectivity dialog. Back finishes the activity, and every key is
        /// reported as handled.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            ListFilterActivity activity;

            public KeyListenerImplementation(ListFilterActivity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// Returning true makes the dialog ignore all keys, so Back does not just dismiss the
            /// dialog and leave the activity without data.
            /// </summary>
            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {

                // Finishing the activity also ends the dialog; the activity sets no result, so the
                // caller gets the default cancelled result.
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();

                }

                return true; // pretend we've processed it            
            }

        }
    }
}
