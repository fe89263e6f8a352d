// Stand-in for the Android main looper: one queue of UI work (Handler posts, RunOnUiThread, View.Post, animation ends, activity launches) run by the device on its own thread. A delay orders the work; nobody waits for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Android.App
{
    internal sealed class UiQueue
    {
        sealed class Item { public long Due, Seq; public Action Action; }

        // The name the device gives its thread; threads started from it inherit it, so the device can tell when they have all ended.
        internal const string ThreadName = "android-ui";

        readonly object gate = new object();
        readonly List<Item> items = new List<Item>();
        long now, seq;

        public Thread UiThread { get; set; }
        public bool IsUiThread => Thread.CurrentThread == UiThread;
        public long Now => now;

        public void Post(Action action, long delayMillis)
        {
            lock (gate)
            {
                items.Add(new Item { Due = now + Math.Max(0, delayMillis), Seq = seq++, Action = action });
                Monitor.PulseAll(gate);
            }
        }

        public void RunOnUiThread(Action action)
        {
            if (IsUiThread) action(); else Post(action, 0);
        }

        public void Clear() { lock (gate) items.Clear(); }

        // Takes the earliest work due by the horizon, advancing the queue's clock to it.
        public Action Next(long horizon)
        {
            lock (gate)
            {
                Item best = null;
                foreach (var i in items)
                    if (i.Due <= horizon && (best == null || i.Due < best.Due || (i.Due == best.Due && i.Seq < best.Seq))) best = i;
                if (best == null) return null;
                items.Remove(best);
                if (best.Due > now) now = best.Due;
                return best.Action;
            }
        }

        public void WaitForPost(int millis)
        {
            lock (gate) if (items.Count == 0) Monitor.Wait(gate, millis);
        }

        // Threads started from the device's thread (directly or not) that are still running.
        public static int BackgroundThreads()
        {
            if (!Directory.Exists("/proc/self/task")) return 0;
            int n = 0;
            foreach (var dir in Directory.GetDirectories("/proc/self/task"))
            {
                try { if (File.ReadAllText(Path.Combine(dir, "comm")).Trim() == ThreadName) n++; } catch (IOException) { }
            }
            return Math.Max(0, n - 1);
        }
    }

    // await continuations of the app's UI code come back to the UI queue, as on Android.
    internal sealed class UiSynchronizationContext : SynchronizationContext
    {
        readonly UiQueue queue;
        int operations;
        public UiSynchronizationContext(UiQueue queue) { this.queue = queue; }
        public bool Busy => Volatile.Read(ref operations) > 0;
        public override void Post(SendOrPostCallback d, object state) => queue.Post(() => d(state), 0);
        public override void Send(SendOrPostCallback d, object state) => queue.RunOnUiThread(() => d(state));
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
        public override SynchronizationContext CreateCopy() => this;
    }
}
