// Stand-in for Android.Runtime.JNIEnv, JValue, RegisterAttribute and JNINativeWrapper of Mono.Android: the JNI calls the
// generated binding glue makes, carried out on the stand-in Java heap (JavaSide.Jvm). Local and global references are the
// handles themselves, so deleting one does nothing.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JavaSide;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal sbyte b;
        [FieldOffset(0)] internal char c;
        [FieldOffset(0)] internal short s;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal double d;
        [FieldOffset(0)] internal IntPtr l;

        public JValue(bool value) { this = default; z = value; }
        public JValue(sbyte value) { this = default; b = value; }
        public JValue(char value) { this = default; c = value; }
        public JValue(short value) { this = default; s = value; }
        public JValue(int value) { this = default; i = value; }
        public JValue(long value) { this = default; j = value; }
        public JValue(float value) { this = default; f = value; }
        public JValue(double value) { this = default; d = value; }
        public JValue(IntPtr value) { this = default; l = value; }
        public JValue(IJavaObject value) { this = default; l = value == null ? IntPtr.Zero : value.Handle; }
    }

    /// <summary>
    /// CreateDelegate hands back the delegate as is; the real one wraps it so managed exceptions
    /// are caught before they reach Java.
    /// </summary>
    public static class JNINativeWrapper
    {
        // Java never calls into managed code through registered natives here: the Java side calls managed objects directly.
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static unsafe class JNIEnv
    {
        // ---- classes and member IDs

        public static IntPtr FindClass(string classname) => Jvm.Handle(Jvm.FindClass(classname));

        public static IntPtr FindClass(string className, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = FindClass(className);
            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Jvm.MethodId(kls, name, signature, false);
        public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string signature) => Jvm.MethodId(jclass, name, signature, true);
        public static IntPtr GetFieldID(IntPtr jclass, string name, string signature) => Jvm.FieldId(jclass, name, signature, false);
        public static IntPtr GetStaticFieldID(IntPtr jclass, string name, string signature) => Jvm.FieldId(jclass, name, signature, true);

        /// <summary>
        /// Returns the JNI name of the nearest type, starting with type itself, that declares
        /// RegisterAttribute. An unregistered subclass therefore gets its registered base's name,
        /// and StartCreateInstance(Type, …) builds that base Java class; the real method gives the
        /// subclass its own Java name.
        /// </summary>
        public static string GetJniName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsDefined(typeof(RegisterAttribute), false))
                    return Jvm.JniName(t);
            return Jvm.JniName(type);
        }

        // ---- objects

        public static IntPtr GetObjectClass(IntPtr jobject) => Jvm.Handle(Jvm.ClassOf(Jvm.Target(jobject)));

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => ((JClass)Jvm.Target(clazz)).IsInstance(Jvm.Target(obj));

        public static string GetClassNameFromInstance(IntPtr jobject) => Jvm.ClassOf(Jvm.Target(jobject)).Name.Replace('/', '.');

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static void DeleteGlobalRef(IntPtr jobject) { }

        public static IntPtr NewString(string text) => Jvm.Handle(text);
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => (string)Jvm.Target(value);

        // ---- object creation: the Java constructor runs in StartCreateInstance

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters)
            => Jvm.Handle(Jvm.Invoke(IntPtr.Zero, constructorId, constructorParameters));

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
            fixed (JValue* p = constructorParameters) return StartCreateInstance(jclass, constructorId, p);
        }

        public static IntPtr StartCreateInstance(IntPtr jclass, string constructorSignature, JValue* constructorParameters)
            => StartCreateInstance(jclass, GetMethodID(jclass, "<init>", constructorSignature), constructorParameters);

        public static IntPtr StartCreateInstance(IntPtr jclass, string constructorSignature, params JValue[] constructorParameters)
        {
            fixed (JValue* p = constructorParameters) return StartCreateInstance(jclass, constructorSignature, p);
        }

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters)
            => StartCreateInstance(FindClass(GetJniName(type)), jniCtorSignature, constructorParameters);

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters)
        {
            fixed (JValue* p = constructorParameters) return StartCreateInstance(type, jniCtorSignature, p);
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, string jniCtorSignature, JValue* constructorParameters) { }
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, string jniCtorSignature, params JValue[] constructorParameters) { }

        // ---- calls

        static object Call(IntPtr obj, IntPtr method, JValue* args) => Jvm.Invoke(obj, method, args);

        static object Call(IntPtr obj, IntPtr method, JValue[] args)
        {
            fixed (JValue* p = args) return Jvm.Invoke(obj, method, p);
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => Call(jobject, jmethod, (JValue*)null);
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Call(jobject, jmethod, parms);
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => Call(jobject, jmethod, parms);
        /// <summary>
        /// The class argument is ignored, and the call dispatches through Jvm.Invoke like a virtual
        /// call; real JNI runs the given class's implementation and bypasses overrides. The
        /// nonvirtual object, boolean and int calls below behave the same.
        /// </summary>
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Call(jobject, jmethod, (JValue*)null);
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Call(jobject, jmethod, parms);
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => Call(jobject, jmethod, parms);

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => Jvm.Handle(Call(jobject, jmethod, (JValue*)null));
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Jvm.Handle(Call(jobject, jmethod, parms));
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => Jvm.Handle(Call(jobject, jmethod, parms));
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallObjectMethod(jobject, jmethod);
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallObjectMethod(jobject, jmethod, parms);
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallObjectMethod(jobject, jmethod, parms);

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => (bool)Call(jobject, jmethod, (JValue*)null);
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (bool)Call(jobject, jmethod, parms);
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => (bool)Call(jobject, jmethod, parms);
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallBooleanMethod(jobject, jmethod);
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallBooleanMethod(jobject, jmethod, parms);

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => (int)Call(jobject, jmethod, (JValue*)null);
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => (int)Call(jobject, jmethod, parms);
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => (int)Call(jobject, jmethod, parms);
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallIntMethod(jobject, jmethod);
        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallIntMethod(jobject, jmethod, parms);

        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => Jvm.Handle(Call(IntPtr.Zero, jmethod, (JValue*)null));
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => Jvm.Handle(Call(IntPtr.Zero, jmethod, parms));
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => Jvm.Handle(Call(IntPtr.Zero, jmethod, parms));

        // ---- fields

        public static IntPtr GetStaticObjectField(IntPtr jclass, IntPtr jfieldID) => Jvm.Handle(Jvm.GetField(IntPtr.Zero, jfieldID));
        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => Jvm.Handle(Jvm.GetField(jobject, jfieldID));
        public static int GetIntField(IntPtr jobject, IntPtr jfieldID) => (int)Jvm.GetField(jobject, jfieldID);
        public static long GetLongField(IntPtr jobject, IntPtr jfieldID) => (long)Jvm.GetField(jobject, jfieldID);
        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val) => Jvm.SetField(jobject, jfieldID, val);
        public static void SetField(IntPtr jobject, IntPtr jfieldID, int val) => Jvm.SetField(jobject, jfieldID, val);
        public static void SetField(IntPtr jobject, IntPtr jfieldID, long val) => Jvm.SetField(jobject, jfieldID, val);
        public static void SetField(IntPtr jobject, IntPtr jfieldID, bool val) => Jvm.SetField(jobject, jfieldID, val);

        // ---- arrays: a Java array is an object[] of Java objects (or a primitive array)

        public static IntPtr NewArray<T>(T[] array)
        {
            if (array == null) return IntPtr.Zero;
            if (typeof(T).IsPrimitive) return Jvm.Handle(array.Clone());
            var java = new object[array.Length];
            for (int i = 0; i < array.Length; i++) java[i] = Jvm.ToJava(array[i]);
            return Jvm.Handle(java);
        }

        public static void CopyArray<T>(IntPtr src, T[] dest)
        {
            var java = (Array)Jvm.Target(src);
            for (int i = 0; i < dest.Length && i < java.Length; i++)
                dest[i] = (T)Jvm.ToManaged(java.GetValue(i), typeof(T));
        }

        public static void CopyArray<T>(T[] src, IntPtr dest)
        {
            var java = (Array)Jvm.Target(dest);
            for (int i = 0; i < src.Length && i < java.Length; i++)
                java.SetValue(typeof(T).IsPrimitive ? src[i] : Jvm.ToJava(src[i]), i);
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            var java = (Array)Jvm.Target(array_ptr);
            if (java == null) return null;
            var result = Array.CreateInstance(element_type, java.Length);
            for (int i = 0; i < java.Length; i++)
                result.SetValue(Jvm.ToManaged(java.GetValue(i), element_type), i);
            return result;
        }
    }
}
