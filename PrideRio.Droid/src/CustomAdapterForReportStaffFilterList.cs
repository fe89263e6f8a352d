/*
 * Supplies the rows of a single-choice Android list of FilterListItem entries for the staff
 * filter. Each row shows the item's title in proper case and an icon-font mark whose color shows
 * whether its position is the selected one. The caller passes an activity and the list, sets the
 * highlight through setSelectedIndex, and GetView reads that index on every draw. Rows are
 * recycled through ViewHolderForReportStaffFilter, which is kept in each view's Tag so that child
 * lookups and font loading happen only when a row is first inflated.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using System.Collections.Generic;
using PrideRio;
using Android.Graphics;
using Android.Text;
using PrideRio.Droid;
using Android.Content.Res;


namespace PrideRio.Droid
{
    public class CustomAdapterForReportStaffFilterList : BaseAdapter<FilterListItem>
    {
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// Kept by reference, so the caller's later changes to this list show up in Count and in
        /// the rows when the list view refreshes.
        /// </summary>
        public List<FilterListItem> StaffList;
        /// <summary>
        /// Starts at -1, which no position equals, so every row gets the plain color until
        /// setSelectedIndex is called.
        /// </summary>
        int selectedIndex;

        public CustomAdapterForReportStaffFilterList(Activity context, List<FilterListItem> StaffList) {
            this.context = context;
            this.StaffList = StaffList;
            inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
            selectedIndex = -1;

        }
        /// <summary>
        /// Only records the index. Rows already drawn keep their color until the list redraws them,
        /// for example after NotifyDataSetChanged.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
        }
        public override FilterListItem this[int index]
        {
            get { return StaffList[index]; }
        }

        /// <summary>
        /// The id equals the position, so it does not follow an item that moves to another
        /// position.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return StaffList.Count; }
        }
        public FilterListItem getItem(int position)
        {
            return StaffList[position];
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolderForReportStaffFilter holder = null;
            // A null convertView means a fresh row, so the layout is inflated and its views are
            // cached with their fonts. A recycled row has its holder cast back from Tag, which
            // requires that the row was built here.
            if (view == null)
            {
                holder = new ViewHolderForReportStaffFilter();
                view = context.LayoutInflater.Inflate(Resource.Layout.CategoryListItem, null, true);
                holder.StaffName = view.FindViewById(Resource.Id.TextViewForStaff) as TextView;
                holder.StaffName.Typeface = Android.Graphics.Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
                holder.CategoryRelativeLayout = view.FindViewById(Resource.Id.CategoryRelativeLayout) as RelativeLayout;
                holder.CheckBoxView = view.FindViewById(Resource.Id.CheckBoxViewForStaff) as CheckBox;
                Typeface objTypeface = Android.Graphics.Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                holder.CheckedView = view.FindViewById<TextView>(Resource.Id.StaffCheckBox);
                holder.CheckedView.Typeface = objTypeface;
                view.Tag = holder;
            }
            else {
                holder = (ViewHolderForReportStaffFilter)view.Tag;
            }

            FilterListItem item = this[position];
            holder.StaffName.Text = FormatHelper.ProperCase(item.Title);
            holder.StaffName.TextSize = 14;
            holder.StaffName.Visibility = ViewStates.Visible;
            // The color is reset on every call because a recycled row could otherwise keep the
            // highlight of the position it last showed.
            if (position == selectedIndex)
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
            }
            else
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
            }
            return view;
           

        }
    }
    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag stores only Java objects. It caches one row's
    /// child views for reuse when that row is recycled.
    /// </summary>
    class ViewHolderForReportStaffFilter : Java.Lang.Object
    {
        public TextView StaffName;
        public TextView CheckedView;
        public CheckBox CheckBoxView;
        public RelativeLayout CategoryRelativeLayout;
        
    }
}
