/*
 * Android screen that creates or edits one postal code record: its code, area, enabled flag and
 * linked staff ids. OnCreate first runs InitializeComponents, which builds a fresh view model and
 * finds the views. It then runs LoadData, which switches to edit mode when a serialized record
 * arrives in the intent, and then wires the handlers. Staff are picked in
 * StaffMultiSelectionActivity, launched with request code 0, and OnActivityResult copies the
 * selection into Vm. The Add button saves through Vm.Submit on a background thread and handles
 * Vm.Result back on the UI thread. IsUpdate decides whether Back reports Ok or Canceled to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Square.Picasso;

namespace PrideRio.Droid
{
	[Activity(Label = "AddPostalCodeActivity", Theme = "@android:style/Theme.NoTitleBar")]
	public class AddPostalCodeActivity : Activity
	{
		/// <summary>
		/// Holds the record being edited and the selected staff. It is written by the UI thread, by
		/// OnActivityResult and by the save thread.
		/// </summary>
		public PostalCodesViewModel Vm;
		public EditText PostalCodeText, PostalAreaText;
		public TextView LinkedStaffText,LinkedStaffArrowIcon, PostalCodeTextPointerView, PostalCodeAreaPointerView, LinkedStaffPointerView;
		public TextView BackText;
		public RelativeLayout LinkedStaffLayout;
		public RelativeLayout BackButtonLayout, LoadingLayout;
		public CheckBox ActiveCheckBox;
		public Button AddButton, BackButton;
		public string StaffAlias;
		/// <summary>
		/// IsEditMode is set only by LoadData. IsUpdate is true only after an add-mode save
		/// succeeds, and a later failed save sets it back to false.
		/// </summary>
		private bool IsEditMode, IsUpdate;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.AddPostalCodeLayout);
			RequestedOrientation = ScreenOrientation.Portrait;
			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

			// Must run before LoadData and before the handlers below, since both read Vm and the
			// view fields it assigns.
			InitializeComponents();
			LoadData();

			// On focus the pointer glyph starts at -20 and ends at 0 after 100 ms.
			// PointerEndAnimation1 then moves it to -10 and PointerEndAnimation2 back to 0, giving
			// a short nudge of about 300 ms. Losing focus hides it.
			LinkedStaffLayout.FocusChange += (object sender, View.FocusChangeEventArgs e) => {
				if (e.HasFocus) {
					LinkedStaffPointerView.Visibility = ViewStates.Visible;
					LinkedStaffPointerView.TranslationX = -20;
					LinkedStaffPointerView.Animate()
						  .TranslationXBy(-20)
						  .TranslationX(0)
						  .SetDuration(100)
									.WithEndAction(new PointerEndAnimation1(LinkedStaffPointerView));
				} else {
					LinkedStaffPointerView.Visibility = ViewStates.Invisible;
				}
			};

			PostalAreaText.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				if (e.HasFocus)
				{
					PostalCodeAreaPointerView.Visibility = ViewStates.Visible;
					PostalCodeAreaPointerView.TranslationX = -20;
					PostalCodeAreaPointerView.Animate()
			              .TranslationXBy(-20)
			              .TranslationX(0)
			              .SetDuration(100)
								.WithEndAction(new PointerEndAnimation1(PostalCodeAreaPointerView));
				}
				else
				{
					PostalCodeAreaPointerView.Visibility = ViewStates.Invisible;
				}
			};

			PostalCodeText.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				if (e.HasFocus)
				{
					PostalCodeTextPointerView.Visibility = ViewStates.Visible;
					PostalCodeTextPointerView.TranslationX = -20;
					PostalCodeTextPointerView.Animate()
			              .TranslationXBy(-20)
			              .TranslationX(0)
			              .SetDuration(100)
								.WithEndAction(new PointerEndAnimation1(PostalCodeTextPointerView));
				}
				else
				{
					PostalCodeTextPointerView.Visibility = ViewStates.Invisible;
				}
			};

			LinkedStaffLayout.Click += (a, b) => {
				LinkedStaffLayout.RequestFocus();
				LinkedStaffLayout.FocusableInTouchMode = true;

				Intent intent = new Intent(this, typeof(StaffMultiSelectionActivity));
				// The picker is handed the current record only when at least one staff id is
				// linked; otherwise it starts with no extra.
				if (Vm.PostalCodes.Staff != null && Vm.PostalCodes.Staff.Count > 0)
				{
					intent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfPostalCode(Vm.PostalCodes));
				}
				StartActivityForResult(intent, 0);
			};

			// Same launch as the layout click, so tapping the text inside the row behaves like
			// tapping the row.
			LinkedStaffText.Click += (a, b) => {
				LinkedStaffLayout.RequestFocus();
				LinkedStaffLayout.FocusableInTouchMode = true;

				Intent intent = new Intent(this, typeof(StaffMultiSelectionActivity));
				if (Vm.PostalCodes.Staff != null && Vm.PostalCodes.Staff.Count > 0)
				{
					intent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfPostalCode(Vm.PostalCodes));
				}
				StartActivityForResult(intent, 0);
			};

			AddButton.Click += (a, b) =>
			{
				InputMethodManager inputManager = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
				// The keyboard is hidden before validation so that an alert dialog is not covered
				// by it.
				inputManager.HideSoftInputFromWindow(PostalCodeText.WindowToken, HideSoftInputFlags.None);

				// Validation stops at the first empty field, and no request is sent or spinner
				// shown until both fields have text.
				if (string.IsNullOrEmpty(PostalCodeText.Text))
				{
					JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Postal Code");
					return;
				}

				if (string.IsNullOrEmpty(PostalAreaText.Text))
				{
					JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Postal Area");
					return;
				}

				LoadingLayout.Visibility = ViewStates.Visible;

				// The background thread reads the EditTexts and the checkbox and replaces
				// Vm.PostalCodes (keeping its Id, so an edit updates the code), so the entered values
				// are captured only when the request starts; any staff already in
				// Vm.PostalCodes.Staff is rebuilt from Vm.StaffList.
				new Thread(new ThreadStart(() => {
					try
					{
						Vm.PostalCodes = new PostalCodes { Id = Vm.PostalCodes.Id };
						Vm.PostalCodes.Code = PostalCodeText.Text.Trim();
						Vm.PostalCodes.Area = PostalAreaText.Text.Trim();
						Vm.PostalCodes.Staff = Vm.StaffList.Select(k => k.Id).ToList();
						Vm.PostalCodes.IsEnabled = ActiveCheckBox.Checked;
						Vm.Submit();
					}
					catch
					{
						// Any exception while building the record or inside Submit ends here with
						// a generic alert, and Vm.Result is not inspected.
						RunOnUiThread(() =>
						{
							LoadingLayout.Visibility = ViewStates.Gone;
							JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Unable to save. Please try again.");
						});
						return;
					}
					// View and Activity calls must run on the UI thread, so the outcome is handled
					// here rather than on the worker thread.
					RunOnUiThread(() =>
					{
						LoadingLayout.Visibility = ViewStates.Gone;

						if (Vm.Result.IsSuccess)
						{
							// An edit returns Ok to the list and closes. An add stays open and
							// shows a dialog whose button clears the form for the next entry.
							if (IsEditMode)
							{
								var tempIntent1 = new Intent(Android.App.Application.Context, typeof(PostalCodeListActivity));
								SetResult(Result.Ok, tempIntent1);
								Finish();
							}
							else
							{
								IsUpdate = true;
								ShowAlertDialog(Vm.Result.Message);
							}
						}
						else
						{
							IsUpdate = false;
							JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
						}
					});
				})).Start();
			};

			// The list is told Ok only if the last save in add mode succeeded. For example, a
			// successful add followed by a failed one leaves IsUpdate false, so Canceled is
			// returned.
			BackButton.Click += (a, b) => {
				Intent tempIntent1 = new Intent(Android.App.Application.Context, typeof(PostalCodeListActivity));
				if (IsUpdate == true)
				{
					SetResult(Result.Ok, tempIntent1);
				}
				else
				{
					SetResult(Result.Canceled, tempIntent1);
				}
				Finish();
			};
		}

		/// <summary>
		/// WithEndAction takes a Java Runnable, so the callback must derive from Java.Lang.Object
		/// and implement IRunnable.
		/// </summary>
		class PointerEndAnimation1 : Java.Lang.Object, Java.Lang.IRunnable
		{
			private TextView layout;
			public PointerEndAnimation1(TextView layout)
			{
				this.layout = layout;
			}
			public void Run()
			{
				// Second step of the nudge: moves the glyph from 0 to -10 in 100 ms, then chains
				// PointerEndAnimation2.
				layout.Animate()
				      .TranslationXBy(0)
				      .TranslationX(-10)
				      .SetDuration(100)
							.WithEndAction(new PointerEndAnimation2(layout));
			}
		}

		class PointerEndAnimation2 : Java.Lang.Object, Java.Lang.IRunnable
		{
			private TextView layout;
			public PointerEndAnimation2(TextView layout)
			{
				this.layout = layout;
			}
			public void Run()
			{
				// Final step: returns the glyph from -10 to 0 in 100 ms, with no further chained
				// action.
				layout.Animate()
				      .TranslationXBy(-10)
				      .TranslationX(0)
				      .SetDuration(100);
			}
		}

		private void LoadData()
		{
			// Without this extra the screen stays in add mode with the empty record from
			// InitializeComponents.
			string objectString = Intent.GetStringExtra("PostalCodeObject");
			if (!string.IsNullOrEmpty(objectString))
			{
				Vm.PostalCodes = JsonConvertionHelper.DeserializeObjectOfPostalCode(objectString);

				PostalCodeText.Text = Vm.PostalCodes.Code;
				PostalAreaText.Text = Vm.PostalCodes.Area;
				ActiveCheckBox.Checked = Vm.PostalCodes.IsEnabled;

				// Expects the deserialized record to carry a non-null Staff list. Each id becomes
				// a Staff carrying only its Id, so a save before reopening the picker keeps the
				// same links.
				if (Vm.PostalCodes.Staff.Count > 0)
				{
					foreach (var k in Vm.PostalCodes.Staff)
					{
						Vm.StaffList.Add(new Staff { Id = k });
					}
					// With 3 ids and StaffAlias "Drivers" this reads "3 Assigned Drivers". If no
					// alias was configured, StaffAlias is null and concatenates as empty.
					LinkedStaffText.Text = Vm.PostalCodes.Staff.Count+" Assigned " + StaffAlias;
				}
				else
				{
					LinkedStaffText.Text = "Select " + StaffAlias;				
				}

				AddButton.Text = "Update";
				IsEditMode = true;
				BackText.Text = "Edit Postal Code";
			}
		}

		/// <summary>
		/// Success dialog for add mode. Its button resets Vm and the fields so another code can be
		/// entered on the same screen.
		/// </summary>
		public void ShowAlertDialog(string message) {

			var dialog = new Dialog(this,Resource.Style.CustomAlertDialog);
			dialog.SetContentView(Resource.Layout.CustomAlertDialog);

			TextView titleTextView = (TextView)dialog.FindViewById(Resource.Id.Title);
			titleTextView.Text = "Message";

			TextView messageTextView = (TextView)dialog.FindViewById(Resource.Id.Message);
			messageTextView.Text = message;

			DisplayMetrics displayMetrics = new DisplayMetrics();
			WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			var deviceWidth = displayMetrics.WidthPixels;
			var deviceHeight = displayMetrics.HeightPixels;

			// -2 is WRAP_CONTENT for both width and height, so the dialog sizes to its layout.
			dialog.Window.SetLayout(-2, -2);

			// Showing a dialog on a finishing activity can throw, so it is skipped then, and any
			// exception from Show is swallowed.
			if (!this.IsFinishing)
			{
				try
				{
					dialog.Show();
				}
				catch (System.Exception ex) { }
			}

			Button dialogButton = (Button)dialog.FindViewById(Resource.Id.Button1);
			dialogButton.Click += (a, b) => {
				Vm.StaffList = new List<Staff>();
				// A new PostalCodes drops the previous Id, so the next submit is built from a
				// fresh record rather than the one just saved.
				Vm.PostalCodes = new PostalCodes();
				Vm.PostalCodes.Staff = new List<int>();
				PostalCodeText.Text = "";
				PostalAreaText.Text = "";
				// An empty text lets the "Select ..." hint set in InitializeComponents show again.
				LinkedStaffText.Text = "";
				ActiveCheckBox.Checked = true;
				dialog.Dismiss();
			};
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// Only request code 0 (the staff picker) is handled, and resultCode is not checked; a
			// returned ObjectString alone updates the selection.
			if (requestCode == 0)
			{
				if (data != null)
				{
					var objectString = data.GetStringExtra("ObjectString");
					if (!string.IsNullOrEmpty(objectString))
					{
						StaffSearchViewModel selectStaffs = JsonConvertionHelper.DeserializeObjectOfStaffSearchViewModel(objectString);
						// The picker's selection replaces the whole list rather than merging with
						// it.
						Vm.StaffList = selectStaffs.StaffSelectedList;
						if (Vm.PostalCodes != null && Vm.PostalCodes.Staff != null)
						{
							// Keeps the record's id list in step with the selection. On save the
							// ids are rebuilt from StaffList anyway.
							Vm.PostalCodes.Staff = Vm.StaffList.Select(x => x.Id).ToList();
						}
						if (Vm.StaffList.Count > 0)
						{
							// With 2 selected and alias "Drivers" this reads "2 Drivers Assigned".
							// An empty selection falls back to "Select ...".
							LinkedStaffText.Text = Vm.StaffList.Count + " " + StaffAlias +" Assigned";
						}
						else
						{
							LinkedStaffText.Text = "Select " + StaffAlias;
						}
					}
				}
			}

		}

		private void InitializeComponents()
		{
			IsUpdate = false;
			// A fresh model with empty, non-null staff collections, so the handlers can read
			// Vm.PostalCodes.Staff and Vm.StaffList before any data is loaded.
			Vm = new PostalCodesViewModel();
			Vm.PostalCodes = new PostalCodes();
			Vm.StaffList = new List<Staff>();
			Vm.PostalCodes.Staff = new List<int>();
			PostalCodeText = FindViewById<EditText>(Resource.Id.PostalCode);
			PostalCodeText.FocusableInTouchMode = true;
			PostalAreaText = FindViewById<EditText>(Resource.Id.PostalArea);
			PostalAreaText.FocusableInTouchMode = true;
			LinkedStaffText = FindViewById<TextView>(Resource.Id.LinkedStaffTextView);
			LinkedStaffArrowIcon = FindViewById<TextView>(Resource.Id.LinkDevicesArrowIcon);
			ActiveCheckBox = FindViewById<CheckBox>(Resource.Id.EnabledCheckBox);
			PostalCodeText = FindViewById<EditText>(Resource.Id.PostalCode);
			LinkedStaffLayout = FindViewById<RelativeLayout>(Resource.Id.LinkedStaffLayout);
			LinkedStaffLayout.FocusableInTouchMode = true;

			BackButtonLayout = FindViewById<RelativeLayout>(Resource.Id.BackButtonLayout);
			BackButtonLayout.SetBackgroundColor(Color.Transparent);
			LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingBar);

			AddButton = FindViewById<Button>(Resource.Id.AddButton);
			BackButton = FindViewById<Button>(Resource.Id.EventsBack);

			var typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			LinkedStaffArrowIcon.Typeface = typeface;

			TextView PostalCodeIcon = FindViewById<TextView>(Resource.Id.PostalCodeIcon);
			TextView PostalCodeAreaIcon = FindViewById<TextView>(Resource.Id.PostalCodeIcon1);
			TextView StaffIcon = FindViewById<TextView>(Resource.Id.LinkedStaffIcon);

			PostalCodeTextPointerView = FindViewById<TextView>(Resource.Id.PostalCodeTextPointerView);
			PostalCodeAreaPointerView = FindViewById<TextView>(Resource.Id.PostalCodeAreaPointerView);
			LinkedStaffPointerView = FindViewById<TextView>(Resource.Id.LinkedStaffPointerView);

			PostalCodeTextPointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			PostalCodeAreaPointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			LinkedStaffPointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

			PostalCodeIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			PostalCodeAreaIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
			StaffIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");


			ImageView logo = FindViewById<ImageView>(Resource.Id.Logo);
			if (MainApp.ImageBitmap != null)
			{
				logo.SetImageBitmap(MainApp.ImageBitmap);
			}
			// StaffAlias is assigned only when the business setting has a non-empty plural alias;
			// otherwise it stays null.
			if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.StaffAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
			{
				StaffAlias = MainApp.BusinessSetting.StaffAlias.plural;
				LinkedStaffText.Hint = "Select " + MainApp.BusinessSetting.StaffAlias.plural;
			}
			BackText = FindViewById<TextView>(Resource.Id.BackText);
			// Default add-mode title; LoadData overwrites it with "Edit Postal Code" when a record
			// is passed in.
			BackText.Text = "Add Postal Code";

			// The status bar colour is set only when MainApp.IsLollipop is true.
			if (MainApp.IsLollipop)
			{
				Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
			}
		}
	}
}
