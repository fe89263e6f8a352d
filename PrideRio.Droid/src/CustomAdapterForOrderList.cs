/*
 * Feeds a list view of bookings in which date header rows are mixed in with booking rows. The
 * caller fills it through addSection and addItem. These append to AppointmentList and to a
 * parallel totalCount list, whose 1 or 0 marks each position as a header or a booking. GetView
 * reads that flag through getItemViewType and binds one recycled layout in one of two shapes.
 * Booking rows take the client name, booking type text and add-on price from the owning activity's
 * Vm, and their buttons get click listeners bound to that row's booking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using Android.Graphics;
using PrideRio.Core.Data.Models;
using Android.OS;

namespace PrideRio.Droid
{
	public class CustomAdapterForOrderList : BaseAdapter<BookingFeed>
	{
		/// <summary>
		/// Owning activity; its Vm supplies the customer name, booking type text and add-on price
		/// used when binding rows.
		/// </summary>
		public OrderListActivity context;
		private const int TYPE_ITEM = 0;
		private const int TYPE_SEPARATOR = 1;
		private ViewHolderForOrderElement holder;
		/// <summary>
		/// Row data by list position; a header row holds the booking that opened its date, and only
		/// that booking's start time is shown for it.
		/// </summary>
		public List<BookingFeed> AppointmentList = new List<BookingFeed>();
		/// <summary>
		/// Calendar dates that already have a header row, so that addSection adds at most one
		/// header per date.
		/// </summary>
		public List<DateTime> dateTimeList = new List<DateTime>();
		public LayoutInflater inflater;
		public DateTime previousDateTime;
		/// <summary>
		/// Parallel to AppointmentList with one entry per row: 1 for a date header, 0 for a
		/// booking; both lists are appended together so their indexes stay aligned.
		/// </summary>
		private List<int> totalCount = new List<int>();

		private Typeface TextFont = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
		private Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
		private Typeface light = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
		public int itemPosition;


		public CustomAdapterForOrderList(OrderListActivity context)
		{
			this.context = context;

			this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			this.itemPosition = 0;
		}

		/// <summary>
		/// Adds a header row only for the first booking seen on a calendar date, comparing the
		/// time-stripped start time; a second booking on the same date adds nothing here, and the
		/// booking row itself comes only from addItem.
		/// </summary>
		public void addSection(BookingFeed item)
		{
            var getDates = dateTimeList.Where(p=> p == item.AppointmentStartTime.Date).ToList();
            if (getDates.Count <= 0)
            {
                this.dateTimeList.Add(item.AppointmentStartTime.Date);
                this.AppointmentList.Add(item);
                this.totalCount.Add(1);
            }
           
		}

		public void addItem(BookingFeed item)
		{
			this.AppointmentList.Add(item);
			this.totalCount.Add(0);
		}

		#region StickyGridHeaders Adapter implementation

		public override long GetItemId(int position)
		{
			return position;
		}

		public override BookingFeed this[int index]
		{
			get { return AppointmentList[index]; }
		}


		public BookingFeed getItem(int position)
		{
			return this.AppointmentList[position];
		}

		public override int Count {
			get { return AppointmentList.Count; }
		}

		/// <summary>
		/// Reads the totalCount flag for the position; a position past the end of totalCount
		/// throws, since only addSection and addItem fill it.
		/// </summary>
		public int getItemViewType(int position)
		{
			if (this.totalCount[position] == 0)
				return TYPE_ITEM;

			return TYPE_SEPARATOR;
		}

		#endregion

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			int RowType = getItemViewType(position);
			BookingFeed item = this[position];

			// Child views are found and fonts set only for a newly inflated view; a recycled view
			// brings its holder back through Tag, so this work happens once per view, not once per
			// bind.
			if (convertView == null)
			{
				convertView = inflater.Inflate(Resource.Layout.HistoryBookingsListItem, null);
				holder = new ViewHolderForOrderElement();
				holder.BookingTopLayout = convertView.FindViewById(Resource.Id.BookingTopLayout) as LinearLayout;
				holder.bookingStatus = convertView.FindViewById(Resource.Id.bookingStatus) as TextView;
				holder.timeLabel = convertView.FindViewById(Resource.Id.Time_Label) as TextView;
				holder.serviceNameLabel = convertView.FindViewById(Resource.Id.serviceAndProduct_Label) as TextView;
				holder.staffNameLabel = convertView.FindViewById(Resource.Id.staffName_Label) as TextView;
				holder.statusNameLabel = convertView.FindViewById(Resource.Id.status_Label) as TextView;
				holder.clientNameLabel = convertView.FindViewById(Resource.Id.clientName_Label) as TextView;
				holder.costLabel = convertView.FindViewById(Resource.Id.cost_Label) as TextView;
				holder.dayLabel = convertView.FindViewById(Resource.Id.day_Label) as TextView;
				holder.dateTimeLinearLayout = convertView.FindViewById(Resource.Id.dateTimeLinearLayout) as LinearLayout;
				holder._clientNameImage = convertView.FindViewById(Resource.Id.client_Image) as TextView;
				holder._serviceNameImage = convertView.FindViewById(Resource.Id.serviceandproduct_Image) as TextView;
				holder.viewLayout = convertView.FindViewById(Resource.Id.viewLayout) as LinearLayout;
				holder.DateText = convertView.FindViewById(Resource.Id.DateText) as TextView;
				holder.RescheduleButton = convertView.FindViewById(Resource.Id.rescheduleBtn) as Button;
				holder.CancelButton = convertView.FindViewById(Resource.Id.cancelBtn) as Button;
                holder.AddonLabel = convertView.FindViewById(Resource.Id.AddonLabel) as TextView;
				holder.RescheduleButton.Typeface = light;
				holder.CancelButton.Typeface = light;
				holder.bookingStatus.Typeface = TextFont;
				holder.DateText.SetTypeface(TextFont, TypefaceStyle.Bold);
				holder.costLabel.Typeface = TextFont;
				holder.staffNameLabel.Typeface = light;
				holder.statusNameLabel.Typeface = TextFont;
				holder.serviceNameLabel.Typeface = light;
				holder.timeLabel.Typeface = TextFont;
				holder.clientNameLabel.Typeface = light;
				holder._serviceNameImage.Typeface = font;
				holder._clientNameImage.Typeface = font;

				convertView.Tag = holder;
			}
			else {
				holder = (ViewHolderForOrderElement)convertView.Tag;
			}
			switch (RowType)
			{
				case TYPE_ITEM:

					// Both row shapes share one layout, so each branch sets the visibility of the
					// parts the other branch changes; without this a recycled header view would
					// keep its booking section hidden.
					holder.BookingTopLayout.Visibility = ViewStates.Visible;
					holder.serviceNameLabel.Text = FormatHelper.ProperCase(item.ServiceName);
					// The client name comes from the activity's current order, not from the
					// booking, so every booking row shows the same name.
					holder.clientNameLabel.Text = FormatHelper.ProperCase(context.Vm.Order.Customer.FullName);
					holder.staffNameLabel.Text = FormatHelper.ProperCase(item.StaffName);
					holder.DateText.Visibility = ViewStates.Gone;
					// 12-hour time with AM/PM, uppercased; a 14:05 start shows as 02:05 PM.
					holder.timeLabel.Text = (item.AppointmentStartTime).ToString("hh:mm tt").ToUpper();
					holder.dayLabel.Text = (item.AppointmentStartTime).ToString("dd MMMMM").ToUpper() ;
					var typeImage = context.Vm.GetBookingTypeMessage(item);


					holder.bookingStatus.Text = typeImage.ToUpper();

                    var price = context.Vm.CalculateAddons(item);

                    // CalculateAddons returns text; exactly "0" means no add-ons and leaves the
                    // label blank, and anything else is shown after the currency symbol.
                    if (price != "0")
                        holder.AddonLabel.Text = MainApp.CurrencySymbol+price;
                    else
                        holder.AddonLabel.Text = "";

					// The cost line is hidden only when the cost's string form is exactly "0".
					if (item.Cost.ToString() != "0")
					{
						holder.costLabel.Visibility = ViewStates.Visible;
						holder.costLabel.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(item.Cost).ToString();
					}
					else
						holder.costLabel.Visibility = ViewStates.Gone;

					// Compared against the type text before it was uppercased; cancelled bookings
					// get no reschedule or cancel buttons.
					if (typeImage == "Cancelled")
					{
						holder.RescheduleButton.Visibility = ViewStates.Gone;
						holder.CancelButton.Visibility = ViewStates.Gone;
					}
					else
					{
						holder.RescheduleButton.Visibility = ViewStates.Visible;
						holder.CancelButton.Visibility = ViewStates.Visible;
					}
					// Listeners are replaced on every bind because the view may be recycled from
					// another position and must act on this row's booking.
					holder.RescheduleButton.SetOnClickListener(new RescheduleButtonClick(this, item));
					holder.CancelButton.SetOnClickListener(new CancelButtonClick(this, item));
					break;

				case TYPE_SEPARATOR:
					holder.BookingTopLayout.Visibility = ViewStates.Gone;
					holder.DateText.Visibility = ViewStates.Visible;
					// Header rows show only the date of the booking that opened the section, as
					// weekday, short month, day and year, in white.
					holder.DateText.Text = item.AppointmentStartTime.ToString("dddd, MMM dd, yyyy");
					holder.DateText.SetTextColor(Android.Graphics.Color.White);
					break;

			}

			return convertView;
		}
	}
}
