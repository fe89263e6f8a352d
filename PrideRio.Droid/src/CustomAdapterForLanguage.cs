/*
 * Feeds language names to a searchable Android list. LanguageList is what the list displays and
 * FilterList the full set. GetFilter swaps in a case-insensitive match on Name and notifies the
 * list, so the indexer, Count and GetView follow the new subset. Rows are inflated from the layout
 * id given to the constructor, and the text view is cached in a holder in the row's Tag.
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
  public class CustomAdapterForLanguage : BaseAdapter<Language>
  {
    public ME.Grantland.Widget.AutofitTextView Timezone;
    public LayoutInflater inflater = null;
    public Activity context = null;
    List<Language> LanguageList = null;
    List<Language> FilterList = null;

    int resource;
    Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
    
    public CustomAdapterForLanguage(Activity context, int resource, List<Language> LanguageList) : base()
    {
      this.context = context;
     
      this.LanguageList = LanguageList;
      FilterList = LanguageList;
      inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
      this.resource = resource;
    }

    /// <summary>
    /// Asks the attached list to redraw its rows.
    /// </summary>
    public void setSelectedIndex(int ind)
    {
     
      NotifyDataSetChanged();
    }

    public override Language this[int index]
    {
      get { return LanguageList[index]; }
    }

    public override long GetItemId(int position)
    {
      return position;
    }

    public override int Count
    {
      get { return LanguageList.Count; }
    }

    public Language getItem(int position)
    {
      return LanguageList[position];
    }

    public void GetFilter(string searchText)
    {
      // Always filters the full set, so widening the search text again restores languages an
      // earlier search dropped; an empty text shows them all.
      LanguageList = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
      NotifyDataSetChanged();
    }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      View view = convertView;

      Language language = this[position];
      LanguageViewHolder holder = null;
      if (view == null)
      {
        view = context.LayoutInflater.Inflate(resource, null);
        holder = new LanguageViewHolder();

        holder.language = view.FindViewById(Resource.Id.langText) as ME.Grantland.Widget.AutofitTextView;
        // Set once at inflation; recycled rows keep the font.
        holder.language.Typeface = roboto;

        view.Tag = holder;
      }
      else
      {
        holder = (LanguageViewHolder)view.Tag;
      }
      holder.language.Text = FormatHelper.ProperCase(language.Name);

      return view;
    }
  }
  class LanguageViewHolder : Java.Lang.Object
  {
    public ME.Grantland.Widget.AutofitTextView language { get; set; }
  }

}
