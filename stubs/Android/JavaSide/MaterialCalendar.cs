// Stand-in for the Java side of the calendar widget library com.dorberel.materialcalendarview that MaterialCalendarLibrary binds:
// CalendarDay, the MaterialCalendarView widget (selection, current page by month or week, first day of week, minimum and
// maximum dates, decorators, listeners), its State/StateBuilder, DayViewFacade and DotSpan. Written in the Java classes' shape;
// the binding reaches them through the stand-in JNI runtime, and they call the app's listeners and decorators through it.
// Nothing is drawn: Describe() runs the decorators over the shown days as a draw pass would and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using JavaCalendar = Java.Util.Calendar;

namespace JavaSide.Materialcalendarview
{
    [JavaClass("com/dorberel/materialcalendarview/CalendarDay")]
    public sealed class CalendarDay
    {
        // One object per day, so equal days are the same Java object.
        static readonly Dictionary<DateTime, CalendarDay> days = new Dictionary<DateTime, CalendarDay>();
        readonly DateTime value;

        CalendarDay(DateTime value) { this.value = value; }

        internal DateTime Value => value;

        public static CalendarDay from(int year, int month, int day)
        {
            var v = new DateTime(year, month + 1, day);
            lock (days)
            {
                if (!days.TryGetValue(v, out var d)) days[v] = d = new CalendarDay(v);
                return d;
            }
        }

        internal static CalendarDay from(DateTime value) => from(value.Year, value.Month - 1, value.Day);

        public static CalendarDay from(JavaCalendar calendar)
            => calendar == null ? null : from(calendar.Get(Java.Util.CalendarField.Year), calendar.Get(Java.Util.CalendarField.Month), calendar.Get(Java.Util.CalendarField.DayOfMonth));

        public static CalendarDay from(Java.Util.Date date)
        {
            if (date == null) return null;
            var c = JavaCalendar.Instance;
            c.Time = date;
            return from(c);
        }

        public int getYear() => value.Year;
        public int getMonth() => value.Month - 1;
        public int getDay() => value.Day;
        public Java.Util.Date getDate() => new Java.Util.GregorianCalendar(getYear(), getMonth(), getDay()).Time;

        public override string ToString() => "CalendarDay{" + getYear() + "-" + getMonth() + "-" + getDay() + "}";
    }

    [JavaClass("com/dorberel/materialcalendarview/DayViewFacade")]
    public sealed class DayViewFacade
    {
        internal readonly List<object> Spans = new List<object>();

        public void addSpan(object span)
        {
            if (span == null) throw new Java.Lang.IllegalArgumentException("Cannot add a null span");
            Spans.Add(span);
        }
    }

    [JavaClass("com/dorberel/materialcalendarview/spans/DotSpan")]
    public sealed class DotSpan
    {
        public DotSpan(float radius, int color) { Radius = radius; Color = color; }
        public float Radius { get; }
        public int Color { get; }
        public override string ToString() => "DotSpan";
    }

    [JavaClass("com/dorberel/materialcalendarview/MaterialCalendarView")]
    public sealed class MaterialCalendarView
    {
        const string Listener = "Lcom/dorberel/materialcalendarview/MaterialCalendarView;Lcom/dorberel/materialcalendarview/CalendarDay;";
        public const int SELECTION_MODE_NONE = 0;
        public const int SELECTION_MODE_SINGLE = 1;
        public const int SELECTION_MODE_MULTIPLE = 2;

        readonly List<CalendarDay> selected = new List<CalendarDay>();
        readonly List<object> decorators = new List<object>();
        object dateListener, monthListener;
        int selectionMode = SELECTION_MODE_SINGLE;
        int arrowColor, dateTextAppearance, headerTextAppearance, weekDayTextAppearance, tileHeightDp;
        State viewState;
        CalendarDay current;

        public MaterialCalendarView(Context context) : this(context, null) { }

        public MaterialCalendarView(Context context, IAttributeSet attrs)
        {
            // Only the calendar mode is read from the layout attributes in this stub; the library
            // also applies its other mcv_ attributes, such as mcv_firstDayOfWeek and
            // mcv_selectionColor.
            var week = attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "mcv_calendarMode") == "week";
            // Weeks start on Sunday (1 in java.util.Calendar numbering), as in the stand-in device's locale.
            viewState = new State(this, JEnum.Of("com/dorberel/materialcalendarview/CalendarMode", week ? "WEEKS" : "MONTHS"), 1, null, null);
            current = PageOf(CalendarDay.from(DateTime.Today));
        }

        // ---- selection

        public int getSelectionMode() => selectionMode;

        public void setSelectionMode(int mode)
        {
            selectionMode = mode;
            if (mode == SELECTION_MODE_NONE) selected.Clear();
            else if (mode == SELECTION_MODE_SINGLE && selected.Count > 1) selected.RemoveRange(0, selected.Count - 1);
        }

