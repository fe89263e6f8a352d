/*
 * Schedules, reschedules and cancels Android alarms that remind of an appointment a set number of
 * minutes before it starts. Each alarm is a broadcast to LocalNotificatonReciever that carries a
 * message, a title and the caller's id. That id is also the PendingIntent request code, so
 * CancelNotification must get the same id to find the alarm. SetNotification also stores the
 * notification through the view-model, CancelNotification deletes it, and ShowNotification only
 * schedules.
 */
using Android.App;
using Android.Content;
using PrideRio.Core.ViewModel;
using System;

namespace PrideRio.Droid
{
    public class LocalNotification
    {
        /// <summary>
        /// Keeps stored copies of notifications in step with the alarms: a copy is inserted when an
        /// alarm is scheduled and deleted when it is cancelled.
        /// </summary>
        NotificationSettingsViewModal NotificationSettingsViewModal = new NotificationSettingsViewModal();
        public void SetNotification(global::PrideRio.Core.LocalNotification notification, int id)
        {
            // An empty setting is written back as "5", so the default persists for later calls and
            // for the minute count shown in the message.
            if (PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY == "")
            {
                PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY = "5";
            }
            string mess = notification.CustomerName + " having " + notification.ServiceName + " with " + notification.StaffName + " in " + PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY + " min";
            var intent = new Intent(Application.Context, typeof(LocalNotificatonReciever));
            intent.PutExtra("message", mess);
            intent.PutExtra("title", "Mirevio");
            intent.PutExtra("id", id);

            // With UpdateCurrent, scheduling again under an id that already has a pending
            // broadcast replaces its extras instead of adding a second broadcast.
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Application.Context, id, intent, PendingIntentFlags.UpdateCurrent);

            var alarmManager = (AlarmManager)(Application.Context.GetSystemService(Context.AlarmService));
            // Calendar starts at the current moment and the year is taken from the appointment.
            // Java months are zero-based, hence the minus one.
            var cal = Java.Util.Calendar.Instance;
            cal.Set(Java.Util.CalendarField.Year, notification.AppointmentStartTime.Year);

            cal.Set(Java.Util.CalendarField.DayOfMonth, notification.AppointmentStartTime.Day);
            cal.Set(Java.Util.CalendarField.Month, (notification.AppointmentStartTime.Month - 1));
            cal.Set(Java.Util.CalendarField.HourOfDay, notification.AppointmentStartTime.Hour);
            cal.Set(Java.Util.CalendarField.Minute, notification.AppointmentStartTime.Minute);
            try
            {
                // For an appointment at 14:30 and a setting of "5", the alarm lands at 14:25. If
                // the setting is not a whole number, the conversion throws, the offset is skipped
                // and the alarm falls on the start time itself.
                cal.Add(Java.Util.CalendarField.Minute, -Convert.ToInt32(PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY));
            }
            catch
            {

            }
            cal.Set(Java.Util.CalendarField.Second, 00);

            // RtcWakeup uses wall-clock time and wakes the device to deliver the broadcast.
            alarmManager.SetExact(AlarmType.RtcWakeup, cal.TimeInMillis, pendingIntent);

            try
            {
                // Storage runs after the alarm is set and its failures are swallowed, so the alarm
                // stays scheduled even when nothing is stored.
                NotificationSettingsViewModal.InsertOfflineLocalNotification(notification, SQLiteConnection.ConnectionString());
            }
            catch 
            { 
            
            }

        }

        /// <summary>
        /// Cancelling first also deletes the stored record, which SetNotification then inserts
        /// again with the current reminder setting.
        /// </summary>
        public void ResetReminder(global::PrideRio.Core.LocalNotification notification, int id)
        {
            CancelNotification(notification, id);
            SetNotification(notification, id);

        }
        public void ShowNotification(global::PrideRio.Core.LocalNotification notification, int id)
        {
            if (PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY == "")
            {
                PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY = "5";
            }
            string mess = notification.CustomerName + " having " + notification.ServiceName + " with " + notification.StaffName + " in " + PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY + " min";
            var intent = new Intent(Application.Context, typeof(LocalNotificatonReciever));
            intent.PutExtra("message", mess);
            intent.PutExtra("title", "Mirevio");
            intent.PutExtra("id", id);

            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Application.Context, id, intent, PendingIntentFlags.UpdateCurrent);

            var alarmManager = (AlarmManager)(Application.Context.GetSystemService(Context.AlarmService));
            var cal = Java.Util.Calendar.Instance;
            cal.Set(Java.Util.CalendarField.Year, notification.AppointmentStartTime.Year);

            cal.Set(Java.Util.CalendarField.DayOfMonth, notification.AppointmentStartTime.Day);
            cal.Set(Java.Util.CalendarField.Month, (notification.AppointmentStartTime.Month - 1));
            cal.Set(Java.Util.CalendarField.HourOfDay, notification.AppointmentStartTime.Hour);
            cal.Set(Java.Util.CalendarField.Minute, notification.AppointmentStartTime.Minute);
            try
            {
                cal.Add(Java.Util.CalendarField.Minute, -Convert.ToInt32(PrideRio.Core.Helpers.Settings.ReminderBeforeTimeKEY));
            }
            catch
            {

            }
            cal.Set(Java.Util.CalendarField.Second, 00);

            alarmManager.SetExact(AlarmType.RtcWakeup, cal.TimeInMillis, pendingIntent);
        }
        /// <summary>
        /// Returns the launch intent of this app's own package.
        /// </summary>
        public static Intent GetLauncherActivity()
        {
            var packageName = Application.Context.PackageName;
            return Application.Context.PackageManager.GetLaunchIntentForPackage(packageName);
        }


        public void CancelNotification(global::PrideRio.Core.LocalNotification notification, int id)
        {
            // PendingIntent matching ignores extras, so this bare intent with the same component
            // and request code id finds the broadcast that SetNotification scheduled.
            var intent = new Intent(Application.Context, typeof(LocalNotificatonReciever));
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Application.Context, id, intent, PendingIntentFlags.CancelCurrent);
            var alarmManager = Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            alarmManager.Cancel(pendingIntent);
            var notificationManager = Android.Support.V4.App.NotificationManagerCompat.From(Application.Context);

            // Also removes a notification already shown under this id.
            notificationManager.Cancel(id);
            try
            {
                NotificationSettingsViewModal.DeleteOfflineLocalNotification(notification, SQLiteConnection.ConnectionString());
            }
            catch 
            
            { 
            
            }
        }
        Intent CreateIntent(int id)
        {
            // Adding the id to the action makes intents for different ids differ by action, not
            // only by request code.
            return new Intent(Application.Context, typeof(LocalNotificatonReciever)).SetAction("LocalNotifierIntent" + id);
        }
        AlarmManager GetAlarmManager()
        {
            // The as cast yields null instead of throwing if the service is not an AlarmManager.
            var alarmManager = Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            return alarmManager;
        }
    }
}
