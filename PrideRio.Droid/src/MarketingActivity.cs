/*
 * A menu screen whose three rows open other screens: the gift certificate list, and
 * DiscountActivity for either coupons or offers. A back button closes it. DiscountActivity is told
 * which to show by the boolean extra "Offer": false for coupons and true for offers.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace PrideRio.Droid
{
    /// <summary>
    /// The marketing menu: gift certificates, discount coupons and offers.
    /// </summary>
    [Activity(Label = "MarketingActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class MarketingActivity : Activity
    {
        private Button _backButton;
        private RelativeLayout _giftCertificateLayout, _discountCouponsLayout, _offerLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MarketingLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            _backButton = FindViewById<Button>(Resource.Id.backButton);
            // The back button's text is drawn with the icomoon font from the app assets.
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _giftCertificateLayout = FindViewById<RelativeLayout>(Resource.Id.GiftCertificateLayout);
            _discountCouponsLayout = FindViewById<RelativeLayout>(Resource.Id.DiscountCouponsLayout);
            _offerLayout = FindViewById<RelativeLayout>(Resource.Id.OfferLayout);

            _backButton.Click += delegate
            {
                Finish();
            };

            _giftCertificateLayout.Click += delegate
            {
                StartActivity(typeof(GiftCertificateListActivity));
            };

            // Coupons and offers are both deals; the list screen shows one type.
            _discountCouponsLayout.Click += delegate
            {
                var intent = new Intent(this, typeof(DiscountActivity));
                // false asks DiscountActivity for coupons.
                intent.PutExtra("Offer", false);
                StartActivity(intent);
            };

            _offerLayout.Click += delegate
            {
                var intent = new Intent(this, typeof(DiscountActivity));
                intent.PutExtra("Offer", true);
                StartActivity(intent);
            };
        }
    }
}
