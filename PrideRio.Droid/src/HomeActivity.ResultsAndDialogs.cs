/*
 * Drives the home screen's calendar show/hide animations, reacts to results returned by child
 * screens, and builds the offline, account-setup and exit flows. OnSwipeDown slides the calendar
 * container in and pushes the appointment list down, setting IsCalendarShow and
 * IsListviewBottomSwipeAnimation; OnSwipeUp reads that flag to reverse the list move.
 * OnActivityResult dispatches on MainApp.IsOfflinePayment, the request code and the result code to
 * update reminders, reload or filter the booking feed, or change the header image. Filtering and
 * image decoding run on worker threads and hand every view change back through RunOnUiThread. The
 * connection dialogs retry loading only once connectivity is back, and the account-setup dialog
 * keeps the header hidden until setup succeeds or the user logs out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Java.Text;
using Java.Util;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Pushwoosh.Notification;
using Xamarin.Auth;
using Java.Lang;
using System.Threading;
using Android.Util;
using Java.Interop;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Android;
using Android.Support.V4.App;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Activity = Android.App.Activity;

namespace PrideRio.Droid
{
    public partial class HomeActivity : Activity
    {
        #region Swipe up

        /// <summary>
        /// Hides the calendar: it resets the header to its list-mode look and slides the calendar
        /// container far above the screen (Y -2000 over 400 ms).
        /// </summary>
        public void OnSwipeUp()
        {
            calendarBackgroundMask.Visibility = ViewStates.Gone;
            IsCalendarShow = false;
            _calendarText.SetTextColor(Color.White);
            _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
            _monthTextSwitcher.Visibility = ViewStates.Visible;
            _dayTextSwitcher.Visibility = ViewStates.Visible;
            _imageView.Alpha = 0.5f;

            // The list is moved back to the top only when OnSwipeDown pushed it down, so repeated
            // swipe-ups do not animate it again.
            if (IsListviewBottomSwipeAnimation == true)
            {
                _appointmentListView.Animate().Y(0);
                IsListviewBottomSwipeAnimation = false;
            }
        }

        #endregion

        #region Swipe down

        public void OnSwipeDown(DateTime currentMonthDateTime)
        {
            // Syncs the calendar widget with _selectedDate before it becomes visible, so the
            // widget opens on the day the feed shows.
            _calendar.Time = _selectedDate;
            Java.Text.DateFormat format = new SimpleDateFormat("dd-MM-yyyy");
            // Both dates are formatted as day-month-year strings, so the time of day is ignored.
            // When the selected day is today, the widget's current selection is cleared; any other
            // day is marked as selected.
            if (format.Format(_selectedDate).Equals(format.Format(new Date())))
            {
                materialCalendar.SetDateSelected(materialCalendar.SelectedDate, false);
            }
            else
            {
                materialCalendar.SetSelectedDate(_calendar);
            }
            materialCalendar.SetCurrentDate(_calendar);

            calendarBackgroundMask.Visibility = ViewStates.Visible;
            // month and year are computed from currentMonthDateTime but are not used further in
            // this method.
            string month = currentMonthDateTime.ToString("MMMM");
            string year = currentMonthDateTime.ToString("yyyy");
            _imageView.Alpha = 0.5f;
            _containerRelativeLayout.Visibility = ViewStates.Visible;

            // The container and calendar label are raised to the front so they draw over the list
            // that is about to be pushed down.
            _containerRelativeLayout.BringToFront();
            _calendarText.BringToFront();
            _monthTextSwitcher.Visibility = ViewStates.Invisible;
            _dayTextSwitcher.Visibility = ViewStates.Invisible;
            IsCalendarShow = true;
            _calendarText.SetTextColor(Color.ParseColor("#646464"));

            // The container animates from off-screen to Y 100 over 500 ms.
            // ImplementRunnableForEndAnimation receives the container and runs when the animation
            // ends.
            _containerRelativeLayout.Animate().Y(100).SetDuration(500).SetInterpolator(new Android.Views.Animations.AccelerateDecelerateInterpolator()).WithEndAction(new ImplementRunnableForEndAnimation(_containerRelativeLayout));

            // Builds an invisible view with a minimum height of half the screen and stores it in
            // the shared view field.
            view = new View(this);
            view.SetMinimumHeight(screenHeight / 2);
            var headerViewCount = _appointmentListView.HeaderViewsCount;
            view.Visibility = ViewStates.Invisible;

            // The list is pushed down to Y 1000 and scrolled to its first row. The flag set next
            // lets OnSwipeUp bring it back to Y 0.
            _appointmentListView.Animate().Y(1000);
            _appointmentListView.SetSelectionFromTop(0, 0);
            IsListviewBottomSwipeAnimation = true;
        }
        #endregion

        #region On activity result

        /// <summary>
        /// Each branch below is checked in order, and a single result can pass through more than
        /// one of them. For example, Result.Ok with request code 5 shows the Offline or Alert
        /// message from the Ok branch and then applies the filter. The offline-payment and
        /// request-code 4 branches return early.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // The offline-payment flag is consumed here: it is reset, and the selected booking's
            // first appointment is marked as paid in the adapter's list. No other result handling
            // runs in this case.
            if (MainApp.IsOfflinePayment)
            {
                MainApp.IsOfflinePayment = false;
                try
                {
                    // If no booking in the adapter has a matching BookingId, or the booking has no
                    // appointments, the resulting exception is swallowed and nothing is marked as
                    // paid.
                    if (SelectedBookingItem != null)
                    {
                        var currerntBookingItem = _customAdapter.BookingList.Find(x => x.BookingId == SelectedBookingItem.BookingId);
                        currerntBookingItem.Appointments[0].IsPaid = true;
                        _customAdapter.NotifyDataSetChanged();
                    }
                }
                catch
                {

                }

                return;
            }

            // Every other result clears the shared service colour. The offline template is hidden
            // once a connection is detected.
            MainApp.ServiceColor = Color.Transparent;
            var isInternetPresent = internetConnectionDetector.isConnectingToInternet();
            if (isInternetPresent)
            {
                HideInternetConnectionTemplate();
            }

            // Request code 4 only matters when the returned intent reports IsModified. In that
            // case the feed is refreshed with reminders and narrowed to appointments that start
            // today.
            if (requestCode == 4)
            {
                if (data != null)
                {
                    bool isModified = data.GetBooleanExtra("IsModified", false);
                    if (isModified == true)
                    {
                        Vm.RefreshFeedWithReminder(SQLiteConnection.ConnectionString());
                        appointmentFeedList = Vm.BookingList;

                        if (appointmentFeedList != null)
                        {
                            // When the refreshed feed is empty, _appointmentList is not reassigned
                            // and keeps its previous contents, which are then re-sorted and shown.
                            if (appointmentFeedList.Count > 0)
                                _appointmentList = appointmentFeedList.Where(p => p.AppointmentStartTime.ToString("d") == DateTime.Now.ToString("d")).ToList();

                            // Sorting uses only hour and then minute, because every entry is
                            // already on the same day. For example, 9:30, 14:00 and 9:05 become
                            // 9:05, 9:30, 14:00.
                            _sortedList = _appointmentList.OrderBy(o => o.AppointmentStartTime.Hour).ThenBy(o => o.AppointmentStartTime.Minute).ToList();

                            _customAdapter.BookingList = _sortedList;
                            _customAdapter.NotifyDataSetChanged();
                        }
                    }
                }

                return;
            }

            // A cancelled child screen can still send back a Booking or an Appointment as JSON.
            // Its reminder state is saved through Vm and copied onto the matching rows in the
            // adapter.
            if (resultCode == Result.Canceled)
            {
                if (data != null)
                {
                    string bookingString = data.GetStringExtra("Booking");
                    string appointmentString = data.GetStringExtra("Appointment");

                    if (!string.IsNullOrEmpty(bookingString))
                    {
                        Booking booking = DeserializeObjectOfBooking(bookingString);
                        // A group booking is identified by its BookingId and a single one by its
                        // first appointment's id, together with the group flag and every
                        // appointment id of the booking.
                        Vm.UpdateReminder(booking.IsGroupBooking ? booking.BookingId : booking.Appointments[0].Id.ToString(), booking.IsReminderSet, booking.IsGroupBooking, booking.AppointmentIdsList);

                        // Every adapter row with the same BookingId gets the new reminder flag, so
                        // the list matches what was saved without being reloaded.
                        foreach (var bookingItem in _customAdapter.BookingList)
                        {
                            if (bookingItem.BookingId == booking.BookingId)
                            {
                                bookingItem.IsReminderSet = booking.IsReminderSet;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(appointmentString))
                    {
                        Appointment appointment = DeserializeObjectOfAppointment(appointmentString);
                        Vm.UpdateReminder(appointment.Id.ToString(), appointment.IsReminderSet, false, null);

                        // The Select lambda sets IsReminderSet on each booking whose
                        // AppointmentIdsList contains this appointment. ToList forces that to run;
                        // the returned list itself is not used.
                        var appointmentBooking = _customAdapter.BookingList.Where(x => x.AppointmentIdsList.Contains(appointment.Id)).Select(c =>
                        {
                            c.IsReminderSet = appointment.IsReminderSet;
                            return c;
                        }).ToList();
                    }

                    _customAdapter.NotifyDataSetChanged();
                }
            }


            // Ok results for request codes other than 2 and 0 show a message. An Offline extra
            // wins over an Alert extra. When no intent comes back at all, the user is told to
            // refresh.
            if (resultCode == Result.Ok && requestCode != 2 && requestCode != 0)
            {
                if (data != null)
                {
                    string offlineString = data.GetStringExtra("Offline");
                    if (!string.IsNullOrEmpty(offlineString))
                        JsonConvertionHelper.ShowAlertDialog(this, "Message", "Details not available in offline mode. Please reconnect and try again.");
                    else
                    {
                        string alertString = data.GetStringExtra("Alert");
                        if (!string.IsNullOrEmpty(alertString))
                            JsonConvertionHelper.ShowAlertDialog(this, "Message", alertString);
                    }

                }
                else
                    JsonConvertionHelper.ShowAlertDialog(this, "Message", "This appointment has been modified. Please refresh to continue.");
            }

            // Result.FirstUser means the child screen changed bookings. All filter state in the
            // activity and in viewModelObject is reset before the feed is reloaded.
            if (resultCode == Result.FirstUser)
            {
                IsOnActivityResultCalled = true;
                filterButton.SetTextColor(Color.White);
                _clearFilterButton.Visibility = ViewStates.Gone;
                FilterList.Clear();
                StaffFilterList.Clear();
                ServiceFilterList.Clear();
                filterArrivalStatus = 0;
                StatusType = null;
                filterReminderOption = null;
                isFilterList = false;

                viewModelObject.AppointmentStatus = null;
                viewModelObject.StaffList = null;
                viewModelObject.ReminderOption = null;
                viewModelObject.ServiceList = null;
                viewModelObject.ArrivalStatusList = null;

                // Both extras are checked, so if both are present two reloads are posted: one
                // after 100 ms and one with no delay. bookingDateList is emptied before each
                // reload.
                string objectString = data.GetStringExtra("objectString");
                if (!string.IsNullOrEmpty(objectString))
                {
                    try
                    {
                        _loadingLayout.Visibility = ViewStates.Visible;
                        _loadingLayout.BringToFront();
                        _appointmentListView.Visibility = ViewStates.Gone;


                        IsNewAppointmentAdded = true;

                        bookingDateList.Clear();

                        // RunnableImplementationForReloadData receives the activity, the returned
                        // object string and the connection string. It is posted to a Handler
                        // rather than called directly.
                        new Handler().PostDelayed(new RunnableImplementationForReloadData(this, objectString, SQLiteConnection.ConnectionString()), 100);
                    }
                    catch
                    {

                    }
                }

                string _object = data.GetStringExtra("object");
                if (!string.IsNullOrEmpty(_object))
                {
                    try
                    {
                        _loadingLayout.Visibility = ViewStates.Visible;
                        _loadingLayout.BringToFront();
                        _appointmentListView.Visibility = ViewStates.Gone;

                        bookingDateList.Clear();

                        IsNewAppointmentAdded = true;

                        new Handler().PostDelayed(new RunnableImplementationForReloadData(this, _object, SQLiteConnection.ConnectionString()), 0);
                    }
                    catch
                    {

                    }
                }
            }

            // Request code 2 handles the header image. SetCroppedImage and SetDefaultImage each
            // act only when their own extra is present.
            if (requestCode == 2 && resultCode == Result.Ok && data != null)
            {
                SetCroppedImage(data);
                SetDefaultImage(data);
            }

            // Request code 5 is the filter screen. Its result is handled on a background thread by
            // SetFilteredData.
            if (requestCode == 5 && resultCode == Result.Ok)
            {
                SetFilteredData(data);
            }
        }

        /// <summary>
        /// Applies the filter returned by the filter screen on a worker thread. Every view change
        /// is marshalled with RunOnUiThread.
        /// </summary>
        private void SetFilteredData(Intent data)
        {
            isFilterList = true;
            _loadingLayout.Visibility = ViewStates.Visible;
            _appointmentListView.Visibility = ViewStates.Gone;
            ExpectedRevenueLayout.Visibility = ViewStates.Gone;
            new System.Threading.Thread(() =>
            {
                // When listString is empty, the thread does nothing more, and the loading overlay
                // and hidden list set above stay as they are.
                if (!string.IsNullOrEmpty(data.GetStringExtra("listString")))
                {
                    // The deserialised filter replaces viewModelObject, and its selections are
                    // copied into the activity fields that the later checks read.
                    FilterViewModel filterObject = JsonConvertionHelper.DeserializeObjectOfFilterVm(data.GetStringExtra("listString"));
                    viewModelObject = filterObject;
                    StatusType = filterObject.SelectedStatus;
                    StaffFilterList = filterObject.SelectedStaff;
                    ServiceFilterList = filterObject.SelectedService;
                    filterArrivalStatus = filterObject.SelectedArrivalStatus;
                    filterReminderOption = filterObject.SelectedReminder;

                    // selectedDateTime starts at the default DateTime. It keeps that value if the
                    // parse below fails, and then no booking date will match it.
                    selectedDateTime = new DateTime();

                    try
                    {
                        newSelectedDateString = DATE_FORMAT.Format(_selectedDate);
                        // DATE_FORMAT must produce the invariant short-date pattern "d", that is
                        // MM/dd/yyyy, or ParseExact throws. The catch hides the loading overlay
                        // but lets the method carry on.
                        selectedDateTime = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        RunOnUiThread(() =>
                        {
                            _loadingLayout.Visibility = ViewStates.Gone;
                        });
                    }

                    // No status, staff, reminder, service or arrival criterion means "no filter".
                    // The filter button goes back to white, and the full reloadBookingList for the
                    // selected day is shown.
                    if (string.IsNullOrEmpty(StatusType) && StaffFilterList.Count == 0 && filterReminderOption == null && ServiceFilterList.Count == 0 && filterArrivalStatus == 0)
                    {
                        RunOnUiThread(() =>
                        {
                            filterButton.SetTextColor(Color.White);
                            _clearFilterButton.Visibility = ViewStates.Gone;
                        });

                        isFilterList = false;
                        // Days are matched by comparing MM/dd/yyyy strings, and the matches are
                        // sorted by full start time.
                        _sortedList = reloadBookingList.Where(p => p.AppointmentStartTime.ToString("MM/dd/yyyy") == selectedDateTime.ToString("MM/dd/yyyy"))
                        .OrderBy(p => p.AppointmentStartTime).ToList();

                        RunOnUiThread(() =>
                        {

                            listHeaderView.Visibility = ViewStates.Gone;
                            _customAdapter = new CustomAdapterForBookingFeed(this, _sortedList);
                            _appointmentListView.Adapter = _customAdapter;
                            _appointmentListView.Visibility = ViewStates.Visible;

                            // SetRevenue runs on the UI thread once the unfiltered adapter is in
                            // place.
                            SetRevenue();
                        });
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            // The same criteria are checked again on the UI thread. A blue filter
                            // label and a visible clear button mark an active filter.
                            if (string.IsNullOrEmpty(StatusType) && StaffFilterList.Count == 0 && filterReminderOption == null && ServiceFilterList.Count == 0 && filterArrivalStatus == 0)
                            {
                                filterButton.SetTextColor(Color.White);
                                _clearFilterButton.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                filterButton.SetTextColor(Color.ParseColor("#17a2c4"));
                                _clearFilterButton.Visibility = ViewStates.Visible;
                            }
                        });

                        try
                        {
                            List<int> selectedStaffIds = StaffFilterList.Select(x => x.Id).ToList();
                            List<int> selectedServiceIds = ServiceFilterList.Select(x => x.Id).ToList();

                            // The two trailing false arguments are passed as they stand. The staff
                            // and service selections are reduced to their Id lists before the
                            // call.
                            FilterList = Vm.FilterData(StatusType, selectedStaffIds, selectedServiceIds, filterArrivalStatus, filterReminderOption, selectedDateTime, SQLiteConnection.ConnectionString(), false, false);
                        }
                        catch (System.Exception ex)
                        {
                            // If the query throws, the handled message is shown in the offline
                            // dialog with isLoad set to true, so Try again reloads the selected
                            // date. FilterList keeps whatever value it had before the failure.
                            exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);

                            RunOnUiThread(() =>
                            {
                                ShowIntrenetConnectionDialogForRefreshData(exceptionMessage, true);
                            });
                        }

                        if (FilterList.Count != 0)
                        {
                            RunOnUiThread(() =>
                            {
                                _customAdapter = new CustomAdapterForBookingFeed(this, FilterList);
                                _appointmentListView.Adapter = _customAdapter;
                                _appointmentListView.Visibility = ViewStates.Visible;

                                listHeaderView.Visibility = ViewStates.Gone;
                            });
                        }
                        else
                        {
                            // An empty result shows an alert, removes the adapter and shows the
                            // empty-list header with the add button enabled.
                            RunOnUiThread(() =>
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "", "No matching result found !");
                                _appointmentListView.Adapter = null;
                                _appointmentListView.Visibility = ViewStates.Visible;
                                filterButton.Visibility = ViewStates.Visible;
                                listHeaderView.Visibility = ViewStates.Visible;
                                _addAppointmentHeaderButton.Enabled = true;
                            });
                        }
                    }

                    // If any date in bookingDateList falls on the selected day (only the date part
                    // is compared), the refresh button is shown and animated.
                    if (bookingDateList.Count > 0)
                    {
                        List<DateTime> listForCheckNewAppointment = bookingDateList.Where(x=>x.Date == selectedDateTime.Date).ToList();
                        if (listForCheckNewAppointment.Count > 0)
                        {
                            RunOnUiThread(() =>
                            {
                                refreshListButton.Visibility = ViewStates.Visible;
                                LoadAnimationOnRefresh();
                            });
                        }
                    }
                    // The loading overlay is hidden last, after whichever branch ran above.
                    RunOnUiThread(() =>
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                    });
                }
            }).Start();
        }

        /// <summary>
        /// The Default extra resets the header to the grey template image. It clears the stored
        /// ImagePath in the "info" preferences and recolours the status bar from that bitmap.
        /// </summary>
        private void SetDefaultImage(Intent data)
        {
            if (!string.IsNullOrEmpty(data.GetStringExtra("Default")))
            {
                _imageView.SetImageResource(Resource.Drawable.grey_image_template);
                // The drawable is cast to BitmapDrawable, which requires the template resource to
                // be a bitmap image.
                MainApp.ImageBitmap = ((BitmapDrawable)_imageView.Drawable).Bitmap;
                MainApp.ImagePath = "";
                pref = GetSharedPreferences("info", FileCreationMode.Private);
                var prefEditor = pref.Edit();
                prefEditor.PutString("ImagePath", MainApp.ImagePath);
                prefEditor.Commit();

                Bitmap imageBitmap = ((BitmapDrawable)_imageView.Drawable).Bitmap;
                FillStatusBarColor(imageBitmap);
            }
        }

        /// <summary>
        /// Decodes the cropped image from the intent's data URI on a worker thread. It then updates
        /// the header on the UI thread and stores the bitmap, encoded by BitMapToString, under
        /// ImagePath.
        /// </summary>
        private void SetCroppedImage(Intent data)
        {
            if (!string.IsNullOrEmpty(data.GetStringExtra("CropImage")) && data != null)
            {
                _loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        var resolver = ContentResolver;
                        var stream = resolver.OpenInputStream(data.Data);
                        Bitmap profilePicture = BitmapFactory.DecodeStream(stream);
                        // The image is scaled to 40% only when both sides exceed 1000 pixels. For
                        // example, 2000x1500 becomes 800x600, while 1200x800 stays as it is.
                        if (profilePicture.Width > 1000 && profilePicture.Height > 1000)
                        {
                            profilePicture = Bitmap.CreateScaledBitmap(profilePicture, (int)(profilePicture.Width * 0.4), (int)(profilePicture.Height * 0.4), true);
                        }

                        // Makes a same-size copy without filtering. This copy is the bitmap kept
                        // in MainApp and shown in the header.
                        Bitmap scaleSrcBmp = Bitmap.CreateScaledBitmap(profilePicture, profilePicture.Width, profilePicture.Height, false);
                        MainApp.ImageBitmap = scaleSrcBmp;

                        RunOnUiThread(() =>
                        {
                            _loadingLayout.Visibility = ViewStates.Gone;
                            _imageView.SetImageBitmap(MainApp.ImageBitmap);

                            Bitmap imageBitmap = ((BitmapDrawable)_imageView.Drawable).Bitmap;
                            FillStatusBarColor(imageBitmap);
                        });

                        pref = GetSharedPreferences("info", FileCreationMode.Private);
                        var prefEditor = pref.Edit();
                        prefEditor.PutString("ImagePath", BitMapToString(MainApp.ImageBitmap));
                        prefEditor.Commit();
                    }
                    catch
                    {
                        // Any failure while decoding or saving hides the overlay and clears
                        // MainApp.ImagePath. The header image stays as it was unless the UI update
                        // was already posted.
                        RunOnUiThread(() =>
                        {
                            _loadingLayout.Visibility = ViewStates.Gone;
                        });
                        MainApp.ImagePath = "";
                    }

                }).Start();
            }
        }
        #endregion

        #region DeserializeObjectOfBooking
        /// <summary>
        /// Turns the Booking JSON returned by a child screen into a Booking, using Newtonsoft.Json
        /// with its default settings.
        /// </summary>
        private Booking DeserializeObjectOfBooking(string objectString)
        {
            Booking booking = JsonConvert.DeserializeObject<Booking>(objectString);

            return booking;
        }
        #endregion

        #region DeserializeObjectOfAppointment
        /// <summary>
        /// Turns the Appointment JSON returned by a child screen into an Appointment, using
        /// Newtonsoft.Json with its default settings.
        /// </summary>
        private Appointment DeserializeObjectOfAppointment(string objectString)
        {
            Appointment appointment = JsonConvert.DeserializeObject<Appointment>(objectString);

            return appointment;
        }
        #endregion

        #region OnBackPressed
        /// <summary>
        /// Exiting takes two back presses. The first sets IsExitFromApp, shows a toast and posts
        /// ExitAppHandler to run 2000 ms later. A press that arrives while the flag is set finishes
        /// the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            if (IsExitFromApp)
            {
                Finish();
                return;
            }
            else
            {
                IsExitFromApp = true;
                Toast.MakeText(this, "Press back again to exit.", ToastLength.Short).Show();
                new Handler().PostDelayed(new ExitAppHandler(this), 2000);
            }
        }
        #endregion

        #region ShowIntrenetConnectionDialogForRefreshData
        /// <summary>
        /// Shows a full-screen offline dialog with the given message. Its Try again button reloads
        /// the selected date through RefreshData once a connection is present.
        /// </summary>
        void ShowIntrenetConnectionDialogForRefreshData(string message, bool isLoad)
        {
            var logOutDialog = new Dialog(this, Resource.Style.ThemeTranslucentNoTitleBar);
            logOutDialog.SetContentView(Resource.Layout.No_Internet_Connection_Layout);
            TextView messageTextView = (TextView)logOutDialog.FindViewById(Resource.Id.messageTextView);
            messageTextView.Text = message;

            logOutDialog.SetOnKeyListener(new KeyListenerImplementation());
            logOutDialog.Window.SetLayout(screenWidth, screenHeight);

            // The dialog is shown only while the activity is not finishing. Exceptions from Show
            // are swallowed.
            if (!IsFinishing)
            {
                try
                {
                    logOutDialog.Show();
                }
                catch
                {

                }
            }



            // The button uses the Font Awesome typeface from assets, so its label text is drawn
            // with that font.
            Typeface typeace = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button tryAgainButton = (Button)logOutDialog.FindViewById(Resource.Id.tryAgainButton);
            tryAgainButton.Typeface = typeace;
            tryAgainButton.Click += (a, b) =>
            {
                // While still offline, a tap does nothing and the dialog stays open. Once
                // connected, it reloads only when isLoad is true, and then closes.
                var isInternetPresent = internetConnectionDetector.isConnectingToInternet();
                if (isInternetPresent)
                {

                    if (isLoad)
                    {
                        _loadingLayout.Visibility = ViewStates.Visible;
                        RefreshData(_selectedDate);
                    }

                    logOutDialog.Hide();
                    logOutDialog.Dismiss();
                }
            };
        }
        #endregion

        #region ShowIntrenetConnectionDialog
        /// <summary>
        /// Same offline dialog as above. Here Try again calls LoadData and rebuilds the list's
        /// visible state instead of refreshing a single date.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message, bool isLoad)
        {
            var logOutDialog = new Dialog(this, Resource.Style.ThemeTranslucentNoTitleBar);
            logOutDialog.SetContentView(Resource.Layout.No_Internet_Connection_Layout);
            TextView messageTextView = (TextView)logOutDialog.FindViewById(Resource.Id.messageTextView);
            messageTextView.Text = message;
            logOutDialog.SetOnKeyListener(new KeyListenerImplementation());
            logOutDialog.Window.SetLayout(screenWidth, screenHeight);

            if (!IsFinishing)
            {
                try
                {
                    logOutDialog.Show();
                }
                catch
                {

                }
            }


            Typeface typeace = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button tryAgainButton = (Button)logOutDialog.FindViewById(Resource.Id.tryAgainButton);
            tryAgainButton.Typeface = typeace;
            tryAgainButton.Click += (a, b) =>
            {
                var isInternetPresent = internetConnectionDetector.isConnectingToInternet();
                if (isInternetPresent)
                {

                    if (isLoad)
                    {
                        LoadData();
                        HideInternetConnectionTemplate();

                        // An empty _appointmentList hides the filter button and shows the
                        // empty-list header with the add button enabled. Otherwise the filter
                        // button is shown and _customAdapter is reattached.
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
                            _appointmentListView.Adapter = _customAdapter;
                        }

                        _appointmentListView.Visibility = ViewStates.Visible;
                    }

                    logOutDialog.Hide();
                    logOutDialog.Dismiss();
                }
            };
        }
        #endregion

        #region ShowCompleteAccountSetupDialog

        /// <summary>
        /// Shows a dialog that cannot be cancelled and hides the header controls until the account
        /// is ready or the user logs out.
        /// </summary>
        private void ShowCompleteAccountSetupDialog()
        {
            var completeAccountDialog = new Dialog(this, Resource.Style.ThemeTranslucentNoTitleBar);
            completeAccountDialog.SetContentView(Resource.Layout.Complete_Account_Setup);

            _calendarText.Visibility = ViewStates.Gone;
            _menuButton.Visibility = ViewStates.Gone;
            _menuButtonGray.Visibility = ViewStates.Gone;
            _monthTextSwitcher.Visibility = ViewStates.Gone;
            _dayTextSwitcher.Visibility = ViewStates.Gone;

            completeAccountDialog.SetCancelable(false);

            if (!IsFinishing)
            {
                try
                {
                    completeAccountDialog.Show();
                }
                catch
                {

                }
            }

            var buttonSetupAccount = completeAccountDialog.FindViewById<Button>(Resource.Id.buttonSetupAccount);
            var buttonLogout = completeAccountDialog.FindViewById<Button>(Resource.Id.buttonLogout);

            // Setup closes the dialog, reloads on a worker thread and resets _selectedDate to now.
            // The header and list are restored only when Vm.BusinessSetting reports
            // IsAccountReady.
            buttonSetupAccount.Click += delegate
            {
                _loadingLayout.Visibility = ViewStates.Visible;
                completeAccountDialog.Hide();
                completeAccountDialog.Dismiss();
                new System.Threading.Thread(() =>
                {
                    LoadData();
                    _selectedDate = new Java.Util.Date();

                    // When BusinessSetting is null, isDialogShow keeps its previous value, and
                    // that value alone decides whether the UI is restored.
                    if (Vm.BusinessSetting != null)
                    {
                        if (Vm.BusinessSetting.IsAccountReady == true)
                        {
                            isDialogShow = false;
                            completeAccountDialog.Hide();
                            completeAccountDialog.Dismiss();
                        }
                        else
                        {
                            isDialogShow = true;
                        }

                    }

                    RunOnUiThread(() =>
                    {
                        // When the account is not ready, nothing here runs, so the loading overlay
                        // stays visible and the header controls stay hidden.
                        if (isDialogShow == false)
                        {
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

                            _calendarText.Visibility = ViewStates.Visible;
                            _menuButton.Visibility = ViewStates.Visible;
                            _menuButtonGray.Visibility = ViewStates.Visible;
                            _monthTextSwitcher.Visibility = ViewStates.Visible;
                            _dayTextSwitcher.Visibility = ViewStates.Visible;
                            _appointmentListView.Adapter = _customAdapter;
                            _appointmentListView.Visibility = ViewStates.Visible;

                            _loadingLayout.Visibility = ViewStates.Gone;
                            completeAccountDialog.Hide();
                            completeAccountDialog.Dismiss();
                        }
                    });
                }).Start();
            };

            // Logout clears local credentials and keys, swallowing any failure, and removes
            // Pushwoosh tags. It then opens the login screen with NewTask and ClearTop and
            // finishes this activity.
            buttonLogout.Click += (a, b) =>
            {
                try
                {
                    LoginVm.LogoutCommand(SQLiteConnection.ConnectionString());
                    InternetConnectionDetector.LogoutKeys();
                }
                catch
                {

                }

                RemovePushWooshTags();

                Intent goToLoginPageIntent = new Intent(this, typeof(LogInActivity));
                goToLoginPageIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                // StaffUserName is cleared before the login screen starts.
                LogInActivity.StaffUserName = "";
                StartActivity(goToLoginPageIntent);
                Finish();
                completeAccountDialog.Hide();
                completeAccountDialog.Dismiss();

            };
        }
        #endregion
    }
}
