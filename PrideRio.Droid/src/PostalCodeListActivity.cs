/*
 * Shows a list of postal codes that a view model loads on a background thread, with a search row
 * and a filter row fixed above the list. InitializeComponents builds the views and wires the
 * filter popup, and LoadData then checks connectivity. With a connection it fetches the codes and
 * binds a CustomAdapterForPostalCode. Without one it shows a full-screen dialog whose Try Again
 * button calls LoadData again. The search text, the filter choices and row taps all act on that
 * adapter, and a tapped row opens AddPostalCodeActivity with the item passed as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using PrideRio.Core;
using Java.Lang;

namespace PrideRio.Droid
{
    [Activity(Label = "PostalCodeListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class PostalCodeListActivity : Activity
    {
        /// <summary>
        /// Filled by GetPostalCodes on a worker thread and read back on the UI thread; every filter
        /// starts from its PostalCodesList.
        /// </summary>
        public PostalCodesViewModel Vm;
        public ListView PostalCodeListView;
        public Button BackButton;
        public Button SearchButton, BottomFloatingButton;
        public RelativeLayout BackButtonLayout, LoadingLayout;
        public LinearLayout SearchLayout;
        public EditText SearchText;
        /// <summary>
        /// After a successful load this points at the same list instance as Vm.PostalCodesList, not
        /// a copy.
        /// </summary>
        public List<PostalCodes> PostalCodeList;
        /// <summary>
        /// Stays null until a load returns at least one code, which is why the search and filter
        /// handlers check it first.
        /// </summary>
        CustomAdapterForPostalCode adapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // DrawsSystemBarBackgrounds lets the window paint the status bar itself, so the
            // SetStatusBarColor call in InitializeComponents can take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            SetContentView(Resource.Layout.PostalCodeListLayout);
            // Must run before LoadData and before the handlers below, since they use Vm,
            // LoadingLayout, SearchText and the buttons assigned there.
            InitializeComponents();
            LoadData();

            SearchText.FocusableInTouchMode = true;
            SearchText.RequestFocus();
            // Every edit shows the clear button and hands the text to the adapter; before data has
            // loaded the text is just ignored.
            SearchText.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                SearchButton.Visibility = Android.Views.ViewStates.Visible;
                if (Vm.PostalCodesList != null && adapter != null)
                {
                    adapter.GetFilter(SearchText.Text);
                }
            };
            // Setting Text to an empty string raises TextChanged again, which makes the button
            // visible, so hiding it has to come after that line.
            SearchButton.Click += delegate
            {
                InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
                SearchText.Text = "";
                SearchButton.Visibility = Android.Views.ViewStates.Gone;
            };
            SearchText.Touch += (object sender, View.TouchEventArgs e) =>
            {
                InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                inputManager.ShowSoftInput(SearchText, ShowFlags.None);
                SearchText.SetTextColor(Android.Graphics.Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };
            BottomFloatingButton.Click += (object a, EventArgs b) =>
            {
                // Uses request code 0, the same as the edit path, and OnActivityResult does
                // nothing with the result.
                StartActivityForResult(typeof(AddPostalCodeActivity), 0);
            };

            BackButton.Click += (object a, EventArgs b) =>
            {
                Finish();
            };
            PostalCodeListView.ItemClick += (object sender, Android.Widget.AdapterView.ItemClickEventArgs e) =>
            {
                // The search cell and filter row are added as header views, so they occupy the
                // first positions and every data row is shifted down; subtracting the header count
                // maps the tapped row back into the adapter's list. Taps on a header are ignored.
                if (adapter == null || e.Position < PostalCodeListView.HeaderViewsCount)
                    return;
                var PostalCodeObject = adapter.PostalCodeList[(e.Position) - PostalCodeListView.HeaderViewsCount];

                Intent intent = new Intent(this, typeof(AddPostalCodeActivity));
                // The tapped item travels as a JSON string under the key "PostalCodeObject".
                intent.PutExtra("PostalCodeObject", JsonConvertionHelper.SerializeObjectOfPostalCode(PostalCodeObject));

                StartActivityForResult(intent, 0);
            };
        }
        /// <summary>
        /// Returning from AddPostalCodeActivity with request code 0 leaves the list exactly as it
        /// was.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 0)
            {
            }
        }

        private void InitializeComponents()
        {
            // The list starts empty rather than null, so the null checks in the handlers pass
            // until adapter is set.
            Vm = new PostalCodesViewModel();
            Vm.PostalCodesList = new List<PostalCodes>();
            PostalCodeList = new List<PostalCodes>();
            var materialDesignIcons = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            PostalCodeListView = FindViewById<ListView>(Resource.Id.postalCodeList);

            // Added first, so it sits at position 0; the filter row added below sits at position
            // 1, making HeaderViewsCount 2.
            SearchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.CustomerSearchCell, null);
            PostalCodeListView.AddHeaderView(SearchLayout);
            PostalCodeListView.SetHeaderDividersEnabled(false);

            // Filter row: a label showing the current filter next to an arrow glyph, and tapping
            // either opens the popup.
            LinearLayout HeaderViewParentLayout = new LinearLayout(this)
            {
                Orientation = Orientation.Horizontal
            };
            HeaderViewParentLayout.SetBackgroundColor(Android.Graphics.Color.White);
            HeaderViewParentLayout.SetPadding(30, 30, 0, 30);


            TextView HeaderView = new TextView(this);
            HeaderView.SetTextColor(Android.Graphics.Color.Black);
            HeaderView.SetMinHeight(50);
            HeaderView.Text = "All";
            HeaderView.SetSingleLine();
            HeaderView.SetMinWidth(200);


            TextView HeaderButtonView = new TextView(this);
            HeaderButtonView.SetTextColor(Android.Graphics.Color.Black);
            HeaderButtonView.SetMinHeight(50);
            // The glyph comes from a string resource and only renders as an icon with the font
            // typeface set on the next line.
            HeaderButtonView.SetText(Resource.String.fa_arrowIcon);
            HeaderButtonView.Typeface = materialDesignIcons;
            HeaderButtonView.SetPadding(30, 0, 0, 0);


            HeaderViewParentLayout.AddView(HeaderView);
            HeaderViewParentLayout.AddView(HeaderButtonView);
            PostalCodeListView.AddHeaderView(HeaderViewParentLayout);

            // The order must match the positions tested in FilterListData: 0 All, 1 Active, 2
            // Inactive, 3 Attached to Staff, 4 Not Attached to Staff.
            List<string> FilterList = new List<string>()
            {
                "All", "Active", "Inactive","Attached to Staff","Not Attached to Staff"
            };

            // This local adapter hides the field of the same name and only feeds the filter popup.
            var adapter = new ArrayAdapter<string>(this, Resource.Layout.ComboItemView, Resource.Id.comboViewItemTextView, FilterList);

            ListPopupWindow listPopupWindow = new ListPopupWindow(this);
            listPopupWindow.SetAdapter(adapter);
            listPopupWindow.VerticalOffset = 6;
            listPopupWindow.AnchorView = HeaderView;
            listPopupWindow.Modal = true;
            listPopupWindow.Width = 280;
            // Picking position 1, for example, filters to enabled codes and changes the label to
            // "Active".
            listPopupWindow.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
            {
                FilterListData(e.Position);
                HeaderView.Text = FilterList[e.Position];
                listPopupWindow.Dismiss();
            };
            HeaderView.Click += (object a, EventArgs b) =>
            {
                listPopupWindow.Show();
            };
            HeaderButtonView.Click += (object a, EventArgs b) =>
            {
                listPopupWindow.Show();
            };

            // Looked up inside SearchLayout rather than the activity, because the search cell was
            // inflated separately and added as a header.
            SearchButton = (Button)SearchLayout.FindViewById(Resource.Id.searchButtonPostalCodeList);
            SearchText = (EditText)SearchLayout.FindViewById(Resource.Id.searchPostalCodeList);
            SearchText.Gravity = GravityFlags.Center;
            SearchText.Hint = "Postal Code";

            BackButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            BackButton = FindViewById<Button>(Resource.Id.backButton);
            BackButton.Typeface = materialDesignIcons;

            BottomFloatingButton = FindViewById<Button>(Resource.Id.bottomFloatingButton);

            ImageView TopImage = FindViewById<ImageView>(Resource.Id.topImage);
            // The banner image is optional and is left as the layout default when none is set.
            if (MainApp.ImageBitmap != null)
            {
                TopImage.SetImageBitmap(MainApp.ImageBitmap);
            }
            TextView TopText = FindViewById<TextView>(Resource.Id.topText);
            TopText.Text = "Postal Code";

            // SetStatusBarColor only exists from Lollipop on, hence the version check.
            if (MainApp.IsLollipop)
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
        }

        private void LoadData()
        {
            // Connectivity is checked once up front; a failure shows the retry dialog instead of
            // starting the thread.
            InternetConnectionDetector detector = new InternetConnectionDetector(Application.Context);
            bool isconnected = detector.isConnectingToInternet();
            if (isconnected == true)
            {
                LoadingLayout.Visibility = Android.Views.ViewStates.Visible;
                // The network call runs off the UI thread, and every view change goes back through
                // RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        // Any exception is swallowed, so the block below still runs and the
                        // loading overlay is always hidden.
                        Vm.GetPostalCodes(0);
                    }
                    catch
                    {

                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = Android.Views.ViewStates.Gone;
                        // Only a non-empty result creates the adapter; with 0 codes or a failed
                        // call adapter stays null and only the two header rows show.
                        if (Vm.PostalCodesList != null && Vm.PostalCodesList.Count > 0)
                        {
                            PostalCodeList = Vm.PostalCodesList;
                            adapter = new CustomAdapterForPostalCode(this, 0, PostalCodeList);
                            PostalCodeListView.Adapter = adapter;
                        }
                    });
                })).Start();
            }
            else
            {
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

        }
        /// <summary>
        /// Finishes the activity on the back key and returns true for every key, so the dialog
        /// consumes all key events and back never merely cancels it.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            PostalCodeListActivity activity;
            public KeyListenerImplementation(PostalCodeListActivity activity)
            {
                this.activity = activity;
            }
            bool IDialogInterfaceOnKeyListener.OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }
        public void ShowIntrenetConnectionDialog(string message)
        {
            // Sized below to the full display width and height in pixels so it covers the whole
            // screen.
            Dialog MyDialog = new Dialog(this, Resource.Style.dialog_theme);
            MyDialog.SetContentView(Resource.Layout.NetworkErrorDialogLayout);
            MyDialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView t = (TextView)MyDialog.FindViewById(Resource.Id.networkErrorTextView);
            t.Text = message;

            DisplayMetrics dm = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(dm);
            int width = dm.WidthPixels;
            int height = dm.HeightPixels;
            MyDialog.Window.SetLayout(width, height);
            // Skips showing the dialog while the activity is finishing, so no window is opened for
            // an activity that is going away.
            if (!IsFinishing)
                MyDialog.Show();
            var materialDesignIcons = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

            Button TryAgainButton = (Button)MyDialog.FindViewById(Resource.Id.tryAgainButton);
            TryAgainButton.Typeface = materialDesignIcons;
            TryAgainButton.Click += (object a, EventArgs b) =>
            {
                InternetConnectionDetector detector = new InternetConnectionDetector(this.ApplicationContext);
                bool isconnected = detector.isConnectingToInternet();
                // The dialog closes only when a connection is found, and the data load is then
                // retried.
                if (isconnected == true)
                {
                    MyDialog.Hide();
                    MyDialog.Dismiss();
                    // Starts a fresh connectivity check and background load, which hides the
                    // overlay and binds the adapter once codes arrive.
                    LoadData();
                }
            };
        }

        /// <summary>
        /// Each filter starts again from the full Vm.PostalCodesList rather than from the currently
        /// shown rows, so picking a filter never narrows an earlier one. The adapter field is only
        /// assigned once data has loaded; before that a pick does nothing.
        /// </summary>
        private void FilterListData(int position)
        {
            if (adapter == null)
                return;
            if (position == 0)
            {
                adapter.PostalCodeList = Vm.PostalCodesList;
                adapter.NotifyDataSetChanged();
            }
            if (position == 1)
            {
                adapter.PostalCodeList = Vm.PostalCodesList.Where(code => code.IsEnabled).ToList();
                adapter.NotifyDataSetChanged();
            }
            if (position == 2)
            {
                adapter.PostalCodeList = Vm.PostalCodesList.Where(code => !code.IsEnabled).ToList();
                adapter.NotifyDataSetChanged();
            }
            if (position == 4)
            {
                // Reads Staff.Count on every code, so each code's Staff must be non-null here and
                // at position 3.
                adapter.PostalCodeList = Vm.PostalCodesList.Where(code => code.Staff.Count == 0).ToList();
                adapter.NotifyDataSetChanged();
            }
            if (position == 3)
            {
                adapter.PostalCodeList = Vm.PostalCodesList.Where(code => code.Staff.Count > 0).ToList();
                adapter.NotifyDataSetChanged();
            }
        }
    }
}
