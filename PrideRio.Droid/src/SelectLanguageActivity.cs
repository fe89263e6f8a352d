/*
 * Shows a searchable list of languages loaded through LanguageViewModel. OnCreate sets up the
 * views and, if a connection is found, posts RunnableImplementationForLanguage, which calls
 * LoadData on a new thread. LoadData fetches, builds the adapter on that thread and posts each
 * view change to the UI thread, ending with a fade that hides the loading panel. Typing filters
 * the adapter once it exists. A failed load opens a full-screen dialog whose button retries on a
 * fresh thread once a connection is found.
 */
using System;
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
using PrideRio.Core.ViewModel;
using Thread = System.Threading.Thread;

namespace PrideRio.Droid
{
    [Activity(Label = "SelectLanguageActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class SelectLanguageActivity : Activity
    {
        #region DataMembers

        /// <summary>
        /// Created in InitializeComponents; GetLanguages and the Language reads in LoadData run on
        /// the worker thread.
        /// </summary>
        LanguageViewModel Vm;
        private ListView _languageListView;
        private RelativeLayout _loadingLayout;
        private Button _backButton;
        private Button _searchButton;
        private LinearLayout _searchLayout;
        private EditText _searchText;
        private ImageView _maskView;
        private TextView _noLanguageTextView;

        /// <summary>
        /// Null until LoadData assigns it on the worker thread; the search handler reads it on the
        /// UI thread.
        /// </summary>
        private CustomAdapterForLanguage _customAdapterForLanguage;

        #endregion
        /// <summary>
        /// Window flags and the soft input mode are set before SetContentView. InitializeComponents
        /// must follow it because it looks up the views, and the Lollipop block after that restyles
        /// _backButton.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            SetContentView(Resource.Layout.select_language_layout);

            this.InitializeComponents();

            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(MainApp.StatusBarColor);
                this._backButton.SetBackgroundResource(Resource.Drawable.round_button);
            }

            InternetConnectionDetector conncetionDetector = new InternetConnectionDetector(this.ApplicationContext);
            Boolean checkInterconnection = conncetionDetector.isConnectingToInternet();
            if (checkInterconnection)
            {
                ImageView image = FindViewById<ImageView>(Resource.Id.loadingloadingpanel);
                if (MainApp.ImageBitmap != null)
                    image.SetImageBitmap(MainApp.ImageBitmap);
                this._loadingLayout.Visibility = ViewStates.Visible;
                // The load starts 100 ms later from the main looper, once the panel is visible.
                new Handler().PostDelayed(new RunnableImplementationForLanguage(this),100);
            }
            else
            {
                // With no connection no load is started; the message is passed to
                // JsonConvertionHelper along with this activity.
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

            this._searchText.FocusableInTouchMode = true;
            this._searchText.RequestFocus();
            // Each change re-filters with the whole current text, including the empty text left by
            // the search button.
            this._searchText.TextChanged += (sender, e) =>
            {
                this._maskView.Visibility = ViewStates.Gone;
                this._searchButton.Visibility = ViewStates.Visible;
              
                    // Typing before LoadData has built the adapter is ignored by this null guard.
                    if (this._customAdapterForLanguage != null)
                    {
                        this._customAdapterForLanguage.GetFilter(this._searchText.Text);
                        this._customAdapterForLanguage.NotifyDataSetChanged();
                    }
                
            };
            // Setting Text to empty fires TextChanged at once, which makes the button visible
            // again, so hiding it has to come last.
            this._searchButton.Click += (sender, e) =>
            {
                InputMethodManager manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                manager.HideSoftInputFromWindow(this._searchText.WindowToken, 0);
                this._searchText.Text = "";
                this._searchButton.Visibility = ViewStates.Gone;
            };
            // A touch moves the box into typing mode: black, left-aligned text, a visible cursor
            // and mask, and the keyboard shown.
            this._searchText.Touch += (sender, e) =>
            {
                InputMethodManager manager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                manager.ShowSoftInput(this._searchText, 0);
                this._searchText.SetTextColor(Color.Black);
                this._searchText.Gravity = GravityFlags.Left;
                this._maskView.Visibility = ViewStates.Visible;
                this._searchText.SetCursorVisible(true);
            };

            this._backButton.Click += (a, b) =>
            {
                this.Finish();
            };
        }

        /// <summary>
        /// Runs on the worker thread started by RunnableImplementationForLanguage, so every view
        /// change is wrapped in RunOnUiThread.
        /// </summary>
        private void LoadData()
        {
            try
            {
                // A failed fetch is ignored, and the screen goes on with whatever Vm.Language
                // holds. The retry button starts this on a worker thread too.
                Vm.GetLanguages();
            }
            catch
            {

            }
            // If Vm.Language stays null after a failed fetch, this throws. On the worker thread
            // the runnable's catch then hides the loading panel and shows the connection dialog.
            if (Vm.Language.Count == 0)
            {
                RunOnUiThread(() =>
                {
                    this._languageListView.Visibility = ViewStates.Gone;
                    this._noLanguageTextView.Visibility = ViewStates.Visible;
                });
            }
            // The adapter is built off the UI thread and only attached to the ListView in the
            // posted action below.
            this._customAdapterForLanguage = new CustomAdapterForLanguage(this, Resource.Layout.list_customer_style, Vm.Language);
            RunOnUiThread(() =>
            {
                this._languageListView.Adapter = this._customAdapterForLanguage;
                LinearLayout container = FindViewById<LinearLayout>(Resource.Id.loadingContainer);
                // The loading container grows to 1.5 and fades to alpha 0 over 200 ms, then
                // HideLoading hides the panel.
                container.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0).SetDuration(200).WithEndAction(new HideLoading(this._loadingLayout));
            });
        }

        /// <summary>
        /// Full-screen connection dialog; its key listener consumes every key and finishes the
        /// activity on Back.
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
            // The display's width and height in pixels make the dialog fill the screen.
            dialog.Window.SetLayout(width, height);
            if (!this.IsFinishing)
            {
                dialog.Show();
            }
            Typeface castomTypeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button okButton = (Button)dialog.FindViewById(Resource.Id.okbutton);
            okButton.Typeface = castomTypeface;
            // If the check still fails, the click does nothing and the dialog stays open.
            okButton.Click += (a, b) =>
            {

                InternetConnectionDetector conncetionDetector = new InternetConnectionDetector(this.ApplicationContext);
                Boolean checkInterconnection = conncetionDetector.isConnectingToInternet();
                if (checkInterconnection)
                {
                    this._loadingLayout.Visibility = ViewStates.Visible;
                    // Called directly rather than posted; Run still starts its own thread, so the
                    // UI thread does not wait for the load.
                    new RunnableImplementationForLanguage(this).Run();
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }

        /// <summary>
        /// Reuses the country search box layout and its ids for the header, so the search text and
        /// button are found inside that header.
        /// </summary>
        private void InitializeComponents()
        {
            Vm = new LanguageViewModel();
            this._languageListView = FindViewById<ListView>(Resource.Id.languageListView);
            this._loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingPanel);
            this._backButton = FindViewById<Button>(Resource.Id.customerstyleBackButton);
            this._searchLayout = (LinearLayout)this.LayoutInflater.Inflate(Resource.Layout.country_search_box, null);
            // As a header, the search box takes position 0 of the list.
            this._languageListView.AddHeaderView(this._searchLayout);
            this._noLanguageTextView = FindViewById<TextView>(Resource.Id.noLanguageTextView);
            this._searchButton = (Button)this._searchLayout.FindViewById(Resource.Id.customerstyleSearchAContact);
            this._searchText = (EditText)this._searchLayout.FindViewById(Resource.Id.searchCountryEditText);
            this._maskView = FindViewById<ImageView>(Resource.Id.maskView);

            Typeface castomTypeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            _backButton.Typeface = castomTypeface;

            var customerBackTextView = FindViewById<TextView>(Resource.Id.customerstyleBackButtonText);
            customerBackTextView.Text = "Language";
        }

        /// <summary>
        /// Starts LoadData on a new thread. A failure hides the loading panel and shows the
        /// connection dialog.
        /// </summary>
        class RunnableImplementationForLanguage : Java.Lang.Object, Java.Lang.IRunnable
        {
            private SelectLanguageActivity _activity;
            public RunnableImplementationForLanguage(SelectLanguageActivity activity)
            {
                this._activity = activity;
            }

            public void Run()
            {
                try
                {
                    new Thread(new ThreadStart(delegate
                    {
                        try
                        {
                            this._activity.LoadData();
                        }
                        catch
                        {
                            // Any exception from LoadData hides the panel at once, without the
                            // fade used on success, and shows the connection dialog.
                            this._activity.RunOnUiThread(() =>
                            {
                                this._activity._loadingLayout.Visibility = ViewStates.Gone;
                                this._activity.ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
                            });
                        }
                    })).Start();
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Animates the tapped row toward its current scale minus 0.07 wide and minus 0.1 tall. It
        /// has no end action, keeps nothing from the activity and sets no result.
        /// </summary>
        class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private View parentView;
            public ListViewItemClickListener(SelectLanguageActivity activity)
            {
              
            }
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                this.parentView = (LinearLayout)view;
                this.parentView.Animate().ScaleXBy(this.parentView.ScaleX).ScaleX(this.parentView.ScaleX - (float)0.07).ScaleYBy(this.parentView.ScaleY).ScaleY(this.parentView.ScaleY - (float)0.1);
            }
        }

         /// <summary>
         /// End action for the success fade; it only hides the panel and leaves the container faded
         /// and scaled.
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
         /// Returning true for every key keeps the dialog from handling any key itself, and Back
         /// finishes the whole activity.
         /// </summary>
         public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            private SelectLanguageActivity activity;
            public KeyListenerImplementation(SelectLanguageActivity activity)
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
    }
}
