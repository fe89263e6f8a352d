/*
 * Lets the user turn booking-related push notifications on or off, keeping the push service's tags
 * and the locally stored settings in step. OnCreate loads the stored tag list into the view model
 * and SetSettings turns it into control states. Only after that are the handlers attached, so
 * setting the initial states sends nothing. Each handler sends a Pushwoosh tag with "true" or
 * "false" and records the same choice through Vm.SetNotificationSetting. The parent booking switch
 * drives both booking checkboxes, and either checkbox sets the parent on only when both are
 * checked.
 */
namespace PrideRio.Droid
{
	using System;
	using System.Linq;
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.Graphics;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using PrideRio.Core.ViewModel;
	using Pushwoosh;
	using Pushwoosh.Tags;

	[Activity(Label = "NotificationSettingsActivity",Theme = "@android:style/Theme.NoTitleBar")]
	public class NotificationSettingsActivity:Activity
	{
		NotificationSettingsViewModal Vm;

		Switch  bookingSwitch, rescheduleBookingSwitch, cancelBookingSwitch;

		CheckBox approvedBookingSwitch, unapprovedBookingSwitch;

		Button backButton;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			RequestedOrientation = ScreenOrientation.Portrait;
			SetContentView(Resource.Layout.NotificationSettingsActivity);
			// Clearing translucent status and letting the window draw system bar backgrounds lets
			// the status bar colour set in InitializeComponents take effect.
			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
			InitializeComponents();
			// Stored tags must be loaded before SetSettings, because SetSettings reads
			// Vm.NotificationSetting.NotificationTags. A fresh install stores the default tags
			// first, once: SetDefaultNotificationTags runs while the first-time flag is empty.
			Vm.SetDefaultNotificationTags();
			PrideRio.Core.Helpers.Settings.ISFIRSTTIME = "false";
			Vm.GetNotificationSetting();
			SetSettings();

