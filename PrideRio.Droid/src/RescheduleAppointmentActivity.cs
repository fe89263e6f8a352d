/*
 * Lets the user move an existing appointment to another staff member, date and start time, or give
 * it a custom end time and quantity. OnCreate calls InitializeComponents to bind the views and
 * create the view models, then a delayed runnable reads the appointment JSON from the intent and
 * SetValues fills the form. Click handlers open a staff picker activity (answered in
 * OnActivityResult), a date picker and two time-list dialogs, all writing into the shared Vm and
 * into fields such as SelectedEndTime, TimeDifference and quantityCount. RescheduleAppointment
 * checks the form, calls Vm.RescheduleAppointment on a background thread and returns the updated
 * appointment to the caller on the UI thread.
 */
using System;
using System.Linq;
using PrideRio.Core.Helpers;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using Java.Util;

namespace PrideRio.Droid
{
	/// <summary>
	/// Screen state is held in the fields below. The handlers wired in OnCreate read and write
	/// these fields, so they need InitializeComponents to have run first.
	/// </summary>
	[Activity(Theme = "@android:style/Theme.NoTitleBar", Label = "RescheduleAppointmentActivity")]
	public class RescheduleAppointmentActivity : Activity
	{
		/// <summary>
		/// Holds the appointment being rescheduled and the chosen staff, date and time. It supplies
		/// the start and end slot lists, and it is the view model whose RescheduleAppointment call
		/// does the actual change.
		/// </summary>
		public RescheduleAppointmentViewModel Vm;
		/// <summary>
		/// Used only to carry data to SelectStaffActivity as JSON. Its SelectedService is refreshed
		/// from the current appointment before each launch.
		/// </summary>
		public AppointmentCreateViewModel appointmentCreateViewModel;
		/// <summary>
		/// The runnable gives this object's CurrentAppointment the same Appointment instance as
		/// Vm.CurrentAppointment. On success it is serialized and handed back to the caller.
		/// </summary>
		public SingleAppointmentViewModel singleAppointmentViewModelObject;
		/// <summary>
		/// Both adapters are rebuilt each time their dialog opens. When the view model returns a
		/// null list, the adapter from the previous opening, or null, is bound instead.
		/// </summary>
		public CustomAdapterForTimeList customAdapterForTimeList;
		public CustomAdapterForTimeList customAdapterForEndTimeList;
		private TextView _staffLabel, _backTemplateText, _quantityText, _serviceNameText, _staffNameText, _selectedDateText, _selectServiceImage, _selectStaffImage, _selectStaffArrowImage, _selectDateImage, _selectTimeImage, _selectTimeText, _rescheduleTextImage, _quantityLabel;
		private Button _rescheduleAppointmentButton, _backButton, _pickTimeButton, _reduceQuantityView, _addQuantityView, _notificationButton;
		/// <summary>
		/// This is the only id that onCreateDialog handles; any other id gives null.
		/// </summary>
		private const int DATE_DIALOG_ID = 1;
		/// <summary>
		/// Seeds the date picker. SetValues sets it from Vm.SelectedDate and OnDateSet sets it from
		/// the user's pick.
		/// </summary>
		private DateTime _currentDate;
		private RelativeLayout _serviceLayout, _backButtonLayout, _loadingLayout, _quantityLayout;
		private LinearLayout _staffLayout, _arrowStartlinearLayout, _arrowEndlinearLayout, _selectedTimeLinearLayout, _selectedDateLinearLayout;
		private ProgressDialog progress;
		private string singleAppointmentViewModelObjectString;
		private string appointmentObjectString;
		private string customerFullName;
		private RelativeLayout SelectedEndTimeLinearLayout, EditBookingDurationLayout, EndTimeLinearLayout;
		private TextView TimePointerView, DatePointerView, StaffPointerView, ServicePointerView, SelectEndTimeImage, SelectEndTimeText, EndTimePointerView;
		private Button EditBookingDurationButton, EditBookingDurationIcon, EndTimeCloseIcon;
		private CheckBox EmailCheckBox;
		/// <summary>
		/// Starts at 1 in InitializeComponents and is then copied from the appointment in
		/// SetValues. The reduce button never takes it below 1, and the add button has no upper
		/// limit.
		/// </summary>
		private int quantityCount;
		private LocalNotification LocalNotification;
		/// <summary>
		/// IsCustomReschedule is true only while the end-time panel is open. IsGroupBooking comes
		/// from the intent extra and is cleared for a reschedule that is not custom.
		/// </summary>
		bool IsSetReminder, IsCustomReschedule, IsGroupBooking;
		/// <summary>
		/// The appointment's original length in minutes, computed once in SetValues. For example, a
		/// 10:00 to 11:30 booking gives 90.
		/// </summary>
		private double TimeDifference;
		/// <summary>
		/// Either the picked start time plus TimeDifference, set when the start-time dialog closes,
		/// or a slot's EndTime chosen in the end-time dialog.
		/// </summary>
		DateTime SelectedEndTime;
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.RescheduleAppointment);

			// Must come before the handlers below, because every handler reads the view fields
			// this call assigns.
			InitializeComponents();

			// The loading panel covers the form until the runnable has read the intent. The
			// Handler is tied to this UI thread, so the runnable runs here about 100 ms later and
			// hides the panel itself.
			_loadingLayout.Visibility = ViewStates.Visible;
			Handler h = new Handler();
			h.PostDelayed(new RunnableImplementationForReschedule(this), 100);

