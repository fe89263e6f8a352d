/*
 * Runs the home screen of the booking app. OnCreate inflates the layout and then runs
 * InitializeComponents, CheckInternetAndRole, CheckConnectionAndLoadData and CalendarProperty in
 * that order. Only after those calls does it attach the click and touch handlers, so every handler
 * sees fully set-up views. The handlers open other screens, some chosen by the user's role string,
 * and toggle shared flags such as IsCalendarShow, IsHamburgerMenuBarAnimated and
 * IsProfileImageClick. Those flags decide what the next tap does. The retry path re-enables
 * controls on the UI thread, loads data on a worker thread, then returns to the UI thread to
 * rebuild the calendar and pick between the empty-list header and the filter button.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using PrideRio.Core;
using PrideRio.Core.ViewModel;
using Android.Views;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views.Animations;
using PrideRio.Core.Data.Models;
using System.Threading;
using Java.Text;
using Java.Util;
using StickyListHeaders;
using MaterialCalendarLibrary;
using Android.Graphics.Drawables;
using Newtonsoft.Json;
using Point = Android.Graphics.Point;
using Microsoft.AppCenter.Analytics;
using DateTime = System.DateTime;
using AndroidApp = Android.App.Application;
using Square.Picasso;
using PrideRio.Core.Data.Services;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    [Activity(Label = "HomeActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public partial class HomeActivity : Activity
    {
        public HomeViewModel Vm;
        public LoginViewModel LoginVm;
        /// <summary>
        /// Holds the current filter selections. The filter button serializes this object to JSON so
        /// the filter screen opens with what is already chosen.
        /// </summary>
        public FilterViewModel viewModelObject = new FilterViewModel();
        public ImageView _imageView;
        /// <summary>
        /// The Java "EEE" pattern formats a date as its abbreviated day name in the device's
        /// default locale.
        /// </summary>
        public SimpleDateFormat dayNameFormat = new SimpleDateFormat("EEE");
        public ImageView _logoImage, _logoImageLayout, _halfLayoutImageView, _maskView, calendarBackgroundMask;
        public ViewAnimator _listViewAnimator, _buttonViewAnimator;
        public BouncableListViewClass _appointmentListView;
        public TextSwitcher _monthTextSwitcher, _dayTextSwitcher;
        /// <summary>
        /// Set back to _selectedDate before a manual refresh, so reloaded data stays on the day the
        /// user was viewing.
        /// </summary>
        public Calendar _calendar;

        /// <summary>
        /// True while the hamburger half-layout menu is open. Several handlers check it so that a
        /// tap outside the menu closes the menu instead of doing its normal action.
        /// </summary>
        public bool IsHamburgerMenuBarAnimated = false;

        private NotificationListener _listener;

        public string exceptionMessage = "", StatusType, lastMonthName;

        /// <summary>
        /// True while the calendar panel is shown. The wrapper touch handler clears it and slides
        /// the panel away.
        /// </summary>
        public bool IsCalendarShow = false;
        public bool IsNewAppointmentAdded = false;

        private Date _unselectedDate, _selectedDate;
        private Animation _bottomToTopAnimation, _topToBottomAnimation;

        private TextView bottomAddAppointmentText, blockDateTimeText, _aboutImageText, _customerText, _blinkingDot, _customerNotificationText,
                        _reviewNotificationText, _logoImageTextViewLayout, _logoImageTextView, _changeBackgroundImageText, _reviewsImageText, _customersImageText,
        _bookingImageText, _logoutButton, _bookingNotificationText, _feedBackImageText, _notificationImageText, ExpectedRevenueText, WeekLabel, MonthLabel,
        QuickLabel,NewSettingLabel;

        private Button _clearFilterButton, _bottomAddAppointmentButton, _blockDateTimeImageButton, _addAppointmentHeaderButton, _addAppointmentButton, _menuButtonGray,
                        _menuButton, _dateBackButton, filterButton;

        /// <summary>
        /// Each IsShow...Notification flag is true while its badge shows the full count and false
        /// while it shows "99+". IsProfileImageClick is true after the first tap has slid the
        /// profile image aside.
        /// </summary>
        public bool IsExitFromApp = false, IsProfileImageClick = false, IsShowBookingNotification = false, IsShowReviewNotification = false, IsShowCustomerNotification = false;

        public int screenHeight, screenWidth;

        public DateTime startDate = DateTime.Now;
        public DateTime endDate = DateTime.Now;
        public DateTime selectedDateTime;
        public bool isInWeekDate = false;
        public bool IsListviewBottomSwipeAnimation = false;

        private LinearLayout _aboutLinearLayout, _loadingLinearLayout, _customersLinearLayout, _reviewsLinearLayout, _bookingLinearLayout,
        _settingsLinearLayout, _notificationLinearLayout, _changeBackgroundLinearLayout, _feedbackLinearLayout, _marketingLinearLayout, _reportLinearLayout;

        public bool isFilterList, isDialogShow;

        private ProgressBar progressBar;

        public ISharedPreferences pref;

        private Button _addAppointmentImageButton;

        private Button _retryButton, _logoCameraButton, refreshListButton;

        public TextView _calendarText; public RelativeLayout bottomAddAppointmentRelativeLayout, blockDateTimeRelativeLayout, listHeaderView,
        _logoImageBorder, _containerRelativeLayout, _parentContainerRelativeLayout, _listViewRelativeLayout, _halfLayout, _loadingLayout, _noInternetConnectionLayout;

        private ScrollView halfLayoutScrollView;

        public bool IsFloatingAnimation = false;

        public Window window;

        public Android.Graphics.Color backgroundColor;

        private View reviewView;

        /// <summary>
        /// _appointmentList is the list the booking feed shows. The refresh handler empties it
        /// before reloading, and the retry path uses its emptiness to choose the empty-state header
        /// or the filter button.
        /// </summary>
        public List<Booking> _appointmentList, _sortedList, appointmentFeedList, reloadBookingList, FilterList;

        public List<Staff> StaffFilterList;

        public List<Service> ServiceFilterList;

        public List<DateTime> bookingDateList, appointmentDayList;

        private SimpleDateFormat DATE_FORMAT;

        public View view;

        public bool IsOnActivityResultCalled = false;

        private int filterArrivalStatus;

        public CustomAdapterForBookingFeed _customAdapter;

        private string newSelectedDateString, filterReminderOption;

        private MaterialCalendarView materialCalendar;

        private LocalNotification LocalNotification;

        private Booking SelectedBookingItem;

        private RelativeLayout ExpectedRevenueLayout;

        private BackgroundImageViewModel BackgroundImageVM;

        private ImageView ProfileImageView, HiddenProfileImageView;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Sets the process-wide default handler for uncaught exceptions on Java threads. It
            // replaces whatever default handler was in place before this activity was created.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new HomeExceptionHandler();

            SetContentView(Resource.Layout.activity_home);

            InitializeComponents();

            CheckInternetAndRole();

            CheckConnectionAndLoadData();

            CalendarProperty();

            _maskView.Click += delegate
            {
                MaskViewClick();
            };

            // Tapping the booking badge switches between "99+" and the exact count, but only when
            // the count is 100 or more. For example, with 250 new bookings and the flag false, a
            // tap shows "250" with wide horizontal padding and sets the flag. The next tap shows
            // "99+" with even padding and clears the flag. Counts under 100 make the tap do
            // nothing.
            _bookingNotificationText.Click += delegate
            {
                if (Vm.Notification != null)
                {
                    if (Vm.Notification.NewBookings > 0 && Vm.Notification.NewBookings >= 100)
                    {
                        if (IsShowBookingNotification)
                        {
                            _bookingNotificationText.Text = "99+";
                            _bookingNotificationText.SetPadding(15, 15, 15, 15);
                            IsShowBookingNotification = false;
                        }
                        else
                        {
                            IsShowBookingNotification = true;
                            _bookingNotificationText.SetPadding(35, 5, 35, 5);
                            _bookingNotificationText.Text = Vm.Notification.NewBookings.ToString();
                        }
                    }
                }
            };

            // Same two-state badge toggle as the booking badge, driven by NewReviews and
            // IsShowReviewNotification.
            _reviewNotificationText.Click += delegate
            {
                if (Vm.Notification != null)
                {
                    if (Vm.Notification.NewReviews > 0 && Vm.Notification.NewReviews >= 100)
                    {
                        if (IsShowReviewNotification)
                        {
                            _reviewNotificationText.Text = "99+";
                            _reviewNotificationText.SetPadding(15, 15, 15, 15);
                            IsShowReviewNotification = false;
                        }
                        else
                        {
                            IsShowReviewNotification = true;
                            _reviewNotificationText.SetPadding(35, 5, 35, 5);
                            _reviewNotificationText.Text = Vm.Notification.NewReviews.ToString();
                        }
                    }
                }
            };

            // Same two-state badge toggle, driven by NewUsers and IsShowCustomerNotification.
            _customerNotificationText.Click += delegate
            {
                if (Vm.Notification != null)
                {
                    if (Vm.Notification.NewUsers > 0 && Vm.Notification.NewUsers >= 100)
                    {
                        if (IsShowCustomerNotification)
                        {
                            _customerNotificationText.Text = "99+";
                            _customerNotificationText.SetPadding(15, 15, 15, 15);
                            IsShowCustomerNotification = false;
                        }
                        else
                        {
                            IsShowCustomerNotification = true;
                            _customerNotificationText.SetPadding(35, 5, 35, 5);
                            _customerNotificationText.Text = Vm.Notification.NewUsers.ToString();
                        }
                    }
                }
            };

            // Manual refresh, which does nothing while offline. The list, header and buttons are
            // hidden and the loading layout is shown first. The list is emptied and the adapter
            // notified so no stale rows stay on screen while RefreshData reloads for
            // _selectedDate.
            refreshListButton.Click += delegate
            {
                var connection = internetConnectionDetector.isConnectingToInternet();
                if (connection)
                {
                    try
                    {
                        _buttonViewAnimator.Visibility = ViewStates.Gone;
                        _addAppointmentButton.Visibility = ViewStates.Gone;
                        listHeaderView.Visibility = ViewStates.Gone;
                        _appointmentListView.Visibility = ViewStates.Gone;
                        _loadingLayout.Visibility = ViewStates.Visible;
                        // Clearing the shared list and calling NotifyDataSetChanged together keeps
                        // the adapter's row count consistent with the list it reads from.
                        _appointmentList.Clear();
                        _customAdapter.NotifyDataSetChanged();
                        _calendar.Time = _selectedDate;
                        RefreshData(_selectedDate);
                    }
                    catch { }
                }
            };

            _addAppointmentButton.Click += delegate
            {
                AddAppointmentButtonClick();
            };

            _addAppointmentHeaderButton.Click += delegate
            {
                AddAppointmentButtonClick();
            };

            // Logout. Failures inside the logout command and key removal are caught, so the push
            // tags are still removed and navigation still happens. StaffUserName is reset before
            // the login screen starts. ClearTop with NewTask, followed by Finish, keeps this
            // screen off the back stack.
            _logoutButton.Click += delegate
            {
                try
                {
                    LoginVm.LogoutCommand(SQLiteConnection.ConnectionString());
                    InternetConnectionDetector.LogoutKeys();
                }
                catch { }

                RemovePushWooshTags();

                Intent intent = new Intent(this, typeof(LogInActivity));
                LogInActivity.StaffUserName = "";
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
                StartActivity(intent);
                this.Finish();
            };

            _addAppointmentImageButton.Click += (s, arg) =>
            {
                AddAppoitmentImageMenuButtonClick();
            };

            bottomAddAppointmentText.Click += delegate
            {
                AddAppointmentBottomButtonClick();
            };

            _blockDateTimeImageButton.Click += delegate
            {
                BlockDateTimeMenuButtonClick();
            };

            blockDateTimeText.Click += delegate
            {
                BlockDateTimeMenuButtonClick();
            };

            _bottomAddAppointmentButton.Click += delegate
            {
                AddAppointmentBottomButtonClick();
            };

            // Any touch on the wrapper view while the calendar panel is open closes it. The
            // container slides to Y -2000 over 400 ms, and the month and day switchers reappear.
            // The background image is dimmed to half opacity. If the list had been pushed down by
            // the bottom-swipe animation, it is moved back to Y 0 and that flag is cleared.
            var container = FindViewById<View>(Resource.Id.wrapperView);
            container.Touch += ((a, b) =>
            {
                if (IsCalendarShow)
                {
                    IsCalendarShow = false;
                    calendarBackgroundMask.Visibility = ViewStates.Gone;
                    _monthTextSwitcher.Visibility = ViewStates.Visible;
                    _dayTextSwitcher.Visibility = ViewStates.Visible;
                    _calendarText.SetTextColor(Android.Graphics.Color.White);
                    _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
                    _imageView.Alpha = 0.5f;

                    if (IsListviewBottomSwipeAnimation)
                    {
                        _appointmentListView.Animate().Y(0);
                        IsListviewBottomSwipeAnimation = false;
                    }
                }
            });

            _monthTextSwitcher.Click += delegate
            {
                ShowOrHideCalendarOnTopViewsClick();
            };

            _dayTextSwitcher.Click += delegate
            {
                ShowOrHideCalendarOnTopViewsClick();
            };

            // With the menu open, a tap on the calendar text only closes the menu. Otherwise it
            // toggles the calendar panel.
            _calendarText.Click += delegate
            {
                if (IsHamburgerMenuBarAnimated)
                {
                    SetLeftToRightAnimationOfMenuBar();
                }
                else
                {
                    ShowOrHideCalendarOnTopViewsClick();
                }
            };

            _menuButton.Click += delegate
            {
                HamburgerMenuButtonClick();
            };

            _menuButtonGray.Click += delegate
            {
                HamburgerMenuButtonClick();
            };

            // Opening reviews zeroes NewReviews on the in-memory notification object. The same
            // happens from the reviews image text. A null Notification is skipped.
            _reviewsLinearLayout.Click += delegate
            {
                HideHalfLayoutMenuBar();

                StartActivity(typeof(ReviewActivity));

                if (Vm.Notification != null)
                {
                    Vm.Notification.NewReviews = 0;
                }
            };

            _reviewsImageText.Click += delegate
            {
                HideHalfLayoutMenuBar();
                StartActivity(typeof(ReviewActivity));
                if (Vm.Notification != null)
                {
                    Vm.Notification.NewReviews = 0;
                }
            };

            // Opening bookings from either the layout or its image text zeroes NewBookings in the
            // same way.
            _bookingLinearLayout.Click += delegate
            {
                HideHalfLayoutMenuBar();

                StartActivity(typeof(BookingActivity));

                if (Vm.Notification != null)
                {
                    Vm.Notification.NewBookings = 0;
                }
            };

            _bookingImageText.Click += delegate
            {
                HideHalfLayoutMenuBar();

                StartActivity(typeof(BookingActivity));

                if (Vm.Notification != null)
                {
                    Vm.Notification.NewBookings = 0;
                }
            };

            _feedBackImageText.Click += delegate
            {
                HideHalfLayoutMenuBar();

                StartActivity(typeof(FeedBackActivity));
            };

            _feedbackLinearLayout.Click += delegate
            {
                HideHalfLayoutMenuBar();

                StartActivity(typeof(FeedBackActivity));
            };

            _marketingLinearLayout.Click += delegate
            {
                HideHalfLayoutMenuBar();

                StartActivity(typeof(MarketingActivity));
            };

            _reportLinearLayout.Click += delegate
            {
                HideHalfLayoutMenuBar();

                StartActivity(typeof(ReportsActivity));
            };

            _customersLinearLayout.Click += delegate
            {
                CustomerViewClick();
            };

            _customersImageText.Click += delegate
            {
                CustomerViewClick();
            };

            // Started for a result with request code 2 so the returned result can be told apart
            // from the notification (4) and filter (5) screens. The CurrentActivity extra tells
            // the next screen which activity opened it.
            _changeBackgroundLinearLayout.Click += ((object sender, EventArgs e) =>
            {
                Intent intent = new Intent(this, typeof(ChangeBackgroundActivity));
                intent.PutExtra("CurrentActivity", "HomeActivity");
                StartActivityForResult(intent, 2);

                if (IsHamburgerMenuBarAnimated)
                {
                    HideHalfLayoutMenuBar();
                }
            });

            _aboutLinearLayout.Click += delegate
            {
                StartActivity(typeof(AboutAppActivity));

                if (IsHamburgerMenuBarAnimated)
                {
                    HideHalfLayoutMenuBar();
                }
            };

            // Routes by exact, case-sensitive role string. GLOBALADMIN and ADMIN get the settings
            // screen, and MANAGER gets the staff list. Any other value, including an empty role,
            // falls through to the single staff detail screen.
            _settingsLinearLayout.Click += delegate
            {
                HideHalfLayoutMenuBar();
                if (Vm.GetRole() == "GLOBALADMIN" || Vm.GetRole() == "ADMIN")
                {
                    StartActivity(typeof(SettingsActivity));
                }
                else if (Vm.GetRole() == "MANAGER")
                {
                    StartActivity(typeof(StaffDetailListActivity));
                }
                else
                {
                    Intent Intent = new Intent(this, typeof(StaffDetailActivity));
                    // The first StaffInfo entry is passed as JSON only when present. With no
                    // entry, the detail screen opens without a staff object.
                    if (Vm.StaffInfo != null && Vm.StaffInfo.Count > 0)
                    {
                        if (Vm.StaffInfo[0] != null)
                        {
                            Intent.PutExtra("StaffObject", JsonConvertionHelper.SerializeObjectOfStaff(Vm.StaffInfo[0]));
                        }
                    }
                    StartActivity(Intent);
                }
            };
            // Repeats the settings routing for the new settings label. A change to the role rules
            // has to be made in both handlers to keep them in step.
            NewSettingLabel.Click += delegate
            {
                HideHalfLayoutMenuBar();
                if (Vm.GetRole() == "GLOBALADMIN" || Vm.GetRole() == "ADMIN")
                {
                    StartActivity(typeof(SettingsActivity));
                }
                else if (Vm.GetRole() == "MANAGER")
                {
                    StartActivity(typeof(StaffDetailListActivity));
                }
                else
                {
                    Intent Intent = new Intent(this, typeof(StaffDetailActivity));
                    if (Vm.StaffInfo != null && Vm.StaffInfo.Count > 0)
                    {
                        if (Vm.StaffInfo[0] != null)
                        {
                            Intent.PutExtra("StaffObject", JsonConvertionHelper.SerializeObjectOfStaff(Vm.StaffInfo[0]));
                        }
                    }
                    StartActivity(Intent);
                }
            };
            // Request code 4 lets the notification list's result be matched when it returns.
            _notificationLinearLayout.Click += delegate
            {
                HideHalfLayoutMenuBar();
                StartActivityForResult(typeof(NotificationListActivity), 4);
            };

            _dateBackButton.Click += ((object sender, EventArgs e) =>
            {
                TodayButtonClick();
            });

            _buttonViewAnimator.Click += delegate
            {
                if (IsHamburgerMenuBarAnimated)
                {
                    HideHalfLayoutMenuBar();
                }
            };

            _listViewAnimator.Click += delegate
            {
                if (IsHamburgerMenuBarAnimated)
                {
                    HideHalfLayoutMenuBar();
                }
            };

            // The filter screen receives the serialized FilterViewModel as the "listString" extra
            // and is started with request code 5.
            filterButton.Click += delegate
            {
                Intent intent = new Intent(this, typeof(ListFilterActivity));
                var listString = JsonConvertionHelper.SerializeObjectOfFilterVm(viewModelObject);
                intent.PutExtra("listString", listString);
                StartActivityForResult(intent, 5);
            };

            _clearFilterButton.Click += delegate
            {
                ClearFilterButtonClick();
            };

            _retryButton.Click += ((object sender, EventArgs e) =>
            {
                ConnectionRetryButtonClick();
            });

            ProfileImageView.BringToFront();

            // Two-tap behaviour. The first tap hides the second profile image and slides this one
            // 180 px right over 150 ms. The second tap slides it back, closes the menu and opens
            // the business profile.
            ProfileImageView.Click += delegate
            {
                if (IsProfileImageClick)
                {
                    IsProfileImageClick = false;
                    ProfileImageView.Animate().TranslationX(0).SetDuration(150);
                    HideHalfLayoutMenuBar();
                    StartActivity(typeof(BusinessProfileActivity));
                }
                else
                {
                    HiddenProfileImageView.Visibility = ViewStates.Invisible;
                    IsProfileImageClick = true;
                    ProfileImageView.Animate().TranslationX(180).SetDuration(150);
                }
            };

            // Only GLOBALADMIN and ADMIN roles can open the business profile from the logo. For
            // other roles the tap does nothing.
            _logoImageLayout.Click += delegate
            {
                if (Vm.GetRole() == "GLOBALADMIN" || Vm.GetRole() == "ADMIN")
                {
                    HideHalfLayoutMenuBar();
                    StartActivity(typeof(BusinessProfileActivity));
                }
            };

            // Same admin check as the logo image, but here the role string is trimmed before
            // comparing, so surrounding whitespace still matches.
            _logoImageTextViewLayout.Click += delegate
            {
                if (Vm.GetRole().Trim() == "GLOBALADMIN" || Vm.GetRole().Trim() == "ADMIN")
                {
                    HideHalfLayoutMenuBar();
                    StartActivity(typeof(BusinessProfileActivity));
                }
            };

            // The calendar screen's mode is passed through three static flags. Each of the week,
            // quick and month handlers sets exactly one flag true before starting the activity.
            // All three do nothing while offline.
            WeekLabel.Click += delegate
            {
                var connection = internetConnectionDetector.isConnectingToInternet();
                if (connection)
                {
                    CalendarViewActivity.IsWeekView = true;
                    CalendarViewActivity.IsMonthView = false;
                    CalendarViewActivity.IsQuickView = false;
                    StartActivity(typeof(CalendarViewActivity));
                }
            };
            QuickLabel.Click += delegate
            {
                var connection = internetConnectionDetector.isConnectingToInternet();
                if (connection)
                {
                    CalendarViewActivity.IsWeekView = false;
                    CalendarViewActivity.IsMonthView = false;
                    CalendarViewActivity.IsQuickView = true;
                    StartActivity(typeof(CalendarViewActivity));
                }
            };
            MonthLabel.Click += delegate
            {
                var connection = internetConnectionDetector.isConnectingToInternet();
                if (connection)
                {
                    CalendarViewActivity.IsWeekView = false;
                    CalendarViewActivity.IsQuickView = false;
                    CalendarViewActivity.IsMonthView = true;
                    StartActivity(typeof(CalendarViewActivity));
                }
            };
            // Each listener receives this activity so it can call back into it. The list view and
            // the button animator both get a touch listener bound to the appointment list,
            // differing only in the boolean argument. The date-change listener also receives the
            // database connection string.
            _appointmentListView.OnItemClickListener = new ListViewItemClickListener(this);
            _appointmentListView.SetOnTouchListener(new OnTouchListener(this, _appointmentListView, true));
            _appointmentListView.SetOnScrollListener(new ScrollListenerImplementation(this, _appointmentListView));
            _buttonViewAnimator.SetOnTouchListener(new OnTouchListener(this, _appointmentListView, false));
            materialCalendar.SetOnDateChangedListener(new MaterialCalendarDateChangeListener(this, SQLiteConnection.ConnectionString()));
        }

        /// <summary>
        /// Retry after a lost connection. Nothing happens if the device is still offline.
        /// </summary>
        private void ConnectionRetryButtonClick()
        {
            var connection = internetConnectionDetector.isConnectingToInternet();
            if (connection)
            {
                RunOnUiThread(() =>
                {
                    // Slides the no-connection layout 300 px down with linear timing, then
                    // disables and hides it. The controls are restored to full opacity and made
                    // enabled and clickable again.
                    var slideOutAnimation = new TranslateAnimation(0, 0, 0, 300);
                    slideOutAnimation.Interpolator = new LinearInterpolator();
                    _noInternetConnectionLayout.StartAnimation(slideOutAnimation);

                    _noInternetConnectionLayout.Enabled = false;
                    _noInternetConnectionLayout.Visibility = ViewStates.Gone;
                    _calendarText.Alpha = 1;
                    _calendarText.Enabled = true;
                    _calendarText.Clickable = true;
                    _addAppointmentHeaderButton.Alpha = 1;
                    _addAppointmentImageButton.Alpha = 1;
                    _addAppointmentImageButton.Enabled = true;
                    _addAppointmentHeaderButton.Enabled = true;
                    _addAppointmentImageButton.Clickable = true;
                    _addAppointmentHeaderButton.Clickable = true;
                    filterButton.Clickable = true;
                    filterButton.Enabled = true;
                    _parentContainerRelativeLayout.Enabled = true;
                    _parentContainerRelativeLayout.Clickable = true;
                    _monthTextSwitcher.Enabled = true;
                    _monthTextSwitcher.Clickable = true;
                    _dayTextSwitcher.Clickable = true;
                    _dayTextSwitcher.Enabled = true;
                    _loadingLayout.Visibility = ViewStates.Visible;
                    // Calendar decorators are removed before reloading, and CalendarProperty runs
                    // again once the data is in.
                    materialCalendar.RemoveDecorators();
                });
                // LoadData runs on a new worker thread so the UI thread stays responsive. Every
                // view change after it is posted back with RunOnUiThread, because Android views
                // may only be touched on the UI thread.
                new Thread(new ThreadStart(delegate
                {
                    LoadData();
                    RunOnUiThread(() =>
                    {
                        CalendarProperty();
                        _dateBackButton.Visibility = ViewStates.Gone;
                        // An empty appointment list hides the filter button but keeps its space
                        // (Invisible) and shows the header with an enabled add button. A non-empty
                        // list shows the filter button and removes the header.
                        if (_appointmentList.Count == 0)
                        {
                            filterButton.Visibility = ViewStates.Invisible;
                            listHeaderView.Visibility = ViewStates.Visible;
                            _addAppointmentHeaderButton.Enabled = true;
                        }
                        else
                        {
                            filterButton.Visibility = ViewStates.Visible;
                            listHeaderView.Visibility = ViewStates.Gone;
                        }
                        // The adapter is assigned again so the list view binds to the freshly
                        // loaded data before the loading layout is hidden.
                        _appointmentListView.Adapter = _customAdapter;
                        _appointmentListView.Visibility = ViewStates.Visible;
                        _loadingLayout.Visibility = ViewStates.Gone;
                    });
                })).Start();
            }
        }
    }
}
