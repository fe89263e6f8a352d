/*
 * Shows a searchable list of countries and returns the tapped one to the activity that started it.
 * OnCreate wires the views and, if a connection is found, posts RunnableImplementationForCountry,
 * which calls Vm on a worker thread and then returns to the UI thread to run LoadData, which
 * builds the adapter and fades out the loading panel. Text typed in the header search box filters
 * that adapter. A row tap plays a shrink animation whose end action, ImplementRunnable, packs the
 * country as JSON under the "object" extra, sets an Ok result and finishes. A failed check or
 * fetch opens a full-screen dialog whose button repeats the fetch once a connection is found.
 */
#region using namespace

using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core.Data;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;

#endregion

namespace PrideRio.Droid
{
    [Activity(Label = "SelectCountryActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class SelectCountryActivity : Activity
    {

        #region Class Members/Data Members

        /// <summary>
        /// Created in InitializeComponents. GetAllCountry is called on it from a worker thread, and
        /// LoadData and the search handler then read its Country list on the UI thread.
        /// </summary>
        public SearchCountryViewModel Vm;
        private EditText _searchCountryText;
        private ListView _countryListView;
        private List<Country> _countryList;
        /// <summary>
        /// Shown when the search box is touched and hidden again as soon as its text changes.
        /// </summary>
        private ImageView _maskView;
        private Button _backButton;
        private Button _searchCountryButton;
        /// <summary>
        /// Inflated search box added as the list's header view, so it scrolls with the rows and
        /// takes position 0, which shifts every country's position by one.
        /// </summary>
        private LinearLayout _searchLayout;
        private TextView _backText;
        private TextView _noCountryTextView;
        private RelativeLayout _backButtonLayout;
        /// <summary>
        /// Loading panel shown before each fetch and hidden by HideLoading once the fade-out
        /// animation ends.
        /// </summary>
        private RelativeLayout _loadingLayout;
        /// <summary>
        /// Stays null until LoadData runs with a non-null Vm.Country; the search handler and the
        /// item click listener both read it.
        /// </summary>
        private CustomAdapterForSelectCountry _customAdapterForSelectCountry;

        #endregion

        #region Events Area

        /// <summary>
        /// Builds the screen, starts the first load and attaches all view handlers;
        /// InitializeComponents must run right after SetContentView because every later step uses
        /// the views it looks up.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.select_country_layout);

            this.InitializeComponents();
            this.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // Comes after InitializeComponents because it restyles _backButton.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                this._backButton.SetBackgroundResource(Resource.Drawable.round_button);
            }
          
            RequestedOrientation = ScreenOrientation.Portrait;
            InternetConnectionDetector conncetionDetector = new InternetConnectionDetector(this.ApplicationContext);
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            Boolean checkInterconnection = conncetionDetector.isConnectingToInternet();
            if (checkInterconnection)
            {
                ImageView image = FindViewById<ImageView>(Resource.Id.loadingloadingpanel);
                if (MainApp.ImageBitmap != null)
                    image.SetImageBitmap(MainApp.ImageBitmap);
                this._loadingLayout.Visibility = ViewStates.Visible;
                // The fetch starts 100 ms later from the main looper, after the loading panel has
                // been made visible.
                new Handler().PostDelayed(new RunnableImplementationForCountry(this), 100);
            }
            else
            {
                // With no connection nothing is fetched, and the list stays empty until the
                // dialog's button finds a connection.
                this.ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
            this._searchCountryText.FocusableInTouchMode = true;
            this._searchCountryText.RequestFocus();
            // Every text change, including the clear done by the search button, re-filters the
            // adapter with the whole current text.
            this._searchCountryText.TextChanged += (sender, e) =>
            {
                this._maskView.Visibility = ViewStates.Gone;
                this._searchCountryButton.Visibility = ViewStates.Visible;
                // LoadData builds the adapter only when Vm.Country is non-null, so the same check
                // guards the filter here.
                if (this.Vm.Country != null)
                {
                    this._customAdapterForSelectCountry.GetFilter(this._searchCountryText.Text);
                    this._customAdapterForSelectCountry.NotifyDataSetChanged();
                }
            };
            // A touch switches the box from its idle look (centred, light grey, set in
            // InitializeComponents) to typing mode and brings up the keyboard.
            this._searchCountryText.Touch += (sender, e) =>
            {
                InputMethodManager manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                manager.ShowSoftInput(this._searchCountryText, 0);
                this._searchCountryText.SetTextColor(Color.Black);
                this._searchCountryText.Gravity = GravityFlags.Left;
                this._maskView.Visibility = ViewStates.Visible;
                this._searchCountryText.SetCursorVisible(true);
            };
            this._searchCountryButton.Click += (sender, e) =>
            {
                InputMethodManager manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                manager.HideSoftInputFromWindow(this._searchCountryText.WindowToken, 0);
                // Setting Text fires TextChanged at once, which shows the button again and
                // re-filters with empty text, so the next line must come after this one to leave
                // the button hidden.
                this._searchCountryText.Text = "";
                this._searchCountryButton.Visibility = ViewStates.Gone;
            };

            // The listener reaches the adapter and the search box through the activity's private
            // fields.
            this._countryListView.OnItemClickListener = new ListViewItemClickListener(this);
            this._backButton.Click += (a, b) =>
            {
                this.Finish();
            };
        }
        protected override void OnStop()
        {
            base.OnStop();


        }

        #endregion

        #region Private helper Method Area


        /// <summary>
        /// Runs on the UI thread after the fetch. With an empty list it swaps the ListView for the
        /// no-country text; with a null list it keeps whatever adapter the field already holds. It
        /// always starts a 200 ms animation that scales the loading container to 1.5 and fades it
        /// to alpha 0, then hides the panel.
        /// </summary>
        public void LoadData()
        {
            if (this.Vm.Country != null)
            {
                if (this.Vm.Country.Count == 0)
                {
                    this._countryListView.Visibility = ViewStates.Gone;
                    this._noCountryTextView.Visibility = ViewStates.Visible;
                }
                // The list field is kept in step with the list the adapter is built from.
                this._countryList = this.Vm.Country;
                this._customAdapterForSelectCountry = new CustomAdapterForSelectCountry(this, Resource.Layout.country_list_style, this._countryList);
            }
            this._countryListView.Adapter = this._customAdapterForSelectCountry;
            LinearLayout container = FindViewById<LinearLayout>(Resource.Id.loadingContainer);
            container.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).WithEndAction(new HideLoading(this._loadingLayout));
        }

        /// <summary>
        /// Builds a light grey placeholder view with black 15-size text.
        /// </summary>
        public TextView CreateCustomEmptyView()
        {
            TextView emptyView = new TextView(this);
            emptyView.Text = "No Country Names Available";
            emptyView.SetTextColor(Color.Black);
            emptyView.TextSize = 15;
            emptyView.SetBackgroundColor(Color.LightGray);
            return emptyView;
        }

        /// <summary>
        /// Opens a full-screen dialog with the given message. Its key listener consumes every key
        /// and finishes the activity on Back, so the dialog is left either through its button or by
        /// leaving the screen.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.builderStyle);
            dialog.SetContentView(Resource.Layout.check_internet_connection_layout);
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView text = (TextView)dialog.FindViewById(Resource.Id.loadingdialogtext);
            text.Text = message;
            DisplayMetrics displayMetrics = new DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            int width = displayMetrics.WidthPixels;
            int height = displayMetrics.HeightPixels;
            // Sizing to the display's pixel width and height makes the dialog cover the whole
            // screen.
            dialog.Window.SetLayout(width, height);
            if (!this.IsFinishing)
            {
                dialog.Show();
            }
            Typeface castomTypeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button okButton = (Button)dialog.FindViewById(Resource.Id.okbutton);
            okButton.Typeface = castomTypeface;
            // If there is still no connection, the click does nothing and the dialog stays open.
            okButton.Click += (a, b) =>
            {

                InternetConnectionDetector conncetionDetector = new InternetConnectionDetector(this.ApplicationContext);
                Boolean checkInterconnection = conncetionDetector.isConnectingToInternet();
                if (checkInterconnection)
                {
                    // Starts the fetch again with the loading panel shown; LoadData runs when it ends.
                    LinearLayout container = FindViewById<LinearLayout>(Resource.Id.loadingContainer);
                    // An earlier fade left the container at alpha 0 and scale 1.5, so it is put
                    // back before the panel is shown again.
                    container.Alpha = 1;
                    container.ScaleX = 1;
                    container.ScaleY = 1;
                    this._loadingLayout.Visibility = ViewStates.Visible;
                    new Handler().PostDelayed(new RunnableImplementationForCountry(this), 100);
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }

        /// <summary>
        /// Turns the JSON from the "ObjectString" launch extra back into the model that
        /// ImplementRunnable updates.
        /// </summary>
        public CustomerInsertViewModel DeserializeObject(String customerInsertViewModelObjectString)
        {
            CustomerInsertViewModel customerInsertViewModel = JsonConvert.DeserializeObject<CustomerInsertViewModel>(customerInsertViewModelObjectString);
            return customerInsertViewModel;
        }


        /// <summary>
        /// Indented JSON of the updated model, sent back under the "object" extra.
        /// </summary>
        public String SerializeObject(CustomerInsertViewModel customerInsertViewModel)
        {
            string value = JsonConvert.SerializeObject(customerInsertViewModel, Formatting.Indented);
            return value;
        }

        /// <summary>
        /// Used in place of SerializeObject when the activity was started without an "ObjectString"
        /// extra.
        /// </summary>
        public String SerializeObjectOfCountry(Country country)
        {
            string value = JsonConvert.SerializeObject(country, Formatting.Indented);
            return value;
        }
        #endregion

        #region Helper Method
        /// <summary>
        /// Looks up views and builds the list's header and footer. It needs the content view set
        /// first and must finish before OnCreate attaches handlers.
        /// </summary>
        private void InitializeComponents()
        {
            this.Vm = new SearchCountryViewModel();          
            this._countryList = new List<Country>();
            this._backButton = FindViewById<Button>(Resource.Id.customerstyleBackButton);
            this._noCountryTextView = FindViewById<TextView>(Resource.Id.noCountryTextView);
            this._maskView = FindViewById<ImageView>(Resource.Id.maskView);
            this._countryListView = FindViewById<ListView>(Resource.Id.selectCountryListView);
            this._countryListView.SetSelector(Resource.Drawable.list_selector);
            // Inflated with no parent and attached as a header, so the search controls are found
            // inside it rather than among the activity's own views.
            this._searchLayout = (LinearLayout)this.LayoutInflater.Inflate(Resource.Layout.country_search_box, null);
            this._countryListView.AddHeaderView(this._searchLayout);
            this._searchCountryButton = (Button)this._searchLayout.FindViewById(Resource.Id.customerstyleSearchAContact);
            this._searchCountryText = (EditText)this._searchLayout.FindViewById(Resource.Id.searchCountryEditText);
            this._loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingPanel);
            this._searchCountryText.Gravity = GravityFlags.Center;
            this._searchCountryText.SetTextColor(Color.LightGray);
            this._searchCountryText.SetHintTextColor(Color.LightGray);
            this._searchCountryText.Hint = "Search Country";
            // A transparent, unselectable footer at least 200 pixels tall leaves empty space below
            // the last row.
            View view = new View(this);
            view.SetMinimumHeight(200);
            view.SetBackgroundColor(Color.Transparent);
            this._countryListView.AddFooterView(view, null, false);


            Typeface castomTypeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            this._backButton.Typeface = castomTypeface;
            this._backText = FindViewById<TextView>(Resource.Id.customerstyleBackButtonText);
            this._backText.Text = "Country";
            this._searchCountryText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            this._searchCountryButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            this._backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.customerstylebackButtonlayout);
            this._backButtonLayout.SetBackgroundColor(Color.Transparent);         
        }

