/*
 * Shows two swipeable pages loaded from the offline store, with reminders first and remote
 * notifications second. OnCreate builds the views, then a background thread fills the view model's
 * local and remote lists from SQLite. Back on the UI thread, it attaches ViewPageAdapter and hides
 * the loading layout; the adapter reads those lists when it builds pages, so it is created only
 * once loading finishes. The two tab buttons jump the pager and the page listener dims the
 * inactive tab's header. When IsModified is set, the back button returns it to the caller as a
 * result.
 */
namespace PrideRio.Droid
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.Graphics;
	using Android.OS;
	using Android.Support.V4.View;
	using Android.Views;
	using Android.Widget;
	using PrideRio.Core;
	using PrideRio.Core.ViewModel;

	[Activity(Label = "NotificationListActivity",Theme = "@android:style/Theme.NoTitleBar")]
	public class NotificationListActivity:Activity
	{
		public NotificationSettingsViewModal Vm;

		public List<PrideRio.Core.Data.Models.PushNotification> PushNotificationList;

		public List<PrideRio.Core.LocalNotification> LocalNotificationList;

		Typeface font_light = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
		ViewPager viewPager;
		Button backButton;
		Button settingsButton;
		Button reminderButton;
		Button notificationButton;
		LinearLayout NotificationLayout;
		LinearLayout ReminderLayout;
		RelativeLayout LoadingLayout;
		/// <summary>
		/// When true, closing through the back button sets Result.Ok with an IsModified extra.
		/// </summary>
		public bool IsModified;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			RequestedOrientation = ScreenOrientation.Portrait;
			SetContentView(Resource.Layout.NotificationListActivity);
			InitializeComponents();
			LoadingLayout.Visibility = Android.Views.ViewStates.Visible;
			// The database reads run off the UI thread; only the view changes are passed back
			// through RunOnUiThread.
			new Thread (delegate (){
				Vm.GetOfflineRemoteNotificationList (SQLiteConnection.ConnectionString ());
				Vm.GetOfflineLocalNotificationList (SQLiteConnection.ConnectionString ());
				RunOnUiThread (delegate () {
					viewPager.Adapter = new ViewPageAdapter (this);
					LoadingLayout.Visibility = Android.Views.ViewStates.Gone;
				});
			}).Start();

			viewPager.PageSelected += (sender, e) => {
				// Page 0 is reminders, so its header stays at full opacity and the notifications
				// header drops to 0.6; page 1 swaps the two.
				if (e.Position == 0) {
					NotificationLayout.Alpha = 0.6f;
					ReminderLayout.Alpha = 1.0f;
				} else {
					NotificationLayout.Alpha = 1.0f;
					ReminderLayout.Alpha = 0.6f;
				}
			};



			reminderButton.Click += (a, b) => {
				viewPager.CurrentItem = 0;
			};

			notificationButton.Click += (a, b) => {
				viewPager.CurrentItem = 1;
			};
			backButton.Click += (a, b) => {
				if(IsModified)
				{
					Intent intent = new Intent(this, typeof(HomeActivity));
					intent.PutExtra("IsModified", IsModified);
					SetResult (Result.Ok, intent);
				}
				Finish();
			};
			settingsButton.Click += (a, b) => {
				StartActivity(typeof(NotificationSettingsActivity));
			};
		}


		public void InitializeComponents()
		{
			Vm = new NotificationSettingsViewModal ();
			PushNotificationList = new List<PrideRio.Core.Data.Models.PushNotification> ();
			LocalNotificationList = new List<PrideRio.Core.LocalNotification> ();

			LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.pbLayout);
			backButton = FindViewById<Button>(Resource.Id.back_button);
			backButton.SetTextColor (Color.White);
			Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			backButton.Typeface = font;
			RelativeLayout navigationBar = (RelativeLayout)FindViewById (Resource.Id.Navigation_profile);
			navigationBar.SetBackgroundColor (Color.Transparent);
			viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);
			// With two pages and a limit of 2, both pages stay instantiated while swiping.
			viewPager.OffscreenPageLimit = 2;
			TextView label = FindViewById<TextView>(Resource.Id.profile_text);
			label.Text = "Notifications";
			label.SetTextColor (Color.White);
			ReminderLayout = FindViewById<LinearLayout> (Resource.Id.linearLayout1);
			NotificationLayout = FindViewById<LinearLayout> (Resource.Id.linearLayout2);
			// Matches the page 0 state the pager starts on, before any PageSelected event fires.
			NotificationLayout.Alpha = 0.6f;
			ReminderLayout.Alpha = 1.0f;
			settingsButton = FindViewById<Button>(Resource.Id.type_button);
			settingsButton.Typeface = font;

			reminderButton = FindViewById<Button> (Resource.Id.reminder_button);
			notificationButton = FindViewById<Button> (Resource.Id.notification_button);
			reminderButton.Typeface = font_light;
			notificationButton.Typeface = font_light;

		}

		/// <summary>
		/// Serves exactly two pages, each inflated on demand and added to the pager. The inflated
		/// root is also the page's key object, so IsViewFromObject and DestroyItem cast it to
		/// RelativeLayout, and both page layouts need a RelativeLayout root.
		/// </summary>
		public class ViewPageAdapter : PagerAdapter
		{
			private NotificationListActivity activity;
			LayoutInflater layoutInflater;
			/// <summary>
			/// Holds whichever page was inflated last; each InstantiateItem call reassigns it and
			/// returns it as that page's key.
			/// </summary>
			Android.Views.View item_view;

			public ViewPageAdapter(NotificationListActivity activity)
			{
				layoutInflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);
				this.activity = activity;
			}

			public override int Count 
			{
				get { return 2; }
			}

			public override Java.Lang.Object InstantiateItem(Android.Views.ViewGroup container, int position)
			{
				if (position == 0) 
				{
					item_view = layoutInflater.Inflate(Resource.Layout.TestFragment,container,false);
					TextView no_reminder_label = (TextView)item_view.FindViewById(Resource.Id.no_reminder_label);  
					ListView remindersList = (ListView)item_view.FindViewById(Resource.Id.lstReminders);
					CustomAdapterForReminderList CustomAdapterForReminderList = new CustomAdapterForReminderList(activity,activity.Vm.LocalNotificationList);
					remindersList.Adapter = CustomAdapterForReminderList;
					// An empty reminder list shows the placeholder label instead of the list.
					if(activity.Vm.LocalNotificationList.Count == 0)
					{
						no_reminder_label.Visibility = Android.Views.ViewStates.Visible;
					}
					else
					{
						no_reminder_label.Visibility = Android.Views.ViewStates.Gone;
					}
					((Android.Support.V4.View.ViewPager)container).AddView((RelativeLayout)item_view, 0);
				}



				if (position ==1) 
				{
					// The remote page has no empty-state label; it only binds the remote list.
					item_view = layoutInflater.Inflate(Resource.Layout.RealFragment,container,false);
					ListView remoteList = (ListView)item_view.FindViewById(Resource.Id.remote_notification_list);
					CustomAdapterForRemoteNotificationList CustomAdapterForRemoteNotificationList = new CustomAdapterForRemoteNotificationList (activity, activity.Vm.RemoteNotificationList);
					remoteList.Adapter = CustomAdapterForRemoteNotificationList;
					// The pager calls InstantiateItem on the UI thread, where RunOnUiThread runs
					// the action at once, so the page is added before item_view is returned.
					activity.RunOnUiThread (delegate () {
						var b = activity.Vm.RemoteNotificationList.Count;
						((Android.Support.V4.View.ViewPager)container).AddView((RelativeLayout)item_view, 1);
					});
				}
				return item_view;
			}

			public override void DestroyItem(Android.Views.ViewGroup container, int position, Java.Lang.Object objectValue)
			{
				((Android.Support.V4.View.ViewPager)container).RemoveView((RelativeLayout)objectValue);
			}

			public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object objectValue)
			{
				return view == (RelativeLayout)objectValue;
			}
		}
	}
}
