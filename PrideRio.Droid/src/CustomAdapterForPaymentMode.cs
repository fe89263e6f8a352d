/*
 * Binds payment modes to a list view and shows each mode's Name in a single text view. A row is
 * inflated only when Android passes no view to reuse. The label lookup, the text size of 16 and
 * the Roboto typeface are applied again on every call.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using System.Collections.Generic;
using Android.Graphics;

namespace PrideRio.Droid
{
    public class CustomAdapterForPaymentMode : BaseAdapter<PaymentModes>
    {
        public TextView status;

        public LayoutInflater inflater = null;
        public Activity context;
        List<PaymentModes> StatusList;

        public CustomAdapterForPaymentMode(Activity context, int resource, List<PaymentModes> StatusList)
        {
            this.context = context;
            this.StatusList = StatusList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override PaymentModes this[int index]
        {
            get
            {
                return StatusList[index];
            }
        }
        /// <summary>
        /// The item id is the position itself.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return StatusList.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.TextView, null, true);
            PaymentModes paymentMode = this[position];
            // The status field is overwritten for each row drawn, so afterwards it points only at
            // the most recently bound label.
            status = (view.FindViewById(Resource.Id.textView1) as TextView);
            status.TextSize = 16;
            status.Text = paymentMode.Name;
            // The font is loaded from the app's assets again each time a row is bound.
            status.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Normal);

            return view;
        }
    }
}
