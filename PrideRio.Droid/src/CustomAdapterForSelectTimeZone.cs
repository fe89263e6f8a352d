/*
 * Lists time zones for selection, with a case-insensitive search on their descriptions. The
 * adapter keeps the full list and the filtered one. GetFilter replaces the shown list and redraws.
 * GetView inflates the constructor's layout and writes each proper-cased description into an
 * AutofitTextView held in a cached view holder.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Content;
using System.Linq;
using Android.Graphics;
using ME.Grantland.Widget;

namespace PrideRio.Droid
{
    public class CustomAdapterForSelectTimeZone : BaseAdapter<Timezone>
    {
        public AutofitTextView Timezone;
        public LayoutInflater inflater;
        public Activity context;
        List<Timezone> TimezoneList, FilterList;
        int resource;

        Typeface roboto = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        /// <summary>
        /// TimezoneList and FilterList begin as the same object. Only TimezoneList is replaced by
        /// searches.
        /// </summary>
        public CustomAdapterForSelectTimeZone(Activity context, int resource, List<Timezone> TimezoneList)
        {

            this.context = context;
            this.TimezoneList = TimezoneList;
            this.FilterList = TimezoneList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this.resource = resource;
        }
        /// <summary>
        /// The index is ignored; the call only triggers a redraw.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            NotifyDataSetChanged();
        }


        public override Timezone this[int index]
        {
            get { return TimezoneList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return TimezoneList.Count;
            }
        }
        public Timezone getItem(int position)
        {
            return TimezoneList[position];
        }
        /// <summary>
        /// Matches on Description, not a name. For example, "pacific" matches "(UTC-08:00) Pacific
        /// Time" after lowercasing. Empty text keeps all entries.
        /// </summary>
        public void GetFilter(string searchText)
        {
            TimezoneList = FilterList.Where(p => p.Description.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();

        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            Timezone timezone = this[position];
            TimezoneViewHolder holder = null;
            if (view == null) // no view to re-use, create new
            {
                // Inflated without a parent, like the country adapter. The row must contain
                // txtSelectTimezoneValue as an AutofitTextView, or the cast yields null.
                view = context.LayoutInflater.Inflate(resource, null);
                holder = new TimezoneViewHolder();
                holder.Timezone = view.FindViewById(Resource.Id.txtSelectTimezoneValue) as AutofitTextView;
                holder.Timezone.Typeface = roboto;
                view.Tag = holder;
            }
            else
            {
                holder = (TimezoneViewHolder)view.Tag;
            }
            holder.Timezone.Text = FormatHelper.ProperCase(timezone.Description);
            return view;
        }
    }
    public class TimezoneViewHolder : Java.Lang.Object
    {
        public AutofitTextView Timezone { get; set; }
    }
}
