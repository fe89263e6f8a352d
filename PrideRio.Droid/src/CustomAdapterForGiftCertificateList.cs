/*
 * Shows gift certificate purchases in a searchable Android list. GiftCertificateList is the shown
 * subset and FilterList the full set. GetFilter rebuilds the subset by matching the search text
 * against either the code or the buyer name, ignoring case. GetView reuses rows through a holder
 * kept in each row's Tag. It then fills in the amounts, expiry, buyer, recipient, payment channel
 * and purchase date, plus a status whose final value comes from a sequence of overriding checks.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.App;
using Android.Content;
using Square.Picasso;
using PrideRio.Core;
using System.Linq;

namespace PrideRio.Droid
{
  public class CustomAdapterForGiftCertificateList : BaseAdapter<GiftCertificatePurchase>
  {
    public List<GiftCertificatePurchase> GiftCertificateList = null;
    public List<GiftCertificatePurchase> FilterList = null;
    public bool isAnimated = false;
    
    public LayoutInflater inflater = null;
    public GiftCertificateListActivity context = null;
    public RelativeLayout oldView;
    public String url;
    public Dictionary<int, Bitmap> views = new Dictionary<int, Bitmap>();
    public Bitmap bitmap;
    /// <summary>
    /// An instance field rather than a local; each GetView sets it before any use.
    /// </summary>
    ViewHolderForGiftCertificate holder;

    public CustomAdapterForGiftCertificateList(GiftCertificateListActivity context, int resource, List<GiftCertificatePurchase> GiftCertificateList) : base()
    {
      this.context = context;
      this.GiftCertificateList = GiftCertificateList;
      FilterList = GiftCertificateList;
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

    public void GetFilter(string searchText)
    {
      // An entry is kept if either field contains the text; for example, "ann" keeps a certificate
      // whose code lacks it but whose buyer name contains "Ann".
      GiftCertificateList = FilterList.Where(p => p.Code.ToLower().Contains(searchText.ToLower()) || p.BuyerName.ToLower().Contains(searchText.ToLower())).ToList();
      NotifyDataSetChanged();
    }
    public override View GetView(int position, View convertView, ViewGroup parent)
    {
      View view = convertView;
      GiftCertificatePurchase certificate = this[position];

      if (view == null)
      {
        view = context.LayoutInflater.Inflate(Resource.Layout.GiftCertificates, null);

         holder = new ViewHolderForGiftCertificate();

        holder.GiftCertificateImage = view.FindViewById(Resource.Id.giftCertificateImage) as ImageView;
        holder.GiftCertificateCode = view.FindViewById(Resource.Id.giftCertificateCode) as TextView;
        holder.AmountText = view.FindViewById(Resource.Id.AmountText) as TextView;
        holder.BalanceText = view.FindViewById(Resource.Id.BalanceText) as TextView;
        holder.ExpireText = view.FindViewById(Resource.Id.expireText) as TextView;
        holder.PurchasedByText = view.FindViewById(Resource.Id.purhcasedByText) as TextView;
        holder.PurchasedText = view.FindViewById(Resource.Id.purchased) as TextView;
        holder.PurchasedOnText = view.FindViewById(Resource.Id.purchasedOnText) as TextView;
        holder.StatusText = view.FindViewById(Resource.Id.statusText) as TextView;
        holder.RecipientNameText = view.FindViewById(Resource.Id.recipientNameText) as TextView;
        view.Tag = holder;
      }
     else
      {
        holder = (ViewHolderForGiftCertificate)view.Tag;
      }

    // A null entry returns the row without writing any label, so a recycled row keeps what it last
    // showed.
    if (certificate != null)
    {
      holder.GiftCertificateCode.Text = certificate.Code;
      {
        // Balance and paid amount are written only when a currency symbol is set; otherwise these
        // two labels are left as they were.
        if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
        {
          decimal remaingBalance = certificate.PurchaseOption.ServiceValue - certificate.Balance;

          holder.BalanceText.Text = "Balance: " + MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(certificate.Balance);
          holder.AmountText.Text = "Paid: " + MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(certificate.PurchaseOption.SellingPrice);
        }
      }

      // The sentinel date checked here means no expiry and is shown as "Never".
      if (certificate.ExpiresOn.Year == 2070 && certificate.ExpiresOn.Month == 1 && certificate.ExpiresOn.Day == 1)
      {
        holder.ExpireText.Text = "Expires: Never";
      }
      else
      {

        holder.ExpireText.Text = "Expires: " + certificate.ExpiresOn.ToString("MMM dd, yyyy");
      }
      holder.PurchasedByText.Text = "By: " + certificate.BuyerName;
      holder.RecipientNameText.Text = "For: " + certificate.RecipientName;
      // Only payment types 1 and 2 set this label; any other value leaves its previous text.
      if (certificate.PaymentType == 2)
      {
        holder.PurchasedText.Text = "Purchased: At Desk";
      }
      else if (certificate.PaymentType == 1)
      {
        holder.PurchasedText.Text = "Purchased: Online";
      }
      holder.PurchasedOnText.Text = "Purchased On: " + certificate.PurchasedOn.ToString("MMM dd, yyyy");

      // Base status from the balance alone; the checks below can overwrite it.
      if (certificate.Balance == 0.00m)
      {
         holder.StatusText.Text = "Status: Consumed"; 
      }
      else
      {
        holder.StatusText.Text = "Status: Outstanding";  
      }

      // Negative only when ExpiresOn falls before today's midnight, so a certificate expiring at
      // any time today is not yet counted as expired.
      int tempTime = DateTime.Compare(certificate.ExpiresOn, DateTime.Today );
      // Later checks win: Void beats Expired, which beats Failed, which beats the balance status.
      // For example, a disabled certificate with zero balance that expired last week shows
      // "Status: Void".
      if(string.IsNullOrEmpty( certificate.PaymentStatus))
      {
        holder.StatusText.Text = "Status: Failed";
      }
      if (tempTime < 0)
      {
        holder.StatusText.Text = "Status: Expired";
      }
      if(!certificate.IsEnabled)
      {
        holder.StatusText.Text = "Status: Void";
      }
    }
      return view;
    }

	class ViewHolderForGiftCertificate : Java.Lang.Object
    {
      public TextView GiftCertificateCode;
      public TextView PurchasedByText;
      public TextView AmountText;
      public TextView PurchasedText;
      public TextView PurchasedOnText;
      public TextView BalanceText;
      public TextView StatusText;
      public TextView ExpireText;
      public TextView RecipientNameText;
      public ImageView GiftCertificateImage;
    }
  }
}
