/*
 * Binds a list of Payment records into Android list rows, filling the date, amounts, mode, type
 * and note, and wiring click handlers for each row. The click handlers are small listener objects
 * that hold the row's payment and call back into the adapter. The menu button opens a date picker,
 * and the refund and delete buttons open a Yes/No dialog. Each action shows the activity's loading
 * overlay and runs the view model call on a new thread. It then returns to the UI thread to hide
 * the overlay and either show the error message or replace list with the view model's PaymentList
 * and refresh. SelectedPayment is state shared by these paths, and the date change reads it only
 * after the menu click has stored it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;
using System.Timers;
using System.Threading;
using Android.Animation;
using Android.Graphics.Drawables;

namespace PrideRio.Droid
{
    /// <summary>
    /// Shows an appointment's payments and handles refund, delete and changing a payment's date;
    /// worker threads call the view model and then reset list from PaymentList.
    /// </summary>
    public class CustomAdpaterForPaymentDetail : BaseAdapter<Payment>
    {
        /// <summary>
        /// Caches one row's views so a recycled row can skip FindViewById; it derives from
        /// Java.Lang.Object because it is stored in the row view's Tag, which takes a Java object.
        /// </summary>
        public class ViewHolderForPaymentDetail : Java.Lang.Object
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

            public TextView NoteLabel;

            public Button DeleteButton;

            public Button RefundButton;
            public Button RefundIcon;

            public View BottomView { get; set; }

            public Button MenuView { get; set; }
            public Button EditButton { get; set; }
            public RelativeLayout TopLayout { get; set; }
            public LinearLayout DeleteAndEditLayout;
        }

        /// <summary>
        /// TYPE_ITEM and TYPE_SEPARATOR are not used by the binding below.
        /// </summary>
        private const int TYPE_ITEM = 0;
        private const int TYPE_SEPARATOR = 1;
        /// <summary>
        /// The owning activity; the adapter reads its layout inflater, loading overlay,
        /// PaymentDetailVm, alert dialog and pageIndex, so it is tied to
        /// AppointmentDetailsActivity.
        /// </summary>
        private AppointmentDetailsActivity context;
        /// <summary>
        /// The payment the current action targets; it is set by the menu click, DeletePayment and
        /// RefundPayment, and read by updateDate on its worker thread.
        /// </summary>
        public Payment SelectedPayment;
        /// <summary>
        /// Copied from SelectedPayment on the UI thread after a delete or refund succeeds.
        /// </summary>
        public Payment UpdatedPayment;

        /// <summary>
        /// Holder is a field that is reassigned on every GetView, so it only points to the row
        /// currently being bound.
        /// </summary>
        private ViewHolderForPaymentDetail holder;
        /// <summary>
        /// The rows shown; the constructor swaps in the caller's list, and every successful action
        /// swaps in the view model's PaymentList, so after any action the caller's own reference no
        /// longer matches what the adapter displays.
        /// </summary>
        public List<Payment> list = new List<Payment>();
        private List<DateTime> DateTimeCount = new List<DateTime>();

        /// <summary>
        /// The icon font draws glyphs from button text, which is why MenuView and RefundIcon get
        /// it.
        /// </summary>
        private Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
        private Typeface light = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");

        private List<int> totalCount = new List<int>();

        /// <summary>
        /// Keeps a reference to the caller's list rather than a copy, so the caller's later changes
        /// to that list appear after NotifyDataSetChanged.
        /// </summary>
        public CustomAdpaterForPaymentDetail(AppointmentDetailsActivity context, List<Payment> list)
        {
            this.context = context;
            this.list = list;
        }
        /// <summary>
        /// Follows List&lt;T&gt; indexing, so a position outside 0 to Count - 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override Payment this[int position]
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
        /// <summary>
        /// The id is the position, so ids are not stable: after list is replaced, the same id can
        /// name a different payment.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Either inflates a new row and builds its holder, or reuses a recycled row's holder, then
        /// rebinds every field so no value from the row's previous payment survives.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // It is reset first so a recycled row never keeps the previous row's holder.
            holder = null;
            var payment = this[position];
            if (convertView == null)
            {
                // With a null root nothing is attached, and the row's root layout parameters are
                // not resolved against the list.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.PaymentDetailItemRow, null, true);
                holder = new ViewHolderForPaymentDetail();
                holder.DateText = convertView.FindViewById(Resource.Id.dateText) as TextView;


                holder.AmountPaidLabel = convertView.FindViewById(Resource.Id.amountPaidLabel) as TextView;
                holder.MenuView = convertView.FindViewById(Resource.Id.MenuItemButton) as Button;
                holder.AmountPaidText = convertView.FindViewById(Resource.Id.amountPaidText) as TextView;


                holder.DiscountText = convertView.FindViewById(Resource.Id.PaymentDiscountText) as TextView;


                holder.AdditionalAmountLabel = convertView.FindViewById(Resource.Id.AdditionalAmountLabel) as TextView;
                holder.AdditionalAmountText = convertView.FindViewById(Resource.Id.AdditionalAmountText) as TextView;


                holder.ModeLabel = convertView.FindViewById(Resource.Id.modeLabel) as TextView;
                holder.ModeText = convertView.FindViewById(Resource.Id.modeText) as TextView;

                holder.TypeLabel = convertView.FindViewById(Resource.Id.typeLabel) as TextView;
                holder.TypeText = convertView.FindViewById(Resource.Id.typeText) as TextView;

                holder.NoteLabel = convertView.FindViewById(Resource.Id.noteLabel) as TextView;
                holder.DiscountLabel = convertView.FindViewById(Resource.Id.discountLabel) as TextView;

                holder.NoteText = convertView.FindViewById(Resource.Id.noteText) as TextView;

                holder.BottomView = convertView.FindViewById(Resource.Id.bottomView);
                holder.DeleteAndEditLayout = convertView.FindViewById(Resource.Id.DeleteAndEditLayout) as LinearLayout;
                holder.DeleteButton = convertView.FindViewById(Resource.Id.deleteButton) as Button;
                holder.EditButton = convertView.FindViewById(Resource.Id.editButton) as Button;
                holder.TopLayout = convertView.FindViewById(Resource.Id.topLayout) as RelativeLayout;
                holder.RefundButton = convertView.FindViewById(Resource.Id.refundButton) as Button;
                holder.RefundIcon = convertView.FindViewById(Resource.Id.refundIcon) as Button;

                //For icons
                holder.MenuView.Typeface = font;
                holder.RefundIcon.Typeface = font;

                // Storing the holder on the view lets the else branch below recover it when
                // Android hands the row back as convertView.
                convertView.Tag = holder;
            }
            else
            {
                // The cast relies on every recycled view having come through the inflate branch
                // above, which always sets Tag.
                holder = (ViewHolderForPaymentDetail)convertView.Tag;
            }

            // Binding Data 
            holder.DateText.Text = payment.PaidOn.ToString(" MMMM dd, yyyy");

            // Reused rows may have come from a hidden state, so visibility is set on every bind
            // rather than only at inflate time.
            holder.DateText.Visibility = ViewStates.Visible;
            holder.TopLayout.Visibility = ViewStates.Visible;

            // Note views are hidden for a null or empty note and shown otherwise, so one row's
            // state never carries into the next.
            if (string.IsNullOrEmpty(payment.PaymentNote))
            {
                holder.NoteLabel.Visibility = ViewStates.Gone;
                holder.NoteText.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.NoteLabel.Visibility = ViewStates.Visible;
                holder.NoteText.Visibility = ViewStates.Visible;
            }

            // Binding DAta
            holder.ModeText.Text = payment.PaymentMode.Name;
            // Amounts use two decimals after the currency symbol, for example 12.5 becomes "$
            // 12.50" when the symbol is "$".
            holder.DiscountText.Text = MainApp.CurrencySymbol + " " + String.Format("{0:0.00}", payment.Discount);
            holder.AdditionalAmountText.Text = MainApp.CurrencySymbol + " " + String.Format("{0:0.00}", payment.AdditionalAmount);
            holder.NoteText.Text = payment.PaymentNote;
            holder.TypeText.Text = payment.PaymentType;
            // Uses the same currency format as the discount and additional amount.
            holder.AmountPaidText.Text = MainApp.CurrencySymbol + " " + String.Format("{0:0.00}", payment.amountPaid);

            // Binding Click listeners for payment date change and refund on payment element
            holder.MenuView.SetOnClickListener(new MenuViewClickListener(payment, this));
            // Raises the menu button above overlapping siblings in its parent so taps reach it.
            holder.MenuView.BringToFront();
            holder.TopLayout.SetOnClickListener(new LayoutClickListener());
            holder.RefundButton.SetOnClickListener(new RefundLayoutClickListener(payment, this));
            holder.DeleteButton.SetOnClickListener(new DeleteLayoutClickListener(payment, this));

            // The bottom view is always shown and the edit/delete strip always starts hidden on
            // bind.
            holder.BottomView.Visibility = ViewStates.Visible;
            holder.DeleteAndEditLayout.Visibility = ViewStates.Gone;


            // Status 2 is shown as refunded: the button is disabled and the icon hidden; every
            // other status can be refunded.
            if (payment.Status == 2)
            {
                holder.RefundButton.Text = "REFUNDED";
                holder.RefundButton.SetTextColor(Android.Graphics.Color.Red);
                holder.RefundButton.Enabled = false;
                holder.RefundIcon.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.RefundButton.Text = "Refund";
                holder.RefundButton.SetTextColor(Android.Graphics.Color.ParseColor("#d5af77"));
                holder.RefundButton.Enabled = true;
                holder.RefundIcon.Visibility = ViewStates.Visible;
            }

            // The date menu is hidden for the "square" mode; the match ignores case and
            // surrounding whitespace.
            if (payment.PaymentMode.Name.ToLower().Trim() == "square")
            {
                holder.MenuView.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.MenuView.Visibility = ViewStates.Visible;
            }

            return convertView;
        }


        /// <summary>
        /// Only id 0 produces a dialog; any other id returns null, and callers that call Show on
        /// the result would then throw.
        /// </summary>
        public Dialog onCreateDialog(int id)
        {
            // Builds a new picker on each call, opened on today's date.
            if (id == 0)
            {
                // Android months start at 0 and .NET months at 1, so Month - 1 is needed, for
                // example March (3) becomes 2.
                DatePickerDialog dialog = new DatePickerDialog(context, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
                // A transparent window background leaves only the picker's own drawing visible.
                dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                // The back key and taps outside do not dismiss it, so it closes only through its
                // own buttons.
                dialog.SetCancelable(false);
                dialog.SetTitle("");

                if (!dialog.IsShowing)
                    return dialog;
                else
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Passes the picked date on to updateDate.
        /// </summary>
        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            updateDate(e.Date);
        }

        /// <summary>
        /// Updates SelectedPayment's date on a worker thread; SelectedPayment must be set before
        /// the picker opens, which the menu click does.
        /// </summary>
        private void updateDate(DateTime date)
        {
            // The overlay is shown on the UI thread before the worker starts, so it covers the
            // list for the whole call.
            context._loadingLayout.BringToFront();
            context._loadingLayout.Visibility = ViewStates.Visible;

            // The view model call blocks, so it runs on its own thread; every view change
            // afterwards goes through RunOnUiThread because Android views may only be touched on
            // the UI thread.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    // The outcome is read afterwards from the view model's Result property rather
                    // than from a return value, so Result must reflect this call when it is
                    // checked.
                    context.PaymentDetailVm.UpdatePaymentDate(SelectedPayment.Id, date, MainApp.Businessprofile.Id);

                    if (!context.PaymentDetailVm.Result.IsSuccess)
                    {
                        context.RunOnUiThread(() =>
                        {
                            context._loadingLayout.Visibility = ViewStates.Gone;
                            context.ShowAlertDialog(context.PaymentDetailVm.Result.Message);
                        });
                    }
                    else
                    {
                        context.RunOnUiThread(() =>
                        {
                            context._loadingLayout.Visibility = ViewStates.Gone;
                            // Rows are rebuilt from the view model's list after the server call,
                            // not patched in place.
                            list = context.PaymentDetailVm.PaymentList;
                            NotifyDataSetChanged();
                        });
                    }
                }
                catch
                {
                    // Any exception, including one from a null SelectedPayment, ends in a generic
                    // alert; the overlay is hidden on the failure, success and exception paths
                    // alike.
                    context.RunOnUiThread(() =>
                    {
                        context._loadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(context, "Alert", "Something went wrong..");
                    });
                }
            })).Start();
        }

        #region Alert Dialog while Delete Payment for Message
        /// <summary>
        /// Confirmation dialog for refunding or deleting; IsRefund picks which action Yes runs.
        /// </summary>
        public void ShowMessageDialog(string message, Payment payment, bool IsRefund)
        {
            // Uses the app's own confirmation layout and style instead of a stock alert.
            var dialog = new Dialog(context, Resource.Style.dialog);
            dialog.SetContentView(Resource.Layout.ConfirmationView);


            TextView titleView = (TextView)dialog.FindViewById(Resource.Id.confirmationTitle);
            titleView.Text = "Message";

            TextView messageView = (TextView)dialog.FindViewById(Resource.Id.confirmationBody);
            messageView.Text = message;

            dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            // The button handlers are attached right after Show, still on the UI thread, so no tap
            // can be handled before they exist.
            if (!dialog.IsShowing)
                dialog.Show();

            Button commitButton = (Button)dialog.FindViewById(Resource.Id.yesButton);
            commitButton.Click += (object sender, EventArgs e) =>
                {
                    // The action starts its own worker thread, so the dialog closes at once
                    // without waiting for the result.
                    if (IsRefund)
                        RefundPayment(payment);
                    else
                        DeletePayment(payment);
                    dialog.Dismiss();
                };

            Button cancelButton = (Button)dialog.FindViewById(Resource.Id.noButton);
            cancelButton.Click += (object sender, EventArgs e) =>
                {
                    dialog.Dismiss();
                };
        }
        #endregion

        // Deleting Payment
        # region DeletePayment
        private void DeletePayment(Payment payment)
        {
            // Stored before the thread starts so that the UI-thread success block can copy it into
            // UpdatedPayment.
            SelectedPayment = payment;
            try
            {
                context._loadingLayout.BringToFront();
                context._loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        // The server call uses the payment captured from the dialog, not
                        // SelectedPayment.
                        context.PaymentDetailVm.DeleteById(payment.Id);

                        if (!context.PaymentDetailVm.Result.IsSuccess)
                        {
                            context.RunOnUiThread(() =>
                            {
                                context._loadingLayout.Visibility = ViewStates.Gone;
                                context.ShowAlertDialog(context.PaymentDetailVm.Result.Message);
                            });
                        }
                        else
                        {
                            context.RunOnUiThread(() =>
                            {
                                UpdatedPayment = SelectedPayment;
                                context._loadingLayout.Visibility = ViewStates.Gone;
                                // As in updateDate, the list is rebuilt from the view model, so
                                // the deleted row goes away only if PaymentList no longer holds
                                // it.
                                list = context.PaymentDetailVm.PaymentList;
                                NotifyDataSetChanged();
                            });
                        }
                    }
                    catch
                    {
                        context.RunOnUiThread(() =>
                        {
                            context._loadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(context, "Alert", "Something went wrong..");
                        });
                    }
                })).Start();
            }
            catch
            {
            }
        }
        #endregion

        #region RefundPayment
        private void RefundPayment(Payment payment)
        {
            // Stored before the thread starts for the same reason as in DeletePayment.
            SelectedPayment = payment;
            try
            {
                context._loadingLayout.BringToFront();
                context._loadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        // Blocks on the worker thread; Result is read afterwards inside the
                        // UI-thread block.
                        context.PaymentDetailVm.RefundById(payment.Id);

                        // The result is checked on the UI thread here, whereas delete checks it on
                        // the worker thread.
                        context.RunOnUiThread(() =>
                        {
                            if (!context.PaymentDetailVm.Result.IsSuccess)
                            {
                                context._loadingLayout.Visibility = ViewStates.Gone;
                                context.ShowAlertDialog(context.PaymentDetailVm.Result.Message);
                            }
                            else
                            {
                                UpdatedPayment = SelectedPayment;
                                context._loadingLayout.Visibility = ViewStates.Gone;
                                list = context.PaymentDetailVm.PaymentList;
                                NotifyDataSetChanged();
                                // After a refund the activity's paging restarts at 0 before its
                                // data is reloaded.
                                context.pageIndex = 0;
                                // Runs on the UI thread after list is replaced and the adapter is
                                // notified, so the activity's reload follows the refreshed rows.
                                context.UpdateDataAfterPaymentRefund();
                               
                            }
                        });
                    }
                    catch
                    {
                        context.RunOnUiThread(() =>
                        {
                            context._loadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(context, "Alert", "Something went wrong..");
                        });
                    }
                })).Start();
            }
            catch
            {
            }
        }
        #endregion


        #region Click Listener
        /// <summary>
        /// Derives from Java.Lang.Object so that a C# class can implement the Java click interface;
        /// it holds the row's payment and the adapter that acts on it.
        /// </summary>
        class MenuViewClickListener : Java.Lang.Object, View.IOnClickListener
        {
            public Payment payment;

            private CustomAdpaterForPaymentDetail adapter;
            public MenuViewClickListener(Payment payment, CustomAdpaterForPaymentDetail adapter)
            {
                this.payment = payment;
                this.adapter = adapter;
            }

            public void OnClick(View v)
            {
                // Also assigned on the UI thread before any worker starts, so the later date
                // update sees this row's payment.
                adapter.SelectedPayment = payment;
                // SelectedPayment has to be set before the dialog, because OnDateSet reads it
                // later.
                adapter.onCreateDialog(0).Show();
            }
        }


        /// <summary>
        /// Holds no state, so one class serves every row; it only hides the edit/delete strip and
        /// never shows it.
        /// </summary>
        class LayoutClickListener : Java.Lang.Object, View.IOnClickListener
        {
            public void OnClick(View v)
            {
                if (v is RelativeLayout)
                {
                    // Looks up the edit/delete strip through the clicked layout's parent and hides
                    // it.
                    RelativeLayout topLayout = (RelativeLayout)v.Parent;
                    // FindViewById searches the parent's descendants; the cast above requires
                    // TopLayout's parent to be a RelativeLayout, and the strip must exist under it
                    // or the next line throws.
                    View deleteAndEditLayout = topLayout.FindViewById(Resource.Id.DeleteAndEditLayout);
                    deleteAndEditLayout.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Only opens the confirmation dialog; the refund itself runs when Yes is tapped.
        /// </summary>
        class RefundLayoutClickListener : Java.Lang.Object, View.IOnClickListener
        {
            public Payment payment;

            private CustomAdpaterForPaymentDetail adapter;
            public RefundLayoutClickListener(Payment payment, CustomAdpaterForPaymentDetail adapter)
            {
                this.payment = payment;
                this.adapter = adapter;
            }

            public void OnClick(View v)
            {
                adapter.ShowMessageDialog("Refund Payment?", payment, true);
            }
        }

        /// <summary>
        /// Only opens the confirmation dialog with IsRefund false, so Yes runs DeletePayment for
        /// this row's payment.
        /// </summary>
        class DeleteLayoutClickListener : Java.Lang.Object, View.IOnClickListener
        {
            public Payment payment;

            private CustomAdpaterForPaymentDetail adapter;
            public DeleteLayoutClickListener(Payment payment, CustomAdpaterForPaymentDetail adapter)
            {
                this.payment = payment;
                this.adapter = adapter;
            }

            public void OnClick(View v)
            {
                adapter.ShowMessageDialog("Delete Payment?", payment, false);
            }
        }
        #endregion
    }

}
