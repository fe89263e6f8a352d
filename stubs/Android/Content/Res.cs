// Stand-in for Android.Content.Res (Resources, AssetManager, Configuration) of Mono.Android, and the resource table that maps the app's R (the class Resource in the app assembly) to the files of its Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics => DisplayMetrics.Screen;
        public string GetString(int id) => ResourceTable.GetString(id);
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => ResourceTable.Format(GetString(id), formatArgs);
        public Color GetColor(int id) => ResourceTable.GetColor(id);
        public Color GetColor(int id, Theme theme) => ResourceTable.GetColor(id);

        public class Theme : Java.Lang.Object { }

        public class NotFoundException : Java.Lang.RuntimeException { public NotFoundException(string message) : base(message) { } }
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(System.IO.Path.Combine(ResourceTable.AppDir ?? "", "Assets", fileName));
    }

    // The app's resources: R constants read by reflection, values and layouts read from <app dir>/Resources.
    internal static class ResourceTable
    {
        static Type resource;
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static readonly Dictionary<string, Dictionary<string, string>> values = new Dictionary<string, Dictionary<string, string>>();
        static readonly Dictionary<string, int> generatedIds = new Dictionary<string, int>();
        static readonly object gate = new object();

        public static Assembly App { get; private set; }
        public static string AppDir { get; private set; }

        public static void Load(Assembly app)
        {
            lock (gate)
            {
                App = app;
                AppDir = System.IO.Path.GetDirectoryName(app.Location);
                resource = Types(app).FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null && t.GetNestedType("Id") != null);
                names.Clear(); values.Clear();
                if (resource == null) return;
                foreach (var kind in resource.GetNestedTypes())
                    foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static))
                        if (f.IsLiteral && f.FieldType == typeof(int)) { int v = (int)f.GetRawConstantValue(); if (!names.ContainsKey(v)) names[v] = f.Name; }
            }
        }

        public static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        public static string NameOf(int id) => names.TryGetValue(id, out var n) ? n : null;

        // The value of Resource.KIND.NAME; the name matched exactly, else ignoring case.
        public static int IdOf(string kind, string name)
        {
            var type = resource?.GetNestedType(kind);
            if (type != null)
            {
                var f = type.GetField(name, BindingFlags.Public | BindingFlags.Static)
                    ?? type.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (f != null) return (int)f.GetRawConstantValue();
            }
            lock (gate)
            {
                var key = kind + "/" + name;
                if (!generatedIds.TryGetValue(key, out int id)) { id = 0x10000000 + generatedIds.Count; generatedIds[key] = id; names[id] = name; }
                return id;
            }
        }

        // A reference such as @+id/x, @string/x or @android:id/x, resolved to an id.
        public static int Reference(string value)
        {
            var s = value.TrimStart('@', '+');
            int colon = s.IndexOf(':'); if (colon >= 0) s = s.Substring(colon + 1);
            int slash = s.IndexOf('/');
            var kind = s.Substring(0, slash);
            // The platform's own ids (@android:id/x) are Android.Resource.Id's constants.
            var platform = colon >= 0 ? typeof(Android.Resource).GetNestedType(char.ToUpperInvariant(kind[0]) + kind.Substring(1))?.GetFields().FirstOrDefault(f => string.Equals(f.Name, s.Substring(slash + 1), StringComparison.OrdinalIgnoreCase)) : null;
            if (platform != null) return (int)platform.GetRawConstantValue();
            return IdOf(char.ToUpperInvariant(kind[0]) + kind.Substring(1), s.Substring(slash + 1));
        }

        // A drawable resource (@drawable/x): its Resources/drawable/x.xml says what it is (a layer-list, a shape); missing art is a blank drawable.
        public static Drawable DrawableOf(string reference)
        {
            var file = ResourceFile("Resources/drawable/" + reference.Substring(reference.IndexOf('/') + 1) + ".xml");
            var root = file == null ? null : XDocument.Load(file).Root.Name.LocalName;
            return root == "layer-list" ? new LayerDrawable() : root == "shape" ? new GradientDrawable() : new Drawable();
        }

        // The app's resource files are embedded in its assembly as "Resources/KIND/NAME.xml", as an APK carries them.
        public static Stream ResourceFile(string path)
        {
            var names = App?.GetManifestResourceNames() ?? new string[0];
            var found = names.FirstOrDefault(n => n == path) ?? names.FirstOrDefault(n => string.Equals(n, path, StringComparison.OrdinalIgnoreCase));
            return found == null ? null : App.GetManifestResourceStream(found);
        }

        public static Stream LayoutFile(int id)
        {
            var name = NameOf(id) ?? throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            return ResourceFile("Resources/layout/" + name + ".xml") ?? throw new Resources.NotFoundException("layout/" + name + " not found in the app");
        }

        // Entries of values/*.xml of one element kind (string, color...), by name.
        static Dictionary<string, string> Values(string element)
        {
            lock (gate)
            {
                if (values.TryGetValue(element, out var d)) return d;
                d = new Dictionary<string, string>();
                foreach (var f in App?.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/")) ?? new string[0])
                        foreach (var e in XDocument.Load(App.GetManifestResourceStream(f)).Root.Elements(element))
                            d[(string)e.Attribute("name")] = e.Value;
                values[element] = d;
                return d;
            }
        }

        public static string GetString(int id) => StringNamed(NameOf(id) ?? throw new Resources.NotFoundException("String resource ID #0x" + id.ToString("x")));

        public static string StringNamed(string name)
        {
            if (!Values("string").TryGetValue(name, out var s)) throw new Resources.NotFoundException("string/" + name);
            s = s.Trim();
            if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
        }

        // A layout attribute's value: @string/x read from the strings, anything else as written.
        public static string Text(string value) => value != null && value.StartsWith("@string/") ? StringNamed(value.Substring(8)) : value;

        public static Color GetColor(int id)
        {
            var name = NameOf(id);
            return name != null && Values("color").TryGetValue(name, out var c) ? Color.ParseColor(c.Trim()) : Color.Black;
        }

        // Java's %1$s / %d placeholders filled in order.
        public static string Format(string format, object[] args)
        {
            int i = 0;
            return System.Text.RegularExpressions.Regex.Replace(format, @"%(?:(\d+)\$)?[sd]", m => System.Convert.ToString(args[m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : i++]));
        }
    }
}

namespace Android.Runtime
{
    // Called from the static constructors of the app's R; resource ids need no updating on the stand-in.
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
