/*
 * Builds the reports menu screen. OnCreate fixes the orientation and inflates the menu layout,
 * then InitializeComponents looks up the back button, the icon labels and the row layouts and
 * stores them in fields. OnCreate then attaches one click handler per row, and each handler starts
 * the matching report activity. The screen loads no report data itself; each opened activity does
 * its own loading. Because the handlers subscribe to fields that InitializeComponents fills, the
 * order SetContentView, then InitializeComponents, then the handlers must be kept.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Android.Support.V7.Widget;
using PrideRio.Core;
using PrideRio.Core.Model;
using PrideRio.Core.ViewModel;
using PrideRio.Core.Helpers;

namespace PrideRio.Droid
{
    /// <summary>
    /// Reports menu: each row opens its own report activity.
    /// </summary>
    [Activity(Label = "ReportsActivity", Theme = "@style/ThemeMaterial")]
    public class ReportsActivity : Android.App.Activity
    {
        /// <summary>
        /// Every view field stays null until InitializeComponents assigns it, so none may be
        /// touched earlier in OnCreate.
        /// </summary>
        Button BackButton;
        TextView AppointmentReportsIcon, CreditChargeReportsIcon, SmsReportsIcon, AlertReportsIcon, CustomerReportsIcon, SalesReportsIcon, TipsReportsIcon;
        /// <summary>
        /// One clickable row per report; these are the click targets, while the icon TextViews
        /// above only display glyphs.
        /// </summary>
        RelativeLayout AppointmentReportsLayout, SalesReportsLayout, CustomerReportsLayout, AlertReportsLayout, SmsReportsLayout, CreditChargeReportsLayout, TipsReportsLayout;

        /// <summary>
        /// A new instance is created each time the activity starts, so the handlers below are
        /// attached once per instance.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Portrait is fixed, matching the report screens opened from this menu.
            RequestedOrientation = ScreenOrientation.Portrait;

            SetContentView(Resource.Layout.ReportsMenuActivity);
            // This must come after SetContentView, because FindViewById searches the inflated
            // layout, and before the Click subscriptions, which would otherwise run against null
            // fields and throw.
            InitializeComponents();

            // Each row passes only the activity type, so the opened report starts with its own
            // defaults rather than any state from this menu.
            AppointmentReportsLayout.Click += (a, b) =>
            {
                // AppointmentReportsActivity starts its first load from its own OnCreate, so no
                // extra is needed.
                StartActivity(typeof(AppointmentReportsActivity));
            };

            SmsReportsLayout.Click += (a, b) =>
            {
                StartActivity(typeof(SmsReportsActivity));
            };

            AlertReportsLayout.Click += (a, b) =>
            {
                StartActivity(typeof(AlertReportsActivity));
            };

            SalesReportsLayout.Click += (a, b) =>
            {
                StartActivity(typeof(SalesReportsActivity));
            };

            CustomerReportsLayout.Click += (a, b) =>
            {
                StartActivity(typeof(CustomerReportsActivity));
            };

            CreditChargeReportsLayout.Click += (a, b) =>
            {
                StartActivity(typeof(CreditChargeReportsActivity));
            };

            // Tips has no activity of its own: it opens SalesReportsActivity with the "Tips"
            // extra, which that activity reads to switch into tips mode.
            TipsReportsLayout.Click += (a, b) =>
            {
                var intent = new Intent(this, typeof(SalesReportsActivity));
                intent.PutExtra("Tips", "Tips");
                StartActivity(intent);
            };

            // Finish closes the menu and returns to the screen beneath it on the back stack.
            BackButton.Click += (a, b) =>
            {
                Finish();
            };
        }

        /// <summary>
        /// Each lookup uses an id from the ReportsMenuActivity layout; if an id is absent,
        /// FindViewById returns null and the next Typeface assignment throws.
        /// </summary>
        void InitializeComponents()
        {
            // The status bar color can only be set from Lollipop onward, so older versions skip
            // this call.
            if (MainApp.IsLollipop)
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#f7f7f7"));

            BackButton = FindViewById<Button>(Resource.Id.back_button);
            // The icon font draws glyphs in place of text, so each icon TextView needs this
            // typeface to show its symbol.
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            AppointmentReportsIcon = FindViewById<TextView>(Resource.Id.AppointmentReportsIcon);
            AppointmentReportsIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            CreditChargeReportsIcon = FindViewById<TextView>(Resource.Id.CreditChargeReportsIcon);
            CreditChargeReportsIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            SmsReportsIcon = FindViewById<TextView>(Resource.Id.SmsReportsIcon);
            SmsReportsIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            AlertReportsIcon = FindViewById<TextView>(Resource.Id.AlertReportsIcon);
            AlertReportsIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            CustomerReportsIcon = FindViewById<TextView>(Resource.Id.CustomerReportsIcon);
            CustomerReportsIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            SalesReportsIcon = FindViewById<TextView>(Resource.Id.SalesReportsIcon);
            SalesReportsIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            TipsReportsIcon = FindViewById<TextView>(Resource.Id.tipsReportsIcon);
            TipsReportsIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            // The rows are looked up after the icons; the order among them does not matter, since
            // none is used until OnCreate attaches its handlers.
            CreditChargeReportsLayout = FindViewById<RelativeLayout>(Resource.Id.CreditChargeReportsLayout);
            AlertReportsLayout = FindViewById<RelativeLayout>(Resource.Id.AlertReportsLayout);
            SmsReportsLayout = FindViewById<RelativeLayout>(Resource.Id.SmsReportsLayout);
            CustomerReportsLayout = FindViewById<RelativeLayout>(Resource.Id.CustomerReportsLayout);
            SalesReportsLayout = FindViewById<RelativeLayout>(Resource.Id.SalesReportsLayout);
            AppointmentReportsLayout = FindViewById<RelativeLayout>(Resource.Id.AppointmentReportsLayout);
            TipsReportsLayout = FindViewById<RelativeLayout>(Resource.Id.TipsReportsLayout);
        }
    }
}
