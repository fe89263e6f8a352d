using System;
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using MaterialCalendarLibrary;

namespace PrideRio.Droid
{
    /// <summary>
    /// The view factories, calendar decorators, animation end actions and touch and scroll
    /// listeners of the home screen.
    /// </summary>
    public partial class HomeActivity : Activity
    {
        /// <summary>
        /// Turns the controls back on that stay disabled while a day is loading, once the loader
        /// has faded out, and puts the loader back to its start state for the next load.
        /// </summary>
        private void EnableViewsAfterLoading(RelativeLayout loadingLayout)
        {
            loadingLayout.Visibility = ViewStates.Gone;
            _loadingLinearLayout.ScaleX = 1f;
            _loadingLinearLayout.ScaleY = 1f;
            _loadingLinearLayout.Alpha = 1f;
            _monthTextSwitcher.Enabled = true;
            _dayTextSwitcher.Enabled = true;
            _dateBackButton.Enabled = true;
            _addAppointmentButton.Enabled = true;
            _addAppointmentImageButton.Enabled = true;
            _menuButton.Enabled = true;
            _parentContainerRelativeLayout.Enabled = true;
        }

        /// <summary>
        /// Completes a swipe to the next or previous day: the day and month texts follow the new
        /// day; a day inside the loaded window is shown from the feed at once, any other day is
        /// fetched by RefreshData (whose loader end action turns the controls back on).
        /// </summary>
        private void FinishSwipeDateChange()
        {
            _dayTextSwitcher.SetText(dayNameFormat.Format(_selectedDate).ToUpper());
            lastMonthName = new Java.Text.SimpleDateFormat("MMMM").Format(_selectedDate);
            _monthTextSwitcher.SetText(lastMonthName.ToUpper() + " " + new Java.Text.SimpleDateFormat("dd").Format(_selectedDate));
            _dateBackButton.Visibility = DATE_FORMAT.Format(_selectedDate) == DATE_FORMAT.Format(new Java.Util.Date()) ? ViewStates.Gone : ViewStates.Visible;
            if (isInWeekDate)
            {
                listHeaderView.Visibility = _appointmentList.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                SetAdapter();
                EnableViewsAfterLoading(_loadingLayout);
                _appointmentListView.Enabled = true;
                _appointmentListView.Visibility = ViewStates.Visible;
            }
            else
            {
                RefreshData(_selectedDate);
            }
        }

        /// <summary>
        /// Makes the day-name text of _dayTextSwitcher.
        /// </summary>
        private class Factory : Java.Lang.Object, ViewSwitcher.IViewFactory
        {
            public View MakeView()
            {
                var textView = new TextView(Application.Context);
                textView.SetTextColor(Color.White);
                textView.TextSize = 14;
                textView.Gravity = GravityFlags.Center;
                return textView;
            }
        }

        /// <summary>
        /// Makes the month and day text of _monthTextSwitcher.
        /// </summary>
        private class MonthFactory : Java.Lang.Object, ViewSwitcher.IViewFactory
        {
            public View MakeView()
            {
                var textView = new TextView(Application.Context);
                textView.SetTextColor(Color.White);
                textView.TextSize = 22;
                textView.Gravity = GravityFlags.Center;
                return textView;
            }
        }

        /// <summary>
        /// Marks today in red. Java Calendar months are 0-based, which matches CalendarDay.Month.
        /// </summary>
        private class CalendarDayDecorator : Java.Lang.Object, IDayViewDecorator
        {
            public bool ShouldDecorate(CalendarDay p0)
            {
                var cal = Java.Util.Calendar.Instance;
                var day = cal.Get(Java.Util.CalendarField.Date);
                var month = cal.Get(Java.Util.CalendarField.Month);
                var year = cal.Get(Java.Util.CalendarField.Year);
                return (p0.Day == day) && (p0.Month == month) && (p0.Year == year);
            }

            public void Decorate(DayViewFacade p0)
            {
                p0.AddSpan(new ForegroundColorSpan(Color.Red));
            }
        }

        /// <summary>
        /// Puts a dot under the days that have bookings.
        /// </summary>
        private class CalendarDotDecorator : Java.Lang.Object, IDayViewDecorator
        {
            HomeActivity activity;
            List<System.DateTime> appointmentDayList;
            public CalendarDotDecorator(List<System.DateTime> appointmentDayList, HomeActivity activity)
            {
                // A copy: the screen clears and refills its own list on each load.
                this.appointmentDayList = appointmentDayList == null ? null : new List<System.DateTime>(appointmentDayList);
                this.activity = activity;
            }

