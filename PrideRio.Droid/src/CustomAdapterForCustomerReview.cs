/*
 * Shows customer reviews in a list and lets an admin reply to one. GetView fills each new or
 * recycled row with the review's comment, review date, a rating label with its colour and a Reply
 * or Replied caption, then attaches an OnReplyClickListener bound to the review now shown. A click
 * opens ShowReplyDialog, which prefills the saved reply and sends the new text through the
 * ReviewSearchViewModel's AdminReply on a background thread. When that call returns, the review
 * and the row's button are updated on the UI thread. The icon fonts are loaded once per adapter
 * and applied only when a row is first inflated.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Android.Views;
using Android.Graphics.Drawables;
using PrideRio.Core.ViewModel;
using Android.Graphics;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Database;
using Android.Text.Method;
using Android.Util;
using Android.Views.InputMethods;


namespace PrideRio.Droid
{
    public class CustomAdapterForCustomerReview : BaseAdapter<Review>
    {
        public List<Review> ReviewList;
        public bool isAnimated = false;
        public LayoutInflater inflater;
        public CustomerReviewActivity context;
        public RelativeLayout oldView;
        public string url;
        public ReviewSearchViewModel AdminVm { get; set; }
        /// <summary>
        /// One holder field is shared by every GetView call; each call overwrites it with the
        /// holder of the row being bound, so its value only means something within a single call.
        /// </summary>
        private ViewHolderForCustomerReview holder;
        public Bitmap bitmap;
        public Dictionary<int, Bitmap> views = new Dictionary<int, Bitmap>();
        Typeface icomoon = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

        public CustomAdapterForCustomerReview(CustomerReviewActivity context, int resource, List<Review> ReviewList)
        {
            this.context = context;
            this.ReviewList = ReviewList;
            this.inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            // AdminVm is what ShowReplyDialog later uses to send the reply.
            AdminVm = new ReviewSearchViewModel();
        }

        public override Review this[int index]
        {
            get { return ReviewList[index]; }
        }

        public override long GetItemId(int position) { return position; }

        public override int Count => ReviewList.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView;

            Review item = this[position];

            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.customer_review_list_item, null);
                holder = new ViewHolderForCustomerReview();
                holder.ReviewTextImage = row.FindViewById(Resource.Id.ReviewTextImage) as TextView;
                holder.CommentTextImage = row.FindViewById(Resource.Id.CommentTextImage) as TextView;
                holder.ReviewText = row.FindViewById(Resource.Id.ReviewText) as TextView;
                holder.BottomText = row.FindViewById(Resource.Id.Comment) as TextView;
                holder.SmileIcon = row.FindViewById(Resource.Id.SmileIcon) as TextView;
                holder.SmileText = row.FindViewById(Resource.Id.SmileText) as TextView;
                holder.ReplyButton = row.FindViewById(Resource.Id.ReplyButton) as Button;

                holder.Star1 = row.FindViewById(Resource.Id.Star1) as TextView;
                holder.Star2 = row.FindViewById(Resource.Id.Star2) as TextView;
                holder.Star3 = row.FindViewById(Resource.Id.Star3) as TextView;
                holder.Star4 = row.FindViewById(Resource.Id.Star4) as TextView;
                holder.Star5 = row.FindViewById(Resource.Id.Star5) as TextView;
                holder.RatingText = row.FindViewById(Resource.Id.RatingText) as TextView;

                // Typefaces are set only when the row is inflated, because a recycled row keeps
                // the typefaces it was given then.
                holder.SmileIcon.Typeface = icomoon;
                holder.Star1.Typeface = icomoon;
                holder.Star2.Typeface = icomoon;
                holder.Star3.Typeface = icomoon;
                holder.Star4.Typeface = icomoon;
                holder.Star5.Typeface = icomoon;
                holder.ReviewTextImage.Typeface = font;
                holder.CommentTextImage.Typeface = font;

                row.Tag = holder;

            }
            else
            {
                holder = (ViewHolderForCustomerReview)row.Tag;
            }

            // A null comment is treated as empty, and each stored backslash followed by n becomes
            // a real line break.
            string message = (item.Comment ?? string.Empty).Replace("\\n", Environment.NewLine);
            holder.BottomText.Text = message;
            // Date and time are formatted separately and joined with a space, so a 2:30 pm review
            // ends in "02:30 PM".
            holder.ReviewText.Text = "Reviewed On: " + item.ReviewDate.ToString("MMM dd,yyyy") + " " + item.ReviewDate.ToString("hh:mm tt");

            // Any non-empty reply, even one of only spaces, shows "Replied".
            if (!string.IsNullOrEmpty(item.Reply))
            {
                holder.ReplyButton.Text = "Replied";
            }
            else
            {
                holder.ReplyButton.Text = "Reply";
            }

            // Ratings step by 20 from 100 down to 20, each with its own label and background
            // colour, from "Excellent" at 100 to "Very Bad" at 20.
            if (item.Rating == 100)
            {
                holder.RatingText.Text = "Excellent";
                holder.RatingText.SetBackgroundColor(Android.Graphics.Color.ParseColor("#88B97D"));
            }

            if (item.Rating == 80)
            {
                holder.RatingText.Text = "Very Good";
                holder.RatingText.SetBackgroundColor(Android.Graphics.Color.ParseColor("#A5D07E"));
            }

            if (item.Rating == 60)
            {
                holder.RatingText.Text = "Good";
                holder.RatingText.SetBackgroundColor(Android.Graphics.Color.ParseColor("#F6DB83"));
            }

            if (item.Rating == 40)
            {
                holder.RatingText.Text = "Bad";
                holder.RatingText.SetBackgroundColor(Android.Graphics.Color.ParseColor("#F7C480"));
            }
            if (item.Rating == 20)
            {
                holder.RatingText.Text = "Very Bad";
                holder.RatingText.SetBackgroundColor(Android.Graphics.Color.ParseColor("#EF9A7A"));
            }


            // A fresh listener is attached on every bind so that a recycled row's button acts on
            // the review it now shows, not the one it showed before.
            holder.ReplyButton.SetOnClickListener(new OnReplyClickListener(this, item, holder.ReplyButton));

            return row;
        }
        /// <summary>
        /// Shows dialog for writing admin reply.
        /// </summary>
        /// <param name="review">The review.</param>
        public void ShowReplyDialog(Review review, string replyMsg, Android.Widget.Button replyButton)
        {
            Android.App.Dialog dialog = new Android.App.Dialog(context, Resource.Style.DialogTheme);
            LayoutInflater inflater = context.LayoutInflater;
            View layout = inflater.Inflate(Resource.Layout.alert_edit_reason, null);

            dialog.SetContentView(layout);

            DisplayMetrics displaymetrics = new DisplayMetrics();
            context.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            // The dialog's width is half the display height, so a screen 1920 pixels high gives a
            // 960-pixel-wide dialog, with height fitting the content.
            dialog.Window.SetLayout(height / 2, ViewGroup.LayoutParams.WrapContent);

            EditText text = dialog.FindViewById<EditText>(Resource.Id.Note);
            text.MovementMethod = new ScrollingMovementMethod();
            text.RequestFocus();
            InputMethodManager imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
            // Forces the soft keyboard open so the admin can type into the focused field at once.
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
            text.Focusable = true;
            // A saved reply is prefilled with its escaped newlines turned into line breaks, and
            // the cursor is placed after its last character.
            if (!string.IsNullOrEmpty(replyMsg))
            {

                string message = replyMsg.Replace("\\n", Environment.NewLine);
                text.Text = message;
                text.SetSelection(message.Length);
            }
            dialog.Show();
            // This OkButton sends the reply; its variable name is kept as it stands.
            Button dialogButtonCancel = dialog.FindViewById<Button>(Resource.Id.OkButton);
            dialogButtonCancel.Enabled = true;
            dialogButtonCancel.Click += delegate
            {
                // Disabled at once so more taps cannot start more calls while one is running; only
                // the failure path enables it again.
                dialogButtonCancel.Enabled = false;
                // The server call runs off the UI thread, and every view change afterwards goes
                // through RunOnUiThread because Android views may only be touched from that
                // thread.
                new System.Threading.Thread(new System.Threading.ThreadStart(() => {
                    try
                    {
                        // The review is updated after the server call, so if AdminReply throws,
                        // the in-memory review keeps its stored reply.
                        AdminVm.AdminReply(text.Text.Trim(), review.Id);
                        review.Reply = text.Text.Trim();
                        context.RunOnUiThread(() =>
                        {
                            dialog.Dismiss();
                            // If the trimmed reply is empty, the dialog still closes but the
                            // button keeps its previous caption.
                            if (!string.IsNullOrEmpty(review.Reply))
                            {
                                replyButton.Text = "Replied";
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        // On failure the button is re-enabled, the dialog closes and the message
                        // from ExceptionHandlerClass is shown in an alert.
                        context.RunOnUiThread(() =>
                        {
                            dialogButtonCancel.Enabled = true;
                            dialog.Dismiss();
                            JsonConvertionHelper.ShowAlertDialog(context, "Alert", ExceptionHandlerClass.CheckExceptionHandle(ex));
                        });
                    }

                })).Start();
                // This runs right after the thread starts, not after the call finishes, so the
                // keyboard is hidden while the request is still pending.
                context.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            };

            Button cancel = dialog.FindViewById<Button>(Resource.Id.CancelButton);
            // Closes the dialog without sending anything and hides the keyboard.
            cancel.Click += (s, d) =>
            {
                dialog.Dismiss();
                dialog.Hide();
                context.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            };
        }

        /// <summary>
        /// Caches one row's views and lives in the row's Tag, which is why it derives from
        /// Java.Lang.Object.
        /// </summary>
        private class ViewHolderForCustomerReview : Java.Lang.Object
        {
            public TextView ReviewText;
            public TextView BottomText;
            public TextView SmileIcon;
            public TextView SmileText;
            public TextView CommentTextImage;
            public TextView ReviewTextImage;

            public TextView Star1;
            public TextView Star2;
            public TextView Star3;
            public TextView Star4;
            public TextView Star5;
            public TextView RatingText;
            public Button ReplyButton;

        }

        /// <summary>
        /// Captures the adapter, the review and that row's button, so the dialog can change this
        /// exact button's caption after a reply succeeds.
        /// </summary>
        private class OnReplyClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private CustomAdapterForCustomerReview adapter;
            private Review review;
            private Button replyButton;

            public OnReplyClickListener(CustomAdapterForCustomerReview adapter, Review review, Android.Widget.Button replyButton)
            {
                this.adapter = adapter;
                this.review = review;
                this.replyButton = replyButton;
            }

            public void OnClick(View v)
            {
                // Passes the review's current Reply, so reopening the dialog after a successful
                // reply shows the text last saved.
                adapter.ShowReplyDialog(review, review.Reply, replyButton);
            }
        }
    }
}
