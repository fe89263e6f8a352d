/*
 * Handles the date side of the add-appointment screen. One picker sets the appointment date and
 * another sets the end date of a repeat. Picking the appointment date resets the time, the
 * recurring choices and any discount. Picking an end date rebuilds the view model's Startdate list
 * and recurringOptionList together, one entry per date, for the active repeat layout, then reloads
 * available times. Back presses close an open in-screen panel before leaving. Small Java-bridging
 * helpers serve as animation end actions, dialog key listeners, a numeric input filter and a
 * keyboard-detection layout listener, and a separate handler ends the process on any uncaught Java
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Square.Picasso;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using IRunnable = Java.Lang.IRunnable;
using Object = Java.Lang.Object;
using Thread = System.Threading.Thread;

namespace PrideRio.Droid
{
    public partial class AddAppointmentActivity : Activity
    {
        private List<string> WeekList = new List<string>();

        //This method will be call to display the Date 
        protected Dialog onCreateDialog(int id)
        {
            // An id of 1 builds the appointment-date picker wired to OnDateSet; any other id
            // builds the recurring end-date picker wired to OnDateSetForRecurring. Both open on
            // Vm.SelectedDate, with the month lowered by one because Android's picker counts
            // months from zero.
            if (id == 1)
            {
                //To create custom date picker
                DatePickerDialog datepickerdialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet, Vm.SelectedDate.Year, Vm.SelectedDate.Month - 1, Vm.SelectedDate.Day);
                // A transparent window background leaves only the Holo light picker visible,
                // without the default dialog frame colour.
                datepickerdialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

                // A non-cancelable dialog cannot be dismissed by touching outside it or by the
                // back key, so it closes only through its own buttons.
                datepickerdialog.SetCancelable(false);
                datepickerdialog.SetTitle("");
                return datepickerdialog;
            }
            //To create custom date picker
            DatePickerDialog datepickerdialog_1 = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSetForRecurring, Vm.SelectedDate.Year, Vm.SelectedDate.Month - 1, Vm.SelectedDate.Day);
            datepickerdialog_1.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            datepickerdialog_1.SetCancelable(false);
            datepickerdialog_1.SetTitle("");
            // MinDate takes milliseconds since the Unix epoch, so the gap between the appointment
            // date and 1970-01-01 is converted to milliseconds; this stops the calendar from
            // offering end dates before the appointment.
            datepickerdialog_1.DatePicker.MinDate = (long)(Vm.SelectedDate - new DateTime(1970,1,1)).TotalMilliseconds;
            return datepickerdialog_1;
        }

        //This method will be call to display the Date to the user
        public void UpdateSelectedDate()
        {
            // Shows the date in "dd MMM yyyy" form, for example a day number, a three-letter month
            // and a four-digit year, and switches the text to white.
            _selectDateText.Text = _currentDate.ToString("dd MMM yyyy");
            _selectDateText.SetTextColor(Android.Graphics.Color.White);
        }

        //This method will be call when you change the datepicker for a recurring appointment
        void OnDateSetForRecurring(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // An end date before the appointment only empties the option list; Startdate is left
            // as it was, and available times are still reloaded further down.
            if (e.Date < Vm.SelectedDate)
            {
                Vm.recurringOptionList.Clear();
            }
            // Choosing the appointment date itself as the end collapses the schedule to a single
            // occurrence: the chosen day joined with the chosen time slot.
            if (e.Date == Vm.SelectedDate)
            {
                Vm.recurringSubmitModel.Startdate = new List<DateTime>();
                // Each occurrence is built by formatting the day as a short date, appending the
                // selected time text and parsing the result, so both strings must follow the
                // current culture's formats.
                Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(e.Date.ToString("d") + " " + Vm.SelectedAvailableTime));

                Vm.recurringOptionList.Clear();

                Vm.recurringOptionList.Add(
                    new RecurringModel
                    {
                        Service = Vm.SelectedService,
                        Staff = Vm.SelectedStaff,
                        Date = DateTime.Parse(e.Date.ToString("d") + " " + Vm.SelectedAvailableTime),
                        IsAvailable = true,
                        IsAvailablebutBlock = true
                    });
            }
            if (e.Date > Vm.SelectedDate)
            {
                // For a later end date the schedule is rebuilt according to LayoutId: 9 is the
                // custom repeat, 6 keeps matching weekdays, and any other value repeats daily.
                SelectedRecurringDate = e.Date;
                if (LayoutId == 9)
                {
                    // Until is set to 23:59:00 on the end day, so occurrences falling on the last
                    // day still fall inside the rule.
                    Vm.recurringSubmitModel.RecurringRule.Until = DateTime.Parse(SelectedRecurringDate.ToString("d") + "  23:59:00");
                    // With an empty interval box nothing is rebuilt, and the previous Startdate
                    // and option lists stay in place.
                    if (!string.IsNullOrEmpty(CustomRepeatText.Text))
                    {
                        Vm.recurringSubmitModel.Startdate = new List<DateTime>();
                        Vm.recurringOptionList.Clear();
                        // CustomRepeatDay holds the unit as the literal text "day", "week" or
                        // "month"; any other text adds no dates after the lists are cleared.
                        if (CustomRepeatDay.Text == "day")
                        {
                            // Only an interval of 1 or more steps the loop forward; zero would
                            // repeat the same day forever and a negative value would move
                            // backwards, so those fall through to a single occurrence on the
                            // appointment date.
                            if (Convert.ToInt32(CustomRepeatText.Text) >= 1)
                            {
                                // Steps from the appointment date by the interval in days up to
                                // and including the end date; with an interval of 2 from day 1 to
                                // day 7 it yields days 1, 3, 5 and 7.
                                for (var j = Vm.SelectedDate; j <= e.Date; j = j.AddDays(Convert.ToInt32(CustomRepeatText.Text)))
                                {
                                    Vm.recurringOptionList.Add(
                                        new RecurringModel
                                        {
                                            Service = Vm.SelectedService,
                                            Staff = Vm.SelectedStaff,
                                            Date = DateTime.Parse(j.ToString("d") + " " + Vm.SelectedAvailableTime),
                                            IsAvailable = true,
                                            IsAvailablebutBlock = true
                                        });
                                    // Startdate receives the same date-and-time as the option
                                    // entry just added, keeping the two lists in step entry for
                                    // entry.
                                    Vm.recurringSubmitModel.Startdate.Add(
                                        DateTime.Parse(j.ToString("d") + " " + Vm.SelectedAvailableTime));
                                }
                            }
                            else
                            {
                                Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
                                Vm.recurringOptionList.Add(
                                    new RecurringModel
                                    {
                                        Service = Vm.SelectedService,
                                        Staff = Vm.SelectedStaff,
                                        Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime),
                                        IsAvailable = true,
                                        IsAvailablebutBlock = true
                                    });
                            }
                        }

                        if (CustomRepeatDay.Text == "week")
                        {
                            // Weekly repetition is built entirely by FilterWeekListData, after the
                            // lists have been cleared above.
                            FilterWeekListData();
                        }

                        if (CustomRepeatDay.Text == "month")
                        {
                            if (Convert.ToInt32(CustomRepeatText.Text) >= 1)
                            {
                                // AddMonths is applied to the previous result, not to the start,
                                // so a start on the 31st moves to the last day of a shorter month
                                // and every later step keeps that smaller day number.
                                for (var j = Vm.SelectedDate; j <= e.Date; j = j.AddMonths(Convert.ToInt32(CustomRepeatText.Text)))
                                {
                                    Vm.recurringOptionList.Add(
                                        new RecurringModel
                                        {
                                            Service = Vm.SelectedService,
                                            Staff = Vm.SelectedStaff,
                                            Date = DateTime.Parse(j.ToString("d") + " " + Vm.SelectedAvailableTime),
                                            IsAvailable = true,
                                            IsAvailablebutBlock = true
                                        });
                                    Vm.recurringSubmitModel.Startdate.Add(
                                        DateTime.Parse(j.ToString("d") + " " + Vm.SelectedAvailableTime));
                                }
                            }
                            else
                            {
                                Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
                                Vm.recurringOptionList.Add(
                                    new RecurringModel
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
                }
                else
                {
                    // Layout 6 keeps only days that fall on the same weekday as the appointment.
                    // Any other layout adds every day from the start through the end date.
                    // Startdate is reset here along with the option list.
                    Vm.recurringSubmitModel.Startdate = new List<DateTime>();
                    Vm.recurringOptionList.Clear();
                    // Walks every calendar day from the appointment date through the end date,
                    // inclusive.
                    for (var i = Vm.SelectedDate; i <= e.Date; i = i.AddDays(1))
                    {
                        if (LayoutId == 6)
                        {
                            // With layout 6, a Monday appointment and an end date sixteen days
                            // later, only that Monday and the next two Mondays are kept.
                            if (i.DayOfWeek == Vm.SelectedDate.DayOfWeek)
                            {
                                Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(i.ToString("d") + " " + Vm.SelectedAvailableTime));
                                Vm.recurringOptionList.Add(
                                    new RecurringModel
                                    {
                                        Service = Vm.SelectedService,
                                        Staff = Vm.SelectedStaff,
                                        Date = DateTime.Parse(i.ToString("d") + " " + Vm.SelectedAvailableTime),
                                        IsAvailable = true,
                                        IsAvailablebutBlock = true
                                    });

                            }
                        }
                        else
                        {
                            Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(i.ToString("d") + " " + Vm.SelectedAvailableTime));
                            Vm.recurringOptionList.Add(
                                new RecurringModel
                                {
                                    Service = Vm.SelectedService,
                                    Staff = Vm.SelectedStaff,
                                    Date = DateTime.Parse(i.ToString("d") + " " + Vm.SelectedAvailableTime),
                                    IsAvailable = true,
                                    IsAvailablebutBlock = true
                                });
                        }
                    }
                }
            }

            // Runs after every branch, including an earlier end date or an empty custom interval,
            // so the times are requested for whatever the lists now hold.
            GetAvailableTimesForRecurring();

            // Each recurring layout shows the chosen end date as "dd MMM yy" on its own button,
            // and SelectedRecurringDate is set in every one of these cases, even when the date is
            // not later than the appointment.
            if (LayoutId == 3)
            {
                SelectedRecurringDate = e.Date;
                ThirdDayDateButton.Text = e.Date.ToString("dd MMM yy");
            }

            if (LayoutId == 6)
            {
                SelectedRecurringDate = e.Date;
                ThirdWeekdayDateButton.Text = e.Date.ToString("dd MMM yy");
            }

            if (LayoutId == 9)
            {
                SelectedRecurringDate = e.Date;
                CustomRepeatDate.Text = e.Date.ToString("dd MMM yy");
            }
        }

        //This method will be call when you change the datepicker
        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The new date is copied into three places: the local _currentDate, the view model and
            // the activity's SelectedDate property.
            _currentDate = e.Date;
            Vm.SelectedDate = e.Date;
            SelectedDate = e.Date;
            // The earlier time list and time choice belonged to the previous day, so both are
            // cleared along with the time text, and the next button's state is refreshed
            // afterwards.
            Vm.AvailableTimeList = null;
            Vm.SelectedAvailableTime = null;
            _selectTimeText.Text = "";

            ShowNextButton();
            // The label is only written when its text actually changes.
            if (_selectDateText.Text != _currentDate.ToString("dd MMM yyyy"))
            {
                _selectDateText.Text = _currentDate.ToString("dd MMM yyyy");
            }

            //Reset Recurring option on change of appointment
            RecurringButton.Text = "Recurring";
            // A changed appointment date makes any recurring plan built on the old date invalid,
            // so the button label, the stored end date and time, and the adapter's list are all
            // reset.
            IsClearRecurringOption = true;
            SelectedRecurringDate = DateTime.MinValue;
            SelectedRecurringTime = null;

            // The adapter may not exist yet if the recurring panel was never opened, hence the
            // null checks before clearing.
            if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null)
            {
                customAdapterForRecurringAppointment.RecurringList.Clear();
                customAdapterForRecurringAppointment.NotifyDataSetChanged();
            }
            //Reset Discount Option on change of appointment

            ScissorIcon.Visibility = ViewStates.Visible;
            // The discount entry row is shown again and both discount amounts are zeroed before
            // UpdateTaxList runs, so the tax list is refreshed without the old discount.
            EnterDiscountCodeLayout.Visibility = ViewStates.Visible;
            DiscountAppliedLayout.Visibility = ViewStates.Gone;

            DiscountOfferCodeText.Text = "";
            Vm.DiscountAmt = 0;
            Vm.DiscountValue = 0;
            UpdateTaxList();
        }

        //This method will be call on back press of device
        public override void OnBackPressed()
        {
            // Back closes the recurring panel first, then the discount panel, and leaves the
            // screen only when neither is open. Each panel slides down by screenWidth pixels and
            // is then hidden by EndAnimation.
            if (IsRecurringDialogOpen)
            {
                IsRecurringDialogOpen = false;
                RecurringDialogLayout.Animate().TranslationY(screenWidth).WithEndAction(new EndAnimation(RecurringDialogLayout));
                return;
            }

            if (IsDiscountDialogOpen)
            {
                IsDiscountDialogOpen = false;
                CustomDialogForDiscountLayout.Animate().TranslationY(screenWidth).WithEndAction(new EndAnimation(CustomDialogForDiscountLayout));
                return;
            }

            // When the screen was opened with this intent action, HomeActivity is started before
            // finishing, so back lands on the home screen instead of ending the task.
            if (Intent.Action == "com.mirevio.android.ADD_APPOINTMENT")
            {
                StartActivity(typeof(HomeActivity));
                Finish();
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// Runs at the end of a panel's slide-out animation and sets the layout to Gone so it no
        /// longer takes space or touches.
        /// </summary>
        private class EndAnimation : Object, IRunnable
        {
            private RelativeLayout layout;

            public EndAnimation(RelativeLayout layout)
            {
                this.layout = layout;
            }

            public void Run()
            {
                layout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// First step of a short horizontal shake: it animates the view toward an X offset of -10
        /// in 100 ms and then chains PointerEndAnimation2.
        /// </summary>
        private class PointerEndAnimation1 : Object, IRunnable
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
        /// Second step of the shake, which brings the view back to an X offset of 0 in 100 ms.
        /// </summary>
        private class PointerEndAnimation2 : Object, IRunnable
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

        /// <summary>
        /// Returns the view to an X offset of 0 using the animator's default duration.
        /// </summary>
        private class PointerEndAnimation3 : Object, IRunnable
        {
            private TextView layout;

            public PointerEndAnimation3(TextView layout)
            {
                this.layout = layout;
            }

            public void Run()
            {
                layout.Animate().TranslationXBy(-15).TranslationX(0);
            }
        }

        //Class to hide the layout after animation
        private class AnimationEndRunnable : Object, IRunnable
        {
            private readonly LinearLayout customerLayout;

            public AnimationEndRunnable(LinearLayout customerLayout)
            {
                this.customerLayout = customerLayout;
            }

            /// <summary>
            /// Invisible keeps the layout's space in the parent, unlike Gone, and disabling it
            /// stops it from reacting while hidden.
            /// </summary>
            void IRunnable.Run()
            {
                customerLayout.Visibility = ViewStates.Invisible;
                customerLayout.Enabled = false;
            }
        }
        //Class to start SetUI Method
        private class RunnableImplementation : Object, IRunnable
        {
            private AddAppointmentActivity activity;

            public RunnableImplementation(AddAppointmentActivity activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// Calls back into the activity's SetUI when the runnable is run.
            /// </summary>
            void IRunnable.Run()
            {
                activity.SetUI();
            }
        }

        public class KeyListenerImplementation : Object, IDialogInterfaceOnKeyListener
        {
            private readonly AddAppointmentActivity activity;
            public KeyListenerImplementation(AddAppointmentActivity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// Every key is consumed by returning true, so the dialog never handles keys itself;
            /// back finishes the whole activity, and any other key is swallowed.
            /// </summary>
            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }

        public class KeyListenerImplementationForDialog : Object, IDialogInterfaceOnKeyListener
        {
            private readonly LinearLayout layout;
            readonly AddAppointmentActivity activity;
            public KeyListenerImplementationForDialog(LinearLayout layout, AddAppointmentActivity activity)
            {
                this.layout = layout;
                this.activity = activity;
            }
            /// <summary>
            /// On back, the full-screen loader is hidden and the given layout is enabled again;
            /// returning false lets the dialog still handle the key in its default way.
            /// </summary>
            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    var loader = activity.FindViewById<RelativeLayout>(Resource.Id.LoaderRelatvieLayout);
                    loader.Visibility = ViewStates.Gone;
                    layout.Enabled = true;
                }
                return false;
            }
        }

        private class HideLoading : Object, IRunnable
        {
            private AddAppointmentActivity _activity;
            private RelativeLayout _loadingLayout;

            public HideLoading(RelativeLayout loadingLayout, AddAppointmentActivity activity)
            {
                _loadingLayout = loadingLayout;
                _activity = activity;
            }

            /// <summary>
            /// Hides the loading overlay and restores the add-button layout to full scale and full
            /// opacity.
            /// </summary>
            void IRunnable.Run()
            {
                _loadingLayout.Visibility = ViewStates.Gone;
                var buttonImage = _activity.FindViewById<LinearLayout>(Resource.Id.AddAppointmentAddButtonLayout);
                buttonImage.ScaleX = 1;
                buttonImage.ScaleY = 1;
                buttonImage.Alpha = 1;
            }
        }

        //Class to reload the screen with the values from the intent
        private class RunnableImplementationForReload : Object, IRunnable
        {
            readonly AddAppointmentActivity _activity;
            readonly Intent intent;

            public RunnableImplementationForReload(AddAppointmentActivity activity, Intent intent)
            {
                _activity = activity;
                this.intent = intent;
            }

            void IRunnable.Run()
            {
                // The "object1" extra is passed to GetIntentValue only when present and non-empty,
                // and IsCustomer defaults to false when the extra is missing.
                var objectString = intent.GetStringExtra("object1");
                _activity.IsCustomer = intent.GetBooleanExtra("IsCustomer", false);

                if (!string.IsNullOrEmpty(objectString))
                {
                    _activity.GetIntentValue(objectString);
                }

                var CustomerString = intent.GetStringExtra("customer");
                if (!string.IsNullOrEmpty(CustomerString))
                {
                    // The customer JSON is applied only if it deserializes to a non-null customer,
                    // in which case it becomes the selected customer and the customer views are
                    // refreshed.
                    var customer = JsonConvertionHelper.DeserializeObjectOfCustomer(CustomerString);
                    if (customer != null)
                    {
                        _activity.Vm.SelectedCustomer = customer;
                        _activity.SetCustomerData();
                    }
                }
            }
        }

        //This class is used to set the numeric limit for editext
        private class MaxinputFilter : Object, IInputFilter
        {
            private readonly int _min;
            private readonly int _max;

            public MaxinputFilter(int min, int max)
            {
                _min = min;
                _max = max;
            }

            /// <summary>
            /// Builds the text the field would hold by inserting the typed characters at dstart and
            /// parsing it. Returning null accepts the edit, and returning an empty string rejects
            /// it. With a range of 1 to 12 and "1" already typed, a "2" gives 12 and is accepted,
            /// while a "5" gives 15 and is rejected.
            /// </summary>
            public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
            {
                try
                {
                    var input = int.Parse(dest.ToString().Insert(dstart, source.ToString()));
                    if (IsInRange(_min, _max, input))
                        return null;
                }
                catch
                {
                    // Ignored
                }
                // Text that fails to parse, such as a lone minus sign, lands here through the
                // empty catch and is rejected the same way as an out-of-range number.
                return new Java.Lang.String(string.Empty);
            }

            /// <summary>
            /// The bounds may be passed in either order; (12, 1) accepts the same values as (1,
            /// 12), and both limits are inclusive.
            /// </summary>
            private bool IsInRange(int min, int max, int input)
            {
                if (max > min)
                    return input >= min && input <= max;
                return input >= max && input <= min;
            }
        }

        private class KeypadHeightListener : Object, ViewTreeObserver.IOnGlobalLayoutListener
        {
            private AddAppointmentActivity activity;

            public KeypadHeightListener(AddAppointmentActivity activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// The hidden height is the root view's height minus the visible window frame. With a
            /// 1920-pixel root and a 1000-pixel visible frame, 920 is more than a third (640), so
            /// the keyboard counts as visible.
            /// </summary>
            public void OnGlobalLayout()
            {
                var r = new Android.Graphics.Rect();
                activity.TopParentLayout.GetWindowVisibleDisplayFrame(r);

                int screenHeight = activity.TopParentLayout.RootView.Height;
                int height = screenHeight - (r.Bottom - r.Top);
                activity.IsKeypadVisible = height > screenHeight / 3;
                if (!activity.IsKeypadVisible)
                {
                    // keypadheight is updated only while the keyboard counts as hidden, so it
                    // holds the smaller, non-keyboard gap measured last.
                    activity.keypadheight = height;
                }
            }
        }

        private class DialogHideAnimation : Object, IRunnable
        {
            RelativeLayout _layout;

            public DialogHideAnimation(RelativeLayout layout)
            {
                _layout = layout;
            }
            /// <summary>
            /// After the dialog is hidden, the inner SubListParentLayout is returned to full
            /// opacity and zero vertical offset so the next showing starts from rest.
            /// </summary>
            void IRunnable.Run()
            {
                _layout.Visibility = ViewStates.Gone;
                var subLayout = (RelativeLayout)_layout.FindViewById(Resource.Id.SubListParentLayout);
                subLayout.Alpha = 1.0f;
                subLayout.TranslationY = 0;
            }
        }
    }
    internal class AppExceptionHandler : Object, Java.Lang.Thread.IUncaughtExceptionHandler
    {
        /// <summary>
        /// Any uncaught Java exception on a thread using this handler ends the process at once with
        /// exit code 0, without running any other crash handling.
        /// </summary>
        void Java.Lang.Thread.IUncaughtExceptionHandler.UncaughtException(Java.Lang.Thread thread, Java.Lang.Throwable ex)
        {
            System.Environment.Exit(0);
        }
    }
}
