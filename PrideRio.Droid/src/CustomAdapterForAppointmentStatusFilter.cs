/*
 * Binds a list of status filter items to rows inflated from the filter popup layout, and reuses
 * each row through a view holder stored in its Tag. GetView shows each item's title in proper
 * case. It colors the check icon blue or grey from two inputs: the adapter's selectedIndex and the
 * item's own IsSelected flag. Callers set the index through setSelectedIndex. The adapter keeps a
 * reference to the caller's list, so Count and the indexer read that list directly.
 */
using Android.Content;
using Android.OS;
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
    public class CustomAdapterForAppointmentStatusFilter : BaseAdapter<FilterListItem>
    {
        public LayoutInflater inflater;
        public Activity context;
        public int selectedIndex;
        public int lastSelectedIndex;
        private List<FilterListItem> StatusList;

        public CustomAdapterForAppointmentStatusFilter(Activity context, int resource, List<FilterListItem> StatusList)
        {
            this.context = context;
            this.StatusList = StatusList;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // -1 means no row is chosen, and GetView tests for it before comparing positions.
            selectedIndex = -1;
            lastSelectedIndex = -1;
        }

        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
        }

        public override FilterListItem this[int index] => StatusList[index];

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count => StatusList.Count;

        public FilterListItem getItem(int position)
        {
            return StatusList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = convertView;
            ViewHolderForStatusFilter holder = null;
            if (v == null)
            {
                v = context.LayoutInflater.Inflate(Resource.Layout.CustomFilter_Popup, null, true);
                holder = new ViewHolderForStatusFilter();
                // Fonts are loaded only when a new row is inflated; a recycled row keeps the
                // typefaces already set on its holder.
                Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                holder.CheckedView = v.FindViewById<TextView>(Resource.Id.checked_TextView);
                holder.CheckedView.Typeface = font;
                holder.StatusName = v.FindViewById(Resource.Id.sortDesrText) as TextView;
                holder.StatusName.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
                holder.CategoryRelativeLayout = v.FindViewById(Resource.Id.CategoryLayout) as RelativeLayout;
                holder.CheckBoxView = v.FindViewById(Resource.Id.rb_Select) as CheckBox;
                holder.StatusName.Visibility = ViewStates.Visible;
                v.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForStatusFilter)v.Tag;
            }
            var raw_result = this[position];
            holder.StatusName.Text = FormatHelper.ProperCase(raw_result.Title);
            holder.StatusName.TextSize = 14;
            // Blue needs both a matching selectedIndex and IsSelected true. With selectedIndex 2
            // and item 2 not selected, this branch sets blue and the check below turns it back to
            // grey.
            if (selectedIndex != -1 && position == selectedIndex)
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
            }
            else
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#DFDFDF"));
            }
            if (!raw_result.IsSelected)
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#DFDFDF"));
            }
            return v;
        }

    }
    /// <summary>
    /// Holds the row's child views so recycled rows skip FindViewById; it derives from
    /// Java.Lang.Object so it can be stored in View.Tag.
    /// </summary>
    public class ViewHolderForStatusFilter : Java.Lang.Object
    {
        public TextView StatusName;
        public TextView CheckedView;
        public CheckBox CheckBoxView;
        public RelativeLayout CategoryRelativeLayout;
    }
}
