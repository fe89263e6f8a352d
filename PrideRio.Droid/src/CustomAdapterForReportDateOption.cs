/*
 * Supplies the rows of a single-choice Android list of FilterListItem entries. Each row shows the
 * item's title in proper case next to an icon-font mark that takes a highlight color on the
 * selected row and a plain color on every other row. The hosting code passes in the activity and
 * the list, then calls setSelectedIndex to move the highlight, and GetView reads that index each
 * time it draws a row. Rows are recycled through a ViewHolderForReportServiceFilter kept in each
 * view's Tag.
 */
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
    public class CustomAdapterForReportDateOption : BaseAdapter<FilterListItem>
    {
        public LayoutInflater inflater;
        public Activity context;
        public List<FilterListItem> Items;
        /// <summary>
        /// Position of the highlighted row. It starts at -1, which matches no position, so no row
        /// is highlighted until setSelectedIndex is called.
        /// </summary>
        int selectedIndex;

        public CustomAdapterForReportDateOption(Activity context, List<FilterListItem> Items) {
            this.context = context;
            this.Items = Items;
            inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
            selectedIndex = -1;

        }
        /// <summary>
        /// Only stores the index. Rows already on screen keep their old color until the list
        /// redraws them, for example after NotifyDataSetChanged.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
        }
        public override FilterListItem this[int index]
        {
            get { return Items[index]; }
        }

        /// <summary>
        /// The id is the position itself, so it belongs to a slot rather than to an item and
        /// changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return Items.Count; }
        }
        public FilterListItem getItem(int position)
        {
            return Items[position];
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolderForReportServiceFilter holder = null;
            // A new row is inflated once, and its child views are looked up and given their fonts
            // at that point. A recycled row gets its holder back from Tag, which skips those
            // lookups and font loads.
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
            // Both branches set a color because a recycled row may still carry the highlight from
            // the position it showed before.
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
}
