/*
 * Binds a list of BookingFeed entries to list rows, one row per booking showing the customer's
 * name, phone, email, quantity, an avatar or initial letter, and a cancelled or unapproved status.
 * GetView inflates a row layout only when the list offers no recycled view. It caches the
 * looked-up child views in a holder stored on the view's Tag, so a reused row skips FindViewById.
 * Each value shown on a row is reassigned on every bind, because a recycled row would otherwise
 * keep the previous booking's text and visibility. setSelectedIndex stores an index and forces a
 * rebind.
 */
using System;
using System.Collections.Generic;
using Java.Lang;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.App;
using Android.Support.V4.App;
using Android.Content;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Data;
using PrideRio.Core.ViewModel;

using Android.Net;
using Android.Runtime;
using Android.Support.V4.Content;
using Android;
using Square.Picasso;
using PrideRio.Core;
using Android.OS;

namespace PrideRio.Droid
{
    /// <summary>
    /// Count and the indexer read the caller's list directly, so edits to that list reach the
    /// screen only when the list view re-queries the adapter, for example after
    /// NotifyDataSetChanged.
    /// </summary>
    public class CustomAdapterForGroupAppointment : BaseAdapter<BookingFeed>
    {
		public LayoutInflater inflater;
		public Activity context;
        /// <summary>
        /// Shared by every GetView call and overwritten at its start, so it only holds the holder
        /// of the row currently being bound.
        /// </summary>
        ViewHolderForGroupAppointment holder;
        /// <summary>
        /// Starts at -1 in the constructor and changes only through setSelectedIndex.
        /// </summary>
        int selectedIndex;
		public List<BookingFeed> appointmentList;

        /// <summary>
        /// Both typefaces are loaded once per adapter from the application assets and shared by
        /// every row.
        /// </summary>
        Android.Graphics.Typeface textfont = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        Android.Graphics.Typeface font = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

        public CustomAdapterForGroupAppointment(Activity context, int resource, List<BookingFeed> appointmentList) 
        {
			this.context = context;
			this.appointmentList = appointmentList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            selectedIndex = -1;
        }
		/// <summary>
		/// Stores the index and calls NotifyDataSetChanged, which makes the list rebind all visible
		/// rows through GetView.
		/// </summary>
		public void setSelectedIndex(int ind)
		{
			selectedIndex = ind;
			NotifyDataSetChanged();
		}
		public override BookingFeed this[int index] => appointmentList[index];
		/// <summary>
		/// The position serves as the id, so an item's id changes whenever items before it are
		/// added or removed.
		/// </summary>
		public override long GetItemId(int position)    {             return position;       }
        
