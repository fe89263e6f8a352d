/*
 * Binds a list of bookings to a sticky-header list in the calendar's week view. Rows are grouped
 * under one header per calendar day, and each row shows the first appointment of its booking:
 * time, service, staff, client, cost, resource and status. Binding a row also moves the owning
 * activity's week calendar selection to that booking's day. Tapping a row plays a shrink animation
 * whose end action serializes the booking and opens a single or group appointment details screen.
 * The header's add button opens the add-appointment screen preset to that day and to the first
 * staff and service in the activity's filter, also started for result with request code 1.
 */
using System.Collections.Generic;
using System.Linq;

using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Android.Content;
using TalreRia.Core;
using MaterialCalendarLibrary;
using StickyListHeaders;
using System;
using Android.Graphics;
using Android.App;
using Android.Support.V4.Content;
using Android.Graphics.Drawables;

namespace PrideRio.Droid
{
    /// <summary>
    /// Every item is a Booking read from mlist; the same list backs Count, the indexer, header ids
    /// and row binding, so its order decides both row order and how neighbouring rows share
    /// headers.
    /// </summary>
    public class CustomAdapterForWeekViewAppointmentList: BaseAdapter<Booking>, IStickyListHeadersAdapter
    {
        CalendarViewActivity mContext;
        /// <summary>
        /// Public and replaced by the constructor's list, so the caller and the adapter read the
        /// same list instance.
        /// </summary>
        public List<Booking> mlist = new List<Booking>();
        public bool IsAllSelected;
        /// <summary>
        /// Icon font for the glyph views and the notification button; both typefaces are loaded
        /// from assets once per adapter instance rather than once per row.
        /// </summary>
        Android.Graphics.Typeface font = Android.Graphics.Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        Android.Graphics.Typeface TextFont = Android.Graphics.Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
        /// <summary>
        /// Holds the mutated background of the row most recently bound in GetView and is reassigned
        /// on each call.
        /// </summary>
        GradientDrawable drawable;
        /// <summary>
        /// Captured once in the constructor; GetView computes the Today/Yesterday/Tomorrow labels
        /// against this date, not against the clock at bind time.
        /// </summary>
        DateTime currentDate;
        public CustomAdapterForWeekViewAppointmentList(CalendarViewActivity mContext, List<Booking> list)
        {
            this.mContext = mContext;
            this.mlist = list;
            this.currentDate = System.DateTime.Today.Date;

        }
        /// <summary>
        /// The row id is just the position, so ids shift whenever mlist changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get
            {
                return mlist.Count;
            }
        }

        public override Booking this[int index]
        {
            get
            {
                return mlist[index];
            }
        }
        /// <summary>
        /// Bookings on the same calendar day yield the same id (the ticks of that day's midnight).
        /// For example, bookings at 09:00 and 14:30 on one date both return that date's Ticks and
        /// so share a header; the time of day never changes the id.
        /// </summary>
        long IStickyListHeadersAdapter.GetHeaderId(int position)
        {
            var booking = mlist[position];
            return booking.AppointmentStartTime.Date.Ticks;
        }
        /// <summary>
        /// Reuses a recycled header through the holder in its Tag; the date text and the add-button
        /// listener are rebound on every call, so a recycled header never keeps a previous day.
        /// </summary>
        View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            var booking = this[position];
            WeekViewHeader mHolder = null;

            if (convertView == null)
            {
                mHolder = new WeekViewHeader();
                convertView = mContext.LayoutInflater.Inflate(Resource.Layout.CalendarHeader, parent, false);
                mHolder.DateText = convertView.FindViewById<TextView>(Resource.Id.dateLabel);
                mHolder.AddButton = convertView.FindViewById<Button>(Resource.Id.addButton);
                convertView.Tag = mHolder;
            }
            else
            {
                mHolder = (WeekViewHeader)convertView.Tag;
            }

