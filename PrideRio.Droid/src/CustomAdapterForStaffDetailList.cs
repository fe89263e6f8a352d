/*
 * Backs the staff list screen. The adapter keeps the full list and a current list that GetFilter
 * narrows by name or email. GetView binds each row through a view holder on the row's Tag. It
 * fills in name, email, lock state, a circular profile picture or initials, a manager or suspended
 * label, and a check icon shown only in the activity's edit mode. The profile picture is loaded
 * asynchronously through Picasso.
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
using PrideRio.Core.Data.Models;
using PrideRio.Core;
using Square.Picasso;
using System.Net.Http;

namespace PrideRio.Droid
{
    /// <summary>
    /// Positions from the list view index StaffList, so after a filter they refer to filtered rows.
    /// </summary>
    public class CustomAdapterForStaffDetailList : BaseAdapter<Staff>
    {
        #region Declarations
        public LayoutInflater inflater;
        public StaffDetailListActivity context;
        public List<Staff> StaffList;
        /// <summary>
        /// Holds the full list the constructor received; GetFilter always searches this list.
        /// </summary>
        public List<Staff> FilterList;
        /// <summary>
        /// The icon font goes to the login button and the FontAwesome font to the check icon. Both
        /// are loaded once per adapter.
        /// </summary>
        Typeface icomoon_font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        #endregion

        #region Constructor
        public CustomAdapterForStaffDetailList(StaffDetailListActivity context, int resource, List<Staff> StaffList)
        {
            this.context = context;
            this.StaffList = StaffList;
            // Both fields share one list object until GetFilter assigns a new filtered list.
            FilterList = StaffList;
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

        public override Staff this[int index]
        {
            get
            {
                return StaffList[index];
            }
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
                return StaffList.Count;
            }
        }

        public Staff getItem(int position)
        {
            return StaffList[position];
        }


        /// <summary>
        /// Matches Name or Email, case-insensitively, over the full list; an entry without either
        /// field is matched on the other. searchText must be non-null.
        /// </summary>
        public void GetFilter(string searchText)
        {
            StaffList = FilterList.Where(p => ((p.Name != null && p.Name.ToLower().Contains(searchText.ToLower())) || (p.Email != null && p.Email.ToLower().Contains(searchText.ToLower())))).ToList();
            NotifyDataSetChanged();
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            StaffDetailViewHolder holder = null;
            Staff item = this[position];
            // With no recycled row, a new one is inflated, its views are cached in the holder, and
            // their fonts are set once.
            if (row == null)
            {
                row = context.LayoutInflater.Inflate(Resource.Layout.singlestafflayout_blackandwhite, null, true);
                holder = new StaffDetailViewHolder();
                holder.UserNameTextImage = row.FindViewById(Resource.Id.stafflogoname) as TextView;
                holder.StaffName = row.FindViewById(2131427519) as TextView;
                holder.EmailText = row.FindViewById(2131427602) as TextView;
                holder.StatusText = row.FindViewById(Resource.Id.staff_role) as TextView;
                holder.PhoneText = row.FindViewById(Resource.Id.content_description_text) as TextView;
                holder.VisibilityText = row.FindViewById(Resource.Id.visibility_text) as TextView;
                holder.LoginButton = row.FindViewById(Resource.Id.img_login_enable) as Button;
                holder.LogoImage = row.FindViewById(Resource.Id.staffimage) as ImageView;
                holder.CheckedView = row.FindViewById(Resource.Id.ic_checkbox) as TextView;             
                holder.LoginButton.Typeface = icomoon_font;
                holder.CheckedView.Typeface = font;
                row.Tag = holder;
            }
            else
            {
                holder = (StaffDetailViewHolder)row.Tag;
            }

            // The phone and visibility labels are hidden on every bind, though their text is still
            // filled in below.
            holder.PhoneText.Visibility = ViewStates.Gone;
            holder.VisibilityText.Visibility = ViewStates.Gone;

            // FormatHelper.ProperCase is applied to the name, the email and the mobile number
            // alike.
            holder.StaffName.Text = FormatHelper.ProperCase(item.Name);
            holder.EmailText.Text = FormatHelper.ProperCase(item.Email);
            holder.PhoneText.Text = FormatHelper.ProperCase(item.Mobile);

            // Only a true IsLoginEnable shows the green unlock glyph; any other value shows the
            // red lock glyph.
            if (item.IsLoginEnable == true)
            {
                holder.LoginButton.SetText(Resource.String.ui_common_unlock);
                holder.LoginButton.SetTextColor(Android.Graphics.Color.ParseColor("#65bc65"));
            }
            else
            {
                holder.LoginButton.SetText(Resource.String.ui_lock);
                holder.LoginButton.SetTextColor(Android.Graphics.Color.ParseColor("#d9534f"));
            }

            // Picasso loads the picture asynchronously and crops it with CircleTransform. The
            // catch discards any exception thrown while starting the request, and the row still
            // switches to showing the image.
            if (!string.IsNullOrEmpty(this[position].ProfilePicture))
            {
                try
                {
                    Picasso.With(context).Load(this[position].ProfilePicture).Transform(new CircleTransform()).Into(holder.LogoImage);
                }
                catch { }

                holder.LogoImage.Visibility = ViewStates.Visible;
                holder.UserNameTextImage.Visibility = ViewStates.Gone;
            }
            else
            {
                // Without a picture, the initials view is shown and the image is made Invisible,
                // which keeps its space in the layout.
                holder.UserNameTextImage.Visibility = ViewStates.Visible;
                holder.LogoImage.Visibility = ViewStates.Invisible;
            }

            // Suspension takes priority over manager. A manager hidden from admin shows amber
            // "SUSPENDED", and any other manager shows teal "MANAGER". A non-manager hidden from
            // admin also shows "SUSPENDED", and everyone else gets no label.
            if (item.IsManager)
            {
                holder.StatusText.Visibility = ViewStates.Visible;
                holder.StatusText.Text = "MANAGER";
                holder.StatusText.SetBackgroundResource(Resource.Drawable.back_label_shadow_tealblue);
                if (item.IsHiddenFromAdmin)
                {
                    holder.StatusText.Visibility = ViewStates.Visible;
                    holder.StatusText.Text = "SUSPENDED";
                    holder.StatusText.SetBackgroundResource(Resource.Drawable.back_label_shadow_amber);
                }
            }
            else
                if (item.IsHiddenFromAdmin)
            {
                holder.StatusText.Visibility = ViewStates.Visible;
                holder.StatusText.Text = "SUSPENDED";
                holder.StatusText.SetBackgroundResource(Resource.Drawable.back_label_shadow_amber);
            }
            else
                holder.StatusText.Visibility = ViewStates.Invisible;

            // Initials are set only for a non-empty name. Any exception from FirstLetterString is
            // discarded and the label keeps its earlier text.
            if (!string.IsNullOrEmpty(item.Name))
            {
                try
                {
                    holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(item.Name);
                }
                catch { }
            }

            // IsDisable maps to "Private"; otherwise the label reads "Public".
            if (item.IsDisable)
            {
                holder.VisibilityText.Text = "Private";
            }
            else
                holder.VisibilityText.Text = "Public";

            // Outside edit mode the check icon is removed from the layout. In edit mode it is blue
            // for selected staff and grey otherwise.
            if (!context.IsEditMode)
            {
                holder.CheckedView.Visibility = ViewStates.Gone;
            }
            else
            {               
                holder.CheckedView.Visibility = ViewStates.Visible;
                if(item.IsSelected)
                {
                    holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }else
                    holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#b0b0b0"));
            }
            return row;
        }
        #endregion
    }

    /// <summary>
    /// Caches a staff row's child views. It derives from Java.Lang.Object so it can be stored in a
    /// view's Tag.
    /// </summary>
    class StaffDetailViewHolder : Java.Lang.Object
    {
        public TextView StaffName;
        public TextView EmailText;
        public TextView PhoneText;
        public TextView VisibilityText;
        public TextView UserNameTextImage;
        public TextView CheckedView;
        public TextView StatusText;
        public Button LoginButton;
        public ImageView LogoImage;
    }
}
