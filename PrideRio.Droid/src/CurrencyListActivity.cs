/*
 * Shows a searchable currency list and returns the tapped currency to the calling screen. OnCreate
 * loads the currencies on a worker thread only when a connection is detected, then binds
 * CustomAdapterForCurrency on the UI thread. Until that happens adapter is null, so row taps and
 * search typing do nothing. Typing filters through the adapter, and the clear button empties the
 * search box and hides the keyboard.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;

namespace PrideRio.Droid
{
    /// <summary>
    /// Lists the currencies for the user to pick one; the chosen currency goes back to the caller
    /// as JSON under "object", as the profession and time zone pickers do.
    /// </summary>
    [Activity(Label = "CurrencyListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CurrencyListActivity : Activity
    {
        SelectCurrencyViewModel Vm;
        ListView CurrencyListView;
        /// <summary>
        /// adapter stays null until the load ends, and without a connection it is never set.
        /// </summary>
        CustomAdapterForCurrency adapter;
        Button backButton, SearchButton;
        RelativeLayout LoadingLayout;
        EditText SearchText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CurrencyListLayout);
            InitializeComponents();

            // Without a connection only the dialog is shown; the list stays empty and every tap on
            // it returns early.
            if (new InternetConnectionDetector(this.ApplicationContext).isConnectingToInternet())
            {
                LoadingLayout.Visibility = ViewStates.Visible;
                new Thread(() =>
                {
                    string message = null;
                    try
                    {
                        Vm.GetCurrencies();
                    }
                    catch (Exception e)
                    {
                        message = ExceptionHandlerClass.CheckExceptionHandle(e);
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        // An error still falls through to binding the adapter, so the list shows
                        // whatever was loaded, or nothing.
                        if (message != null)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                        }
                        // The service gives null for an empty reply.
                        Vm.Currency = Vm.Currency ?? new List<Currency>();
                        adapter = new CustomAdapterForCurrency(this, Resource.Layout.CustomDropdownButtonItem, Vm.Currency);
                        CurrencyListView.Adapter = adapter;
                    });
                }).Start();
            }
            else
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

            CurrencyListView.ItemClick += (sender, e) =>
            {
                // Position 0 is the search header.
                if (adapter == null || e.Position == 0)
                {
                    return;
                }
                // Row positions count the search header, so position 3 is adapter item 2.
                Currency selectedCurrency = adapter.getItem(e.Position - 1);
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                // The keyboard is hidden before finishing, since the search box may still have
                // focus.
                inputManager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
                // This intent only carries the result back to the caller's OnActivityResult; the
                // activity it names is not started.
                Intent intentObject = new Intent(Android.App.Application.Context, typeof(LocalizationActivity));
                intentObject.PutExtra("object", Newtonsoft.Json.JsonConvert.SerializeObject(selectedCurrency));
                SetResult(Result.Ok, intentObject);
                Finish();
            };

            SearchText.TextChanged += (sender, e) =>
            {
                // Any text change, clearing included, shows the clear button.
                SearchButton.Visibility = ViewStates.Visible;
                if (adapter != null)
                {
                    // Typing before the load ends filters nothing, because adapter is still null.
                    adapter.GetFilter(SearchText.Text);
                }
            };

            SearchButton.Click += (sender, e) =>
            {
                SearchText.Text = "";
                // Setting the text above has already fired TextChanged, which made the button
                // visible, so it is hidden again here.
                SearchButton.Visibility = ViewStates.Gone;
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
            };

            backButton.Click += (sender, e) => Finish();
        }

        /// <summary>
        /// Creates Vm and finds every view the handlers in OnCreate use, so it must run before they
        /// are wired.
        /// </summary>
        void InitializeComponents()
        {
            RequestedOrientation = ScreenOrientation.Portrait;
            Vm = new SelectCurrencyViewModel();
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            backButton = FindViewById<Button>(Resource.Id.backButton);
            backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            CurrencyListView = FindViewById<ListView>(Resource.Id.CurrencyListView);
            // The search bar is the list's header, as on the profession picker.
            LinearLayout searchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.search_layout, null);
            // The header is added here, before the adapter is set after the load, which older
            // Android versions require.
            CurrencyListView.AddHeaderView(searchLayout);
            SearchButton = (Button)searchLayout.FindViewById(Resource.Id.clearSearchText);
            SearchText = (EditText)searchLayout.FindViewById(Resource.Id.search);
            SearchText.Hint = "Search Currency";
            TextView titleText = FindViewById<TextView>(Resource.Id.titleText);
            titleText.Text = "Currency";
            // The status bar is made opaque and drawn by the window; when MainApp.IsLollipop is
            // set it also gets a grey colour.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
            }
        }
    }
}
