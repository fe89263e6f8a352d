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
        public event EventHandler DismissEvent;
        public event EventHandler ShowEvent;

        public virtual void SetTitle(string title) => Title = title;
        public void SetTitle(int titleId) => Title = Context.GetString(titleId);
        public void SetContentView(int layoutResID) { content.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, content, true); }
        public void SetContentView(View view) { content.RemoveAllViews(); content.AddView(view); }
        public T FindViewById<T>(int id) where T : View => content.FindViewById(id) as T;
        public View FindViewById(int id) => content.FindViewById(id);
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void SetOnKeyListener(IDialogInterfaceOnKeyListener listener) => keyListener = listener;
        public bool RequestWindowFeature(int featureId) => true;
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void Show()
        {
            if (!created) { created = true; OnCreate(null); }
            if (IsShowing) return;
            IsShowing = true;
            Device.Current.ShowDialog(this);
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Hide() { IsShowing = false; Device.Current.HideDialog(this); }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            Hide();
            DismissEvent?.Invoke(this, EventArgs.Empty);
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
        internal string Message;
        readonly LinearLayout body, buttons;

        protected AlertDialog(Context context) : this(context, 0) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId)
        {
            buttons = new LinearLayout(context);
            body = new LinearLayout(context) { Orientation = Orientation.Vertical };
            base.SetContentView(body);
        }

        internal override string ScreenText => Message;
        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => body.AddView(view);

        // Buttons have the ids Android gives them: button1 (positive), button2 (negative), button3 (neutral).
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var b = new Button(Context) { Id = Android.Content.Res.ResourceTable.IdOf("Id", "button" + (whichButton == -1 ? 1 : whichButton == -2 ? 2 : 3)), Text = text };
            b.Click += (s, e) => { handler?.Invoke(this, new DialogClickEventArgs(whichButton)); Dismiss(); };
            buttons.AddView(b);
        }

        public override void Show()
        {
            if (buttons.Parent == null) body.AddView(buttons);
            base.Show();
        }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) : this(context, 0) { }
            public Builder(Context context, int themeResId) { dialog = new AlertDialog(context, themeResId); }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.SetMessage(message); return this; }
            public Builder SetView(View view) { dialog.SetView(view); return this; }
            public Builder SetCancelable(bool cancelable) { dialog.SetCancelable(cancelable); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-1, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-2, text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.SetButton(-3, text, handler); return this; }
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context, theme) { }
        public bool Indeterminate { get; set; }
        public static ProgressDialog Show(Context context, string title, string message) { var d = new ProgressDialog(context); d.SetTitle(title); d.SetMessage(message); d.Show(); return d; }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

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
        public event EventHandler<DateSetEventArgs> DateSet;
        internal override string ScreenText => "date " + DatePicker.DateTime.ToString("yyyy M d");
        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

        // The device's date command: set and confirmed, within the picker's minimum and maximum.
        internal void Answer(DateTime date)
        {
            long ms = new DateTimeOffset(date).ToUnixTimeMilliseconds();
            if ((DatePicker.MinDate != 0 && ms < DatePicker.MinDate - 86400000L) || (DatePicker.MaxDate != 0 && ms > DatePicker.MaxDate))
                throw new DeviceException("the date picker does not offer " + date.ToString("yyyy-MM-dd"));
            DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
            var args = new DateSetEventArgs(DatePicker, date.Year, date.Month - 1, date.Day);
            callBack?.Invoke(this, args);
            DateSet?.Invoke(this, args);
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
        public TimePickerDialog(Context context, int themeResId, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context, themeResId)
        {
            this.callBack = callBack; hour = hourOfDay; this.minute = minute;
        }

        public event EventHandler<TimeSetEventArgs> TimeSet;
        internal override string ScreenText => "time " + hour + " " + minute;

        internal void Answer(int hourOfDay, int minuteOfHour)
        {
            if (hourOfDay < 0 || hourOfDay > 23 || minuteOfHour < 0 || minuteOfHour > 59) throw new DeviceException("no such time: " + hourOfDay + " " + minuteOfHour);
            hour = hourOfDay; minute = minuteOfHour;
            var args = new TimeSetEventArgs(null, hour, minute);
            callBack?.Invoke(this, args);
            TimeSet?.Invoke(this, args);
            Dismiss();
        }
    }
}
