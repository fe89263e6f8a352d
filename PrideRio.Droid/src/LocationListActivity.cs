/*
 * Shows the user's locations in a searchable list and lets them switch to, add or delete one.
 * OnCreate loads the locations on a background thread through LocationViewModel, then attaches a
 * CustomAdapterForLocation on the UI thread. The search header filters that adapter as the text
 * changes. A delete goes from a row button to ShowMessageDialogForDeleteLocation and then to
 * DeleteLocation, which calls the view model off the UI thread and removes the row on success.
 * InitializeComponents runs first because every handler uses the views and Vm it sets.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core.ViewModel;
using System.Linq;
using PrideRio.Core.Helpers;

namespace PrideRio.Droid
{
	[Activity(Label = "LocationListActivity", Theme = "@android:style/Theme.NoTitleBar")]
	public class LocationListActivity : Activity
	{
		public LocationViewModel Vm;
		public RelativeLayout LoadingLayout;

		ListView LocationListView;
		CustomAdapterForLocation adapter;
		Button backButton;
		Button SearchButton;
		Button BottomFloatingButton;
		LinearLayout SearchLayout;
		TextView SearchText;
		Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.locationlist);
			InitializeComponents();
			InternetConnectionDetector connection = new InternetConnectionDetector(Application.Context);
			var isconnected = connection.isConnectingToInternet();

			// With no connection, no load starts and adapter stays null, so the search handler
			// below does nothing.
			if (isconnected)
			{
				LoadingLayout.Visibility = ViewStates.Visible;
				new Thread(new ThreadStart(() =>
				{
					try
					{
						Vm.GetLocation();
						// The adapter gets Vm.LocationList itself, not a copy.
						adapter = new CustomAdapterForLocation(this, Resource.Layout.locationlistitem, Vm.LocationList);
					}
					catch
					{
						RunOnUiThread(() =>
						  {
							  LoadingLayout.Visibility = ViewStates.Gone;
						  });
					}
					// This post runs after both success and failure: it hides the loading layout
					// and attaches whatever adapter was built.
					RunOnUiThread(() =>
					   {
						   LoadingLayout.Visibility = ViewStates.Gone;
						   LocationListView.Adapter = adapter;
					   });
				})).Start();
			}
			else
			{
				JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
			}

			// Filtering waits until the background load has built the adapter.
			SearchText.TextChanged += (sender, e) =>
			{
				SearchButton.Visibility = ViewStates.Visible;
				if (Vm.LocationList != null && adapter != null)
				{
					adapter.GetFilter(SearchText.Text.ToString());
					adapter.NotifyDataSetChanged();
				}
			};

			SearchButton.Click += (sender, e) =>
			{
				// Clearing the text fires TextChanged with an empty string, which brings back
				// every location.
				SearchText.Text = "";
				SearchButton.Visibility = ViewStates.Gone;
				InputMethodManager manager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
				manager.HideSoftInputFromWindow(SearchText.WindowToken, HideSoftInputFlags.None);
			};
			SearchText.Touch += (sender, e) =>
			{
				InputMethodManager manager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
				manager.ShowSoftInput(SearchText, 0);
				SearchText.SetTextColor(Color.Black);
				SearchText.Gravity = GravityFlags.Left;
				SearchText.SetCursorVisible(true);

			};
			BottomFloatingButton.Click += (a, b) =>
			{
				StartActivityForResult(typeof(AddLocationActivity), 0);
			};

			backButton.Click += (a, b) =>
			{
				Finish();
			};
		}
		public void ShowMessageDialogForDeleteLocation(string message, int id)
		{
			var dialog = new Dialog(this, Android.Resource.Style.ThemeDeviceDefaultLightDialogNoActionBar);
			dialog.SetContentView(Resource.Layout.messageboxtwo);
			// The back key can't dismiss the dialog, so it closes only through its two buttons.
			dialog.SetCancelable(false);
			dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			// The dialog is not shown while the activity is finishing, but its buttons are still
			// wired below.
			if (!IsFinishing)
			{
				try
				{
					dialog.Show();
				}
				catch
				{
					RunOnUiThread(() =>
					{
						LoadingLayout.Visibility = ViewStates.Gone;
					});
				}
			}

			TextView Text = (TextView)dialog.FindViewById(Resource.Id.txtDialog);
			Text.Text = message;

			Button Delete = (Button)dialog.FindViewById(Resource.Id.okay_dialog_button);
			Delete.Click += (a, b) =>
			{
				DeleteLocation(id);
				dialog.Hide();
				dialog.Dismiss();
			};

			Button cancel = (Button)dialog.FindViewById(Resource.Id.cancel_dialog_button);
			cancel.Text = "CANCEL";
			cancel.Click += (a, b) =>
			{
				dialog.Hide();
				dialog.Dismiss();
			};
		}
		void DeleteLocation(int id)
		{
			LoadingLayout.Visibility = ViewStates.Visible;
			new Thread(new ThreadStart(() =>
			{
				try
				{
					Vm.DeleteLocation(id);
				}
				catch
				{
					RunOnUiThread(() =>
						{
							LoadingLayout.Visibility = ViewStates.Gone;
						});
				}
				RunOnUiThread(() =>
					   {
						   LoadingLayout.Visibility = ViewStates.Gone;
						   // A failed call leaves a fresh IntResult with IsSuccess false; IntResult is
						   // null only when the reply is empty, and no alert is shown then.
						   if (Vm.IntResult != null && Vm.IntResult.IsSuccess)
						   {
							   // Single throws unless exactly one location has this id. Before any
							   // search, the adapter's list is Vm.LocationList itself, so the
							   // second Remove finds nothing. After a search, it removes the row
							   // from the filtered list.
							   var location = Vm.LocationList.Single(r => r.BusinessId == id);
							   Vm.LocationList.Remove(location);
							   adapter.LocationList.Remove(location);
							   adapter.NotifyDataSetChanged();
						   }
						   else if (Vm.IntResult != null)
						   {
							   JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
						   }
					   });
			})).Start();
		}
		void InitializeComponents()
		{
			this.RequestedOrientation = ScreenOrientation.Portrait;
			LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
			BottomFloatingButton = FindViewById<Button>(Resource.Id.bottomNavButton);
			backButton = FindViewById<Button>(Resource.Id.backButton);
			backButton.Typeface = font;
			Vm = new LocationViewModel();
			// This gives Vm.LocationList a non-null value before the load, which the search
			// handler checks.
			Vm.LocationList = new System.Collections.Generic.List<Core.Data.Models.Location>();
			LocationListView = FindViewById<ListView>(Resource.Id.Locationlist);

			SearchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.searchBarHeader, null);
			// The search bar is a list header, so it scrolls with the rows and is added before any
			// adapter is set.
			LocationListView.AddHeaderView(SearchLayout);

			SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.cancel_text_button);
			SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.searchText);
			SearchText.FocusableInTouchMode = true;
			SearchText.RequestFocus();
			SearchText.Hint = "Search Location";

			var TitleText = FindViewById<TextView>(Resource.Id.titleText);
			TitleText.Text = "Locations";

			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
			// The status bar color is set only when MainApp.IsLollipop is true.
			if (MainApp.IsLollipop)
			{
				Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
			}
		}
	}
}