			// Click, unlike CheckedChange, fires only for user taps. The Checked values this
			// handler writes to the checkboxes therefore do not trigger their own handlers or send
			// their tags a second time.
			bookingSwitch.Click += (sender, e) => {
				if(bookingSwitch.Checked)
				{
					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("approve_booking", "true").Build());

					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("unapprove_booking", "true").Build());
				}
				else
				{
					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("approve_booking", "false").Build());
					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("unapprove_booking", "false").Build());
				}

				// Both children follow the parent: turning the parent on checks both, and turning
				// it off clears both.
				approvedBookingSwitch.Checked = bookingSwitch.Checked;
				unapprovedBookingSwitch.Checked = bookingSwitch.Checked;
				Vm.SetNotificationSetting("approve_booking",bookingSwitch.Checked);
				Vm.SetNotificationSetting("unapprove_booking",bookingSwitch.Checked);
			};

			approvedBookingSwitch.Click += (sender, e) =>
			{
				if (approvedBookingSwitch.Checked) {

					PushNotificationsManager.Instance.SendTags (
						new TagsBundle.Builder ().PutString ("approve_booking", "true").Build ());

					// On enabling, the stored setting is written only when the tag is absent from
					// the list loaded at startup.
					if(!Vm.NotificationSetting.NotificationTags.Contains("approve_booking"))
					{
						Vm.SetNotificationSetting("approve_booking", approvedBookingSwitch.Checked);
					}
				} 
				else
						{
							PushNotificationsManager.Instance.SendTags (
								new TagsBundle.Builder ().PutString ("approve_booking", "false").Build ());
							Vm.SetNotificationSetting("approve_booking", approvedBookingSwitch.Checked);
						}


				// The parent is on only when both children are on; for example, approved on and
				// unapproved off leaves the parent off.
				if(unapprovedBookingSwitch.Checked && approvedBookingSwitch.Checked)
				{
					bookingSwitch.Checked = true;
				}
				else
				{
					bookingSwitch.Checked = false;
				}
			};

			// Mirrors the approved handler for the unapproved tag, including the same parent
			// recomputation.
			unapprovedBookingSwitch.Click += (sender, e) => {
				if (unapprovedBookingSwitch.Checked) {
					PushNotificationsManager.Instance.SendTags (
						new TagsBundle.Builder ().PutString ("unapprove_booking", "true").Build ());
					if(!Vm.NotificationSetting.NotificationTags.Contains("unapprove_booking"))
						{
							Vm.SetNotificationSetting("unapprove_booking", unapprovedBookingSwitch.Checked);
						}
				} 
				else
				{
					PushNotificationsManager.Instance.SendTags (
						new TagsBundle.Builder ().PutString ("unapprove_booking", "false").Build ());
					Vm.SetNotificationSetting("unapprove_booking", unapprovedBookingSwitch.Checked);
				}

				if(unapprovedBookingSwitch.Checked && approvedBookingSwitch.Checked)
				{
					bookingSwitch.Checked = true;
				}
				else
				{
					bookingSwitch.Checked = false;
				}
			};

			// CheckedChange also fires for programmatic changes, which is why these handlers are
			// attached only after SetSettings has set the initial states.
			rescheduleBookingSwitch.CheckedChange += (sender, e) => {
				if(e.IsChecked)
				{
					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("reschedule_booking", "true").Build());
				}
				else
				{
					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("reschedule_booking", "false").Build());
				}
				   Vm.SetNotificationSetting("reschedule_booking", e.IsChecked);
			};

			cancelBookingSwitch.CheckedChange += (sender, e) => {
				if(e.IsChecked)
				{
					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("cancel_booking", "true").Build());
				}
				else
				{
					PushNotificationsManager.Instance.SendTags(
						new TagsBundle.Builder().PutString("cancel_booking", "false").Build());
				}
                    Vm.SetNotificationSetting("cancel_booking", e.IsChecked);
			};

			backButton.Click += (a, b) => {
				OnBackPressed();
			};
		}

		void InitializeComponents()
		{
			Vm = new NotificationSettingsViewModal ();

			backButton = FindViewById<Button>(Resource.Id.back_button);
			Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			backButton.Typeface = font;
			backButton.SetTextColor(Color.ParseColor("#85858b"));

			RelativeLayout navigationBar = (RelativeLayout)FindViewById (Resource.Id.Navigation_profile);
			navigationBar.SetBackgroundColor (Color.Transparent);

			TextView label = FindViewById<TextView>(Resource.Id.profile_text);
			label.Text = "Manage Notification";
			label.SetTextColor(Color.ParseColor("#85858b"));

			approvedBookingSwitch  = FindViewById<CheckBox>(Resource.Id.approved_checkbox);
			unapprovedBookingSwitch = FindViewById<CheckBox>(Resource.Id.unapproved_checkbox);
			rescheduleBookingSwitch = FindViewById<Switch>(Resource.Id.reschedule_switch);
			cancelBookingSwitch = FindViewById<Switch>(Resource.Id.cancel_switch);
			bookingSwitch = FindViewById<Switch> (Resource.Id.parent_switch);

			// SetStatusBarColor exists only from Lollipop (API 21), so older devices keep the
			// default status bar.
			if (MainApp.IsLollipop) {
				Window.SetStatusBarColor (Color.ParseColor ("#bfbfbf"));
			}
		}

		/// <summary>
		/// A tag present in NotificationTags means that control is on, and a null or empty list
		/// turns every control off. For tags {"approve_booking", "cancel_booking"}, approved and
		/// cancel end up checked, unapproved and reschedule end up unchecked, and the parent switch
		/// is off because unapproved is off.
		/// </summary>
		public void SetSettings()
		{
			if(Vm.NotificationSetting.NotificationTags != null)
			{
				if(Vm.NotificationSetting.NotificationTags.Count !=0)
				{
					if(Vm.NotificationSetting.NotificationTags.Contains("approve_booking"))
					{
						approvedBookingSwitch.Checked = true;
					}
					else
					{
						approvedBookingSwitch.Checked = false;
					}

					if(Vm.NotificationSetting.NotificationTags.Contains("unapprove_booking"))
					{
						unapprovedBookingSwitch.Checked = true;
					}
					else
					{
						unapprovedBookingSwitch.Checked = false;
					}

					if(Vm.NotificationSetting.NotificationTags.Contains("reschedule_booking"))
					{
						rescheduleBookingSwitch.Checked = true;
					}
					else
					{
						rescheduleBookingSwitch.Checked = false;
					}

					if(Vm.NotificationSetting.NotificationTags.Contains("cancel_booking"))
					{
						cancelBookingSwitch.Checked = true;
					}
					else
					{
						cancelBookingSwitch.Checked = false;
					}

					// The parent is derived, not stored: it is on only when both booking tags are
					// present.
					if(approvedBookingSwitch.Checked && unapprovedBookingSwitch.Checked)
					{
						bookingSwitch.Checked = true;
					}
					else
					{
						bookingSwitch.Checked = false;
					}
				}
				else
				{
					bookingSwitch.Checked = false;
					approvedBookingSwitch.Checked = false;
					unapprovedBookingSwitch.Checked = false;
					rescheduleBookingSwitch.Checked = false;
					cancelBookingSwitch.Checked = false;
				}
			}
			else
			{
				bookingSwitch.Checked = false;
				approvedBookingSwitch.Checked = false;
				unapprovedBookingSwitch.Checked = false;
				rescheduleBookingSwitch.Checked = false;
				cancelBookingSwitch.Checked = false;
			}
		}
	}
}
