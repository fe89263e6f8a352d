/*
 * Binds a list of Staff records to rows that show a round profile picture or a name initial, the
 * proper-cased name and e-mail, and a selection mark whose colour follows IsSelected. StaffList
 * holds what the list shows, and FilterList keeps the full set. GetFilter replaces StaffList with
 * the matching subset of FilterList and refreshes, so the indexer, Count and getItem all address
 * filtered positions. GetView reuses rows through a holder stored in the row's Tag, so a value
 * left by an earlier item stays unless a later bind overwrites it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Views;
using Newtonsoft.Json;
using System.Diagnostics;
using Android.Graphics;

using PrideRio.Core.Data.Models;
using Android.Text;
using PrideRio.Core;
using Square.Picasso;
using Activity = Android.App.Activity;

namespace PrideRio.Droid
{			
	public class CustomAdapterForBlockStaff : BaseAdapter<Staff>{

		public LayoutInflater inflater;
		public Activity context;
		/// <summary>
		/// Rows currently shown. This starts as the same list object as FilterList and becomes a
		/// new list after the first GetFilter.
		/// </summary>
		public List<Staff> StaffList;
		/// <summary>
		/// The unfiltered set that every search starts from. GetFilter never changes it.
		/// </summary>
		public List<Staff> FilterList;

		private Typeface roboto = Typeface.CreateFromAsset (Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
		/// <summary>
		/// Icon font applied to the login button and the selection mark. It is loaded once for each
		/// adapter instance.
		/// </summary>
		private Typeface font = Typeface.CreateFromAsset (Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");


		public CustomAdapterForBlockStaff(Activity context, int resource,List<Staff> StaffList) 
		{
			this.context = context;
			this.StaffList = StaffList;
			this.FilterList=StaffList;
			inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);


		}
		public override Staff this[int index]
		{
			// Positions index the filtered list, so after a search position 0 is the first match,
			// not the first staff member.
			get {return StaffList[index];}
		}

		public override long GetItemId (int position)
		{
			// The id is the position in the current filtered list, so an entry's id changes
			// whenever a search shifts it.
			return position;
		}

		public override int Count
		{
			get {return StaffList.Count;}
		}
		public Staff getItem(int position) 
		{
			return StaffList[position];
		}
		public void GetFilter(string searchText)
		{
			// StaffList is always rebuilt from FilterList, so narrowing then widening the search
			// restores entries; matching ignores case on both name and e-mail, and an empty
			// searchText matches every entry with a name or an e-mail.
			StaffList = FilterList.Where(p =>(p.Name != null && p.Name.ToLower().Contains(searchText.ToLower()))||(p.Email != null && p.Email.ToLower().Contains(searchText.ToLower()))).ToList();
			// Count and the indexer now read the new list, so the view is told to rebind its
			// visible rows.
			NotifyDataSetChanged ();
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{ 
			StaffDetailViewHolder macbViewHolder = null; 
			Staff item = this[position];
			View row = convertView;


			if (row == null) 
			{
				row =  context.LayoutInflater.Inflate(Resource.Layout.LayoutStaffListAppointment, null, true);

				macbViewHolder = new StaffDetailViewHolder();
				macbViewHolder.UserNameTextImage = row.FindViewById (Resource.Id.UsernameText) as TextView;
				macbViewHolder.StaffName = row.FindViewById (Resource.Id.StaffName) as TextView;
				macbViewHolder.EmailText = row.FindViewById (Resource.Id.Email) as TextView;
				macbViewHolder.PhoneText = row.FindViewById (Resource.Id.Phone) as TextView;
				macbViewHolder.VisibilityText = row.FindViewById (Resource.Id.Visible) as TextView;
				macbViewHolder.LoginButton = row.FindViewById (Resource.Id.GoogleButton) as Button;
				macbViewHolder.LogoImage = row.FindViewById (Resource.Id.logoimage)  as ImageView;
				macbViewHolder.CheckedView = row.FindViewById (Resource.Id.CheckedView) as TextView;
				macbViewHolder.LoginButton.Typeface = font;
				macbViewHolder.LoginButton.Visibility = ViewStates.Gone;
				macbViewHolder.CheckedView.Typeface = font;

				// Storing the holder in Tag lets a recycled row skip the FindViewById lookups on
				// later binds.
				row.Tag = macbViewHolder;
			} 
			else 
			{
				macbViewHolder = (StaffDetailViewHolder)row.Tag;
			}

			// These three are hidden on every bind, recycled rows included, so none of them shows
			// in this list.
			macbViewHolder.PhoneText.Visibility = ViewStates.Gone;
			macbViewHolder.VisibilityText.Visibility = ViewStates.Gone;
			macbViewHolder.LoginButton.Visibility = ViewStates.Gone;

			if (item != null)			 
			{
					
				// When a picture exists, the loaded image shows and the initial hides. Otherwise
				// the initial shows and the image is made Invisible, which keeps its space so the
				// row layout does not shift.
				if (!string.IsNullOrEmpty (this [position].ProfilePicture)) {
					// A failed Picasso call is discarded, and the image view is still made visible
					// below.
					try {
						Picasso.With (context).Load (this [position].ProfilePicture).Transform (new CircleTransform()).Into (macbViewHolder.LogoImage);
					} catch {
					}
					macbViewHolder.LogoImage.Visibility = ViewStates.Visible;
					macbViewHolder.UserNameTextImage.Visibility = ViewStates.Gone;
				} else {
					macbViewHolder.UserNameTextImage.Visibility = ViewStates.Visible;
					macbViewHolder.LogoImage.Visibility = ViewStates.Invisible;
				}

				macbViewHolder.StaffName.Text = FormatHelper.ProperCase (item.Name);
				macbViewHolder.EmailText.Text = "Email: " + FormatHelper.ProperCase (item.Email);


				// FirstLetterString is only called with a non-empty name, and any exception it
				// throws leaves the view's current text.
				if (!string.IsNullOrEmpty (item.Name)) {
					try {
						macbViewHolder.UserNameTextImage.Text = FormatHelper.FirstLetterString (item.Name);
					} catch {
					}
				}
				// Selected staff get the accent colour on the mark, and the rest get the grey used
				// for unselected entries.
				if (item.IsSelected) {
					macbViewHolder.CheckedView.SetTextColor (Color.ParseColor ("#17a2c4"));
				} else {
					macbViewHolder.CheckedView.SetTextColor (Color.ParseColor ("#DFDFDF"));
				}



				macbViewHolder.StaffName.Visibility = ViewStates.Visible;


			}
			return row;
		}





		/// <summary>
		/// Derives from Java.Lang.Object so that an instance can be kept in a View's Tag.
		/// </summary>
		public class BlockStaffHolder  : Java.Lang.Object
		{
			
			public  TextView StaffName;
			public  TextView CheckedText;
			public  TextView CheckedView;
			public  RelativeLayout CategoryRelativeLayout;

			public CheckBox CheckBoxView;

		}

	}
}
