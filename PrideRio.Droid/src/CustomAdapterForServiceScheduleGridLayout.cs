/*
 * Fills a grid of work-schedule time slots, each cell a single label showing the slot's start and
 * end times and styled by the item's IsSelected flag. Clicks on a label go to an ItemClick built
 * with the item, this adapter and the whole list. Every bind also recomputes, from the whole
 * ScheduleList, whether the Select All and Delete buttons supplied by the caller are visible and
 * what Select All reads, so those buttons follow selection changes whenever the grid redraws.
 */
using System;
using PrideRio.Core.Data.Models;
using Android.Widget;
using System.Collections.Generic;
using Android.Views;
using System.Linq;
using Android.Graphics.Drawables;
using PrideRio.Core.ViewModel;
using PrideRio.Core;


namespace PrideRio.Droid
{
    public class CustomAdapterForServiceScheduleGridLayout : BaseAdapter<WorkSchedule>
    {
        public LayoutInflater inflater;
        public ServiceScheduleActivity context;
        public List<WorkSchedule> ScheduleList;
        public TextView textview;
        public TextView DateLabelIcon;
        public GridView gridView;
        private Button SelectAllButton;
        private Button DeleteButton;
        /// <summary>
        /// One holder field is shared across GetView calls and overwritten with the holder of
        /// whichever cell is being bound.
        /// </summary>
        private ScheduleViewHolder holder;

        public CustomAdapterForServiceScheduleGridLayout(ServiceScheduleActivity context, List<WorkSchedule> ScheduleList, Button SelectAllButton, Button DeleteButton)
        {

            this.context = context;
            this.ScheduleList = ScheduleList;
            this.inflater = context.GetSystemService(Android.Content.Context.LayoutInflaterService) as LayoutInflater;
            this.SelectAllButton = SelectAllButton;
            this.DeleteButton = DeleteButton;

        }

        public override WorkSchedule this[int index]
        {
            get { return ScheduleList[index]; }
        }

        public WorkSchedule getItem(int position)
        {
            return ScheduleList[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return ScheduleList.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            WorkSchedule item = this[position];
            // A new cell is inflated and its label cached on the Tag only when no view is offered
            // for reuse.
            if (convertView == null)
            {
                convertView = context.LayoutInflater.Inflate(Resource.Layout.list_item_servicetime, null, true);
                holder = new ScheduleViewHolder();
                holder.Label = convertView.FindViewById(Resource.Id.grid_layout_time_select_text) as TextView;
                convertView.Tag = holder;
            }
            else
            {
                holder = (ScheduleViewHolder)convertView.Tag;
            }

            // Both times are lower-cased, so a slot from 9:00 to 9:30 in the morning reads
            // "09:00am - 09:30am".
            holder.Label.Text = item.StartDateTime.ToString("hh:mmtt").ToLower() + " - " + item.EndDateTime.ToString("hh:mmtt").ToLower();

            // A new listener is set on each bind so a recycled cell's label refers to the item it
            // now shows.
            holder.Label.SetOnClickListener(new ItemClick(item, this, ScheduleList));

            // Selected slots get white text on the plus_login background, and unselected ones grey
            // text on the rounded border.
            if (item.IsSelected)
            {
                holder.Label.SetTextColor(Android.Graphics.Color.White);
                holder.Label.SetBackgroundResource(Resource.Drawable.plus_login);
            }
            else
            {
                holder.Label.SetTextColor(Android.Graphics.Color.ParseColor("#AAAAAA"));
                holder.Label.SetBackgroundResource(Resource.Drawable.rounded_border_service_schedule_list);
            }

            // For example, with three slots and one selected, both buttons show and read "Select
            // All"; with all three selected the text is "Unselect" in the highlight colour; with
            // none selected, or an empty list, both buttons are hidden.
            if (ScheduleList.Count > 0 && ScheduleList.Any(code => code.IsSelected == true))
            {
                SelectAllButton.Visibility = ViewStates.Visible;
                DeleteButton.Visibility = ViewStates.Visible;
                var all_selected = ScheduleList.All(x => x.IsSelected == true);
                if (all_selected)
                {
                    SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect"; /* All selected */
                }
                else
                {
                    SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All"; /* Any selected */
                }
            }
            else
            {
                SelectAllButton.Visibility = ViewStates.Gone;
                DeleteButton.Visibility = ViewStates.Gone; /* None selected */
            }

            return convertView;
        }
    }
}
