/*
 * Binds deals to rows of a searchable Android list, showing each deal's code, title and validity
 * text. DealList is what the list shows, while FilterList keeps the full set. GetFilter replaces
 * DealList with a case-insensitive match on Code and then notifies the list. GetView inflates a
 * row once and caches its labels in a holder in the row's Tag. It rewrites all four labels on each
 * call, so recycled rows show the right deal.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.App;
using PrideRio.Core.Data.Models;
using PrideRio.Core;
using System.Linq;


namespace PrideRio.Droid
{
  public class CustomAdapterForDiscountList : BaseAdapter<Deal>
  {
    Android.App.Activity activity;

    public List<Deal> DealList = null;

    public List<Deal> FilterList = null;
    /// <summary>
    /// Shared across calls but reassigned at the start of each GetView, so it always points at the
    /// holder of the row being bound.
    /// </summary>
    ViewHolderForDiscount holder;
    DealViewModel Vm;
    Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");

    public CustomAdapterForDiscountList(Android.App.Activity activity, List<Deal> DealList, DealViewModel Vm) : base()
    {
      this.activity = activity;
      this.DealList = DealList;
      this.FilterList = DealList;
      this.Vm = Vm;
    }

    public override Deal this[int position]
    {
      get { return DealList[position]; }
    }
    public override int Count
    {
      get { return DealList.Count; }
    }

    public void GetFilter(string searchText)
    {
      DealList = FilterList.Where(p => p.Code.ToLower().Contains(searchText.ToLower())).ToList();
      NotifyDataSetChanged();
    }

    public override long GetItemId(int position)
    {
      return position;
    }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      View view = convertView;
      Deal deal = this[position];

      if (view == null)
      {

        view = activity.LayoutInflater.Inflate(Resource.Layout.DealListLayout, null);
        holder = new ViewHolderForDiscount();
        holder.CodeLabel = view.FindViewById(Resource.Id.codeText) as TextView;
        holder.DealDetailLabel = view.FindViewById(Resource.Id.DealDetailLabel) as TextView;
        holder.DateLabel = view.FindViewById(Resource.Id.DealDate) as TextView;
        holder.ExpireLabel = view.FindViewById(Resource.Id.ExpireTxt) as TextView;
        view.Tag = holder;
      }
     else
      {
        holder = (ViewHolderForDiscount)view.Tag;
      }


      holder.CodeLabel.Text = deal.Code;
      // Month names in these custom formats come from the current culture.
      holder.ExpireLabel.Text ="Expires On: "+ deal.ExpiresOn.ToString("dd MMM yyyy");
      holder.DealDetailLabel.Text = deal.Title;
      // The sentinel expiry checked here is rendered as never expiring; any other expiry is
      // printed as a long date.
      if (deal.ExpiresOn.Year == 2070 && deal.ExpiresOn.Month == 1 && deal.ExpiresOn.Day == 1)
      {
        // Two-line label: the start date, then the minimum order amount appended directly after
        // the currency symbol in its default decimal text.
        holder.DateLabel.Text = "Valid From: " + deal.CreatedOn.ToString("MMMM dd, yyyy") + System.Environment.NewLine + "Works Over: " + MainApp.CurrencySymbol + deal.MinimumOrderAmount + "   Expires: Never";
      }
      else
      {


        holder.DateLabel.Text = "Valid From: " + deal.CreatedOn.ToString("MMMM dd, yyyy") + System.Environment.NewLine + "Works Over: " + MainApp.CurrencySymbol + deal.MinimumOrderAmount + "   Expires: " + deal.ExpiresOn.ToString("MMMM dd, yyyy");
      }
      return view;
    }
  }
  class ViewHolderForDiscount : Java.Lang.Object
  {
    public TextView CodeLabel;
    public TextView DealDetailLabel;
    public TextView DateLabel;
    public TextView ExpireLabel;
  }
}
