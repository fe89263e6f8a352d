/*
 * Shows the list of taxes with a search box as the ListView header. OnCreate binds views, starts
 * LoadData, and wires the search, clear, back and add handlers. LoadData checks connectivity,
 * fetches taxes on a worker thread and puts a new CustomAdapterForTaxesList on the list from the
 * UI thread. The add button opens AddTaxesActivity for a result, and a Result.Ok return runs
 * LoadData again so the new tax appears.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using PrideRio.Core;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using Square.Picasso;
using Xamarin.Auth;
using Android.Content.PM;
using System.Threading;
using PrideRio.Core.Data.Models;
using Java.Lang;
using StickyListHeaders;


namespace PrideRio.Droid
{
    [Activity(Label = "TaxesListActivtiy", Theme = "@android:style/Theme.NoTitleBar")]

    public class TaxesListActivtiy : Activity
    {
        /// <summary>
        /// InitializeComponents gives it an empty TaxList before any load runs.
        /// </summary>
        public TaxViewModel Vm;
        public ListView TaxesListView;
        public RelativeLayout LoadingLayout;

        public Button BackButton;
        public Button MoreButton;

        public Button BottomFloatingButton;

        public Button SearchButton;
        public int PageIndex;
        public int PreviousLast;
        public bool IsVisible;
        public TextView EmptyView;
        /// <summary>
        /// Replaced on each LoadData run and null until the first load finishes, which the search
        /// handler checks for.
        /// </summary>
        public CustomAdapterForTaxesList CustomAdapter;
        public LinearLayout SearchLayout;
        public EditText SearchText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.listlayout_taxes);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // Must precede LoadData and the handlers, which use the views and Vm it sets up.
            InitializeComponents();

            // LoadData returns at once; the list fills when the worker thread posts back.
            LoadData();

            // Filtering runs on each keystroke, and is skipped while TaxList or the adapter is null.
            SearchText.TextChanged += (sender, e) =>
            {
                SearchButton.Visibility = ViewStates.Visible;
                if (Vm.TaxList != null && CustomAdapter != null)
                {
                    // The current text goes to the adapter's own GetFilter, and the list is
                    // redrawn right after.
                    CustomAdapter.GetFilter(SearchText.Text.ToString());

                    CustomAdapter.NotifyDataSetChanged();
                }
            };

            SearchButton.Click += (sender, e) =>
            {
                // Clearing the text fires TextChanged, which refilters with an empty string and
                // shows SearchButton again, so hiding the button has to come after this line to
                // stick.
                SearchText.Text = "";

                SearchButton.Visibility = ViewStates.Gone;

                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
            };

            SearchText.Touch += (sender, e) =>
            {
                //Screen Touched. SHOW Keyboard.
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.ShowSoftInput(SearchText, 0);

                SearchText.SetTextColor(Android.Graphics.Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };

            BottomFloatingButton.Click += (a, b) =>
            {
                // Request code 0; OnActivityResult below checks only the result code.
                StartActivityForResult(typeof(AddTaxesActivity), 0);
            };

            BackButton.Click += (a, b) =>
            {
                this.Finish();
            };
        }

        /// <summary>
        /// With a connection, Vm.GetTaxes runs on a worker thread, the adapter is built there
        /// around Vm.TaxList, and the ListView gets it on the UI thread; any exception only hides
        /// the overlay. Without a connection it shows an alert and changes nothing.
        /// </summary>
        private void LoadData()
        {
            InternetConnectionDetector cd = new InternetConnectionDetector(Android.App.Application.Context);
            bool isInternetPresent = cd.isConnectingToInternet();

            if (isInternetPresent)
            {
                LoadingLayout.Visibility = ViewStates.Visible;

                new System.Threading.Thread(() =>
                {
                    try
                    {
                        Vm.GetTaxes();

                        // Each run builds a new adapter that replaces the previous one on the
                        // list.
                        CustomAdapter = new CustomAdapterForTaxesList(this, Vm.TaxList);

                        RunOnUiThread(() =>
                        {
                            TaxesListView.Adapter = CustomAdapter;
                            LoadingLayout.Visibility = ViewStates.Gone;
                        });
                    }
                    catch (System.Exception ex)
                    {
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;

                        });
                    }
                }).Start();
            }
            else
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
        }


        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only Result.Ok reloads; leaving AddTaxesActivity with its back button sets no
            // result, so the list stays as it was.
            if (resultCode == Result.Ok)
            {
                LoadData();
            }
        }

        private void InitializeComponents()
        {
            Vm = new TaxViewModel();
            Vm.TaxList = new List<Core.Data.Models.Tax>();

            Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loading_layout);
            TaxesListView = FindViewById<ListView>(Resource.Id.listview_taxes);
            TaxesListView.SetSelector(Resource.Drawable.listitem_selector_1);
            BottomFloatingButton = FindViewById<Button>(Resource.Id.button_bottomfloatingbutton);
            BackButton = FindViewById<Button>(Resource.Id.button_back);
            MoreButton = FindViewById<Button>(Resource.Id.button_more);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            EmptyView = FindViewById<TextView>(Resource.Id.textview_emptyview);

            var HeaderTextView = FindViewById<TextView>(Resource.Id.textview_header);
            HeaderTextView.Text = "Taxes";

            var taxesIconTextview = FindViewById<ImageView>(Resource.Id.textview_headericon);


            // Inflated with a null parent and added as a list header, so the search box scrolls
            // with the list; it is added before LoadData sets the adapter, which older Android
            // versions require.
            SearchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.layout_searchbox, null);
            TaxesListView.AddHeaderView(SearchLayout);
            SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.button_search);
            SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.textview_search);
            // Focus goes to the search box when the screen opens.
            SearchText.FocusableInTouchMode = true;
            SearchText.RequestFocus();
            SearchText.Hint = "Search Taxes";


            // SetStatusBarColor needs API 21 or later, so it runs only when MainApp.IsLollipop is
            // true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
            }
        }
    }
}
