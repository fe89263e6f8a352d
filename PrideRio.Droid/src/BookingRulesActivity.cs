/*
 * Shows a read-only booking rules screen in portrait with a grey status bar. OnCreate sets the
 * layout, the orientation and the window flags, then finds the back button and the loading
 * overlay; the back button closes the activity.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Content.PM;

namespace PrideRio.Droid
{
    [Activity(Label = "BookingRulesActivity", Theme = "@style/ThemeMaterial")]
    public class BookingRulesActivity : Activity
    {
        private Button BackButton;
        private TextView PhoneVerifiedArrowIcon;
        private TextView EmailVerifiedArrowIcon;
        private TextView NonEmailVerifiedArrowIcon;
        private RelativeLayout LoadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.BookingRulesLayout);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            // The status bar background is drawn by the window itself, which lets the colour set
            // in InitializeComponents take effect.
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            InitializeComponents();
            BackButton.Click += delegate
            {
                Finish();
            };
        }


        private void InitializeComponents()
        {
            BackButton = FindViewById<Button>(Resource.Id.LeftSideButtonLayout);
            // The icon font makes the back button's text render as a glyph.
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.Loadinglayout);
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }
    }
}
