// Stand-in for the dialogs of Mono.Android (Android.App Dialog, AlertDialog, ProgressDialog, DatePickerDialog, TimePickerDialog): shown on top of the activity by the device; pickers are answered by its date and time commands.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        readonly FrameLayout content;
        IDialogInterfaceOnKeyListener keyListener;
        bool created;

        public Dialog(Context context) : this(context, 0) { }
        /// <summary>
        /// The theme id is ignored in this stub; on Android it sets the dialog's theme.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Context = context;
            content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            Window.DecorView = content;
        }

        public Context Context { get; }
        public Window Window { get; } = new Window();
        public LayoutInflater LayoutInflater => new LayoutInflater(Context);
        public bool IsShowing { get; private set; }
        internal bool Cancelable { get; private set; } = true;
        internal string Title { get; private set; }
        internal virtual string ScreenText => null;

        public event EventHandler CancelEvent;

        public virtual void SetTitle(string title) => Title = title;
        public void SetTitle(int titleId) => Title = Context.GetString(titleId);
        public void SetContentView(int layoutResID) { content.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, content, true); }
        public void SetContentView(View view) { content.RemoveAllViews(); content.AddView(view); }
        public T FindViewById<T>(int id) where T : View => content.FindViewById(id) as T;
        public View FindViewById(int id) => content.FindViewById(id);
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// This stub does nothing here; on Android the flag decides whether a touch outside the
        /// dialog's window cancels it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetOnKeyListener(IDialogInterfaceOnKeyListener listener) => keyListener = listener;
        /// <summary>
        /// The feature is ignored and true is always returned in this stub; on Android the feature
        /// is requested and the result tells whether it is supported.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void Show()
        {
            if (!created) { created = true; OnCreate(null); }
            if (IsShowing) return;
            IsShowing = true;
            Device.Current.ShowDialog(this);
        }

        public virtual void Hide() { IsShowing = false; Device.Current.HideDialog(this); }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            Hide();
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        // The back key: the key listener first (down, then up); a cancelable dialog is then cancelled.
        internal void BackPressed()
        {
            bool down = keyListener?.OnKey(this, Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back)) ?? false;
            bool up = keyListener?.OnKey(this, Keycode.Back, new KeyEvent(KeyEventActions.Up, Keycode.Back)) ?? false;
            if (!down && !up && Cancelable) Cancel();
        }
    }

    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : this(context, 0) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context, theme) { }
    }

    public class DatePickerDialog : AlertDialog
    {
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth) { View = view; Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }

        readonly EventHandler<DateSetEventArgs> callBack;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : this(context, 0, callBack, year, monthOfYear, dayOfMonth) { }
        public DatePickerDialog(Context context, int theme, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context, theme)
        {
            this.callBack = callBack;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
        }

        public DatePicker DatePicker { get; }
        internal override string ScreenText => "date " + DatePicker.DateTime.ToString("yyyy M d");

        // The device's date command: set and confirmed, within the picker's minimum and maximum.
        internal void Answer(DateTime date)
        {
            long ms = new DateTimeOffset(date).ToUnixTimeMilliseconds();
            if ((DatePicker.MinDate != 0 && ms < DatePicker.MinDate - 86400000L) || (DatePicker.MaxDate != 0 && ms > DatePicker.MaxDate))
                throw new DeviceException("the date picker does not offer " + date.ToString("yyyy-MM-dd"));
            DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
            var args = new DateSetEventArgs(DatePicker, date.Year, date.Month - 1, date.Day);
            callBack?.Invoke(this, args);
            Dismiss();
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(TimePicker view, int hourOfDay, int minute) { View = view; HourOfDay = hourOfDay; Minute = minute; }
            public TimePicker View { get; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }

        readonly EventHandler<TimeSetEventArgs> callBack;
        int hour, minute;

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : this(context, 0, callBack, hourOfDay, minute, is24HourView) { }
        /// <summary>
        /// is24HourView is ignored in this stub; on Android it chooses between a 24-hour and an
        /// AM/PM picker.
        /// </summary>
        public TimePickerDialog(Context context, int themeResId, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context, themeResId)
        {
            this.callBack = callBack; hour = hourOfDay; this.minute = minute;
        }

        internal override string ScreenText => "time " + hour + " " + minute;

        internal void Answer(int hourOfDay, int minuteOfHour)
        {
            if (hourOfDay < 0 || hourOfDay > 23 || minuteOfHour < 0 || minuteOfHour > 59) throw new DeviceException("no such time: " + hourOfDay + " " + minuteOfHour);
            hour = hourOfDay; minute = minuteOfHour;
            // The view passed to the callback is null in this stub; on Android the callback
            // receives the dialog's TimePicker.
            var args = new TimeSetEventArgs(null, hour, minute);
            callBack?.Invoke(this, args);
            Dismiss();
        }
    }
}
