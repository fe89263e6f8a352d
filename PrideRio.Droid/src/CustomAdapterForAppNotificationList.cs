/*
 * Binds a list of strings to a list view, one row per entry, each shown in a single label. Rows
 * are recycled. GetView inflates the row layout only when Android passes no reusable view, and
 * keeps the label in a view holder stored on the row's Tag. A reused row reads the holder back and
 * skips the lookup.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;
using PrideRio.Core;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    public class CustomAdapterForAppNotificationList : BaseAdapter<string>
    {
        public LayoutInflater inflater = null;
        public Activity context;
        List<string> ContactList;

        public CustomAdapterForAppNotificationList(Activity context, int resource, List<string> ContactList)
        {
            this.context = context;
            this.ContactList = ContactList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override string this[int index]
        {
            get
            {
                return ContactList[index];
            }
        }
        /// <summary>
        /// The row id is just the position, so ids shift if entries are inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return ContactList.Count;
            }
        }
        public string getItem(int position)
        {
            return ContactList[position];
        }

        public void GetFilter(string searchText)
        {
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            AppNotificationViewHolder holder = null;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.CustomAppNotificationListAdapter, null, true);

                holder = new AppNotificationViewHolder();
                holder.CityLabel = (view.FindViewById(Resource.Id.LabelCity) as TextView);
                // Keeping the holder on Tag lets a recycled row reach its label without calling
                // FindViewById again.
                view.Tag = holder;
            }
            else
                holder = (AppNotificationViewHolder)view.Tag;

            // The text is set on every call, new or recycled, so a reused row never keeps the
            // previous entry's text.
            holder.CityLabel.Text = ContactList[position];          
            return view;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag only holds Java objects.
    /// </summary>
    public class AppNotificationViewHolder : Java.Lang.Object
    {
        public TextView CityLabel { get; set; }
    }
}
