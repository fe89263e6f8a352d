/*
 * Builds a sectioned list of services in which each position in ServiceList is marked in the
 * parallel totalCount list as either a category header (1) or a service row (0). GetFilter
 * rebuilds both lists from FilterList by title search, grouped by category name. GetView reads the
 * marker through getItemViewType and shows or hides parts of one shared row layout. A header row
 * reuses the first service of its category as its data item, so that service is bound twice: once
 * as the header and once as a normal row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Plugin.Connectivity;
using System.Net.Sockets;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using PrideRio.Core.Data.Models;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
	public class CustomAdapterForServiceDetailList : BaseAdapter<Service>
	{
		public LayoutInflater inflater;
		public ServiceDetailListActivity context;
		public List<Service> ServiceList;
		/// <summary>
		/// Source for GetFilter searches; addSection and addItem append here as well as to
		/// ServiceList.
		/// </summary>
		public List<Service> FilterList;
		private const int TYPE_ITEM = 0;
		private const int TYPE_SEPARATOR = 1;
		private ViewHolderForServiceDetail holder;
		/// <summary>
		/// Parallel to ServiceList by index: 1 marks a header and 0 a service row. Both lists must
		/// stay the same length, or getItemViewType indexes past the end.
		/// </summary>
		public List<int> totalCount = new List<int>();
		/// <summary>
		/// Icon font applied to the check mark view, which draws its glyph as text.
		/// </summary>
		Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

		public CustomAdapterForServiceDetailList(ServiceDetailListActivity context, List<Service> ServiceList)
		{
			this.context = context;
			inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
			// Both lists start empty and are filled through addSection and addItem.
			this.ServiceList = new List<Service>();
			this.FilterList = new List<Service>();
		}
		public void setSelectedIndex(int ind)
		{
			NotifyDataSetChanged();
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
		/// Rebuilds the visible rows from FilterList. The title match is a case-insensitive
		/// substring test, and services with a null Title are skipped. An empty searchText matches
		/// every titled service.
		/// </summary>
		public void GetFilter(string searchText)
		{
			totalCount.Clear();
			ServiceList.Clear();
			// ToList materialises the matches first, so addSection and addItem can append to
			// FilterList inside the loop without disturbing the enumeration.
			var searchedList = FilterList.Where(p => p.Title!=null && p.Title.ToLower().Contains(searchText.ToLower())).ToList();
			// Categories keep the order in which they first appear among the matches. Every
			// matched service needs a non-null Category here.
			var categories = searchedList.Select(p => p.Category.Name).Distinct().ToList();
			foreach (var category in categories)
			{
				var categoryServiceList = searchedList.Where(k => k.Category.Name == category).Distinct().ToList();
				// Example: matches A and B in category X and C in category Y give ServiceList A,
				// A, B, C, C and totalCount 1, 0, 0, 1, 0.
				addSection(categoryServiceList[0]);
				foreach (var item in categoryServiceList)
				{
					addItem(item);
				}

			}
			NotifyDataSetChanged();
		}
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
		public int getItemViewType(int position)
		{
			if (totalCount[position] == 0)
			{
				return TYPE_ITEM;
			}
			else
				return TYPE_SEPARATOR;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			int type = getItemViewType(position);
			View vi = convertView;
			Service item = this[position];

			// The holder is a single field shared across calls, so it is rebuilt whenever there is
			// no recycled view to take it from.
			if (vi == null || holder == null)
			{
				// Headers and services inflate the same layout, and the switch below decides which
				// parts are visible.
				vi = context.LayoutInflater.Inflate(Resource.Layout.AvailabilityServicesListItem, null, true);

				holder = new ViewHolderForServiceDetail();
				holder.UserNameTextImage = vi.FindViewById(Resource.Id.userNameFirstLetter) as TextView;
				holder.IntervalText = vi.FindViewById(Resource.Id.serviceInterval) as TextView;
				holder.CapacityText = vi.FindViewById(Resource.Id.serviceCapacity) as TextView;
				holder.VisibilityText = vi.FindViewById(Resource.Id.serviceVisibility) as TextView;
				holder.timeText = vi.FindViewById(Resource.Id.serviceduration) as TextView;
				holder.StatusText = vi.FindViewById(Resource.Id.statusView) as TextView;
				holder.costText = vi.FindViewById(Resource.Id.serviceCost) as TextView;
				holder.ServiceName = vi.FindViewById(Resource.Id.serviceName) as TextView;
				holder.linearLayout = vi.FindViewById(Resource.Id.linearLayout) as RelativeLayout;
				holder.relativeLayout = vi.FindViewById(Resource.Id.cardLayout) as RelativeLayout;
				holder.LogoLayout = vi.FindViewById(Resource.Id.LogoLayout) as RelativeLayout;
				holder.LogoImage = vi.FindViewById(Resource.Id.NewLogoImage) as ImageView;
				holder.CheckedView = vi.FindViewById(Resource.Id.iconForChecked) as TextView;
				holder.CheckedView.Typeface = font;

				vi.Tag = holder;
			}
			else
			{
				holder = (ViewHolderForServiceDetail)vi.Tag;
			}
			// Every view visibility is set in both branches because a recycled row may last have
			// been bound as the other type.
			switch (type)
			{
				case TYPE_ITEM:
					holder.ServiceName.Text = item.Title.ToUpper();
					holder.linearLayout.SetBackgroundColor(Android.Graphics.Color.White);
					holder.relativeLayout.Enabled = true;
					holder.CapacityText.Visibility = ViewStates.Gone;
					holder.costText.Visibility = ViewStates.Visible;
					holder.IntervalText.Visibility = ViewStates.Gone;
					holder.timeText.Visibility = ViewStates.Visible;
					holder.VisibilityText.Visibility = ViewStates.Gone;
					holder.UserNameTextImage.Visibility = ViewStates.Visible;
					holder.LogoImage.Visibility = ViewStates.Visible;
					holder.LogoLayout.Visibility = ViewStates.Visible;


					// Mutate gives this row its own copy of the drawable state, so recolouring
					// does not tint other rows that share the resource. A null or unparseable
					// item.Color is swallowed, and the previous colours stay.
					try
					{
						var backgroundView = (LayerDrawable)holder.LogoImage.Background.Mutate();
						var image = (GradientDrawable)backgroundView.FindDrawableByLayerId(Resource.Id.item_info);
						image.SetStroke(2, Color.ParseColor(item.Color));
						var background = (LayerDrawable)holder.UserNameTextImage.Background.Mutate();
						var gradientDrawable = (GradientDrawable)background.FindDrawableByLayerId(Resource.Id.bgLabelEmplate);
						gradientDrawable.SetColor(Color.ParseColor(item.Color));
					}
					catch { }
					
					if (item.IsHiddenFromAdmin)
					{
						holder.StatusText.Visibility = ViewStates.Visible;
						holder.StatusText.Text = "SUSPENDED";
						holder.StatusText.SetBackgroundResource(Resource.Drawable.suspended_label);
					}
					else
					{
						holder.StatusText.Visibility = ViewStates.Invisible;
					}
					holder.timeText.Text = "Duration: " + item.DurationInMinutes.ToString() + " min";
					string price;
					// The third byte of a decimal's flags word holds its scale, which is the
					// number of stored fraction digits. For example, 12.500m has scale 3 and 12m
					// has scale 0.
					int units = BitConverter.GetBytes(decimal.GetBits(item.Price)[3])[2];
					if (units > 2)
					{
						// A scale above 2 is first formatted to two places and then stripped of
						// trailing zeros and the separator. For example, 12.500m gives "12.50",
						// then "12.5", and 10.000m gives "10".
						price = MainApp.CurrencySymbol + " " + string.Format("{0:0.00}", item.Price).TrimEnd('0').TrimEnd(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());
					}
					else if (units > 0)
					{
						price = MainApp.CurrencySymbol + " " + item.Price.ToString().TrimEnd('0').TrimEnd(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());
					}
					else
					{
						// With scale 0 no trimming is done, because TrimEnd('0') would turn "10"
						// into "1".
						price = MainApp.CurrencySymbol + " " + item.Price.ToString();
					}
					holder.costText.Text = "Price: " + price;
					holder.CapacityText.Text = "Capacity: "+item.Capacity.ToString();
					holder.IntervalText.Text = "Interval Text: Precision";
					if (item.IsDisable)
					{
						holder.VisibilityText.Text = "Private";
					}
					else
					{
						holder.VisibilityText.Text = "Public";
					}

					// A cover image is drawn as a circle; without one, the first-letter badge is
					// shown instead.
					if (!string.IsNullOrEmpty(this[position].image.Cover))
					{
						try
						{
							Square.Picasso.Picasso.With(context).Load(this[position].image.Cover).Transform(new CircleTransform()).Into(holder.LogoImage);
						}
						catch { }
						holder.LogoImage.Visibility = ViewStates.Visible;
						holder.UserNameTextImage.Visibility = ViewStates.Gone;
					}
					else
					{
						holder.UserNameTextImage.Visibility = ViewStates.Visible;
						holder.LogoImage.Visibility = ViewStates.Invisible;
					}

					if (!string.IsNullOrEmpty(item.Title))
					{
						try
						{
							holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(item.Title);
						}
						catch { }
					}
					// In edit mode the check mark is tinted by the service's selection state.
					if (context.IsEditMode)
					{
						holder.CheckedView.Visibility = ViewStates.Visible;
						if (item.IsSelected)
						{
							holder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
						}
						else
						{
							holder.CheckedView.SetTextColor(Color.ParseColor("#b0b0b0"));
						}
					}
					else
					{
						holder.CheckedView.Visibility = ViewStates.Gone;
					}
					break;
				case TYPE_SEPARATOR:
					// Header rows hide every detail view and show only the category name, with the
					// card disabled and not focusable.
					holder.relativeLayout.Clickable = false;
					holder.LogoLayout.Visibility = ViewStates.Gone;

					holder.CapacityText.Visibility = ViewStates.Gone;
					holder.costText.Visibility = ViewStates.Gone;
					holder.StatusText.Visibility = ViewStates.Invisible;
					holder.IntervalText.Visibility = ViewStates.Gone;
					holder.timeText.Visibility = ViewStates.Gone;
					holder.VisibilityText.Visibility = ViewStates.Gone;
					holder.UserNameTextImage.Visibility = ViewStates.Gone;
					holder.LogoImage.Visibility = ViewStates.Gone;
					holder.CheckedView.Visibility = ViewStates.Gone;
					holder.linearLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
					holder.relativeLayout.Enabled = false;
					holder.relativeLayout.SetOnTouchListener(null);
					holder.relativeLayout.Focusable = false;
					holder.ServiceName.Text = FormatHelper.ProperCase(item.Category.Name);
					// A header whose service has Id 0 has its selection cleared.
					if (item.Id == 0)
					{
						item.IsSelected = false;
					}
					break;
			}

			return vi;
		}

	}
	/// <summary>
	/// Derives from Java.Lang.Object so that it can be stored in View.Tag.
	/// </summary>
	class ViewHolderForServiceDetail : Java.Lang.Object
	{
		public TextView IntervalText, StatusText, timeText, CapacityText, costText, ServiceName,VisibilityText;
		public TextView UserNameTextImage;
		public TextView CheckedView;
		public RelativeLayout relativeLayout;
		public RelativeLayout linearLayout, LogoLayout;
		public ImageView LogoImage;
	}
}
