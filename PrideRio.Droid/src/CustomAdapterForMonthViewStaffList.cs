/*
 * Shows staff members in a list, each with a proper-cased name, an appointment count, and either a
 * profile picture or a text initial. GetView inflates the given layout only when no recycled view
 * is passed in. It keeps the looked-up views in a MonthViewHolder on the row's Tag, then binds the
 * staff item at the requested position. Profile pictures are loaded by Picasso through a
 * CircleTransform into the row's image view.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    public class CustomAdapterForMonthViewStaffList : BaseAdapter<Staff>
    {
        public LayoutInflater inflater;
        public Activity context;
        public List<Staff> StaffList;
        /// <summary>
        /// Starts as the same list object as StaffList; Count, the indexer and getItem all read
        /// StaffList.
        /// </summary>
        public List<Staff> FilterList;
        private int resource;


        public CustomAdapterForMonthViewStaffList(Activity context, int resource ,List<Staff> StaffList)
        {
            this.context = context;
            this.StaffList = StaffList;
            FilterList = StaffList;
            inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            this.resource = resource;
        }

        public override Staff this[int index]
        {
            get { return StaffList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return StaffList.Count; }
        }

        public Staff getItem(int position)
        {
            return StaffList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            MonthViewHolder holder = null;

            Staff item = this[position];

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(resource, null, true);

                holder = new MonthViewHolder();
                holder.StaffNameText = view.FindViewById(Resource.Id.staffNameLabel) as TextView;
                holder.CountText = view.FindViewById(Resource.Id.countTextView) as TextView;
                holder.RightArrowIcon = view.FindViewById(Resource.Id.rightArrowIconLabel) as TextView;
                holder.UserNameTextImage = view.FindViewById(Resource.Id.userNameTextImage) as TextView;
                holder.LogoImageView = view.FindViewById(Resource.Id.logoImageView) as ImageView;
                // The icon font is loaded again for every newly inflated row; recycled rows keep
                // the typeface they already have.
                holder.RightArrowIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                view.Tag = holder;
            }
            else
            {
                holder = (MonthViewHolder)view.Tag;
            }

            holder.StaffNameText.Text = FormatHelper.ProperCase(item.Name);
            holder.CountText.Text = item.AppointmentCount.ToString();
            // The initial is set only for a non-empty name. If FirstLetterString throws, the
            // exception is swallowed and the initial keeps its previous text, which on a recycled
            // row is another staff member's.
            if (!string.IsNullOrEmpty(item.Name))
            {
                try
                {
                    holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(item.Name);
                }
                catch 
                {
                }
               
            }
            // With a picture URL, the image is shown and the initial is removed from the layout.
            // Without one, the initial is shown and the image is made Invisible, so it still takes
            // up its space. Exceptions thrown while starting the load are swallowed, and the image
            // view is shown either way.
            if (!string.IsNullOrEmpty(item.ProfilePicture))
            {
                try
                {
                    Square.Picasso.Picasso.With(context).Load(this[position].ProfilePicture).Transform(new CircleTransform()).Into(holder.LogoImageView);
                }
                catch
                { 
                }
                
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
    /// Derives from Java.Lang.Object so that an instance can be stored in View.Tag.
    /// </summary>
    class MonthViewHolder : Java.Lang.Object
    {
        public TextView StaffNameText;
        public TextView CountText;
        public TextView RightArrowIcon;
        public TextView UserNameTextImage;
        public ImageView LogoImageView;
    } 
}
