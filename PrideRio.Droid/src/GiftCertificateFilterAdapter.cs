/*
 * Lists filter options for gift certificates as check-style rows, built from the
 * appointment-status row layout. Each row shows the option's text and an icon-font check view. The
 * color of that check view marks the row whose position equals selectedIndex, and -1 means none is
 * selected. setSelectedIndex only stores the index, so the mark moves when the rows are bound
 * again.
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
using PrideRio.Core.Model;
using PrideRio.Core;

namespace PrideRio.Droid
{
    public class CustomAdapterForGiftCertificateFilterList : BaseAdapter<BasicFilterOption>
    {

        //values to be passed via this adapter
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// -1 means no row is marked; otherwise GetView colors the check view of the row at this
        /// position.
        /// </summary>
        public int selectedIndex;
        public int lastSelectedIndex;
        List<BasicFilterOption> StatusList;

        public CustomAdapterForGiftCertificateFilterList(Activity context, List<BasicFilterOption> StatusList)
        {
            this.context = context;
            this.StatusList = StatusList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            selectedIndex = -1;
            lastSelectedIndex = -1;
        }
        /// <summary>
        /// Stores the index without redrawing; the change appears on the next bind of the rows.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
        }
        public override BasicFilterOption this[int index]
        {
            get { return StatusList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return StatusList.Count; }
        }

        public BasicFilterOption getItem(int position)
        {
            return StatusList[position];
        }

        /// <summary>
        /// Inflates a row only when no recycled view is given and caches its subviews in Tag; a
        /// recycled row reuses the cached holder.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolderForGiftCertificateListFilter holder = null;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.AppointmentStatusListRow, null);
                holder = new ViewHolderForGiftCertificateListFilter();
                // The typefaces are loaded once per newly inflated row, not on each rebind of a
                // recycled row.
                Typeface tf = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                holder.CheckedView = view.FindViewById<TextView>(Resource.Id.CheckedView);
                holder.CheckedView.Typeface = tf;
                holder.StatusName = view.FindViewById(Resource.Id.CategoryText) as TextView;
                holder.StatusName.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
                holder.CategoryRelativeLayout = view.FindViewById(Resource.Id.CategoryRelativeLayout) as RelativeLayout;
                holder.CheckBoxView = view.FindViewById(Resource.Id.categoryCheckBox) as CheckBox;
                // Set once at inflation; since nothing here changes it, recycled rows keep it
                // visible.
                holder.StatusName.Visibility = ViewStates.Visible;
                view.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForGiftCertificateListFilter)view.Tag;
            }
            var item = this[position];
            holder.StatusName.Text = item.Option.ProperCase();
            holder.StatusName.TextSize = 12;
            // Only the check view's color differs between states, and both branches set it, so a
            // recycled row never keeps an old mark.
            if (selectedIndex != -1 && position == selectedIndex)
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            else
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#DFDFDF"));
            }
            return view;
        }

    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag.
    /// </summary>
    public class ViewHolderForGiftCertificateListFilter : Java.Lang.Object
    {
        public TextView StatusName;
        public TextView CheckedView;
        public CheckBox CheckBoxView;
        public RelativeLayout CategoryRelativeLayout;

    }

}
