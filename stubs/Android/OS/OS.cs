// Stand-in for Android.OS of Mono.Android: Bundle (values by key), Handler (posts to the device's UI queue), Build (reports Android 9, API 28), AsyncTask (background work for real, results on the UI queue), SystemClock and binders.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle b) { foreach (var kv in b.Values) Values[kv.Key] = kv.Value; }
        internal T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public bool IsEmpty => Values.Count == 0;
        public void PutString(string key, string value) => Values[key] = value;
        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public double GetDouble(string key) => Get(key, 0d);
        public double GetDouble(string key, double defaultValue) => Get(key, defaultValue);
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// Every handler posts to the device queue, whatever thread built it; a real Handler posts
        /// to the looper of the thread that created it.
        /// </summary>
        public bool Post(Action action) { Device.Queue.Post(action, 0); return true; }
        public bool Post(Java.Lang.IRunnable r) { Device.Queue.Post(r.Run, 0); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Device.Queue.Post(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { Device.Queue.Post(r.Run, delayMillis); return true; }
    }

    public enum BuildVersionCodes { Kitkat = 19, Lollipop = 21, M = 23, N = 24, NMr1 = 25, O = 26, P = 28 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Release => "9";
        }
        public static string Model => "Stand-in device";
    }

    public static class SystemClock
    {
        public static long ElapsedRealtime() => Environment.TickCount64;
    }

    public static class Debug { }

    public interface IBinder : Android.Runtime.IJavaObject { }
    public class Binder : Java.Lang.Object, IBinder { }

    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        protected virtual void OnPreExecute() { }
        protected abstract TResult RunInBackground(params TParams[] @params);
        protected virtual void OnPostExecute(TResult result) { }
        /// <summary>
        /// Each call starts a new thread, and nothing stops a second Execute on the same task; the
        /// real AsyncTask throws IllegalStateException then.
        /// </summary>
        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            OnPreExecute();
            new Thread(() => { var result = RunInBackground(@params); Device.Queue.Post(() => OnPostExecute(result), 0); }).Start();
            return this;
        }
    }
}
