/*
 * Shows a customer's reviews as a paged list. The customer arrives as a JSON string in the
 * "Customer" intent extra, and the first page is fetched on a background thread through
 * CustomerDetailViewModel. Later pages are appended when the user taps a More button, which
 * appears only at the end of the list while the view model still holds a NextUrl.
 * InitializeComponents must run before LoadData and the handlers, which use the view model, lists
 * and views it sets. Every fetch returns to the UI thread through RunOnUiThread to hide the
 * loading overlay and create or refresh the adapter.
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
    [Activity(Label = "CustomerReviewActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerReviewActivity : Activity
    {
        /// <summary>
        /// Gives the customer and, after each GetCustomerReviews call, the fetched page in
        /// ReviewsList and the NextUrl read by the scroll handler.
        /// </summary>
        public CustomerDetailViewModel Vm;

        Button CustomerReviewMoreButton;
        Button BackButton;
        RelativeLayout loadingLayout;
        TextView EmptyView;
        ListView Listview;
        /// <summary>
        /// Accumulated reviews shown by the adapter; after the first load it refers to the view
        /// model's first page, and More fetches append to it.
        /// </summary>
        private List<Review> ReviewList;
        CustomAdapterForCustomerReview CustomAdapterForCustomerReview;


        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CustomerReview);

            InitializeComponents();
            LoadData();

            BackButton.Click += delegate
            {
                Finish();
            };

            // Shows the More button only when the last row is on screen and a next page exists;
            // scrolling away from the end hides it.
            Listview.Scroll += delegate (object sender, AbsListView.ScrollEventArgs e)
            {
                if (!(e.TotalItemCount == 0))
                {
                    // Example: FirstVisibleItem 3 plus VisibleItemCount 7 gives 10; with
                    // TotalItemCount 10 the end (footer included) is visible.
                    int lastInScreen = e.FirstVisibleItem + e.VisibleItemCount;

                    if ((lastInScreen == e.TotalItemCount))
                    {
                        if (!(CustomAdapterForCustomerReview.ReviewList == null) && !string.IsNullOrEmpty(Vm.NextUrl))
                        {
                            CustomerReviewMoreButton.BringToFront();
                            CustomerReviewMoreButton.Visibility = ViewStates.Visible;
                        }
                    }
                    else
                    {
                        CustomerReviewMoreButton.Visibility = ViewStates.Gone;
                    }
                }

            };

            // The button is hidden until the next scroll to the end, and the overlay covers the
            // list while the next page loads.
            CustomerReviewMoreButton.Click += delegate
            {
                CustomerReviewMoreButton.Visibility = ViewStates.Gone;
                loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate (){
                    // On a throw the overlay is hidden and the thread returns early, so no rows
                    // are appended and the list keeps what it had.
                    try
                    {
                        Vm.GetCustomerReviews(Vm.Customer.Id);

                    }
                    catch
                    {
                        RunOnUiThread(() =>
                        {
                            loadingLayout.Visibility = ViewStates.Gone;
                        });
                        return;
                    }

                    // Reached only after a successful fetch; a non-null page is added after the
                    // existing rows and the adapter redraws.
                    RunOnUiThread(() =>
                    {
                        {
                            loadingLayout.Visibility = ViewStates.Gone;
                            if (!(Vm.ReviewsList == null))
                            {
                                ReviewList.AddRange(Vm.ReviewsList);
                                CustomAdapterForCustomerReview.ReviewList = ReviewList;
                                CustomAdapterForCustomerReview.NotifyDataSetChanged();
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
            // The view model's ReviewsList starts as an empty list rather than null before the
            // first fetch.
            Vm.ReviewsList = new List<PrideRio.Core.Data.Models.Review>();
            ReviewList = new List<Review>();
            CustomerReviewMoreButton = FindViewById<Button>(Resource.Id.customer_review_view_more_button);
            CustomerReviewMoreButton.Visibility = ViewStates.Gone;
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loading_layout);
            EmptyView = FindViewById<TextView>(Resource.Id.empty_view);
            Listview = FindViewById<ListView>(Resource.Id.review_list);
            // Adds a white footer view with a minimum height of 200 below the rows, only when the
            // list has no header views.
            if (Listview.HeaderViewsCount == 0)
            {
                var padding = new View(this);
                padding.SetMinimumHeight(200);
                padding.SetBackgroundColor(Color.White);
                Listview.AddFooterView(padding);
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
                    // If the fetch throws, ReviewList keeps the empty list from
                    // InitializeComponents; the catch hides the overlay and the callback below
                    // then shows the empty view.
                    try
                    {
                        Vm.GetCustomerReviews(Vm.Customer.Id);
                        ReviewList = Vm.ReviewsList;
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
                            if ((!(ReviewList == null) && (ReviewList.Count > 0)))
                            {
                                CustomAdapterForCustomerReview = new CustomAdapterForCustomerReview(this, 0, ReviewList);
                                Listview.Adapter = CustomAdapterForCustomerReview;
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
