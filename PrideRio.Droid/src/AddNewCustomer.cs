/*
 * A single Android activity creates a new customer or edits an existing one, then hands the saved
 * customer back to whichever screen opened it. OnCreate runs InitializeComponents to find the
 * views and create Vm, runs SetUI to turn intent extras into mode flags, wires the focus, touch
 * and click handlers, and calls FillData when the device is online. Country, state, city and time
 * zone are never typed: each has its own picker activity, which receives Vm as JSON under request
 * code 1, and OnActivityResult merges the reply back into Vm. On save, SetValues copies the typed
 * fields into Vm.Customer, and a background thread calls Insert or UpdateCustomer. The result is
 * then routed on the UI thread by _isTabbedScreen, isEditCustomer and isCustomerList. Request code
 * 3 fills the form from a device contact, and request code 4 passes a search result straight
 * through to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Java.Lang;
using Newtonsoft.Json;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// Portrait-only form with no title bar. All of its state lives in instance fields filled
    /// during OnCreate, so InitializeComponents must run before SetUI, and SetUI must run before
    /// FillData: FillData reads isEditCustomer, which SetUI sets.
    /// </summary>
    [Activity(Label = "AddNewCustomer", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddNewCustomer : Activity
    {
        /// <summary>
        /// Filled by SetUI from the "ContactObjectString" extra and read only by SetContactData; it
        /// stays null when that extra is absent or empty.
        /// </summary>
        private Xamarin.Contacts.Contact contact;

        /// <summary>
        /// Model of the customer being built. It is created in InitializeComponents, replaced by
        /// ClearData after a save, and serialized whole into every picker activity.
        /// </summary>
        public CustomerInsertViewModel Vm;
        #region Declarations

        //data
        private int screenWidth, screenHeight;

        /// <summary>
        /// Raw JSON from the "ObjectString" extra. When it is not empty, the form was opened while
        /// creating an appointment, and every save re-reads it to choose where the result goes.
        /// </summary>
        private string appointmentCreateViewModelObjectString;
        /// <summary>
        /// Deserialized copy of the appointment model. Its SelectedCustomer is set to the saved
        /// customer just before it is returned to the appointment screen.
        /// </summary>
        private AppointmentCreateViewModel appointmentCreateViewModelObject;

        private Button _backButton,
            _addNewCustomerButton,
            _importContactsButton,
            _existingCustomerButton;

        /// <summary>
        /// Free-text inputs. SetValues copies them into Vm.Customer only when they are non-empty.
        /// </summary>
        private EditText _firstNameText,
            _lastNameText,
            _emailText,
            _phoneText,
            _addressText,
            _zipcodeText;

        /// <summary>
        /// The country, state, city and time zone labels show picker selections and are not typed.
        /// The fields ending in Image are icon labels that get the icon font in
        /// InitializeComponents.
        /// </summary>
        private TextView _countryText, _stateText, _cityText, _timeZoneText, _backTemplateText, _homePhoneTextImage, _workPhoneTextImage, _firstNameTextImage, _emailTextImage, _phoneTextImage, _addressTextImage, _countryTextImage, _cityTextImage, _stateTextImage, _timezoneTextImage, _zipcodeTextImage;
        private RelativeLayout _backButtonLayout;

        /// <summary>
        /// _phoneLinearLayout is shown and hidden by PhonePlusView. _timeZoneLayout is made visible
        /// in SetUI and hidden again in edit mode when the customer's email is valid.
        /// </summary>
        private LinearLayout _phoneLinearLayout, _timeZoneLayout, _cityStateLinearLayout, _firstNameLayout, _addressLayout, _phoneLayout, _emailLayout, _zipcodeLayout;

        /// <summary>
        /// _isTabbedScreen chooses how a save and the back button return. _isStart stays true until
        /// the first touch on a text field; while it is true, the focus handlers skip showing the
        /// keyboard, so focus gained at launch does not pop it up. _isAddAppointmentScreen is set
        /// only in SetUI.
        /// </summary>
        private bool _isTabbedScreen, _isStart, _isAddAppointmentScreen;

        /// <summary>
        /// Last state that was chosen. It is put back into Vm.SelectedState when a picker returns
        /// without Ok, which undoes the state being cleared by the country click.
        /// </summary>
        private State _state;

        private ImageView _imageView;

        /// <summary>
        /// isEditCustomer comes from the "EditCustomer" extra and switches the form to Update.
        /// isNewCustomerAdded turns true after a successful save and makes the tabbed back button
        /// report Ok. isCustomerList comes from the "CustomerList" extra.
        /// </summary>
        private bool isEditCustomer, isNewCustomerAdded, isCustomerList;

        /// <summary>
        /// The pointer views are icon labels that slide in beside the field that has focus.
        /// PhonePlusView is the toggle for the extra phone rows.
        /// </summary>
        private TextView NamePointerView, EmailPointerView, PhonePointerView, WorkPhonePointerView, HomePhonePointerView, AddressPointerView, CountryPointerView, StatePointerView, CityPointerView, ZipcodePointerView, TimezonePointerView, PhonePlusView;
        /// <summary>
        /// Work and home numbers. SetValues stores them in ContactNumber.Work and
        /// ContactNumber.Home.
        /// </summary>
        private EditText _workPhoneText, _homePhoneText;
        /// <summary>
        /// Its Checked value is copied to Vm.Email just before the save call. Edit mode hides it.
        /// </summary>
        private CheckBox EmailCheckBox;
        #endregion
        #region Activity Life Cycle and events
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Replaces the default Java uncaught-exception handler for every thread in the process
            // with AppExceptionHandler, which ends the process with exit code 0.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new AppExceptionHandler();

            SetContentView(Resource.Layout.AddNewCustomer);

            RequestedOrientation = ScreenOrientation.Portrait;

            // Must come first: it creates Vm and assigns every view field that the handlers below
            // capture.
            InitializeComponents();

            // Sets isEditCustomer, isCustomerList and _isTabbedScreen from the intent before
            // FillData reads them.
            SetUI();

            // One input method manager is captured by every focus, touch and save handler to show
            // or hide the keyboard.
            var mgr = (InputMethodManager)GetSystemService(InputMethodService);

            // The last name and first name both drive the shared NamePointerView. Losing focus
            // hides the keyboard, the cursor and the pointer. Gaining focus shows the pointer and,
            // once _isStart is false, the keyboard as well.
            _lastNameText.FocusChange += (a, b) =>
            {
                // The caret moves to the end of the existing text on both focus gain and focus
                // loss.
                _lastNameText.SetSelection(_lastNameText.Text.Length);

                if (!_lastNameText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_lastNameText.WindowToken, 0);

                    _lastNameText.SetCursorVisible(false);
                    NamePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    NamePointerView.Visibility = ViewStates.Visible;
                    NamePointerView.TranslationX = -20;
                    // Nudge sequence: the pointer jumps to offset -20 and animates to 0 in 100 ms.
                    // PointerEndAnimation1 then moves it to -10 in 100 ms, and
                    // PointerEndAnimation2 brings it back to 0 in 100 ms, about 300 ms in total.
                    NamePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(NamePointerView));
                    // Focus gained before the user's first touch does not open the keyboard.
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_lastNameText, 0);
                        _lastNameText.SetCursorVisible(true);
                    }
                }
            };

            // Same behaviour as the last-name handler, using the same NamePointerView.
            _firstNameText.FocusChange += (a, b) =>
            {
                _firstNameText.SetSelection(_firstNameText.Text.Length);

                if (!_firstNameText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_firstNameText.WindowToken, 0);

                    _firstNameText.SetCursorVisible(false);
                    NamePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    NamePointerView.Visibility = ViewStates.Visible;
                    NamePointerView.TranslationX = -20;
                    NamePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(NamePointerView));
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_firstNameText, 0);
                        _firstNameText.SetCursorVisible(true);
                    }
                }
            };

            // Email focus handler. It follows the same pattern, with its own EmailPointerView.
            _emailText.FocusChange += (a, b) =>
            {

                _emailText.SetSelection(_emailText.Text.Length);

                if (!_emailText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_emailText.WindowToken, 0);

                    _emailText.SetCursorVisible(false);
                    EmailPointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    EmailPointerView.Visibility = ViewStates.Visible;
                    EmailPointerView.TranslationX = -20;
                    EmailPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(EmailPointerView));
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_emailText, 0);
                        _emailText.SetCursorVisible(true);
                    }
                }
            };

            // Cell phone focus handler, with its own PhonePointerView.
            _phoneText.FocusChange += (a, b) =>
            {
                _phoneText.SetSelection(_phoneText.Text.Length);

                if (!_phoneText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_phoneText.WindowToken, 0);

                    _phoneText.SetCursorVisible(false);

                    PhonePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    PhonePointerView.Visibility = ViewStates.Visible;
                    PhonePointerView.TranslationX = -20;
                    PhonePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(PhonePointerView));
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_phoneText, 0);
                        _phoneText.SetCursorVisible(true);
                    }
                }
            };

            // Work phone focus handler, with its own WorkPhonePointerView.
            _workPhoneText.FocusChange += (a, b) =>
            {
                _workPhoneText.SetSelection(_workPhoneText.Text.Length);

                if (!_workPhoneText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_workPhoneText.WindowToken, 0);

                    _workPhoneText.SetCursorVisible(false);

                    WorkPhonePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    WorkPhonePointerView.Visibility = ViewStates.Visible;
                    WorkPhonePointerView.TranslationX = -20;
                    WorkPhonePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(WorkPhonePointerView));
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_workPhoneText, 0);
                        _workPhoneText.SetCursorVisible(true);
                    }
                }
            };

            // Home phone focus handler, with its own HomePhonePointerView.
            _homePhoneText.FocusChange += (a, b) =>
            {
                _homePhoneText.SetSelection(_homePhoneText.Text.Length);

                if (!_homePhoneText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_homePhoneText.WindowToken, 0);

                    _homePhoneText.SetCursorVisible(false);

                    HomePhonePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    HomePhonePointerView.Visibility = ViewStates.Visible;
                    HomePhonePointerView.TranslationX = -20;
                    HomePhonePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(HomePhonePointerView));
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_homePhoneText, 0);
                        _homePhoneText.SetCursorVisible(true);
                    }
                }
            };


            // Address focus handler, with its own AddressPointerView.
            _addressText.FocusChange += (a, b) =>
            {
                _addressText.SetSelection(_addressText.Text.Length);

                if (!_addressText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_addressText.WindowToken, 0);

                    _addressText.SetCursorVisible(false);

                    AddressPointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    AddressPointerView.Visibility = ViewStates.Visible;
                    AddressPointerView.TranslationX = -20;
                    AddressPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(AddressPointerView)); ;
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_addressText, 0);
                        _addressText.SetCursorVisible(true);
                    }
                }
            };

            // Zip code focus handler, with its own ZipcodePointerView.
            _zipcodeText.FocusChange += (a, b) =>
            {
                _zipcodeText.SetSelection(_zipcodeText.Text.Length);

                if (!_zipcodeText.HasFocus)
                {
                    mgr.HideSoftInputFromWindow(_zipcodeText.WindowToken, 0);

                    _zipcodeText.SetCursorVisible(false);

                    ZipcodePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    ZipcodePointerView.Visibility = ViewStates.Visible;
                    ZipcodePointerView.TranslationX = -20;
                    ZipcodePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ZipcodePointerView)); ;
                    if (!_isStart)
                    {
                        mgr.ShowSoftInput(_zipcodeText, 0);
                        _zipcodeText.SetCursorVisible(true);
                    }
                }
            };

            // Picker labels never take typed input, so their focus handlers only show or hide the
            // pointer and leave the keyboard alone.
            _countryText.FocusChange += (a, b) =>
            {

                if (!_countryText.HasFocus)
                {
                    CountryPointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    CountryPointerView.Visibility = ViewStates.Visible;
                    CountryPointerView.TranslationX = -20;
                    CountryPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(CountryPointerView));
                }
            };
            _stateText.FocusChange += (a, b) =>
            {

                if (!_stateText.HasFocus)
                {
                    StatePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    StatePointerView.Visibility = ViewStates.Visible;
                    StatePointerView.TranslationX = -20;
                    StatePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(StatePointerView));
                }
            };
            _cityText.FocusChange += (a, b) =>
            {

                if (!_cityText.HasFocus)
                {
                    CityPointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    CityPointerView.Visibility = ViewStates.Visible;
                    CityPointerView.TranslationX = -20;
                    CityPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(CityPointerView));
                }
            };
            _timeZoneText.FocusChange += (a, b) =>
            {

                if (!_timeZoneText.HasFocus)
                {
                    TimezonePointerView.Visibility = ViewStates.Invisible;
                }
                else
                {
                    TimezonePointerView.Visibility = ViewStates.Visible;
                    TimezonePointerView.TranslationX = -20;
                    TimezonePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(TimezonePointerView));
                }
            };

            // When an appointment model was passed in, _isTabbedScreen is forced to false,
            // overriding whatever SetUI set from the "_isTabbedScreen" extra.
            appointmentCreateViewModelObjectString = Intent.GetStringExtra("ObjectString") ?? "";
            if (!string.IsNullOrEmpty(appointmentCreateViewModelObjectString))
            {
                appointmentCreateViewModelObject = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
                _isTabbedScreen = false;
            }

            // Toggles the extra phone rows. A visible row slides up to -10 while fading out, and
            // AnimationEndRunnable then makes it Gone and disabled. A hidden row is made visible
            // at offset -50 with alpha 0 and animates to offset 0 with alpha 1.
            PhonePlusView.Click += (a, b) =>
            {
                if (_phoneLinearLayout.Visibility == ViewStates.Visible)
                {
                    _phoneLinearLayout.Animate().TranslationYBy(0).TranslationY(-10).Alpha(0).AlphaBy(1).WithEndAction(new AnimationEndRunnable(_phoneLinearLayout));
                }
                else
                {

                    _phoneLinearLayout.Visibility = ViewStates.Visible;
                    _phoneLinearLayout.TranslationY = -50;
                    _phoneLinearLayout.Alpha = 0;
                    _phoneLinearLayout.Animate().TranslationYBy(-50).AlphaBy(0).Alpha(1).TranslationY(0);
                    _phoneLinearLayout.Enabled = true;
                }
            };

            // Connectivity is checked once at start-up. FillData runs only when online; otherwise
            // a full-screen dialog appears whose OK button retries FillData.
            var cd = new InternetConnectionDetector(ApplicationContext);

            var isInternetPresent = cd.isConnectingToInternet();

            if (isInternetPresent)
            {
                try
                {
                    FillData();
                }
                catch (System.Exception ee)
                {
                    // The exception is turned into display text by ExceptionHandlerClass, and the
                    // same retry dialog is shown.
                    var tst = ExceptionHandlerClass.CheckExceptionHandle(ee);
                    ShowIntrenetConnectionDialog(tst);
                }
            }
            else
            {
                ShowIntrenetConnectionDialog(
                    "Not able to connect to Mirevio..\n Please check your network\n connection and try again.");
            }

            // Touch handlers for the text fields. The first touch clears _isStart, so from then on
            // the focus handlers also open the keyboard. The handler itself requests focus, shows
            // the cursor and the keyboard, and puts the caret at the end.
            _firstNameText.Touch += (a, b) =>
            {
                _firstNameText.SetSelection(_firstNameText.Text.Length);
                _isStart = false;
                _firstNameText.FocusableInTouchMode = true;
                _firstNameText.RequestFocus();
                _firstNameText.SetCursorVisible(true);
                mgr.ShowSoftInput(_firstNameText, 0);
            };

            _lastNameText.Touch += (a, b) =>
            {
                _lastNameText.SetSelection(_lastNameText.Text.Length);
                _isStart = false;
                _lastNameText.FocusableInTouchMode = true;
                _lastNameText.RequestFocus();
                _lastNameText.SetCursorVisible(true);
                mgr.ShowSoftInput(_lastNameText, 0);
            };

            _emailText.Touch += (a, b) =>
            {
                _emailText.SetSelection(_emailText.Text.Length);
                _isStart = false;
                _emailText.FocusableInTouchMode = true;
                _emailText.RequestFocus();
                _emailText.SetCursorVisible(true);
                mgr.ShowSoftInput(_emailText, 0);
            };

            _phoneText.Touch += (a, b) =>
            {
                _phoneText.SetSelection(_phoneText.Text.Length);
                _isStart = false;
                _phoneText.FocusableInTouchMode = true;
                _phoneText.RequestFocus();
                _phoneText.SetCursorVisible(true);
                mgr.ShowSoftInput(_phoneText, 0);
            };

            _addressText.Touch += (a, b) =>
            {
                _addressText.SetSelection(_addressText.Text.Length);
                _isStart = false;
                _addressText.FocusableInTouchMode = true;
                _addressText.RequestFocus();
                _addressText.SetCursorVisible(true);
                mgr.ShowSoftInput(_addressText, 0);
            };

            _zipcodeText.Touch += (a, b) =>
            {
                _zipcodeText.SetSelection(_zipcodeText.Text.Length);
                _isStart = false;
                _zipcodeText.FocusableInTouchMode = true;
                _zipcodeText.RequestFocus();
                _zipcodeText.SetCursorVisible(true);
                mgr.ShowSoftInput(_zipcodeText, 0);
            };

            // COUNTRY

            _countryText.Click += (s, arg) =>
            {
                // A new country invalidates the earlier state and city, so both are cleared in Vm
                // before it is serialized. _state is left as it is, so a cancelled picker restores
                // the old state but not the old city.
                Vm.SelectedCity = null;
                Vm.SelectedState = null;

                _countryText.FocusableInTouchMode = true;
                _countryText.RequestFocus();

                // The picker receives the whole Vm and replies with an "object" extra.
                // OnActivityResult handles that reply under request code 1, which all four pickers
                // share.
                var customerInsertViewModelObjectString = SerializeObject(Vm);
                var intent = new Intent(this, typeof(SelectCountryActivity));
                intent.PutExtra("ObjectString", customerInsertViewModelObjectString);
                StartActivityForResult(intent, 1);
            };

            // STATE

            _stateText.Click += (s, arg) =>
            {
                _stateText.FocusableInTouchMode = true;
                _stateText.RequestFocus();

                // A state change invalidates the city, so the city is cleared before the state
                // picker opens. Without a country the click only moves focus, and no picker opens.
                Vm.SelectedCity = null;
                if (Vm.SelectedCountry != null)
                {
                    var customerInsertViewModelObjectString = SerializeObject(Vm);
                    var intent = new Intent(this, typeof(SelectStateActivity));
                    intent.PutExtra("ObjectString", customerInsertViewModelObjectString);
                    StartActivityForResult(intent, 1);
                }
            };

            //CITY

            _cityText.Click += (s, arg) =>
            {
                _cityText.FocusableInTouchMode = true;
                _cityText.RequestFocus();

                // The city picker needs both a country and a state; otherwise the click only moves
                // focus.
                if (Vm.SelectedCountry != null && Vm.SelectedState != null)
                {
                    var customerInsertViewModelObjectString = SerializeObject(Vm);
                    var intent = new Intent(this, typeof(SelectCityActivity));
                    intent.PutExtra("ObjectString", customerInsertViewModelObjectString);
                    StartActivityForResult(intent, 1);
                }

            };

            // TIME ZONE
            _timeZoneText.Click += (s, arg) =>
            {
                _timeZoneText.FocusableInTouchMode = true;
                _timeZoneText.RequestFocus();

                // The time zone picker has no prerequisites and always opens.
                var customerInsertViewModelObjectString = SerializeObject(Vm);
                var intent = new Intent(this, typeof(SelectTimezoneActivity));
                intent.PutExtra("ObjectString", customerInsertViewModelObjectString);
                StartActivityForResult(intent, 1);
            };

            // ADD NEW CUSTOMER

            _addNewCustomerButton.Click += (s, arg) =>
           {
               // The typed values are copied into Vm.Customer first, so the checks below read the
               // model. SetValues skips empty fields, so a field the user cleared keeps its
               // earlier model value.
               SetValues();

               // A name is required, but either part is enough. For example, an empty first name
               // with the last name "Lee" passes.
               if (string.IsNullOrEmpty(Vm.Customer.FirstName) && string.IsNullOrEmpty(Vm.Customer.LastName))
               {
                   JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please enter customer name.");
                   return;
               }
               if (!string.IsNullOrEmpty(Vm.Customer.UserName))
               {
                   if (!IsValid(Vm.Customer.UserName))
                   {
                       JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please enter valid Email Id.");
                       return;
                   }
               }
               // Connectivity is checked again at save time, since it may have changed since
               // OnCreate.
               isInternetPresent = cd.isConnectingToInternet();

               if (isInternetPresent)
               {

                   // Focus moves to the button so the text fields lose focus and hide their
                   // pointers, and then the keyboard is closed.
                   _addNewCustomerButton.RequestFocus();
                   mgr.HideSoftInputFromWindow(_addNewCustomerButton.WindowToken, 0);

                   try
                   {
                       // The loading overlay is shown before the thread starts. Each outcome hides
                       // it again: the failure branch, the end of the UI block, or the background
                       // catch.
                       var _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
                       _loadingLayout.Visibility = ViewStates.Visible;

                       // The insert or update call runs off the UI thread. Every view change after
                       // it is posted back with RunOnUiThread.
                       new System.Threading.Thread(() =>
                       {

                           try
                           {
                               Vm.Email = EmailCheckBox.Checked;
                               // isEditCustomer chooses UpdateCustomer or Insert. Both report
                               // their outcome through Vm.Result.
                               if (isEditCustomer)
                               {
                                   Vm.UpdateCustomer();
                               }
                               else
                               {
                                   Vm.Insert();
                               }
                               RunOnUiThread(() =>
                               {
                                   try
                                   {
                                       // On failure the overlay is hidden and the message from the
                                       // call is shown. The form keeps what the user typed, so
                                       // they can fix it and save again.
                                       if (Vm.Result.IsSuccess == false)
                                       {
                                           _loadingLayout.Visibility = ViewStates.Gone;
                                           JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                                           return;
                                       }

                                       isNewCustomerAdded = true;

                                       // Vm.Customer is replaced with the first record returned by
                                       // the call, and that record is what gets passed back to the
                                       // caller.
                                       Vm.Customer = Vm.Result.Result[0];

                                       // _isTabbedScreen is worked out again from the appointment
                                       // JSON: a non-empty string means false, and an empty one
                                       // means true. This replaces the value SetUI chose.
                                       if (!string.IsNullOrEmpty(appointmentCreateViewModelObjectString))
                                       {
                                           appointmentCreateViewModelObject = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
                                           _isTabbedScreen = false;
                                       }
                                       else
                                       {
                                           _isTabbedScreen = true;
                                       }

                                       // Routing after a save. Tabbed screen in edit mode, or
                                       // opened from the customer list: the customer JSON is
                                       // returned with Ok. Any other tabbed case: a success dialog
                                       // whose OK clears the form for the next customer.
                                       // Appointment flow: the appointment model is returned with
                                       // the customer set on it.
                                       if (_isTabbedScreen)
                                       {
                                           if (isEditCustomer)
                                           {
                                               // The intent only carries data back through
                                               // SetResult, so the named activity class is not
                                               // started. The "customer" extra holds indented JSON,
                                               // and reference loops are skipped.
                                               var intent = new Intent(this, typeof(CustomerDetailActivity));
                                               var customerJSON = JsonConvert.SerializeObject(Vm.Customer, Formatting.Indented, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                                               intent.PutExtra("customer", customerJSON);
                                               SetResult(Result.Ok, intent);
                                               Finish();
                                           }
                                           else if (isCustomerList)
                                           {
                                               var intent = new Intent(this, typeof(CustomerDetailActivity));
                                               var customerJSON = JsonConvert.SerializeObject(Vm.Customer, Formatting.Indented, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                                               intent.PutExtra("customer", customerJSON);
                                               SetResult(Result.Ok, intent);
                                               Finish();
                                           }
                                           else
                                           {
                                               ShowAlertDialogOnInsert("Customer saved successfully.");
                                           }
                                       }
                                       else
                                       {
                                           // The appointment screen receives "IsCustomer" set to
                                           // true and "object1" containing the appointment model,
                                           // with SelectedCustomer set to the saved customer.
                                           var intent = new Intent(this, typeof(AddAppointmentActivity));
                                           intent.PutExtra("IsCustomer", true);
                                           appointmentCreateViewModelObject.SelectedCustomer = Vm.Customer;
                                           appointmentCreateViewModelObjectString = JsonConvert.SerializeObject(appointmentCreateViewModelObject, Formatting.Indented, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                                           intent.PutExtra("object1", appointmentCreateViewModelObjectString);
                                           SetResult(Result.Ok, intent);
                                           Finish();
                                       }
                                   }
                                   catch (System.Exception ee)
                                   {
                                       var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ee);
                                       // This code already runs on the UI thread, so the nested
                                       // RunOnUiThread runs its action immediately.
                                       RunOnUiThread(() => 
                                       {
                                           ShowIntrenetConnectionDialogForAddAppointment(exceptionMessage);
                                       });
                                    }
                                   // Reached after routing, whether or not it threw; only the
                                   // failure branch above returns early and hides the overlay
                                   // itself.
                                   _loadingLayout.Visibility = ViewStates.Gone;
                               });
                           }
                           catch (System.Exception ee)
                           {
                               // Failures inside Insert or UpdateCustomer land here on the worker
                               // thread. The overlay and the dialog are handled back on the UI
                               // thread.
                               var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ee);
                               RunOnUiThread(() =>
                               {
                                   _loadingLayout.Visibility = ViewStates.Gone;
                                   ShowIntrenetConnectionDialogForAddAppointment(exceptionMessage);
                               });
                           }
                       }).Start();
                   }
                   catch (System.Exception ee)
                   {
                       // Covers failures while finding the overlay or starting the thread.
                       var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ee);
                       ShowIntrenetConnectionDialogForAddAppointment(exceptionMessage);
                   }
               }
               else
               {
                   // When offline at save time, the dialog's OK only closes once a connection
                   // exists. The form data stays for a later retry.
                   ShowIntrenetConnectionDialogForAddAppointment("Not able to connect to Mirevio..\n Please check your network\n connection and try again.");
               }
           };

            // BACK

            _backButton.Click += (a, b) =>
            {
                // On a tabbed screen, the result is Ok if a customer was saved during this visit
                // and Canceled otherwise; the intent carries no extras. Otherwise the activity
                // simply finishes without setting a result, and Android reports Canceled.
                if (_isTabbedScreen)
                {
                    var intent = new Intent(this, typeof(SelectExistingCustomerActivity));
                    if (isNewCustomerAdded)
                    {
                        SetResult(Result.Ok, intent);
                    }
                    else
                    {
                        SetResult(Result.Canceled, intent);
                    }
                    Finish();
                }
                else
                {
                    Finish();
                }
            };

            // If a view already has focus at this point, its keyboard is hidden so the form opens
            // without one.
            var currentFocus = CurrentFocus;
            if (currentFocus != null)
            {
                var inputMethod = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethod.HideSoftInputFromWindow(currentFocus.WindowToken, 0);
            }

            _importContactsButton.Click += (sender, e) =>
            {
                // When the contacts permission is denied, this tap only asks for it. The contact
                // picker opens on a later tap, once the permission is granted.
                Permission checkSelfPermission = PackageManager.CheckPermission(Android.Manifest.Permission.ReadContacts, PackageName);

                if (checkSelfPermission == Permission.Denied)
                {
                    RequestPermissions(new string[] { Android.Manifest.Permission.ReadContacts }, 1);
                }
                else
                {
                    // Opens the system contact picker. Its reply arrives under request code 3.
                    Intent intent = new Intent(Intent.ActionPick, ContactsContract.Contacts.ContentUri);
                    StartActivityForResult(intent, 3);
                }
            };
            // Opens the customer search with "CustomerList" set to true. Request code 4 sends its
            // reply straight back to this activity's caller.
            _existingCustomerButton.Click += (a, b) =>
            {
                var intent = new Intent(this, typeof(SearchCustomerActivity));
                intent.PutExtra("CustomerList", true);
                StartActivityForResult(intent, 4);
            };
        }

        /// <summary>
        /// FillData seeds country, city, state and time zone from the business profile and
        /// settings. It runs before the edit customer is loaded, so in edit mode the customer's own
        /// values overwrite these labels and the customer's city and time zone. Vm.SelectedCountry,
        /// SelectedState and SelectedCity keep the business values.
        /// </summary>
        public void FillData()
        {
            // Each level of the business profile is checked for null, so a profile without an
            // address or country leaves those labels unchanged.
            if (MainApp.Businessprofile != null)
            {
                if (MainApp.Businessprofile.Address != null)
                {
                    if (MainApp.Businessprofile.Address.Country != null)
                    {
                        _countryText.Text = MainApp.Businessprofile.Address.Country.Name;
                        Vm.SelectedCountry = MainApp.Businessprofile.Address.Country;
                    }

                    if (MainApp.Businessprofile.Address.City != null)
                    {
                        _cityText.Text = MainApp.Businessprofile.Address.City.Name;
                        _cityText.Visibility = ViewStates.Visible;
                        // The city is the only default written into Vm.Customer.Address; country
                        // and state go only to Vm.Selected*. This assumes a new
                        // CustomerInsertViewModel already holds a Customer with an Address.
                        Vm.Customer.Address.City = MainApp.Businessprofile.Address.City;
                        Vm.SelectedCity = MainApp.Businessprofile.Address.City;
                    }
                    if (MainApp.Businessprofile.Address.State != null)
                    {
                        _stateText.Text = MainApp.Businessprofile.Address.State.Name;
                        _stateText.Visibility = ViewStates.Visible;
                        Vm.SelectedState = MainApp.Businessprofile.Address.State;
                        // Remembered so that a cancelled picker can put the state back.
                        _state = MainApp.Businessprofile.Address.State;
                    }
                }
            }
            if (MainApp.BusinessSetting != null)
            {
                // Localization is read without its own null check, so a non-null BusinessSetting
                // must carry one.
                if (MainApp.BusinessSetting.Localization.Timezone != null)
                {

                    _timeZoneText.Text = MainApp.BusinessSetting.Localization.Timezone.Description;
                    Vm.SelectedTimezone = MainApp.BusinessSetting.Localization.Timezone;
                    // The default time zone goes both to the picker selection and to the customer
                    // being saved.
                    Vm.Customer.Timezone = MainApp.BusinessSetting.Localization.Timezone;

                }
            }
            if (isEditCustomer)
            {
                _backTemplateText.Text = "Edit Customer";
                var customerString = Intent.GetStringExtra("CustomerObject") ?? "";
                if (!string.IsNullOrEmpty(customerString))
                {
                    // Only the customer Id, city and time zone are copied into Vm.Customer here. The
                    // other fields reach the model only later, through SetValues, when the user saves.
                    FillCustomerData(JsonConvertionHelper.DeserializeObjectOfCustomer(customerString));
                }
            }
        }


        /// <summary>
        /// The address is checked by constructing System.Net.Mail.MailAddress. Only FormatException
        /// maps to false; null or empty input throws other argument exceptions, which is why both
        /// callers check for empty text first.
        /// </summary>
        public bool IsValid(string emailaddress)
        {
            try
            {
                // The object itself is not used; building it without an exception is the check.
                var m = new System.Net.Mail.MailAddress(emailaddress);

                return true;
            }
            catch (System.FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// ClearData empties every field and starts a new Vm, so nothing of the saved customer is
        /// sent with the next one. FillData then sets the business defaults again.
        /// </summary>
        public void ClearData()
        {
            _firstNameText.Text = "";
            _lastNameText.Text = "";
            _emailText.Text = "";
            _phoneText.Text = "";
            _addressText.Text = "";

            _countryText.Text = "";
            _cityText.Text = "";
            _stateText.Text = "";
            _timeZoneText.Text = "";
            _zipcodeText.Text = "";
            _workPhoneText.Text = "";
            _homePhoneText.Text = "";

            // The cursor is made visible in the first name field, ready for the next entry.
            _firstNameText.SetCursorVisible(true);

            // Vm is replaced before FillData, so the business defaults land in a fresh model and
            // not in the saved one.
            Vm = new PrideRio.Core.ViewModel.CustomerInsertViewModel();
            FillData();
        }

        /// <summary>
        /// Success popup for a tabbed save that is neither an edit nor from the customer list. It
        /// cannot be cancelled, so only its OK button closes it, and OK either resets the form or
        /// returns to the appointment screen.
        /// </summary>
        public void ShowAlertDialogOnInsert(string message)
        {
            Dialog builder = new Dialog(this, Resource.Style.Dialog);
            builder.SetContentView(Resource.Layout.AlertDialog);

            TextView alertDialogErrorHead = builder.FindViewById<TextView>(Resource.Id.alertDialogErrorHead);
            alertDialogErrorHead.Text = "Alert";

            TextView alertDialogErrorText = builder.FindViewById<TextView>(Resource.Id.alertDialogErrorTextId);
            alertDialogErrorText.Text = message;

            builder.SetCancelable(false);
            builder.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // The dialog is shown only while the activity is not finishing, and any exception
            // thrown by Show is ignored.
            if (!IsFinishing)
            {
                try
                {
                    builder.Show();
                }
                catch { }
            }

            Button okBtn = builder.FindViewById<Button>(Resource.Id.alertDialogOk);

            okBtn.Click += (a, b) =>
            {
                // The same decision as in the save path: a non-empty appointment JSON means the
                // appointment flow.
                if (!string.IsNullOrEmpty(appointmentCreateViewModelObjectString))
                {
                    appointmentCreateViewModelObject = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
                    _isTabbedScreen = false;
                }
                else
                {
                    _isTabbedScreen = true;
                }

                if (_isTabbedScreen)
                {
                    // On a tabbed screen, OK resets the form through ClearData, so another
                    // customer can be entered.
                    ClearData();
                }
                else
                {
                    // Builds the same "IsCustomer" and "object1" result as the save path, then
                    // closes the activity.
                    var intent = new Intent(this, typeof(AddAppointmentActivity));
                    intent.PutExtra("IsCustomer", true);
                    appointmentCreateViewModelObject.SelectedCustomer = Vm.Customer;
                    appointmentCreateViewModelObjectString = JsonConvert.SerializeObject(appointmentCreateViewModelObject, Formatting.Indented, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
                    intent.PutExtra("object1", appointmentCreateViewModelObjectString);
                    SetResult(Result.Ok, intent);
                    Finish();
                }

                builder.Dismiss();
            };
        }

        /// <summary>
        /// Checks the fields in order and stops at the first alert. If all five are empty, a single
        /// generic alert appears. Otherwise the first empty field among first name, last name,
        /// email and city is reported. For example, "Ann" with everything else empty reports "Enter
        /// last name". The time zone is checked only within the all-empty case.
        /// </summary>
        public void ValidateOnAddNewCustomer(CustomerInsertViewModel Vm)
        {
            if (_firstNameText.Text.Length == 0 && _lastNameText.Text.Length == 0 && _emailText.Text.Length == 0 && _cityText.Text.Length == 0 && _timeZoneText.Text.Length == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter mandatory fields");
                return;
            }

            if (_firstNameText.Text.Length == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter first name");
                return;
            }

            if (_lastNameText.Text.Length == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter last name");
                return;
            }

            if (_emailText.Text.Length == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter email");
                return;
            }

            if (_cityText.Text.Length == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select city");
                return;
            }

        }

        /// <summary>
        /// Reads the picker reply in the same JSON format that SerializeObject writes.
        /// </summary>
        public PrideRio.Core.ViewModel.CustomerInsertViewModel DeserializeObject(string customerInsertViewModelObjectString)
        {
            return JsonConvert.DeserializeObject<PrideRio.Core.ViewModel.CustomerInsertViewModel>(customerInsertViewModelObjectString);
        }

        /// <summary>
        /// Indented JSON that skips reference loops. This is the format the picker activities
        /// exchange.
        /// </summary>
        public string SerializeObject(PrideRio.Core.ViewModel.CustomerInsertViewModel customerInsertViewModel)
        {
            return JsonConvert.SerializeObject(customerInsertViewModel, Formatting.Indented, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// Handles three request codes: 1 for the country, state, city and time zone pickers, 3 for
        /// the device contact picker, and 4 for the existing-customer search.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == 1)
            {
                if (resultCode == Result.Ok)
                {
                    // When the reply has no "object" extra, nothing changes.
                    var customerInsertViewModelObjectString = data.GetStringExtra("object") ?? "";
                    if (!string.IsNullOrEmpty(customerInsertViewModelObjectString))
                    {
                        var customerInsertViewModelObject = DeserializeObject(customerInsertViewModelObjectString);

                        // Merge rules: country and time zone are overwritten only when non-null. A
                        // null state blanks its label but leaves Vm.SelectedState unchanged. A
                        // null city blanks its label and sets the customer's city to null. For
                        // example, a new country with no state and no city shows the country, two
                        // blank labels, and no customer city.
                        if (customerInsertViewModelObject.SelectedCountry != null)
                        {
                            Vm.SelectedCountry = customerInsertViewModelObject.SelectedCountry;
                            _countryText.Text = Vm.SelectedCountry.Name;
                        }

                        if (customerInsertViewModelObject.SelectedState != null)
                        {
                            Vm.SelectedState = customerInsertViewModelObject.SelectedState;
                            _state = Vm.SelectedState;
                            _stateText.Text = Vm.SelectedState.Name;
                        }
                        else
                        {
                            _stateText.Text = "";
                        }

                        if (customerInsertViewModelObject.SelectedCity != null)
                        {
                            Vm.SelectedCity = customerInsertViewModelObject.SelectedCity;
                            Vm.Customer.Address.City = Vm.SelectedCity;
                            _cityText.Text = Vm.SelectedCity.Name;
                        }
                        else
                        {
                            _cityText.Text = "";
                            Vm.Customer.Address.City = null;
                        }
                        if (customerInsertViewModelObject.SelectedTimezone != null)
                        {
                            Vm.SelectedTimezone = customerInsertViewModelObject.SelectedTimezone;
                            Vm.Customer.Timezone = Vm.SelectedTimezone;
                            _timeZoneText.Text = Vm.SelectedTimezone.Description;
                        }

                        // Copies the typed fields into the model again after the merge.
                        SetValues();
                    }
                }
                else
                {
                    // Any non-Ok reply from a picker puts back the state saved in _state, which
                    // undoes the clearing done by the country click.
                    if (_state != null)
                        Vm.SelectedState = _state;
                }
            }

            // A null data means the contact picker returned nothing, so the form is left as it is.
            if (requestCode == 3 && data != null)
            {

                try
                {
                    // These five fields are cleared first so values from an earlier import do not
                    // linger. Zip, city, state and country change only when the contact has a
                    // postal row.
                    _firstNameText.Text = "";
                    _emailText.Text = "";
                    _phoneText.Text = "";
                    _addressText.Text = "";
                    _lastNameText.Text = "";

                    Android.Net.Uri uri = data.Data;
                    // The picked contact's URI is queried once, only to read its display name.
                    var cursor = ContentResolver.Query(uri, null, null, null, null);

                    while (cursor.MoveToFirst())
                    {
                        // Despite its name, this variable holds the display name, which is the key
                        // for the second query.
                        string contactId = cursor.GetString(cursor.GetColumnIndex("display_name"));
                        // Column order matters: the name branch reads positions 0, 1 and 2. Those
                        // are middle name, family name and given name in the StructuredName
                        // columns. data1 holds the email address, phone number or formatted postal
                        // address, and data7 to data10 are the postal city, region, postcode and
                        // country.
                        string[] projection = {"data5",
                            "data3",
                            "data2",
                            "display_name",
                            "data1",
                            "data7",
                            "data8",
                            "data9",
                            "data10",
                            "mimetype"};

                        // The cursor now walks every Data row whose display name matches, one row
                        // per email, phone, address or name entry.
                        cursor = ContentResolver.Query(
                            ContactsContract.Data.ContentUri, projection, "display_name = ?",
                            new string[] { contactId }, null);
                        if (cursor.MoveToFirst())
                        {

                            int mimeTypeColumn = cursor.GetColumnIndex("mimetype");
                            int dataColumn = cursor.GetColumnIndex("data1");
                            int cityColumn = cursor.GetColumnIndex("data7");
                            int stateColumn = cursor.GetColumnIndex("data8");
                            int postalCodeColumn = cursor.GetColumnIndex("data9");
                            int country = cursor.GetColumnIndex("data10");


                            // Rows are applied in cursor order, so when a contact has two emails
                            // the later row overwrites the earlier one.
                            do
                            {
                                string mimeType = cursor.GetString(mimeTypeColumn);

                                if (ContactsContract.CommonDataKinds.Email.ContentItemType.Equals(mimeType))
                                {
                                    if (!string.IsNullOrEmpty(cursor.GetString(dataColumn)))
                                    {
                                        _emailText.Text = cursor.GetString(dataColumn);
                                        _emailText.SetSelection(_emailText.Text.Length);
                                    }
                                    else
                                    {
                                        _emailText.Text = "";
                                    }
                                }

                                if (ContactsContract.CommonDataKinds.Phone.ContentItemType.Equals(mimeType))
                                {
                                    if (!string.IsNullOrEmpty(cursor.GetString(dataColumn)))
                                    {
                                        _phoneText.Text = cursor.GetString(dataColumn);
                                        _phoneText.SetSelection(_phoneText.Text.Length);
                                    }
                                    else
                                    {
                                        _phoneText.Text = "";
                                    }
                                }

                                // Postal rows fill only the labels. Vm.SelectedCountry,
                                // SelectedState, SelectedCity and the customer's city are
                                // unchanged.
                                if (ContactsContract.CommonDataKinds.StructuredPostal.ContentItemType.Equals(mimeType))
                                {
                                    if (!string.IsNullOrEmpty(cursor.GetString(dataColumn)))
                                    {
                                        _addressText.Text = cursor.GetString(dataColumn);
                                    }
                                    else
                                    {
                                        _addressText.Text = "";
                                    }

                                    if (!string.IsNullOrEmpty(cursor.GetString(cityColumn)))
                                    {
                                        _cityText.Text = cursor.GetString(cityColumn);
                                    }
                                    else
                                    {
                                        _cityText.Text = "";
                                    }

                                    if (!string.IsNullOrEmpty(cursor.GetString(stateColumn)))
                                    {
                                        _stateText.Text = cursor.GetString(stateColumn);
                                    }
                                    else
                                    {
                                        _stateText.Text = "";
                                    }

                                    if (!string.IsNullOrEmpty(cursor.GetString(country)))
                                    {
                                        _countryText.Text = cursor.GetString(country);
                                    }
                                    else
                                    {
                                        _countryText.Text = "";
                                    }

                                    if (!string.IsNullOrEmpty(cursor.GetString(postalCodeColumn)))
                                    {
                                        _zipcodeText.Text = cursor.GetString(postalCodeColumn);
                                    }
                                    else
                                    {
                                        _zipcodeText.Text = "";
                                    }
                                }

                                // Example: given name "Ann", family name "Lee" and middle name
                                // "Marie" give a last name of "Lee" and a first name of "Ann
                                // Marie". With no given name, the first name becomes " Marie",
                                // with a leading space.
                                if (ContactsContract.CommonDataKinds.StructuredName.ContentItemType.Equals(mimeType))
                                {
                                    var name = "";
                                    if (!string.IsNullOrEmpty(cursor.GetString(1)))
                                    {
                                        _lastNameText.Text = cursor.GetString(1);
                                        _lastNameText.SetSelection(_lastNameText.Text.Length);
                                    }
                                    if (!string.IsNullOrEmpty(cursor.GetString(2)))
                                    {
                                        name = _firstNameText.Text = cursor.GetString(2);
                                        _firstNameText.SetSelection(_firstNameText.Text.Length);
                                    }
                                    if (!string.IsNullOrEmpty(cursor.GetString(0)))
                                    {
                                        _firstNameText.Text = name + " " + cursor.GetString(0);
                                        _firstNameText.SetSelection(_firstNameText.Text.Length);
                                    }
                                }
                            } while (cursor.MoveToNext());

                            cursor.Close();
                        }
                    }
                }
                catch { }
            }

            // The search result data is passed on unchanged as this activity's own Ok result, and
            // the activity closes.
            if (requestCode == 4 && data != null)
            {
                SetResult(Result.Ok, data);
                Finish();
            }
        }

        /// <summary>
        /// Fills the form from the contact passed in the intent. The names are always assigned, and
        /// the email, street address and phone come from the first entry of each list only when
        /// that list is not empty.
        /// </summary>
        public void SetContactData()
        {
            if (contact != null)
            {
                _firstNameText.Text = contact.FirstName;
                _lastNameText.Text = contact.LastName;

                #region Email

                // The contact's collection is copied into a list so its first entry can be read by
                // index.
                var emailList = new List<Xamarin.Contacts.Email>();
                foreach (Xamarin.Contacts.Email email in contact.Emails)
                {
                    emailList.Add(email);
                }

                if (emailList.Count > 0)
                {
                    _emailText.Text = emailList[0].Address;
                }

                #endregion

                #region Address

                var addressList = new List<Xamarin.Contacts.Address>();
                foreach (Xamarin.Contacts.Address address in contact.Addresses)
                {
                    addressList.Add(address);
                }

                if (addressList.Count > 0)
                {
                    _addressText.Text = addressList[0].StreetAddress;
                }

                #endregion

                #region Phone

                var phoneList = new List<Xamarin.Contacts.Phone>();
                foreach (Xamarin.Contacts.Phone phone in contact.Phones)
                {
                    phoneList.Add(phone);
                }

                if (phoneList.Count > 0)
                {
                    _phoneText.Text = phoneList[0].Number;
                }

                #endregion
            }
        }

        /// <summary>
        /// Copies the on-screen text into Vm.Customer. Each field is written only when its text is
        /// non-empty, so an empty field keeps the model's previous value.
        /// </summary>
        public void SetValues()
        {
            if (!string.IsNullOrEmpty(_firstNameText.Text))
            {
                Vm.Customer.FirstName = _firstNameText.Text;
            }
            if (!string.IsNullOrEmpty(_lastNameText.Text))
            {
                Vm.Customer.LastName = _lastNameText.Text;
            }
            if (!string.IsNullOrEmpty(_emailText.Text))
            {
                Vm.Customer.UserName = _emailText.Text;
            }

            // Unlike the other fields, ContactNumber is replaced with a new object every time. For
            // example, a cell number with empty work and home fields stores the cell only, and
            // drops any work or home number the model held before.
            Vm.Customer.ContactNumber = new CustomerContactNumber();
            if (!string.IsNullOrEmpty(_phoneText.Text))
            {
                Vm.Customer.ContactNumber.Cell = _phoneText.Text;
            }
            if (!string.IsNullOrEmpty(_workPhoneText.Text))
            {
                Vm.Customer.ContactNumber.Work = _workPhoneText.Text;
            }
            if (!string.IsNullOrEmpty(_homePhoneText.Text))
            {
                Vm.Customer.ContactNumber.Home = _homePhoneText.Text;
            }

            if (!string.IsNullOrEmpty(_addressText.Text))
            {
                // This assumes Vm.Customer.Address already exists.
                Vm.Customer.Address.Address1 = _addressText.Text;
            }
            if (!string.IsNullOrEmpty(_zipcodeText.Text))
            {
                Vm.Customer.Address.ZipCode = _zipcodeText.Text;
            }
        }
        #endregion

        #region UI functions
        private void SetUI()
        {

            // The status bar colour is set only when MainApp.IsLollipop is true. It relies on the
            // window flags set in InitializeComponents.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                _backButton.SetBackgroundResource(Resource.Drawable.buttonShapeBack);
            }

            _timeZoneLayout.Visibility = ViewStates.Visible;

            if (MainApp.ImageBitmap != null)
            {
                _imageView.SetImageBitmap(MainApp.ImageBitmap);
            }

            // Keeps the keyboard hidden when the activity opens.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            isEditCustomer = Intent.GetBooleanExtra("EditCustomer", false);
            isCustomerList = Intent.GetBooleanExtra("CustomerList", false);
            // Both branches give the same result: the existing-customer button is hidden and
            // import is shown.
            if (isCustomerList == true)
            {
                _existingCustomerButton.Visibility = ViewStates.Gone;
                _importContactsButton.Visibility = ViewStates.Visible;
            }
            else
            {
                _existingCustomerButton.Visibility = ViewStates.Gone;
                _importContactsButton.Visibility = ViewStates.Visible;
            }

            // Any non-empty "_isTabbedScreen" extra turns tabbed mode on. OnCreate and the save
            // path may override it later.
            string intentStringIsTabbedScreen = Intent.GetStringExtra("_isTabbedScreen") ?? "";
            if (!string.IsNullOrEmpty(intentStringIsTabbedScreen))
            {
                _existingCustomerButton.Visibility = ViewStates.Gone;
                _importContactsButton.Visibility = ViewStates.Visible;
                _isTabbedScreen = true;
            }
            else
            {
                _isTabbedScreen = false;
            }
            // Edit mode makes the two top buttons invisible while keeping their space, removes the
            // email checkbox, and relabels the save button.
            if (isEditCustomer == true)
            {
                _existingCustomerButton.Visibility = ViewStates.Invisible;
                _importContactsButton.Visibility = ViewStates.Invisible;
                EmailCheckBox.Visibility = ViewStates.Gone;
                _addNewCustomerButton.Text = "Update";
            }

            string isAddAppointment = Intent.GetStringExtra("AddAppointment") ?? "";
            if (!string.IsNullOrEmpty(isAddAppointment))
            {
                _isAddAppointmentScreen = true;
            }
            else
            {
                _isAddAppointmentScreen = false;
            }

            // A contact passed as JSON is kept in contact for SetContactData.
            var ss = Intent.GetStringExtra("ContactObjectString") ?? "";
            if (!string.IsNullOrEmpty(ss))
            {
                contact = DeserializeContactObject(ss);
            }
        }

        /// <summary>
        /// Fills the edit form from the passed customer. Only Id, city and time zone go into
        /// Vm.Customer here. It requires the customer's Address and ContactNumber to be non-null.
        /// Each label changes only when the source value is present.
        /// </summary>
        private void FillCustomerData(Customer customer)
        {
            Vm.Customer.Id = customer.Id;
            if (!string.IsNullOrEmpty(customer.FirstName))
            {
                _firstNameText.Text = customer.FirstName;
            }
            if (!string.IsNullOrEmpty(customer.LastName))
            {
                _lastNameText.Text = customer.LastName;
            }
            if (!string.IsNullOrEmpty(customer.Address.Address1))
            {
                // Line break tags are turned into spaces, so "12 Main St<br />Apt 4" appears as
                // "12 Main St Apt 4".
                _addressText.Text = customer.Address.Address1.Replace("<br />", " ");
            }
            if (!string.IsNullOrEmpty(customer.ContactNumber.Cell))
            {
                _phoneText.Text = customer.ContactNumber.Cell;
            }
            if (!string.IsNullOrEmpty(customer.ContactNumber.Home))
            {
                _homePhoneText.Text = customer.ContactNumber.Home;
            }
            if (!string.IsNullOrEmpty(customer.ContactNumber.Work))
            {
                _workPhoneText.Text = customer.ContactNumber.Work;
            }
            if (!string.IsNullOrEmpty(customer.UserName))
            {
                _emailText.Text = customer.UserName;
                // A valid stored email locks the email field and hides the time zone row.
                if (IsValid(customer.UserName))
                {
                    _emailText.Enabled = false;
                    _timeZoneLayout.Visibility = ViewStates.Gone;
                }
            }
            if (!string.IsNullOrEmpty(customer.Address.ZipCode))
            {
                _zipcodeText.Text = customer.Address.ZipCode;
            }
            if (customer.Address.Country != null)
            {
                _countryText.Text = customer.Address.Country.Name;
            }
            if (customer.Address.City != null)
            {
                _cityText.Text = customer.Address.City.Name;
                Vm.Customer.Address.City = customer.Address.City;
            }
            if (customer.Address.State != null)
            {
                _stateText.Text = customer.Address.State.Name;
            }
            if (customer.Timezone != null)
            {
                _timeZoneText.Text = customer.Timezone.Description;
                Vm.Customer.Timezone = customer.Timezone;
            }
        }
        #endregion

        #region Dialogs Handling

        /// <summary>
        /// Resets the per-visit flags and creates Vm. It also measures the screen for the dialogs,
        /// finds every view and applies fonts. Every handler in OnCreate depends on this having run
        /// first.
        /// </summary>
        public void InitializeComponents()
        {
            isNewCustomerAdded = false;

            // initiallizng components
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            // setStatusBarColor in SetUI only takes effect when the translucent status flag is
            // cleared and the system bar background flag is set.
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // Starts true so that focus gained at launch does not open the keyboard.
            _isStart = true;

            Android.Util.DisplayMetrics displayMetrics = new Android.Util.DisplayMetrics();

            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

            // Screen size in pixels. It sizes the connection dialogs to full screen and the
            // customer popup to half-screen dimensions.
            screenWidth = displayMetrics.WidthPixels;
            screenHeight = displayMetrics.HeightPixels;

            Vm = new PrideRio.Core.ViewModel.CustomerInsertViewModel();

            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);

            _importContactsButton = FindViewById<Button>(Resource.Id.buttonImportContactsId);
            _existingCustomerButton = FindViewById<Button>(Resource.Id.buttonShowExistingCustomersId);
            _existingCustomerButton.Visibility = ViewStates.Gone;
            _backButton = FindViewById<Button>(Resource.Id.buttonCrossId);
            _addNewCustomerButton = FindViewById<Button>(Resource.Id.buttonAddNewCustomerId);

            _firstNameLayout = FindViewById<LinearLayout>(Resource.Id.firstNameLayout);
            _emailLayout = FindViewById<LinearLayout>(Resource.Id.emailLayout);
            _phoneLayout = FindViewById<LinearLayout>(Resource.Id.phoneLayout);
            _addressLayout = FindViewById<LinearLayout>(Resource.Id.addressLayout);
            _zipcodeLayout = FindViewById<LinearLayout>(Resource.Id.zipcodeLayout);
            _phoneLinearLayout = FindViewById<LinearLayout>(Resource.Id.phoneLinearLayout);
            _timeZoneLayout = FindViewById<LinearLayout>(Resource.Id.timeZoneLayout);
            _cityStateLinearLayout = FindViewById<LinearLayout>(Resource.Id.cityStateLinearLayout);
            _imageView = FindViewById<ImageView>(Resource.Id.imageViewProfileImageId);

            _firstNameText = FindViewById<EditText>(Resource.Id.editTextFirstNameId);
            _lastNameText = FindViewById<EditText>(Resource.Id.editTextLastNameId);
            _emailText = FindViewById<EditText>(Resource.Id.editTextEmailId);
            _phoneText = FindViewById<EditText>(Resource.Id.editTextPhoneId);
            _addressText = FindViewById<EditText>(Resource.Id.editTextAddressId);
            _zipcodeText = FindViewById<EditText>(Resource.Id.editTextZipCodeId);
            _workPhoneText = FindViewById<EditText>(Resource.Id.editTextWorkPhoneId);
            _homePhoneText = FindViewById<EditText>(Resource.Id.editTextHomePhoneText);

            _firstNameTextImage = FindViewById<TextView>(Resource.Id.TextViewFirstName);
            _emailTextImage = FindViewById<TextView>(Resource.Id.TextViewEmailIdImage);
            _phoneTextImage = FindViewById<TextView>(Resource.Id.TextViewPhoneImage);
            _addressTextImage = FindViewById<TextView>(Resource.Id.TextViewAddressImage);
            _countryTextImage = FindViewById<TextView>(Resource.Id.TextViewCountryImage);
            _stateTextImage = FindViewById<TextView>(Resource.Id.TextViewStateImage);
            _cityTextImage = FindViewById<TextView>(Resource.Id.TextViewCityImage);
            _timezoneTextImage = FindViewById<TextView>(Resource.Id.TimezoneTextViewImage);
            _zipcodeTextImage = FindViewById<TextView>(Resource.Id.TextViewZipcodeIdImage);
            _homePhoneTextImage = FindViewById<TextView>(Resource.Id.TextViewHomePhnImage);
            _workPhoneTextImage = FindViewById<TextView>(Resource.Id.TextViewWorkPhnImage);

            _countryText = FindViewById<TextView>(Resource.Id.textViewSelectCountryId);
            _stateText = FindViewById<TextView>(Resource.Id.textViewSelectState);
            _cityText = FindViewById<TextView>(Resource.Id.textViewSelectCityId);
            _timeZoneText = FindViewById<TextView>(Resource.Id.textViewTimeZoneId);
            _backTemplateText = FindViewById<TextView>(Resource.Id.BackText);

            _addNewCustomerButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            Typeface awesomeTypeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            // The variable named fontawesome holds the icomoon font. The back button, the field
            // icons and the pointer views all use it.
            Typeface fontawesome = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            _backButton.Typeface = fontawesome;
            _firstNameTextImage.Typeface = fontawesome;
            _emailTextImage.Typeface = fontawesome;
            _phoneTextImage.Typeface = fontawesome;
            _addressTextImage.Typeface = fontawesome;
            _countryTextImage.Typeface = fontawesome;
            _stateTextImage.Typeface = fontawesome;
            _cityTextImage.Typeface = fontawesome;
            _timezoneTextImage.Typeface = fontawesome;
            _zipcodeTextImage.Typeface = fontawesome;
            _homePhoneTextImage.Typeface = fontawesome;
            _workPhoneTextImage.Typeface = fontawesome;
            _backTemplateText.Text = "New Customer";

            _firstNameText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _lastNameText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _emailText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _phoneText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _addressText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _countryText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _stateText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _cityText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _timeZoneText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _zipcodeText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            _importContactsButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
            // The save button's typeface was already set above; this later assignment is the one
            // that takes effect.
            _addNewCustomerButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");

            NamePointerView = FindViewById<TextView>(Resource.Id.NamePointerId);
            EmailPointerView = FindViewById<TextView>(Resource.Id.EmailPointerId);
            PhonePointerView = FindViewById<TextView>(Resource.Id.PhonePointerId);
            WorkPhonePointerView = FindViewById<TextView>(Resource.Id.WorkPhonePointerId);
            HomePhonePointerView = FindViewById<TextView>(Resource.Id.HomePhonePointerId);
            AddressPointerView = FindViewById<TextView>(Resource.Id.AddressPointerId);
            CountryPointerView = FindViewById<TextView>(Resource.Id.CountryPointerId);
            StatePointerView = FindViewById<TextView>(Resource.Id.StatePointerId);
            CityPointerView = FindViewById<TextView>(Resource.Id.CityPointerId);
            ZipcodePointerView = FindViewById<TextView>(Resource.Id.ZipcodePointerId);
            TimezonePointerView = FindViewById<TextView>(Resource.Id.TimezonePointerId);
            PhonePlusView = FindViewById<TextView>(Resource.Id.PhonePlusViewId);
            // Draws the plus view above its siblings so it stays visible and clickable.
            PhonePlusView.BringToFront();

            NamePointerView.Typeface = fontawesome;
            EmailPointerView.Typeface = fontawesome;
            PhonePointerView.Typeface = fontawesome;
            WorkPhonePointerView.Typeface = fontawesome;
            HomePhonePointerView.Typeface = fontawesome;
            AddressPointerView.Typeface = fontawesome;
            CountryPointerView.Typeface = fontawesome;
            StatePointerView.Typeface = fontawesome;
            CityPointerView.Typeface = fontawesome;
            ZipcodePointerView.Typeface = fontawesome;
            TimezonePointerView.Typeface = fontawesome;
            PhonePlusView.Typeface = fontawesome;

            EmailCheckBox = FindViewById<CheckBox>(Resource.Id.EmailCheckBox);
        }

        /// <summary>
        /// Full-screen connection dialog for loading. The back key finishes the whole activity
        /// through KeyListenerImplementation. OK retries FillData and closes the dialog only when a
        /// connection exists; otherwise the dialog stays open.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            Dialog builder = new Dialog(this, Resource.Style.Dialog);
            builder.SetContentView(Resource.Layout.alert_no_intrenet_connection);
            builder.SetOnKeyListener(new KeyListenerImplementation(this));

            TextView alertDialogErrorText = builder.FindViewById<TextView>(Resource.Id.alertDialogErrorTextId);
            alertDialogErrorText.Text = message;

            builder.Window.SetLayout(screenWidth, screenHeight);

            if (!IsFinishing)
            {
                try
                {
                    builder.Show();
                }
                catch { }
            }

            Typeface fontawesome = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button okBtn = builder.FindViewById<Button>(Resource.Id.alertDialogOk);
            okBtn.Typeface = fontawesome;

            okBtn.Click += (a, b) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);

                bool isInternetPresent = cd.isConnectingToInternet();

                if (isInternetPresent)
                {
                    FillData();
                    builder.Hide();
                    builder.Dismiss();
                }
            };
        }
        /// <summary>
        /// Save-time variant of the connection dialog. It has no key listener, and its OK only
        /// closes the dialog once online, without reloading anything.
        /// </summary>
        public void ShowIntrenetConnectionDialogForAddAppointment(string message)
        {
            Dialog builder = new Dialog(this, Resource.Style.Dialog);
            builder.SetContentView(Resource.Layout.alert_no_intrenet_connection);

            TextView alertDialogErrorText = builder.FindViewById<TextView>(Resource.Id.alertDialogErrorTextId);
            alertDialogErrorText.Text = message;

            builder.Window.SetLayout(screenWidth, screenHeight);

            if (!IsFinishing)
            {
                try
                {
                    builder.Show();
                }
                catch { }
            }

            Typeface fontawesome = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button okBtn = builder.FindViewById<Button>(Resource.Id.alertDialogOk);
            okBtn.Typeface = fontawesome;

            okBtn.Click += (a, b) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);

                bool isInternetPresent = cd.isConnectingToInternet();

                if (isInternetPresent)
                {
                    builder.Hide();
                    builder.Dismiss();
                }
            };
        }

        /// <summary>
        /// Small customer popup built from the CustomerPopUp layout, sized from half-screen
        /// dimensions. OK only dismisses it.
        /// </summary>
        public void ShowInsertAlertDialog(string message)
        {
            Dialog builder = new Dialog(this, Resource.Style.Dialog);
            builder.SetContentView(Resource.Layout.CustomerPopUp);

            TextView alertDialogErrorHead = builder.FindViewById<TextView>(Resource.Id.alertDialogErrorHead);
            alertDialogErrorHead.Text = "Customer";

            TextView alertDialogErrorText = builder.FindViewById<TextView>(Resource.Id.alertDialogErrorTextId);
            alertDialogErrorText.Text = message;

            builder.Window.SetLayout(screenHeight / 2, screenWidth / 2);

            if (!IsFinishing)
            {
                try
                {
                    builder.Show();
                }
                catch { }
            }

            Button okBtn = builder.FindViewById<Button>(Resource.Id.alertDialogOk);

            okBtn.Click += (a, b) =>
            {
                builder.Dismiss();
            };
        }
        #endregion

        // back press
        public override void OnBackPressed()
        {
            // Hardware back always just finishes. Unlike the tabbed on-screen back button, it
            // never sets a result.
            Finish();
        }
        #region Animations

        /// <summary>
        /// End action of the phone-row hide animation. After the fade it removes the row from the
        /// layout and disables it.
        /// </summary>
        private class AnimationEndRunnable : Java.Lang.Object, IRunnable
        {
            private LinearLayout customerLayout;
            public AnimationEndRunnable(LinearLayout customerLayout)
            {
                this.customerLayout = customerLayout;
            }

            void IRunnable.Run()
            {
                customerLayout.Visibility = ViewStates.Gone;
                customerLayout.Enabled = false;
            }
        }
        /// <summary>
        /// Second stage of the pointer nudge: it moves the pointer to offset -10 over 100 ms, then
        /// chains PointerEndAnimation2.
        /// </summary>
        private class PointerEndAnimation1 : Java.Lang.Object, IRunnable
        {

            private TextView layout;

            public PointerEndAnimation1(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                layout.Animate().TranslationXBy(0).TranslationX(-10).SetDuration(100).WithEndAction(new PointerEndAnimation2(layout));
            }
        }

        /// <summary>
        /// Final stage of the nudge: it returns the pointer to offset 0 over 100 ms.
        /// </summary>
        private class PointerEndAnimation2 : Java.Lang.Object, IRunnable
        {

            private TextView layout;

            public PointerEndAnimation2(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                layout.Animate().TranslationXBy(-10).TranslationX(0).SetDuration(100);
            }
        }
        #endregion

        #region Deserialization methods
        public Xamarin.Contacts.Contact DeserializeContactObject(string ObjectString)
        {
            return JsonConvert.DeserializeObject<Xamarin.Contacts.Contact>(ObjectString);
        }
        #endregion

        #region Listeners

        /// <summary>
        /// Key listener for the load-time connection dialog. Back finishes the activity, and every
        /// key returns true, so the dialog consumes all key events.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            private AddNewCustomer activity;

            public KeyListenerImplementation(AddNewCustomer activity)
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
        /// Installed for every thread by OnCreate. Any uncaught Java exception ends the process
        /// with exit code 0.
        /// </summary>
        private class AppExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
        {

            public void UncaughtException(Java.Lang.Thread thread, Throwable ex)
            {
                System.Environment.Exit(0);
            }
        }
        #endregion
    }
}
