/*
 * Lists states for selection, with a search filter and one highlighted position. The adapter keeps
 * the full list and the currently filtered list. GetFilter rebuilds the shown list,
 * setSelectedIndex stores the position to highlight, and both redraw. GetView binds the
 * proper-cased name into the fixed selectstate_row layout and sets the background from the stored
 * position.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Linq;
using PrideRio.Core.Data.Models;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForSelectState : BaseAdapter<State>
    {
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// -1 means no state is highlighted; this is the starting value.
        /// </summary>
        int selectedIndex;
        List<State> StateList, FilterList;
        Typeface roboto = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        /// <summary>
        /// The resource argument is not kept, because GetView always uses selectstate_row. Both
        /// list fields start as the same list object.
        /// </summary>
        public CustomAdapterForSelectState(Activity context, int resource, List<State> StateList)
        {
            this.context = context;
            this.StateList = StateList;
            FilterList = StateList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            selectedIndex = -1;
        }
        /// <summary>
        /// The index refers to the list shown now. A later search keeps the same number, so the
        /// highlight can move to a different state.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
            NotifyDataSetChanged();
        }
        public override State this[int index]
        {
            get { return StateList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return StateList.Count;
            }
        }
        public State getItem(int position)
        {
            return StateList[position];
        }
        /// <summary>
        /// Case-insensitive substring match on Name; empty text restores every state. A new list is
        /// built each time, so FilterList stays intact.
        /// </summary>
        public void GetFilter(string searchText)
        {
            StateList = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();

        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            StateViewHolder holder = null;
            var item = this[position];
            if (view == null) // no view to re-use, create new
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.selectstate_row, null, true);
                holder = new StateViewHolder();
                holder.StateName = view.FindViewById(Resource.Id.txtStateValue) as TextView;
                holder.StateName.Typeface = roboto;
                view.Tag = holder;
            }
            else
            {
                holder = (StateViewHolder)view.Tag;
            }
            holder.StateName.Text = FormatHelper.ProperCase(item.Name);
            // Resetting to white matters for recycled rows that were highlighted before.
            if(selectedIndex!=-1 && position == selectedIndex)
            {
                holder.StateName.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
            }
            else
            {
                holder.StateName.SetBackgroundColor(Color.White);
            }
            return view;
        }
    }
    public class StateViewHolder : Java.Lang.Object
    {
        public TextView StateName { get; set; }
    }
}
