/*
 * Binds SalesReport rows to a sticky-header list. Rows are grouped by the day of each sale's first
 * appointment. GetFilter, GetHeaderId, GetHeaderView and the service line in GetView all read
 * Appointment[0]. Each of those calls needs every row to have at least one appointment. GetFilter
 * narrows a copy of FilterList into SalesReportList and triggers a redraw, and all reads go
 * through SalesReportList. Each row shows an order date or date range, the customer name and user
 * name, the amount paid, one line per tax, and a tip line when the adapter was built as a tip
 * report. Views are recycled through holders kept in Tag.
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
    /// Sales list grouped by the day of the first appointment. IsTipReport turns on the tip line.
    /// </summary>
    public class CustomAdapterForSalesReports : BaseAdapter<SalesReport>, IStickyListHeadersAdapter
    {
        /// <summary>
        /// Current, possibly filtered rows. Count, the indexer and both view builders read this
        /// list.
        /// </summary>
        public List<SalesReport> SalesReportList;
        /// <summary>
        /// Full list given at construction. It starts as the same object as SalesReportList, and
        /// each filter starts from it.
        /// </summary>
        public List<SalesReport> FilterList;
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// Reassigned on every GetView call, so it is only meaningful inside that call.
        /// </summary>
        ViewHolderForCustomerPayment holder;
        /// <summary>
        /// Fixed at construction, so every row in this adapter either shows or hides the tip line.
        /// </summary>
        bool IsTipReport;

        public CustomAdapterForSalesReports(Activity context, List<SalesReport> SalesReportList, bool IsTipReport)
        {
            this.context = context;
            this.SalesReportList = SalesReportList;
            this.FilterList = SalesReportList;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this.IsTipReport = IsTipReport;
        }

        public override SalesReport this[int position]
        {
            get { return SalesReportList[position]; }
        }
        public override int Count { get { return SalesReportList.Count; } }

        /// <summary>
        /// Position-based, so ids shift whenever GetFilter changes the list.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public void GetFilter(string str)
        {
            // Matches service name only when the first appointment has one. Every row must have at
            // least one appointment, or indexing [0] throws.
            this.SalesReportList = FilterList.Where(x => string.IsNullOrEmpty(x.Appointment[0].ServiceName) ? x.CustomerFirstName.ToLower().Contains(str.ToLower()) || x.CustomerLastName.ToLower().Contains(str.ToLower()) : x.CustomerFirstName.ToLower().Contains(str.ToLower()) || x.CustomerLastName.ToLower().Contains(str.ToLower()) || x.Appointment[0].ServiceName.ToLower().Contains(str.ToLower())).ToList();
            // Redraws from the replaced list so Count and positions match the filtered rows.
            NotifyDataSetChanged();
        }

        #region IStickyListHeadersAdapter implementation

        /// <summary>
        /// Grouping uses the first appointment's day, so a multi-day order appears under the day it
        /// begins.
        /// </summary>
        public long GetHeaderId(int position)
        {
            // A first appointment at Mar 04 10:30 yields the Ticks of Mar 04 00:00, shared by
            // every sale starting that day.
            return SalesReportList[position].Appointment[0].appointmentStartTime.Date.Ticks;
        }

        public View GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            var m_Current = this[position];
            ViewHolderForReportsStickyHeader headerHolder = null;
            if (convertView == null)
            {
                headerHolder = new ViewHolderForReportsStickyHeader();
                convertView = context.LayoutInflater.Inflate(Resource.Layout.ReportStickyHeaderLayout, parent, false);
                headerHolder.DateText = convertView.FindViewById(Resource.Id.DateText) as TextView;
                convertView.Tag = headerHolder;
            }
            else
            {
                // Reuses the holder stored when this header was first inflated.
                headerHolder = (ViewHolderForReportsStickyHeader)convertView.Tag;
            }

            // The header text comes from the same first appointment that GetHeaderId groups on, so
            // the label matches the group.
            headerHolder.DateText.Text = m_Current.Appointment[0].appointmentStartTime.ToString("dddd, MMM dd, yyyy");

            return convertView;
        }

        #endregion

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            var m_Current = this[position];
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.SalesReportItemLayout, null);

                holder = new ViewHolderForCustomerPayment();
                holder.PaymentDateText = row.FindViewById(Resource.Id.PaymentDateText) as TextView;
                holder.AppointmentDateText = row.FindViewById(Resource.Id.AppointmentDateText) as TextView;
                holder.ServiceText = row.FindViewById(Resource.Id.ServiceText) as TextView;
                holder.CustomerText = row.FindViewById(Resource.Id.CustomerText) as TextView;
                holder.AmountText = row.FindViewById(Resource.Id.AmountText) as TextView;
                holder.EmailText = row.FindViewById(Resource.Id.CustomerEmailText) as TextView;
                holder.TipText = row.FindViewById(Resource.Id.TipText) as TextView;
                // Looked up as a TextView; its text holds the tax lines built at the end of this
                // method.
                holder.TaxLayout = row.FindViewById(Resource.Id.TaxLayout) as TextView;

                row.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForCustomerPayment)row.Tag;
            }
            // One appointment shows one date. More than one shows the first to last date plus the
            // first time, e.g. "Order: Mon, Mar 04, 2024 to Wed, Mar 06, 2024 at (10:30AM)".
            if (m_Current.Appointment != null)
            {
                // The outer checks mean a null or empty Appointment list leaves the date text
                // untouched, so a recycled row keeps its previous value.
                if (m_Current.Appointment.Count > 0)
                {
                    if (m_Current.Appointment.Count == 1)
                    {
                        holder.PaymentDateText.Text = "Order: " + m_Current.Appointment[0].appointmentStartTime.ToString("ddd, MMM dd, yyyy");
                    }
                    else
                    {
                        // The range end is the last element in list order, so the list is expected
                        // to be ordered by start time.
                        holder.PaymentDateText.Text = "Order: " + m_Current.Appointment[0].appointmentStartTime.ToString("ddd, MMM dd, yyyy") + " to " + m_Current.Appointment[m_Current.Appointment.Count - 1].appointmentStartTime.ToString("ddd, MMM dd, yyyy") + " at (" + m_Current.Appointment[0].appointmentStartTime.ToString("hh:mmtt") + ")";
                    }
                }
            }
            // Both branches set Visibility, so a recycled row never carries over the tip state
            // from another row.
            if (IsTipReport)
            {
                // Tip is appended with its default ToString, unlike AmountPaid, which goes through
                // SetDecimalFormat.
                holder.TipText.Text = "Tips: " + MainApp.CurrencySymbol + m_Current.Tip;
                holder.TipText.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.TipText.Visibility = ViewStates.Gone;
            }
            holder.CustomerText.Text = m_Current.CustomerFirstName + " " + m_Current.CustomerLastName;
            // Still indexes Appointment[0] even though the block above allowed for a null or empty
            // list.
            holder.ServiceText.Text = m_Current.Appointment[0].ServiceName;
            holder.AmountText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(m_Current.AmountPaid);
            holder.EmailText.Text = m_Current.CustomerUserName;

            // Builds one "Name: amount" line per tax; no taxes leaves an empty string so a reused
            // row drops its old text.
            string tax = string.Empty;
            if (m_Current.Tax != null)
            {
                foreach (var data in m_Current.Tax)
                {
                    // Each tax adds "Name: symbol + formatted amount" followed by a newline, so
                    // two taxes give two lines and the text ends with a trailing newline.
                    tax = tax + data.Name + ": " + MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(data.Amount) + "\n";
                }
            }
            holder.TaxLayout.Text = tax;
            return row;
        }

        private class ViewHolderForReportsStickyHeader : Java.Lang.Object
        {
            public TextView DateText;
        }

        /// <summary>
        /// Child views of one sales row, cached in the row's Tag so recycled rows skip
        /// FindViewById.
        /// </summary>
        private class ViewHolderForCustomerPayment : Java.Lang.Object
        {
            public TextView CustomerText;
            public TextView AmountText;
            public TextView TipText;
            public TextView PaymentDateText;
            public TextView AppointmentDateText;
            public TextView ServiceText;
            public TextView EmailText;
            public TextView TaxLayout;
        }
    }
}
