/*
 * A list adapter that shows services as rows, each with a title, duration, price, logo or
 * first-letter badge and a selection mark. The constructor keeps the full list in FilterList, and
 * GetFilter replaces ServiceList with a title match from it before asking the list to redraw.
 * Count, the indexer and getItem all read ServiceList, so GetView always binds items in filtered
 * order. GetView reuses row views through a holder kept in the view's Tag, and reads IsEditable
 * from the owning activity while it binds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.PM;
using Square.Picasso;
using Android.OS;

namespace PrideRio.Droid
{
	public class CustomAdapterForAssignedService : BaseAdapter<Core.Data.Models.Service>
	{
		public LayoutInflater inflater;
		public AssignedServiceListActivity context;

		public List<PrideRio.Core.Data.Models.Service> ServiceList;
		/// <summary>
		/// Unfiltered source for GetFilter; it starts as the same list object as ServiceList, and
		/// ServiceList is later replaced, never changed in place.
		/// </summary>
		public List<PrideRio.Core.Data.Models.Service> FilterList;
		/// <summary>
		/// Font loaded once in the constructor and applied to the selection mark of each newly
		/// inflated row.
		/// </summary>
		Typeface font;

		public CustomAdapterForAssignedService(AssignedServiceListActivity context, int resource, List<PrideRio.Core.Data.Models.Service> ServiceList)
		{
			this.context = context;

			this.ServiceList = ServiceList;
			FilterList = ServiceList;

			this.inflater = (LayoutInflater)context.GetSystemService("layout_inflater");
			font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

		}
		public override PrideRio.Core.Data.Models.Service this[int index]
		{
			get
			{
				return ServiceList[index];
			}
		}

		/// <summary>
		/// The id is just the position in the current filtered list, so it changes when the filter
		/// changes.
		/// </summary>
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

		public PrideRio.Core.Data.Models.Service getItem(int position)
		{
			return ServiceList[position];
		}
		/// <summary>
		/// Matching ignores case and uses a substring test on Title against the full list, so an
		/// empty search text matches every item and restores the list, e.g. "run" matches "Morning
		/// Run".
		/// </summary>
		public void GetFilter(string searchText)
		{
			ServiceList = FilterList.Where(p => p.Title.ToLower().Contains(searchText.ToLower())).ToList<PrideRio.Core.Data.Models.Service>();
			this.NotifyDataSetChanged();
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ViewHolderForServiceDetail viewHolderTracking = null;
			var eventItem = this[position];
			View view = convertView;

			if (view == null)
			{
				view = this.context.LayoutInflater.Inflate(Resource.Layout.InviteOthersForServices, null, true);
				viewHolderTracking = new ViewHolderForServiceDetail();
				viewHolderTracking.UserNameTextImage = view.FindViewById(Resource.Id.UserNameTextImage) as TextView;
				viewHolderTracking.IntervalText = view.FindViewById(Resource.Id.intervalText) as TextView;
				viewHolderTracking.CapacityText = view.FindViewById(Resource.Id.capacityText) as TextView;
				viewHolderTracking.VisibilityText = view.FindViewById(Resource.Id.visibilityText) as TextView;

				viewHolderTracking.timeText = view.FindViewById(Resource.Id.TimeText) as TextView;
				viewHolderTracking.costText = view.FindViewById(Resource.Id.costText) as TextView;
				viewHolderTracking.ServiceName = view.FindViewById(Resource.Id.serviceDetailName) as TextView;
				viewHolderTracking.linearLayout = view.FindViewById(Resource.Id.detailedServiceLinearLayout) as RelativeLayout;
				viewHolderTracking.relativeLayout = view.FindViewById(Resource.Id.detailnestedRelativeLayout) as RelativeLayout;
				viewHolderTracking.LogoImage = view.FindViewById(Resource.Id.LogoImage) as ImageView;
				viewHolderTracking.CheckedView = view.FindViewById(Resource.Id.CheckBox) as TextView;
				viewHolderTracking.CheckedView.Typeface = font;

				// The holder is stored in the view so a recycled convertView skips the
				// FindViewById lookups.
				view.Tag = viewHolderTracking;
			}
			else
				viewHolderTracking = (ViewHolderForServiceDetail)view.Tag;
			// Visibility is reset on every call because a recycled row may still hold the state
			// set for a different item.
			viewHolderTracking.CapacityText.Visibility = ViewStates.Gone;
			viewHolderTracking.costText.Visibility = ViewStates.Visible;
			viewHolderTracking.IntervalText.Visibility = ViewStates.Gone;
			viewHolderTracking.timeText.Visibility = ViewStates.Visible;
			viewHolderTracking.VisibilityText.Visibility = ViewStates.Gone;
			viewHolderTracking.UserNameTextImage.Visibility = ViewStates.Visible;
			viewHolderTracking.LogoImage.Visibility = ViewStates.Visible;
			viewHolderTracking.ServiceName.Text = FormatHelper.ProperCase(eventItem.Title);

			
			// Tints the logo's stroke layer and the letter badge's fill with the item's Color
			// string; any exception, such as a parse or cast failure, is ignored and binding goes
			// on.
			try
			{
				LayerDrawable bgDrawableStackedCircles = (LayerDrawable)viewHolderTracking.LogoImage.Background.Mutate();
				GradientDrawable ShapeCircleColor = (GradientDrawable)bgDrawableStackedCircles.FindDrawableByLayerId(Resource.Id.squarr_shape_stroke);
				ShapeCircleColor.SetStroke(2, Color.ParseColor(eventItem.Color));

				LayerDrawable bgDrawableStackedBackgroundCircles = (LayerDrawable)viewHolderTracking.UserNameTextImage.Background.Mutate();
				GradientDrawable ShapeCircleBackgroundColor = (GradientDrawable)bgDrawableStackedBackgroundCircles.FindDrawableByLayerId(Resource.Id.squarr_shape_background);
				ShapeCircleBackgroundColor.SetColor(Color.ParseColor(eventItem.Color));

			}
			catch
			{ 
			
			}
			viewHolderTracking.CapacityText.Text = "Capacity: " + eventItem.Capacity.ToString();
			// Integer division splits the duration into whole hours, with the leftover minutes
			// computed inline below.
			var hours = eventItem.DurationInMinutes / 60; //since both are ints, you get an int
			var finalDuration = "";
			// Worked values: 45 gives "45m", 90 gives "1h  30m", 120 gives "2h  ", and 0 or less
			// gives an empty string.
			if (hours > 0 || eventItem.DurationInMinutes - hours * 60 > 0)
			{
				if (hours == 0)
				{
					finalDuration = ((eventItem.DurationInMinutes) - (hours) * 60).ToString() + "m";
				}
				else
				{
					var min = (eventItem.DurationInMinutes) - (hours) * 60;
					if (min > 0 && hours > 0)
					{
						finalDuration = (hours).ToString() + "h" + "  " + (eventItem.DurationInMinutes - hours * 60).ToString() + "m";
					}
					else if (min == 0 || hours > 0)
					{
						finalDuration = (hours).ToString() + "h" + "  ";
					}
					else if (min > 0 || hours == 0)
					{
						finalDuration = ((eventItem.DurationInMinutes) - (hours) * 60).ToString() + "m";
					}

				}


			}
			else if (eventItem.DurationInMinutes > 0)
			{
				finalDuration = ((eventItem.DurationInMinutes) - (hours) * 60).ToString() + "m";
			}
			// A price of zero or below hides the cost text with Invisible rather than Gone, so it
			// still takes up its space in the row.
			if (eventItem.Price > 0)

			{
				// When a currency symbol is set it goes before the formatted amount with a space,
				// e.g. "Price: R$ 10.00".
				if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
				{
					string locali = MainApp.CurrencySymbol + " " + FormatHelper.SetDecimalFormat(eventItem.Price);

					viewHolderTracking.costText.Text = "Price: " + locali;
				}
				else
				{
					viewHolderTracking.costText.Text = "Price: " + FormatHelper.SetDecimalFormat(eventItem.Price);
				}
			}
			else
			{
				viewHolderTracking.costText.Visibility = ViewStates.Invisible;
			}
			viewHolderTracking.CheckedView.Visibility = ViewStates.Visible;
			viewHolderTracking.timeText.Text = "Duration: " + finalDuration;

			// The selection mark is shown only when the activity is editable, and its color shows
			// whether the item is selected.
			if (context.IsEditable)
			{
				viewHolderTracking.CheckedView.Visibility = ViewStates.Visible;
				if (eventItem.IsSelected)
				{
					viewHolderTracking.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
				}
				else
				{
					viewHolderTracking.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
				}

			}
			else
			{
				viewHolderTracking.CheckedView.Visibility = ViewStates.Invisible;
			}
			// If a cover URL exists, Picasso loads it with a circle transform into the logo and
			// the letter badge is hidden; otherwise the badge shows and the logo becomes
			// invisible.
			if (!string.IsNullOrEmpty(this[position].image.Cover))
			{
				try
				{

					Picasso.With(context).Load(this[position].image.Cover).Transform(new CircleTransform()).Into(viewHolderTracking.LogoImage);
				}
				catch
				{	
				}
				viewHolderTracking.LogoImage.Visibility = ViewStates.Visible;
				viewHolderTracking.UserNameTextImage.Visibility = ViewStates.Gone;

			}
			else
			{
				viewHolderTracking.UserNameTextImage.Visibility = ViewStates.Visible;
				viewHolderTracking.LogoImage.Visibility = ViewStates.Invisible;
			}
			// The badge text comes from the title; any exception here is ignored, so the badge
			// keeps its earlier text.
			if (!string.IsNullOrEmpty(eventItem.Title))
			{
				try
				{
					viewHolderTracking.UserNameTextImage.Text = FormatHelper.FirstLetterString(eventItem.Title);


				}
				catch
				{
				}
			}
			return view;
		}

	}
}
