/*
 * Lets the user pick a customer, either from a list of recent searches or from the results of a
 * typed search, and then opens that customer's detail screen or hands the customer back to the
 * screen that started this one. OnCreate wires the views, posts RunnableImplementationForCustomer
 * to load recent searches on a worker thread and show them through LoadData, and attaches the
 * text, search, list and button handlers. Searches and recent-search loads run on background
 * threads that write the shared fields _customerFullList, _recentCustomerList and the two
 * adapters, then use RunOnUiThread to change views. Whether the starting intent carried extras
 * decides the mode: with no extras a pick opens CustomerDetailActivity, otherwise the pick is
 * serialized to JSON and returned through SetResult before Finish. The nested Java runnables and
 * listeners serve as animation end actions, the loading-overlay reset, the recent-list click
 * handler and the dialog key handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using static Android.Widget.AdapterView;
using Java.Lang;
using Android.Graphics;
using Android.Text;
using Android.Views.InputMethods;
using Android.Util;
using Boolean = System.Boolean;

namespace PrideRio.Droid
{
    /// <summary>
    /// Customer Activity
    /// </summary>
    [Activity(Label = "SearchCustomerActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class SearchCustomerActivity : Activity
    {
        //Class level declaration
        private ListView _customerListView, _customerDetailListView;
        private EditText _searchCustomerText;
        /// <summary>
        /// Created in InitializeComponents; it supplies search results, the stored recent searches
        /// and the user's role, and records new recent picks.
        /// </summary>
        private PrideRio.Core.ViewModel.CustomerSearchViewModel _Vm;
        private TextView _backTemplateText, _addTextView, _customerLaterIcon, _customerLaterText;
        private Button _searchCustomerButton,_backButton, _moreButton;
        /// <summary>
        /// Built on the search worker thread from _customerFullList and attached to
        /// _customerDetailListView only on the UI thread.
        /// </summary>
        private CustomAdapterForSelectCustomer _customAdapterForSelectCustomer;
        /// <summary>
        /// Built on a worker thread in RunnableImplementationForCustomer and rebuilt on the UI
        /// thread after each tap on a search result.
        /// </summary>
        private CustomAdapterForRecentCustomerSearch _customAdapterforRecentCustomerSearch;
        /// <summary>
        /// _loadingLayout is the overlay shown while recent searches load or a search runs;
        /// HideLoading hides it again.
        /// </summary>
        private RelativeLayout _backButtonLayout, _loadingLayout;
        /// <summary>
        /// ListViewItemClickListener reads a tapped recent entry from this list by position, so it
        /// is replaced whenever the recent adapter is replaced, keeping both in step.
        /// </summary>
        List<RecentSearchCustomer> _recentCustomerList;
        /// <summary>
        /// Holds the latest search result. It starts as an empty list, and a failed search leaves
        /// the previous value in place.
        /// </summary>
        List<PrideRio.Core.Data.Models.Customer> _customerFullList;
        /// <summary>
        /// True when the activity was started with no intent extras; a pick then opens the detail
        /// screen instead of returning a result.
        /// </summary>
        bool _isTabbedScreenOpen;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Installed for the whole process, not only this activity, so an uncaught Java
            // exception on any thread ends the app through AppExceptionHandler.
            Thread.DefaultUncaughtExceptionHandler = new AppExceptionHandler();
            SetContentView(Resource.Layout.SearchCustomer);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Must follow SetContentView because it looks the views up, and must precede the lines
            // below that use _backButton and _searchCustomerText.
            InitializeComponents();
            // AdjustNothing stops the window from resizing or panning when the soft keyboard opens
            // over the search field.
            Window.SetSoftInputMode(SoftInput.AdjustNothing);
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // SetStatusBarColor exists only from API 21, so both the status bar colour and the
            // alternate back-arrow drawable are applied only on those devices.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                _backButton.SetBackgroundResource(Resource.Drawable.ic_arrow_back_signin);
            }
            //To Load Image from MainApp To ImageView
            ImageView profilePicImageView = FindViewById<ImageView>(Resource.Id.mainProfilePicImageView);
            // With no stored profile bitmap the image view keeps whatever image the layout gives
            // it.
            if (MainApp.ImageBitmap != null)
            {
                profilePicImageView.SetImageBitmap(MainApp.ImageBitmap);
            }
            //To focus in textinput
            _searchCustomerText.Focusable = true;
            _searchCustomerText.FocusableInTouchMode = true;
            _searchCustomerText.RequestFocus();

            // Any extras at all switch to returning-a-result mode; the caller's ObjectString, if
            // present, is read later when a customer is picked.
            Bundle localBundle = this.Intent.Extras;
            if (localBundle != null)
            {
                _isTabbedScreenOpen = false;
            }
            else
            {
                _isTabbedScreenOpen = true;
            }
            //To Check Internet Connection on onCreate event
            InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
            // Checked once here; the search button checks again on each click because the state
            // may change while the screen is open.
            Boolean isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                // The overlay is shown before the posted load starts; every path of the runnable
                // ends by hiding it again, either directly or through HideLoading.
                _loadingLayout.Visibility = ViewStates.Visible;
                (new Handler()).PostDelayed(new RunnableImplementationForCustomer(this), 100);
            }
            else
            {
                // Without a connection the recent searches are not loaded at all; the dialog's
                // button closes it only once a connection is found, and Back finishes the
                // activity.
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.", true);
            }
            //To  on Change text Event
            _searchCustomerText.TextChanged += (sender, e) =>
            {
                // Runs on every edit, including edits that clear the field; the button colour is
                // set here and reset to white below when the text becomes blank.
                _searchCustomerText.Gravity = GravityFlags.Center;
                _searchCustomerButton.SetTextColor(Color.ParseColor("#17a2c4"));
                // The worker thread only posts back to the UI thread, so the blank check below
                // runs on the UI thread after the current event returns.
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        RunOnUiThread(() =>
                        {
                            // Text that is blank after Trim, for example a field holding only "
                            // ", restores the recent-search list in place of the results list.
                            if (_searchCustomerText.Text.ToString().Trim().Equals(""))
                            {
                                _searchCustomerButton.SetTextColor(Color.White);
                                _customerDetailListView.Visibility = ViewStates.Gone;
                                _customerListView.Visibility = ViewStates.Visible;
                            }
                        });
                    }
                    catch { }
                }).Start();
            };
            //To  on Click text edit Event
            _searchCustomerText.Click += (a, b) =>
            {
                _searchCustomerText.SetCursorVisible(true);
                // Tapping the field while results are shown switches back to the recent list, so
                // the user sees recent picks while editing the query.
                if (_customerListView.Visibility == ViewStates.Gone)
                {
                    _customerListView.Visibility = ViewStates.Visible;
                    _customerDetailListView.Visibility = ViewStates.Gone;
                }
            };

            //To get click event of search button 
            _searchCustomerButton.Click += (sender, e) =>
            {
                // Only an empty field is ignored; whitespace-only text is not empty and is still
                // sent to the search.
                if (!string.IsNullOrEmpty(_searchCustomerText.Text))
                {
                    // Reassigns the variable captured from OnCreate, so the connection state is
                    // fresh for each search.
                    isInternetPresent = cd.isConnectingToInternet();
                    if (isInternetPresent)
                    {
                        try
                        {
                            // The overlay is shown on the UI thread before the worker starts, and
                            // the end-of-thread animation below hides it in every path.
                            _loadingLayout.Visibility = ViewStates.Visible;
                            new System.Threading.Thread(() =>
                            {
                                try
                                {
                                    // The word "unknown", in any letter case, is answered with "No
                                    // Result Found" without calling the view model.
                                    if (_searchCustomerText.Text.ToLower() == "unknown")
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            _loadingLayout.Visibility = ViewStates.Gone;
                                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "No Result Found");
                                        });
                                    }
                                    else
                                    {

                                        // SearchCustomer runs on this worker thread and its result
                                        // replaces the shared list read below and by nothing else
                                        // on this thread.
                                        _customerFullList = _Vm.SearchCustomer(_searchCustomerText.Text);
                                    }
                                }
                                catch
                                {
                                    // After this alert the thread carries on to the result
                                    // handling below, using _customerFullList as it stood before
                                    // this search.
                                    RunOnUiThread(() =>
                                    {
                                        _loadingLayout.Visibility = ViewStates.Gone;
                                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                                    });
                                }
                                // The adapter is created here on the worker thread, but it is only
                                // attached to the list view inside RunOnUiThread.
                                if (_customerFullList != null)
                                {
                                    _customAdapterForSelectCustomer = new CustomAdapterForSelectCustomer(this, Resource.Layout.SelectCustomer, _customerFullList);
                                    // A search that returns an empty list shows "No Result Found"
                                    // and leaves the previous rows and list visibility as they
                                    // were.
                                    if (_customAdapterForSelectCustomer.Count == 0)
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            _loadingLayout.Visibility = ViewStates.Gone;
                                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "No Result Found");
                                        });
                                    }
                                    else
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            // Makes the results list the visible one and hides the
                                            // recent list before the new adapter is attached.
                                            if (_customerDetailListView.Visibility == ViewStates.Gone)
                                            {
                                                _customerDetailListView.Visibility = ViewStates.Visible;
                                                _customerListView.Visibility = ViewStates.Gone;
                                            }
                                            _customerDetailListView.Adapter = _customAdapterForSelectCustomer;
                                        });
                                    }
                                }
                                // Runs at the end of every search path. The inner progress layout
                                // grows to 1.5 times its size and fades to transparent over 200
                                // ms, then HideLoading hides the overlay and puts scale and alpha
                                // back to 1 for the next load.
                                RunOnUiThread(() =>
                                {
                                    LinearLayout layout_progress_bar_internal = FindViewById<LinearLayout>(Resource.Id.layout_progress_bar_internal);
                                    layout_progress_bar_internal.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).
                                    WithEndAction(new HideLoading(_loadingLayout, layout_progress_bar_internal));
                                });
                            }).Start();
                            //To remove keyboard after getting search result
                            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                            // Runs on the UI thread right after the worker starts, so the keyboard
                            // closes without waiting for the search to finish.
                            imm.HideSoftInputFromWindow(_searchCustomerText.WindowToken, 0);
                        }
                        catch { }
                    }
                    else
                    {
                        // Already on the UI thread here, so this only queues the dialog; the
                        // offline message replaces the search for this click.
                        RunOnUiThread(() =>
                        {
                            ShowIntrenetConnectionDialog("Not able to connect to Mirevio\n Please check your network\n connection and try again.", false);
                        });
                    }
                    // Any non-empty submission hides the recent list, including offline clicks and
                    // searches that end with an alert.
                    _customerListView.Visibility = ViewStates.Gone;
                }
            };
            //On item click event in recent search view
            _customerListView.OnItemClickListener = new ListViewItemClickListener(this);
            //On item click event in result view
            _customerDetailListView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
            {
                // The result list never gets a header view, so the tap position indexes the shown
                // adapter directly. A later search replaces _customerFullList on its worker thread
                // and leaves these rows when it finds nothing, so the rows are read from the adapter.
                Core.Data.Models.Customer customer = ((CustomAdapterForSelectCustomer)_customerDetailListView.Adapter)[e.Position];
                // The row's root view is cast so the press animation at the end of this handler
                // can be run on it.
                RelativeLayout parentView = (RelativeLayout)e.View;
                //Save in Recent Search
                RecentSearchCustomer recentSearchCustomer = new RecentSearchCustomer();
                // A recent-search entry is built from the picked customer; RegisteredDate is set
                // to the moment of the pick, not to the customer's own registration date.
                recentSearchCustomer.Id = customer.Id;
                recentSearchCustomer.Name = customer.FullName;
                recentSearchCustomer.UserName = customer.UserName;
                recentSearchCustomer.RegisteredDate = DateTime.Now;
                recentSearchCustomer.ProfilePicture = customer.ProfilePicture;
                //Save to recent search
                _Vm.AddRecentSearchCustomer(recentSearchCustomer, true);

                //If navigation from tabbed screen
                if (_isTabbedScreenOpen)
                {
                    // The role is compared after Trim and with exact case, so only "STAFF" sees
                    // this message and does not reach the detail screen.
                    if (_Vm.GetRole().Trim()=="STAFF")
                    {
                        RunOnUiThread(() =>
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Message",
                               "Customer information not available in staff login.");
                        });       
                    }
                    else
                    {
                        // Request code 0 is started here; OnActivityResult acts only on code 1, so
                        // returning from the detail screen changes nothing here.
                        Intent intent = new Intent(this, typeof(CustomerDetailActivity));
                        intent.PutExtra("Object", customer.Id);
                        intent.PutExtra("name", customer.FullName);
                        intent.PutExtra("image", customer.ProfilePicture);
                        StartActivityForResult(intent, 0);
                    }
                        
                }
                else if (!_isTabbedScreenOpen)
                {
                    // The caller's appointment state, if it sent one, is deserialized, given the
                    // picked customer and serialized back as "object1"; without it the customer
                    // alone goes back as JSON under "customer". Either way the result is Ok and
                    // the activity finishes.
                    string stringObj = this.Intent.GetStringExtra("ObjectString");
                    Intent intent = new Intent(this, typeof(AddAppointmentActivity));
                    intent.PutExtra("IsCustomer", true);
                    if (!string.IsNullOrEmpty(stringObj))
                    {
                        AppointmentCreateViewModel appointMentCreateViewModel = DeserializeObject(stringObj);
                        appointMentCreateViewModel.SelectedCustomer = customer;
                        stringObj = SerializeObject(appointMentCreateViewModel);
                        intent.PutExtra("object1", stringObj);
                    }
                    else
                    {
                        string customerobj = SerializeObject(customer);
                        intent.PutExtra("customer", customerobj);
                    }
                    SetResult(Result.Ok, intent);
                    Finish();
                }
                // The recent list is reloaded after every result tap, even in the mode above where
                // Finish has already been called, so the just-saved pick appears in it.
                _Vm.GetAllRecentSearchedCustomer();
                if (_Vm.RecentSearchCustomer != null)
                {
                    if (_Vm.RecentSearchCustomer.Count > 0)
                    {
                        // The list field is replaced together with the adapter so
                        // ListViewItemClickListener keeps indexing the same rows the list shows.
                        _recentCustomerList = _Vm.RecentSearchCustomer.Distinct().ToList();
                        //To Add Header view
                        if (_customerListView.HeaderViewsCount == 0)
                        {
                            // The header is added only when none exists; LoadData adds one on the
                            // first load, so a later refresh finds a count of 1 and skips this.
                            TextView textView = new TextView(this);
                            textView.Text = "Recent Searches";
                            textView.TextSize = 15;
                            textView.SetBackgroundColor(Color.Transparent);
                            textView.SetTextColor(Color.Black);
                            textView.SetPadding(20, 15, 6, 15);
                            _customerListView.AddHeaderView(textView, null, false);
                        }
                        //To solve the problem of title Recent Search not showing after load again
                        _customerListView.AddFooterView(new View(this), null, false);
                        // A new adapter over the refreshed list replaces the old one so that the
                        // list view picks up the new rows.
                        _customAdapterforRecentCustomerSearch = new CustomAdapterForRecentCustomerSearch(this, Resource.Layout.SearchItemCustomerSearch, _recentCustomerList);
                        _customerListView.Adapter = _customAdapterforRecentCustomerSearch;
                    }
                }
                // Perform a scale animation 
                parentView.Animate().ScaleXBy(parentView.ScaleX).ScaleX(parentView.ScaleX - 0.07f).ScaleYBy(parentView.ScaleY).ScaleY(parentView.ScaleY - 0.1f).WithEndAction(new EndAnimationRunnable(parentView));
               
            };

            //Event trigger when pressing back button
            _backButton.Click += (a, b) =>
            {
                // The keyboard is asked to stay hidden before Finish closes the screen.
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
                Finish();
            };
            //To get data from Add New customer activity
            _addTextView.Click += (a, b) =>
            {
                // In the appointment flow the caller's ObjectString and an "AddAppointment" marker
                // are forwarded; otherwise only the "CustomerList" flag is sent. Request code 1
                // makes OnActivityResult pass the new customer straight back.
                string stringObj = this.Intent.GetStringExtra("ObjectString");
                Intent intent = new Intent(this, typeof(AddNewCustomer));
                if (!string.IsNullOrEmpty(stringObj))
                {
                    intent.PutExtra("ObjectString", stringObj);
                    intent.PutExtra("AddAppointment", "AddAppointment");
                }
                else
                {
                    intent.PutExtra("CustomerList", true);
                }

                StartActivityForResult(intent, 1);
            };
            // Returns Customer.CreateUnknownCustomer as the pick; when the caller sent no
            // ObjectString the returned intent carries only the IsCustomer flag.
            _customerLaterText.Click += (a, b) =>
              {
                  string stringObj = this.Intent.GetStringExtra("ObjectString");
                  Intent intent = new Intent(this, typeof(AddAppointmentActivity));
                  intent.PutExtra("IsCustomer", true);
                  PrideRio.Core.Data.Models.Customer customer = Core.Data.Models.Customer.CreateUnknownCustomer();
                  if (!string.IsNullOrEmpty(stringObj))
                  {
                      AppointmentCreateViewModel appointMentCreateViewModel = DeserializeObject(stringObj);
                      appointMentCreateViewModel.SelectedCustomer = customer;

                      stringObj = SerializeObject(appointMentCreateViewModel);
                      intent.PutExtra("object1", stringObj);
                  }
                  SetResult(Result.Ok, intent);
                  Finish();
              };
        }
        /// <summary>
        /// Return back from Add New Customer after adding a customer
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
           // Only a return from the add-customer screen (code 1) with data is acted on: its intent
           // becomes this screen's result and the screen closes, so the new customer reaches the
           // original caller. A return with no data keeps this screen open.
           if (requestCode == 1 && data != null)
            {
                SetResult(Result.Ok, data);
                Finish();
            }
        }
        /// <summary>
        /// Load recent search data
        /// </summary>
        public void LoadData()
        {
            // Called on the UI thread by RunnableImplementationForCustomer only when there are
            // recent searches, after it has built _customAdapterforRecentCustomerSearch; it adds
            // the header without checking, which is why later refreshes find one already there.
            _loadingLayout.Visibility = ViewStates.Visible;
            TextView textView = new TextView(this);
            textView.Text = "Recent Searches";
            textView.TextSize = 15;
            textView.SetBackgroundColor(Color.Transparent);
            textView.SetTextColor(Color.Black);
            textView.SetPadding(20, 15, 6, 15);
            _customerListView.AddHeaderView(textView, null, false);
            //To solve the problem of title Recent Search not showing after load again
            _customerListView.AddFooterView(new View(this), null, false);
            _customerListView.Adapter = _customAdapterforRecentCustomerSearch;
            LinearLayout layout_progress_bar_internal = FindViewById<LinearLayout>(Resource.Id.layout_progress_bar_internal);
            layout_progress_bar_internal.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0)
                .SetDuration(200).WithEndAction(new HideLoading(_loadingLayout, layout_progress_bar_internal));

            // The overlay is hidden at once while the fade animation still runs; HideLoading then
            // sets Gone again and restores the progress layout's scale and alpha.
            _loadingLayout.Visibility = ViewStates.Gone;

        }
        /// <summary>
        /// To Get String format of customer object
        /// </summary>
        /// <param name="customer"></param>
        public string SerializeObject(Core.Data.Models.Customer customer)
        {

            // Json.NET writes indented JSON, and ReferenceLoopHandling.Ignore skips properties
            // that would loop back to an object already being written instead of throwing.
            string customertXml = JsonConvert.SerializeObject(customer, Formatting.Indented,
                 new JsonSerializerSettings
                 {
                     ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                 });
            return customertXml;
        }
        /// <summary>
        /// To Show Alert Dialog
        /// </summary>
        /// <param name="message"></param>
        /// <param name="isLoad"></param>
        public void ShowIntrenetConnectionDialog(string message, bool isLoad)
        {
            //Load Custom Dialog Layout
            Dialog dialog = new Dialog(this, Android.Resource.Style.ThemeHoloLightNoActionBarFullscreen);
            // A full-screen dialog reusing the confirmation-email layout, whose message text view
            // receives the given text.
            dialog.SetContentView(Resource.Layout.SendConfirmationEmail);
            // The key listener closes the whole activity on Back, so the dialog cannot be
            // dismissed back onto this screen with that key.
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));

            TextView messageText = (TextView)dialog.FindViewById(Resource.Id.messageTextView);
            messageText.Text = message;
            // To Show AlertDialog at maximum width and height
            DisplayMetrics displayMetrics = new DisplayMetrics();
            // The dialog window is sized to the display's full pixel width and height.
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            int displayWidth = displayMetrics.WidthPixels;
            int displayHeight = displayMetrics.HeightPixels;
            dialog.Window.SetLayout(displayWidth, displayHeight);
            // Show is skipped while the activity is finishing; the button below is wired either
            // way.
            if (IsFinishing == false)
                dialog.Show();
            //Get font for icons
            Typeface fontawesome = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            // The cancel button uses the icon font loaded just above, so its label is drawn as an
            // icon.
            Button _cancelButton = (Button)dialog.FindViewById(Resource.Id.cancel_button);
            _cancelButton.Typeface = fontawesome;
            // The button rechecks the connection and closes the dialog only when one is present;
            // while offline a tap leaves the dialog open.
            _cancelButton.Click += (a, b) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                Boolean isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }
        /// <summary>
        /// To Show Alert Dialog
        /// </summary>
        /// <param name="alertmessage"></param>
        /// <param name="message"></param>
        public void ShowAlertDialogForAddAppointment( string alertmessage, string message)
        {
            //Load Custom Dialog Layout
            Dialog dialog = new Dialog(this, Android.Resource.Style.ThemeHoloLightNoActionBarFullscreen);
            // Same pattern as the connection dialog but with a title and a message, a wrap-content
            // window and a button that always closes it.
            dialog.SetContentView(Resource.Layout.AlertMessageDialogForAppointment);
            TextView headerMessage = (TextView)dialog.FindViewById(Resource.Id.alertMessageTextView);
            headerMessage.Text = alertmessage;
            TextView messageText = (TextView)dialog.FindViewById(Resource.Id.messageTextView);
            messageText.Text = message;
            DisplayMetrics displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            int displayWidth = displayMetrics.WidthPixels;
            int displayHeight = displayMetrics.HeightPixels;
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (IsFinishing == false)
                dialog.Show();
            Button _cancelButton = (Button)dialog.FindViewById(Resource.Id.cancel_button);
            _cancelButton.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };

        }
        /// <summary>
        /// Key listener for the connection dialog. OnKey returns true for every key, so the dialog
        /// never handles keys itself; Back also finishes the activity behind it.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            private SearchCustomerActivity activity;
            public KeyListenerImplementation(SearchCustomerActivity activity)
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
        /// To Get AppointmentCreateViewModel Object
        /// </summary>
        /// <param name="appointmentCreateViewModelObjectString"></param>
        public PrideRio.Core.ViewModel.AppointmentCreateViewModel DeserializeObject(string appointmentCreateViewModelObjectString)
        {

            // Json.NET maps the string to a new AppointmentCreateViewModel; a string that is not
            // valid JSON for that type makes this throw.
            AppointmentCreateViewModel appointmentCreateViewModel =
              JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
            return appointmentCreateViewModel;
        }
        /// <summary>
        /// To Get String format of AppointmentCreateViewModel object
        /// </summary>
        /// <param name="appointmentCreateViewModel"></param>
        public string SerializeObject(PrideRio.Core.ViewModel.AppointmentCreateViewModel appointmentCreateViewModel)
        {

            // Same settings as the Customer overload: indented output with reference loops
            // skipped.
            string appointMentViewModelXml = JsonConvert.SerializeObject(appointmentCreateViewModel, Formatting.Indented,
                 new JsonSerializerSettings
                 {
                     ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                 });
            return appointMentViewModelXml;
        }
        /// <summary>
        /// To initialize all components in layout
        /// </summary>
        private void InitializeComponents()
        {
            // The view model and both lists are created before any handler or background load can
            // read them, so the first search and first recent load never see null fields.
            _Vm = new CustomerSearchViewModel();
            _customerFullList = new List<Core.Data.Models.Customer>();
            _recentCustomerList = new List<Core.Data.Models.RecentSearchCustomer>();
            _backTemplateText = FindViewById<TextView>(Resource.Id.backTemplateTextView);
            _addTextView = FindViewById<TextView>(Resource.Id.addTextView);
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);
            _moreButton = FindViewById<Button>(Resource.Id.moreButton);
            _moreButton.Visibility = ViewStates.Gone;
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _searchCustomerButton = FindViewById<Button>(Resource.Id.searchCustomerButton);
            _customerListView = FindViewById<ListView>(Resource.Id.customerListView);
            _customerListView.SetSelector(Resource.Drawable.ripple_column_selection);
            _customerDetailListView = FindViewById<ListView>(Resource.Id.customerDetailListView);
            _customerDetailListView.SetSelector(Resource.Drawable.ripple_column_selection);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            View emptyView1 = new View(this);
            emptyView1.SetMinimumHeight(700);
            emptyView1.SetBackgroundColor(Color.White);

            _customerListView.SetFooterDividersEnabled(false);
            _customerListView.SetHeaderDividersEnabled(false);
            _customerDetailListView.SetFooterDividersEnabled(false);
            _customerDetailListView.SetHeaderDividersEnabled(false);
            _customerListView.DividerHeight = 0;
            _customerDetailListView.DividerHeight = 0;
            _searchCustomerText = FindViewById<EditText>(Resource.Id.searchCustomerText);
            _searchCustomerText.Hint = "username@example.com";
            _searchCustomerText.Gravity = GravityFlags.Center;
            _searchCustomerText.SetTextColor(Color.Black);
            _searchCustomerText.SetHintTextColor(Color.LightGray);
            // The cursor stays hidden until the user taps the field, where the click handler turns
            // it on.
            _searchCustomerText.SetCursorVisible(false);
            _searchCustomerText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchCustomerButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _customerLaterText = FindViewById<TextView>(Resource.Id.customerLaterText);
            _customerLaterText.Visibility = ViewStates.Gone;
            _customerLaterIcon = FindViewById<TextView>(Resource.Id.customerLaterIcon);
            _customerLaterIcon.Visibility = ViewStates.Gone;
            Typeface icomoon = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _backButton.Typeface = icomoon;
            _customerLaterIcon.Typeface = icomoon;
            _backTemplateText.Text = "Customers";
        }
        /// <summary>
        /// To Implement Runnable For Customer
        /// </summary>
        class RunnableImplementationForCustomer : Java.Lang.Object, Java.Lang.IRunnable
        {
            /// <summary>
            /// Runnable posted from OnCreate after 100 ms; Run itself executes on the UI thread
            /// through the Handler and moves the recent-search fetch to a worker thread.
            /// </summary>
            SearchCustomerActivity _activity;
            public RunnableImplementationForCustomer(SearchCustomerActivity activity)
            {
                _activity = activity;
            }
            public void Run()
            {
                try
                {
                    //background task
                    new System.Threading.Thread(() =>
                    {
                        // Three outcomes: entries found go to LoadData, while an empty or null
                        // list only fades out and hides the overlay.
                        try
                        {
                            // GetAllRecentSearchedCustomer fills _Vm.RecentSearchCustomer, which
                            // is read right after on the same worker thread.
                            _activity._Vm.GetAllRecentSearchedCustomer();
                            if (_activity._Vm.RecentSearchCustomer != null)
                            {
                                if (_activity._Vm.RecentSearchCustomer.Count > 0)
                                {
                                    // The list and adapter fields are set on the worker thread
                                    // before LoadData is posted, so LoadData finds them ready when
                                    // it runs.
                                    _activity._recentCustomerList = _activity._Vm.RecentSearchCustomer.Distinct().ToList();
                                    _activity._customAdapterforRecentCustomerSearch = new CustomAdapterForRecentCustomerSearch
                                        (_activity, Resource.Layout.SearchItemCustomerSearch, _activity._recentCustomerList);
                                    _activity.RunOnUiThread(() =>
                                    {
                                        _activity.LoadData();
                                    });
                                }
                                else
                                {
                                    // No recent searches: the list view stays without header or
                                    // adapter and only the loading overlay is removed.
                                    _activity.RunOnUiThread(() =>
                                    {
                                        LinearLayout layout_progress_bar_internal = _activity.FindViewById<LinearLayout>(Resource.Id.layout_progress_bar_internal);
                                        layout_progress_bar_internal.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200)
                                        .WithEndAction(new HideLoading(_activity._loadingLayout, layout_progress_bar_internal));
                                        _activity._loadingLayout.Visibility = ViewStates.Gone;
                                    });
                                }                                
                            }
                            else
                            {
                                _activity.RunOnUiThread(() =>
                                {
                                    LinearLayout layout_progress_bar_internal = _activity.FindViewById<LinearLayout>(Resource.Id.layout_progress_bar_internal);
                                    layout_progress_bar_internal.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).
                                    WithEndAction(new HideLoading(_activity._loadingLayout, layout_progress_bar_internal));
                                    _activity._loadingLayout.Visibility = ViewStates.Gone;
                                });
                            }                                
                        }
                        catch (System.Exception ex)
                        {
                            // Any failure in the fetch is turned into a user message by
                            // ExceptionHandlerClass and shown in the connection dialog.
                            string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                            _activity.RunOnUiThread(() =>
                            {
                                _activity.ShowIntrenetConnectionDialog(message, true);
                            });
                        }
                    }).Start();
                }
                catch (System.Exception ex)
                {
                    // This outer handler covers only creating and starting the worker thread;
                    // failures inside the thread are caught above.
                    string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    _activity.RunOnUiThread(() =>
                    {
                        _activity.ShowIntrenetConnectionDialog(message, true);
                    });
                }
            }
        }
        /// <summary>
        /// To Hide Loading Animation
        /// </summary>
        class HideLoading : Java.Lang.Object, Java.Lang.IRunnable
        {
            /// <summary>
            /// End action for the loading fade. Run hides the overlay and resets the progress
            /// layout to scale 1 and alpha 1, undoing the fade to 1.5 and 0 so the next show starts
            /// at normal size.
            /// </summary>
            RelativeLayout _loadingLayout;
            LinearLayout _loadingLinearLayout;
            public HideLoading(RelativeLayout loadingLayout, LinearLayout loadingLinearLayout)
            {
                _loadingLayout = loadingLayout;
                _loadingLinearLayout = loadingLinearLayout;
            }
            public void Run()
            {
                _loadingLayout.Visibility = ViewStates.Gone;
                _loadingLinearLayout.ScaleX = 1f;
                _loadingLinearLayout.ScaleY = 1f;
                _loadingLinearLayout.Alpha = 1f;
            }
        }
        /// <summary>
        /// Event called when clicked on listview item
        /// </summary>
        private class ListViewItemClickListener : Java.Lang.Object, IOnItemClickListener
        {
            /// <summary>
            /// Click listener for the recent-search list; it turns the tapped position into an
            /// entry of _recentCustomerList and defers the action until the press animation ends.
            /// </summary>
            private SearchCustomerActivity _activity;
            public ListViewItemClickListener(SearchCustomerActivity activity)
            {
                _activity = activity;
            }
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                try
                {
                    // Position counts header rows, so with the "Recent Searches" header in place,
                    // position 1 is entry 0; ElementAtOrDefault gives null for positions outside
                    // the list rather than throwing.
                    int headerCountList = _activity._customerListView.HeaderViewsCount;
                    RecentSearchCustomer selectedItem;
                    if (headerCountList == 0)
                    {
                        selectedItem = _activity._recentCustomerList.ElementAtOrDefault(position);
                    }
                    else
                    {
                        selectedItem = _activity._recentCustomerList.ElementAtOrDefault(position - 1);
                    }
                    // The row shrinks to 0.93 of its width and 0.9 of its height from scale 1,
                    // then ImplementRunnable acts on the entry and restores the row.
                    RelativeLayout parentView = (RelativeLayout)view;
                    // Perform a scale animation 
                    parentView.Animate().ScaleXBy(parentView.ScaleX).ScaleX(parentView.ScaleX - 0.07f).ScaleYBy(parentView.ScaleY).
                        ScaleY(parentView.ScaleY - 0.1f).WithEndAction(new ImplementRunnable(_activity, selectedItem, parentView));
                }
                catch { }
            }
        }
        /// <summary>
        /// Animation end action that returns a tapped search-result row to scale 1 after its press
        /// animation.
        /// </summary>
        class EndAnimationRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            RelativeLayout parentView;
            public EndAnimationRunnable(RelativeLayout parentView)
            {
                this.parentView = parentView;
            }
            public void Run()
            {
                parentView.Animate().ScaleX(1f).ScaleY(1f);
            }
        }
        /// <summary>
        /// Animation end action for a recent-search tap. It rebuilds a Customer from the stored
        /// entry, putting the stored name into FirstName, then follows the same branches as a tap
        /// on a search result.
        /// </summary>
        class ImplementRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            SearchCustomerActivity _activity;
            RecentSearchCustomer _selectedItem;
            RelativeLayout _parentView;
            public ImplementRunnable(SearchCustomerActivity activity, RecentSearchCustomer selectedItem, RelativeLayout parentView)
            {
                _activity = activity;
                _selectedItem = selectedItem;
                _parentView = parentView;
            }
            public void Run()
            {
                Core.Data.Models.Customer customer = new Core.Data.Models.Customer();
                customer.Id = _selectedItem.Id;
                customer.FirstName = _selectedItem.Name;
                customer.ProfilePicture = _selectedItem.ProfilePicture;
                customer.UserName = _selectedItem.UserName;
                customer.RegistrationDate = _selectedItem.RegisteredDate;
                //If navigation from tabbed screen
                if (_activity._isTabbedScreenOpen)
                {
                    // Same staff check as for search results: staff users get a message instead of
                    // the detail screen.
                    if (_activity._Vm.GetRole().Trim()=="STAFF")
                    {
                        _activity.RunOnUiThread(() =>
                        {
                            JsonConvertionHelper.ShowAlertDialog(_activity, "Message",
                                "Customer information not available in staff login.");
                        });                        
                    }
                    else
                    {
                        // Unlike a search-result tap, the profile picture for the detail screen is
                        // fetched fresh rather than taken from the stored entry.
                        Intent intent = new Intent(_activity, typeof(CustomerDetailActivity));
                        intent.PutExtra("Object", customer.Id);
                        CustomerDetailViewModel customerDetailViewModel = new CustomerDetailViewModel();
                        // The fetch runs off the UI thread, which this end action runs on.
                        new System.Threading.Thread(() =>
                        {
                            try
                            {
                                // GetCustomerDetail fills customerDetailViewModel.Customer, whose
                                // ProfilePicture is sent below; a failure shows the connection
                                // dialog and the detail screen is not opened.
                                customerDetailViewModel.GetCustomerDetail(customer.Id);
                                intent.PutExtra("name", customer.FullName);

                                intent.PutExtra("image", customerDetailViewModel.Customer.ProfilePicture);
                                // The intent is filled on the worker thread, but the activity is
                                // started on the UI thread.
                                _activity.RunOnUiThread(() => _activity.StartActivityForResult(intent, 0));
                            }
                            catch (System.Exception ex)
                            {
                                string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                                _activity.RunOnUiThread(() =>
                                {
                                    _activity.ShowIntrenetConnectionDialog(message, false);
                                });
                            }
                        }).Start();
                    }                            
                }
                else if (!_activity._isTabbedScreenOpen)
                {
                    // Same returning-a-result path as for search results: the caller's appointment
                    // state gets the customer, or the customer alone is returned, and the activity
                    // finishes.
                    string stringObj = _activity.Intent.GetStringExtra("ObjectString");
                    Intent intent = new Intent(_activity, typeof(AddAppointmentActivity));
                    intent.PutExtra("IsCustomer", true);
                    if (!string.IsNullOrEmpty(stringObj))
                    {
                        AppointmentCreateViewModel appointMentCreateViewModel = _activity.DeserializeObject(stringObj);
                        appointMentCreateViewModel.SelectedCustomer = customer;
                        stringObj = _activity.SerializeObject(appointMentCreateViewModel);
                        intent.PutExtra("object1", stringObj);
                    }
                    else
                    {
                        string customerobj = _activity.SerializeObject(customer);
                        intent.PutExtra("customer", customerobj);
                    }
                    _activity.SetResult(Result.Ok, intent);
                    _activity.Finish();
                }
                // Runs right after the branch above, so in detail mode the row is restored before
                // the background fetch finishes.
                _parentView.Animate().ScaleX(1f).ScaleY(1f);
            }
        }
        /// <summary>
        /// Process-wide uncaught exception handler set in OnCreate; any uncaught Java exception
        /// ends the process with exit code 0 and no message.
        /// </summary>
        class AppExceptionHandler : Java.Lang.Object, Thread.IUncaughtExceptionHandler
        {
            public void UncaughtException(Thread thread, Throwable ex)
            {
                System.Environment.Exit(0);
            }
        }
    }
}
