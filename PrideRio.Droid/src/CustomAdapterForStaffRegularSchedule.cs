/*
 * Shows a list of staff with a tappable check button per row. Each row is bound through a view
 * holder on the row's Tag. The button's colour reflects the staff member's IsSelected flag. A
 * click listener bound to that staff member flips the flag and recolours the button at once. The
 * list object is shared with the caller, so the caller can read the selections directly from its
 * staff objects.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForStaffRegularSchedule : BaseAdapter<Staff>
    {
        #region Declarations
        public Activity context;
        /// <summary>
        /// The caller's list object is kept as is; ClickListener changes IsSelected on the staff
        /// objects inside it.
        /// </summary>
        public List<Staff> list;
        /// <summary>
        /// One holder field is reassigned on each GetView call and only refers to the row being
        /// bound.
        /// </summary>
        StaffRegularScheduleViewHolder holder;
        /// <summary>
        /// Both typefaces are loaded from the application's assets once per adapter; FontAwesome
        /// draws the check glyph.
        /// </summary>
        Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        #endregion

        #region Constructor
        public CustomAdapterForStaffRegularSchedule(Activity context, List<Staff> list)
        {
            this.context = context;
            this.list = list;
        }
        #endregion

        #region Methods
        public override Staff this[int position]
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

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            // With no recycled row, a new one is inflated, its views are cached in the holder, and
            // their fonts are set once.
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.singlestaffregularscheduleview, null, true);
                holder = new StaffRegularScheduleViewHolder();
                holder.TitleText = row.FindViewById(2131428740) as TextView;
                holder.CheckedView = row.FindViewById(Resource.Id.ic_checkbox) as Button;
                holder.TitleText.Typeface = roboto;
                holder.CheckedView.Typeface = font;
                row.Tag = holder;
            }
            else
            {
                holder = (StaffRegularScheduleViewHolder)row.Tag;
            }

            holder.TitleText.Text = list[position].Name;
                     

            // Green marks a selected staff member and light grey an unselected one, the same
            // colours ClickListener uses.
            if(list[position].IsSelected)
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#5db238"));
            }
            else
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
            }

            // A new listener is set on every bind so the button toggles the staff member now
            // shown, not the row's earlier one.
            holder.CheckedView.SetOnClickListener(new ClickListener(list[position]));
            
            return row;
        }
        #endregion
    }
    /// <summary>
    /// Toggles the selection of one staff member from that member's row button.
    /// </summary>
    class ClickListener : Java.Lang.Object, View.IOnClickListener
    {
        private Staff staff;

        public ClickListener(Staff staff)
        {
            this.staff = staff;
        }
        /// <summary>
        /// Flips IsSelected and recolours the tapped button without a redraw. GetView reads the
        /// same flag, so a later redraw shows the same colour.
        /// </summary>
        public void OnClick(View v)
        {
            Button btn = (Button)v;

            if(staff.IsSelected)
            {
                this.staff.IsSelected = false;
                btn.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
            }
            else
            {
                this.staff.IsSelected = true;
                btn.SetTextColor(Android.Graphics.Color.ParseColor("#5db238"));
            }
        }
    }

    /// <summary>
    /// Caches the title and check button of a row; derives from Java.Lang.Object so it can be
    /// stored in a view's Tag.
    /// </summary>
    class StaffRegularScheduleViewHolder : Java.Lang.Object
    {
        public TextView TitleText;
        public Button CheckedView;


    }
}