        /// <summary>
        /// Finishes without calling SetResult, so the caller gets a cancelled result and no
        /// country.
        /// </summary>
        public override void OnBackPressed()
        {
            this.Finish();
        }
        #endregion

        #region helper class for thread
        /// <summary>
        /// Posted from OnCreate and from Try Again. It starts a background thread for the network call and returns to
        /// the UI thread for every view change.
        /// </summary>
        class RunnableImplementationForCountry : Java.Lang.Object, Java.Lang.IRunnable
        {
            private SelectCountryActivity _activity;
            public RunnableImplementationForCountry(SelectCountryActivity activity)
            {
                this._activity = activity;
            }

            /// <summary>
            /// Runs on the main looper that posted it; the network call is moved to a new thread so
            /// that thread is not blocked.
            /// </summary>
            public void Run()
            {
                try
                {
                    new Thread(new ThreadStart(delegate
                    {
                        try
                        {
                            // Called on the worker thread; views are touched only inside
                            // RunOnUiThread.
                            this._activity.Vm.GetAllCountry();
                        }
                        catch (Exception exception)
                        {
                            // On failure the panel fades out and a dialog shows the message built
                            // by ExceptionHandlerClass.
                            var message = ExceptionHandlerClass.CheckExceptionHandle(exception);
                            this._activity.RunOnUiThread(new Action(() =>
                            {
                                LinearLayout container = this._activity.FindViewById<LinearLayout>(Resource.Id.loadingContainer);
                                container.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).WithEndAction(new HideLoading(this._activity._loadingLayout));
                                this._activity.ShowIntrenetConnectionDialog(message);
                            }));
                        }

                        // Posted after the try/catch, so LoadData also runs when the fetch threw,
                        // queued after the failure actions above.
                        this._activity.RunOnUiThread(new Action(() =>
                        {                          
                                this._activity.LoadData();
                        }));
                    })).Start();
                }
                catch (Exception exception)
                {
                    // Reached only if creating or starting the thread fails; errors inside the
                    // thread are handled by the inner catch.
                    var message = ExceptionHandlerClass.CheckExceptionHandle(exception);
                    this._activity.RunOnUiThread(new Action(() =>
                    {
                        this._activity.ShowIntrenetConnectionDialog(message);
                    }));
                }
            }
        }

        /// <summary>
        /// End action for the fade-out animations; it only hides the panel and leaves the
        /// container's alpha and scale as the animation left them.
        /// </summary>
        class HideLoading : Java.Lang.Object, Java.Lang.IRunnable
        {
            private RelativeLayout _loadingLayout;

            public HideLoading(RelativeLayout loadingLayout)
            {
                this._loadingLayout = loadingLayout;
            }

            public void Run()
            {
                this._loadingLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Returns true for every key, so the dialog never handles a key itself, and Back closes
        /// the whole activity rather than only the dialog.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            private SelectCountryActivity activity;
            public KeyListenerImplementation(SelectCountryActivity activity)
            {
                this.activity = activity;
            }
            public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    this.activity.Finish();
                }
                return true;
            }
        }
        #endregion


        /// <summary>
        /// Handles a row tap: hides the keyboard, shrinks the row, and hands the picked country to
        /// ImplementRunnable once the animation ends.
        /// </summary>
        class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private SelectCountryActivity _activity;
            private View parentView;
            public ListViewItemClickListener(SelectCountryActivity activity)
            {
                this._activity = activity;
            }
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                // Position 0 is the search header, so the adapter index is one less: tapping the
                // first country gives position 1 and item 0.
                Country selectedItem = this._activity._customAdapterForSelectCountry.getItem(position - 1);
                InputMethodManager manager = (InputMethodManager)this._activity.GetSystemService(Context.InputMethodService);
                manager.HideSoftInputFromWindow(this._activity._searchCountryText.WindowToken, 0);
                this.parentView = (LinearLayout)view;
                // The ScaleX and ScaleY targets are the current scale minus 0.07 and minus 0.1, so
                // from scale 1 they are 0.93 and 0.9.
                this.parentView.Animate().ScaleXBy(this.parentView.ScaleX).ScaleX(this.parentView.ScaleX - (float)0.07).ScaleYBy(this.parentView.ScaleY).ScaleY(this.parentView.ScaleY - (float)0.1).WithEndAction(
                    new ImplementRunnable(this._activity, selectedItem, this.parentView));
            }
        }

        /// <summary>
        /// Builds the result once the shrink animation ends.
        /// </summary>
        class ImplementRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            private SelectCountryActivity _activity;
            private Country _selectedItem;
            private View _parentView;
            public ImplementRunnable(SelectCountryActivity activity, Country selectedItem, View parentView)
            {
                this._activity = activity;
                this._selectedItem = selectedItem;
                this._parentView = parentView;
            }

            public void Run()
            {
                // The intent is never started; it only carries the result extra back through
                // SetResult.
                Intent intent = new Intent(Android.App.Application.Context, typeof(AddNewCustomer));
                String objectString = this._activity.Intent.GetStringExtra("ObjectString");
                // With an "ObjectString" extra the whole model is returned with SelectedCountry
                // replaced; without one only the country is returned. Both go under the same
                // "object" key, so the caller must know which form it asked for.
                if (!String.IsNullOrEmpty(objectString))
                {
                    CustomerInsertViewModel customerInsertViewModel = this._activity.DeserializeObject(objectString);
                    customerInsertViewModel.SelectedCountry = this._selectedItem;
                    objectString = this._activity.SerializeObject(customerInsertViewModel);
                    intent.PutExtra("object", objectString);
                }
                else
                {
                    String objectCountry = this._activity.SerializeObjectOfCountry(this._selectedItem);
                    intent.PutExtra("object", objectCountry);
                }

                this._activity.SetResult(Result.Ok, intent);
                this._activity.Finish();
                // Runs after Finish and puts the row back to scale 1.
                this._parentView.Animate().ScaleX(1).ScaleY(1);
            }
        }


    }
}
