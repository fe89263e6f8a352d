// Stand-in for Java.Lang.Object of Mono.Android: the base of every Java peer. The stand-in JNI runtime (this folder) gives each one a handle.
// An object made in C# is its own Java object; an object of a bound class (one whose [Register] says DoNotGenerateAcw) made
// through the (IntPtr, JniHandleOwnership) constructor is a peer of the Java-side object behind that handle (JavaSide.Jvm).
using System;
using Android.Runtime;
using JavaSide;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2, DoNotRegister = 16 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}

namespace Java.Lang
{
    public interface IObject : IJavaObject
    {
    }

    public class Object : IObject
    {
        IntPtr handle;
        readonly bool peer;

        public Object() { }

        protected Object(IntPtr handle, JniHandleOwnership transfer)
        {
            peer = true;
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle
        {
            get
            {
                // Unlike Mono.Android, whose constructor creates the Java instance, an object made
                // in C# gets its handle here on first read, and a bound peer made with a zero
                // handle keeps Zero.
                if (handle == IntPtr.Zero && (!peer || !Jvm.IsBound(GetType())))
                    handle = Jvm.Handle(this);
                return handle;
            }
            protected set { SetHandle(value, JniHandleOwnership.DoNotTransfer); }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero && (transfer & JniHandleOwnership.DoNotRegister) == 0)
                Jvm.RegisterPeer(value, this);
        }

        protected virtual IntPtr ThresholdClass => Jvm.ClassHandle(GetType());

        protected virtual Type ThresholdType => typeof(Object);

        /// <summary>
        /// The transfer argument is ignored and no reference is released, whereas Mono.Android
        /// deletes a local reference passed with TransferLocalRef.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T)Jvm.GetObject(handle, typeof(T));
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public override string ToString()
        {
            var target = peer ? Jvm.Target(handle) : null;
            return target != null ? target.ToString() : base.ToString();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var target = peer ? Jvm.Target(handle) : null;
            return target != null && obj is Object other && other.peer && target.Equals(Jvm.Target(other.handle));
        }

        public override int GetHashCode()
        {
            var target = peer ? Jvm.Target(handle) : null;
            return target != null ? target.GetHashCode() : base.GetHashCode();
        }

        // Xamarin's boxing of values into Java objects (java.lang.Integer and the like), e.g. `view.Tag = position; (int)view.Tag`.
        public static implicit operator Object(int value) => new Boxed(value);
        public static implicit operator Object(long value) => new Boxed(value);
        public static implicit operator Object(bool value) => new Boxed(value);
        public static implicit operator Object(double value) => new Boxed(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static explicit operator int(Object value) => (int)((Boxed)value).Value;
        public static explicit operator long(Object value) => (long)((Boxed)value).Value;
        public static explicit operator bool(Object value) => (bool)((Boxed)value).Value;
        public static explicit operator double(Object value) => (double)((Boxed)value).Value;
        public static explicit operator string(Object value) => value?.ToString();

        sealed class Boxed : Object
        {
            internal readonly object Value;
            internal Boxed(object value) { Value = value; }
            public override string ToString() => Value is bool b ? (b ? "true" : "false") : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
            public override bool Equals(object obj) => obj is Boxed o && Value.Equals(o.Value);
            public override int GetHashCode() => Value.GetHashCode();
        }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        /// <summary>
        /// Does nothing, unlike Mono.Android, which drops the Java reference and unregisters the
        /// peer here.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }
}
