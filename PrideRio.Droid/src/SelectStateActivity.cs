/*
 * Lets the user pick a state or region for a country and returns the choice to the calling
 * activity as a result. OnCreate builds the views and checks connectivity, then either shows a
 * loading overlay and posts a runnable that starts a worker thread running LoadData, or shows a
 * full-screen connection dialog whose retry button starts the same runnable. LoadData reads a
 * serialized CustomerInsertViewModel or Country from the intent, fills Vm.State for that country
 * and binds the list adapter on the UI thread. Typing in the list's header search box filters the
 * adapter. Tapping a row plays a shrink animation, after which ImplementRunnable serializes the
 * choice into the result and finishes.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Square.Picasso;
using System.Collections.Generic;
using Android.Content;
using PrideRio.Core.ViewModel;
using PrideRio.Core.Data.Models;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "SelectStateActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class SelectStateActivity : Activity
    {
        /// <summary>
        /// Starts as a new model in InitializeComponents and is replaced by the deserialized model
        /// in LoadData; whether its SelectedState is null decides in ImplementRunnable whether the
        /// whole model or only the State is returned.
        /// </summary>
        public CustomerInsertViewModel customerInsertViewModelObject;

        public StateSearchViewModel Vm;
        public Country countryObject;

        private EditText _searchStateText;

        private ListView _stateListView;

        private ImageView _maskView;

        /// <summary>
        /// Starts empty and is replaced by Vm.State in LoadData; if the intent carries neither
        /// extra, the adapter is built over this empty list.
        /// </summary>
        List<State> _stateList;

        private Button _backButton;

        private Button _searchStateButton;

        private TextView _backText;

        private TextView _noStateTextView;

        private CustomAdapterForSelectState _customAdapterForSelectState;

        private RelativeLayout _backButtonLayout;

        private RelativeLayout _loadingLayout;

        private LinearLayout _searchLayout;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.select_state);

            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            // Clearing the translucent flag and adding DrawsSystemBarBackgrounds lets the window
            // paint its own status bar, which SetStatusBarColor below needs to take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // Must run before the Lollipop block, because that block uses _backButton, which is
            // only assigned here.
            InitializeComponents();
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                this._backButton.SetBackgroundResource(Resource.Drawable.back_arrow);
            }
            // AdjustNothing keeps the layout from resizing or panning when the keyboard opens over
            // the list.
            Window.SetSoftInputMode(SoftInput.AdjustNothing);

            InternetConnectionDetector intercnn = new InternetConnectionDetector(this.ApplicationContext);
            bool Internet = intercnn.isConnectingToInternet();
            if (Internet)
            {
                var image = FindViewById<ImageView>(Resource.Id.loadingimgpreload);
                if (MainApp.ImageBitmap != null)
                {
                    image.SetImageBitmap(MainApp.ImageBitmap);
                }

                _loadingLayout.Visibility = Android.Views.ViewStates.Visible;
                // The runnable runs on the UI thread once OnCreate has returned, and it only
                // starts the worker thread that calls LoadData, so the state search stays off the
                // UI thread.
                new Handler().PostDelayed(new RunnableImplementationForState(this), 0);
            }
            else
            {
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
            _searchStateText.FocusableInTouchMode = true;
            _searchStateText.RequestFocus();

            // Any text change hides the mask and shows the clear button; filtering is skipped
            // while Vm.State is null.
            _searchStateText.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
            {
                
                _maskView.Visibility = Android.Views.ViewStates.Gone;
                _searchStateButton.Visibility = Android.Views.ViewStates.Visible;
                if (Vm.State != null)
                {
                    _customAdapterForSelectState.GetFilter(_searchStateText.Text);
                
                    _customAdapterForSelectState.NotifyDataSetChanged();
                }
            };
            // Acts as a clear button. Setting the text to empty fires TextChanged synchronously,
            // which refilters with an empty query and makes this button visible again, so it must
            // be hidden after the text is cleared, not before.
            _searchStateButton.Click += (object sender, EventArgs e) =>
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                imm.HideSoftInputFromWindow(_searchStateText.WindowToken, 0);
                _searchStateText.Text = "";
                _searchStateButton.Visibility = Android.Views.ViewStates.Gone;
            };
            // Switches the box from its centered light-gray idle style to left-aligned black text
            // and shows the mask while typing.
            _searchStateText.Touch += (object sender, View.TouchEventArgs e) =>
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                imm.ShowSoftInput(_searchStateText, 0);

                _searchStateText.SetTextColor(Color.Black);
                _searchStateText.Gravity = GravityFlags.Left;

                _maskView.Visibility = ViewStates.Visible;
                _searchStateText.SetCursorVisible(true);

            };
            _backButton.Click += delegate
            {

                Finish();

            };
            _stateListView.OnItemClickListener = new ListViewItemClickListener(this);

        }

        protected override void OnStop()
        {
            base.OnStop();
        }
       
        /// <summary>
        /// Runs on the worker thread, so every view change goes through RunOnUiThread. Vm.State is
        /// read right after each SearchState call. If both extras are present, the country search
        /// runs second and its list replaces the first.
        /// </summary>
        public void LoadData()
        {
            var customerInsertViewModelObjectString = Intent.GetStringExtra("ObjectString");
            if (!string.IsNullOrEmpty(customerInsertViewModelObjectString))
            {
                customerInsertViewModelObject = DeserializeObject(customerInsertViewModelObjectString);

                Vm.SearchState(customerInsertViewModelObject.SelectedCountry.Id);
                // A non-null, empty State marks that a full model came in, so ImplementRunnable
                // sends the whole model back rather than only the State.
                customerInsertViewModelObject.SelectedState = new State();

                if (Vm.State.Count == 0)
                {
                    RunOnUiThread(() =>
                    {
                        _stateListView.Visibility = Android.Views.ViewStates.Gone;
                        _noStateTextView.Visibility = Android.Views.ViewStates.Visible;
                    });
                }
                _stateList = Vm.State;
            }
            var objectString = Intent.GetStringExtra("CountryObject");
            if (!string.IsNullOrEmpty(objectString))
            {
                countryObject = DeserializeObjectOfCountry(objectString);
                Vm.SearchState(countryObject.Id);
                if (Vm.State.Count == 0)
                {
                    RunOnUiThread(() =>
                    {
                        _stateListView.Visibility = Android.Views.ViewStates.Gone;
                        _noStateTextView.Visibility = Android.Views.ViewStates.Visible;
                        // InitializeComponents already set these same texts.
                        _backText.Text = "Region";
                        _searchStateText.Hint = "Search Region";
                    });
                }
                _stateList = Vm.State;
            }
            // The adapter is built on the worker thread, but it is attached to the ListView only
            // inside RunOnUiThread.
            _customAdapterForSelectState = new CustomAdapterForSelectState(this, Resource.Layout.select_state_item, _stateList);
            RunOnUiThread(() =>
            {
                _stateListView.Adapter = _customAdapterForSelectState;
                LinearLayout _progressbarRoot = FindViewById<LinearLayout>(Resource.Id.progressbarRoot);
                // The progress root grows to 1.5x while fading to transparent over 200 ms;
                // HideLoading then sets the whole overlay to Gone.
                _progressbarRoot.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).WithEndAction(new HideLoading(_loadingLayout));

            });
        }
        /// <summary>
        /// Builds a standalone gray-backed label reading "No State Available" in 15-size black
        /// text.
        /// </summary>
        public TextView CreateCustomEmptyView()
        {
            TextView tv = new TextView(this);
            tv.Text = "No State Available";
            tv.SetTextColor(Color.Black);
            tv.TextSize = 15;
            tv.SetBackgroundColor(Color.LightGray);
            return tv;
        }
        /// <summary>
        /// Back finishes the activity, and OnKey returns true for every key, so the dialog consumes
        /// all key events, Back included.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            private SelectStateActivity activity;
            public KeyListenerImplementation(SelectStateActivity activity)
            {
                this.activity = activity;
            }
            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {

                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }
        /// <summary>
        /// The dialog is sized to the display's full pixel width and height, and Show is skipped if
        /// the activity is already finishing.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            var dialog = new Dialog(this, Resource.Style.DialogSlideAnimation);
            dialog.SetContentView(Resource.Layout.NetworkStatus);
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView textmsg = (TextView)dialog.FindViewById(Resource.Id.message);
            textmsg.Text = message;
            DisplayMetrics displayMetrics = new DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            int width = displayMetrics.WidthPixels;
            int height = displayMetrics.HeightPixels;
            dialog.Window.SetLayout(width, height);
            if (!this.IsFinishing)
            {
                dialog.Show();
            }
            // The close button's font and click handler are attached after Show, on the dialog
            // that was built above.
            Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                       "fonts/fontawesome-webfont.ttf");
            Button btnClose = (Button)dialog.FindViewById(Resource.Id.close);
           
            btnClose.Typeface = font;
            // Retry does nothing while still offline, and the dialog stays open. Once a connection
            // exists, LoadData runs on a worker thread started by RunnableImplementationForState.
            btnClose.Click += (a, b) =>
            {
                InternetConnectionDetector intercnn = new InternetConnectionDetector(this.ApplicationContext);
                bool Internet = intercnn.isConnectingToInternet();
                if (Internet)
                {
                    new RunnableImplementationForState(this).Run();
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }

        /// <summary>
        /// Also stores the result in customerInsertViewModelObject as a side effect, so callers and
        /// the field always hold the same instance.
        /// </summary>
        public CustomerInsertViewModel DeserializeObject(string customerInsertViewModelObjectString)
        {
            customerInsertViewModelObject = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomerInsertViewModel>(customerInsertViewModelObjectString);
            return customerInsertViewModelObject;
        }
        public Country DeserializeObjectOfCountry(string objectString)
        {
            Country country = Newtonsoft.Json.JsonConvert.DeserializeObject<Country>(objectString);
            return country;
        }
        public State DeserializeObjectOfState(string ObjectString)
        {
            State state = Newtonsoft.Json.JsonConvert.DeserializeObject<State>(ObjectString);
            return state;
        }
        /// <summary>
        /// Indented formatting only adds whitespace; the JSON still deserializes to the same
        /// values.
        /// </summary>
        public string SerializeObject(CustomerInsertViewModel customerInsertViewModel)
        {
            string serializedValue = Newtonsoft.Json.JsonConvert.SerializeObject(customerInsertViewModel, Newtonsoft.Json.Formatting.Indented);
            return serializedValue;
        }
        public string SerializeObjectOfState(State state)
        {
            string serializedValue = Newtonsoft.Json.JsonConvert.SerializeObject(state, Newtonsoft.Json.Formatting.Indented);
            return serializedValue;
        }
        #region InitializeControls
        /// <summary>
        /// Creates the view model and default objects before looking up views, so the TextChanged
        /// handler and LoadData never see a null Vm.
        /// </summary>
        private void InitializeComponents()
        {
            Vm = new StateSearchViewModel();
            _stateList = new List<State>();
            customerInsertViewModelObject = new CustomerInsertViewModel();

            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _stateListView = FindViewById<ListView>(Resource.Id.stateListView);
            _stateListView.SetSelector(Resource.Drawable.list_item_selector);
            _maskView = FindViewById<ImageView>(Resource.Id.maskView);
            _noStateTextView = FindViewById<TextView>(Resource.Id.noStateTextView);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            // The search bar is inflated on its own and added as the list's header, so it scrolls
            // with the list and shifts every list position by one.
            _searchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.SearchHeader, null);

            _stateListView.AddHeaderView(_searchLayout);

            _searchStateButton = (Button)_searchLayout.FindViewById(Resource.Id.searchStateButton);
            _searchStateText = (EditText)_searchLayout.FindViewById(Resource.Id.searchStateText);
            // This hint is overwritten further down, so the box finally shows "Search Region".
            _searchStateText.Hint = "Search State";
            _searchStateText.Gravity = GravityFlags.Center;
            _searchStateText.SetTextColor(Color.LightGray);
            _searchStateText.SetHintTextColor(Color.LightGray);

            View footer = new View(this);
            footer.SetMinimumHeight(200);
            footer.SetBackgroundColor(Color.Transparent);
            // A 200-pixel transparent footer leaves empty space below the last row; passing false
            // for isSelectable keeps taps on it from being treated as item clicks.
            _stateListView.AddFooterView(footer, null, false);

            Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                        "fonts/icomoon.ttf");
            _backButton.Typeface = font;

            _backText = FindViewById<TextView>(Resource.Id.backText);
            _backText.Text = "Region";

            _searchStateText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchStateButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchStateText.Hint = "Search Region";

            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);

        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Finishes without calling SetResult, so the caller gets a canceled result and no "object"
        /// extra.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
        /// <summary>
        /// Run is invoked both by the Handler post in OnCreate and directly by the dialog's retry
        /// button; in both cases it runs on the UI thread and only starts a thread.
        /// </summary>
        private class RunnableImplementationForState : Java.Lang.Object, Java.Lang.IRunnable
        {
            SelectStateActivity _activity;
            public RunnableImplementationForState(SelectStateActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {

                try
                {
                    new Thread(new ThreadStart(() =>
                {
                   // Exceptions inside the worker thread are shown in the connection dialog on the
                   // UI thread. The outer catch sees only failures in starting the thread.
                   try {
                        _activity.LoadData();
                    }
                    catch (Exception ex)
                    {
                        var workerExceptionString = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        _activity.RunOnUiThread(() => _activity.ShowIntrenetConnectionDialog(workerExceptionString));
                    }
                })).Start();

                }
                catch (Exception e)
                {
                    var ExceptionString = ExceptionHandlerClass.CheckExceptionHandle(e);
                    _activity.ShowIntrenetConnectionDialog(ExceptionString);
                }
            }
        }
        /// <summary>
        /// Used as the end action of the progress animation, which runs on the UI thread, so it can
        /// change the overlay's visibility directly.
        /// </summary>
        private class HideLoading : Java.Lang.Object, Java.Lang.IRunnable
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

        private class ListViewItemClickListener : Java.Lang.Object, ListView.IOnItemClickListener
        {
            private SelectStateActivity _activity;
            View parentView;
            public ListViewItemClickListener(SelectStateActivity activity)
            {
                _activity = activity;
            }

            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {

                // Position 0 is the search header, so list positions are one ahead of adapter
                // items: tapping the first state gives position 1, which maps to item 0.
                State selectedItem = _activity._customAdapterForSelectState.getItem(position - 1);

                InputMethodManager imm = (InputMethodManager)_activity.GetSystemService(Activity.InputMethodService);
                imm.HideSoftInputFromWindow(_activity._searchStateText.WindowToken, 0);

                parentView = (LinearLayout)view;
                // Hides the keyboard first, then shrinks the row as press feedback; with a
                // starting scale of 1 the row ends at 0.93 wide and 0.9 tall. The result is sent
                // only from the end action, after the animation finishes.
                parentView.Animate().ScaleXBy(parentView.ScaleX).ScaleX(parentView.ScaleX - 0.07f).ScaleYBy(parentView.ScaleY).ScaleY(parentView.ScaleY - 0.1f).WithEndAction(new ImplementRunnable(_activity, selectedItem, parentView));

            }


        }

        private class ImplementRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            private SelectStateActivity _activity;
            private State _selectedItem;
            private View _parentView;
            public ImplementRunnable(SelectStateActivity activity, State selectedItem,View parentView)
            {
                _activity = activity;
                _selectedItem = selectedItem;
                _parentView = parentView;
            }
            /// <summary>
            /// Both branches put the JSON under the same "object" key. The intent's target class is
            /// never started here; the intent serves only as result data for the caller.
            /// </summary>
            public void Run()
            {
                Intent i = new Intent(Android.App.Application.Context, typeof(AddNewCustomer));
                if (_activity.customerInsertViewModelObject.SelectedState != null)
                {
                    // The tapped State replaces the placeholder set in LoadData, and the whole
                    // model is serialized back.
                    _activity.customerInsertViewModelObject.SelectedState = _selectedItem;
                    var customerInsertViewModelObjectString = _activity.SerializeObject(_activity.customerInsertViewModelObject);
                    i.PutExtra("object", customerInsertViewModelObjectString);
                }
                else
                {
                    // In the country-only flow, only the chosen State is serialized.
                    var objectString = _activity.SerializeObjectOfState(_selectedItem);
                    i.PutExtra("object", objectString);

                }
                _activity.SetResult(Result.Ok, i);
                _activity.Finish();
                // Restores the row's scale after Finish has been called, so the view does not stay
                // shrunk while the activity closes.
                _parentView.Animate().ScaleX(1).ScaleY(1);

            }


        }
        #endregion
    }
}