            public bool ShouldDecorate(CalendarDay p0)
            {
                var dateStr = activity.DATE_FORMAT.Format(p0.Date);
                var date = System.DateTime.ParseExact(dateStr, "d", System.Globalization.CultureInfo.InvariantCulture);
                return appointmentDayList != null && appointmentDayList.Contains(date);
            }

            public void Decorate(DayViewFacade p0)
            {
                p0.AddSpan(new Com.Dorberel.Materialcalendarview.Spans.DotSpan(4, (int)Color.ParseColor("#17a2c4")));
            }
        }

        /// <summary>
        /// Shows the days of the loaded booking window (startDate to endDate) in white, so the
        /// days whose bookings are on the device stand out.
        /// </summary>
        private class RangeDecorator : Java.Lang.Object, IDayViewDecorator
        {
            System.DateTime start, end;
            public RangeDecorator(System.DateTime start, System.DateTime end)
            {
                this.start = start.Date;
                this.end = end.Date;
            }

            public bool ShouldDecorate(CalendarDay p0)
            {
                var date = new System.DateTime(p0.Year, p0.Month + 1, p0.Day);
                return date >= start && date <= end;
            }

            public void Decorate(DayViewFacade p0)
            {
                p0.AddSpan(new ForegroundColorSpan(Color.White));
            }
        }

        /// <summary>
        /// End action of the loader fade after the first load.
        /// </summary>
        private class RunnableImplementation : Java.Lang.Object, Java.Lang.IRunnable
        {
            HomeActivity _activity;
            RelativeLayout _loadingLayout;
            public RunnableImplementation(HomeActivity activity, RelativeLayout loadingLayout)
            {
                _activity = activity;
                _loadingLayout = loadingLayout;
            }

            public void Run()
            {
                _activity.EnableViewsAfterLoading(_loadingLayout);
            }
        }

        /// <summary>
        /// End action of the loader fade after the day was changed; the list and the calendar text
        /// were disabled for that reload as well.
        /// </summary>
        private class RunnableImplementationOnDateChange : Java.Lang.Object, Java.Lang.IRunnable
        {
            HomeActivity _activity;
            RelativeLayout _loadingLayout;
            public RunnableImplementationOnDateChange(HomeActivity activity, RelativeLayout loadingLayout)
            {
                _activity = activity;
                _loadingLayout = loadingLayout;
            }

            public void Run()
            {
                _activity.EnableViewsAfterLoading(_loadingLayout);
                _activity._appointmentListView.Enabled = true;
                _activity._calendarText.Enabled = true;
            }
        }

