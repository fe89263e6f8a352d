/*
 * Lists the occurrences of a recurring appointment with date, service, staff, an availability note
 * and a remove/undo toggle. GetView binds each RecurringModel through a cached view holder, hides
 * the remove button on the first row, and draws removed rows struck through with an "Undo" label.
 * RemoveButtonClick flips the model's IsRemoved flag and asks the adapter to redraw, so the
 * visible state always follows the model rather than the button.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Java.Lang;

namespace PrideRio.Droid
{
    // Adapter for Custom Recurring appoinment in Detail Activity.
 public class CustomAdapterForRecurringAppointment : BaseAdapter<RecurringModel>
    {
        public LayoutInflater inflater;
        public Activity context;
        int selectedIndex;
        public List<RecurringModel> RecurringList;
        public List<RecurringModel> FilterList;
       /// <summary>
       /// The icon font is loaded once per adapter and shared by the row icons and the cancel
       /// glyph.
       /// </summary>
       Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        public CustomAdapterForRecurringAppointment(Activity context, int resource, List<RecurringModel> RecurringList)
        {
            this.context = context;
            this.RecurringList = RecurringList;
            this.FilterList = RecurringList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // A value of -1 means no row is selected.
            selectedIndex = -1;
        }
        //method to set selected Index
        public void setSelectedIndex(int ind)
        {
            // Stores the index and then triggers a redraw of all rows.
            selectedIndex = ind;
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The indexer, Count and getItem all read RecurringList.
        /// </summary>
        public override RecurringModel this[int index] 
        {
            get { return RecurringList[index]; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }


        public override int Count
        {
            get { return RecurringList.Count; }
        }
        public RecurringModel getItem(int position)
        {
            return RecurringList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            RecurringViewHolder holder = null;
            // The model is fetched before the view check so that both fresh and recycled rows bind
            // the same way.
            RecurringModel item = this[position];
            //Checks whether view is Null 
            if (view == null)
            {
                //assign holder and inflate layout
                view = context.LayoutInflater.Inflate(Resource.Layout.layoutForRecurringAppointment, null, true);
                // The holder caches the lookups once per inflated row; the Tag returns it when the
                // row is recycled.
                holder = new RecurringViewHolder();
                holder.DateIcon = view.FindViewById(Resource.Id.date_icon) as TextView;
                holder.DateText = view.FindViewById(Resource.Id.date_text) as TextView;
                holder.ServiceIcon = view.FindViewById(Resource.Id.service_icon) as TextView;
                holder.ServiceText = view.FindViewById(Resource.Id.service_text) as TextView;
                holder.StaffIcon = view.FindViewById(Resource.Id.staff_icon) as TextView;
                holder.StaffText = view.FindViewById(Resource.Id.staff_text) as TextView;
                holder.TimeText = view.FindViewById(Resource.Id.time_text) as TextView;
                holder.BlockText = view.FindViewById(Resource.Id.block_text) as TextView;
                holder.RemoveButtton = view.FindViewById(Resource.Id.remove_button) as Button;
               //set icons typeface
                holder.DateIcon.Typeface = font;
                holder.ServiceIcon.Typeface = font;
                holder.StaffIcon.Typeface = font;
               
                view.Tag = holder;
            }
            else
                holder = (RecurringViewHolder)view.Tag;
            // Set the text on the TextViews
            holder.ServiceText.Text = item.Service.Title;
            holder.StaffText.Text = item.Staff.Name;
            // The time view is hidden but still filled: 14:30 becomes "@02:30pm" after
            // lowercasing.
            holder.TimeText.Visibility = ViewStates.Gone;
			holder.TimeText.Text = "@" + item.Date.ToString("hh:mmtt").ToLower();
            // The date text has a weekday abbreviation, day, short month and two-digit year,
            // followed by " at " and a 12-hour time with the culture's AM/PM designator.
            holder.DateText.Text = item.Date.ToString("ddd dd, MMM yy") + " at " + item.Date.ToString("hh:mmtt");
            //The first appointment can't be removed
            //otherwise button will be visible
            if (position == 0)
            {
                // The first occurrence cannot be removed, so its button is hidden and no listener
                // is set.
                holder.RemoveButtton.Visibility =  ViewStates.Gone;
            }
            else
            {
                 holder.RemoveButtton.Visibility = ViewStates.Visible;
                 // A new listener is set on every bind, replacing the old one, so a recycled
                 // button always acts on the item now shown.
                 holder.RemoveButtton.SetOnClickListener(new RemoveButtonClick(item,this));
            }
            //To Check IsRemoved or not
            //If Yes(remove) set button text to UNDO else (Cancel) 
           if(item.IsRemoved)
            {
				// In the removed state the button shows plain "Undo" text in the default typeface,
				// and the paint flags are set to strike-through alone.
				holder.RemoveButtton.Text = "Undo";
				 holder.RemoveButtton.Typeface = Typeface.Default;
                holder.DateText.PaintFlags = PaintFlags.StrikeThruText;
            }
            else
            {
				// In the normal state the button shows the cancel glyph in the icon font, and only
				// the strike-through bit is masked out, leaving other paint flags intact.
				holder.RemoveButtton.SetText(Resource.String.icon_cancel);
				 holder.RemoveButtton.Typeface = font;
                holder.DateText.PaintFlags = holder.DateText.PaintFlags & ~PaintFlags.StrikeThruText;
            }
            //Conditon to  check availability and bookablilitiy
            //If True hide exception message
            //else show exception message
            if (item.IsAvailable == true && item.IsAvailablebutBlock == true)
            {
                // Invisible rather than Gone keeps the row's height the same whether or not the
                // note shows.
                holder.BlockText.Visibility = ViewStates.Invisible;
            }
            else if (item.IsAvailable == true && item.IsAvailablebutBlock == false)
            {
                holder.BlockText.Visibility = ViewStates.Invisible;
            }
            else if (item.IsAvailable == false && item.IsAvailablebutBlock == true)
            {
                holder.BlockText.Visibility = ViewStates.Visible;
                holder.BlockText.Text = "Blocked but bookable";
            }
            else 
            {
                holder.BlockText.Visibility = ViewStates.Visible;
                holder.BlockText.Text = "Not Available";
            }
            return view;
        }
    }

    /// <summary>
    /// Toggles a model's removed state from its row button.
    /// </summary>
    class RemoveButtonClick : Java.Lang.Object , View.IOnClickListener
    {
		RecurringModel model;
		CustomAdapterForRecurringAppointment adapter;
        public RemoveButtonClick(RecurringModel model, CustomAdapterForRecurringAppointment adapter)
        {
            this.model = model;
            this.adapter = adapter;
        }
        public void OnClick(View v)
        {
            // Each click flips IsRemoved, so two clicks restore the original state.
            if(model.IsRemoved == true)
            {
                model.IsRemoved = false;
            }
            else
            {
                model.IsRemoved = true;
            }

           // The redraw lets GetView reapply the strike-through and button label from the updated
           // model.
           adapter.NotifyDataSetChanged();
        }
    }


    //This is a View holder for customer recurring appointment
    public class RecurringViewHolder : Java.Lang.Object
    {
        /// <summary>
        /// These views are filled once per inflated row and reused through the view's Tag.
        /// </summary>
        public TextView DateIcon;
        public TextView DateText;
        public TextView ServiceIcon;
        public TextView ServiceText;
        public TextView StaffIcon;
        public TextView StaffText;
        public TextView TimeText;
        public TextView BlockText;
        public Button RemoveButtton;

    }
}
