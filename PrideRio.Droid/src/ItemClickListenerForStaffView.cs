/*
 * Handles taps on a schedule entry shown as a TextView, toggling whether that WorkScheduleGroup is
 * selected. A tap flips IsSelected and restyles the tapped view. For groups whose first work
 * schedule has Type "REGULAR", it also adds the group to, or removes it from, the
 * SelectedWorkScheduleGroupList reached through adapter.context, without creating duplicates. It
 * then shrinks the view briefly; the animation's end action restores the scale and calls
 * NotifyDataSetChanged on the parent schedule adapter, so rows are rebound only after the
 * animation finishes. The listener works on the same group object the adapters display, so the
 * IsSelected change is what those rows read when they rebind.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using System.Collections.Generic;
using System.Linq;

namespace PrideRio.Droid
{
    /// <summary>
    /// One instance is bound to one WorkScheduleGroup; the adapter and the parent adapter are kept
    /// so the shared selection list can be updated and the list redrawn.
    /// </summary>
    class ItemClickListenerForStaffView : Java.Lang.Object, View.IOnClickListener
    {
        PrideRio.Core.WorkScheduleGroup schedule;
        CustomAdapterForBusinessHourForStaffView adapter;
        /// <summary>
        /// Kept from the constructor.
        /// </summary>
        List<WorkScheduleGroup> ScheduleList;
        BusinessHourActivity.CustomScheduleGroupAdapter parentAdapter;
        public ItemClickListenerForStaffView(PrideRio.Core.WorkScheduleGroup schedule, CustomAdapterForBusinessHourForStaffView adapter, List<WorkScheduleGroup> ScheduleList, BusinessHourActivity.CustomScheduleGroupAdapter parentAdapter)
        {
            this.schedule = schedule;
            this.adapter = adapter;
            this.ScheduleList = ScheduleList;
            this.parentAdapter = parentAdapter;
        }

        /// <summary>
        /// The view must be a TextView, or the cast throws InvalidCastException.
        /// </summary>
        public void OnClick(View v)
        {
            TextView dayText = (TextView)v;
            // Selected becomes unselected with the muted text color and the default button
            // background; unselected becomes selected with white text and the highlight
            // background.
            if (schedule.IsSelected)
            {
                dayText.SetTextColor(Color.ParseColor("#AAAAAA"));
                dayText.SetBackgroundResource(Resource.Drawable.ScheduleTimingButton);
                schedule.IsSelected = false;
                // Reads the first work schedule, so WorkScheduleList must hold at least one entry,
                // or indexing throws ArgumentOutOfRangeException. The string comparison is
                // case-sensitive.
                if (schedule.WorkScheduleList[0].Type == "REGULAR")
                {
                    // Only REGULAR groups are tracked in the shared selection list; other types
                    // change IsSelected alone.
                    if (adapter.context.SelectedWorkScheduleGroupList.Contains(schedule))
                    {
                        adapter.context.SelectedWorkScheduleGroupList.Remove(schedule);
                    }
                }
            }
            else
            {
                dayText.SetTextColor(Color.White);
                dayText.SetBackgroundResource(Resource.Drawable.AddTimingButtonBG);
                schedule.IsSelected = true;
                if (schedule.WorkScheduleList[0].Type == "REGULAR")
                {
                    // The Contains check keeps the group from being added twice when it is
                    // selected repeatedly.
                    if (!adapter.context.SelectedWorkScheduleGroupList.Contains(schedule))
                    {
                        adapter.context.SelectedWorkScheduleGroupList.Add(schedule);
                    }
                }
            }

            // Shrinks the view to 85% over 100 ms; the end action runs after that and restores
            // full size.
            dayText.Animate().ScaleX(0.85f).ScaleY(0.85f).SetDuration(100).WithEndAction(new EndAnimationRunnable(dayText, parentAdapter));
        }

        private void SelectRegularScheduleList(Button SelectAllButton)
        {
           
            if (schedule.WorkScheduleList[0].RecurringRule.Byday.Contains("MONDAY"))
            {
                var SelectMondayWorkMondayScheduleList = adapter.context.MondayWorkScheduleGroupList.Where(x => x.WorkScheduleList[0].StaffId == schedule.WorkScheduleList[0].StaffId).All(x => x.IsSelected);
                if (SelectMondayWorkMondayScheduleList)
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect";
                }
                else
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All";
                }
            }
            
            if (schedule.WorkScheduleList[0].RecurringRule.Byday.Contains("TUESDAY"))
            {
                var SelectAlltuesdayWorkScheduleList = adapter.context.TuesdayWorkScheduleGroupList.Where(x => x.WorkScheduleList[0].StaffId == schedule.WorkScheduleList[0].StaffId).All(x => x.IsSelected);

                if (SelectAlltuesdayWorkScheduleList)
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect";
                }
                else
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All";
                }
            }
          
            if (schedule.WorkScheduleList[0].RecurringRule.Byday.Contains("WEDNESDAY"))
            {
                var SelectAllWednesdayWorkScheduleList = adapter.context.WednesdayWorkScheduleGroupList.Where(x => x.WorkScheduleList[0].StaffId == schedule.WorkScheduleList[0].StaffId).All(x => x.IsSelected);
                if (SelectAllWednesdayWorkScheduleList)
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect";
                }
                else
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All";
                }
            }
           
            if (schedule.WorkScheduleList[0].RecurringRule.Byday.Contains("THURSDAY"))
            {
                var SelectThursdayWorkScheduleList = adapter.context.ThursdayWorkScheduleGroupList.Where(x => x.WorkScheduleList[0].StaffId == schedule.WorkScheduleList[0].StaffId).All(x => x.IsSelected);
                if (SelectThursdayWorkScheduleList)
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect";
                }
                else
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All";
                }
            }
           
            if (schedule.WorkScheduleList[0].RecurringRule.Byday.Contains("FRIDAY"))
            {
                var SelectAllFridayWorkScheduleList = adapter.context.FridayWorkScheduleGroupList.Where(x => x.WorkScheduleList[0].StaffId == schedule.WorkScheduleList[0].StaffId).All(x => x.IsSelected);
                if (SelectAllFridayWorkScheduleList)
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect";
                }
                else
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All";
                }
            }
            
            if (schedule.WorkScheduleList[0].RecurringRule.Byday.Contains("SATURDAY"))
            {
                var SelectAllSaturdayWorkScheduleList = adapter.context.SaturdayWorkScheduleGroupList.Where(x => x.WorkScheduleList[0].StaffId == schedule.WorkScheduleList[0].StaffId).All(x => x.IsSelected);

                if (SelectAllSaturdayWorkScheduleList)
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect";
                }
                else
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All";
                }
            }
            
            if (schedule.WorkScheduleList[0].RecurringRule.Byday.Contains("SUNDAY"))
            {
                var SelectAllSundayWorkScheduleList = adapter.context.SundayWorkScheduleGroupList.Where(x => x.WorkScheduleList[0].StaffId == schedule.WorkScheduleList[0].StaffId).All(x => x.IsSelected);

                if (SelectAllSundayWorkScheduleList)
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    SelectAllButton.Text = "Unselect";
                }
                else
                {
                    SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    SelectAllButton.Text = "Select All";
                }
            }
        }

        /// <summary>
        /// Runs as the animation's end action, so the parent list is refreshed only after the
        /// shrink completes.
        /// </summary>
        class EndAnimationRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            TextView View;
            BusinessHourActivity.CustomScheduleGroupAdapter parentAdapter;

            public EndAnimationRunnable(TextView View, BusinessHourActivity.CustomScheduleGroupAdapter parentAdapter)
            {
                this.View = View;
                this.parentAdapter = parentAdapter;
            }

            public void Run()
            {
                // No duration is set here, so the scale-back uses the animator's default duration.
                View.Animate().ScaleX(1).ScaleY(1);
                // Rebinds the parent list so every row reflects the changed IsSelected state.
                parentAdapter.NotifyDataSetChanged();
            }
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag.
    /// </summary>
    class BusinessHourViewHolderForStaff : Java.Lang.Object
    {
        public TextView Label { get; set; }
    }
}
