using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data.Services;
using Plugin.Connectivity.Abstractions;
using Android.Graphics.Drawables;
using System.Threading;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using String = System.String;
using Exception = System.Exception;
using Android.Util;
using Android.Views.Animations;
using Java.Text;
using Java.Util;
using SimpleDateFormat = Java.Text.SimpleDateFormat;
using Uri = Android.Net.Uri;
using RectF = Android.Graphics.RectF;
using Console = System.Console;

using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using MaterialCalendarLibrary;
using CalendarDay = MaterialCalendarLibrary.CalendarDay;
using Android.Content.Res;
using Android.Provider;
using static Android.Graphics.Typeface;

using Color = Android.Graphics.Color;
using CultureInfo = System.Globalization.CultureInfo;


namespace PrideRio.Droid
{
    public partial class HomeActivity : Activity
    {
        /// <summary>
        /// Moves the screen to the current day. It drops all filters, disables the date and menu
        /// controls and closes an open calendar, then shows any cached bookings for the day at once
        /// while a worker thread reloads the booking window around it. The outer catch swallows any
        /// exception from this setup.
        /// </summary>
        void TodayButtonClick()
        {
            try
            {
                // Filter state lives in two places, the local lists and fields and the
                // viewModelObject fields. Both are cleared so the reloaded day is shown unfiltered
                // and the clear-filter button is hidden to match.
                filterButton.SetTextColor(Color.White);
                _clearFilterButton.Visibility = ViewStates.Gone;
                StaffFilterList.Clear();
                ServiceFilterList.Clear();
                filterArrivalStatus = 0;
                StatusType = null;
                filterReminderOption = null;
                FilterList.Clear();
                viewModelObject.AppointmentStatus = null;
                viewModelObject.StaffList = null;
                viewModelObject.ReminderOption = null;
                viewModelObject.ServiceList = null;
                viewModelObject.ArrivalStatusList = null;

                // Marks the list as unfiltered, in step with the cleared filter lists above.
                isFilterList = false;

                // These controls stay disabled while the reload runs, so a second date change
                // cannot start on top of this one. Nothing in this method turns them back on.
                _calendarText.Enabled = false;
                _monthTextSwitcher.Enabled = false;
                _dateBackButton.Enabled = false;
                _addAppointmentButton.Enabled = false;
                _addAppointmentImageButton.Enabled = false;
                _dayTextSwitcher.Enabled = false;
                _menuButton.Enabled = false;
                _parentContainerRelativeLayout.Enabled = false;

                // When the calendar is open, it is slid up off the screen and the month and day
                // switchers are shown again. This step also sets IsCalendarShow to false.
                if (IsCalendarShow)
                {
                    calendarBackgroundMask.Visibility = ViewStates.Gone;
                    IsCalendarShow = false;
                    _calendarText.SetTextColor(Color.White);
                    // Y(-2000) is an absolute pixel position far above the top edge, which takes
                    // the calendar container out of view over 400 ms.
                    _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
                    _imageView.Alpha = (float)0.5;
                    _monthTextSwitcher.Visibility = ViewStates.Visible;
                    _dayTextSwitcher.Visibility = ViewStates.Visible;
                    // A list swiped down is snapped back to Y 0 and its flag cleared. Otherwise
                    // the later Y call sets the final target of GetY() - screenHeight. For
                    // example, a list at Y 1920 with screenHeight 1920 ends at 0. The button
                    // animator is moved to the same target, computed from the list's position.
                    if (IsListviewBottomSwipeAnimation == true)
                    {
                        _appointmentListView.Animate().Y(0);
                        IsListviewBottomSwipeAnimation = false;
                    }
                    else
                    {
                        _appointmentListView.Animate().YBy(_appointmentListView.GetY()).Y(_appointmentListView.GetY() - screenHeight);
                        _buttonViewAnimator.Animate().YBy(_appointmentListView.GetY()).Y(_appointmentListView.GetY() - screenHeight);
                    }
                }


                // The previous day is kept in _unselectedDate so the UI callback can compare it
                // with today and decide whether the back button shows. The visible list is emptied
                // at once so the old day's rows do not stay on screen during the reload.
                _unselectedDate = _selectedDate;
                _appointmentList.Clear();
                _customAdapter.NotifyDataSetChanged();

                // These views are hidden here and shown again only by the UI callback, according
                // to whether the reloaded day has appointments.
                _buttonViewAnimator.Visibility = ViewStates.Gone;
                _addAppointmentButton.Visibility = ViewStates.Gone;
                listHeaderView.Visibility = ViewStates.Gone;
                _dateBackButton.Visibility = ViewStates.Gone;

                // new Date() is the current moment. Its DATE_FORMAT string feeds both the
                // selected-day fields and the ParseExact call below.
                Date currentDate = new Date();
                newSelectedDateString = DATE_FORMAT.Format(currentDate);
                _selectedDate = currentDate;
                _calendar.TimeInMillis = currentDate.Time;
                // The highlighted selection is cleared before the calendar page moves to today, so
                // the current day carries no selection mark. ShowOrHideCalendarOnTopViewsClick
                // treats today the same way.
                materialCalendar.SetDateSelected(materialCalendar.SelectedDate,false);
                materialCalendar.SetCurrentDate(_calendar);
                // The invariant "d" pattern is month/day/year with four-digit year, so DATE_FORMAT
                // must yield that shape. Any other shape makes ParseExact throw into the outer
                // catch before the reload starts.
                selectedDateTime = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture);
                // Cached bookings are filtered to the chosen day before the reload, so data
                // already in memory can appear immediately. Comparing the "d" strings matches on
                // calendar day only and ignores the time of day.
                if (appointmentFeedList != null && appointmentFeedList.Count > 0)
                {
                    _appointmentList = appointmentFeedList
                    .Where(p => p.AppointmentStartTime.ToString("d") == selectedDateTime.ToString("d"))
                    .ToList();
                }
                // Both ends are inclusive and use the window from the last load. A day equal to
                // startDate or endDate counts as inside. isInWeekDate then picks the loading
                // display and decides whether the calendar decorators are rebuilt.
                if (selectedDateTime >= startDate && selectedDateTime <= endDate)
                {
                    isInWeekDate = true;
                }
                else
                {
                    isInWeekDate = false;
                }

                try
                {
                    // A day outside the loaded window has nothing cached, so the full loading
                    // layout covers the hidden list. Inside the window the cached rows stay
                    // visible, the loading layout stays hidden and the progress bar is set back to
                    // normal scale.
                    if (!isInWeekDate)
                    {
                        _loadingLayout.Visibility = ViewStates.Visible;
                        _loadingLayout.BringToFront();
                        _appointmentListView.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        progressBar.ScaleX = 1.0f;
                        progressBar.ScaleY = 1.0f;
                        _loadingLayout.Visibility = ViewStates.Gone;
                    }
                    // The no-connection template is hidden only when a connection is detected.
                    // Offline, it is left as is and the reload is still attempted.
                    bool isInternetPresent = internetConnectionDetector.isConnectingToInternet();
                    if (isInternetPresent)
                    {
                        HideInternetConnectionTemplate();
                    }
                    // The lambda contains no await, so its whole body runs start to end on the new
                    // thread. All view changes are pushed back through RunOnUiThread.
                    var currentDateThread = new Thread(async () =>
                    {
                        try
                        {
                            newSelectedDateString = DATE_FORMAT.Format(currentDate);
                            // This reload assigns the startDate and endDate fields, so the stored
                            // window moves. The RangeDecorator below uses the field values.
                            startDate = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture).AddDays(-3);
                            // With startDate at day minus 3 and endDate at day plus 11, the window
                            // spans 15 calendar days inclusive.
                            endDate = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture).AddDays(11);
                            // This call runs synchronously on the worker thread. Its result is
                            // read from Vm.BookingList on the next line, so it must complete
                            // first. The three true flags are passed as they stand.
                            Vm.GetBatchToRefreshHome(SQLiteConnection.ConnectionString(), startDate, endDate, true, true, true);

                            appointmentFeedList = Vm.BookingList;
                            // appointmentDayList ends up holding each distinct booking date once,
                            // with time stripped, and feeds the calendar dot decorator. With no
                            // bookings it stays empty after the Clear. If BookingList is null, the
                            // Count access throws and control moves to the catch below.
                            appointmentDayList.Clear();
                            if (appointmentFeedList.Count > 0)
                            {
                                appointmentDayList =
                                appointmentFeedList
                                    .Select(p => p.AppointmentStartTime.Date)
                                    .Distinct()
                                    .ToList();
                            }


                            // The selected day's rows are rebuilt from the fresh feed. When the
                            // feed is empty, _appointmentList keeps whatever it held before,
                            // either the cleared list or the cached filter result from earlier.
                            if (appointmentFeedList != null && appointmentFeedList.Count > 0)
                            {
                                _appointmentList =
                                appointmentFeedList
                                .Where(p => p.AppointmentStartTime.ToString("d") == selectedDateTime.ToString("d"))
                                .ToList();
                            }
                        }
                        catch (Exception e)
                        {
                            // The converted message is shown in a dialog on the UI thread.
                            // Execution then continues to the UI callback below, so the loading
                            // display is still ended after a failed load.
                            exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(e);

                            RunOnUiThread(() =>
                            {
                                ShowIntrenetConnectionDialogForRefreshData(exceptionMessage, true);
                            });
                        }
                        // This callback runs after both a successful and a failed load.
                        RunOnUiThread(() =>
                        {
                            // For an empty day the header with its add button is shown and the
                            // filter button is made invisible, since there is nothing to filter.
                            // Invisible keeps the button's layout space, unlike Gone.
                            if (_appointmentList.Count == 0)
                            {
                                listHeaderView.Visibility = ViewStates.Visible;
                                _addAppointmentHeaderButton.Enabled = true;
                                _dateBackButton.Clickable = true;
                                filterButton.Visibility = ViewStates.Invisible;
                            }
                            else
                            {
                                _addAppointmentButton.Visibility = ViewStates.Gone;
                                listHeaderView.Visibility = ViewStates.Gone;
                                _buttonViewAnimator.Visibility = ViewStates.Gone;
                                filterButton.Visibility = ViewStates.Visible;
                            }

                            // SetAdapter is called after _appointmentList has its final value for
                            // this load, so the adapter binds the reloaded rows.
                            SetAdapter();

                            // The loading content grows to 1.5 times its size while fading to zero
                            // over 300 ms. At the end the runnable receives _loadingLayout.
                            var animation =
                                _loadingLinearLayout.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(300)
                                    .WithEndAction(new RunnableImplementationOnDateChange(this, _loadingLayout));


                            EndRefreshAnimation();

                            // This first check shows the list and back button when the previous
                            // day was later than today. The today check below runs next and can
                            // override it.
                            if (_unselectedDate != null && _unselectedDate.CompareTo(currentDate) > 0)
                            {
                                _appointmentListView.Visibility = ViewStates.Visible;
                                _dateBackButton.Visibility = ViewStates.Visible;
                            }
                            try
                            {
                                // currentDate was taken at the start of the click, so this branch
                                // normally matches and hides the back button, overriding the check
                                // above. For example, coming from two days ahead, the back button
                                // is first shown and then hidden here. The else branch applies
                                // only when the formatted days differ, such as when midnight
                                // passes during the load, and the previous day was earlier.
                                if (DATE_FORMAT.Format(new Date())==DATE_FORMAT.Format(currentDate))
                                {
                                    _appointmentListView.Visibility = ViewStates.Visible;
                                    _dateBackButton.Visibility = ViewStates.Gone;
                                }                              
                                else if (_unselectedDate != null && _unselectedDate.CompareTo(currentDate) < 0)
                                {
                                    _appointmentListView.Visibility = ViewStates.Visible;
                                    _dateBackButton.Visibility = ViewStates.Visible;
                                }
                            }
                            catch
                            {

                            }
                            // Decorators are rebuilt only when today was outside the window
                            // checked before the reload. They use the new startDate and endDate
                            // the worker just stored, plus the fresh appointmentDayList.
                            if (!isInWeekDate)
                            {
                                materialCalendar.RemoveDecorators();
                                materialCalendar.AddDecorator(new CalendarDayDecorator());
                                materialCalendar.AddDecorator(new CalendarDotDecorator(appointmentDayList, this));
                                materialCalendar.AddDecorator(new RangeDecorator(startDate, endDate));
                            }
                        });
                    });

