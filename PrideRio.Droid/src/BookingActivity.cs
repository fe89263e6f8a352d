/*
 * Fills the booking list one page at a time. LoadBookings fetches through Vm.GetBookingFeed on a
 * worker thread. Then, on the UI thread, it appends only the new bookings to the adapter, as a
 * header row plus a booking row each. Vm.NextUrl drives paging: the scroll handler asks for more
 * only while it is set, and it is cleared when a fetch leaves it unchanged. _isLoading keeps one
 * fetch in flight at a time.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// The booking feed: new, rescheduled, cancelled and unapproved bookings, newest first, under
    /// a date header each; a booking opens its appointment details.
    /// </summary>
    [Activity(Label = "BookingActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class BookingActivity : Activity
    {
        public BookingFeedViewModel Vm;
        /// <summary>
        /// The adapter holds two rows per booking, a date header and then the booking, so row
        /// positions are not booking indices.
        /// </summary>
        private CustomAdapterForBookingNotification _customAdapter;
        private ListView _bookingListView;
        private TextView _noBookingTextView;
        private RelativeLayout _loadingLayout;
        private Button _backButton;
        /// <summary>
        /// This is set and cleared only on the UI thread. It stops the scroll handler, which fires
        /// repeatedly, from starting overlapping fetches.
        /// </summary>
        private bool _isLoading;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BookingScreen);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new BookingFeedViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _bookingListView = FindViewById<ListView>(Resource.Id.BookingListView);
            _noBookingTextView = FindViewById<TextView>(Resource.Id.NoBookingTextView);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingRelativeLayout);
            _noBookingTextView.Text = "No Bookings";
            _customAdapter = new CustomAdapterForBookingNotification(this);
            _bookingListView.Adapter = _customAdapter;

            _backButton.Click += delegate
            {
                Finish();
            };

            _bookingListView.ItemClick += (sender, e) =>
            {
                // Date header rows open nothing.
                if (_customAdapter.getItemViewType(e.Position) != 0)
                {
                    return;
                }
                var intent = new Intent(this, typeof(AppointmentDetailsActivity));
                // The tapped row is mapped by Vm.MapObject and sent as JSON under "object", with
                // request code 1.
                intent.PutExtra("object", JsonConvertionHelper.SerializeObjectOfBooking(Vm.MapObject(_customAdapter.getItem(e.Position))));
                StartActivityForResult(intent, 1);
            };

            // The next page is fetched once the last row comes on screen.
            _bookingListView.Scroll += (sender, e) =>
            {
                // This fires when the last row is visible; for example, first visible 10 plus 5
                // visible equals a total of 15. The count check skips an empty list, and an empty
                // NextUrl means no page is left.
                if (e.TotalItemCount > 0 && e.FirstVisibleItem + e.VisibleItemCount == e.TotalItemCount && !string.IsNullOrEmpty(Vm.NextUrl))
                {
                    LoadBookings();
                }
            };

            LoadBookings();
        }

        private void LoadBookings()
        {
            if (_isLoading)
            {
                return;
            }
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            // The check comes before _isLoading is set, so a missing connection does not block
            // later attempts.
            if (!cd.isConnectingToInternet())
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
                return;
            }
            _isLoading = true;
            _loadingLayout.Visibility = ViewStates.Visible;
            // These are captured before the fetch, so the callback can tell which rows are new and
            // whether the page link changed.
            string nextUrl = Vm.NextUrl;
            int oldCount = Vm.BookingFeedList == null ? 0 : Vm.BookingFeedList.Count;

            Thread thread = new Thread(delegate ()
            {
                string message = null;
                try
                {
                    Vm.GetBookingFeed(SQLiteConnection.ConnectionString(), false);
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
                    }
                    else if (Vm.BookingFeedList != null)
                    {
                        // Only the rows of the page just loaded are added; each gets its date
                        // header first.
                        int start = string.IsNullOrEmpty(nextUrl) ? 0 : oldCount;
                        // When a page link was used, rows from oldCount on are new: 20 cached and
                        // 35 after the fetch gives 15 bookings, which is 30 adapter rows. Without
                        // a link, the whole list is added from 0.
                        for (int i = start; i < Vm.BookingFeedList.Count; i++)
                        {
                            _customAdapter.addSection(Vm.BookingFeedList[i]);
                            _customAdapter.addItem(Vm.BookingFeedList[i]);
                        }
                        // The same page comes back while the server has no next one.
                        if (Vm.NextUrl == nextUrl)
                        {
                            // Clearing it makes the scroll condition fail, so no further fetches
                            // are requested.
                            Vm.NextUrl = null;
                        }
                        _customAdapter.NotifyDataSetChanged();
                    }
                    // This runs after errors too, so a failed first load shows "No Bookings".
                    _noBookingTextView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                    // The flag is cleared on both the error and the success paths, after the rows
                    // are in place.
                    _isLoading = false;
                });
            });
            thread.Start();
        }
    }
}
