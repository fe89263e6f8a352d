using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// The deals of one type: discount coupons, or offers when the "Offer" extra is set. A deal
    /// opens its preview, where it can be disabled, limited or deleted.
    /// </summary>
    [Activity(Label = "DiscountActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class DiscountActivity : Activity
    {
        public DealViewModel Vm;
        private CustomAdapterForDiscountList _customAdapter;
        private ListView _discountListView;
        private Button _backButton, _getMoreButton;
        private TextView _headerLabel, _emptyView;
        private RelativeLayout _loadingLayout;
        private bool IsOffer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DiscountListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new DealViewModel();
            IsOffer = Intent.GetBooleanExtra("Offer", false);
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _headerLabel = FindViewById<TextView>(Resource.Id.headerLabel);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _discountListView = FindViewById<ListView>(Resource.Id.DiscountListView);
            _getMoreButton = FindViewById<Button>(Resource.Id.GetMoreButton);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _headerLabel.Text = IsOffer ? "Offers" : "Discount Coupons";
            _emptyView.Text = IsOffer ? "No Offers" : "No Discount Coupons";
            _getMoreButton.Visibility = ViewStates.Gone;

            _backButton.Click += delegate
            {
                Finish();
            };

            _getMoreButton.Click += delegate
            {
                LoadDeals();
            };

            _discountListView.ItemClick += (sender, e) =>
            {
                var intent = new Intent(this, typeof(DiscountPreviewActivity));
                intent.PutExtra("DealObject", JsonConvertionHelper.SerializeObjectOfDeal(_customAdapter[e.Position]));
                intent.PutExtra("Offer", IsOffer);
                StartActivityForResult(intent, 0);
            };

            LoadDeals();
        }

        private void LoadDeals()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            Thread thread = new Thread(delegate ()
            {
                string message = null;
                try
                {
                    Vm.GetAllDeals(IsOffer ? "OFFER" : "DISCOUNT");
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                        return;
                    }
                    _customAdapter = new CustomAdapterForDiscountList(this, Vm.DealList ?? new List<Deal>(), Vm);
                    _discountListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                    _getMoreButton.Visibility = string.IsNullOrEmpty(Vm.NextUrl) ? ViewStates.Gone : ViewStates.Visible;
                });
            });
            thread.Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The preview answers Ok after a change; the list starts again from the first page.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                Vm.NextUrl = null;
                LoadDeals();
            }
        }
    }
}
