// Stand-in for Android.Net of Mono.Android: Uri (a parsed string), ConnectivityManager (the stand-in device is always online) and MailTo.
using System;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u.AbsolutePath : text;
        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Always true, and ActiveNetworkInfo is never null, whereas Android gives null with no
        /// active network.
        /// </summary>
        public bool IsConnected => true;
        public bool IsAvailable => true;
    }

    public class MailTo : Java.Lang.Object
    {
        MailTo(string to) { To = to; }
        public string To { get; }
        public static MailTo Parse(string url) => new MailTo(Uri.Parse(url).ToString().Substring(7).Split('?')[0]);
    }
}
