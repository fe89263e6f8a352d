// Stand-in for Android.App's PendingIntent, AlarmManager, Notification and NotificationManager (Mono.Android): alarms are kept by the device and sent to their receiver once due; a posted notification is shown on the device's screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.App
{
    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        internal Intent Intent;
        internal int RequestCode;
        internal bool Broadcast;

        /// <summary>
        /// The flags are ignored in this stub; on Android, for example, NoCreate gives null when no
        /// matching intent exists and UpdateCurrent replaces its extras.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent, RequestCode = requestCode, Broadcast = true };
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent, RequestCode = requestCode };

        internal bool SameAs(PendingIntent o) => o.RequestCode == RequestCode && o.Broadcast == Broadcast && o.Intent.Component == Intent.Component && o.Intent.Action == Intent.Action;

        internal void Send(Context context)
        {
            if (Broadcast) context.SendBroadcast(Intent); else context.StartActivity(Intent);
        }
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    public class AlarmManager : Java.Lang.Object
    {
        static readonly List<(long at, PendingIntent operation)> alarms = new List<(long, PendingIntent)>();

        /// <summary>
        /// Set is made exact here; on Android it is inexact. The alarm type is ignored too, so
        /// elapsed-realtime times are compared with wall-clock milliseconds.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => SetExact(type, triggerAtMillis, operation);

        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            lock (alarms) { alarms.RemoveAll(a => a.operation.SameAs(operation)); alarms.Add((triggerAtMillis, operation)); }
        }

        public void Cancel(PendingIntent operation) { lock (alarms) alarms.RemoveAll(a => a.operation.SameAs(operation)); }

        internal static void Clear() { lock (alarms) alarms.Clear(); }

        // Alarms whose time has come, taken off the list (the device sends them).
        internal static List<PendingIntent> Due()
        {
            long now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            lock (alarms)
            {
                var due = alarms.Where(a => a.at <= now).Select(a => a.operation).ToList();
                alarms.RemoveAll(a => a.at <= now);
                return due;
            }
        }
    }

    [Flags] public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;
        internal PendingIntent ContentIntent;

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetDefaults(NotificationDefaults defaults) => this;
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Notification Build() => n;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        public static NotificationManager FromContext(Context context) => Instance;
        public void Notify(int id, Notification notification) => Device.Current?.Note("notification: " + notification.Title + ": " + notification.Text);
        /// <summary>
        /// The notification is not removed in this stub, unlike Android, which removes it.
        /// </summary>
        public void Cancel(int id) { }
    }
}
