/*
 * Provides the view holder for order rows and the click listeners for a booking's Cancel and
 * Reschedule buttons. Each listener keeps the adapter and one booking. It reaches the hosting
 * activity through adapter.context to use its view model, loading overlay and result handling.
 * Cancel asks for confirmation in a dialog and runs the cancellation on a background thread. It
 * then marks the matching feed entry cancelled and refreshes the list on the UI thread. Reschedule
 * serializes the matching appointment to JSON and opens the reschedule screen for a result.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Newtonsoft.Json;

namespace PrideRio.Droid
{
    #region View Holder Class
    /// <summary>
    /// Caches the widgets of one order row so a row can be refilled without repeated lookups;
    /// deriving from Java.Lang.Object lets it be held in a view's Tag.
    /// </summary>
    public class ViewHolderForOrderElement : Java.Lang.Object
    {
        public Button RescheduleButton;
        public Button CancelButton;
        public TextView bookingStatus;
        public TextView timeLabel;
        public TextView serviceNameLabel;
        public TextView staffNameLabel;
        public TextView statusNameLabel;
        public TextView clientNameLabel;
        public TextView costLabel;
        public TextView dayLabel;
        public TextView bookingTime;
        public TextView _clientNameImage;
        public TextView _serviceNameImage;
        public TextView DateText;
        public TextView AddonLabel;
        public LinearLayout dateTimeLinearLayout;
        public LinearLayout viewLayout;
        public LinearLayout BookingTopLayout;
    }
    #endregion

    /// <summary>
    /// Captures the adapter and a single booking, so each instance cancels only that booking's id.
    /// </summary>
    class CancelButtonClick : Java.Lang.Object, View.IOnClickListener
    {
        CustomAdapterForOrderList adapter;
        BookingFeed appointment;

        public CancelButtonClick(CustomAdapterForOrderList adapter, BookingFeed appointment)
        {
            this.adapter = adapter;
            this.appointment = appointment;
        }

        public void OnClick(View v)
        {
            ShowCancelAlertDialog();
        }

        public void ShowCancelAlertDialog()
        {
            var dialog = new Dialog(adapter.context, Resource.Style.dialog);
            dialog.SetContentView(Resource.Layout.AvailabilityView);
            // The switch's checked state is read later, when Yes is pressed, and passed to
            // CancelAppointment as its second argument.
            Switch switchButton = (Switch)dialog.FindViewById(Resource.Id.OrderCancel);
            DisplayMetrics displaymetrics = new DisplayMetrics();
            adapter.context.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);
            // Show is skipped when the activity is finishing, and errors from Show are swallowed;
            // the Yes and No handlers below are wired either way.
            if (!adapter.context.IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch 
                {
                }
            }

            //BUTTONS LOGIC
            Button yesButton = (Button)dialog.FindViewById(Resource.Id.yesButton);
            yesButton.Click += delegate
            {
                dialog.Dismiss();
                // The overlay stays visible until the background work ends; the success path and
                // the failure path both hide it on the UI thread.
                adapter.context._loadingLayout.Visibility = ViewStates.Visible;
                try
                {
                    // The cancel call runs off the UI thread, and every view change after it is
                    // posted back with RunOnUiThread.
                    new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        try
                        {
                            adapter.context.Vm.CancelAppointment(appointment.Id, switchButton.Checked);

                            // Only the first feed entry with this id is flagged cancelled, and
                            // IsModified is set only when such an entry exists.
                            var list = adapter.context.Vm.BookingFeedList.Where(q => q.Id == appointment.Id).ToList();
                            if (list.Count > 0)
                            {
                                adapter.context.IsModified = true;
                                list[0].IsCancelled = true;
                            }

                            adapter.context.RunOnUiThread(() =>
                            {
                                adapter.NotifyDataSetChanged();
                                adapter.context._loadingLayout.Visibility = ViewStates.Gone;
                            });
                        }
                        catch (Exception ex)
                        {
                            // The exception is turned into a message, which is then shown through
                            // the activity's ShowIntrenetConnectionDialog once the overlay is
                            // hidden.
                            string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                            adapter.context.RunOnUiThread(delegate
                            {
                                adapter.context._loadingLayout.Visibility = ViewStates.Gone;
                                adapter.context.ShowIntrenetConnectionDialog(exceptionMessage);
                            });
                        }
                    })).Start();
                }
                catch 
                {
                }
            };

            Button noButton = (Button)dialog.FindViewById(Resource.Id.noButton);
            noButton.Click += delegate
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }
    }

    /// <summary>
    /// Captures the adapter and one booking, and opens the reschedule screen for that booking when
    /// clicked.
    /// </summary>
    class RescheduleButtonClick : Java.Lang.Object, View.IOnClickListener
    {
        CustomAdapterForOrderList adapter;
        BookingFeed appointment;

        public RescheduleButtonClick(CustomAdapterForOrderList adapter, BookingFeed appointment)
        {
            this.adapter = adapter;
            this.appointment = appointment;
        }

        public void OnClick(View v)
        {
            try
            {
                // Find returns null when no appointment has this id, and that null is serialized
                // as JSON null. Any exception in this flow is swallowed, so the click then does
                // nothing.
                Appointment appointmentFind = adapter.context.Vm.AppointmentsList.Find(x => x.Id == appointment.Id);
                adapter.context.SelectedAppointment = appointment;
                var json = SerializeObject(appointmentFind);
                var intent = new Intent(adapter.context, typeof(RescheduleAppointmentActivity));
                intent.PutExtra("AppointmentObjectString", json);
                intent.PutExtra("CustomerName", adapter.context.Vm.Order.Customer.FullName);
                // Request code 2 comes back to the activity with the result of the reschedule
                // screen.
                adapter.context.StartActivityForResult(intent, 2);
            }
            catch
            {
            }
        }

        public string SerializeObject(Appointment appointment)
        {
            // Indented formatting only adds whitespace; the receiving activity gets the same data
            // as compact JSON would carry.
            string json = JsonConvert.SerializeObject(appointment, Formatting.Indented);//item i have to serialize
            return json;
        }
    }

}
