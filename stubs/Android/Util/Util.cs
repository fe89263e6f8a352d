// Stand-in for Android.Util of Mono.Android: attribute sets of inflated views, display metrics of the stand-in screen (1080 x 1920, density 3), TypedValue, Base64 and Log.
using System;

namespace Android.Util
{
    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        internal static readonly DisplayMetrics Screen = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3 };
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3 }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }

    [Flags] public enum Base64Flags { Default = 0, NoPadding = 1, NoWrap = 2 }

    public static class Base64
    {
        public static byte[] Decode(string str, Base64Flags flags) => Convert.FromBase64String(str);
        /// <summary>
        /// The flags are ignored, so the output never wraps, while Android's Default breaks lines
        /// every 76 characters.
        /// </summary>
        public static string EncodeToString(byte[] input, Base64Flags flags) => Convert.ToBase64String(input);
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) => 0;
        public static int Error(string tag, string msg) { Console.Error.WriteLine(tag + ": " + msg); return 0; }
    }
}
