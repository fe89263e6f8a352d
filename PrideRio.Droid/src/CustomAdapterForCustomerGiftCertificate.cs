/*
 * Binds purchased gift certificates to list rows showing buyer email, code, balance, paid price,
 * purchase date and a status word. Rows are inflated once and reused through a view holder kept in
 * the view's Tag. The status is chosen by a series of checks in which later ones override earlier
 * ones. Money fields are written only when a currency symbol is set.
 */
using System;
using System.Collections.Generic;
using Android.Net;
using Android.Content;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using Square.Picasso;
using Android.App;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForCustomerGiftCertificate : BaseAdapter<GiftCertificatePurchase>
    {
        /// <summary>
        /// Adapter for the list of purchased gift certificates
        /// </summary> 
        public List<GiftCertificatePurchase> GiftCertificateList;
        public bool isAnimated = false;
        public LayoutInflater inflater;
        public CustomerGiftCertificateActivity context;
        public RelativeLayout oldView = null;
        public string url;
        public Dictionary<int, Bitmap> views = new Dictionary<int, Bitmap>();
        public Bitmap bitmap;
        /// <summary>
        /// Shared across calls; each GetView assigns it, from a new holder or from the recycled
        /// view's Tag, before using it.
        /// </summary>
        ViewHolderForGiftCertificate holder;

        /// <summary>
        /// The resource argument is not stored; rows always inflate
        /// layoutForSupplierGiftCertificate.
        /// </summary>
        public CustomAdapterForCustomerGiftCertificate(CustomerGiftCertificateActivity context, int resource, List<GiftCertificatePurchase> GiftCertificateList)
        {
            this.context = context;
            this.GiftCertificateList = GiftCertificateList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override GiftCertificatePurchase this[int position]
        {
            get { return GiftCertificateList[position]; }
        }

        public override int Count
        {
            get { return GiftCertificateList.Count; }

        }

        public override long GetItemId(int position)
        {
            return position;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            GiftCertificatePurchase item = this[position];
            if (view == null)
            {
                // Inflated with no parent, so root layout parameters from the XML are not applied.
                view = context.LayoutInflater.Inflate(Resource.Layout.layoutForSupplierGiftCertificate, null);
                holder = new ViewHolderForGiftCertificate();
                holder.EmailText = view.FindViewById(Resource.Id.email_text) as TextView;
                holder.CodeText = view.FindViewById(Resource.Id.balance_text) as TextView;
                holder.BalanceText = view.FindViewById(Resource.Id.certificate_balance) as TextView;
                holder.PurchaseText = view.FindViewById(Resource.Id.purchase_text) as TextView;
                holder.PaidText = view.FindViewById(Resource.Id.paid_text) as TextView;
                holder.StatusText = view.FindViewById(Resource.Id.status_text) as TextView;
                view.Tag = holder;


            }
            else
                holder = (ViewHolderForGiftCertificate)view.Tag;
            // Set the text on the TextViews
            holder.EmailText.Text = item.BuyerEmail;
            holder.CodeText.Text = item.Code;
            // Balance and paid price are written only when a currency symbol is set. For example,
            // symbol "R$" with a Balance of 25 shows "R$25".
            if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
            {
                var consumed = item.PurchaseOption.ServiceValue - item.Balance;
                holder.BalanceText.Text = MainApp.CurrencySymbol + item.Balance.ToString();
                holder.PaidText.Text = MainApp.CurrencySymbol + item.PurchaseOption.SellingPrice.ToString();

            }
            // The format is a short month name, a two-digit day, a comma with no space, and a
            // four-digit year.
            holder.PurchaseText.Text = item.PurchasedOn.ToString("MMM dd,yyyy");
            // Precedence runs Consumed/Outstanding, then Void, then Expired, then Failed. A zero
            // balance, disabled, already-expired certificate shows "Expired", unless its
            // PaymentStatus is empty, in which case it shows "Failed".
            if (item.Balance == 0)
            {
                holder.StatusText.Text = "Consumed";
            }
            else
            {
                holder.StatusText.Text = "Outstanding";
            }
            if (!item.IsEnabled)
            {
                holder.StatusText.Text = "Void";
            }
            // Compare is negative only when ExpiresOn is earlier than today's midnight, so a
            // certificate expiring today is not yet marked expired.
            var sameday = DateTime.Compare(item.ExpiresOn, DateTime.Today);
            if (sameday < 0)
            {
                holder.StatusText.Text = "Expired";
            }
            // An empty or null PaymentStatus overrides every other status.
            if (string.IsNullOrEmpty(item.PaymentStatus))
            {
                holder.StatusText.Text = "Failed";
            }
            return view;
        }

        class ViewHolderForGiftCertificate : Java.Lang.Object
        {
            public TextView EmailText;
            public TextView CodeText;
            public TextView BalanceText;
            public TextView PurchaseText;
            public TextView PaidText;
            public TextView StatusText;
        }

    }
}
