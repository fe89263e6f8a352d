/*
 * Shows a list of services grouped by category name, lets the user filter it through a search box
 * that sits as the list header, and hands the chosen service back to the calling screen. On create
 * it reads a serialized appointment view model from the intent and builds the views. If the device
 * is online it shows a loading layout and posts a runnable that fetches the services on a
 * background thread, then rebuilds the sectioned adapter on the UI thread in LoadData. Tapping a
 * row shrinks it, writes the service into the deserialized view model, re-serializes it as the
 * "object1" result extra and finishes. When offline, or when the fetch fails, a full-screen dialog
 * appears whose OK button retries.
 */
using Android.App;
using Android.Content;
using Android.OS;
using PrideRio.Core.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.ViewModel;
using Android.Views;
using Android.Util;
using Android.Graphics;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Text;
using Android.Support.V7.App;
using Java.Lang;
using Debug = System.Diagnostics.Debug;
using AppCompatActivity = Android.Support.V7.App.AppCompatActivity;
using Newtonsoft.Json;
using AndroidDebug = Android.OS.Debug;
using Object = Java.Lang.Object;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    [Activity(Label = "SelectServiceActivity1", Theme = "@android:style/Theme.NoTitleBar")]
    public class SelectServiceActivity1 : Activity
    {

        /// <summary>
        /// JSON of the appointment view model, read from the "ObjectString" extra in
        /// InitializeComponents. It is static, so ImplementRunnable and onClickListener read it
        /// without an activity reference, and each new instance overwrites it. When null or empty,
        /// no "object1" extra is written.
        /// </summary>
        public static string appointmentCreateViewModelObjectString;
        private ListView _serviceListView;
        private EditText _searchServiceText;
        private CustomAdapterForSelectService _customAdapterForSelectService;
        private TextView _backTemplateText;
        private TextView _noServiceTextView;
        private TextView _syncIcon;
        private Button _backButton;
        private Button _searchServiceButton;
        /// <summary>
        /// Copy of Vm.ServiceList sorted by category name, rebuilt on every LoadData; the adapter
        /// is built from it.
        /// </summary>
        private List<Service> _serviceList;
        private LinearLayout _searchLayout;
        private LinearLayout _syncLayout;
        private RelativeLayout _backButtonLayout;
        private RelativeLayout _loadingLayout;
        private ImageView _maskView;
        /// <summary>
        /// Created in InitializeComponents. GetAllServices fills ServiceList on a background thread
        /// and LoadData reads it afterwards on the UI thread.
        /// </summary>
        public ServiceSearchViewModel Vm;
        /// <summary>
        /// InitializeComponents must run before FillValues and before the handlers are attached,
        /// because both dereference the fields it assigns.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.selectservice1Layout);
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            RequestedOrientation = ScreenOrientation.Portrait;
            // AdjustNothing keeps the layout from resizing when the soft keyboard opens over the
            // list.
            Window.SetSoftInputMode(SoftInput.AdjustNothing);
            InitializeComponents();
            FillValues(false);

            // Filters the adapter on every text change, but only once services have been fetched.
            _searchServiceText.TextChanged += delegate
                {
                    _maskView.Visibility = ViewStates.Gone;
                    _searchServiceButton.Visibility = ViewStates.Visible;
                    // Filter done
                    if (Vm.ServiceList != null)
                    {
                        _customAdapterForSelectService.GetFilter(_searchServiceText.Text);
                        _searchServiceText.RequestFocus();
                    }
                };


            // Touching the box opens the keyboard and swaps the grey placeholder styling for
            // black, left-aligned text with a visible cursor.
            _searchServiceText.Touch += delegate
                {
                    var mgr = (InputMethodManager)GetSystemService(InputMethodService);
                    mgr.ShowSoftInput(_searchServiceText, 0);
                    _searchServiceText.RequestFocus();
                    _searchServiceText.SetTextColor(Color.Black);
                    _searchServiceText.Gravity = GravityFlags.Left;
                    _searchServiceText.SetCursorVisible(true);
                };
            _searchServiceButton.Click += delegate
                {
                    // Clearing the text fires TextChanged, which makes this button visible again,
                    // so hiding it has to come after the reset.
                    _searchServiceText.Text = "";
                    _searchServiceButton.Visibility = ViewStates.Gone;
                    var mgr = (InputMethodManager)GetSystemService(InputMethodService);
                    mgr.HideSoftInputFromWindow(_searchServiceText.WindowToken, 0);

                };
            _backButton.Click += (a, b) => Finish();
            _serviceListView.OnItemClickListener = new ListViewItemClickListener(this);
            // The sync area refetches and rebuilds the list without leaving the screen.
            _syncLayout.Click += (a, b) =>
            {
                FillValues(false);
            };
        }

        /// <summary>
        /// Posted with a 100 ms delay from FillValues. Run starts a separate thread so
        /// GetAllServices does not block the UI. isload is passed straight through to
        /// GetAllServices.
        /// </summary>
        private class RunnableImplementationForHideView : Object, IRunnable
        {
            private SelectServiceActivity1 _activity;
            private bool isload;
            public RunnableImplementationForHideView(SelectServiceActivity1 activity, bool isload)
            {
                _activity = activity;
                this.isload = isload;
            }
            public void Run()
            {
                try
                {


                    var thread = new System.Threading.Thread(() =>
                    {
                        try
                        {
                            // Errors are turned into a message shown in the connection dialog on
                            // the UI thread. LoadData still runs after the catch, so the loading
                            // layout is hidden and the list is rebuilt from whatever ServiceList
                            // holds.
                            _activity.Vm.GetAllServices(SQLiteConnection.ConnectionString(), isload, 0, false);
                        }
                        catch (System.Exception e)
                        {
                            var message = ExceptionHandlerClass.CheckExceptionHandle(e);
                            _activity.RunOnUiThread(() => _activity.ShowIntrenetConnectionDialog(message));
                        }
                        _activity.RunOnUiThread(() => _activity.LoadData());
                    });
                    thread.Start();

                }
                catch (System.Exception e)
                {
                    // This outer catch only covers failures while creating or starting the thread,
                    // and it runs on the posting thread, so the dialog is shown directly.
                    var message = ExceptionHandlerClass.CheckExceptionHandle(e);
                    _activity.ShowIntrenetConnectionDialog(message);
                }
            }
        }

        /// <summary>
        /// Runnable that hides the loading layout it was given when it runs.
        /// </summary>
        private class HideLoading : Object, IRunnable
        {
            private readonly RelativeLayout _loadingLayout;

            public HideLoading(RelativeLayout loadingLayout)
            {
                _loadingLayout = loadingLayout;
            }

            public void Run()
            {
                _loadingLayout.Visibility = ViewStates.Gone;
            }
        }
        protected override void OnStop()
        {
            OnTrimMemory(TrimMemory.UiHidden);
            base.OnStop();
        }
        /// <summary>
        /// Checks connectivity first. When online it shows the cached MainApp.ImageBitmap if one
        /// exists, reveals the loading layout, and posts the fetch; LoadData hides the layout
        /// again. Every call in this file passes false for isload.
        /// </summary>
        private void FillValues(bool isload)
        {
            var connectionHelper = new InternetConnectionDetector(ApplicationContext);
            var isConnectedToInternet = connectionHelper.isConnectingToInternet();
            if (isConnectedToInternet)
            {
                var imageLoader = FindViewById<ImageView>(Resource.Id.serviceImage);
                if (MainApp.ImageBitmap != null)
                    imageLoader.SetImageBitmap(MainApp.ImageBitmap);
                _loadingLayout.Visibility = ViewStates.Visible;
                new Handler().PostDelayed(new RunnableImplementationForHideView(this, isload), 100);
                
            }
            else
                ShowIntrenetConnectionDialog(
                    "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");

        }

        /// <summary>
        /// With ServiceList null, the adapter field keeps its previous value (null before any
        /// successful build) and is still assigned to the list.
        /// </summary>
        public void LoadData()
        {
            if (Vm.ServiceList != null)
            {
                if (Vm.ServiceList.Count == 0)
                {
                    _serviceListView.Visibility = ViewStates.Gone;
                    _noServiceTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _serviceListView.Visibility = ViewStates.Visible;
                    _noServiceTextView.Visibility = ViewStates.Gone;
                }
                // OrderBy is stable, so services in one category keep their fetched order. For
                // example A(Hair), B(Nails), C(Hair) produce the adapter rows [Hair section, A, C,
                // Nails section, B].
                _serviceList = Vm.ServiceList.OrderBy(o => o.Category.Name).ToList();
                _customAdapterForSelectService = new CustomAdapterForSelectService(this, _serviceList);
                var serviceCategories = (from x in _serviceList select (x.Category.Name)).Distinct().ToList();
                foreach (string serviceCategory in serviceCategories)
                {
                    // A section row is a new Service carrying only a Category with the heading
                    // name. The item click listener returns early for items whose Id is 0.
                    var category = new Category();
                    var service = new Service();
                    category.Name = serviceCategory;
                    service.Category = category;
                    _customAdapterForSelectService.addSection(service);
                    var services = (from p in _serviceList where p.Category.Name == category.Name select p).Distinct().ToList();
                    foreach (Service serviceAll1 in services)
                    {
                        _customAdapterForSelectService.addItem(serviceAll1);
                    }
                }
            }

            _serviceListView.Adapter = _customAdapterForSelectService;
            _loadingLayout.Visibility = ViewStates.Gone;





        }
        /// <summary>
        /// Builds a grey placeholder label from the header text. With a header of "Services" it
        /// reads "No Services Available".
        /// </summary>
        public TextView CreateCustomEmptyView()
        {
            var noService = new TextView(this);
            noService.Text = "No " + _backTemplateText.Text + " Available";
            noService.SetTextColor(Color.Black);
            noService.TextSize = 15;
            noService.SetBackgroundColor(Color.LightGray);
            return noService;
        }

        /// <summary>
        /// Sizes the dialog to the full display width and height. Its key listener makes Back
        /// finish the whole activity rather than just close the dialog.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            var _Dialog = new Dialog(this, Resource.Style.FullHeightDialog);
            _Dialog.SetContentView(Resource.Layout.custom_alertdialog_layout);
            _Dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            var txtView = (TextView)_Dialog.FindViewById(Resource.Id.custom_title_TV);
            txtView.Text = message;
            var displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            _Dialog.Window.SetLayout(width, height);
            // The dialog is not shown while the activity is finishing, but the OK handler below is
            // still wired.
            if (!IsFinishing)
                _Dialog.Show();

            var icons = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            var tvOk = (Button)_Dialog.FindViewById(Resource.Id.ok);
            tvOk.Typeface = icons;
            // Tapping OK does nothing while the device is still offline; once a connection exists,
            // it fetches the services again and rebuilds the list.
            tvOk.Click += (a, b) =>
            {
                var connectionHelper = new InternetConnectionDetector(ApplicationContext);
                bool isConnectedToInternet = connectionHelper.isConnectingToInternet();
                if (isConnectedToInternet)
                {
                    FillValues(false);
                    _Dialog.Hide();
                    _Dialog.Dismiss();
                }
            };


        }

        /// <summary>
        /// Returns true for every key, so the dialog consumes all key events. Only Back has an
        /// effect, and it finishes the activity.
        /// </summary>
        public class KeyListenerImplementation : Object, IDialogInterfaceOnKeyListener
        {
            private SelectServiceActivity1 activity;

            public KeyListenerImplementation(SelectServiceActivity1 activity)
            {
                this.activity = activity;
            }

            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {

                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }


        /// <summary>
        /// Detects swipes from the positions of Down and Up against a 70 px threshold, and
        /// horizontal movement is checked first. For example, Down at y=100 and Up at y=200 with
        /// little horizontal movement gives differenceY=100, which is over 70 and shows the search
        /// header. Down and Up return false so other handlers still receive them; any other action
        /// returns true.
        /// </summary>
        private class ViewOnTouchListener : Object, View.IOnTouchListener
        {
            private SelectServiceActivity1 _activity;
            const int MinDistance = 70,
                      VerticalMinDistance = 70;
            public ViewOnTouchListener(SelectServiceActivity1 activity)
            {
                _activity = activity;
            }
            float initialX = 0.0f, initialY = 0.0f, finalX = 0.0f, finalY = 0.0f;
            public bool OnTouch(View v, MotionEvent e)
            {
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        initialX = e.GetX();
                        initialY = e.GetY();
                        return false;
                    case MotionEventActions.Up:
                        finalX = e.GetX();
                        finalY = e.GetY();
                        float differenceX = (finalX - initialX);
                        float differenceY = (finalY - initialY);

                        if (Java.Lang.Math.Abs(differenceX) > MinDistance)
                        {
                            // right to left swipe action
                            if (differenceX < 0)
                                return false;

                            // left to right swipe action
                            else if (differenceX > 0)
                                return false;

                        }

                        else if (System.Math.Abs(differenceY) > MinDistance)
                        {
                            // top to bottom swipe action
                            if (differenceY > 0)
                            {
                                // Both vertical swipe directions make the list non-clickable.
                                _activity._searchLayout.Visibility = ViewStates.Visible;
                                _activity._serviceListView.Clickable = false;
                                return false;
                            }
                            // bottom to top swipe action
                            else if (differenceY < 0)
                            {
                                _activity._searchLayout.Visibility = ViewStates.Gone;
                                _activity._serviceListView.Clickable = false;
                                return false;
                            }
                        }


                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Maps a tapped row to an adapter item and, after a shrink animation, hands it to
        /// ImplementRunnable. Any exception, for example a failed cast, is caught and the tap does
        /// nothing.
        /// </summary>
        private class ListViewItemClickListener : Object, AdapterView.IOnItemClickListener
        {
            private readonly SelectServiceActivity1 _activity;
            private View parentView;

            public ListViewItemClickListener(SelectServiceActivity1 activity)
            {
                _activity = activity;
            }
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {

                // Rows whose runtime type is LinearLayout, such as the search header, and disabled
                // rows are ignored.
                if (view.GetType() != new LinearLayout(Application.Context).GetType())
                {
                    if (view.Enabled)
                    {
                        try
                        {
                            // The header occupies list position 0, so the first data row at
                            // position 1 maps to adapter index 0.
                            var selectedItem = _activity._customAdapterForSelectService.getItem(position - 1); // Remove -1 befor position to remove header
                            if (selectedItem.Id == 0)
                            {
                                return;
                            }
                            var relativelaout = (RelativeLayout)view;
                            // Child 1 of the row's RelativeLayout is shrunk by 0.07 horizontally
                            // and 0.1 vertically. ImplementRunnable runs when that animation ends
                            // and restores the scale to 1.
                            parentView = relativelaout.GetChildAt(1);
                            parentView.Animate().ScaleXBy(parentView.ScaleX)
                                .ScaleX(parentView.ScaleX - 0.07f)
                                .ScaleYBy(parentView.ScaleY).ScaleY(parentView.ScaleY - 0.1f)
                                .WithEndAction(new ImplementRunnable(_activity, selectedItem, parentView));
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }



        /// <summary>
        /// Builds the result intent at the end of the row animation. The view model is copied with
        /// the new service, and choices that depend on the old service are reset.
        /// </summary>
        private class ImplementRunnable : Object, IRunnable
        {
            private readonly View _parentView;
            private SelectServiceActivity1 _activity;
            private Service _selectedItem;

            public ImplementRunnable(SelectServiceActivity1 activity, Service selectedItem, View parentView)
            {
                _activity = activity;
                _selectedItem = selectedItem;
                _parentView = parentView;
            }

            public void Run()
            {
                var intent = new Intent(Application.Context, typeof(AddAppointmentActivity));
                if (!string.IsNullOrEmpty(appointmentCreateViewModelObjectString))
                {
                    var viewmodel = _activity.DeserializeObject(appointmentCreateViewModelObjectString);
                    viewmodel.SelectedService = _selectedItem;
                    // A selected staff member is kept only when the trimmed role equals "STAFF";
                    // the available time and its list are always cleared.
                    if (!(viewmodel.GetRole().Trim() == "STAFF"))
                    {
                        viewmodel.SelectedStaff = null;
                    }
                    viewmodel.SelectedAvailableTime = null;
                    viewmodel.AvailableTimeList = null;
                    var jsonNew = _activity.SerializeObject(viewmodel);
                    // "object1" is the extra that carries the updated view model back to the
                    // caller.
                    intent.PutExtra("object1", jsonNew);
                }
                // The result is Ok even when no view model string was present and the intent
                // carries no extra.
                _activity.SetResult(Result.Ok, intent);
                _activity.Finish();
                _parentView.Animate().ScaleX(1).ScaleY(1);
            }
        }

        /// <summary>
        /// Finishes without calling SetResult, so the caller receives Android's default cancelled
        /// result.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
        private void InitializeComponents()
        {

            // The static string is replaced on every create, including with null when the extra is
            // absent.
            appointmentCreateViewModelObjectString = Intent.GetStringExtra("ObjectString");

            Vm = new ServiceSearchViewModel();
            _noServiceTextView = FindViewById<TextView>(Resource.Id.noServiceText);
            _syncIcon = FindViewById<TextView>(Resource.Id.syncIcon);
            _backButton = FindViewById<Button>(Resource.Id.backSelectServiceButton);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _syncLayout = FindViewById<LinearLayout>(Resource.Id.syncLayout);
            _serviceListView = FindViewById<ListView>(Resource.Id.listSelectService);
            // The search layout is added as a non-selectable header, which shifts every adapter
            // position by one in the click listener.
            _searchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.seachservice, null);
            _serviceListView.AddHeaderView(_searchLayout, null, false);
            _searchServiceButton = _searchLayout.FindViewById<Button>(Resource.Id.searchServiceButton);
            _searchServiceText = _searchLayout.FindViewById<EditText>(Resource.Id.searchServiceText);
            _searchServiceText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchServiceButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _syncIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _searchServiceText.SetTextColor(Color.LightGray);
            _searchServiceText.SetHintTextColor(Color.LightGray);
            _backTemplateText = FindViewById<TextView>(Resource.Id.backTemplateText);
            // The plural service alias from business settings labels the header and the search
            // hint, with "Service" as the fallback.
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
            {
                _backTemplateText.Text = MainApp.BusinessSetting.ServiceAlias.plural;
                _searchServiceText.Hint = "Search " + MainApp.BusinessSetting.ServiceAlias.plural;
            }
            else
            {
                _backTemplateText.Text = "Service";
                _searchServiceText.Hint = "Search Service";
            }
            _serviceListView.SetSelector(Resource.Drawable.listitem_selector_background);
            // A transparent, non-selectable 100 px footer leaves empty space below the last row.
            var footerView = new View(this);
            footerView.SetMinimumHeight(100);
            footerView.SetBackgroundColor(Color.Transparent);
            _serviceListView.AddFooterView(footerView, null, false);

            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);
            _backButtonLayout.BringToFront();
            _maskView = FindViewById<ImageView>(Resource.Id.maskView);

            _backButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

            // On Lollipop and later the status bar gets a grey colour and the back button a
            // drawable background.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                _backButton.SetBackgroundResource(Resource.Drawable.ab_back);
            }
            _maskView.Visibility = ViewStates.Gone;
            _searchServiceText.FocusableInTouchMode = true;
            _searchServiceText.RequestFocus();

        }

        /// <summary>
        /// Plain Json.NET round trip; ImplementRunnable and onClickListener both use these helpers.
        /// </summary>
        public AppointmentCreateViewModel DeserializeObject(string appointmentCreateViewModelObjectString)
        {
            var viewmodel = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
            return viewmodel;
        }
        public string SerializeObject(AppointmentCreateViewModel appointmentCreateViewModel)
        {
            // Indented formatting only affects the layout of the JSON text placed in the intent
            // extra.
            var json = JsonConvert.SerializeObject(appointmentCreateViewModel, Formatting.Indented);
            return json;
        }

    }

    /// <summary>
    /// Click handler that highlights a row and its nested layouts, refetches services with isload
    /// true, and opens AddAppointmentActivity for each service whose Title equals the row's first
    /// TextView text. The view model is updated only with the selected service, and the activity is
    /// started as a new task instead of returning a result.
    /// </summary>
    internal class onClickListener : Object, View.IOnClickListener
    {
        private SelectServiceActivity1 _activity;
        public onClickListener(SelectServiceActivity1 activity)
        {
            _activity = activity;
        }
        public void OnClick(View v)
        {
            var id = v.Id;

            // -1 is View.NO_ID. FindViewById with the view's own id returns the view itself. The
            // expected layout is a LinearLayout whose child 0 is a TextView and whose child 1 is a
            // LinearLayout holding two LinearLayouts.
            if (id != -1)
            {
                var linLayout = (LinearLayout)v.FindViewById(id);
                linLayout.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
                var textView = (TextView)linLayout.GetChildAt(0);
                var linLayout1 = (LinearLayout)linLayout.GetChildAt(1);
                linLayout1.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
                var linLayout2 = (LinearLayout)linLayout1.GetChildAt(0);
                var linLayout3 = (LinearLayout)linLayout1.GetChildAt(1);
                linLayout2.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
                linLayout3.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
                var sampleClicked = textView.Text;
                // The fetch runs synchronously on the thread delivering the click, before any
                // matching is done.
                _activity.Vm.GetAllServices(SQLiteConnection.ConnectionString(), true, 0, false);
                foreach (var itsam in _activity.Vm.ServiceList)
                {
                    if (itsam.Title == sampleClicked)
                    {
                        var t = itsam;
                        // Nothing is started when no view model string was passed in; each
                        // matching title otherwise starts its own activity.
                        if(!string.IsNullOrEmpty(SelectServiceActivity1.appointmentCreateViewModelObjectString))
                        {
                            var viewmodel = _activity.DeserializeObject(SelectServiceActivity1.appointmentCreateViewModelObjectString);
                            viewmodel.SelectedService = t;
                            var jsonNew = _activity.SerializeObject(viewmodel);
                            var intent = new Intent(Application.Context, typeof (AddAppointmentActivity));
                            intent.PutExtra("object1", jsonNew);
                            intent.AddFlags(ActivityFlags.NewTask);
                            Application.Context.StartActivity(intent);
                        }

                    }
                }
            }
        }
    }
}
