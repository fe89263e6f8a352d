// Stand-in for the layouts and containers of Mono.Android (Android.Widget LinearLayout, RadioGroup, RelativeLayout, FrameLayout, ScrollView, HorizontalScrollView, ViewAnimator, ViewSwitcher, TextSwitcher, TabHost, DatePicker, TimePicker, SearchView, Toolbar) and Toast: containers hold their children; a switcher shows one; a toast is shown by the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }
        /// <summary>
        /// Ignored here, as no children are placed.
        /// </summary>
        public void SetGravity(GravityFlags gravity) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    // Its radio buttons are checked one at a time (see RadioButton.Checked).
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15 }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetGravity(GravityFlags gravity) { }

        public new class LayoutParams : MarginLayoutParams
        {
            /// <summary>
            /// The rules are stored but never read, since this layout positions nothing.
            /// </summary>
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public void AddRule(LayoutRules verb) => rules[verb] = -1;
            public void AddRule(LayoutRules verb, int subject) => rules[verb] = subject;
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // Shows one of its children at a time.
    public class ViewAnimator : FrameLayout
    {
        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Stored as given: Android wraps a value past the last child to the first and a negative
        /// one to the last, but here an out-of-range value makes CurrentView null and nothing is
        /// shown.
        /// </summary>
        public int DisplayedChild { get; set; }
        public View CurrentView => GetChildAt(DisplayedChild);
        /// <summary>
        /// Both animations are only kept; switching children plays nothing.
        /// </summary>
        public Android.Views.Animations.Animation InAnimation { get; set; }
        public Android.Views.Animations.Animation OutAnimation { get; set; }
        public void SetInAnimation(Context context, int resourceID) => InAnimation = AnimationUtils.LoadAnimation(context, resourceID);
        public void SetOutAnimation(Context context, int resourceID) => OutAnimation = AnimationUtils.LoadAnimation(context, resourceID);
        public void ShowNext() => DisplayedChild = ChildCount == 0 ? 0 : (DisplayedChild + 1) % ChildCount;
        public void ShowPrevious() => DisplayedChild = ChildCount == 0 ? 0 : (DisplayedChild + ChildCount - 1) % ChildCount;
        internal override IEnumerable<View> ShownChildren => CurrentView == null ? Enumerable.Empty<View>() : new[] { CurrentView };
    }

    public class ViewSwitcher : ViewAnimator
    {
        public interface IViewFactory : Android.Runtime.IJavaObject { View MakeView(); }

        public ViewSwitcher(Context context) : base(context) { }
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal View NextView => GetChildAt(DisplayedChild == 0 ? 1 : 0);
        public void SetFactory(IViewFactory factory) { AddView(factory.MakeView()); AddView(factory.MakeView()); }
    }

    public class TextSwitcher : ViewSwitcher
    {
        public TextSwitcher(Context context) : base(context) { }
        public TextSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// If the next view is not a TextView, the text is dropped and nothing switches, where
        /// Android fails with a cast error.
        /// </summary>
        public void SetText(string text) { if (NextView is TextView t) { t.Text = text; ShowNext(); } }
    }

    public class TabHost : FrameLayout
    {
        public TabHost(Context context) : base(context) { }
        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        public DateTime DateTime { get; private set; } = DateTime.Today;
        public int Year => DateTime.Year;
        public int Month => DateTime.Month - 1;
        public int DayOfMonth => DateTime.Day;
        public void UpdateDate(int year, int month, int dayOfMonth) => DateTime = new DateTime(year, month + 1, Math.Min(dayOfMonth, DateTime.DaysInMonth(year, month + 1)));
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        string text;
        /// <summary>
        /// The context and duration are ignored; only the text is kept for Show.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast { text = context.GetString(resId) };
        public void SetText(string s) => text = s;
        /// <summary>
        /// Gravity and offsets are ignored here.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        /// <summary>
        /// Nothing is drawn: the text goes to the current device's notes, and with no current
        /// device the call does nothing.
        /// </summary>
        public void Show() => Device.Current?.Note("toast: " + text);
        public void Cancel() { }
    }
}