			// Each focus handler shows a pointer beside the focused row and slides it in from -20
			// to 0 over 100 ms. PointerEndAnimation1 and PointerEndAnimation2 then add a small
			// bounce. The service row and the end-time row only toggle their pointer.
			_serviceLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					ServicePointerView.Visibility = ViewStates.Visible;
					ServicePointerView.TranslationX = -20;
					ServicePointerView.Animate()
						.TranslationXBy(-20)
						.TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServicePointerView));
				}
				else
				{
					ServicePointerView.Visibility = ViewStates.Invisible;
				}
			};
			// The staff, time and date rows also switch to the selected background and black text
			// when they gain focus, and back to white text when they lose it.
			_staffLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					StaffPointerView.Visibility = ViewStates.Visible;
					StaffPointerView.TranslationX = -20;
					StaffPointerView.Animate()
						.TranslationXBy(-20)
						.TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(StaffPointerView));
					_staffLayout.SetBackgroundResource(Resource.Drawable.DetailsSelectedRowNeatMsdarkgreen);
					_selectStaffImage.SetTextColor(Android.Graphics.Color.Black);
					_staffLabel.SetTextColor(Android.Graphics.Color.Black);
					_staffNameText.SetTextColor(Android.Graphics.Color.Black);
				}
				else
				{
					StaffPointerView.Visibility = ViewStates.Invisible;
					_staffLayout.SetBackgroundResource(Resource.Drawable.DetailsUnSelectedRowNeatMsdarkgreen);
					_selectStaffImage.SetTextColor(Android.Graphics.Color.White);
					_staffNameText.SetTextColor(Android.Graphics.Color.White);
					_staffLabel.SetTextColor(Android.Graphics.Color.White);
				}
			};

			_selectedTimeLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					TimePointerView.Visibility = ViewStates.Visible;
					TimePointerView.TranslationX = -20;
					TimePointerView.Animate()
						.TranslationXBy(-20)
						.TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(TimePointerView));
					_selectedTimeLinearLayout.SetBackgroundResource(Resource.Drawable.DetailsSelectedRowNeatMsdarkgreen);
					_selectTimeImage.SetTextColor(Android.Graphics.Color.Black);
					_selectTimeText.SetTextColor(Android.Graphics.Color.Black);
				}
				else
				{
					TimePointerView.Visibility = ViewStates.Invisible;
					_selectedTimeLinearLayout.SetBackgroundResource(Resource.Drawable.DetailsUnSelectedRowNeatMsdarkgreen);
					_selectTimeImage.SetTextColor(Android.Graphics.Color.White);
					_selectTimeText.SetTextColor(Android.Graphics.Color.White);
				}
			};

			SelectedEndTimeLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					EndTimePointerView.Visibility = ViewStates.Visible;
					EndTimePointerView.TranslationX = -20;
					EndTimePointerView.Animate()
						.TranslationXBy(-20)
						.TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(EndTimePointerView));
				}
				else
				{
					EndTimePointerView.Visibility = ViewStates.Invisible;
				}
			};

			_selectedDateLinearLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
			{
				if (e.HasFocus)
				{
					DatePointerView.Visibility = ViewStates.Visible;
					DatePointerView.TranslationX = -20;
					DatePointerView.Animate()
						.TranslationXBy(-20)
						.TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(DatePointerView));
					_selectedDateLinearLayout.SetBackgroundResource(Resource.Drawable.DetailsSelectedRowNeatMsdarkgreen);
					_selectDateImage.SetTextColor(Android.Graphics.Color.Black);
					_selectedDateText.SetTextColor(Android.Graphics.Color.Black);
				}
				else
				{
					DatePointerView.Visibility = ViewStates.Invisible;
					_selectedDateLinearLayout.SetBackgroundResource(Resource.Drawable.DetailsUnSelectedRowNeatMsdarkgreen);
					_selectDateImage.SetTextColor(Android.Graphics.Color.White);
					_selectedDateText.SetTextColor(Android.Graphics.Color.White);
				}
			};

			// All three staff triggers do the same thing: focus the staff row, copy the current
			// service into appointmentCreateViewModel and start SelectStaffActivity with request
			// code 1. The result comes back in OnActivityResult.
			_staffNameText.Click += (s, arg) =>
			{
				_staffLayout.FocusableInTouchMode = true;
				_staffLayout.RequestFocus();

				if (Vm.CurrentAppointment != null)
				{
					if (Vm.CurrentAppointment.Service != null)
					{
						appointmentCreateViewModel.SelectedService = Vm.CurrentAppointment.Service;
					}
				}
				string staffViewModelString = JsonConvert.SerializeObject(appointmentCreateViewModel, Formatting.Indented);
				Intent intent = new Intent(this, typeof(SelectStaffActivity));
				intent.PutExtra("ObjectString", staffViewModelString);
				this.StartActivityForResult(intent, 1);
			};

			_staffLayout.Click += (s, arg) =>
			{
				_staffLayout.FocusableInTouchMode = true;
				_staffLayout.RequestFocus();

				if (Vm.CurrentAppointment != null)
				{
					if (Vm.CurrentAppointment.Service != null)
					{
						appointmentCreateViewModel.SelectedService = Vm.CurrentAppointment.Service;
					}
				}
				string staffViewModelString = JsonConvert.SerializeObject(appointmentCreateViewModel, Formatting.Indented);
				Intent intent = new Intent(this, typeof(SelectStaffActivity));
				intent.PutExtra("ObjectString", staffViewModelString);
				this.StartActivityForResult(intent, 1);
			};

			_selectStaffArrowImage.Click += (s, arg) =>
			{
				_staffLayout.FocusableInTouchMode = true;
				_staffLayout.RequestFocus();

				if (Vm.CurrentAppointment != null)
				{
					if (Vm.CurrentAppointment.Service != null)
					{
						appointmentCreateViewModel.SelectedService = Vm.CurrentAppointment.Service;
					}
				}
				string staffViewModelString = JsonConvert.SerializeObject(appointmentCreateViewModel, Formatting.Indented);
				Intent intent = new Intent(this, typeof(SelectStaffActivity));
				intent.PutExtra("ObjectString", staffViewModelString);
				this.StartActivityForResult(intent, 1);
				_staffLayout.FocusableInTouchMode = true;
				_staffLayout.RequestFocus();
			};

			// The time row and its text both open the start-time list dialog.
			_selectedTimeLinearLayout.Click += (object sender, EventArgs e) =>
			{
				LoadTimePickerDialog();
			};

			_selectTimeText.Click += (object sender, EventArgs e) =>
			{
				LoadTimePickerDialog();
			};

			// The count shown on screen is what RescheduleAppointment sends and what is written
			// back into the returned appointment.
			_addQuantityView.Click += (a, b) =>
			{
				quantityCount = quantityCount + 1;
				_quantityText.Text = quantityCount.ToString();
			};
			_reduceQuantityView.Click += (a, b) =>
			{
				if (quantityCount > 1)
				{
					quantityCount = quantityCount - 1;
				}
				_quantityText.Text = quantityCount.ToString();
			};

			// onCreateDialog builds a new date picker on every tap, seeded with _currentDate.
			this._selectedDateLinearLayout.Click += (a, b) =>
			{
				_selectedDateLinearLayout.FocusableInTouchMode = true;
				_selectedDateLinearLayout.RequestFocus();
				this.onCreateDialog(DATE_DIALOG_ID).Show();
			};

			this._selectedDateText.Click += (a, b) =>
			{
				_selectedDateLinearLayout.FocusableInTouchMode = true;
				_selectedDateLinearLayout.RequestFocus();
				this.onCreateDialog(DATE_DIALOG_ID).Show();
			};

			_rescheduleAppointmentButton.Click += (a, b) =>
			{
				RescheduleAppointment();
			};

			_backButton.Click += (a, b) =>
			{
				OnBackPressed();
			};

			// Flips IsReminderSet on the shared appointment: red text means set, light grey means
			// off. InitializeComponents hides this button (Gone), so this handler runs only if the
			// button is made visible.
			_notificationButton.Click += (a, b) =>
			{
				if (Vm.CurrentAppointment.IsReminderSet)
				{
					Vm.CurrentAppointment.IsReminderSet = false;
					_notificationButton.SetTextColor(Color.ParseColor("#E0E0E0"));
				}
				else
				{
					Vm.CurrentAppointment.IsReminderSet = true;
					_notificationButton.SetTextColor(Color.Red);
				}
				IsSetReminder = Vm.CurrentAppointment.IsReminderSet;
			};

			// Enters custom mode. The end-time panel is shown, and service, staff, date, time and
			// quantity are disabled and dimmed, so only the end time can change.
			// IsCustomReschedule changes which fields RescheduleAppointment fills.
			EditBookingDurationButton.Click += (a, b) =>
			{
				EndTimeLinearLayout.Visibility = ViewStates.Visible;
				EditBookingDurationLayout.Visibility = ViewStates.Gone;

				_serviceLayout.Enabled = false;
				_staffLayout.Enabled = false;
				_selectedDateLinearLayout.Enabled = false;
				_selectedTimeLinearLayout.Enabled = false;
				_serviceNameText.Enabled = false;
				_staffNameText.Enabled = false;
				_selectedDateText.Enabled = false;
				_selectTimeText.Enabled = false;
				_addQuantityView.Enabled = false;
				_reduceQuantityView.Enabled = false;

				_serviceNameText.Alpha = 0.7f;
				_staffNameText.Alpha = 0.7f;
				_selectedDateText.Alpha = 0.7f;
				_selectTimeText.Alpha = 0.7f;
				_quantityLayout.Alpha = 0.7f;
				IsCustomReschedule = true;
			};

			// Same as the edit-duration button: the icon enters custom mode in the same way.
			EditBookingDurationIcon.Click += (a, b) =>
			{
				EndTimeLinearLayout.Visibility = ViewStates.Visible;
				EditBookingDurationLayout.Visibility = ViewStates.Gone;

				_serviceLayout.Enabled = false;
				_staffLayout.Enabled = false;
				_selectedDateLinearLayout.Enabled = false;
				_selectedTimeLinearLayout.Enabled = false;
				_serviceNameText.Enabled = false;
				_staffNameText.Enabled = false;
				_selectedDateText.Enabled = false;
				_selectTimeText.Enabled = false;
				_addQuantityView.Enabled = false;
				_reduceQuantityView.Enabled = false;

				_serviceNameText.Alpha = 0.7f;
				_staffNameText.Alpha = 0.7f;
				_selectedDateText.Alpha = 0.7f;
				_selectTimeText.Alpha = 0.7f;
				_quantityLayout.Alpha = 0.7f;
				IsCustomReschedule = true;
			};

			// Leaves custom mode and re-enables every control disabled above. The end time then
			// comes again from start time plus TimeDifference when the start-time dialog closes.
			EndTimeCloseIcon.Click += (a, b) =>
			{
				EndTimeLinearLayout.Visibility = ViewStates.Gone;
				EditBookingDurationLayout.Visibility = ViewStates.Visible;

				_serviceLayout.Enabled = true;
				_staffLayout.Enabled = true;
				_selectedDateLinearLayout.Enabled = true;
				_selectedTimeLinearLayout.Enabled = true;
				_serviceNameText.Enabled = true;
				_staffNameText.Enabled = true;
				_selectedDateText.Enabled = true;
				_selectTimeText.Enabled = true;
				_addQuantityView.Enabled = true;
				_reduceQuantityView.Enabled = true;

				_serviceNameText.Alpha = 1.0f;
				_staffNameText.Alpha = 1.0f;
				_selectedDateText.Alpha = 1.0f;
				_selectTimeText.Alpha = 1.0f;
				_quantityLayout.Alpha = 1.0f;
				IsCustomReschedule = false;
			};
			// The end-time text and row both open the end-time list dialog.
			SelectEndTimeText.Click += (a, b) =>
			{
				LoadEndTimePickerDialog();
			};
			SelectedEndTimeLinearLayout.Click += (a, b) =>
			{
				LoadEndTimePickerDialog();
			};
		}

		/// <summary>
		/// Builds a new dialog on each call. It fetches start slots synchronously through
		/// Vm.GetAvailableTimes, records a tapped slot in Vm, and on close copies the pick to the
		/// label and works out the end time.
		/// </summary>
		private void LoadTimePickerDialog()
		{
			_selectedTimeLinearLayout.FocusableInTouchMode = true;
			_selectedTimeLinearLayout.RequestFocus();
			// The row is disabled while the dialog is open so a second tap cannot open another
			// dialog. It is re-enabled on close or cancel, or when the times cannot be fetched.
			_selectedTimeLinearLayout.Enabled = false;
			_selectTimeText.Enabled = false;
			var view = LayoutInflater.Inflate(Resource.Layout.TimeDialog, null, false);
			// Cancelling the dialog (for example with Back) only re-enables the row; the start
			// time and end time already stored are left unchanged.
			var dialog = new Dialog(this, Resource.Style.MyAlertDialogStyle);
			dialog.SetContentView(view);
			dialog.CancelEvent += delegate (object a, EventArgs b) {
				_selectTimeText.Enabled = true;
				_selectedTimeLinearLayout.Enabled = true;
			};
			var displayMetrics = new Android.Util.DisplayMetrics();
			this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			int width = displayMetrics.WidthPixels;
			int height = displayMetrics.HeightPixels;
			dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, width);
			var titleList = view.FindViewById<ListView>(Resource.Id.timeList);
			var closeView = view.FindViewById<Button>(Resource.Id.closeView);
			try
			{
				// The fetch runs on the UI thread. If it throws, the dialog is never shown, the
				// error dialog appears and the row is enabled again.
				Vm.GetAvailableTimes();
				if (Vm.AvailableTimeList != null)
				{
					// An empty list gives an empty adapter, so no time of an earlier date is shown.
					customAdapterForTimeList = new CustomAdapterForTimeList(this, Resource.Layout.CustomerRow, Vm.AvailableTimeList, false);
				}
				titleList.Adapter = customAdapterForTimeList;
				dialog.Show();
			}
			catch (Exception ex)
			{
				string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
				ShowIntrenetConnectionDialog(message);
				_loadingLayout.Visibility = ViewStates.Gone;
				_selectTimeText.Enabled = true;
				_selectedTimeLinearLayout.Enabled = true;
			}

			// Handlers are attached even after a failed fetch, but since that dialog is never
			// shown they cannot fire. A position maps straight to an index in AvailableTimeList.
			titleList.ItemClick += (s, e1) =>
			{
				try
				{
					AvailableTime availableTime = Vm.AvailableTimeList.ElementAtOrDefault(e1.Position);
					// Any exception in this block is swallowed, so a failed pick leaves the
					// previous SelectedAvailableTime and StartTime in place.
					DateTime dt = availableTime.StartTime;
					customAdapterForTimeList.setSelectedIndex(e1.Position);
					AvailableTime nextTimeSlot = Vm.AvailableTimeList.ElementAtOrDefault(e1.Position + 1);
					// The stored string is later re-parsed with the selected date, so its format
					// must stay "hh:mm tt" (24-hour when the culture has no AM/PM designator).
					Vm.SelectedAvailableTime = dt.ToString(DateTimeHelper.PickedTimeFormat("hh:mm tt")).ToUpper();
					// Writes the start time into the shared Appointment, which
					// singleAppointmentViewModelObject also sees.
					Vm.CurrentAppointment.StartTime = dt;
				}
				catch { }
			};

			closeView.Click += (a, b) =>
			{
				_selectTimeText.Text = Vm.SelectedAvailableTime;
				// Joins the selected date's short-date text with the picked time and parses the
				// result in the current culture, then adds the duration. For example, a pick of
				// 10:00 AM with TimeDifference 90 gives 11:30 AM on the selected date.
				SelectedEndTime = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime).AddMinutes(TimeDifference);
				SelectEndTimeText.Text = SelectedEndTime.ToString("hh:mm tt");
				dialog.Dismiss();
				_selectTimeText.Enabled = true;
				_selectedTimeLinearLayout.Enabled = true;
			};
		}

		/// <summary>
		/// Works like the start-time dialog, but lists Vm.AvailableEndTimeList (adapter flag true).
		/// A tapped slot's EndTime becomes SelectedEndTime directly, with no duration arithmetic.
		/// </summary>
		private void LoadEndTimePickerDialog()
		{
			SelectedEndTimeLinearLayout.FocusableInTouchMode = true;
			SelectedEndTimeLinearLayout.RequestFocus();
			SelectedEndTimeLinearLayout.Enabled = false;
			SelectEndTimeText.Enabled = false;
			var view = LayoutInflater.Inflate(Resource.Layout.TimeDialog, null, false);
			var dialog = new Dialog(this, Resource.Style.MyAlertDialogStyle);
			dialog.SetContentView(view);
			// Cancelling re-enables the end-time row and keeps the previous SelectedEndTime.
			dialog.CancelEvent += delegate (object a, EventArgs b) {
				SelectEndTimeText.Enabled = true;
				SelectedEndTimeLinearLayout.Enabled = true;
			};
			var displayMetrics = new Android.Util.DisplayMetrics();
			this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			int width = displayMetrics.WidthPixels;
			int height = displayMetrics.HeightPixels;
			dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, width);
			var titleList = view.FindViewById<ListView>(Resource.Id.timeList);
			var closeView = view.FindViewById<Button>(Resource.Id.closeView);
			try
			{
				// On failure the dialog is not shown and the end-time controls are enabled again.
				Vm.GetAvailableEndTimes();
				if (Vm.AvailableEndTimeList != null)
				{
					customAdapterForEndTimeList = new CustomAdapterForTimeList(this, Resource.Layout.CustomerRow, Vm.AvailableEndTimeList, true);
				}
				titleList.Adapter = customAdapterForEndTimeList;
				dialog.Show();
			}
			catch (Exception ex)
			{
				string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
				ShowIntrenetConnectionDialog(message);
				_loadingLayout.Visibility = ViewStates.Gone;
				SelectEndTimeText.Enabled = true;
				SelectedEndTimeLinearLayout.Enabled = true;
			}

			titleList.ItemClick += (s, e1) =>
			{
				try
				{
					AvailableTime availableTime = Vm.AvailableEndTimeList.ElementAtOrDefault(e1.Position);
					customAdapterForEndTimeList.setSelectedIndex(e1.Position);
					AvailableTime nextTimeSlot = Vm.AvailableEndTimeList.ElementAtOrDefault(e1.Position);
					// Errors here are swallowed, so SelectedEndTime keeps its previous value.
					SelectedEndTime = nextTimeSlot.EndTime;
				}
				catch { }
			};

			closeView.Click += (a, b) =>
			{
				// Shows whatever SelectedEndTime holds, so closing without a tap shows the end
				// time already set.
				SelectEndTimeText.Text = SelectedEndTime.ToString("hh:mm tt").ToUpper();
				dialog.Dismiss();
				SelectEndTimeText.Enabled = true;
				SelectedEndTimeLinearLayout.Enabled = true;
			};
		}

		/// <summary>
		/// Checks the form on the UI thread, then runs the network call on a new background thread.
		/// Every view change afterwards goes through RunOnUiThread.
		/// </summary>
		private void RescheduleAppointment()
		{
			// The time label is cleared whenever the staff (OnActivityResult) or the date
			// (OnDateSet) changes, so this check forces a new time pick after either change.
			if (_selectTimeText.Text == "")
			{
				JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select Available Time.");
				return;
			}

			if (Vm.SelectedStaff == null)
			{
				JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Please select Staff.");
				return;
			}

			_loadingLayout.Visibility = ViewStates.Visible;

			new Thread(new ThreadStart(() =>
			{
				try
				{
					// In custom mode the end time goes to Vm.SelectedAvailableEndTime and the
					// quantity onto the appointment. Otherwise the end time is written to the
					// appointment and the group-booking flag is cleared.
					if(IsCustomReschedule)
					{
						Vm.SelectedAvailableEndTime = SelectedEndTime;
						Vm.CurrentAppointment.Quantity = quantityCount;
					}
					else
					{
						IsGroupBooking = false;
						Vm.CurrentAppointment.EndTime = SelectedEndTime;
					}
					Vm.Email = EmailCheckBox.Checked;
					// Vm.Result is read on the UI thread right after this returns, so it must hold
					// the outcome of this call.
					Vm.RescheduleAppointment(quantityCount,IsCustomReschedule,IsGroupBooking);

					RunOnUiThread(() =>
					{
						if (!Vm.Result.IsSuccess)
						{
							// Compares the exact message text, including its embedded quotes. Only
							// this failure closes the screen, with Result.FirstUser and the
							// message under "Alert"; any other failure only shows the message.
							if (Vm.Result.Message == "\"Appointment belongs to another staff\"")
							{
								_loadingLayout.Visibility = ViewStates.Gone;
								Intent intent = new Intent(this, typeof(HomeActivity));
								intent.PutExtra("Alert", Vm.Result.Message);
								this.SetResult(Result.FirstUser, intent);
								this.Finish();
							}
							else
							{
								_loadingLayout.Visibility = ViewStates.Gone;
								JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
							}
							return;
						}
						else
						{
							// On success the new staff, times and quantity are copied onto the
							// returned appointment. It is passed back as JSON under
							// "ObjectString", together with the "Rescedule" marker extra.
							singleAppointmentViewModelObject.CurrentAppointment.Staff = Vm.CurrentAppointment.Staff;
							singleAppointmentViewModelObject.CurrentAppointment.StartTime = Vm.CurrentAppointment.StartTime;
							singleAppointmentViewModelObject.CurrentAppointment.EndTime = Vm.CurrentAppointment.EndTime;
							singleAppointmentViewModelObject.CurrentAppointment.Quantity = quantityCount;
							singleAppointmentViewModelObjectString = SerializeObject(singleAppointmentViewModelObject);
							Intent intent = new Intent(this, typeof(AppointmentDetailsActivity));
							intent.PutExtra("ObjectString", this.singleAppointmentViewModelObjectString);
							intent.PutExtra("Rescedule", "Rescedule");
							this.SetResult(Result.Ok, intent);
							this.Finish();
						}
					});
				}
				catch (Exception ex)
				{
					// Exceptions thrown by the call are mapped to a message by
					// ExceptionHandlerClass and shown in the connection dialog, and the loading
					// panel is hidden.
					RunOnUiThread(() =>
					{
						string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
						ShowIntrenetConnectionDialog(message);
						_loadingLayout.Visibility = ViewStates.Gone;
					});
				}
			})).Start();
		}

		/// <summary>
		/// Creates one ProgressDialog on first use and reuses it after that.
		/// </summary>
		public void showLoadingDialog()
		{
			if (progress == null)
			{
				progress = new ProgressDialog(this);
			}
			progress.Show();
		}

		/// <summary>
		/// Dismisses only a dialog that exists and is showing, so calling it before
		/// showLoadingDialog does nothing.
		/// </summary>
		public void dismissLoadingDialog()
		{
			if (progress != null && progress.IsShowing)
			{
				progress.Dismiss();
			}
		}

		/// <summary>
		/// Fills the form from the appointment. The parameter hides the Vm field; the runnable
		/// passes that field in. The duration is computed first because the default end time
		/// depends on it.
		/// </summary>
		public void SetValues(RescheduleAppointmentViewModel Vm)
		{
			TimeDifference = (Vm.CurrentAppointment.EndTime - Vm.CurrentAppointment.StartTime).TotalMinutes;
			SelectedEndTime = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime).AddMinutes(TimeDifference);
			SelectEndTimeText.Text = SelectedEndTime.ToString("hh:mm tt");
			_serviceNameText.Text = Vm.CurrentAppointment.Service.Title;
			_staffNameText.Text = Vm.SelectedStaff.Name;
			_selectedDateText.Text = Vm.SelectedDate.ToString("dd MMM yyyy");
			// The start-time label is taken from the time part of Vm.SelectedDate, formatted as
			// hh:mm tt.
			_selectTimeText.Text = Vm.SelectedDate.ToString("hh:mm tt").ToUpper();
			_currentDate = Vm.SelectedDate;
			Vm.SelectedDate = _currentDate;
			this.UpdateSelectedDate();
			_quantityText.Text = Vm.CurrentAppointment.Quantity.ToString();
			quantityCount = Vm.CurrentAppointment.Quantity;
			if (Vm.CurrentAppointment.IsReminderSet)
			{
				_notificationButton.SetTextColor(Color.Red);
			}
			else
			{
				_notificationButton.SetTextColor(Color.ParseColor("#E0E0E0"));
			}
			IsSetReminder = Vm.CurrentAppointment.IsReminderSet;

			// The quantity label uses the business's singular alias when one is set; otherwise the
			// layout text stays as it is.
			if (MainApp.BusinessSetting != null)
			{
				if (MainApp.BusinessSetting.QuantityAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.QuantityAlias.singular))
					_quantityLabel.Text = MainApp.BusinessSetting.QuantityAlias.singular;
			}
			// The quantity row is shown only for a service with capacity above 1; otherwise it
			// stays Gone as set in InitializeComponents.
			if (Vm.CurrentAppointment.Service.Capacity > 1)
			{
				_quantityLayout.Visibility = ViewStates.Visible;
			}
			singleAppointmentViewModelObject.CurrentAppointment.StartTime = Vm.CurrentAppointment.StartTime;
		}

		/// <summary>
		/// Shows a full-screen dialog with the given message. KeyListenerImplementation makes Back
		/// close the whole activity. Retry dismisses the dialog only when a connection is detected;
		/// otherwise the dialog stays up.
		/// </summary>
		public void ShowIntrenetConnectionDialog(string message)
		{
			var dialog = new Dialog(this, Resource.Style.MyAlertDialogStyle);
			dialog.SetContentView(Resource.Layout.IntrenetConnectionDialog);
			dialog.SetOnKeyListener(new KeyListenerImplementation(this));
			var titleTextView = (TextView)dialog.FindViewById(Resource.Id.noInetText);
			titleTextView.Text = message;
			var displayMetrics = new Android.Util.DisplayMetrics();
			this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
			int width = displayMetrics.WidthPixels;
			int height = displayMetrics.HeightPixels;
			dialog.Window.SetLayout(width, height);
			// The dialog is not shown once the activity is finishing.
			if (!this.IsFinishing)
				dialog.Show();
			Button retrybtn = (Button)dialog.FindViewById(Resource.Id.button1);
			retrybtn.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			retrybtn.Click += (a, b) =>
			{
				InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
				Boolean isInternetPresent = cd.isConnectingToInternet();
				if (isInternetPresent)
				{
					dialog.Hide();
					dialog.Dismiss();
				}
			};
		}

		/// <summary>
		/// Binds the views, loads the icon fonts, creates fresh view models and reads the
		/// IsGroupBooking extra. It must run after SetContentView, because every FindViewById reads
		/// that layout.
		/// </summary>
		public void InitializeComponents()
		{
			RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
			Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
			Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
			this.LocalNotification = new LocalNotification();
			// Default until SetValues copies the appointment's quantity.
			quantityCount = 1;
			_loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingPanel);
			_quantityLabel = FindViewById<TextView>(Resource.Id.quantity_label);
			_quantityText = FindViewById<TextView>(Resource.Id.quantity_txt);
			_serviceNameText = FindViewById<TextView>(Resource.Id.serviceName);
			_staffNameText = FindViewById<TextView>(Resource.Id.staffName);
			_selectedDateText = FindViewById<TextView>(Resource.Id.selectedDate);
			_selectServiceImage = FindViewById<TextView>(Resource.Id.selectServiceImage);
			_selectStaffImage = FindViewById<TextView>(Resource.Id.selectStaffImage);
			_selectDateImage = FindViewById<TextView>(Resource.Id.selectDateImage);
			_selectTimeImage = FindViewById<TextView>(Resource.Id.selectTimeImage);
			_addQuantityView = FindViewById<Button>(Resource.Id.add_quantity);
			_reduceQuantityView = FindViewById<Button>(Resource.Id.reduce_quantity);
			_notificationButton = FindViewById<Button>(Resource.Id.addNotification);
			// Hidden here, so the reminder toggle is not visible on this screen.
			_notificationButton.Visibility = ViewStates.Gone;
			_selectStaffArrowImage = FindViewById<TextView>(Resource.Id.detailsStaffArrowImage);
			_selectTimeText = FindViewById<TextView>(Resource.Id.selectedTime);
			_rescheduleTextImage = FindViewById<TextView>(Resource.Id.message_image);
			_pickTimeButton = FindViewById<Button>(Resource.Id.pickButton);
			_rescheduleAppointmentButton = FindViewById<Button>(Resource.Id.rescheduleAppointment);
			_currentDate = new DateTime();
			_quantityLayout = FindViewById<RelativeLayout>(Resource.Id.quantity);
			// Hidden until SetValues finds a service with capacity above 1.
			_quantityLayout.Visibility = ViewStates.Gone;
			_backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
			_backButtonLayout.SetBackgroundColor(Color.Transparent);
			_arrowStartlinearLayout = FindViewById<LinearLayout>(Resource.Id.arrowstartlinearLayout);
			_arrowEndlinearLayout = FindViewById<LinearLayout>(Resource.Id.arrowendlinearLayout);
			_selectedTimeLinearLayout = FindViewById<LinearLayout>(Resource.Id.selectedTimelyt);
			_serviceLayout = FindViewById<RelativeLayout>(Resource.Id.serviceLayout);
			_staffLayout = FindViewById<LinearLayout>(Resource.Id.staffLayout);
			_selectedDateLinearLayout = FindViewById<LinearLayout>(Resource.Id.selectedDatelyt);
			_backButton = FindViewById<Button>(Resource.Id.btnBack);
			_backButton.SetTextColor(Color.White);
			var tf = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
			_backButton.Typeface = tf;
			_selectServiceImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			_selectStaffImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			_selectDateImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			_selectTimeImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			_selectStaffArrowImage.Typeface = tf;
			_pickTimeButton.Typeface = tf;

			_rescheduleTextImage.Typeface = tf;

			_notificationButton.Typeface = tf;

			appointmentCreateViewModel = new AppointmentCreateViewModel();
			Vm = new RescheduleAppointmentViewModel();
			singleAppointmentViewModelObject = new SingleAppointmentViewModel();

			_backTemplateText = FindViewById<TextView>(Resource.Id.txtBack);
			_backTemplateText.Text = "Reschedule";
			_backTemplateText.SetTextColor(Color.White);

			TextView notificationText = FindViewById<TextView>(Resource.Id.notification_text);
			_staffLabel = FindViewById<TextView>(Resource.Id.staff_label);

			_rescheduleAppointmentButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");

			TimePointerView = FindViewById<TextView>(Resource.Id.timePointer);
			DatePointerView = FindViewById<TextView>(Resource.Id.datePointer);
			StaffPointerView = FindViewById<TextView>(Resource.Id.staffPointer);
			ServicePointerView = FindViewById<TextView>(Resource.Id.servicePointer);
			SelectEndTimeImage = FindViewById<TextView>(Resource.Id.selectEndTimeImage);
			SelectEndTimeText = FindViewById<TextView>(Resource.Id.selectedEndTime);
			EndTimePointerView = FindViewById<TextView>(Resource.Id.endTimePointer);
			SelectedEndTimeLinearLayout = FindViewById<RelativeLayout>(Resource.Id.selectedEndTimelyt);
			EditBookingDurationLayout = FindViewById<RelativeLayout>(Resource.Id.editBookingDurationLayout);
			EndTimeLinearLayout = FindViewById<RelativeLayout>(Resource.Id.endTimeLayout);
			EditBookingDurationButton = FindViewById<Button>(Resource.Id.editBookingDurationButton);
			EditBookingDurationIcon = FindViewById<Button>(Resource.Id.editBookingDurationIcon);
			EndTimeCloseIcon = FindViewById<Button>(Resource.Id.endTimeClosebutton);
			TimePointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			DatePointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			StaffPointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			ServicePointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			EndTimePointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			EditBookingDurationIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			EndTimeCloseIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
			SelectEndTimeImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

			if (MainApp.IsLollipop)
			{
				this.Window.SetStatusBarColor(Color.ParseColor("#17a2c4"));
				_backButton.SetBackgroundResource(Resource.Drawable.BackButtonShapeMSDarkGreen);
			}
			// For the STAFF role the staff name text and arrow are disabled, and the arrow is
			// hidden.
			if (Vm.GetRole().Trim() == "STAFF")
			{
				_staffNameText.Clickable = false;
				_staffNameText.Enabled = false;
				_selectStaffArrowImage.Clickable = false;
				_selectStaffArrowImage.Visibility = ViewStates.Invisible;
				_selectStaffArrowImage.Enabled = false;
			}
			ImageView profileImage = FindViewById<ImageView>(Resource.Id.profile_image);
			if (MainApp.ImageBitmap != null)
			{
				profileImage.SetImageBitmap(MainApp.ImageBitmap);
			}

			EmailCheckBox = FindViewById<CheckBox>(Resource.Id.send_email_checkbox);
			IsGroupBooking = Intent.GetBooleanExtra("IsGroupBooking", false);
		}

		/// <summary>
		/// Request code 1 is the staff picker. Only Result.Ok with a non-empty "object1" JSON extra
		/// is used, and any exception is swallowed.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			try
			{
				if (requestCode == 1)
				{
					if(resultCode == Result.Ok)
					{
						var editViewModel = data.GetStringExtra("object1");
						if (!string.IsNullOrEmpty(editViewModel))
						{
							var viewModelCreateObject = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(editViewModel);
							if(viewModelCreateObject.SelectedService != null)
							{
								// A returned service replaces the one on both the shared
								// appointment and Vm, and is shown.
								singleAppointmentViewModelObject.CurrentAppointment.Service = viewModelCreateObject.SelectedService;
								Vm.CurrentAppointment.Service = viewModelCreateObject.SelectedService;
								_serviceNameText.Text = Vm.CurrentAppointment.Service.Title;
							}
							if (viewModelCreateObject.SelectedStaff != null)
							{
								singleAppointmentViewModelObject.CurrentAppointment.Staff = viewModelCreateObject.SelectedStaff;
								Vm.SelectedStaff = viewModelCreateObject.SelectedStaff;
								_staffNameText.Text = Vm.SelectedStaff.Name;
								// A new staff member clears the start time, so
								// RescheduleAppointment refuses to send until a new time is
								// picked.
								_selectTimeText.Text = "";
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		protected Dialog onCreateDialog(int id)
		{
			switch (id)
			{
				case DATE_DIALOG_ID:
					// DatePickerDialog months run from zero while DateTime months run from 1, so
					// March (3) is passed as 2.
					var dialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet, _currentDate.Year, _currentDate.Month - 1, _currentDate.Day);
					dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
					dialog.SetTitle("");
					return dialog;
			}
			return null;
		}

		public void UpdateSelectedDate()
		{
			_selectedDateText.Text = Vm.SelectedDate.ToString("dd MMM yyyy");
		}

		/// <summary>
		/// Stores the picked date in both _currentDate and Vm, and clears the time so a slot for
		/// the new date has to be chosen.
		/// </summary>
		private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			_currentDate = e.Date;

			Vm.SelectedDate = e.Date;
			_selectTimeText.Text = "";
			UpdateSelectedDate();
		}

		public Appointment DeserializeObjectAppointmentObject(string appointmentString)
		{
			Appointment appointmentObject = JsonConvert.DeserializeObject<Appointment>(appointmentString);
			return appointmentObject;
		}

		public string SerializeObject(SingleAppointmentViewModel singleAppointmentViewModelObject)
		{
			string stateObject = JsonConvert.SerializeObject(singleAppointmentViewModelObject, Formatting.Indented);
			return stateObject;
		}

		/// <summary>
		/// Finishes without setting a result.
		/// </summary>
		public override void OnBackPressed()
		{
			Finish();
		}

		/// <summary>
		/// Posted from OnCreate to run on the UI thread. It reads "ObjectString" and then
		/// "AppointmentObjectString"; when both are present, the second one replaces the
		/// appointment the first one loaded.
		/// </summary>
		private class RunnableImplementationForReschedule : Java.Lang.Object, Java.Lang.IRunnable
		{
			private RescheduleAppointmentActivity _activity;
			public RunnableImplementationForReschedule(RescheduleAppointmentActivity activity)
			{
				_activity = activity;
			}
			public void Run()
			{
				_activity.singleAppointmentViewModelObjectString = _activity.Intent.GetStringExtra("ObjectString");
				if (!string.IsNullOrEmpty(_activity.singleAppointmentViewModelObjectString))
				{
					_activity.customerFullName = _activity.Intent.GetStringExtra("CustomerName");
					// The same deserialized instance is given to Vm and to
					// singleAppointmentViewModelObject, so later edits through either one are seen
					// by both.
					Appointment appointmentObject = _activity.DeserializeObjectAppointmentObject(_activity.singleAppointmentViewModelObjectString);

					_activity.Vm.CurrentAppointment = appointmentObject;
					_activity.singleAppointmentViewModelObject.CurrentAppointment = appointmentObject;
					_activity.SetValues(_activity.Vm);
				}

				_activity.appointmentObjectString = _activity.Intent.GetStringExtra("AppointmentObjectString");
				if (!string.IsNullOrEmpty(_activity.appointmentObjectString))
				{
					_activity.customerFullName = _activity.Intent.GetStringExtra("CustomerName");
					Appointment appointmentObject = _activity.DeserializeObjectAppointmentObject(_activity.appointmentObjectString);

					_activity.Vm.CurrentAppointment = appointmentObject;
					_activity.singleAppointmentViewModelObject.CurrentAppointment = appointmentObject;
					_activity.SetValues(_activity.Vm);
				}
				// A customer named "Unknown User" gets no email option, because the checkbox is
				// hidden.
				if (_activity.customerFullName.Trim() == "Unknown User")
				{
					_activity.EmailCheckBox.Visibility = ViewStates.Gone;
				}
				_activity._loadingLayout.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Returns true for every key, so the dialog takes all key presses; Back also closes the
		/// activity.
		/// </summary>
		public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
		{
			RescheduleAppointmentActivity activity;

			public KeyListenerImplementation(RescheduleAppointmentActivity activity)
			{
				this.activity = activity;
			}

			public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
			{
				if (keyCode == Keycode.Back)
				{
					activity.Finish();
				}
				return true;
			}
		}

		//for Pointer Animation
		private class PointerEndAnimation1 : Java.Lang.Object, Java.Lang.IRunnable
		{
			TextView layout;
			public PointerEndAnimation1(TextView layout)
			{
				this.layout = layout;
			}

			/// <summary>
			/// Second step of the pointer bounce: moves to -10 over 100 ms, then hands off to
			/// PointerEndAnimation2.
			/// </summary>
			public void Run()
			{
				layout.Animate()
					.TranslationXBy(0)
					.TranslationX(-10).SetDuration(100).WithEndAction(new PointerEndAnimation2(layout));
			}
		}

		private class PointerEndAnimation2 : Java.Lang.Object, Java.Lang.IRunnable
		{
			TextView layout;
			public PointerEndAnimation2(TextView layout)
			{
				this.layout = layout;
			}

			/// <summary>
			/// Last step: brings the pointer back to 0 over 100 ms, ending the chain.
			/// </summary>
			public void Run()
			{
				layout.Animate()
					.TranslationXBy(-10)
					.TranslationX(0).SetDuration(100);
			}
		}
	}
}
