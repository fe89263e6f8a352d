/*
 * Shows a customer's journey entries as a list loaded in numbered batches. The customer arrives as
 * a JSON string in the "Customer" intent extra, and batches come from
 * CustomerDetailViewModel.GetCustomerJourneyBatchDetails on background threads. The PageIndex
 * field is the shared counter: LoadData requests batch 0, and each More tap requests the next
 * index. Unlike the other customer lists, the More button appears whenever the end of the list is
 * reached; the lack of further data is only learned when a batch call returns false, which hides
 * the button. Results go back through RunOnUiThread, where the adapter is created on the first
 * non-empty batch and refreshed after that.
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
    [Activity(Label = "CustomerJourneyActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerJourneyActivity : Activity
    {
        /// <summary>
        /// Gives the customer and, after each batch call, the fetched entries in
        /// CustomerJourneyList.
        /// </summary>
        private CustomerDetailViewModel Vm;

        ListView listview;
        Button CustomerJourneyMoreButton;
        Button BackButton;
        RelativeLayout loadingLayout;
        TextView EmptyView;
        /// <summary>
        /// Accumulated journey entries shown by the adapter; after the first load it refers to the
        /// view model's first batch, and More fetches append to it.
        /// </summary>
        private List<CustomerJourney> JourneyList;
        CustomAdapterForCustomerJourney CustomAdapterForCustomerJourney;

        /// <summary>
        /// Index of the next batch to request. It only advances when a batch call returns without
        /// throwing. Example: the first load asks for 0 and moves to 1, and the first More tap asks
        /// for 1 and moves to 2.
        /// </summary>
        int PageIndex = 0;
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.CustomerJourney);

            InitializeComponents();
            LoadData();

            BackButton.Click += delegate
            {
                Finish();
            };

           
            // Shows the More button whenever the last row is on screen and hides it when the user
            // scrolls away, without checking whether more batches exist.
            listview.Scroll += delegate (object sender, AbsListView.ScrollEventArgs e)
            {
                if (!(e.TotalItemCount == 0))
                {
                    // Example: FirstVisibleItem 2 plus VisibleItemCount 9 gives 11; with
                    // TotalItemCount 11 the end (footer included) is visible.
                    int lastInScreen = e.FirstVisibleItem + e.VisibleItemCount;

                    if ((lastInScreen == e.TotalItemCount))
                    {
                        CustomerJourneyMoreButton.BringToFront();
                        CustomerJourneyMoreButton.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        CustomerJourneyMoreButton.Visibility = ViewStates.Gone;
                    }
                }

            };

            CustomerJourneyMoreButton.Click += delegate
            {
                // hasMoreData is written by the worker thread and read in the UI callback. It
                // stays false on a throw, so a failed fetch hides the button just like an
                // exhausted list.
                bool hasMoreData = false;
                CustomerJourneyMoreButton.Visibility = ViewStates.Gone;
                loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate ()
                {
                    try
                    {
                        // PageIndex is advanced only after this call returns; a throw leaves it
                        // unchanged, so the next tap retries the same batch.
                        hasMoreData = Vm.GetCustomerJourneyBatchDetails(Vm.Customer.Id, PageIndex);
                        PageIndex += 1;


                    }
                    catch
                    {
                    }

                    RunOnUiThread(() =>
                    {
                        {
                            loadingLayout.Visibility = ViewStates.Gone;

                            // A true result with a non-null batch appends the rows. If the first
                            // load showed no rows, the adapter is created here instead of
                            // refreshed.
                            if (hasMoreData == true)
                            {
                                if (!(Vm.CustomerJourneyList == null))
                                {
                                    JourneyList.AddRange(Vm.CustomerJourneyList);
                                    if (!(CustomAdapterForCustomerJourney == null))
                                    {
                                        CustomAdapterForCustomerJourney.JourneyList = JourneyList;
                                        CustomAdapterForCustomerJourney.NotifyDataSetChanged();
                                    }
                                    else
                                    {
                                        CustomAdapterForCustomerJourney = new CustomAdapterForCustomerJourney(this, 0, JourneyList);
                                        listview.Adapter = CustomAdapterForCustomerJourney;
                                    }

                                    // If the accumulated list is still empty after appending, the
                                    // empty view is shown and the button is hidden.
                                    if (JourneyList.Count > 0)
                                    {
                                        EmptyView.Visibility = ViewStates.Gone;
                                    }
                                    else
                                    {
                                        EmptyView.Visibility = ViewStates.Visible;
                                        CustomerJourneyMoreButton.Visibility = ViewStates.Gone;

                                    }

                                }
                            }
                            else
                            {
                                CustomerJourneyMoreButton.Visibility = ViewStates.Gone;

                            }

                        }

                    });

                })).Start();


            };
        }

        /// <summary>
        /// Resets PageIndex, creates the view model and an empty journey list, sets window flags
        /// and portrait orientation, and finds the views the handlers use.
        /// </summary>
        private void InitializeComponents()
        {
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);

            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            RequestedOrientation = ScreenOrientation.Portrait;

            PageIndex = 0;
            Vm = new CustomerDetailViewModel();

            listview = FindViewById<ListView>(Resource.Id.customer_journey_status_list);
            JourneyList = new List<CustomerJourney>();
            CustomerJourneyMoreButton = FindViewById<Button>(Resource.Id.customer_journey_view_more_button);
            CustomerJourneyMoreButton.Visibility = ViewStates.Gone;
            // Adds a white footer view with a minimum height of 200 below the rows, only when the
            // list has no header views.
            if (listview.HeaderViewsCount == 0)
            {
                var padding = new View(this);
                padding.SetMinimumHeight(200);
                padding.SetBackgroundColor(Color.White);
                listview.AddFooterView(padding);
            }
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loading_layout);
            EmptyView = FindViewById<TextView>(Resource.Id.empty_view);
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
        /// customer, shows the overlay and requests batch PageIndex (0) on a new thread.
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
                    try
                    {
                        // The boolean result is ignored for the first batch; whether rows exist is
                        // judged only from JourneyList below. A throw leaves JourneyList as the
                        // empty list from InitializeComponents.
                        Vm.GetCustomerJourneyBatchDetails(Vm.Customer.Id, PageIndex);
                        PageIndex += 1;
                        JourneyList = Vm.CustomerJourneyList;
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

                            // A non-empty first batch creates the adapter. A null or empty one
                            // shows the empty view and hides the More button; a later More fetch
                            // can still create the adapter.
                            if ((!(JourneyList == null) && (JourneyList.Count > 0)))
                            {
                                CustomAdapterForCustomerJourney = new CustomAdapterForCustomerJourney(this, 0, JourneyList);
                                listview.Adapter = CustomAdapterForCustomerJourney;
                                EmptyView.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                CustomerJourneyMoreButton.Visibility = ViewStates.Gone;
                                EmptyView.Visibility = ViewStates.Visible;

                            }


                        }

                    });

                })).Start();
            }


        }
    }
}
