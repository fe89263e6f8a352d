/*
 * Shows one appointment and its order, loaded on a worker thread by LoadData and drawn by
 * FillData, and lets the user act on it. Approve, review request, status change, note and cancel
 * all go through RunOrderAction, which runs the call of Vm off the UI thread and then either
 * reloads through LoadData or closes the screen. LoadData fills DetailVm first and copies its
 * order, appointment and taxes into Vm, which every handler and FillData then read. A payment runs
 * from ShowAddPaymentDialog to TakePayment. Child screens report back through OnActivityResult by
 * request code. IsChanged and IsReminderChanged decide what OnBackPressed returns to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// One appointment of a booking ("object", a serialized Booking whose first entry is the
    /// appointment) or of an order sent by a push notice ("PushNotification", "OrderObject"):
    /// service, staff, customer, time, status and payments, with approve, arrival status, note,
    /// reschedule, cancel and the full order.
    /// </summary>
    [Activity(Label = "AppointmentDetailsActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AppointmentDetailsActivity : Activity
    {
        /// <summary>
        /// Holds the order and appointment on screen and runs every order call; RunOrderAction
        /// reads its Result after each call to tell success from failure.
        /// </summary>
        public SingleAppointmentViewModel Vm;
        /// <summary>
        /// Does the loading; LoadData copies its Order, CurrentAppointment and TaxList into Vm, and
        /// its AppointmentStatusList feeds the status picker, whose positions index straight into
        /// that list.
        /// </summary>
        public AppointmentDetailViewModel DetailVm;
        /// <summary>
        /// LoadPayments resets its list on each load so the adapter never shows payments of an
        /// earlier read.
        /// </summary>
        public PaymentDetailViewModel PaymentDetailVm;
        public RelativeLayout _loadingLayout;
        /// <summary>
        /// Reset to 0 by LoadPayments before each payment read.
        /// </summary>
        public int pageIndex;

        /// <summary>
        /// Set only when the screen opens from a booking; in the push notice path it stays null, so
        /// the reschedule screen is told it is not a group booking.
        /// </summary>
        private Booking _booking;
        /// <summary>
        /// When this is set, LoadData loads by the order id instead of the booking batch.
        /// </summary>
        private Order _notificationOrder;
        /// <summary>
        /// IsGroup changes what OnBackPressed returns; IsChanged is set after any successful
        /// action, payment or reschedule, and makes the caller reload.
        /// </summary>
        private bool IsGroup, IsChanged;
        /// <summary>
        /// Row of the status picker that shows the current status; -1 until FillData builds the
        /// adapter, so no real row matches it before then.
        /// </summary>
        private int _shownStatusIndex = -1;
        private Button _backButton, _approveButton, _rescheduleButton, _cancelButton, _showFullOrderButton, _addNoteButton, _paymentDetailViewButton,
            _reviewRequestButton, _reminderButton, _payButton;
        private AddPaymentViewModel AddPaymentVm;
        private LocalNotification _localNotification;
        /// <summary>
        /// IsReminderSet starts from the booking, or false in the push path, and is copied onto
        /// each freshly loaded appointment, since a reload replaces the object the reminder button
        /// changed.
        /// </summary>
        private bool IsReminderChanged, IsReminderSet;
        private TextView _serviceNameText, _appointmentDateText, _appointmentTimeText, _appointmentCostText, _appointmentStaffName,
            _customerNameText, _phoneNumberText, _bookingStatusText, _noteText;
        private ImageView _serviceColorImageView;
        private Spinner _statusSpinner;
        private ListView _paymentDetailList;
        /// <summary>
        /// Built anew by every FillData from PaymentDetailVm.PaymentList.
        /// </summary>
        private CustomAdpaterForPaymentDetail _paymentAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AppointmentDetailsScreen);
            RequestedOrientation = ScreenOrientation.Portrait;

            // Each activity instance gets its own view models, so nothing loaded here outlives the
            // screen.
            Vm = new SingleAppointmentViewModel();
            DetailVm = new AppointmentDetailViewModel();
            PaymentDetailVm = new PaymentDetailViewModel();
            InitializeComponents();

            // Without a connection there is nothing to show; the caller says so.
            InternetConnectionDetector cd = new InternetConnectionDetector(ApplicationContext);
            if (!cd.isConnectingToInternet())
            {
                var offlineIntent = new Intent(this, typeof(HomeActivity));
                offlineIntent.PutExtra("Offline", "Offline");
                SetResult(Result.Ok, offlineIntent);
                Finish();
                return;
            }

            // Only the exact extra "Group" counts; any other or missing value means the home or
            // calendar caller.
            IsGroup = Intent.GetStringExtra("ActivityName") == "Group";
            if (Intent.GetBooleanExtra("PushNotification", false))
            {
                // The order comes from the notice as JSON; only its OrderId is used later, to load
                // the full order.
                _notificationOrder = JsonConvertionHelper.DeserializeObjectOfOrder(Intent.GetStringExtra("OrderObject"));
            }
            else
            {
                _booking = JsonConvert.DeserializeObject<Booking>(Intent.GetStringExtra("object"));
                // The booking is handed to DetailVm, which loads the appointment detail from it in
                // GetAppointmentDetailBatch.
                DetailVm.AppointmentFeedViewModel = _booking;
                IsReminderSet = _booking.IsReminderSet;
            }

            // Runs only when online and after the source of the appointment is known, since
            // LoadData picks its path from _notificationOrder.
            LoadData();
        }

        /// <summary>
        /// Finds the views and wires every handler once; handlers read Vm when clicked, so they act
        /// on whatever the latest LoadData put there.
        /// </summary>
        private void InitializeComponents()
        {
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _serviceColorImageView = FindViewById<ImageView>(Resource.Id.ServiceColorImageView);
            _serviceNameText = FindViewById<TextView>(Resource.Id.ServiceNameText);
            _appointmentDateText = FindViewById<TextView>(Resource.Id.AppointmentDateText);
            _appointmentTimeText = FindViewById<TextView>(Resource.Id.AppointmentTimeText);
            _appointmentCostText = FindViewById<TextView>(Resource.Id.AppointmentCostText);
            _appointmentStaffName = FindViewById<TextView>(Resource.Id.AppointmentStaffName);
            _customerNameText = FindViewById<TextView>(Resource.Id.CustomerNameText);
            _phoneNumberText = FindViewById<TextView>(Resource.Id.PhoneNumberText);
            _bookingStatusText = FindViewById<TextView>(Resource.Id.BookingStatusText);
            _statusSpinner = FindViewById<Spinner>(Resource.Id.StatusSpinner);
            _noteText = FindViewById<TextView>(Resource.Id.NoteText);
            _addNoteButton = FindViewById<Button>(Resource.Id.AddNoteButton);
            _approveButton = FindViewById<Button>(Resource.Id.ApproveButton);
            _rescheduleButton = FindViewById<Button>(Resource.Id.RescheduleButton);
            _cancelButton = FindViewById<Button>(Resource.Id.CancelButton);
            _showFullOrderButton = FindViewById<Button>(Resource.Id.ShowFullOrderButton);
            _paymentDetailViewButton = FindViewById<Button>(Resource.Id.PaymentDetailViewButton);
            _paymentDetailList = FindViewById<ListView>(Resource.Id.PaymentDetailList);
            _reviewRequestButton = FindViewById<Button>(Resource.Id.ReviewRequestButton);
            _reminderButton = FindViewById<Button>(Resource.Id.reminder_button);
            _payButton = FindViewById<Button>(Resource.Id.PayButton);
            _localNotification = new LocalNotification();

            // Goes through OnBackPressed rather than Finish so the result for the caller is set.
            _backButton.Click += delegate { OnBackPressed(); };
            // Not closing on success means the screen reloads and shows the approved state.
            _approveButton.Click += delegate { RunOrderAction(() => Vm.ApproveOrder(), false); };
            _cancelButton.Click += delegate { ShowCancelDialog(); };
            _addNoteButton.Click += delegate { ShowNoteDialog(); };
            _reviewRequestButton.Click += delegate { RunOrderAction(() => Vm.RequestForReview(), false, "Review request sent"); };
            _payButton.Click += delegate { ShowAddPaymentDialog(); };

            // The reminder is a local alarm keyed by the appointment id; the home screen stores
            // the new state when it gets the appointment back.
            _reminderButton.Click += delegate
            {
                // The reminder is flipped locally only; no server call is made and IsChanged stays
                // false.
                var appointment = Vm.CurrentAppointment;
                IsReminderSet = !IsReminderSet;
                appointment.IsReminderSet = IsReminderSet;
                if (appointment.IsReminderSet)
                {
                    // Both setting and cancelling use the appointment Id, so a cancel finds the
                    // alarm that the matching set created.
                    _localNotification.SetNotification(Vm.FillLocalNotificationDetails(), appointment.Id);
                }
                else
                {
                    _localNotification.CancelNotification(Vm.FillLocalNotificationDetails(), appointment.Id);
                }
                // This only matters on exit when no other change was made; otherwise OnBackPressed
                // returns the full reload result instead.
                IsReminderChanged = true;
                _reminderButton.Text = appointment.IsReminderSet ? "Reminder On" : "Reminder Off";
            };

            _rescheduleButton.Click += delegate
            {
                var intent = new Intent(this, typeof(RescheduleAppointmentActivity));
                intent.PutExtra("ObjectString", JsonConvert.SerializeObject(Vm.CurrentAppointment));
                intent.PutExtra("CustomerName", Vm.Order.Customer != null ? Vm.Order.Customer.FullName : "Unknown User");
                intent.PutExtra("IsGroupBooking", _booking != null && _booking.IsGroupBooking);
                // Request code 2; OnActivityResult reloads on a reschedule or closes when the
                // appointment moved to another staff member.
                StartActivityForResult(intent, 2);
            };

            _showFullOrderButton.Click += delegate
            {
                // The order is handed over through a static field rather than an extra; request
                // code 3 makes this screen reload on return whatever the result.
                OrderListActivity.Order = Vm.Order;
                StartActivityForResult(typeof(OrderListActivity), 3);
            };

            _paymentDetailViewButton.Click += delegate
            {
                // Toggles the payment list between shown and gone.
                _paymentDetailList.Visibility = _paymentDetailList.Visibility == ViewStates.Visible ? ViewStates.Gone : ViewStates.Visible;
            };

            _customerNameText.Click += delegate
            {
                // Without an order or a customer there is no detail screen to open, so the tap
                // does nothing.
                if (Vm.Order == null || Vm.Order.Customer == null)
                {
                    return;
                }
                var intent = new Intent(this, typeof(CustomerDetailActivity));
                // The customer id goes in the ObjectString extra; request code 4 reloads only when
                // the detail screen returns a non-empty imageBitmap.
                intent.PutExtra("ObjectString", Vm.Order.Customer.Id);
                intent.PutExtra("name", Vm.Order.Customer.FullName);
                intent.PutExtra("image", Vm.Order.Customer.ProfilePicture);
                StartActivityForResult(intent, 4);
            };

            _statusSpinner.ItemSelected += (sender, e) =>
            {
                // The row FillData shows is reported too; only another row is a choice.
                if (e.Position == _shownStatusIndex)
                {
                    return;
                }
                // FillData builds the adapter from this same list, including any inserted "None"
                // row, so the spinner position always indexes the matching status.
                var status = DetailVm.AppointmentStatusList[e.Position];
                // The last entry (Id 0) manages the statuses instead of choosing one.
                if (status.Id == 0)
                {
                    // Resetting the selection first leaves the shown row in place; the event this
                    // raises has Position equal to _shownStatusIndex and is ignored above.
                    _statusSpinner.SetSelection(_shownStatusIndex);
                    StartActivityForResult(typeof(ArrivalStatusListActivity), 6);
                    return;
                }
                Vm.SelectedAppointmentStatus = status;
                // The chosen status is stored on Vm before the call so UpdateAppointmentStatus
                // sends it; success reloads, and a failure leaves the picker on the chosen row
                // until the next load.
                RunOrderAction(() => Vm.UpdateAppointmentStatus(SQLiteConnection.ConnectionString()), false);
            };
        }

        private void LoadData()
        {
            // BringToFront keeps the overlay above the sibling views it must cover while the
            // worker runs.
            _loadingLayout.Visibility = ViewStates.Visible;
            _loadingLayout.BringToFront();
            // All loading runs on this thread; an exception at any step skips the steps after it,
            // and only a message, not partial data, reaches the UI.
            new Thread(() =>
            {
                string message = null;
                try
                {
                    if (_notificationOrder != null)
                    {
                        // A push notice loads the whole order by its id; the booking path loads
                        // the batch for the appointment DetailVm was given.
                        DetailVm.GetOrderFromNotification(_notificationOrder.OrderId, SQLiteConnection.ConnectionString(), true);
                    }
                    else
                    {
                        DetailVm.GetAppointmentDetailBatch(SQLiteConnection.ConnectionString(), true);
                    }
                    Vm.Order = DetailVm.Order;
                    Vm.CurrentAppointment = DetailVm.CurrentAppointment;
                    if (Vm.CurrentAppointment != null)
                    {
                        // Puts the local reminder state back onto the freshly loaded appointment,
                        // which otherwise would not carry the user's last toggle.
                        Vm.CurrentAppointment.IsReminderSet = IsReminderSet;
                    }
                    Vm.TaxList = DetailVm.TaxList;
                    // The stored copy of the order is kept in step by the note, status and cancel
                    // calls.
                    Vm.GetOrderOffline(SQLiteConnection.ConnectionString());
                    if (Vm.OfflineOrder != null && Vm.CurrentAppointment != null)
                    {
                        // Matches the stored appointment by Id; with no match it becomes null, but
                        // when no stored order exists the previous value is kept.
                        Vm.OfflineCurrentAppointment = Vm.OfflineOrder.Appointments.FirstOrDefault(p => p.Id == Vm.CurrentAppointment.Id);
                    }
                    // Payments are read in the same try, so a failed payment read also stops
                    // FillData.
                    LoadPayments();
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    // FillData runs only after a clean load, so the screen never draws from a
                    // half-filled Vm.
                    if (message != null)
                    {
                        ShowAlertDialog(message);
                        return;
                    }
                    FillData();
                });
            }).Start();
        }

        /// <summary>
        /// Reads the first page of the order's payments (pageIndex 0) into PaymentDetailVm.
        /// </summary>
        private void LoadPayments()
        {
            // Clearing first means an order without payment history shows an empty list instead of
            // the previous payments.
            pageIndex = 0;
            PaymentDetailVm.NextUrl = null;
            PaymentDetailVm.PaymentList = new List<Payment>();
            if (Vm.Order != null && Vm.Order.HasPaymentHistory)
            {
                PaymentDetailVm.GetPaymentDetail(Vm.Order.OrderId);
            }
        }

        private void FillData()
        {
            var appointment = Vm.CurrentAppointment;
            // A missing appointment leaves every field as it was and only shows the alert.
            if (appointment == null)
            {
                ShowAlertDialog("This appointment has been modified. Please refresh to continue.");
                return;
            }
            if (appointment.Service != null)
            {
                _serviceNameText.Text = FormatHelper.ProperCase(appointment.Service.Title);
                try
                {
                    // Color.ParseColor throws on text it cannot read; the catch leaves the colour
                    // bar unchanged instead of failing the whole fill.
                    _serviceColorImageView.SetBackgroundColor(Color.ParseColor(appointment.Service.Color));
                }
                catch { }
            }
            _appointmentStaffName.Text = appointment.Staff != null ? FormatHelper.ProperCase(appointment.Staff.Name) : "";
            _appointmentDateText.Text = appointment.StartTime.ToString("dddd, MMM dd, yyyy");
            // Start and end in 12-hour form, for example "09:05 AM → 10:00 AM".
            _appointmentTimeText.Text = appointment.StartTime.ToString("hh:mm tt").ToUpper() + " → " + appointment.EndTime.ToString("hh:mm tt").ToUpper();
            _appointmentCostText.Text = MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(appointment.Cost);
            // Vm.Order is read without a check; a loaded appointment is expected to come with its
            // order.
            var customer = Vm.Order.Customer;
            _customerNameText.Text = customer != null ? FormatHelper.ProperCase(customer.FullName) : "Unknown User";
            _phoneNumberText.Text = customer != null && customer.ContactNumber != null ? customer.ContactNumber.Cell : "";
            _noteText.Text = Vm.Order.Note;
            _reminderButton.Text = appointment.IsReminderSet ? "Reminder On" : "Reminder Off";
            _reviewRequestButton.Visibility = appointment.IsCancelled ? ViewStates.Gone : ViewStates.Visible;
            Vm.CalculateOrderAmount();
            // The pay button needs a live appointment and a remaining balance above zero; a zero
            // or negative balance hides it.
            _payButton.Visibility = !appointment.IsCancelled && Vm.RemainingBalanceCalculation() > 0 ? ViewStates.Visible : ViewStates.Gone;

            // Precedence runs cancelled, rescheduled, unapproved, booked; a cancelled appointment
            // that was never approved still shows CANCELLED.
            _bookingStatusText.Text = appointment.IsCancelled ? "CANCELLED" : appointment.IsRescheduled ? "RESCHEDULED" : !appointment.IsApproved ? "UNAPPROVED" : "BOOKED";
            _approveButton.Visibility = !appointment.IsApproved && !appointment.IsCancelled ? ViewStates.Visible : ViewStates.Gone;
            _rescheduleButton.Visibility = appointment.IsCancelled ? ViewStates.Gone : ViewStates.Visible;
            _cancelButton.Visibility = appointment.IsCancelled ? ViewStates.Gone : ViewStates.Visible;
            // The full order button appears only when the order holds two or more appointments.
            _showFullOrderButton.Visibility = Vm.Order.Appointments != null && Vm.Order.Appointments.Count > 1 ? ViewStates.Visible : ViewStates.Gone;

            if (DetailVm.AppointmentStatusList != null)
            {
                // A missing status and a status not in the list both give -1.
                int index = appointment.AppointmentStatus == null ? -1 : DetailVm.AppointmentStatusList.FindIndex(p => p.Id == appointment.AppointmentStatus.Id);
                if (index < 0)
                {
                    // No status yet: a first row shows so, and every status below it is a choice.
                    DetailVm.AppointmentStatusList.Insert(0, new AppointmentStatus { Id = -1, Status = "None" });
                    index = 0;
                }
                _statusSpinner.Adapter = new ArrayAdapter<string>(this, Resource.Layout.ListCustomDisplayLayout, Resource.Id.listCustomText, DetailVm.AppointmentStatusList.Select(p => p.Status).ToList());
                // Set before SetSelection so the selection event the spinner raises for this row
                // is ignored by the picker handler.
                _shownStatusIndex = index;
                _statusSpinner.SetSelection(_shownStatusIndex);
            }

            // A null payment list falls back to an empty one, which then hides the payment details
            // button.
            _paymentAdapter = new CustomAdpaterForPaymentDetail(this, PaymentDetailVm.PaymentList ?? new List<Payment>());
            _paymentDetailList.Adapter = _paymentAdapter;
            _paymentDetailViewButton.Visibility = _paymentAdapter.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Runs an order call of Vm off the UI thread; on success the details are read again
        /// (or the screen closes when closeOnSuccess), and the caller is told to reload.
        /// </summary>
        private void RunOrderAction(Action action, bool closeOnSuccess, string doneMessage = null)
        {
            // Every order action shares this flow: overlay, call on a worker thread, then one UI
            // update that shows either an alert or the outcome.
            _loadingLayout.Visibility = ViewStates.Visible;
            _loadingLayout.BringToFront();
            new Thread(() =>
            {
                string message = null;
                try
                {
                    action();
                    // Each action must leave its outcome in Vm.Result; a failure message is shown
                    // and nothing reloads.
                    if (!Vm.Result.IsSuccess)
                    {
                        message = Vm.Result.Message;
                    }
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        ShowAlertDialog(message);
                        return;
                    }
                    // Marking the change before closing lets OnBackPressed return a reload result
                    // to the caller.
                    IsChanged = true;
                    if (doneMessage != null)
                    {
                        Toast.MakeText(this, doneMessage, ToastLength.Short).Show();
                    }
                    if (closeOnSuccess)
                    {
                        OnBackPressed();
                    }
                    else
                    {
                        // Reading again shows the new state, e.g. after approve the status text
                        // turns BOOKED and the approve button hides.
                        LoadData();
                    }
                });
            }).Start();
        }

        private void ShowCancelDialog()
        {
            // Not cancelable by back or outside tap, so the yes or no button must dismiss it.
            Dialog deleteMessageDialog = new Dialog(this, Resource.Style.Theme_Build);
            deleteMessageDialog.SetContentView(Resource.Layout.DeleteMessageDialog);
            var headerTitle = (TextView)deleteMessageDialog.FindViewById(Resource.Id.messageHeader);
            headerTitle.Text = "Cancel this appointment?";
            deleteMessageDialog.SetCancelable(false);
            // Showing a dialog on a finishing activity would fail, so it is skipped.
            if (!IsFinishing)
            {
                deleteMessageDialog.Show();
            }
            var yesButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.yesButton);
            yesButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
                RunOrderAction(() =>
                {
                    // The call and the flag run on the worker thread; IsCancelled copies the
                    // call's own success, so a failed cancel leaves the appointment marked live.
                    Vm.CancelAppointment(false, SQLiteConnection.ConnectionString());
                    // The view model marks only the stored copy; the group screen reads this one.
                    Vm.CurrentAppointment.IsCancelled = Vm.Result.IsSuccess;
                }, true);
            };
            var noButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.noButton);
            noButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
            };
        }

        private void ShowNoteDialog()
        {
            Dialog noteDialog = new Dialog(this, Resource.Style.Theme_Build);
            noteDialog.SetContentView(Resource.Layout.layout_edittext_dialog);
            var titleText = (TextView)noteDialog.FindViewById(Resource.Id.Title);
            titleText.Text = "Note";
            var noteEditText = (EditText)noteDialog.FindViewById(Resource.Id.txt_dialog);
            // Starts from the current note so the user edits it rather than retyping it.
            noteEditText.Text = Vm.Order.Note;
            if (!IsFinishing)
            {
                noteDialog.Show();
            }
            var yesButton = (Button)noteDialog.FindViewById(Resource.Id.btn_yes);
            yesButton.Click += delegate
            {
                noteDialog.Dismiss();
                // The text is read on the UI thread before the worker starts, since the worker
                // must not touch the EditText.
                string note = noteEditText.Text;
                RunOrderAction(() => Vm.UpdateNote(note, SQLiteConnection.ConnectionString()), false);
            };
        }

        /// <summary>
        /// Takes a payment for the order: OFFLINE records money the business took itself (cash,
        /// check) in the mode chosen; SQUARE hands the amount to Point of Sale through
        /// PaymentDetailActivity once the server has verified it.
        /// </summary>
        private void ShowAddPaymentDialog()
        {
            // A fresh AddPaymentVm is built and loaded on each tap, so balance, taxes and payment
            // options match the latest read of the order.
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    AddPaymentVm = new AddPaymentViewModel { Order = Vm.Order, TaxList = Vm.TaxList, AppointmentDetail = Vm.AppointmentDetail, FullOrderAmount = Vm.FullOrderAmountWithTax };
                    AddPaymentVm.RemainingBalanceCalculation();
                    AddPaymentVm.GetBatchForPayment();
                    AddPaymentVm.GetPaymentOptionList();
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        ShowAlertDialog(message);
                        return;
                    }
                    Dialog paymentDialog = new Dialog(this, Resource.Style.Theme_Build);
                    paymentDialog.SetContentView(Resource.Layout.AddPaymentLayout);
                    var optionSpinner = (Spinner)paymentDialog.FindViewById(Resource.Id.PaymentTypeSpinner);
                    var modeSpinner = (Spinner)paymentDialog.FindViewById(Resource.Id.listMode);
                    var toPayEditText = (EditText)paymentDialog.FindViewById(Resource.Id.ToPayEditText);
                    optionSpinner.Adapter = new ArrayAdapter<string>(this, Resource.Layout.ListCustomDisplayLayout, Resource.Id.listCustomText, AddPaymentVm.PaymentOptionList);
                    modeSpinner.Adapter = new CustomAdapterForPaymentMode(this, Resource.Layout.TextView, AddPaymentVm.PaymentModeList);
                    // Prefilled with the order's remaining balance, which FillData computed
                    // through Vm.RemainingBalanceCalculation.
                    toPayEditText.Text = AddPaymentVm.SetAmountFormat(Vm.RemainingBalanceAmount);
                    optionSpinner.ItemSelected += (sender, e) =>
                    {
                        // The mode list matters only for OFFLINE; any other option hides it.
                        modeSpinner.Visibility = AddPaymentVm.PaymentOptionList[e.Position] == "OFFLINE" ? ViewStates.Visible : ViewStates.Gone;
                    };
                    paymentDialog.Show();
                    var saveButton = (Button)paymentDialog.FindViewById(Resource.Id.paymentSaveButton);
                    saveButton.Click += delegate
                    {
                        decimal amount;
                        // Rejects text that is not a number for the current culture, and zero or
                        // negative amounts: "0" is refused, "12.50" passes.
                        if (!decimal.TryParse(toPayEditText.Text, out amount) || amount <= 0)
                        {
                            ShowAlertDialog("Please enter the amount to pay.");
                            return;
                        }
                        AddPaymentVm.Validate_ToPayAmtNotGreaterThenOrder(toPayEditText.Text);
                        // Any message from the check keeps the dialog open for another amount; an
                        // empty message means the amount fits the order.
                        if (!string.IsNullOrEmpty(AddPaymentVm.Result.Message))
                        {
                            ShowAlertDialog(AddPaymentVm.Result.Message);
                            return;
                        }
                        paymentDialog.Dismiss();
                        bool isSquare = AddPaymentVm.PaymentOptionList[optionSpinner.SelectedItemPosition] == "SQUARE";
                        // SQUARE sends no mode; an OFFLINE choice with no mode at the selected
                        // position also sends 0.
                        var mode = isSquare ? null : AddPaymentVm.PaymentModeList.ElementAtOrDefault(modeSpinner.SelectedItemPosition);
                        TakePayment(amount, isSquare, mode == null ? 0 : mode.Id);
                    };
                });
            }).Start();
        }

        /// <summary>
        /// Square payments are only verified here and finished in PaymentDetailActivity; offline
        /// payments are recorded directly and then reloaded.
        /// </summary>
        private void TakePayment(decimal amount, bool isSquare, int paymentModeId)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    if (isSquare)
                    {
                        AddPaymentVm.VerifyPayment(amount, 0, 0, "", "");
                        if (!AddPaymentVm.PosResult.IsSuccess)
                        {
                            message = AddPaymentVm.PosResult.Message;
                        }
                    }
                    else
                    {
                        var reply = AddPaymentVm.CallPayment(0, "", Vm.Order.OrderId.ToString(), amount, 0, 0, "", "", paymentModeId, false);
                        // The reply body is JSON with a success flag and message; reading it with
                        // .Result blocks only this worker thread.
                        var result = JsonConvert.DeserializeObject<ResultHelper<int>>(reply.Content.ReadAsStringAsync().Result);
                        if (!result.IsSuccess)
                        {
                            message = result.Message;
                        }
                    }
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        ShowAlertDialog(message);
                        return;
                    }
                    if (isSquare)
                    {
                        // The first verified entry supplies the order, location, amount and
                        // currency for Point of Sale; request code 5 reloads only when it returns
                        // Ok.
                        var square = AddPaymentVm.PosResult.Result[0];
                        var intent = new Intent(this, typeof(PaymentDetailActivity));
                        intent.PutExtra("OrderId", square.id);
                        intent.PutExtra("LocationId", square.locationId);
                        intent.PutExtra("Amount", (double)square.amount);
                        intent.PutExtra("CurrencySymbol", square.currencycode);
                        intent.PutExtra("IsPaymentDetail", true);
                        StartActivityForResult(intent, 5);
                        return;
                    }
                    // An offline payment is complete once recorded, so the screen reads the order
                    // and payments again.
                    UpdateDataAfterPaymentRefund();
                });
            }).Start();
        }

        public void ShowAlertDialog(string message)
        {
            JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
        }

        /// <summary>
        /// After a refund the order's amounts and the payments are read again.
        /// </summary>
        public void UpdateDataAfterPaymentRefund()
        {
            // Marks the screen as changed so the caller also reloads on exit.
            IsChanged = true;
            LoadData();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 2)
            {
                // Only an Ok result carrying a non-empty "Rescedule" extra counts as a reschedule;
                // any other return leaves the screen as it is.
                if (resultCode == Result.Ok && data != null && !string.IsNullOrEmpty(data.GetStringExtra("Rescedule")))
                {
                    IsChanged = true;
                    LoadData();
                }
                else if (resultCode == Result.FirstUser && data != null && !string.IsNullOrEmpty(data.GetStringExtra("Alert")))
                {
                    // The appointment went to another staff member: the caller shows why.
                    var intent = new Intent(this, typeof(HomeActivity));
                    intent.PutExtra("Alert", data.GetStringExtra("Alert"));
                    SetResult(Result.Ok, intent);
                    Finish();
                }
            }
            else if (requestCode == 3 || requestCode == 6 || (requestCode == 5 && resultCode == Result.Ok) || (requestCode == 4 && data != null && !string.IsNullOrEmpty(data.GetStringExtra("imageBitmap"))))
            {
                // The order list may have cancelled or moved appointments, the status list may
                // have changed (and the picker left on "Add New Status"); a new customer
                // picture shows up on the next read as well.
                LoadData();
            }
        }

        /// <summary>
        /// After a change the caller reloads: the home and calendar screens the day of the
        /// appointment (FirstUser, "objectString"), the group screen marks a cancelled entry
        /// ("IsCancelled").
        /// </summary>
        public override void OnBackPressed()
        {
            // A reminder toggle alone returns Canceled with the appointment JSON, so the caller
            // can store the new reminder state without a full reload.
            if (!IsChanged && IsReminderChanged)
            {
                var reminderIntent = new Intent(this, typeof(HomeActivity));
                reminderIntent.PutExtra("Appointment", JsonConvert.SerializeObject(Vm.CurrentAppointment));
                SetResult(Result.Canceled, reminderIntent);
            }
            // When both changed, this block alone sets the result; with IsChanged but no loaded
            // appointment no result is set at all.
            if (IsChanged && Vm.CurrentAppointment != null)
            {
                var intent = new Intent(this, typeof(HomeActivity));
                if (IsGroup)
                {
                    if (Vm.CurrentAppointment.IsCancelled)
                    {
                        intent.PutExtra("IsCancelled", Vm.CurrentAppointment.Id.ToString());
                    }
                    SetResult(Result.Ok, intent);
                }
                else
                {
                    // The caller gets the day as a long date string, whose wording follows the
                    // device culture.
                    intent.PutExtra("objectString", Vm.CurrentAppointment.StartTime.ToLongDateString());
                    SetResult(Result.FirstUser, intent);
                }
            }
            // The screen closes in every case, with or without a result set.
            Finish();
        }
    }
}
