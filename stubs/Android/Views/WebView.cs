// Stand-in for Android.Webkit's WebView of Mono.Android: it keeps the address it is asked to load (the device shows it) and its settings; nothing is fetched or rendered.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public ScrollbarStyles ScrollBarStyle { get; set; }
        public void LoadUrl(string url) => Url = url;
        public void SetWebViewClient(WebViewClient client) { }
        internal override string ScreenText => Url;
    }

    public class WebViewClient : Java.Lang.Object { }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public int MinimumFontSize { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public void SetSupportZoom(bool support) { }
    }
}

namespace Android.Views
{
    public enum ScrollbarStyles { InsideOverlay = 0, InsideInset = 16777216, OutsideOverlay = 33554432, OutsideInset = 50331648 }
}
