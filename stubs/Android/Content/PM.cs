// Stand-in for Android.Content.PM of Mono.Android: the package manager of the stand-in device (only the app itself is installed, every permission is granted), package info, launcher shortcuts kept in memory, and the manifest enums.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
    [Flags] public enum PackageInfoFlags { Activities = 1 }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Every permission is reported as granted in this stub; on Android the permission is
        /// checked for the named package.
        /// </summary>
        public Permission CheckPermission(string permName, string pkgName) => Permission.Granted;

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != Device.PackageName || Device.Current == null) return null;
            var launcher = Android.Content.Res.ResourceTable.Types(Device.Current.App).FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return launcher == null ? null : new Intent(Intent.ActionMain) { Component = launcher }.AddCategory(Intent.CategoryLauncher);
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Device.PackageName || Device.Current == null) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = Device.VersionName, VersionCode = Device.VersionCode };
        }

        // Only the app itself is installed: an intent finds the activity it names, or the app's launcher for MAIN/LAUNCHER.
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var found = new List<ResolveInfo>();
            var type = intent.Component ?? (intent.Action == Intent.ActionMain && intent.Categories.Contains(Intent.CategoryLauncher) ? GetLaunchIntentForPackage(Device.PackageName)?.Component : null);
            if (type != null)
                found.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { Name = type.GetCustomAttribute<ActivityAttribute>()?.Name ?? type.FullName, PackageName = Device.PackageName, ApplicationInfo = new ApplicationInfo { PackageName = Device.PackageName } } });
            return found;
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    public class ActivityInfo : Java.Lang.Object
    {
        public string Name { get; set; }
        public string PackageName { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    // Launcher shortcuts of the app, kept by the device.
    public class ShortcutManager : Java.Lang.Object
    {
        internal static readonly ShortcutManager Instance = new ShortcutManager();
        readonly List<ShortcutInfo> dynamic = new List<ShortcutInfo>();
        public IList<ShortcutInfo> DynamicShortcuts => dynamic.ToList();
        /// <summary>
        /// The list is always empty in this stub; on Android it holds the shortcuts the user has
        /// pinned.
        /// </summary>
        public IList<ShortcutInfo> PinnedShortcuts => new List<ShortcutInfo>();
        public bool UpdateShortcuts(IList<ShortcutInfo> shortcutInfoList) { foreach (var s in shortcutInfoList) { int i = dynamic.FindIndex(d => d.Id == s.Id); if (i >= 0) dynamic[i] = s; } return true; }
        /// <summary>
        /// This stub does nothing, unlike Android, which records the use of the shortcut.
        /// </summary>
        public void ReportShortcutUsed(string shortcutId) { }
    }

    public class ShortcutInfo : Java.Lang.Object
    {
        ShortcutInfo() { }
        public string Id { get; private set; }
        public string ShortLabel { get; private set; }
        public Intent Intent { get; private set; }
        public bool IsImmutable => false;
        public long LastChangedTimestamp { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly ShortcutInfo info = new ShortcutInfo();
            public Builder(Context context, string id) { info.Id = id; }
            public Builder SetShortLabel(string shortLabel) { info.ShortLabel = shortLabel; return this; }
            public Builder SetIntent(Intent intent) { info.Intent = intent; return this; }
            public ShortcutInfo Build() { info.LastChangedTimestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds(); return info; }
        }
    }
}
