// Stand-in for Android.Views.Animations and Android.Animation of Mono.Android: animations hold their settings and end at once (nothing is drawn); interpolators and evaluators are markers.
using System;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Animation
{
    public interface ITimeInterpolator : Android.Runtime.IJavaObject { }
    public interface ITypeEvaluator : Android.Runtime.IJavaObject { }

    public abstract class Animator : Java.Lang.Object
    {
        public long StartDelay { get; set; }
        public virtual long Duration { get; set; } = 300;
        public int RepeatCount { get; set; }

        /// <summary>
        /// Start does nothing here, so no value changes and no listener runs, unlike Android, which
        /// animates over Duration.
        /// </summary>
        public virtual void Start() { }

        public virtual void Cancel() { }
    }

    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public class ValueAnimator : Animator
    {
        public const int Infinite = -1;
        public ValueAnimatorRepeatMode RepeatMode { get; set; }
        public ValueAnimator SetDuration(long duration) { Duration = duration; return this; }
        public void SetEvaluator(ITypeEvaluator value) { }
        public void SetInterpolator(ITimeInterpolator value) { }
    }

    public sealed class ObjectAnimator : ValueAnimator
    {
        /// <summary>
        /// The target, property name and values are ignored here, while Android sets that property
        /// on the target as the animation runs.
        /// </summary>
        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values) => new ObjectAnimator();
        public new ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }
    }

    public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator { }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator { }
    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator { }
    public class AccelerateInterpolator : Java.Lang.Object, IInterpolator { public AccelerateInterpolator() { } public AccelerateInterpolator(float factor) { } }
    public class DecelerateInterpolator : Java.Lang.Object, IInterpolator { public DecelerateInterpolator() { } public DecelerateInterpolator(float factor) { } }
    public class LinearInterpolator : Java.Lang.Object, IInterpolator { }

    public enum Dimension { Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2 }

    public class Animation : Java.Lang.Object
    {
        public const int Infinite = -1;

        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public IInterpolator Interpolator { get; set; }
        public int RepeatCount { get; set; }
        public long StartOffset { get; set; }
        public void Reset() { }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
    }

    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees) { }
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The id is ignored and a plain 300 ms Animation comes back, while Android loads the
        /// animation resource and throws for an unknown id.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation { Duration = 300 };
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    [Flags] public enum ShowFlags { None = 0, Implicit = 1, Forced = 2 }
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }

    // The soft keyboard: the device types without one; calls are answered as done.
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) => true;
        public bool ShowSoftInput(View view, ShowFlags flags) => true;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { }
        public bool IsActive => true;
    }
}
