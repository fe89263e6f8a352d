/*
 * Shows a scrolling list of booking feed entries grouped under one header per calendar day.
 * OnCreate sets up the views, copies the static Order into a new view model and, if a connection
 * is found, loads data on a worker thread. LoadData fetches the entries, fills the adapter with
 * date sections and their items, then attaches the adapter and hides the loading overlay on the UI
 * thread. A failed load or missing connection opens a full-screen dialog whose button retries only
 * once a connection is detected. A rescheduling result from a child screen updates the matching
 * entry in place.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Java.Util.Concurrent;
using Newtonsoft.Json;
using StickyListHeaders;
using System;
using System.Linq;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "OrderListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class OrderListActivity : Activity
    {
        #region Global Declarations

        /// <summary>
        /// Created anew by InitializeComponents; its BookingFeedList is read by LoadData and
        /// OnActivityResult.
        /// </summary>
        public BookingFeedViewModel Vm;
        private ImageView _imageView;
        private BouncableListViewClass _orderListView;
        public RelativeLayout _loadingLayout;
        private CustomAdapterForOrderList _customAdapter;
        public RelativeLayout _backButtonLayout;
        private Button _backButton;
        public bool IsModified = false;
        /// <summary>
        /// Matched by Id in OnActivityResult, so it must be set before a rescheduling result comes
        /// back.
        /// </summary>
        public BookingFeed SelectedAppointment;
        /// <summary>
        /// Static, so it is shared by every instance and must be assigned before the activity is
        /// created; OnCreate reads it once.
        /// </summary>
        public static Order Order;
        #endregion
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.order_list);
            this.RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // Must run before the next assignment because it is what creates Vm.
            InitializeComponents();
            //add Order infromation
            Vm.Order = Order;
            //Get Connection
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            bool isConnectingToInternet = cd.isConnectingToInternet();
            if (isConnectingToInternet)
            {
                // Only errors raised while starting the worker are caught here; errors inside the
                // worker are handled in LoadDataInBackground.
                try
                {
                    LoadDataInBackground();
                }
                catch
                {
                    this.RunOnUiThread(() =>
                    {

                        _loadingLayout.Visibility = ViewStates.Gone;
                    });
                }
            }
            else
            {
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

            // Position 0 is the blank spacer header added in InitializeComponents. Once the first
            // visible position passes 1, the back bar gets black at alpha D8 (216 of 255, about
            // 85% opaque). Otherwise it is fully transparent.
            _orderListView.Scroll += (sender, e) =>
            {
                if (e.FirstVisibleItem > 1)
                {
                    _backButtonLayout.SetBackgroundColor(Color.ParseColor("#D8000000"));

                }
                else
                {

                    _backButtonLayout.SetBackgroundColor(Color.ParseColor("#00000000"));


                }
            };


            _backButton.Click += (object sender, EventArgs e) =>
            {
                try
                {
                    // The caller receives a Canceled result, and this screen closes.
                    Intent i = new Intent(this, typeof(AppointmentDetailsActivity));
                    this.SetResult(Result.Canceled, i);
                    Finish();
                }
                catch { }
            };
        }



        public void LoadData()
        {

            // Runs on the worker thread, so a slow fetch never blocks the UI.
            Vm.GetAppointments();
            // When GetAppointments leaves the list null, the loading overlay is hidden and the
            // retry dialog is shown.
            if (Vm.BookingFeedList == null)
            {
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    ShowIntrenetConnectionDialog("Unable to load data.\n\n Please Try Again.");
                });
            }
            // Both null checks are needed because the null branch only posts work to the UI thread
            // and does not return.
            if (Vm.BookingFeedList != null)
            {
                // Builds the distinct calendar days in ascending order. Example: entries on days
                // D3, D1, D3 give the list [D1, D3]. The adapter then receives section D1 with its
                // one entry, then section D3 with its two entries.
                var dates = Vm.BookingFeedList.OrderBy(p => p.AppointmentStartTime.Date).Select(p => p.AppointmentStartTime.Date).Distinct().ToList();
                foreach (var header in dates)
                {

                    // A section header is a bare BookingFeed carrying only the day, at midnight,
                    // as its start time.
                    BookingFeed Header = new BookingFeed();
                    Header.AppointmentStartTime = header;
                    _customAdapter.addSection(Header);
                    // Entries within a day keep their order in BookingFeedList.
                    var items = Vm.BookingFeedList.Where(k => k.AppointmentStartTime.Date == header).ToList();
                    foreach (var item in items)
                    {
                        _customAdapter.addItem(item);
                    }
                }
                // The adapter is filled off the UI thread, but attaching it and hiding the overlay
                // touch views, so both are posted to the UI thread.
                RunOnUiThread(() =>
                {

                    _orderListView.Adapter = _customAdapter;

                    _loadingLayout.Visibility = ViewStates.Gone;
                });

            }
        }
        /// <summary>
        /// Resets the view model and the adapter and looks up the views. It adds non-selectable
        /// 200-pixel blank views above the first row and below the last row.
        /// </summary>
        public void InitializeComponents()
        {
            Vm = new BookingFeedViewModel();
            IsModified = false;
            _customAdapter = new CustomAdapterForOrderList(this);
            _imageView = FindViewById<ImageView>(Resource.Id.backgroundImage);
            _orderListView = FindViewById<BouncableListViewClass>(Resource.Id.orderListView);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            View view = new View(this);
            view.SetMinimumHeight(200);
            _orderListView.AddHeaderView(view, null, false);
            View view2 = new View(this);
            view2.SetMinimumHeight(200);
            view2.Visibility = ViewStates.Invisible;
            view2.Enabled = false;
            _orderListView.AddFooterView(view2, null, false);
            TextView _serviceName = FindViewById<TextView>(Resource.Id.serviceName);
            _serviceName.Text = "Order Summary";
            _serviceName.SetTextColor(Color.White);
            _backButton = FindViewById<Button>(Resource.Id.backFromOrderList);
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);
            // Keeps the back bar drawn above the list it overlaps.
            _backButtonLayout.BringToFront();
            Typeface _font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            _backButton.Typeface = _font;
            _backButton.SetTextColor(Color.White);
            //remove selector
            _orderListView.SetSelector(Resource.Drawable.selector_null);

            // Reuses the shared background bitmap only when one has already been loaded.
            if (MainApp.ImageBitmap != null)
            {
                _imageView.SetImageBitmap(MainApp.ImageBitmap);
            }
        }
        /// <summary>
        /// Stretches the dialog to the full display width and height. It is shown only while the
        /// activity is not finishing, and any error from Show is swallowed.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.CustomNoConnectionDialogTheme);
            dialog.SetContentView(Resource.Layout.custom_dialog_for_no_connection);
            // This listener consumes every key, and Back closes the whole activity rather than
            // only the dialog.
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView _message = (TextView)dialog.FindViewById(Resource.Id.textViewForMessage);
            _message.Text = message;

            DisplayMetrics displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);

            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;

            dialog.Window.SetLayout(width, height);
            if (!this.IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch { }
            }
            Typeface _font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

            var _backButton = (Button)dialog.FindViewById(Resource.Id.buttonForLeft);
            _backButton.Typeface = _font;
            _backButton.Click += (object a, EventArgs b) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
                bool isConnectingToInternet = cd.isConnectingToInternet();
                // The dialog closes only once a connection is detected; it then reloads the
                // data.
                if (isConnectingToInternet)
                {
                    // A fresh, empty adapter replaces the old one before reloading, since LoadData
                    // appends sections. Without it, a retry would add every section a second time.
                    dialog.Hide();
                    dialog.Dismiss();
                    _customAdapter = new CustomAdapterForOrderList(this);
                    LoadDataInBackground();
                }
            };
        }


        /// <summary>
        /// Must be called on the UI thread because it sets the overlay visibility directly before
        /// starting the worker. Any exception from LoadData is turned into a message by
        /// ExceptionHandlerClass.CheckExceptionHandle and shown in the retry dialog.
        /// </summary>
        private void LoadDataInBackground()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(delegate
            {
                try
                {
                    LoadData();
                }
                catch (Exception ex)
                {
                    string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    this.RunOnUiThread(() =>
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                        ShowIntrenetConnectionDialog(exceptionMessage);
                    });
                }
            })).Start();
        }

        /// <summary>
        /// Bound to the retry dialog and holds a reference to the activity so it can finish it.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            OrderListActivity activity;
            public KeyListenerImplementation(OrderListActivity activity)
            {
                this.activity = activity;
            }
            public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                // Returning true for every key means the dialog never handles keys itself.
                return true;
            }
        }

        /// <summary>
        /// Handles only request code 2, and it does not check the result code. A reschedule is
        /// applied when the extra "Rescedule" is non-empty and "ObjectString" holds the JSON of a
        /// SingleAppointmentViewModel.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 2)
            {
                if (data != null)
                {
                    try
                    {
                        string isReschedule = data.GetStringExtra("Rescedule");
                        if (!string.IsNullOrEmpty(isReschedule))
                        {
                            // Only the first entry whose Id matches SelectedAppointment is
                            // updated.
                            var SelectedObject = Vm.BookingFeedList.Where(q => q.Id == SelectedAppointment.Id).ToList();
                            string result = data.GetStringExtra("ObjectString");
                            if (!string.IsNullOrEmpty(result))
                            {
                                SingleAppointmentViewModel singleAppointmentViewModel = JsonConvert.DeserializeObject<SingleAppointmentViewModel>(result);

                                if (SelectedObject.Count > 0)
                                {


                                    SelectedObject[0].StaffId = singleAppointmentViewModel.CurrentAppointment.Staff.Id;
                                    SelectedObject[0].StaffName = singleAppointmentViewModel.CurrentAppointment.Staff.Name;
                                    SelectedObject[0].AppointmentStartTime = singleAppointmentViewModel.CurrentAppointment.StartTime;
                                    SelectedObject[0].Quantity = singleAppointmentViewModel.CurrentAppointment.Quantity;
                                    // Cost is the unit price times the quantity; for example,
                                    // price 25 with quantity 2 gives 50. The entry keeps its
                                    // current place in the adapter, and NotifyDataSetChanged only
                                    // redraws the rows.
                                    SelectedObject[0].Cost = singleAppointmentViewModel.CurrentAppointment.Service.Price * singleAppointmentViewModel.CurrentAppointment.Quantity;
                                    _customAdapter.NotifyDataSetChanged();
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures such as unparsable JSON or a missing entry field end up in the
                        // retry dialog.
                        string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        this.RunOnUiThread(() =>
                        {

                            _loadingLayout.Visibility = ViewStates.Gone;
                            ShowIntrenetConnectionDialog(exceptionMessage);
                        });
                    }
                }
            }
        }
    }

}
