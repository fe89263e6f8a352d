/*
 * Supplies the rows of a single-choice Android list of FilterListItem entries for the service
 * filter. Each row shows the item's title in proper case and an icon-font mark whose color marks
 * the one selected position. The caller builds the adapter with an activity and the list, moves
 * the highlight with setSelectedIndex, and GetView applies it as each row is drawn.
 * ViewHolderForReportServiceFilter caches a row's child views in the view's Tag, and the date
 * option adapter reuses this holder type as well.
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
    public class CustomAdapterForReportServiceFilterList : BaseAdapter<FilterListItem>
    {
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// Kept by reference, so Count and the rows follow any later change the caller makes to
        /// this list, once the list view refreshes.
        /// </summary>
        public List<FilterListItem> StaffList;
        /// <summary>
        /// Starts at -1 so that no position, counted from 0, is highlighted until setSelectedIndex
        /// is called.
        /// </summary>
        int selectedIndex;

        public CustomAdapterForReportServiceFilterList(Activity context, List<FilterListItem> StaffList) {
            this.context = context;
            this.StaffList = StaffList;
            inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
            selectedIndex = -1;

        }
        /// <summary>
        /// Does not redraw anything. The new highlight appears only when GetView runs again for the
        /// affected rows.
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
        /// Returns the position as the id, so ids follow the row slots and are not tied to
        /// particular items.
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
            ViewHolderForReportServiceFilter holder = null;
            // When convertView is null, the row layout is inflated and its views are found and
            // given fonts once. Otherwise the holder stored in Tag is cast back, so a recycled
            // view must come from a row this adapter built.
            if (view == null)
            {
                holder = new ViewHolderForReportServiceFilter();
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
                holder = (ViewHolderForReportServiceFilter)view.Tag;
            }

            FilterListItem item = this[position];
            holder.StaffName.Text = FormatHelper.ProperCase(item.Title);
            holder.StaffName.TextSize = 14;
            holder.StaffName.Visibility = ViewStates.Visible;
            // Each call sets the color in both branches so that a recycled row does not keep the
            // highlight of an earlier position.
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
    /// Derives from Java.Lang.Object because View.Tag only stores Java objects. It holds one row's
    /// child views so GetView can refill a recycled row without searching the view tree again.
    /// </summary>
    class ViewHolderForReportServiceFilter : Java.Lang.Object
    {
        public TextView StaffName;
        public TextView CheckedView;
        public CheckBox CheckBoxView;
        public RelativeLayout CategoryRelativeLayout;
        
    }
}
