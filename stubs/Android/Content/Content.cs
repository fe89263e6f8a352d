// Stand-in for Android.Content of Mono.Android: Context and ContextWrapper (system services, resources, preferences kept in a file, starting activities on the device), Intent with its extras, and the small interfaces and enums the app uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";
        public const string AlarmService = "alarm";
        public const string ClipboardService = "clipboard";
        public const string NotificationService = "notification";
        public const string ShortcutService = "shortcut";

        protected Context() { }
        protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Context ApplicationContext => Application.Context;
        public virtual Context BaseContext => this;
        public virtual Resources Resources { get; } = new Resources();
        public virtual AssetManager Assets { get; } = new AssetManager();
        public virtual string PackageName => Device.PackageName;
        public virtual PackageManager PackageManager { get; } = new PackageManager();
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
        public virtual Resources.Theme Theme { get; } = new Resources.Theme();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService: return new InputMethodManager();
                case LayoutInflaterService: return new LayoutInflater(this);
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                case AlarmService: return new AlarmManager();
                case ClipboardService: return ClipboardManager.Instance;
                case NotificationService: return NotificationManager.Instance;
                case ShortcutService: return ShortcutManager.Instance;
                default: return null;
            }
        }

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id);

        public virtual void StartActivity(Intent intent) => Device.Current.StartActivity(null, intent, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual void SendBroadcast(Intent intent) => Device.Current.SendBroadcast(this, intent);

        /// <summary>
        /// The mode is ignored, and each call gives a new object in this stub; Android returns one
        /// shared instance per name.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        /// <summary>
        /// The base context is ignored in this stub; an Android ContextWrapper sends its calls on
        /// to the base.
        /// </summary>
        public ContextWrapper(Context @base) { }
        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Flags]
    public enum ActivityFlags { NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, MultipleTask = 0x08000000, ClearTop = 0x04000000, ForwardResult = 0x02000000, ReorderToFront = 0x00020000, NoAnimation = 0x00010000, ClearTask = 0x00008000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Bundle extras = new Bundle();
        internal readonly List<string> Categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }
        
        // The activity class this intent names; null for an intent meant for another app.
        internal Type Component { get; set; }
        internal object Extra(string name) => extras.Values.TryGetValue(name, out var v) ? v : null;

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public string Package { get; set; }
        public Bundle Extras => extras.IsEmpty ? null : extras;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).Put(ExtraIntent, target).Put(ExtraTitle, title);

        Intent Put(string name, object value) { extras.Values[name] = value; return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);

        public string GetStringExtra(string name) => extras.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.GetBoolean(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => extras.GetDouble(name, defaultValue);

        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") + (Type != null ? "typ=" + Type + " " : "") + (Package != null ? "pkg=" + Package + " " : "") + (Component != null ? "cmp=" + Component.Name + " " : "") + "}";
    }

    public class IntentFilter : Java.Lang.Object
    {
        /// <summary>
        /// The action is not stored in this stub; on Android the filter matches intents with that
        /// action.
        /// </summary>
        public IntentFilter(string action) { }
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnKeyListener : Android.Runtime.IJavaObject
    {
        bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e);
    }

    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        bool Contains(string key);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    public enum FileCreationMode { Private = 0 }

    public enum TrimMemory { Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5 }

    // Preferences of one name, kept as JSON in the device's data folder so they last between runs.
    internal class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly object gate = new object();
        readonly string path;
        Dictionary<string, JsonElement> pending;

        public SharedPreferences(string name) { path = Path.Combine(Device.DataDir, "prefs-" + name + ".json"); }

        Dictionary<string, JsonElement> Load() => File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
        T Read<T>(string key, T defValue) { lock (gate) return Load().TryGetValue(key, out var v) ? v.Deserialize<T>() : defValue; }
        ISharedPreferencesEditor Put(string key, object value) { (pending ??= Load())[key] = JsonSerializer.SerializeToElement(value); return this; }

        /// <summary>
        /// The editor is the preferences object itself, so a second Edit drops unsaved changes from
        /// the first; on Android each Edit gives a separate editor.
        /// </summary>
        public ISharedPreferencesEditor Edit() { pending = null; return this; }
        public string GetString(string key, string defValue) => Read(key, defValue);
        public bool Contains(string key) { lock (gate) return Load().ContainsKey(key); }
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
        public ISharedPreferencesEditor Remove(string key) { (pending ??= Load()).Remove(key); return this; }
        /// <summary>
        /// Puts made before Clear are lost in this stub; on Android clear is applied first at
        /// commit time, whatever the call order.
        /// </summary>
        public ISharedPreferencesEditor Clear() { pending = new Dictionary<string, JsonElement>(); return this; }
        public bool Commit()
        {
            lock (gate)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(pending ?? Load()));
                pending = null;
                return true;
            }
        }
        /// <summary>
        /// The write is synchronous in this stub; on Android, Apply writes to disk in the
        /// background.
        /// </summary>
        public void Apply() => Commit();
    }

    public class ClipData : Java.Lang.Object
    {
        public static ClipData NewPlainText(string label, string text) => new ClipData { Text = text };
        internal string Text;
        public override string ToString() => Text;
    }

    public class ClipboardManager : Java.Lang.Object
    {
        internal static readonly ClipboardManager Instance = new ClipboardManager();
        public ClipData PrimaryClip { get; set; }
    }

    public partial class ContentResolver : Java.Lang.Object
    {
        /// <summary>
        /// Every uri is taken as a local file path in this stub; on Android, content: uris are
        /// opened through their content provider.
        /// </summary>
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.ToString().Replace("file://", ""));
    }
}
