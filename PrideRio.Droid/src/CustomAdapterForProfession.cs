/*
 * Adapts a list of professions to an Android list view with search by name. The constructor keeps
 * the caller's list as both the full source and the initially shown list. GetFilter replaces only
 * the shown list with a new, case-insensitive match, and Count, the indexer and GetView read that
 * shown list. Each row is inflated once from the layout id passed in, and its text view is cached
 * in a holder in the row's Tag.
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
  public class CustomAdapterForProfession : BaseAdapter<Profession>
  {
    public LayoutInflater inflater = null;
    public Activity context = null;
    List<Profession> ProfessionList = null;
    List<Profession> FilterList = null;
    int resource;
    Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
    
    public CustomAdapterForProfession(Activity context, int resource, List<Profession> ProfessionList) : base()
    {
      this.context = context;
     
      this.ProfessionList = ProfessionList;
      FilterList = ProfessionList;
      inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
      this.resource = resource;
    }

    public override Profession this[int index]
    {
      get { return ProfessionList[index]; }
    }

    public override long GetItemId(int position)
    {
      // Ids are positions in the current shown list, so the same profession can get a different id
      // after a filter.
      return position;
    }

    public override int Count
    {
      get { return ProfessionList.Count; }
    }

    public Profession getItem(int position)
    {
      return ProfessionList[position];
    }

    public void GetFilter(string searchText)
    {
      ProfessionList = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
      NotifyDataSetChanged();
    }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      View view = convertView;
      ProfessionViewHolder holder = null;
      Profession tmpSingle = this[position];

      if (view == null)
      {
        view = context.LayoutInflater.Inflate(resource, null, true);
        holder = new ProfessionViewHolder();
        holder.Name = view.FindViewById(Resource.Id.serviceText) as TextView;
        holder.Name.Typeface = roboto;
        view.Tag = holder;
      }
      else
      {
        holder = (ProfessionViewHolder)view.Tag;
      }

      holder.Name.Text = FormatHelper.ProperCase(tmpSingle.Name);
      // Padding is in pixels and is reapplied on every bind.
      holder.Name.SetPadding(25, 25, 25, 25);
      return view;
    }
  }
  class ProfessionViewHolder : Java.Lang.Object
  {
    public TextView Name { get; set; }
  }
}
