/*
 * Lists available time slots as 12-hour times, showing either each slot's start or its end,
 * depending on the flag passed to the constructor. GetView colours a slot red when it is blocked
 * or already past at the moment it is drawn, and black otherwise. setSelectedIndex stores one
 * position to shade grey and redraws the rows.
 */
using System;
using System.Collections.Generic;
using Android.Util;
using Android.Widget;
using Android.App;
using Android.Views;
using Android.Content;
using PrideRio.Core;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForTimeList : BaseAdapter<AvailableTime>
    {
        public TextView AvailableTimeValue;
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// -1 means no slot is selected.
        /// </summary>
        int selectedIndex;
        public List<AvailableTime> AvailableTimeList;
        ViewHolderForTimeList holder;
        /// <summary>
        /// Chooses which time of each AvailableTime is both shown and compared with the current
        /// time: EndTime when true, StartTime when false.
        /// </summary>
        bool IsEndTime;
        /// <summary>
        /// A scratch field reused by every GetView call for the time being drawn.
        /// </summary>
        DateTime dateTime;
        Typeface roboto = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        public CustomAdapterForTimeList(Activity context, int resource, List<AvailableTime> AvailableTimeList,bool IsEndTime)
        {
            
            this.context = context;
            this.AvailableTimeList = AvailableTimeList;
            selectedIndex = -1;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this.IsEndTime = IsEndTime;
        }
        public override AvailableTime this[int index]
        {
            get { return AvailableTimeList[index]; }
        }
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
            NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return AvailableTimeList.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
            {
                holder = new ViewHolderForTimeList();
                view = context.LayoutInflater.Inflate(Resource.Layout.timelist_row, null, true);
                holder.AvailableTimeValue = view.FindViewById(Resource.Id.txtAvailableTimeValue) as TextView;
                holder.AvailableTimeValue.Typeface = roboto;
                view.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForTimeList)view.Tag;
            }
            var item = this[position];
            if (IsEndTime)
            {
                dateTime = item.EndTime;
            }
            else
            {
                dateTime = item.StartTime;
            }
            // "hh:mm tt" gives a 12-hour clock. For example, 14:05 shows as "02:05 PM" under an
            // English culture; the AM/PM text follows the current culture.
            holder.AvailableTimeValue.Text = dateTime.ToString("hh:mm tt");
            // Blocked wins over the time check. The "past" test uses DateTime.Now at bind time, so
            // a slot turns red only when its row is drawn again.
            if (item.IsBlocked)
            {
                holder.AvailableTimeValue.SetTextColor(Color.Red);
            }
            else
            {
                if(IsEndTime)
                {
                    if(item.EndTime < DateTime.Now)
                    {
                        holder.AvailableTimeValue.SetTextColor(Color.Red);
                    }
                    else
                    {
                        holder.AvailableTimeValue.SetTextColor(Color.Black);
                    }
                }
                else
                {
                    if (item.StartTime < DateTime.Now)
                    {
                        holder.AvailableTimeValue.SetTextColor(Color.Red);
                    }
                    else
                    {
                        holder.AvailableTimeValue.SetTextColor(Color.Black);
                    }
                }
                
            }
            // Grey marks the stored selection. The else branch clears any grey left on a recycled
            // row.
            if (selectedIndex != -1 && position == selectedIndex )
            {
                holder.AvailableTimeValue.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
            }
            else
            {
                holder.AvailableTimeValue.SetBackgroundColor(Color.White);
            }
            return view;
        }
    }
    public class ViewHolderForTimeList : Java.Lang.Object
    {
        public TextView AvailableTimeValue;
    }
}
