// Stand-in for the java.lang core of Mono.Android (Enum, String, ICharSequence, Throwable and the exception types), the
// collection and CharSequence helpers of Android.Runtime, and Java.Interop's TypeManager and Export attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using JavaSide;

namespace Java.Lang
{
    public abstract class Enum : Object
    {
        protected Enum() { }
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface ICharSequence : IJavaObject
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    [Register("java/lang/String", DoNotGenerateAcw = true)]
    public sealed class String : Object, ICharSequence
    {
        public String(string value) : base(Jvm.Handle(value ?? ""), JniHandleOwnership.DoNotTransfer) { }
        internal String(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public char CharAt(int index) => ToString()[index];
        public int Length() => ToString().Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(ToString().Substring(start, end - start));
        public override string ToString() => (string)Jvm.Target(Handle);
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, Throwable cause) : base(message, cause) { }
        /// <summary>
        /// Ignores the handle and makes a new exception with no message or cause, whose Handle maps
        /// this managed object; the real constructor wraps the existing Java throwable.
        /// </summary>
        protected Throwable(IntPtr javaReference, JniHandleOwnership transfer) { }
        public IntPtr Handle => Jvm.Handle(this);
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        protected Exception(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        protected RuntimeException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    public class NoClassDefFoundError : Error
    {
        public NoClassDefFoundError(string message) : base(message) { }
    }

    public class NoSuchMethodError : Error
    {
        public NoSuchMethodError(string message) : base(message) { }
    }

    public class NoSuchFieldError : Error
    {
        public NoSuchFieldError(string message) : base(message) { }
    }

    public class AbstractMethodError : Error
    {
        public AbstractMethodError(string message) : base(message) { }
    }
}

namespace Android.Runtime
{
    public static class CharSequence
    {
        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] val)
            => val?.Select(s => s == null ? null : (Java.Lang.ICharSequence)new Java.Lang.String(s)).ToArray();
    }

    /// <summary>A java.util.Set seen from C#; on the Java side a set is a HashSet&lt;object&gt; of Java objects.</summary>
    public class JavaSet : Java.Lang.Object, ICollection
    {
        public JavaSet(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        IEnumerable Items => (IEnumerable)Jvm.Target(Handle);

        public static ICollection FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => handle == IntPtr.Zero ? null : new JavaSet(handle, JniHandleOwnership.DoNotRegister);

        public static IntPtr ToLocalJniHandle(ICollection items)
            => items == null ? IntPtr.Zero : Jvm.Handle(new HashSet<object>(items.Cast<object>().Select(Jvm.ToJava)));

        public int Count => Items.Cast<object>().Count();
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public void CopyTo(Array array, int index) { foreach (var o in this) array.SetValue(o, index++); }
        public IEnumerator GetEnumerator()
        {
            foreach (var o in Items) yield return Jvm.ToManaged(o, typeof(Java.Lang.Object));
        }
    }

    /// <summary>A java.util.Collection made from a C# collection; on the Java side it is a List&lt;object&gt; of Java objects.</summary>
    public class JavaCollection<T>
    {
        public static IntPtr ToLocalJniHandle(ICollection<T> items)
            => items == null ? IntPtr.Zero : Jvm.Handle(items.Select(i => Jvm.ToJava(i)).ToList());
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Java.Interop
{
    public static class TypeManager
    {
        /// <summary>
        /// Does nothing, so the lookups are never consulted; the real method registers them for
        /// resolving Java type names to managed types.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        /// <summary>Mappings are "java/name:Managed.Type, Assembly" lines.</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
            => mappings.FirstOrDefault(m => m.StartsWith(javaType + ":"))?.Substring(javaType.Length + 1);
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
