/*
 * Shows work schedules as a grid of time-slot cells and toggles each cell's selection on tap. It
 * also keeps the view model's SelectedWorkScheduleList and the Delete and Select All buttons in
 * step. CustomAdapterForStaffScheduleGridLayout binds each WorkSchedule to a cell: it shows its
 * start–end time, paints it by IsSelected and attaches a GridItemClick listener. Both click
 * listeners flip IsSelected, add or remove REGULAR and ADDITIONAL schedules in
 * context.Vm.SelectedWorkScheduleList, and climb three parents from the tapped cell to find the
 * buttons. When SelectedCategory is 1, they also set the Select All label from a weekday list.
 * ItemClick serves CustomAdapterForServiceScheduleGridLayout and groups by StaffId, while
 * GridItemClick groups by ServiceId and also checks the whole list.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Android.Runtime;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using PrideRio.Core;
using Newtonsoft.Json;
using static Android.Support.V7.Widget.RecyclerView;
using Android.Provider;

namespace PrideRio.Droid
{
    /// <summary>
    /// Click handler for one time-slot cell of the service schedule grid, bound to a single
    /// WorkSchedule and the list that holds it.
    /// </summary>
    internal class ItemClick : Java.Lang.Object, Android.Views.View.IOnClickListener
    {
		/// <summary>
		/// The schedule whose IsSelected flag this listener flips; the same object is shared with
		/// the list and the view model.
		/// </summary>
		private WorkSchedule schedule;
		private CustomAdapterForServiceScheduleGridLayout adapter;
		/// <summary>
		/// The list the Delete and Select All buttons are checked against after each tap.
		/// </summary>
		List<WorkSchedule> ScheduleList;
		public ItemClick(WorkSchedule schedule, CustomAdapterForServiceScheduleGridLayout adapter, List<WorkSchedule> ScheduleList)
		{
			this.schedule = schedule;
			this.adapter = adapter;
			this.ScheduleList = ScheduleList;
		}

        /// <summary>
        /// Toggles the schedule, repaints the cell, syncs the view model list, then updates the
        /// buttons; the schedule state must change before the button checks run, because they read
        /// IsSelected.
        /// </summary>
        public void OnClick(View v)
		{
            TextView view = (TextView)v;
            // Shrinks the cell to 85% over 100 ms as tap feedback; the end action scales it back
            // to full size.
            view.Animate().ScaleX(0.85F).ScaleY(0.85F).SetDuration(100).
            WithEndAction(new EndAnimationRunnable(view));

            // Branches on the state before the tap: a selected slot becomes unselected and the
            // reverse.
            if (schedule.IsSelected)
			{
				view.SetTextColor(Color.ParseColor("#AAAAAA"));
                view.SetBackgroundResource(Resource.Drawable.UnselectTimebox);
				schedule.IsSelected = false;
                // Only REGULAR and ADDITIONAL schedules are removed from the view model list; any
                // other Type changes colour and IsSelected only. The Contains guard makes removal
                // a no-op when the schedule is absent.
                if(schedule.Type=="REGULAR" && adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
				{
                    adapter.context.Vm.SelectedWorkScheduleList.Remove(schedule);
				}
				if (schedule.Type == "ADDITIONAL" && adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
				{
					adapter.context.Vm.SelectedWorkScheduleList.Remove(schedule);
				}
			}
			else
			{
				view.SetTextColor(Color.White);
                view.SetBackgroundResource(Resource.Drawable.SelectTimebox);
				schedule.IsSelected = true;
				// The Contains guard keeps the view model list free of duplicates when the same
				// schedule is tapped on again.
				if (schedule.Type == "REGULAR" && !adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
				{
					adapter.context.Vm.SelectedWorkScheduleList.Add(schedule);
				}
				if (schedule.Type == "ADDITIONAL" && !adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
				{
					adapter.context.Vm.SelectedWorkScheduleList.Add(schedule);
				}
			}

			// Assumes the cell sits exactly three levels below a RelativeLayout that holds both
			// buttons; any other nesting makes this cast throw InvalidCastException.
			RelativeLayout mGridRelativeLayout =(RelativeLayout)view.Parent.Parent.Parent;
            Button DeleteButton = (Button)mGridRelativeLayout.FindViewById(Resource.Id.deleteButton);
            Button SelectAllButton = (Button)mGridRelativeLayout.FindViewById(Resource.Id.selectbutton);
			// In category 1 the Select All label follows the weekday lists rather than only this
			// grid.
			if (adapter.context.SelectedCategory == 1)
			{
				SelectRegularScheduleList(SelectAllButton);
			}

            // Visibility is decided after the label: with no slot in ScheduleList selected, both
            // buttons hide whatever label was just set.
            if (ScheduleList.Any(code => code.IsSelected))
			{
				DeleteButton.Visibility = ViewStates.Visible;
				SelectAllButton.Visibility = ViewStates.Visible;
			}
			else
			{
				DeleteButton.Visibility = ViewStates.Gone;
				SelectAllButton.Visibility = ViewStates.Gone;
			}

		}

		/// <summary>
		/// Sets the Select All label from the weekday lists named in the schedule's recurring rule.
		/// For each day present, it checks whether every schedule in that day's list with the same
		/// StaffId is selected. Each day is an independent if, so with several days the last
		/// matching one in Monday-to-Sunday order decides the label. For example, Byday with MONDAY
		/// and FRIDAY, all Monday slots selected and one Friday slot not, ends on "Select All". A
		/// null RecurringRule throws here.
		/// </summary>
		void SelectRegularScheduleList(Button SelectAllButton)
		{

			if (schedule.RecurringRule.Byday.Contains("MONDAY"))
			{
				// Where plus All is true when no schedule matches the StaffId, so an empty filter
				// yields "Unselect".
				bool AllSelected = adapter.context.Vm.Reg_MondayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);

                if (AllSelected == true)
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
			if (schedule.RecurringRule.Byday.Contains("TUESDAY"))
			{
				bool AllSelected = adapter.context.Vm.Reg_TuesdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);

				if (AllSelected == true)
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
			if (schedule.RecurringRule.Byday.Contains("WEDNESDAY"))
			{
				bool AllSelected = adapter.context.Vm.Reg_WednesdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);

				if (AllSelected == true)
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
			if (schedule.RecurringRule.Byday.Contains("THURSDAY"))
			{
				bool AllSelected = adapter.context.Vm.Reg_ThursdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);

				if (AllSelected == true)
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
			if (schedule.RecurringRule.Byday.Contains("FRIDAY"))
			{
				bool AllSelected = adapter.context.Vm.Reg_FridayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);

				if (AllSelected == true)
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
			if (schedule.RecurringRule.Byday.Contains("SATURDAY"))
			{
				bool AllSelected = adapter.context.Vm.Reg_SaturdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);

				if (AllSelected == true)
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
			if (schedule.RecurringRule.Byday.Contains("SUNDAY"))
			{
				bool AllSelected = adapter.context.Vm.Reg_SundayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);

				if (AllSelected == true)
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
        /// Runs when the shrink animation ends and returns the cell to scale 1.0. No duration is
        /// set, so the default animation duration applies.
        /// </summary>
        class EndAnimationRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            private TextView View;

            public EndAnimationRunnable(TextView View)
            {
                this.View = View;
            }

            public void Run()
            {
                View.Animate().ScaleX(1.0F).ScaleY(1.0F);
            }
        }
    }

    /// <summary>
    /// Caches the label of a recycled cell.
    /// </summary>
    class ScheduleViewHolder : Java.Lang.Object
    {
        public TextView Label { get; set; }
    }


    /// <summary>
    /// Grid adapter for staff schedules: each item is one WorkSchedule shown as a selectable time
    /// slot. It receives the Select All and Delete buttons directly instead of looking them up.
    /// </summary>
    public class CustomAdapterForStaffScheduleGridLayout : BaseAdapter<WorkSchedule>
    {
        public LayoutInflater inflater;
        public StaffScheduleActivity context;
        public List<WorkSchedule> ScheduleList;
        public TextView textview;
        public TextView DateLabelIcon;
        public GridView gridView;
        /// <summary>
        /// Holder of the row most recently bound; it is overwritten on every GetView call, so it is
        /// only meaningful within one call.
        /// </summary>
        StaffScheduleViewHolder holder;
        private Button SelectAllButton;
        private Button DeleteButton;

        /// <summary>
        /// Keeps the same list instance, so IsSelected changes made by the click listeners show up
        /// on the next bind.
        /// </summary>
        public CustomAdapterForStaffScheduleGridLayout(StaffScheduleActivity context, List<WorkSchedule> ScheduleList, Button SelectAllButton, Button DeleteButton)
        {
            this.context = context;
            this.ScheduleList = ScheduleList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this.SelectAllButton = SelectAllButton;
            this.DeleteButton = DeleteButton;

        }


        public override WorkSchedule this[int index]
        {
            get { return ScheduleList[index]; }
        }


        /// <summary>
        /// Same lookup as the indexer; an out-of-range position throws ArgumentOutOfRangeException.
        /// </summary>
        public WorkSchedule getItem(int position)
        {
            return ScheduleList[position];
        }

        /// <summary>
        /// The position doubles as the item id, so ids are not stable if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }



        public override int Count
        {
            get { return ScheduleList.Count; }
        }


        /// <summary>
        /// Binds one cell, reusing convertView when the grid recycles a row; the label, listener
        /// and colours are reapplied every time because a recycled view still carries its previous
        /// schedule's state.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var schedule = this[position];
            if (convertView == null)
            {
                // With a null root, Android ignores the attach flag, so the row is returned
                // unattached.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.ScheduleListViewRow, null, true);
                holder = new StaffScheduleViewHolder();
                holder.Label = convertView.FindViewById(Resource.Id.timeTV) as TextView;
                // The holder is stored on the view's Tag so the recycle branch can get the label
                // back without another FindViewById.
                convertView.Tag = holder;
            }
            else
            {
                holder = (StaffScheduleViewHolder)convertView.Tag;
            }
            // Formats both ends as 12-hour time and lowercases them. Under a culture with AM/PM
            // designators, 9:30 to 11:00 in the morning gives "09:30am - 11:00am".
            holder.Label.Text = schedule.StartDateTime.ToString("hh:mmtt").ToLower() + " - " + schedule.EndDateTime.ToString("hh:mmtt").ToLower();
            // A new listener is attached on each bind so a recycled cell always acts on the
            // schedule it currently shows.
            holder.Label.SetOnClickListener(new GridItemClick(schedule,this,ScheduleList));

            // Paints the cell from IsSelected so that scrolling back shows the state set by
            // earlier taps.
            if (schedule.IsSelected)
            {
                holder.Label.SetTextColor(Color.White);
                holder.Label.SetBackgroundResource(Resource.Drawable.SelectTimebox);
            }
            else
            {
                holder.Label.SetTextColor(Color.ParseColor("#AAAAAA"));
                holder.Label.SetBackgroundResource(Resource.Drawable.UnselectTimebox);
            }
            // Button visibility is recomputed for every cell bound, from the whole list; it
            // matches the check the click listener makes after a tap.
            if (ScheduleList.Any(code => code.IsSelected))
            {
                SelectAllButton.Visibility = ViewStates.Visible;
                DeleteButton.Visibility = ViewStates.Visible;

            }
            else
            {
                SelectAllButton.Visibility = ViewStates.Gone;
                DeleteButton.Visibility = ViewStates.Gone;
            }
            return convertView;
        }

    }


    /// <summary>
    /// Click handler for one cell of the staff schedule grid. It toggles the schedule like
    /// ItemClick but also labels Select All from the whole grid list.
    /// </summary>
    class GridItemClick : Java.Lang.Object, Android.Views.View.IOnClickListener
    {
        private WorkSchedule schedule;
        private CustomAdapterForStaffScheduleGridLayout adapter;
        List<WorkSchedule> ScheduleList;
        public GridItemClick(WorkSchedule schedule, CustomAdapterForStaffScheduleGridLayout adapter, List<WorkSchedule> ScheduleList)
        {
            this.schedule = schedule;
            this.adapter = adapter;
            this.ScheduleList = ScheduleList;
        }

        /// <summary>
        /// Toggles selection, syncs the view model, then sets button visibility and label. The
        /// order matters because the later checks read the updated IsSelected.
        /// </summary>
        public void OnClick(View v)
        {
            TextView view = (TextView)v;
            view.Animate().ScaleX(0.85F).ScaleY(0.85F).SetDuration(100).
                WithEndAction(new EndAnimationRunnable(view));
            // Same toggle as ItemClick: colours, flag and view model list change together, and
            // only REGULAR and ADDITIONAL types touch the list.
            if (schedule.IsSelected)
            {
                view.SetTextColor(Color.ParseColor("#AAAAAA"));
                view.SetBackgroundResource(Resource.Drawable.UnselectTimebox);
                schedule.IsSelected = false;
                if (schedule.Type == "REGULAR" && adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
                {
                    adapter.context.Vm.SelectedWorkScheduleList.Remove(schedule);
                }
                if (schedule.Type == "ADDITIONAL" && adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
                {
                    adapter.context.Vm.SelectedWorkScheduleList.Remove(schedule);
                }
            }
            else
            {
                view.SetTextColor(Color.White);
                view.SetBackgroundResource(Resource.Drawable.SelectTimebox);
                schedule.IsSelected = true;
                if (schedule.Type == "REGULAR" && !adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
                {
                    adapter.context.Vm.SelectedWorkScheduleList.Add(schedule);
                }
                if (schedule.Type == "ADDITIONAL" && !adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
                {
                    adapter.context.Vm.SelectedWorkScheduleList.Add(schedule);
                }
            }
            // Relies on the cell being three levels below the RelativeLayout that holds the
            // buttons; other nesting throws on this cast.
            RelativeLayout mGridRelativeLayout = (RelativeLayout)view.Parent.Parent.Parent;

			Button DeleteButton = (Button)mGridRelativeLayout.FindViewById(Resource.Id.deleteButton);
			Button SelectAllButton = (Button)mGridRelativeLayout.FindViewById(Resource.Id.selectbutton);

			if (adapter.context.SelectedCategory == 1)
			{
				// Sets a label from the weekday lists; when any slot is selected, the whole-list
				// check below writes the label again.
				SelectRegularScheduleList(SelectAllButton);
			}

			// An empty list falls through to hiding both buttons, as does a list with nothing
			// selected.
			if (ScheduleList.Count > 0)
			{
				if (ScheduleList.Any(code => code.IsSelected))
				{
					DeleteButton.Visibility = ViewStates.Visible;
					SelectAllButton.Visibility = ViewStates.Visible;

					// The whole grid decides the label: with 3 slots all selected it reads
					// "Unselect", and with 2 of 3 selected it reads "Select All".
					bool AllSelected = ScheduleList.All(x => x.IsSelected);
					if (AllSelected == true)
					{
						SelectAllButton.SetTextColor(Color.ParseColor("#17a2c4"));
						SelectAllButton.Text = "Unselect";
					}
					else
					{
						SelectAllButton.SetTextColor(Color.ParseColor("#dfdfdf"));
						SelectAllButton.Text = "Select All";
					}
					// Returning here skips the hide step below, which runs only when nothing is
					// selected.
					return;
				}
			}
			DeleteButton.Visibility = ViewStates.Gone;
			SelectAllButton.Visibility = ViewStates.Gone;

		}


        /// <summary>
        /// Like ItemClick's version but groups by ServiceId: the label reads "Unselect" when every
        /// schedule in the weekday list with this ServiceId is selected. An empty match counts as
        /// all selected. When several days are present, the last matching day from Monday to Sunday
        /// decides.
        /// </summary>
        void SelectRegularScheduleList(Button SelectAllButton)
        {

            if (schedule.RecurringRule.Byday.Contains("MONDAY"))
            {
                bool AllSelected = adapter.context.Vm.Reg_MondayScheduleList.Where(x => x.ServiceId == schedule.ServiceId).All(x => x.IsSelected);

                if (AllSelected == true)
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
            if (schedule.RecurringRule.Byday.Contains("TUESDAY"))
            {
                bool AllSelected = adapter.context.Vm.Reg_TuesdayScheduleList.Where(x => x.ServiceId == schedule.ServiceId).All(x => x.IsSelected);

                if (AllSelected == true)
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
            if (schedule.RecurringRule.Byday.Contains("WEDNESDAY"))
            {
                bool AllSelected = adapter.context.Vm.Reg_WednesdayScheduleList.Where(x => x.ServiceId == schedule.ServiceId).All(x => x.IsSelected);

                if (AllSelected == true)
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
            if (schedule.RecurringRule.Byday.Contains("THURSDAY"))
            {
                bool AllSelected = adapter.context.Vm.Reg_ThursdayScheduleList.Where(x => x.ServiceId == schedule.ServiceId).All(x => x.IsSelected);

                if (AllSelected == true)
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
            if (schedule.RecurringRule.Byday.Contains("FRIDAY"))
            {
                bool AllSelected = adapter.context.Vm.Reg_FridayScheduleList.Where(x => x.ServiceId == schedule.ServiceId).All(x => x.IsSelected);

                if (AllSelected == true)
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
            if (schedule.RecurringRule.Byday.Contains("SATURDAY"))
            {
                bool AllSelected = adapter.context.Vm.Reg_SaturdayScheduleList.Where(x => x.ServiceId == schedule.ServiceId).All(x => x.IsSelected);

                if (AllSelected == true)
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
            if (schedule.RecurringRule.Byday.Contains("SUNDAY"))
            {
                bool AllSelected = adapter.context.Vm.Reg_SundayScheduleList.Where(x => x.ServiceId == schedule.ServiceId).All(x => x.IsSelected);

                if (AllSelected == true)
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
        /// Returns the tapped cell to full size once the shrink animation ends.
        /// </summary>
        class EndAnimationRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            private TextView View;

            public EndAnimationRunnable(TextView View)
            {
                this.View = View;
            }

            public void Run()
            {
                View.Animate().ScaleX(1.0F).ScaleY(1.0F);
            }
        }
    }

    /// <summary>
    /// Holds the time label of a staff grid cell; the adapter stores it in the cell's Tag for
    /// reuse.
    /// </summary>
    class StaffScheduleViewHolder : Java.Lang.Object
    {
        public TextView Label { get; set; }
    }
}
