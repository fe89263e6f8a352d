/*
 * Draws each FilterListItem of the arrival status popup as a proper-cased title beside a tick
 * icon. Rows are recycled through a ViewHolderForStatusFilter kept in the view's Tag, and the tick
 * colour is worked out again on every draw from selectedIndex and the item's IsSelected flag.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    /// <summary>
    /// Arrival status filter rows, one status at a time: like the appointment status filter, the
    /// tick shows blue only on the selected row while it is marked IsSelected.
    /// </summary>
    public class CustomAdapterForArrivalStatusFilter : BaseAdapter<FilterListItem>
    {
        public Activity context;
        /// <summary>
        /// -1 until set, so no row matches and every tick is grey.
        /// </summary>
        public int selectedIndex;
        private List<FilterListItem> ArrivalStatusList;

        public CustomAdapterForArrivalStatusFilter(Activity context, List<FilterListItem> ArrivalStatusList)
        {
            this.context = context;
            this.ArrivalStatusList = ArrivalStatusList;
            selectedIndex = -1;
        }

        /// <summary>
        /// Only stores the index; ticks change on the next redraw of the list.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
        }

        public override FilterListItem this[int index] => ArrivalStatusList[index];

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count => ArrivalStatusList.Count;

        public FilterListItem getItem(int position)
        {
            return ArrivalStatusList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            ViewHolderForStatusFilter holder = null;
            if (v == null)
            {
                // The holder and the two typefaces from assets are set up only for newly inflated
                // rows.
                v = context.LayoutInflater.Inflate(Resource.Layout.CustomFilter_Popup, null, true);
                holder = new ViewHolderForStatusFilter();
                holder.CheckedView = v.FindViewById<TextView>(Resource.Id.checked_TextView);
                holder.CheckedView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                holder.StatusName = v.FindViewById(Resource.Id.sortDesrText) as TextView;
                holder.StatusName.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
                holder.StatusName.Visibility = ViewStates.Visible;
                v.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForStatusFilter)v.Tag;
            }
            var item = this[position];
            holder.StatusName.Text = FormatHelper.ProperCase(item.Title);
            // Text and size are set on every draw, so a recycled row shows its new item.
            holder.StatusName.TextSize = 14;
            // Both checks must hold, e.g. selectedIndex 2 with item 2 not marked IsSelected still
            // draws a grey tick.
            if (position == selectedIndex && item.IsSelected)
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            else
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#DFDFDF"));
            }
            return v;
        }
    }
}