        /// <summary>
        /// Hides the floating add-appointment and block-time options once they have slid back
        /// under the add button.
        /// </summary>
        private class HideViewAfterAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            HomeActivity _activity;
            public HideViewAfterAnimation(HomeActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {
                _activity.bottomAddAppointmentText.Visibility = ViewStates.Gone;
                _activity.blockDateTimeText.Visibility = ViewStates.Gone;
                _activity.bottomAddAppointmentRelativeLayout.Visibility = ViewStates.Gone;
                _activity.blockDateTimeRelativeLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Shows the label of the add-appointment option once it has slid up.
        /// </summary>
        private class StartAnimationOfView : Java.Lang.Object, Java.Lang.IRunnable
        {
            HomeActivity _activity;
            public StartAnimationOfView(HomeActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {
                _activity.bottomAddAppointmentText.Visibility = ViewStates.Visible;
                _activity.bottomAddAppointmentText.Animate().Alpha(1).SetDuration(200);
            }
        }

        /// <summary>
        /// Shows the label of the block-time option once it has slid up.
        /// </summary>
        private class StartAnimationOfViewBlock : Java.Lang.Object, Java.Lang.IRunnable
        {
            HomeActivity _activity;
            public StartAnimationOfViewBlock(HomeActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {
                _activity.blockDateTimeText.Visibility = ViewStates.Visible;
                _activity.blockDateTimeText.Animate().Alpha(1).SetDuration(200);
            }
        }

        /// <summary>
        /// Once the calendar has dropped in, it is brought in front so it takes the taps.
        /// </summary>
        private class ImplementRunnableForEndAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            RelativeLayout _container;
            public ImplementRunnableForEndAnimation(RelativeLayout container)
            {
                _container = container;
            }

            public void Run()
            {
                _container.BringToFront();
            }
        }

        /// <summary>
        /// Once the side menu has slid in, the hardware layers set for the slide are released.
        /// </summary>
        private class ImplementRunnableForHalfLayoutEndAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            HomeActivity _activity;
            public ImplementRunnableForHalfLayoutEndAnimation(HomeActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {
                _activity._halfLayout.SetLayerType(LayerType.None, null);
                _activity._halfLayoutImageView.SetLayerType(LayerType.None, null);
                _activity._listViewRelativeLayout.SetLayerType(LayerType.None, null);
                _activity._calendarText.SetLayerType(LayerType.None, null);
            }
        }

        /// <summary>
        /// Once the mask has faded out it is taken away, so it no longer catches taps.
        /// </summary>
        private class ImplementRunnableForLayoutEndAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            HomeActivity _activity;
            public ImplementRunnableForLayoutEndAnimation(HomeActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {
                _activity._maskView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// While the feed is scrolled the business logo fades out and the background dims; at the
        /// top both come back (a swipe to another day resets them too).
        /// </summary>
        private class ScrollListenerImplementation : Java.Lang.Object, AbsListView.IOnScrollListener
        {
            HomeActivity _activity;
            BouncableListViewClass _listView;
            public ScrollListenerImplementation(HomeActivity activity, BouncableListViewClass listView)
            {
                _activity = activity;
                _listView = listView;
            }

            public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                if (firstVisibleItem > 0)
                {
                    _activity._logoImage.Alpha = 0f;
                    _activity._imageView.Alpha = 0.3f;
                }
                else
                {
                    _activity._logoImage.Alpha = 1f;
                    _activity._imageView.Alpha = 0.5f;
                }
            }

            public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
            {
            }
        }

        /// <summary>
        /// Swipes on the feed (isList) or on the empty-day buttons: left and right move to the next
        /// and previous day, down opens the calendar when the list is at its top, up closes it.
        /// </summary>
        private class OnTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            // Shortest finger movement, in pixels, that counts as a swipe.
            private const int SWIPE_THRESHOLD = 100;

            HomeActivity _activity;
            BouncableListViewClass _listView;
            bool _isList;
            float _downX, _downY;

            public OnTouchListener(HomeActivity activity, BouncableListViewClass listView, bool isList)
            {
                _activity = activity;
                _listView = listView;
                _isList = isList;
            }

            public bool OnTouch(View v, MotionEvent e)
            {
                if (e.Action == MotionEventActions.Down)
                {
                    _downX = e.GetX();
                    _downY = e.GetY();
                    return false;
                }
                if (e.Action != MotionEventActions.Up)
                {
                    return false;
                }
                // No swipe while a day is loading or the side menu or floating options are open.
                if (!_activity._dayTextSwitcher.Enabled || _activity.IsHamburgerMenuBarAnimated || _activity.IsFloatingAnimation)
                {
                    return false;
                }

                float diffX = e.GetX() - _downX;
                float diffY = e.GetY() - _downY;
                if (Math.Abs(diffX) > Math.Abs(diffY))
                {
                    if (Math.Abs(diffX) < SWIPE_THRESHOLD || _activity.IsCalendarShow)
                    {
                        return false;
                    }
                    if (diffX > 0)
                    {
                        _activity.CalendarDateChangedLeftAnimation(null);
                        _activity.OnSwipeRight();
                    }
                    else
                    {
                        _activity.CalendarDateChangedRightAnimation(null);
                        _activity.OnSwipeLeft();
                    }
                    _activity.FinishSwipeDateChange();
                    return true;
                }
                if (Math.Abs(diffY) < SWIPE_THRESHOLD)
                {
                    return false;
                }
                if (diffY > 0)
                {
                    // The list only opens the calendar when it is pulled down at its first row.
                    bool isAtTop = !_isList || _listView.FirstVisiblePosition == 0;
                    if (isAtTop && !_activity.IsCalendarShow)
                    {
                        _activity.OnSwipeDown(_activity.selectedDateTime);
                        return true;
                    }
                }
                else if (_activity.IsCalendarShow)
                {
                    _activity.OnSwipeUp();
                    return true;
                }
                return false;
            }
        }
    }
}
