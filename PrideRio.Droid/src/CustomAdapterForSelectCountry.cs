/*
 * Lists countries for selection, with a case-insensitive search. The adapter keeps the full list
 * and the currently filtered list. GetFilter replaces the shown list and redraws. GetView inflates
 * the layout given to the constructor and binds each country's proper-cased name through a cached
 * view holder.
 */
using System;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Android.Widget;
using Android.Views;
using Android.App;
using Android.Content;
using System.Linq;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForSelectCountry : BaseAdapter<Country>
    {
        public TextView CountryName;
        public LayoutInflater inflater;
        public Activity context;
        List<Country> CountryList, FilterList;
        int resource;

        Typeface roboto = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        /// <summary>
        /// Both list fields start as the same object. Only the shown list is ever replaced, so
        /// FilterList keeps the full set.
        /// </summary>
        public CustomAdapterForSelectCountry(Activity context, int resource, List<Country> CountryList)
        {

            this.context = context;
            this.CountryList = CountryList;
            this.FilterList = CountryList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this.resource = resource;
        }
        /// <summary>
        /// The index is not stored; the call only redraws the rows and highlights nothing.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            NotifyDataSetChanged();
        }


        public override Country this[int index]
        {
            get { return CountryList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return CountryList.Count;
            }
        }
        /// <summary>
        /// Returns the same item as the indexer, at a position in the filtered list.
        /// </summary>
        public Country getItem(int position)
        {
            return CountryList[position];
        }
        /// <summary>
        /// For example, "bra" matches "Brazil" after lowercasing. Empty text keeps all countries.
        /// </summary>
        public void GetFilter(string searchText)
        {
            CountryList = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();

        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            CountryViewHolder holder = null;
            var item = this[position];
            if (view == null) // no view to re-use, create new
            {
                // No parent is passed to Inflate, so the row's root layout parameters from the XML
                // are not applied against the list.
                view = context.LayoutInflater.Inflate(resource, null);
                holder = new CountryViewHolder();
                holder.CountryName = view.FindViewById(Resource.Id.txtCountryValue) as TextView;
                holder.CountryName.Typeface = roboto;
                view.Tag = holder;
            }
            else
            {
                holder = (CountryViewHolder)view.Tag;
            }
            holder.CountryName.Text = FormatHelper.ProperCase(item.Name);
            return view;
        }
    }

    public class CountryViewHolder : Java.Lang.Object
    {
        public TextView CountryName { get; set; }
    }
}
