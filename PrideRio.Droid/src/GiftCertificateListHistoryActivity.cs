/*
 * Shows the usage history of one gift certificate, passed in as a JSON string under the
 * "GiftCertificate" intent extra. OnCreate has to call InitializeComponents before LoadData,
 * because the view model, the views and the deserialized certificate that LoadData reads are all
 * set up there. LoadData fetches the history on a background thread through the view model, builds
 * the adapter on that thread, and then on the UI thread hides the loading overlay and attaches the
 * adapter and the empty-state text. Without the extra, no fetch starts and the list gets no
 * adapter.
 */
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "GiftCertificateListHistoryActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class GiftCertificateListHistoryActivity : Activity
    {
        public GiftCertificateViewModel Vm;
        public ListView GiftCertificateHistoryListView;
        Button BackButton;
        RelativeLayout LoadingLayout;
        GiftCertificatePurchase GiftCertificate;
        CustomAdapterForGiftCertificateHistory CustomAdapter;
        TextView EmptyView;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.GiftCertificateListHistory);
            InitializeComponents();
            LoadData();
            BackButton.Click += delegate
            {
                Finish();
            };
        }
        void LoadData()
        {
            // When the intent carried no certificate nothing loads, and the loading overlay is
            // never shown.
            if (GiftCertificate != null)
            {
                LoadingLayout.Visibility = ViewStates.Visible;
                // The history is fetched off the UI thread; every view change goes back through
                // RunOnUiThread.
                new Thread(new ThreadStart(() =>
                 {

                     try
                     {
                         Vm.GetGiftCertificateHistory(GiftCertificate.Code,GiftCertificate.Id);
                         CustomAdapter = new CustomAdapterForGiftCertificateHistory(this, Resource.Layout.GiftCertificateHistoryView, Vm.GiftCertificateHistories);
                     }
                     catch
                     {
                         // On failure the overlay is hidden here, and the block below still runs,
                         // attaching whatever CustomAdapter holds (null on a first load).
                         RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                     }
                     RunOnUiThread(() =>
                    {

                        LoadingLayout.Visibility = ViewStates.Gone;
                        GiftCertificateHistoryListView.Adapter = CustomAdapter;
                        GiftCertificateHistoryListView.EmptyView = EmptyView;
                    });
                 })).Start();
            }
        }
        void InitializeComponents()
        {
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Clearing translucency and enabling system bar drawing lets the light status bar
            // colour set below take effect on Lollipop and later.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#fafafa"));
            }

            Vm = new GiftCertificateViewModel();
            // Starts as an empty list, so the history list is non-null before any fetch.
            Vm.GiftCertificateHistories = new List<GiftCertificateHistory>();
            GiftCertificateHistoryListView = FindViewById<ListView>(Resource.Id.giftCertificateHistoryListView);
            BackButton = FindViewById<Button>(Resource.Id.backButton);
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            EmptyView = FindViewById<TextView>(Resource.Id.emptyTextView);
            // A missing or empty extra leaves GiftCertificate null, which LoadData treats as
            // nothing to load.
            var o = Intent.GetStringExtra("GiftCertificate");
            if (!string.IsNullOrEmpty(o))
            {
                GiftCertificate = JsonConvertionHelper.DeserializeObjectOfGiftCertificate(o);
            }
        }
    }
}
