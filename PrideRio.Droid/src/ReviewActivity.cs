/*
 * Shows a scrolling list of customer reviews grouped under date section rows, with a detail panel
 * for one review, a reply dialog and paging through a "more" button. OnCreate checks connectivity,
 * then loads reviews on a background thread through ReviewSearchViewModel and hands the filled
 * CustomAdapterForReviews to the list on the UI thread. The nested listener classes hold a
 * reference back to the activity and change its private fields directly. Selecting a row sets
 * _isItemClick and shows the detail panel; OnBackPressed or the reconfigured back button clear
 * that flag and restore the list. Connection failures open a full-screen dialog whose OK button
 * either restarts the activity or retries ReloadData.
 */
using System;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Java.Lang;
using Square.Picasso;
using Math = System.Math;
using SupportFragment = Android.Support.V4.App.Fragment;

namespace PrideRio.Droid
{
    /// <summary>
    /// Portrait-only activity with no title bar; the layout must contain every view id looked up in
    /// InitializeComponents and the item-click listener, or the casts and field reads there fail.
    /// </summary>
    [Activity(Label = "ReviewActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ReviewActivity : Activity
    {
        /// <summary>
        /// View model that fetches reviews; its ReviewList is refilled by each GetAllReview call,
        /// and its NextUrl decides whether the "more" button may appear.
        /// </summary>
        private ReviewSearchViewModel Vm;
        /// <summary>
        /// Holds section rows and review rows in display order; created only when a connection is
        /// present, so code that uses it assumes the online path ran.
        /// </summary>
        private CustomAdapterForReviews _customAdapterForReviews;
        /// <summary>
        /// Records that the scroll listener has shown the "more" button, so the button can be shown
        /// again after the detail panel closes; cleared when the button is pressed.
        /// </summary>
        private bool _isMoreButtonVisible;
        /// <summary>
        /// True while the single-review detail panel is open; OnBackPressed uses it to choose
        /// between closing the panel and finishing the activity.
        /// </summary>
        private bool _isItemClick;
        private BouncableListViewClass _reviewListView;
        private RelativeLayout _backButtonLayout, _loadingLayout, _loadingRelativeLayout, DialogRelativeLayout;
        private Button _backButton, _moreButton;
        /// <summary>
        /// Review shown in the detail panel, set by the item-click listener; the profile click
        /// handlers and OnActivityResult read it, so they rely on a row having been clicked first.
        /// </summary>
        private Review selectedReviewItem;
        private TextView _backTemplateText, _noReviewTextView;
        /// <summary>
        /// Screen height in pixels, taken once in InitializeComponents and used to size the review
        /// text in the detail panel.
        /// </summary>
        private int maxY;

        /// <summary>
        /// Set when the customer detail screen returns a non-empty picture string, so closing the
        /// detail panel clears the adapter's cached row views and the updated picture is drawn.
        /// </summary>
        private bool _isCustomerDetail;
        /// <summary>
        /// Set to 0 in InitializeComponents, to 1 after the first load, and lowered by one when
        /// ReloadData fails.
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// Inflates the layout, resolves views, then starts the first load only when a connection
        /// is detected; the listeners below are attached in both the online and offline cases.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Review_Layout);

            RequestedOrientation = ScreenOrientation.Portrait;

            // Must follow SetContentView, because every FindViewById inside it needs the inflated
            // layout.
            InitializeComponents();

            // Clearing the translucent flag and requesting system bar backgrounds lets the status
            // bar color set below be drawn on Lollipop and later.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);


            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(MainApp.StatusBarColor);
                _backButton.SetBackgroundResource(Resource.Drawable.BackArrow_bg_Selector);
            }

            // With no connection the adapter is never created, and a dialog whose OK button
            // restarts the activity is shown instead.
            InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
            bool isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                var imageView = FindViewById<ImageView>(Resource.Id.mainActivityProfileImageView);
                if (MainApp.ImageBitmap != null)
                {
                    imageView.SetImageBitmap(MainApp.ImageBitmap);
                }

                // The adapter is filled on the worker thread before it is attached to the list,
                // and it is only attached later on the UI thread.
                _customAdapterForReviews = new CustomAdapterForReviews(this);

                try
                {
                    _loadingLayout.Visibility = ViewStates.Visible;
                    // The network call runs off the UI thread; all view changes inside go through
                    // RunOnUiThread, and any exception from the fetch or grouping is caught here
                    // and shown as a dialog.
                    var CheckThread = new System.Threading.Thread(() =>
                    {

                        try
                        {
                            Vm.GetAllReview();

                            if (Vm.ReviewList != null)
                            {
                                // Builds one section row per distinct calendar date, followed by
                                // that date's reviews. Example: three reviews, two on date A and
                                // one on date B, produce section A, review, review, section B,
                                // review.
                                var headers = Vm.ReviewList.Select(p => p.ReviewDate.Date).Distinct().ToList();

                                foreach (var header in headers)
                                {
                                    Review r = new Review();
                                    r.ReviewDate = header;
                                    _customAdapterForReviews.addSection(r);
                                    var items = Vm.ReviewList.Where(k => k.ReviewDate.Date == header).ToList();
                                    foreach (var item in items)
                                    {
                                        _customAdapterForReviews.addItem(item);
                                    }

                                }

                            }
                             
                            // Marks the first page as loaded; it is set even when ReviewList came
                            // back null.
                            _pageIndex = 1;

                            // Attaches the adapter on the UI thread; a count of zero replaces the
                            // list with the "no reviews" text.
                            RunOnUiThread(() =>
                            {
                                _reviewListView.Adapter = _customAdapterForReviews;

                                if (_customAdapterForReviews.Count == 0)
                                {
                                    _noReviewTextView.Visibility = ViewStates.Visible;
                                    _reviewListView.Visibility = ViewStates.Gone;
                                }

                                LinearLayout contentView = FindViewById<LinearLayout>(Resource.Id.linearLayout_Load);
                                // The loading content grows to 1.5x and fades to transparent over
                                // 200 ms, and HideLoading then removes the whole loading layout
                                // once the animation ends.
                                contentView.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0f).SetDuration(200).WithEndAction(new HideLoading(_loadingLayout));

                            });

                        }
                        catch (System.Exception ex)
                        {
                            // Turns the exception into a user message, then hides the loader and
                            // shows the restart dialog on the UI thread.
                            string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                            RunOnUiThread(() =>
                            {
                                _loadingLayout.Visibility = ViewStates.Gone;
                                ShowIntrenetConnectionDialog(message);
                            });
                        }

                    });
                    CheckThread.Start();
                }
                catch (System.Exception ex)
                {
                    string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    ShowIntrenetConnectionDialog(message);
                }

            }
            else
            {
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

            // Row taps open the detail panel; see ListViewItemClickListener.
            _reviewListView.OnItemClickListener = new ListViewItemClickListener(this);

            _backButton.Click += (a, b) =>
            {
                OnBackPressed();
            };

            // Scroll handling darkens the top bar once the list moves and shows the "more" button
            // at the end of the list.
            _reviewListView.SetOnScrollListener(new ScrollListenerImplementation(this));

            // Loads the next batch: the button is hidden and the list disabled so rows cannot be
            // tapped while data changes, and both are restored when ReloadData returns.
            _moreButton.Click += (a, b) =>
            {
                try
                {
                    // Cleared so a later close of the detail panel does not bring the button back
                    // before the scroll listener shows it again.
                    _isMoreButtonVisible = false;
                    _moreButton.Visibility = ViewStates.Gone;
                    _loadingRelativeLayout.Visibility = ViewStates.Visible;
                    _reviewListView.Focusable = false;
                    _reviewListView.Enabled = false;

                    // ReloadData catches its own exceptions, so the restore step below still runs
                    // after a failed fetch.
                    var CheckThread = new System.Threading.Thread(() =>
                    {

                        try
                        {
                            // Runs the fetch on this worker thread; ReloadData posts the adapter
                            // update to the UI thread, and that post is queued ahead of the
                            // restore post below.
                            ReloadData();
                            RunOnUiThread(() =>
                            {
                                 _loadingRelativeLayout.Visibility = ViewStates.Gone;
                                _reviewListView.Focusable = true;
                                _reviewListView.Enabled = true;


                            });

                        }
                        catch
                        {
                        }

                    });
                    CheckThread.Start();

                    

                }
                catch
                {
                }
                
            };

            _backButton.Click += (a, b) =>
            {
                OnBackPressed();
            };

            TextView textView = FindViewById<TextView>(Resource.Id.c_view_detail_profile_button);
            if (MainApp.IsLollipop)
            {
                textView.SetBackgroundResource(Resource.Drawable.TransparentBG_18_Selector);
            }
            // Opens the customer detail screen for the selected review with request code 0, which
            // OnActivityResult checks for a returned picture.
            textView.Click += (a, b) =>
            {
                Intent profileIntent = new Intent(this, typeof(CustomerDetailActivity));
                // The customer id goes in under "Object", with the full name and picture under
                // "name" and "image"; a failure while adding these or starting the screen shows a
                // retry alert.
                profileIntent.PutExtra("Object",selectedReviewItem.CustomerId);

                try
                {
                    profileIntent.PutExtra("name", selectedReviewItem.CustomerFirstName + ' ' + selectedReviewItem.CustomerLastName);
                    profileIntent.PutExtra("image", selectedReviewItem.CustomerProfilePicture);
                    StartActivityForResult(profileIntent, 0);
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please try again..");
                    });
                }
            };

            TextView cusTxtView = FindViewById<TextView>(Resource.Id.c_view_detail_profile_textview);
            // Tapping the initials text opens the same customer detail screen as the profile
            // button above, with the same extras and request code.
            cusTxtView.Click += (a, b) =>
            {
                Intent profileIntent = new Intent(this, typeof(CustomerDetailActivity));
                profileIntent.PutExtra("Object", selectedReviewItem.CustomerId);
                try
                {
                    profileIntent.PutExtra("name", selectedReviewItem.CustomerFirstName + ' ' + selectedReviewItem.CustomerLastName);
                    profileIntent.PutExtra("image", selectedReviewItem.CustomerProfilePicture);
                    StartActivityForResult(profileIntent, 0);
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please try again..");
                    });
                }
            };
        }

        /// <summary>
        /// Reports the UI as hidden to the trim-memory callback before the normal stop handling.
        /// </summary>
        protected override void OnStop()
        {
            OnTrimMemory(TrimMemory.UiHidden);
            base.OnStop();

        }
        /// <summary>
        /// Releases the managed wrapper after the base class has finished its destroy handling.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Dispose();

        }
        /// <summary>
        /// When the detail panel is open, closes it and restores the list and header; otherwise
        /// finishes the activity. TextOnClickListener performs the same restore through the
        /// button's parent views.
        /// </summary>
        public override void OnBackPressed()
        {
            // _isItemClick is set only by the item-click listener, so this branch runs only after
            // a review was opened.
            if (_isItemClick)
            {
                _isItemClick = false;

                DialogRelativeLayout.Animate().ScaleYBy(1f).ScaleY(0f).SetDuration(300);
                DialogRelativeLayout.Visibility = ViewStates.Gone;


                // Clearing the adapter's cached views and notifying it makes the rows rebuild so
                // the picture returned by the customer screen is shown.
                if (_isCustomerDetail)
                {
                    _customAdapterForReviews.views.Clear();
                    _customAdapterForReviews.NotifyDataSetChanged();
                }

                _reviewListView.Visibility = ViewStates.Visible;
                _reviewListView.SetOnTouchListener(null);
                _reviewListView.Enabled = true;
                _reviewListView.SmoothScrollbarEnabled = true;
                _backButton.SetTextColor(Color.White);
                _backButton.SetText(Resource.String.all_back);
                _backButton.Clickable = true;
                if (_isMoreButtonVisible)
                {
                    _moreButton.Visibility = ViewStates.Visible;
                }

                // Puts back the plain back-button behaviour that the item-click listener replaced
                // with TextOnClickListener, and the header views the detail panel had hidden.
                RelativeLayout backButtonLayout = FindViewById(Resource.Id.backLayout) as RelativeLayout;
                Button backButton = (Button)backButtonLayout.FindViewById(Resource.Id.back);
                backButton.SetOnClickListener(new BackButtonOnClickListener(this));
                backButton.SetTextSize(ComplexUnitType.Dip, 34);
                LinearLayout templateLayout = (LinearLayout)backButtonLayout.FindViewById(Resource.Id.c_view_detail_template_layout);
                templateLayout.Visibility = ViewStates.Visible;
                TextView header = (TextView)backButtonLayout.FindViewById(Resource.Id.c_view_detail_header);
                header.Visibility = ViewStates.Gone;
                LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                param.Height = 150;
                param.SetMargins(0, 30, 0, 10);
                TextView imageNameTextview = (TextView)backButtonLayout.FindViewById(Resource.Id.c_view_detail_name_first_letter);
                imageNameTextview.Visibility = ViewStates.Visible;

                TextView name = (TextView)backButtonLayout.FindViewById(Resource.Id.c_view_detail_name);
                name.Visibility = ViewStates.Gone;
                TextView _backTemplateText = (TextView)backButtonLayout.FindViewById(Resource.Id.all_header);
                _backTemplateText.Visibility = ViewStates.Visible;
            }
            else
            {
                // With no panel open, back leaves the screen.
                Finish();
            }
            

        }
        /// <summary>
        /// Only request code 0, used by both profile click handlers, carries a picture back; any
        /// other request code clears the refresh flag.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
             
            // A result with no data or an empty "imageBitmap" string leaves both the flag and the
            // selected review unchanged.
            if (requestCode == 0)
            {
                if (data != null)
                {
                    var dataResult = data.GetStringExtra("imageBitmap");
                    if (!string.IsNullOrEmpty(dataResult))
                    {
                        // Updates the picture in place on the selected review, so the refreshed
                        // rows pick it up when the panel closes.
                        _isCustomerDetail = true;
                        selectedReviewItem.CustomerProfilePicture = dataResult;
                    }
                }
            }
            else
            {
                _isCustomerDetail = false;
            }
        }

        /// <summary>
        /// Builds a gray "No Reviews Available" label in code.
        /// </summary>
        public TextView CreateCustomEmptyView()
        {
            TextView view = new TextView(this);
            view.Text = "No Reviews Available";
            view.SetTextColor(Color.Black);
            view.TextSize = 15;
            view.SetBackgroundColor(Color.LightGray);

            return view;
        }
        /// <summary>
        /// Fetches the next batch on the calling thread and appends it to the adapter on the UI
        /// thread. On failure it lowers the page index, hides the loader and shows the retry dialog
        /// rather than throwing.
        /// </summary>
        public void ReloadData()
        {
            try
            {
                // This call blocks, so callers that need a responsive UI run ReloadData on a
                // worker thread, as the "more" button does.
                Vm.GetAllReview();
                var reviewList = Vm.ReviewList;
                if (reviewList != null)
                {
                    // The adapter is changed only inside the UI-thread callback, and
                    // NotifyDataSetChanged makes the list redraw with the new rows.
                    RunOnUiThread(() =>
                    {
                        // Uses the same date grouping as the first load, and appends the new
                        // sections after the rows already in the adapter.
                        var headers = reviewList.Select(p => p.ReviewDate.Date).Distinct().ToList();


                        foreach (var header in headers)
                        {
                            Review r = new Review();
                            r.ReviewDate = header;
                            _customAdapterForReviews.addSection(r);
                            var items = reviewList.Where(k => k.ReviewDate.Date == header).ToList();
                            foreach (var item in items)
                            {
                                _customAdapterForReviews.addItem(item);
                            }

                        }
                        _customAdapterForReviews.NotifyDataSetChanged();
                    });

                }
            }
            catch (System.Exception ex)
            {
                // Lowers the page index by one because the batch was not loaded.
                _pageIndex--;
                var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    ShowIntrenetConnectionDialogForReloadData(exceptionMessage);

                });
                
            }
             

        }

        /// <summary>
        /// Downloads an image on the calling thread, scales it to 120x120 pixels and crops it to a
        /// circle. A null or empty url, or an empty download, returns null.
        /// </summary>
        public Bitmap GetImageBitmapFromUrlWithCircle(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                // The WebClient is disposed whether or not a url was given; DownloadData
                // exceptions propagate to the caller.
                if (!string.IsNullOrEmpty(url))
                {
                    var imageBytes = webClient.DownloadData(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                        // Scaling to a fixed 120x120 ignores the source aspect ratio; passing
                        // false turns bilinear filtering off.
                        imageBitmap = Bitmap.CreateScaledBitmap(imageBitmap, 120, 120, false);
                        imageBitmap = getclip(imageBitmap);
                    }
                }
            }
            return imageBitmap;
        }

        /// <summary>
        /// Masks a bitmap to a circle: it draws a filled circle on a transparent ARGB canvas of the
        /// same size, then draws the source with SrcIn so only pixels inside the circle keep the
        /// image.
        /// </summary>
        public static Bitmap getclip(Bitmap bitmap)
        {
            Bitmap _bmp = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(_bmp);
            Paint paint = new Paint();
            Rect rect = new Rect(0, 0, bitmap.Width, bitmap.Height);
            paint.Color = Color.ParseColor("#DFDFDF");

            // Starts from fully transparent pixels, so everything outside the circle stays
            // transparent in the result.
            canvas.DrawARGB(0, 0, 0, 0);

            // For a 120x120 input the center is (60, 60) and the radius is Min(120, 60) = 60, a
            // circle that touches all four edges.
            canvas.DrawCircle(bitmap.Width / 2, bitmap.Height / 2, (Java.Lang.Math.Min(bitmap.Width, bitmap.Height / 2)), paint);
            // SrcIn keeps source pixels only where the destination (the circle) is already drawn,
            // and takes their alpha from it.
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));

            canvas.DrawBitmap(bitmap, rect, rect, paint);
            return _bmp;
        }

        /// <summary>
        /// Resets paging state, creates the view model and resolves the views the rest of the
        /// activity uses through fields; it must run after SetContentView.
        /// </summary>
        public void InitializeComponents()
        {
                 _pageIndex = 0;
                _isCustomerDetail = false;
                var metrics = new Android.Util.DisplayMetrics();
                WindowManager.DefaultDisplay.GetMetrics(metrics);
                // Stored for the detail panel's text height. Example: on a 1920-pixel-tall screen
                // the text area gets 1920 / 2 + 180 = 1140 px.
                maxY = metrics.HeightPixels;

                Vm = new ReviewSearchViewModel();

                DialogRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.custom_review_view_detail);

                _backTemplateText = FindViewById<TextView>(Resource.Id.all_header);
                _backTemplateText.Text = "Reviews";
                _backTemplateText.SetTextColor(Color.White);

                _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingView);

                _backButton = FindViewById<Button>(Resource.Id.back);
                _backButton.SetTextColor(Color.White);
                _loadingRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.loading_relativelayout);
                _moreButton = FindViewById<Button>(Resource.Id.loadMoreButton);
                _moreButton.Visibility = ViewStates.Gone;

                _moreButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
                _noReviewTextView = FindViewById<TextView>(Resource.Id.NoReviewsAvailableTextview);
                var typeface1 = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                _backButton.Typeface = typeface1;

                var rMetrics = new DisplayMetrics();
                WindowManager.DefaultDisplay.GetMetrics(rMetrics);
                int width = rMetrics.WidthPixels;
                int height = rMetrics.HeightPixels;

                _reviewListView = FindViewById<BouncableListViewClass>(Resource.Id.ReviewsListView);
                _reviewListView.SetSelector(Resource.Drawable.sunset);
                View headerview = new View(this);
                // A 100 dp blank header lets the first row start below the overlaid top bar;
                // passing false for isSelectable keeps it from being chosen. Because it takes list
                // position 0, adapter positions are one lower than list positions.
                int headerHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 100f, this.Resources.DisplayMetrics);
                headerview.SetMinimumHeight(headerHeight);
                // A 50 dp blank footer follows the same pattern at the bottom.
                _reviewListView.AddHeaderView(headerview, null, false);

                View footerview = new View(this);
                int footerHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 50f, this.Resources.DisplayMetrics);
                footerview.SetMinimumHeight(footerHeight);
                _reviewListView.AddFooterView(footerview, null, false);
                _reviewListView.OverScrollMode = OverScrollMode.Always;
                _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backLayout);
                // Brings the back bar in front of the list, so it stays on top as rows scroll
                // beneath it.
                _backButtonLayout.BringToFront();
        }
        /// <summary>
        /// Opens a reply dialog for one review; Save sends the typed text with the review id
        /// through the view model, and both buttons close the dialog.
        /// </summary>
        public void ShowReplyDialog(int _reviewId)
        {
            Dialog dialog = new Dialog(this, Resource.Style.PauseDialog);
            dialog.SetContentView(Resource.Layout.Review_ReplyTemplate);

            EditText comments = (EditText)dialog.FindViewById(Resource.Id.ReviewReplyPopup_Comment);

            var metrics = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            int width = metrics.WidthPixels;
            int height = metrics.HeightPixels;
            // The width argument comes from the screen height and the height argument from the
            // screen width. Example: a 1080x1920 screen gives a 1060 by 640 dialog.
            dialog.Window.SetLayout(height / 2 + 100, width / 2 + 100);
            // Skipped while the activity is finishing, since showing a dialog for a finishing
            // activity can fail; the buttons are wired after this either way.
            if (!IsFinishing)
                dialog.Show();

            Button saveBtn = (Button)dialog.FindViewById(Resource.Id.ReviewReplyPopup_SaveButton);
            // AdminReply runs on the UI thread inside the click handler, before the dialog closes.
            saveBtn.Click += (a, b) =>
            {
                Vm.AdminReply(comments.Text, _reviewId);
                dialog.Hide();
                dialog.Dismiss();
            };
            Button closeBtn = (Button)dialog.FindViewById(Resource.Id.ReviewReplyPopup_CloseButton);
            closeBtn.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Same full-screen connection dialog as ShowIntrenetConnectionDialog, but OK retries
        /// ReloadData in place instead of restarting the activity.
        /// </summary>
        public void ShowIntrenetConnectionDialogForReloadData(string message)
        {

            Dialog dialog = new Dialog(this, Resource.Style.PauseDialog);
            dialog.SetContentView(Resource.Layout.InternetConnectionDialog);
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));

            TextView infotext = (TextView)dialog.FindViewById(Resource.Id.ReviewReplyPopup_Comment);
            infotext.Text = message;

            var metrics = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            int width = metrics.WidthPixels;
            int height = metrics.HeightPixels;
            dialog.Window.SetLayout(width, height);
            if (!IsFinishing)
                dialog.Show();
            var typeface1 = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button saveBtn = (Button)dialog.FindViewById(Resource.Id.okButton);
            saveBtn.Typeface = typeface1;
            // OK does nothing while there is still no connection, so the dialog stays open; the
            // key listener lets Back finish the activity.
            saveBtn.Click += (a, b) =>
            {

                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                bool isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    try
                    {
                        // Runs ReloadData on the UI thread here; ReloadData handles its own
                        // failures, so a second failure opens another copy of this dialog.
                        ReloadData();
                        _customAdapterForReviews.NotifyDataSetChanged();
                        dialog.Hide();
                        dialog.Dismiss();

                    }
                    catch
                    {
                        
                    }
                }

            };
        }

        /// <summary>
        /// Serializes a customer as indented JSON, skipping reference loops instead of throwing on
        /// them.
        /// </summary>
        public string SerializeObject(Customer customer)
        {
            string result = Newtonsoft.Json.JsonConvert.SerializeObject(customer, Newtonsoft.Json.Formatting.Indented,
                new Newtonsoft.Json.JsonSerializerSettings
                {
                    ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                });
            return result;
        }

        /// <summary>
        /// Full-screen error dialog for a failed first load. When a connection is present, OK
        /// finishes this activity and starts a new ReviewActivity, which repeats the whole load
        /// from OnCreate.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.PauseDialog);
            dialog.SetContentView(Resource.Layout.InternetConnectionDialog);
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));

            TextView infotext = (TextView)dialog.FindViewById(Resource.Id.ReviewReplyPopup_Comment);
            infotext.Text = message;

            var metrics = new Android.Util.DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            int width = metrics.WidthPixels;
            int height = metrics.HeightPixels;
            dialog.Window.SetLayout(width, height);
            if (!IsFinishing)
                dialog.Show();
            var typeface1 = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button saveBtn = (Button)dialog.FindViewById(Resource.Id.okButton);
            saveBtn.Typeface = typeface1;
            // Checks connectivity again at click time, because the network may have come back
            // since the dialog opened.
            saveBtn.Click += (a, b) =>
            {

                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                bool isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    // Finishing first and then starting a new instance keeps only one review
                    // screen on the back stack.
                    Finish();

                    this.StartActivity(typeof(ReviewActivity));
                    dialog.Hide();
                    dialog.Dismiss();

                }



            };
        }
        //===================================Event Handler====================================//
        //Method to handle Loading layout after animating the component

        private class HideLoading : Java.Lang.Object, IRunnable
        {
            private RelativeLayout _loadingLayout;

            public HideLoading(RelativeLayout loadingLayout)
            {
                _loadingLayout = loadingLayout;
            }

            /// <summary>
            /// Called as the fade animation's end action, so the loading layout is removed only
            /// after the animation completes.
            /// </summary>
            void IRunnable.Run()
            {
                _loadingLayout.Visibility = ViewStates.Gone;

            }
        }


        /// <summary>
        /// Changes the top bar and the "more" button as the list scrolls, using the activity's
        /// private fields.
        /// </summary>
        public class ScrollListenerImplementation : Java.Lang.Object, Android.Widget.AbsListView.IOnScrollListener
        {
            private ReviewActivity _activity;

            public ScrollListenerImplementation(ReviewActivity activity)
            {
                _activity = activity;
            }

            public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
            {

            }

            /// <summary>
            /// Android calls this on every scroll change; the positions include the header and
            /// footer spacer rows.
            /// </summary>
            void AbsListView.IOnScrollListener.OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                // Once the 100 dp header spacer is off screen, the top bar gets a dark translucent
                // background so its text stays readable over rows; at the top it stays
                // transparent.
                if (firstVisibleItem >= 1)
                {
                    _activity._backButtonLayout.SetBackgroundColor(Color.ParseColor("#D8000000"));
                }
                else
                {
                    _activity._backButtonLayout.SetBackgroundColor(Color.Transparent);
                }
                // Example: first visible 10, 5 visible, 15 total gives 15 == 15, so the end of the
                // list is on screen and the button shows if NextUrl is non-empty.
                var lastItem = firstVisibleItem + visibleItemCount;
                // This check is not exact for a list with only a few rows, which can show the
                // button without any scrolling.
                if (lastItem == totalItemCount)
                {
                    if(!string.IsNullOrEmpty(_activity.Vm.NextUrl))
                    {
                        _activity._moreButton.Visibility = ViewStates.Visible;
                        _activity._isMoreButtonVisible = true;
                    }
                }
                else
                {
                    // Hides the button away from the end but leaves _isMoreButtonVisible
                    // unchanged, so closing the detail panel can show it again.
                    _activity._moreButton.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Opens the reply dialog for the review id captured when the listener was created.
        /// </summary>
        private class OnReplyClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private ReviewActivity _activity;
            private int _reviewId;

            public OnReplyClickListener(ReviewActivity activity, int reviewId)
            {
                _reviewId = reviewId;
                _activity = activity;
            }

            void View.IOnClickListener.OnClick(View v)
            {
                _activity.ShowReplyDialog(_reviewId);
            }
        }

        /// <summary>
        /// Opens the detail panel for a tapped review: it hides the list, fills the panel's views
        /// from the review, changes the back button into the panel's close control, and sets
        /// _isItemClick.
        /// </summary>
        private class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private ReviewActivity _activity;

            public ListViewItemClickListener(ReviewActivity activity)
            {
                _activity = activity;
            }

            void AdapterView.IOnItemClickListener.OnItemClick(AdapterView parent, View view, int position, long id)
            {
                // Rows whose view type is exactly LinearLayout are ignored; a new LinearLayout is
                // created just to get that type for the comparison.
                if (view.GetType() != new LinearLayout(Android.App.Application.Context).GetType())
                {
                    if (!view.Enabled)
                    {
                        return;
                    }
                    var typeface1 = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                    var typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
                    _activity._reviewListView.Visibility = ViewStates.Gone;
                    // Subtracts one for the header spacer added in InitializeComponents: the first
                    // adapter row is list position 1 and maps to getItem(0).
                    Review review = _activity._customAdapterForReviews.getItem(position -1);
                    _activity.selectedReviewItem = review;
                    var replyId = review.Id;


                    if (_activity._isMoreButtonVisible)
                    {
                        _activity._moreButton.Visibility = ViewStates.Gone;
                    }

                    // The panel starts at 30% height and animates its vertical scale to full size
                    // over 100 ms.
                    _activity.DialogRelativeLayout.Visibility = ViewStates.Visible;
                    _activity.DialogRelativeLayout.ScaleY = 0.3f;
                    _activity.DialogRelativeLayout.Animate().ScaleYBy(0.3f).ScaleY(1).SetDuration(100);
                    TextView templateText = _activity.FindViewById<TextView>(Resource.Id.c_view_detail_template_text);
                    TextView imageNameTextview = _activity.FindViewById<TextView>(Resource.Id.c_view_detail_profile_textview);
                    TextView reviewTextView = _activity.FindViewById<TextView>(Resource.Id.review_text_TextView);
                    reviewTextView.SetTypeface(typeface, TypefaceStyle.Italic); 
                    TextView name = _activity.FindViewById<TextView>(Resource.Id.c_view_detail_profile_button);
                    name.Typeface = typeface;
                    ImageView profileImageView = _activity.FindViewById<ImageView>(Resource.Id.popup_profile_Imageview);
                    profileImageView.Visibility = ViewStates.Gone;
                    TextView dateTextView = _activity.FindViewById<TextView>(Resource.Id.c_view_detail_header);
                    dateTextView.Typeface = typeface;
                    dateTextView.Visibility = ViewStates.Visible;
                    dateTextView.Text = review.ReviewDate.ToString("dddd, MMM dd, yyyy");
                    templateText.Typeface = typeface1;

                    // Turns the two-character sequence backslash-n in stored comments into real
                    // line breaks; a null comment becomes empty text.
                    string comment = (review.Comment ?? string.Empty).Replace("\\n", System.Environment.NewLine);
                    reviewTextView.Text = comment;
                    reviewTextView.MovementMethod = new ScrollingMovementMethod();

                    name.Text = FormatHelper.ProperCase(review.CustomerFirstName) + " " + FormatHelper.ProperCase(review.CustomerLastName);
                    var imgNameString = FormatHelper.ProperCase(review.CustomerFirstName) + " " + FormatHelper.ProperCase(review.CustomerLastName);
                    imageNameTextview.Text = FormatHelper.FirstLetterString(imgNameString);
                    imageNameTextview.Visibility = ViewStates.Visible;


                    try
                    {
                        if (!string.IsNullOrEmpty(review.CustomerProfilePicture))
                        {
                            // Caching is turned off for both memory and network, so a picture
                            // updated on the customer screen is fetched again rather than served
                            // from cache. The image view is shown only when a picture url exists.
                            Picasso.With(_activity).Load(review.CustomerProfilePicture).Transform(new CircleTransform()).MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore).NetworkPolicy(NetworkPolicy.NoCache).Into(profileImageView);
                            profileImageView.Visibility = ViewStates.Visible;
                        }
                    }
                    catch
                    {
                    }


                    // Reaches the back button through the row's parents, so it assumes the list
                    // sits directly inside a RelativeLayout that contains the back bar.
                    ListView listview = (ListView)view.Parent;
                    RelativeLayout outerLayout = (RelativeLayout)listview.Parent;
                    Button _backButton = (Button)outerLayout.FindViewById(Resource.Id.back);
                    _backButton.SetText(Resource.String.all_back_icon);
                    _backButton.SetPadding(20, 20, 0, 0);
                    _backButton.SetTextColor(Color.ParseColor("#007AFF"));
                    _backButton.SetTextSize(ComplexUnitType.Dip, 20);

                    TextView _backTextView = (TextView)outerLayout.FindViewById(Resource.Id.all_header);
                    _backTextView.Visibility = ViewStates.Gone;
                    RelativeLayout _backLayout = (RelativeLayout)outerLayout.FindViewById(Resource.Id.backLayout);
                    _backLayout.Clickable = false;
                    _backLayout.Enabled = false;
                    _backLayout.SetBackgroundColor(Color.Transparent);
                    // Records the scroll position and the first child's offset before the list is
                    // disabled; they are passed to TextOnClickListener.
                    int savedListPosition = _activity._reviewListView.FirstVisiblePosition;
                    View item = _activity._reviewListView.GetChildAt(0);
                    int top = (item == null) ? 0 : item.Top;
                    TextView profileImageTemplateTextView = (TextView)view.FindViewById(Resource.Id.c_view_detail_header);
                    var savedImageVisibility = profileImageTemplateTextView.Visibility;
                    // Lets the long review text scroll inside the panel without its parents taking
                    // over the gesture.
                    reviewTextView.SetOnTouchListener(new TextViewTouchListener(_activity, savedListPosition));
                    _backButton.SetOnClickListener(new TextOnClickListener(_activity, savedListPosition, top, savedImageVisibility));
                    LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                    // Tall review area derived from screen height; see maxY.
                    param.Height = _activity.maxY / 2 + 180;
                    param.SetMargins(0, 20, 0, 20);
                    reviewTextView.LayoutParameters = param;
                    _activity._reviewListView.Enabled = false;
                    // Set last, so OnBackPressed treats the panel as open only after it is fully
                    // set up.
                    _activity._isItemClick = true;
                }
            }
        }

        /// <summary>
        /// Close action installed on the back button while a review is open; it matches the panel
        /// branch of OnBackPressed but finds the header views through the clicked button's parents.
        /// </summary>
        public class TextOnClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private ReviewActivity _activity;

            public TextOnClickListener(ReviewActivity activity, int position, int savedListTop, ViewStates isVisible)
            {
                _activity = activity;
            }

            /// <summary>
            /// Expects v to be the back button, with its parent's parent being the RelativeLayout
            /// that holds the header views.
            /// </summary>
            void View.IOnClickListener.OnClick(View v)
            {
                _activity._isItemClick = false;
                _activity.DialogRelativeLayout.Animate().ScaleYBy(1f).ScaleY(0f).SetDuration(300);
                _activity.DialogRelativeLayout.Visibility = ViewStates.Gone;

                // Rebuilds row views only when the customer screen returned a new picture; see
                // _isCustomerDetail.
                if (_activity._isCustomerDetail)
                {
                    _activity._customAdapterForReviews.views.Clear();
                    _activity._customAdapterForReviews.NotifyDataSetChanged();
                }


                _activity._reviewListView.Visibility = ViewStates.Visible;
                _activity._reviewListView.SetOnTouchListener(null);
                _activity._reviewListView.Enabled = true;
                _activity._reviewListView.SmoothScrollbarEnabled = true;
                Button _backButton = (Button)v;
                _backButton.SetTextColor(Color.White);
                _backButton.SetText(Resource.String.all_back);
                _backButton.Clickable = true;
                if (_activity._isMoreButtonVisible)
                {
                    _activity._moreButton.Visibility = ViewStates.Visible;
                }
                // Walks up two levels from the button to the bar layout, then swaps this listener
                // back to BackButtonOnClickListener so the next tap leaves the screen.
                View innerLayout = (View)v.Parent;
                RelativeLayout backButtonLayout = (RelativeLayout)innerLayout.Parent;
                Button backButton = (Button)backButtonLayout.FindViewById(Resource.Id.back);
                backButton.SetOnClickListener(new BackButtonOnClickListener(_activity));
                backButton.SetTextSize(ComplexUnitType.Dip, 34);
                LinearLayout templateLayout = (LinearLayout)backButtonLayout.FindViewById(Resource.Id.c_view_detail_template_layout);
                templateLayout.Visibility = ViewStates.Visible;
                TextView header = (TextView)backButtonLayout.FindViewById(Resource.Id.c_view_detail_header);
                header.Visibility = ViewStates.Gone;
                LinearLayout.LayoutParams param = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                param.Height = 150;
                param.SetMargins(0, 30, 0, 10);
                TextView imageNameTextview = (TextView)backButtonLayout.FindViewById(Resource.Id.c_view_detail_name_first_letter);
                imageNameTextview.Visibility = ViewStates.Visible;
                TextView name = (TextView)backButtonLayout.FindViewById(Resource.Id.c_view_detail_name);
                name.Visibility = ViewStates.Gone;
                TextView _backTextView = (TextView)backButtonLayout.FindViewById(Resource.Id.all_header);
                _backTextView.Visibility = ViewStates.Visible;


            }
        }

        /// <summary>
        /// Sends the back button's tap to OnBackPressed, so it either closes the panel or finishes
        /// the activity.
        /// </summary>
        public class BackButtonOnClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private ReviewActivity _activity;

            public BackButtonOnClickListener(ReviewActivity activity)
            {
                _activity = activity;
            }

            void View.IOnClickListener.OnClick(View v)
            {
                _activity.OnBackPressed();
            }
        }

        /// <summary>
        /// Keeps the list and panel containers from taking touch events from the review text, so
        /// its ScrollingMovementMethod can scroll the text.
        /// </summary>
        public class TextViewTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public TextViewTouchListener(ReviewActivity activity, int savedPosition)
            {
            }

            bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
            {
                // Requested on every event, since intercept permission must be asked for again for
                // each new gesture.
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                switch (e.Action)
                {
                    case (MotionEventActions.Up):
                        v.Parent.RequestDisallowInterceptTouchEvent(true);
                        break;
                    case (MotionEventActions.Down):
                        v.Parent.RequestDisallowInterceptTouchEvent(true);
                        break;
                }
                // Returning false leaves the event unconsumed, so the TextView still does its own
                // scrolling.
                return false;
            }
        }
      
        /// <summary>
        /// Sends down and up touches to the review list and consumes every other action, including
        /// moves, without passing them on.
        /// </summary>
        public class ListViewOnTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            private ReviewActivity _activity;
            public ListViewOnTouchListener(ReviewActivity activity)
            {
                _activity = activity;
            }


            bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
            {
                // Only Up and Down reach the list, so the list gets taps but never a drag.
                switch (e.Action)
                {
                    case (MotionEventActions.Up):
                        return _activity._reviewListView.DispatchTouchEvent(e);
                    case (MotionEventActions.Down):
                        return _activity._reviewListView.DispatchTouchEvent(e);
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Key handler for the connection dialogs: the Back key finishes the whole activity instead
        /// of only closing the dialog.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, Android.Content.IDialogInterfaceOnKeyListener
        {
            ReviewActivity activity;
            public KeyListenerImplementation(ReviewActivity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// Returns true for every key, so the dialog itself never handles a key press, not even
            /// the default Back dismissal.
            /// </summary>
            bool IDialogInterfaceOnKeyListener.OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }

        }
    }

}
