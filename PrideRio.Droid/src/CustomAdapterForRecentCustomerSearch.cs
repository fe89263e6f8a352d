/*
 * Binds recent-search customers into recent_customer_row views, reusing rows through a
 * ViewHolderForRecentCustomer kept in each row's Tag. Text fields are set directly, while each
 * avatar comes from a TaskLoader AsyncTask that downloads the image on a background thread, scales
 * it to 130×130 and clips it to a circle with getclip. Results are cached in the views dictionary
 * keyed by list position, and each ImageView is tagged with its position so a finished download
 * only shows on a row still bound to that position.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Square.Picasso;
using System;
using System.Collections.Generic;
using System.Net;

namespace PrideRio.Droid
{
    public class CustomAdapterForRecentCustomerSearch : BaseAdapter<RecentSearchCustomer>
    {
        /// <summary>
        /// Bitmap cache keyed by row position rather than URL, so cached images stay with positions
        /// if the list changes; null results are stored too, so a failed download is not attempted
        /// again for that position.
        /// </summary>
        public Dictionary<int, Bitmap> views = new Dictionary<int, Bitmap>();
        public LayoutInflater inflater;
        public Activity context;
        private List<RecentSearchCustomer> customerList;


        private Typeface roboto = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        private Typeface roboto_light = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
        private Typeface icomoon = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
        private ViewHolderForRecentCustomer holder;
        public CustomAdapterForRecentCustomerSearch(Activity context, int resource, List<RecentSearchCustomer> customerList)
        {
            this.context = context;
            this.customerList = customerList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }
        public override RecentSearchCustomer this[int index]
        {
            get
            {
                return customerList[index];
            }
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public void setSelectedIndex(int ind)
        {
            // Makes the ListView rebind its visible rows.
            NotifyDataSetChanged();
        }
        public override int Count
        {
            get { return this.customerList.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            RecentSearchCustomer item = this[position];

            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.recent_customer_row, null, true);
                holder = new ViewHolderForRecentCustomer()
                {
                    UserNameTextImage = row.FindViewById(Resource.Id.userNameTextImage) as TextView,
                    CustomerLabel = row.FindViewById(Resource.Id.customerLabel) as TextView,
                    DateLabel = row.FindViewById(Resource.Id.dateLabel) as TextView,
                    EmailLabel = row.FindViewById(Resource.Id.emailLabel) as TextView,
                    RecentSearchLabel = row.FindViewById(Resource.Id.recentSearchLabel) as TextView,
                    RecentSearchLayout = row.FindViewById(Resource.Id.recentSearchLayout) as RelativeLayout,
                    logoImage = row.FindViewById(Resource.Id.logoImage) as ImageView,
                };

                holder.UserNameTextImage.Typeface = roboto;
                holder.DateLabel.Typeface = roboto_light;
                row.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForRecentCustomer)row.Tag;
            }

            // Calendar days since registration: 0 shows Today, and any other value, including a
            // future date, shows month abbreviation and day with no year.
            int days = (DateTime.Today.Date - item.RegisteredDate.Date).Days;
            if (days == 0)
            {
                holder.DateLabel.Text = "Today";
            }
            else
            {
                holder.DateLabel.Text = item.RegisteredDate.ToString("MMM dd");
            }

            holder.EmailLabel.Text = item.UserName;
            holder.CustomerLabel.Text = FormatHelper.ProperCase(item.Name);
            // Any exception from FirstLetterString is swallowed, leaving the placeholder's
            // previous text on a recycled row.
            try
            {
                string userNameValue = item.Name;
                holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(userNameValue);
            }
            catch
            {

            }

            // Without a picture the letter placeholder is shown; with one, its visibility is left
            // as it was. The loader starts either way and keeps the ImageView hidden until a
            // bitmap arrives.
            if (string.IsNullOrEmpty(item.ProfilePicture))
            {
                holder.UserNameTextImage.Visibility = ViewStates.Visible;
                holder.logoImage.Visibility = ViewStates.Invisible;
            }
            // A new AsyncTask per bind; Execute queues it on AsyncTask's serial executor, so
            // downloads run one at a time.
            new TaskLoader(holder.logoImage, this, item.ProfilePicture, views, position).Execute();

            return row;
        }
        /// <summary>
        /// Runs on the background thread: a blocking download, decode, forced resize to 130×130
        /// without keeping the aspect ratio, then circular clipping. Every exception is swallowed,
        /// so an empty URL, empty response or failed decode yields null.
        /// </summary>
        private Bitmap GetImageBitmapFromUrlWithCircle(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                if (!string.IsNullOrEmpty(url))
                {
                    try
                    {
                        var imageBytes = webClient.DownloadData(url);
                        if (imageBytes != null && imageBytes.Length > 0)
                        {
                            imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                            imageBitmap = Bitmap.CreateScaledBitmap(imageBitmap, 130, 130, false);
                            imageBitmap = getclip(imageBitmap);

                        }
                    }
                    catch
                    {

                    }
                }
            }
            return imageBitmap;
        }

        /// <summary>
        /// Draws an opaque circle into a transparent ARGB_8888 bitmap, then draws the source with
        /// SrcIn so only pixels inside the circle keep the image. The radius is the smaller of the
        /// width and half the height: for a 130×130 input that is 65, the inscribed circle.
        /// </summary>
        public static Bitmap getclip(Bitmap bitmap)
        {
            Bitmap output = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);

            Canvas canvas = new Canvas(output);
            Paint paint = new Paint();
            Rect rect = new Rect(0, 0, bitmap.Width, bitmap.Height);
            paint.Color = Color.ParseColor("#DFDFDF");
            paint.AntiAlias = true;
            canvas.DrawARGB(0, 0, 0, 0);
            canvas.DrawCircle(bitmap.Width / 2, bitmap.Height / 2, Java.Lang.Math.Min(bitmap.Width, bitmap.Height / 2), paint);
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(bitmap, rect, rect, paint);

            return output;
        }

        class TaskLoader : AsyncTask<string, string, Bitmap>
        {
            ImageView logoImage;
            private string url;
            private Dictionary<int, Bitmap> views;
            private int position;
            private CustomAdapterForRecentCustomerSearch adapter;
            public TaskLoader(ImageView logoImage, CustomAdapterForRecentCustomerSearch adapter, string url, Dictionary<int, Bitmap> views, int position)
            {
                this.logoImage = logoImage;
                this.adapter = adapter;
                this.url = url;
                this.views = views;
                this.position = position;
                // The position tag lets OnPostExecute tell whether the row was rebound before the
                // download finished; the image stays hidden until then.
                logoImage.Tag = new Java.Lang.Integer(position);
                logoImage.Visibility = ViewStates.Invisible;
            }
            protected override Bitmap RunInBackground(params string[] @params)
            {
                // A cache hit returns without downloading; otherwise the result, null included, is
                // stored under this position.
                if (views.ContainsKey(position))
                {
                    return views[position];
                }
                else
                {
                    Bitmap image = adapter.GetImageBitmapFromUrlWithCircle(url);
                    views.Add(position, image);
                    return image;
                }
            }
            protected override void OnPostExecute(Bitmap result)
            {
                // A null bitmap leaves the image hidden; a result for a row that has since been
                // rebound to another position is not shown.
                var tag = logoImage.Tag as Java.Lang.Integer;
                if (result != null && tag != null && tag.IntValue() == position)
                {
                    logoImage.SetImageBitmap(result);
                    logoImage.Visibility = ViewStates.Visible;
                }
            }
        }

        public class ViewHolderForRecentCustomer : Java.Lang.Object
        {
            public TextView UserNameTextImage { get; set; }
            public TextView CustomerLabel { get; set; }
            public TextView DateLabel { get; set; }
            public TextView EmailLabel { get; set; }
            public TextView RecentSearchLabel { get; set; }
            public RelativeLayout RecentSearchLayout { get; set; }
            public ImageView logoImage { get; set; }
        }
    }
}
