/*
 * Lists filter categories as single-text rows in proper case and highlights at most one row, the
 * one whose position equals selectedIndex. setSelectedIndex stores the position and refreshes the
 * list. GetView colours each row from that value and reuses rows through a
 * ViewHolderForCategoryFilter kept in the row's Tag.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Views;
using Newtonsoft.Json;
using System.Diagnostics;
using Android.Graphics;

using PrideRio.Core.Data.Models;
using PrideRio.Core;
using Activity = Android.App.Activity;

namespace PrideRio.Droid
{			
	public class CustomAdapterForFilterCategory : BaseAdapter<FilterCategory>{

		public LayoutInflater inflater;
		public Activity context;
		/// <summary>
		/// A value of -1 means no row is highlighted. It changes only through setSelectedIndex.
		/// </summary>
		private int selectedIndex;
		private List<FilterCategory> CategoryList;
		private Typeface font =Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");

		public CustomAdapterForFilterCategory(Activity context, int resource,List<FilterCategory> CategoryList) 
		{
			this.context = context;
			this.CategoryList = CategoryList;
			this.inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);
			selectedIndex = -1;

		}
		/// <summary>
		/// Any value outside 0 to Count-1, -1 included, highlights no row. For example, 2
		/// highlights the third row after the refresh.
		/// </summary>
		public void setSelectedIndex(int ind)
		{
			selectedIndex = ind;
			NotifyDataSetChanged();
		}
		public override FilterCategory this[int index]
		{
			get {return CategoryList[index];}
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override int Count
		{
			get {return CategoryList.Count;}
		}
		public FilterCategory getItem(int position) 
		{
			return CategoryList[position];
		}



		public override View GetView(int position, View convertView, ViewGroup parent)
		{ 
			var row = convertView;
			ViewHolderForCategoryFilter macbViewHolder = null; 
			if (row == null)
			{               
				macbViewHolder = new ViewHolderForCategoryFilter ();
				row = context.LayoutInflater.Inflate (Resource.Layout.LayoutStaffFilter, null, true);
				macbViewHolder.CategoryText = row.FindViewById (Resource.Id.StaffCategory) as TextView;
				macbViewHolder.CategoryText.Typeface = font;
				row.Tag = macbViewHolder;
			} 
			else 
			{
				macbViewHolder = (ViewHolderForCategoryFilter)row.Tag;
			}
			FilterCategory service = this[position];
			// The size and both colours are set on every bind, because a recycled row keeps
			// whatever an earlier position gave it.
			macbViewHolder.CategoryText.TextSize = 14;
			macbViewHolder.CategoryText.Text = FormatHelper.ProperCase(service.Category);
			// The selected row gets white text on the accent background, and every other row gets
			// black text on grey.
			if (selectedIndex != -1 && position == selectedIndex )
			{
				macbViewHolder.CategoryText.SetTextColor (Color.White);
				macbViewHolder.CategoryText.SetBackgroundColor (Color.ParseColor ("#17a2c4"));
			} 
			else
			{
				macbViewHolder.CategoryText.SetTextColor (Color.Black);
				macbViewHolder.CategoryText.SetBackgroundColor (Color.ParseColor ("#DFDFDF"));
			}

			return row;
		}


	}


	/// <summary>
	/// Derives from Java.Lang.Object so that it can be stored as a View's Tag.
	/// </summary>
	public class ViewHolderForCategoryFilter  : Java.Lang.Object {

		public TextView CategoryText;

	}


}
