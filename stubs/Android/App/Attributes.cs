// Stand-in for the manifest attributes of Mono.Android (Android.App, Android.Content): the device reads [Application] and [Activity(MainLauncher, NoHistory)].
using System;
using Android.Content.PM;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Name { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
        public string[] Categories { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }
}

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public string Name { get; set; }
    }
}
