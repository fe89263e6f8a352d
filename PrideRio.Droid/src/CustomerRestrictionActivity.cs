/*
 * Shows and edits one customer's booking restrictions: paying mode, booking status, a restriction
 * type with a booking count, a weekday, a day of month or a month, and an optional start and end
 * date. OnCreate binds the views, then LoadData fetches the customer's restriction on a worker
 * thread and maps its strings onto radio buttons, spinners and visible sections. Changing the
 * restriction spinner calls OnItemSelected to show the matching inputs, and two date dialogs fill
 * FromDate and TillDate. Done runs SaveButtonClick, which copies the inputs into the view model
 * through SetValues, checks them, sends the update on a worker thread and finishes with a result
 * code.
 */
namespace PrideRio.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using PrideRio.Core.Helpers;
    using PrideRio.Core.Model;
    using PrideRio.Core.ViewModel;
    using static Android.App.DatePickerDialog;

    /// <summary>
    /// Restriction spinner positions carry fixed meanings across SetValues, OnItemSelected and
    /// LoadData: 0 NONE, 1 UNLIMITED, 2 NOTALLOWED, 3 DAILY, 4 WEEKLY, 5 MONTHLY, 6 YEARLY, 7
    /// DATERANGE. Reordering the options from FilterHelper would break that mapping.
    /// </summary>
    [Activity(Label = "CustomerRestrictionActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerRestrictionActivity : Activity
    {
        /// <summary>
        /// Holds the restriction being edited. LoadData fills it from the server, SetValues
        /// overwrites it from the inputs, and SaveButtonClick sends it and reads Result back.
        /// </summary>
        CustomerDetailViewModel Vm;
        RelativeLayout PayingRestrictionLayout, BookingRestrictionLayout, BookingStatusLayout, MonthlyLayout, AllowedBookingLayout, WeeklyLayout, LoadingLayout, YearlyLayout;
        LinearLayout DateRangeLayout, WeekMonthLayout;
        TextView PayingRestrictionIcon, PayingRestrictionText, PayingRestrictionArrowImage, BookingRestrictionIcon, BookingRestrictionText, BookingRestrictionArrowImage, BookingStatusIcon, BookingStatusText, BookingStatusArrowImage, AllowedBookingIcon, MonthlyIcon, WeeklyIcon, MonthlyArrowImage, WeeklyArrowImage, FromDateIcon, TillDateIcon, StartingFromText, YearlyIcon;
        Spinner BookingRestrictionListSpinner, BookingStatusListSpinner, WeeklyListSpinner, MonthlyListSpinner, YearlyListSpinner;
        Button BackButton, FromDateButton, TillDateButton, DoneButton, AllowDateRangeButton;
        EditText AllowedBookingText;
        int CustomerId;
        ArrayAdapter<string> BookingRestrictionAdapter, BookingStatusAdapter, WeeklyListAdapter, MonthlyListAdapter, YearlyListAdapter;
        List<string> MonthList, YearList, WeekDayList, BookingStatusList, BookingRestrictionList;
        RadioButton PostPayingRadioButton, PrePayingRadioButton;
        /// <summary>
        /// The start and end of the allowed period as picked in the dialogs. SetValues copies them
        /// into StartDate and EndDate on every save, whatever the restriction type.
        /// </summary>
        DateTime FromDate, TillDate;
        /// <summary>
        /// Set by LoadData when the loaded restriction is not at position 0. It lets one selection
        /// event pass through OnItemSelected without resetting the dates that were just loaded.
        /// </summary>
        bool IsLoadingComplete;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Locks the screen to portrait, so the activity is not recreated by rotation while a
            // worker thread is running.
            RequestedOrientation = ScreenOrientation.Portrait;

            // Clearing the translucent flag and asking the window to draw the system bar
            // backgrounds is what lets SetStatusBarColor in InitializeComponents take effect on
            // Lollipop and later.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            SetContentView(Resource.Layout.CustomerRestrictionDetailLayout);

            // InitializeComponents must run first. LoadData and every handler below use the views,
            // lists and CustomerId that it fills.
            InitializeComponents();
            LoadData();

            BackButton.Click += (a, b) =>
            {
                Finish();
            };
            // Each pick in the restriction spinner re-lays out the form and, unless
            // IsLoadingComplete is set, resets the date range.
            BookingRestrictionListSpinner.ItemSelected += (sender, e) =>
            {
                OnItemSelected(e.Position);
            };
            FromDateButton.Click += (a, b) =>
            {
                // Id 0 builds the start-date dialog and id 1 the end-date dialog, which report to
                // OnDateSet1 and OnDateSet2.
                onCreateDialog(0).Show();
            };
            TillDateButton.Click += (a, b) =>
            {
                onCreateDialog(1).Show();
            };
            // Reveals the date range inputs and hides this button. OnItemSelected and LoadData
            // only show the button again for types 3 to 6 while the range is still hidden.
            AllowDateRangeButton.Click += (a, b) =>
            {
                DateRangeLayout.Visibility = ViewStates.Visible;
                AllowDateRangeButton.Visibility = ViewStates.Gone;
            };
            DoneButton.Click += (a, b) =>
            {
                SaveButtonClick();
            };
        }
        /// <summary>
        /// Writes the on-screen choices into Vm.CustomerRestriction and does no checking of its
        /// own. Fields that do not belong to the chosen type keep whatever value they already had,
        /// so DAILY sets only the type and the count.
        /// </summary>
        void SetValues()
        {
            if (PrePayingRadioButton.Checked)
            {
                Vm.CustomerRestriction.PaymentStatus = "PREPAYING";
            }
            else
            {
                Vm.CustomerRestriction.PaymentStatus = "POSTPAYING";
            }
            // Position 0 of the status spinner is stored as "NONE" and not as its list text. Other
            // positions store the list text as it is, which LoadData matches back against
            // "APPROVED" and "UNAPPROVED".
            if (BookingStatusListSpinner.SelectedItemPosition == 0)
            {
                Vm.CustomerRestriction.BookingStatus = "NONE";
            }
            else
            {
                Vm.CustomerRestriction.BookingStatus = BookingStatusList[BookingStatusListSpinner.SelectedItemPosition];
            }
            if (BookingRestrictionListSpinner.SelectedItemPosition == 0)
            {
                Vm.CustomerRestriction.Restriction.Type = "NONE";
            }
            else if (BookingRestrictionListSpinner.SelectedItemPosition == 1)
            {
                Vm.CustomerRestriction.Restriction.Type = "UNLIMITED";
            }
            else if (BookingRestrictionListSpinner.SelectedItemPosition == 2)
            {
                Vm.CustomerRestriction.Restriction.Type = "NOTALLOWED";
            }
            else if (BookingRestrictionListSpinner.SelectedItemPosition == 7)
            {
                Vm.CustomerRestriction.Restriction.Type = "DATERANGE";
                if (!string.IsNullOrEmpty(AllowedBookingText.Text))
                {
                    Vm.CustomerRestriction.Restriction.BookingAllowed = Convert.ToInt32(AllowedBookingText.Text);
                }
            }
            else
            {
                // For positions 3 to 6 the option text itself becomes the type. LoadData maps
                // "DAILY", "WEEKLY", "MONTHLY" and "YEARLY" back to these positions, so the list
                // text has to match those strings for a saved value to reload.
                Vm.CustomerRestriction.Restriction.Type = BookingRestrictionList[BookingRestrictionListSpinner.SelectedItemPosition];
                if (BookingRestrictionListSpinner.SelectedItemPosition == 4)
                {
                    Vm.CustomerRestriction.Restriction.DayFrom = WeekDayList[WeeklyListSpinner.SelectedItemPosition];
                }
                if (BookingRestrictionListSpinner.SelectedItemPosition == 5)
                {
                    // The day-of-month spinner is zero-based while DateFrom is one-based. Index 0
                    // stores 1, and index 14 stores 15. LoadData subtracts 1 again when it
                    // restores the selection.
                    Vm.CustomerRestriction.Restriction.DateFrom = MonthlyListSpinner.SelectedItemPosition + 1;
                }
                if (BookingRestrictionListSpinner.SelectedItemPosition == 6)
                {
                    Vm.CustomerRestriction.Restriction.DateFrom = MonthlyListSpinner.SelectedItemPosition + 1;
                    // YEARLY stores both a day of month from the monthly spinner and the YearList
                    // text for the chosen month. That is why OnItemSelected shows both
                    // MonthlyLayout and YearlyLayout for position 6.
                    Vm.CustomerRestriction.Restriction.MonthFrom = YearList[YearlyListSpinner.SelectedItemPosition];
                }
                if (!string.IsNullOrEmpty(AllowedBookingText.Text))
                {
                    Vm.CustomerRestriction.Restriction.BookingAllowed = Convert.ToInt32(AllowedBookingText.Text);
                }
            }
            Vm.CustomerRestriction.Restriction.StartDate = FromDate;
            Vm.CustomerRestriction.Restriction.EndDate = TillDate;
        }
        /// <summary>
        /// Runs SetValues before any check, so the date check below reads the dates SetValues just
        /// copied. When a check fails, the method returns with Vm already holding the new values,
        /// but nothing has been sent.
        /// </summary>
        void SaveButtonClick()
        {
            SetValues();
            // This check applies only to the restriction types that show the count field. NONE,
            // UNLIMITED and NOTALLOWED (positions 0 to 2) hide it and are not checked.
            if (BookingRestrictionListSpinner.SelectedItemPosition > 2 && string.IsNullOrEmpty(AllowedBookingText.Text))
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Booking count");
                return;
            }
            // This check is reached only when the text is non-empty, because the check above has
            // already returned on empty text for these positions.
            if (BookingRestrictionListSpinner.SelectedItemPosition > 2 && Convert.ToInt32(AllowedBookingText.Text) == 0)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Booking count should be greater than 0.");
                return;
            }
            // FromDate and TillDate are also checked in the dialog callbacks. This repeats the
            // check on the copied values just before sending.
            if (Vm.CustomerRestriction.Restriction.EndDate < Vm.CustomerRestriction.Restriction.StartDate)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Date is smaller than Start Date");
                return;
            }
            // The loading overlay stays up until the worker thread posts back. Both the failure
            // path and the normal path hide it on the UI thread.
            LoadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                try
                {
                    // Runs the network update off the UI thread. Views can only be touched from
                    // the UI thread, so every later change is posted through RunOnUiThread.
                    Vm.UpdateCustomerRestriction(CustomerId);
                }
                catch (Exception)
                {
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                    });
                }
                // Runs after both a normal return and a caught exception. The outcome is read from
                // Vm.Result, and a null Result falls back to the generic message.
                this.RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    if (Vm.Result != null && Vm.Result.IsSuccess)
                    {
                        // The caller gets FirstUser when the saved restriction is the all-default
                        // one (postpaying, no booking status, no restriction) and Ok for anything
                        // else. This lets it tell a cleared restriction from an active one.
                        if (Vm.CustomerRestriction.PaymentStatus == "POSTPAYING" && Vm.CustomerRestriction.BookingStatus == "NONE" && (Vm.CustomerRestriction.Restriction.Type == "NONE"))
                        {
                            SetResult(Android.App.Result.FirstUser);
                        }
                        else
                        {
                            SetResult(Android.App.Result.Ok);
                        }
                        Finish();
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result != null ? Vm.Result.Message : "Something went wrong..");
                    }

                });
            })).Start();
        }
        /// <summary>
        /// Shows only the inputs that the chosen restriction type uses. It also resets the date
        /// range on every pick except the one event that IsLoadingComplete lets through after
        /// loading.
        /// </summary>
        void OnItemSelected(int position)
        {
            // The flag is cleared on first use, so only the selection event raised by LoadData's
            // SetSelection keeps the loaded dates. Every later pick resets them.
            if (IsLoadingComplete)
            {
                IsLoadingComplete = false;
            }
            else
            {
                // The start is reset to the fixed earliest value shown on its button. The end is
                // reset to the fixed far value that LoadData treats as having no end, so its
                // button is left blank.
                FromDate = new DateTime(2010, 1, 1);
                TillDate = new DateTime(2070, 1, 1);
                FromDateButton.Text = FromDate.ToString("dd/MM/yyyy");
                TillDateButton.Text = "";
            }
            if (position == 0)
            {
                BookingRestrictionListSpinner.SetSelection(0);
                AllowedBookingLayout.Visibility = ViewStates.Gone;
                WeeklyLayout.Visibility = ViewStates.Gone;
                MonthlyLayout.Visibility = ViewStates.Gone;
                StartingFromText.Visibility = ViewStates.Gone;
                DateRangeLayout.Visibility = ViewStates.Gone;
                AllowDateRangeButton.Visibility = ViewStates.Gone;
                YearlyLayout.Visibility = ViewStates.Gone;
            }
            if (position == 1)
            {
                BookingRestrictionListSpinner.SetSelection(1);
                AllowedBookingLayout.Visibility = ViewStates.Gone;
                WeeklyLayout.Visibility = ViewStates.Gone;
                MonthlyLayout.Visibility = ViewStates.Gone;
                StartingFromText.Visibility = ViewStates.Gone;
                DateRangeLayout.Visibility = ViewStates.Gone;
                AllowDateRangeButton.Visibility = ViewStates.Gone;
                YearlyLayout.Visibility = ViewStates.Gone;

            }
            if (position == 2)
            {
                BookingRestrictionListSpinner.SetSelection(2);
                AllowedBookingLayout.Visibility = ViewStates.Gone;
                WeeklyLayout.Visibility = ViewStates.Gone;
                MonthlyLayout.Visibility = ViewStates.Gone;
                StartingFromText.Visibility = ViewStates.Gone;
                DateRangeLayout.Visibility = ViewStates.Gone;
                AllowDateRangeButton.Visibility = ViewStates.Gone;
                YearlyLayout.Visibility = ViewStates.Gone;

            }
            // Positions 3 to 6 show the count field. The "allow date range" button appears only
            // while the range inputs are hidden, so a range opened earlier stays open.
            if (position == 3)
            {
                BookingRestrictionListSpinner.SetSelection(3);
                AllowedBookingLayout.Visibility = ViewStates.Visible;
                WeeklyLayout.Visibility = ViewStates.Gone;
                MonthlyLayout.Visibility = ViewStates.Gone;
                StartingFromText.Visibility = ViewStates.Gone;
                YearlyLayout.Visibility = ViewStates.Gone;
                if (DateRangeLayout.Visibility == ViewStates.Gone)
                {
                    AllowDateRangeButton.Visibility = ViewStates.Visible;
                }
            }
            if (position == 4)
            {
                BookingRestrictionListSpinner.SetSelection(4);
                AllowedBookingLayout.Visibility = ViewStates.Visible;
                WeeklyLayout.Visibility = ViewStates.Visible;
                MonthlyLayout.Visibility = ViewStates.Gone;
                StartingFromText.Visibility = ViewStates.Visible;
                YearlyLayout.Visibility = ViewStates.Gone;
                if (DateRangeLayout.Visibility == ViewStates.Gone)
                {
                    AllowDateRangeButton.Visibility = ViewStates.Visible;
                }
            }
            if (position == 5)
            {
                BookingRestrictionListSpinner.SetSelection(5);
                AllowedBookingLayout.Visibility = ViewStates.Visible;
                WeeklyLayout.Visibility = ViewStates.Gone;
                MonthlyLayout.Visibility = ViewStates.Visible;
                StartingFromText.Visibility = ViewStates.Visible;
                YearlyLayout.Visibility = ViewStates.Gone;
                if (DateRangeLayout.Visibility == ViewStates.Gone)
                {
                    AllowDateRangeButton.Visibility = ViewStates.Visible;
                }
            }
            // YEARLY reuses the day-of-month spinner together with the month spinner. The
            // "starting from" label is shown only for WEEKLY and MONTHLY.
            if (position == 6)
            {
                BookingRestrictionListSpinner.SetSelection(6);
                AllowedBookingLayout.Visibility = ViewStates.Visible;
                WeeklyLayout.Visibility = ViewStates.Gone;
                MonthlyLayout.Visibility = ViewStates.Visible;
                StartingFromText.Visibility = ViewStates.Gone;
                YearlyLayout.Visibility = ViewStates.Visible;
                if (DateRangeLayout.Visibility == ViewStates.Gone)
                {
                    AllowDateRangeButton.Visibility = ViewStates.Visible;
                }
            }
            // DATERANGE always shows the range inputs. Because DateRangeLayout was just made
            // visible, the check below always takes the else branch and hides the button.
            if (position == 7)
            {
                BookingRestrictionListSpinner.SetSelection(7);
                AllowedBookingLayout.Visibility = ViewStates.Visible;
                WeeklyLayout.Visibility = ViewStates.Gone;
                MonthlyLayout.Visibility = ViewStates.Gone;
                DateRangeLayout.Visibility = ViewStates.Visible;
                StartingFromText.Visibility = ViewStates.Gone;
                YearlyLayout.Visibility = ViewStates.Gone;
                if (DateRangeLayout.Visibility == ViewStates.Gone)
                {
                    AllowDateRangeButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    AllowDateRangeButton.Visibility = ViewStates.Gone;
                }
            }
        }
        /// <summary>
        /// Fetches the customer's restriction on a worker thread, then fills every input on the UI
        /// thread. Any exception, in the fetch or in filling the form, ends in the generic alert
        /// with the overlay hidden.
        /// </summary>
        void LoadData()
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                try
                {
                    Vm.GetCustomerRestriction(CustomerId);
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        // An end date equal to the far default (day 1, month 1, year 2070) means
                        // no end was set, so the range stays hidden. Any other end date is shown
                        // and the range is opened.
                        TillDate = Vm.CustomerRestriction.Restriction.EndDate;
                        if (TillDate.Day != 1 || TillDate.Month != 1 || TillDate.Year != 2070)
                        {
                            TillDateButton.Text = Vm.CustomerRestriction.Restriction.EndDate.ToString("dd/MM/yyyy");
                            DateRangeLayout.Visibility = ViewStates.Visible;
                            AllowDateRangeButton.Visibility = ViewStates.Gone;
                        }
                        // Anything other than "POSTPAYING", including null, selects prepaying.
                        if (Vm.CustomerRestriction.PaymentStatus == "POSTPAYING")
                        {
                            PostPayingRadioButton.Checked = true;
                            PrePayingRadioButton.Checked = false;
                        }
                        else
                        {
                            PrePayingRadioButton.Checked = true;
                            PostPayingRadioButton.Checked = false;
                        }

                        // A status other than the three known strings leaves the status spinner
                        // where it was.
                        if (Vm.CustomerRestriction.BookingStatus == "NONE")
                        {
                            BookingStatusListSpinner.SetSelection(0);
                        }
                        else if (Vm.CustomerRestriction.BookingStatus == "APPROVED")
                        {
                            BookingStatusListSpinner.SetSelection(1);
                        }
                        else if (Vm.CustomerRestriction.BookingStatus == "UNAPPROVED")
                        {
                            BookingStatusListSpinner.SetSelection(2);
                        }

                        // These branches mirror OnItemSelected for the same positions. Any type
                        // string not listed falls through to position 7, DATERANGE.
                        if (Vm.CustomerRestriction.Restriction.Type == "NONE")
                        {
                            BookingRestrictionListSpinner.SetSelection(0);
                            AllowedBookingLayout.Visibility = ViewStates.Gone;
                            WeeklyLayout.Visibility = ViewStates.Gone;
                            MonthlyLayout.Visibility = ViewStates.Gone;
                            StartingFromText.Visibility = ViewStates.Gone;
                            DateRangeLayout.Visibility = ViewStates.Gone;
                            AllowDateRangeButton.Visibility = ViewStates.Gone;
                            YearlyLayout.Visibility = ViewStates.Gone;

                        }
                        else if (Vm.CustomerRestriction.Restriction.Type == "UNLIMITED")
                        {
                            BookingRestrictionListSpinner.SetSelection(1);
                            AllowedBookingLayout.Visibility = ViewStates.Gone;
                            WeeklyLayout.Visibility = ViewStates.Gone;
                            MonthlyLayout.Visibility = ViewStates.Gone;
                            StartingFromText.Visibility = ViewStates.Gone;
                            DateRangeLayout.Visibility = ViewStates.Gone;
                            AllowDateRangeButton.Visibility = ViewStates.Gone;
                            YearlyLayout.Visibility = ViewStates.Gone;
                        }
                        else if (Vm.CustomerRestriction.Restriction.Type == "NOTALLOWED")
                        {
                            BookingRestrictionListSpinner.SetSelection(2);
                            AllowedBookingLayout.Visibility = ViewStates.Gone;
                            WeeklyLayout.Visibility = ViewStates.Gone;
                            MonthlyLayout.Visibility = ViewStates.Gone;
                            DateRangeLayout.Visibility = ViewStates.Gone;
                            StartingFromText.Visibility = ViewStates.Gone;
                            AllowDateRangeButton.Visibility = ViewStates.Gone;
                            YearlyLayout.Visibility = ViewStates.Gone;
                        }
                        else if (Vm.CustomerRestriction.Restriction.Type == "DAILY")
                        {
                            BookingRestrictionListSpinner.SetSelection(3);
                            AllowedBookingLayout.Visibility = ViewStates.Visible;
                            WeeklyLayout.Visibility = ViewStates.Gone;
                            MonthlyLayout.Visibility = ViewStates.Gone;
                            StartingFromText.Visibility = ViewStates.Gone;
                            YearlyLayout.Visibility = ViewStates.Gone;
                            if (DateRangeLayout.Visibility == ViewStates.Gone)
                            {
                                AllowDateRangeButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else if (Vm.CustomerRestriction.Restriction.Type == "WEEKLY")
                        {
                            BookingRestrictionListSpinner.SetSelection(4);
                            AllowedBookingLayout.Visibility = ViewStates.Visible;
                            WeeklyLayout.Visibility = ViewStates.Visible;
                            MonthlyLayout.Visibility = ViewStates.Gone;
                            StartingFromText.Visibility = ViewStates.Visible;
                            YearlyLayout.Visibility = ViewStates.Gone;
                            if (DateRangeLayout.Visibility == ViewStates.Gone)
                            {
                                AllowDateRangeButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else if (Vm.CustomerRestriction.Restriction.Type == "MONTHLY")
                        {
                            BookingRestrictionListSpinner.SetSelection(5);
                            AllowedBookingLayout.Visibility = ViewStates.Visible;
                            WeeklyLayout.Visibility = ViewStates.Gone;
                            MonthlyLayout.Visibility = ViewStates.Visible;
                            StartingFromText.Visibility = ViewStates.Visible;
                            YearlyLayout.Visibility = ViewStates.Gone;
                            if (DateRangeLayout.Visibility == ViewStates.Gone)
                            {
                                AllowDateRangeButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else if (Vm.CustomerRestriction.Restriction.Type == "YEARLY")
                        {
                            BookingRestrictionListSpinner.SetSelection(6);
                            AllowedBookingLayout.Visibility = ViewStates.Visible;
                            WeeklyLayout.Visibility = ViewStates.Gone;
                            MonthlyLayout.Visibility = ViewStates.Visible;
                            StartingFromText.Visibility = ViewStates.Gone;
                            YearlyLayout.Visibility = ViewStates.Visible;
                            if (DateRangeLayout.Visibility == ViewStates.Gone)
                            {
                                AllowDateRangeButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else
                        {
                            BookingRestrictionListSpinner.SetSelection(7);
                            AllowedBookingLayout.Visibility = ViewStates.Visible;
                            WeeklyLayout.Visibility = ViewStates.Gone;
                            StartingFromText.Visibility = ViewStates.Gone;
                            MonthlyLayout.Visibility = ViewStates.Gone;
                            DateRangeLayout.Visibility = ViewStates.Visible;
                            YearlyLayout.Visibility = ViewStates.Gone;
                            if (DateRangeLayout.Visibility == ViewStates.Gone)
                            {
                                AllowDateRangeButton.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                AllowDateRangeButton.Visibility = ViewStates.Gone;
                            }
                        }

                        // The count, weekday, day of month and month are restored whatever the
                        // type is. Values for hidden inputs are still loaded, and SetValues may
                        // write them back unchanged.
                        AllowedBookingText.Text = Vm.CustomerRestriction.Restriction.BookingAllowed.ToString();
                        // The weekday is matched without regard to case by upper-casing both
                        // sides. FindIndex gives -1 when no entry matches.
                        int indexp = WeekDayList.FindIndex(x => x.ToUpper() == Vm.CustomerRestriction.Restriction.DayFrom.ToUpper());
                        WeeklyListSpinner.SetSelection(indexp);

                        FromDateButton.Text = Vm.CustomerRestriction.Restriction.StartDate.ToString("dd/MM/yyyy");
                        FromDate = Vm.CustomerRestriction.Restriction.StartDate;
                        // DateFrom is one-based, so a stored 15 selects spinner index 14.
                        MonthlyListSpinner.SetSelection(Vm.CustomerRestriction.Restriction.DateFrom - 1);
                        int indexy = YearList.FindIndex(x => x.ToUpper() == Vm.CustomerRestriction.Restriction.MonthFrom.ToUpper());
                        YearlyListSpinner.SetSelection(indexy);

                        // At position 0 no flag is set, because the date reset that follows only
                        // touches inputs that NONE keeps hidden.
                        if (BookingRestrictionListSpinner.SelectedItemPosition == 0)
                        {
                            IsLoadingComplete = false;
                        }
                        else
                        {
                            IsLoadingComplete = true;
                        }
                    });
                }
                catch
                {
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }
            })).Start();
        }
        /// <summary>
        /// Builds a non-cancelable date dialog that opens on today. The month is passed minus one
        /// because DatePickerDialog counts months from zero. Ids other than 0 and 1 return null.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            if (id == 0)
            {
                DatePickerDialog dateDlg = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet1, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                dateDlg.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                dateDlg.SetCancelable(false);
                dateDlg.SetTitle("");
                return dateDlg;
            }
            if (id == 1)
            {
                DatePickerDialog todateDlg = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet2, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                todateDlg.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                todateDlg.SetCancelable(false);
                todateDlg.SetTitle("");
                return todateDlg;
            }
            return null;
        }
        /// <summary>
        /// Rejects a start date later than the current end. The start is reset to the fixed
        /// earliest value and an alert is shown, so FromDate never ends up after TillDate through
        /// this dialog.
        /// </summary>
        void OnDateSet1(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            if (TillDate < e.Date)
            {
                FromDate = new DateTime(2010, 1, 1);
                FromDateButton.Text = FromDate.ToString("dd/MM/yyyy");
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Date is smaller than Start Date");
            }
            else
            {
                FromDateButton.Text = e.Date.ToString("dd/MM/yyyy");
                FromDate = e.Date;
            }
        }

        /// <summary>
        /// Rejects an end date earlier than the current start. The end is reset to the open-ended
        /// default with a blank button, which LoadData and the save check both treat as no limit.
        /// </summary>
        void OnDateSet2(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            if (e.Date < FromDate)
            {
                TillDate = new DateTime(2070, 1, 1);
                TillDateButton.Text = "";
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "End Date is smaller than Start Date");
            }
            else
            {
                TillDateButton.Text = e.Date.ToString("dd/MM/yyyy");
                TillDate = e.Date;
            }
        }
        /// <summary>
        /// Creates the view model, binds every view and fills the five option lists and their
        /// adapters. It also reads CustomerId from the intent. The optional sections start hidden
        /// until LoadData or OnItemSelected shows the right ones.
        /// </summary>
        void InitializeComponents()
        {
            Vm = new CustomerDetailViewModel();
            // This shared empty list and the minimum dates are placeholders. The lists are
            // replaced below by the FilterHelper options, and LoadData or the dialogs replace the
            // dates.
            MonthList = WeekDayList = BookingStatusList = BookingRestrictionList = new List<string>();
            FromDate = TillDate = DateTime.MinValue;
            PayingRestrictionLayout = FindViewById<RelativeLayout>(Resource.Id.PayingRestrictionLayout);
            BookingRestrictionLayout = FindViewById<RelativeLayout>(Resource.Id.BookingRestrictionLayout);
            BookingStatusLayout = FindViewById<RelativeLayout>(Resource.Id.BookingStatusLayout);
            AllowedBookingLayout = FindViewById<RelativeLayout>(Resource.Id.AllowedBookingLayout);
            AllowedBookingLayout.Visibility = ViewStates.Gone;
            WeeklyLayout = FindViewById<RelativeLayout>(Resource.Id.WeeklyLayout);
            WeeklyLayout.Visibility = ViewStates.Gone;
            MonthlyLayout = FindViewById<RelativeLayout>(Resource.Id.MonthlyLayout);
            MonthlyLayout.Visibility = ViewStates.Gone;
            YearlyLayout = FindViewById<RelativeLayout>(Resource.Id.YearlyLayout);
            YearlyLayout.Visibility = ViewStates.Gone;
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);
            DateRangeLayout = FindViewById<LinearLayout>(Resource.Id.DateRangeLayout);
            DateRangeLayout.Visibility = ViewStates.Gone;
            AllowedBookingText = FindViewById<EditText>(Resource.Id.AllowedBookingText);

            PayingRestrictionIcon = FindViewById<TextView>(Resource.Id.PayingRestrictionIcon);
            PayingRestrictionText = FindViewById<TextView>(Resource.Id.PayingRestrictionText);
            PayingRestrictionArrowImage = FindViewById<TextView>(Resource.Id.PayingRestrictionArrowImage);
            BookingRestrictionIcon = FindViewById<TextView>(Resource.Id.BookingRestrictionIcon);
            BookingRestrictionText = FindViewById<TextView>(Resource.Id.BookingRestrictionText);
            BookingRestrictionArrowImage = FindViewById<TextView>(Resource.Id.BookingRestrictionArrowImage);
            BookingStatusIcon = FindViewById<TextView>(Resource.Id.BookingStatusIcon);
            BookingStatusText = FindViewById<TextView>(Resource.Id.BookingStatusText);
            BookingStatusArrowImage = FindViewById<TextView>(Resource.Id.BookingStatusArrowImage);
            AllowedBookingIcon = FindViewById<TextView>(Resource.Id.AllowedBookingIcon);
            WeeklyIcon = FindViewById<TextView>(Resource.Id.WeeklyIcon);
            MonthlyIcon = FindViewById<TextView>(Resource.Id.MonthlyIcon);
            YearlyIcon = FindViewById<TextView>(Resource.Id.YearlyIcon);
            WeeklyArrowImage = FindViewById<TextView>(Resource.Id.WeeklyArrowImage);
            MonthlyArrowImage = FindViewById<TextView>(Resource.Id.MonthlyArrowImage);
            FromDateIcon = FindViewById<TextView>(Resource.Id.FromDateIcon);
            TillDateIcon = FindViewById<TextView>(Resource.Id.TillDateIcon);
            StartingFromText = FindViewById<TextView>(Resource.Id.StartingFromText);
            StartingFromText.Visibility = ViewStates.Gone;

            BookingRestrictionListSpinner = FindViewById<Spinner>(Resource.Id.BookingRestrictionListSpinner);
            BookingRestrictionListSpinner.Prompt = "Restriction";
            BookingStatusListSpinner = FindViewById<Spinner>(Resource.Id.BookingStatusListSpinner);
            BookingStatusListSpinner.Prompt = "Booking Status";
            MonthlyListSpinner = FindViewById<Spinner>(Resource.Id.MonthlyListSpinner);
            WeeklyListSpinner = FindViewById<Spinner>(Resource.Id.WeeklyListSpinner);
            YearlyListSpinner = FindViewById<Spinner>(Resource.Id.YearlyListSpinner);
            BackButton = FindViewById<Button>(Resource.Id.BackButton);
            TillDateButton = FindViewById<Button>(Resource.Id.TillDateButton);
            FromDateButton = FindViewById<Button>(Resource.Id.FromDateButton);
            DoneButton = FindViewById<Button>(Resource.Id.DoneButton);
            AllowDateRangeButton = FindViewById<Button>(Resource.Id.AllowDateRangeButton);
            PrePayingRadioButton = FindViewById<RadioButton>(Resource.Id.PrePayingRadioButton);
            PostPayingRadioButton = FindViewById<RadioButton>(Resource.Id.PostPayingRadioButton);
            // Status bar colouring needs the window flags set in OnCreate and is applied only when
            // MainApp.IsLollipop is true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                BackButton.SetBackgroundResource(Resource.Drawable.CircularButtonGray);
            }

            // These TextViews and buttons display glyphs from icon fonts in the app assets, so
            // their text renders as icons only once the typeface is set.
            BookingRestrictionIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            BookingStatusIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MonthlyIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            WeeklyIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            AllowedBookingIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            FromDateIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            TillDateIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            YearlyIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            PayingRestrictionArrowImage.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            BookingRestrictionArrowImage.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            BookingStatusArrowImage.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            MonthlyArrowImage.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            WeeklyArrowImage.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");


            // The spinners' positions index directly into these lists. SetValues reads
            // BookingRestrictionList, BookingStatusList, WeekDayList and YearList by the selected
            // position, and LoadData searches WeekDayList and YearList to restore selections.
            BookingRestrictionList = FilterHelper.BookingRestrictionFilterOption().Select(x => x.Option).ToList();
            BookingRestrictionAdapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerDatePicker, Resource.Id.itemSpinnerText, BookingRestrictionList);
            BookingRestrictionListSpinner.Adapter = BookingRestrictionAdapter;

            BookingStatusList = FilterHelper.BookingStatusFilterOption().Select(x => x.Option).ToList();
            BookingStatusAdapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerDatePicker, Resource.Id.itemSpinnerText, BookingStatusList);
            BookingStatusListSpinner.Adapter = BookingStatusAdapter;

            WeekDayList = FilterHelper.WeekdayFilterOption().Select(x => x.Option).ToList();
            WeeklyListAdapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerDatePicker, Resource.Id.itemSpinnerText, WeekDayList);
            WeeklyListSpinner.Adapter = WeeklyListAdapter;

            MonthList = FilterHelper.MonthdayFilterOption().Select(x => x.Option).ToList();
            MonthlyListAdapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerDatePicker, Resource.Id.itemSpinnerText, MonthList);
            MonthlyListSpinner.Adapter = MonthlyListAdapter;

            YearList = FilterHelper.MonthFilterOption().Select(x => x.Option).ToList();
            YearlyListAdapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerDatePicker, Resource.Id.itemSpinnerText, YearList);
            YearlyListSpinner.Adapter = YearlyListAdapter;
            // The customer whose restriction is loaded and saved comes from the "CustomerId"
            // intent extra and defaults to 0 when the extra is absent.
            CustomerId = Intent.GetIntExtra("CustomerId", 0);
        }
    }
}
