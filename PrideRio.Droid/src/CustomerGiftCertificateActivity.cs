/*
 * Shows the gift certificate purchases of the customer passed in as a JSON "Customer" intent
 * extra. OnCreate binds the views first, then LoadData deserializes the customer and asks the view
 * model for the first page on a worker thread, showing the result on the UI thread. At the end of
 * the list, the scroll handler reveals the more button, and each click appends another page to the
 * local list. The view model, the local list and the adapter are read and written by both the UI
 * thread and the worker threads.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading;

namespace PrideRio.Droid
{
    /// <summary>
    /// Lists a customer's gift certificate purchases one page at a time, with a "more" button.
    /// </summary>
    [Activity(Label = "CustomerGiftCertificateActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerGiftCertificateActivity : Activity
    {
        /// <summary>
        /// Created in InitializeComponents. It holds the customer, the latest page in
        /// GiftCertificateList and the NextUrl that decides whether the more button can appear.
        /// </summary>
        CustomerDetailViewModel Vm;
        TextView EmptyView;
        RelativeLayout loadingLayout;
        Button CustomerGiftCertificateMoreButton;
        Button BackButton;
        ListView listview;
        CustomAdapterForCustomerGiftCertificate CustomAdapterForCustomerGiftCertificate;
        /// <summary>
        /// Starts empty, is replaced by the first page in LoadData, and then grows as each later
        /// page is appended.
        /// </summary>
        List<GiftCertificatePurchase> GiftCertificateList;


        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CustomerGiftCertificate);
            // InitializeComponents must run before LoadData, because LoadData uses Vm and
            // loadingLayout, which are only assigned there.
            InitializeComponents();
            LoadData();
            BackButton.Click += delegate
            {
                Finish();
            };
            listview.Scroll += (object sender, AbsListView.ScrollEventArgs e) =>
            {
                // Same rule as the appointments list: the button shows at the end of the list only
                // while the view model reports a NextUrl.
                if (e.TotalItemCount != 0)
                {
                    var lastItem = e.FirstVisibleItem + e.VisibleItemCount;
                    // Example: with 10 rows plus the footer, TotalItemCount is 11. If
                    // FirstVisibleItem is 5 and VisibleItemCount is 6, lastItem is 11, so the end
                    // of the list is in view.
                    if (lastItem == e.TotalItemCount)
                    {
                        if (CustomAdapterForCustomerGiftCertificate.GiftCertificateList != null && Vm.GiftCertificateList != null
                            && Vm.GiftCertificateList.Count > 0 && !string.IsNullOrEmpty(Vm.NextUrl))
                        {
                            // BringToFront keeps the button above the list when it is shown.
                            CustomerGiftCertificateMoreButton.BringToFront();
                            CustomerGiftCertificateMoreButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        CustomerGiftCertificateMoreButton.Visibility = ViewStates.Gone;
                    }

                }
            };
            // Appends the next page from Vm.GiftCertificateList to the local list and refreshes
            // the existing adapter.
            CustomerGiftCertificateMoreButton.Click += delegate
            {
                CustomerGiftCertificateMoreButton.Visibility = ViewStates.Gone;
                //set loader visible
                loadingLayout.Visibility = ViewStates.Visible;
                // The view model call runs off the UI thread. Views are touched only inside
                // RunOnUiThread.
                Thread t = new Thread(() =>
                {
                    // Set only when the call returns without throwing, so a failed request appends
                    // nothing and leaves the current rows as they are.
                    bool loaded = false;
                    try
                    {
                        Vm.GetCustomerGiftCertificates(Vm.Customer.Id);
                        loaded = true;
                    }
                    catch
                    {

                    }
                    RunOnUiThread(() =>
                    {
                        //set loader gone
                        loadingLayout.Visibility = ViewStates.Gone;
                        if (loaded && Vm.GiftCertificateList != null)
                        {
                            // Appending to the local list, rather than swapping in the view
                            // model's list, keeps the rows already shown above the new page.
                            GiftCertificateList.AddRange(Vm.GiftCertificateList);
                            CustomAdapterForCustomerGiftCertificate.GiftCertificateList = GiftCertificateList;
                            CustomAdapterForCustomerGiftCertificate.NotifyDataSetChanged();
                        }

                    });
                });
                t.Start();

            };



        }

        private void InitializeComponents()
        {
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // Locks the screen to portrait.
            RequestedOrientation = ScreenOrientation.Portrait;
            Vm = new CustomerDetailViewModel();
            GiftCertificateList = new List<GiftCertificatePurchase>();
            EmptyView = FindViewById<TextView>(Resource.Id.emptyView);
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            // This layout reuses the CustomerAppointmentMoreButton id for its more button.
            CustomerGiftCertificateMoreButton = FindViewById<Button>(Resource.Id.CustomerAppointmentMoreButton);
            CustomerGiftCertificateMoreButton.Visibility = ViewStates.Gone;
            // The footer added below is counted in the TotalItemCount seen by the scroll handler,
            // so reaching the end includes scrolling past this 200 px white block.
            listview = FindViewById<ListView>(Resource.Id.giftCertificateListview);

            if (listview.HeaderViewsCount == 0)
            {
                Android.Views.View view = new Android.Views.View(this);
                view.SetMinimumHeight(200);
                view.SetBackgroundColor(Color.White);
                listview.AddFooterView(view);
            }

            BackButton = FindViewById<Button>(Resource.Id.back_button);
            // The back button text is drawn with the icon font from the app's assets.
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            // On devices where MainApp.IsLollipop is true, the status bar is tinted grey and the
            // back button gets a background drawable made for that look.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                BackButton.SetBackgroundResource(Resource.Drawable.backbuttonwhitelollipop);
            }
        }
        private void LoadData()
        {
            var CustomerObject = Intent.GetStringExtra("Customer");
            // When the extra is missing or empty, no loader is shown, no request is made and no
            // adapter is assigned.
            if (!string.IsNullOrEmpty(CustomerObject))
            {
                Vm.Customer = JsonConvertionHelper.DeserializeObjectOfCustomer(CustomerObject);
                //set loader visible
                loadingLayout.Visibility = ViewStates.Visible;
                Thread t = new Thread(() =>
                {
                    try
                    {
                        Vm.GetCustomerGiftCertificates(Vm.Customer.Id);
                        // The local list is replaced by whatever the view model holds, which may
                        // be null.
                        GiftCertificateList = Vm.GiftCertificateList;
                    }
                    catch
                    {
                        // After this catch, the UI block below still runs. Because the assignment
                        // above was skipped, the empty view is shown unless the list already holds
                        // items.
                        RunOnUiThread(() =>
                        {
                            //set loader gone
                            loadingLayout.Visibility = ViewStates.Gone;
                        });
                    }
                    // Runs after both success and failure. Hiding the loader twice on failure does
                    // no harm.
                    RunOnUiThread(() =>
                    {
                        //set loader gone
                        loadingLayout.Visibility = ViewStates.Gone;
                        // The adapter is created only when the first page has items. Otherwise
                        // only the empty view is shown.
                        if (GiftCertificateList != null && GiftCertificateList.Count > 0)
                        {
                            CustomAdapterForCustomerGiftCertificate = new CustomAdapterForCustomerGiftCertificate(this, 0, GiftCertificateList);
                            // This is the only place an adapter is created. Later pages reuse it
                            // through NotifyDataSetChanged.
                            listview.Adapter = CustomAdapterForCustomerGiftCertificate;
                            EmptyView.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            EmptyView.Visibility = ViewStates.Visible;
                        }

                    });
                });
                t.Start();
            };
        }
        /// <summary>
        /// Same touch behaviour as the appointments screen: the parent may not intercept, and the
        /// list still handles the event.
        /// </summary>
        private class ListTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                // Asks the list's parent not to take over the rest of this gesture. Returning
                // false leaves the event for the list to handle.
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                return false;
            }
        }
    }

}
