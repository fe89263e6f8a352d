/*
 * Feeds a booking notification list in which date header rows and booking rows share one inflated
 * layout. Callers build the list with addSection and addItem. addSection appends a header entry
 * only for a day not yet seen, and addItem appends a booking entry. bookingFeedList and totalCount
 * grow together, so each position has both a feed and a marker: 1 for a header, 0 for a booking.
 * GetView reads the marker, shows either the date banner or the booking details, and slides newly
 * revealed rows up when scrolling down; FormatHelper supplies the casing and number text used in
 * the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views.Animations;


namespace PrideRio.Droid
{
    public class CustomAdapterForBookingNotification : BaseAdapter<BookingFeed>
    {
        /// <summary>
        /// Row kinds returned by getItemViewType; they correspond to the totalCount markers 0 and
        /// 1.
        /// </summary>
        private const int TYPE_ITEM = 0;
        private const int TYPE_SEPARATOR = 1;
        private int mLastPosition;
        /// <summary>
        /// Loaded once per adapter and shared by every row, rather than once per inflated view.
        /// </summary>
        private Typeface TextFont = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        private Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        private Typeface light = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        public List<BookingFeed> bookingFeedList = new List<BookingFeed>();
        public List<DateTime> dateTimeList = new List<DateTime>();
        /// <summary>
        /// Parallel to bookingFeedList: index i holds 1 if entry i is a date header and 0 if it is
        /// a booking. Both lists must stay the same length, since getItemViewType indexes this one
        /// by list position.
        /// </summary>
        private List<int> totalCount = new List<int>();
        public BookingFeedViewModel Vm;
        public Activity context;
        /// <summary>
        /// Shared field, reset at the start of each GetView call; it only carries the holder of the
        /// row being bound.
        /// </summary>
        ViewHolderForBookingsElement holder;
        public LayoutInflater inflater;
        public DateTime previousDateTime;
        public int itemPosition;
        public CustomAdapterForBookingNotification(Activity context)
        {
            this.context = context;
            Vm = new BookingFeedViewModel();
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            itemPosition = 0;
        }

        /// <summary>
        /// Adds a date header row only the first time the date of its LastActivityDateTime is seen;
        /// for a repeat no header is added.
        /// </summary>
        public void addSection(BookingFeed bookingFeed)
        {
            // Compares the date alone, as the header shows it, so feeds on the same day share one
            // header.
            var result = dateTimeList.Where(p => p.Date == bookingFeed.LastActivityDateTime.Date).ToList();
            if (result.Count <= 0)
            {
                // The header entry is the feed itself; GetView later reads only its
                // LastActivityDateTime to print the banner.
                dateTimeList.Add(bookingFeed.LastActivityDateTime);
                bookingFeedList.Add(bookingFeed);
                totalCount.Add(1);
            }
        }

        public void addItem(BookingFeed item)
        {
            // A booking shows under the nearest earlier header in the list, so for items to sit
            // under their own date, addSection for that date must come first.
            bookingFeedList.Add(item);
            totalCount.Add(0);
        }
        public override BookingFeed this[int index] => bookingFeedList[index];

        public override long GetItemId(int position)
        {
            return position;
        }
        public BookingFeed getItem(int position)
        {
            return bookingFeedList[position];
        }
        public override int Count => bookingFeedList.Count;

        /// <summary>
        /// Any nonzero marker counts as a header; position must be within totalCount or the list
        /// indexer throws.
        /// </summary>
        public int getItemViewType(int position)
        {
            if (totalCount[position] == 0)
                return TYPE_ITEM;
            return TYPE_SEPARATOR;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            int rowType = getItemViewType(position);
            var item = this[position];
            holder = null;
            if (convertView == null)
            {
                // Headers and bookings use the same layout, so a recycled view may come from
                // either kind; each case below sets the visibility of both the booking block and
                // the date text.
                convertView = inflater.Inflate(Resource.Layout.Bookings_List_Content_New, null, true);
                holder = new ViewHolderForBookingsElement();
                holder.BookingTopLayout = convertView.FindViewById(Resource.Id.booking_Header_LinearLayout) as LinearLayout;
                holder.bookingStatus = convertView.FindViewById(Resource.Id.bookingStatus) as TextView;
                holder.timeLabel = convertView.FindViewById(Resource.Id.TimeLabel) as TextView;
                holder.serviceNameLabel = convertView.FindViewById(Resource.Id.serviceNameLabel) as TextView;
                holder.staffNameLabel = convertView.FindViewById(Resource.Id.staffNameLabel) as TextView;
                holder.statusNameLabel = convertView.FindViewById(Resource.Id.statusNameLabel) as TextView;
                holder.clientNameLabel = convertView.FindViewById(Resource.Id.clientNameLabel) as TextView;
                holder.costLabel = convertView.FindViewById(Resource.Id.costLabel) as TextView;
                holder.dayLabel = convertView.FindViewById(Resource.Id.DayLabel) as TextView;
                holder.dateTimeLinearLayout = convertView.FindViewById(Resource.Id.dateTimeLinearLayout) as LinearLayout;
                holder.bookingTime = convertView.FindViewById(Resource.Id.bookingtime_Holder) as TextView;
                holder._clientNameImage = convertView.FindViewById(Resource.Id._ClientNameImage) as TextView;
                holder._serviceNameImage = convertView.FindViewById(Resource.Id._serviceNameImage) as TextView;
                holder.viewLayout = convertView.FindViewById(Resource.Id.ViewLayout) as LinearLayout;
                holder.DateText = convertView.FindViewById(Resource.Id.DateforList) as TextView;
                holder.bookingStatus.Typeface = TextFont;
                holder.DateText.SetTypeface(TextFont, TypefaceStyle.Bold);
                holder.bookingTime.Typeface = TextFont;
                holder.costLabel.Typeface = TextFont;
                holder.staffNameLabel.Typeface = light;
                holder.statusNameLabel.Typeface = TextFont;
                holder.serviceNameLabel.Typeface = light;
                holder.timeLabel.Typeface = TextFont;
                holder.clientNameLabel.Typeface = light;
                holder.bookingTime.Typeface = light;
                holder._serviceNameImage.Typeface = font;
                holder._clientNameImage.Typeface = font;
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForBookingsElement)convertView.Tag;
            }
            switch (rowType)
            {
                case TYPE_ITEM:
                    holder.BookingTopLayout.Visibility = ViewStates.Visible;
                    holder.serviceNameLabel.Text = FormatHelper.ProperCase(item.ServiceName);
                    // Whole days from the appointment date to today, ignoring times: 0 is today, 1
                    // is yesterday and -1 is tomorrow. An appointment three days ahead gives -3
                    // and falls to the full-date format.
                    int day = (DateTime.Now.Date - item.AppointmentBookingTime.Date).Days;
                    if (day == 0)
                    {
                        holder.bookingTime.Text = Vm.GetBookingTypeMessage(item) + ":Today@ " + item.AppointmentBookingTime.ToString("h:mm tt");
                    }
                    else if (day == 1)
                    {
                        holder.bookingTime.Text = Vm.GetBookingTypeMessage(item) + ":Yesterday@ " + item.AppointmentBookingTime.ToString("h:mm tt");
                    }
                    else if (day == -1)
                    {
                        holder.bookingTime.Text = Vm.GetBookingTypeMessage(item) + ":Tommorow@ " + item.AppointmentBookingTime.ToString("h:mm tt");
                    }
                    else
                    {
                        holder.bookingTime.Text = Vm.GetBookingTypeMessage(item) + ":" + item.AppointmentBookingTime.ToString("MMM dd, yyyy @ h:mm tt");
                    }
                    // Uppercased form of the same booking type message used as the prefix above.
                    holder.bookingStatus.Text = Vm.GetBookingTypeMessage(item).ToUpper();
                    // A zero cost hides the label. Otherwise a cost of 25.50 with a symbol of $
                    // shows as $25.5, after SetDecimalFormat trims the zero.
                    if (item.Cost != decimal.Zero)
                    {
                        holder.costLabel.Visibility = ViewStates.Visible;
                        holder.costLabel.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(item.Cost).ToString();
                    }
                    else
                    {
                        holder.costLabel.Visibility = ViewStates.Gone;
                    }
                    // The date text is hidden for bookings but still filled, so the view holds
                    // this row's date either way.
                    holder.DateText.Visibility = ViewStates.Gone;
                    holder.DateText.Text = item.LastActivityDateTime.Date.ToString("dddd, MMM dd, yyyy");
                    holder.staffNameLabel.Text = FormatHelper.ProperCase(item.StaffName);
                    holder.clientNameLabel.Text = FormatHelper.ProperCase(item.CustomerFirstName) + " " + FormatHelper.ProperCase(item.CustomerLastName);
                    holder.timeLabel.Text = item.AppointmentStartTime.ToString("hh:mm tt").ToUpper();
                    holder.dayLabel.Text = item.AppointmentStartTime.ToString("dd MMMMM").ToUpper();
                    if (!string.IsNullOrEmpty(item.ServiceColor))
                    {
                        try
                        {
                            // Mutate gives this row its own drawable state, so setting the color
                            // does not change other views that share the same background. A failed
                            // cast or an unparsable color is caught below, and the row keeps the
                            // colors it already had.
                            GradientDrawable shape = (GradientDrawable)holder.viewLayout.Background.Mutate();
                            shape.SetColor(Color.ParseColor(item.ServiceColor));
                            holder._clientNameImage.SetTextColor(Color.ParseColor(item.ServiceColor));
                            holder._serviceNameImage.SetTextColor(Color.ParseColor(item.ServiceColor));
                        }
                        catch { }
                    }
                    break;

                case TYPE_SEPARATOR:
                    holder.BookingTopLayout.Visibility = ViewStates.Gone;
                    holder.DateText.Visibility = ViewStates.Visible;
                    // Formats the full timestamp instead of its Date part; the pattern has no time
                    // fields, so the text matches the booking branch.
                    holder.DateText.Text = item.LastActivityDateTime.ToString("dddd, MMM dd, yyyy");
                    holder.DateText.SetTextColor(Color.White);
                    break;
            }

            // Rows 0 to 3 never animate, so the first screenful appears without motion.
            if (position > 3)
            {
                // If user is scrolling down -> 'scroll' down to next item.
                if (mLastPosition < position)
                {
                    // Starts 200 pixels low and eases into place over 300 ms. mLastPosition is
                    // only raised here, so rows revisited while scrolling back up have lower
                    // positions and do not animate again.
                    convertView.TranslationY = 200;
                    convertView
                            .Animate()
                            .SetInterpolator(new DecelerateInterpolator(1.0f))
                            .TranslationY(0)
                            .SetDuration(300);

                    mLastPosition = position;
                }
            }

            return convertView;
        }

    }

    /// <summary>
    /// Holds every child view of the shared row layout for both row kinds, so recycled rows skip
    /// FindViewById.
    /// </summary>
    public class ViewHolderForBookingsElement : Java.Lang.Object
    {
        public TextView bookingStatus;
        public TextView timeLabel;
        public TextView serviceNameLabel;
        public TextView staffNameLabel;
        public TextView statusNameLabel;
        public TextView clientNameLabel;
        public TextView costLabel;
        public TextView dayLabel;
        public TextView bookingTime;

        public TextView _clientNameImage;
        public TextView _serviceNameImage;

        public TextView DateText;

        public LinearLayout dateTimeLinearLayout;
        public LinearLayout viewLayout;
        public LinearLayout BookingTopLayout;
    }

    public class ViewHolderForBookingsHeader : Java.Lang.Object
    {
        public TextView textView;//Sections header
    }

    /// <summary>
    /// Extension helpers for display text: word casing, trimmed decimal text and two-letter
    /// initials.
    /// </summary>
    public static class FormatHelper
    {
        /// <summary>
        /// Lowercases and trims the text, then capitalizes the first letter of each space-separated
        /// word and follows every kept word with one space, the last included. Empty words from
        /// repeated spaces are skipped, so "  big   RED dog " becomes "Big Red Dog ". Null or empty
        /// input, or any exception, returns the original input.
        /// </summary>
        public static string ProperCase(this string s)
        {
            string properText = string.Empty;
            string defaultText = s;
            try
            {
                if (!string.IsNullOrEmpty(s))
                {
                    s = s.ToLower().Trim();
                    char[] delimiterChars = { ' ' };
                    string[] words = s.Split(delimiterChars);

                    foreach (string word in words)
                    {
                        if (word.Length > 0)
                        {
                            properText += char.ToUpper(word[0]).ToString();
                            properText += word.Substring(1, word.Length - 1) + " ";
                        }
                    }
                    defaultText = properText;
                }
            }
            catch { }
            return defaultText;
        }

        /// <summary>
        /// Reads the decimal's scale, the count of stored fractional digits, from byte 2 of the
        /// flags word returned by GetBits. With more than two digits the value is first rounded to
        /// two places: 12.345 becomes 12.35, and 7.500 becomes 7.50 and then 7.5. With two or fewer
        /// the value's own text is used, and trailing zeros and a bare point are removed when it
        /// has a point, so 10.00 becomes 10.
        /// </summary>
        public static string SetDecimalFormat(this decimal amount)
        {
            decimal value = Convert.ToDecimal(amount);
            int[] bits = decimal.GetBits(value);
            byte lowbyte = BitConverter.GetBytes(bits[3])[2];
            if (lowbyte > 2)
            {
                return string.Format("{0:0.00}", amount).TrimEnd('0').TrimEnd('.');
            }
            string text = amount.ToString();
            return text.Contains(".") ? text.TrimEnd('0').TrimEnd('.') : text;
        }
        /// <summary>
        /// Joins the uppercased first letter of each space-separated part and keeps at most two, so
        /// "big red dog" gives "BR". Null or empty input gives an empty string. An empty part, such
        /// as one from two spaces in a row, throws inside the try, and the letters gathered so far
        /// are returned.
        /// </summary>
        public static string FirstLetterString(this string s)
        {
            string[] arr = s?.Split(' ');
            string output = "";
            try
            {
                if (!string.IsNullOrEmpty(s))
                {
                    foreach (string letters in arr)
                    {
                        output += letters[0].ToString().ToUpper();
                    }
                    if (output.Length > 2)
                    {
                        output = output.Substring(0, 2).ToUpper();
                    }
                }
            }
            catch { }
            return output;
        }
    }
}
