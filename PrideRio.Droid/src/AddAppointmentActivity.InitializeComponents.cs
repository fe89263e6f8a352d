/*
 * Prepares the add-appointment screen before the user picks anything. It resets the selection
 * lists and the view model, fixes portrait orientation and the window flags, and looks up from the
 * layout every view the activity uses later. It then gives those views their icon and text fonts
 * and seeds the selected date with today. Finally it adapts labels and the recurring section to
 * the business settings held by MainApp, and records whether the activity was opened through the
 * add-appointment intent action. All of this happens in one method, which must run after the
 * content view has been set, because each FindViewById result is used at once.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core.ViewModel;
using PrideRio.Core.Data.Models;
using Java.Util;
using Java.Text;
using Android.Text;
using Android.Text.Method;
using Plugin.Connectivity;
using StickyListHeaders;
using static Android.App.DatePickerDialog;
using static Android.Widget.TimePicker;
using System.Globalization;
using Android.Content.Res;
using Android.Views.InputMethods;
using Android.Text.Style;
using Android.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.AspNetCore.SignalR.Client;
using Xamarin.Auth;
using Pushwoosh;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Http.Connections.Client;
using Android.Support.V7.App;

namespace PrideRio.Droid
{
	public partial class AddAppointmentActivity : Activity
	{
		/// <summary>
		/// Must run after SetContentView has attached the layout. Otherwise FindViewById returns
		/// null, and the first member access on a looked-up view (for example setting Visibility on
		/// _addAppointmentButton) throws. Running it again replaces every list, the view model and
		/// the selected customer with fresh instances, so any earlier selection is discarded.
		/// </summary>
		private void InitializeComponents()
		{
			// Each list starts empty on every call. Ids or taxes added by other handlers build on
			// these new instances, not on any earlier ones.
			AppliedServiceIds = new List<int>();
			AppliedStaffIds = new List<int>();
			TaxList = new List<Tax>();

			// A fresh LocalNotification and view model are created here. The customer is then set
			// from Customer.CreateUnknownCustomer, so the view model's SelectedCustomer starts as
			// that unknown customer and not as the blank Customer constructed just before.
			localNotification = new LocalNotification();
			customer = new Customer();
			Vm = new AppointmentCreateViewModel();
			customer = Customer.CreateUnknownCustomer();
			Vm.SelectedCustomer = customer;

            // The discount code starts as an empty string, not null, so code that reads
            // Vm.DiscountCode gets a non-null value before any code is entered.
            Vm.DiscountCode = "";
			// The screen is locked to portrait before the pixel size is read below. The width and
			// height therefore describe the portrait layout.
			RequestedOrientation = ScreenOrientation.Portrait;
			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			// DrawsSystemBarBackgrounds lets the window paint the status bar itself. The status
			// bar colour set in the IsLollipop branch below only shows with this flag, and the
			// cleared TranslucentStatus flag would otherwise let content draw under the bar.
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
			Window.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateHidden);
			Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
			// The quantity counter starts at 1, and the keypad height starts at 0 until something
			// measures the keyboard.
			quantityCount = 1;
			keypadheight = 0;

			// Reads the default display's metrics in raw pixels, not density-independent units.
			// For example, a 1080 by 1920 portrait screen stores screenWidth 1080 and screenHeight
			// 1920.
			DisplayMetrics displaymetrics = new DisplayMetrics();
			this.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
			screenWidth = displaymetrics.WidthPixels;
			screenHeight = displaymetrics.HeightPixels;

			// Both slide animations are loaded once and rewound with Reset. Later calls can then
			// start them from their first frame each time they are reused.
			_bottomToTopAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.fromBottom);
			_bottomToTopAnimation.Reset();
			_topToBottomAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.toTop);
			_topToBottomAnimation.Reset();

			_imageView = FindViewById<ImageView>(Resource.Id.imageView);
			_notificationCheckBox = FindViewById<CheckBox>(Resource.Id.notification_checkbox);
			_backButton = FindViewById<Button>(Resource.Id.backButton);
			_addAppointmentButton = FindViewById<Button>(Resource.Id.addAppointmentButton);
			// The add button is visible from the start but drawn at 80 percent opacity.
			_addAppointmentButton.Visibility = ViewStates.Visible;
			_addAppointmentButton.Alpha = 0.8f;
			_nextButton = FindViewById<Button>(Resource.Id.selectNextButton);
			_reduceQuantityView = FindViewById<Button>(Resource.Id.reduceQuantityButton);
			_addQuantityView = FindViewById<Button>(Resource.Id.addQuantityButton);
			_notificationButton = FindViewById<Button>(Resource.Id.notificationTextButton);
			_discountCodeDetailCloseButton = FindViewById<Button>(Resource.Id.discountCodeDetailCloseButton);
			_editCodeButton = FindViewById<Button>(Resource.Id.editCodeButton);

			// The status bar colour and circular back-button background are applied only inside
			// this branch. Window.SetStatusBarColor exists only from API level 21, so older
			// devices keep their default bar and button background.
			if (MainApp.IsLollipop)
			{
				Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#17a2c4"));
				_backButton.SetBackgroundResource(Resource.Drawable.circularButton);
			}

			_newCustomerText = FindViewById<TextView>(Resource.Id.newCustomerText);
			_existingCustomerText = FindViewById<TextView>(Resource.Id.existingCustomerText);
			_unkownCustomerText = FindViewById<TextView>(Resource.Id.unkownCustomerText);
			_selectServiceText = FindViewById<TextView>(Resource.Id.selectServiceText);
			_selectStaffText = FindViewById<TextView>(Resource.Id.selectStaffText);
			_selectCustomerText = FindViewById<TextView>(Resource.Id.selectCustomerText);
			_selectDateText = FindViewById<TextView>(Resource.Id.selectDateText);
			_selectTimeText = FindViewById<TextView>(Resource.Id.selectTimeText);

			// These arrow and image views are TextViews, not ImageViews. They show glyphs from the
			// icon fonts assigned further down, so their look depends on those typefaces being
			// set.
			_selectServiceArrowImage = FindViewById<TextView>(Resource.Id.selectServiceArrowImage);
			_selectCustomerArrowImage = FindViewById<TextView>(Resource.Id.selectCustomerArrowImage);
			_selectStaffArrowImage = FindViewById<TextView>(Resource.Id.selectStaffArrowImage);
			_selectTimeImage = FindViewById<TextView>(Resource.Id.selectTimeImage);
			_selectDateImage = FindViewById<TextView>(Resource.Id.selectDateImage);
			_selectServiceImage = FindViewById<TextView>(Resource.Id.selectServiceImage);
			_selectStaffImage = FindViewById<TextView>(Resource.Id.selectStaffImage);
			_selectCustomerImage = FindViewById<TextView>(Resource.Id.selectCustomerImage);
			_quantityText = FindViewById<TextView>(Resource.Id.quantityText);
			_notificationText = FindViewById<TextView>(Resource.Id.notificationText);
			_redeemedCodeImage = FindViewById<TextView>(Resource.Id.redeemedCodeImage);
			_redeemedCodeText = FindViewById<TextView>(Resource.Id.redeemedCodeText);
			_redeemedCodeArrowImage = FindViewById<TextView>(Resource.Id.redeemedCodeArrowImage);
			// The redeemed-code arrow, the quantity row and the redeemed-code row all start
			// hidden, with Gone so they take no layout space.
			_redeemedCodeArrowImage.Visibility = ViewStates.Gone;
			_discountCodeDetailText = FindViewById<TextView>(Resource.Id.discountCodeDetailText);

			TextView selectCustomerLabel = FindViewById<TextView>(Resource.Id.selectCustomerLabel);
			TextView selectDateLabel = FindViewById<TextView>(Resource.Id.selectDateLabel);
			TextView selectTimeLabel = FindViewById<TextView>(Resource.Id.selectTimeLabel);
			quantityLabel = FindViewById<TextView>(Resource.Id.quantityLabel);
			OrderAddOnArrow = FindViewById<TextView>(Resource.Id.orderAdd_on_arrow);
			ServiceAddOnArrow = FindViewById<TextView>(Resource.Id.serviceAdd_on_arrow);
			ServiceAddOnAmountText = FindViewById<TextView>(Resource.Id.service_add_on_amount_text);
			OrderAddOnAmountText = FindViewById<TextView>(Resource.Id.order_add_on_amount_text);

			_selectCustomerTypeLinearLayout = FindViewById<LinearLayout>(Resource.Id.selectCustomerTypeLayout);
			_newCustomerLinearLayout = FindViewById<LinearLayout>(Resource.Id.newCustomerLayout);
			_existingCustomerLinearLayout = FindViewById<LinearLayout>(Resource.Id.existingCustomerLayout);
			_unkownCustomerLinearLayout = FindViewById<LinearLayout>(Resource.Id.unkownCustomerLayout);

			_selectedDateLinearLayout = FindViewById<LinearLayout>(Resource.Id.selectedDateLayout);
			_selectedTimeLinearLayout = FindViewById<LinearLayout>(Resource.Id.selectedTimeLayout);

			_selectCustomerLinearLayout = FindViewById<RelativeLayout>(Resource.Id.selectCustomerLayout);
			_selectServiceLinearLayout = FindViewById<RelativeLayout>(Resource.Id.selectServiceLayout);
			_selectStaffLinearLayout = FindViewById<RelativeLayout>(Resource.Id.selectStaffLayout);
			_quantityLayout = FindViewById<RelativeLayout>(Resource.Id.selectQuantityLinearLayout);
			_quantityLayout.Visibility = ViewStates.Gone;

			_redeemedCodeLayout = FindViewById<RelativeLayout>(Resource.Id.redeemedCodeLayout);
			_redeemedCodeLayout.Visibility = ViewStates.Gone;

			// BringToFront raises each view to the top of its parent's drawing order. The
			// customer-type chooser and the customer row then draw over overlapping siblings; the
			// second call puts the customer row above the chooser if both share a parent.
			_selectCustomerTypeLinearLayout.BringToFront();
			_selectCustomerLinearLayout.BringToFront();

			_discountCodeDetailLayout = FindViewById<RelativeLayout>(Resource.Id.popupDiscountCodeDetailLayout);
			_loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
			DiscountCouponLayout = FindViewById<RelativeLayout>(Resource.Id.popupDiscountCodeLayout);
			_backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.topLabelLayout);
			// The top bar behind the back button is made transparent, so whatever lies beneath it
			// shows through.
			_backButtonLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
			OrderAddOnLayout = FindViewById<RelativeLayout>(Resource.Id.orderAdd_on_layout);
			ServiceAddOnLayout = FindViewById<RelativeLayout>(Resource.Id.serviceAdd_on_layout);

			TopParentLayout = FindViewById<RelativeLayout>(Resource.Id.topMostLayout);
			// new DateTime() is DateTime.MinValue, midnight of year 1, until a slot start time is
			// chosen.
			_selectedItemStartTime = new DateTime();

			// The next button stays hidden.
			_nextButton.Visibility = ViewStates.Gone;

			// Two icon fonts are loaded once and shared through these locals. typeFace, from
			// fontawesome, goes on the arrow glyphs; typeFaceTwo, from icomoon, goes on the back
			// button, the row icons and the customer-type options.
			Typeface typeFace = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			Typeface typeFaceTwo = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _backButton.Typeface = typeFaceTwo;

			_selectCustomerImage.Typeface = typeFaceTwo;
			_selectDateImage.Typeface = typeFaceTwo;
			_selectCustomerArrowImage.Typeface = typeFace;
			_selectTimeImage.Typeface = typeFaceTwo;
			_selectStaffImage.Typeface = typeFaceTwo;
			_selectServiceArrowImage.Typeface = typeFace;
			_selectServiceImage.Typeface = typeFaceTwo;
			_selectStaffArrowImage.Typeface = typeFace;

			_newCustomerText.Typeface = typeFaceTwo;
			_existingCustomerText.Typeface = typeFaceTwo;
			_unkownCustomerText.Typeface = typeFaceTwo;

			_redeemedCodeImage.Typeface = typeFace;
            _notificationButton.Typeface = typeFace;
			OrderAddOnArrow.Typeface = typeFace;
			ServiceAddOnArrow.Typeface = typeFace;

			// The text font is loaded with a separate CreateFromAsset call for each view, so every
			// label holds its own Typeface instance of the same asset instead of a shared one.
			selectCustomerLabel.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			selectDateLabel.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			selectTimeLabel.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");

			_selectServiceText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			_selectStaffText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			_selectDateText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			_selectTimeText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");

			_selectCustomerText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");

			_notificationText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			_redeemedCodeText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			quantityLabel.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");

			_addQuantityView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			_reduceQuantityView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			_quantityText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			// The discount-detail close button uses the GillSansLight font, like the other close
			// buttons set further down.
			_discountCodeDetailCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");

			// Today's date is formatted with the Java clock as month/day/four-digit year in the US
			// locale. It is then parsed back with the "d" pattern, which in the invariant culture
			// is the same MM/dd/yyyy layout, so the round trip matches. The result is today's date
			// at midnight with no time part.
			Date currentTime = new Date();
			SimpleDateFormat fr = new SimpleDateFormat("MM/dd/yyyy", Java.Util.Locale.Us);
			string strDate = fr.Format(currentTime);

			DateTime dt = DateTime.ParseExact(strDate, "d", System.Globalization.CultureInfo.InvariantCulture);
			// The same midnight date goes into the view model, _currentDate and SelectedDate
			// before UpdateSelectedDate is called, so all three hold today when that method runs.
			Vm.SelectedDate = dt;
			_currentDate = Vm.SelectedDate;
			SelectedDate = dt;
			UpdateSelectedDate();

			DiscountOfferCodeText = FindViewById<EditText>(Resource.Id.discountCodeEditText);
			DiscountApplyButton = FindViewById<Button>(Resource.Id.discountApplyButton);
			DiscountCancelButton = FindViewById<Button>(Resource.Id.discountCancelButton);
			DiscountDialogCloseButton = FindViewById<Button>(Resource.Id.closeDiscountButton);
			FirstDayCloseButton = FindViewById<Button>(Resource.Id.firstDayCloseButton);
			SecondDayCloseButton = FindViewById<Button>(Resource.Id.secondDayCloseButton);
			ThirdDayCloseButton = FindViewById<Button>(Resource.Id.thirdDayCloseButton);
			FirstWeekDayCloseButton = FindViewById<Button>(Resource.Id.firstWeekDayCloseButton);
			SecondWeekDayCloseButton = FindViewById<Button>(Resource.Id.secondWeekDayCloseButton);
			ThirdWeekDayCloseButton = FindViewById<Button>(Resource.Id.thirdWeekDayCloseButton);
			FirstMonthCloseButton = FindViewById<Button>(Resource.Id.firstMonthCloseButton);
			SecondMonthCloseButton = FindViewById<Button>(Resource.Id.secondMonthCloseButton);
			SelectButton = FindViewById<Button>(Resource.Id.confirmationOKButton);
			CancelButton = FindViewById<Button>(Resource.Id.endRecurringDateCancelButton);
			SecondDayTimeButton = FindViewById<Button>(Resource.Id.secondDayTimeButton);
			SecondDayTimeIcon = FindViewById<Button>(Resource.Id.secondDayTimeIcon);
			ThirdDayDateButton = FindViewById<Button>(Resource.Id.thirdDayDateButton);
			ThirdDayDateIcon = FindViewById<Button>(Resource.Id.thirdDayDateIcon);
			SecondWeekdayTimeButton = FindViewById<Button>(Resource.Id.secondWeekdayTimeButton);
			SecondWeekdayTimeIcon = FindViewById<Button>(Resource.Id.secondWeekdayTimeIcon);
			ThirdWeekdayDateButton = FindViewById<Button>(Resource.Id.thirdWeekdayDateButton);
			ThirdWeekdayDateIcon = FindViewById<Button>(Resource.Id.thirdWeekdayDateIcon);
			SecondMonthTimeButton = FindViewById<Button>(Resource.Id.secondMonthTimeButton);
			SecondMonthTimeIcon = FindViewById<Button>(Resource.Id.secondMonthTimeIcon);
			DialogCloseButton = FindViewById<Button>(Resource.Id.costumerInfoCloseButton);
			RecurringButton = FindViewById<Button>(Resource.Id.recurringButton);
			ChangeDiscountCodeButton = FindViewById<Button>(Resource.Id.changeDiscountCodeButton);
			// A ScrollingMovementMethod lets the recurring button's text scroll inside the button
			// when it is longer than the button can show.
			RecurringButton.MovementMethod = new ScrollingMovementMethod();
			AdditionInformationButton = FindViewById<Button>(Resource.Id.additionalInformationButton);
			OrderAddOnButton = FindViewById<Button>(Resource.Id.orderAdd_on_button);
			ServiceAddOnButton = FindViewById<Button>(Resource.Id.serviceAdd_on_button);

			FirstDayLayout = FindViewById<RelativeLayout>(Resource.Id.firstDayLayout);
			SecondDayLayout = FindViewById<RelativeLayout>(Resource.Id.secondDayLayout);
			ThirdDayLayout = FindViewById<RelativeLayout>(Resource.Id.thirdDayLayout);
			FirstWeekDayLayout = FindViewById<RelativeLayout>(Resource.Id.firstWeekDayLayout);
			SecondWeekDayLayout = FindViewById<RelativeLayout>(Resource.Id.secondWeekDayLayout);
			ThirdWeekDayLayout = FindViewById<RelativeLayout>(Resource.Id.thirdWeekDayLayout);
			FirstMonthLayout = FindViewById<RelativeLayout>(Resource.Id.firstMonthLayout);
			SecondMonthLayout = FindViewById<RelativeLayout>(Resource.Id.secondMonthLayout);
			RecurringDialogLayout = FindViewById<RelativeLayout>(Resource.Id.recurringDialogLayout);
			AdditionalInfoLayout = FindViewById<RelativeLayout>(Resource.Id.additionalInfoLayout);

			// The additional-info panel starts hidden.
			AdditionalInfoLayout.Visibility = ViewStates.Gone;

			RecurringListLayout = FindViewById<RelativeLayout>(Resource.Id.recurringListLayout);
			CustomDialogForDiscountLayout = FindViewById<RelativeLayout>(Resource.Id.discountDialogLayout);

			// The discount dialog overlay starts hidden. Marking it clickable makes it consume the
			// touches it receives once shown, so taps on the overlay do not fall through to views
			// beneath it.
			CustomDialogForDiscountLayout.Visibility = ViewStates.Gone;
			CustomDialogForDiscountLayout.Clickable = true;

			EnterDiscountCodeLayout = FindViewById<RelativeLayout>(Resource.Id.enterDiscountCodeLayout);
			DiscountAppliedLayout = FindViewById<RelativeLayout>(Resource.Id.discountAppliedLayout);
			CustomLayout = FindViewById<RelativeLayout>(Resource.Id.customLayout);
			GrandTotalLayout = FindViewById<LinearLayout>(Resource.Id.firstTaxLayout);

			TaxListView = FindViewById<ListView>(Resource.Id.taxListView);
			// The tax list uses the hovered_selectables drawable as its row selector, replacing
			// the default highlight.
			TaxListView.SetSelector(Resource.Drawable.hovered_selectables);
			RecurringListView = FindViewById<ListView>(Resource.Id.recurringListView);
			DiscountText = FindViewById<TextView>(Resource.Id.discountText);
			AppliedDiscountAmountText = FindViewById<TextView>(Resource.Id.appliedDiscountAmountText);
			GrandTotalLabel = FindViewById<TextView>(Resource.Id.grandTotalLabel);
			GrandTotalValue = FindViewById<TextView>(Resource.Id.grandTotalValue);
			DialogTotalText = FindViewById<TextView>(Resource.Id.discountCodeText);
			NotePointerView = FindViewById<TextView>(Resource.Id.notesPointerView);
			ServicePointerView = FindViewById<TextView>(Resource.Id.servicePointerView);
			StaffPointerView = FindViewById<TextView>(Resource.Id.staffPointerView);
			DatePointerView = FindViewById<TextView>(Resource.Id.datePointerView);
			TimePointerView = FindViewById<TextView>(Resource.Id.timePointerView);
			CustomerPointerView = FindViewById<TextView>(Resource.Id.customerPointerView);
			FirstDayTimeValueText = FindViewById<TextView>(Resource.Id.firstDayTimeValueText);
			ThirdDayTimeValueText = FindViewById<TextView>(Resource.Id.thirdDayTimeValueText);
			FirstWeekdayDayText = FindViewById<TextView>(Resource.Id.firstWeekdayText);
			FirstWeekdayTimeValueText = FindViewById<TextView>(Resource.Id.firstWeekdayTimeValueText);
			SecondWeekdayDayText = FindViewById<TextView>(Resource.Id.secondWeekdayText);
			ThirdWeekdayTimeValueText = FindViewById<TextView>(Resource.Id.thirdWeekdayTimeValueText);
			ThirdWeekdayDayText = FindViewById<TextView>(Resource.Id.thirdWeekdayText);
			FirstMonthDayText = FindViewById<TextView>(Resource.Id.firstMonthDayText);
			FirstMonthTimeValueText = FindViewById<TextView>(Resource.Id.firstMonthTimeValueText);
			SecondMonthDayText = FindViewById<TextView>(Resource.Id.secondMonthText);
			DiscountCodeIcon = FindViewById<TextView>(Resource.Id.discountCodeIcon);
			ScissorIcon = FindViewById<TextView>(Resource.Id.scissorIcon);
			CustomText = FindViewById<TextView>(Resource.Id.customText);
			CustomRepeatDateIcon = FindViewById<TextView>(Resource.Id.customRepeatDateIcon);
			CustomMonthlyWeekDayText = FindViewById<TextView>(Resource.Id.customMonthlyWeekDayText);
			CustomMonthlyWeekDayCheckText = FindViewById<TextView>(Resource.Id.customMonthlyWeekDayCheckText);
			CustomMonthlyDateText = FindViewById<TextView>(Resource.Id.customMonthlyDateText);
			CustomMonthlyDateCheckText = FindViewById<TextView>(Resource.Id.customMonthlyDateCheckText);
			RepeatOnLabel = FindViewById<TextView>(Resource.Id.repeatOnLabel);
			CustomRepeatDay = FindViewById<Button>(Resource.Id.customRepeatDay);
			CustomRepeatDate = FindViewById<Button>(Resource.Id.customRepeatDate);
			CustomLayoutCloseButton = FindViewById<Button>(Resource.Id.customLayoutCloseButton);
			MondayButton = FindViewById<Button>(Resource.Id.customLayoutMondayButton);
			TuesdayButton = FindViewById<Button>(Resource.Id.customLayoutTuesdayButton);
			WednesdayButton = FindViewById<Button>(Resource.Id.customLayoutWednesdayButton);
			ThursdayButton = FindViewById<Button>(Resource.Id.customLayoutThursdayButton);
			FridayButton = FindViewById<Button>(Resource.Id.customLayoutFridayButton);
			SaturdayButton = FindViewById<Button>(Resource.Id.customLayoutSaturdayButton);
			SundayButton = FindViewById<Button>(Resource.Id.customLayoutSundayButton);
			CustomRepeatLayout = FindViewById<LinearLayout>(Resource.Id.customRepeatOptionLayout);
			CustomMonthLayout = FindViewById<LinearLayout>(Resource.Id.customRepeatMonthLinearLayout);
			// The monthly custom-repeat options start hidden.
			CustomMonthLayout.Visibility = ViewStates.Gone;
			CustomWeekLayout = FindViewById<LinearLayout>(Resource.Id.customRepeatWeekLinearLayout);
			CustomWeekMonthRepeatLayout = FindViewById<RelativeLayout>(Resource.Id.customWeekMonthRepeatLayout);
			CustomMonthlyDateLayout = FindViewById<RelativeLayout>(Resource.Id.customMonthlyDateLayout);
			CustomMonthlyWeekDayLayout = FindViewById<RelativeLayout>(Resource.Id.customMonthlyWeekDayLayout);
			RecurringLayout = FindViewById<RelativeLayout>(Resource.Id.recurringLayout);
			// The custom repeat count field gets a single input filter built as MaxinputFilter(1,
			// 30). SetFilters replaces the whole filter array, so this is the only filter on the
			// field.
			CustomRepeatText = FindViewById<EditText>(Resource.Id.customRepeatText);
			((TextView)CustomRepeatText).SetFilters(new IInputFilter[]{ new MaxinputFilter(1, 30)});
			EmailCheckBox = FindViewById<CheckBox>(Resource.Id.email_checkbox);
			// The email checkbox starts hidden.
			EmailCheckBox.Visibility = ViewStates.Gone;

			CustomRepeatDateIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

			// The Roboto Regular asset is applied with the Bold style. Android draws synthetic
			// bold when the typeface has no bold variant, so these day and time values appear
			// bold.
			FirstDayTimeValueText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			ThirdDayTimeValueText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			FirstWeekdayDayText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			FirstWeekdayTimeValueText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			SecondWeekdayDayText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			ThirdWeekdayDayText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			ThirdWeekdayTimeValueText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			FirstMonthDayText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			FirstMonthTimeValueText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			SecondMonthDayText.SetTypeface(Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Bold);
			// The small time and date icons in the recurring rows use the icomoon glyph font
			// shared through typeFaceTwo.
			SecondDayTimeIcon.Typeface = typeFaceTwo;
			ThirdDayDateIcon.Typeface = typeFaceTwo;
			SecondWeekdayTimeIcon.Typeface = typeFaceTwo;
			ThirdWeekdayDateIcon.Typeface = typeFaceTwo;
			SecondMonthTimeIcon.Typeface = typeFaceTwo;

			// The pointer views beside each field use typeFaceTwo, so their text renders as
			// icomoon glyphs.
			ServicePointerView.Typeface = typeFaceTwo;
			StaffPointerView.Typeface = typeFaceTwo;
			DatePointerView.Typeface = typeFaceTwo;
			TimePointerView.Typeface = typeFaceTwo;
			CustomerPointerView.Typeface = typeFaceTwo;
			NotePointerView.Typeface = typeFaceTwo;

			// The add button, recurring button and additional-information button use the same text
			// font as the field labels.
			_addAppointmentButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			RecurringButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			AdditionInformationButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/nueue_normal.ttf");
			// The close buttons of the customer info, recurring-option, discount and custom-layout
			// dialogs all use GillSansLight.
			DialogCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");

			FirstDayCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			SecondDayCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			ThirdDayCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			FirstWeekDayCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			SecondWeekDayCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			ThirdWeekDayCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");

			FirstMonthCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			SecondMonthCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			DiscountDialogCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
			// The discount-code and scissor icons use glyphs from the icomoon font.
			DiscountCodeIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			ScissorIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

			CustomMonthlyWeekDayCheckText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			CustomMonthlyDateCheckText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			CustomLayoutCloseButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");

			// The view model's recurring option list is replaced with an empty list before
			// DisableDateTimeButtonClick runs.
			Vm.recurringOptionList = new List<RecurringModel>();

			DisableDateTimeButtonClick();



			// The service hint uses the business's plural service alias only when BusinessSetting,
			// ServiceAlias and a non-empty plural are all present. For example, a plural of
			// "Classes" gives the hint "Select Classes"; a missing setting or an empty plural
			// gives "Select Service".
			if((MainApp.BusinessSetting != null)&& (MainApp.BusinessSetting.ServiceAlias != null) && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural)){
				_selectServiceText.Hint = "Select " + MainApp.BusinessSetting.ServiceAlias.plural;
			}else{
				_selectServiceText.Hint = "Select Service";
			}

			// When the staff alias is present, its plural sets the text, the hint and the
			// StaffAlias field. The fallback sets only the text to "Any Staff" and leaves the hint
			// and StaffAlias as they were.
			if((MainApp.BusinessSetting != null)&& (MainApp.BusinessSetting.StaffAlias != null) && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural)){
				_selectStaffText.Text = "Any " + MainApp.BusinessSetting.StaffAlias.plural;
				_selectStaffText.Hint = "Any " + MainApp.BusinessSetting.StaffAlias.plural;
				StaffAlias = MainApp.BusinessSetting.StaffAlias.plural;
			}else{
				_selectStaffText.Text = "Any Staff";
			}


			// The recurring section is shown only when BusinessSetting and BookingOption are both
			// non-null and the admin recurring-booking flag is true. Every other case hides it.
			if((MainApp.BusinessSetting != null)&& (MainApp.BusinessSetting.BookingOption != null) && MainApp.BusinessSetting.BookingOption.IsRecurringBookingForAdminEnable){
				RecurringLayout.Visibility = ViewStates.Visible;
			}
			else{
				RecurringLayout.Visibility = ViewStates.Gone;
			}

			// IsShortcut is true only when the starting intent carries exactly this action string.
			// Any other action, including a null one, makes it false.
			if(this.Intent.Action == "com.mirevio.android.ADD_APPOINTMENT"){
				this.IsShortcut = true;
			}else{
				this.IsShortcut = false;
			}

			// The quantity label is replaced only when a non-empty singular quantity alias exists.
			// Otherwise it keeps the text from the layout.
			if((MainApp.BusinessSetting != null) && (MainApp.BusinessSetting.QuantityAlias != null) && !string.IsNullOrEmpty(MainApp.BusinessSetting.QuantityAlias.singular)){
				quantityLabel.Text = MainApp.BusinessSetting.QuantityAlias.singular;  
			}
		}
	}
}
