/*
 * Binds a list of customer notes to a list view, one row per note showing the booking start time
 * and the note text. The adapter exposes the list by index and count, and GetView fills a new or
 * recycled row. Each row's two text views are looked up once and cached in a NoteListViewHolder
 * stored on the row's Tag, so a reused row skips the lookups.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Java.Lang;

namespace PrideRio.Droid
{
    public class CustomAdapterForCustomerNoteList : BaseAdapter<CustomerNotes>
    {

        public LayoutInflater inflater;
        public Activity context;
        public List<CustomerNotes> NoteList;
        public List<CustomerNotes> FilterList;
        private int resource;
        private Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");

        public CustomAdapterForCustomerNoteList(Activity context, int resource, List<CustomerNotes> NoteList)
        {
            this.context = context;
            this.NoteList = NoteList;
            // FilterList starts as the same list instance as NoteList, while Count, the indexer
            // and GetView all read NoteList.
            this.FilterList = NoteList;
            this.inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            this.resource = resource;
        }

        public override CustomerNotes this[int index]
        {
            get { return NoteList[index]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return NoteList.Count; }

        }

        /// <summary>
        /// Returns the item at the specified position.
        /// </summary>
        /// <returns>The item.</returns>
        /// <param name="position">Position.</param>
        public CustomerNotes getItem(int position)
        {
            return NoteList[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            NoteListViewHolder holder = null;
            CustomerNotes item = this[position];

            // A null convertView means there is no row to reuse, so one is inflated and its text
            // views are found and cached on its Tag.
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.customer_detail_note_list_item, null, true);
                holder = new NoteListViewHolder();
                holder.DateText = row.FindViewById(Resource.Id.DueAmount) as TextView;
                holder.NoteText = row.FindViewById(Resource.Id.NameText) as TextView;
                row.Tag = holder;
            }
            else
            {
                holder = (NoteListViewHolder)row.Tag;
            }
            // The booking start is upper-cased after formatting, so a 2:30 pm start ends in
            // "02:30PM".
            holder.DateText.Text = item.BookingStart.ToString("MMM dd,yyyy, hh:mmtt").ToUpper();
            // HTML "<br />" breaks stored in the note become real line breaks in the text view.
            holder.NoteText.Text = item.Note.Replace("<br />", Environment.NewLine);
            return row;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so an instance can be stored in a View's Tag.
    /// </summary>
    class NoteListViewHolder : Java.Lang.Object
    {
        public TextView DateText;
        public TextView NoteText;
    }

}
