/*
 * Binds a list of WorkSchedule time slots to rows that show a start to end time range and toggle
 * selection on tap. GetView inflates or reuses a row, colors it by IsSelected, gives it a new
 * ItemClickListener for that slot, and shows the delete button only while some slot in the list is
 * selected. ItemClickListener flips IsSelected, keeps REGULAR slots in the owning
 * BusinessHourActivity's Vm.SelectedWorkScheduleList, and after a short press animation tells the
 * parent schedule adapter to redraw. Selection is stored on the WorkSchedule objects themselves,
 * so it survives row recycling.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using PrideRio.Core;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using Square.Picasso;
using Xamarin.Auth;
using Android.Content.PM;
using PrideRio.Core.Data.Models;
using Java.Lang;
using StickyListHeaders;


namespace PrideRio.Droid
{
	/// <summary>
	/// Adapter for one list of time slots under BusinessHourActivity's
	/// CustomServiceScheduleAdapter, which each row's click listener notifies.
	/// </summary>
	public class CustomAdapterForBusinessHour : BaseAdapter<WorkSchedule>
	{
		public LayoutInflater inflater;
		/// <summary>
		/// Typed as BusinessHourActivity rather than a plain Context because the click listener
		/// reaches its Vm for the selected-schedule list.
		/// </summary>
		public BusinessHourActivity context;
		public List<WorkSchedule> ScheduleList;
		public TextView textview;
		public TextView DateLabelIcon;
		public GridView gridView;
		private Button SelectAllButton;
		private Button DeleteButton;
		/// <summary>
		/// Reassigned on every GetView call, so it only holds the view holder of the row being
		/// bound at that moment.
		/// </summary>
		BusinessHourViewHolder holder;
		BusinessHourActivity.CustomServiceScheduleAdapter parentAdapter;
		public CustomAdapterForBusinessHour(BusinessHourActivity.CustomServiceScheduleAdapter parentAdapter, BusinessHourActivity context, List<WorkSchedule> ScheduleList, Button SelectAllButton, Button DeleteButton)
		{
			this.context = context;
			this.ScheduleList = ScheduleList;
			inflater = (Android.Views.LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			this.SelectAllButton = SelectAllButton;
			this.DeleteButton = DeleteButton;
			this.parentAdapter = parentAdapter;
		}

		public override WorkSchedule this[int index]
		{
			get { return ScheduleList[index]; }
		}

		public WorkSchedule getItem(int position)
		{
			return ScheduleList[position];
		}

		/// <summary>
		/// Ids are just positions, so they do not stay with an item when ScheduleList changes.
		/// </summary>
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

			// Despite its name, this local is the WorkSchedule for the row; the field this.holder
			// is the view holder, and both are used below, so the this. prefix matters.
			var holder = this[position];

			if (convertView == null)
			{
				// Inflated with a null parent, so the row root's layout attributes are not applied
				// by the inflater.
				convertView = context.LayoutInflater.Inflate(Resource.Layout.listitem_businesshour, null);
				this.holder = new BusinessHourViewHolder();
				this.holder.Label = convertView.FindViewById(Resource.Id.label_service_name) as TextView;
				// The holder goes in Tag so a recycled row skips the FindViewById lookup.
				convertView.Tag = this.holder;
			}
			else
			{
				this.holder = (BusinessHourViewHolder)convertView.Tag;
			}

			// Times use the 12-hour "hh:mmtt" pattern and are lowercased; with an English culture,
			// 09:30 to 17:00 reads "09:30am - 05:00pm".
			this.holder.Label.Text = holder.StartDateTime.ToString("hh:mmtt").ToLower() + " - " + holder.EndDateTime.ToString("hh:mmtt").ToLower();


			// A fresh listener on every bind, because a recycled row may now show a different slot
			// and an old listener would toggle the wrong one.
			this.holder.Label.SetOnClickListener(new ItemClickListener(holder, this, ScheduleList, parentAdapter));

			// Colors are set on every bind, since a recycled row keeps the look of whatever slot
			// it showed before.
			if (holder.IsSelected)
			{
				this.holder.Label.SetTextColor(Android.Graphics.Color.White);
				this.holder.Label.SetBackgroundResource(Resource.Drawable.selected_button);
			}
			else
			{
				this.holder.Label.SetTextColor(Android.Graphics.Color.ParseColor("#AAAAAA"));
				this.holder.Label.SetBackgroundResource(Resource.Drawable.notselected_button);
			}

			// Checks the whole list, not just this row, so binding any row shows the delete button
			// whenever at least one slot is selected; an empty list hides it.
			if (ScheduleList.Count > 0)
			{
				if (ScheduleList.Any(code => code.IsSelected))
				{
					this.DeleteButton.Visibility = ViewStates.Visible;
				}
				else
				{
					this.DeleteButton.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				this.DeleteButton.Visibility = ViewStates.Gone;
			}

			return convertView;
		}
	}

	/// <summary>
	/// Handles a tap on one slot's label, holding the slot, its adapter and the parent adapter so
	/// it can update the model and trigger a redraw.
	/// </summary>
	internal class ItemClickListener : Java.Lang.Object, View.IOnClickListener
	{
		WorkSchedule schedule;
		CustomAdapterForBusinessHour adapter;
		List<WorkSchedule> ScheduleList;
		BusinessHourActivity.CustomServiceScheduleAdapter parentAdapter;

		public ItemClickListener(WorkSchedule schedule, CustomAdapterForBusinessHour adapter,List<WorkSchedule> ScheduleList,BusinessHourActivity.CustomServiceScheduleAdapter parentAdapter)
		{
			this.schedule = schedule;
			this.adapter = adapter;
			this.ScheduleList = ScheduleList;
			this.parentAdapter = parentAdapter;
		}

		/// <summary>
		/// Runs when the press animation ends, restoring full scale and notifying the parent
		/// adapter so the lists rebind with the new selection.
		/// </summary>
		private class EndAnimationRunnable : Java.Lang.Object, IRunnable
		{
			private TextView View;
			BusinessHourActivity.CustomServiceScheduleAdapter adapter;
			public EndAnimationRunnable(TextView View, BusinessHourActivity.CustomServiceScheduleAdapter adapter)
			{
				this.View = View;
				this.adapter = adapter;
			}

			public void Run()
			{
				this.View.Animate().ScaleX(1f).ScaleY(1f);
				adapter.NotifyDataSetChanged();

			}
		}
		public void OnClick(View v)
		{

			TextView btn = (TextView)v;
			// The tapped label is restyled at once so the change shows before the parent redraw.
			if (schedule.IsSelected)
			{
				btn.SetTextColor(Android.Graphics.Color.ParseColor("#AAAAAA"));
				btn.SetBackgroundResource(Resource.Drawable.notselected_button);
				schedule.IsSelected = false;

				// Only REGULAR slots are tracked in SelectedWorkScheduleList; the Contains check
				// on the add path keeps a slot from being listed twice.
				if (schedule.Type == "REGULAR" && adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
				{
					adapter.context.Vm.SelectedWorkScheduleList.Remove(schedule);
				}
			}
			else
			{
				btn.SetTextColor(Android.Graphics.Color.White);
				btn.SetBackgroundResource(Resource.Drawable.selected_button);
				schedule.IsSelected = true;

				if (schedule.Type == "REGULAR" && !adapter.context.Vm.SelectedWorkScheduleList.Contains(schedule))
				{
					adapter.context.Vm.SelectedWorkScheduleList.Add(schedule);
				}
			}

			// Shrinks the label to 85% over 100 ms; the redraw through the parent adapter waits
			// until this animation ends.
			v.Animate().ScaleX(0.85f).ScaleY(0.85f).SetDuration(100).WithEndAction(new EndAnimationRunnable(btn,parentAdapter));
		}
		/// <summary>
		/// For each weekday name in the slot's RecurringRule.Byday, checks whether every slot with
		/// the same StaffId in that day's view-model list is selected, and sets the button to a
		/// highlighted "Unselect" or a gray "Select All". The checks run Monday to Sunday and each
		/// overwrites the label, so when Byday names several days the last matching day decides. A
		/// day with no slots for that StaffId counts as all selected, since All is true on an empty
		/// sequence.
		/// </summary>
		private void SelectRegularScheduleList(Button SelectAllButton)
		{
			if (schedule.RecurringRule.Byday.Contains("MONDAY"))
			{
				var isMondayAllSelected = this.adapter.context.Vm.Reg_MondayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);
				if (isMondayAllSelected)
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					SelectAllButton.Text = "Unselect";
				}
				else
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					SelectAllButton.Text = "Select All";
				}
			}

			if (schedule.RecurringRule.Byday.Contains("TUESDAY"))
			{
				var isTuesdayAllSelected = this.adapter.context.Vm.Reg_TuesdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);
				if (isTuesdayAllSelected)
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					SelectAllButton.Text = "Unselect";
				}
				else
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					SelectAllButton.Text = "Select All";
				}
			}

			if (schedule.RecurringRule.Byday.Contains("WEDNESDAY"))
			{
				var isWednesdayAllSelected = this.adapter.context.Vm.Reg_WednesdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);
				if (isWednesdayAllSelected)
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					SelectAllButton.Text = "Unselect";
				}
				else
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					SelectAllButton.Text = "Select All";
				}
			}

			if (schedule.RecurringRule.Byday.Contains("THURSDAY"))
			{
				var isThursdayAllSelected = this.adapter.context.Vm.Reg_ThursdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);
				if (isThursdayAllSelected)
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					SelectAllButton.Text = "Unselect";
				}
				else
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					SelectAllButton.Text = "Select All";
				}
			}

			if (schedule.RecurringRule.Byday.Contains("FRIDAY"))
			{
				var isFridayAllSelected = this.adapter.context.Vm.Reg_FridayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);
				if (isFridayAllSelected)
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					SelectAllButton.Text = "Unselect";
				}
				else
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					SelectAllButton.Text = "Select All";
				}
			}

			if (schedule.RecurringRule.Byday.Contains("SATURDAY"))
			{
				var isSaturdayAllSelected = this.adapter.context.Vm.Reg_SaturdayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);
				if (isSaturdayAllSelected)
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					SelectAllButton.Text = "Unselect";
				}
				else
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					SelectAllButton.Text = "Select All";
				}
			}

			if (schedule.RecurringRule.Byday.Contains("SUNDAY"))
			{
				var isSundayAllSelected = this.adapter.context.Vm.Reg_SundayScheduleList.Where(x => x.StaffId == schedule.StaffId).All(x => x.IsSelected);
				if (isSundayAllSelected)
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
					SelectAllButton.Text = "Unselect";
				}
				else
				{
					SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
					SelectAllButton.Text = "Select All";
				}
			}
		}
	}

	/// <summary>
	/// Extends Java.Lang.Object because View.Tag holds only Java objects.
	/// </summary>
	class BusinessHourViewHolder : Java.Lang.Object
	{
		public TextView Label { get; set; }
	}
}
