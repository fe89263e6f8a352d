/*
 * Sets up a portrait, full-window screen holding the notification ListView, with no dividers above
 * or below it. It also styles the title bar: heading text, an icon-font back button and the shared
 * profile bitmap when one is set.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace PrideRio.Droid
{
	[Activity(Label = "AppNotificationListActivity", Theme = "@android:style/Theme.NoTitleBar")]
	public class AppNotificationListActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The layout has to be set before InitializeComponents, which looks up views inside
			// it.
			SetContentView(Resource.Layout.AppNotificationList);
			RequestedOrientation = ScreenOrientation.Portrait;

			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

			InitializeComponents();
			var _listView = FindViewById<ListView>(Resource.Id.NotificationList);
			_listView.SetHeaderDividersEnabled(false);
			_listView.SetFooterDividersEnabled(false);
		}

		public void InitializeComponents()
		{
			TextView _tvTileBar1 = FindViewById<TextView>(Resource.Id.EditText_TextViewFullName);
			_tvTileBar1.Text = "All Contacts";
			Button _backButton = FindViewById<Button>(Resource.Id.backButton);
			Android.Graphics.Typeface font2 = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			_backButton.Typeface = font2;
			ImageView Image1 = FindViewById<ImageView>(Resource.Id.roundedImageView1);
			// With no shared bitmap, the image view keeps whatever the layout gives it.
			if (MainApp.ImageBitmap != null)
			{
				Image1.SetImageBitmap(MainApp.ImageBitmap);
			}
			RelativeLayout menulayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
			menulayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
		}
	}
}
