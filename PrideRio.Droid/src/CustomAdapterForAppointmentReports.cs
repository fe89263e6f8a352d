/*
 * Binds AppointmentReport rows to a sticky-header list. Rows and headers are grouped by the
 * calendar day of appointmentStartTime. Count, the indexer, GetHeaderId and both view builders all
 * read AppointmentReportList. GetFilter swaps that list for a narrowed copy of FilterList and
 * calls NotifyDataSetChanged, so every member redraws from the same filtered set. Row and header
 * views are recycled by keeping a holder of their child TextViews in the view's Tag.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using StickyListHeaders;
using PrideRio.Core.Data.Models;
using PrideRio.Core;
using Android.Net;
using Android.Provider;
using Android.Graphics;
using Android.Text.Method;
using PrideRio.Core.Helpers;
using System.Linq;
using Android.Text;

namespace PrideRio.Droid
{
    /// <summary>
    /// Appointment list whose sticky headers group rows by the calendar day of the appointment
    /// start.
    /// </summary>
    public class CustomAdapterForAppointmentReports : BaseAdapter<AppointmentReport>, IStickyListHeadersAdapter
    {
        /// <summary>
        /// The list every read goes through. GetFilter replaces this reference with a new list and
        /// never changes FilterList.
        /// </summary>
        public List<AppointmentReport> AppointmentReportList;
        /// <summary>
        /// Unfiltered source that each GetFilter call starts from, so narrowing never compounds
        /// across searches.
        /// </summary>
        public List<AppointmentReport> FilterList;
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// Shared by all GetView calls and overwritten on each one, so it only describes the row
        /// being bound in the current call.
        /// </summary>
        ViewHolderForCustomerPayment holder;

        public CustomAdapterForAppointmentReports(Activity context, List<AppointmentReport> AppointmentReportList)
        {
            this.context = context;
            this.AppointmentReportList = AppointmentReportList;
            // FilterList shares the same list object, so the search filter always starts from the
            // full list given at construction.
            this.FilterList = AppointmentReportList;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        /// <summary>
        /// Positions index the current, possibly filtered list, not the full one.
        /// </summary>
        public override AppointmentReport this[int position]
        {
            get { return AppointmentReportList[position]; }
        }
        public override int Count { get { return AppointmentReportList.Count; } }

        /// <summary>
        /// The id is the position in the current list, so the same appointment gets a different id
        /// after filtering.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Case-insensitive substring match on first name, last name or service. Empty text matches
        /// every row. A null name or service field throws.
        /// </summary>
        public void GetFilter(string str)
        {
            // Both sides are lowercased, so "AN" matches a first name "Ann" or a service
            // "Cleaning". ToList builds a new list rather than a live view of FilterList.
            this.AppointmentReportList = FilterList.Where(p => p.CustomerFirstName.ToLower().Contains(str.ToLower()) || p.CustomerLastName.ToLower().Contains(str.ToLower()) || p.ServiceName.ToLower().Contains(str.ToLower())).ToList();
            // Without this the list view would keep using the old Count and positions.
            NotifyDataSetChanged();
        }

        #region IStickyListHeadersAdapter implementation

        /// <summary>
        /// Rows on the same day share Date.Ticks, so consecutive same-day rows share a header; the
        /// list must be sorted by start time for days to stay together.
        /// </summary>
        public long GetHeaderId(int position)
        {
            // Date drops the time of day, so 09:00 and 17:30 on the same day give identical Ticks
            // and fall under one header.
            return AppointmentReportList[position].appointmentStartTime.Date.Ticks;
        }

        public View GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            var m_Current = this[position];
            ViewHolderForReportsStickyHeader headerHolder = null;
            if (convertView == null)
            {
                headerHolder = new ViewHolderForReportsStickyHeader();
                // Inflated against parent without attaching, so the list view decides where the
                // header is placed.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.ReportStickyHeaderLayout, parent, false);
                headerHolder.DateText = convertView.FindViewById(Resource.Id.DateText) as TextView;
                convertView.Tag = headerHolder;
            }
            else
            {
                // A recycled header already carries its holder, which skips the FindViewById
                // lookups.
                headerHolder = (ViewHolderForReportsStickyHeader)convertView.Tag;
            }

            // Gives a full weekday header such as "Monday, Mar 04, 2024", using the current
            // culture's names.
            headerHolder.DateText.Text = m_Current.appointmentStartTime.ToString("dddd, MMM dd, yyyy");

            return convertView;
        }

        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            var m_Current = this[position];
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.AppointmentReportsItemlayout, null);

                holder = new ViewHolderForCustomerPayment();
                holder.EmailText = row.FindViewById(Resource.Id.CustomerEmailText) as TextView;
                holder.PriceText = row.FindViewById(Resource.Id.PriceText) as TextView;
                holder.AddressText = row.FindViewById(Resource.Id.Address) as TextView;
                holder.ServiceText = row.FindViewById(Resource.Id.ServiceText) as TextView;
                holder.CustomerText = row.FindViewById(Resource.Id.CustomerText) as TextView;
                holder.AppointmentTimeText = row.FindViewById(Resource.Id.AppointmentTimeText) as TextView;

                // Storing the holder lets recycled rows reach here through the else branch without
                // lookups.
                row.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForCustomerPayment)row.Tag;
            }
            // 12-hour time with no space before the marker, e.g. 14:05 shows as "02:05PM".
            holder.AppointmentTimeText.Text = m_Current.appointmentStartTime.ToString("hh:mmtt");
            holder.CustomerText.Text = m_Current.CustomerFirstName + " " + m_Current.CustomerLastName;
            holder.ServiceText.Text = m_Current.ServiceName;
            holder.EmailText.Text = m_Current.CustomerUserName;
            // Shows GiftCertificateAmount under the price label, without decimal formatting.
            holder.PriceText.Text = MainApp.CurrencySymbol + m_Current.GiftCertificateAmount.ToString();
            // The address view shows the customer's timezone.
            holder.AddressText.Text = m_Current.CustomerTimezone;
            return row;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so an instance can be stored in a View's Tag.
        /// </summary>
        private class ViewHolderForReportsStickyHeader : Java.Lang.Object
        {
            public TextView DateText;
        }

        private class ViewHolderForCustomerPayment : Java.Lang.Object
        {
            public TextView AppointmentTimeText;
            public TextView CustomerText;
            public TextView ServiceText;
            public TextView EmailText;
            public TextView PriceText;
            public TextView AddressText;
        }
    }
}
