/*
 * Builds a month list in which date header rows and booking rows share one adapter and one row
 * layout. The activity calls addSection for each day and then addItem for each of that day's
 * bookings. Both methods append to BookingList and, at the same index, to totalCount, which marks
 * the row as a header (1) or a booking (0). GetView reads that mark through getItemViewType and
 * shows or hides parts of the layout. Headers show only the date. Booking rows show the first
 * appointment's time, service, staff, cost, resource and day label, plus a status and customer
 * text taken from the group details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using TalreRia.Core;
namespace PrideRio.Droid
{
	public class CustomAdapterForMonthViewAppointmentList : BaseAdapter<Booking>
    {

        /// <summary>
        /// Row kinds returned by getItemViewType and switched on in GetView.
        /// </summary>
        private const int TYPE_ITEM = 0;
        private const int TYPE_SEPARATOR = 1;

        public MonthViewAppointmentListActivity context;

		public List<Booking> BookingList = new List<Booking>();

        public LocalNotification localNotification;
		/// <summary>
		/// Parallel to BookingList: the same index holds 1 for a header row and 0 for a booking
		/// row, so the two lists stay aligned only if rows are added through addSection and
		/// addItem.
		/// </summary>
		private List<int> totalCount = new List<int> ();
		private Typeface font = Typeface.CreateFromAsset (Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

		private Typeface TextFont = Typeface.CreateFromAsset (Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");

		public LinearLayout selectedView;
		public int selectedPosition;
		private GradientDrawable drawable;
		/// <summary>
		/// Shared across GetView calls and reassigned on every call, so it only refers to the row
		/// currently being bound.
		/// </summary>
		private ViewHolder holder;

		/// <summary>
		/// Fixed when the adapter is constructed; the Today, Yesterday and Tomorrow labels are all
		/// measured against this date.
		/// </summary>
		private DateTime currentDate;
        /// <summary>
        /// Start times of the header rows added so far, used by addSection to skip duplicates.
        /// </summary>
        public List<DateTime> dateTimeList = new List<DateTime>();

        public CustomAdapterForMonthViewAppointmentList(MonthViewAppointmentListActivity context)
        {
            localNotification = new LocalNotification();
            this.context = context;
			currentDate = DateTime.Today.Date;
        }

        public override Booking this[int position]
        {
            get { return BookingList[position]; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }

		/// <summary>
		/// Adds a header row only when no existing header has exactly the same
		/// AppointmentStartTime; a second call with an equal value adds nothing. The comparison
		/// uses the full DateTime, and the activity passes date-only values, which gives one header
		/// per day.
		/// </summary>
		public void addSection(Booking Booking)
		{
			var result = dateTimeList.Where (p =>p == Booking.AppointmentStartTime ).ToList();
            if (result.Count <= 0)
            {
                dateTimeList.Add(Booking.AppointmentStartTime);
				this.BookingList.Add (Booking);
				this.totalCount.Add (1);
            }
		}

		public void addItem(Booking item)
		{
			this.BookingList.Add (item);
			this.totalCount.Add (0);
		}

		public override int Count
		{
			get { return BookingList.Count; }
		}

		/// <summary>
		/// Any nonzero mark counts as a header. Calling this with a position outside totalCount
		/// throws.
		/// </summary>
		public int getItemViewType(int position)
		{
			if(totalCount[position] == 0)
				return CustomAdapterForMonthViewAppointmentList.TYPE_ITEM;
			else
				return CustomAdapterForMonthViewAppointmentList.TYPE_SEPARATOR;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			Booking item = this [position];
            int rowType = getItemViewType (position);

			// Both row kinds inflate the same layout, so a recycled view may come from either
			// kind. Each case therefore sets the visibility of DateText, viewLayout and TopLayout
			// again.
			if (convertView == null) 
			{
				convertView = context.LayoutInflater.Inflate (Resource.Layout.AppointmentListItem, null);

				holder = new ViewHolder ();
				holder.DateText = convertView.FindViewById(Resource.Id.dateTimeLabel) as TextView;
				holder.timeLabel = convertView.FindViewById(Resource.Id.timeLabel) as TextView;				
				holder.serviceNameLabel = convertView.FindViewById(Resource.Id.serviceNameLabel) as TextView;
				holder.StaffNameLabel = convertView.FindViewById (Resource.Id.staffNameLabel) as TextView;
				holder.staffNameText = convertView.FindViewById (Resource.Id.staffNameTextView) as TextView;

				holder.statusNameLabel = convertView.FindViewById (Resource.Id.statusNameLabel) as TextView;
				holder.clientNameLabel = convertView.FindViewById (Resource.Id.clientNameLabel) as TextView;

				holder.ResourceNameText = convertView.FindViewById (Resource.Id.resourceTextLabel) as TextView;
				holder.ResourceNameLabel = convertView.FindViewById (Resource.Id.privateNameLabel) as TextView;	
				holder.costLabel = convertView.FindViewById (Resource.Id.costLabel) as TextView;
				holder.dayLabel = convertView.FindViewById(Resource.Id.dayLabel) as TextView;
				holder.dateTimeLinearLayout = convertView.FindViewById (Resource.Id.ShadowLayout) as LinearLayout;
				holder.statusNameText = convertView.FindViewById (Resource.Id.statusNameTextView) as TextView;
				holder.ResourceNameLinearLayout = convertView.FindViewById (Resource.Id.resourceNameLinearLayout) as LinearLayout;
				holder._clientNameImage = convertView.FindViewById (Resource.Id.clientNameIconLabel) as TextView;
				holder._serviceNameImage = convertView.FindViewById (Resource.Id.serviceNameIconLabel) as TextView;
				holder.viewLayout = convertView.FindViewById (Resource.Id.colorLayout) as LinearLayout;
				holder.TopLayout = convertView.FindViewById (Resource.Id.rightSideLayout) as LinearLayout;

                holder.NotificationButton = convertView.FindViewById(Resource.Id.notificationButton) as Button;
                holder.ParentLayout = convertView.FindViewById(Resource.Id.leftSideLayout) as LinearLayout;

				holder._serviceNameImage.Typeface = font;
				holder._clientNameImage.Typeface = font;
                holder.NotificationButton.Typeface = font;
				// The notification button is hidden when a row is created, and nothing later in
				// this method makes it visible.
				holder.NotificationButton.Visibility = ViewStates.Invisible;
				holder.timeLabel.Typeface = TextFont;
				holder.serviceNameLabel.Typeface = TextFont;
				holder.StaffNameLabel.Typeface = TextFont;
				holder.staffNameText.Typeface = TextFont;
				holder.statusNameLabel.Typeface = TextFont;
				holder.clientNameLabel.Typeface = TextFont;
				holder.ResourceNameText.Typeface = TextFont;
				holder.costLabel.Typeface = TextFont;
				holder.ResourceNameLabel.Typeface = TextFont;   
				holder.dayLabel.Typeface = TextFont;   
				holder.statusNameText.Typeface = TextFont;   

				convertView.Tag = holder;
			} 
			else 
			{
				holder = (ViewHolder)convertView.Tag;
			}
			switch (rowType) {
			case CustomAdapterForMonthViewAppointmentList.TYPE_ITEM:

				// A booking row displays only its first appointment, so Appointments must contain
				// at least one entry.
				var item1 = this [position].Appointments[0];

				holder.DateText.Visibility = ViewStates.Gone;
				holder.viewLayout.Visibility = ViewStates.Visible;
				holder.TopLayout.Visibility = ViewStates.Visible;

				// Mutate gives this row's background its own drawable state, so that SetColor does
				// not recolor other rows that share the same background resource.
				drawable = (GradientDrawable)holder.viewLayout.Background.Mutate();

				holder.serviceNameLabel.Text = FormatHelper.ProperCase(item1.ServiceName);

				holder.staffNameText.Text =  FormatHelper.ProperCase(item1.StaffName);
				holder.timeLabel.Text = item1.AppointmentStartTime.ToString ("hh:mm tt").ToLower();

				// A zero cost hides the label. Any other cost is formatted and prefixed with the
				// currency symbol when one is set.
				if (item1.Cost != 0m) {
					if (!string.IsNullOrEmpty (MainApp.CurrencySymbol)) {
						holder.costLabel.Visibility = ViewStates.Visible;
						holder.costLabel.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(item1.Cost).ToString ();
					} else {
						holder.costLabel.Visibility = ViewStates.Visible;
						holder.costLabel.Text = FormatHelper.SetDecimalFormat(item1.Cost).ToString ();
					}
				} else {
					holder.costLabel.Visibility = ViewStates.Invisible;
				}
				holder.clientNameLabel.Text = FormatHelper.ProperCase(item1.CustomerFirstName) + " " + FormatHelper.ProperCase(item1.CustomerLastName);
				// Color.ParseColor throws on an empty or malformed color string. The catch then
				// leaves these colors as they were, which on a recycled row means the previous
				// row's colors.
				try {
					drawable.SetColor (Color.ParseColor (item1.ServiceColor));
					holder._clientNameImage.SetTextColor (Color.ParseColor (item1.ServiceColor));
					holder._serviceNameImage.SetTextColor (Color.ParseColor (item1.ServiceColor));
				} catch {
				}

				if (!string.IsNullOrEmpty (item1.ResourceName)) {
					holder.ResourceNameLinearLayout.Visibility = ViewStates.Visible;
					holder.ResourceNameText.Text = item1.ResourceName;
				} else {
					holder.ResourceNameLinearLayout.Visibility = ViewStates.Invisible;
				}

				// Both values are midnight dates, so Days is a whole day count. For example, an
				// appointment one day after currentDate gives -1 and "Tomorrow", while one day
				// before gives 1 and "Yesterday".
				TimeSpan span = currentDate - item1.AppointmentStartTime.Date;

                int days = span.Days;
				switch (days) {
				case 0:
					holder.dayLabel.Text = "Today";
					break;
				case 1:
					holder.dayLabel.Text = "Yesterday";
					break;
				case -1:
					holder.dayLabel.Text = "Tomorrow";
					break;
				default:				
					holder.dayLabel.Text = item1.AppointmentStartTime.ToString ("dd MMMMM");
					break;
				}
					
				// Appointments that have not yet started get the service color as background and
				// white text; earlier ones get a white background and grey text. Both branches set
				// every color, so a recycled row does not keep the other style.
				if (item1.AppointmentStartTime.Date >= DateTime.Today && item1.AppointmentStartTime >= DateTime.Now) {
					try{
						holder.dateTimeLinearLayout.SetBackgroundColor (Color.ParseColor (item1.ServiceColor));					
					}catch {}
					holder.timeLabel.SetTextColor (Color.White);
					holder.costLabel.SetTextColor (Color.White);
					holder.dayLabel.SetTextColor (Color.ParseColor ("#CCFFFFFF"));
                 } else {
					holder.dateTimeLinearLayout.SetBackgroundColor (Color.White);
					holder.timeLabel.SetTextColor (Color.ParseColor ("#2a2a2a"));
					holder.costLabel.SetTextColor (Color.ParseColor ("#666666"));
					holder.dayLabel.SetTextColor (Color.ParseColor ("#c7c7c7"));
				}

                // The status label is red for "Cancelled", green for "Paid" and grey for any other
                // text. Both status views are hidden when the status is empty.
                var group = AppointmentHelper.SetGroupDetail(item);

				if (string.IsNullOrEmpty (group.AppointmentStatus)) {
					holder.statusNameLabel.Visibility = ViewStates.Invisible;
					holder.statusNameText.Visibility = ViewStates.Invisible;
				} else {
					if (group.AppointmentStatus == "Cancelled") {
						holder.statusNameLabel.SetTextColor (Color.Red);
					} else if (group.AppointmentStatus == "Paid") {
						holder.statusNameLabel.SetTextColor (Color.ParseColor ("#179C20"));
					} else {
						holder.statusNameLabel.SetTextColor (Color.ParseColor ("#999999"));
					}
					holder.statusNameLabel.Text = group.AppointmentStatus;
					holder.statusNameLabel.Visibility = ViewStates.Visible;
					holder.statusNameText.Visibility = ViewStates.Visible;
				}
					
				// Replaces the first-name and last-name text set above with the group's customer
				// detail.
				holder.clientNameLabel.Text = FormatHelper.ProperCase(group.BookingCustomerDetail);

				break;
			case CustomAdapterForMonthViewAppointmentList.TYPE_SEPARATOR:
				
				holder.DateText.Visibility = ViewStates.Visible;
				holder.viewLayout.Visibility = ViewStates.Gone;
				holder.TopLayout.Visibility = ViewStates.Gone;
                // The header shows the full weekday name, the abbreviated month, a two-digit day
                // and the year.
                holder.DateText.Text = item.AppointmentStartTime.ToString("dddd, MMM dd, yyyy");

				break;
			}
			return convertView;
		}
    }
}
