using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Android.Content;
using Square.Picasso;
using PrideRio.Core.Helpers;
using System;

namespace PrideRio.Droid
{
    [Activity(Label = "AboutAppActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AboutAppActivity : Activity
    {
        ImageView _imageView;
        Button backButton;

        TextView VersionInfo, OtherInfo;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AboutAppPage);

            RequestedOrientation = ScreenOrientation.Portrait;

            // Clearing translucent status and asking the window to draw system bar backgrounds
            // lets the SetStatusBarColor call in InitializeComponents take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            InitializeComponents();
            PackageManager manager = this.PackageManager;
            PackageInfo info = manager.GetPackageInfo(this.PackageName, 0);
            string version = info.VersionName;
            int versioncode = info.VersionCode;

            OtherInfo.Text = "Copyright 2016 © Mirevio.\nAll Rights Reserved";

            // For a package whose VersionName is "1.2" and VersionCode is 5, this shows "Version
            // 1.2" with "Build 5" on the next line.
            VersionInfo.Text = "Version " + version + "\nBuild " + versioncode ;
            backButton.Click += (a, b) =>
            {
                OnBackPressed();
            };

            Button UserRegistration = FindViewById<Button>(Resource.Id.TopBarRightButton);

            // The shared top bar's right button is removed from this screen with Gone; its handler
            // opens RegistrationActivity.
            UserRegistration.Visibility = ViewStates.Gone;

            UserRegistration.Click += delegate {

                StartActivity(typeof(RegistrationActivity));
            };
        }

        private void InitializeComponents()
        {
            var mainRl1 = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            mainRl1.SetBackgroundColor(Color.Transparent);

            VersionInfo = FindViewById<TextView>(Resource.Id.VersionInfo);
            OtherInfo = FindViewById<TextView>(Resource.Id.OtherInfo);

            backButton = FindViewById<Button>(Resource.Id.TopBarBackButton);
            backButton.SetTextColor(Color.White);

            var TopBarTitle = FindViewById<TextView>(Resource.Id.navTitle);
            TopBarTitle.SetTextColor(Color.White);

            // Only on Lollipop or later does the status bar get the app color and the back button
            // get the drawable for that version.
            if(MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(MainApp.StatusBarColor);
                backButton.SetBackgroundResource(Resource.Drawable.BackButtonLollipop);
            }


            // The back button's label uses the Font Awesome icon font, so its text renders as a
            // glyph rather than letters.
            var font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            backButton.Typeface = font;

            var font2 = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            OtherInfo.Typeface = font2;
            VersionInfo.Typeface = font2;

            _imageView = FindViewById<ImageView>(Resource.Id.backgroundImageView);

            // Without a shared bitmap the image view keeps whatever the layout gives it.
            if(MainApp.ImageBitmap!=null)
            {
                _imageView.SetImageBitmap(MainApp.ImageBitmap);
            }
        }

        #region Life Cycle Methods

        protected override void OnStop()
        {
            base.OnStop();
        }

        #endregion
    }
}
