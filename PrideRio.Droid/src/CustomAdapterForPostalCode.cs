/*
 * Backs a list screen of postal codes. The adapter keeps two lists: the full list it was given and
 * a current list, which may be filtered. Every position-based member reads the current list.
 * GetFilter rebuilds the current list from the full one and asks the list view to redraw. GetView
 * then binds each visible row through a view holder stored on the row's Tag. Each row's button
 * gets a new click listener that adds the bound postal code's Id to the owning activity's view
 * model.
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
    /// Positions from the list view index PostalCodeList, so after a filter they refer to filtered
    /// rows, not to the original order.
    /// </summary>
    public class CustomAdapterForPostalCode : BaseAdapter<PostalCodes>
    {

        #region Declarations
        public LayoutInflater inflater;
        public PostalCodeListActivity context;
        public List<PostalCodes> PostalCodeList;
        /// <summary>
        /// Holds the full list the constructor received. GetFilter always searches this list, so
        /// each search replaces the previous one instead of narrowing it.
        /// </summary>
        public List<PostalCodes> FilterList;
        /// <summary>
        /// Both typefaces are loaded from the application's assets once per adapter and reused for
        /// every row it binds.
        /// </summary>
        Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        #endregion

        #region Constructor
        public CustomAdapterForPostalCode(PostalCodeListActivity context, int resource, List<PostalCodes> PostalCodeList)
        {
            this.context = context;
            this.PostalCodeList = PostalCodeList;
            // Both fields point to the same list object until the first GetFilter call gives
            // PostalCodeList a new list.
            FilterList = PostalCodeList;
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

        public override PostalCodes this[int index]
        {
            get
            {
                return PostalCodeList[index];
            }
        }

        /// <summary>
        /// The id is the position, so an item's id changes whenever a filter moves it.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return PostalCodeList.Count;
            }
        }

        public PostalCodes getItem(int position)
        {
            return PostalCodeList[position];
        }
    
        
        /// <summary>
        /// Case-insensitive substring match on Code only. For example, searching "a1" keeps codes
        /// "A1" and "BA12" but drops "B2".
        /// </summary>
        public void GetFilter(string searchText)
        {
            PostalCodeList = FilterList.Where(p => p.Code.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            PostalCodeViewHolder holder = null;
            PostalCodes item = this[position];
            // A null convertView means no recycled row is available. A new row is inflated and its
            // child views are looked up once and stored in the holder.
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.singlepostalcodelayout, null, true);
                holder = new PostalCodeViewHolder();
                holder.PostalCode = row.FindViewById(2131427947) as TextView;
                holder.PostalArea = row.FindViewById(2131427951) as TextView;
                holder.LinkedStaffLabel = row.FindViewById(Resource.Id.postal_code_linkstaff) as TextView;
                holder.ActiveLabel = row.FindViewById(Resource.Id.postal_code_active) as TextView;
                holder.DeleteButton = row.FindViewById(Resource.Id.img_delete_res) as Button;
                holder.PostalCode.Typeface = roboto;
                holder.PostalArea.Typeface = roboto;
                holder.LinkedStaffLabel.Typeface = roboto;
                holder.ActiveLabel.Typeface = roboto;
                holder.DeleteButton.Typeface = font;
                row.Tag = holder;
            }
            else
            {
                // A recycled row still shows the previous item's text, so every field below is
                // overwritten on each call.
                holder = (PostalCodeViewHolder)row.Tag;
            }


            // For Code "A1" and Area "North" this shows "A1 (North)".
            holder.PostalCode.Text = item.Code + " (" + item.Area + ")";


            // A count of 3 shows "3 Assigned Staff"; zero shows "No Assigned Staff".
            if(item.Staff.Count > 0)
              holder.LinkedStaffLabel.Text = item.Staff.Count + " Assigned Staff";
            else
                holder.LinkedStaffLabel.Text = "No Assigned Staff";

            if (item.IsEnabled)
            {
                holder.ActiveLabel.Text = "Active";
            }else
                holder.ActiveLabel.Text = "Inactive";

            // A new listener is set on every bind so the button acts on the item shown now. It
            // replaces the listener left from the row's earlier item.
            holder.DeleteButton.SetOnClickListener(new PostalCodeEditButtonClick(item, context));
    

            return row;
        }
        #endregion
    }

    /// <summary>
    /// Derives from Java.Lang.Object because a view's Tag holds a Java object.
    /// </summary>
    class PostalCodeViewHolder : Java.Lang.Object
    {
        public TextView PostalCode;
        public TextView PostalArea;
        public TextView LinkedStaffLabel;
        public TextView ActiveLabel;
        public Button DeleteButton;
    }

    #region EditButtonClick
    class PostalCodeEditButtonClick : Java.Lang.Object, View.IOnClickListener
    {
        #region Declarations
        private PostalCodes postalCode;
        PostalCodeListActivity activity;
        #endregion

        // constructor
        public PostalCodeEditButtonClick(PrideRio.Core.PostalCodes postalCode, PostalCodeListActivity activity)
        {
            this.postalCode = postalCode;
            this.activity = activity;
            
        }

        /// <summary>
        /// Each click adds the bound postal code's Id to the activity view model's PostalCodeIds.
        /// The adapter does not redraw afterwards.
        /// </summary>
        public void OnClick(View v)
        {
            activity.Vm.PostalCodeIds.Add(postalCode.Id);
            
        }
    }
    #endregion
}
