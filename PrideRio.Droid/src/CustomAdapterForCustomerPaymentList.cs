/*
 * Binds Payment records to rows inflated from customer_paymentlist_item, showing when each was
 * paid, the amount paid, the discount, the additional amount, the mode, the type and an optional
 * note. The list given to the constructor is held by reference and read directly by Count and the
 * indexer. GetView creates a holder on first inflation and hides the menu and refund controls once
 * at that point. On every bind it then rewrites the text and the visibility of the parts that
 * vary, so recycled rows show only their current payment.
 */
using System;
using Android.Widget;
using System.Collections.Generic;
using PrideRio.Core.Data.Models;
using Android.Views;
using Android.Graphics.Drawables;
using PrideRio.Core.ViewModel;
using Android.Graphics;
using Android.Util;
using Android.App;
using Android.Content;

namespace PrideRio.Droid
{
    /// <summary>
    /// Adapter listing a client's payments with date, amounts, mode, type and optional note.
    /// </summary>
    public class CustomAdapterForCustomerPaymentList : BaseAdapter<Payment>
    {
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// The empty list from the initializer is replaced by the constructor argument, so Count
        /// reflects the caller's list.
        /// </summary>
        public List<Payment> PaymentList = new List<Payment>();
        /// <summary>
        /// Reassigned on every GetView call; it refers only to the row being bound in that call.
        /// </summary>
        private ViewHolderForCustomerPayment holder;
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

        public CustomAdapterForCustomerPaymentList(Activity context, int resource, List<Payment> PaymentList)
        {
            this.context = context;
            this.PaymentList = PaymentList;
            this.inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
        }

        /// <summary>
        /// The position is used as given; an index outside the list throws from the List indexer.
        /// </summary>
        public override Payment this[int position] { get { return PaymentList[position]; } }
        public override int Count { get { return PaymentList.Count; } }
        /// <summary>
        /// Ids equal positions, so they are not tied to a payment when the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Payment item = this[position];
            // Menu, refund and edit controls are hidden here; Gone removes the menu from layout
            // while Invisible keeps space for the refund controls.
            if (convertView == null)
            {
                // A null root leaves the layout_ attributes on the layout's root unresolved
                // against the ListView.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.customer_paymentlist_item, null);
                holder = new ViewHolderForCustomerPayment();
                // The view IDs do not match the holder field names; the mapping here decides which
                // text appears where, so change both together.
                holder.DateText = convertView.FindViewById(Resource.Id.DueAmount) as TextView;
                holder.AmountPaidLabel = convertView.FindViewById(Resource.Id.CreditLabel) as TextView;
                holder.MenuView = convertView.FindViewById(Resource.Id.MenuView) as Button;
                holder.AmountPaidText = convertView.FindViewById(Resource.Id.CreditAmount) as TextView;
                holder.DiscountText = convertView.FindViewById(Resource.Id.digit) as TextView;
                holder.AdditionalAmountLabel = convertView.FindViewById(Resource.Id.TopLabel) as TextView;
                holder.AdditionalAmountText = convertView.FindViewById(Resource.Id.StaffName) as TextView;
                holder.ModeLabel = convertView.FindViewById(Resource.Id.Mode) as TextView;
                holder.ModeText = convertView.FindViewById(Resource.Id.ModeItem) as TextView;
                holder.TypeLabel = convertView.FindViewById(Resource.Id.Type) as TextView;
                holder.TypeText = convertView.FindViewById(Resource.Id.TypeItem) as TextView;
                holder.NoteLabel = convertView.FindViewById(Resource.Id.NoteLabel) as TextView;
                holder.DiscountLabel = convertView.FindViewById(Resource.Id.DiscountLabel) as TextView;
                holder.NoteText = convertView.FindViewById(Resource.Id.NoteItem) as TextView;
                // Kept as a plain View because only its visibility is changed.
                holder.BottomView = convertView.FindViewById(Resource.Id.BottomView);
                holder.DeleteAndEditLayout = convertView.FindViewById(Resource.Id.TopLabel1) as LinearLayout;
                holder.DeleteButton = convertView.FindViewById(Resource.Id.DeleteButton) as Button;
                holder.EditButton = convertView.FindViewById(Resource.Id.EditButton) as Button;
                holder.TopLayout = convertView.FindViewById(Resource.Id.TopLayout) as RelativeLayout;
                holder.RefundButton = convertView.FindViewById(Resource.Id.RefundButton) as Button;
                holder.RefundIcon = convertView.FindViewById(Resource.Id.RefundIcon) as Button;
                // These three are set only at inflation; no bind step shows them again, so
                // recycled rows keep them hidden as well.
                holder.MenuView.Visibility = ViewStates.Gone;
                holder.RefundIcon.Visibility = ViewStates.Invisible;
                holder.RefundButton.Visibility = ViewStates.Invisible;
                convertView.Tag = holder;
            }
            else
            {
                // The Tag must hold this adapter's holder type, so convertView has to be a row
                // this adapter inflated.
                holder = (ViewHolderForCustomerPayment)convertView.Tag;
            }

