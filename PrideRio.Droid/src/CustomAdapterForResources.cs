/*
 * Backs the resource list screen. The adapter keeps the full list and a current list that
 * GetFilter narrows by name. GetView binds each row through a view holder on the row's Tag. A row
 * shows the uppercased name, the linked service count using the business's service alias, a
 * coloured status, and a check icon. The icon's look follows the item's IsSelected flag, and its
 * visibility follows the activity's IsEditable. The row's button carries a listener that opens
 * AddResourceActivity with the resource serialized into the intent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core;

namespace PrideRio.Droid
{
    /// <summary>
    /// Positions from the list view index ResourceList, so after a filter they refer to filtered
    /// rows.
    /// </summary>
    public class CustomAdapterForResources : BaseAdapter<Resources>
    {

        #region Declarations
        public LayoutInflater inflater;
        public ResourceListActivity context;
        public List<Resources> ResourceList;
        /// <summary>
        /// Holds the full list the constructor received. Each GetFilter call starts from this list,
        /// so searches replace each other instead of narrowing.
        /// </summary>
        public List<Resources> FilterList;

        /// <summary>
        /// Recomputed on each GetView call from the current business setting.
        /// </summary>
        string alias = null;
        Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        /// <summary>
        /// Icon font shared by the button and the check icon, loaded once per adapter from the
        /// application's assets.
        /// </summary>
        Typeface icomoon_font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        
        #endregion

        #region Constructor
        public CustomAdapterForResources(ResourceListActivity context, int resource, List<Resources> ResourceList)
        {
            this.context = context;
            this.ResourceList = ResourceList;
            // Both fields point to the same list object until the first GetFilter call.
            FilterList = ResourceList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only triggers a redraw of the visible rows.
        /// </summary>
        public void setSelectedIndex(int ind)
        {
            NotifyDataSetChanged();

        }

        public override Resources this[int index] 
        {
            get {
                return ResourceList[index];}
        }

        /// <summary>
        /// The id is the position, so it changes when filtering moves an item.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return ResourceList.Count;
            }
        }

        public Resources getItem(int position)
        {
            return ResourceList[position];
        }

        public void GetFilter(string searchText)
        {
            // Case-insensitive substring match on Name only. For example, "spa" keeps "Day Spa".
            ResourceList = FilterList.Where(p => p.Name.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();
        }

        public override  View GetView(int position, View convertView, ViewGroup parent)
        {           
            View row = convertView;
            ResourceViewHolder holder = null;
            Resources item = this[position];           
           

            // With no recycled row, a new one is inflated, its views are looked up once, and their
            // fonts are set once; recycled rows reuse the holder.
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.singleresourcelistview, null, true);
                holder = new ResourceViewHolder();

                holder.Name = row.FindViewById(Resource.Id.resource_title) as TextView;
                holder.LinkedServiceLabel = row.FindViewById(Resource.Id.resource_linkservice) as TextView;
                holder.ActiveLabel = row.FindViewById(Resource.Id.resource_active) as TextView;
                holder.DeleteButton = row.FindViewById(Resource.Id.img_delete_res) as Button;
                holder.CheckedView = row.FindViewById(Resource.Id.ic_checkbox) as TextView;

                holder.Name.Typeface = roboto;
                holder.LinkedServiceLabel.Typeface = roboto;
                holder.ActiveLabel.Typeface = roboto;
                holder.DeleteButton.Typeface = icomoon_font;
                holder.CheckedView.Typeface = icomoon_font;
                row.Tag = holder;
            }
            else
            {
                holder = (ResourceViewHolder)row.Tag;
            }

            // Every field below is rewritten on each bind because recycled rows still show the
            // previous item's values.
            holder.Name.Text = item.Name.ToUpper();

            // service alias
            if((MainApp.BusinessSetting != null) && (MainApp.BusinessSetting.ServiceAlias != null) && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
            {
                // The trailing space is part of the alias. The default below follows the same
                // pattern when no setting, alias or plural is available.
                alias = MainApp.BusinessSetting.ServiceAlias.plural + " ";
            }
            else
            {
                alias = "Services ";
            }
            
            // The label is the count of ServiceIds, a space, the alias and "Linked".
            holder.LinkedServiceLabel.Text = item.ServiceIds.Count + " " + alias + " Linked";

            // Active is shown in lime green and inactive in orange-red.
            if (item.IsEnabled)
            {
                holder.ActiveLabel.SetTextColor(Android.Graphics.Color.LimeGreen);
                holder.ActiveLabel.Text = "Active";
            }
            else
            {
                holder.ActiveLabel.SetTextColor(Android.Graphics.Color.OrangeRed);
                holder.ActiveLabel.Text = "Inactive";
            }

            // The listener stays attached while the button is hidden, so making the button visible
            // again is enough for it to open the edit screen.
            holder.DeleteButton.SetOnClickListener(new EditButtonClick(item, context));

            // Disable Delete Option for now
            holder.DeleteButton.Visibility = ViewStates.Gone;
            
            #region CheckBox Image (Edit State)
            // The icon's glyph and colour follow IsSelected on every bind, while its visibility
            // below depends only on the activity's edit mode.
            if (item.IsSelected)
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                holder.CheckedView.SetText(Resource.String.ui_check_filled);
            }
            else
            {
                holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#b0b0b0"));
                holder.CheckedView.SetText(Resource.String.ui_check_unfilled);
            }

            if (context.IsEditable)
            {
                holder.CheckedView.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible keeps the icon's space in the layout, so rows keep the same alignment
                // in both modes.
                holder.CheckedView.Visibility = ViewStates.Invisible;
            }
            #endregion
            return row;
        }

        #endregion
    }

    /// <summary>
    /// Caches a resource row's child views. It derives from Java.Lang.Object so it can be stored in
    /// a view's Tag.
    /// </summary>
    class ResourceViewHolder : Java.Lang.Object
    {
        public TextView Name;
        public TextView LinkedServiceLabel;
        public TextView ActiveLabel;
        public TextView CheckedView;
        public Button DeleteButton;
    }

    #region EditButtonClick
    /// <summary>
    /// Click listener bound to one resource and the list activity that shows it.
    /// </summary>
    class EditButtonClick : Java.Lang.Object, View.IOnClickListener
    {
        #region Declarations
        private Resources resource;
        ResourceListActivity activity; 
        #endregion

        // constructor
        public EditButtonClick(Resources resource, ResourceListActivity activity)
        {
            this.resource = resource;
            this.activity = activity;
        }

        /// <summary>
        /// Serializes the bound resource into the "ResourceObject" extra and starts
        /// AddResourceActivity with request code 0. The result returns to the list activity's
        /// OnActivityResult.
        /// </summary>
        public void OnClick(View v)
        {
            var intent = new Intent(activity, typeof(AddResourceActivity));
            intent.PutExtra("ResourceObject", JsonConvertionHelper.SerializeObjectOfResources(resource));
            activity.StartActivityForResult(intent, 0);
        }
    }
    #endregion
}
