// Stand-in for Java.Lang.Object of Mono.Android: the base of every Java peer. The stand-in JNI runtime (this folder) gives each one a handle.
using System;
using Android.Runtime;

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
    public class Object : IJavaObject
    {
        public Object() { }

        protected Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; protected set; }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        protected virtual void Dispose(bool disposing) { }
    }
}
