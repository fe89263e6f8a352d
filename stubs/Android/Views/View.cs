// Stand-in for Android.Views.View of Mono.Android: a view holds its state (id, visibility, tag, position, focus) and raises its events when the device acts on it. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.OS;
using Android.Content.Res;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    public interface IViewParent : Android.Runtime.IJavaObject
    {
        IViewParent Parent { get; }
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public enum OverScrollMode { Always = 0, IfContentScrolls = 1, Never = 2 }

    public class View : Java.Lang.Object
    {
        public interface IOnClickListener : Android.Runtime.IJavaObject { void OnClick(View v); }
        public interface IOnTouchListener : Android.Runtime.IJavaObject { bool OnTouch(View v, MotionEvent e); }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }

        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        ViewStates visibility;
        bool enabled = true;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; internal set; }
        public Resources Resources => Context?.Resources;
        public virtual int Id { get; set; } = -1;
        // The id its layout gave it: the device still knows the view by that name after the app renumbers it.
        internal int LayoutId { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public IViewParent Parent { get; internal set; }
        public View RootView { get { var v = this; while (v.Parent is View p) v = p; return v; } }
        public virtual ViewStates Visibility { get => visibility; set => visibility = value; }
        public virtual bool Enabled { get => enabled; set => enabled = value; }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public bool HasFocus => IsFocused;
        public bool IsFocused { get; internal set; }
        public float Alpha { get; set; } = 1;
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public float Rotation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int Right => Left + Width;
        public int Bottom => Top + Height;
        public float GetX() => Left + TranslationX;
        public float GetY() => Top + TranslationY;
        public void SetX(float x) => TranslationX = x - Left;
        public OverScrollMode OverScrollMode { get; set; }
        public void SetY(float y) => TranslationY = y - Top;
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        /// <summary>
        /// Each read gives a new Binder, never null, while Android gives the window's one token, or
        /// null for a detached view.
        /// </summary>
        public IBinder WindowToken => new Binder();
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();
        public int ScrollY { get; set; }

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnClickListener(IOnClickListener l) { clickListener = l; if (l != null) Clickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }

        internal bool HasClickHandler => clickListener != null || Click != null;
        internal bool HasTouchHandler => touchListener != null || Touch != null;

        /// <summary>
        /// A disabled view gives false here, while Android's PerformClick runs the listener
        /// regardless.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            bool handled = false;
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
            return handled;
        }


        // A finger put down and lifted on the view: touch handlers first; when none consumes it, the click.
        internal void Tap()
        {
            if (!Enabled) return;
            if (HasTouchHandler)
            {
                bool down = DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Down, 0, 0));
                bool up = DispatchTouchEvent(MotionEvent.Obtain(MotionEventActions.Up, 0, 0));
                if (down || up) return;
            }
            if (FocusableInTouchMode) RequestFocus();
            PerformClick();
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            if (Touch != null) { var args = new TouchEventArgs(true, e); Touch(this, args); if (args.Handled) return true; }
            return OnTouchEvent(e);
        }

        /// <summary>
        /// Always false here, while Android's default consumes touches on clickable views and
        /// clicks on release.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>
        /// Always true here, even for a view that is not focusable or not visible, where Android
        /// returns false.
        /// </summary>
        public bool RequestFocus()
        {
            var root = RootView;
            foreach (var v in ViewGroup.Walk(root)) if (v.IsFocused && v != this) v.SetFocus(false);
            if (!IsFocused) SetFocus(true);
            return true;
        }


        internal void SetFocus(bool focused)
        {
            IsFocused = focused;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focused));
        }

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public View FindViewById(int id)
        {
            // Views start with Id -1, so asking for -1 returns the first unnumbered view here,
            // while Android returns null for NO_ID.
            foreach (var v in ViewGroup.Walk(this)) if (v.Id == id) return v;
            return null;
        }

        public bool Post(Action action) { Device.Queue.Post(action, 0); return true; }
        public bool Post(Java.Lang.IRunnable action) { Device.Queue.Post(action.Run, 0); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Device.Queue.Post(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) { Device.Queue.Post(action.Run, delayMillis); return true; }

        /// <summary>
        /// A new animator comes with each call here, while Android reuses one per view.
        /// </summary>
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public Android.Views.Animations.Animation Animation { get; private set; }
        public void StartAnimation(Android.Views.Animations.Animation animation) { Animation = animation; }
        public void ClearAnimation() => Animation = null;
        public void SetAnimation(Android.Views.Animations.Animation animation) => Animation = animation;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        /// <summary>
        /// The resource id is ignored and a plain Drawable is set here.
        /// </summary>
        public void SetBackgroundResource(int resid) => Background = new Drawable();
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetMinimumHeight(int minHeight) { }
        public void SetLayerType(LayerType layerType, Paint paint) { }
        public void SetWillNotCacheDrawing(bool willNotCacheDrawing) { }
        public void BringToFront() { }
        public void Invalidate() { }
        public void GetWindowVisibleDisplayFrame(Rect outRect) { outRect.Set(0, 0, 1080, 1920); }
        protected virtual bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent) => false;
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { Width = measuredWidth; Height = measuredHeight; }

        // Called by the device before it shows or acts on the screen (a layout pass).
        internal virtual bool DeviceLayout() => false;

        // The text the device prints for this view, or null.
        internal virtual string ScreenText => null;
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }
}
