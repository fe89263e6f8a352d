// Stand-ins for the smaller Android-only libraries the app uses: Pushwoosh (no push service on the stand-in device), App Center (analytics and crash reports go nowhere), Lottie (animation view), the image cropper (Xamarin.Android.ImageCropper; its crop screen needs a gallery app, which is not installed), AutofitTextView, and the support annotations.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Pushwoosh.Function
{
    public class Result : Java.Lang.Object
    {
        internal Result(bool success) { IsSuccess = success; }
        public bool IsSuccess { get; }
    }

    public interface ICallback : Android.Runtime.IJavaObject
    {
        void Process(Result result);
    }
}

namespace Pushwoosh.Tags
{
    public class TagsBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public class Builder : Java.Lang.Object
        {
            readonly TagsBundle bundle = new TagsBundle();
            public Builder PutString(string key, string value) { bundle.Values[key] = value; return this; }
            public TagsBundle Build() => bundle;
        }
    }
}

namespace Pushwoosh
{
    // The push service: the stand-in device has none, so registering fails and tags stay on the device.
    public class PushNotificationsManager : Java.Lang.Object
    {
        public static PushNotificationsManager Instance { get; } = new PushNotificationsManager();
        internal readonly Dictionary<string, string> Tags = new Dictionary<string, string>();
        public void RegisterForPushNotifications(Pushwoosh.Function.ICallback callback) => Device.Queue.Post(() => callback?.Process(new Pushwoosh.Function.Result(false)), 0);
        public void RegisterForPushNotifications() { }
        public void UnregisterForPushNotifications() { }
        public void SendTags(Pushwoosh.Tags.TagsBundle tags) { lock (Tags) foreach (var kv in tags.Values) Tags[kv.Key] = kv.Value; }
    }
}

namespace Pushwoosh.InApp
{
    public class PushwooshInApp : Java.Lang.Object
    {
        public static PushwooshInApp Instance { get; } = new PushwooshInApp();
        public string UserId { get; set; }
        /// <summary>
        /// The event is dropped in this stub, and UserId is only stored; the library sends both to
        /// the Pushwoosh service.
        /// </summary>
        public void PostEvent(string @event, Pushwoosh.Tags.TagsBundle attributes) { }
    }
}

namespace Pushwoosh.Notification
{
    public class PushMessage : Java.Lang.Object
    {
        public PushMessage(string message, string customData) { Message = message; CustomData = customData; }
        public string Message { get; }
        /// <summary>
        /// This is always null in this stub; the library returns the push's header text.
        /// </summary>
        public string Header => null;
        public string CustomData { get; }
    }

    // Receives a push: OnMessageReceived first (true keeps it from showing); opening it runs StartActivityForPushMessage, which by default starts the app.
    public class NotificationServiceExtension : Java.Lang.Object
    {
        public NotificationServiceExtension() { }
        protected NotificationServiceExtension(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context ApplicationContext => Application.Context;
        protected bool IsAppOnForeground => Device.Current?.Top != null;
        protected virtual bool OnMessageReceived(PushMessage message) => false;
        protected virtual void StartActivityForPushMessage(PushMessage message)
        {
            var launch = ApplicationContext.PackageManager.GetLaunchIntentForPackage(ApplicationContext.PackageName);
            if (launch != null) ApplicationContext.StartActivity(launch.AddFlags(ActivityFlags.NewTask));
        }

        internal bool Receive(PushMessage message) => OnMessageReceived(message);
        internal void Open(PushMessage message) => StartActivityForPushMessage(message);
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null) { }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) { }
    }
}

namespace Com.Airbnb.Lottie
{
    public class LottieAnimationView : ImageView
    {
        public LottieAnimationView(Context context) : base(context) { }
        public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Animation { get; private set; }
        public void SetAnimation(string assetName) => Animation = assetName;
        public void SetAnimation(int rawRes) => Animation = Android.Content.Res.ResourceTable.NameOf(rawRes);
        /// <summary>
        /// This does nothing in this stub, so no animation ever plays; Lottie starts playback of
        /// the loaded animation.
        /// </summary>
        public void PlayAnimation() { }
    }
}

namespace Xamarin.Android.ImageCropper
{
    public class CropImageView : global::Android.Widget.ImageView
    {
        public CropImageView(global::Android.Content.Context context) : base(context) { }
        public CropImageView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public sealed class Guidelines : Java.Lang.Object
        {
            Guidelines() { }
            public static Guidelines On { get; } = new Guidelines();
        }
    }

    public static class CropImage
    {
        const int CropImageActivityRequestCode = 203;

        public static ActivityBuilder Activity() => new ActivityBuilder();

        public static ActivityResult GetActivityResult(global::Android.Content.Intent data) => data?.Extra("CROP_IMAGE_EXTRA_RESULT") as ActivityResult;

        public class ActivityBuilder : Java.Lang.Object
        {
            /// <summary>
            /// The guidelines are ignored in this stub; the library shows them on its crop screen.
            /// </summary>
            public ActivityBuilder SetGuidelines(CropImageView.Guidelines guidelines) => this;

            // The crop screen first asks a gallery or camera app for the picture; the stand-in device has none.
            public void Start(global::Android.App.Activity activity) => activity.StartActivityForResult(new global::Android.Content.Intent(global::Android.Content.Intent.ActionGetContent).SetType("image/*"), CropImageActivityRequestCode);
        }

        public class ActivityResult : Java.Lang.Object
        {
            public global::Android.Net.Uri Uri { get; internal set; }
            public Exception Error { get; internal set; }
        }
    }
}

namespace ME.Grantland.Widget
{
    /// <summary>
    /// This is a plain TextView in this stub; its text is not shrunk to fit the view's width, as
    /// AutofitTextView does.
    /// </summary>
    public class AutofitTextView : TextView
    {
        public AutofitTextView(Context context) : base(context) { }
        public AutofitTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AutofitTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Support.Annotation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class MainThreadAttribute : Attribute { }
}
