/*
 * Lists customers from CustomerSearchViewModel on an Android screen and lets the user search them,
 * page in more and pick one. OnCreate checks connectivity, then posts
 * RunnableImplementationForCustomer, which loads the first page on a background thread into
 * _fullCustomerList and a CustomAdapterForNotification. A search points the adapter at
 * _filteredCustomerList, and clearing the search box points it back. Network work runs on
 * System.Threading threads, and view changes are marshalled back with RunOnUiThread. A picked
 * customer either opens CustomerDetailActivity or is written into the appointment JSON passed in
 * and returned as the result. OnActivityResult reloads the list after some child screens return.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.Lang;
using System;
using System.Collections.Generic;
using PrideRio.Core.ViewModel;
using PrideRio.Core.Data.Models;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Android.Util;
using Android.Content.PM;
using Android.Graphics;
using Android.Views.InputMethods;

namespace PrideRio.Droid
{
    [Activity(Label = "SelectExistingCustomerActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class SelectExistingCustomerActivity : Activity
    {

        /// <summary>
        /// Source of customer pages, search results, NextUrl for paging and the user's role;
        /// created fresh in InitializeComponents.
        /// </summary>
        public CustomerSearchViewModel _Vm;
        private ListView _notificationListView;
        private EditText _searchCustomerText;
        private TextView _backTemplateText;
        private TextView _addTextView;
        private Button _searchCustomerButton;
        private Button _backButton;
        private Button _editButton;
        /// <summary>
        /// Adapter shared by the first load, search, paging and edit mode; it stays null until
        /// LoadCustomerList gets a non-null customer list or a search creates it.
        /// </summary>
        public CustomAdapterForNotification _customAdapterforNotification;
        private RelativeLayout _backButtonLayout;
        private RelativeLayout _loadingLayout;
        private RelativeLayout _selectAllLayout;
        public List<Customer> _customerDetailList;
        /// <summary>
        /// Every customer loaded so far. LoadCustomerList replaces it with the first page, and
        /// ReloadData appends later pages to it.
        /// </summary>
        public List<Customer> _fullCustomerList;
        /// <summary>
        /// Result of the last search; the edit-mode cancel also clears it.
        /// </summary>
        public List<Customer> _filteredCustomerList;
        /// <summary>
        /// True when a pick should open customer details; false when the screen was opened to
        /// choose a customer for an appointment.
        /// </summary>
        public bool _isTabbedScreenOpen;
        public bool isFinish;
        public bool _isVisible;
        /// <summary>
        /// Toggled by the edit button; while true the select-all header sits at the top of the
        /// list.
        /// </summary>
        public bool _isEditMode;
        public Button _moreButton;
        public Button _selectAllButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Views and the list fields must exist before the handlers below are attached, so this
            // call comes first.
            InitializeComponents();

            InternetConnectionDetector detector = new InternetConnectionDetector(this.ApplicationContext);
            var isConnectedTointernet = detector.isConnectingToInternet();
            if (isConnectedTointernet)
            {
                // The 100 ms delayed post lets the loading overlay draw before the runnable starts
                // the background load.
                _loadingLayout.Visibility = ViewStates.Visible;
                new Handler().PostDelayed(new RunnableImplementationForCustomer(this), 100);
            }
            else
            {
                // Offline: nothing is loaded, and the dialog's key listener closes the screen if
                // Back is pressed.
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.",true);
            }

            // Each edit re-centres the text and tints the search button blue; only when the box is
            // empty or all whitespace does it go back to white and show the full list again.
            _searchCustomerText.TextChanged += (sender, e) =>
            {
                _searchCustomerText.Gravity = GravityFlags.Center;
                _searchCustomerButton.SetTextColor(Color.ParseColor("#17a2c4"));
                // The work is handed to a new thread, but its whole body is posted back to the UI
                // thread, so the view reads and writes run on the UI thread.
                new System.Threading.Thread(new ThreadStart(() => {
                    try {
                        RunOnUiThread(() => {
                            if (_searchCustomerText.Text.Trim().Equals("")) {
                                _searchCustomerButton.SetTextColor(Color.White);
                                // Points the adapter back at the full list, once the adapter
                                // and that list exist.
                                if (_customAdapterforNotification != null && _fullCustomerList != null)
                                {
                                    _customAdapterforNotification.customerList = _fullCustomerList;
                                    _customAdapterforNotification.NotifyDataSetChanged();
                                }
                                _notificationListView.Visibility = ViewStates.Visible;
                            }
                        });
                    }
                    catch {
                    
                    }
                })).Start();
            };

            _searchCustomerText.Click +=  (a, b) =>
            {
                // The cursor starts hidden in InitializeComponents and shows only once the box is
                // tapped.
                _searchCustomerText.SetCursorVisible(true);
            };


            _searchCustomerButton.Click += (sender, e) =>
            {
                SearchButtonClick();
            };

            _backButton.Click += (a, b) =>
            {
                // Keeps the soft keyboard hidden while the screen closes.
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
                Finish();
            };


            _moreButton.Click += (a, b) =>
            {
                MoreButtonClick();
            };

            _notificationListView.SetOnScrollListener(new ScrollListenerImplementation(this));

            _addTextView.Click += (a, b) =>
            {
                // Request code 1 is checked in OnActivityResult, which reloads the list when
                // AddNewCustomer returns Ok.
                Intent intent = new Intent(this, typeof(AddNewCustomer));
                intent.PutExtra("_isTabbedScreen", "_isTabbedScreen");
                StartActivityForResult(intent, 1);
            };

            _editButton.Click += (a, b) =>
            {
                // Leaving edit mode clears every IsSelected flag, removes the select-all header
                // and restores the button label; entering it adds the header as a non-selectable
                // row.
                if (_isEditMode) {
                    _isEditMode = false;
                    // ToList forces the lazy Select to run, so the flag is set on every item;
                    // without it no item would change.
                    _customAdapterforNotification.customerList.Select(c => { c.IsSelected = false; return c; }).ToList();
                    _customAdapterforNotification.NotifyDataSetChanged();
                    _filteredCustomerList.Clear();
                    _notificationListView.RemoveHeaderView(_selectAllLayout);
                    _editButton.Text = "Edit";
                }
                else {
                    _isEditMode = true;
                    _notificationListView.AddHeaderView(_selectAllLayout, null, false);
                    _customAdapterforNotification.NotifyDataSetChanged();
                    _editButton.Text = "Cancel";
                }

            };
            _selectAllButton.Click += (a, b) =>
            {
                // If every item is already selected this clears them all and greys the button;
                // otherwise it selects them all and tints it blue. All returns true for an empty
                // list, so an empty list takes the clearing path.
                if (_customAdapterforNotification.customerList.All(x => x.IsSelected)){
                    _customAdapterforNotification.customerList.Select(c => { c.IsSelected = false; return c; }).ToList();
                    _selectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    _customAdapterforNotification.NotifyDataSetChanged();
                }
                else {
                        _customAdapterforNotification.customerList.Select(c => { c.IsSelected = true; return c; }).ToList();
                        _selectAllButton.SetTextColor(Color.ParseColor("#17A2C4"));
                        _customAdapterforNotification.NotifyDataSetChanged();
                }
            };
        }

        /// <summary>
        /// Runs a search for the typed text on a background thread, then shows the result in the
        /// list. Empty text does nothing, and no connection shows a dialog instead.
        /// </summary>
        void SearchButtonClick()
        {
            if (!string.IsNullOrEmpty(_searchCustomerText.Text))
            {
                InternetConnectionDetector detector = new InternetConnectionDetector(this.ApplicationContext);
                var isConnectedTointernet = detector.isConnectingToInternet();
                if (isConnectedTointernet)
                {
                    try
                    {
                        // Brought to the front so the overlay covers the list while the search
                        // runs.
                        _loadingLayout.BringToFront();
                        _loadingLayout.Visibility = ViewStates.Visible;
                        new System.Threading.Thread(new ThreadStart(() => {
                            try
                            {
                                // The term "unknown", in any letter case, is answered with "No
                                // Result Found" without calling the view model, and
                                // _filteredCustomerList keeps its previous value.
                                if (_searchCustomerText.Text.ToLower() == "unknown") {
                                    RunOnUiThread(() => {
                                        _loadingLayout.Visibility = ViewStates.Gone;
                                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "No Result Found");                                   
                                    });
                                }
                                else
                                {
                                    _filteredCustomerList = _Vm.SearchCustomer(_searchCustomerText.Text);
                                }

                            }
                            catch
                            {
                                // A failed search shows an alert, but the steps below still run
                                // with whatever _filteredCustomerList holds.
                                RunOnUiThread(() => {
                                    _loadingLayout.Visibility = ViewStates.Gone;
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                                });
                            }

                            RunOnUiThread(() => {
                                if (_filteredCustomerList != null)
                                {
                                    // The adapter is null when no first page has been loaded yet,
                                    // so the search result becomes its first list; otherwise only
                                    // the list it shows is swapped.
                                    if (_customAdapterforNotification == null)
                                    {
                                        _customAdapterforNotification = new CustomAdapterForNotification(this, Resource.Layout.NotificationItem, _filteredCustomerList);
                                        _notificationListView.Adapter = _customAdapterforNotification;
                                    }
                                    else
                                    {
                                        _customAdapterforNotification.customerList = _filteredCustomerList;
                                        _customAdapterforNotification.NotifyDataSetChanged();
                                    }
                                    // An empty result leaves the empty list on screen and adds a
                                    // "No Result Found" alert.
                                    if (_customAdapterforNotification.customerList.Count == 0)
                                    {
                                        RunOnUiThread(() => {
                                            _loadingLayout.Visibility = ViewStates.Gone;
                                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "No Result Found");                                      
                                        });

                                    }
                                }
                            });
                            // Posted after the result block, so the overlay is hidden after the
                            // list is updated on every path, including the failure path.
                            RunOnUiThread(() => {
                                _loadingLayout.Visibility = ViewStates.Gone;
                            });
                        })).Start();
                        // Runs right after the thread starts, without waiting for the search, so
                        // the keyboard closes at once.
                        var inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                        inputManager.HideSoftInputFromWindow(_searchCustomerText.WindowToken, HideSoftInputFlags.None);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        ShowIntrenetConnectionDialog("Not able to connect to Mirevio\n Please check your network\n connection and try again.",false);
                    });
                }
            }
        }

        /// <summary>
        /// Fetches the next page and shows the enlarged full list. The list is disabled while
        /// loading so it can't be scrolled or tapped mid-update.
        /// </summary>
        void MoreButtonClick()
        {
            try
            {
                _loadingLayout.Visibility = ViewStates.Visible;
                _notificationListView.Focusable = false;
                _notificationListView.Enabled = false;

                new System.Threading.Thread(new ThreadStart(() => {
                    try
                    {
                        // ReloadData catches its own exceptions and shows a dialog, so this UI
                        // block still runs after a failed fetch and re-enables the list.
                        ReloadData();
                        RunOnUiThread(() => {
                            _customAdapterforNotification.customerList = _fullCustomerList;
                            _customAdapterforNotification.NotifyDataSetChanged();
                            _loadingLayout.Visibility = ViewStates.Gone;
                            _notificationListView.Focusable = true;
                            _notificationListView.Enabled = true;
                            // Hidden after a load; the scroll listener shows it again when the end
                            // of the list is reached.
                            _moreButton.Visibility = ViewStates.Gone;
                        });
                    }
                    catch
                    {

                    }
                })).Start();
            }
            catch (System.Exception exception)
            {
                // Only errors raised on this thread land here, such as from the view changes or
                // starting the thread; the background thread's errors stay inside it.
                string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(exception);
                ShowIntrenetConnectionDialog(exceptionMessage,true);
            }
        }

        /// <summary>
        /// Shows the More button only when the last row is on screen, the adapter holds at least 10
        /// customers and the view model has a NextUrl. Otherwise it hides the button.
        /// </summary>
        public class ScrollListenerImplementation : Java.Lang.Object, AbsListView.IOnScrollListener {
            SelectExistingCustomerActivity _activity;
            public ScrollListenerImplementation(SelectExistingCustomerActivity activity) {
                _activity = activity;
            }
            public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) {
                if (totalItemCount == 0) return;
                // Example: firstVisibleItem 12 and visibleItemCount 8 give 20; with totalItemCount
                // 20 the end is reached, while with 25 the button is hidden.
                int lastInScreen = firstVisibleItem + visibleItemCount;
                if (lastInScreen == totalItemCount) {
                    // The 10-item floor keeps More hidden for short lists, such as a small search
                    // result.
                    if (_activity._customAdapterforNotification.customerList != null && _activity._customAdapterforNotification.customerList.Count >= 10 && !string.IsNullOrEmpty(_activity._Vm.NextUrl)) {
                        _activity._moreButton.Visibility = ViewStates.Visible;
                    }
                }
                else {
                    _activity._moreButton.Visibility = ViewStates.Gone;
                }
            }
            public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
            {
            }
        }

        /// <summary>
        /// Posted through a Handler on the UI thread, then moves the first load onto a new thread
        /// so the network call doesn't block the UI.
        /// </summary>
        private class RunnableImplementationForCustomer : Java.Lang.Object, IRunnable
        {
            SelectExistingCustomerActivity _activity;
            public RunnableImplementationForCustomer(SelectExistingCustomerActivity activity)
            {
                _activity = activity;
            }
            void IRunnable.Run()
            {
                try {
                    new System.Threading.Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            _activity.LoadCustomerList();
                        }
                        catch (System.Exception exception)
                        {
                            string message = ExceptionHandlerClass.CheckExceptionHandle(exception);
                            _activity.RunOnUiThread(() => {
                                // LoadCustomerList catches its own exceptions, so this dialog
                                // covers only errors that escape it.
                                _activity.ShowIntrenetConnectionDialog(message, true);
                            });
                        }
                    })).Start();
                }
                catch (System.Exception exception)
                {
                    string message = ExceptionHandlerClass.CheckExceptionHandle(exception);

                    _activity.RunOnUiThread(() =>
                    {
                        _activity.ShowIntrenetConnectionDialog(message, true);
                    });
                }
            }
        }

        /// <summary>
        /// Loads the first page of customers. It runs on a background thread and touches views only
        /// through RunOnUiThread.
        /// </summary>
        public void LoadCustomerList() {
            try
            {
                // NextUrl is cleared before the fetch; the scroll listener shows More only while
                // it is non-empty.
                _Vm.NextUrl = string.Empty;
                _Vm.GetAllCustomer();
                if (_Vm.Customers != null)
                {
                    _fullCustomerList = _Vm.Customers;
                    // The adapter is built here, off the UI thread, and attached to the list below
                    // on the UI thread.
                    _customAdapterforNotification = new CustomAdapterForNotification(this, Resource.Layout.NotificationItem, _fullCustomerList);
                }
                RunOnUiThread(() => {
                    // If the view model gave no customers, this attaches whatever adapter is
                    // already held, which may be null.
                    _notificationListView.Adapter = _customAdapterforNotification;
                    _loadingLayout.Visibility = ViewStates.Gone;
                });

            }
            catch (System.Exception exception)
            {
                string message = ExceptionHandlerClass.CheckExceptionHandle(exception);
                RunOnUiThread(() => {
                    ShowIntrenetConnectionDialog(message, true);
                });
            }
        }

        /// <summary>
        /// Fetches the next page and appends it to _fullCustomerList. Unlike LoadCustomerList it
        /// keeps NextUrl and doesn't touch the adapter; MoreButtonClick points the adapter at the
        /// list afterwards.
        /// </summary>
        public void ReloadData() {
            try {
                _Vm.GetAllCustomer();
                if (_Vm.Customers != null) {
                    foreach (var item in _Vm.Customers) {
                        _fullCustomerList.Add(item);
                    }
                }
            }
            catch (System.Exception exception)
            {
                string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(exception);
                RunOnUiThread(() => {
                    ShowIntrenetConnectionDialog(exceptionMessage, true);
                });
            }
        }

        public string SerializeObject(Customer customer)
        {
            // ReferenceLoopHandling.Ignore makes Json.NET skip a property that would loop back to
            // an object already being written, instead of throwing.
            string serializeObject = JsonConvert.SerializeObject(customer, Formatting.Indented,
                              new JsonSerializerSettings
                              {
                                  ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                              });
            return serializeObject;
        }

        /// <summary>
        /// Shows the connection or error dialog with the given message. Its key listener finishes
        /// the whole activity on Back and consumes every key.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message,bool isLoad)
        {
            Dialog dialog = new Dialog(this, Resource.Style.CustomDialogTheme);

            dialog.SetContentView(Resource.Layout.IntrenetConnectionDialog);
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView tv = (TextView)dialog.FindViewById(Resource.Id.intenetTextView);
            tv.Text = message;
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // A dialog can't be shown on a finishing activity, so showing is skipped then; the
            // button is still wired below.
            if (!this.IsFinishing)
            {
                dialog.Show();
            }

            var font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button _buttonYes = (Button)dialog.FindViewById(Resource.Id.yesBtn);
            _buttonYes.Typeface = font;
            _buttonYes.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };

        }

        /// <summary>
        /// Shows the same dialog layout with a title and a message. No key listener is attached
        /// here, so Back keeps the dialog's default handling.
        /// </summary>
        public void ShowAlertDialogForAddAppointment(string alertmessage, string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.CustomDialogTheme);

            dialog.SetContentView(Resource.Layout.IntrenetConnectionDialog);
            TextView tvMessage = (TextView)dialog.FindViewById(Resource.Id.alertMessage);
            tvMessage.Text = alertmessage;
            TextView tvMessage2 = (TextView)dialog.FindViewById(Resource.Id.intenetTextView);
            tvMessage2.Text = message;

            DisplayMetrics metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            int width = metrics.WidthPixels;
            int height = metrics.HeightPixels;

            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (!this.IsFinishing)
            {
                dialog.Show();
            }

            Button _buttonYes = (Button)dialog.FindViewById(Resource.Id.yesBtn);
            _buttonYes.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };           
        }

        /// <summary>
        /// Used by ShowIntrenetConnectionDialog. Back closes the activity behind the dialog, and
        /// returning true for every key stops the dialog from handling any key itself.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            SelectExistingCustomerActivity activity;

            public KeyListenerImplementation(SelectExistingCustomerActivity activity)
            {
                this.activity = activity;
            }
            public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }

        /// <summary>
        /// Hides the loading overlay and resets the inner layout's scale and alpha to 1, so it
        /// shows at full size next time.
        /// </summary>
        private class HideLoading : Java.Lang.Object, IRunnable
        {
            RelativeLayout _loadingLayout;
            LinearLayout _loadingLinearLayout;
            public HideLoading(RelativeLayout loadingLayout, LinearLayout loadingLinearLayout)
            {
                _loadingLayout = loadingLayout;
                _loadingLinearLayout = loadingLinearLayout;
            }
            void IRunnable.Run()
            {
                _loadingLayout.Visibility = ViewStates.Gone;
                _loadingLinearLayout.ScaleX = 1f;
                _loadingLinearLayout.ScaleY = 1f;
                _loadingLinearLayout.Alpha = 1f;
            }
        }

        /// <summary>
        /// Returns the given view to normal scale, with the default ViewPropertyAnimator animation.
        /// </summary>
        private class EndAnimationRunnable : Java.Lang.Object, IRunnable
        {
            RelativeLayout parentView;

            public EndAnimationRunnable(RelativeLayout parentView)
            {
                this.parentView = parentView;
            }
            void IRunnable.Run()
            {
                parentView.Animate().ScaleX(1).ScaleY(1);
            }
        }

        /// <summary>
        /// Turns a RecentSearchCustomer into a Customer and acts on it according to
        /// _isTabbedScreenOpen, then returns the tapped row's view to normal scale.
        /// </summary>
        private class ImplementRunnable : Java.Lang.Object, IRunnable
        {
            SelectExistingCustomerActivity _activity;
            RecentSearchCustomer _selectedItem;
            RelativeLayout _parentView;
            public ImplementRunnable(SelectExistingCustomerActivity activity, RecentSearchCustomer selectedItem, RelativeLayout parentView)
            {
                _activity = activity;
                _selectedItem = selectedItem;
                _parentView = parentView;
            }
            void IRunnable.Run()
            {
                Customer customer = new Customer();
                customer.Id = _selectedItem.Id;
                customer.FirstName = _selectedItem.Name;
                customer.ProfilePicture = _selectedItem.ProfilePicture;
                customer.UserName = _selectedItem.UserName;
                customer.RegistrationDate = _selectedItem.RegisteredDate;
   
                if (_activity._isTabbedScreenOpen)
                {
                    // In tabbed mode the STAFF role gets a message instead of the detail screen.
                    if (_activity._Vm.GetRole().Trim() == "STAFF") {
                        _activity.RunOnUiThread(() => {
                            JsonConvertionHelper.ShowAlertDialog(_activity, "Message", "Customer information not available in staff login.");
                        });
                    }
                    else
                    {
                        Intent intent = new Intent(_activity, typeof(CustomerDetailActivity));
                        intent.PutExtra("Object",customer.Id);
                        CustomerDetailViewModel _ViewModel = new CustomerDetailViewModel();
                        try
                        {
                            // Fetches the details synchronously before starting the activity, so a
                            // failure shows a dialog and the detail screen does not open.
                            _ViewModel.GetCustomerDetail(customer.Id);                                
                            intent.PutExtra("name", customer.FullName);
                            intent.PutExtra("image", _ViewModel.Customer.ProfilePicture);
                            // Request code 0 is checked in OnActivityResult, which reloads the
                            // list when the detail screen comes back cancelled.
                            _activity.StartActivityForResult(intent, 0);
                        }
                        catch (System.Exception exception)
                        {
                            string message = ExceptionHandlerClass.CheckExceptionHandle(exception);
                            _activity.RunOnUiThread(()=> {
                                _activity.ShowIntrenetConnectionDialog(message,false);
                            });
                        }
                    }

                }
                else
                {
                    // In pick mode the caller's appointment JSON is read, given the chosen
                    // customer and sent back as "object1"; with no JSON the result carries no
                    // appointment data.
                    var objectString = _activity.Intent.GetStringExtra("ObjectString");
                    Intent intent = new Intent(_activity, typeof(AddAppointmentActivity));
                    if (!string.IsNullOrEmpty(objectString))
                    {
                        var createAppointmentObject = _activity.DeserializeObject(objectString);
                        createAppointmentObject.SelectedCustomer = customer;
                        objectString = _activity.SerializeObject(createAppointmentObject);
                        intent.PutExtra("object1", objectString);
                    }
                    _activity.SetResult(Android.App.Result.Ok, intent);
                    _activity.Finish();
                }
                // Runs on every path, including after Finish, so the tapped row is always scaled
                // back.
                _parentView.Animate().ScaleX(1).ScaleY(1);
            }
        }
        /// <summary>
        /// Restores the AppointmentCreateViewModel the caller passed as JSON, so the picked
        /// customer can be set on it.
        /// </summary>
        public AppointmentCreateViewModel DeserializeObject(string appointmentCreateViewModelObjectString)
        {
            var appointmentCreateViewModel = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
            return appointmentCreateViewModel;
        }

        public string SerializeObject(AppointmentCreateViewModel appointmentCreateViewModel) {
            string serializeObject = JsonConvert.SerializeObject(appointmentCreateViewModel, Formatting.Indented,
                           new JsonSerializerSettings
                           {
                               ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                           });
            return serializeObject;
            
        }

        /// <summary>
        /// Installed as the process-wide default for uncaught Java exceptions; any such exception
        /// ends the process with exit code 0.
        /// </summary>
        private class AppExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
        {
            public void UncaughtException(Java.Lang.Thread thread, Throwable ex)
            {
                System.Environment.Exit(0);
            }
        }

        private void InitializeComponents()
        {
            // Set on every creation of this activity, replacing any handler set elsewhere.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new AppExceptionHandler(); //Handle error when app crashed unexpected.
            SetContentView(Resource.Layout.SelectExistingCustomerScreen);
            RequestedOrientation = ScreenOrientation.Portrait;

            // AdjustNothing keeps the layout from resizing or panning when the soft keyboard
            // opens.
            Window.SetSoftInputMode(SoftInput.AdjustNothing);
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            ImageView backGroundImageView = FindViewById<ImageView>(Resource.Id.backImageView);

            if (MainApp.ImageBitmap != null)
            {

                backGroundImageView.SetImageBitmap(MainApp.ImageBitmap);
            }
            // Both lists start empty, so paging and the edit-mode Clear have a list to work on
            // before the first load finishes.
            _fullCustomerList = new List<Customer>();
            _filteredCustomerList = new List<Customer>();

            _Vm = new CustomerSearchViewModel();
            _backTemplateText = FindViewById<TextView>(Resource.Id.templateTextView);
            _addTextView = FindViewById<TextView>(Resource.Id.addTextView);

            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonlayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _moreButton = FindViewById<Button>(Resource.Id.moreButton);
            _editButton = FindViewById<Button>(Resource.Id.editButton);
            // The edit button starts hidden; edit mode can be entered only if it is made visible.
            _editButton.Visibility = ViewStates.Gone;

            _searchCustomerButton = FindViewById<Button>(Resource.Id.searchCustomerButton);
            _searchCustomerButton.SetTextColor(Color.White);
            _notificationListView = FindViewById<ListView>(Resource.Id.notificationListView);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            View headerView = new View(this);
            headerView.SetMinimumHeight(700);
            headerView.SetBackgroundColor(Color.White);

            _searchCustomerText = FindViewById<EditText>(Resource.Id.searchCustomerText);
            _searchCustomerText.Hint = "Search by name email";
            _searchCustomerText.Gravity = GravityFlags.Center;
            _searchCustomerText.SetTextColor(Color.Black);
            _searchCustomerText.SetHintTextColor(Color.LightGray);
            // The cursor stays hidden until the box is tapped, even though the box gets focus
            // below.
            _searchCustomerText.SetCursorVisible(false);
            _searchCustomerText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchCustomerButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            var backFont = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _backButton.Typeface = backFont;
            _backTemplateText.Text = "Customers";
           
            _searchCustomerText.Focusable = true;
            _searchCustomerText.FocusableInTouchMode = true;
            // Focus starts in the search box.
            _searchCustomerText.RequestFocus();
            _backTemplateText.Visibility = ViewStates.Visible;

            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                _backButton.SetBackgroundResource(Resource.Drawable.statusBarImage1);
            }

            // Any extras but Home's "NotificationAvailable" flag mean the screen was opened to pick
            // a customer for an appointment. Otherwise it is tabbed mode, where a pick opens details.
            Bundle extra = Intent.Extras;
            if (extra != null && Intent.GetStringExtra("NotificationAvailable") == null)
            {
                _isTabbedScreenOpen = false;
            }
            else
            {
                _isTabbedScreenOpen = true;
            }
            _notificationListView.Visibility = ViewStates.Visible;

            // The select-all row is built in code, not from the layout, and is added to the list
            // as a header only while edit mode is on.
            _selectAllLayout = new RelativeLayout(this);

            _selectAllLayout.SetBackgroundColor(Color.White);
            _selectAllLayout.SetPadding(20, 30, 0, 30);
            _selectAllButton = new Button(this);
            _selectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
            _selectAllButton.SetMinHeight(50);
            _selectAllButton.TextSize = 15;
            _selectAllButton.Text = "Select All";
            _selectAllButton.SetBackgroundColor(Color.Transparent);
            _selectAllButton.SetSingleLine();
            _selectAllButton.SetMinWidth(200);
            _selectAllButton.Enabled = true;
            _selectAllButton.Clickable = true;
            _selectAllLayout.AddView(_selectAllButton);
        }


        /// <summary>
        /// Reloads the customer list from the first page when the detail screen (code 0) comes back
        /// cancelled or AddNewCustomer (code 1) returns Ok; other results change nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Check which request we're responding to
            if (requestCode == 0 && resultCode == Result.Canceled)
            {
                InternetConnectionDetector detector = new InternetConnectionDetector(this.ApplicationContext);
                var isConnectedTointernet = detector.isConnectingToInternet();
                if (isConnectedTointernet)
                {
                    // Same reload path as OnCreate: overlay first, then a delayed post that starts
                    // the background load, which replaces _fullCustomerList and the adapter.
                    _loadingLayout.Visibility = ViewStates.Visible;
                    new Handler().PostDelayed(new RunnableImplementationForCustomer(this), 100);
                }
                else
                {
                    ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.",true);
                }
            }

            if (requestCode == 1 && resultCode == Result.Ok)
            {
                InternetConnectionDetector detector = new InternetConnectionDetector(this.ApplicationContext);
                var isConnectedTointernet = detector.isConnectingToInternet();
                if (isConnectedTointernet)
                {
                    _loadingLayout.Visibility = ViewStates.Visible;
                    new Handler().PostDelayed(new RunnableImplementationForCustomer(this), 100);
                }
                else
                {
                    ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.",true);
                }
            }
        }
    }
}
