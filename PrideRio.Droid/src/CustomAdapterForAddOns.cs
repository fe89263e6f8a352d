/*
 * Binds a list of AddOns to the rows of an Android list, one row layout per item. GetView inflates
 * addon_item_listview only when no recycled row is given and caches its child views in an
 * AddonViewHolder kept in the row's Tag; later calls reuse those views. Each call sets the title,
 * the selected or unselected icon, the arrow and background for the add-on's Type, and whether the
 * check icon shows, which depends on the owning AddOnsListActivity's isEditable and ServiceId.
 * Each row's delete button gets a listener that hands that row's AddOns to the activity's
 * confirmation dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Java.Lang;

namespace PrideRio.Droid
{
    public class CustomAdapterForAddOns : BaseAdapter<AddOns>
    {
        public LayoutInflater inflater;
        public AddOnsListActivity context;
        public List<AddOns> AddOnsList;
        public List<AddOns> FilterList;
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                                                  "fonts/fontawesome-webfont.ttf");
        Typeface icomoon_font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets,
                                          "fonts/icomoon.ttf");

        /// <summary>
        /// FilterList is given the same list reference as AddOnsList rather than a copy, so a
        /// change made through either field is visible through both; the indexer and Count read
        /// AddOnsList.
        /// </summary>
        public CustomAdapterForAddOns(AddOnsListActivity context, int resource, List<AddOns> AddOnsList) : base()
        {
            this.context = context;
            this.AddOnsList = AddOnsList;
            FilterList = AddOnsList;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

        }
        /// <summary>
        /// Reads straight from AddOnsList, so an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException from List.
        /// </summary>
        public override AddOns this[int index]
        {
            get
            {
                return AddOnsList[index];
            }
        }
        /// <summary>
        /// The id is the position itself, so an item's id changes whenever items before it are
        /// added or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get
            {
                return AddOnsList.Count;
            }
        }

        public AddOns getItem(int position)
        {
            return AddOnsList[position];
        }

        /// <summary>
        /// Rows are recycled, so a view may arrive still showing another add-on; each property this
        /// method relies on has to be set on every call, not only after inflation.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            AddonViewHolder holder = null;
            AddOns addon = this[position];

            if (view == null)
            {
                // With a null root the attach flag has no effect and the inflated root view is
                // returned.
                view = context.LayoutInflater.Inflate(Resource.Layout.addon_item_listview, null, true);
                holder = new AddonViewHolder();

                holder.TitleText = view.FindViewById(Resource.Id.title_of_addon_tv) as TextView;
                holder.CheckedView = view.FindViewById(Resource.Id.plus_or_check_addon_tv) as TextView;
                holder.CircleView = view.FindViewById(Resource.Id.arrow_right_addon_tv) as TextView;
                holder.DeleteButton = view.FindViewById(Resource.Id.delete_addon_btn) as Button;
                holder.OtherLayout = view.FindViewById(Resource.Id.empty_addon_layout) as LinearLayout;

                holder.OtherLayout.Orientation = Android.Widget.Orientation.Vertical;
                holder.CircleView.Typeface = icomoon_font;
                holder.CheckedView.Typeface = icomoon_font;
                holder.DeleteButton.Typeface = icomoon_font;
                // Storing the holder in Tag lets the recycled branch below skip the FindViewById
                // lookups.
                view.Tag = holder;
            }
            else
                holder = (AddonViewHolder)view.Tag;

            //set title
            holder.TitleText.Text = FormatHelper.ProperCase(addon.Title);

            //set checked image
            if (addon.IsSelected)
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#17a2c4"));
                holder.CheckedView.SetText(Resource.String.icon_circle_check);
            }
            else
            {
                holder.CheckedView.SetTextColor(Color.ParseColor("#b0b0b0"));
                holder.CheckedView.SetText(Resource.String.icon_circle_plus);
            }

            //set type of addons
            if (addon.Type == "RADIO")
            {
                holder.CircleView.Visibility = ViewStates.Gone;
                holder.TitleText.SetBackgroundResource(Resource.Drawable.background_listview);
            }

            if (addon.Type == "LIST")
            {
                holder.CircleView.Visibility = ViewStates.Gone;
                holder.TitleText.SetBackgroundResource(Resource.Drawable.background_listview);
            }

            // CHECK BOX rows show the arrow and clear the title background by passing resource id
            // 0; the other three types hide the arrow with Gone, so it takes no space.
            if (addon.Type == "CHECK BOX")
            {
                holder.CircleView.Visibility = ViewStates.Visible;
                holder.TitleText.SetBackgroundResource(0);

                if (addon.Items != null && addon.Items.Count > 0)
                {
                    if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                    {
                        holder.TitleText.Text = FormatHelper.ProperCase(addon.Title);
                    }
                    else
                    {
                        holder.TitleText.Text = FormatHelper.ProperCase(addon.Title);
                    }
                }

            }

            if (addon.Type == "HEADING")
            {
                holder.CircleView.Visibility = ViewStates.Gone;
                holder.TitleText.SetBackgroundResource(0);
            }

            holder.DeleteButton.Visibility = ViewStates.Visible;

            // Example: isEditable true and ServiceId 7 shows the check icon; ServiceId 0 or a
            // non-editable activity makes it Invisible, which hides the icon but keeps its space
            // in the row.
            if (context.isEditable)
            {
                if (context.ServiceId != 0)
                {
                    holder.CheckedView.Visibility = ViewStates.Visible;
                }
                else
                {
                    holder.CheckedView.Visibility = ViewStates.Invisible;
                }

            }
            else
            {
                holder.CheckedView.Visibility = ViewStates.Invisible;
            }

            // A new listener is attached on every bind so that, after recycling, the button acts
            // on the add-on now shown rather than the one the row was inflated for.
            holder.DeleteButton.SetOnClickListener(new AddOnDeleteButtonClick(context, addon));

            return view;
        }

    }

    /// <summary>
    /// Derives from Java.Lang.Object so Android can hold it as a View.IOnClickListener. It keeps
    /// the activity and the row's AddOns and only asks the activity to show the delete
    /// confirmation; the deletion itself is left to the activity.
    /// </summary>
    internal class AddOnDeleteButtonClick : Java.Lang.Object, View.IOnClickListener
    {

        private AddOnsListActivity activity;
        private AddOns addon;

        public AddOnDeleteButtonClick(AddOnsListActivity activity, AddOns addon)
        {
            this.addon = addon;
            this.activity = activity;
        }

        public void OnClick(View v)
        {
            activity.ShowMessageDialogForAddOn("Delete Add-On?", addon);
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag stores Java objects; its fields are filled
    /// once per inflated row and then reused.
    /// </summary>
    internal class AddonViewHolder : Java.Lang.Object
    {
        public TextView TitleText;
        public Button DeleteButton;
        public LinearLayout OtherLayout;
        public TextView CheckedView;
        public TextView CircleView;
    }
}
