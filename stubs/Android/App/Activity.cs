// Stand-in for Android.App.Activity of Mono.Android: content from the app's layouts, views found by id, the lifecycle driven by the device's back stack, activity results, the UI thread.
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    public class Activity : ContextThemeWrapper
    {
        readonly FrameLayout content;

        public Activity()
        {
            content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
            Window.DecorView = content;
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : this() { }

        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public IWindowManager WindowManager { get; } = new Android.Views.WindowManager();
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public Application Application => Device.Current?.Application;
        public bool IsFinishing { get; private set; }
        public View CurrentFocus => ViewGroup.Walk(content).FirstOrDefault(v => v.IsFocused);
        public ScreenOrientation RequestedOrientation { get; set; }
        public string Title { get; set; }
        public FragmentManager FragmentManager { get; } = new FragmentManager();

        public void SetTitle(int titleId) => Title = GetString(titleId);
        public virtual void SetContentView(int layoutResID) { content.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, content, true); }
        public virtual void SetContentView(View view) { content.RemoveAllViews(); content.AddView(view); }
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) { content.RemoveAllViews(); content.AddView(view, @params); }
        public T FindViewById<T>(int id) where T : View => content.FindViewById(id) as T;
        public View FindViewById(int id) => content.FindViewById(id);

        public void RunOnUiThread(Action action) => Device.Queue.RunOnUiThread(action);
        public void RunOnUiThread(Java.Lang.IRunnable action) => Device.Queue.RunOnUiThread(action.Run);

        public override void StartActivity(Intent intent) => Device.Current.StartActivity(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Device.Current.StartActivity(this, intent, requestCode);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        public void SetResult(Result resultCode) { ResultCode = resultCode; ResultData = null; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Device.Current.Finish(this);
        }

        /// <summary>
        /// Empty in this stub, so no transition animation is set. In Android it sets the enter and
        /// exit animations for the activity switch just started or finished.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        /// <summary>
        /// Always true in this stub. In Android the result tells whether the feature is supported,
        /// and the call throws once content has been added.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        // Permissions named in the manifest are granted; a request is answered at once.
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Device.Queue.Post(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()), 0);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level) { }
        public virtual void OnLowMemory() { }

        internal bool Resumed, Stopped;

        internal void PerformCreate()
        {
            Resumed = true;
            // This stub always passes a null bundle, so state saved in OnSaveInstanceState never
            // comes back. Android passes that state when it recreates the activity.
            OnCreate(null);
            Application?.Dispatch(c => c.OnActivityCreated(this, null));
            OnStart();
            Application?.Dispatch(c => c.OnActivityStarted(this));
            OnResume();
            Application?.Dispatch(c => c.OnActivityResumed(this));
        }

        internal void PerformRestart()
        {
            Stopped = false;
            Resumed = true;
            OnRestart();
            OnStart();
            Application?.Dispatch(c => c.OnActivityStarted(this));
            OnResume();
            Application?.Dispatch(c => c.OnActivityResumed(this));
        }

        internal void PerformPause() { Resumed = false; OnPause(); Application?.Dispatch(c => c.OnActivityPaused(this)); }
        internal void PerformStop() { Stopped = true; OnStop(); Application?.Dispatch(c => c.OnActivityStopped(this)); }
        internal void PerformDestroy() { OnDestroy(); Application?.Dispatch(c => c.OnActivityDestroyed(this)); }
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
        internal void PerformBackPressed() => OnBackPressed();
    }

    /// <summary>
    /// An empty class in this stub, without any of the fragment transaction methods of Android's
    /// FragmentManager.
    /// </summary>
    public class FragmentManager : Java.Lang.Object { }

    public class ActionBar : Java.Lang.Object { }
}

namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper() { }
        protected ContextThemeWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
