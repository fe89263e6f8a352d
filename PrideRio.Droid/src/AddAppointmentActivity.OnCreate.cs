/*
 * Sets up the add-appointment screen. It loads the layout, initializes the view fields, checks
 * connectivity and posts further loading 100 ms later, then attaches the event handlers that drive
 * the form. Selector rows and action buttons serialize the view model Vm into an "ObjectString"
 * extra and open child screens with request code 1. The add-on screens get their own extras and
 * request code 2, so every child result comes back through the activity's result handling. A
 * sliding recurring panel is tracked by IsRecurringDialogOpen: each preset row fills
 * Vm.recurringSubmitModel and Vm.recurringOptionList and records LayoutId, which SelectButton
 * later turns into the RecurringButton label. Quantity changes and SelectButton recompute tax over
 * the recurring occurrence list when it has entries, and over the single appointment otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core.Data.Models;
using Plugin.Connectivity;
using static Android.Widget.TimePicker;
using static PrideRio.Droid.MainApp;
using Android.Graphics.Drawables;
using static Android.Support.V4.View.ViewPager;
using Newtonsoft.Json;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

namespace PrideRio.Droid
{
	public partial class AddAppointmentActivity : Activity
	{
		/// <summary>
		/// Nothing here reads Vm or loads data directly. The method only attaches handlers, and the
		/// handlers run later on user events, apart from the posted runnable.
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// This is a static property on the Java thread class, so the handler applies to
			// uncaught exceptions on all Java threads in the process. It is reassigned each time
			// this activity is created.
			Java.Lang.Thread.DefaultUncaughtExceptionHandler = new AppExceptionHandler();

			// The layout must be set before InitializeComponents. The handlers below subscribe to
			// events on view fields, so those fields must be non-null when this method reaches
			// them, or the first subscription throws.
			SetContentView(Resource.Layout.AddAppointmentsLayout);
			InitializeComponents();
			CheckInternetConnection();

			// A Handler built with no looper binds to the current thread's looper. OnCreate runs
			// on the UI thread, so the posted runnable also runs there and may touch views.
			Handler _loadHandler = new Handler();
			// Further loading is posted 100 ms later, after the layout has been set up.
			_loadHandler.PostDelayed(new RunnableImplementation(this), 100);

			// focus events
			_selectServiceLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				// The focused row gets a dark-on-light look and a pointer arrow that slides in.
				// The arrow starts 20 px to the left, and the animation ends at TranslationX 0
				// over 100 ms.
				if (e.HasFocus)
				{
					ServicePointerView.Visibility = ViewStates.Visible;
					ServicePointerView.TranslationX = -20;
					// PointerEndAnimation1 receives the same pointer view, so each row's end
					// action works on its own arrow.
					ServicePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServicePointerView));
					// Focused and unfocused rows swap between two fixed background resource ids.
					// The else branch must use the matching id, or a row keeps its highlighted
					// background after it loses focus.
					_selectServiceLinearLayout.SetBackgroundResource(2130837699);
					_selectServiceImage.SetTextColor(Color.Black);
					_selectServiceText.SetHintTextColor(Color.Gray);
					_selectServiceText.SetTextColor(Color.Black);
				}
				else
				{
					// Losing focus hides the arrow at once with no animation, and text and hint
					// switch back to white and the light hint colour.
					ServicePointerView.Visibility = ViewStates.Invisible;
					_selectServiceLinearLayout.SetBackgroundResource(2130837706);
					_selectServiceImage.SetTextColor(Color.White);
					_selectServiceText.SetHintTextColor(Color.ParseColor("#9ed8e6"));
					_selectServiceText.SetTextColor(Color.White);
				}
			};

			// The staff, date, time and customer rows repeat the service row's focus styling, each
			// with its own pointer view and text views. A change to the look of one row has to be
			// copied into all five handlers to keep them consistent.
			_selectStaffLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					StaffPointerView.Visibility = ViewStates.Visible;
					StaffPointerView.TranslationX = -20;
					StaffPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(StaffPointerView));
					_selectStaffLinearLayout.SetBackgroundResource(2130837699);
					_selectStaffImage.SetTextColor(Color.Black);
					_selectStaffText.SetHintTextColor(Color.Gray);
					_selectStaffText.SetTextColor(Color.Black);
				}
				else
				{
					StaffPointerView.Visibility = ViewStates.Invisible;
					_selectStaffLinearLayout.SetBackgroundResource(2130837706);
					_selectStaffImage.SetTextColor(Color.White);
					_selectStaffText.SetHintTextColor(Color.ParseColor("#9ed8e6"));
					_selectStaffText.SetTextColor(Color.White);
				}
			};

			_selectedDateLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					DatePointerView.Visibility = ViewStates.Visible;
					DatePointerView.TranslationX = -20;
					DatePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(DatePointerView));
					_selectedDateLinearLayout.SetBackgroundResource(2130837699);
					_selectDateImage.SetTextColor(Color.Black);
					_selectDateText.SetHintTextColor(Color.Gray);
					_selectDateText.SetTextColor(Color.Black);
				}
				else
				{
					DatePointerView.Visibility = ViewStates.Invisible;
					_selectedDateLinearLayout.SetBackgroundResource(2130837706);
					_selectDateImage.SetTextColor(Color.White);
					_selectDateText.SetHintTextColor(Color.ParseColor("#9ed8e6"));
					_selectDateText.SetTextColor(Color.White);
				}
			};

			_selectedTimeLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					TimePointerView.Visibility = ViewStates.Visible;
					TimePointerView.TranslationX = -20;
					TimePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(TimePointerView));
					_selectedTimeLinearLayout.SetBackgroundResource(2130837699);
					_selectTimeImage.SetTextColor(Color.Black);
					_selectTimeText.SetHintTextColor(Color.Gray);
					_selectTimeText.SetTextColor(Color.Black);
				}
				else
				{
					TimePointerView.Visibility = ViewStates.Invisible;
					_selectedTimeLinearLayout.SetBackgroundResource(2130837706);
					_selectTimeImage.SetTextColor(Color.White);
					_selectTimeText.SetHintTextColor(Color.ParseColor("#9ed8e6"));
					_selectTimeText.SetTextColor(Color.White);
				}
			};

			_selectCustomerLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					CustomerPointerView.Visibility = ViewStates.Visible;
					CustomerPointerView.TranslationX = -20;
					CustomerPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(CustomerPointerView));
					_selectCustomerLinearLayout.SetBackgroundResource(2130837699);
					_selectCustomerImage.SetTextColor(Color.Black);
					_selectCustomerText.SetHintTextColor(Color.Gray);
					_selectCustomerText.SetTextColor(Color.Black);
				}
				else
				{
					CustomerPointerView.Visibility = ViewStates.Invisible;
					_selectCustomerLinearLayout.SetBackgroundResource(2130837706);
					_selectCustomerImage.SetTextColor(Color.White);
					_selectCustomerText.SetHintTextColor(Color.ParseColor("#9ed8e6"));
					_selectCustomerText.SetTextColor(Color.White);
				}
			};

			// click events
			_selectServiceText.Click += delegate
			{
				// In touch mode a view only takes focus if FocusableInTouchMode is set. Setting it
				// first makes RequestFocus succeed, which fires the FocusChange handler above and
				// highlights the row before the selection screen opens.
				_selectServiceLinearLayout.FocusableInTouchMode = true;
				_selectServiceLinearLayout.RequestFocus();

				// The whole view model is passed as JSON in "ObjectString". Results come back
				// through request code 1; add-on screens use request code 2.
				string extra = SerializeObject(Vm);

				Intent intent = new Intent(this, typeof(SelectServiceActivity1));
				intent.PutExtra("ObjectString", extra);

				StartActivityForResult(intent, 1);
			};

            // Both the row layout and its text view get the same handler. The text view has its
            // own click listener, so it consumes its own taps, and without this duplicate a tap on
            // it would not reach the row.
            _selectServiceLinearLayout.Click += delegate
            {
				_selectServiceLinearLayout.FocusableInTouchMode = true;
				_selectServiceLinearLayout.RequestFocus();
                string extra = SerializeObject(Vm);
                Intent intent = new Intent(this, typeof(SelectServiceActivity1));
                intent.PutExtra("ObjectString", extra);
                StartActivityForResult(intent, 1);
            };

            // The staff selector mirrors the service selector. It uses the same extra key and
            // request code 1, so the result handling has to tell the two screens apart from the
            // returned data, not from the request code.
            _selectStaffLinearLayout.Click += delegate
			{
				_selectStaffLinearLayout.FocusableInTouchMode = true;
				_selectStaffLinearLayout.RequestFocus();

				string extra = SerializeObject(Vm);

				Intent intent = new Intent(this, typeof(SelectStaffActivity));
				intent.PutExtra("ObjectString", extra);

				StartActivityForResult(intent, 1);
			};

			_selectStaffText.Click += delegate
			{   
				_selectStaffLinearLayout.FocusableInTouchMode = true;
				_selectStaffLinearLayout.RequestFocus();

				string extra = SerializeObject(Vm);

				Intent intent = new Intent(this, typeof(SelectStaffActivity));
				intent.PutExtra("ObjectString", extra);

				StartActivityForResult(intent, 1);
			};

			_selectCustomerLinearLayout.Click += delegate
			{
				string extra = SerializeObject(Vm);

				Intent intent = new Intent(this, typeof(SearchCustomerActivity));
				intent.PutExtra("ObjectString", extra);
				// The search screen gets an extra keyed "AddAppointment" whose value repeats the
				// key. The existing-customer option further down opens the same screen without
				// this extra.
				intent.PutExtra("AddAppointment", "AddAppointment");

				// Focus is requested after starting the search screen, which is the reverse of the
				// order used by the service and staff rows.
				StartActivityForResult(intent, 1);

				_selectCustomerLinearLayout.FocusableInTouchMode = true;
				_selectCustomerLinearLayout.RequestFocus();
			};

			_selectCustomerText.Click += delegate
			{
				string extra = SerializeObject(Vm);

				Intent intent = new Intent(this, typeof(SearchCustomerActivity));
				intent.PutExtra("ObjectString", extra);
				intent.PutExtra("AddAppointment", "AddAppointment");

				StartActivityForResult(intent, 1);

				_selectCustomerLinearLayout.FocusableInTouchMode = true;
				_selectCustomerLinearLayout.RequestFocus();

			};


			// The Next button, like the additional-information button further down, sends the
			// whole model to CustomFormActivity under request code 1.
			_nextButton.Click += delegate
			{
				string extra = SerializeObject(Vm);
				Intent intent = new Intent(this, typeof(CustomFormActivity));
				intent.PutExtra("ObjectString", extra);
				StartActivityForResult(intent, 1);
			};

			_selectedDateLinearLayout.Click += delegate
			{
				_selectedDateLinearLayout.FocusableInTouchMode = true;
				_selectedDateLinearLayout.RequestFocus();

				// Dialog id 1 is used for the appointment date. Id 2 is used by the recurring
				// end-date and custom-date buttons. A new dialog is created on every tap.
				Dialog dateDialog = onCreateDialog(1);
				dateDialog.Show();
			};

			_selectDateText.Click += delegate
			{
				_selectedDateLinearLayout.FocusableInTouchMode = true;
				_selectedDateLinearLayout.RequestFocus();

				Dialog dateDialog = onCreateDialog(1);
				dateDialog.Show();
			};

			_newCustomerLinearLayout.Click += delegate
			{
				string extra = SerializeObject(Vm);
				Intent intent = new Intent(this, typeof(AddNewCustomer));
				intent.PutExtra("ObjectString", extra);
				intent.PutExtra("AddAppointment", "AddAppointment");
				StartActivityForResult(intent, 1);
				// HideCustomerLayout runs after the new screen starts, so the new, existing and
				// walk-in chooser is already closed when the user returns.
				HideCustomerLayout();
			};

			_existingCustomerLinearLayout.Click += delegate
			{
				string extra = SerializeObject(Vm);
				// Unlike the customer row handlers, this path passes no "AddAppointment" extra to
				// SearchCustomerActivity.
				Intent intent = new Intent(this, typeof(SearchCustomerActivity));
				intent.PutExtra("ObjectString", extra);
				StartActivityForResult(intent, 1);
				HideCustomerLayout();
			};

			// A walk-in customer is only created while online. Offline, the picker is closed and a
			// connection dialog is shown instead.
			_unkownCustomerLinearLayout.Click += delegate
			{
				if (CrossConnectivity.Current.IsConnected)
				{
					// The walk-in customer is stored both in the activity field customer and in
					// Vm.SelectedCustomer. Both refer to the same instance, so later changes
					// through either reference are visible through the other.
					customer = Core.Data.Models.Customer.CreateUnknownCustomer();

					Vm.SelectedCustomer = customer;
					HideCustomerLayout();
					SetViewsOnUnknownCustomerSelected();
				}
				else
				{
					HideCustomerLayout();
					ShowIntrenetConnectionDialog("Not able to connect to Mirevio\n Please check your network\n connection and try again.");
				}
			};

			// The time picked here becomes Vm.SelectedAvailableTime. The recurring options read
			// that string to build their occurrence dates and labels.
			_selectedTimeLinearLayout.Click += delegate
			{
				_selectedTimeLinearLayout.FocusableInTouchMode = true;
				_selectedTimeLinearLayout.RequestFocus();

				ShowTimePickerAndGetSelectedAvailableTime();
			};

			_selectTimeText.Click += delegate
			{
				_selectedTimeLinearLayout.FocusableInTouchMode = true;
				_selectedTimeLinearLayout.RequestFocus();
				ShowTimePickerAndGetSelectedAvailableTime();
			};


			// The on-screen back button goes through OnBackPressed, so any override of it applies
			// to both the hardware and the screen button.
			_backButton.Click += delegate
			{
				OnBackPressed();
			};

			// All validation and saving for the booking happen inside InsertAppointment. This
			// handler only forwards the tap.
			_addAppointmentButton.Click += delegate
			{
				InsertAppointment();
			};

			// ADD-ON BUTTONS 
			_addQuantityView.Click += delegate
			{
				// Quantity can never exceed the service's capacity. This throws if no service has
				// been chosen yet, because SelectedService is dereferenced.
				if (Vm.Quantity < Vm.SelectedService.Capacity)
				{
					// quantityCount is the activity's copy of Vm.Quantity, and both are written
					// together. Example: capacity 3 and quantity 2 gives 3. A further tap fails
					// the check, so nothing changes.
					quantityCount = quantityCount + 1;
					_quantityText.Text = quantityCount.ToString();
					Vm.Quantity = quantityCount;

					// Tax is recomputed after the quantity change and before ReloadTaxList, so the
					// reloaded list shows totals for the new quantity.
					if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null && customAdapterForRecurringAppointment.RecurringList.Count > 0)
					{
						Vm.CalculateTax(customAdapterForRecurringAppointment.RecurringList, true);
					}
					else
					{
						Vm.CalculateTax();
					}
					ReloadTaxList();
				}
			};
			_reduceQuantityView.Click += delegate
			{
				// Quantity never drops below 1, but the text, Vm.Quantity and tax are refreshed
				// even when the value is unchanged.
				if (quantityCount > 1)
				{
					quantityCount = quantityCount - 1;
				}


				// Example: at quantity 1 the tap leaves 1, but it still rewrites the text,
				// reassigns Vm.Quantity and recalculates tax.
				_quantityText.Text = quantityCount.ToString();
				Vm.Quantity = quantityCount;

				if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null && customAdapterForRecurringAppointment.RecurringList.Count > 0)
				{
					Vm.CalculateTax(customAdapterForRecurringAppointment.RecurringList, true);
				}
				else
				{
					Vm.CalculateTax();
				}

				ReloadTaxList();

			};
			_notificationText.Click += delegate
			{
				// Changing Checked in code raises CheckedChange, and the handler below sets
				// IsSetReminder to the same value again. Tapping the label and tapping the box
				// therefore end in the same state.
				if (_notificationCheckBox.Checked)
				{
					_notificationCheckBox.Checked = false;
					IsSetReminder = false;
				}
				else
				{
					_notificationCheckBox.Checked = true;
					IsSetReminder = true;
				}
			};
			_notificationCheckBox.CheckedChange += delegate (object sender, CompoundButton.CheckedChangeEventArgs e)
			{
				// This keeps IsSetReminder in step when the box itself is tapped, so the flag and
				// the box never disagree.
				if (e.IsChecked == true)
				{
					IsSetReminder = true;
				}
				else
				{
					IsSetReminder = false;
				}

			};

			// discount add on card close btn click event
			_discountCodeDetailCloseButton.Click += delegate
			{
				// Gone, not Invisible, so the closed discount card also gives up its space in the
				// layout.
				_discountCodeDetailLayout.Visibility = ViewStates.Gone;
			};


			RecurringButton.Click += delegate
			{
				// IsRecurringDialogOpen is the only record of whether the panel is shown. Every
				// path that slides the panel in or out updates it first.
				if (IsRecurringDialogOpen)
				{
					IsRecurringDialogOpen = false;

					// The slide-out animation hands the layout to EndAnimation as its end action,
					// which runs once the move finishes.
					RecurringDialogLayout.Animate().TranslationY(screenWidth).WithEndAction(new EndAnimation(RecurringDialogLayout));
				}
				else
				{
					// The recurring dialog needs both a service and a time. Without a time, the
					// time hint turns red.
					if (Vm.SelectedService != null && !String.IsNullOrEmpty(Vm.SelectedAvailableTime))
					{
						// The preset rows are labelled from the current selection. "dddd" gives
						// the weekday name in the current culture. The second-day, second-weekday
						// and second-month rows get no time text here, because their time comes
						// from their own time buttons.
						FirstDayTimeValueText.Text = Vm.SelectedAvailableTime;
						ThirdDayTimeValueText.Text = Vm.SelectedAvailableTime;
						FirstWeekdayDayText.Text = Vm.SelectedDate.ToString("dddd");
						FirstWeekdayTimeValueText.Text = Vm.SelectedAvailableTime;
						SecondWeekdayDayText.Text = Vm.SelectedDate.ToString("dddd");
						ThirdWeekdayTimeValueText.Text = Vm.SelectedAvailableTime;
						ThirdWeekdayDayText.Text = Vm.SelectedDate.ToString("dddd");
						FirstMonthTimeValueText.Text = Vm.SelectedAvailableTime;
						FirstMonthDayText.Text = AddSuffix(Vm.SelectedDate);
						SecondMonthDayText.Text = AddSuffix(Vm.SelectedDate);
						IsRecurringDialogOpen = true;

						// The panel is placed one screen height down, made visible, then animated
						// to 0, so it slides up from the bottom.
						RecurringDialogLayout.TranslationY = screenHeight;
						RecurringDialogLayout.Visibility = ViewStates.Visible;
						RecurringDialogLayout.Animate().TranslationY(0);

						// Options cleared by an earlier close are rebuilt before the model is
						// filled for the current staff, service and date.
						if (IsClearRecurringOption)
						{
							ReloadRecurringLayout();
							IsClearRecurringOption = false;
						}
						// FillRecurringModel receives the current staff, service and date each
						// time the panel opens, so the model follows any selection changes made
						// since the last opening.
						Vm.FillRecurringModel(Vm.SelectedStaff, Vm.SelectedService, Vm.SelectedDate);
					}
					else
					{

						// If a time is set but no service is chosen, the tap has no visible
						// effect.
						if (string.IsNullOrEmpty(Vm.SelectedAvailableTime))
						{
							_selectTimeText.SetHintTextColor(Android.Graphics.Color.Red);
						}
					}
				}
			};

			AdditionInformationButton.Click += delegate
			{

				string extra = SerializeObject(Vm);
				Intent intent = new Intent(this, typeof(CustomFormActivity));
				intent.PutExtra("ObjectString", extra);
				StartActivityForResult(intent, 1);
			};


			DialogCloseButton.Click += delegate
			{

				// This close button toggles the panel like RecurringButton, but it skips the
				// service and time check and does not refresh the row labels. Reopening through it
				// shows the previous labels.
				if (IsRecurringDialogOpen)
				{
					IsRecurringDialogOpen = false;

					RecurringDialogLayout.Animate().TranslationY(screenWidth).WithEndAction(new EndAnimation(RecurringDialogLayout));
				}
				else
				{
					// When the panel is reopened this way, the state flag is set before the
					// slide-up so it matches what will be on screen.
					IsRecurringDialogOpen = true;

					RecurringDialogLayout.TranslationY = screenHeight;
					RecurringDialogLayout.Visibility = ViewStates.Visible;
					RecurringDialogLayout.Animate().TranslationY(0);
				}
			};

			// recurring sub option click events

			FirstDayLayout.Click += delegate
			{
				// Recurring options can only be picked while the generated occurrence list is
				// hidden. Tapping a row while results are shown does nothing.
				if (this.RecurringListLayout.Visibility != ViewStates.Visible)
				{
					// Clear any date or time chosen for a previous option, so the Select button's
					// summary cannot mix values from two options.
					SelectedRecurringDate = DateTime.MinValue;
					SelectedRecurringTime = null;
					// GetY is read before the row is moved to the top, so LayoutPosition holds the
					// row's original position in the list.
					LayoutPosition = FirstDayLayout.GetY();
					SelectedLayout = FirstDayLayout;
					// LayoutId 1–9 identifies the chosen option. The SelectButton handler maps it
					// back to the summary text, so these numbers must stay in step with that
					// handler.
					LayoutId = 1;

					// The custom week and month sub-panel is hidden so it does not sit under the
					// chosen row.
					CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;
					// Move the chosen row to the top instantly (duration 0). LayoutPosition keeps
					// its old Y so it can be put back.
					FirstDayLayout.Animate().Y(0).SetDuration(0);
                  
					// The close button on the chosen row is the way back to the full list of
					// options through ReloadRecurringLayout.
					FirstDayCloseButton.Visibility = ViewStates.Visible;

					// A new list replaces the previous start dates, so dates from an earlier
					// option never carry over. Example: the 5th at 10:30 gives start dates of the
					// 5th at 10:30 and the 6th at 10:30.
					Vm.recurringSubmitModel.Startdate = new List<DateTime>();
					// Start dates are built by formatting the date with the current culture's
					// short pattern ("d") and appending the selected time string, then parsing it
					// back. This only round-trips while the time text is parseable in the same
					// culture. If SelectedAvailableTime is null or empty, the result is midnight
					// of that day.
					Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
					// The second start date is the next calendar day. It does not skip non-working
					// days, even though the button label later reads "Next working day".
					Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.AddDays(1).ToString("d") + " " + Vm.SelectedAvailableTime));

					Vm.recurringOptionList.Clear();
					// Both occurrences are added as available and IsAvailablebutBlock.
					// GetAvailableTimesForRecurring runs after the list is filled, so it sees
					// exactly these entries.
					Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true,IsAvailablebutBlock = true });
					Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.AddDays(1).ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true});
					GetAvailableTimesForRecurring();

					// Freq is set after the availability lookup. Code that reads RecurringRule
					// inside GetAvailableTimesForRecurring still sees the previous frequency.
					Vm.recurringSubmitModel.RecurringRule.Freq = "DAILY";
				}
			};


				SecondDayLayout.Click += delegate
				{
				if (this.RecurringListLayout.Visibility != ViewStates.Visible)
				{
					SelectedRecurringDate = DateTime.MinValue;
					SelectedRecurringTime = null;
					LayoutPosition = SecondDayLayout.GetY();
					SelectedLayout = SecondDayLayout;
					LayoutId = 2;

					CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;
					// Each later option hides only the preset rows above it. Rows below it stay as
					// they are, so the chosen row moves to the top with nothing drawn over it.
					FirstDayLayout.Visibility = ViewStates.Gone;
					SecondDayCloseButton.Visibility = ViewStates.Visible;
					// The second-day time button is enabled only once this option is picked. Its
					// handler shifts the date by one day for the picker.
					SecondDayTimeButton.Enabled = true;
					SecondDayLayout.Animate().Y(0).SetDuration(0);

					// For this option only the first date is seeded; the second comes from the
					// time picked with SecondDayTimeButton.
					Vm.recurringSubmitModel.Startdate = new List<DateTime>();
					// Only the first occurrence is seeded. The later one depends on the time
					// chosen through SecondDayTimeButton.
					Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));

					Vm.recurringOptionList.Clear();
					Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
					GetAvailableTimesForRecurring();

					Vm.recurringSubmitModel.RecurringRule.Freq = "DAILY";
				}
				};

				ThirdDayLayout.Click += delegate
				{
					if (this.RecurringListLayout.Visibility != ViewStates.Visible)
					{
						SelectedRecurringDate = DateTime.MinValue;
						SelectedRecurringTime = null;
						LayoutPosition = ThirdDayLayout.GetY();
						SelectedLayout = ThirdDayLayout;
						LayoutId = 3;

						FirstDayLayout.Visibility = ViewStates.Gone;
						SecondDayLayout.Visibility = ViewStates.Gone;
						CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;
						ThirdDayLayout.Animate().Y(0).SetDuration(0);
						ThirdDayCloseButton.Visibility = ViewStates.Visible;
						// The end date for this option is picked with ThirdDayDateButton.
						// SelectButton reads SelectedRecurringDate for the "till" part of the
						// label, and that value is MinValue right after this tap.
						ThirdDayDateButton.Enabled = true;

						Vm.recurringSubmitModel.Startdate = new List<DateTime>();
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));

						Vm.recurringOptionList.Clear();
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
						GetAvailableTimesForRecurring();

						Vm.recurringSubmitModel.RecurringRule.Freq = "DAILY";
					}
				};

				FirstWeekDayLayout.Click += delegate
				{
					if (this.RecurringListLayout.Visibility != ViewStates.Visible)
					{
						SelectedRecurringDate = DateTime.MinValue;
						SelectedRecurringTime = null;
						LayoutPosition = FirstWeekDayLayout.GetY();
						SelectedLayout = FirstWeekDayLayout;
						LayoutId = 4;

						FirstDayLayout.Visibility = ViewStates.Gone;
						SecondDayLayout.Visibility = ViewStates.Gone;
						ThirdDayLayout.Visibility = ViewStates.Gone;
						FirstWeekDayLayout.Animate().Y(0).SetDuration(0);
						FirstWeekDayCloseButton.Visibility = ViewStates.Visible;

						CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;

						Vm.recurringSubmitModel.Startdate = new List<DateTime>();
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
						// The second weekly start is seven days later and therefore the same
						// weekday. Example: a Tuesday on the 5th gives the 12th at the same time.
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.AddDays(7).ToString("d") + " " + Vm.SelectedAvailableTime));

						Vm.recurringOptionList.Clear();
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.AddDays(7).ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true});
						GetAvailableTimesForRecurring();

						// As with the daily options, the frequency is written after
						// GetAvailableTimesForRecurring returns.
						Vm.recurringSubmitModel.RecurringRule.Freq = "WEEKLY";
					}
				};

				SecondWeekDayLayout.Click += delegate
				{
					if (this.RecurringListLayout.Visibility != ViewStates.Visible)
					{
						SelectedRecurringDate = DateTime.MinValue;
						SelectedRecurringTime = null;
						LayoutPosition = SecondWeekDayLayout.GetY();
						SelectedLayout = SecondWeekDayLayout;
						LayoutId = 5;

						FirstDayLayout.Visibility = ViewStates.Gone;
						SecondDayLayout.Visibility = ViewStates.Gone;
						ThirdDayLayout.Visibility = ViewStates.Gone;
						FirstWeekDayLayout.Visibility = ViewStates.Gone;
						// This option's second occurrence needs a time of its own. The enabled
						// button's handler shifts the date seven days ahead for the picker.
						SecondWeekdayTimeButton.Enabled = true;
						SecondWeekDayLayout.Animate().Y(0).SetDuration(0);
						CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;
						SecondWeekDayCloseButton.Visibility = ViewStates.Visible;

						Vm.recurringSubmitModel.Startdate = new List<DateTime>();
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));

						Vm.recurringOptionList.Clear();
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
						GetAvailableTimesForRecurring();

						Vm.recurringSubmitModel.RecurringRule.Freq = "WEEKLY";
					}
				};

				ThirdWeekDayLayout.Click += delegate
				{
					if (this.RecurringListLayout.Visibility != ViewStates.Visible)
					{
						SelectedRecurringDate = DateTime.MinValue;
						SelectedRecurringTime = null;
						LayoutPosition = ThirdWeekDayLayout.GetY();
						SelectedLayout = ThirdWeekDayLayout;
						LayoutId = 6;

						FirstDayLayout.Visibility = ViewStates.Gone;
						SecondDayLayout.Visibility = ViewStates.Gone;
						ThirdDayLayout.Visibility = ViewStates.Gone;
						FirstWeekDayLayout.Visibility = ViewStates.Gone;
						SecondWeekDayLayout.Visibility = ViewStates.Gone;
						ThirdWeekDayLayout.Animate().Y(0).SetDuration(0);
						ThirdWeekDayCloseButton.Visibility = ViewStates.Visible;
						// This option's end date comes from ThirdWeekdayDateButton, which opens
						// dialog id 2, the same dialog used by the daily end date.
						ThirdWeekdayDateButton.Enabled = true;
						CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;

						Vm.recurringSubmitModel.Startdate = new List<DateTime>();
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));

						Vm.recurringOptionList.Clear();
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
						GetAvailableTimesForRecurring();

						Vm.recurringSubmitModel.RecurringRule.Freq = "WEEKLY";
					}
				};

				FirstMonthLayout.Click += delegate
				{
					if (this.RecurringListLayout.Visibility != ViewStates.Visible)
					{
						SelectedRecurringDate = DateTime.MinValue;
						SelectedRecurringTime = null;
						LayoutPosition = FirstMonthLayout.GetY();
						SelectedLayout = FirstMonthLayout;
						LayoutId = 7;

						FirstDayLayout.Visibility = ViewStates.Gone;
						SecondDayLayout.Visibility = ViewStates.Gone;
						ThirdDayLayout.Visibility = ViewStates.Gone;
						FirstWeekDayLayout.Visibility = ViewStates.Gone;
						SecondWeekDayLayout.Visibility = ViewStates.Gone;
						ThirdWeekDayLayout.Visibility = ViewStates.Gone;
						// In the monthly options the start dates are built before the row moves to
						// the top. Neither step reads what the other writes, so the order has no
						// effect.
						FirstMonthCloseButton.Visibility = ViewStates.Visible;
						CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;

						Vm.recurringSubmitModel.Startdate = new List<DateTime>();
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
						// For the monthly option the next occurrence is the same day number a
						// month on. AddMonths clamps it, so 31 Mar yields 30 Apr.
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.AddMonths(1).ToString("d") + " " + Vm.SelectedAvailableTime));
						FirstMonthLayout.Animate().Y(0).SetDuration(0);

						Vm.recurringOptionList.Clear();
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.AddMonths(1).ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true});
						GetAvailableTimesForRecurring();

						// Both monthly options submit MONTHLYBYDATE, meaning the day of the month,
						// not the weekday.
						Vm.recurringSubmitModel.RecurringRule.Freq = "MONTHLYBYDATE";
					}
				};

				SecondMonthLayout.Click += delegate
				{
					if (this.RecurringListLayout.Visibility != ViewStates.Visible)
					{
						SelectedRecurringDate = DateTime.MinValue;
						SelectedRecurringTime = null;
						LayoutPosition = SecondMonthLayout.GetY();
						SelectedLayout = SecondMonthLayout;
						// SecondMonthTimeButton is enabled here. Its handler moves Vm.SelectedDate
						// one month ahead while the time picker runs.
						SecondMonthTimeButton.Enabled = true;
						LayoutId = 8;

						FirstDayLayout.Visibility = ViewStates.Gone;
						SecondDayLayout.Visibility = ViewStates.Gone;
						ThirdDayLayout.Visibility = ViewStates.Gone;
						FirstWeekDayLayout.Visibility = ViewStates.Gone;
						SecondWeekDayLayout.Visibility = ViewStates.Gone;
						ThirdWeekDayLayout.Visibility = ViewStates.Gone;
						FirstMonthLayout.Visibility = ViewStates.Gone;
						SecondMonthCloseButton.Visibility = ViewStates.Visible;
						CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;

						Vm.recurringSubmitModel.Startdate = new List<DateTime>();
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
						SecondMonthLayout.Animate().Y(0).SetDuration(0);

						Vm.recurringOptionList.Clear();
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
						GetAvailableTimesForRecurring();

						Vm.recurringSubmitModel.RecurringRule.Freq = "MONTHLYBYDATE";
					}
				};

				CustomLayout.Click += delegate
				{
					if (this.RecurringListLayout.Visibility != ViewStates.Visible)
					{
						// Choosing the custom option swaps the plain label for the editable repeat
						// controls.
						CustomText.Visibility = ViewStates.Gone;
						CustomRepeatLayout.Visibility = ViewStates.Visible;
						SelectedRecurringDate = DateTime.MinValue;
						SelectedRecurringTime = null;
						LayoutPosition = CustomLayout.GetY();
						SelectedLayout = CustomLayout;
						LayoutId = 9;

						FirstDayLayout.Visibility = ViewStates.Gone;
						SecondDayLayout.Visibility = ViewStates.Gone;
						ThirdDayLayout.Visibility = ViewStates.Gone;
						FirstWeekDayLayout.Visibility = ViewStates.Gone;
						SecondWeekDayLayout.Visibility = ViewStates.Gone;
						ThirdWeekDayLayout.Visibility = ViewStates.Gone;
						FirstMonthLayout.Visibility = ViewStates.Gone;
						SecondMonthLayout.Visibility = ViewStates.Gone;
						CustomWeekMonthRepeatLayout.Visibility = ViewStates.Gone;
						// The repeat unit text starts as "day" each time this option is picked,
						// and neither monthly variant is shown as checked.
						CustomRepeatDay.Text = "day";
						CustomMonthlyDateCheckText.Visibility = ViewStates.Invisible;
						CustomMonthlyWeekDayCheckText.Visibility = ViewStates.Invisible;
						CustomMonthlyDateText.Text = AddSuffix(Vm.SelectedDate);
						// Shows, for example, "2nd Tuesday" using GetWeekOfMonth of the selected
						// date. Which of the two monthly variants is checked only toggles check
						// marks in the handlers here.
						CustomMonthlyWeekDayText.Text = GetWeekOfMonth(Vm.SelectedDate) + " " + Vm.SelectedDate.ToString("dddd");
						CustomLayout.Animate().Y(0).SetDuration(0);
						CustomLayoutCloseButton.Visibility = ViewStates.Visible;

						Vm.recurringSubmitModel.Startdate = new List<DateTime>();
						Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));

						Vm.recurringOptionList.Clear();
						Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
						// The custom option does not set RecurringRule.Freq here, so the frequency
						// last assigned by another option stays in the model.
						GetAvailableTimesForRecurring();
					}
				};
				// CUSTOM WEEK MONTH layout click events

				SundayButton.Click += delegate
				{
					// WeekList holds upper-case English day names. Each toggle adds or removes one
					// name, then refilters and refetches the times. The same pattern repeats for
					// every weekday button below.
					if (WeekList.Contains("SUNDAY"))
					{
						WeekList.Remove("SUNDAY");

						// A black label on the grey drawable means the day is off, and a white
						// label on the selected drawable means it is on. The colours are the only
						// visible sign of the WeekList state, so both branches have to flip them.
						SundayButton.SetTextColor(Color.ParseColor("#000000"));
						SundayButton.SetBackgroundResource(Resource.Drawable.WeekScheduleButtonGrey);
					}
					else
					{
						WeekList.Add("SUNDAY");

						SundayButton.SetTextColor(Color.ParseColor("#ffffff"));
						SundayButton.SetBackgroundResource(Resource.Drawable.colorSelectedButton);
					}

					// FilterWeekListData runs first, so the availability lookup works on the list
					// filtered by the days just toggled.
					FilterWeekListData();
					GetAvailableTimesForRecurring();
				};

				MondayButton.Click += delegate
				{
					if (WeekList.Contains("MONDAY"))
					{
						WeekList.Remove("MONDAY");

						MondayButton.SetTextColor(Color.ParseColor("#000000"));
						MondayButton.SetBackgroundResource(Resource.Drawable.WeekScheduleButtonGrey);
					}
					else
					{
						WeekList.Add("MONDAY");


						MondayButton.SetTextColor(Color.ParseColor("#ffffff"));
						MondayButton.SetBackgroundResource(Resource.Drawable.colorSelectedButton);
					}
					FilterWeekListData();
					GetAvailableTimesForRecurring();
				};

				TuesdayButton.Click += delegate
				{
					if (WeekList.Contains("TUESDAY"))
					{
						WeekList.Remove("TUESDAY");

						TuesdayButton.SetTextColor(Color.ParseColor("#000000"));
						TuesdayButton.SetBackgroundResource(Resource.Drawable.WeekScheduleButtonGrey);
					}
					else
					{
						WeekList.Add("TUESDAY");


						TuesdayButton.SetTextColor(Color.ParseColor("#ffffff"));
						TuesdayButton.SetBackgroundResource(Resource.Drawable.colorSelectedButton);
					}
					FilterWeekListData();
					GetAvailableTimesForRecurring();
				};

				WednesdayButton.Click += delegate
				{
					if (WeekList.Contains("WEDNESDAY"))
					{
						WeekList.Remove("WEDNESDAY");

						WednesdayButton.SetTextColor(Color.ParseColor("#000000"));
						WednesdayButton.SetBackgroundResource(Resource.Drawable.WeekScheduleButtonGrey);
					}
					else
					{
						WeekList.Add("WEDNESDAY");


						WednesdayButton.SetTextColor(Color.ParseColor("#ffffff"));
						WednesdayButton.SetBackgroundResource(Resource.Drawable.colorSelectedButton);
					}
					FilterWeekListData();
					GetAvailableTimesForRecurring();
				};

				ThursdayButton.Click += delegate
				{
					if (WeekList.Contains("THURSDAY"))
					{
						WeekList.Remove("THURSDAY");

						ThursdayButton.SetTextColor(Color.ParseColor("#000000"));
						ThursdayButton.SetBackgroundResource(Resource.Drawable.WeekScheduleButtonGrey);
					}
					else
					{
						WeekList.Add("THURSDAY");


						ThursdayButton.SetTextColor(Color.ParseColor("#ffffff"));
						ThursdayButton.SetBackgroundResource(Resource.Drawable.colorSelectedButton);
					}
					FilterWeekListData();
					GetAvailableTimesForRecurring();
				};


				FridayButton.Click += delegate
				{
					if (WeekList.Contains("FRIDAY"))
					{
						WeekList.Remove("FRIDAY");

						FridayButton.SetTextColor(Color.ParseColor("#000000"));
						FridayButton.SetBackgroundResource(Resource.Drawable.WeekScheduleButtonGrey);

					}
					else
					{
						WeekList.Add("FRIDAY");


						FridayButton.SetTextColor(Color.ParseColor("#ffffff"));
						FridayButton.SetBackgroundResource(Resource.Drawable.colorSelectedButton);
					}
					FilterWeekListData();
					GetAvailableTimesForRecurring();
				};

				SaturdayButton.Click += delegate
				{
					if (WeekList.Contains("SATURDAY"))
					{
						WeekList.Remove("SATURDAY");

						SaturdayButton.SetTextColor(Color.ParseColor("#000000"));
						SaturdayButton.SetBackgroundResource(Resource.Drawable.WeekScheduleButtonGrey);

					}
					else
					{
						WeekList.Add("SATURDAY");


						SaturdayButton.SetTextColor(Color.ParseColor("#ffffff"));
						SaturdayButton.SetBackgroundResource(Resource.Drawable.colorSelectedButton);
					}
					FilterWeekListData();
					GetAvailableTimesForRecurring();
				};

				CustomMonthlyDateLayout.Click += delegate
				{
					// The two monthly variants behave like radio buttons: showing one check mark
					// hides the other.
					CustomMonthlyDateCheckText.Visibility = ViewStates.Visible;
					CustomMonthlyWeekDayCheckText.Visibility = ViewStates.Invisible;
				};

				CustomMonthlyWeekDayLayout.Click += delegate
				{
					CustomMonthlyDateCheckText.Visibility = ViewStates.Invisible;
					CustomMonthlyWeekDayCheckText.Visibility = ViewStates.Visible;
				};

				CustomRepeatDay.Click += delegate
				{
					// An empty repeat interval is treated as 1 before opening the unit list or
					// date picker. The same default is applied in the handlers below.
					if (String.IsNullOrEmpty(CustomRepeatText.Text))
					{
						// Example: if the interval field is empty when the unit is tapped, it
						// becomes "1" before the popup opens.
						CustomRepeatText.Text = "1";
					}

					// The unit list opens here, and the choice is shown in CustomRepeatDay, which
					// starts as "day".
					LoadListPopup();
					
				};


				// close buttons

				FirstDayCloseButton.Click += delegate
				{
					// Every row close button puts the RecurringButton label back to "Recurring"
					// and rebuilds the option list through ReloadRecurringLayout, which drops any
					// summary picked before.
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				SecondDayCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				ThirdDayCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				FirstWeekDayCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				SecondWeekDayCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				ThirdWeekDayCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				FirstMonthCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				SecondMonthCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					ReloadRecurringLayout();
				};

				CustomLayoutCloseButton.Click += delegate
				{
					RecurringButton.Text = "Recurring";
					// The custom option is the only row with a text field, so its close button
					// also hides the soft keyboard tied to CustomRepeatText's window before the
					// layout is rebuilt.
					InputMethodManager imm1 = (InputMethodManager)GetSystemService(Context.InputMethodService);
					imm1.HideSoftInputFromWindow(CustomRepeatText.WindowToken, 0);
					ReloadRecurringLayout();
				};

				SecondDayTimeButton.Click += delegate
				{
					// Vm.SelectedDate is moved forward one day only while TimePickerForRecurring
					// runs, so the picker looks up slots for the second occurrence. It is then set
					// back from SelectedDate, so that field must still hold the original
					// appointment date or the main booking date drifts.
					Vm.SelectedDate = Vm.SelectedDate.AddDays(1);
					TimePickerForRecurring(SecondDayTimeButton);
					Vm.SelectedDate = SelectedDate;
				};

				ThirdDayDateButton.Click += delegate
				{
					// The daily end date, the weekly end date and the custom repeat date all use
					// dialog id 2. The dialog code decides which field receives the chosen date.
					Dialog dateDialog = onCreateDialog(2);
					dateDialog.Show();
				};

				SecondWeekdayTimeButton.Click += delegate
				{
					// Same temporary shift as the daily time button, here seven days ahead for the
					// next weekly occurrence. It is restored from SelectedDate right after the
					// picker call.
					Vm.SelectedDate = Vm.SelectedDate.AddDays(7);
					TimePickerForRecurring(SecondWeekdayTimeButton);
					Vm.SelectedDate = SelectedDate;
				};

				ThirdWeekdayDateButton.Click += delegate
				{
					Dialog dateDialog = onCreateDialog(2);
					dateDialog.Show();
				};

				SecondMonthTimeButton.Click += delegate
				{
					// Temporary one-month shift for the picker. AddMonths clamps to the last day
					// of a shorter month, so 31 Jan becomes 28 or 29 Feb. The date is restored
					// from SelectedDate right after.
					Vm.SelectedDate = Vm.SelectedDate.AddMonths(1);
					TimePickerForRecurring(SecondMonthTimeButton);
					Vm.SelectedDate = SelectedDate;
				};

				CustomRepeatDate.Click += delegate
				{
					if (String.IsNullOrEmpty(CustomRepeatText.Text))
					{
						CustomRepeatText.Text = "1";
					}
                   
					// Like the unit button, the date button defaults an empty interval to "1"
					// before opening the date dialog.
					Dialog dateDialog = onCreateDialog(2);
					dateDialog.Show();

				};


				// Touching the occurrence list also defaults an empty interval to 1.
				this.RecurringListLayout.Touch += (a, b) =>
	            {
					if (String.IsNullOrEmpty(CustomRepeatText.Text))
					{
						CustomRepeatText.Text = "1";
					}
				};

				CustomRepeatDateIcon.Click += delegate
			   {
				   if (String.IsNullOrEmpty(CustomRepeatText.Text))
				   {
					   CustomRepeatText.Text = "1";
				   }
				   Dialog dateDialog = onCreateDialog(2);
				   dateDialog.Show();

			   };

				// BringToFront raises the button above overlapping siblings in its parent, so it
				// is drawn on top and receives the touches.
				CancelButton.BringToFront();
				CancelButton.Click += delegate
				{
					InputMethodManager imm1 = (InputMethodManager)GetSystemService(Context.InputMethodService);
					imm1.HideSoftInputFromWindow(CustomRepeatText.WindowToken, 0);



					// Cancel resets the label and options only while the panel is open. It does
					// not change IsRecurringDialogOpen itself.
					if (IsRecurringDialogOpen)
					{
						RecurringButton.Text = "Recurring";
						ReloadRecurringLayout();
					}

				};

				// THIS BUTTON CLICK EVENT WORKS BOTH AS CANCEL AND SELECT BUTTON FOR RECURRING DIALOG

				SelectButton.Click += delegate
				{
					// The keyboard is hidden first because the custom interval field may still
					// have focus when the panel closes.
					InputMethodManager imm1 = (InputMethodManager)GetSystemService(Context.InputMethodService);
					imm1.HideSoftInputFromWindow(CustomRepeatText.WindowToken, 0);


				// Labels and the dialog toggle only apply when the occurrence list has entries.
				if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null && customAdapterForRecurringAppointment.RecurringList.Count > 0)
				{
						// Each LayoutId produces one label. Example: LayoutId 4 with a Tuesday and
						// "10:30" gives "Next Tuesday at 10:30". If LayoutId matches none of 1 to
						// 9, the label stays unchanged.
						if (LayoutId == 1)
						{
							RecurringButton.Text = "Next working day at " + Vm.SelectedAvailableTime;
						}

						if (LayoutId == 2)
						{
							if (!string.IsNullOrEmpty(SelectedRecurringTime))
							{
								RecurringButton.Text = "Next working day at " + SelectedRecurringTime;
							}
							else
							{
								// When no second time or end date was picked, the label shows the
								// literal word "null".
								RecurringButton.Text = "Next working day at null";
							}
						}

						if (LayoutId == 3)
						{
							if (SelectedRecurringDate != DateTime.MinValue)
							{
								// The end date is shown as two-digit day, short month name and
								// two-digit year.
								RecurringButton.Text = "Everyday at " + Vm.SelectedAvailableTime + " till " + SelectedRecurringDate.ToString("dd MMM yy");
							}
							else
							{
								RecurringButton.Text = "Everyday at " + Vm.SelectedAvailableTime + " till null";
							}
						}

						if (LayoutId == 4)
						{
							// The weekday comes from Vm.SelectedDate, the appointment's own date,
							// not from the next occurrence. It is the same day name seven days on.
							RecurringButton.Text = "Next " + Vm.SelectedDate.ToString("dddd") + " at " + Vm.SelectedAvailableTime;
						}

						if (LayoutId == 5)
						{
							if (!string.IsNullOrEmpty(SelectedRecurringTime))
							{
								RecurringButton.Text = "Next " + Vm.SelectedDate.ToString("dddd") + " at " + SelectedRecurringTime;
							}
							else
							{
								RecurringButton.Text = "Next " + Vm.SelectedDate.ToString("dddd") + " at null";
							}
						}

						if (LayoutId == 6)
						{
							if (SelectedRecurringDate != DateTime.MinValue)
							{
								RecurringButton.Text = "Every week on " + Vm.SelectedDate.ToString("dddd") + " at " + Vm.SelectedAvailableTime + " till " + SelectedRecurringDate.ToString("dd MMM yy");
							}
							else
							{
								RecurringButton.Text = "Every week on " + Vm.SelectedDate.ToString("dddd") + " at " + Vm.SelectedAvailableTime + " till null";
							}
						}

						if (LayoutId == 7)
						{
							// AddSuffix formats the day number with an ordinal ending. The same
							// helper fills the monthly row labels when the panel opens.
							RecurringButton.Text = "Next month on " + AddSuffix(Vm.SelectedDate) + " at " + Vm.SelectedAvailableTime;
						}

						if (LayoutId == 8)
						{
							if (!string.IsNullOrEmpty(SelectedRecurringTime))
							{
								RecurringButton.Text = "Next month on " + AddSuffix(Vm.SelectedDate) + " at " + SelectedRecurringTime;
							}
							else
							{
								RecurringButton.Text = "Next month on " + AddSuffix(Vm.SelectedDate) + " at null";
							}
						}

						if (LayoutId == 9)
						{
							// The custom option's label does not describe the chosen interval or
							// days.
							RecurringButton.Text = "Custom Repeat";
						}

						// The same button closes the dialog when it is open and reopens it when it
						// is closed, as the comment above says.
						if (IsRecurringDialogOpen)
						{
							IsRecurringDialogOpen = false;

							RecurringDialogLayout.Animate().TranslationY(screenWidth).WithEndAction(new EndAnimation(RecurringDialogLayout));
						}
						else
						{
							IsRecurringDialogOpen = true;

							RecurringDialogLayout.TranslationY = screenHeight;
							RecurringDialogLayout.Visibility = ViewStates.Visible;
							RecurringDialogLayout.Animate().TranslationY(0);
						}
				}
					


					//ADD_ON DEFAULT VALUES
					Vm.AppointmentAddonSum = 0;
					ServiceAddOnAmountText.Visibility = ViewStates.Invisible;
					ScissorIcon.Visibility = ViewStates.Visible;
					EnterDiscountCodeLayout.Visibility = ViewStates.Visible;
					DiscountAppliedLayout.Visibility = ViewStates.Gone;
					// Everything from here runs on every Select press, even with an empty
					// occurrence list. Any applied discount code is cleared and its amount and
					// value reset to zero, so totals are recomputed without a discount.
					Vm.DiscountAmt = 0;
					Vm.DiscountValue = 0;
					DiscountOfferCodeText.Text = "";



					// When recurring occurrences exist, tax is computed over the whole list,
					// otherwise over the single appointment. This same branch is used by both
					// quantity buttons.
					if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null && customAdapterForRecurringAppointment.RecurringList.Count > 0)
					{
						Vm.CalculateTax(customAdapterForRecurringAppointment.RecurringList, true);
					}
					else
					{
						Vm.CalculateTax();
					}
					ReloadTaxList();
				};


				GrandTotalLayout.Click += delegate
				{
					// The grand-total row toggles the discount and add-on panel. Opening it starts
					// a fetch, while closing it only slides the panel away.
					if (IsDiscountDialogOpen)
					{
						IsDiscountDialogOpen = false;

						CustomDialogForDiscountLayout.Animate().TranslationY(screenWidth).WithEndAction(new EndAnimation(CustomDialogForDiscountLayout));
					}
					else
					{
						IsDiscountDialogOpen = true;

						// The loading overlay is shown on the UI thread before the worker starts.
						// Both the success path and the failure path hide it again inside
						// RunOnUiThread.
						_loadingLayout.Visibility = ViewStates.Visible;
						// Add-ons are fetched on a background thread. All view changes go through
						// RunOnUiThread, and any exception shows a generic alert.
						var thread1 = new Thread(new ThreadStart(() =>

					{
						try
						{
							// GetServiceAddOns runs on the worker thread. The add-on lists and
							// sums it leaves in Vm are read only inside the RunOnUiThread block
							// that follows.
							Vm.GetServiceAddOns();
							RunOnUiThread(() =>
							{
								// With no service add-ons the section is hidden. The amount line
								// is only written when the add-on sum is non-zero, suffixed with "
								// * quantity" when quantity is above 1.
								if (Vm.AppointmentAddonsList.Count == 0)
								{
									ServiceAddOnLayout.Visibility = ViewStates.Gone;
								}
								else
								{
									if (Vm.AppointmentAddonSum != 0)
									{
										if (Vm.Quantity > 1)
										{
											// Example: a sum of 12.5 and quantity 2 shows the
											// currency symbol followed by "12.50 * 2". With
											// quantity 1 it shows the symbol and "12.50".
											ServiceAddOnAmountText.Text = MainApp.CurrencySymbol + String.Format("{0:0.00}", Vm.AppointmentAddonSum) + " * " + Vm.Quantity;
										}
										else
										{
											ServiceAddOnAmountText.Text = MainApp.CurrencySymbol + String.Format("{0:0.00}", Vm.AppointmentAddonSum);
										}
									}

								}


								// Order add-ons are checked on their own, so one section can be
								// hidden while the other stays.
								if (Vm.OrderAddonsList.Count == 0)
								{
									OrderAddOnLayout.Visibility = ViewStates.Gone;
								}

								// The tax list is refreshed with the new add-on data before the
								// panel slides into view.
								UpdateTaxList();



								// The panel uses the same slide-up as the recurring panel: it is
								// moved down by the screen height, made visible, then animated to
								// 0.
								CustomDialogForDiscountLayout.TranslationY = screenHeight;
								CustomDialogForDiscountLayout.Visibility = ViewStates.Visible;
								CustomDialogForDiscountLayout.Animate().TranslationY(0);

							// With recurring occurrences the add-on button opens the appointment
							// list instead. ServiceAddOnButton's click handler tells the two apart
							// by comparing this exact text.
							if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null && customAdapterForRecurringAppointment.RecurringList.Count > 0)
							{
								ServiceAddOnButton.Text = "Appointment List";
							}
							else
							{
								ServiceAddOnButton.Text = "Service AddOns";
							}
							_loadingLayout.Visibility = ViewStates.Gone;
						});
						}
						catch (Exception)
						{
							RunOnUiThread(() =>
							{
								// On failure the open flag is reset, so the next tap on the grand
								// total tries the fetch again instead of taking the close branch.
								_loadingLayout.Visibility = ViewStates.Gone;
								IsDiscountDialogOpen = false;
								JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something Went Wrong...\n Try After Sometime");
							});
						}
					}));

						thread1.Start();
					}
				};


				DiscountDialogCloseButton.Click += delegate
				{
					// The close button only acts when the panel is open, so repeated taps do not
					// start a second slide-out.
					if (IsDiscountDialogOpen)
					{
						IsDiscountDialogOpen = false;

						CustomDialogForDiscountLayout.Animate().TranslationY(screenWidth).WithEndAction(new EndAnimation(CustomDialogForDiscountLayout));
					}
				};

				EnterDiscountCodeLayout.Click += delegate
				{
					// Once this layout is Gone it cannot receive taps. DiscountCancelButton and
					// the Select reset are what make it visible again.
					if (EnterDiscountCodeLayout.Visibility == ViewStates.Visible)
					{
						EnterDiscountCodeLayout.Visibility = ViewStates.Gone;
					}
					else
					{
						EnterDiscountCodeLayout.Visibility = ViewStates.Visible;
					}

				};

				ChangeDiscountCodeButton.Click += delegate
				{
					// Changing the code clears the applied-discount view and DiscountAmt, then
					// refreshes the tax list. DiscountValue is left as it is here, unlike the
					// reset on Select.
					DiscountAppliedLayout.Visibility = ViewStates.Gone;
					ScissorIcon.Visibility = ViewStates.Visible;
					DiscountOfferCodeText.Text = "";
					Vm.DiscountAmt = 0;
					UpdateTaxList();

				};

				DiscountApplyButton.Click += delegate
				{
					InputMethodManager imm1 = (InputMethodManager)GetSystemService(Context.InputMethodService);
					imm1.HideSoftInputFromWindow(DiscountOfferCodeText.WindowToken, 0);
					// The keyboard is dismissed before ApplyDiscountCode runs, so any alert or
					// result it shows is not covered by the keyboard.
					ApplyDiscountCode();
				};

				// With Done as the IME action, the keyboard shows a Done key. No editor-action
				// handler is attached here, so applying a code still needs the Apply button.
				DiscountOfferCodeText.ImeOptions = Android.Views.InputMethods.ImeAction.Done;

				DiscountCancelButton.Click += delegate
				{
					InputMethodManager imm1 = (InputMethodManager)GetSystemService(Context.InputMethodService);
					imm1.HideSoftInputFromWindow(DiscountOfferCodeText.WindowToken, 0);
					if (EnterDiscountCodeLayout.Visibility == ViewStates.Gone)
					{
						EnterDiscountCodeLayout.Visibility = ViewStates.Visible;
					}
				};

				ServiceAddOnLayout.Click += delegate
				{
					// The add-on screens use request code 2, not 1, and take the model through
					// JsonConvertionHelper instead of the "ObjectString" extra.
					Intent intent = new Intent(this, typeof(AddAppointmentAddOnList));
					// The extra key tells the add-on list which kind to show: "ServiceAddOns" here
					// and "OrderAddOns" for the order row and button.
					intent.PutExtra("ServiceAddOns", JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm));
					StartActivityForResult(intent, 2);


				};

				OrderAddOnLayout.Click += delegate
				{
					Intent intent = new Intent(this, typeof(AddAppointmentAddOnList));
					intent.PutExtra("OrderAddOns", JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm));
					StartActivityForResult(intent, 2);
				};

				ServiceAddOnButton.Click += delegate
				{
					// This must match the text set when the discount dialog opens.
					if(ServiceAddOnButton.Text=="Appointment List")
					{
						// The appointment list screen gets the model under the same
						// "ServiceAddOns" key as the service add-on list.
						Intent intent = new Intent(this, typeof(AddOnAppointmentListActivity));
						intent.PutExtra("ServiceAddOns", JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm));
						StartActivityForResult(intent, 2);
					}
					else
					{
						Intent intent = new Intent(this, typeof(AddAppointmentAddOnList));
						intent.PutExtra("ServiceAddOns", JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm));
						StartActivityForResult(intent, 2);
					}

				};

				OrderAddOnButton.Click += delegate
				{
					// The button does the same as tapping the order add-on row, so both entry
					// points return through request code 2.
					Intent intent = new Intent(this, typeof(AddAppointmentAddOnList));
					intent.PutExtra("OrderAddOns", JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm));
					StartActivityForResult(intent, 2);
				};

	            // after text change event
	            CustomRepeatText.AfterTextChanged += delegate
	            {
		            // Any change to the repeat interval drops the generated occurrences and the
		            // end date, so stale dates never stay on screen.
		            CustomRepeatText.FocusableInTouchMode = true;
		            // Focus is requested on every change, which keeps the interval field focused
		            // while its value is edited.
		            CustomRepeatText.RequestFocus();
		            SelectedRecurringDate = DateTime.MinValue;
		            Vm.recurringOptionList.Clear();
		            // Clearing the shared option list also empties anything built from it by the
		            // recurring options, and the check below keeps a null adapter or list from
		            // throwing.
		            if (customAdapterForRecurringAppointment != null)
		            {
			            if (customAdapterForRecurringAppointment.RecurringList != null)
			            {
				            // The adapter is pointed at the same list instance just cleared, so it
				            // shows empty.
				            customAdapterForRecurringAppointment.RecurringList = Vm.recurringOptionList;
				            customAdapterForRecurringAppointment.NotifyDataSetChanged();
			            }
		            }
		            // The date button text goes back to its placeholder, because the end date was
		            // just reset to MinValue.
		            CustomRepeatDate.Text = "date";
	            };
	        }
	    }
}
