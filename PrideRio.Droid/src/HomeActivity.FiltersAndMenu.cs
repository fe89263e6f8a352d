/*
 * Manages the home screen's appointment list and its overlays: clearing filters and rebuilding the
 * day's list, closing the slide-in menu, the floating add menu and the calendar panel, restoring
 * the screen when the activity restarts, loading data at startup and setting push tags. Slow work
 * runs on a new background thread, and every view change it causes is posted back with
 * RunOnUiThread. The methods share several flags, IsHamburgerMenuBarAnimated, IsFloatingAnimation,
 * IsCalendarShow, IsProfileImageClick and IsListviewBottomSwipeAnimation, which record which
 * overlay is open. The open and close methods read and reset these flags so that each close
 * animation plays only for what is showing. Menu opening shifts the main views 110 pixels to the
 * right, and every close path translates them back to 0.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Text;
using Android.Text.Style;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Android.Content;

using System.Linq;
using Android.Graphics.Drawables;
using Plugin.Connectivity;
using Android.Provider;
using System.Globalization;
using static Android.Views.InputMethods.InputMethodManager;
using static Android.Views.View;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.Http.Connections;
using Android.Net;

namespace PrideRio.Droid
{
    public partial class HomeActivity : Activity
    {
        #region ClearFilterButtonOnClick
        //Set the views and variable values which are done with filter list

        void ClearFilterButtonClick()
        {
            // Hides the clear button and shows the loading layout straight away, before the
            // background thread rebuilds the list.
            _clearFilterButton.Visibility = ViewStates.Invisible;
            _loadingLayout.Visibility = ViewStates.Visible;
            // Empties the local filter collections and nulls the matching view model filter
            // properties, so the next load of bookings is not narrowed by any stale staff,
            // service, status or reminder filter.
            FilterList.Clear();
            StaffFilterList.Clear();
            ServiceFilterList.Clear();
            filterArrivalStatus = 0;
            StatusType = null;
            filterReminderOption = null;
            isFilterList = false;
            viewModelObject.AppointmentStatus = null;
            viewModelObject.ServiceList = null;
            viewModelObject.ArrivalStatusList = null;
            viewModelObject.StaffList = null;
            viewModelObject.ReminderOption = null;

            // The list is rebuilt off the UI thread, and _sortedList is then handed to a new
            // adapter on the UI thread. The refresh button check below runs on this same thread
            // after that post is queued.
            new System.Threading.Thread(() =>
    {
        // Starts from default(DateTime), which is MinValue. If the format or parse below throws,
        // the empty catch leaves it at MinValue, and the booking date lookup further down then
        // finds no match.
        selectedDateTime = new DateTime();
        try
        {
            newSelectedDateString = DATE_FORMAT.Format(_selectedDate);
            // The "d" pattern under InvariantCulture is MM/dd/yyyy, so DATE_FORMAT must produce
            // month, day and a four-digit year in that order, or ParseExact throws and is
            // swallowed.
            selectedDateTime = DateTime.ParseExact(newSelectedDateString, "d", System.Globalization.CultureInfo.InvariantCulture);
            if (reloadBookingList != null && reloadBookingList.Count > 0)
            {
                // Both sides are formatted as MM/dd/yyyy strings, so only the calendar day is
                // compared and the time of day is ignored. Matches are ordered by start time. If
                // reloadBookingList is null or empty, _sortedList keeps whatever it held before.
                _sortedList = reloadBookingList.Where(p => p.AppointmentStartTime.ToString("MM/dd/yyyy") == selectedDateTime.ToString("MM/dd/yyyy")).OrderBy(p => p.AppointmentStartTime).ToList();

            }
        }
        catch
        {

        }

        // Drops the loading layout and header, resets the filter button text to white to show that
        // no filter is active, and rebinds the list to the rebuilt data.
        RunOnUiThread(() =>
        {
            _loadingLayout.Visibility = ViewStates.Gone;
            listHeaderView.Visibility = ViewStates.Gone;
            filterButton.SetTextColor(Color.White);
            _customAdapter = new CustomAdapterForBookingFeed(this, _sortedList);
            _appointmentListView.Adapter = _customAdapter;
            _appointmentListView.Visibility = ViewStates.Visible;
            SetRevenue();
        });

        // The refresh button is shown and animated only when the selected day appears in
        // bookingDateList. The date is compared by its Date part, so the time does not matter.
        if (bookingDateList.Count > 0)
        {
            var bookings = bookingDateList.Where(x => x.Date == selectedDateTime.Date).ToList();
            if (bookings.Count > 0)
            {
                RunOnUiThread(() =>
                {
                    refreshListButton.SetWillNotCacheDrawing(false);
                    refreshListButton.Visibility = ViewStates.Visible;
                    LoadAnimationOnRefresh();
                });
            }
        }

    }).Start();
        }
        #endregion

        #region OnClickEvents

        /// <summary>
        /// Handles a tap on the mask. The menu branch and the floating menu branch are separate
        /// ifs, so both run if both overlays are open.
        /// </summary>
        private void MaskViewClick()
        {
            //close all the animated screen and also back buttons
            if (IsHamburgerMenuBarAnimated)
            {
                if (IsProfileImageClick)
                {
                    IsProfileImageClick = false;
                    ProfileImageView.Animate().TranslationX(0);
                }
                // Moving X to -screenWidth places the menu panel and its image fully off the left
                // edge. The 400 ms accelerating slide matches the mask fade below.
                _halfLayout.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator(1f));
                _halfLayoutImageView.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator(1f));
                IsHamburgerMenuBarAnimated = false;
                // Translating back to 0 undoes the 110-pixel shift that
                // SetRightToLeftAnimationOfMenuBar applied when the menu opened.
                bottomAddAppointmentRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
                blockDateTimeRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
                _calendarText.Animate().TranslationX(0);
                _calendarText.Enabled = true;
                _listViewRelativeLayout.Animate().TranslationX(0);
                // The mask fades over 400 ms. The end action receives the activity and runs once
                // the fade finishes.
                _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
            }
            if (IsFloatingAnimation)
            {
                IsFloatingAnimation = false;
                _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
                _calendarText.Animate().Alpha(1).SetDuration(300);
                _calendarText.Enabled = true;
                // Turns the add button back from 135 to 0 degrees about its centre. FillAfter
                // keeps it at 0 once the 300 ms animation ends.
                Animation animation1 = new RotateAnimation(135, 0, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);//add button close main icon
                animation1.FillAfter = true;
                animation1.RepeatCount = 0;
                animation1.Duration = 300;
                _addAppointmentImageButton.StartAnimation(animation1);
                bottomAddAppointmentText.Animate().Alpha(0);
                blockDateTimeText.Animate().Alpha(0);
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(0);
                // Slides the two floating actions back down onto the add button. The end action is
                // attached to the last of them and runs after the collapse.
                blockDateTimeRelativeLayout.Animate().TranslationY(0).WithEndAction(new HideViewAfterAnimation(this));
            }

        }

        /// <summary>
        /// Plays the same close animation as the mask tap's menu branch, but leaves
        /// IsHamburgerMenuBarAnimated and _calendarText.Enabled unchanged. OnRestart, which calls
        /// it, sets both of these itself afterwards.
        /// </summary>
        private void HideHalfLayoutMenuBar()
        {
            if (IsProfileImageClick)
            {
                IsProfileImageClick = false;
                ProfileImageView.Animate().TranslationX(0);
            }
            _halfLayout.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator(1f));
            _halfLayoutImageView.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator(1f));
            bottomAddAppointmentRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
            blockDateTimeRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
            _calendarText.Animate().TranslationX(0);
            _listViewRelativeLayout.Animate().TranslationX(0);
            _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
        }

        /// <summary>
        /// Toggles the calendar panel on IsCalendarShow. The else-if is simply the negation, so
        /// exactly one branch runs.
        /// </summary>
        private void CheckCalendarShow()
        {
            if (IsCalendarShow)
            {
                calendarBackgroundMask.Visibility = ViewStates.Gone;
                IsCalendarShow = false;
                _monthTextSwitcher.Visibility = ViewStates.Visible;
                _dayTextSwitcher.Visibility = ViewStates.Visible;
                _calendarText.SetTextColor(Color.White);
                // A Y of -2000 parks the calendar container above the screen instead of hiding it.
                // Showing it again animates it from there down to Y 100.
                _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
                _imageView.Alpha = 0.5f;
                // The list is moved back only if opening the calendar pushed it down. The flag is
                // cleared so the next open can set it again.
                if (IsListviewBottomSwipeAnimation)
                {
                    _appointmentListView.Animate().Y(0);
                    IsListviewBottomSwipeAnimation = false;
                }
            }
            else if (!IsCalendarShow)
            {
                calendarBackgroundMask.Visibility = ViewStates.Visible;
                _containerRelativeLayout.Visibility = ViewStates.Visible;
                // The container and the calendar text are brought to the front so the panel draws
                // above the list and the mask.
                _containerRelativeLayout.BringToFront();
                _calendarText.BringToFront();
                _monthTextSwitcher.Visibility = ViewStates.Invisible;
                _dayTextSwitcher.Visibility = ViewStates.Invisible;
                IsCalendarShow = true;
                _calendarText.SetTextColor(Color.ParseColor("#646464"));
                _containerRelativeLayout.Animate().Y(100).SetDuration(500).SetInterpolator(new AccelerateDecelerateInterpolator()).WithEndAction(new ImplementRunnableForEndAnimation(_containerRelativeLayout));
                // Opening the calendar while the menu is open slides the menu away. The mask is
                // set to Gone at once instead of fading.
                if (IsHamburgerMenuBarAnimated)
                {
                    _halfLayout.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator(1f));
                    _halfLayoutImageView.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator(1f));
                    IsHamburgerMenuBarAnimated = false;
                    _maskView.Visibility = ViewStates.Gone;
                    _calendarText.Enabled = true;
                }
                // Scrolls the list to its first row and pushes it down to Y 1000, out of the
                // calendar's way. IsListviewBottomSwipeAnimation records this so the close branch
                // can bring it back to 0.
                _appointmentListView.SetSelectionFromTop(0, 0);
                _appointmentListView.Animate().Y(1000);
                IsListviewBottomSwipeAnimation = true;
            }
        }

        #endregion

        #region AnimationMethods

        /// <summary>
        /// Runs when the activity comes back into view. It refreshes the logo if flagged, reloads
        /// notification counts when online, closes the calendar and menu, and re-enables the header
        /// controls.
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();

            if (MainApp.IsLogoUpdate)
            {
                GetImageFromUrl();
            }
            // Resets the shared service colour so that a colour picked on another screen does not
            // carry over.
            MainApp.ServiceColor = Color.Transparent;
            //Enable the appointment listview again
            _appointmentListView.Enabled = true;

            //Internet connectivity checking
            bool isOnline = internetConnectionDetector.isConnectingToInternet();
            // The online check happens once, on the UI thread. The network call and the badge
            // updates happen on a worker thread only when it passes.
            if (isOnline)
            {
                HideInternetConnectionTemplate();

                new System.Threading.Thread(() =>
                {
                    // The empty catch swallows any failure on this thread, including a null
                    // Vm.Notification. Any badges posted before the failure remain visible.
                    try
                    {

                        //Calling notificatio end point to set notification values in bells icons
                        if (!IsOnActivityResultCalled)
                        {
                            // IsOnActivityResultCalled acts as a one-shot skip. When it is set,
                            // this restart does not fetch notifications and clears the flag, so
                            // the next restart fetches again.
                            GetNotifications(true);
                        }
                        else
                        {
                            IsOnActivityResultCalled = false;
                        }

                        // Each badge follows the same rule: 0 makes it invisible, 100 or more
                        // shows "99+", and anything else shows the number. For example, 7 shows
                        // "7" and 150 shows "99+".
                        if (Vm.Notification.NewBookings == 0)
                        {
                            RunOnUiThread(() =>
                            {
                                _bookingNotificationText.Visibility = ViewStates.Invisible;
                            });
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                _bookingNotificationText.Visibility = ViewStates.Visible;
                                if (Vm.Notification.NewBookings >= 100)
                                {
                                    _bookingNotificationText.Text = "99+";
                                }
                                else
                                {
                                    _bookingNotificationText.Text = Vm.Notification.NewBookings.ToString();
                                }
                            });

                        }

                        if (Vm.Notification.NewReviews == 0)
                        {
                            RunOnUiThread(() =>
                            {
                                _reviewNotificationText.Visibility = ViewStates.Invisible;
                            });
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                _reviewNotificationText.Visibility = ViewStates.Visible;
                                if (Vm.Notification.NewReviews >= 100)
                                {
                                    _reviewNotificationText.Text = "99+";
                                }
                                else
                                {
                                    _reviewNotificationText.Text = Vm.Notification.NewReviews.ToString();
                                }
                            });
                        }

                        if (Vm.Notification.NewUsers == 0)
                        {
                            RunOnUiThread(() =>
                            {
                                _customerNotificationText.Visibility = ViewStates.Invisible;
                            });
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                _customerNotificationText.Visibility = ViewStates.Visible;
                                if (Vm.Notification.NewUsers >= 100)
                                {
                                    _customerNotificationText.Text = "99+";
                                }
                                else
                                {
                                    _customerNotificationText.Text = Vm.Notification.NewUsers.ToString();
                                }
                            });
                        }

                        // The blinking dot is removed only when all three counts are 0. Any
                        // non-zero count starts the blink.
                        if (Vm.Notification.NewBookings == 0 && Vm.Notification.NewUsers == 0 && Vm.Notification.NewReviews == 0)
                        {
                            RunOnUiThread(() =>
                            {
                                _blinkingDot.Visibility = ViewStates.Gone;
                            });
                        }
                        else
                        {
                            RunOnUiThread(() =>
                            {
                                BlinkNotificationDot();
                            });
                        }
                    }
                    catch
                    {

                    }
                }).Start();
            }
            else
            {
                // Without a connection, the no-internet banner is shown and the add and filter
                // buttons are dimmed and disabled.
                RunOnUiThread(() =>
                {
                    ShowNoInternetConnectionTemplate();
                    HideAddAppointmentHeaderButton();
                });
            }
            //uncheck calendar icon and hide calender if it is showing
            if (IsCalendarShow)
            {
                calendarBackgroundMask.Visibility = ViewStates.Gone;
                IsCalendarShow = false;
                _monthTextSwitcher.Visibility = ViewStates.Visible;
                _dayTextSwitcher.Visibility = ViewStates.Visible;
                _calendarText.SetTextColor(Color.White);
                _containerRelativeLayout.Animate().Y(-2000).SetDuration(400);
                _imageView.Alpha = 0.5f;
                if (IsListviewBottomSwipeAnimation)
                {
                    _appointmentListView.Animate().Y(0);
                    IsListviewBottomSwipeAnimation = false;
                }
                else
                {
                    // When the list had not been pushed down, both the list and the button
                    // animator are animated to the list's current Y minus screenHeight.
                    _appointmentListView.Animate().Y(_appointmentListView.GetY() - screenHeight);
                    _buttonViewAnimator.Animate().Y(_appointmentListView.GetY() - screenHeight);
                }

            }

            //Restoring the initial state of the view
            _calendarText.SetTextColor(Color.White);
            // From here on, the code runs on every restart, whatever the connection state. It
            // parks the calendar container, closes the menu if it is open and re-enables the
            // header controls.
            _containerRelativeLayout.Animate().Y(-2000);
            _imageView.Alpha = 0.5f;
            _menuButton.Clickable = true;
            _menuButton.Enabled = true;
            _calendarText.Enabled = true;
            if (IsHamburgerMenuBarAnimated)
            {
                HideHalfLayoutMenuBar();
            }
            IsHamburgerMenuBarAnimated = false;
            _maskView.Visibility = ViewStates.Gone;
            _calendarText.Enabled = true;
        }

        /// <summary>
        /// Dims the header add button to 70% opacity and disables the add and filter controls.
        /// Nothing in this method turns them back on.
        /// </summary>
        private void HideAddAppointmentHeaderButton()
        {
            _addAppointmentHeaderButton.Alpha = 0.7f;
            _addAppointmentImageButton.Enabled = false;
            _addAppointmentHeaderButton.Enabled = false;
            _addAppointmentImageButton.Clickable = false;
            _addAppointmentHeaderButton.Clickable = false;
            filterButton.Clickable = false;
            filterButton.Enabled = false;
        }

        /// <summary>
        /// Closes the slide-in menu, and the floating add menu if it is open. The panel slides out
        /// in 200 ms while its image takes 400 ms, so the image trails behind the panel.
        /// </summary>
        public void SetLeftToRightAnimationOfMenuBar()//for go to left to the mask View
        {
            if (IsProfileImageClick)
            {
                IsProfileImageClick = false;
                ProfileImageView.Animate().TranslationX(0);
            }
            _halfLayout.Animate().XBy(0).X(-screenWidth).SetDuration(200).SetInterpolator(new AccelerateInterpolator(1f));
            _halfLayoutImageView.Animate().XBy(0).X(-screenWidth).SetDuration(400).SetInterpolator(new AccelerateInterpolator(1f));
            IsHamburgerMenuBarAnimated = false;
            _calendarText.Enabled = true;
            bottomAddAppointmentRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
            blockDateTimeRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
            _calendarText.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
            _listViewRelativeLayout.Animate().TranslationX(0).SetInterpolator(new AccelerateDecelerateInterpolator());
            // The mask fades out while the shifted views return to 0.
            _maskView.Animate().Alpha(0).SetDuration(400).WithEndAction(new ImplementRunnableForLayoutEndAnimation(this));
            // If the floating menu is also open, it is collapsed in the same pass, as in
            // MaskViewClick.
            if (IsFloatingAnimation)
            {
                IsFloatingAnimation = false;
                _calendarText.Animate().Alpha(1).SetDuration(300);
                _calendarText.Enabled = true;
                Animation animation1 = new RotateAnimation(135, 0, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);//add button close main icon
                animation1.FillAfter = true;
                animation1.RepeatCount = 0;
                animation1.Duration = 300;
                _addAppointmentImageButton.StartAnimation(animation1);
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(0);
                bottomAddAppointmentText.Animate().Alpha(0);
                blockDateTimeText.Animate().Alpha(0);
                blockDateTimeRelativeLayout.Animate().TranslationY(0).WithEndAction(new HideViewAfterAnimation(this));
            }
        }

        /// <summary>
        /// Opens the menu. The panel slides from off the left edge to X 0 in 250 ms, and the end
        /// action receives the activity.
        /// </summary>
        public void SetRightToLeftAnimationOfMenuBar()//for back to mask View
        {
            _halfLayout.Animate().XBy(-screenWidth).X(0).SetDuration(250).SetInterpolator(new DecelerateInterpolator(1f)).WithEndAction(new ImplementRunnableForHalfLayoutEndAnimation(this));
            // Hardware layers are set on the sliding views so they can animate as cached layers.
            _halfLayout.SetLayerType(LayerType.Hardware, null);
            _halfLayoutImageView.SetLayerType(LayerType.Hardware, null);
            IsHamburgerMenuBarAnimated = true;
            // The mask's alpha is set to 0 before it is made visible, so it fades in from
            // transparent instead of flashing at full opacity.
            _maskView.Alpha = 0;

            // The add, block, calendar and list views all move right by the same 110 pixels, and
            // every close path translates them back to 0.
            blockDateTimeRelativeLayout.Animate().TranslationX(110).SetDuration(250).SetInterpolator(new DecelerateInterpolator(1f));
            bottomAddAppointmentRelativeLayout.Animate().TranslationX(110).SetDuration(250).SetInterpolator(new DecelerateInterpolator(1f));
            _calendarText.Animate().TranslationX(110).SetDuration(250).SetInterpolator(new DecelerateInterpolator(1f));
            _listViewRelativeLayout.Animate().TranslationX(110).SetDuration(250).SetInterpolator(new DecelerateInterpolator(1f));

            _maskView.Visibility = ViewStates.Visible;
            _maskView.Animate().Alpha(1).SetDuration(250);
            _listViewRelativeLayout.SetLayerType(LayerType.Hardware, null);
            _calendarText.SetLayerType(LayerType.Hardware, null);
            // Opening the menu while the floating add menu is open collapses that menu and
            // restores the calendar text.
            if (IsFloatingAnimation)//floatiing animation
            {
                IsFloatingAnimation = false;
                _calendarText.Animate().Alpha(1).SetDuration(300);
                _calendarText.Enabled = true;
                Animation animation1 = new RotateAnimation(0, 0, Dimension.RelativeToSelf, 0, Dimension.RelativeToSelf, 0);//add button close main icon
                animation1.RepeatCount = 0;
                animation1.Duration = 300;
                _addAppointmentImageButton.StartAnimation(animation1);
                bottomAddAppointmentText.Animate().Alpha(0);
                blockDateTimeText.Animate().Alpha(0);
                bottomAddAppointmentRelativeLayout.Animate().TranslationY(0);
                blockDateTimeRelativeLayout.Animate().TranslationY(0).WithEndAction(new HideViewAfterAnimation(this));

            }
        }

        /// <summary>
        /// Plays when the selected date moves. The day text starts 200 pixels to the left and the
        /// list starts one screen width to the left, then both slide to X 0, so the new content
        /// enters from the left.
        /// </summary>
        public void CalendarDateChangedLeftAnimation(string dayOfTheWeek)
        {
            _dayTextSwitcher.SetX(-200);
            _dayTextSwitcher.Animate().X(0).SetDuration(250);
            _appointmentListView.SetX(-screenWidth);
            _appointmentListView.Animate().X(0).SetDuration(200);
        }

        /// <summary>
        /// Mirror of the left animation: the day text starts at +200 and the list at +screenWidth,
        /// so the new content enters from the right.
        /// </summary>
        public void CalendarDateChangedRightAnimation(string dayOfTheWeek)
        {
            _dayTextSwitcher.SetX(200);
            _dayTextSwitcher.Animate().X(0).SetDuration(250);
            _appointmentListView.SetX(screenWidth);
            _appointmentListView.Animate().X(0).SetDuration(200);
        }

        #endregion

        #region HelperMethods
        /// <summary>
        /// Shows the loading overlay and disables the date, menu and add controls so they cannot be
        /// used while LoadData runs on a worker thread. The header and list are updated on the UI
        /// thread afterwards.
        /// </summary>
        private void CheckConnectionAndLoadData()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            _loadingLayout.BringToFront();
            _monthTextSwitcher.Enabled = false;
            _dateBackButton.Enabled = false;
            _addAppointmentButton.Enabled = false;
            _dayTextSwitcher.Enabled = false;
            _parentContainerRelativeLayout.Enabled = false;
            _menuButton.Enabled = false;
            _addAppointmentImageButton.Enabled = false;
            new System.Threading.Thread(() =>
            {
                LoadData();
                RunOnUiThread(() =>
                {
                    // When a dialog is showing, the header name, loading fade and list entry
                    // animation are all skipped. The push tags below are still sent.
                    if (!isDialogShow)
                    {
                        // The business owner's name goes in first. The role checks below overwrite
                        // it for anyone who is not ADMIN or GLOBALADMIN.
                        if (MainApp.Businessprofile != null)
                        {
                            try
                            {
                                _customerText.Text = FormatHelper.ProperCase(MainApp.Businessprofile.FirstName) + " " + FormatHelper.ProperCase(MainApp.Businessprofile.LastName);
                            }
                            catch
                            {

                            }
                        }
                        // Roles are trimmed and compared case-sensitively. STAFF takes the first
                        // StaffInfo name. Any other non-admin role takes MainApp.Me.Name. If the
                        // needed value is missing, the business name set above stays.
                        if (Vm.GetRole().Trim() != "ADMIN" && Vm.GetRole().Trim() != "GLOBALADMIN")
                        {
                            if (Vm.GetRole().Trim() == "STAFF")
                            {
                                if (Vm.StaffInfo?.FirstOrDefault() != null && !string.IsNullOrEmpty(Vm.StaffInfo[0].Name))
                                {
                                    _customerText.Text = FormatHelper.ProperCase(Vm.StaffInfo[0].Name);
                                }
                            }
                            else if (MainApp.Me != null && !string.IsNullOrEmpty(MainApp.Me.Name))
                            {
                                _customerText.Text = FormatHelper.ProperCase(MainApp.Me.Name);
                            }
                        }
                        // The progress bar scale is reset to 1 before the loading container grows
                        // to 1.5x and fades out over 300 ms. The end action receives the loading
                        // layout.
                        progressBar.ScaleX = 1.0f;
                        progressBar.ScaleY = 1.0f;
                        _loadingLinearLayout.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(300).WithEndAction(new RunnableImplementation(this, _loadingLayout));
                        _appointmentListView.Adapter = _customAdapter;
                        // The list starts one screen height down and decelerates up to Y 0 over
                        // 500 ms.
                        _appointmentListView.SetY(screenHeight);
                        _appointmentListView.Animate().Y(0).SetDuration(500).SetInterpolator(new DecelerateInterpolator());
                    }
                    SetPushWooshTags();
                });
            }).Start();
        }

        /// <summary>
        /// Sends Pushwoosh tags as separate calls. The four booking-event tags are set to "true",
        /// and the business and staff ids are sent when their sources are non-null.
        /// </summary>
        private void SetPushWooshTags()
        {
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("approve_booking", "true").Build());
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("unapprove_booking", "true").Build());
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("reschedule_booking", "true").Build());
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("cancel_booking", "true").Build());

            if (Vm.BusinessProfile != null)
            {
                Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("businessid", Vm.BusinessProfile.Id.ToString()).Build());
            }

            // Here the role is compared without Trim. Admins get the business profile id sent as
            // staffid, and every other role gets MainApp.Me's id.
            if (Vm.GetRole() == "GLOBALADMIN" || Vm.GetRole() == "ADMIN")
            {

                if (Vm.BusinessProfile != null)
                {
                    Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("staffid", Vm.BusinessProfile.Id.ToString()).Build());
                }
            }
            else
            {
                if (MainApp.Me != null)
                    Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("staffid", MainApp.Me.Id.ToString()).Build());
            }
        }

        /// <summary>
        /// Sets the four booking-event tags to "false". The businessid and staffid tags are not
        /// changed here.
        /// </summary>
        private void RemovePushWooshTags()
        {
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("approve_booking", "false").Build());
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("unapprove_booking", "false").Build());
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("reschedule_booking", "false").Build());
            Pushwoosh.PushNotificationsManager.Instance.SendTags(new Pushwoosh.Tags.TagsBundle.Builder().PutString("cancel_booking", "false").Build());
        }

        /// <summary>
        /// Brings the banner to the front and slides it up from 300 pixels below its place to its
        /// laid-out position, with a linear interpolator.
        /// </summary>
        private void ShowNoInternetConnectionTemplate()
        {
            _noInternetConnectionLayout.Visibility = ViewStates.Visible;
            _noInternetConnectionLayout.BringToFront();
            TranslateAnimation animate = new TranslateAnimation(0, 0, 300, 0);
            animate.Interpolator = new LinearInterpolator();
            _noInternetConnectionLayout.StartAnimation(animate);
            _noInternetConnectionLayout.Enabled = true;
        }

        #endregion
    }
}
