/*
 * Backs a postal code selection screen. The adapter keeps the full list and a current, filtered
 * list; GetFilter matches a search against code or area. GetView binds each row through this
 * class's own private view holder. It shows the code and area, the linked staff count using the
 * business's staff alias, a coloured status, and an icon chosen by the activity's edit mode and
 * the item's IsSelected flag. This adapter only reads IsSelected; it never sets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core;

namespace PrideRio.Droid
{
    /// <summary>
    /// Positions from the list view index PostalCodesList, so after a filter they refer to filtered
    /// rows.
    /// </summary>
    public class CustomAdapterForPostalCodeMultiselection : BaseAdapter<PostalCodes>
    {
        #region Declarations
        public LayoutInflater inflater;
        public PostalCodeMultipleSelectionActivity context;
        public List<PostalCodes> PostalCodesList;
        public List<PostalCodes> FilterList;
        /// <summary>
        /// One holder field is reassigned on every GetView call and only refers to the row being
        /// bound at that moment.
        /// </summary>
        PostalCodeViewHolder holder;
        /// <summary>
        /// Recomputed on every GetView call from the current business setting, so a changed alias
        /// appears on the next redraw.
        /// </summary>
        string alias = null;
        #endregion

        #region Constructor
        public CustomAdapterForPostalCodeMultiselection(PostalCodeMultipleSelectionActivity context, int resource, List<PostalCodes> PostalCodesList)
        {
            this.context = context;
            this.PostalCodesList = PostalCodesList;
            // Both fields share one list object until GetFilter assigns a new filtered list.
            FilterList = PostalCodesList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }
        #endregion

        #region Methods
        public override PostalCodes this[int index]
        {
            get
            {
                return PostalCodesList[index];
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return PostalCodesList.Count;
            }
        }

        public PostalCodes getItem(int position)
        {
            return PostalCodesList[position];
        }


        /// <summary>
        /// Case-insensitive match on Code or Area against the full list. For example, searching
        /// "nor" keeps an entry with Area "North" whatever its Code.
        /// </summary>
        public void GetFilter(string searchText)
        {
            PostalCodesList = FilterList.Where(p => ( p.Code.ToLower().Contains(searchText.ToLower()) || p.Area.ToLower().Contains(searchText.ToLower())) ).ToList();
            NotifyDataSetChanged();
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
           

            PostalCodes item = this[position];


            View row = convertView;
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.singlepostalcodeselectionlayout, null, true);
                holder = new PostalCodeViewHolder();
                holder.ActiveCheckBox = row.FindViewById(Resource.Id.selection_postalcode) as TextView;
                holder.CodeText = row.FindViewById(2131428550) as TextView;
                holder.AreaText = row.FindViewById(2131429221) as TextView;
                holder.StatusTextView = row.FindViewById(Resource.Id.postal_code_selection_active_tv) as TextView;

                // The icon font is loaded each time a new row is inflated, not for recycled rows.
                Typeface icomoon_font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
                holder.CheckedView = row.FindViewById<TextView>(Resource.Id.ic_checkbox);
                holder.CheckedView.Typeface = icomoon_font;
                row.Tag = holder;
            }
            else
            {
                holder = (PostalCodeViewHolder)row.Tag;
            }


            // Code "A1" with Area "North" shows "A1 - NORTH".
            holder.CodeText.Text = item.Code + " - " + item.Area.ToUpper();

            // Falls back to "Staff " when there is no business setting, no staff alias, or its
            // plural is null or empty.
            if ((MainApp.BusinessSetting != null) && (MainApp.BusinessSetting.StaffAlias != null) && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
            {
                alias = MainApp.BusinessSetting.StaffAlias.plural;
            }
            else
            {
                alias = "Staff ";
            }

            // With 2 linked staff and plural alias "Agents" this reads "2 Agents Linked.".
            holder.ActiveCheckBox.Text = item.Staff.Count  + " " + alias + " Linked." ;

            if (item.IsEnabled)
            {
                holder.StatusTextView.Text = "Active";
                holder.StatusTextView.SetTextColor(Android.Graphics.Color.LimeGreen);
            }
            else
            {
                holder.StatusTextView.Text = "Inactive";
                holder.StatusTextView.SetTextColor(Android.Graphics.Color.OrangeRed);
            }

            #region CheckBox Image / Detail Image (Edit State)
            // Outside edit mode the row shows a visible grey arrow. In edit mode it shows a blue
            // filled check when the item is selected and a grey empty check otherwise.
            if (!context.IsEditable)
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#b0b0b0"));
                holder.CheckedView.SetText(Resource.String.ui_arrow_right);

                holder.CheckedView.Visibility = ViewStates.Visible;
            }
            else if (item.IsSelected)
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                holder.CheckedView.SetText(Resource.String.ui_check_filled);
            }
            else
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#b0b0b0"));
                holder.CheckedView.SetText(Resource.String.ui_check_unfilled);
            }
            #endregion
           
            return row;
        }
        #endregion

        #region ViewHolder
        /// <summary>
        /// Because this class is nested and private, the name PostalCodeViewHolder inside this
        /// adapter means this class. The namespace-level class of the same name has different
        /// fields.
        /// </summary>
        private class PostalCodeViewHolder : Java.Lang.Object
        {

            public TextView CodeText;
            public TextView AreaText;
            public TextView CheckedView;
            public TextView ActiveCheckBox;
            public TextView StatusTextView;
        }
        #endregion
    }

}
