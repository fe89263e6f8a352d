/*
 * Four list adapters feed report rows into a StickyListHeaders list: booking alerts, customer
 * registrations, credit charges, and calls and texts. Each adapter keeps the list it was built
 * with in FilterList and shows a working list. GetFilter replaces that working list with a
 * case-insensitive substring match and then calls NotifyDataSetChanged, so Count, the indexer,
 * GetView and both header methods all read the filtered rows. Headers group rows by the calendar
 * day of one date per item, using that day's midnight Ticks as the header id and a long weekday,
 * month, day and year string as the header text. Row and header views are recycled through small
 * holder objects kept in each view's Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using StickyListHeaders;

namespace PrideRio.Droid
{
    /// <summary>
    /// Lists booking alerts grouped by the day of the first appointment's start time. Every item
    /// must carry at least one Appointment entry, because the filter, the header id, the header
    /// text and the row text all read Appointment[0].
    /// </summary>
    public class CustomAdapterForAlertReports : BaseAdapter<BookingAlertReport>, IStickyListHeadersAdapter
    {
        /// <summary>
        /// The rows currently shown; it starts as the caller's list and is replaced on each
        /// GetFilter call.
        /// </summary>
        public List<BookingAlertReport> BookingAlertReportList;
        /// <summary>
        /// The full set that every GetFilter call searches. This class never reassigns it after
        /// construction, so successive filters do not narrow one another: filtering "an" and then
        /// "bo" searches all rows both times.
        /// </summary>
        public List<BookingAlertReport> FilterList;
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// The holder for the row most recently bound; GetView reassigns it on every call and reads
        /// it only within that call.
        /// </summary>
        ViewHolderForCustomerPayment holder;
        public CustomAdapterForAlertReports(Activity context, List<BookingAlertReport> BookingAlertReportList)
        {
            this.context = context;
            this.BookingAlertReportList = BookingAlertReportList;
            // Both fields hold the same list object at first. GetFilter later gives the shown
            // field a new list, while this field stays on the caller's list, so changes the caller
            // makes to that list reach the unfiltered set.
            this.FilterList = BookingAlertReportList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }
        public override BookingAlertReport this[int position]
        {
            get
            {
                // Indexes the filtered list, so positions match what is on screen rather than the
                // original list.
                return BookingAlertReportList[position];
            }
        }
        public override int Count => BookingAlertReportList.Count;

        public void GetFilter(string str)
        {
            // Lowercases both sides and tests for a substring in the first name, last name or
            // first appointment's service name. An empty str matches every row, because any string
            // contains the empty string, and that restores the full set as a new list. Matches
            // keep FilterList order, so the date grouping follows the order the caller supplied.
            BookingAlertReportList = FilterList.Where(p => p.CustomerFirstName.ToLower().Contains(str.ToLower()) || p.CustomerLastName.ToLower().Contains(str.ToLower()) || p.Appointment[0].ServiceName.ToLower().Contains(str.ToLower())).ToList();
            // Makes the list view query Count again and rebind the visible rows from the new list.
            this.NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            // Ids are positions, so the id of a row changes when filtering moves it.
            return position;
        }

        long IStickyListHeadersAdapter.GetHeaderId(int position)
        {
            // Date.Ticks is midnight of the start time's day, so rows at 09:00 and 17:30 on the
            // same day return equal ids and sit under one header. Consecutive rows with equal ids
            // share a header, so rows ordered by date give one header per day.
            return BookingAlertReportList[position].Appointment[0].appointmentStartTime.Date.Ticks;
        }

        View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            var customer = this[position];
            ViewHolderForReportsStickyHeader holderStickyHeader = null;
            // A recycled header already carries its holder in Tag; only a freshly inflated header
            // needs the FindViewById lookup.
            if (convertView == null)
            {
                holderStickyHeader = new ViewHolderForReportsStickyHeader();
                convertView = context.LayoutInflater.Inflate(Resource.Layout.activity_stickyheader_reports, parent, false);
                holderStickyHeader.DateText = convertView.FindViewById(Resource.Id.reports_header_date) as TextView;
                convertView.Tag = holderStickyHeader;
            }
            else
            {
                holderStickyHeader = (ViewHolderForReportsStickyHeader)convertView.Tag;
            }
            // Shows the date only; each row below shows its own time of day.
            holderStickyHeader.DateText.Text = customer.Appointment[0].appointmentStartTime.ToString("dddd, MMM dd, yyyy");
            return convertView;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = convertView;
            var tempObject = this[position];
            if (item == null)
            {
                // The holder is built once for each new view, so later binds of the recycled view
                // skip FindViewById.
                item = context.LayoutInflater.Inflate(Resource.Layout.activity_list_item_appointments, null);

                holder = new ViewHolderForCustomerPayment();
                holder.AppointmentTimeText = item.FindViewById(Resource.Id.Appointment_Time) as TextView;
                holder.CustomerText = item.FindViewById(Resource.Id.customerName) as TextView;
                holder.DetailText = item.FindViewById(Resource.Id.appointment_details) as TextView;
                item.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForCustomerPayment)item.Tag;
            }
            // A 12-hour time with the designator appended without a space, so 14:05 shows as
            // 02:05PM in a culture whose PM designator is "PM".
            holder.AppointmentTimeText.Text = tempObject.Appointment[0].appointmentStartTime.ToString("hh:mmtt");
            // Names pass through FormatHelper.ProperCase here, while the customer report rows show
            // names as stored.
            holder.CustomerText.Text = FormatHelper.ProperCase(tempObject.CustomerFirstName) + " " + FormatHelper.ProperCase(tempObject.CustomerLastName);
            // The embedded newline puts the service on one line and the staff name on the next.
            holder.DetailText.Text = tempObject.Appointment[0].ServiceName + "\nBy " + tempObject.Appointment[0].StaffName;
            return item;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so that an instance can be stored in View.Tag, which holds
        /// Java objects.
        /// </summary>
        class ViewHolderForCustomerPayment : Java.Lang.Object
        {
            public TextView AppointmentTimeText;
            public TextView CustomerText;
            public TextView DetailText;
        }
        class ViewHolderForReportsStickyHeader : Java.Lang.Object
        {
            public TextView DateText;
        }
    }
    /// <summary>
    /// Lists customer registrations grouped by the day of RegistrationDate. Each row shows the
    /// registration time, the name and the user name.
    /// </summary>
    public class CustomAdapterForCustomerReports : BaseAdapter<CustomerReport>, IStickyListHeadersAdapter
    {
        public List<CustomerReport> CustomerReportList;
        public List<CustomerReport> FilterList;
        public LayoutInflater inflater;
        public Activity context;
        ViewHolderForCustomerPayment holder;
        public CustomAdapterForCustomerReports(Activity context, List<CustomerReport> CustomerReportList)
        {
            this.context = context;
            this.CustomerReportList = CustomerReportList;
            // Shares the caller's list object until the first GetFilter call gives the shown field
            // its own list.
            this.FilterList = CustomerReportList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }
        public override CustomerReport this[int position]
        {
            get
            {
                return CustomerReportList[position];
            }
        }
        public override int Count => CustomerReportList.Count;

        public void GetFilter(string str)
        {
            // Matches first and last names only, case-insensitively; the user name shown in the
            // row is not searched.
            CustomerReportList = FilterList.Where(p => p.CustomerFirstName.ToLower().Contains(str.ToLower()) || p.CustomerLastName.ToLower().Contains(str.ToLower())).ToList();
            this.NotifyDataSetChanged();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        long IStickyListHeadersAdapter.GetHeaderId(int position)
        {
            // Registrations on the same calendar day get the same midnight tick count and share
            // one header.
            return CustomerReportList[position].RegistrationDate.Date.Ticks;
        }

        View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            var customer = this[position];
            ViewHolderForReportsStickyHeader holderStickyHeader = null;
            if (convertView == null)
            {
                holderStickyHeader = new ViewHolderForReportsStickyHeader();
                convertView = context.LayoutInflater.Inflate(Resource.Layout.activity_stickyheader_reports, parent, false);
                holderStickyHeader.DateText = convertView.FindViewById(Resource.Id.reports_header_date) as TextView;
                convertView.Tag = holderStickyHeader;
            }
            else
            {
                holderStickyHeader = (ViewHolderForReportsStickyHeader)convertView.Tag;
            }
            holderStickyHeader.DateText.Text = customer.RegistrationDate.ToString("dddd, MMM dd, yyyy");
            return convertView;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = convertView;
            var tempObject = this[position];
            if (item == null)
            {
                // Uses its own row layout, but it also has a customerName view, so that id is
                // looked up as in the alert adapter.
                item = context.LayoutInflater.Inflate(Resource.Layout.activity_list_login_reports, null);

                holder = new ViewHolderForCustomerPayment();
                holder.EmailText = item.FindViewById(Resource.Id.login_report_emailid) as TextView;
                holder.CustomerText = item.FindViewById(Resource.Id.customerName) as TextView;
                holder.RegistrationDateText = item.FindViewById(Resource.Id.login_report_registration_date) as TextView;
                item.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForCustomerPayment)item.Tag;
            }
            // The time of day only; the header above holds the date.
            holder.RegistrationDateText.Text = tempObject.RegistrationDate.ToString("hh:mmtt");
            holder.CustomerText.Text = tempObject.CustomerFirstName + " " + tempObject.CustomerLastName;
            // CustomerUserName goes into the view held as EmailText.
            holder.EmailText.Text = tempObject.CustomerUserName;
            return item;
        }

        class ViewHolderForCustomerPayment : Java.Lang.Object
        {
            public TextView CustomerText;
            public TextView EmailText;
            public TextView RegistrationDateText;
        }
        class ViewHolderForReportsStickyHeader : Java.Lang.Object
        {
            public TextView DateText;
        }
    }

    /// <summary>
    /// Lists credit charges grouped by the day of ChargeDate. Each row shows the charge time, what
    /// was charged for, the message, the status and the amount, with the status text coloured by
    /// its value.
    /// </summary>
    public class CustomAdapterForCreditChargeReports : BaseAdapter<CreditChargesReport>, IStickyListHeadersAdapter
    {
        public List<CreditChargesReport> CreditChargesReportList;
        public List<CreditChargesReport> FilterList;
        public LayoutInflater inflater;
        public Activity context;
        ViewHolderForCustomerPayment holder;
        public CustomAdapterForCreditChargeReports(Activity context, List<CreditChargesReport> CreditChargesReportList)
        {
            this.context = context;
            this.CreditChargesReportList = CreditChargesReportList;
            this.FilterList = CreditChargesReportList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }
        public override CreditChargesReport this[int position]
        {
            get
            {
                return CreditChargesReportList[position];
            }
        }
        public override int Count => CreditChargesReportList.Count;
        public override long GetItemId(int position)
        {
            return position;
        }

        public void GetFilter(string str)
        {
            // Searches ChargedFor and CreditStatus after lowercasing both sides, so typing
            // "charged" also matches rows whose status is "Charged".
            CreditChargesReportList = FilterList.Where(p => p.ChargedFor.ToLower().Contains(str.ToLower()) || p.CreditStatus.ToLower().Contains(str.ToLower())).ToList();
            this.NotifyDataSetChanged();
        }

        long IStickyListHeadersAdapter.GetHeaderId(int position)
        {
            // Charges on the same day share a midnight tick id and so appear under one header.
            return CreditChargesReportList[position].ChargeDate.Date.Ticks;
        }

        View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            var customer = this[position];
            ViewHolderForReportsStickyHeader holderStickyHeader = null;
            if (convertView == null)
            {
                holderStickyHeader = new ViewHolderForReportsStickyHeader();
                convertView = context.LayoutInflater.Inflate(Resource.Layout.activity_stickyheader_reports, parent, false);
                holderStickyHeader.DateText = convertView.FindViewById(Resource.Id.reports_header_date) as TextView;
                convertView.Tag = holderStickyHeader;
            }
            else
            {
                holderStickyHeader = (ViewHolderForReportsStickyHeader)convertView.Tag;
            }
            holderStickyHeader.DateText.Text = customer.ChargeDate.ToString("dddd, MMM dd, yyyy");
            return convertView;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = convertView;
            var tempObject = this[position];
            if (item == null)
            {
                item = context.LayoutInflater.Inflate(Resource.Layout.activity_list_view_credit_charges_reports, null);

                holder = new ViewHolderForCustomerPayment();
                holder.CreditStatusText = item.FindViewById(Resource.Id.credit_charges_report_activity_credit_status) as TextView;
                holder.ChargeStatusText = item.FindViewById(Resource.Id.credit_charges_report_activity_charged_for) as TextView;
                holder.CreditDetailText = item.FindViewById(Resource.Id.credit_charges_report_activity_detail) as TextView;
                holder.ChargeDateText = item.FindViewById(Resource.Id.credit_charges_report_activity_charged_date) as TextView;
                holder.AmountText = item.FindViewById(Resource.Id.credit_charges_report_activity_amount) as TextView;
                item.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForCustomerPayment)item.Tag;
            }
            holder.ChargeDateText.Text = tempObject.ChargeDate.ToString("hh:mmtt");
            holder.ChargeStatusText.Text = "Charged For: "+tempObject.ChargedFor;
            holder.CreditDetailText.Text = tempObject.Message;
            // An exact, case-sensitive comparison; any other value, including "charged" in lower
            // case, takes the red branch. Both branches set the same text, and only the status
            // colour differs.
            if (tempObject.CreditStatus == "Charged")
            {
                // Parses the hex string into a green colour for charged rows.
                holder.CreditStatusText.SetTextColor(Android.Graphics.Color.ParseColor("#20bc56"));
                holder.CreditStatusText.Text = $"Status: {tempObject.CreditStatus}";
                // AmountCharged is interpolated with its default formatting; no currency symbol is
                // added here.
                holder.AmountText.Text = $"Charged Amount: {tempObject.AmountCharged}";
            }
            else
            {
                holder.CreditStatusText.SetTextColor(Android.Graphics.Color.Red);
                holder.CreditStatusText.Text = $"Status: {tempObject.CreditStatus}";
                holder.AmountText.Text = $"Charged Amount: {tempObject.AmountCharged}";
            }
            return item;
        }

        class ViewHolderForCustomerPayment : Java.Lang.Object
        {
            public TextView CreditStatusText;
            public TextView ChargeStatusText;
            public TextView CreditDetailText;
            public TextView ChargeDateText;
            public TextView AmountText;
        }
        class ViewHolderForReportsStickyHeader : Java.Lang.Object
        {
            public TextView DateText;
        }
    }

    /// <summary>
    /// Lists call and text records grouped by the day of SentOn. Each row shows the recipient, the
    /// send time, the message type and the first delivery status.
    /// </summary>
    public class CustomAdapterForSmsReports : BaseAdapter<CallAndTextReport>, IStickyListHeadersAdapter
    {
        public List<CallAndTextReport> CallAndTextReportList;
        public List<CallAndTextReport> FilterList;
        public LayoutInflater inflater;
        public Activity context;
        ViewHolderForCustomerPayment holder;
        public CustomAdapterForSmsReports(Activity context, List<CallAndTextReport> CallAndTextReportList)
        {
            this.context = context;
            this.CallAndTextReportList = CallAndTextReportList;
            this.FilterList = CallAndTextReportList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public void GetFilter(string str)
        {
            // Searches the recipient, the contact number and the type, case-insensitively; the
            // contact number is searched even though the row does not display it.
            CallAndTextReportList = FilterList.Where(p => p.SentTo.ToLower().Contains(str.ToLower()) || p.ContactNumber.ToLower().Contains(str.ToLower()) || p.Type.ToLower().Contains(str.ToLower())).ToList();
            this.NotifyDataSetChanged();
        }

        public override CallAndTextReport this[int position]
        {
            get
            {
                return CallAndTextReportList[position];
            }
        }
        public override int Count => CallAndTextReportList.Count;
        public override long GetItemId(int position)
        {
            return position;
        }

        long IStickyListHeadersAdapter.GetHeaderId(int position)
        {
            // Messages sent on the same day share a midnight tick id and sit under one header.
            return CallAndTextReportList[position].SentOn.Date.Ticks;
        }

        View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            var customer = this[position];
            ViewHolderForReportsStickyHeader holderStickyHeader = null;
            if (convertView == null)
            {
                holderStickyHeader = new ViewHolderForReportsStickyHeader();
                convertView = context.LayoutInflater.Inflate(Resource.Layout.activity_stickyheader_reports, parent, false);
                holderStickyHeader.DateText = convertView.FindViewById(Resource.Id.reports_header_date) as TextView;
                convertView.Tag = holderStickyHeader;
            }
            else
            {
                holderStickyHeader = (ViewHolderForReportsStickyHeader)convertView.Tag;
            }
            holderStickyHeader.DateText.Text = customer.SentOn.ToString("dddd, MMM dd, yyyy");
            return convertView;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = convertView;
            var tempObject = this[position];
            if (item == null)
            {
                item = context.LayoutInflater.Inflate(Resource.Layout.activity_list_view_sms_reports, null);

                holder = new ViewHolderForCustomerPayment();
                holder.SendToText = item.FindViewById(Resource.Id.sms_reports_activity_send_to) as TextView;
                holder.SentOnText = item.FindViewById(Resource.Id.sms_reports_activity_send_on) as TextView;
                holder.SentForText = item.FindViewById(Resource.Id.sms_reports_activity_send_for) as TextView;
                holder.StatusText = item.FindViewById(Resource.Id.sms_booking_sent_status) as TextView;
                item.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForCustomerPayment)item.Tag;
            }
            holder.SendToText.Text = "Sent to: "+tempObject.SentTo;
            // The time of day only, in 12-hour form with the designator, as in the other adapters.
            holder.SentOnText.Text = tempObject.SentOn.ToString("hh:mmtt");
            holder.SentForText.Text = "Sent For: "+tempObject.Type;
            // Only the first DeliveryStatus entry is shown, so each item needs at least one entry.
            holder.StatusText.Text = tempObject.DeliveryStatus[0];
            return item;
        }

        class ViewHolderForCustomerPayment : Java.Lang.Object
        {
            public TextView SendToText;
            public TextView SentOnText;
            public TextView SentForText;
            public TextView StatusText;
        }
        class ViewHolderForReportsStickyHeader : Java.Lang.Object
        {
            public TextView DateText;
        }
    }
}
