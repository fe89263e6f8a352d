/*
 * Lists category filter options as single text rows for the gift-certificate screen and marks one
 * of them as selected. The caller sets the selected row through setSelectedIndex, and GetView
 * paints that row with white text on a highlight background while every other row gets black text
 * on a light background. The value -1 means no row is selected. The new highlight shows only when
 * rows are bound again, for example after the caller asks the list to redraw.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using PrideRio.Core.Model;
using PrideRio.Core;

namespace PrideRio.Droid
{
    public class CustomAdapterForGiftCertificateCategoryList : BaseAdapter<BasicFilterOption>
    {

        //values to be passed via this adapter
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// -1 means no highlight; otherwise it is compared with each row position in GetView.
        /// </summary>
        public int selectedIndex;
        public int lastSelectedIndex;
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        List<BasicFilterOption> StatusList;

        public CustomAdapterForGiftCertificateCategoryList(Activity context, List<BasicFilterOption> StatusList)
        {
            this.context = context;
            this.StatusList = StatusList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            selectedIndex = -1;
            lastSelectedIndex = -1;
        }
        /// <summary>
        /// Only stores the index; it does not redraw the list by itself.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            selectedIndex = ind;
        }
        public override BasicFilterOption this[int index]
        {
            get { return StatusList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return StatusList.Count; }
        }

        public BasicFilterOption getItem(int position)
        {
            return StatusList[position];
        }

        /// <summary>
        /// Inflates a row only when no recycled view is given and keeps its TextView in Tag; later
        /// calls reuse that holder.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolderForGiftCertificateCategoryFilter holder = null;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.GiftCertificateServicesCategoryrow, null);
                holder = new ViewHolderForGiftCertificateCategoryFilter();
                holder.CategoryText = view.FindViewById(Resource.Id.servicesCategoryText) as TextView;
                holder.CategoryText.Typeface = font;
                view.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForGiftCertificateCategoryFilter)view.Tag;
            }
            var item = this[position];
            // Size and text are reapplied on every bind, because a recycled row may come from any
            // position.
            holder.CategoryText.TextSize = 13;
            holder.CategoryText.Text = item.Option.ProperCase();
            // Both branches set text and background colors, so a recycled row that was highlighted
            // loses its highlight when it shows an unselected item.
            if (selectedIndex != -1 && position == selectedIndex)
            {
                holder.CategoryText.SetTextColor(Color.White);
                holder.CategoryText.SetBackgroundColor(Color.ParseColor("#17a2c4"));
            }
            else
            {
                holder.CategoryText.SetTextColor(Color.Black);
                holder.CategoryText.SetBackgroundColor(Color.ParseColor("#DFDFDF"));
            }
            return view;
        }

    }

    /// <summary>
    /// Derives from Java.Lang.Object so an instance can be kept in View.Tag.
    /// </summary>
    public class ViewHolderForGiftCertificateCategoryFilter : Java.Lang.Object
    {
        public TextView CategoryText;
    }
}
