// Stand-in for the Java VM behind JNI: the Java heap is a table of plain C# objects, a handle is a key into it (one per object,
// so handle equality is Java identity). Java classes are C# classes marked [JavaClass] (JavaSide folder), written in the shape
// of the Java classes, and method and field IDs resolve to their members by Java name and signature.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace JavaSide
{
    /// <summary>Marks a C# class or interface as the Java class of that name.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>A Java class: a Java-side C# type, a managed type, or a Java enum whose constants the binding names.</summary>
    public sealed class JClass
    {
        internal JClass(string name, Type type, Type enumBinding)
        {
            Name = name; Type = type;
            if (enumBinding != null)
                Constants = enumBinding.GetProperties(BindingFlags.Public | BindingFlags.Static)
                    .Where(p => p.PropertyType == enumBinding)
                    .Select((p, i) => new JEnum(this, p.GetCustomAttribute<RegisterAttribute>()?.Name ?? p.Name, i)).ToArray();
        }

        public string Name { get; }
        public Type Type { get; }
        public JEnum[] Constants { get; }

        public JEnum Constant(string name)
        {
            return Constants.FirstOrDefault(c => c.Name == name)
                ?? throw new Java.Lang.IllegalArgumentException("No enum constant " + Name.Replace('/', '.') + "." + name);
        }

        public bool IsInstance(object o) => Constants != null ? o is JEnum e && e.Class == this : Type.IsInstanceOfType(o);

        public override string ToString() => "class " + Name.Replace('/', '.');
    }

    /// <summary>A constant of a Java enum.</summary>
    public sealed class JEnum
    {
        internal JEnum(JClass cls, string name, int ordinal) { Class = cls; Name = name; Ordinal = ordinal; }
        public JClass Class { get; }
        public string Name { get; }
        public int Ordinal { get; }
        public string name() => Name;
        public int ordinal() => Ordinal;
        public override string ToString() => Name;

        public static JEnum Of(string className, string name) => Jvm.FindClass(className).Constant(name);
    }

    public static class Jvm
    {
        static readonly object gate = new object();
        /// <summary>
        /// Entries are never removed, so every object given a handle stays reachable for the life
        /// of the process, unlike a JVM heap where unreferenced objects are collected; slot 0 holds
        /// null so that Zero stays the null handle.
        /// </summary>
        static readonly List<object> objects = new List<object> { null };
        static readonly ConditionalWeakTable<object, StrongBox<IntPtr>> handles = new ConditionalWeakTable<object, StrongBox<IntPtr>>();
        static readonly Dictionary<string, IntPtr> strings = new Dictionary<string, IntPtr>();
        static readonly Dictionary<IntPtr, WeakReference<IJavaObject>> peers = new Dictionary<IntPtr, WeakReference<IJavaObject>>();
        static readonly Dictionary<string, JClass> classes = new Dictionary<string, JClass>();
        static readonly Dictionary<Type, JClass> classesByType = new Dictionary<Type, JClass>();
        static readonly List<Member> members = new List<Member> { null };
        static Dictionary<string, Type> javaSide;
        static readonly Dictionary<string, Type> registered = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        // ---- objects and handles

        public static IntPtr Handle(object o)
        {
            if (o == null) return IntPtr.Zero;
            lock (gate)
            {
                // Strings are looked up by content, so two distinct strings with equal text share
                // one handle and therefore one Java identity, as if every string were interned.
                if (o is string s && strings.TryGetValue(s, out var sh)) return sh;
                if (handles.TryGetValue(o, out var box)) return box.Value;
                var h = (IntPtr)objects.Count;
                objects.Add(o);
                handles.Add(o, new StrongBox<IntPtr>(h));
                if (o is string s2) strings[s2] = h;
                return h;
            }
        }

        /// <summary>The Java object behind a handle.</summary>
        public static object Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return null;
            lock (gate)
            {
                var i = (long)handle;
                if (i <= 0 || i >= objects.Count) throw new ArgumentException("Invalid JNI handle " + i);
                return objects[(int)i];
            }
        }

        /// <summary>The Java object a managed object stands for (itself, or the Java-side object of a peer).</summary>
        public static object Target(IJavaObject o) => o == null ? null : Target(o.Handle);

        static readonly Dictionary<Type, bool> bound = new Dictionary<Type, bool>();

        /// <summary>Whether a type binds a Java-side class (it or a base carries [Register(..., DoNotGenerateAcw = true)]).</summary>
        internal static bool IsBound(Type type)
        {
            lock (bound)
            {
                if (!bound.TryGetValue(type, out var b))
                {
                    for (var t = type; t != null && !b; t = t.BaseType)
                        b = t.GetCustomAttribute<RegisterAttribute>(false)?.DoNotGenerateAcw == true && t.Assembly != typeof(Jvm).Assembly;
                    bound[type] = b;
                }
                return b;
            }
        }

        internal static void RegisterPeer(IntPtr handle, IJavaObject peer)
        {
            lock (gate) peers[handle] = new WeakReference<IJavaObject>(peer);
        }

        /// <summary>The managed object for a handle: the registered peer, the object itself, or a new peer of the bound type.</summary>
        public static object GetObject(IntPtr handle, Type type)
        {
            if (handle == IntPtr.Zero) return null;
            lock (gate)
                if (peers.TryGetValue(handle, out var w) && w.TryGetTarget(out var p) && type.IsInstanceOfType(p))
                    return p;
            var target = Target(handle);
            if (type.IsInstanceOfType(target)) return target;
            var peerType = PeerType(target, type);
            var ctor = peerType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)
                ?? throw new InvalidCastException("No peer constructor on " + peerType + " for " + ClassOf(target).Name);
            lock (gate)
            {
                if (peers.TryGetValue(handle, out var w) && w.TryGetTarget(out var p) && type.IsInstanceOfType(p))
                    return p;
                return Unwrap(() => ctor.Invoke(new object[] { handle, JniHandleOwnership.DoNotTransfer }));
            }
        }

        static Type PeerType(object target, Type wanted)
        {
            for (var t = target is JEnum e ? null : target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                if (Registered(ClassOf(t).Name) is Type r && wanted.IsAssignableFrom(r) && !r.IsInterface)
                    return r;
            if (target is JEnum en && Registered(en.Class.Name) is Type er && wanted.IsAssignableFrom(er))
                return er;
            if (target is string && wanted.IsAssignableFrom(typeof(Java.Lang.String)))
                return typeof(Java.Lang.String);
            if (!wanted.IsInterface && !wanted.IsAbstract)
                return wanted;
            var connector = wanted.GetCustomAttribute<RegisterAttribute>()?.Connector;
            var invoker = !string.IsNullOrEmpty(connector) ? wanted.Assembly.GetType(connector.Split(',')[0].Trim()) : null;
            return invoker ?? wanted.Assembly.GetType(wanted.FullName + "Invoker")
                ?? throw new InvalidCastException("No managed type for " + ClassOf(target).Name + " as " + wanted);
        }

        /// <summary>Converts a Java object to the managed type a managed method takes.</summary>
        public static object ToManaged(object javaObject, Type type)
        {
            if (javaObject == null || type.IsPrimitive || type == typeof(string) || type.IsInstanceOfType(javaObject) && !(javaObject is string))
                return javaObject;
            return GetObject(Handle(javaObject), type);
        }

        /// <summary>Converts a managed value to the Java object it stands for.</summary>
        public static object ToJava(object managed) => managed is IJavaObject j ? Target(j) : managed;

        // ---- classes

        public static JClass FindClass(string name)
        {
            lock (gate)
            {
                if (classes.TryGetValue(name, out var c)) return c;
                if (javaSide == null)
                    javaSide = typeof(Jvm).Assembly.GetTypes().Where(t => t.GetCustomAttribute<JavaClassAttribute>() != null)
                        .ToDictionary(t => t.GetCustomAttribute<JavaClassAttribute>().Name);
                Type type;
                // A name that matches no branch below throws NoClassDefFoundError at once as a
                // managed exception, whereas JNI FindClass returns null and leaves the error
                // pending.
                if (javaSide.TryGetValue(name, out type)) c = new JClass(name, type, null);
                else if (name == "java/lang/String") c = new JClass(name, typeof(string), null);
                else if (name == "java/lang/Object") c = new JClass(name, typeof(object), null);
                else if ((type = Registered(name)) != null)
                    c = new JClass(name, type, typeof(Java.Lang.Enum).IsAssignableFrom(type) ? type : null);
                else throw new Java.Lang.NoClassDefFoundError(name);
                classes[name] = c;
                return c;
            }
        }

        public static JClass ClassOf(object o)
        {
            if (o is JEnum e) return e.Class;
            return ClassOf(o.GetType());
        }

        static JClass ClassOf(Type t)
        {
            lock (gate)
            {
                if (classesByType.TryGetValue(t, out var c)) return c;
                var name = JniName(t);
                c = classes.TryGetValue(name, out var k) && k.Type == t ? k : new JClass(name, t, null);
                return classesByType[t] = c;
            }
        }

        internal static IntPtr ClassHandle(Type t) => Handle(ClassOf(t));

        /// <summary>The managed type bound to a Java class name by [Register].</summary>
        internal static Type Registered(string name)
        {
            lock (gate)
            {
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!scanned.Add(a) || a.IsDynamic || a.GetName().Name.StartsWith("System") || a.GetName().Name.StartsWith("Microsoft")) continue;
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in types)
                        try
                        {
                            if (t.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r && r.Name.Contains('/')
                                && !(t.Name.EndsWith("Invoker") && t.GetInterfaces().Any(i => i.GetCustomAttribute<RegisterAttribute>()?.Name == r.Name)))
                                registered[r.Name] = t;
                        }
                        catch (SystemException) { }
                }
                return registered.TryGetValue(name, out var type) ? type : null;
            }
        }

        /// <summary>The JNI name of a type: its [JavaClass] or [Register] name, else its namespace and name in Java form.</summary>
        public static string JniName(Type t)
        {
            if (t == typeof(string)) return "java/lang/String";
            if (t == typeof(object)) return "java/lang/Object";
            if (t.IsArray) return "[" + Descriptor(t.GetElementType());
            var jc = t.GetCustomAttribute<JavaClassAttribute>();
            if (jc != null) return jc.Name;
            var r = t.GetCustomAttribute<RegisterAttribute>(false);
            if (r != null && r.Name.Contains('/')) return r.Name;
            var name = t.Name;
            if (t.IsInterface && name.Length > 1 && name[0] == 'I' && char.IsUpper(name[1])) name = name.Substring(1);
            if (t.IsNested) return JniName(t.DeclaringType) + "$" + name;
            var ns = (t.Namespace ?? "").ToLowerInvariant().Replace('.', '/');
            if (ns == "android/views" || ns.StartsWith("android/views/")) ns = "android/view" + ns.Substring(13);
            return ns.Length == 0 ? name : ns + "/" + name;
        }

        static string Descriptor(Type t)
        {
            if (t == typeof(bool)) return "Z";
            if (t == typeof(int)) return "I";
            if (t == typeof(long)) return "J";
            if (t == typeof(float)) return "F";
            if (t == typeof(double)) return "D";
            if (t == typeof(short)) return "S";
            if (t == typeof(char)) return "C";
            if (t == typeof(sbyte) || t == typeof(byte)) return "B";
            if (t == typeof(void)) return "V";
            var n = JniName(t);
            return n.StartsWith("[") ? n : "L" + n + ";";
        }

        // ---- members

        sealed class Member
        {
            public string[] Params;
            public string Return;
            public Type[] ParamTypes;
            public Func<object, object[], object> Invoke;
            public Action<object, object> Set;
        }

        internal static string[] ParseSignature(string sig, out string ret)
        {
            var list = new List<string>();
            int i = sig.IndexOf('(') + 1;
            while (sig[i] != ')')
            {
                int start = i;
                while (sig[i] == '[') i++;
                if (sig[i] == 'L') i = sig.IndexOf(';', i);
                i++;
                list.Add(sig.Substring(start, i - start));
            }
            ret = sig.Substring(i + 1);
            return list.ToArray();
        }

        // 2 = exact, 1 = loose (object, or a Java enum), 0 = no match.
        static int Match(string desc, Type t)
        {
            if (desc.Length == 1) return Descriptor(t) == desc ? 2 : 0;
            if (Descriptor(t) == desc) return 2;
            // Looser than JNI, which resolves only an exact signature: a string parameter also
            // takes Ljava/lang/CharSequence;, an object parameter takes any reference descriptor,
            // and a JEnum parameter takes any class descriptor, with the last two scoring 1
            // instead of 2.
            if (t == typeof(string)) return desc == "Ljava/lang/CharSequence;" ? 2 : 0;
            if (t == typeof(object) || t == typeof(JEnum) && desc[0] == 'L') return 1;
            if (desc[0] == '[' && t.IsArray) return Match(desc.Substring(1), t.GetElementType()) > 0 ? 1 : 0;
            return 0;
        }

        static MethodBase Best(IEnumerable<MethodBase> candidates, string[] ps)
        {
            MethodBase best = null; int bestScore = -1;
            foreach (var m in candidates)
            {
                var pars = m.GetParameters();
                if (pars.Length != ps.Length) continue;
                int score = 0;
                for (int i = 0; i < ps.Length && score >= 0; i++)
                {
                    var s = Match(ps[i], pars[i].ParameterType);
                    score = s == 0 ? -1 : score + s;
                }
                // The highest total wins and the earlier candidate keeps a tie. For example, with
                // (Ljava/lang/String;I) a (string, int) overload scores 4 and beats (object, int)
                // at 3, while a wrong arity or any 0 match is skipped. A call can therefore bind
                // to a method whose Java signature differs from sig.
                if (score > bestScore) { best = m; bestScore = score; }
            }
            return best;
        }

        static IEnumerable<Type> Hierarchy(Type t)
        {
            for (var b = t; b != null; b = b.BaseType) yield return b;
            foreach (var i in t.GetInterfaces()) yield return i;
        }

        internal static IntPtr MethodId(IntPtr cls, string name, string sig, bool isStatic)
        {
            var c = (JClass)Target(cls);
            var ps = ParseSignature(sig, out var ret);
            Member m = null;
            if (c.Constants != null)
                m = EnumMember(c, name, ps.Length, isStatic);
            else if (name == "<init>")
            {
                var ctor = (ConstructorInfo)Best(c.Type.GetConstructors(), ps);
                if (ctor != null) m = new Member { Invoke = (o, a) => ctor.Invoke(a), ParamTypes = ctor.GetParameters().Select(p => p.ParameterType).ToArray() };
            }
            else
            {
                var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
                // Only public members are searched, over the class, its bases and its interfaces,
                // so a signature that fits only a non-public method fails here, though JNI
                // GetMethodID would find it.
                var method = (MethodInfo)Best(Hierarchy(c.Type).SelectMany(t => t.GetMethods(flags)).Where(x => x.Name == name), ps);
                if (method != null) m = new Member { Invoke = method.Invoke, ParamTypes = method.GetParameters().Select(p => p.ParameterType).ToArray() };
                else if (!isStatic && ps.Length == 0 && (name == "toString" || name == "hashCode"))
                    m = new Member { Invoke = (o, a) => name == "toString" ? (object)o.ToString() : o.GetHashCode(), ParamTypes = new Type[0] };
                else if (!isStatic && ps.Length == 1 && name == "equals")
                    m = new Member { Invoke = (o, a) => o.Equals(a[0]), ParamTypes = new[] { typeof(object) } };
            }
            // Thrown directly, whereas JNI GetMethodID returns null with NoSuchMethodError
            // pending; FieldId does the same with NoSuchFieldError.
            if (m == null) throw new Java.Lang.NoSuchMethodError(c.Name.Replace('/', '.') + "." + name + sig + " (no Java-side implementation)");
            m.Params = ps; m.Return = ret;
            return Add(m);
        }

        static Member EnumMember(JClass c, string name, int count, bool isStatic)
        {
            if (isStatic && name == "values" && count == 0) return new Member { Invoke = (o, a) => c.Constants.Cast<object>().ToArray(), ParamTypes = new Type[0] };
            if (isStatic && name == "valueOf" && count == 1)
                return new Member { Invoke = (o, a) => c.Constant((string)a[0] ?? throw new Java.Lang.NullPointerException("Name is null")), ParamTypes = new[] { typeof(string) } };
            if (!isStatic && (name == "name" || name == "toString") && count == 0) return new Member { Invoke = (o, a) => ((JEnum)o).Name, ParamTypes = new Type[0] };
            if (!isStatic && name == "ordinal" && count == 0) return new Member { Invoke = (o, a) => ((JEnum)o).Ordinal, ParamTypes = new Type[0] };
            return null;
        }

        internal static IntPtr FieldId(IntPtr cls, string name, string sig, bool isStatic)
        {
            var c = (JClass)Target(cls);
            Member m = null;
            if (c.Constants != null && isStatic)
            {
                var k = c.Constant(name);
                m = new Member { Invoke = (o, a) => k };
            }
            else
            {
                var f = c.Type.GetField(name, BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance));
                if (f != null) m = new Member { Invoke = (o, a) => f.GetValue(o), Set = f.SetValue, ParamTypes = new[] { f.FieldType } };
            }
            if (m == null) throw new Java.Lang.NoSuchFieldError(c.Name.Replace('/', '.') + "." + name + " " + sig);
            m.Params = new[] { sig }; m.Return = sig;
            return Add(m);
        }

        static IntPtr Add(Member m)
        {
            lock (gate) { members.Add(m); return (IntPtr)(members.Count - 1); }
        }

        static Member MemberOf(IntPtr id)
        {
            lock (gate) return members[(int)id];
        }

        internal static unsafe object Invoke(IntPtr obj, IntPtr id, JValue* args)
        {
            var m = MemberOf(id);
            var target = Target(obj);
            var values = new object[m.Params.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = FromJValue(args[i], m.Params[i], m.ParamTypes[i]);
            return Unwrap(() => m.Invoke(target, values));
        }

        internal static object GetField(IntPtr obj, IntPtr id) => MemberOf(id).Invoke(Target(obj), null);

        internal static void SetField(IntPtr obj, IntPtr id, object value)
        {
            var m = MemberOf(id);
            if (value is IntPtr h && m.Return.Length > 1) value = Target(h);
            m.Set(Target(obj), value);
        }

        static object FromJValue(JValue v, string desc, Type type)
        {
            switch (desc[0])
            {
                case 'Z': return v.z;
                case 'B': return v.b;
                case 'C': return v.c;
                case 'S': return v.s;
                case 'I': return v.i;
                case 'J': return v.j;
                case 'F': return v.f;
                case 'D': return v.d;
            }
            var o = Target(v.l);
            return o == null || type.IsInstanceOfType(o) ? o : ToManaged(o, type);
        }

        static T Unwrap<T>(Func<T> f)
        {
            try { return f(); }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                // An exception from the Java-side member reaches the caller as a managed exception
                // at once, rather than being left pending for the caller to check as JNI does.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        // ---- Java calling managed code

        /// <summary>
        /// Calls, from the Java side, a Java method that a managed object implements: the method of its type (or of an
        /// interface it implements) whose [Register] gives that Java name and signature. Java objects passed become managed peers.
        /// </summary>
        public static object CallManaged(object target, string name, string sig, params object[] args)
        {
            var method = FindRegistered(target.GetType(), name, sig)
                ?? throw new Java.Lang.AbstractMethodError(target.GetType() + " does not implement " + name + sig);
            var pars = method.GetParameters();
            var values = new object[pars.Length];
            for (int i = 0; i < values.Length; i++)
                values[i] = ToManaged(args[i], pars[i].ParameterType);
            return ToJava(Unwrap(() => method.Invoke(target, values)));
        }

        static readonly Dictionary<(Type, string, string), MethodInfo> callbacks = new Dictionary<(Type, string, string), MethodInfo>();

        static MethodInfo FindRegistered(Type type, string name, string sig)
        {
            lock (callbacks)
            {
                if (!callbacks.TryGetValue((type, name, sig), out var m))
                    callbacks[(type, name, sig)] = m = FindRegisteredUncached(type, name, sig);
                return m;
            }
        }

        static MethodInfo FindRegisteredUncached(Type type, string name, string sig)
        {
            foreach (var i in type.GetInterfaces())
                foreach (var im in i.GetMethods())
                {
                    var r = im.GetCustomAttribute<RegisterAttribute>();
                    if (r != null && r.Name == name && r.Signature == sig)
                    {
                        var map = type.GetInterfaceMap(i);
                        return map.TargetMethods[Array.IndexOf(map.InterfaceMethods, im)];
                    }
                }
            return type.GetMethods().FirstOrDefault(m => m.GetCustomAttribute<RegisterAttribute>() is RegisterAttribute r && r.Name == name && r.Signature == sig);
        }
    }
}
