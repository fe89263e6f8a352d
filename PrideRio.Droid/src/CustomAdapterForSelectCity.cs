/*
 * Lists cities for selection, with a search filter and a highlighted chosen row. The adapter keeps
 * the full list and the list currently shown. GetFilter rebuilds the shown list, and
 * setSelectedIndex records one position to highlight. Both redraw the rows, and GetView binds the
 * proper-cased name and sets the background from the stored position.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Views;
using System.Linq;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForSelectCity : BaseAdapter<City>
    {
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// selectedIndex is -1 until setSelectedIndex is called, and -1 means no highlight.
        /// resource is the row layout to inflate.
        /// </summary>
        int selectedIndex ,resource;
        List<City> CityList, FilterList;
        /// <summary>
        /// Loaded once per adapter and shared by every row it creates.
        /// </summary>
        Typeface roboto = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        public CustomAdapterForSelectCity(Activity context, int resource, List<City> CityList)
        {
            this.context = context;
            this.CityList = CityList;
            FilterList = CityList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            selectedIndex = -1;
            this.resource = resource;
        }
        /// <summary>
        /// The value is a position in the list currently shown, not a city. GetFilter does not
        /// reset it, so after a search the highlight stays on the same position, whichever city is
        /// there now.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
            NotifyDataSetChanged();
        }
        public override City this[int index]
        {
            get { return CityList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return CityList.Count;
            }
        }
        public City getItem(int position)
        {
            return CityList[position];
        }
        /// <summary>
        /// Matching is a case-insensitive substring test on Name, and empty text keeps every city.
        /// The result is a new list, so FilterList always stays the full set.
        /// </summary>
        public void GetFilter(string searchText)
        {
            CityList = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();

        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            CityViewHolder holder = null;
            var item = this[position];
            if (view == null) // no view to re-use, create new
            {
                view = context.LayoutInflater.Inflate(resource, null, true);
                holder = new CityViewHolder();
                holder.CityName = view.FindViewById(Resource.Id.txtCityValue) as TextView;
                holder.CityName.Typeface = roboto;
                view.Tag = holder;
            }
            else
            {
                holder = (CityViewHolder)view.Tag;
            }
            holder.CityName.Text = FormatHelper.ProperCase(item.Name);
            holder.CityName.SetPadding(25, 25, 25, 25);
            // The white branch is needed because a recycled row could still carry the grey of the
            // row it last showed.
            if (selectedIndex != -1 && position == selectedIndex)
            {
                holder.CityName.SetBackgroundColor(Color.ParseColor("#DEDEDE"));
            }
            else
            {
                holder.CityName.SetBackgroundColor(Color.White);
            }
            return view;
        }
    }
    public class CityViewHolder : Java.Lang.Object
    {
        public TextView CityName { get; set; }
    }
}
