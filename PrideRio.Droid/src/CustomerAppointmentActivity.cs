/*
 * Shows a customer's appointments in a paged list and lets the user load more or add a new
 * appointment. OnCreate finds the views, then LoadData reads the customer JSON from the intent and
 * fetches the first page on a worker thread through the shared view model Vm. Scrolling to the end
 * reveals the More button while the view model reports a next URL. Tapping it fetches again and
 * appends to BookingFeedList, the list the adapter shows. Returning from the add screen with
 * Result.FirstUser refetches and replaces the list and adapter. Every view change after a fetch is
 * posted back with RunOnUiThread.
 */
using PrideRio.Core.Data.Models;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "CustomerAppointmentActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerAppointmentActivity : Activity
    {
        /// <summary>
        /// Holds the customer being shown; the fetch code reads BookingFeedList and NextUrl from it
        /// after each GetCustomerAppointments call.
        /// </summary>
        public CustomerDetailViewModel Vm;
        Button UpcomingButton;
        Button PastButton;
        Button CustomerAppointmentMoreButton;
        Button BackButton;
        Button BottomFloatingButton;
        TextView EmptyView;
        Android.Views.View UpcomingView;
        Android.Views.View PastView;
        RelativeLayout loadingLayout;
        ListView listview;
        /// <summary>
        /// The rows the adapter shows: replaced by the view model's list on a first load or reload,
        /// and extended by AddRange on each More tap.
        /// </summary>
        List<BookingFeed> BookingFeedList;
        /// <summary>
        /// Built on the worker thread after a fetch and assigned to the list view on the UI thread;
        /// it stays null until the first fetch completes, which the scroll handler checks.
        /// </summary>
        CustomAdapterForCustomerAppointmentList CustomAdapterForCustomerAppointmentList;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CustomerAppointment);
            InitializeComponents();
            LoadData();
            BackButton.Click += delegate
            {
                Finish();
            };
            // Shows the More button only when the last row is on screen. Example: FirstVisibleItem
            // 5 plus VisibleItemCount 6 gives 11, which equals a TotalItemCount of 11, so the list
            // is at its end. Scrolling away from the end hides the button again, and any exception
            // here is swallowed.
            listview.Scroll += (object sender, AbsListView.ScrollEventArgs e) =>
            {
                try
                {
                    if (e.TotalItemCount != 0)
                    {
                        var lastItem = e.FirstVisibleItem + e.VisibleItemCount;
                        if (lastItem == e.TotalItemCount)
                        {
                            // An empty NextUrl means there is no further page, so the button stays
                            // hidden; the view model's current page must also be non-empty.
                            if (CustomAdapterForCustomerAppointmentList != null && CustomAdapterForCustomerAppointmentList.BookingList != null
                                && Vm.BookingFeedList != null && Vm.BookingFeedList.Count > 0 && !string.IsNullOrEmpty(Vm.NextUrl))
                            {
                                CustomerAppointmentMoreButton.Visibility = ViewStates.Visible;
                            }
                        }
                        else
                        {
                            CustomerAppointmentMoreButton.Visibility = ViewStates.Gone;
                        }
                    }
                }
                catch { }
            };
            // Hides the button while the fetch runs; a later scroll to the end can show it again.
            CustomerAppointmentMoreButton.Click += delegate
            {
                CustomerAppointmentMoreButton.Visibility = ViewStates.Gone;
                //set loader visible
                loadingLayout.Visibility = ViewStates.Visible;
                Thread t = new Thread(() =>
                {
                    // Set only after the fetch returns without throwing, so a failed fetch leaves
                    // the shown rows untouched and just hides the loader.
                    bool loaded = false;
                    try
                    {
                        Vm.GetCustomerAppointments(Vm.Customer.Id);
                        loaded = true;
                    }
                    catch
                    {

                    }
                    RunOnUiThread(() =>
                    {
                        //set loader gone
                        loadingLayout.Visibility = ViewStates.Gone;
                        if (loaded && Vm.BookingFeedList != null)
                        {
                            // Appends the new page to the existing rows and notifies the same
                            // adapter instead of building a new one, so the list view keeps its
                            // current rows and position.
                            BookingFeedList.AddRange(Vm.BookingFeedList);
                            CustomAdapterForCustomerAppointmentList.BookingList = BookingFeedList;
                            CustomAdapterForCustomerAppointmentList.NotifyDataSetChanged();
                        }

                    });
                });
                t.Start();
            };
            BottomFloatingButton.Click += delegate
            {
                // Request code 1 ties the result back to OnActivityResult, which reloads the list.
                // The customer is sent as JSON under CustomerObject only when one was loaded.
                Intent intent = new Intent(this, typeof(AddAppointmentActivity));
                if (Vm.Customer != null)
                {
                    intent.PutExtra("CustomerObject", JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer));
                }
                StartActivityForResult(intent, 1);
            };
        }
        private void InitializeComponents()
        {
            // Clears translucent status and lets the window draw the system bar background, which
            // SetStatusBarColor below needs on Lollipop and later.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            RequestedOrientation = ScreenOrientation.Portrait;
            Vm = new CustomerDetailViewModel();
            BookingFeedList = new List<BookingFeed>();
            UpcomingButton = FindViewById<Button>(Resource.Id.UpcomingButton);
            PastButton = FindViewById<Button>(Resource.Id.PastButton);
            UpcomingView = FindViewById<Android.Views.View>(Resource.Id.UpcomingLine);
            PastView = FindViewById<Android.Views.View>(Resource.Id.pastline);
            EmptyView = FindViewById<TextView>(Resource.Id.emptyView);
            BackButton = FindViewById<Button>(Resource.Id.back_button);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                BackButton.SetBackgroundResource(Resource.Drawable.backbuttonwhitelollipop);
            }
            CustomerAppointmentMoreButton = FindViewById<Button>(Resource.Id.CustomerAppointmentMoreButton);
            CustomerAppointmentMoreButton.Visibility = ViewStates.Gone;
            BottomFloatingButton = FindViewById<Button>(Resource.Id.BottomFloatingButton);
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            listview = FindViewById<ListView>(Resource.Id.listview);
            listview.SetSelector(Resource.Drawable.listselector);
            // Adds a blank white footer at least 200 pixels tall only while the list has no header
            // views; that footer adds one row to the totals the scroll handler compares.
            if (listview.HeaderViewsCount == 0)
            {
                Android.Views.View view = new Android.Views.View(this);
                view.SetMinimumHeight(200);
                view.SetBackgroundColor(Color.White);
                listview.AddFooterView(view);
            }
        }
        private void LoadData()
        {
            // Reads the customer JSON under the Customer key. When it is missing or empty, nothing
            // is fetched, the adapter stays null and the list stays empty.
            var CustomerObject = Intent.GetStringExtra("Customer");
            if (!string.IsNullOrEmpty(CustomerObject))
            {
                Vm.Customer = JsonConvertionHelper.DeserializeObjectOfCustomer(CustomerObject);
                //set loader visible
                loadingLayout.Visibility = ViewStates.Visible;
                // Runs the fetch on a worker thread so it does not block the UI thread.
                Thread t = new Thread(() =>
                {
                    try
                    {
                        Vm.GetCustomerAppointments(Vm.Customer.Id);
                        if (Vm.BookingFeedList != null)
                        {
                            BookingFeedList = Vm.BookingFeedList;
                        }
                        CustomAdapterForCustomerAppointmentList = new CustomAdapterForCustomerAppointmentList(this, 0, BookingFeedList);
                    }
                    catch
                    {
                        // On failure the loader is hidden here and again by the final post below.
                        // That post still runs and assigns whatever adapter exists, which is null
                        // on a failed first load.
                        RunOnUiThread(() =>
                        {
                            //set loader gone
                            loadingLayout.Visibility = ViewStates.Gone;
                        });
                    }
                    RunOnUiThread(() =>
                    {
                        //set loader gone
                        loadingLayout.Visibility = ViewStates.Gone;
                        listview.Adapter = CustomAdapterForCustomerAppointmentList;
                        // Shows the empty-state text when there are no rows, for example when the
                        // fetch returned an empty list.
                        if (BookingFeedList != null && BookingFeedList.Count > 0)
                        {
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
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only request 1 from the add-appointment screen returning Result.FirstUser (value 1)
            // triggers a reload; a cancel or any other result leaves the list as it is. The reload
            // replaces the rows and builds a new adapter rather than appending.
            if (requestCode == 1 && resultCode == Result.FirstUser)
            {
                //set loader visible
                loadingLayout.Visibility = ViewStates.Visible;
                Thread t = new Thread(() =>
                {
                    try
                    {
                        Vm.GetCustomerAppointments(Vm.Customer.Id);
                        if (Vm.BookingFeedList != null)
                        {
                            BookingFeedList = Vm.BookingFeedList;
                        }
                        CustomAdapterForCustomerAppointmentList = new CustomAdapterForCustomerAppointmentList(this, 0,
                            BookingFeedList);
                    }
                    catch
                    {
                        RunOnUiThread(() =>
                        {
                            //set loader gone
                            loadingLayout.Visibility = ViewStates.Gone;
                        });
                    }
                    RunOnUiThread(() =>
                    {
                        //set loader gone
                        loadingLayout.Visibility = ViewStates.Gone;
                        listview.Adapter = CustomAdapterForCustomerAppointmentList;
                        if (BookingFeedList != null && BookingFeedList.Count > 0)
                        {
                            EmptyView.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            EmptyView.Visibility = ViewStates.Visible;
                        }
                    });
                });
                t.Start();
            }
        }
        private class ListTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            /// <summary>
            /// Asks the parent chain not to intercept this touch sequence, so a scrolling parent
            /// does not take over the gesture. Returning false lets the view still handle the event
            /// itself.
            /// </summary>
            public bool OnTouch(View v, MotionEvent e)
            {
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                return false;
            }
        }
    }
}
