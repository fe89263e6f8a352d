/*
 * Lets the user view and change a business's booking restrictions: whether international clients
 * may book, whether the client's timezone is detected, which email domains are allowed, and a
 * booking limit with a frequency type and its period fields. OnCreate first calls
 * InitializeComponents to find the views and fill the spinner lists, then FillData to copy the
 * cached MainApp.BusinessSetting into the controls, and only then attaches the handlers. Every
 * change goes through UpdateBusinessPolicy. It sends a key and value to the view model on a
 * background thread and, on success, writes the change back into the cached setting on the UI
 * thread. Just before that call, the caller sets the flags isAllowInternational,
 * isDetectCustomerTimezone and isDomains to tell the success handler which cached field to update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;

namespace PrideRio.Droid
{
    [Activity(Label = "BookingRestrictionActivity", Theme = "@style/ThemeMaterial")]
    public class BookingRestrictionActivity : Android.App.Activity
    {
        #region PICKERS
        /// <summary>
        /// Builds a fresh date picker on each call: id 0 reports to StartDateSet, id 1 to
        /// EndDateSet, and any other id gives null. Both pickers open on today's date, not on the
        /// stored FromDate or TillDate. The month is passed minus one because the Android picker
        /// counts months from 0, so in March the value 3 becomes 2. The name differs from
        /// Activity.OnCreateDialog and has no override, so it is reached only through the direct
        /// calls in the date text click handlers.
        /// </summary>
        protected Android.App.Dialog onCreateDialog(int id)
        {
            switch (id)
            {
                case 0:
                    DatePickerDialog StartDateDialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, StartDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                    // The transparent window background and empty title leave only the themed
                    // picker on screen.
                    StartDateDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                    StartDateDialog.SetTitle("");
                    return StartDateDialog;

                case 1:
                    DatePickerDialog EndDateDialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, EndDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                    EndDateDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                    EndDateDialog.SetTitle("");
                    return EndDateDialog;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Keeps the label and FromDate in step; UpdateBookingLimit sends FromDate, not the label
        /// text, as StartDate.
        /// </summary>
        private void StartDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            FromDateText.Text = e.Date.ToString("dd/MM/yyyy");
            FromDate = e.Date;
        }
        /// <summary>
        /// Keeps the label and TillDate in step; UpdateBookingLimit sends TillDate as EndDate.
        /// </summary>
        private void EndDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            TillDateText.Text = e.Date.ToString("dd/MM/yyyy");
            TillDate = e.Date;
        }
        #endregion
        Button BackButton, AddDomainButton, BookingLimitSaveButton;
        LinearLayout DateLayout, FrequencyBottomLayout, FrequencyTopLayout, DomainListLayout;
        RelativeLayout FrequencyLayout, WeeklyListLayout, FrequencyListLayout, MonthlyListLayout, YearlyListLayout, LoadingLayout;
        RadioButton UnlimitedRadioButton, NotAllowedRadioButton, CustomRadioButton;
        EditText NoOfBookingText;
        TextView FromDateText, TillDateText, YearlyListArrowIcon, MonthlyListArrowIcon, WeeklyListArrowIcon, FrequencyListArrowIcon;
        CheckBox ClientTimezoneCheckBox;
        EditText DomainNameText;
        Switch GeographicalRestrictionSwitch, BookingLimitSwitch;
        Spinner FrequencyListSpinner, WeeklyListSpinner, MonthlyListSpinner, YearlyListSpinner;
        ArrayAdapter<string> FrequencyListAdapter, YearlyListAdapter, WeeklyListAdapter, MonthlyListAdapter;
        /// <summary>
        /// Item lists behind the spinners. A spinner's selected position is used directly as an
        /// index into its list.
        /// </summary>
        List<string> MonthList, WeekDayList, YearlyList, FrequencyList;
        /// <summary>
        /// Performs the setting update and holds Result, which UpdateBusinessPolicy reads after the
        /// call returns.
        /// </summary>
        BusinessSettingViewModel Vm;
        /// <summary>
        /// Set by FillData from the cache and by the picker callbacks; InitializeComponents starts
        /// both at DateTime.MinValue.
        /// </summary>
        DateTime FromDate, TillDate;
        /// <summary>
        /// Each handler that sends an update sets one of these true and the others false, and
        /// UpdateBookingLimit clears all three. The success callback reads them to choose which
        /// cached field to change.
        /// </summary>
        bool isAllowInternational, isDetectCustomerTimezone, isDomains;
        /// <summary>
        /// Booking limit type that UpdateBookingLimit sends. This code assigns NONE, UNLIMITED,
        /// NOTALLOWED, DAILY, WEEKLY, MONTHLY, YEARLY or DATERANGE, and FillBookingLimitDetails
        /// copies whatever the cache holds.
        /// </summary>
        string FrequencyType;
        /// <summary>
        /// InitializeComponents must run before FillData, because FillData reads the lists and
        /// views it assigns. The handlers are attached after FillData, so setting
        /// BookingLimitSwitch.Checked while filling does not fire the switch handler and send an
        /// update.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BookingRestriction);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            InitializeComponents();
            FillData();
            BackButton.Click += (a, b) => {
                Finish();
            };
            // The unlimited and not-allowed choices only change FrequencyType and hide the
            // frequency panel; nothing is sent until the save button calls UpdateBookingLimit.
            UnlimitedRadioButton.Click += (object sender, EventArgs e) =>
            {
                FrequencyType = "UNLIMITED";
                FrequencyLayout.Visibility = ViewStates.Gone;
            };
            NotAllowedRadioButton.Click += (object sender, EventArgs e) =>
            {
                FrequencyType = "NOTALLOWED";
                FrequencyLayout.Visibility = ViewStates.Gone;
            };
            // Sets DAILY without reading the frequency spinner, and shows the count field and the
            // spinner while hiding the weekly, monthly and yearly rows.
            CustomRadioButton.Click += (object sender, EventArgs e) =>
            {
                FrequencyType = "DAILY";
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                FrequencyBottomLayout.Visibility = ViewStates.Gone;
                NoOfBookingText.Visibility = ViewStates.Visible;
                FrequencyListLayout.Visibility = ViewStates.Visible;
            };
            // Maps the spinner position to a type and to the rows that type needs. Positions 0
            // (DAILY) and 4 (DATERANGE) hide the bottom rows, 1 (WEEKLY) shows the weekday row,
            // and 2 (MONTHLY) shows the day-of-month row. Position 3 (YEARLY) shows both the
            // day-of-month and month rows, since a yearly limit starts on a day of a month. Any
            // position above 4 changes nothing.
            FrequencyListSpinner.ItemSelected += (object sender, AdapterView.ItemSelectedEventArgs e) =>
            {
                if (e.Position == 0)
                {
                    FrequencyBottomLayout.Visibility = ViewStates.Gone;
                    WeeklyListLayout.Visibility = ViewStates.Gone;
                    MonthlyListLayout.Visibility = ViewStates.Gone;
                    YearlyListLayout.Visibility = ViewStates.Gone;
                    FrequencyType = "DAILY";
                }
                if (e.Position == 1)
                {
                    FrequencyBottomLayout.Visibility = ViewStates.Visible;
                    WeeklyListLayout.Visibility = ViewStates.Visible;
                    MonthlyListLayout.Visibility = ViewStates.Gone;
                    YearlyListLayout.Visibility = ViewStates.Gone;
                    FrequencyType = "WEEKLY";
                }
                if (e.Position == 2)
                {
                    FrequencyBottomLayout.Visibility = ViewStates.Visible;
                    WeeklyListLayout.Visibility = ViewStates.Gone;
                    MonthlyListLayout.Visibility = ViewStates.Visible;
                    YearlyListLayout.Visibility = ViewStates.Gone;
                    FrequencyType = "MONTHLY";
                }
                if (e.Position == 3)
                {
                    FrequencyBottomLayout.Visibility = ViewStates.Visible;
                    WeeklyListLayout.Visibility = ViewStates.Gone;
                    MonthlyListLayout.Visibility = ViewStates.Visible;
                    YearlyListLayout.Visibility = ViewStates.Visible;
                    FrequencyType = "YEARLY";
                }
                if (e.Position == 4)
                {
                    FrequencyBottomLayout.Visibility = ViewStates.Gone;
                    WeeklyListLayout.Visibility = ViewStates.Gone;
                    MonthlyListLayout.Visibility = ViewStates.Gone;
                    YearlyListLayout.Visibility = ViewStates.Gone;
                    FrequencyType = "DATERANGE";
                }
            };
            // Each tap builds a new dialog through onCreateDialog instead of reusing one.
            FromDateText.Click += (a, b) => {
                onCreateDialog(0).Show();
            };

            TillDateText.Click += (a, b) => {
                onCreateDialog(1).Show();
            };

            // Turning the switch on only reveals the frequency controls and sends nothing. Turning
            // it off sets NONE and saves at once through UpdateBookingLimit, which still reads the
            // other fields from the hidden controls.
            BookingLimitSwitch.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs e) =>
            {
                if (e.IsChecked == true)
                {
                    FrequencyLayout.Visibility = ViewStates.Visible;
                    FrequencyTopLayout.Visibility = ViewStates.Visible;
                    FrequencyBottomLayout.Visibility = ViewStates.Gone;
                    NoOfBookingText.Visibility = ViewStates.Visible;
                    FrequencyListLayout.Visibility = ViewStates.Visible;
                }
                else if (e.IsChecked == false)
                {
                    FrequencyLayout.Visibility = ViewStates.Gone;
                    FrequencyType = "NONE";
                    UpdateBookingLimit();
                }
            };
            // Click fires after the switch has toggled, so Checked already holds the new state.
            // That state is sent and, on success, copied into the cache.
            GeographicalRestrictionSwitch.Click += (a, b) => {
                isAllowInternational = true;
                isDetectCustomerTimezone = isDomains = false;
                UpdateBusinessPolicy("bookingAccess.isInternationalClientAllowed", GeographicalRestrictionSwitch.Checked);
            };
            // Sends the opposite of the cached DetectClientTimezone value and does not read the
            // checkbox. On success, the handler in UpdateBusinessPolicy flips the cache and sets
            // the checkbox to match.
            ClientTimezoneCheckBox.Click += (a, b) => {
                isDetectCustomerTimezone = true;
                isAllowInternational = isDomains = false;
                if (MainApp.BusinessSetting.Localization.DetectClientTimezone)
                {
                    UpdateBusinessPolicy("localization.detectClientTimezone", false);
                }
                else
                {
                    UpdateBusinessPolicy("localization.detectClientTimezone", true);
                }
            };
            // When the cache has a domain list, the typed text is added to that same list in
            // place, before the server answers. Otherwise a new list is made and passed on. The
            // text is added as typed, including empty or repeated entries, and the field is not
            // cleared.
            AddDomainButton.Click += (a, b) => {
                var newDomains = MainApp.BusinessSetting.BookingAccess.AllowedDomains ?? new List<string>();
                newDomains.Add(DomainNameText.Text);
                UpdateDomain(newDomains);
            };
            // Sends the limit built from the current controls, with whichever FrequencyType the
            // radio buttons or the spinner last set.
            BookingLimitSaveButton.Click += (a, b) => {
                UpdateBookingLimit();
            };
        }

        /// <summary>
        /// Copies the cached settings into the controls. It reads WeekDayList, YearlyList and the
        /// spinners, so it relies on InitializeComponents having run. Dates are shown as
        /// day/month/year, so the fifth of March shows as 05/03 followed by the four-digit year.
        /// </summary>
        void FillData()
        {
            GeographicalRestrictionSwitch.Checked = MainApp.BusinessSetting.BookingAccess.IsInternationalClientAllowed;
            if (MainApp.BusinessSetting.Localization.DetectClientTimezone)
            {
                ClientTimezoneCheckBox.Checked = true;
            }
            else
            {
                ClientTimezoneCheckBox.Checked = false;
            }
            NoOfBookingText.Text = MainApp.BusinessSetting.BookingLimit.BookingAllowed.ToString();
            FromDateText.Text = MainApp.BusinessSetting.BookingLimit.StartDate.ToString("dd/MM/yyyy");
            FromDate = MainApp.BusinessSetting.BookingLimit.StartDate;
            TillDateText.Text = MainApp.BusinessSetting.BookingLimit.EndDate.ToString("dd/MM/yyyy");
            TillDate = MainApp.BusinessSetting.BookingLimit.EndDate;

            // Day and month names are matched ignoring case by upper-casing both sides. FindIndex
            // gives -1 when no item matches.
            var indexOfDay = WeekDayList.FindIndex(x => x.ToUpper() == MainApp.BusinessSetting.BookingLimit.DayFrom.ToUpper());
            WeeklyListSpinner.SetSelection(indexOfDay);
            var indexOfmnth = YearlyList.FindIndex(x => x.ToUpper() == MainApp.BusinessSetting.BookingLimit.MonthFrom.ToUpper());
            YearlyListSpinner.SetSelection(indexOfmnth);
            // DateFrom counts days from 1 while spinner positions count from 0, so day 1 selects
            // position 0 and day 31 selects position 30. UpdateBookingLimit adds the 1 back.
            MonthlyListSpinner.SetSelection(MainApp.BusinessSetting.BookingLimit.DateFrom - 1);
            // Sets FrequencyType and the visibility of the frequency views from the cached type,
            // then draws the domain rows.
            FillBookingLimitDetails();
            FillDomain();

        }
        /// <summary>
        /// Builds the whole limit from the current controls whatever the type, so hidden fields are
        /// also sent. A count that is not a number falls back to the saved count.
        /// </summary>
        void UpdateBookingLimit()
        {
            // With all three flags cleared, the success callback stores only the limit object,
            // which it recognises by its type.
            isAllowInternational = isDetectCustomerTimezone = isDomains = false;
            // DayFrom, DateFrom and MonthFrom come from the spinners' selected positions; for
            // example, monthly spinner position 14 gives DateFrom 15.
            var bookingLimitModel = new BookingLimit()
            {
                BookingAllowed = int.TryParse(NoOfBookingText.Text, out int bookingCount) ? bookingCount : MainApp.BusinessSetting.BookingLimit.BookingAllowed,
                DayFrom = WeekDayList[WeeklyListSpinner.SelectedItemPosition],
                DateFrom = MonthlyListSpinner.SelectedItemPosition + 1,
                MonthFrom = YearlyList[YearlyListSpinner.SelectedItemPosition],
                StartDate = FromDate.Date,
                EndDate = TillDate.Date,
                Type = FrequencyType
            };
            // On success the callback stores this same object as the cached BookingLimit.
            UpdateBusinessPolicy("bookingLimit", bookingLimitModel);
        }
        /// <summary>
        /// Restores the limit section from the cached type. It tests the type against each known
        /// value in turn and returns after the first match. NONE only unchecks the switch, leaving
        /// the panels as InitializeComponents hid them. UNLIMITED and NOTALLOWED check the switch
        /// and their own radio button. The custom types check the custom radio button, select the
        /// frequency spinner position that the ItemSelected handler maps to the same type, and show
        /// the matching rows. An unknown type changes no control but is kept in FrequencyType.
        /// </summary>
        void FillBookingLimitDetails()
        {
            FrequencyType = MainApp.BusinessSetting.BookingLimit.Type;
            if (FrequencyType == "NONE")
            {
                BookingLimitSwitch.Checked = false;
                return;
            }
            if (FrequencyType == "UNLIMITED")
            {
                BookingLimitSwitch.Checked = true;
                UnlimitedRadioButton.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Gone;
                return;
            }
            if (FrequencyType == "NOTALLOWED")
            {
                BookingLimitSwitch.Checked = true;
                NotAllowedRadioButton.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Gone;
                return;
            }
            if (FrequencyType == "DAILY")
            {
                BookingLimitSwitch.Checked = true;
                // These positions match the spinner handler in OnCreate: 0 DAILY, 1 WEEKLY, 2
                // MONTHLY, 3 YEARLY, 4 DATERANGE.
                FrequencyListSpinner.SetSelection(0);
                CustomRadioButton.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                FrequencyBottomLayout.Visibility = ViewStates.Gone;
                NoOfBookingText.Visibility = ViewStates.Visible;
                FrequencyListLayout.Visibility = ViewStates.Visible;
                WeeklyListLayout.Visibility = ViewStates.Gone;
                MonthlyListLayout.Visibility = ViewStates.Gone;
                YearlyListLayout.Visibility = ViewStates.Gone;
                return;
            }
            if (FrequencyType == "WEEKLY")
            {
                BookingLimitSwitch.Checked = true;
                FrequencyListSpinner.SetSelection(1);
                CustomRadioButton.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                NoOfBookingText.Visibility = ViewStates.Visible;
                FrequencyListLayout.Visibility = ViewStates.Visible;
                FrequencyBottomLayout.Visibility = ViewStates.Visible;
                WeeklyListLayout.Visibility = ViewStates.Visible;
                MonthlyListLayout.Visibility = ViewStates.Gone;
                YearlyListLayout.Visibility = ViewStates.Gone;
                return;
            }
            if (FrequencyType == "MONTHLY")
            {
                BookingLimitSwitch.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                FrequencyListSpinner.SetSelection(2);
                CustomRadioButton.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                NoOfBookingText.Visibility = ViewStates.Visible;
                FrequencyListLayout.Visibility = ViewStates.Visible;
                FrequencyBottomLayout.Visibility = ViewStates.Visible;
                WeeklyListLayout.Visibility = ViewStates.Gone;
                MonthlyListLayout.Visibility = ViewStates.Visible;
                YearlyListLayout.Visibility = ViewStates.Gone;
                return;
            }
            if (FrequencyType == "YEARLY")
            {
                BookingLimitSwitch.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                FrequencyListSpinner.SetSelection(3);
                CustomRadioButton.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                NoOfBookingText.Visibility = ViewStates.Visible;
                FrequencyListLayout.Visibility = ViewStates.Visible;
                FrequencyBottomLayout.Visibility = ViewStates.Visible;
                WeeklyListLayout.Visibility = ViewStates.Gone;
                MonthlyListLayout.Visibility = ViewStates.Visible;
                YearlyListLayout.Visibility = ViewStates.Visible;
                return;
            }
            // FIXED DATE is displayed the same way as DATERANGE, at spinner position 4.
            if (FrequencyType == "DATERANGE" || FrequencyType == "FIXED DATE")
            {
                BookingLimitSwitch.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                FrequencyListSpinner.SetSelection(4);
                CustomRadioButton.Checked = true;
                FrequencyLayout.Visibility = ViewStates.Visible;
                FrequencyTopLayout.Visibility = ViewStates.Visible;
                NoOfBookingText.Visibility = ViewStates.Visible;
                FrequencyListLayout.Visibility = ViewStates.Visible;
                FrequencyBottomLayout.Visibility = ViewStates.Gone;
                WeeklyListLayout.Visibility = ViewStates.Gone;
                MonthlyListLayout.Visibility = ViewStates.Gone;
                YearlyListLayout.Visibility = ViewStates.Gone;
                return;
            }
        }
        /// <summary>
        /// Builds a new BookingAccess that copies each flag from the cached one, replaces only
        /// AllowedDomains, and sends it under the bookingAccess key. Setting isDomains makes the
        /// success handler redraw the rows from the cached list, not from this object.
        /// </summary>
        void UpdateDomain(List<string> domains)
        {
            isDomains = true;
            isAllowInternational = isDetectCustomerTimezone = false;
            var bookingAccess = new BookingAccess();
            bookingAccess.IsBlocked = MainApp.BusinessSetting.BookingAccess.IsBlocked;
            bookingAccess.IsEmailVerifiedAllowed = MainApp.BusinessSetting.BookingAccess.IsEmailVerifiedAllowed;
            bookingAccess.IsInternationalClientAllowed = MainApp.BusinessSetting.BookingAccess.IsInternationalClientAllowed;
            bookingAccess.IsEmailVerifiedApproved = MainApp.BusinessSetting.BookingAccess.IsEmailVerifiedApproved;
            bookingAccess.IsNonEmailVerifiedApproved = MainApp.BusinessSetting.BookingAccess.IsNonEmailVerifiedApproved;
            bookingAccess.IsPhoneVerifiedAllowed = MainApp.BusinessSetting.BookingAccess.IsPhoneVerifiedAllowed;
            bookingAccess.IsPhoneVerifiedApproved = MainApp.BusinessSetting.BookingAccess.IsPhoneVerifiedApproved;
            bookingAccess.IsPrePayingAllowed = MainApp.BusinessSetting.BookingAccess.IsPrePayingAllowed;
            bookingAccess.IsPrepayingApproved = MainApp.BusinessSetting.BookingAccess.IsPrepayingApproved;
            bookingAccess.AllowedDomains = domains;
            UpdateBusinessPolicy("bookingAccess", bookingAccess);
        }
        /// <summary>
        /// Shows the loading overlay, then calls Vm.UpdateSetting on a new thread so the UI thread
        /// is not blocked. If the call throws, the overlay is hidden, a generic alert is shown and
        /// the cache is left unchanged. The flags are read when the callback runs, so they hold
        /// whatever the latest handler set.
        /// </summary>
        void UpdateBusinessPolicy(string key, Object valueType)
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    Vm.UpdateSetting(key, valueType);
                }
                catch
                {
                    // Views may only be touched on the main thread, so the failure path also goes
                    // through RunOnUiThread.
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                    return;
                }
                // This runs once the call has returned without an exception. It reads Vm.Result to decide
                // between showing the error message and applying the change to the cache.
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    if (!Vm.Result.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        return;
                    }
                    // A BookingLimit value is stored as the cached limit whatever the flags say;
                    // other values are matched through the flags below.
                    if (valueType is BookingLimit bookingLimit)
                    {
                        MainApp.BusinessSetting.BookingLimit = bookingLimit;
                    }
                    if (isAllowInternational)
                    {
                        MainApp.BusinessSetting.BookingAccess.IsInternationalClientAllowed = GeographicalRestrictionSwitch.Checked;
                    }
                    if (isDetectCustomerTimezone)
                    {
                        // Flips the cached timezone value and sets the checkbox to match. This
                        // equals the value that was sent, because the click handler sent the
                        // opposite of the cache.
                        if (MainApp.BusinessSetting.Localization.DetectClientTimezone)
                        {
                            MainApp.BusinessSetting.Localization.DetectClientTimezone = false;
                            ClientTimezoneCheckBox.Checked = false;
                        }
                        else
                        {
                            MainApp.BusinessSetting.Localization.DetectClientTimezone = true;
                            ClientTimezoneCheckBox.Checked = true;
                        }
                    }
                    // Redraws the rows from the cache. When a cached list exists, it already holds
                    // the added or removed entry, because both domain handlers change it in place.
                    if (isDomains)
                    {
                        FillDomain();
                    }
                });
            })).Start();
        }
        /// <summary>
        /// Rebuilds the domain rows from the cached list. It clears DomainListLayout, then inflates
        /// one row per entry, showing the name and a delete button bound to that entry's text. With
        /// a null list the existing rows are left as they are. Each row is added with a 20 pixel
        /// left margin.
        /// </summary>
        void FillDomain()
        {
            if (MainApp.BusinessSetting.BookingAccess.AllowedDomains != null)
            {
                DomainListLayout.RemoveAllViews();
                var domains = MainApp.BusinessSetting.BookingAccess.AllowedDomains;
                for (int i = 0; i < domains.Count; i++)
                {
                    // With a null root, the inflated row comes back unattached and is then added
                    // below with its own layout params.
                    var dLayout = LayoutInflater.Inflate(Resource.Layout.AddDomainModel, null, true);
                    var domainName = dLayout.FindViewById<TextView>(Resource.Id.StaffDomainNameTextid);
                    domainName.Text = domains[i];
                    var deleteButton = dLayout.FindViewById<Button>(Resource.Id.StaffDomainDeleteButtonId);
                    deleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
                    deleteButton.SetOnClickListener(new DomainDeleteButtonClick(this, domains[i]));
                    var innerlp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
                    innerlp.SetMargins(20, 0, 0, 0);
                    DomainListLayout.AddView(dLayout, innerlp);
                }
            }
        }
        /// <summary>
        /// Click listener for one domain row that holds the activity and the domain text. It
        /// removes the first matching entry from the cached list in place, before the server
        /// answers, then sends the whole list through UpdateDomain. It derives from
        /// Java.Lang.Object so it can be passed to the Java SetOnClickListener.
        /// </summary>
        class DomainDeleteButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            BookingRestrictionActivity activity;
            string domain;
            public DomainDeleteButtonClick(BookingRestrictionActivity activity, string domain)
            {
                this.activity = activity;
                this.domain = domain;
            }
            public void OnClick(View v)
            {
                var domains = MainApp.BusinessSetting.BookingAccess.AllowedDomains;
                domains.Remove(domain);
                activity.UpdateDomain(domains);
            }
        }
        /// <summary>
        /// Creates the view model, looks up the views, hides the limit panels, applies the icon
        /// fonts, and fills the four spinners from the FilterHelper option lists.
        /// </summary>
        void InitializeComponents()
        {
            Vm = new BusinessSettingViewModel();
            BackButton = FindViewById<Button>(Resource.Id.BookingRestrictionBackButtonId);
            AddDomainButton = FindViewById<Button>(Resource.Id.BookingRestrictionAddSalesChannelButtonId);
            BookingLimitSaveButton = FindViewById<Button>(Resource.Id.WorkingHourSaveButtonId);
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            if (MainApp.IsLollipop)
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            MonthList = WeekDayList = FrequencyList = YearlyList = new List<string>();
            // The dates stay at DateTime.MinValue until FillData copies the cached ones.
            FromDate = TillDate = DateTime.MinValue;
            DomainListLayout = FindViewById<LinearLayout>(Resource.Id.BookingRestrictionDomainListLayoutId);
            DateLayout = FindViewById<LinearLayout>(Resource.Id.DateLayoutId);
            FrequencyTopLayout = FindViewById<LinearLayout>(Resource.Id.DateLayoutId);
            FrequencyBottomLayout = FindViewById<LinearLayout>(Resource.Id.FrequencyLayoutId);
            // The limit panels start hidden; FillBookingLimitDetails shows the ones the cached
            // type needs.
            FrequencyTopLayout.Visibility = ViewStates.Gone;
            FrequencyBottomLayout.Visibility = ViewStates.Gone;
            FrequencyLayout = FindViewById<RelativeLayout>(Resource.Id.frequencyRelativeLayoutId);
            WeeklyListLayout = FindViewById<RelativeLayout>(Resource.Id.WeeklyListLayoutId);
            FrequencyListLayout = FindViewById<RelativeLayout>(Resource.Id.FrequencyListLayoutId);
            MonthlyListLayout = FindViewById<RelativeLayout>(Resource.Id.MonthlyListLayoutId);
            YearlyListLayout = FindViewById<RelativeLayout>(Resource.Id.YearlyListLayoutId);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.progressbar);
            FrequencyLayout.Visibility = ViewStates.Gone;
            WeeklyListLayout.Visibility = ViewStates.Gone;
            FrequencyListLayout.Visibility = ViewStates.Gone;
            MonthlyListLayout.Visibility = ViewStates.Gone;
            YearlyListLayout.Visibility = ViewStates.Gone;
            DomainNameText = FindViewById<EditText>(Resource.Id.InnerDomainText);
            UnlimitedRadioButton = FindViewById<RadioButton>(Resource.Id.radioBtnUnlimited);
            NotAllowedRadioButton = FindViewById<RadioButton>(Resource.Id.radioBtnNotAllowed);
            CustomRadioButton = FindViewById<RadioButton>(Resource.Id.radioBtnCustom);
            NoOfBookingText = FindViewById<EditText>(Resource.Id.NoOfBookingEditText);
            NoOfBookingText.Visibility = ViewStates.Gone;
            FromDateText = FindViewById<TextView>(Resource.Id.FromDateTextId);
            TillDateText = FindViewById<TextView>(Resource.Id.TillDateTextId);
            YearlyListArrowIcon = FindViewById<TextView>(Resource.Id.YearlyListArrowButton);
            MonthlyListArrowIcon = FindViewById<TextView>(Resource.Id.MonthlyListArrowButton);
            WeeklyListArrowIcon = FindViewById<TextView>(Resource.Id.WeekListArrowButton);
            FrequencyListArrowIcon = FindViewById<TextView>(Resource.Id.FrequencyListArrowButton);
            YearlyListArrowIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            MonthlyListArrowIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            WeeklyListArrowIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            FrequencyListArrowIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            ClientTimezoneCheckBox = FindViewById<CheckBox>(Resource.Id.BookingRestrictionClientTimezoneCheckBoxId);
            GeographicalRestrictionSwitch = FindViewById<Switch>(Resource.Id.BookingInternationalClientSwitchId);
            BookingLimitSwitch = FindViewById<Switch>(Resource.Id.BookingLimitSwitchId);
            FrequencyListSpinner = FindViewById<Spinner>(Resource.Id.FrequencyListId);
            MonthlyListSpinner = FindViewById<Spinner>(Resource.Id.MonthlyListId);
            WeeklyListSpinner = FindViewById<Spinner>(Resource.Id.WeeklyListId);
            YearlyListSpinner = FindViewById<Spinner>(Resource.Id.YearlyListId);
            // FillData and UpdateBookingLimit turn spinner positions into values through these
            // lists, so each adapter must show the same list in the same order.
            WeekDayList = FilterHelper.WeekdayFilterOption().Select(x => x.Option).ToList();
            WeeklyListAdapter = new ArrayAdapter<string>(this, Resource.Layout.ListTextView, Resource.Id.textView1, WeekDayList);
            WeeklyListSpinner.Adapter = WeeklyListAdapter;
            MonthList = FilterHelper.MonthdayFilterOption().Select(x => x.Option).ToList();
            MonthlyListAdapter = new ArrayAdapter<string>(this, Resource.Layout.ListTextView, Resource.Id.textView1, MonthList);
            MonthlyListSpinner.Adapter = MonthlyListAdapter;
            YearlyList = FilterHelper.MonthFilterOption().Select(x => x.Option).ToList();
            YearlyListAdapter = new ArrayAdapter<string>(this, Resource.Layout.ListTextView, Resource.Id.textView1, YearlyList);
            YearlyListSpinner.Adapter = YearlyListAdapter;
            // The order of this list must match the position numbers used by the spinner handler
            // in OnCreate and by FillBookingLimitDetails.
            FrequencyList = FilterHelper.BookingRestrictionSettingsFilterOption().Select(x => x.Option).ToList();
            FrequencyListAdapter = new ArrayAdapter<string>(this, Resource.Layout.ListTextView, Resource.Id.textView1, FrequencyList);
            FrequencyListSpinner.Adapter = FrequencyListAdapter;
        }
    }
}
