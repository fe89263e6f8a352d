/*
 * Shows a searchable list of timezones fetched through TimezoneSearchViewModel and hands the
 * picked one back to the calling activity as JSON. OnCreate builds the views and checks
 * connectivity. After a 500 ms delay, RunnableImplementationForTimezone starts a worker thread
 * that runs LoadData, which fetches Vm.Timezone and posts the list binding and loading-overlay
 * fade to the UI thread. Typing in the header search box filters the adapter. Tapping a row plays
 * a shrink animation, after which ImplementRunnable sets the Ok result and finishes. Connection
 * failures show a full-screen retry dialog instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using Java.Lang;
namespace PrideRio.Droid
{
    [Activity(Label = "SelectTimezoneActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class SelectTimezoneActivity : Activity
    {
        /// <summary>
        /// Replaced by DeserializeObject when the caller passed a customer as JSON; the chosen
        /// timezone is written into it before it is serialized back.
        /// </summary>
        public CustomerInsertViewModel customerInsertViewModelObject;
        /// <summary>
        /// Vm.Timezone stays null until GetTimezone succeeds, which is why the search handler
        /// checks it before touching the adapter.
        /// </summary>
        public TimezoneSearchViewModel Vm;
        private EditText _searchTimeZoneText;
        private ListView _timeZoneListView;
        /// <summary>
        /// Starts as an empty list in InitializeComponents and is replaced by Vm.Timezone in
        /// LoadData.
        /// </summary>
        private List<Timezone> _timezoneList;
        private ImageView _maskView;
        private Button _backButton;
        private Button _searchTimezoneButton;
        private TextView _backText;
        private TextView _noTimezoneTextView;
        private LinearLayout _searchLayout;
        /// <summary>
        /// Created on the worker thread in LoadData, so it is null until data has loaded; the item
        /// click listener reads it through the activity.
        /// </summary>
        private CustomAdapterForSelectTimeZone _customAdapterForSelectTimeZone;
        private RelativeLayout _backButtonLayout;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Clearing TranslucentStatus and adding DrawsSystemBarBackgrounds is what lets
            // Window.SetStatusBarColor below take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            SetContentView(Resource.Layout.SelectTimezone);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            InitializeComponents();
            // AdjustNothing makes the soft keyboard overlay the layout instead of resizing it.
            Window.SetSoftInputMode(SoftInput.AdjustNothing);
            // Window.SetStatusBarColor only exists from API 21, so the grey status bar and
            // transparent back button are applied only when MainApp.IsLollipop is true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
                _backButton.SetBackgroundResource(Resource.Drawable.backButtonTranparent);
            }

            // Offline at start goes straight to the retry dialog; the list then stays empty and
            // typing filters nothing, because Vm.Timezone is still null.
            InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
            bool isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                ImageView Image = FindViewById<ImageView>(Resource.Id.imageView);
                if (MainApp.ImageBitmap != null)
                {
                    Image.SetImageBitmap(MainApp.ImageBitmap);
                }
                _loadingLayout.Visibility = ViewStates.Visible;
                // The runnable runs on this thread's looper after 500 ms and only starts a worker
                // thread, so the network call never blocks the UI.
                new Android.OS.Handler().PostDelayed(new RunnableImplementationForTimezone(this), 500);
            }
            else
            {
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

            _searchTimeZoneText.FocusableInTouchMode = true;
            _searchTimeZoneText.RequestFocus();
            // Fires on every edit, including the clearing done by the search button, and hides the
            // mask as soon as text changes.
            _searchTimeZoneText.TextChanged += (sender, e) =>
            {
                _maskView.Visibility = ViewStates.Gone;
                _searchTimezoneButton.Visibility = ViewStates.Visible;
                if (Vm.Timezone != null)
                {
                    _customAdapterForSelectTimeZone.GetFilter(_searchTimeZoneText.Text);
                    _customAdapterForSelectTimeZone.NotifyDataSetChanged();
                }
            };

            _searchTimezoneButton.Click += (sender, e) =>
            {
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(_searchTimeZoneText.WindowToken, 0);
                // Clearing the text fires TextChanged synchronously, which makes the button
                // visible again, so hiding it must come after this line.
                _searchTimeZoneText.Text = "";
                _searchTimezoneButton.Visibility = ViewStates.Gone;
            };

            // Touch fires for every touch event, not once per tap. It switches the box from the
            // centred light-grey placeholder style set in InitializeComponents to left-aligned
            // black input and shows the mask.
            _searchTimeZoneText.Touch += (sender, e) =>
            {
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.ShowSoftInput(_searchTimeZoneText, 0);
                _searchTimeZoneText.SetTextColor(Android.Graphics.Color.Black);
                _searchTimeZoneText.Gravity = GravityFlags.Left;
                _maskView.Visibility = ViewStates.Visible;
                _searchTimeZoneText.SetCursorVisible(true);
            };

            _timeZoneListView.OnItemClickListener = new ListViewItemClickListener(this);
            // Finishing without SetResult gives the caller a canceled result.
            _backButton.Click += (a, b) =>
           {
               Finish();
           };
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// Runs on the worker thread started by RunnableImplementationForTimezone. Every view
        /// change is posted through RunOnUiThread, while the adapter itself is built on the worker
        /// thread.
        /// </summary>
        public void LoadData()
        {
            try
            {
                // If this throws, the retry dialog is queued and the method returns without using
                // Vm.Timezone.
                Vm.GetTimezone();
            }
            catch
            {
                this.RunOnUiThread(() =>
                {
                    ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
                });
                return;
            }
            // An empty result swaps the list for the no-timezone message but still builds the
            // adapter and fades out the loading overlay below.
            if (Vm.Timezone.Count == 0)
            {
                this.RunOnUiThread(() =>
                {
                    _timeZoneListView.Visibility = ViewStates.Gone;
                    _noTimezoneTextView.Visibility = ViewStates.Visible;
                });
            }
            _timezoneList = Vm.Timezone;
            _customAdapterForSelectTimeZone = new CustomAdapterForSelectTimeZone(this, Resource.Layout.ListViewForSelectTimeZone, _timezoneList);
            this.RunOnUiThread(() =>
            {
                _timeZoneListView.Adapter = _customAdapterForSelectTimeZone;
                var linear = FindViewById<LinearLayout>(Resource.Id.calendarTimeZoneLinear);
                // The loading block grows to 1.5x and fades to alpha 0 over 200 ms. HideLoading
                // then sets the overlay to Gone so it no longer covers the list.
                linear.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).WithEndAction(new HideLoading(_loadingLayout));
             });
            }


        /// <summary>
        /// Must run on the UI thread; callers reach it from OnCreate, from RunOnUiThread in
        /// LoadData, or from RunnableImplementationForTimezone's catch. The dialog is sized to the
        /// full screen in pixels, and Show is skipped once the activity is finishing.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.Theme_Dialog_Translucent);
            dialog.SetContentView(Resource.Layout.IntrenetConnection);
            // KeyListenerImplementation consumes every key, so Back closes the whole activity
            // rather than just the dialog.
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView textView = (TextView)dialog.FindViewById(Resource.Id.textView1);
            textView.Text = message;
            DisplayMetrics displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int ScreenWidth = displaymetrics.WidthPixels;
            int ScreenHeight = displaymetrics.HeightPixels;
            dialog.Window.SetLayout(ScreenWidth, ScreenHeight);
            if (!IsFinishing)
            {
                dialog.Show();
            }
            // The retry button uses an icon font. A click re-checks connectivity, and while still
            // offline nothing happens and the dialog stays up.
            Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            var retrybtn = (Button)dialog.FindViewById(Resource.Id.tryagain);
            retrybtn.Typeface = font;
            retrybtn.Click += (a, b) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                bool isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    // LoadData runs on a worker thread started by the runnable.
                    new RunnableImplementationForTimezone(this).Run();
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }
        /// <summary>
        /// Used for the result payload when the caller passed no customer JSON.
        /// </summary>
        public string SerializeObjectOfTimezone(Timezone timezone)
        {
            string timezoneSerializeObject = JsonConvert.SerializeObject(timezone, Newtonsoft.Json.Formatting.Indented);
            return timezoneSerializeObject;
        }

        /// <summary>
        /// Stores the result in customerInsertViewModelObject as well as returning it.
        /// </summary>
        public CustomerInsertViewModel DeserializeObject(string customerInsertViewModelObjectString)
        {
            customerInsertViewModelObject = JsonConvert.DeserializeObject<CustomerInsertViewModel>(customerInsertViewModelObjectString);
            return customerInsertViewModelObject;
        }

        public string SerializeObject(CustomerInsertViewModel customerInsertViewModel)
        {
            string serializedObject = JsonConvert.SerializeObject(customerInsertViewModel, Newtonsoft.Json.Formatting.Indented);
            return serializedObject;
        }
       
        /// <summary>
        /// Must run after SetContentView, since it looks up views in that layout. The search box
        /// lives in a header view added to the list, so list positions are shifted by one.
        /// </summary>
        private void InitializeComponents()
        {
            Vm = new TimezoneSearchViewModel();
            customerInsertViewModelObject = new CustomerInsertViewModel();
            _timezoneList = new List<Timezone>();
            _noTimezoneTextView = FindViewById<TextView>(Resource.Id.noTimeZoneTextView);
            _maskView = FindViewById<ImageView>(Resource.Id.maskView);
            _timeZoneListView = FindViewById<ListView>(Resource.Id.timeZoneList);
            _timeZoneListView.SetSelector(Resource.Drawable.list_selector);
            // Inflated with a null parent, so this header's own layout parameters come from the
            // list when AddHeaderView attaches it.
            _searchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.ListHeaderForTimeZone, null);
            _timeZoneListView.AddHeaderView(_searchLayout);
            _searchTimezoneButton = (Button)_searchLayout.FindViewById(Resource.Id.searchButton);
            _searchTimeZoneText = (EditText)_searchLayout.FindViewById(Resource.Id.searchTimezone);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.rl2);
            _backButton = FindViewById<Button>(Resource.Id.btnBack);
            _searchTimeZoneText.Gravity = GravityFlags.Center;
            _searchTimeZoneText.SetTextColor(Android.Graphics.Color.LightGray);
            _searchTimeZoneText.Hint = "Search Timezone";
            _searchTimeZoneText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchTimeZoneText.SetHintTextColor(Android.Graphics.Color.LightGray);
            _searchTimezoneButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            View footerView = new View(this);
            footerView.SetMinimumHeight(200);
            footerView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            // A 200 px transparent footer, added as not selectable, leaves empty space below the
            // last timezone.
            _timeZoneListView.AddFooterView(footerView, null, false);
            Typeface icomoonFont = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _backButton.Typeface = icomoonFont;
            _backText = FindViewById<TextView>(Resource.Id.backText);
            _backText.Text = "Timezone";
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
        }

        /// <summary>
        /// Like the back button, this finishes with no result set.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Run is called both by the Handler posted in OnCreate and directly from the retry button.
        /// Either way it only starts a thread. Anything LoadData throws on that thread is caught
        /// and ignored there, so the outer catch sees only failures to create or start the thread.
        /// </summary>
        private class RunnableImplementationForTimezone : Java.Lang.Object, IRunnable
        {
            private SelectTimezoneActivity _activity;

            public RunnableImplementationForTimezone(SelectTimezoneActivity activity)
            {
                _activity = activity;
            }
            public void Run()
            {
                try
                {
                    new System.Threading.Thread(new ThreadStart(delegate ()
                    {
                        try
                        {
                            _activity.LoadData();
                        }
                        catch
                        {

                        }

                    })).Start();

                }
                catch (System.Exception exception)
                {
                    // ExceptionHandlerClass turns the exception into the message shown in the
                    // retry dialog.
                    string message = ExceptionHandlerClass.CheckExceptionHandle(exception);
                    _activity.ShowIntrenetConnectionDialog(message);
                }

            }

        }

        /// <summary>
        /// End action of the loading fade in LoadData; it runs on the UI thread once the animation
        /// completes.
        /// </summary>
        private class HideLoading : Java.Lang.Object, IRunnable
        {
            private RelativeLayout _loadingLayout;

            public HideLoading(RelativeLayout loadingLayout)
            {
                _loadingLayout = loadingLayout;
            }
            public void Run()
            {
                _loadingLayout.Visibility = ViewStates.Gone;
            }
        }

        private class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private SelectTimezoneActivity _activity;
            private View parentView;
            public ListViewItemClickListener(SelectTimezoneActivity activity)
            {
                _activity = activity;
            }
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                // Position 0 is the search header, so rows map to adapter index position - 1; for
                // example, tapping the first timezone gives position 1 and item 0.
                var selectedItem = _activity._customAdapterForSelectTimeZone.getItem(position - 1);
                parentView = (LinearLayout)view;
                // The row shrinks to its current scale minus 0.07 horizontally and minus 0.1
                // vertically, for example 1.0 to 0.93 and 0.9. The result is built only when the
                // animation ends.
                parentView.Animate().ScaleXBy(parentView.ScaleX).ScaleX(parentView.ScaleX - 0.07f).
                    ScaleYBy(parentView.ScaleY).ScaleY(parentView.ScaleY - 0.1f).WithEndAction(new ImplementRunnable(_activity, selectedItem, parentView));

            }
        }

        /// <summary>
        /// Built per tap with the selected Timezone and the tapped row, and run as the end action
        /// of the row animation.
        /// </summary>
        private class ImplementRunnable : Java.Lang.Object, IRunnable
        {
            private SelectTimezoneActivity _activity;
            private Timezone _selectedItem;
            private View _parentView;

            public ImplementRunnable(SelectTimezoneActivity activity, Timezone selectedItem, View parentView)
            {
                _activity = activity;
                _selectedItem = selectedItem;
                _parentView = parentView;
            }
            public void Run()
            {

                // This intent is only handed back through SetResult, never started, and its
                // payload always goes under the "object" key.
                Intent returnIntent = new Intent(Android.App.Application.Context, typeof(AddNewCustomer));
                // The launching intent decides the payload. With "ObjectString", the caller's
                // CustomerInsertViewModel JSON is deserialized, given SelectedTimezone and
                // reserialized; without it, only the Timezone is serialized.
                var customerInsertViewModelObjectString = _activity.Intent.GetStringExtra("ObjectString");

                if (!string.IsNullOrEmpty(customerInsertViewModelObjectString))
                {
                    _activity.customerInsertViewModelObject = _activity.DeserializeObject(customerInsertViewModelObjectString);
                    _activity.customerInsertViewModelObject.SelectedTimezone = _selectedItem;
                    customerInsertViewModelObjectString = _activity.SerializeObject(_activity.customerInsertViewModelObject);
                    returnIntent.PutExtra("object", customerInsertViewModelObjectString);
                }
                else
                {
                    var timezoneObject = _activity.SerializeObjectOfTimezone(_selectedItem);
                    returnIntent.PutExtra("object", timezoneObject);

                }
               
                // SetResult must precede Finish for the caller to receive Ok with this intent.
                _activity.SetResult(Result.Ok, returnIntent);
                _activity.Finish();
                // Restores the tapped row to full scale after the shrink animation.
                _parentView.Animate().ScaleX(1).ScaleY(1);

            }
        }
        /// <summary>
        /// Attached to the connection dialog. It returns true for every key, so no key reaches the
        /// dialog's default handling.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            private SelectTimezoneActivity activity;

            public KeyListenerImplementation(SelectTimezoneActivity activity)
            {
                this.activity = activity;
            }

            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {
                // Back arrives for both key down and key up; each calls Finish on the activity.
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }
    }
}
