/*
 * Binds a list of Service records to list rows for DependancyServiceActivity. Each row shows the
 * service's name, a tinted initial badge or a cover image, its price and duration, and a selection
 * mark in edit mode. The constructor keeps the full list in FilterList and the shown list in
 * ServiceList. GetFilter rebuilds ServiceList from FilterList by case-insensitive title match and
 * refreshes the view. The indexer, Count and GetView all read ServiceList, so rows follow the
 * current filter, and GetView reuses recycled rows through a view holder kept in each row's Tag.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using Android.Graphics;
using Android.Graphics.Drawables;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    public class CustomAdapterForDependancyService : BaseAdapter<Service>
    {
        public LayoutInflater inflater;
        public DependancyServiceActivity context;
        /// <summary>
        /// The list currently shown; the indexer, Count and getItem all read it.
        /// </summary>
        public List<Service> ServiceList;
        /// <summary>
        /// Holds the unfiltered list, so each search starts from every service rather than from the
        /// previous result.
        /// </summary>
        public List<Service> FilterList;

        /// <summary>
        /// Loaded once per adapter and applied to CheckedView so its text renders with this icon
        /// font.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

        public CustomAdapterForDependancyService(DependancyServiceActivity context, int resource, List<Service> ServiceList)
        {
            this.context = context;
            this.ServiceList = ServiceList;
            // Both fields start as the same list instance; GetFilter replaces ServiceList with a
            // new list and leaves this one intact.
            FilterList = ServiceList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override Service this[int index]
        {
            get { return ServiceList[index]; }
        }

        public override long GetItemId(int position)
        {
            // The id is the position in the current filtered list, so ids shift when the filter
            // changes.
            return position;
        }

        public override int Count
        {
            get { return ServiceList.Count; }
        }

        public Service getItem(int position)
        {
            return ServiceList[position];
        }

        /// <summary>
        /// Matching is a substring test on lower-cased titles: "Cut" keeps "Haircut". An empty
        /// search text matches every title and restores the full list.
        /// </summary>
        public void GetFilter(string searchText)
        {
            ServiceList = FilterList
                .Where(p => p.Title.ToLower().Contains(searchText.ToLower()))
                .ToList();
            // Makes the list view re-read Count and redraw its rows from the new ServiceList.
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolderForServiceDetail viewHolder = null;
            var item = this[position];

            // Only a fresh row is inflated and has its child views looked up; the holder stored in
            // Tag lets recycled rows skip FindViewById.
            if (convertView == null)
            {
                convertView = context.LayoutInflater.Inflate(Resource.Layout.CustomListViewForServiceDetail, null, true);
                viewHolder = new ViewHolderForServiceDetail();
                viewHolder.UserNameTextImage = convertView.FindViewById(Resource.Id.ServiceDetail_textBackground) as TextView;
                viewHolder.IntervalText = convertView.FindViewById(Resource.Id.ServiceDetail_txtInterval) as TextView;
                viewHolder.CapacityText = convertView.FindViewById(Resource.Id.ServiceDetail_txtCapacity) as TextView;
                viewHolder.VisibilityText = convertView.FindViewById(Resource.Id.ServiceDetail_txtVisibility) as TextView;
                viewHolder.timeText = convertView.FindViewById(Resource.Id.ServiceDetail_txtTime) as TextView;
                viewHolder.costText = convertView.FindViewById(Resource.Id.ServiceDetail_txtCost) as TextView;
                viewHolder.ServiceName = convertView.FindViewById(Resource.Id.ServiceDetail_txtServiceName) as TextView;
                viewHolder.linearLayout = convertView.FindViewById(Resource.Id.ServiceDetail_linlayout) as RelativeLayout;
                viewHolder.relativeLayout = convertView.FindViewById(Resource.Id.ServiceDetail_relativelayout) as RelativeLayout;
                viewHolder.LogoImage = convertView.FindViewById(Resource.Id.ServiceDetail_LogoImage) as ImageView;
                viewHolder.CheckedView = convertView.FindViewById(Resource.Id.ServiceDetail_CheckedView) as TextView;
                viewHolder.CheckedView.Typeface = font;

                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = (ViewHolderForServiceDetail)convertView.Tag;
            }

            // Visibility is reset on every bind because a recycled row may carry states set for
            // another item; the capacity, interval and visibility texts stay hidden.
            viewHolder.CapacityText.Visibility = ViewStates.Gone;
            viewHolder.costText.Visibility = ViewStates.Visible;
            viewHolder.IntervalText.Visibility = ViewStates.Gone;
            viewHolder.timeText.Visibility = ViewStates.Visible;
            viewHolder.VisibilityText.Visibility = ViewStates.Gone;
            viewHolder.UserNameTextImage.Visibility = ViewStates.Visible;
            viewHolder.LogoImage.Visibility = ViewStates.Visible;

            viewHolder.ServiceName.Text = FormatHelper.ProperCase(item.Title);

            // Mutate gives this row's background drawables their own state, so tinting one row
            // does not change others built from the same resource. The image border gets a 2-pixel
            // stroke and the badge a fill in the item's colour. Any failure, such as an unparsable
            // colour, is swallowed and leaves the drawables as they were.
            try
            {
                LayerDrawable localLayerDrawable = (LayerDrawable)viewHolder.LogoImage.Background.Mutate();
                GradientDrawable localGradientDrawable = (GradientDrawable)localLayerDrawable.FindDrawableByLayerId(Resource.Id.profile_image_border_left);
                localGradientDrawable.SetStroke(2, Color.ParseColor(item.Color));

                LayerDrawable localTextLayerDrawable = (LayerDrawable)viewHolder.UserNameTextImage.Background.Mutate();
                GradientDrawable localTextGradientDrawable = (GradientDrawable)localTextLayerDrawable.FindDrawableByLayerId(Resource.Id.profile_image_border_right);
                localTextGradientDrawable.SetColor((int)(Color.ParseColor(item.Color)));
            }
            catch
            {
            }

            viewHolder.CapacityText.Text = "Capacity: " + item.Capacity.ToString();

            // Splits minutes into hours and a remainder: 135 gives 2 and 15, shown as "2h  15m";
            // 45 gives "45m"; 120 gives "2h  ". Zero leaves the duration empty, so the row reads
            // just "Duration: ".
            int hours = item.DurationInMinutes / 60;
            int minutes = item.DurationInMinutes - hours * 60;
            string duration = "";
            if (hours == 0 && minutes > 0)
            {
                duration = minutes.ToString() + "m";
            }
            else if (hours > 0 && minutes > 0)
            {
                duration = hours.ToString() + "h  " + minutes.ToString() + "m";
            }
            else if (hours > 0)
            {
                duration = hours.ToString() + "h  ";
            }

            // A zero or negative price hides the text with Invisible, which keeps its space in the
            // layout, unlike Gone. The currency symbol is prefixed only when MainApp has one.
            if (item.Price > 0)
            {
                string price;
                if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                    price = MainApp.CurrencySymbol + " " + FormatHelper.SetDecimalFormat(item.Price);
                else
                    price = FormatHelper.SetDecimalFormat(item.Price).ToString();

                viewHolder.costText.Text = "Price: " + price;
            }
            else
            {
                viewHolder.costText.Visibility = ViewStates.Invisible;
            }

            viewHolder.timeText.Text = "Duration: " + duration;

            // In edit mode the check mark is shown and coloured by whether the item is selected;
            // otherwise it is hidden but keeps its space.
            if (context.IsEditable)
            {
                viewHolder.CheckedView.Visibility = ViewStates.Visible;
                if (item.IsSelected)
                    viewHolder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
                else
                    viewHolder.CheckedView.SetTextColor(Color.ParseColor("#DFDFDF"));
            }
            else
            {
                viewHolder.CheckedView.Visibility = ViewStates.Invisible;
            }

            // With a cover URL, Picasso loads it, applies CircleTransform and puts it in
            // LogoImage, which replaces the initial badge; errors thrown while starting the load
            // are ignored. Without a cover, the initial badge shows instead.
            if (!string.IsNullOrEmpty(item.image.Cover))
            {
                try
                {
                    Picasso.With(context)
                   .Load(item.image.Cover)
                   .Transform(new CircleTransform())
                   .Into(viewHolder.LogoImage);
                }
                catch
                {
                }

                viewHolder.LogoImage.Visibility = ViewStates.Visible;
                viewHolder.UserNameTextImage.Visibility = ViewStates.Gone;
            }
            else
            {
                viewHolder.UserNameTextImage.Visibility = ViewStates.Visible;
                viewHolder.LogoImage.Visibility = ViewStates.Invisible;
            }

            // The badge text is set from the title even when the cover image hides the badge.
            if (!string.IsNullOrEmpty(item.Title))
                viewHolder.UserNameTextImage.Text = FormatHelper.FirstLetterString(item.Title);

            return convertView;
        }
    }
}
