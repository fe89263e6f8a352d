/*
 * Shows a list of SearchResultModel entries as rows, each with the entry's start time as lowercase
 * 12-hour text. GetView inflates the given layout only when there is no row to recycle. It caches
 * the row's text_time TextView in a QuickViewHolder kept in the view's Tag, then sets color, text,
 * size and padding on every call. Count and the indexer read straight from the TimeList passed in,
 * so later changes to that list show on the next redraw.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForQuickViewAvailableTimeList : BaseAdapter<SearchResultModel>
    {
        public LayoutInflater inflater;
        public Activity context;
        public List<SearchResultModel> TimeList;
        private int resource;

        /// <summary>
        /// Loaded once per adapter from the app's assets and applied to each newly inflated row.
        /// </summary>
        Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        public CustomAdapterForQuickViewAvailableTimeList(Activity context, int resource, List<SearchResultModel> TimeList)
        {
            this.context = context;
            this.TimeList = TimeList;
            this.inflater = (LayoutInflater)context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            this.resource = resource;
        }

        public override SearchResultModel this[int index]
        {
            get
            {
                return TimeList[index];
            }
        }

        /// <summary>
        /// The id is just the position, so it does not follow an item when the list changes order.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return TimeList.Count; }
        }
        public SearchResultModel getItem(int position)
        {
            return TimeList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            QuickViewHolder holder = null;
            SearchResultModel item = this[position];

            // A null convertView means there is no recycled row, so a new one is inflated and its
            // holder attached; recycled rows reuse the cached holder.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(resource, null);
                holder = new QuickViewHolder
                {
                    Name = view.FindViewById(Resource.Id.text_time) as TextView,
                };
                holder.Name.Typeface = roboto;
                view.Tag = holder;
            }
            else
            {
                holder = (QuickViewHolder)view.Tag;
            }

            // Blue only when both flags are true; every other combination, including available but
            // not blocked, shows red.
            if (item.IsAvailable && item.IsAvailableButBlock)
            {
                holder.Name.SetTextColor(Color.ParseColor("#259ac9"));
            }
            else 
            {
                holder.Name.SetTextColor(Color.Red);
            }

            // For example, 14:05 formats as "02:05 PM" and becomes "02:05 pm"; the AM/PM text
            // depends on the current culture.
            holder.Name.Text = item.StartTime.ToString("hh:mm tt").ToLower();
            holder.Name.TextSize = 13;
            holder.Name.SetPadding(0, 25, 0, 20);
            return view;
        }
    }

    internal class QuickViewHolder : Java.Lang.Object
    {
        public TextView Name { get; set; }
    }
}
