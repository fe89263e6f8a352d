/*
 * Handles Pushwoosh pushes for the Android app. When a notification is opened, HandlePush shows
 * its text as a toast and stores it offline for the notification list. It then sends Square
 * payment pushes to PaymentDetailActivity and booking approval pushes to
 * AppointmentDetailsActivity. When HandlePush starts no screen, the push falls back to the base
 * class's handling.
 */
using System;
using Android.Content;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using Pushwoosh.Notification;

namespace PrideRio.Droid
{
    /// <summary>
    /// Gives the class a fixed Java class name instead of a generated one, so the Android side can
    /// refer to it by that name.
    /// </summary>
    [Android.Runtime.Register("com/mirevio/android/NotificationServiceExtension")]
    public class NotificationServiceExtension : Pushwoosh.Notification.NotificationServiceExtension
    {
        NotificationSettingsViewModal NotificationSettingsViewModal;
        public static Android.App.Activity CurrentActivity { get; set; }

        protected override bool OnMessageReceived(PushMessage message)
        {
            var isForeground = IsAppOnForeground;

            // Returning false leaves the incoming message to the base class's default handling.
            return false;
        }

        protected override void StartActivityForPushMessage(PushMessage p0)
        {
            bool canStartActivity = HandlePush(p0);

            // Falls back to the base class only when HandlePush did not launch its own screen, so
            // the push does not open two screens.
            if (!canStartActivity)
            {
                base.StartActivityForPushMessage(p0);
            }
        }

        [Android.Support.Annotation.MainThread]
        bool HandlePush(PushMessage message)
        {
            try
            {
                NotificationSettingsViewModal = new NotificationSettingsViewModal();
                Toast.MakeText(Android.App.Application.Context, message.Message, ToastLength.Short).Show();
                if (message != null && message.CustomData != null)
                {
                    // CustomData is the push's JSON payload. custom.type picks the target screen,
                    // and custom.CustomData holds a nested object that is parsed again for each
                    // type.
                    var data = JsonConvert.DeserializeObject<NotificationRequest>(message.CustomData);
                    // Kept for the notification list (NotificationListActivity's second page).
                    NotificationSettingsViewModal.InsertOfflineRemoteNotification(new PushNotification { Message = message.Message, Type = data?.custom?.type, Date = DateTime.Now }, SQLiteConnection.ConnectionString());
                    if (data != null && data.custom != null)
                    {
                        if (data.custom.type == "square_payment")
                        {
                            Intent intent = new Intent(this.ApplicationContext, typeof(PaymentDetailActivity));
                            // NewTask is required because the activity is started from the
                            // application context, not from an activity.
                            intent.SetFlags(ActivityFlags.NewTask);
                            var squareData = JsonConvert.DeserializeObject<SquareDataModel>(data.custom.CustomData.ToString());
                            // These are the extra keys PaymentDetailActivity reads.
                            // IsPaymentDetail is not set, so that screen stays open on success
                            // instead of closing itself.
                            intent.PutExtra("OrderId", squareData.id);
                            intent.PutExtra("Name", squareData.name);
                            intent.PutExtra("LocationId", squareData.locationId);
                            // The amount keeps its cents. The payment screen later multiplies the
                            // value by 100.
                            var amont = (double)squareData.amount;
                            intent.PutExtra("Amount", amont);
                            intent.PutExtra("CurrencySymbol", squareData.currencycode);
                            this.ApplicationContext.StartActivity(intent);
                            return true;
                        }
                        else if (data.custom.type == "approve_booking" || data.custom.type == "unapprove_booking")
                        {
                            var orderObj = JsonConvert.DeserializeObject<Order>(data.custom.CustomData.ToString());
                            Intent intent = new Intent(this.ApplicationContext, typeof(AppointmentDetailsActivity));
                            intent.SetFlags(ActivityFlags.NewTask);
                            // Marks the launch as coming from a push; the order is passed as JSON.
                            intent.PutExtra("PushNotification", true);
                            intent.PutExtra("OrderObject", JsonConvertionHelper.SerializeObjectOfOrder(orderObj));

                            this.ApplicationContext.StartActivity(intent);
                            return true;

                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any failure, such as malformed JSON, is shown as a toast and returns false, so
                // the base class still handles the push.
                Toast.MakeText(Android.App.Application.Context, ex.Message, ToastLength.Short).Show();
            }
            return false;
        }
    }
}
