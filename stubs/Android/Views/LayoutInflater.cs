// Stand-in for Android.Views.LayoutInflater of Mono.Android: reads the app's Resources/layout/NAME.xml (NAME being the Resource.Layout constant's name) and builds stand-in views; android:id="@+id/x" becomes Resource.Id.x.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = XDocument.Load(ResourceTable.LayoutFile(resource)).Root;
            // With a null root, a merge layout here builds its children without a parent and
            // returns null, while Android throws InflateException.
            if (xml.Name.LocalName == "merge")
            {
                foreach (var child in xml.Elements()) Build(child, root);
                return root;
            }
            var view = Build(xml, null);
            // When a root is given but attachToRoot is false, the view gets no layout parameters
            // here, while Android sets ones the root generates from the layout's attributes.
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        View Build(XElement e, ViewGroup parent)
        {
            string tag = e.Name.LocalName;
            // These elements are skipped here, while Android gives the parent focus, sets a tag or
            // adds a fragment.
            if (tag == "requestFocus" || tag == "tag" || tag == "fragment") return null;
            View view;
            if (tag == "include")
            {
                view = Inflate(ResourceTable.Reference((string)e.Attribute("layout")), null, false);
                Apply(view, e);
                parent?.AddView(view);
                return view;
            }
            // An unknown class falls back to FrameLayout or View here, while Android throws
            // InflateException.
            var type = Resolve(tag == "view" ? (string)e.Attribute("class") : tag) ?? (e.HasElements ? typeof(FrameLayout) : typeof(View));
            view = Create(type, e);
            Apply(view, e);
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) Build(child, group);
            if (parent != null) view.LayoutParameters ??= Params(parent, e);
            parent?.AddView(view);
            return view;
        }

        // As on Android, a view inflated into a parent gets the parent's kind of layout parameters, sized by its layout_width and layout_height.
        static ViewGroup.LayoutParams Params(ViewGroup parent, XElement e)
        {
            int Size(string name) => (string)e.Attribute(A + name) is "match_parent" or "fill_parent" ? ViewGroup.LayoutParams.MatchParent : ViewGroup.LayoutParams.WrapContent;
            for (var t = parent.GetType(); ; t = t.BaseType)
            {
                var ctor = t.GetNestedType("LayoutParams")?.GetConstructor(new[] { typeof(int), typeof(int) });
                if (ctor != null) return (ViewGroup.LayoutParams)ctor.Invoke(new object[] { Size("layout_width"), Size("layout_height") });
            }
        }

        View Create(Type type, XElement e)
        {
            var attrs = new XmlAttributeSet(e);
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            View view = null;
            try
            {
                if (ctor != null) view = (View)ctor.Invoke(new object[] { Context, attrs });
                else if ((ctor = type.GetConstructor(new[] { typeof(Context) })) != null) view = (View)ctor.Invoke(new object[] { Context });
            }
            catch (TargetInvocationException x) { throw new InflateException("Error inflating class " + e.Name.LocalName, x.InnerException); }
            if (view != null) { view.Context ??= Context; return view; }
            throw new InflateException("Error inflating class " + e.Name.LocalName + ": no (Context, IAttributeSet) constructor");
        }

        static void Apply(View view, XElement e)
        {
            foreach (var a in e.Attributes().Where(a => a.Name.Namespace == A))
            {
                string v = a.Value;
                switch (a.Name.LocalName)
                {
                    case "id": view.Id = view.LayoutId = ResourceTable.Reference(v); break;
                    case "visibility": view.Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
                    case "enabled": view.Enabled = v == "true"; break;
                    case "clickable": view.Clickable = v == "true"; break;
                    case "focusable": view.Focusable = v == "true"; break;
                    case "focusableInTouchMode": view.FocusableInTouchMode = v == "true"; break;
                    case "text": if (view is TextView t) t.Text = ResourceTable.Text(v); break;
                    case "hint": if (view is TextView h) h.Hint = ResourceTable.Text(v); break;
                    case "checked": if (view is CompoundButton c) c.Checked = v == "true"; break;
                    case "orientation": if (view is LinearLayout l) l.Orientation = v == "vertical" ? Orientation.Vertical : Orientation.Horizontal; break;
                    // Only drawable references are applied, so colour backgrounds are ignored,
                    // unlike Android.
                    case "background": if (v.StartsWith("@drawable/")) view.Background = ResourceTable.DrawableOf(v); break;
                }
            }
        }

        // The stand-in, the app and the libraries the app references that build on the stand-in (the calendar widget...).
        static IEnumerable<Assembly> ViewAssemblies(Assembly own, Assembly app)
        {
            yield return own;
            if (app == null) yield break;
            yield return app;
            foreach (var name in app.GetReferencedAssemblies())
            {
                Assembly a;
                try { a = Assembly.Load(name); } catch (Exception) { continue; }
                if (a != own && a.GetReferencedAssemblies().Any(r => r.Name == own.GetName().Name)) yield return a;
            }
        }

        // An element name: a widget's short name (TextView), or a full name of the app's or the stand-in's views, Java or .NET spelling.
        static Type Resolve(string tag)
        {
            lock (types)
            {
                if (types.TryGetValue(tag, out var t)) return t;
                var own = typeof(View).Assembly;
                var app = ResourceTable.App;
                if (!tag.Contains('.'))
                    t = own.GetType("Android.Widget." + tag) ?? own.GetType("Android.Views." + tag) ?? own.GetType("Android.Webkit." + tag);
                else
                {
                    var views = ViewAssemblies(own, app).SelectMany(ResourceTable.Types).Where(x => typeof(View).IsAssignableFrom(x)).ToList();
                    var dotted = tag.Replace('$', '.');
                    t = views.FirstOrDefault(x => x.FullName.Replace('+', '.') == dotted || x.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name.Replace('/', '.') == dotted)
                        ?? views.FirstOrDefault(x => string.Equals(x.FullName.Replace('+', '.'), dotted, StringComparison.OrdinalIgnoreCase));
                    if (t == null)
                    {
                        var simple = dotted.Substring(dotted.LastIndexOf('.') + 1);
                        var named = views.Where(x => x.Name == simple).ToList();
                        if (named.Count == 1) t = named[0];
                    }
                }
                types[tag] = t;
                return t;
            }
        }
    }

    public class InflateException : Exception
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message, inner) { }
    }

    internal class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XElement element;
        public XmlAttributeSet(XElement element) { this.element = element; }
        public string GetAttributeValue(string namespaceUri, string name) => (string)element.Attribute(XName.Get(name, namespaceUri ?? ""));
    }
}
