/*
 * Lists reviews for a ReviewActivity, mixing date separator rows with review rows that share one
 * row layout. addSection and addItem append to ReviewList and to a parallel totalCount list of 1
 * or 0 flags, which getItemViewType reads to pick the row kind. GetView switches between kinds by
 * changing visibility, then starts a TaskLoader that downloads, scales and circle-clips each
 * profile picture in the background. Bitmaps are cached by position, and the ImageView's Id is
 * checked so a recycled row does not get another row's picture. Tapping a review's reply area
 * opens ShowReplyDialog, which sends the reply through ReviewSearchViewModel.AdminReply on a
 * worker thread and shows an error dialog on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using PrideRio.Core.Helpers;
using System.Net;
using Android.Graphics;
using PrideRio.Core.Data;
using Square.Picasso;

namespace PrideRio.Droid
{
    public class CustomAdapterForReviews : BaseAdapter<Review>
    {

        public static string comment;
        /// <summary>
        /// Holds the highest position animated so far; it only grows, so rows animate only when
        /// first reached while scrolling down.
        /// </summary>
        private int mLastPosition = 0;

        /// <summary>
        /// The only two values getItemViewType returns: 0 for a review row and 1 for a date
        /// separator.
        /// </summary>
        private const int TYPE_ITEM = 0;
        private const int TYPE_SEPARATOR = 1;

        public LayoutInflater inflater;
        private ReviewActivity context;
        private ViewHolderForReviews holder;
        private ReviewSearchViewModel Vm;

        /// <summary>
        /// ReviewList and totalCount must stay the same length and aligned by index. Only
        /// addSection and addItem append to them, and each appends to both.
        /// </summary>
        private List<Review> ReviewList = new List<Review>();
        /// <summary>
        /// Each entry is 1 when the row at that index is a separator and 0 when it is a review.
        /// </summary>
        private List<int> totalCount = new List<int>();
        private Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        private Typeface roboto = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
        private Typeface roboto_regular = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        /// <summary>
        /// Picture cache keyed by list position and filled from TaskLoader background work. A
        /// failed download stores null, so that position returns null from the cache afterwards
        /// instead of downloading again.
        /// </summary>
        public Dictionary<int, Bitmap> views = new Dictionary<int, Bitmap>();


        public bool isVisible;

        /// <summary>
        /// The view model created here is what ShowReplyDialog uses to send replies.
        /// </summary>
        public CustomAdapterForReviews(ReviewActivity context)
        {
            this.context = context;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            Vm = new ReviewSearchViewModel();
        }

        /// <summary>
        /// A separator row displays only the ReviewDate of the Review passed in.
        /// </summary>
        public void addSection(Review review)
        {
            ReviewList.Add(review);
            totalCount.Add(1);
        }

        public Review getItem(int position)
        {
            return ReviewList[position];
        }

        public void addItem(Review review)
        {
            ReviewList.Add(review);
            totalCount.Add(0);
        }

        public override Review this[int index] => ReviewList[index];

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return ReviewList.Count; }
        }

        /// <summary>
        /// This is a plain method rather than an override, and only GetView calls it, so the list
        /// itself treats every row as a single view type; that is why one layout serves both kinds.
        /// </summary>
        public int getItemViewType(int position)
        {
            return totalCount[position] == 0 ? TYPE_ITEM : TYPE_SEPARATOR;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var rowType = getItemViewType(position);
            Review review = this[position];
            if (convertView == null)
            {
                // A recycled view can come from either row kind, so every branch below sets the
                // visibility of each view it depends on.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.review_list, null);
                holder = new ViewHolderForReviews
                {
                    reviewRelativeLayout = convertView.FindViewById(Resource.Id.reviewRelativeLayout) as RelativeLayout,
                    ratingText = convertView.FindViewById(Resource.Id.ratingText) as TextView,
                    ReviewDateText = convertView.FindViewById(Resource.Id.ReviewDateText) as TextView,
                    commentText = convertView.FindViewById(Resource.Id.commentText) as TextView,
                    customerText = convertView.FindViewById(Resource.Id.customerText) as TextView,
                    commentTextImage = convertView.FindViewById(Resource.Id.commentTextImage) as TextView,
                    customerTextImage = convertView.FindViewById(Resource.Id.customerTextImage) as TextView,
                    moreButton = convertView.FindViewById(Resource.Id.moreButton) as TextView,
                    replyButton = convertView.FindViewById(Resource.Id.replyButton) as TextView,
                    ReplyTextImage = convertView.FindViewById(Resource.Id.ReplyTextImage) as TextView,
                    reviewLinearLayout = convertView.FindViewById(Resource.Id.reviewLinearLayout) as LinearLayout,
                    logoImage = convertView.FindViewById(Resource.Id.logoImage) as ImageView,
                    replyLinearLayout = convertView.FindViewById(Resource.Id.replyLinearLayout) as LinearLayout

                };

                // Fonts are assigned once, when the row is created, and are kept through recycling
                // along with the holder.
                holder.commentTextImage.Typeface = font;
                holder.ReplyTextImage.Typeface = font;
                holder.ratingText.Typeface = roboto_regular;
                holder.ReviewDateText.SetTypeface(roboto_regular, Android.Graphics.TypefaceStyle.Bold);
                holder.commentText.Typeface = roboto;
                holder.customerText.Typeface = roboto;
                holder.customerTextImage.Typeface = roboto;
                holder.moreButton.Typeface = roboto;
                holder.replyButton.Typeface = roboto;
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForReviews)convertView.Tag;
            }

            switch (rowType)
            {
                case TYPE_ITEM:

                    // Tagging the ImageView with the position lets TaskLoader tell, on completion,
                    // whether this view still shows the same row.
                    holder.logoImage.Id = position;
                    try
                    {
                        // The initial is taken from the proper-cased full name; any exception from
                        // the helpers leaves the previous text in place.
                        var name = FormatHelper.ProperCase(review.CustomerFirstName) + " " + FormatHelper.ProperCase(review.CustomerLastName);
                        holder.customerTextImage.Text = FormatHelper.FirstLetterString(name);
                    }
                    catch
                    {

                    }

                    // With no picture URL, the initial is shown at once. The final choice between
                    // avatar and initial is made in TaskLoader.OnPostExecute, and the visibility
                    // settings below make both visible until then.
                    if (string.IsNullOrEmpty(this[position].CustomerProfilePicture))
                    {
                        holder.customerTextImage.Visibility = ViewStates.Visible;
                        holder.logoImage.Visibility = ViewStates.Invisible;
                    }
                    holder.reviewRelativeLayout.Enabled = true;
                    // A task starts on every bind; positions already in the cache return their
                    // bitmap without downloading.
                    new TaskLoader(holder.logoImage, holder.customerTextImage, this, ReviewList, this.views, position, review.CustomerProfilePicture).Execute();
                    holder.reviewLinearLayout.Visibility = ViewStates.Visible;
                    holder.ratingText.Visibility = ViewStates.Visible;
                    holder.ReviewDateText.Visibility = ViewStates.Gone;
                    holder.commentText.Visibility = ViewStates.Visible;
                    holder.customerText.Visibility = ViewStates.Visible;
                    holder.commentTextImage.Visibility = ViewStates.Visible;
                    holder.customerTextImage.Visibility = ViewStates.Visible;
                    holder.moreButton.Visibility = ViewStates.Gone;
                    holder.replyButton.Visibility = ViewStates.Visible;
                    holder.ReplyTextImage.Visibility = ViewStates.Visible;
                    holder.logoImage.Visibility = ViewStates.Visible;
                    // The rating type text chosen here also drives the background colour picked
                    // further down.
                    var RatingType = MiscellaneousHelper.GetReviewRatingType(review.Rating);
                    holder.ratingText.Text = RatingType;
                    // Turns the literal two-character sequence backslash-n into real line breaks.
                    // A null Comment is shown as empty text.
                    var comment = (review.Comment ?? string.Empty).Replace(@"\n", System.Environment.NewLine);
                    holder.commentText.Text = comment;
                    // The format gives the full weekday name, an abbreviated month, a two-digit
                    // day and a four-digit year, in the current culture.
                    holder.ReviewDateText.Text = review.ReviewDate.ToString("dddd, MMM dd, yyyy");
                    holder.customerText.Text = FormatHelper.ProperCase(review.CustomerFirstName) + " " + FormatHelper.ProperCase(review.CustomerLastName);
                    // A new listener replaces the recycled row's old one. Its OnClick reads
                    // review.Reply at click time, so a reply saved earlier appears when the dialog
                    // is reopened.
                    holder.replyLinearLayout.SetOnClickListener(new OnReplyClickListener(this, review, review.Reply));

                    // Rating text that matches none of the five values sets no colour, and the row
                    // keeps whatever background it had before.
                    if (holder.ratingText.Text == "Excellent")
                        holder.ratingText.SetBackgroundColor(Color.ParseColor("#88B97D"));
                    if (holder.ratingText.Text == "Very Good")
                        holder.ratingText.SetBackgroundColor(Color.ParseColor("#A5D07E"));
                    if (holder.ratingText.Text == "Good")
                        holder.ratingText.SetBackgroundColor(Color.ParseColor("#F6DB83"));
                    if (holder.ratingText.Text == "Bad")
                        holder.ratingText.SetBackgroundColor(Color.ParseColor("#F7C480"));
                    if (holder.ratingText.Text == "Very Bad")
                        holder.ratingText.SetBackgroundColor(Color.ParseColor("#EF9A7A"));

                    break;

                // Separator rows hide all review views, show only the date in white, and are made
                // non-clickable and disabled.
                case TYPE_SEPARATOR:

                    holder.reviewRelativeLayout.Clickable = false;
                    holder.reviewRelativeLayout.Enabled = false;
                    holder.reviewLinearLayout.Visibility = ViewStates.Gone;
                    holder.ratingText.Visibility = ViewStates.Gone;
                    holder.commentText.Visibility = ViewStates.Gone;
                    holder.customerText.Visibility = ViewStates.Gone;
                    holder.commentTextImage.Visibility = ViewStates.Gone;
                    holder.customerTextImage.Visibility = ViewStates.Gone;
                    holder.moreButton.Visibility = ViewStates.Gone;
                    holder.replyButton.Visibility = ViewStates.Gone;
                    holder.ReplyTextImage.Visibility = ViewStates.Gone;
                    holder.logoImage.Visibility = ViewStates.Gone;
                    holder.ReviewDateText.Visibility = ViewStates.Visible;
                    var sep = this[position];
                    holder.ReviewDateText.Text = sep.ReviewDate.ToString("dddd, MMM dd, yyyy");
                    holder.ReviewDateText.SetTextColor(Color.White);
                    holder.ReviewDateText.Clickable = false;
                    holder.ReviewDateText.Selected = false;
                    holder.ReviewDateText.Enabled = false;
                    break;
            }
            // Rows past index 3 slide up 200 pixels into place over 300 ms the first time they are
            // reached. Because the condition already requires mLastPosition < position, the offset
            // is always 200.
            if (position > 3 && mLastPosition < position)
            {

                float initialTranslation = (mLastPosition < position) ? 200 : -200f;
                convertView.TranslationY = initialTranslation;
                convertView.Animate().SetInterpolator(new Android.Views.Animations.DecelerateInterpolator(1.0f))
                        .TranslationY(0).SetDuration(300);
                mLastPosition = position;
            }
            return convertView;
        }

        /// <summary>
        /// Blocking download, called from TaskLoader's background work. It returns null for an
        /// empty URL or on any failure, otherwise a 120 by 120 circle-clipped bitmap.
        /// </summary>
        public Bitmap GetImageBitmapFromUrlWithCircle(string url)
        {
            Bitmap bitmap = null;
            using (var webClient = new WebClient())
            {
                if (!string.IsNullOrEmpty(url))
                {
                    try
                    {
                        // With the proxy set to null, WebClient makes the request directly and
                        // skips proxy lookup.
                        webClient.Proxy = null;
                        var imageBytes = webClient.DownloadData(url);
                        if (imageBytes != null && imageBytes.Length > 0)
                        {
                            bitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                            bitmap = Bitmap.CreateScaledBitmap(bitmap, 120, 120, false);
                            bitmap = getclip(bitmap);
                        }
                    }
                    catch { }
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Draws a filled circle on a transparent bitmap of the same size. The SrcIn mode then
        /// draws the source only where circle pixels exist, which crops it to a circle.
        /// </summary>
        public static Android.Graphics.Bitmap getclip(Android.Graphics.Bitmap bitmap)
        {
            Android.Graphics.Bitmap output = Android.Graphics.Bitmap.CreateBitmap(bitmap.Width,
            bitmap.Height, Android.Graphics.Bitmap.Config.Argb8888);

            Android.Graphics.Canvas canvas = new Android.Graphics.Canvas(output);

            Android.Graphics.Paint paint = new Android.Graphics.Paint();
            Android.Graphics.Rect rect = new Android.Graphics.Rect(0, 0, bitmap.Width, bitmap.Height);


            paint.Color = Android.Graphics.Color.ParseColor("#DFDFDF");
            paint.AntiAlias = true;

            canvas.DrawARGB(0, 0, 0, 0);

            // The radius is Min(Width, Height/2). For the 120 by 120 input this is Min(120, 60) =
            // 60, a circle touching all four edges.
            canvas.DrawCircle(bitmap.Width / 2,
            bitmap.Height / 2, Java.Lang.Math.Min(bitmap.Width, (bitmap.Height / 2)), paint);

            paint.SetXfermode(new Android.Graphics.PorterDuffXfermode(Android.Graphics.PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(bitmap, rect, rect, paint);

            //Return the new cropped rounded image bitmap

            return output;
        }

        /// <summary>
        /// Loads one row's picture off the UI thread and decides afterwards whether the avatar or
        /// the initial is shown.
        /// </summary>
        private class TaskLoader : Android.OS.AsyncTask<string, string, Bitmap>
        {
            private ImageView logoImage;
            private CustomAdapterForReviews adapter;
            private TextView UserNameTextImage;
            private List<Review> ReviewList;
            private Dictionary<int, Bitmap> views;
            private int position;

            public TaskLoader(ImageView logoImage, TextView UserNameTextImage, CustomAdapterForReviews adapter, List<Review> ReviewList, Dictionary<int, Bitmap> views, int position, string url)
            {
                this.logoImage = logoImage;
                this.adapter = adapter;
                this.ReviewList = ReviewList;
                this.views = views;
                this.UserNameTextImage = UserNameTextImage;
                this.position = position;
                // The avatar is hidden as soon as the task is created, before any bitmap exists.
                logoImage.Visibility = ViewStates.Invisible;
            }

            protected override void OnPreExecute()
            {
                return;
            }

            protected override Bitmap RunInBackground(params string[] @params)
            {

                // A cached entry can be null after an earlier failed download, which leads to the
                // initial being shown.
                if (views.ContainsKey(position))
                    return views[position];

                var bitmap = adapter.GetImageBitmapFromUrlWithCircle(ReviewList[position].CustomerProfilePicture);
                views.Add(position, bitmap);
                return bitmap;
            }

            /// <summary>
            /// Runs on the UI thread. If the ImageView's Id no longer equals this task's position,
            /// the view was rebound to another row, so the initial is shown instead of a bitmap
            /// that belongs elsewhere.
            /// </summary>
            protected override void OnPostExecute(Bitmap result)
            {
                if (result != null)
                {
                    if (logoImage.Id == position)
                    {
                        logoImage.SetImageBitmap(result);
                        logoImage.Visibility = ViewStates.Visible;
                        UserNameTextImage.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        UserNameTextImage.Visibility = ViewStates.Visible;
                        logoImage.Visibility = ViewStates.Invisible;
                    }
                }
                else
                {
                    UserNameTextImage.Visibility = ViewStates.Visible;
                    logoImage.Visibility = ViewStates.Invisible;
                }
                return;
            }
        }

        /// <summary>
        /// Keeps the adapter and the review so a click can open the reply dialog for that review.
        /// </summary>
        private class OnReplyClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private CustomAdapterForReviews adapter;
            private Review review;
            public OnReplyClickListener(CustomAdapterForReviews adapter, Review review, string replyMsg)
            {
                this.adapter = adapter;
                this.review = review;
            }

            void View.IOnClickListener.OnClick(View v)
            {
                this.adapter.ShowReplyDialog(review, review.Reply);
            }
        }

        /// <summary>
        /// Opens a translucent dialog for writing or editing a reply and forces the soft keyboard
        /// up. The width is half the screen height, so a screen 1920 pixels high gives a
        /// 960-pixel-wide dialog.
        /// </summary>
        public void ShowReplyDialog(Review review, string replyMsg)
        {
            Dialog dialog = new Dialog(context, Android.Resource.Style.ThemeTranslucentNoTitleBar);
            LayoutInflater inflater = context.LayoutInflater;
            View view = inflater.Inflate(Resource.Layout.reply_dialog, null);
            dialog.SetContentView(view);
            Android.Util.DisplayMetrics displaymetrics = new Android.Util.DisplayMetrics();
            context.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            dialog.Window.SetLayout((height / 2), ViewGroup.LayoutParams.WrapContent);
            EditText text = (EditText)dialog.FindViewById(Resource.Id.text_name);
            text.MovementMethod = new Android.Text.Method.ScrollingMovementMethod();
            text.RequestFocus();
            Android.Views.InputMethods.InputMethodManager imm = (Android.Views.InputMethods.InputMethodManager)context.GetSystemService(Context.InputMethodService);
            imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.None);
            text.Focusable = true;

            // An existing reply is prefilled with literal backslash-n turned into line breaks, and
            // the cursor is placed at its end.
            if (!string.IsNullOrEmpty(replyMsg))
            {
                var reply_comment = replyMsg.Replace(@"\n", System.Environment.NewLine);
                text.Text = reply_comment;
                text.SetSelection(reply_comment.Length);
            }

            dialog.Show();


            Button dialogButtonCancel = (Button)dialog.FindViewById(Resource.Id.btn_dia);
            dialogButtonCancel.Enabled = true;
            // The button is disabled so repeated taps cannot send the reply twice while the worker
            // thread is still running.
            dialogButtonCancel.Click += delegate
            {
                dialogButtonCancel.Enabled = false;
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        review.Reply = text.Text.Trim();
                        Vm.AdminReply(text.Text.Trim(), review.Id);
                        dialog.Dismiss();
                    }
                    catch (Exception ex)
                    {
                        // On failure the exception is turned into a message, and both the button
                        // re-enable and the error dialog run on the UI thread.
                        var result = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        context.RunOnUiThread(() =>
                        {
                            dialogButtonCancel.Enabled = true;
                            ShowIntrenetConnectionDialog(result);
                        });



                    }

                })).Start();
                // This runs immediately after the thread starts, not after the reply has been
                // sent.
                context.Window.SetSoftInputMode(Android.Views.SoftInput.StateAlwaysHidden);
            };

            Button dialogButtonClose = (Button)dialog.FindViewById(Resource.Id.btn_close);
            dialogButtonClose.Click += (s, arg) =>
            {
                dialog.Dismiss();
                dialog.Hide();
                context.Window.SetSoftInputMode(Android.Views.SoftInput.StateAlwaysHidden);
            };
        }

        /// <summary>
        /// Shows a full-screen message dialog. Its close button dismisses it only when
        /// InternetConnectionDetector reports a connection, so it stays open while the device is
        /// offline.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {

            Dialog dialog = new Dialog(context, Android.Resource.Style.ThemeTranslucentNoTitleBar);
            dialog.SetContentView(Resource.Layout.custom_dialog);
            TextView textv = (TextView)dialog.FindViewById(Resource.Id.txt_dia);
            textv.Text = message;
            Android.Util.DisplayMetrics displaymetrics = new Android.Util.DisplayMetrics();
            context.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            dialog.Window.SetLayout((width), (height));
            dialog.Show();

            Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button dialogButtonClose = (Button)dialog.FindViewById(Resource.Id.btn_close);
            dialogButtonClose.Typeface = font;
            dialogButtonClose.Click += (s, arg) =>
            {
                InternetConnectionDetector cd = new InternetConnectionDetector(context);
                Boolean isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    dialog.Dismiss();
                    dialog.Hide();
                }
            };
        }
    }
}
