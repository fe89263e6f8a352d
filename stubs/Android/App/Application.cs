// Stand-in for Android.App.Application of Mono.Android: the app-wide context, created by the device before the first activity, with its activity lifecycle callbacks.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public interface IActivityLifecycleCallbacks : Android.Runtime.IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }

        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static Context Context { get; internal set; }
        public override Context ApplicationContext => this;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level) { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Remove(callback);

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call) { foreach (var c in callbacks.ToArray()) call(c); }
    }
}
