/*
 * Supplies list rows for Service items. Each row shows the title in proper case, the appointment
 * count, and either a circular cover image loaded by Picasso or a first-letter text badge when
 * there is no cover. Row views are reused through a holder stored in each view's Tag, so the view
 * lookups and the arrow font are done only when a row is first created.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Square.Picasso;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    /// <summary>
    /// Count, the indexer and getItem all read StaffList.
    /// </summary>
    public class CustomAdapterForMonthViewServiceList : BaseAdapter<Service>
    {
        public LayoutInflater inflater;
        public Activity context;
        public List<Service> StaffList;
        public List<Service> FilterList;
        int resource;

        public CustomAdapterForMonthViewServiceList(Activity context, int resource, List<Service> StaffList) : base()
        {
            this.context = context;
            this.StaffList = StaffList;
            // Both fields refer to the same list object, because assigning a List copies the
            // reference, not the items.
            this.FilterList = StaffList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this.resource = resource;
        }
        public override Service this[int index]
        {
            get
            {
                return StaffList[index];
            }
        }

        public override long GetItemId(int position)
        {
            // The item id is simply the row position.
            return position;
        }

        public override int Count
        {
            get
            {
                return StaffList.Count;
            }
        }

        public Service getItem(int position)
        {
            return StaffList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            MonthServiceViewHolder holder = null;
            Service item = this[position];


            // A null convertView means no row is available for reuse: one is inflated and its
            // holder is built. Otherwise the cached holder is taken from the Tag.
            if (view == null)
            {
                // With a null root the attach flag has no effect, so the inflated row is returned
                // unattached and the list view adds it itself.
                view = context.LayoutInflater.Inflate(resource, null, true);

                holder = new MonthServiceViewHolder();
                holder.StaffNameText = view.FindViewById(Resource.Id.StaffNameTxt) as TextView;
                holder.CountText = view.FindViewById(Resource.Id.CountTxt) as TextView;
                holder.RightArrowIcon = view.FindViewById(Resource.Id.RightArrowIcon) as TextView;
                holder.UserNameTextImage = view.FindViewById(Resource.Id.UserNameTextImage) as TextView;
                holder.LogoImageView = view.FindViewById(Resource.Id.LogoImageView) as ImageView;

                holder.RightArrowIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

                view.Tag = holder;
            }
            else
            {
                holder = (MonthServiceViewHolder)view.Tag;
            }

            // Title and count are set on every call, so a reused row shows the current item's
            // values for these two fields.
            holder.StaffNameText.Text = FormatHelper.ProperCase(item.Title);
            holder.CountText.Text = item.AppointmentCount.ToString();

            if (!string.IsNullOrEmpty(item.Title))
            {
                try
                {
                    // Any exception from FirstLetterString is swallowed, and the badge keeps
                    // whatever text it already had.
                    holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(item.Title);
                }
                catch { }
            }

            // With a cover, the image is shown and the letter badge hidden. Without one, the badge
            // is shown and the image set Invisible, which still keeps its layout space.
            if (!string.IsNullOrEmpty(item.image.Cover))
            {
                try
                {
                    // Picasso loads the image in the background and fills the ImageView later,
                    // applying CircleTransform on the way.
                    Picasso.With(this.context).Load(this[position].image.Cover).Transform(new CircleTransform()).Into(holder.LogoImageView);
                }
                catch { }
                holder.LogoImageView.Visibility = ViewStates.Visible;
                holder.UserNameTextImage.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.UserNameTextImage.Visibility = ViewStates.Visible;
                holder.LogoImageView.Visibility = ViewStates.Invisible;
            }

            return view;

        }

    }

    /// <summary>
    /// Extends Java.Lang.Object so an instance can be stored in View.Tag.
    /// </summary>
    class MonthServiceViewHolder : Java.Lang.Object
    {
        public TextView StaffNameText;
        public TextView CountText;
        public TextView RightArrowIcon;
        public TextView UserNameTextImage;
        public ImageView LogoImageView;
    }
}
