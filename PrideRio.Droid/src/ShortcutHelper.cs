using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;

namespace PrideRio.Droid
{
    /// <summary>
    /// Keeps the launcher shortcuts of the app up to date. Launcher shortcuts exist from API 25
    /// (7.1) on; below that every method does nothing.
    /// </summary>
    public class ShortcutHelper
    {
        private static string TAG = SplashActivity.TAG;

        // Shortcuts older than this are rebuilt by RefreshShortcuts(false).
        private static readonly long REFRESH_INTERVAL_MS = 60 * 60 * 1000;

        private readonly Activity mContext;

        private readonly ShortcutManager mShortcutManager;

        public ShortcutHelper(Activity context)
        {
            mContext = context;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.NMr1)
            {
                mShortcutManager = (ShortcutManager)mContext.GetSystemService(Context.ShortcutService);
            }
        }

        /// <summary>
        /// After a restore on a new device or a data clear the dynamic shortcuts are gone while
        /// pinned ones stay; the app publishes no dynamic shortcuts of its own (add_appointment is
        /// static), so there is nothing to publish again.
        /// </summary>
        public void MaybeRestoreAllDynamicShortcuts()
        {
            if (mShortcutManager == null)
            {
                return;
            }
            if (mShortcutManager.DynamicShortcuts.Count == 0)
            {
                Log.Debug(TAG, "No dynamic shortcuts to restore");
            }
        }

        /// <summary>
        /// Rebuilds the dynamic and pinned shortcuts that are older than the refresh interval (or
        /// all of them when force is set) on a background thread, so their timestamps are new.
        /// Static shortcuts are immutable and are left alone.
        /// </summary>
        public void RefreshShortcuts(bool force)
        {
            if (mShortcutManager == null)
            {
                return;
            }
            new Thread(() =>
            {
                try
                {
                    long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                    long staleThreshold = force ? now : now - REFRESH_INTERVAL_MS;

                    var updateList = new List<ShortcutInfo>();
                    foreach (ShortcutInfo shortcut in mShortcutManager.DynamicShortcuts.Concat(mShortcutManager.PinnedShortcuts))
                    {
                        if (shortcut.IsImmutable || shortcut.LastChangedTimestamp >= staleThreshold)
                        {
                            continue;
                        }
                        Log.Debug(TAG, "Refreshing shortcut: " + shortcut.Id);
                        updateList.Add(new ShortcutInfo.Builder(mContext, shortcut.Id)
                            .SetShortLabel(shortcut.ShortLabel)
                            .SetIntent(shortcut.Intent)
                            .Build());
                    }
                    if (updateList.Count > 0)
                    {
                        mShortcutManager.UpdateShortcuts(updateList);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(TAG, "Unable to refresh shortcuts: " + e.Message);
                }
            }).Start();
        }

        /// <summary>
        /// Tells the launcher that the shortcut with this id was used, so it can rank it.
        /// </summary>
        public void ReportShortcutUsed(string id)
        {
            if (mShortcutManager == null)
            {
                return;
            }
            mShortcutManager.ReportShortcutUsed(id);
        }
    }
}
