using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Android.Graphics;

namespace PrideRio.Droid
{
    //Adapter for add-on list in spinner
    //We want to two texts views in spinner such as add-oon title and cost so used costom adapter
    public class CustomAdapterForAddOnItem : BaseAdapter<Item>
    {
        public LayoutInflater inflater;

        public Activity context;

        List<Item> List;

        public CustomAdapterForAddOnItem(Activity context, List<Item> List)
        {
            this.context = context;
            this.List = List;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }


        public override Item this[int position]
        {
            get { return List[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }


        public override int Count
        {
            get { return List.Count; }

        }

        public Item getItem(int position)
        {
            return List[position];
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            ViewHolderForAddOnItem holder = null;  // view lookup cache stored in tag

            if (view == null)
            {
                holder = new ViewHolderForAddOnItem();
                view = context.LayoutInflater.Inflate(Resource.Layout.layoutForSpinnerAddOnItem, null, true);
                //Takes the text view which we use to show Add-on-item title
                holder.Title = view.FindViewById(Resource.Id.item_text) as TextView;
                // The typeface is loaded only when a row is first made; recycled rows keep it.
                holder.Title.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");

                view.Tag = holder;
            }
            else
                holder = (ViewHolderForAddOnItem)view.Tag;
            //Used item List referance to get dynamically Spinner based on "position"

            Item item = this[position];

            // To Check whether currency symbol is empty or not
            //If true,show only text
            //Otherwise, show text along with currency symbbol   
            if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
            {
                holder.Title.Text = FormatHelper.ProperCase(item.Title) + " " + MainApp.CurrencySymbol + item.Cost.ToString();
            }
            else
            {
                holder.Title.Text = FormatHelper.ProperCase(item.Title);
            }
            return view;
        }
    }


     //Adapter for add-on list
     //This is a View holder for add-on-item which we used to create Custom adapter for Add-ons
    class ViewHolderForAddOnItem : Java.Lang.Object
    {
        public TextView Title;
    }
}
