// Stand-in for the smaller Android.Views types of Mono.Android: motion and key events, the view property animator (jumps to its end values), the window and window manager, gravity and soft-input flags.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Views
{
    [Flags] public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, Mask = 255 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        float x, y;
        public static MotionEvent Obtain(MotionEventActions action, float x, float y) => new MotionEvent { Action = action, x = x, y = y };
        public MotionEventActions Action { get; private set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public float GetX() => x;
        public float GetY() => y;
    }

    public enum Keycode { Unknown = 0, Back = 4, Enter = 66, Del = 67 }
    public enum KeyEventActions { Down = 0, Up = 1 }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    [Flags] public enum GravityFlags { NoGravity = 0, Top = 48, Bottom = 80, Left = 3, Right = 5, CenterVertical = 16, CenterHorizontal = 1, Center = 17, Start = 8388611, End = 8388613 }

    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        long duration = 300, startDelay;
        Java.Lang.IRunnable endAction;

        internal ViewPropertyAnimator(View view)
        {
            this.view = view;
            // The chain is complete once the caller returns; the end action then runs after the others queued before it.
            Device.Queue.Post(() => Device.Queue.Post(End, startDelay + duration), 0);
        }

        void End() => endAction?.Run();

        public ViewPropertyAnimator SetDuration(long d) { duration = d; return this; }
        public ViewPropertyAnimator SetStartDelay(long d) { startDelay = d; return this; }
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator value) => this;
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { endAction = runnable; return this; }
        /// <summary>
        /// Each setter writes its end value to the view at once, while Android moves the property
        /// there over the duration.
        /// </summary>
        public ViewPropertyAnimator Alpha(float v) { view.Alpha = v; return this; }
        public ViewPropertyAnimator AlphaBy(float v) { view.Alpha += v; return this; }
        public ViewPropertyAnimator ScaleX(float v) { view.ScaleX = v; return this; }
        public ViewPropertyAnimator ScaleXBy(float v) { view.ScaleX += v; return this; }
        public ViewPropertyAnimator ScaleY(float v) { view.ScaleY = v; return this; }
        public ViewPropertyAnimator ScaleYBy(float v) { view.ScaleY += v; return this; }
        public ViewPropertyAnimator TranslationX(float v) { view.TranslationX = v; return this; }
        public ViewPropertyAnimator TranslationXBy(float v) { view.TranslationX += v; return this; }
        public ViewPropertyAnimator TranslationY(float v) { view.TranslationY = v; return this; }
        public ViewPropertyAnimator TranslationYBy(float v) { view.TranslationY += v; return this; }
        public ViewPropertyAnimator X(float v) { view.SetX(v); return this; }
        public ViewPropertyAnimator XBy(float v) { view.TranslationX += v; return this; }
        public ViewPropertyAnimator Y(float v) { view.SetY(v); return this; }
        public ViewPropertyAnimator YBy(float v) { view.TranslationY += v; return this; }
        public ViewPropertyAnimator Rotation(float v) { view.Rotation = v; return this; }
        public void Start() { }
        /// <summary>
        /// Cancel does nothing here, so the end action still runs, while Android skips the end
        /// action of a canceled animation.
        /// </summary>
        public void Cancel() { }
    }

    public enum WindowFeatures { NoTitle = 1 }

    [Flags] public enum WindowManagerFlags { LayoutNoLimits = 512, Fullscreen = 1024, TranslucentStatus = 67108864, TranslucentNavigation = 134217728, DrawsSystemBarBackgrounds = unchecked((int)0x80000000) }

    [Flags] public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, MaskState = 15, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public GravityFlags Gravity { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public WindowManagerFlags Flags { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public View DecorView { get; internal set; }
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        /// <summary>
        /// These setters keep nothing here, while Android applies the colour, soft-input mode or
        /// background to the window.
        /// </summary>
        public void SetStatusBarColor(Color color) { }
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetSoftInputMode(SoftInput mode) { }
        public void SetBackgroundDrawable(Drawable drawable) { }
        public void SetBackgroundDrawableResource(int resId) { }
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics) { outMetrics.WidthPixels = DisplayMetrics.Screen.WidthPixels; outMetrics.HeightPixels = DisplayMetrics.Screen.HeightPixels; outMetrics.Density = DisplayMetrics.Screen.Density; }
        public int Width => DisplayMetrics.Screen.WidthPixels;
        public int Height => DisplayMetrics.Screen.HeightPixels;
    }

    public class ActionMode : Java.Lang.Object { }

    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener : Android.Runtime.IJavaObject { }
        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnContextClick(MotionEvent e) => false;
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
        }
        readonly SimpleOnGestureListener listener;
        MotionEvent down;
        /// <summary>
        /// Any listener that is not a SimpleOnGestureListener is dropped here, so OnTouchEvent then
        /// returns false, while Android serves any gesture listener.
        /// </summary>
        public GestureDetector(IOnGestureListener listener) { this.listener = listener as SimpleOnGestureListener; }
        public GestureDetector(Context context, IOnGestureListener listener) : this(listener) { }
        public bool OnTouchEvent(MotionEvent e)
        {
            if (listener == null) return false;
            if (e.ActionMasked == MotionEventActions.Down) { down = e; return listener.OnDown(e); }
            // Every Up counts as a single tap here, with no check for movement, scrolls or long
            // presses as Android makes.
            if (e.ActionMasked == MotionEventActions.Up) return listener.OnSingleTapUp(e);
            return false;
        }
    }

}
