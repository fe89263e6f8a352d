/*
 * Displays services as rows in a searchable multi-select Android list. ServiceList is the shown
 * subset and FilterList the full set, and GetFilter matches Title case-insensitively before
 * notifying the list. GetView caches row views in a holder stored in the row's Tag. On every bind
 * it resets visibilities, tints the logo ring with the service colour, and writes name, duration
 * and price. It also colours the check glyph by IsSelected and shows either a circular cover image
 * or the title's first letter.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.App;
using Android.Content;
using Square.Picasso;
using PrideRio.Core.Data.Models;
using System.Linq;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
  public class CustomAdapterForServiceMultiSelection : BaseAdapter<Service>
  {
    public LayoutInflater inflater = null;
    public Activity context = null;

    public List<Service> ServiceList = null;
    public List<Service> FilterList = null;
    /// <summary>
    /// Icon font used to draw the check glyph in each row.
    /// </summary>
    private Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

    public CustomAdapterForServiceMultiSelection(Activity context, int resource, List<Service> ServiceList) : base()
    {
      this.context = context;
      
      this.ServiceList = ServiceList;
      this.FilterList = ServiceList;

      inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
    }

    public override Service this[int index]
    {
      get { return ServiceList[index]; }
    }

    public override long GetItemId(int position)
    {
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

    public void GetFilter(string searchText)
    {
      // Always filters the full set, so an empty search text brings back every service.
      ServiceList = FilterList.Where(p => p.Title.ToLower().Contains(searchText.ToLower())).ToList();
      NotifyDataSetChanged();
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      ViewHolderForServiceDetail holder = null;

      Service service = this[position];
      View view = convertView;

      if (view == null)
      {
        view = context.LayoutInflater.Inflate(Resource.Layout.ServiceManageRow, null, true);

        holder = new ViewHolderForServiceDetail();

        holder.UserNameTextImage = view.FindViewById(Resource.Id.logoMainText) as TextView;
        holder.IntervalText = view.FindViewById(Resource.Id.multiLineText) as TextView;
        holder.CapacityText = view.FindViewById(Resource.Id.capacityText) as TextView;
        holder.VisibilityText = view.FindViewById(Resource.Id.visibilityText) as TextView;
        holder.timeText = view.FindViewById(Resource.Id.timeText) as TextView;
        holder.costText = view.FindViewById(Resource.Id.costText) as TextView;
        holder.ServiceName = view.FindViewById(Resource.Id.serviceNameText) as TextView;
        holder.linearLayout = view.FindViewById(Resource.Id.linearLayout) as RelativeLayout;
        holder.relativeLayout = view.FindViewById(Resource.Id.relativeLayout2) as RelativeLayout;
        holder.LogoImage = view.FindViewById(Resource.Id.logoMainImageView) as ImageView;
       
        holder.CheckedView = view.FindViewById(Resource.Id.servicecheck) as TextView;
        holder.CheckedView.Typeface = font;
        view.Tag = holder;
      }
      else
      {
        holder = (ViewHolderForServiceDetail)view.Tag;
      }
      try
      {
        // Mutate gives this row its own drawable state, so changing the stroke here does not
        // recolour other views sharing the same background. Any failure, such as a different
        // drawable type or an unparseable colour, is swallowed, and the ring keeps its previous
        // stroke.
        LayerDrawable layerDrawable = (LayerDrawable)holder.LogoImage.Background.Mutate();
        GradientDrawable labelCircle = (GradientDrawable)layerDrawable.FindDrawableByLayerId(Resource.Id.shape_id);
        labelCircle.SetStroke(2, Android.Graphics.Color.ParseColor(service.Color));
      }
      catch
      {
      }

      // Visibilities are reset on every bind because recycled rows carry the state left by their
      // previous service.
      holder.CapacityText.Visibility = Android.Views.ViewStates.Gone;
      holder.costText.Visibility = Android.Views.ViewStates.Visible;

      holder.IntervalText.Visibility = Android.Views.ViewStates.Gone;
      holder.timeText.Visibility = Android.Views.ViewStates.Visible;
      holder.VisibilityText.Visibility = Android.Views.ViewStates.Gone;
      
      holder.UserNameTextImage.Visibility = Android.Views.ViewStates.Visible;
      holder.LogoImage.Visibility = Android.Views.ViewStates.Visible;
      holder.ServiceName.Text = FormatHelper.ProperCase(service.Title);
      holder.CapacityText.Text = "Capacity: " + service.Capacity.ToString();

      // Duration text, traced: 45 minutes gives "45m", 120 gives "2h  ", 90 gives "1h  30m" with
      // two spaces, and zero leaves it empty, so the label reads "Duration: ".
      int hours = service.DurationInMinutes / 60; //since both are ints, you get an int
      String time = "";
      if (hours > 0 || (service.DurationInMinutes - hours * 60) > 0)
      {
        if (hours == 0)
        {
          time = (service.DurationInMinutes - hours * 60) + "m";
        }
        else
        {
          int min = service.DurationInMinutes - hours * 60;
          if (min > 0 && hours > 0)
          {
            time = hours + "h " + " " + (service.DurationInMinutes - hours * 60) + "m";
          }
          else if (min == 0 && hours > 0)
          {
            time = hours + "h  ";

          }
          else
          if (min > 0 && hours == 0)
          {
            time = (service.DurationInMinutes - hours * 60) + "m";
          }
        }
      }
      else if (service.DurationInMinutes > 0)
      {
        time = (service.DurationInMinutes - hours * 60) + "m";
      }

      string sampleString = "";

      // A price of zero or less hides the cost label but keeps its space, since an Invisible view
      // still takes part in layout.
      if (service.Price > 0.00m)
      {
        if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
        {
          sampleString = MainApp.CurrencySymbol + " " + FormatHelper.SetDecimalFormat(service.Price);

        }
        else
        {
          sampleString = FormatHelper.SetDecimalFormat(service.Price).ToString();
        }
        holder.costText.Text = "Price: " + sampleString;
      }

      else
      {
        holder.costText.Visibility = ViewStates.Invisible;
      }
      holder.timeText.Text = "Duration: " + time;
      if (service.IsSelected)
      {
        // Only the glyph colour marks selection: one colour for selected services and a neutral
        // one otherwise, with the glyph itself shown either way.
        holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
      }
      else
      {
        holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
      }

      // With a cover URL, Picasso loads it into the logo cropped by CircleTransform and the letter
      // view is hidden. Otherwise the letter shows and the logo stays invisible but keeps its
      // space.
      if (!string.IsNullOrEmpty(this[position].image.Cover))
      {
        try
        {
          Picasso.With(context).Load(this[position].image.Cover).Transform(new CircleTransform()).Into(holder.LogoImage);
        }
        catch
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
      // The first-letter text is written whenever a title exists, whichever of the two views is
      // currently visible.
      if (!string.IsNullOrEmpty(service.Title))
      {
        try
        {
          holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(service.Title);
        }
        catch { }
      }
      return view;
    }
  }
}
