/*
 * Supplies rows for an Android list of currencies and lets a search string narrow them. The
 * constructor keeps the caller's list twice: once as the full source for filtering and once as the
 * list currently shown. GetFilter rebuilds the shown list from the full source and notifies the
 * list. After that, the indexer, Count and GetView all read the new subset. GetView reuses
 * recycled rows through a holder stored in each row's Tag.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.App;
using Android.Content;
using PrideRio.Core;
using System.Linq;

namespace PrideRio.Droid
{
  public class CustomAdapterForCurrency : BaseAdapter<Currency>
  {
    public LayoutInflater inflater = null;
    public Activity context = null;
    /// <summary>
    /// The current, possibly filtered list; every read of items and of Count goes through it.
    /// </summary>
    List<Currency> CurrencyList = null;
    /// <summary>
    /// The unfiltered source, kept so that each search starts from all currencies rather than from
    /// the previous result.
    /// </summary>
    List<Currency> FilterList = null;
    int resource;
    Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
    
    public CustomAdapterForCurrency(Activity context, int resource, List<Currency> CurrencyList) : base()
    {
      this.context = context;
     
      this.CurrencyList = CurrencyList;
      FilterList = CurrencyList;
      inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
      this.resource = resource;
    }

    public override Currency this[int index]
    {
      get { return CurrencyList[index]; }
    }

    public override long GetItemId(int position)
    {
      return position;
    }

    public override int Count
    {
      get { return CurrencyList.Count; }
    }

    public Currency getItem(int position)
    {
      return CurrencyList[position];
    }

    public void GetFilter(string searchText)
    {
      // Case-insensitive substring match on Name; an empty searchText keeps every currency, since
      // every string contains the empty string.
      CurrencyList = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
      NotifyDataSetChanged();
    }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      View view = convertView;
      CurrencyViewHolder holder = null;
      Currency tmpSingle = this[position];

      if (view == null)
      {
        view = context.LayoutInflater.Inflate(this.resource, null, true);
        holder = new CurrencyViewHolder();
        holder.Name = view.FindViewById(Resource.Id.serviceText) as TextView;
        holder.Name.Typeface = roboto;
        view.Tag = holder;
      }
      else
      {
        holder = (CurrencyViewHolder)view.Tag;
      }

      holder.Name.Text = FormatHelper.ProperCase(tmpSingle.Name)+" ("+tmpSingle.Symbol+")";
      holder.Name.SetPadding(25, 25, 25, 25);
      return view;
    }
  }
  class CurrencyViewHolder : Java.Lang.Object
  {
    public TextView Name { get; set; }
    public TextView Time { get; set; }
  }
}
