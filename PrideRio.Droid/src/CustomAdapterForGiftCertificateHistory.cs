/*
 * Binds a list of gift certificate history records to the rows of an Android list view. The
 * constructor keeps the activity, the row layout resource and the caller's list object. GetView
 * inflates that layout only when no recycled row is passed in, and caches its five text views in a
 * holder stored on the row's Tag. It then fills those views from the record at the requested
 * position. Count and the indexer read the stored list directly, so they reflect later changes the
 * caller makes to that same list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
	public class CustomAdapterForGiftCertificateHistory : BaseAdapter<GiftCertificateHistory>
	{
		public LayoutInflater inflater;
		public Activity context;
        private List<GiftCertificateHistory> GiftCertificateHistoryList;
		private int resource;
		Typeface roboto = Typeface.CreateFromAsset (Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");

		public CustomAdapterForGiftCertificateHistory(Activity context, int resource, List<GiftCertificateHistory> GiftCertificateHistoryList)
		{
			this.context = context;
            this.GiftCertificateHistoryList = GiftCertificateHistoryList;
			inflater = (LayoutInflater)context.GetSystemService (Android.Content.Context.LayoutInflaterService);
			this.resource = resource;
		}

        public override GiftCertificateHistory this[int index]
		{
			get { return GiftCertificateHistoryList [index]; }
		}

		/// <summary>
		/// The row id is simply the position, so ids only stay stable while the list order does not
		/// change.
		/// </summary>
		public override long GetItemId (int position)
		{
			return position;
		}

		public override int Count
		{
			get { return GiftCertificateHistoryList.Count; }
		}

        public GiftCertificateHistory getItem(int position)
		{
            return GiftCertificateHistoryList[position];
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View view = convertView; 
            GiftCertificateHistoryViewHolder holder = null;
           
            GiftCertificateHistory item = this [position];

			// A null convertView means there is no recycled row to reuse, so the layout is
			// inflated and its views are looked up once. Recycled rows take the holder back from
			// Tag instead of calling FindViewById again.
			if (view == null) 
			{
				view = context.LayoutInflater.Inflate (resource, null, true);

                holder = new GiftCertificateHistoryViewHolder();
                holder.DateText = view.FindViewById(Resource.Id.dateTimeLabel) as TextView;
                holder.UserForText = view.FindViewById(Resource.Id.userForLabel) as TextView;
                holder.ByText = view.FindViewById(Resource.Id.byLabel) as TextView;
                holder.AmountText = view.FindViewById(Resource.Id.amountTextView) as TextView;
                holder.RemainingText = view.FindViewById(Resource.Id.remainingAmountTextView) as TextView;
                
				view.Tag = holder;
			}
			else {
                holder = (GiftCertificateHistoryViewHolder)view.Tag;
			}

            holder.DateText.Text = item.ConsumedOn.ToString("dd MMM yyyy");
            // Only the first booking detail supplies the service and staff names, so every record
            // needs at least one BookingDetail entry or this indexing throws.
            holder.UserForText.Text = FormatHelper.ProperCase(item.BookingDetail[0].ServiceName);
            holder.ByText.Text = FormatHelper.ProperCase(item.BookingDetail[0].StaffName);
            // The amounts are appended to the currency symbol with their default string conversion
            // and no extra number formatting.
            holder.AmountText.Text = MainApp.CurrencySymbol + item.AmountConsumed;
            holder.RemainingText.Text = MainApp.CurrencySymbol + item.AmountLeft;

			return view;
		}
	}

    /// <summary>
    /// Derives from Java.Lang.Object so that an instance can be stored in the Java-side View.Tag
    /// property and cast back out on reuse.
    /// </summary>
    class GiftCertificateHistoryViewHolder : Java.Lang.Object
	{
        public TextView DateText;
        public TextView UserForText;
        public TextView ByText;
        public TextView AmountText;
        public TextView RemainingText;
	} 
}
