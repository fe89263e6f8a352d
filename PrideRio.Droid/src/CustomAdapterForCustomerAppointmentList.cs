/*
 * Binds a list of BookingFeed records to rows inflated from the customAppointmentlist layout, with
 * one row for each entry in the list passed to the constructor. The list is kept by reference, so
 * Count and the indexer read whatever the caller's list holds when the ListView next asks for
 * rows. GetView reuses recycled rows through a holder stored in each row's Tag, and sets the icon
 * typefaces only when a row is first inflated. On every bind it rewrites the service color,
 * service and staff names, cost, date, time and resource line.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using PrideRio.Core.Data.Models;
using System;
using System.Collections.Generic;
using Android.Views;

namespace PrideRio.Droid
{
    /// <summary>
    /// Adapter listing a client's past appointments with service color, service, staff, cost and
    /// time.
    /// </summary>
    public class CustomAdapterForCustomerAppointmentList : BaseAdapter<BookingFeed>
    {

        public CustomerAppointmentActivity context;
        public List<BookingFeed> BookingList;
        public LocalNotification localNotification;
        public LinearLayout selectedView;
        public int selectedPosition;
        private GradientDrawable drawable;
        private CustomerAppointmentViewHolder holder;
        private DateTime currentDate;
        /// <summary>
        /// Typefaces are read from the app's assets once per adapter instance and shared by every
        /// row. The fontawesome-webfont face goes to the two icon labels and the icomoon face to
        /// the client icon.
        /// </summary>
        private Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        private Typeface TextFont = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        private Typeface icomoon_font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");


        public CustomAdapterForCustomerAppointmentList(CustomerAppointmentActivity context, int resource, List<BookingFeed> BookingList)
        {
            localNotification = new LocalNotification();
            this.context = context;
            this.BookingList = BookingList;
            // Today's date is fixed when the adapter is built, not when rows are bound.
            currentDate = DateTime.Today.Date;
        }


        public override BookingFeed this[int position]
        {
            get { return BookingList[position]; }
        }

        /// <summary>
        /// The id is the row position, so ids shift when items are inserted or removed and are not
        /// tied to a booking.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return BookingList.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A position outside the list throws from the List indexer before any view work
            // starts.
            BookingFeed item = this[position];
            if (convertView == null)
            {
                // Inflating with a null root means the layout_ attributes on the layout's root are
                // not resolved against the ListView parent.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.customAppointmentlist, null);
                holder = new CustomerAppointmentViewHolder();
                holder.TimeLabel = convertView.FindViewById(Resource.Id.TimeLabel) as TextView;
                holder.DayLabel = convertView.FindViewById(Resource.Id.DayLabel) as TextView;
                holder.CostLabel = convertView.FindViewById(Resource.Id.CostLabel) as TextView;
                holder.ServiceNameLabel = convertView.FindViewById(Resource.Id.ServiceNameLabel) as TextView;
                holder.ClientNameLabel = convertView.FindViewById(Resource.Id.ClientNameLabel) as TextView;
                holder.ServiceNameImage = convertView.FindViewById(Resource.Id.ServiceNameImage) as TextView;
                holder.ClientNameImage = convertView.FindViewById(Resource.Id.ClientNameImage) as TextView;
                holder.ServiceColorView = convertView.FindViewById(Resource.Id.ServiceColorView) as LinearLayout;
                holder.ResourceIcon = convertView.FindViewById(Resource.Id.ResourceIcon) as TextView;
                holder.ResourceLabel = convertView.FindViewById(Resource.Id.ResourceLabel) as TextView;
                holder.StatusLabel = convertView.FindViewById(Resource.Id.StatusLabel) as TextView;
                // Typefaces are set only here, on first inflation, because recycled rows already
                // carry them.
                holder.ClientNameImage.Typeface = icomoon_font;
                holder.ResourceIcon.Typeface = font;
                holder.ServiceNameImage.Typeface = font;
                convertView.Tag = holder;
            }
            else
            {
                // The cast expects this adapter's holder type in Tag, so convertView must be a row
                // this adapter inflated.
                holder = (CustomerAppointmentViewHolder)convertView.Tag;
            }
            // The service color is drawn into the row background drawable itself; it is mutated so
            // each row keeps its own state, and reset on every bind since rows are recycled.
            drawable = (GradientDrawable)holder.ServiceColorView.Background.Mutate();
            // The background must be a GradientDrawable; the cast sits outside the try, so any
            // other drawable type throws here.
            try
            {
                // If Color.ParseColor rejects the ServiceColor string, the exception is swallowed
                // and the drawable keeps the color it already had.
                drawable.SetColor(Color.ParseColor(item.ServiceColor));
            }
            catch { }
            holder.ServiceNameLabel.Text = item.ServiceName;
            // The label named for the client shows the staff name.
            holder.ClientNameLabel.Text = item.StaffName;
            holder.CostLabel.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(item.Cost);
            // Under an English culture, a start on 5 March 2021 shows as "Mar 05 2021".
            holder.DayLabel.Text = item.AppointmentStartTime.ToString("MMM dd yyyy");
            // Upper-casing makes the day-period designator read in capitals whatever case the
            // culture gives, e.g. "02:30 PM".
            holder.TimeLabel.Text = item.AppointmentStartTime.ToString("hh:mm tt").ToUpper();
            if (!string.IsNullOrEmpty(item.ResourceName))
            {
                // Both views are made visible again here because a recycled row may have had them
                // hidden for a booking without a resource.
                holder.ResourceLabel.Visibility = ViewStates.Visible;
                holder.ResourceIcon.Visibility = ViewStates.Visible;
                holder.ResourceLabel.Text = "Resource: " + item.ResourceName;
            }
            else
            {
                // Invisible rather than Gone keeps row height equal whether or not a resource is
                // set.
                holder.ResourceLabel.Visibility = ViewStates.Invisible;
                holder.ResourceIcon.Visibility = ViewStates.Invisible;
            }
            return convertView;
        }

        /// <summary>
        /// Extends Java.Lang.Object so it can be stored in a view's Tag; each inflated row gets its
        /// own instance.
        /// </summary>
        private class CustomerAppointmentViewHolder : Java.Lang.Object
        {
            public TextView TimeLabel;
            public TextView DayLabel;
            public TextView CostLabel;
            public TextView ServiceNameLabel;
            public TextView ServiceNameImage;
            public TextView ClientNameImage;
            public TextView ClientNameLabel;
            public TextView ResourceIcon;
            public TextView ResourceLabel;
            public TextView StatusLabel;
            public LinearLayout ServiceColorView;


        }


    }
}
