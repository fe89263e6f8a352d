/*
 * Lists week days with a check mark that reflects each day's IsSelected flag. There is no
 * filtering: the list passed to the constructor is the one shown, read by the indexer, Count and
 * GetView. Rows use the staff info row layout, inflated once and cached through a holder in the
 * row's Tag. Each bind writes the proper-cased title and the check colour.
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

namespace PrideRio.Droid
{
	public class CustomAdapterForWeekDay : BaseAdapter<WeekDay>
	{
		public LayoutInflater inflater = null;
		public Activity context = null;
		/// <summary>
		/// The shown list; the adapter holds the caller's reference, so changes made to it
		/// elsewhere appear once the list is notified.
		/// </summary>
		List<WeekDay> List = null;

		public CustomAdapterForWeekDay(Activity context, List<WeekDay> List) : base()
		{
			this.context = context;
		 

			this.List = List;
			inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
		}

		public override WeekDay this[int index]
		{
			get { return List[index]; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return List.Count; }
		}
		public WeekDay getItem(int position)
		{
			return List[position];
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView;
			ViewHolderForWeeDay holder = null;
			if (view == null)
			{
				holder = new ViewHolderForWeeDay();
				var vi = context.LayoutInflater;
				// Fonts are loaded from assets only when a new row is inflated; recycled rows keep
				// both typefaces.
				view = vi.Inflate(Resource.Layout.StaffInfoRow, null, true);
				holder.StaffName = view.FindViewById(Resource.Id.StaffText) as TextView;
				holder.StaffName.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
				holder.CategoryRelativeLayout = view.FindViewById(Resource.Id.CategoryHeaderRelative) as RelativeLayout;
				holder.CheckBoxView = view.FindViewById(Resource.Id.MyCheckBox) as CheckBox;
				Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
				holder.CheckedView = view.FindViewById<TextView>(Resource.Id.staffcheck);
				holder.CheckedView.Typeface = font;

				view.Tag = holder;
			}
			else
			{
				holder = (ViewHolderForWeeDay)view.Tag;
			}

			WeekDay brand = this[position];
			holder.StaffName.Text = FormatHelper.ProperCase(brand.Title);
			// Colour is set on every bind, so a recycled row never keeps the previous day's
			// selection state.
			if (brand.IsSelected)
			{
				holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
			}
			else
			{
				holder.CheckedView.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
			}

			 
			// Reset on each bind, since the view may come from recycling.
			holder.StaffName.Visibility = Android.Views.ViewStates.Visible;
 

			return view;
		}
	}

	class ViewHolderForWeeDay : Java.Lang.Object
	{
		public TextView StaffName;
		public TextView CheckedView;
		public RelativeLayout CategoryRelativeLayout;
		public CheckBox CheckBoxView;
	}
}