            // The "tt" designator is joined to the minutes, so a value shows like "05 Mar 21,
            // 02:30PM".
            holder.DateText.Text = item.PaidOn.ToString("dd MMM yy, hh:mmtt");
            // The date and the top layout are forced visible on each bind, whatever state a
            // recycled row had.
            holder.DateText.Visibility = ViewStates.Visible;
            holder.TopLayout.Visibility = ViewStates.Visible;

            // Note visibility is set in both branches because a recycled row may come from a
            // payment that had a note.
            if (string.IsNullOrEmpty(item.PaymentNote))
            {
                holder.NoteLabel.Visibility = ViewStates.Gone;
                holder.NoteText.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.NoteLabel.Visibility = ViewStates.Visible;
                holder.NoteText.Visibility = ViewStates.Visible;
            }

            // PaymentMode must be non-null; a payment without one throws a NullReferenceException
            // here.
            holder.ModeText.Text = item.PaymentMode.Name;
            // Amounts use two decimal places after the currency symbol; e.g. 12.5 shows as the
            // symbol, a space, then "12.50".
            holder.DiscountText.Text = MainApp.CurrencySymbol + " " + string.Format("{0:0.00}", item.Discount);
            // The format rounds to two places using the current culture, e.g. 3.456 gives "3.46".
            // A negative amount shows as the symbol, a space, then "-5.00".
            holder.AdditionalAmountText.Text = MainApp.CurrencySymbol + " " + string.Format("{0:0.00}", item.AdditionalAmount);
            // The note text is assigned even when empty; in that case the note views are hidden by
            // the branch above.
            holder.NoteText.Text = item.PaymentNote;
            holder.TypeText.Text = item.PaymentType;
            // amountPaid gets the same symbol, space and two-decimal format as the other amounts.
            holder.AmountPaidText.Text = MainApp.CurrencySymbol + " " + string.Format("{0:0.00}", item.amountPaid);
            // Set on every bind, along with the delete and edit row below, so a recycled row's
            // earlier visibility state does not carry over.
            holder.BottomView.Visibility = ViewStates.Visible;
            // The delete and edit row is hidden on every bind, so this list never offers those
            // actions.
            holder.DeleteAndEditLayout.Visibility = ViewStates.Gone;
            return convertView;
        }

        /// <summary>
        /// Extends Java.Lang.Object so it can be stored in the row's Tag; each inflated row gets
        /// its own instance.
        /// </summary>
        private class ViewHolderForCustomerPayment : Java.Lang.Object
        {
            public TextView DateText;
            public TextView AmountPaidLabel;
            public TextView AmountPaidText;
            public TextView NoteText;
            public TextView AdditionalAmountLabel;
            public TextView AdditionalAmountText;
            public TextView DiscountLabel;
            public TextView DiscountText;
            public TextView ModeLabel;
            public TextView ModeText;
            public TextView TypeLabel;
            public TextView TypeText;
            public View BottomView { get; set; }
            public TextView NoteLabel;
            public Button MenuView { get; set; }
            public Button DeleteButton;
            public Button RefundButton;
            public Button RefundIcon;
            public Button EditButton { get; set; }
            public LinearLayout DeleteAndEditLayout;
            public RelativeLayout TopLayout { get; set; }

        }
    }
}
