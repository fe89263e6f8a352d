/*
 * Binds a list of WorkScheduleGroup slots to staff slot cells. Each cell shows the group's start
 * time and its first schedule's end time as a tappable label. Each cell's click listener receives
 * the item, this adapter, the shared list and the parent adapter. Every GetView call re-checks the
 * whole list, so the shared Delete button is visible only while some group is selected.
 */
namespace PrideRio.Droid
{
	using System.Linq;
	using Android.Content;
	using Android.Views;
	using Android.Widget;
	using PrideRio.Core;
	using System.Collections.Generic;

	public class CustomAdapterForBusinessHourForStaffView : BaseAdapter<WorkScheduleGroup>
	{
		public LayoutInflater inflater;
		public BusinessHourActivity context;
		public List<WorkScheduleGroup> ScheduleList;
		public TextView textview;
		public TextView DateLabelIcon;
		public GridView gridView;
		Button SelectAllButton;
		Button DeleteButton;
		BusinessHourViewHolderForStaff holder;
		BusinessHourActivity.CustomScheduleGroupAdapter parentAdapter;
		/// <summary>
		/// The Select All and Delete buttons belong to the enclosing screen; in the code here, this
		/// adapter only toggles the Delete button's visibility.
		/// </summary>
		public CustomAdapterForBusinessHourForStaffView (BusinessHourActivity.CustomScheduleGroupAdapter parentAdapter, BusinessHourActivity context, List<WorkScheduleGroup> ScheduleList,
			Button SelectAllButton, Button DeleteButton)
		{
			this.parentAdapter = parentAdapter;
			this.context = context;
			this.ScheduleList = ScheduleList;
			this.inflater =  (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			this.SelectAllButton  = SelectAllButton;
			this.DeleteButton = DeleteButton;
		}

		public override WorkScheduleGroup this[int index]
		{
			get { return ScheduleList [index]; }
		}

		public WorkScheduleGroup getItem(int position)
		{
			return ScheduleList[position];
		}

		/// <summary>
		/// Ids are the positions themselves, so an item's id changes if the list is reordered.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return ScheduleList.Count; }
		}

		public override View GetView (int position, Android.Views.View convertView, ViewGroup parent)
		{
			var item = this [position];
			// A recycled row keeps its holder in Tag, so the label lookup runs only when a cell is
			// first inflated.
			if (convertView == null) {
				convertView = context.LayoutInflater.Inflate (Resource.Layout.SlotTemplateForStaff, null, true);
				holder = new BusinessHourViewHolderForStaff();
				holder.Label = convertView.FindViewById (Resource.Id.button) as TextView;
				convertView.Tag = holder;
			} else {
				holder = (BusinessHourViewHolderForStaff)convertView.Tag;
			}

			// WorkScheduleList must hold at least one entry, or indexing it throws. With AM/PM
			// designators, a slot from 9:30 to 11:00 in the morning renders as "09:30am -
			// 11:00am".
			holder.Label.Text = item.StartDateTime.ToString("hh:mmtt").ToLower() + " - " + item.WorkScheduleList[0].EndDateTime.ToString("hh:mmtt").ToLower();
			// A new listener is attached on every bind, so a recycled cell always acts on the item
			// it now shows.
			holder.Label.SetOnClickListener(new ItemClickListenerForStaffView(item, this,ScheduleList, parentAdapter));

			if(item.IsSelected)
			{
				holder.Label.SetTextColor(Android.Graphics.Color.White);
				holder.Label.SetBackgroundResource(Resource.Drawable.bottomlays);
			}
			else
			{
				holder.Label.SetTextColor(Android.Graphics.Color.ParseColor("#AAAAAA"));
				holder.Label.SetBackgroundResource(Resource.Drawable.container);
			}

			if(ScheduleList.Count > 0)
			{
				if( ScheduleList.Any (code => code.IsSelected))
				{
					DeleteButton.Visibility = ViewStates.Visible;
				}
				else
				{
					DeleteButton.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				DeleteButton.Visibility = ViewStates.Gone;
			}
			return convertView;
		}

	}
}