            // Full weekday name, abbreviated month, two-digit day and four-digit year.
            mHolder.DateText.Text = booking.AppointmentStartTime.ToString("dddd, MMM dd, yyyy");
            // Passes the booking's full start time; AddButtonClick later sends only its date part.
            mHolder.AddButton.SetOnClickListener(new AddButtonClick(booking.AppointmentStartTime, mContext));
            return convertView;
        }
        /// <summary>
        /// Unlike the header, the row inflates a fresh layout on every call and stores no holder in
        /// Tag, so every view below is looked up and set from scratch.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var booking = this[position];
            // Binding a row clears the calendar's current selection and selects this booking's
            // day, so the highlighted day follows whichever row the list bound last.
            mContext.WeekMaterialCalendar.SetDateSelected(mContext.WeekMaterialCalendar.SelectedDate, false);
            // The month is passed minus one, so an appointment in March (3) is sent as 2, the
            // zero-based month index that CalendarDay.From takes.
            mContext.WeekMaterialCalendar.SetDateSelected(MaterialCalendarLibrary.CalendarDay.From(booking.AppointmentStartTime.Year, booking.AppointmentStartTime.Month - 1, booking.AppointmentStartTime.Day), true);
            // A booking without an appointment list renders as the placeholder EmptyView layout
            // and skips all remaining binding.
            if (booking.Appointments == null)
            {
                convertView = mContext.LayoutInflater.Inflate(Resource.Layout.EmptyView, parent, false);
                return convertView;
            }
            // Only the first appointment supplies service, staff, time, cost, resource and colour;
            // a non-null list is expected to hold at least one entry.
            var data = this[position].Appointments[0];
            WeekViewElement elem = null;

            elem = new WeekViewElement();
            convertView = mContext.LayoutInflater.Inflate(Resource.Layout.WeekList, parent, false);
            elem.timeLabel = convertView.FindViewById<TextView>(Resource.Id.timeLabel);
            elem.serviceNameLabel = convertView.FindViewById<TextView>(Resource.Id.serviceNameLabel);
            elem.StaffNameLabel = convertView.FindViewById<TextView>(Resource.Id.StaffNameLabel);
            elem.staffNameText = convertView.FindViewById<TextView>(Resource.Id.staffNameText);
            elem.statusNameLabel = convertView.FindViewById<TextView>(Resource.Id.statusNameLabel);
            elem.clientNameLabel = convertView.FindViewById<TextView>(Resource.Id.clientNameLabel);
            elem.ResourceNameText = convertView.FindViewById<TextView>(Resource.Id.ResourceNameText);
            elem.ResourceNameLabel = convertView.FindViewById<TextView>(Resource.Id.ResourceNameLabel);
            elem.costLabel = convertView.FindViewById<TextView>(Resource.Id.costLabel);
            elem.dayLabel = convertView.FindViewById<TextView>(Resource.Id.dayLabel);
            elem.dateTimeLinearLayout = convertView.FindViewById<LinearLayout>(Resource.Id.dateTimeLinearLayout);
            elem.statusNameText = convertView.FindViewById<TextView>(Resource.Id.statusNameText);
            elem.ResourceNameLinearLayout = convertView.FindViewById<LinearLayout>(Resource.Id.ResourceNameLinearLayout);
            elem._clientNameImage = convertView.FindViewById<TextView>(Resource.Id._clientNameImage);
            elem._serviceNameImage = convertView.FindViewById<TextView>(Resource.Id._serviceNameImage);
            elem.viewLayout = convertView.FindViewById<LinearLayout>(Resource.Id.viewLayout);
            elem.NotificationButton = convertView.FindViewById<Button>(Resource.Id.notifButton);
            elem._serviceNameImage.Typeface = font;
            elem._clientNameImage.Typeface = font;
            elem.NotificationButton.Typeface = font;
            elem.NotificationButton.Visibility = Android.Views.ViewStates.Invisible;
            elem.timeLabel.Typeface = TextFont;
            elem.serviceNameLabel.Typeface = TextFont;
            elem.StaffNameLabel.Typeface = TextFont;
            elem.staffNameText.Typeface = TextFont;
            elem.statusNameLabel.Typeface = TextFont;
            elem.clientNameLabel.Typeface = TextFont;
            elem.ResourceNameText.Typeface = TextFont;
            elem.costLabel.Typeface = TextFont;
            elem.ResourceNameLabel.Typeface = TextFont;
            elem.dayLabel.Typeface = TextFont;
            elem.statusNameText.Typeface = TextFont;
            // Mutate gives this row its own copy of the drawable state, so setting the service
            // colour below does not recolour other rows that share the same background resource.
            drawable = (GradientDrawable)elem.viewLayout.Background.Mutate();
            elem.serviceNameLabel.Text = FormatHelper.ProperCase(data.ServiceName);
            elem.staffNameText.Text = FormatHelper.ProperCase(data.StaffName);
            elem.timeLabel.Text = data.AppointmentStartTime.ToString("hh:mm tt").ToLower();
            // A zero cost hides the label but keeps its space (Invisible, not Gone). Any other
            // cost is shown, prefixed by the currency symbol when one is set: with symbol "$" and
            // cost 25, the text is "$" followed by the formatted 25.
            if (data.Cost != 0)
            {
                if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                {
                    elem.costLabel.Visibility = Android.Views.ViewStates.Visible;
                    elem.costLabel.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(data.Cost);
                }
                else
                {
                    elem.costLabel.Visibility = Android.Views.ViewStates.Visible;
                    elem.costLabel.Text = FormatHelper.SetDecimalFormat(data.Cost).ToString();
                }
            }
            else
            {
                elem.costLabel.Visibility = Android.Views.ViewStates.Invisible;
            }
            elem.clientNameLabel.Text = FormatHelper.ProperCase(data.CustomerFirstName) + " " + FormatHelper.ProperCase(data.CustomerLastName);
            // Color.ParseColor throws on an unrecognised or missing ServiceColor; the empty catch
            // then leaves the layout's default colours for the background and both glyphs.
            try
            {
                drawable.SetColor((int)Color.ParseColor(data.ServiceColor));
                elem._clientNameImage.SetTextColor(Color.ParseColor(data.ServiceColor));
                elem._serviceNameImage.SetTextColor(Color.ParseColor(data.ServiceColor));
            }
            catch { }

            // With no resource name the resource row is hidden as Invisible, so the row keeps its
            // height.
            if (!string.IsNullOrEmpty(data.ResourceName))
            {
                elem.ResourceNameLinearLayout.Visibility = Android.Views.ViewStates.Visible;
                elem.ResourceNameText.Text = data.ResourceName;
            }
            else
            {
                elem.ResourceNameLinearLayout.Visibility = Android.Views.ViewStates.Invisible;
            }
            // Counts whole days from the appointment date to the adapter's captured date: 0 gives
            // Today, 1 Yesterday, -1 Tomorrow. A captured date of the 10th and an appointment on
            // the 12th gives -2, which falls to the day and full month name format.
            switch ((currentDate - data.AppointmentStartTime.Date).Days)
            {
                case 0:
                    elem.dayLabel.Text = "Today";
                    break;
                case 1:
                    elem.dayLabel.Text = "Yesterday";
                    break;
                case -1:
                    elem.dayLabel.Text = "Tomorrow";
                    break;
                default:
                    elem.dayLabel.Text = data.AppointmentStartTime.ToString("dd MMMMM");
                    break;
            }
            // Upcoming means the start time has not yet passed on the live clock, so a slot
            // earlier today counts as past and gets the white background with grey text below.
            if (data.AppointmentStartTime.Date >= System.DateTime.Today && data.AppointmentStartTime >= System.DateTime.Now)
            {//upcoming appointments
                try
                {
                    elem.dateTimeLinearLayout.SetBackgroundColor(Color.ParseColor(data.ServiceColor));
                }
                catch
                {

                }
                elem.timeLabel.SetTextColor(Color.White);
                elem.costLabel.SetTextColor(Color.White);
                elem.dayLabel.SetTextColor(Color.ParseColor("#CCFFFFFF"));
            }
            else//past appointments
            {
                elem.dateTimeLinearLayout.SetBackgroundColor(Color.White);
                elem.timeLabel.SetTextColor(Color.ParseColor("#2a2a2a"));
                elem.costLabel.SetTextColor(Color.ParseColor("#666666"));

                elem.dayLabel.SetTextColor(Color.ParseColor("#c7c7c7"));
            }
            // The grouped form of the whole booking supplies the status and the client text, and
            // it is what a tap on the row hands to the details screen.
            var grouppedAppointment = TalreRia.Core.AppointmentHelper.SetGroupDetail(booking);
            if (string.IsNullOrEmpty(grouppedAppointment.AppointmentStatus))
            {
                elem.statusNameLabel.Visibility = Android.Views.ViewStates.Invisible;
                elem.statusNameText.Visibility = Android.Views.ViewStates.Invisible;
            }
            else
            {
                // Status colours: "Cancelled" is red, "Paid" is green, any other non-empty status
                // is grey. The comparison is exact and case-sensitive.
                if (grouppedAppointment.AppointmentStatus == "Cancelled")
                    elem.statusNameLabel.SetTextColor(Color.Red);
                else if (grouppedAppointment.AppointmentStatus == "Paid")
                    elem.statusNameLabel.SetTextColor(Color.ParseColor("#179C20"));
                else
                    elem.statusNameLabel.SetTextColor(Color.ParseColor("#999999"));
                elem.statusNameLabel.Text = grouppedAppointment.AppointmentStatus;
                elem.statusNameLabel.Visibility = Android.Views.ViewStates.Visible;
                elem.statusNameText.Visibility = Android.Views.ViewStates.Visible;
            }
            // Overwrites the first appointment's client name, set earlier, with the grouped
            // booking's customer detail.
            elem.clientNameLabel.Text = FormatHelper.ProperCase(grouppedAppointment.BookingCustomerDetail);
            convertView.SetOnClickListener(new ItemClickListener(mContext, grouppedAppointment));
            return convertView;
        }

        /// <summary>
        /// Holder stored in a header view's Tag, so recycled headers skip the FindViewById lookups.
        /// </summary>
        class WeekViewHeader : Java.Lang.Object
        {
            public TextView DateText;
            public Button AddButton;
        }
        /// <summary>
        /// The row's views, gathered fresh on each GetView call and not kept on the view
        /// afterwards.
        /// </summary>
        class WeekViewElement : Java.Lang.Object
        {
            public TextView _serviceNameImage;
            public TextView _clientNameImage;
            public TextView timeLabel;
            public TextView serviceNameLabel;
            public TextView staffNameText;
            public TextView StaffNameLabel;
            public TextView statusNameLabel;
            public TextView statusNameText;
            public TextView clientNameLabel;
            public TextView costLabel;
            public TextView dayLabel;
            public TextView ResourceNameText;
            public TextView ResourceNameLabel;
            public LinearLayout dateTimeLinearLayout;
            public LinearLayout viewLayout;
            public LinearLayout ResourceNameLinearLayout;
            public Button NotificationButton;
        }
        /// <summary>
        /// Captures the grouped booking at bind time, so a tap opens the data as it was when the
        /// row was drawn.
        /// </summary>
        class ItemClickListener : Java.Lang.Object, View.IOnClickListener
        {
            CalendarViewActivity _activity;
            Booking item;
            public ItemClickListener(CalendarViewActivity activity, Booking booking)
            {
                _activity = activity;
                item = booking;
            }
            public void OnClick(View v)
            {
                LinearLayout parentView = (LinearLayout)v;
                // Shrinks the tapped row toward ScaleX − 0.07 and ScaleY − 0.1 (0.93 and 0.9 from
                // a resting scale of 1), and navigation waits until this animation ends. The cast
                // expects the row's root view to be a LinearLayout.
                parentView.Animate().ScaleXBy(parentView.ScaleX).ScaleX(parentView.ScaleX - 0.07f).ScaleYBy(parentView.ScaleY).ScaleY(parentView.ScaleY - 0.1f).WithEndAction(new EndAnimationRunnable(parentView, _activity, item));
            }

        }
        class EndAnimationRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            LinearLayout parentView;
            Android.Content.Intent intent;
            Booking item;

            CalendarViewActivity activity;
            public EndAnimationRunnable(LinearLayout parentView, CalendarViewActivity activity, Booking booking)
            {
                this.parentView = parentView;
                this.item = booking;
                this.activity = activity;
            }
            /// <summary>
            /// Picks the detail screen by the number of appointments in the booking. More than one
            /// opens the group screen, otherwise the single screen opens; for example, a booking
            /// with three appointments goes to GroupAppointmentDetailsActivity. The booking travels
            /// as a JSON string under the "object" extra.
            /// </summary>
            public void Run()
            {
                try
                {
                    if (item != null)
                    {
                        var obj = JsonConvertionHelper.SerializeObjectOfBooking(item);
                        // Counts one entry per appointment; OrderId values are not compared, so
                        // repeated ids still count separately.
                        var count = item.Appointments.Select(p => p.OrderId).Count();

                        if (count > 1)
                        {
                            intent = new Intent(Android.App.Application.Context, typeof(GroupAppointmentDetailsActivity));
                        }
                        else
                        {
                            intent = new Intent(Android.App.Application.Context, typeof(AppointmentDetailsActivity));
                        }
                       
                        intent.PutExtra("object", obj);//serialized booking
                        // Uses request code 1, the same code AddButtonClick uses.
                        activity.StartActivityForResult(intent,1);
                    }
                }
                catch
                {

                }
                // Runs after the try block whether or not the launch succeeded, returning the row
                // to full size.
                parentView.Animate().ScaleX(1).ScaleY(1);
            }
        }
        /// <summary>
        /// Bound to one header's day; opens the add-appointment screen for that day.
        /// </summary>
        class AddButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            System.DateTime dateTime;
            CalendarViewActivity activity;

            public AddButtonClick(System.DateTime dateTime, CalendarViewActivity activity)
            {
                this.dateTime = dateTime;
                this.activity = activity;
            }

            public void OnClick(View v)
            {
                Android.Content.Intent intent = new Android.Content.Intent(activity, typeof(AddAppointmentActivity));
                // Only the date part is sent, as zero-padded month/day/year text; the booking's
                // time is dropped.
                intent.PutExtra("date", dateTime.ToString("MM/dd/yyyy"));
                // Only the first selected staff member and the first selected service are
                // forwarded; a null or empty selection adds no extra.
                if (activity.FilterVm.SelectedStaff != null && activity.FilterVm.SelectedStaff.Count > 0)
                {
                    intent.PutExtra("staff", JsonConvertionHelper.SerializeObjectOfStaff(activity.FilterVm.SelectedStaff[0]));
                }
                if (activity.FilterVm.SelectedService != null && activity.FilterVm.SelectedService.Count > 0)
                {
                    intent.PutExtra("service", JsonConvertionHelper.SerializeObjectOfService(activity.FilterVm.SelectedService[0]));
                }
                activity.StartActivityForResult(intent, 1);
            }
        }


    }
}
