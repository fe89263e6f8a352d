/*
 * Posts reminder notifications from broadcasts, sends launcher badge-count broadcasts, and binds
 * reminders, push notifications, filter options, customer journey events, settings strings and
 * service categories into Android list rows. Each adapter inflates its row layout only when no
 * recycled view is passed in. It caches the row's child views in a holder object kept in the
 * view's Tag, and rebinds the data on every GetView call. Reminder rows carry a delete button
 * whose handler asks for confirmation in a dialog, cancels the notification, reloads the list
 * through the owning activity's view model and refreshes the adapter. Category rows hand edits
 * back to their activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using PrideRio.Core.Data.Models;
using PrideRio.Core;
using Notification = Android.App.Notification;
using Android.Widget;

namespace PrideRio.Droid
{

    /// <summary>
    /// Registered for the boot-completed broadcast as well as any explicit intents sent to it. Any
    /// intent that lacks a non-empty "message" extra builds a notification but never posts it.
    /// </summary>
    [BroadcastReceiver (Enabled = true)]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    public class LocalNotificatonReciever : BroadcastReceiver
    {
        public override void OnReceive (Context context, Intent intent)
        {

            string message = intent.GetStringExtra ("message");
            string title = intent.GetStringExtra ("title");

            // The id falls back to 0 when absent. It is used both as the PendingIntent request
            // code and as the notification id, so a later notification with the same id replaces
            // the earlier one.
            int id = intent.GetIntExtra ("id", 0);

            var intent1 = new Intent (context, typeof (HomeActivity));
            // UpdateCurrent reuses an existing PendingIntent with the same request code and
            // replaces its extras rather than creating a second one.
            PendingIntent content = PendingIntent.GetActivity (context, id, intent1, PendingIntentFlags.UpdateCurrent);
            // NotificationDefaults.All asks the system to apply its default sound, vibration and
            // lights.
            var builder = new Notification.Builder (context).SetContentTitle (title).SetContentText (message).SetDefaults (NotificationDefaults.All).SetSmallIcon (Resource.Drawable.round_logo);
            builder.SetContentIntent (content); 
            Notification not = builder.Build ();
            var notificationManager = NotificationManager.FromContext (context);

            // Only the Notify call is guarded, so an empty or missing message still builds the
            // notification object but discards it.
            if (!String.IsNullOrEmpty (message)) {
                notificationManager.Notify (id, not);
            }
        }

        // Broadcasts a badge-count intent that names this app's package and launcher activity. It
        // returns without sending anything when no launcher activity belongs to this package.
        public static  void setBadge (Context context, int count)
        {
            string launcherClassName = getLauncherClassName (context);
            if (launcherClassName == null) {
                return;
            }
            Intent intent = new Intent ("android.intent.action.BADGE_COUNT_UPDATE");
            intent.PutExtra ("badge_count", count);
            intent.PutExtra ("badge_count_package_name", context.PackageName);
            intent.PutExtra ("badge_count_class_name", launcherClassName);
            context.SendBroadcast (intent);
        }

        // Queries every activity on the device that answers MAIN with the LAUNCHER category. It
        // returns the class name of the first one whose package equals this app's package, or null
        // when none match.
        public static  string getLauncherClassName (Context context)
        {
            PackageManager packageManager = context.PackageManager;

            Intent intent = new Intent ("android.intent.action.MAIN");
            intent.AddCategory ("android.intent.category.LAUNCHER");

            IList<ResolveInfo> resolveInfos = packageManager.QueryIntentActivities (intent, 0);
            foreach (ResolveInfo resolveInfo in resolveInfos) {
                String pkgName = resolveInfo.ActivityInfo.ApplicationInfo.PackageName;
                if (pkgName.Equals (context.PackageName)) {
                    String className = resolveInfo.ActivityInfo.Name;
                    return className;
                }
            }
            return null;
        }

    }

    /// <summary>
    /// Binds scheduled reminder entries to notification cards, each with a delete button that opens
    /// a confirmation dialog.
    /// </summary>
    public class CustomAdapterForReminderList : BaseAdapter<PrideRio.Core.LocalNotification>
    {
        /// <summary>
        /// Shared by every delete handler of this adapter to cancel the chosen reminder.
        /// </summary>
        public  LocalNotification notification;
        /// <summary>
        /// Typefaces are loaded from the application's assets once per adapter instance, not once
        /// per row.
        /// </summary>
        private Typeface roboto = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        private Typeface font = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        private Typeface roboto_regular = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");

        /// <summary>
        /// Public because DeleteButtonClick reads it to show its dialog, set IsModified and reach
        /// the view model.
        /// </summary>
        public NotificationListActivity context;
        /// <summary>
        /// Public and reassignable: after a delete the handler swaps in the reloaded list, and
        /// Count and the indexer follow it.
        /// </summary>
        public List<PrideRio.Core.LocalNotification> list;

        public CustomAdapterForReminderList (NotificationListActivity context, List<PrideRio.Core.LocalNotification> list)
        {
            this.context = context;
            this.list = list;
            notification = new LocalNotification ();
        }

        public override int Count => list.Count;

        public override PrideRio.Core.LocalNotification this [int position] => list [position];

        /// <summary>
        /// The id is just the position, so ids are not stable across a reload or filter.
        /// </summary>
        public override long GetItemId (int position)
        {
            return position;
        }

        /// <summary>
        /// A new row inflates the layout, looks up its views and applies the fonts once, then
        /// stores the holder in Tag. A recycled row only fetches the holder back. Both paths then
        /// bind the current item.
        /// </summary>
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            LocalNotificationViewHolder holder = null;
            if (view == null) {
                view = context.LayoutInflater.Inflate (Resource.Layout.card_notifications, null, true);
                holder = new LocalNotificationViewHolder ();
                holder.TitleText = view.FindViewById (Resource.Id.text_view_title) as TextView;
                holder.DetailText = view.FindViewById (Resource.Id.text_view_detail) as TextView;
                holder.DateText = view.FindViewById (Resource.Id.text_view_date) as TextView;
                holder.IconText = view.FindViewById (Resource.Id.text_view_icon) as TextView;
                holder.DeleteButton = view.FindViewById (Resource.Id.button_view) as Button;
                holder.TitleText.SetTypeface (roboto_regular, TypefaceStyle.Bold);
                holder.DetailText.Typeface = roboto;
                holder.DateText.Typeface = roboto;
                holder.IconText.Typeface = font;
                holder.DeleteButton.Typeface = font;
                view.Tag = holder;
            } else {
                holder = view.Tag as LocalNotificationViewHolder;
            }

            holder.TitleText.Text = this[position].ServiceName;
            holder.DetailText.Text = "with " + this[position].CustomerName + " by " + this[position].StaffName;
            // Minutes until the appointment start. Example: 45.6 minutes ahead is at most 60, and
            // "{0:0}" rounds it, giving "in 46 min". A start time already past gives a negative
            // value, which also takes this branch.
            double timeDiff = (this[position].AppointmentStartTime - DateTime.Now).TotalMinutes;
            if (timeDiff <= 60) {
                holder.DateText.Text = "in " + string.Format ("{0:0}", timeDiff) + " min";
            } else {
                // More than an hour away shows the clock time and the date, e.g. "at 3:30 PM on"
                // followed by the abbreviated month, the two-digit day, a comma and the year.
                holder.DateText.Text = "at " + this[position].AppointmentStartTime.ToString ("h:mm tt") + " on " + this[position].AppointmentStartTime.ToString ("MMM dd,yyyy");
            }
            // A fresh listener is attached on each bind, because a recycled row may now show a
            // different reminder. It replaces the listener left from the row's previous item.
            holder.DeleteButton.SetOnClickListener (new DeleteButtonClick (this[position], this));
            return view;
        }
    }
    /// <summary>
    /// Click handler for one reminder row. It holds that row's reminder and the adapter whose list
    /// it refreshes after a delete.
    /// </summary>
    class DeleteButtonClick : Java.Lang.Object, View.IOnClickListener
    {
        private PrideRio.Core.LocalNotification localNotification;
        private CustomAdapterForReminderList adapter;
        public DeleteButtonClick (PrideRio.Core.LocalNotification localNotification, CustomAdapterForReminderList adapter)
        {
            this.adapter = adapter;
            this.localNotification = localNotification;
        }
        void View.IOnClickListener.OnClick (View v)
        {
            ShowMessageDialog (adapter, localNotification);
        }

        public void ShowMessageDialog (CustomAdapterForReminderList adapter, PrideRio.Core.LocalNotification localNotification)
        {
            // The dialog is not cancellable, so only its two buttons close it.
            Dialog dialog = new Dialog (adapter.context, Resource.Style.NewDialog);
            dialog.SetContentView (Resource.Layout.dialog_message);
            dialog.SetCancelable (false);
            TextView msg = (TextView)dialog.FindViewById (Resource.Id.MsgText);

            msg.Text = "Are you sure you want to delete?";

            dialog.Window.SetLayout (WindowManagerLayoutParams.WrapContent, WindowManagerLayoutParams.WrapContent);


            // The dialog is shown only while the activity is not finishing, but both buttons are
            // wired up either way.
            if (!adapter.context.IsFinishing) {
                dialog.Show ();
            }

            Button positiveButton = (Button)dialog.FindViewById (Resource.Id.positive_button);
            positiveButton.Click += (object sender, EventArgs e) => {
                dialog.Hide ();
                dialog.Dismiss ();
                try {
                    int id = 0;
                    // Ids containing a hyphen are turned into an int through GetHashCode; others
                    // are parsed, so "42" gives 42. A non-numeric id without a hyphen throws in
                    // Convert.ToInt32, and the catch below skips the cancel and the refresh.
                    if (localNotification.Id.Contains ("-")) {
                        id = localNotification.Id.GetHashCode ();
                    } else {
                        id = Convert.ToInt32 (localNotification.Id);
                    }
                    adapter.context.IsModified = true;
                    // Cancel first, then reload from the offline store, then point adapter.list at
                    // the view model's new list before NotifyDataSetChanged. If the notify ran
                    // before the reassignment, the rows would still show the old data.
                    adapter.notification.CancelNotification (localNotification, id);
                    adapter.context.Vm.GetOfflineLocalNotificationList (SQLiteConnection.ConnectionString ());
                    adapter.list = adapter.context.Vm.LocalNotificationList;
                    adapter.NotifyDataSetChanged ();
                } catch (Exception) {

                }
            };
            // Cancelling only closes the dialog; nothing is deleted.
            Button negativeButton = (Button)dialog.FindViewById (Resource.Id.neative_button);
            negativeButton.Click += (object sender, EventArgs e) => {
                dialog.Hide ();
                dialog.Dismiss ();
            };

        }
    }
    /// <summary>
    /// Caches the reminder row's views so recycled rows skip the FindViewById lookups.
    /// </summary>
    public class LocalNotificationViewHolder : Java.Lang.Object
       {
        public TextView TitleText { get; set; }
        public TextView DetailText { get; set; }
        public TextView DateText { get; set; }
        public TextView IconText { get; set; }
        public Button DeleteButton { get; set; }
    }

    /// <summary>
    /// Binds push notification entries to read-only cards with no click handling.
    /// </summary>
    public class CustomAdapterForRemoteNotificationList : BaseAdapter<PushNotification>
    {
        public Activity context;
        private List<PushNotification> list;
        private Typeface roboto = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        /// <summary>
        /// This adapter uses a different icon font from the reminder adapter for its icon view.
        /// </summary>
        private Typeface font = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        private Typeface roboto_regular = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");


        public CustomAdapterForRemoteNotificationList (Activity context, List<PushNotification> list)
        {
            this.context = context;
            this.list = list;
        }

        public override PushNotification this [int position] => list [position];

        public override int Count => list.Count;

        public override long GetItemId (int position)
        {
            return position;
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            RemoteNotificationViewHolder holder = null;
            if (view == null) {
                view = context.LayoutInflater.Inflate (Resource.Layout.card_remote_notification_list, null, true);
                holder = new RemoteNotificationViewHolder ();
                holder.TitleText = view.FindViewById (Resource.Id.text_view_title) as TextView;
                holder.DetailText = view.FindViewById (Resource.Id.text_view_detail) as TextView;
                holder.DateText = view.FindViewById (Resource.Id.text_view_date) as TextView;
                holder.IconText = view.FindViewById (Resource.Id.text_view_icon) as TextView;
                holder.TitleText.SetTypeface (roboto_regular, TypefaceStyle.Bold);
                holder.DetailText.Typeface = roboto;
                holder.DateText.Typeface = roboto;
                holder.IconText.Typeface = font;
                view.Tag = holder;
            } else {
                holder = view.Tag as RemoteNotificationViewHolder;
            }

            // The notification's Type serves as the title. The date shows the abbreviated month,
            // the two-digit day, a comma, the year, then the 12-hour time with AM or PM.
            holder.TitleText.Text = this [position].Type;
            holder.DetailText.Text = this [position].Message;
            holder.DateText.Text = this [position].Date.ToString ("MMM dd,yyyy h:mm tt");
            return view;
        }
    }
    public class RemoteNotificationViewHolder : Java.Lang.Object
    {
        public TextView TitleText { get; set; }
        public TextView DetailText { get; set; }
        public TextView DateText { get; set; }
        public TextView IconText { get; set; }

    }


    /// <summary>
    /// Binds filter options to spinner rows and tints a row's check icon by the selected index and
    /// the item's own IsSelected flag.
    /// </summary>
    public class CustomAdapterForReminderOption:BaseAdapter<FilterListItem>
    {
        private List <FilterListItem> StatusList;
        public LayoutInflater inflater;
        public Activity context;
        /// <summary>
        /// -1 means no row is selected.
        /// </summary>
        public int selectedIndex;
        public int lastSelectedIndex;

        public CustomAdapterForReminderOption (Activity context,List <FilterListItem> StatusList)
        {
            this.context = context;
            this.StatusList = StatusList;
            inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);
            selectedIndex = -1;
            lastSelectedIndex = -1;
        }

        /// <summary>
        /// Only stores the index and does not refresh the list, so the new tint appears when the
        /// rows are next bound.
        /// </summary>
        public void setSelectedIndex(int ind, bool isCheck)
        {
            selectedIndex = ind;
        }
        public override FilterListItem this [int index] {
            get { return StatusList [index]; }
        }

        public override long GetItemId (int position)
        {
            return position;
        }

        public override int Count {
            get { return StatusList.Count; }
        }

        /// <summary>
        /// Returns the same item as the indexer.
        /// </summary>
        public FilterListItem getItem (int position)
        {
            return StatusList [position];
        }
        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolderForReminderOption holder = null;
            FilterListItem item;

            if (view == null) {
                view = context.LayoutInflater.Inflate(Resource.Layout.spn_row, null, true);
                holder = new ViewHolderForReminderOption ();
                // These typefaces are created for each newly inflated row, not cached on the
                // adapter.
                Typeface font = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                holder.CheckedView = view.FindViewById<TextView>(Resource.Id.spinnerIcon);
                holder.CheckedView.Typeface = font;
                holder.StatusName = view.FindViewById (Resource.Id.spinnerText) as TextView;
                holder.StatusName.Typeface = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
                holder.CategoryRelativeLayout = view.FindViewById (Resource.Id.category_layout) as RelativeLayout;
                holder.CheckBoxView = view.FindViewById (Resource.Id.checkBox) as CheckBox;
                holder.StatusName.Visibility = ViewStates.Visible;
                view.Tag = holder;
            } else {
                holder = view.Tag as ViewHolderForReminderOption;
            }
            item = this [position];
            holder.StatusName.Text = FormatHelper.ProperCase(item.Title);
            holder.StatusName.TextSize = 14;
            // The highlight color applies only at the selected position. The check below then
            // turns it grey again when the item is not marked selected, so a row is highlighted
            // only when both conditions hold. Example: selectedIndex 2 with item 2's IsSelected
            // false gives grey.
            if(selectedIndex!=-1 && position == selectedIndex)
            {
                holder.CheckedView.SetTextColor (Color.ParseColor("#17a2c4"));
            }
            else
            {
                holder.CheckedView.SetTextColor (Color.ParseColor("#DFDFDF"));
            }

            if (item.IsSelected == false) {
                holder.CheckedView.SetTextColor (Color.ParseColor("#DFDFDF"));
            } 
            return view;
        }

    }
    public class ViewHolderForReminderOption:Java.Lang.Object
    {
        public TextView StatusName;
        public TextView CheckedView;
        public CheckBox CheckBoxView;
        public RelativeLayout CategoryRelativeLayout;
    }

    /// <summary>
    /// Binds customer journey events to timeline cards, choosing the icon and circle color by event
    /// type.
    /// </summary>
    public class CustomAdapterForCustomerJourney:BaseAdapter<CustomerJourney>
    {
        public LayoutInflater inflater;
        public Activity context;
        public List<CustomerJourney> JourneyList;
        /// <summary>
        /// Starts as the same list reference as JourneyList. Only JourneyList is read by Count and
        /// the indexer.
        /// </summary>
        public List<CustomerJourney> FilterList;
        private Typeface icomoon = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

        public CustomAdapterForCustomerJourney (Activity context,int resource, List<CustomerJourney> CurrencyList)
        {
            this.context = context;
            JourneyList = CurrencyList;
            FilterList = CurrencyList;
            inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);
        }
        public override CustomerJourney this[int index] {
            get {
                return JourneyList [index];
            }
        }

        public override long GetItemId (int position)
        {
            return position;
        }

        public override int Count {
            get {
                return JourneyList.Count;
            }
        }
        public CustomerJourney getItem(int position)
        {
            return JourneyList[position];
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            CustomerJourneyViewHolder holder = null;
            CustomerJourney item = this [position];
            if (view == null) {
                view = context.LayoutInflater.Inflate (Resource.Layout.card_journey, null, true);
                holder = new CustomerJourneyViewHolder ();
                holder.DateText = view.FindViewById (Resource.Id.text_view_date) as TextView;
                holder.Label = view.FindViewById (Resource.Id.label) as TextView;
                holder.Text = view.FindViewById (Resource.Id.text) as TextView;
                holder.TextIcon = view.FindViewById (Resource.Id.text_view_icon) as TextView;
                holder.ArrowLeftIcon = view.FindViewById (Resource.Id.text_view_left_icon) as TextView;
                holder.CircleView = view.FindViewById (Resource.Id.text_view_circle) as TextView;
             
                holder.TextIcon.Typeface = icomoon;
                holder.ArrowLeftIcon.Typeface = icomoon;
                holder.CircleView.Typeface = icomoon;
                // The circle background's constant state is kept so each bind can build its own
                // mutable copy. Drawables from the same resource share state, so tinting without
                // Mutate could recolor every row that shares it.
                holder.CircleBackground = holder.CircleView.Background.GetConstantState ();
                view.Tag = holder;
            } else {
                holder = view.Tag as CustomerJourneyViewHolder;
            }

            // Turns literal backslash-n sequences in the stored value into real line breaks.
            string value = item.Value.Replace ("\\n", System.Environment.NewLine);
            holder.Text.Text = value;
            holder.Label.Text = item.Type;
            // Example layout: two-digit day, abbreviated month, comma, two-digit year, " @ ", then
            // the 12-hour time with AM or PM.
            holder.DateText.Text = item.Date.ToString ("dd MMM, yy") + " @ " +item.Date.ToString ("hh:mm tt");

            // A fresh mutated copy resets the circle to its resource color on every bind, so a
            // recycled row does not keep the previous event's color.
            holder.CircleView.Background = holder.CircleBackground.NewDrawable ().Mutate ();
            var drawable = (LayerDrawable)holder.CircleView.Background;
            // Both icons are cleared first because a recycled row may still show the last event's
            // icons. Types matched by none of the checks below keep them blank.
            holder.CircleView.Text = "";
            holder.TextIcon.Text = "";

            // The outer layer of the layered circle drawable is the part recolored for each event
            // type.
            var outerDrawable = (GradientDrawable)drawable.FindDrawableByLayerId(Resource.Id.outer_GradientDrawable);

            if (item.Type == "Appointment") {
                holder.CircleView.SetText (Resource.String.appointment_icon);
                outerDrawable.SetColor ((int)Color.ParseColor ("#5bc0de"));
                holder.TextIcon.SetText (Resource.String.appointment_icon_journey);
            }

            // A payment replaces the text set above with "Paid", the currency symbol and the
            // value. If that formatting throws, the catch keeps the earlier text.
            if (item.Type == "Payment") {
                try {
               
                    holder.Text.Text = "Paid "+MainApp.CurrencySymbol+ string.Format("{0:0.00}", item.Value);
                } catch {

                }
                holder.CircleView.SetText (Resource.String.payment_icon);
                outerDrawable.SetColor ((int)Color.ParseColor ("#8bc34a"));
                holder.TextIcon.SetText (Resource.String.payment_icon);
            }
            // Review and gift certificate events set only the circle icon and color, so their side
            // icon stays blank.
            if (item.Type == "Review") {
                outerDrawable.SetColor ((int)Color.ParseColor ("#ffc107"));
                holder.CircleView.SetText (Resource.String.review_icon);
            }
            if (item.Type == "Gift Certificate") {
                outerDrawable.SetColor ((int)Color.ParseColor ("#673ab7"));
                holder.CircleView.SetText (Resource.String.gift_icon);

            }
            return view;
        }

    }

    class CustomerJourneyViewHolder:Java.Lang.Object
    {
        public TextView Label;
        public TextView Text;
        public TextView TextIcon;
        public TextView ArrowLeftIcon;
        public TextView DateText;
        public TextView CircleView;
        public Drawable.ConstantState CircleBackground;
    }

    /// <summary>
    /// Binds plain strings to settings rows with a single label.
    /// </summary>
    public class CustomAdapterForSettingList:BaseAdapter<string>
    {
        public LayoutInflater inflater;
        public Activity context;
        private List <string> SettingList;
        private Typeface roboto = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");

        public CustomAdapterForSettingList (Activity context,int resource, List <string> StateList)
        {
            this.context = context;
            SettingList = StateList;
            inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);
        }
        public override string this[int index] {
            get {
                return SettingList [index];
            }
        }

        public override long GetItemId (int position)
        {
            return position;
        }

        public override int Count {
            get {
                return SettingList.Count;
            }
        }
        public string getItem(int position)
        {
            return SettingList[position];
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            SettingViewHolder holder = null;
            string item = this [position];
            if (view == null) {
           
                view = context.LayoutInflater.Inflate (Resource.Layout.card_setting, null, true);
                holder = new SettingViewHolder ();
                holder.Label = view.FindViewById (Resource.Id.label) as TextView;
                holder.Label.Typeface = roboto;
                view.Tag = holder;
            } else {
                holder = view.Tag as SettingViewHolder;
            }

            holder.Label.Text = item;
            return view;
        }

    }
    public class SettingViewHolder:Java.Lang.Object
    {
        public TextView Label { get; set; }
    }

    /// <summary>
    /// Binds service categories to rows with an edit button and supports filtering by name.
    /// </summary>
    public class CustomAdapterForServiceCategory:BaseAdapter<Category>
    {
        public LayoutInflater inflater;
        public ServiceCategoryActivity context;
        public List<Category> list;
        /// <summary>
        /// Keeps the full list as the source for every search, so successive searches do not narrow
        /// each other.
        /// </summary>
        public List<Category> filterList;
        private Typeface roboto = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        private Typeface icomoon = Typeface.CreateFromAsset (global::Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        public CustomAdapterForServiceCategory (ServiceCategoryActivity context, int resource, List<Category> list)
        {
            this.context = context;
            this.list = list;
            filterList = list;
            inflater = (LayoutInflater)context.GetSystemService (Context.LayoutInflaterService);
        }
        public override Category this[int index] {
            get {
                return list [index];
            }
        }

        public override long GetItemId (int position)
        {
            return position;
        }

        public override int Count {
            get {
                return list.Count;
            }
        }

        /// <summary>
        /// Case-insensitive substring match on Name over the full list. Example: "hair" matches
        /// "Hair Color". An empty search matches everything and restores the full list, while a
        /// null search text or a null Name throws.
        /// </summary>
        public void GetFilter (string searchText)
        {
            list = filterList.Where (p => p.Name.ToLower ().Contains (searchText.ToLower())).ToList();           
            NotifyDataSetChanged ();
        }

        public Category getItem (int position)
        {
            return list [position];
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ServiceCategoryViewHolder holder = null;
            Category item = this [position];

            if (view == null) {

                view = context.LayoutInflater.Inflate (Resource.Layout.card_service_category, null, true);
                holder = new ServiceCategoryViewHolder ();
                holder.Name = view.FindViewById (Resource.Id.label) as TextView;
                holder.EditButton = view.FindViewById (Resource.Id.button_edit) as Button;
                holder.Name.Typeface = roboto;
                holder.EditButton.Typeface = icomoon;
                view.Tag = holder;
            } else {
                holder = view.Tag as ServiceCategoryViewHolder;
            }
            holder.Name.Text = item.Name;
            // Each bind attaches a listener for the current category, since recycled rows change
            // items.
            holder.EditButton.SetOnClickListener (new ButtonClick (context, item));
            return view;
        }

    }
    class ServiceCategoryViewHolder:Java.Lang.Object
    {
        public TextView Name { get; set; }
        public Button EditButton { get; set; }
    }
    /// <summary>
    /// Opens the activity's category dialog in "Update" mode for the category whose row was tapped.
    /// </summary>
    class ButtonClick : Java.Lang.Object, View.IOnClickListener
    {
        private ServiceCategoryActivity activity;
        private Category category;
        public ButtonClick(ServiceCategoryActivity activity, Category category)
        {
            this.activity = activity;
            this.category = category;
        }

        void View.IOnClickListener.OnClick(View v)
        {
            activity.ShowDialogForAddCategory(category, "Update");
        }
    }
}
