/*
 * Binds a staff filter list to rows of the shared filter popup layout, and reuses rows through a
 * view holder kept in each row's Tag. Each row shows the staff title in proper case and colors its
 * check icon from the item's IsSelected flag. A row is shaded grey when its position equals the
 * adapter's selected index. setSelectedIndex stores that index and asks the list to redraw, so the
 * shading moves at once; -1 means no row is shaded.
 */
using Android.Content;
using Android.Widget;
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using PrideRio.Droid;
using PrideRio.Core.Helpers;
using Android.App;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    public class CustomAdapterForStaffFilterList : BaseAdapter<FilterListItem>
    {
        public LayoutInflater inflater;
        public Activity context;
        private int selected_index;
        public List<FilterListItem> StaffList;
        public CustomAdapterForStaffFilterList(Activity context, List<FilterListItem> StaffList)
        {
            this.context = context;
            this.StaffList = StaffList;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            selected_index = -1;
        }
        public void setSelectedIndex(int ind)
        {
            selected_index = ind;
            NotifyDataSetChanged();
        }
        public override FilterListItem this[int index] => StaffList[index];

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count => StaffList.Count;

        public FilterListItem getItem(int position)
        {
            return StaffList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            ViewHolderForStaffFilter holder = null;
            if (v == null)
            {
                holder = new ViewHolderForStaffFilter();
                v = context.LayoutInflater.Inflate(Resource.Layout.CustomFilter_Popup, null, true);
                holder.StaffName = v.FindViewById(Resource.Id.sortDesrText) as TextView;
                // Typefaces are created only when a row is inflated; a recycled row keeps those
                // already set on its holder.
                holder.StaffName.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
                holder.CategoryRelativeLayout = v.FindViewById(Resource.Id.CategoryLayout) as RelativeLayout;
                holder.CheckBoxView = v.FindViewById(Resource.Id.rb_Select) as CheckBox;
                Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                holder.CheckedView = v.FindViewById<TextView>(Resource.Id.checked_TextView);
                holder.CheckedView.Typeface = font;
                v.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForStaffFilter)v.Tag;
            }
            var raw_result = this[position];
            holder.StaffName.Text = FormatHelper.ProperCase(raw_result.Title);
            holder.StaffName.TextSize = 14;

            // The check color depends only on the item, unlike the highlight below, which depends
            // only on the position.
            if (raw_result.IsSelected)
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            else
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#DFDFDF"));
            }
            holder.StaffName.Visibility = ViewStates.Visible;
            // Both the text and its container get a background in both branches, because a
            // recycled row may still carry the grey of the row it last showed.
            if (selected_index != -1 && position == selected_index)
            {
                holder.StaffName.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
                holder.CategoryRelativeLayout.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
            }
            else
            {
                holder.StaffName.SetBackgroundColor(Color.White);
                holder.CategoryRelativeLayout.SetBackgroundColor(Color.White);
            }

            return v;
        }

    }
    /// <summary>
    /// The Java.Lang.Object base lets the holder be stored in View.Tag.
    /// </summary>
    internal class ViewHolderForStaffFilter:
    Java.Lang.Object
    {
        public TextView StaffName;
        public TextView CheckedView;
        public CheckBox CheckBoxView;
        public RelativeLayout CategoryRelativeLayout;
    }
}
