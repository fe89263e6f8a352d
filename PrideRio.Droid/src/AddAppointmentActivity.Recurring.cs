/*
 * Runs the recurring-appointment and booking steps of the add-appointment screen. A repeat unit
 * picked from the day/week/month popup rebuilds Vm.recurringOptionList from the selected date, the
 * selected time text, the interval typed in CustomRepeatText and SelectedRecurringDate. Weekly
 * repeats go through FilterWeekListData and GetDates, which also fill
 * Vm.recurringSubmitModel.Startdate and its Byday rule. GetAvailableTimesForRecurring then asks
 * the view model about those slots and binds the list. Choosing a new time in the picker dialog or
 * reloading the layout throws the recurring list away and resets discount and tax state. Network
 * calls run on new threads, with _loadingLayout as the busy overlay and RunOnUiThread for every
 * view change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRio.Core.Helpers;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Views;
using PrideRio.Core.ViewModel;
using System.Threading;
using Android.Support.V4.App;
using PrideRio.Core.Data.Models;
using Android.Runtime;
using Plugin.Connectivity;
using PrideRio.Core;
using Android.Graphics;
using Android.Provider;
using Android.Graphics.Drawables;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Android.Text;
using Android.Text.Style;
using Android.Support.V4;
using Android.Net;

namespace PrideRio.Droid
{
    public partial class AddAppointmentActivity : Activity
    {
        /// <summary>
        /// Gives the two-digit day with an English ordinal suffix: day 1 gives "01st", day 22 gives
        /// "22nd" and day 3 gives "03rd", because the "dd" format pads to two digits.
        /// </summary>
        private string AddSuffix(DateTime date)
        {
            // The last digit picks st/nd/rd, but days 11, 12 and 13 are excluded, so day 11 ends
            // with "th" even though 11 % 10 is 1.
            string suffix = date.Day % 10 == 1 && date.Day != 11 ? "st" :
                            date.Day % 10 == 2 && date.Day != 12 ? "nd" :
                            date.Day % 10 == 3 && date.Day != 13 ? "rd" : "th";
            return date.ToString("dd") + suffix;
        }

        /// <summary>
        /// Does nothing when the trimmed code is empty. Otherwise it shows the overlay, verifies
        /// the code on a worker thread, and then hides the overlay and calls VerifyCouponCode on
        /// the UI thread.
        /// </summary>
        private void ApplyDiscountCode()
        {
            if (!string.IsNullOrEmpty(DiscountOfferCodeText.Text.Trim()))
            {
                _loadingLayout.Visibility = ViewStates.Visible;
                _loadingLayout.BringToFront();
                // The text box is read again inside the worker thread, so the value sent is
                // whatever the field holds when the thread runs.
                new Thread(new ThreadStart(delegate
                {
                    try
                    {
                        Vm.VerifyDeal(DiscountOfferCodeText.Text.Trim());
                    }
                    catch
                    {
                        // The catch only hides the overlay and does not return, so the UI block
                        // below still runs and VerifyCouponCode is called even after VerifyDeal
                        // throws.
                        RunOnUiThread(() => 
                        {
                            _loadingLayout.Visibility = ViewStates.Gone;
                        });
                    }
                    RunOnUiThread(() => 
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                        // Exceptions from VerifyCouponCode are swallowed here, so a failure there
                        // does not end the UI-thread callback with an unhandled exception.
                        try
                        {
                            VerifyCouponCode(); 
                        }
                        catch { }
                    });
                })).Start();
            }
        }

        /// <summary>
        /// Builds a modal popup under CustomRepeatDay with the items DAY, WEEK and MONTH. The
        /// clicked position (0, 1, 2) follows that list order. Each click sets the unit label,
        /// shows the matching option views, regenerates the recurring dates and reloads
        /// availability.
        /// </summary>
        private void LoadListPopup()
        {
            List<string> itemList = new List<string>();
            itemList.Add("DAY");
            itemList.Add("WEEK");
            itemList.Add("MONTH");
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.ListItemForPopupMenu, Resource.Id.ListPopupItemText, itemList);
            var listPopupWindow = new ListPopupWindow(this);
            listPopupWindow.SetAdapter(adapter);
            listPopupWindow.VerticalOffset = 4;
            listPopupWindow.AnchorView = CustomRepeatDay;
            listPopupWindow.Modal = true;
            // ListPopupWindow width is in pixels, so the popup keeps the same pixel width on every
            // screen density.
            listPopupWindow.Width = 250;
            listPopupWindow.ItemClick += (sender, e) =>
            {
                // The list is emptied before every pick, so switching units never mixes dates from
                // an earlier choice. The WEEK path empties it again inside FilterWeekListData.
                Vm.recurringOptionList.Clear();
                if (e.Position == 0)
                {
                    CustomRepeatDay.Text = "day";
                    CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;
                    // With an empty interval field, nothing is added and the list stays empty.
                    // GetAvailableTimesForRecurring is still called below.
                    if (!string.IsNullOrEmpty(CustomRepeatText.Text))
                    {
                        // The interval text is parsed with Convert.ToInt32. A list of several
                        // dates is built only when an end date has been picked and the interval is
                        // at least 1.
                        if (SelectedRecurringDate != DateTime.MinValue && Convert.ToInt32(CustomRepeatText.Text) >= 1)
                        {
                            // The loop includes the start date and also the end date when a step
                            // lands on it. For example, start on the 1st, interval 2 and end on
                            // the 7th give the 1st, 3rd, 5th and 7th. The interval is parsed again
                            // on every step.
                            for (DateTime date = Vm.SelectedDate; date <= SelectedRecurringDate; date = date.AddDays(Convert.ToInt32(CustomRepeatText.Text)))
                            {
                                // Each date's short-date text is joined to the stored time text,
                                // such as "09:30am", and parsed back with DateTime.Parse in the
                                // current culture. Every entry starts flagged IsAvailable and
                                // IsAvailablebutBlock before availability is checked.
                                Vm.recurringOptionList.Add(new RecurringModel()
                                {
                                    Service = Vm.SelectedService,
                                    Staff = Vm.SelectedStaff,
                                    Date = DateTime.Parse(date.ToString("d") + " " + Vm.SelectedAvailableTime),
                                    IsAvailable = true,
                                    IsAvailablebutBlock = true
                                });
                            }
                        }
                        else
                        {
                            // Without an end date or with an interval below 1, only the originally
                            // selected date and time is listed.
                            Vm.recurringOptionList.Add(new RecurringModel()
                            {
                                Service = Vm.SelectedService,
                                Staff = Vm.SelectedStaff,
                                Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime),
                                IsAvailable = true,
                                IsAvailablebutBlock = true
                            });
                        }
                    }
                }
                // Week shows the weekday picker and delegates list building to FilterWeekListData,
                // which uses the weekdays held in WeekList.
                if (e.Position == 1)
                {
                    CustomRepeatDay.Text = "week";
                    CustomWeekMonthRepeatLayout.Visibility = ViewStates.Visible;
                    CustomWeekLayout.Visibility = ViewStates.Visible;
                    CustomMonthLayout.Visibility = ViewStates.Gone;
                    RepeatOnLabel.Visibility = ViewStates.Visible;
                    FilterWeekListData();
                }
                // Month shows the month options, with the date-of-month text visible and the
                // weekday text set Invisible, so it still takes up its space in the layout.
                if (e.Position == 2)
                {
                    CustomRepeatDay.Text = "month";
                    CustomWeekMonthRepeatLayout.Visibility = ViewStates.Visible;
                    CustomWeekLayout.Visibility = ViewStates.Gone;
                    RepeatOnLabel.Visibility = ViewStates.Gone;
                    CustomMonthlyDateCheckText.Visibility = ViewStates.Visible;
                    CustomMonthlyWeekDayCheckText.Visibility = ViewStates.Invisible;
                    if (!string.IsNullOrEmpty(CustomRepeatText.Text))
                    {
                        if (SelectedRecurringDate != DateTime.MinValue && Convert.ToInt32(CustomRepeatText.Text) >= 1)
                        {
                            // AddMonths clamps to the last valid day, and later steps continue
                            // from the clamped day. Starting on the 31st of January with interval
                            // 1 gives the 31st, then the 28th or 29th of February, then the 28th
                            // or 29th of March. Starting on the 15th with interval 1 and ending on
                            // the 20th two months later gives three dates.
                            for (DateTime date = Vm.SelectedDate; date <= SelectedRecurringDate; date = date.AddMonths(Convert.ToInt32(CustomRepeatText.Text)))
                            {
                                Vm.recurringOptionList.Add(new RecurringModel()
                                {
                                    Service = Vm.SelectedService,
                                    Staff = Vm.SelectedStaff,
                                    Date = DateTime.Parse(date.ToString("d") + " " + Vm.SelectedAvailableTime),
                                    IsAvailable = true,
                                    IsAvailablebutBlock = true
                                });
                            }
                        }
                        else
                        {
                            Vm.recurringOptionList.Add(new RecurringModel()
                            {
                                Service = Vm.SelectedService,
                                Staff = Vm.SelectedStaff,
                                Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime),
                                IsAvailable = true,
                                IsAvailablebutBlock = true
                            });
                        }
                    }
                }
                // This runs for every choice, so the recurring list view is rebound even when the
                // list was left empty.
                GetAvailableTimesForRecurring();
                listPopupWindow.Dismiss();
            };
            listPopupWindow.Show();
        }

        /// <summary>
        /// Shows the overlay and calls the view model for Vm.SelectedDate on a worker thread. It
        /// then builds a new adapter over Vm.recurringOptionList on the UI thread and shows the
        /// list. As in ApplyDiscountCode, the binding block also runs after the call throws.
        /// </summary>
        public void GetAvailableTimesForRecurring()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(delegate
            {
                try
                {
                    Vm.GetAvailableTimesForRecurring(Vm.SelectedDate);
                }
                catch
                {
                    RunOnUiThread(() => 
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                    });
                }
                RunOnUiThread(() =>
                {
                    // A fresh adapter is created on every call and stored in
                    // customAdapterForRecurringAppointment. ReloadRecurringLayout and the time
                    // picker reach the current list through that field.
                    customAdapterForRecurringAppointment = new CustomAdapterForRecurringAppointment(this, 0, Vm.recurringOptionList);
                    RecurringListView.Adapter = customAdapterForRecurringAppointment;
                    RecurringListLayout.Visibility = ViewStates.Visible;
                    _loadingLayout.Visibility = ViewStates.Gone;
                });
            })).Start();
        }

        /// <summary>
        /// Disables the time and date buttons of the second and third day, weekday and month
        /// options so they cannot be tapped.
        /// </summary>
        private void DisableDateTimeButtonClick()
        {
            SecondDayTimeButton.Enabled = false;
            ThirdDayDateButton.Enabled = false;
            SecondWeekdayTimeButton.Enabled = false;
            ThirdWeekdayDateButton.Enabled = false;
            SecondMonthTimeButton.Enabled = false;
        }

        /// <summary>
        /// Returns the ordinal of the week of the month that holds the date, from "1st" to "5th",
        /// or "" for any higher count. It moves the date forward to the last day of its week, using
        /// the culture's first day of week, then counts whole 7-day spans since the 1st. With
        /// Sunday first and a month starting on Monday, the 10th (a Wednesday) moves to Saturday
        /// the 13th: 12 days / 7 truncates to 1, plus 1 gives "2nd".
        /// </summary>
        private string GetWeekOfMonth(DateTime date)
        {
            DateTime beginningOfMonth = new DateTime(date.Year, date.Month, 1);

            // The loop stops at once when the next day already starts a new week, so a date that
            // is the last day of its week does not move.
            while (date.Date.AddDays(1).DayOfWeek != System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
                date = date.AddDays(1);

            // The move can cross into the next month. The 31st of a month can become a date days
            // later, which is how counts of 5 or 6 arise.
            int week = (int)(Math.Truncate((double)date.Subtract(beginningOfMonth).TotalDays / 7f) + 1);
            if (week == 1)
                return "1st";
            else if (week == 2)
                return "2nd";
            else if (week == 3)
                return "3rd";
            else if (week == 4)
                return "4th";
            else if (week == 5)
                return "5th";
            else return "";
        }

        /// <summary>
        /// Puts the option layout chosen by LayoutId back in place. The ids are 1–3 for the day
        /// options, 4–6 for the weekday options, 7–8 for the month options and 9 for custom. Each
        /// case makes every layout before it visible again, hides its own close button and resets
        /// any label or button it changed. If the recurring list was showing, the list, discount,
        /// add-on and tax state are also reset.
        /// </summary>
        private void ReloadRecurringLayout()
        {
            if (SelectedLayout != null)
            {
                if (LayoutId == 1)
                    FirstDayCloseButton.Visibility = ViewStates.Gone;

                if (LayoutId == 2)
                {
                    // The leading space in the restored label text is part of the text the button
                    // shows.
                    SecondDayTimeButton.Text = " a different time";
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayCloseButton.Visibility = ViewStates.Gone;
                    SecondDayTimeButton.Enabled = false;
                }
                if (LayoutId == 3)
                {
                    ThirdDayDateButton.Text = " date";
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayLayout.Visibility = ViewStates.Visible;
                    ThirdDayCloseButton.Visibility = ViewStates.Gone;
                    ThirdDayDateButton.Enabled = false;
                }
                if (LayoutId == 4)
                {
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayLayout.Visibility = ViewStates.Visible;
                    ThirdDayLayout.Visibility = ViewStates.Visible;
                    FirstWeekDayCloseButton.Visibility = ViewStates.Gone;
                }
                if (LayoutId == 5)
                {
                    SecondWeekdayTimeButton.Text = " a different time";
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayLayout.Visibility = ViewStates.Visible;
                    ThirdDayLayout.Visibility = ViewStates.Visible;
                    FirstWeekDayLayout.Visibility = ViewStates.Visible;
                    SecondWeekDayCloseButton.Visibility = ViewStates.Gone;
                    SecondWeekdayTimeButton.Enabled = false;
                }
                if (LayoutId == 6)
                {
                    ThirdWeekdayDateButton.Text = " date";
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayLayout.Visibility = ViewStates.Visible;
                    ThirdDayLayout.Visibility = ViewStates.Visible;
                    FirstWeekDayLayout.Visibility = ViewStates.Visible;
                    SecondWeekDayLayout.Visibility = ViewStates.Visible;
                    ThirdWeekdayDateButton.Enabled = false;
                    ThirdWeekDayCloseButton.Visibility = ViewStates.Gone;
                }
                if (LayoutId == 7)
                {
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayLayout.Visibility = ViewStates.Visible;
                    ThirdDayLayout.Visibility = ViewStates.Visible;
                    FirstWeekDayLayout.Visibility = ViewStates.Visible;
                    SecondWeekDayLayout.Visibility = ViewStates.Visible;
                    ThirdWeekDayLayout.Visibility = ViewStates.Visible;
                    FirstMonthCloseButton.Visibility = ViewStates.Gone;
                }
                if (LayoutId == 8)
                {
                    SecondMonthTimeButton.Text = " a different time";
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayLayout.Visibility = ViewStates.Visible;
                    ThirdDayLayout.Visibility = ViewStates.Visible;
                    FirstWeekDayLayout.Visibility = ViewStates.Visible;
                    SecondWeekDayLayout.Visibility = ViewStates.Visible;
                    ThirdWeekDayLayout.Visibility = ViewStates.Visible;
                    FirstMonthLayout.Visibility = ViewStates.Visible;
                    SecondMonthTimeButton.Enabled = false;
                    SecondMonthCloseButton.Visibility = ViewStates.Gone;
                }
                if (LayoutId == 9)
                {
                    // Besides restoring the earlier layouts, the custom option hides its repeat
                    // settings, so they must be opened again to rebuild a custom rule.
                    CustomRepeatDate.Text = " date";
                    FirstDayLayout.Visibility = ViewStates.Visible;
                    SecondDayLayout.Visibility = ViewStates.Visible;
                    ThirdDayLayout.Visibility = ViewStates.Visible;
                    FirstWeekDayLayout.Visibility = ViewStates.Visible;
                    SecondWeekDayLayout.Visibility = ViewStates.Visible;
                    ThirdWeekDayLayout.Visibility = ViewStates.Visible;
                    FirstMonthLayout.Visibility = ViewStates.Visible;
                    SecondMonthLayout.Visibility = ViewStates.Visible;
                    CustomLayout.Visibility = ViewStates.Visible;
                    CustomText.Visibility = ViewStates.Visible;
                    CustomRepeatLayout.Visibility = ViewStates.Gone;
                    CustomLayoutCloseButton.Visibility = ViewStates.Gone;
                }

                // Animate().Y with zero duration moves the selected layout straight back to the
                // stored LayoutPosition, without a visible slide.
                SelectedLayout.Animate().Y(LayoutPosition).SetDuration(0);
            }
            // The reset below happens only when the recurring list is on screen, so reloading a
            // layout with no recurring list keeps any applied discount.
            if (RecurringListLayout.Visibility == ViewStates.Visible)
            {
                RecurringListLayout.Visibility = ViewStates.Gone;
                // After the clear, the adapter's RecurringList is pointed at the same, now empty,
                // view-model list.
                Vm.recurringOptionList.Clear();
                if (customAdapterForRecurringAppointment != null)
                {
                    if (customAdapterForRecurringAppointment.RecurringList != null)
                        customAdapterForRecurringAppointment.RecurringList = Vm.recurringOptionList;
                }
                ScissorIcon.Visibility = ViewStates.Visible;
                EnterDiscountCodeLayout.Visibility = ViewStates.Visible;
                DiscountAppliedLayout.Visibility = ViewStates.Gone;
                // Discount and add-on sums are zeroed before CalculateTax(null, false), so the tax
                // is recomputed without them. ReloadTaxList then refreshes the displayed totals.
                Vm.DiscountAmt = 0;
                Vm.DiscountValue = 0;
                Vm.AppointmentAddonSum = 0;
                ServiceAddOnAmountText.Visibility = ViewStates.Invisible;
                Vm.CalculateTax(null, false);
                DiscountOfferCodeText.Text = "";
                ReloadTaxList();
            }
        }


        /// <summary>
        /// Checks service, staff, customer, time and, when intake forms are enabled, the custom
        /// form, in that order. It stops at the first one missing and marks it in red or with a
        /// dialog. Only when all checks pass and the device is online is the appointment created,
        /// on a worker thread.
        /// </summary>
        private void InsertAppointment()
        {
            if (Vm.SelectedService == null)
            {
                _selectServiceText.SetHintTextColor(Color.Red);
            }
            else if (Vm.SelectedStaff == null)
            {
                _selectStaffText.SetHintTextColor(Color.Red);
            }
            else if (Vm.SelectedCustomer == null)
            {
                ShowAlertDialog("Please select customer");
            }
            else if (Vm.SelectedAvailableTime == null)
            {
                _selectTimeText.SetHintTextColor(Color.Red);
            }
            else if(MainApp.BusinessSetting.BookingOption.IsIntakeFormEnable && !IsCustomFromUpdated)
            {
                // When the business requires an intake form that has not been filled, the button
                // itself becomes the prompt, with red text and a changed label.
                AdditionInformationButton.SetTextColor(Color.Red);
                AdditionInformationButton.Text = "Additional Information (Fill custom form)";
            }
            else
            {
                // Connectivity is checked once, before the thread starts. When offline, the dialog
                // below is shown and nothing is sent.
                bool IsOnline = CrossConnectivity.Current.IsConnected;
                if (IsOnline)
                {
                    try
                    {
                        // This local variable hides the field of the same name. The overlay is
                        // looked up by resource id and captured by the thread's callbacks.
                        RelativeLayout _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);
                        _loadingLayout.Visibility = ViewStates.Visible;
                        new Thread(new ThreadStart(delegate
                        {
                            try
                            {
                                // CreateAppointment returns false for a failure it reports itself,
                                // which leads to the generic alert. Exceptions go to the catch
                                // below instead.
                                Boolean result = Vm.CreateAppointment();
                                if (result)
                                {
                                    RunOnUiThread(() =>
                                    {
                                        // The flag and Result.FirstUser with the booked day are set
                                        // before Finish so the calling screen reloads that day.
                                        MainApp.FromAddAppointment = true;
                                        _loadingLayout.Visibility = ViewStates.Gone;
                                        var bookedIntent = new Intent(this, typeof(HomeActivity));
                                        // The extra holds the booked date as long-date text
                                        // formatted in the current culture.
                                        bookedIntent.PutExtra("objectString", Vm.SelectedDate.ToLongDateString());
                                        SetResult(Result.FirstUser, bookedIntent);
                                        Finish();
                                    });
                                }
                                else
                                {
                                    RunOnUiThread(() =>
                                    {
                                        _loadingLayout.Visibility = ViewStates.Gone;
                                        ShowAlertDialog("Something went wrong \n Please try after sometime");
                                    });
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // The exception is turned into a message on the worker thread, and
                                // only the dialog is shown on the UI thread.
                                string exceptionMsg = ExceptionHandlerClass.CheckExceptionHandle(ex);
                                RunOnUiThread(() =>
                                {
                                    _loadingLayout.Visibility = ViewStates.Gone;
                                    ShowIntrenetConnectionDialog(exceptionMsg);
                                });
                            }
                        })).Start();
                    }
                    catch (System.Exception ex)
                    {
                        // This outer catch covers failures before the worker starts, such as
                        // finding the overlay or starting the thread, and runs on the UI thread,
                        // so the dialog is shown directly.
                        string exceptionMsg = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        ShowIntrenetConnectionDialog(exceptionMsg);
                    }
                }
                else
                {
                    ShowIntrenetConnectionDialog("Not able to connect to Mirevio\n Please check your network\n connection and try again.");
                }
            }
        }

        /// <summary>
        /// Rebuilds the weekly recurring dates, for display and for submission. With weekdays
        /// chosen in WeekList, GetDates is used. Otherwise it steps from the selected date in
        /// blocks of interval × 7 days. Both lists are emptied first so they stay in step.
        /// </summary>
        private void FilterWeekListData()
        {
            // The list and the submit model's start dates are cleared first.
            Vm.recurringOptionList.Clear();
            Vm.recurringSubmitModel.Startdate.Clear();
            // A non-empty WeekList means specific weekdays were picked, so the week-by-week scan
            // in GetDates is used instead of plain 7-day steps.
            if (WeekList != null && WeekList.Count > 0)
            {
                GetDates(Vm.SelectedDate, SelectedRecurringDate);
            }
            else
            {
                if (!string.IsNullOrEmpty(CustomRepeatText.Text))
                {
                    if (SelectedRecurringDate != DateTime.MinValue && Convert.ToInt32(CustomRepeatText.Text) >= 1)
                    {
                        // With the 4th as start, interval 2 and the 31st as end, this gives the
                        // 4th and the 18th, because the next step passes the end date.
                        for (DateTime date = Vm.SelectedDate; date <= SelectedRecurringDate; date = date.AddDays(Convert.ToInt32(CustomRepeatText.Text) * 7))
                        {
                            Vm.recurringOptionList.Add(new RecurringModel()
                            {
                                Service = Vm.SelectedService,
                                Staff = Vm.SelectedStaff,
                                Date = DateTime.Parse(date.ToString("d") + " " + Vm.SelectedAvailableTime),
                                IsAvailable = true,
                                IsAvailablebutBlock = true
                            });
                            // Each display entry gets a matching submit start date with the same
                            // parsed date and time, so the two lists have the same count.
                            Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(date.ToString("d") + " " + Vm.SelectedAvailableTime));
                        }
                    }
                    else
                    {
                        // Without an end date or a usable interval, only the selected date is
                        // stored, in both lists.
                        Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
                        Vm.recurringOptionList.Add(new RecurringModel()
                        {
                            Service = Vm.SelectedService,
                            Staff = Vm.SelectedStaff,
                            Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime),
                            IsAvailable = true,
                            IsAvailablebutBlock = true
                        });
                    }
                }

            }
            // Byday is assigned on every path, including when WeekList is null or empty.
            Vm.recurringSubmitModel.RecurringRule.Byday = WeekList;
        }

        /// <summary>
        /// Scans whole weeks that start on the Sunday on or before start_date, stepping interval
        /// weeks at a time. In each scanned week it adds the days whose upper-case name is in
        /// WeekList and that fall inside [start_date, end_date], to both the display list and the
        /// submit list. Example with interval 1 and WeekList {MONDAY, WEDNESDAY}, from Wednesday
        /// the 6th to Wednesday the 20th: the scan starts on Sunday the 3rd, skips Monday the 4th,
        /// and adds the 6th, 11th, 13th, 18th and 20th.
        /// </summary>
        private void GetDates(DateTime start_date, DateTime end_date)
        {
            // DayOfWeek counts Sunday as 0, so weeks are always aligned to Sunday whatever the
            // culture's first day of week.
            DateTime start_of_week = start_date.AddDays(-(int)(start_date.DayOfWeek));
            // When the interval text is empty, no end date is set or the interval is below 1,
            // nothing is added and the cleared lists stay empty.
            if (!string.IsNullOrEmpty(CustomRepeatText.Text) && SelectedRecurringDate != DateTime.MinValue)
            {
                if (Convert.ToInt32(CustomRepeatText.Text) >= 1)
                {
                    // With interval 2, every other Sunday-aligned week is scanned, counted from
                    // the week of the start date.
                    for (DateTime date = start_of_week; date <= end_date; date = date.AddDays(7 * Convert.ToInt32(CustomRepeatText.Text)))
                    {
                        DateTime date_range = date;
                        for (int i = 0; i <= 6; i++)
                        {
                            // WeekList is compared with upper-case enum names such as "MONDAY".
                            // DayOfWeek.ToString gives the English enum name whatever the device
                            // culture is. The start- and end-date checks keep matching days in the
                            // first and last scanned weeks within the chosen range.
                            if (WeekList.Contains(date_range.DayOfWeek.ToString().ToUpper()) && date_range >= start_date && date_range <= end_date)
                            {
                                Vm.recurringOptionList.Add(new RecurringModel()
                                {
                                    Service = Vm.SelectedService,
                                    Staff = Vm.SelectedStaff,
                                    Date = DateTime.Parse(date_range.ToString("d") + " " + Vm.SelectedAvailableTime),
                                    IsAvailable = true,
                                    IsAvailablebutBlock = true
                                });
                                Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(date_range.ToString("d") + " " + Vm.SelectedAvailableTime));
                            }
                            // Only the day cursor moves here. The outer week cursor is advanced
                            // separately, by whole weeks.
                            date_range = date_range.AddDays(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the available-time dialog, but only when both service and staff are chosen.
        /// Otherwise the missing fields are marked red. Times are fetched on the UI thread before
        /// the dialog is shown. The time field stays disabled while the dialog can be used and is
        /// enabled again on cancel, on select, or whenever the dialog is not shown.
        /// </summary>
        private void ShowTimePickerAndGetSelectedAvailableTime()
        {
            if (Vm.SelectedService != null && Vm.SelectedStaff != null)
            {
                View view = LayoutInflater.Inflate(Resource.Layout.AvailableTimeListDialog, null);
                Dialog dialog = new Dialog(this, Resource.Style.Theme_LightBaseDlgAlert)
                { };
                dialog.SetContentView(view);
                dialog.SetOnKeyListener(new KeyListenerImplementationForDialog(_selectedTimeLinearLayout, this));
                // Cancelling the dialog, for example with back or an outside tap, re-enables the
                // time field.
                dialog.CancelEvent += delegate
                {
                    _selectedTimeLinearLayout.Enabled = true;
                    _selectTimeText.Enabled = true;
                };
                try
                {
                    // The field is disabled before the fetch so it cannot be tapped again while
                    // the dialog is pending.
                    _selectedTimeLinearLayout.Enabled = false;
                    _selectTimeText.Enabled = false;
                    // The fetch runs on the UI thread, so the screen stays unresponsive until it
                    // returns. A failure shows the connection dialog, and the code then goes on
                    // with whatever list the view model holds.
                    Vm.GetAvailableTimes();
                }
                catch (System.Exception ex)
                {
                    string exceptionMsg = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    ShowIntrenetConnectionDialog(exceptionMsg);
                }
                // The width wraps the content and the height is set to the value of screenWidth.
                dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, screenWidth);
                var availableTimeListView = view.FindViewById<ListView>(Resource.Id.availableTimeListView);
                availableTimeListView.Selected = false;
                Button selectButton = view.FindViewById<Button>(Resource.Id.selectTimeButton);
                if (Vm.AvailableTimeList != null)
                {
                    if (Vm.AvailableTimeList.Count > 0)
                    {
                        // FindIndex gives the first slot that is still in the future and not
                        // blocked, or -1. The list is scrolled so the row just before it is at the
                        // top: a free slot at index 5 puts row 4 first.
                        int position = Vm.AvailableTimeList.FindIndex(a => a.StartTime > DateTime.Now && !a.IsBlocked);
                        customAdapterForTimeList = new CustomAdapterForTimeList(this, Resource.Layout.AvailableTimeListCell, Vm.AvailableTimeList, false);
                        availableTimeListView.Adapter = customAdapterForTimeList;
                        availableTimeListView.SetSelectionFromTop(position - 1, 0);
                        // The dialog is only shown while the device is online; offline the time
                        // field is enabled again.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            dialog.Show();
                        }
                        else
                        {
                            _selectedTimeLinearLayout.Enabled = true;
                            _selectTimeText.Enabled = true;
                        }
                    }
                    // An empty time list shows an alert and re-enables the field without opening
                    // the dialog.
                    if (Vm.AvailableTimeList.Count == 0)
                    {
                        ShowAlertDialog("Something Went Wrong...\n Try After Sometime");
                        _selectedTimeLinearLayout.Enabled = true;
                        _selectTimeText.Enabled = true;
                    }
                }
                else
                {
                    _selectedTimeLinearLayout.Enabled = true;
                    _selectTimeText.Enabled = true;
                }
                // position1 records the last tapped row for this dialog. It stays -1 until a row
                // is tapped.
                int position1 = -1;
                availableTimeListView.ItemClick += (sender, e) =>
                {
                    try
                    {
                        // ElementAtOrDefault gives null past the end of the list. The null access
                        // then throws, the empty catch swallows it, and position1 stays unchanged.
                        AvailableTime availableTime = Vm.AvailableTimeList.ElementAtOrDefault(e.Position);
                        _selectedItemStartTime = availableTime.StartTime;
                        position1 = e.Position;
                        customAdapterForTimeList.setSelectedIndex(e.Position);
                    }
                    catch
                    {
                    }
                };
                // Without a tapped row, the selected time is cleared and an alert is shown.
                // Otherwise the time text is stored, and ShowNextButton runs only when the text
                // actually changed. Either way the dialog closes and any recurring choice and
                // discount are reset, because they depended on the old time.
                selectButton.Click += (s, e) =>
                {
                    _selectedTimeLinearLayout.Enabled = true;
                    _selectTimeText.Enabled = true;
                    if (position1 == -1)
                    {
                        ShowAlertDialog("Select available time");
                        _selectTimeText.Text = "";
                        Vm.SelectedAvailableTime = null;
                    }
                    else
                    {
                        // Times are stored as lower-case 12-hour text, for example "09:30am" (24-hour
                        // when the culture has no AM/PM designator). The recurring and time-parsing
                        // code relies on this format.
                        Vm.SelectedAvailableTime = _selectedItemStartTime.ToString(DateTimeHelper.PickedTimeFormat("hh:mmtt")).ToLower();
                        if (_selectTimeText.Text != Vm.SelectedAvailableTime)
                        {
                            _selectTimeText.Text = Vm.SelectedAvailableTime;
                            ShowNextButton();
                        }
                    }
                    dialog.Dismiss();
                    // The recurring end date, time and list are cleared, and the adapter is
                    // notified, so a new time cannot keep dates built from the old one.
                    RecurringButton.Text = "Recurring";
                    IsClearRecurringOption = true;
                    SelectedRecurringDate = DateTime.MinValue;
                    SelectedRecurringTime = null;
                    if (customAdapterForRecurringAppointment != null)
                    {
                        if (customAdapterForRecurringAppointment.RecurringList != null)
                        {
                            customAdapterForRecurringAppointment.RecurringList.Clear();
                            customAdapterForRecurringAppointment.NotifyDataSetChanged();
                        }
                    }
                    // The discount UI is reset, both amounts are zeroed and the grand total is
                    // shown before UpdateTaxList recalculates the totals.
                    ScissorIcon.Visibility = ViewStates.Visible;
                    EnterDiscountCodeLayout.Visibility = ViewStates.Visible;
                    DiscountAppliedLayout.Visibility = ViewStates.Gone;
                    DiscountOfferCodeText.Text = "";
                    Vm.DiscountAmt = 0;
                    Vm.DiscountValue = 0;
                    GrandTotalLayout.Visibility = ViewStates.Visible;
                    UpdateTaxList();
                };
            }
            else
            {
                if (string.IsNullOrEmpty(_selectServiceText.Text))
                {
                    _selectServiceText.SetHintTextColor(Color.Red);
                }
                // A staff field reading "Any " followed by the alias counts as no staff chosen, so
                // it is marked red in both hint and text color.
                if (string.IsNullOrEmpty(_selectStaffText.Text) || _selectStaffText.Text == ("Any " + StaffAlias))
                {
                    _selectStaffText.SetHintTextColor(Color.Red);
                    _selectStaffText.SetTextColor(Color.Red);
                }
            }
        }
    }
}
