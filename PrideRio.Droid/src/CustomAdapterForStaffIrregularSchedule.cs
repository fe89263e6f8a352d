/*
 * Shows an irregular work schedule as a flat list of section rows and item rows. The caller builds
 * the list by calling addSection and addItem in the order the rows should appear. Two parallel
 * lists record each entry and whether it is a section. GetView asks getItemViewType for that
 * marker and fills one shared row layout in one of two ways. The constructor leaves the adapter
 * empty until the add methods are called.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Android.Graphics;
using Plugin.Connectivity;

namespace PrideRio.Droid
{
    public class CustomAdapterForStaffIrregularSchedule : BaseAdapter<WorkSchedule>
    {
        #region Declarations
        public Activity context;
        StaffIrregularScheduleViewHolder holder;

        /// <summary>
        /// Row kinds returned by getItemViewType: 0 is a schedule entry and 1 is a date-range
        /// header.
        /// </summary>
        private const int TYPE_ITEM = 0;
        private const int TYPE_SEPARATOR = 1;

        private List<WorkSchedule> list = new List<WorkSchedule>();
        /// <summary>
        /// Parallel to list: index i holds 1 when list[i] came from addSection and 0 when it came
        /// from addItem. Both add methods append to both lists so the indexes stay aligned.
        /// </summary>
        private List<int> totalCount = new List<int>();
        #endregion

        #region Constructor
        public CustomAdapterForStaffIrregularSchedule(Activity context)
        {
            this.context = context;
        }

        #endregion

        #region Methods
        public override WorkSchedule this[int position]
        {
            get
            {
                return list[position];
            }
        }

        public override int Count
        {
            get
            {
                return list.Count;
            }
        }       

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Appends a header row. Calling addSection and then addItem three times gives markers 1,
        /// 0, 0, 0.
        /// </summary>
        public void addSection(WorkSchedule schedule)
        {
            list.Add(schedule);
            totalCount.Add(1);
        }

        public void addItem(WorkSchedule schedule)
        {
            list.Add(schedule);
            totalCount.Add(0);
        }
        /// <summary>
        /// This is not an override of the adapter's GetItemViewType, so Android sees one view type
        /// and may pass either kind of row as convertView. GetView therefore sets the visibility of
        /// DateText and DetailLayout in both cases.
        /// </summary>
        public int getItemViewType(int position)
        {
            if(totalCount[position] == 0)
            {
                return TYPE_ITEM;
            }

            return TYPE_SEPARATOR;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            int rowType = getItemViewType(position);
            WorkSchedule item = this[position];

            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.singlestaffirregularscheduleview, null, true);
                holder = new StaffIrregularScheduleViewHolder();
                holder.NameText = row.FindViewById(2131427833) as TextView;
                holder.DateText = row.FindViewById(Resource.Id.date) as TextView;
                holder.TimeLabel = row.FindViewById(2131427834) as TextView;
                holder.TimeLayout = row.FindViewById(Resource.Id.time_layout) as LinearLayout;
                holder.DetailLayout = row.FindViewById(Resource.Id.detail_layout) as RelativeLayout;
                row.Tag = holder;
            }
            else
            {
                holder = (StaffIrregularScheduleViewHolder)row.Tag;
            }

            switch(rowType)
            {
                // An entry row shows the schedule type's name and its start and end in the current
                // culture's short time pattern.
                case TYPE_ITEM:
                    holder.DateText.Visibility = ViewStates.Gone;
                    holder.NameText.Text = item.Type.ToString();
                    holder.TimeLabel.Text = item.StartDateTime.ToString("t") + "  -  " + item.EndDateTime.ToString("t");
                    holder.DetailLayout.Visibility = ViewStates.Visible;
                    break;
                case TYPE_SEPARATOR:
                    holder.DateText.Visibility = ViewStates.Visible;
                    // A header shows the start date and RecurringRule.Until as two-digit day,
                    // abbreviated month and two-digit year, followed by the frequency in
                    // parentheses. It reads RecurringRule, so section entries need one.
                    holder.DateText.Text = item.StartDateTime.ToString("dd MMM yy") + "  til  " + item.RecurringRule.Until.ToString("dd MMM yy") + " ("+ item.RecurringRule.Freq+ ")";
                    holder.DetailLayout.Visibility = ViewStates.Gone;
                    break;
            }
          

            return row;
        }
        #endregion
    }

    class StaffIrregularScheduleViewHolder : Java.Lang.Object
    {
        public TextView NameText;
        public TextView DateText;
        public TextView TimeLabel;
        public LinearLayout TimeLayout;
        public RelativeLayout DetailLayout;

    }
}
