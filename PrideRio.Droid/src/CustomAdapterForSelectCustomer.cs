/*
 * Lists customers as rows with a name, cell number, user name, and either a round profile picture
 * or an initials badge. GetView binds each row through a cached holder. Picasso loads and rounds
 * the picture asynchronously when a URL exists; otherwise the initials text is shown in the
 * picture's place. The class also has a synchronous download-and-clip helper and a static getclip.
 * getclip masks any bitmap to a circle with PorterDuff SrcIn.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Square.Picasso;

namespace PrideRio.Droid
{
    public class CustomAdapterForSelectCustomer : BaseAdapter<Customer>
    {
        public LayoutInflater inflater;
        public Activity context;
        List<Customer> CustomerList;
        /// <summary>
        /// Both fonts are loaded once per adapter. The FontAwesome face is for the phone and email
        /// icon text views.
        /// </summary>
        Typeface roboto_font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
        Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        public Dictionary<int, Bitmap> views = new Dictionary<int, Bitmap>();

        public CustomAdapterForSelectCustomer(Activity context, int resource, List<Customer> CustomerList)
        {
            this.context = context;
            this.CustomerList = CustomerList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

        }

        public override Customer this[int index]
        {
            get { return CustomerList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return CustomerList.Count;
            }
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = this[position];
            SelectCustomerViewHolder holder = null;
            var view = convertView;
            if (view == null) // no view to re-use, create new
            {
                // The layout is fixed; the constructor's resource argument is not stored.
                view = context.LayoutInflater.Inflate(Resource.Layout.selectclient_row, null, true);
                holder = new SelectCustomerViewHolder();
                holder.CustomerName = view.FindViewById(Resource.Id.customerName) as TextView;
                holder.EmailTextImage = view.FindViewById(Resource.Id.emailTextImage) as TextView;
                holder.UserNameTextImage = view.FindViewById(Resource.Id.updated_text_nav_user) as TextView;
                holder.UserPhoneNumberImage = view.FindViewById(Resource.Id.phoneTextImage) as TextView;
                holder.UserNumber = view.FindViewById(Resource.Id.txtSelectClientLastUpdated) as TextView;
                holder.UserEmail = view.FindViewById(Resource.Id.txtSelectClientNumber) as TextView;
                holder.logoImage = view.FindViewById(Resource.Id.updated_image_nav_user) as ImageView;
                holder.UserNumber.Typeface = roboto_font;
                holder.UserEmail.Typeface = roboto_font;
                view.Tag = holder;
            }
            else
            {
                holder = (SelectCustomerViewHolder)view.Tag;
            }

            // The field names do not match the view ids. UserNumber shows the cell number from the
            // id "LastUpdated", and UserEmail shows UserName.
            holder.UserNumber.Text = item.ContactNumber.Cell;
            holder.CustomerName.Text = FormatHelper.ProperCase(item.FullName);
            holder.UserEmail.Text = item.UserName;

            try
            {
                // Visibility is set in both branches, because recycled rows keep whichever of
                // picture or initials the previous customer used. Invisible keeps the empty
                // image's space in the layout.
                if (!String.IsNullOrEmpty(this[position].ProfilePicture))
                {
                    // Picasso loads in the background and fills the ImageView later; the circle
                    // shape comes from CircleTransform.
                    Picasso.With(context).Load(this[position].ProfilePicture).Transform(new CircleTransform()).Into(holder.logoImage);
                    holder.logoImage.Visibility = ViewStates.Visible;
                    holder.UserNameTextImage.Visibility = ViewStates.Gone;
                }
                else
                {
                    holder.UserNameTextImage.Visibility = ViewStates.Visible;
                    holder.logoImage.Visibility = ViewStates.Invisible;
                }
            }
            catch
            {

            }
            holder.UserNameTextImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
            holder.UserPhoneNumberImage.Typeface = font;
            holder.EmailTextImage.Typeface = font;

            try
            {
                // Any exception from building the initials is swallowed, and the row keeps
                // whatever text the view already had.
                holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(item.FullName);
            }
            catch
            {

            }
            return view;
        }
        /// <summary>
        /// Downloads on the calling thread, since WebClient.DownloadData blocks. It scales the
        /// image to 130×130 and clips it round. Visibility changes are made directly on the passed
        /// views. An empty URL returns null and shows the initials view instead.
        /// </summary>
        private Bitmap GetImageBitmapFromUrlWithCircle(string url, ImageView logoImage, TextView UserNameTextImage)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new System.Net.WebClient())
            {
                if (!String.IsNullOrEmpty(url))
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
                        // Runs even when the download returned no bytes, so the image view can be
                        // shown with a null result.
                        logoImage.Visibility = ViewStates.Visible;
                        UserNameTextImage.Visibility = ViewStates.Gone;
                    }
                    catch
                    {

                    }
                }
                else
                {
                    logoImage.Visibility = ViewStates.Gone;
                    UserNameTextImage.Visibility = ViewStates.Visible;

                }
            }
            return imageBitmap;
        }
        /// <summary>
        /// Draws a filled circle on a transparent bitmap of the same size. It then draws the source
        /// with SrcIn, so only pixels inside the circle survive. For a 130×130 bitmap: centre
        /// (65,65), radius Min(130, 65) = 65, giving the inscribed circle.
        /// </summary>
        public static Bitmap getclip(Bitmap bitmap)
        {
            Bitmap output = Bitmap.CreateBitmap(bitmap.Width,
                                    bitmap.Height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(output);
            Paint paint = new Paint();
            Rect rect = new Rect(0, 0, bitmap.Width,
                                       bitmap.Height);
            paint.Color = Android.Graphics.Color.ParseColor("#DFDFDF");
            paint.AntiAlias = true;
            // Clears the new bitmap to fully transparent, so everything outside the circle stays
            // see-through.
            canvas.DrawARGB(0, 0, 0, 0);
            canvas.DrawCircle(bitmap.Width / 2,
              bitmap.Height / 2, Java.Lang.Math.Min(bitmap.Width,
             (bitmap.Height / 2)), paint);
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(bitmap, rect, rect, paint);
            return output;
        }

    }
    public class SelectCustomerViewHolder : Java.Lang.Object
    {
        public TextView CustomerName;
        public TextView EmailTextImage;
        public TextView UserNameTextImage;
        public TextView UserPhoneNumberImage;
        public TextView UserNumber, UserEmail;
        public ImageView logoImage;
    }
}
