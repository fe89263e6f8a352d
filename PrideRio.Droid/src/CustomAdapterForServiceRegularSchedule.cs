/*
 * Lists services with a check button on each row. GetView sets the title, tints the button by the
 * service's IsSelected and attaches a ButtonClickListener bound to that row's Service. A click
 * flips IsSelected on that Service object and recolours the button directly, without notifying the
 * adapter.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Plugin.Connectivity;
using System.Net.Sockets;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Graphics.Drawables;
using PrideRio.Core.Data.Models;
using Square.Picasso;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
	public class CustomAdapterForServiceRegularSchedule : BaseAdapter<Service>
	{
		Typeface roboto = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
		Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
		public Activity context;
		public List<Service> list;
		private RegularScheduleViewHolder holder;

		public CustomAdapterForServiceRegularSchedule(Activity context, List<Service> list)
		{
			this.context = context;
			// Keeps the caller's list reference, so selection changes made by the listener are
			// seen by the caller.
			this.list = list;

		}
		public override Service this[int position]
		{
			get
			{
				return list[position];
			}
		}
		public override int Count
		{
			get
			{
				return list.Count;
			}
		}
		public override long GetItemId(int position)
		{
			return position;
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View row = convertView;
			// A new row and holder are built only when no recycled row is passed in.
			if (row == null)
			{
				row = context.LayoutInflater.Inflate(Resource.Layout.availability_service_item, null, true);
				holder = new RegularScheduleViewHolder();
				holder.TitleText = row.FindViewById(Resource.Id.serviceName) as TextView;
				holder.CheckedView = row.FindViewById(Resource.Id.iconForChecked) as Button;
				holder.TitleText.Typeface = roboto;
				holder.CheckedView.Typeface = font;
				row.Tag = holder;
			}
			else
			{
				holder = (RegularScheduleViewHolder)row.Tag;
			}
			holder.TitleText.Text = list[position].Title;
			if (list[position].IsSelected)
			{
				holder.CheckedView.SetTextColor(Color.ParseColor("#5db238"));
			}
			else {
				holder.CheckedView.SetTextColor(Color.ParseColor("#DFDFDF"));
			}
			// A fresh listener is attached on every bind, so a recycled row's button acts on the
			// service it now shows, not the one it was created for.
			holder.CheckedView.SetOnClickListener(new ButtonClickListener(list[position]));
			return row;
		}
	}
	class ButtonClickListener : Java.Lang.Object, View.IOnClickListener
	{
		private Service service;
		public ButtonClickListener(Service service)
		{
			this.service = service;
		}
		/// <summary>
		/// Uses the same two colours as GetView, so the button looks the same when the row is later
		/// redrawn.
		/// </summary>
		public void OnClick(View v)
		{
			var button = (Button)v;
			if (service.IsSelected)
			{
				service.IsSelected = false;
				button.SetTextColor(Color.ParseColor("#DFDFDF"));
			}
			else
			{
				service.IsSelected = true;
				button.SetTextColor(Color.ParseColor("#5db238"));
			}
		}
	}
	class RegularScheduleViewHolder : Java.Lang.Object
	{
		public TextView TitleText;
		public Button CheckedView;
	}
}