        public CalendarDay getSelectedDate() => selected.Count == 0 ? null : selected[selected.Count - 1];

        public void setSelectedDate(JavaCalendar calendar) => setSelectedDate(CalendarDay.from(calendar));
        public void setSelectedDate(Java.Util.Date date) => setSelectedDate(CalendarDay.from(date));

        public void setSelectedDate(CalendarDay day)
        {
            selected.Clear();
            setDateSelected(day, true);
        }

        public void setDateSelected(CalendarDay day, bool isSelected)
        {
            if (day == null) return;
            if (!isSelected) { selected.Remove(day); return; }
            if (selectionMode == SELECTION_MODE_SINGLE) selected.Clear();
            if (!selected.Contains(day)) selected.Add(day);
        }

        // ---- the page shown

        public CalendarDay getCurrentDate() => current;

        public void setCurrentDate(JavaCalendar calendar) => setCurrentDate(CalendarDay.from(calendar), true);

        public void setCurrentDate(CalendarDay day, bool useSmoothScroll)
        {
            // useSmoothScroll is ignored here, and the page switches at once; the library scrolls
            // its pager to the new page, animated when the flag is true.
            if (day != null) ShowPage(PageOf(Clip(day)));
        }

        bool Weeks => viewState.calendarMode.Name == "WEEKS";

        CalendarDay PageOf(CalendarDay day)
        {
            if (!Weeks) return CalendarDay.from(day.getYear(), day.getMonth(), 1);
            var d = day.Value;
            for (int i = 0; i < 6 && (int)d.DayOfWeek + 1 != viewState.firstDayOfWeek; i++) d = d.AddDays(-1);
            return CalendarDay.from(d);
        }

        CalendarDay Clip(CalendarDay day)
        {
            if (viewState.minimumDate != null && day.Value < viewState.minimumDate.Value) return viewState.minimumDate;
            if (viewState.maximumDate != null && day.Value > viewState.maximumDate.Value) return viewState.maximumDate;
            return day;
        }

        bool InRange(CalendarDay day)
            => (viewState.minimumDate == null || day.Value >= viewState.minimumDate.Value) && (viewState.maximumDate == null || day.Value <= viewState.maximumDate.Value);

        void ShowPage(CalendarDay page)
        {
            if (page == current) return;
            current = page;
            if (monthListener != null) Jvm.CallManaged(monthListener, "onMonthChanged", "(" + Listener + ")V", this, current);
        }

        IEnumerable<CalendarDay> ShownDays()
        {
            var first = current.Value;
            var end = Weeks ? first.AddDays(7) : first.AddMonths(1);
            for (var d = first; d < end; d = d.AddDays(1)) yield return CalendarDay.from(d);
        }

        /// <summary>The arrow buttons: the next or previous month (or week), within the minimum and maximum dates.</summary>
        public void goToNext() => Page(1);
        public void goToPrevious() => Page(-1);

        void Page(int step)
        {
            var first = current.Value;
            var to = Weeks ? first.AddDays(7 * step) : first.AddMonths(step);
            var last = Weeks ? to.AddDays(6) : to.AddMonths(1).AddDays(-1);
            if (viewState.minimumDate != null && last < viewState.minimumDate.Value || viewState.maximumDate != null && to > viewState.maximumDate.Value) return;
            ShowPage(CalendarDay.from(to));
        }

        /// <summary>A tap on a day's tile: selects it as the selection mode says and tells the date listener.</summary>
        public void performDayClick(CalendarDay day)
        {
            if (selectionMode == SELECTION_MODE_NONE || !InRange(day)) return;
            ShowPage(PageOf(day));
            bool nowSelected = selectionMode == SELECTION_MODE_SINGLE || !selected.Contains(day);
            setDateSelected(day, nowSelected);
            if (dateListener != null) Jvm.CallManaged(dateListener, "onDateSelected", "(" + Listener + "Z)V", this, day, nowSelected);
        }

        // ---- look

        public int getArrowColor() => arrowColor;
        public void setArrowColor(int color) => arrowColor = color;
        /// <summary>
        /// The text appearances and tile height are only stored in this stub; nothing is restyled
        /// or laid out again, as the library does when these are set.
        /// </summary>
        public void setDateTextAppearance(int resourceId) => dateTextAppearance = resourceId;
        public void setHeaderTextAppearance(int resourceId) => headerTextAppearance = resourceId;
        public void setWeekDayTextAppearance(int resourceId) => weekDayTextAppearance = resourceId;
        public void setTileHeightDp(int height) => tileHeightDp = height;

        // ---- decorators and listeners