        public override int Count      {                get { return appointmentList.Count; }        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            holder = null;
            View view = convertView;
            if (view == null)
            {
                // With a null root, the attach flag has no effect and the inflated row itself is
                // returned.
                view = context.LayoutInflater.Inflate(Resource.Layout.list_cell_for_group_appointment, null, true);
                holder = new ViewHolderForGroupAppointment
                {
                    UserNameTextImage = view.FindViewById(Resource.Id.UserNameTextImage) as TextView,
                    TextImage = view.FindViewById(Resource.Id.TextImage) as TextView,
                    UserName = view.FindViewById(Resource.Id.userName) as TextView,
                    UserNumber = view.FindViewById(Resource.Id.userNumber) as TextView,
                    UserEmail = view.FindViewById(Resource.Id.userEmail) as TextView,
                    ParentLayout = view.FindViewById(Resource.Id.parentLayout) as RelativeLayout,
                    logoImage = view.FindViewById(Resource.Id.logoImage) as ImageView,
                    statusNameText = view.FindViewById(Resource.Id.statusName) as TextView,
                    statusNameLabel = view.FindViewById(Resource.Id.statusNameLabel) as TextView,
                    NotificationButton = view.FindViewById(Resource.Id.notificationButton) as Button,
                    CapacityText = view.FindViewById(Resource.Id.capacity) as TextView
                };


                // Typefaces are set only when the row is created, because a recycled row keeps its
                // fonts along with its holder.
                holder.UserNameTextImage.Typeface = textfont;
                holder.TextImage.Typeface = textfont;
                holder.statusNameText.Typeface = textfont;
                holder.statusNameLabel.Typeface = textfont;
                holder.UserNumber.Typeface = textfont;
                holder.UserEmail.Typeface = textfont;
                holder.NotificationButton.Typeface = font;

                // This replaces the text font set on TextImage a few lines above with the icon
                // font, so TextImage ends up using the icon font.
                holder.TextImage.Typeface = font;
                view.Tag = holder;
            }
            else
            {
                holder = (ViewHolderForGroupAppointment)view.Tag;
            }

            var item = this[position];

            // First and last names each pass through ProperCase and are joined by one space.
            holder.UserName.Text = FormatHelper.ProperCase(item.CustomerFirstName) + " " + FormatHelper.ProperCase(item.CustomerLastName);
            holder.UserNumber.Text = item.CustomerContact.Cell;
            holder.UserEmail.Text = item.CustomerUserName;
            // A quantity of 3 shows " x 3". A quantity of 1 or less clears the text, so a recycled
            // row does not keep an earlier count.
            if(item.Quantity > 1)
            {
                holder.CapacityText.Text = " x " + item.Quantity.ToString();
            }
            else
            {
                holder.CapacityText.Text = "";
            }
            try
            {
                // With no first name, only the typeface switches to the icon font, and the text of
                // the initial is not reassigned here.
                if (!string.IsNullOrEmpty(item.CustomerFirstName))
                {
                    try
                    {
                        holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(item.CustomerFirstName);
                        // The text font is reapplied on each bind because the empty-name branch
                        // may have switched this recycled view to the icon font.
                        holder.UserNameTextImage.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
                    }
                    catch { }
                }
                else
                {
                    holder.UserNameTextImage.Typeface = font;
                }
            }
            catch { }


            // When the booking has a picture URL, Picasso loads it with a circle transform. The
            // avatar is shown and the initial hidden; Invisible keeps both in the layout, so the
            // row does not shift.
            if (!string.IsNullOrEmpty(item.CustomerProfileImage))
            {
                try
                {
                    Picasso.With(context).Load(item.CustomerProfileImage).Transform(new CircleTransform()).Into(holder.logoImage);
                }
                catch
                {

                }
                holder.logoImage.Visibility = ViewStates.Visible;
                holder.UserNameTextImage.Visibility = ViewStates.Invisible;
            }
            else
            {
                holder.UserNameTextImage.Visibility = ViewStates.Visible;
                holder.logoImage.Visibility = ViewStates.Invisible;
            }

            // Cancellation takes precedence: a cancelled booking shows "Cancelled" whatever its
            // approval state.
            if (item.IsCancelled)
            {
                holder.statusNameLabel.Text = "Cancelled";
                holder.statusNameLabel.Visibility = ViewStates.Visible;
                holder.statusNameText.Visibility = ViewStates.Visible;
            }
            else
            {
                // The status views are hidden first and then shown again only for an unapproved
                // booking.
                holder.statusNameLabel.Visibility = ViewStates.Invisible;
                holder.statusNameText.Visibility = ViewStates.Invisible;

                if (!item.IsApproved)
                {
                    holder.statusNameLabel.Text = "Unapproved";
                    holder.statusNameLabel.Visibility = ViewStates.Visible;
                    holder.statusNameText.Visibility = ViewStates.Visible;
                }
                else
                {
                    holder.statusNameLabel.Visibility = ViewStates.Invisible;
                    holder.statusNameText.Visibility = ViewStates.Invisible;
                }

            }

            return view;
        }

        public class ViewHolderForGroupAppointment : Java.Lang.Object
        {
            public TextView UserNameTextImage, TextImage;
            public TextView UserName;
            public TextView UserNumber;
            public TextView UserEmail;
            public TextView statusNameLabel, statusNameText, CapacityText;
            public Button NotificationButton;
            public RelativeLayout ParentLayout;
            public ImageView logoImage;
        }
    }
}
