/*
 * Shows a customer's payments as a paged list. The customer arrives as a JSON string in the
 * "Customer" intent extra, and the first page is fetched on a background thread through
 * CustomerDetailViewModel. Later pages are appended when the user taps a More button, which
 * appears only at the end of the list while the view model still holds a NextUrl.
 * InitializeComponents must run before LoadData and before the handlers are attached, because they
 * rely on the fields it sets. Each fetch returns to the UI thread through RunOnUiThread, which
 * hides the overlay and creates or refreshes the adapter; a failed More fetch shows a short toast.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    [Activity(Label = "CustomerPaymentActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerPaymentActivity : Activity
    {
        /// <summary>
        /// Gives the customer and, after each GetCustomerPayments call, the fetched page in
        /// PaymentsList and the NextUrl read by the scroll handler.
        /// </summary>
        private CustomerDetailViewModel Vm;

        Button CustomerPaymentMoreButton;
        Button BackButton;
        ListView listview;
        RelativeLayout loadingLayout;
        TextView EmptyView;
        /// <summary>
        /// Accumulated payments shown by the adapter; after the first load it refers to the view
        /// model's first page, and each More fetch appends to it.
        /// </summary>
        private List<Payment> PaymentList;
        CustomAdapterForCustomerPaymentList CustomAdapterForCustomerPaymentList;
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CustomerPayment);

            InitializeComponents();
            LoadData();

            BackButton.Click += delegate
            {
                Finish();
            };

            // Shows the More button only when the last row is on screen and a next page exists;
            // scrolling away from the end hides it.
            listview.Scroll += delegate (object sender, AbsListView.ScrollEventArgs e)
            {
                if (!(e.TotalItemCount == 0))
                {
                    // Example: FirstVisibleItem 8 plus VisibleItemCount 4 gives 12; with
                    // TotalItemCount 12 the end (footer included) is visible, and with 13 the
                    // button is hidden.
                    int lastInScreen = e.FirstVisibleItem + e.VisibleItemCount;

                    if ((lastInScreen == e.TotalItemCount))
                    {
                        if (!(CustomAdapterForCustomerPaymentList.PaymentList == null) && !string.IsNullOrEmpty(Vm.NextUrl))
                        {
                            CustomerPaymentMoreButton.BringToFront();
                            CustomerPaymentMoreButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        CustomerPaymentMoreButton.Visibility = ViewStates.Gone;
                    }
                }

            };

            CustomerPaymentMoreButton.Click += delegate
            {
                CustomerPaymentMoreButton.Visibility = ViewStates.Gone;
                loadingLayout.Visibility = ViewStates.Visible;
                // Each click calls GetCustomerPayments with the same id; the view model decides
                // which page follows. A throw shows a message and the current list stays.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate ()
                {
                    // failed records a thrown exception so the UI callback can choose between the
                    // toast and appending rows.
                    bool failed = false;
                    try
                    {
                        Vm.GetCustomerPayments(Vm.Customer.Id);

                    }
                    catch
                    {
                        failed = true;
                    }

                    RunOnUiThread(() =>
                    {
                        {
                            loadingLayout.Visibility = ViewStates.Gone;
                            if (failed)
                            {
                                Toast.MakeText(this, "Could not load more payments.", ToastLength.Short).Show();
                            }
                            // Rows are appended only after a successful fetch that left a non-null
                            // PaymentsList, and the adapter is told the data changed.
                            if (!failed && !(Vm.PaymentsList == null))
                            {
                                PaymentList.AddRange(Vm.PaymentsList);
                                CustomAdapterForCustomerPaymentList.PaymentList = PaymentList;
                                CustomAdapterForCustomerPaymentList.NotifyDataSetChanged();
                            }

                        }

                    });

                })).Start();

            };


        }

        /// <summary>
        /// Sets window flags, fixes portrait orientation, creates the view model and empty lists,
        /// and finds the views the handlers use.
        /// </summary>
        private void InitializeComponents()
        {
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);

            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new CustomerDetailViewModel();
            PaymentList = new List<Payment>();
            listview = FindViewById<ListView>(Resource.Id.customer_payment_list);
            // The view model's PaymentsList starts as an empty list rather than null before the
            // first fetch.
            Vm.PaymentsList = new List<Payment>();
            CustomerPaymentMoreButton = FindViewById<Button>(Resource.Id.customer_payment_view_more_button);
            CustomerPaymentMoreButton.Visibility = ViewStates.Gone;
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loading_layout);
            EmptyView = FindViewById<TextView>(Resource.Id.empty_view);
            // Adds a white footer view with a minimum height of 200 below the rows, only when the
            // list has no header views.
            if (listview.HeaderViewsCount == 0)
            {
                var padding = new View(this);
                padding.SetMinimumHeight(200);
                padding.SetBackgroundColor(Color.White);
                listview.AddFooterView(padding);
            }
            BackButton = FindViewById<Button>(Resource.Id.back_button);

            // The back button draws its label from an icon font asset.
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");



            // When MainApp.IsLollipop is true, the status bar is tinted grey and the back button
            // gets its custom background.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                BackButton.SetBackgroundResource(Resource.Drawable.custom_button);
            }
        }
       

        /// <summary>
        /// Without a non-empty Customer extra nothing is fetched. Otherwise it deserializes the
        /// customer, shows the overlay and loads the first page on a new thread.
        /// </summary>
        private void LoadData()
        {
            string jsonString = Intent.GetStringExtra("Customer") ?? "";
            if (!string.IsNullOrEmpty(jsonString))
            {
                Vm.Customer = JsonConvertionHelper.DeserializeObjectOfCustomer(jsonString);
                
                loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate ()
                {
                    // If the fetch throws, PaymentList keeps the empty list from
                    // InitializeComponents; the catch hides the overlay and the callback below
                    // then shows the empty view.
                    try
                    {
                        Vm.GetCustomerPayments(Vm.Customer.Id);
                        PaymentList = Vm.PaymentsList;
                    }
                    catch
                    {
                        RunOnUiThread(() =>
                        {
                            loadingLayout.Visibility = ViewStates.Gone;

                        });
                    }

                    RunOnUiThread(() =>
                    {
                        {
                            loadingLayout.Visibility = ViewStates.Gone;

                            // The adapter is created only when the first page has rows; a null or
                            // empty page shows the empty view instead.
                            if ((!(PaymentList == null) && (PaymentList.Count > 0)))
                            {
                                CustomAdapterForCustomerPaymentList = new CustomAdapterForCustomerPaymentList(this, 0, PaymentList);
                                listview.Adapter = CustomAdapterForCustomerPaymentList;
                                EmptyView.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                EmptyView.Visibility = ViewStates.Visible;

                            }


                        }

                    });

                })).Start();
            }
        }
    }
}
