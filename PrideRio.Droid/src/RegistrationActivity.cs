/*
 * Opens a registration web page inside the app, reusing the forgot-password layout with a new
 * heading and the cached organisation logo when there is one.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;

namespace PrideRio.Droid
{
    /// <summary>
    /// Sign-up of a new business account: like the forgot-password screen, the business web site's
    /// own page is shown in a WebView.
    /// </summary>
    [Activity(Label = "RegistrationActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class RegistrationActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The view ids below belong to the ForgotPassword layout, so renaming them there also
            // affects this screen.
            SetContentView(Resource.Layout.ForgotPassword);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            Button backButton = FindViewById<Button>(Resource.Id.btnback);
            // The button's text is drawn as an icon glyph from this bundled font.
            backButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            ImageView img_org_logo = FindViewById<ImageView>(Resource.Id.org_log);
            // If no bitmap is cached, the layout's own image stays.
            if (MainApp.ImageBitmap != null)
            {
                img_org_logo.SetImageBitmap(MainApp.ImageBitmap);
            }
            TextView tv_heading = FindViewById<TextView>(Resource.Id.mainheadingtxt);
            tv_heading.Text = "Registration";

            WebView webView = FindViewById<WebView>(Resource.Id.forgetpasswrd);
            // A plain WebViewClient keeps link navigation inside this WebView instead of handing
            // it to an external browser.
            webView.SetWebViewClient(new WebViewClient());
            webView.Settings.JavaScriptEnabled = true;
            webView.LoadUrl("https://business.example/account/register");

            backButton.Click += delegate
            {
                OnBackPressed();
            };
        }
    }
}