        public void addDecorator(object decorator)
        {
            if (decorator != null) decorators.Add(decorator);
        }

        public void removeDecorators() => decorators.Clear();

        public void setOnDateChangedListener(object listener) => dateListener = listener;
        public void setOnMonthChangedListener(object listener) => monthListener = listener;

        /// <summary>The draw pass: each decorator that wants a shown day decorates it; returns the spans per day.</summary>
        public Dictionary<CalendarDay, List<object>> decorate()
        {
            var spans = new Dictionary<CalendarDay, List<object>>();
            foreach (var day in ShownDays())
                foreach (var decorator in decorators.ToList())
                    if ((bool)Jvm.CallManaged(decorator, "shouldDecorate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Z", day))
                    {
                        var facade = new DayViewFacade();
                        // Here decorate runs once for each accepted day, with a new facade each
                        // time. The library calls decorate once per decorator when decorators are
                        // invalidated, then applies that one facade to every day that
                        // shouldDecorate accepts.
                        Jvm.CallManaged(decorator, "decorate", "(Lcom/dorberel/materialcalendarview/DayViewFacade;)V", facade);
                        if (!spans.TryGetValue(day, out var list)) spans[day] = list = new List<object>();
                        list.AddRange(facade.Spans);
                    }
            return spans;
        }

        /// <summary>What the widget shows: the page, the selection and the decorated days.</summary>
        public string Describe()
        {
            var text = current.Value.ToString(Weeks ? "'week of' d MMMM yyyy" : "MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture);
            var sel = getSelectedDate();
            if (sel != null) text += ", selected " + sel.Value.ToString("yyyy-MM-dd");
            foreach (var g in decorate().GroupBy(kv => string.Join("+", kv.Value.Select(s => s.GetType().Name).Distinct())))
                text += ", " + g.Key + " on " + string.Join(" ", g.Select(kv => kv.Key.getDay()));
            return text;
        }

        public override string ToString() => Describe();

        // ---- state

        public State state() => viewState;

        [JavaClass("com/dorberel/materialcalendarview/MaterialCalendarView$State")]
        public sealed class State
        {
            internal readonly JEnum calendarMode;
            internal readonly int firstDayOfWeek;
            internal readonly CalendarDay minimumDate, maximumDate;
            readonly MaterialCalendarView owner;

            internal State(MaterialCalendarView owner, JEnum calendarMode, int firstDayOfWeek, CalendarDay minimumDate, CalendarDay maximumDate)
            {
                this.owner = owner; this.calendarMode = calendarMode; this.firstDayOfWeek = firstDayOfWeek; this.minimumDate = minimumDate; this.maximumDate = maximumDate;
            }

            public StateBuilder edit() => new StateBuilder(owner, this);
        }

        [JavaClass("com/dorberel/materialcalendarview/MaterialCalendarView$StateBuilder")]
        public sealed class StateBuilder
        {
            readonly MaterialCalendarView owner;
            JEnum calendarMode;
            int firstDayOfWeek;
            CalendarDay minimumDate, maximumDate;

            public StateBuilder(MaterialCalendarView owner) : this(owner, owner.viewState) { }

            internal StateBuilder(MaterialCalendarView owner, State from)
            {
                this.owner = owner;
                calendarMode = from.calendarMode; firstDayOfWeek = from.firstDayOfWeek; minimumDate = from.minimumDate; maximumDate = from.maximumDate;
            }

            public StateBuilder setCalendarDisplayMode(JEnum mode) { calendarMode = mode; return this; }
            public StateBuilder setFirstDayOfWeek(int day) { firstDayOfWeek = day; return this; }
            /// <summary>
            /// The flag is ignored in this stub, and nothing is stored or committed; the library
            /// keeps it in the state it builds.
            /// </summary>
            public StateBuilder isCacheCalendarPositionEnabled(bool cacheCurrentPosition) => this;
            public StateBuilder setMinimumDate(CalendarDay day) { minimumDate = day; return this; }
            public StateBuilder setMinimumDate(JavaCalendar calendar) => setMinimumDate(CalendarDay.from(calendar));
            public StateBuilder setMinimumDate(Java.Util.Date date) => setMinimumDate(CalendarDay.from(date));
            public StateBuilder setMaximumDate(CalendarDay day) { maximumDate = day; return this; }
            public StateBuilder setMaximumDate(JavaCalendar calendar) => setMaximumDate(CalendarDay.from(calendar));
            public StateBuilder setMaximumDate(Java.Util.Date date) => setMaximumDate(CalendarDay.from(date));

            public void commit()
            {
                owner.viewState = new State(owner, calendarMode, firstDayOfWeek, minimumDate, maximumDate);
                owner.current = owner.PageOf(owner.Clip(owner.current));
            }
        }
    }
}