                    // Start returns at once, so the click handler ends before any data arrives.
                    // Every later UI change comes from the thread's RunOnUiThread callback.
                    currentDateThread.Start();
                }
                catch
                {
                }
            }
            catch
            {
            }


        }
        /// <summary>
        /// Opens customer selection. When the notification counter shows new users, it adds the
        /// "NotificationAvailable" extra. The counter is then set to zero, so a later open does not
        /// carry the extra again until the counter rises. Last, an open side menu is collapsed.
        /// </summary>
        void CustomerViewClick()
        {

            if (Vm.Notification != null)
            {

                if (Vm.Notification.NewUsers > 0)
                {
                    Intent intent = new Intent(this, typeof(SelectExistingCustomerActivity));
                    intent.PutExtra("NotificationAvailable", "NotificationAvailable");
                    StartActivity(intent);
                }
                else
                {
                    StartActivity(typeof(SelectExistingCustomerActivity));
                }

            }

            else
            {
                StartActivity(typeof(SelectExistingCustomerActivity));
            }

            if (Vm.Notification != null)
            {
                Vm.Notification.NewUsers = 0;
            }
            
            
            if (IsHamburgerMenuBarAnimated == true)
            HideHalfLayoutMenuBar();
        }
        /// <summary>
        /// Toggles the side menu according to IsHamburgerMenuBarAnimated. Only on the opening path
        /// is a list that was swiped down snapped back to Y 0 first. In both paths an open calendar
        /// is slid away and its flag cleared, but the list and button animator are not repositioned
        /// here as they are in the other handlers.
        /// </summary>
        void HamburgerMenuButtonClick()
        {

            if (IsHamburgerMenuBarAnimated == true)
            {
                SetLeftToRightAnimationOfMenuBar();
            }
            else
            {
                SetRightToLeftAnimationOfMenuBar();

                if (IsListviewBottomSwipeAnimation == true)
                {
                    _appointmentListView.Animate().Y(0);
                    IsListviewBottomSwipeAnimation = false;
                }
            }

            if (IsCalendarShow)
            {
                calendarBackgroundMask.Visibility = ViewStates.Gone;
                IsCalendarShow = false;
                _calendarText.SetTextColor(Color.White);
                _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
                _imageView.Alpha = (float)0.5;
                _monthTextSwitcher.Visibility = ViewStates.Visible;
                _dayTextSwitcher.Visibility = ViewStates.Visible;
            }

        }

        /// <summary>
        /// Brings the calendar in line with _selectedDate before CheckCalendarShow toggles it. The
        /// "dd-MM-yyyy" strings compare calendar days only. For today the selection mark is
        /// cleared; for any other day that day is marked selected. Either way the calendar's
        /// current page moves to _selectedDate.
        /// </summary>
        void ShowOrHideCalendarOnTopViewsClick()
        {
            _calendar.Time = _selectedDate;
            var inFormat = new SimpleDateFormat("dd-MM-yyyy");
            var ddd = inFormat.Format(_selectedDate);
            if (ddd == inFormat.Format(new Date()))
            {
                materialCalendar.SetDateSelected(materialCalendar.SelectedDate,false);
            }
            else
            {
                materialCalendar.SetSelectedDate(_calendar);
            }
            materialCalendar.SetCurrentDate(_calendar);
            string selectedDateInString = DATE_FORMAT.Format(_calendar.Time);
            DateTime selectedDateTime = DateTime.ParseExact(selectedDateInString, "MM/dd/yyyy",
                CultureInfo.InvariantCulture);
            String monthName = selectedDateTime.ToString("MMMM");
            String yearName = selectedDateTime.ToString("yyyy");

            CheckCalendarShow();
        }

        /// <summary>
        /// When the floating add menu is open, this collapses it. The plus icon rotates from 135
        /// back to 0 degrees over 300 ms and stays there through FillAfter, the labels fade, both
        /// rows slide back to TranslationY 0 and the mask fades out. When the menu is closed, it
        /// only marks it open and places the rows at -150 and -300 with the icon at 45 degrees.
        /// Both paths then open the add-appointment screen and close any open calendar or side
        /// menu.
        /// </summary>
        void AddAppointmentBottomButtonClick()
        {
            if (IsFloatingAnimation == true)
            {
                _calendarText.Animate().Alpha(1.0f).SetDuration(300);
                IsFloatingAnimation = false;
                _calendarText.Enabled = true;
                _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
                Animation rotateAnimation = new RotateAnimation(
                135f, 0,
                Dimension.RelativeToSelf, 0.5f,
                Dimension.RelativeToSelf, 0.5f);
                rotateAnimation.FillAfter = true;
                rotateAnimation.RepeatCount = 0;
                rotateAnimation.Duration = 300;
                _addAppointmentImageButton.StartAnimation(rotateAnimation);
                bottomAddAppointmentText.Animate().Alpha((float)0);
                blockDateTimeText.Animate().Alpha((float)0);
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(0);
                blockDateTimeRelativeLayout.Animate().TranslationY(0).WithEndAction(new HideViewAfterAnimation(this));
            }
            else
            {
                IsFloatingAnimation = true;
                bottomAddAppointmentText.Visibility = ViewStates.Gone;
                blockDateTimeText.Visibility = ViewStates.Gone;

                _addAppointmentImageButton.Rotation = 45;
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(-150);
                blockDateTimeRelativeLayout.Animate().TranslationY(-300);
            }
            // Request code 1 lets this activity's result handler tell this screen's result apart.
            // The selected day is passed under "date" only when a connection is detected; offline,
            // the screen starts without it.
            Intent newAppointmentIntent = new Intent(Application.Context, typeof(AddAppointmentActivity));
            bool isInternetPresent = internetConnectionDetector.isConnectingToInternet();
            if (isInternetPresent)
            {
                newSelectedDateString = DATE_FORMAT.Format(_selectedDate);
                newAppointmentIntent.PutExtra("date", newSelectedDateString);
                StartActivityForResult(newAppointmentIntent, 1);
            }
            else
            {
                StartActivityForResult(newAppointmentIntent, 1);
            }


            // The calendar is closed with the same steps as TodayButtonClick, including the list
            // repositioning. IsCalendarShow is cleared in the process.
            if (IsCalendarShow)
            {
                calendarBackgroundMask.Visibility = ViewStates.Gone;
                IsCalendarShow = false;
                _monthTextSwitcher.Visibility = ViewStates.Visible;
                _dayTextSwitcher.Visibility = ViewStates.Visible;
                _calendarText.SetTextColor(Color.White);
                _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
                _imageView.Alpha = (float)0.5;

                if (IsListviewBottomSwipeAnimation == true)
                {
                    _appointmentListView.Animate().Y(0);
                    IsListviewBottomSwipeAnimation = false;
                }
                else
                {
                    _appointmentListView.Animate().YBy(_appointmentListView.GetY()).Y(_appointmentListView.GetY() - screenHeight);
                    _buttonViewAnimator.Animate().YBy(_appointmentListView.GetY()).Y(_appointmentListView.GetY() - screenHeight);
                }
            }


            // An open side menu slides its two layouts left by screenWidth over 400 ms with
            // acceleration. The shifted rows, calendar text and list return to TranslationX 0, and
            // the mask fades before its end runnable runs. The flag is cleared so the next menu
            // click opens the menu again.
            if (IsHamburgerMenuBarAnimated == true)
            {
                _halfLayout.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator());
                _halfLayoutImageView.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator());
                IsHamburgerMenuBarAnimated = false;
                bottomAddAppointmentRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
                blockDateTimeRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
                _calendarText.Animate().TranslationX(0);
                _listViewRelativeLayout.Animate().TranslationX(0);
                _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
                _calendarText.Enabled = true;
            }
        }

        #region Block Date & Time From Floating Button
        /// <summary>
        /// Toggles the floating menu in the same way as the add buttons. When closed, the opening
        /// path makes both rows visible and slides them to -150 and -300. After the toggle it opens
        /// block-time entry. A staff role goes straight to the time screen for itself, and any
        /// other role first gets the staff picker.
        /// </summary>
        void BlockDateTimeMenuButtonClick()
        {
            if (IsFloatingAnimation == true)
            {
                IsFloatingAnimation = false;
                _calendarText.Enabled = true;
                _calendarText.Animate().Alpha(1.0f).SetDuration(300);
                _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
                Animation rotateAnimation = new RotateAnimation(
                135f, 0,
                Dimension.RelativeToSelf, 0.5f,
                Dimension.RelativeToSelf, 0.5f);
                rotateAnimation.FillAfter = true;
                rotateAnimation.RepeatCount = 0;
                rotateAnimation.Duration = 300;
                _addAppointmentImageButton.StartAnimation(rotateAnimation);
                bottomAddAppointmentText.Animate().Alpha((float)0);
                blockDateTimeText.Animate().Alpha((float)0);
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(0);
                blockDateTimeRelativeLayout.Animate().TranslationY(0).WithEndAction(new HideViewAfterAnimation(this));
            }
            else
            {
                IsFloatingAnimation = true;
                Animation rotateAnimation = new RotateAnimation(
                30f, 30,
                Dimension.RelativeToParent, 0.5f,
                Dimension.RelativeToParent, 0.5f);
                _addAppointmentImageButton.StartAnimation(rotateAnimation);
                bottomAddAppointmentRelativeLayout.Visibility = ViewStates.Visible;
                blockDateTimeRelativeLayout.Visibility = ViewStates.Visible;

                bottomAddAppointmentRelativeLayout.Animate().TranslationY(-150);
                blockDateTimeRelativeLayout.Animate().TranslationY(-300);
            }
            // Staff users go straight to blocking their own time using the first StaffInfo entry,
            // when StaffInfo holds one. Other roles pick a staff member first.
            if (Vm.GetRole().Trim() == "STAFF")
            {
                // The null-conditional covers a null StaffInfo, an empty StaffInfo and a null
                // first entry. In each case the method returns without starting a screen, after
                // the menu has already been toggled.
                if (Vm.StaffInfo?.FirstOrDefault() == null)
                    return;
                Intent AddAppointmentButtonActivity = new Intent(this, typeof(TabbedActivityForBlockDateTime));
                // The first entry's Id is passed under the "Selected Staff" key, so the block-time
                // screen opens for that staff member.
                AddAppointmentButtonActivity.PutExtra("Selected Staff", Vm.StaffInfo[0].Id);
                StartActivity(AddAppointmentButtonActivity);
            }
            else
            {
                StartActivity(typeof(StaffActvityForBlockDateTime));
            }

           
        }

        /// <summary>
        /// Toggles the floating add menu from its own image button. Opening dims the calendar text
        /// to 0.3 and disables it, fades the mask to 0.8, and rotates the plus by 135 degrees, held
        /// by FillAfter so it stays turned. The two rows and the button are brought in front so
        /// they draw over the mask. Closing reverses these steps, then hides the rows through
        /// HideViewAfterAnimation when the slide ends.
        /// </summary>
        private void AddAppoitmentImageMenuButtonClick()
        {
            if (IsFloatingAnimation == true)
            {
                IsFloatingAnimation = false;
                _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
                _calendarText.Animate().Alpha(1.0f).SetDuration(300);
                _calendarText.Enabled = true;
                Animation rotateAnimation = new RotateAnimation(
                135f, 0,
                Dimension.RelativeToSelf, 0.5f,
                Dimension.RelativeToSelf, 0.5f);
                rotateAnimation.FillAfter = true;
                rotateAnimation.RepeatCount = 0;
                rotateAnimation.Duration = 300;
                _addAppointmentImageButton.StartAnimation(rotateAnimation);
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(0);

                bottomAddAppointmentText.Animate().Alpha((float)0);
                blockDateTimeText.Animate().Alpha((float)0);
                blockDateTimeRelativeLayout.Animate().TranslationY(0).WithEndAction(new HideViewAfterAnimation(this));
            }
            else
            {
                IsFloatingAnimation = true;
                _calendarText.Animate().Alpha(0.3f).SetDuration(300);
                _calendarText.Enabled = false;
                _maskView.Visibility = ViewStates.Visible;
                _maskView.Animate().Alpha(0.8f).SetDuration(300);

                Animation rotateAnimation = new RotateAnimation(
                0, 135,
                Dimension.RelativeToSelf, 0.5f,
                Dimension.RelativeToSelf, 0.5f);
                rotateAnimation.FillAfter = true;
                rotateAnimation.RepeatCount = 0;
                rotateAnimation.Duration = 300;
                _addAppointmentImageButton.StartAnimation(rotateAnimation);
                bottomAddAppointmentRelativeLayout.BringToFront();
                blockDateTimeRelativeLayout.BringToFront();
                _addAppointmentImageButton.BringToFront();

                bottomAddAppointmentRelativeLayout.Visibility = ViewStates.Gone;
                blockDateTimeRelativeLayout.Visibility = ViewStates.Gone;
                bottomAddAppointmentRelativeLayout.Visibility = ViewStates.Visible;
                blockDateTimeRelativeLayout.Visibility = ViewStates.Visible;
                // The offsets scale with screen height. With screenHeight 1920, the add row moves
                // to -(144 + 30) = -174 and the block row to -(288 + 30) = -318, which stacks the
                // block row above the add row. Each slide starts its label animation runnable when
                // it ends.
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(-(float)(screenHeight * 0.075 + 30)).WithEndAction(new StartAnimationOfView(this));
                blockDateTimeRelativeLayout.Animate().TranslationY(-(float)(screenHeight * 0.15 + 30)).WithEndAction(new StartAnimationOfViewBlock(this));

            }
        }
        #endregion

        /// <summary>
        /// Opens the add-appointment screen for the selected day, always passing the "date" extra
        /// with request code 1. It then closes an open calendar, repositioning the list as the
        /// other handlers do, and collapses an open side menu.
        /// </summary>
        void AddAppointmentButtonClick()
        {
            Intent newAppointmentIntent = new Intent(Application.Context, typeof(AddAppointmentActivity));
            newSelectedDateString = DATE_FORMAT.Format(_selectedDate);
            newAppointmentIntent.PutExtra("date", newSelectedDateString);
            StartActivityForResult(newAppointmentIntent, 1);

            if (IsCalendarShow)
            {
                IsCalendarShow = false;
                _monthTextSwitcher.Visibility = ViewStates.Visible;
                _dayTextSwitcher.Visibility = ViewStates.Visible;
                _calendarText.SetTextColor(Color.White);
                _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
                _imageView.Alpha = (float)0.5;

                if (IsListviewBottomSwipeAnimation == true)
                {
                    _appointmentListView.Animate().Y(0);
                    IsListviewBottomSwipeAnimation = false;
                }
                else
                {
                    _appointmentListView.Animate().YBy(_appointmentListView.GetY()).Y(_appointmentListView.GetY() - screenHeight);
                    _buttonViewAnimator.Animate().YBy(_appointmentListView.GetY()).Y(_appointmentListView.GetY() - screenHeight);
                }
            }

            if (IsHamburgerMenuBarAnimated == true)
            {
                _halfLayout.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator());
                _halfLayoutImageView.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator());
                IsHamburgerMenuBarAnimated = false;
                bottomAddAppointmentRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
                blockDateTimeRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
                _calendarText.Animate().TranslationX(0);
                _listViewRelativeLayout.Animate().TranslationX(0);
                _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
                _calendarText.Enabled = true;
            }
        }

        /// <summary>
        /// Reloads bookings around the given date with the same worker-thread path as
        /// TodayButtonClick. It also clears bookingDateList and disables the list view. Unlike the
        /// today button, it leaves the visible list and an open calendar as they are, and it never
        /// assigns isInWeekDate. The decorator step at the end therefore follows whatever value
        /// earlier code left in that field.
        /// </summary>
        public void RefreshData(Date date)
        {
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
            bookingDateList.Clear();
            _dateBackButton.Enabled = false;
            _addAppointmentButton.Enabled = false;
            _monthTextSwitcher.Enabled = false;
            _addAppointmentImageButton.Enabled = false;
            _dayTextSwitcher.Enabled = false;
            _menuButton.Enabled = false;
            _parentContainerRelativeLayout.Enabled = false;
            // The current moment is captured before the thread starts and is used only to decide
            // whether the given date is today.
            Date currentDate = new Date();
            newSelectedDateString = DATE_FORMAT.Format(date);
            _selectedDate = date;
            _calendar.TimeInMillis = date.Time;
            materialCalendar.SetCurrentDate(_calendar);
            selectedDateTime = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture);
            // The list view stays disabled during the reload, and nothing in this method turns it
            // back on.
            _appointmentListView.Enabled = false;
            bool isInternetPresent = internetConnectionDetector.isConnectingToInternet();

            if (isInternetPresent)
            {
                HideInternetConnectionTemplate();
            }

            // This catch covers only creating and starting the thread. Errors inside the worker go
            // to its own catch, which shows the refresh dialog.
            try
            {
                var currentDateThread =
                    new Thread(
                        () =>
                        {
                            try
                            {
                                newSelectedDateString = DATE_FORMAT.Format(date);
                                // Like the today button, this code assigns the startDate and
                                // endDate fields, so later in-range checks test against this
                                // window.
                                startDate = DateTime.ParseExact(newSelectedDateString, "d",
                                    System.Globalization.CultureInfo.InvariantCulture).AddDays(-3);
                                endDate = DateTime.ParseExact(newSelectedDateString, "d",
                                    System.Globalization.CultureInfo.InvariantCulture).AddDays(11);
                                Vm.GetBatchToRefreshHome(SQLiteConnection.ConnectionString(),startDate,endDate, true, true,
                                    true);
                                appointmentFeedList = Vm.BookingList;

                                appointmentDayList.Clear();
                                if (appointmentFeedList.Count > 0)
                                {
                                    appointmentDayList =
                                        appointmentFeedList
                                            .Select(p => p.AppointmentStartTime.Date)
                                            .Distinct()
                                            .ToList();
                                }

                                if (appointmentFeedList != null && appointmentFeedList.Count > 0)
                                {
                                    _appointmentList = appointmentFeedList
                                        .Where(p => p.AppointmentStartTime.ToString("d") == selectedDateTime.ToString("d"))
                                        .ToList();
                                }
                            }
                            catch (Exception e)
                            {
                                exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(e);

                                RunOnUiThread(() =>
                                {
                                    ShowIntrenetConnectionDialogForRefreshData(exceptionMessage, true);
                                });
                            }


                            RunOnUiThread(() =>
                            {
                                #region List header visibility
                                if (_appointmentList.Count == 0)
                                {
                                    listHeaderView.Visibility = ViewStates.Visible;
                                    _addAppointmentHeaderButton.Enabled = true;
                                    _dateBackButton.Clickable = true; 
                                    filterButton.Visibility = ViewStates.Invisible;
                                }
                                else
                                {
                                    _addAppointmentButton.Visibility = ViewStates.Gone;
                                    listHeaderView.Visibility = ViewStates.Gone;
                                    _buttonViewAnimator.Visibility = ViewStates.Gone;
                                    filterButton.Visibility = ViewStates.Visible;
                                }
                                #endregion

                                SetAdapter();

                                var animation =
                                    _loadingLinearLayout.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(300)
                                        .WithEndAction(new RunnableImplementationOnDateChange(this, _loadingLayout));

                                EndRefreshAnimation();

                                #region show details after the animation 
                                try
                                {
                                    // Three checks set back-button visibility in order. For
                                    // example, with the previous day at today plus 2 and date at
                                    // today plus 1, the first check shows the back button and
                                    // neither later branch changes it. If date is today, the
                                    // second check hides it. If the previous day was earlier than
                                    // date, the else branch shows it.
                                    if (_unselectedDate != null && _unselectedDate.CompareTo(date) > 0)
                                    {
                                        _appointmentListView.Visibility = ViewStates.Visible;
                                        _dateBackButton.Visibility = ViewStates.Visible;

                                    }
                                    if(DATE_FORMAT.Format(currentDate)==DATE_FORMAT.Format(date))
                                    {
                                        _appointmentListView.Visibility = ViewStates.Visible;
                                        _dateBackButton.Visibility = ViewStates.Gone;
                                    }
                                    else if (_unselectedDate != null && _unselectedDate.CompareTo(date) < 0)
                                    {
                                        _appointmentListView.Visibility = ViewStates.Visible;
                                        _dateBackButton.Visibility = ViewStates.Visible;
                                    }
                                }
                                catch
                                {

                                }
                                #endregion

                                // The decorators are rebuilt from the window and day list this
                                // worker just loaded, but only when isInWeekDate is false.
                                if (!isInWeekDate)
                                {
                                    materialCalendar.RemoveDecorators();
                                    materialCalendar.AddDecorator(new CalendarDayDecorator());

                                    materialCalendar.AddDecorator(new CalendarDotDecorator(appointmentDayList, this));
                                    materialCalendar.AddDecorator(new RangeDecorator(startDate, endDate));
                                }
                            });
                        });

                currentDateThread.Start();
            }
            catch
            {
                // Nothing to do here
            }
        }
        /// <summary>
        /// Steps the selected day back by one. Emptying the list first removes the old day's rows.
        /// Calendar.Add on the date field rolls across month and year ends, so the day before the
        /// first of a month is the last day of the prior month. _calendar is shared state and is
        /// moved to the new day here as well.
        /// </summary>
        void OnSwipeRight()
        {
            _imageView.Alpha = (float)0.5;
            _logoImage.Alpha = (float)1.0;
            _appointmentList.Clear();
            _customAdapter.NotifyDataSetChanged();

            Date dayBeforeClicked = _selectedDate;
            _unselectedDate = dayBeforeClicked;
            _calendar.Time = dayBeforeClicked;
            _calendar.Add(CalendarField.Date, -1);
            Date clickedDate = _calendar.Time;
            _selectedDate = _calendar.Time;
            FillDataOnDateChange(clickedDate);
        }
        /// <summary>
        /// Steps the selected day forward by one, with the same rollover and the same shared
        /// _calendar update as OnSwipeRight. _unselectedDate keeps the day being left, and the new
        /// day goes to FillDataOnDateChange.
        /// </summary>
        public void OnSwipeLeft()
        {
            _imageView.Alpha = (float)0.5;
            _logoImage.Alpha = (float)1.0;
            _appointmentList.Clear();
            _customAdapter.NotifyDataSetChanged();
            Date dayBeforeClicked = _selectedDate;
            _unselectedDate = dayBeforeClicked;
            _calendar.Time = dayBeforeClicked;
            _calendar.Add(CalendarField.Date, 1);
            Date clickedDate = _calendar.Time;
            _selectedDate = _calendar.Time;
            FillDataOnDateChange(clickedDate);
        }
    }
}
