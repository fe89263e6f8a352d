// Stand-in for the Java.Lang types of Mono.Android that the app calls (Runnable, Thread and its uncaught-exception handler, Integer, Math).
using System;

namespace Java.Lang
{
    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable() { }
        public Runnable(Action handler) { action = handler; }
        public virtual void Run() { action?.Invoke(); }
    }

    public class Thread : Object
    {
        public interface IUncaughtExceptionHandler : Android.Runtime.IJavaObject
        {
            void UncaughtException(Thread thread, Throwable ex);
        }

        // Kept only: the stand-in has no Java exceptions of its own to hand to it.
        public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }
    }

    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
    }

    public static class Math
    {
        public static int Abs(int a) => System.Math.Abs(a);
        public static float Abs(float a) => System.Math.Abs(a);
        public static double Abs(double a) => System.Math.Abs(a);
        public static int Min(int a, int b) => System.Math.Min(a, b);
        public static float Min(float a, float b) => System.Math.Min(a, b);
        public static double Min(double a, double b) => System.Math.Min(a, b);
    }
}
