/*
 * Builds an Android screen where the user picks add-ons for an appointment or an order, then
 * returns the picks to the caller. OnCreate reads a JSON view model from the intent extra
 * "ServiceAddOns" or "OrderAddOns" and calls CreateCustomView, which adds rows to _linearLayout
 * following the add-on definitions. Popup item clicks go to AddOnItemClickListener, which stores
 * the chosen index in the row's TextView Id. On save, SetValue reads the views back in the same
 * order, fills the matching add-on list on the view model, and the model is serialized into the
 * result intent. The view order and the AddOnsList order must stay in step, because SetValue
 * matches them only by position.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
	[Activity(Label = "AddOnsActivity", Theme = "@style/MaterialLightTheme")]
	public class AddAppointmentAddOnList : Activity
	{
		/// <summary>
		/// View model built empty in InitializeComponents, then replaced by the one deserialized
		/// from the intent; SetValue fills its add-on lists and save serializes it back.
		/// </summary>
		AppointmentCreateViewModel Vm;

		LinearLayout _linearLayout;
		RelativeLayout _backButtonLayout;
		TextView _heading;
		public bool isvalid = false;

		Button _backButton;
		Button saveButton;

		InputMethodManager mgr;

		/// <summary>
		/// Scratch field that both CreateCustomView and SetValue overwrite on each loop step.
		/// </summary>
		CustomFormType AddOnsType;
		/// <summary>
		/// Add-on definitions shown on screen; SetValue reads child i of _linearLayout for entry i,
		/// so this order must match the order the views were added.
		/// </summary>
		List<AddOnsMaster> AddOnsList;

		/// <summary>
		/// Chooses the list SetValue writes to: true for OrderAddonList, false for
		/// AppointmentAddonList.
		/// </summary>
		bool IsOrder;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Must run before the extras are read: it sets the layout and resets Vm and AddOnsList
			// to empty, so with no extra the screen is blank and save returns empty lists.
			InitializeComponents();

			var _ServiceAddOns = Intent.GetStringExtra("ServiceAddOns");
			var _OrderAddOns = Intent.GetStringExtra("OrderAddOns");

			if (!string.IsNullOrEmpty(_ServiceAddOns))
			{
				Vm = (AppointmentCreateViewModel)JsonConvertionHelper.DeserializeObjectOfAppointmentCreateViewModel(_ServiceAddOns);
				AddOnsList = Vm.AppointmentAddonsList;
				IsOrder = false;
				// SetValue adds every currently selected item from the views, so earlier
				// selections are cleared here to keep them from being counted twice.
				Vm.AppointmentAddonList.Clear();
				CreateCustomView(AddOnsList);
			}
			if (!string.IsNullOrEmpty(_OrderAddOns))
			{
				Vm = (AppointmentCreateViewModel)JsonConvertionHelper.DeserializeObjectOfAppointmentCreateViewModel(_OrderAddOns);
				IsOrder = true;
				AddOnsList = Vm.OrderAddonsList;
				Vm.OrderAddonList.Clear();
				CreateCustomView(AddOnsList);
			}

			// Finishes without SetResult, so the caller gets a canceled result and no data.
			_backButton.Click += (a, b) =>
			{
				Finish();
			};

			saveButton.Click += (a, b) =>
			{
				// Selections are copied from the views into Vm before it is serialized.
				SetValue(_linearLayout);

				var vm = JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm);
				Intent AddappitmentAges = new Intent(this, typeof(AddAppointmentActivity));
				// The caller reads the updated view model from the "AddOnsObject" extra.
				AddappitmentAges.PutExtra("AddOnsObject", vm);
				SetResult(Result.Ok, AddappitmentAges);
				Finish();

			};

		}

		/// <summary>
		/// Walks AddOnsList by index and takes child i of the layout for each entry. Every selected
		/// item becomes an OrderAddOn holding the add-on title, the item title and the cost as a
		/// string, appended according to IsOrder. Title entries have no branch, so their heading
		/// views are passed over.
		/// </summary>
		public void SetValue(ViewGroup linearLayout)
		{
			for (int i = 0; i <= AddOnsList.Count - 1; i++)
			{
				AddOnsType = AddOnsList[i].Type;

				var _View = linearLayout.GetChildAt(i);

				if (AddOnsType == CustomFormType.SingleChoiceDropDown)
				{
					LinearLayout _Linear = (LinearLayout)_View;
					TextView tv = (TextView)_Linear.GetChildAt(0);

					// The click listener sets tv.Id to the picked index; a TextView created in
					// code starts with Id -1 (View.NoId), so -1 means nothing was chosen. Picking
					// the third item sets Id 2 and records Items[2].
					if (tv.Id != -1)
					{

						if (IsOrder)
						{
							var Add = AddOnsList[i];
							OrderAddOn _OrderAddOn = new OrderAddOn
							{
								Title = Add.Title,
								Value = Add.Items[tv.Id].Title,
								Cost = Add.Items[tv.Id].Cost.ToString()
							};
							Vm.OrderAddonList.Add(_OrderAddOn);
						}

						else
						{
							var Add = AddOnsList[i];
							OrderAddOn _OrderAddOn = new OrderAddOn
							{
								Title = Add.Title,
								Value = Add.Items[tv.Id].Title,
								Cost = Add.Items[tv.Id].Cost.ToString()
							};
							Vm.AppointmentAddonList.Add(_OrderAddOn);
						}

					}

				}

				else if (AddOnsType == CustomFormType.MultiChoiceCheckBox)
				{
					LinearLayout _Linear = (LinearLayout)_View;

					// Child 0 is the heading, so checkbox j maps to Items[j - 1]; the second
					// checkbox, j = 2, records Items[1]. A placeholder row has no children, so
					// this loop does not run.
					for (int j = 1; j <= _Linear.ChildCount - 1; j++)
					{
						CheckBox cb = (CheckBox)_Linear.GetChildAt(j);

						if (cb.Checked)
						{
							if (IsOrder)
							{
								var Add = AddOnsList[i];
								OrderAddOn _OrderAddOn = new OrderAddOn
								{
									Title = Add.Title,
									Value = Add.Items[j - 1].Title,
									Cost = Add.Items[j - 1].Cost.ToString()
								};
								Vm.OrderAddonList.Add(_OrderAddOn);
							}
							else
							{
								var Add = AddOnsList[i];
								OrderAddOn _OrderAddOn = new OrderAddOn
								{
									Title = Add.Title,
									Value = Add.Items[j - 1].Title,
									Cost = Add.Items[j - 1].Cost.ToString()
								};
								Vm.AppointmentAddonList.Add(_OrderAddOn);
							}

						}

					}

				}

				else if (AddOnsType == CustomFormType.MutliChoiceDropDown)
				{
					LinearLayout _Linear = (LinearLayout)_View;
					// Only one item is read here, the last one picked in the popup, because each
					// pick overwrites tv.Id.
					TextView tv = (TextView)_Linear.GetChildAt(0);

					if (tv.Id != -1)
					{
						if (IsOrder)
						{
							var Add = AddOnsList[i];
							OrderAddOn _OrderAddOn = new OrderAddOn
							{
								Title = Add.Title,
								Value = Add.Items[tv.Id].Title,
								Cost = Add.Items[tv.Id].Cost.ToString()
							};
							Vm.OrderAddonList.Add(_OrderAddOn);
						}

						else
						{
							var Add = AddOnsList[i];
							OrderAddOn _OrderAddOn = new OrderAddOn
							{
								Title = Add.Title,
								Value = Add.Items[tv.Id].Title,
								Cost = Add.Items[tv.Id].Cost.ToString()
							};
							Vm.AppointmentAddonList.Add(_OrderAddOn);
						}

					}

				}

			}

		}

		/// <summary>
		/// Sets up the window and the views and replaces Vm with an empty model, so it has to run
		/// before anything is loaded into Vm.
		/// </summary>
		public void InitializeComponents()
		{
			mgr = (InputMethodManager)GetSystemService(Context.InputMethodService);

			// RequestWindowFeature must come before SetContentView. Any exception in this block is
			// swallowed, and the view lookups below still run.
			try
			{
				RequestWindowFeature(WindowFeatures.NoTitle);
				RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
				SetContentView(Resource.Layout.Addons);

				Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
				Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
				Window.SetSoftInputMode(SoftInput.AdjustResize);
			}
			catch { }



			// Gives Vm and both add-on lists non-null defaults for the case where no extra is
			// supplied.
			Vm = new AppointmentCreateViewModel();
			AddOnsList = new List<AddOnsMaster>();
			Vm.AppointmentAddonList = new List<OrderAddOn>();
			Vm.OrderAddonList = new List<OrderAddOn>();

			_linearLayout = FindViewById<LinearLayout>(Resource.Id.AddOnsLayout);
			_backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
			_backButtonLayout.SetBackgroundColor(Color.White);
			var _SubHeading = FindViewById<TextView>(Resource.Id.EditText_TextViewFullName);
			_SubHeading.Text = "Add-Ons";
			_SubHeading.SetTextColor(Color.Gray);


			saveButton = FindViewById<Button>(Resource.Id.appointmentSubmit);
			_backButton = FindViewById<Button>(Resource.Id.backButton);
			// The back button shows a glyph from the bundled icon font.
			_backButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			_backButton.SetTextColor(Color.Gray);

						Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
			saveButton.Typeface = font;

			// The status bar colour and arrow background are applied only when MainApp.IsLollipop
			// is set.
			if (MainApp.IsLollipop)
			{
				Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
				_backButton.SetBackgroundResource(Resource.Drawable.leftarrow);
			}

		}

		/// <summary>
		/// Appends views to _linearLayout in list order; an empty list adds nothing. A Title adds a
		/// heading, a checkbox group adds one vertical block or a placeholder, and both dropdown
		/// kinds add one row whose popup opens on click.
		/// </summary>
		public void CreateCustomView(List<AddOnsMaster> addOnsList)
		{
			if (addOnsList.Count > 0)
			{
				foreach (AddOnsMaster _Addons in addOnsList)
				{
					AddOnsType = _Addons.Type;

					if (AddOnsType == CustomFormType.Title)
					{
						_heading = new TextView(this);
						_heading.Text = _Addons.Title;
						_heading.SetPadding(10, 20, 10, 20);
						_heading.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);
						_heading.Gravity = GravityFlags.Center;
						_heading.Focusable = false;
						_heading.Clickable = false;
						LinearLayout.LayoutParams parms12 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
						parms12.SetMargins(20, 20, 20, 20);
						_linearLayout.AddView(_heading, parms12);
					}

					if (AddOnsType == CustomFormType.MultiChoiceCheckBox)
					{
						// A checkbox group with null or empty items adds an empty placeholder
						// view, so SetValue still lines up children with add-ons.
						if (_Addons.Items == null || _Addons.Items.Count == 0)
						{
							_linearLayout.AddView(new LinearLayout(this));
						}
						if (_Addons.Items != null)
						{
							if (_Addons.Items.Count > 0)
							{
								// Vertical block with the heading at child 0, followed by one
								// checkbox per item in Items order, which is the layout SetValue
								// expects.
								LinearLayout _CheckBoxList = new LinearLayout(this);
								_CheckBoxList.Orientation = Orientation.Vertical;

								TextView _checkBoxListHeading = new TextView(this);

								_checkBoxListHeading.SetTextColor(Color.Black);
								_checkBoxListHeading.SetHintTextColor(Color.Gray);

								_checkBoxListHeading.Text = _Addons.Title;
								_checkBoxListHeading.TextSize = 14;
								LinearLayout.LayoutParams parms1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
								parms1.SetMargins(30, 0, 20, 20);
								_CheckBoxList.AddView(_checkBoxListHeading, parms1);

								foreach (Item item in _Addons.Items)
								{
									CheckBox _checkbox = new CheckBox(this);
									// With no currency symbol the label is only the item title and
									// its cost.
									if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
									{
										_checkbox.Text = item.Title + " " + MainApp.CurrencySymbol + item.Cost.ToString();
									}
									else
									{
										_checkbox.Text = item.Title + " " + item.Cost.ToString();
                                    }
									
									_checkbox.SetPadding(5, 5, 5, 5);
									_checkbox.SetTextSize(Android.Util.ComplexUnitType.Sp, 14);

									LinearLayout.LayoutParams parms = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
									parms.SetMargins(20, 0, 20, 20);
									_CheckBoxList.AddView(_checkbox, parms);
								}

								_linearLayout.AddView(_CheckBoxList);
							}
						}

					}

					if (AddOnsType == CustomFormType.MutliChoiceDropDown)
					{
						LinearLayout customtextdropDown = new LinearLayout(this);
						TextView tv = new TextView(this);
						tv.SetTextColor(Color.Black);
						tv.SetHintTextColor(Color.Gray);
						tv.Text = _Addons.Title;
						tv.TextSize = 14;
						ViewGroup.LayoutParams parm = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
						tv.LayoutParameters = parm;
						tv.SetPadding(40, 20, 40, 20);

						TextView iv = new TextView(this);
						iv.SetTextColor(Color.Black);
						iv.TextSize = 18;
						iv.SetText(Resource.String.RightArrow);
						iv.SetPadding(20, 20, 30, 20);
						ViewGroup.LayoutParams parm1 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
						iv.LayoutParameters = parm1;
												iv.Gravity = GravityFlags.Right;

						customtextdropDown.AddView(tv);
												Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
						iv.Typeface = font;
						customtextdropDown.AddView(iv);
						customtextdropDown.Orientation = Orientation.Horizontal;

						customtextdropDown.SetBackgroundResource(Resource.Drawable.LeaveRequestText);

						// The popup lists this add-on's Items through the adapter; the position
						// picked is handed to AddOnItemClickListener.
						CustomAdapterForAddOnItem adapter = new CustomAdapterForAddOnItem(this, _Addons.Items);
						var popup = new ListPopupWindow(this);
						popup.SetAdapter(adapter);

						IWindowManager windowManager = WindowManager;
						DisplayMetrics device = new DisplayMetrics();
						windowManager.DefaultDisplay.GetMetrics(device);
						int deviceWidht = device.WidthPixels;

						popup.AnchorView = tv;
						popup.Modal = true;
						popup.VerticalOffset = 6;

						LinearLayout.LayoutParams parms2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
						parms2.SetMargins(30, 0, 30, 30);

						// Makes the popup as wide as the row: screen width minus the 30 px margin
						// on each side, so 1080 px gives 1020.
						popup.Width = deviceWidht - parms2.LeftMargin - parms2.RightMargin;

						_linearLayout.AddView(customtextdropDown, parms2);

						// The label and the whole row both open the popup, after taking focus and
						// hiding the soft keyboard.
						tv.Click += (a, b) =>
						{
							tv.RequestFocus();
							mgr.HideSoftInputFromWindow(tv.WindowToken, 0);
							popup.Show();
						};

						customtextdropDown.Click += (a, b) =>
						{
							customtextdropDown.RequestFocus();
							mgr.HideSoftInputFromWindow(customtextdropDown.WindowToken, 0);
							popup.Show();
						};

						// The listener gets the same AddOnsMaster object held in AddOnsList, so
						// the Value it sets is visible through that list.
						popup.SetOnItemClickListener(new AddOnItemClickListener(popup, tv, _Addons));

					}

					if (AddOnsType == CustomFormType.SingleChoiceDropDown)
					{
						LinearLayout customtextdropDown = new LinearLayout(this);
						TextView tv = new TextView(this);
						tv.SetTextColor(Color.Black);
						tv.SetHintTextColor(Color.Gray);
						tv.Text = _Addons.Title;
						tv.TextSize = 14;
						ViewGroup.LayoutParams parm = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
						tv.LayoutParameters = parm;
						tv.SetPadding(40, 20, 40, 20);

						TextView iv = new TextView(this);
						iv.SetTextColor(Color.Black);
						iv.TextSize = 18;
						iv.SetText(Resource.String.RightArrow);
						iv.SetPadding(20, 20, 30, 20);
						ViewGroup.LayoutParams parm1 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
						iv.LayoutParameters = parm1;
						iv.Gravity = GravityFlags.Right;

						customtextdropDown.AddView(tv);
						Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
						iv.Typeface = font;
						customtextdropDown.AddView(iv);
						customtextdropDown.Orientation = Orientation.Horizontal;

						customtextdropDown.SetBackgroundResource(Resource.Drawable.LeaveRequestText);

						// Built the same way as the multi-choice dropdown; SetValue reads this
						// row's tv.Id as the single choice.
						CustomAdapterForAddOnItem adapter = new CustomAdapterForAddOnItem(this, _Addons.Items);
						var popup = new ListPopupWindow(this);
						popup.SetAdapter(adapter);

						IWindowManager windowManager = WindowManager;
						DisplayMetrics device = new DisplayMetrics();
						windowManager.DefaultDisplay.GetMetrics(device);
						int deviceWidht = device.WidthPixels;

						popup.AnchorView = tv;
						popup.Modal = true;
						popup.VerticalOffset = 6;

						LinearLayout.LayoutParams parms2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
						parms2.SetMargins(30, 0, 30, 30);

						popup.Width = deviceWidht - parms2.LeftMargin - parms2.RightMargin;

						_linearLayout.AddView(customtextdropDown, parms2);

						tv.Click += (a, b) =>
						{
							tv.RequestFocus();
							mgr.HideSoftInputFromWindow(tv.WindowToken, 0);
							popup.Show();
						};

						customtextdropDown.Click += (a, b) =>
						{
							customtextdropDown.RequestFocus();
							mgr.HideSoftInputFromWindow(customtextdropDown.WindowToken, 0);
							popup.Show();
						};

						popup.SetOnItemClickListener(new AddOnItemClickListener(popup, tv, _Addons));

					}



				}
			}

		}


		/// <summary>
		/// Handles a pick in a dropdown popup. It writes the picked position into the anchor
		/// TextView's Id, which is where SetValue reads the selection from, updates the label and
		/// closes the popup.
		/// </summary>
		class AddOnItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
		{
			ListPopupWindow spinner;
			TextView textview;
			AddOnsMaster Addons;

			public AddOnItemClickListener(ListPopupWindow spinner, TextView textview, AddOnsMaster Addons)
			{
				this.spinner = spinner;
				this.textview = textview;
				this.Addons = Addons;
			}

			public void OnItemClick(AdapterView parent, View view, int position, long id)
			{
				textview.Id = position;
				// Replaces the label with the item title, the currency symbol and the cost, so the
				// row shows the current pick.
				textview.Text = Addons.Items[position].Title + " " + MainApp.CurrencySymbol + Addons.Items[position].Cost.ToString();
				Addons.Title = Addons.Title;
				// Stores the picked item title on the add-on definition; SetValue builds its
				// records from tv.Id, not from this value.
				Addons.Value = Addons.Items[position].Title;
				spinner.Dismiss();
			}
		}

		/// <summary>
		/// Shows a dialog built from the Alertdialog layout, titled "Alert" and showing the given
		/// message. The dialog is shown only while the activity is not finishing, and its OK button
		/// dismisses it.
		/// </summary>
		public void ShowAlertDialog(string message)
		{
			Dialog dialog = new Dialog(this, Resource.Style.AppCompatAlertDialogStyle);
			dialog.SetContentView(Resource.Layout.Alertdialog);

			TextView heading = (TextView)dialog.FindViewById(Resource.Id.textView1);
			heading.Text = "Alert";

			TextView content = (TextView)dialog.FindViewById(Resource.Id.textView2);
			content.Text = message;

			DisplayMetrics displayMetrics = new DisplayMetrics();
			WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			int screenWidth = displayMetrics.WidthPixels;
			int screenHeight = displayMetrics.HeightPixels;
			// The dialog window is sized to wrap its content.
			dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			if (!this.IsFinishing)
			{
				dialog.Show();
			}

			Button ok = (Button)dialog.FindViewById(Resource.Id.okButton2);
			ok.Click += (s, e) =>
			{
				dialog.Dismiss();
			};
		}
	}
}
