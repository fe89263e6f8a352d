/*
 * Shows the forgot-password page inside an embedded web view, in portrait only, with the
 * organisation logo and a title above it. OnCreate sets the layout and orientation and then
 * LoadData wires up the views, and the back button acts like the system Back key.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;



namespace PrideRio.Droid
{
    [Activity(Label = "ForgotPasswordActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ForgotPasswordActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ForgotPassword);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            LoadData();
        }

        private void LoadData()
        {
            Button backButton = FindViewById<Button>(Resource.Id.btnback);
            // The back button's label is drawn with the icon font, so its text shows as a glyph.
            Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            backButton.Typeface = font;

            ImageView img_org_logo = FindViewById<ImageView>(Resource.Id.org_log);

            // The logo comes from a bitmap kept on MainApp; when none is loaded, the layout's
            // default image stays.
            if (MainApp.ImageBitmap != null)
            {
                img_org_logo.SetImageBitmap(MainApp.ImageBitmap);
            }

            TextView tv_heading = FindViewById<TextView>(Resource.Id.mainheadingtxt);
            tv_heading.Text = "Forgot Password";

            WebView webView = FindViewById<WebView>(Resource.Id.forgetpasswrd);
            // A plain WebViewClient keeps followed links inside this view instead of handing them
            // to a browser.
            webView.SetWebViewClient(new WebViewClient());
            webView.LoadUrl("https://business.example/account/forgotpassword/admin");
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.MinimumFontSize = 18;
            // Together with the wide viewport, the page starts zoomed out to fit the screen width,
            // and the zoom controls let the user enlarge it.
            webView.Settings.LoadWithOverviewMode = true;
            webView.Settings.UseWideViewPort = true;
            webView.Settings.BuiltInZoomControls = true;
            webView.Settings.SetSupportZoom(true);

            webView.ScrollBarStyle = ScrollbarStyles.OutsideOverlay;

            backButton.Click += delegate
            {
                // Acts as the system Back key, which closes this activity since OnBackPressed is
                // not overridden here.
                OnBackPressed();

            };

        }
    }
}
