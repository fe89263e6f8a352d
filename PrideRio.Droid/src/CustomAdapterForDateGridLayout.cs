/*
 * Shows the chosen dates as rows, each with the date and a remove control, and removes a date when
 * its row is tapped. GetView inflates a fresh row on each call, tags it with its position and
 * attaches an ItemClickListener. The listener reads the date at that position and starts a 400 ms
 * shrink. ImplementEndAction then removes that date from the adapter's list, updates the
 * activity's count label and icon, and refreshes the grid. The adapter and both helpers share one
 * DateList, and the label views come from the activity, not from the rows.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;
using Object = Java.Lang.Object;

namespace PrideRio.Droid
{
    public class CustomAdapterForDateGridLayout : BaseAdapter<DateTime>
    {
        public LayoutInflater inflater;
        public Activity context;
        public List<DateTime> DateList;
        /// <summary>
        /// These are the activity-level label and icon found in the constructor. FindViewById
        /// returns null when the activity's current layout lacks them, and Run then skips its label
        /// update.
        /// </summary>
        public TextView textview;
        public TextView DateLabelIcon;
        public GridView gridView;
        /// <summary>
        /// Light font for the date text. The icon font below is for the remove button.
        /// </summary>
        private Typeface font_roboto = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
        private Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

        public CustomAdapterForDateGridLayout(
            Activity context,
            int resource,
            List<DateTime> DateList)
        {
            this.context = context;
            this.DateList = DateList;
            this.inflater = (LayoutInflater) context.GetSystemService(Context.LayoutInflaterService);
            // These views are looked up once, here, so the activity must have set its content view
            // before it builds the adapter.
            textview = (TextView) context.FindViewById(Resource.Id.text1);
            DateLabelIcon = (TextView) context.FindViewById(Resource.Id.DateLabelIcon);
            gridView = (GridView) context.FindViewById(Resource.Id.album_grid_view); // get list view from root view
        }

        public override DateTime this[int index] => DateList[index];

        public DateTime getItem(int position)
        {
            return DateList[position];
        }

        public override long GetItemId(int position) => position;

        public override int Count => DateList.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = this[position];
            var row = new View(context);
            // A new row is inflated on every call and convertView is not reused, so a row that the
            // removal animation left at zero scale is never shown again.
            row = inflater.Inflate(Resource.Layout.LayoutSelectDates, null);
            var service_name = row.FindViewById(Resource.Id.ServicesName) as TextView;
            var remove_date_btn = row.FindViewById(Resource.Id.RemoveDate) as Button;
            // Shows the day, the abbreviated month name and a four-digit year, formatted with the
            // current culture.
            service_name.Text = item.ToString("dd MMM yyyy");
            remove_date_btn.Tag = position;
            service_name.Typeface = font_roboto;
            // The row's Tag carries its position so that ItemClickListener.OnClick can read it on
            // a tap.
            row.Tag = position;
            // Each bind gets a new listener that holds the shared DateList and this adapter.
            row.SetOnClickListener(new ItemClickListener(DateList, this));
            remove_date_btn.Typeface = font;
            return row;
        }

        public class ItemClickListener : Object, View.IOnClickListener
        {
            /// <summary>
            /// The same list object as the adapter's DateList at the time of binding.
            /// </summary>
            private List<DateTime> dateList;
            private CustomAdapterForDateGridLayout adapter;

            public ItemClickListener(List<DateTime> dateList, CustomAdapterForDateGridLayout adapter)
            {
                this.dateList = dateList;
                this.adapter = adapter;
            }

            public void OnClick(View v)
            {
                // The date is read when the tap happens, and removal waits until the 400 ms
                // shrink ends.
                int position = (int) v.Tag;
                DateTime obj = dateList[position];
                v.Animate()
                .ScaleX(0)
                .ScaleY(0)
                .SetDuration(400)
                .WithEndAction(new ImplementEndAction(adapter, obj));
            }
        }

        /// <summary>
        /// Invoked when the shrink animation ends, and it carries the date captured at tap time.
        /// </summary>
        public class ImplementEndAction : Object, IRunnable
        {
            public CustomAdapterForDateGridLayout adapter;
            public DateTime date;

            public ImplementEndAction(CustomAdapterForDateGridLayout adapter, DateTime date)
            {
                this.adapter = adapter;
                this.date = date;
            }

            public void Run()
            {
                try
                {
                    // The tapped date is removed by value, so another removal that already
                    // shortened the list takes no other date; one removed already leaves the list
                    // unchanged.
                    adapter.DateList.Remove(date);
                    // An empty list resets the label to the prompt and hides the icon. Otherwise
                    // the label shows the count, so removing one of three dates gives "2 Dates
                    // Selected".
                    if (adapter.DateList.Count == 0)
                    {
                        if (adapter.textview != null)
                        {
                            adapter.textview.Text = "Select Date";
                            adapter.DateLabelIcon.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        if (adapter.textview != null)
                        {
                            adapter.textview.Text = $"{adapter.DateList.Count} Dates Selected";
                            adapter.DateLabelIcon.Visibility = ViewStates.Visible;
                        }
                    }
                    // Rebinds the grid so the rows and their position tags match the shortened
                    // list.
                    adapter.NotifyDataSetChanged();
                }
                catch
                {
                }
            }
        }
    }
}
