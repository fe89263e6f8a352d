/*
 * Binds three kinds of lists to Android list views: a booking feed, a service picker grouped under
 * category headers, and a staff picker with search. Each adapter inflates its row layout once,
 * caches the child views in a holder object stored in the row's Tag, and on reuse pulls that
 * holder back out before writing the current item's values. The service and staff adapters filter
 * in place: GetFilter rebuilds the list that Count and the indexer read, then calls
 * NotifyDataSetChanged so the list view asks for its rows again. Colors come from item data and
 * are parsed inside try blocks, so a bad color string leaves that part of the row with whatever
 * color it already had.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Content;

using PrideRio.Core.Data.Models;

using Android.Graphics;
using Android.Provider;
using Android.Graphics.Drawables;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    /// <summary>
    /// Booking feed in which each row shows the booking's first appointment, plus a status and a
    /// customer summary computed for the whole booking.
    /// </summary>
    public class CustomAdapterForBookingFeed : BaseAdapter<Booking>
    {

        public HomeActivity context;
        public List<Booking> BookingList;
        public LocalNotification localNotification;
        /// <summary>
        /// An icon font for the glyph labels and a light text font, both loaded from assets once
        /// per adapter instance.
        /// </summary>
        Typeface font = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        Typeface TextFont = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        public LinearLayout selectedView;
        public int selectedPosition;
        int mLastPosition;
        GradientDrawable drawable;
        /// <summary>
        /// Shared across GetView calls; it only ever refers to the row currently being bound.
        /// </summary>
        ViewHolder holder;
        DateTime currentDate;

        public CustomAdapterForBookingFeed(HomeActivity context, List<Booking> BookingList)
        {
            localNotification = new LocalNotification();
            this.context = context;
            this.BookingList = BookingList;
            // Captured once, so the Today, Yesterday and Tomorrow labels are relative to the day
            // the adapter was built. The upcoming-or-past coloring in GetView compares against the
            // live clock instead.
            currentDate = DateTime.Today.Date;
        }       
        public override Booking this[int position]
        {
            get
            {
                return BookingList[position];
            }
        }

        /// <summary>
        /// The position doubles as the id, so ids follow row order rather than the booking itself.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return BookingList.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var booking = this[position];

            // Row fields come from the first appointment, so every booking needs at least one
            // appointment or the indexer throws.
            var mItem = this[position].Appointments[0];

            if (convertView == null)
            {
                // First use of this row view: each child is found and its font set once, so
                // recycled rows skip both steps.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.CustomAdapterForBookingListLayout, null);
                holder = new ViewHolder();
                holder.timeLabel = (TextView)convertView.FindViewById(Resource.Id.timeLabel);
                holder.serviceNameLabel = (TextView)convertView.FindViewById(Resource.Id.serviceNameLabel);
                holder.StaffNameLabel = (TextView)convertView.FindViewById(Resource.Id.StaffName);
                holder.staffNameText = (TextView)convertView.FindViewById(Resource.Id.staffNameText);
                holder.statusNameLabel = (TextView)convertView.FindViewById(Resource.Id.statusNameLabel);
                holder.clientNameLabel = (TextView)convertView.FindViewById(Resource.Id.clientNameLabel);
                holder.ResourceNameText = (TextView)convertView.FindViewById(Resource.Id.ResourceNameText);
                holder.ResourceNameLabel = (TextView)convertView.FindViewById(Resource.Id.ResourceName);
                holder.costLabel = (TextView)convertView.FindViewById(Resource.Id.costLabel);
                holder.dayLabel = (TextView)convertView.FindViewById(Resource.Id.dayLabel);
                holder.dateTimeLinearLayout = (LinearLayout)convertView.FindViewById(Resource.Id.dateTimeLinearLayout);
                holder.statusNameText = (TextView)convertView.FindViewById(Resource.Id.statusNameText);
                holder.ResourceNameLinearLayout = (LinearLayout)convertView.FindViewById(Resource.Id.ResourceNameLinearLayout);
                holder._clientNameImage = (TextView)convertView.FindViewById(Resource.Id.clientImage);
                holder._serviceNameImage = (TextView)convertView.FindViewById(Resource.Id.serviceImage);
                holder.viewLayout = (LinearLayout)convertView.FindViewById(Resource.Id.viewLayout);
                holder.NotificationButton = (Button)convertView.FindViewById(Resource.Id.Notification);
                holder._serviceNameImage.Typeface = font;
                holder._clientNameImage.Typeface = font;
                holder.NotificationButton.Typeface = font;
                // The notification button starts hidden, and nothing in this adapter shows it
                // again.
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
                // Recycled row: reuse the holder stored in Tag when the view was inflated.
                holder = (ViewHolder)convertView.Tag;
            }
            // Mutate gives this row's background its own drawable state, so SetColor tints only
            // this row and not every view that shares the same background resource.
            drawable = (GradientDrawable)holder.viewLayout.Background.Mutate();
            holder.serviceNameLabel.Text = FormatHelper.ProperCase(mItem.ServiceName);
            holder.staffNameText.Text = FormatHelper.ProperCase(mItem.StaffName);
            holder.timeLabel.Text = mItem.AppointmentStartTime.ToString("hh:mm tt").ToLower();
            // A zero cost hides the label. Any other amount, negatives included, is shown,
            // prefixed with the currency symbol when one is set: with "$" and 25 the label reads
            // "$" followed by FormatHelper's formatting of 25.
            if (mItem.Cost != 0.00M)
            {
                if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                {
                    holder.costLabel.Visibility = ViewStates.Visible;
                    holder.costLabel.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(mItem.Cost);
                }
                else
                {
                    holder.costLabel.Visibility = ViewStates.Visible;
                    holder.costLabel.Text = FormatHelper.SetDecimalFormat(mItem.Cost);
                }
            }
            else
            {
                // Set explicitly because a recycled row may still show the previous booking's
                // cost.
                holder.costLabel.Visibility = ViewStates.Invisible;
            }
            // Provisional text; it is overwritten near the end of GetView by the group summary
            // from SetGroupDetail.
            holder.clientNameLabel.Text = FormatHelper.ProperCase(mItem.CustomerFirstName) + " " + FormatHelper.ProperCase(mItem.CustomerLastName);
            // ParseColor throws on a missing or malformed color string. The empty catch leaves the
            // accent and icon colors as they were, which on a recycled row means the previous
            // booking's color.
            try
            {
                drawable.SetColor(Android.Graphics.Color.ParseColor(mItem.ServiceColor));
                holder._clientNameImage.SetTextColor(Android.Graphics.Color.ParseColor(mItem.ServiceColor));
                holder._serviceNameImage.SetTextColor(Android.Graphics.Color.ParseColor(mItem.ServiceColor));

            }
            catch (Exception e)
            {
            }
            // With no resource the block is made Invisible rather than Gone, so the row keeps the
            // same height either way.
            if (!string.IsNullOrEmpty(mItem.ResourceName))
            {
                holder.ResourceNameLinearLayout.Visibility = ViewStates.Visible;
                holder.ResourceNameText.Text = mItem.ResourceName;
            }
            else
            {
                holder.ResourceNameLinearLayout.Visibility = ViewStates.Invisible;
            }

            // Whole-day gap from the captured date back to the appointment date. With currentDate
            // on the 10th, an appointment on the 9th gives 1 ("Yesterday"), the 11th gives -1
            // ("Tomorrow"), and the 20th gives -10, which falls through to the date format.
            var days = currentDate - mItem.AppointmentStartTime.Date;
            switch (days.Days)
            {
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
                    holder.dayLabel.Text = mItem.AppointmentStartTime.ToString("dd MMMMM");
                    break;
            }
            // Appointments still to come get the service color behind the date block and white
            // text. Anything already started or past gets a white block with gray text. Both
            // branches set every one of these colors, so a recycled row never keeps the other
            // style.
            if (mItem.AppointmentStartTime.Date >= DateTime.Today && mItem.AppointmentStartTime >= DateTime.Now)
            {
                try
                {
                    holder.dateTimeLinearLayout.SetBackgroundColor(Android.Graphics.Color.ParseColor(mItem.ServiceColor));
                }
                catch (Exception e)
                {
                }
                holder.timeLabel.SetTextColor(Color.White);
                holder.costLabel.SetTextColor(Color.White);
                holder.dayLabel.SetTextColor(Color.ParseColor("#CCFFFFFF"));
            }
            else
            {
                holder.dateTimeLinearLayout.SetBackgroundColor(Color.White);
                holder.timeLabel.SetTextColor(Color.ParseColor("#2a2a2a"));
                holder.costLabel.SetTextColor(Color.ParseColor("#666666"));
                holder.dayLabel.SetTextColor(Color.ParseColor("#c7c7c7"));
            }


            // Status and customer summary are computed from the whole booking, not only from the
            // first appointment.
            Booking d = TalreRia.Core.AppointmentHelper.SetGroupDetail(booking);

            // With no status, both the status value and its caption are hidden.
            if (string.IsNullOrEmpty(d.AppointmentStatus))
            {
                holder.statusNameLabel.Visibility = ViewStates.Invisible;
                holder.statusNameText.Visibility = ViewStates.Invisible;
            }
            else
            {

                // Exact, case-sensitive match: "Cancelled" is shown in red, "Paid" in green and
                // any other status in gray.
                if (d.AppointmentStatus == "Cancelled")
                {
                    holder.statusNameLabel.SetTextColor(Android.Graphics.Color.Red);

                }
                else if (d.AppointmentStatus == "Paid")
                {
                    holder.statusNameLabel.SetTextColor(Android.Graphics.Color.ParseColor("#179C20"));

                }
                else
                {
                    holder.statusNameLabel.SetTextColor(Android.Graphics.Color.ParseColor("#999999"));
                }

                holder.statusNameLabel.Text = d.AppointmentStatus;
                holder.statusNameLabel.Visibility = ViewStates.Visible;
                holder.statusNameText.Visibility = ViewStates.Visible;
            }

            holder.clientNameLabel.Text = FormatHelper.ProperCase(d.BookingCustomerDetail);

            // Slides in rows that appear further down than any row animated so far. Rows 0 and 1
            // never animate, and mLastPosition only grows, so after row 5 has slid in, scrolling
            // back to row 4 does not replay it.
            if (position > 1 && mLastPosition < position)
            {

                // The row starts 200 pixels below its place and decelerates into position over 300
                // ms.
                convertView.TranslationY = 200f;
                convertView.Animate().SetInterpolator(new Android.Views.Animations.DecelerateInterpolator(1.0f))
                .TranslationY(0)
                .SetDuration(300);

                mLastPosition = position;
            }
            return convertView;
        }
    }
    /// <summary>
    /// Holds the child views of one booking row so GetView avoids repeated FindViewById calls; each
    /// instance lives in its row's Tag.
    /// </summary>
    public class ViewHolder : Java.Lang.Object
    {
        public TextView _serviceNameImage, _clientNameImage, timeLabel, serviceNameLabel, staffNameText, StaffNameLabel, statusNameLabel, statusNameText, clientNameLabel, costLabel, dayLabel, ResourceNameText, ResourceNameLabel, DateText;
        public LinearLayout dateTimeLinearLayout, ParentLayout, TopLayout, viewLayout, ResourceNameLinearLayout;
        public Button NotificationButton;

    }

    /// <summary>
    /// Service picker whose rows are either category headers or services, with the kind of each row
    /// kept in a list that runs parallel to ServiceList.
    /// </summary>
    public class CustomAdapterForSelectService : BaseAdapter<Service>
    {

        /// <summary>
        /// The values getItemViewType returns and the switch in GetView matches on.
        /// </summary>
        const int TYPE_ITEM = 0;
        const int TYPE_SEPARATOR = 1;
        /// <summary>
        /// ServiceList and totalCount share indexes: totalCount[i] is 1 when row i is a header and
        /// 0 when it is a service. FilterList is the list GetFilter searches.
        /// </summary>
        List<Service> ServiceList = new List<Service>();
        List<Service> FilterList = new List<Service>();
        List<int> totalCount = new List<int>();

        public LayoutInflater inflater;
        public Activity context;

        public ViewHolderForService holder;

        public class ViewHolderForService : Java.Lang.Object
        {
            public TextView timeImage, timeText, costImage, CostText, ServiceName, CategoryName, UserNameTextImage, DurationText;
            public RelativeLayout relativeLayout, linearLayout;
            public LinearLayout serviceView, BottomLayout;
            public ImageView LogoImage;
        }

        /// <summary>
        /// The adapter starts with no rows; they are supplied through addSection and addItem.
        /// </summary>
        public CustomAdapterForSelectService(Activity context, List<Service> FilterList)
        {
            this.context = context;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        /// <summary>
        /// For a header row, the given service is stored as the row's item so GetView can read its
        /// category name.
        /// </summary>
        public void addSection(Service item)
        {
            ServiceList.Add(item);
            FilterList.Add(item);
            totalCount.Add(1);
        }

        public void addItem(Service item)
        {
            ServiceList.Add(item);
            FilterList.Add(item);
            totalCount.Add(0);
        }

        public override Service this[int index]
        {
            get
            {
                return ServiceList[index];
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return ServiceList.Count;
            }
        }

        public Service getItem(int position)
        {
            return ServiceList[position];
        }

        /// <summary>
        /// The lowercase name makes this the adapter's own helper rather than the BaseAdapter
        /// view-type override. Every row inflates the same layout, and GetView switches on this
        /// value.
        /// </summary>
        public int getItemViewType(int position)
        {
            if (totalCount[position] == 0)
            {
                return TYPE_ITEM;
            }
            else
            {
                return TYPE_SEPARATOR;
            }

        }

        /// <summary>
        /// Rebuilds the rows from FilterList. It keeps services whose title contains searchText,
        /// ignoring case, and for each category in order of first match adds a header, built from
        /// that category's first match, followed by all its matches. Cut and Color in Hair plus
        /// Nails in Hands, searched with "c", give a Hair header, Cut and Color. A null searchText
        /// throws, and so does a match with a null Category.
        /// </summary>
        public void GetFilter(string searchText)
        {
            totalCount.Clear();
            ServiceList.Clear();
            var mockObjects = FilterList.Where(p => p.Title != null && p.Title.ToLower().Contains(searchText.ToLower())).ToList();
            // Distinct category names, in the order they first appear among the matches.
            var results = mockObjects.Select(p => p.Category.Name).Distinct().ToList();
            foreach (var category in results)
            {
                var item = mockObjects.Where(k => k.Category.Name == category).Distinct().ToList();
                addSection(item[0]);
                foreach (var result in item)
                {
                    addItem(result);
                }
            }
            NotifyDataSetChanged();

        }

        /// <summary>
        /// Header rows and service rows share one layout, so each case must set the visibility of
        /// every part that the other case changes.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            int rowType = getItemViewType(position);
            View view = convertView;
            var value = this[position];
            if (convertView == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.CustomAdapterForSelectServiceLayout, null, true);
                holder = new ViewHolderForService();
                holder.UserNameTextImage = (TextView)view.FindViewById(Resource.Id.useNameTextImage);
                holder.DurationText = (TextView)view.FindViewById(Resource.Id.durationText);
                holder.CostText = (TextView)view.FindViewById(Resource.Id.CostText);
                holder.ServiceName = (TextView)view.FindViewById(Resource.Id.serviceTitle);
                holder.CategoryName = (TextView)view.FindViewById(Resource.Id.categoryText);
                holder.linearLayout = (RelativeLayout)view.FindViewById(Resource.Id.linearLayout);
                holder.serviceView = (LinearLayout)view.FindViewById(Resource.Id.viewLayout);
                holder.BottomLayout = (LinearLayout)view.FindViewById(Resource.Id.BottomLayout);
                holder.relativeLayout = (RelativeLayout)view.FindViewById(Resource.Id.relativeLayout);
                holder.LogoImage = (ImageView)view.FindViewById(Resource.Id.image);


                view.Tag = holder;

            }
            else
            {
                holder = (ViewHolderForService)view.Tag;
            }

            switch (rowType)
            {
                case 0:
                    holder.ServiceName.Text = value.Title.ToUpper();
                    holder.ServiceName.Visibility = ViewStates.Visible;
                    holder.CategoryName.Visibility = ViewStates.Gone;


                    holder.relativeLayout.Enabled = true;
                    holder.BottomLayout.Visibility = ViewStates.Visible;
                    try
                    {
                        // Tints one layer inside each mutated layered background with the service
                        // color: a 2-pixel ring around the logo and the fill behind the
                        // initial-letter badge. A missing layer or a bad color is swallowed.
                        LayerDrawable layerBorderView = (LayerDrawable)holder.LogoImage.Background.Mutate();
                        GradientDrawable shapeBorderView = (GradientDrawable)layerBorderView.FindDrawableByLayerId(Resource.Id.shape_bacground2);
                        shapeBorderView.SetStroke(2, Color.ParseColor(value.Color));

                        LayerDrawable layerShowName = (LayerDrawable)holder.UserNameTextImage.Background.Mutate();
                        GradientDrawable shapeShowName = (GradientDrawable)layerShowName.FindDrawableByLayerId(Resource.Id.shape_bacground);
                        shapeShowName.SetColor(Android.Graphics.Color.ParseColor(value.Color));
                    }
                    catch (System.Exception Ex)
                    {

                    }
                    // Minutes are shown as a plain count, e.g. 45 becomes "Duration: 45m".
                    holder.DurationText.Text = "Duration: " + value.DurationInMinutes.ToString() + "m";
                    // The price is shown only when positive; the HTML wraps the currency symbol
                    // and the amount in gray font tags.
                    if (value.Price > 0)
                    {
                        string s;
                        if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                        {
                            s = "<font color=#B4B4B4>" + MainApp.CurrencySymbol + "</font></font><font color=#808080>" + FormatHelper.SetDecimalFormat(value.Price) + "</font>" + "<br>";
                        }
                        else {
                            s = "<font color=#808080>" + FormatHelper.SetDecimalFormat(value.Price) + "</font>" + "<br>";
                        }
                        holder.CostText.SetText("Price: " + Android.Text.Html.FromHtml(s), TextView.BufferType.Spannable);
                        holder.CostText.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        holder.CostText.Visibility = ViewStates.Gone;
                    }
                    holder.CategoryName.Visibility = ViewStates.Gone;
                    // A cover image is loaded by Picasso, cropped to a circle and shown in place
                    // of the badge. Without one the badge is shown and the logo stays Invisible,
                    // so the layout keeps its space.
                    if (!string.IsNullOrEmpty(this[position].image.Cover))
                    {
                        try
                        {
                            Square.Picasso.Picasso.With(context)
                                .Load(this[position].image.Cover)
                                .Transform(new CircleTransform()).Into(holder.LogoImage);
                        }
                        catch (System.Exception Ex)
                        {

                        }
                        holder.LogoImage.Visibility = ViewStates.Visible;
                        holder.UserNameTextImage.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        holder.UserNameTextImage.Visibility = ViewStates.Visible;
                        holder.LogoImage.Visibility = ViewStates.Invisible;
                    }
                    // The badge text is the title's first letter as FormatHelper produces it; any
                    // exception from that call is ignored.
                    if (!string.IsNullOrEmpty(value.Title))
                    {
                        try
                        {
                            holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(value.Title);
                        }
                        catch (System.Exception ex)
                        {

                        }
                    }
                    break;

                case 1:
                    // Header row: everything but the category name is hidden, and the row
                    // container is disabled so it does not respond like a service row.
                    holder.relativeLayout.Clickable = false;

                    holder.ServiceName.Visibility = ViewStates.Gone;
                    holder.LogoImage.Visibility = ViewStates.Gone;
                    holder.BottomLayout.Visibility = ViewStates.Gone;
                    holder.UserNameTextImage.Visibility = ViewStates.Gone;
                    holder.CostText.Visibility = ViewStates.Gone;

                    holder.relativeLayout.Enabled = false;
                    holder.relativeLayout.SetOnTouchListener(null);
                    holder.relativeLayout.Focusable = false;
                    holder.CategoryName.Visibility = ViewStates.Visible;
                    holder.CategoryName.Text = FormatHelper.ProperCase(value.Category.Name);
                    break;
            }
            return view;
        }
    }
    /// <summary>
    /// Staff picker with search. The rows shown come from StaffList, while FilterList keeps the
    /// full list passed to the constructor.
    /// </summary>
    public class CustomAdapterForSelectStaff : BaseAdapter<Staff>
    {
        public LayoutInflater inflater;
        public Activity context;
        private List<Staff> StaffList;
        private List<Staff> FilterList;
        Typeface roboto = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");

        public CustomAdapterForSelectStaff(Activity context, List<Staff> StaffList)
        {
            this.context = context;
            this.StaffList = StaffList;
            // Both fields refer to the same list object at first. GetFilter replaces StaffList
            // with a new list, so the original list is never altered.
            FilterList = StaffList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override Staff this[int position]
        {
            get
            {
                return StaffList[position];
            }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return StaffList.Count;
            }
        }

        public Staff getItem(int position)
        {
            return StaffList[position];
        }

        public void GetFilter(string searchText)
        {
            // This matches on name or email, ignoring case; a null Name or Email is skipped, and a
            // null searchText throws. An empty search restores every staff member with a name or
            // an e-mail.
            StaffList = FilterList.Where(p => (p.Name != null && p.Name.ToLower().Contains(searchText.ToLower())) || (p.Email != null && p.Email.ToLower().Contains(searchText.ToLower()))).ToList();
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            // A local holder here, unlike the shared field in the other adapters.
            StaffViewHolder holder = null;
            var value = this[position];

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.CustomAdapterForSelectStaffLayout, null, true);
                holder = new StaffViewHolder();
                holder.UserNameTextImage = (TextView)view.FindViewById(Resource.Id.useNameTextImage);
                holder.EmailText = (TextView)view.FindViewById(Resource.Id.EmailText);
                holder.StaffName = view.FindViewById(Resource.Id.StaffName) as TextView;
                holder.StaffName.Typeface = roboto;
                holder.LogoImage = (ImageView)view.FindViewById(Resource.Id.image);

                view.Tag = holder;
            }
            else
            {
                holder = (StaffViewHolder)view.Tag;
            }
            // The initial-letter badge always gets a light gray fill here, rather than a color
            // taken from the item.
            try
            {
                LayerDrawable layerShowName = (LayerDrawable)holder.UserNameTextImage.Background.Mutate();
                GradientDrawable shapeShowName = (GradientDrawable)layerShowName.FindDrawableByLayerId(Resource.Id.shape_bacground);
                shapeShowName.SetColor(Android.Graphics.Color.ParseColor("#e2e2e2"));
            }
            catch (System.Exception Ex)
            {

            }

            holder.StaffName.Text = FormatHelper.ProperCase(value.Name);
            // A null Email leaves the label reading just "Email: ".
            holder.EmailText.Text = "Email: " + value.Email;
            if (!string.IsNullOrEmpty(this[position].ProfilePicture))
            {
                try
                {
                    Square.Picasso.Picasso.With(context)
                        .Load(this[position].ProfilePicture)
                        .Transform(new CircleTransform()).Into(holder.LogoImage);
                }
                catch (System.Exception Ex)
                {

                }
                holder.LogoImage.Visibility = ViewStates.Visible;
                holder.UserNameTextImage.Visibility = ViewStates.Gone;

            }
            else
            {
                holder.UserNameTextImage.Visibility = ViewStates.Visible;
                holder.LogoImage.Visibility = ViewStates.Invisible;
            }
            if (!string.IsNullOrEmpty(value.Name))
            {
                try
                {
                    holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(value.Name);
                }
                catch (System.Exception ex)
                {

                }
            }

            // Selected staff get a solid dark name. All others get the same gray with a leading
            // alpha byte of 0x73, making it about 45% opaque.
            if (value.IsSelected)
            {
                holder.StaffName.SetTextColor(Android.Graphics.Color.ParseColor("#313131"));
            }
            else
            {
                holder.StaffName.SetTextColor(Android.Graphics.Color.ParseColor("#73313131"));
            }
            return view;
        }
    }

    /// <summary>
    /// Cached child views of one staff row, stored in that row's Tag.
    /// </summary>
    class StaffViewHolder : Java.Lang.Object
    {
        public TextView StaffName, EmailText, UserNameTextImage;
        public ImageView LogoImage;
    }
}
