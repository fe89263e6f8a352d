/*
 * Supplies the rows of an Android list from a list of filter options, showing each option's name
 * in proper case and its value as text. The list given to the constructor is kept by reference and
 * backs Count, the indexer and GetView. GetView reuses recycled row views and keeps their two text
 * views in a holder on each view's Tag.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace PrideRio.Droid
{
    public class CustomAdapterForFilterStatusList : BaseAdapter<PrideRio.Core.Model.BasicFilterOption>
    {
        public LayoutInflater inflater;
        public Activity context;
        int selectedIndex;
        public List<PrideRio.Core.Model.BasicFilterOption> CategoryList;
        Typeface font = Typeface.CreateFromAsset(Application.Context.Assets,
             "fonts/Roboto-Light.ttf");

        public CustomAdapterForFilterStatusList(Activity context, int resource, List<PrideRio.Core.Model.BasicFilterOption> CategoryList)
        {
            this.context = context;
            this.CategoryList = CategoryList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // -1 lies outside every valid position of the list.
            selectedIndex = -1;
        }
        /// <summary>
        /// NotifyDataSetChanged makes the list view call GetView again for its visible rows.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
            NotifyDataSetChanged();
        }

        public override PrideRio.Core.Model.BasicFilterOption this[int index]
        {
            get { return CategoryList[index]; }
        }

        /// <summary>
        /// The position itself is the id, so ids follow list order rather than the items.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return CategoryList.Count; }
        }
        public PrideRio.Core.Model.BasicFilterOption getItem(int position)
        {

            return CategoryList[position];
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            ViewHolderForFilter holder = null;
            // A null convertView means no row can be recycled, so one is inflated and its text
            // views are looked up once; a recycled row gets them from its Tag instead.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.CustomView_StatusList, null);
                holder = new ViewHolderForFilter();
                holder.NameText = view.FindViewById(Resource.Id.NameText) as TextView;
                holder.CountText = view.FindViewById(Resource.Id.CountText) as TextView;

                view.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForFilter)view.Tag;
            }

            var item = this[position];
            holder.NameText.Text = FormatHelper.ProperCase(item.Option);
            // A Value of 12, for example, is shown as "12".
            holder.CountText.Text = item.Value.ToString();

            return view;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag.
    /// </summary>
    public class ViewHolderForFilter : Java.Lang.Object
    {
        public TextView NameText;
        public TextView CountText;
    }
}
