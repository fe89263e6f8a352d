/*
 * Drives the views of the appointment-creation screen from its view model Vm. It reads intent
 * extras and a Json.NET-serialized view model into Vm, mirrors Vm's selections into the text
 * fields, and decides when the add button, the Additional Information section and the grand total
 * appear. SetUI runs the setup: it calls GetIntentValue for the serialized model, then applies the
 * single extras for date, staff, service, time and customer, each overriding what came before. In
 * its main branch GetIntentValue ends in SetValues, which ends in ShowNextButton, so a restored
 * model passes through the same button and total logic. TimePickerForRecurring shows a dialog of
 * slots and turns a picked slot into the second date of a two-appointment recurring booking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PrideRio.Core.Helpers;
using System.Linq;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using static Android.Views.View;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    public partial class AddAppointmentActivity : Activity
    {
        /// <summary>
        /// Opens the recurring-slot dialog for the button that was tapped. It needs both a service
        /// and a staff member and returns silently without them. The button stays disabled while
        /// the dialog is up. It is re-enabled on cancel, on OK after a pick, or when no dialog is
        /// shown.
        /// </summary>
        private void TimePickerForRecurring(Button SelectedView)
        {
            if (Vm.SelectedService == null || Vm.SelectedStaff == null)
            {
                return;
            }
            View view = LayoutInflater.Inflate(Resource.Layout.TimePickerForRecurrings, null, false);
            Dialog dialog = new Dialog(this, Resource.Style.PlainDialogTheme);
            dialog.SetContentView(view);

            // Cancelling the dialog is one of the paths that re-enables the trigger button; OK
            // after a pick is the other.
            dialog.CancelEvent += (object sender, EventArgs e) =>
            {
                SelectedView.Enabled = true;
            };
            // Disabling first stops a second tap from opening another dialog while the times load.
            // A load failure is reported, but the method carries on with whatever
            // AvailableTimeList then holds.
            try
            {
                SelectedView.Enabled = false;
                Vm.GetAvailableTimes();
            }
            catch
            {
                ShowAlertDialog("Something Went Wrong...\n Try After Sometime");
            }

            // Width wraps the content, while the height is set to screenWidth.
            dialog.Window.SetLayout(WindowManagerLayoutParams.WrapContent, screenWidth);

            ListView AvailableTimesListView = view.FindViewById<ListView>(Resource.Id.timePickerListView);
            AvailableTimesListView.Selected = false;
            Button OkButton = view.FindViewById<Button>(Resource.Id.okButton);

            if (Vm.AvailableTimeList != null)
            {
                if (Vm.AvailableTimeList.Count > 0)
                {
                    // Index of the first slot that starts after the current time and is not
                    // blocked; it is -1 when no such slot exists.
                    int loc = Vm.AvailableTimeList.FindIndex(a => a.StartTime > DateTime.Now && !a.IsBlocked);
                    // The adapter is kept in a field so the tap handler below can highlight the
                    // chosen row.
                    customAdapterForTimeList = new CustomAdapterForTimeList(this, Resource.Layout.TimeItem, Vm.AvailableTimeList, false); AvailableTimesListView.Adapter = customAdapterForTimeList;
                    // Scrolls so the row just before that slot sits at the top, keeping the first
                    // bookable slot in view with one earlier row above it; for loc 3 the list
                    // opens with row 2 at the top.
                    AvailableTimesListView.SetSelectionFromTop(loc - 1, 0);
                    // The dialog opens only while a connection is reported, so offline the list is
                    // filled but nothing is shown and the button is re-enabled.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        dialog.Show();
                    }
                    else
                    {
                        SelectedView.Enabled = true;
                    }

                }

                // An empty list means no slot can be offered, so the button is re-enabled and an
                // error is shown instead of an empty dialog.
                if (Vm.AvailableTimeList.Count == 0)
                {
                    SelectedView.Enabled = true;
                    ShowAlertDialog("Something Went Wrong...\n Try After Sometime");
                }
            }
            else
            {
                // A null list just re-enables the button, without any alert.
                SelectedView.Enabled = true;
            }
            // Set by item taps; the OK handler ignores the press until a slot has been tapped.
            int position = -1;

            // A tap records the slot's start time and its row, and tells the adapter which row to
            // highlight. Any exception here is swallowed, so the previous selection, if any, stays
            // in effect.
            AvailableTimesListView.ItemClick += (object sender, AdapterView.ItemClickEventArgs e) =>
            {
                try
                {
                    AvailableTime selectedView = Vm.AvailableTimeList.ElementAtOrDefault(e.Position);
                    // OK reads _selectedItemStartTime only after a slot has been tapped here.
                    _selectedItemStartTime = selectedView.StartTime;
                    position = e.Position;
                    customAdapterForTimeList.setSelectedIndex(e.Position);
                }
                catch
                {
                }
            };
            // OK does nothing until a row has been tapped. After that it builds the two dates of
            // the recurring pair, refreshes availability and closes the dialog.
            OkButton.Click += (object sender, EventArgs e) =>
           {
               if (position < 0)
               {
                   return;
               }
               SelectedView.Enabled = true;
               // Lower-case 12-hour text such as "02:30pm" (24-hour when the culture has no AM/PM
               // designator). The same string is stored as the recurring time, shown on the
               // second-date button and parsed back into a DateTime below, so it must stay
               // parseable together with a short date.
               string selectedTime = _selectedItemStartTime.ToString(DateTimeHelper.PickedTimeFormat("hh:mmtt")).ToLower();

               // Stored on the activity so the choice outlives the dialog; GetIntentValue sets it
               // back to null when the service changes.
               SelectedRecurringTime = selectedTime;
               // Cleared first so pressing OK again after another pick replaces the pair instead
               // of appending a third and fourth entry.
               Vm.recurringOptionList.Clear();
               // LayoutId picks the recurrence step: 8 puts the second appointment one month
               // later, 5 one week later, and any other value one day later. In every branch the
               // first date is the original date at Vm.SelectedAvailableTime and the second is the
               // shifted date at the newly picked time. The same pair goes into both Startdate and
               // recurringOptionList.
               if (LayoutId == 8)
               {

                   Vm.recurringSubmitModel.Startdate = new List<DateTime>();
                   // The date is formatted with the current culture's short date pattern and
                   // parsed back with the same culture, so date and time text join into a single
                   // DateTime.
                   Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
                   // AddMonths keeps the day of month but clamps it to the target month's length,
                   // so day 31 followed by a 30-day month gives day 30.
                   Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse((Vm.SelectedDate.AddMonths(1)).ToString("d") + " " + selectedTime));

                   Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
                   Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(((Vm.SelectedDate.AddMonths(1)).ToString("d") + " " + selectedTime)), IsAvailable = true, IsAvailablebutBlock = true });
                   SecondMonthTimeButton.Text = selectedTime;
               }
               else if (LayoutId == 5)
               {
                   Vm.recurringSubmitModel.Startdate = new List<DateTime>();
                   Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
                   // Example: a selected date on the 10th puts the second appointment on the 17th
                   // at the picked time.
                   Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse((Vm.SelectedDate.AddDays(7)).ToString("d") + " " + selectedTime));

                   Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
                   Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(((Vm.SelectedDate.AddDays(7)).ToString("d") + " " + selectedTime)), IsAvailable = true, IsAvailablebutBlock = true });
                   SecondWeekdayTimeButton.Text = selectedTime;

               }
               else
               {
                   Vm.recurringSubmitModel.Startdate = new List<DateTime>();
                   Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime));
                   // Default step of one day: the second appointment is on the next calendar day
                   // at the picked time.
                   Vm.recurringSubmitModel.Startdate.Add(DateTime.Parse((Vm.SelectedDate.AddDays(1)).ToString("d") + " " + selectedTime));

                   Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(Vm.SelectedDate.ToString("d") + " " + Vm.SelectedAvailableTime), IsAvailable = true, IsAvailablebutBlock = true });
                   Vm.recurringOptionList.Add(new RecurringModel { Service = Vm.SelectedService, Staff = Vm.SelectedStaff, Date = DateTime.Parse(((Vm.SelectedDate.AddDays(1)).ToString("d") + " " + selectedTime)), IsAvailable = true, IsAvailablebutBlock = true });
                   SecondDayTimeButton.Text = selectedTime;
               }
               // Runs before Dismiss, so it sees the recurring lists just filled in.
               GetAvailableTimesForRecurring();
               dialog.Dismiss();
           };
        }

        /// <summary>
        /// Puts the customer's full name into the field as is, without the proper-case formatting
        /// used elsewhere. Vm.SelectedCustomer is read without a null check, so a customer must
        /// already be set.
        /// </summary>
        private void SetViewsOnUnknownCustomerSelected()
        {
            if (_selectCustomerText.Text != Vm.SelectedCustomer.FullName)
            {
                _selectCustomerText.Text = Vm.SelectedCustomer.FullName;
            }
        }

        /// <summary>
        /// Animates the customer-type row to a vertical translation of -80 pixels along with an
        /// alpha change, and passes the row to AnimationEndRunnable when the animation ends.
        /// </summary>
        private void HideCustomerLayout()
        {
            _selectCustomerTypeLinearLayout.Animate().TranslationYBy(0f)
                        .TranslationY(-80f)
                        .Alpha(0f)
                .AlphaBy(1f)
                .WithEndAction(new AnimationEndRunnable(_selectCustomerTypeLinearLayout));
        }

        /// <summary>
        /// Fills the screen from the starting intent. Order matters: the staff role lock comes
        /// first, then the serialized view model from "object1", then the single extras, each of
        /// which overwrites the matching Vm field set before it.
        /// </summary>
        private void SetUI()
        {
            // For the STAFF role the staff picker is disabled and filled with MainApp.StaffInfo.
            // GetRole is trimmed before the comparison, so surrounding spaces still match.
            if (Vm.GetRole().Trim() == "STAFF")
            {
                _selectStaffText.Clickable = false;
                _selectStaffText.Enabled = false;
                _selectStaffLinearLayout.Clickable = false;
                _selectStaffLinearLayout.Enabled = false;
                Vm.SelectedStaff = MainApp.StaffInfo;
                _selectStaffText.Text = FormatHelper.ProperCase(MainApp.StaffInfo.Name);
                _selectStaffText.SetTextColor(Android.Graphics.Color.White);
                _selectStaffArrowImage.Visibility = ViewStates.Invisible;
            }

            // GetIntentValue may set Vm.SelectedStaff back to null when the serialized model
            // carries no staff.
            string appointmentCreateViewModelObjectString = Intent.GetStringExtra("object1");
            GetIntentValue(appointmentCreateViewModelObjectString);

            if (MainApp.ImageBitmap != null)
            {
                _imageView.SetImageBitmap(MainApp.ImageBitmap);
            }

            // Quick view disables service and time selection; otherwise both are explicitly
            // re-enabled.
            IsQuickView = Intent.GetBooleanExtra("IsQuickView", false);
            if (IsQuickView)
            {
                _selectServiceText.Enabled = false;
                _selectServiceLinearLayout.Enabled = false;
                _selectedTimeLinearLayout.Enabled = false;
                _selectTimeText.Enabled = false;
            }
            else
            {
                _selectServiceText.Enabled = true;
                _selectServiceLinearLayout.Enabled = true;
                _selectedTimeLinearLayout.Enabled = true;
                _selectTimeText.Enabled = true;
            }

            string selectedDateText = Intent.GetStringExtra("date");
            if (!string.IsNullOrEmpty(selectedDateText))
            {
                try
                {
                    // The date extra must be in the invariant short date form,
                    // month/day/four-digit year. A string that does not parse is ignored and
                    // leaves the date unset.
                    DateTime selectedDate = DateTime.ParseExact(selectedDateText, "d", CultureInfo.InvariantCulture);
                    Vm.SelectedDate = selectedDate;
                    SelectedDate = selectedDate;
                    // Display uses a two-digit day, the abbreviated month name and a four-digit
                    // year.
                    _selectDateText.Text = Vm.SelectedDate.ToString("dd MMM yyyy");
                    _selectDateText.SetTextColor(Android.Graphics.Color.White);
                }
                catch
                {
                }
            }

            String staffObjectString = Intent.GetStringExtra("staff");
            if (!string.IsNullOrEmpty(staffObjectString))
            {
                // A staff extra is also kept in PreSelectedStaff, so GetIntentValue can restore it
                // into a later serialized model that comes back with a service but no staff.
                Staff staff = JsonConvertionHelper.DeserializeObjectOfStaff(staffObjectString);
                if (staff != null)
                {
                    PreSelectedStaff = staff;
                    Vm.SelectedStaff = staff;
                    _selectStaffText.Text = FormatHelper.ProperCase(staff.Name);
                    _selectStaffText.SetTextColor(Android.Graphics.Color.White);
                    _selectStaffArrowImage.Visibility = ViewStates.Invisible;
                }
            }

            String serviceObjectString = Intent.GetStringExtra("service");
            if (!string.IsNullOrEmpty(serviceObjectString))
            {
                Service selectedService = JsonConvertionHelper.DeserializeObjectOfService(serviceObjectString);
                if (selectedService != null)
                {
                    Vm.SelectedService = selectedService;
                    _selectServiceText.Text = FormatHelper.ProperCase(selectedService.Title);
                    _selectServiceText.SetTextColor(Android.Graphics.Color.White);
                    _selectServiceArrowImage.Visibility = ViewStates.Invisible;

                    // For services with capacity above one, the quantity row is shown and
                    // Vm.Quantity is reset to 1.
                    if (Vm.SelectedService.Capacity > 1)
                    {
                        Vm.Quantity = 1; _quantityText.Text = quantityCount.ToString();
                        _quantityLayout.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _quantityLayout.Visibility = ViewStates.Gone;
                    }
                }
            }

            var timeObject = Intent.GetStringExtra("time");
            if (!string.IsNullOrEmpty(timeObject))
            {
                // PreSelectedTime plays the same role for the time that PreSelectedStaff plays for
                // staff.
                PreSelectedTime = timeObject;
                Vm.SelectedAvailableTime = timeObject;
                _selectTimeText.Text = Vm.SelectedAvailableTime;
                _selectTimeText.SetTextColor(Android.Graphics.Color.White);
                // ShowNextButton runs here, before the customer extra below is read, so its
                // four-way check sees only a customer Vm already holds.
                ShowNextButton();
            }

            String customerObjectString = Intent.GetStringExtra("CustomerObject");
            if (!string.IsNullOrEmpty(customerObjectString))
            {
                Vm.SelectedCustomer = JsonConvertionHelper.DeserializeObjectOfCustomer(customerObjectString);
                if (Vm.SelectedCustomer != null)
                {
                    // A blank full name falls back to the user name. FullName itself must be
                    // non-null, since Trim is called on it.
                    if (string.IsNullOrEmpty(Vm.SelectedCustomer.FullName.Trim()))
                    {
                        _selectCustomerText.Text = FormatHelper.ProperCase(Vm.SelectedCustomer.UserName);
                    }
                    else
                    {
                        _selectCustomerText.Text = FormatHelper.ProperCase(Vm.SelectedCustomer.FullName);
                    }
                    _selectCustomerText.SetTextColor(Android.Graphics.Color.White);
                }
            }
        }

        private void CheckInternetConnection()
        {
            // The handler is removed again when the screen is destroyed.
            CrossConnectivity.Current.ConnectivityChanged += OnConnectivityChanged;
        }

        /// <summary>
        /// Only a loss of connection is announced; regaining it shows nothing.
        /// </summary>
        private void OnConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs args)
        {
            if (!args.IsConnected)
                Toast.MakeText(this, "No Internet Connection!", ToastLength.Short).Show();
        }

        protected override void OnDestroy()
        {
            // CrossConnectivity.Current is a static shared instance that outlives this activity.
            // Removing the handler stops toasts against a destroyed screen and drops the
            // instance's reference to it.
            CrossConnectivity.Current.ConnectivityChanged -= OnConnectivityChanged;
            base.OnDestroy();
        }

        /// <summary>
        /// Shows a full-screen error dialog with the given message. Pressing OK while offline
        /// leaves it open. Once a connection is reported, OK re-enables time selection and closes
        /// the dialog.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.PlainDialogTheme);
            dialog.SetContentView(Resource.Layout.IntrenetConnectionErrorAlert);

            TextView errorMessage = (TextView)dialog.FindViewById(Resource.Id.messageTextView);
            errorMessage.Text = message;

            dialog.Window.SetLayout(screenWidth, screenHeight);
            // Showing is skipped for a finishing activity, and any failure of Show is swallowed.
            if (!IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch
                {
                }
            }

            // The OK button uses the Font Awesome font from the app's assets.
            Android.Graphics.Typeface font = Android.Graphics.Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

            Button OkButton = (Button)dialog.FindViewById(Resource.Id.okButton);
            OkButton.Typeface = font;

            OkButton.Click += delegate
            {
                bool isConnected = CrossConnectivity.Current.IsConnected;
                if (isConnected)
                {
                    _selectedTimeLinearLayout.Enabled = true;
                    _selectTimeText.Enabled = true;
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }

        /// <summary>
        /// Only the first matching case runs. With a service set, the service hint is greyed and
        /// the time row made clickable; the staff case applies only when no service is set. The
        /// parameter shadows the activity's Vm, so the caller's model is the one read.
        /// </summary>
        public void ResetViewOnAvailableTimechange(AppointmentCreateViewModel Vm)
        {
            if (Vm.SelectedService != null)
            {
                _selectServiceText.SetHintTextColor(Android.Graphics.Color.Gray);
                _selectedTimeLinearLayout.Clickable = true;
            }
            else if (Vm.SelectedStaff != null)
            {
                _selectStaffText.SetHintTextColor(Android.Graphics.Color.Gray);
                _selectedTimeLinearLayout.Clickable = true;
            }
        }

        /// <summary>
        /// Greys the hint of just one field: the first of service, staff, customer and time that is
        /// set, in that order. The others are left alone.
        /// </summary>
        public void ResetViewOnAddAppointment(AppointmentCreateViewModel Vm)
        {
            if (Vm.SelectedService != null)
            {
                _selectServiceText.SetHintTextColor(Android.Graphics.Color.Gray);
            }
            else if (Vm.SelectedStaff != null)
            {
                _selectStaffText.SetHintTextColor(Android.Graphics.Color.Gray);
            }
            else if (Vm.SelectedCustomer != null)
            {
                _selectCustomerText.SetHintTextColor(Android.Graphics.Color.Gray);
            }
            else if (Vm.SelectedAvailableTime != null)
            {
                _selectTimeText.SetHintTextColor(Android.Graphics.Color.Gray);
            }
        }

        /// <summary>
        /// Same name logic as SetUI and GetIntentValue. The field is rewritten only when it differs
        /// from the raw full name, and a blank full name falls back to the proper-cased user name.
        /// </summary>
        private void SetCustomerData()
        {
            if (Vm.SelectedCustomer != null)
            {
                if (_selectCustomerText.Text != Vm.SelectedCustomer.FullName)
                {
                    if (string.IsNullOrEmpty(Vm.SelectedCustomer.FullName.Trim()))
                    {
                        _selectCustomerText.Text = FormatHelper.ProperCase(Vm.SelectedCustomer.UserName);
                    }
                    else
                    {
                        _selectCustomerText.Text = FormatHelper.ProperCase(Vm.SelectedCustomer.FullName);
                    }
                }
            }
        }
        /// <summary>
        /// Applies a JSON-serialized view model to Vm and the views; an empty string changes
        /// nothing. There are three outcomes: a returned custom form, a returned customer while
        /// IsCustomer is set, or a general update that resets pricing when a service is present and
        /// ends in SetValues.
        /// </summary>
        public void GetIntentValue(string appointmentCreateViewModelObjectString)
        {
            if (!string.IsNullOrEmpty(appointmentCreateViewModelObjectString))
            {
                appointmentCreateViewModelObject = DeserializeObject(appointmentCreateViewModelObjectString);
                // Custom form finished: the add button is enabled and the form list is copied into
                // Vm. The flag is cleared only on the deserialized copy, so the activity keeps its
                // own IsCustomFromUpdated as true.
                if (appointmentCreateViewModelObject.IsCustomFromUpdated == true)
                {
                    IsCustomFromUpdated = appointmentCreateViewModelObject.IsCustomFromUpdated;
                    AdditionInformationButton.SetTextColor(Android.Graphics.Color.White);
                    AdditionInformationButton.Text = "Additional Information";
                    _addAppointmentButton.Visibility = ViewStates.Visible;
                    _addAppointmentButton.Alpha = 1.0f;
                    _addAppointmentButton.Enabled = true;
                    appointmentCreateViewModelObject.IsCustomFromUpdated = false;
                    Vm.CustomFormMasterList = appointmentCreateViewModelObject.CustomFormMasterList;
                }
                else
                {
                    if (appointmentCreateViewModelObject.SelectedCustomer != null)
                    {
                        Vm.SelectedCustomer = appointmentCreateViewModelObject.SelectedCustomer;
                        // In customer mode only the customer is taken from the object; the early
                        // return leaves service, staff, time and pricing as they were.
                        if (IsCustomer == true)
                        {
                            if (Vm.SelectedCustomer != null)
                            {
                                if (_selectCustomerText.Text != Vm.SelectedCustomer.FullName)
                                {
                                    if (string.IsNullOrEmpty(Vm.SelectedCustomer.FullName.Trim()))
                                    {
                                        _selectCustomerText.Text = FormatHelper.ProperCase(Vm.SelectedCustomer.UserName);
                                    }
                                    else
                                    {
                                        _selectCustomerText.Text = FormatHelper.ProperCase(Vm.SelectedCustomer.FullName);
                                    }
                                }
                                // The email checkbox is hidden only when the shown name is exactly
                                // "Unknown" after trimming.
                                if (_selectCustomerText.Text.Trim() == "Unknown")
                                {
                                    EmailCheckBox.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    EmailCheckBox.Visibility = ViewStates.Visible;
                                }
                            }
                            return; // FOR CUSTOMER SELECTION VIEW
                        }
                    }
                    if (appointmentCreateViewModelObject.SelectedService != null)
                    {
                        Vm.SelectedService = appointmentCreateViewModelObject.SelectedService;
                        if (Vm.SelectedService.Capacity > 1)
                        {
                            _quantityLayout.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            _quantityLayout.Visibility = ViewStates.Gone;
                        }

                        // Outside customer mode, a service in the object resets everything priced
                        // from the previous one. Recurring choices, discount, add-ons and their
                        // sums are cleared, and the service amount is recomputed.
                        if (IsCustomer != true)
                        {
                            // Quantity goes back to 1 only when the object carries no staff.
                            if (appointmentCreateViewModelObject.SelectedStaff == null)
                            {
                                Vm.Quantity = 1;
                                quantityCount = 1;
                                _quantityText.Text = quantityCount.ToString();
                            }
                            RecurringButton.Text = "Recurring";IsClearRecurringOption = true;
                            SelectedRecurringDate = DateTime.MinValue;
                            SelectedRecurringTime = null;
                            if (customAdapterForRecurringAppointment != null && customAdapterForRecurringAppointment.RecurringList != null)
                            {
                                customAdapterForRecurringAppointment.RecurringList.Clear();
                                customAdapterForRecurringAppointment.NotifyDataSetChanged();
                            }
                            ScissorIcon.Visibility = ViewStates.Visible;
                            EnterDiscountCodeLayout.Visibility = ViewStates.Visible;
                            DiscountAppliedLayout.Visibility = ViewStates.Gone; // WHEN SERVICE CHANGED or initial all
                            Vm.DiscountAmt = 0m; Vm.DiscountValue = 0m;
                            Vm.OrderAddonSum = 0m;
                            Vm.AppointmentAddonSum = 0m;
                            Vm.AppointmentAddonList = new List<OrderAddOn>();
                            Vm.OrderAddonList = new List<OrderAddOn>();
                            DiscountOfferCodeText.Text = "";
                            OrderAddOnAmountText.Visibility = ViewStates.Invisible;
                            ServiceAddOnAmountText.Visibility = ViewStates.Invisible;
                            // Example: price 25 with quantity 2 gives a service amount of 50.
                            Vm.ServiceAmount = Vm.SelectedService.Price * Vm.Quantity;
                            
                        }
                        // A staff member from the starting intent fills in a model that came back
                        // with a service but no staff; this happens only inside this service
                        // branch.
                        if (PreSelectedStaff != null)
                        {
                            if (appointmentCreateViewModelObject.SelectedStaff == null)
                            {
                                appointmentCreateViewModelObject.SelectedStaff = PreSelectedStaff;
                            }
                        }
                    }

                    // Staff, time and the time list are always taken from the object, so a missing
                    // value clears that selection in Vm.
                    if (appointmentCreateViewModelObject.SelectedStaff != null)
                    {
                        Vm.SelectedStaff = appointmentCreateViewModelObject.SelectedStaff;
                    }
                    else
                    {
                        Vm.SelectedStaff = null;
                    }

                    // A time from the starting intent fills in a missing time in the object before
                    // it is copied into Vm.
                    if (PreSelectedTime != null)
                    {
                        if (appointmentCreateViewModelObject.SelectedAvailableTime == null)
                        {
                            appointmentCreateViewModelObject.SelectedAvailableTime = PreSelectedTime; // Its not fair to refelct Select Time even Staff is not Selected
                        }
                    }
                    if (appointmentCreateViewModelObject.SelectedAvailableTime != null)
                    {
                        Vm.SelectedAvailableTime = appointmentCreateViewModelObject.SelectedAvailableTime;
                    }
                    else
                    {
                        Vm.SelectedAvailableTime = null;
                        _selectTimeText.Text = "";
                    }
                    if (appointmentCreateViewModelObject.AvailableTimeList != null)
                    {
                        Vm.AvailableTimeList = appointmentCreateViewModelObject.AvailableTimeList;
                    }
                    else
                    {
                        Vm.AvailableTimeList = null;
                        if (String.IsNullOrEmpty(Vm.SelectedAvailableTime))
                        {
                            _selectTimeText.Text = "";
                        }
                    }
                    // SetValues refreshes the field texts and then calls ShowNextButton, so the
                    // buttons and total follow the restored state.
                    SetValues(Vm);
                }



            }
        }
        /// <summary>
        /// Makes the add button usable and fetches taxes, or custom forms with taxes, once service,
        /// staff, time and customer are all set. It then shows or hides the grand total. A failure
        /// in those fetches clears the chosen time and shows the error dialog with the message from
        /// ExceptionHandlerClass.
        /// </summary>
        public void ShowNextButton()
        {
            // With intake forms enabled, the forms are fetched along with taxes. If any exist, the
            // Additional Information entry is shown and IsCustomFromUpdated stays false; an empty
            // list sets it to true directly.
            if (MainApp.BusinessSetting.BookingOption.IsIntakeFormEnable)
            {
                if (Vm.SelectedService != null && Vm.SelectedStaff != null && Vm.SelectedAvailableTime != null && Vm.SelectedCustomer != null)
                {
                    try
                    {

                        {
                            Vm.GetCustomForm_TaxesBatch();
                            if (Vm.CustomFormMasterList != null)
                            {
                                if (Vm.CustomFormMasterList.Count != 0)
                                {
                                    IsCustomFromUpdated = false;
                                    AdditionalInfoLayout.Visibility = ViewStates.Visible;
                                    AdditionInformationButton.SetTextColor(Android.Graphics.Color.White);
                                    AdditionInformationButton.Text = "Additional Information";
                                    _addAppointmentButton.Visibility = ViewStates.Visible;
                                    _addAppointmentButton.Alpha = 1.0f;
                                    _addAppointmentButton.Enabled = true;
                                }
                                if (Vm.CustomFormMasterList.Count == 0)
                                {
                                    IsCustomFromUpdated = true;
                                    AdditionalInfoLayout.Visibility = ViewStates.Gone;
                                    _addAppointmentButton.Visibility = ViewStates.Visible;
                                    _addAppointmentButton.Alpha = 1.0f;
                                    _addAppointmentButton.Enabled = true;
                                }
                            }
                        }

                    }

                    catch (Exception ex)
                    {
                        // With the time cleared, a later call no longer finds all four selections,
                        // so nothing is fetched again until a new time is picked.
                        _selectTimeText.Text = "";
                        Vm.SelectedAvailableTime = null;
                        var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        // The error dialog is posted through RunOnUiThread so it is built on the
                        // UI thread.
                        RunOnUiThread(() =>
                        {
                            ShowIntrenetConnectionDialog(exceptionMessage);
                        });
                    }
                }
                else
                {
                    // Not all four selections are set: the Additional Information section is
                    // hidden and the add button is shown dimmed at 0.8 alpha.
                    AdditionalInfoLayout.Visibility = ViewStates.Gone;
                    _addAppointmentButton.Visibility = ViewStates.Visible;
                    _addAppointmentButton.Alpha = 0.8f;
                    if (Vm.SelectedService != null && Vm.SelectedStaff != null && Vm.SelectedAvailableTime != null && Vm.SelectedCustomer != null)
                    {
                        _addAppointmentButton.Enabled = true;
                        _addAppointmentButton.Alpha = 1.0f;
                        try
                        {
                            // Taxes are fetched only outside customer mode.
                            if (IsCustomer != true)
                            {
                                Vm.GetTaxes();
                            }
                        }
                        catch (Exception ex)
                        {
                            _selectTimeText.Text = "";
                            Vm.SelectedAvailableTime = null;
                            var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                            RunOnUiThread(() =>
                            {
                                ShowIntrenetConnectionDialog(exceptionMessage);
                            });
                        }
                    }

                }
            }

            else
            {
                // Intake forms disabled: the button starts dimmed. It becomes enabled at full
                // opacity only once all four selections are set, and taxes are then fetched
                // outside customer mode.
                AdditionalInfoLayout.Visibility = ViewStates.Gone;
                _addAppointmentButton.Visibility = ViewStates.Visible;
                _addAppointmentButton.Alpha = 0.8f;
                if (Vm.SelectedService != null && Vm.SelectedStaff != null && Vm.SelectedAvailableTime != null && Vm.SelectedCustomer != null)
                {
                    _addAppointmentButton.Enabled = true;
                    _addAppointmentButton.Alpha = 1.0f;
                    try
                    {
                        if (IsCustomer != true)
                        {
                            Vm.GetTaxes();
                        }
                    }
                    catch (Exception ex)
                    {
                        _selectTimeText.Text = "";
                        Vm.SelectedAvailableTime = null;
                        var exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        RunOnUiThread(() =>
                        {
                            ShowIntrenetConnectionDialog(exceptionMessage);
                        });
                    }
                }
            }





            // The total needs service, staff and time but not the customer, and it is never shown
            // in customer mode; there the layout's visibility is left as it was. Example:
            // GrandTotal 49.5 with symbol "$" shows "$49.50", or "49.50" with no symbol, using the
            // current culture's decimal separator. The dialog total gets the same text.
            if (Vm.SelectedService != null && Vm.SelectedStaff != null && Vm.SelectedAvailableTime != null)
            {
                if (IsCustomer != true)
                {
                    GrandTotalLayout.Visibility = ViewStates.Visible;
                    if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                    {
                        GrandTotalValue.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.GrandTotal);
                        DialogTotalText.Text = MainApp.CurrencySymbol + string.Format("{0:0.00}", Vm.GrandTotal);
                    }
                    else
                    {
                        GrandTotalValue.Text = string.Format("{0:0.00}", Vm.GrandTotal);
                        DialogTotalText.Text = string.Format("{0:0.00}", Vm.GrandTotal);
                    }
                }
            }
            else
            {
                GrandTotalLayout.Visibility = ViewStates.Gone;
            }

        }
        /// <summary>
        /// Copies the service and staff names into their fields, proper-cased, and clears the staff
        /// text when no staff is set. The check compares against the raw name, so proper-cased text
        /// that differs is rewritten on each call. Without both staff and service, the time text is
        /// emptied and the redeemed-code row hidden.
        /// </summary>
        public void SetValues(AppointmentCreateViewModel Vm)
        {
            if (Vm.SelectedService != null)
            {
                if (_selectServiceText.Text != Vm.SelectedService.Title)
                {
                    _selectServiceText.Text = FormatHelper.ProperCase(Vm.SelectedService.Title);
                }

            }
            if (Vm.SelectedStaff != null)
            {
                if (_selectStaffText.Text != Vm.SelectedStaff.Name)
                {
                    _selectStaffText.Text = FormatHelper.ProperCase(Vm.SelectedStaff.Name);
                }
            }
            else
            {
                _selectStaffText.Text = "";
            }
            if (Vm.SelectedStaff == null || Vm.SelectedService == null)
            {
                _selectTimeText.Text = "";
                _redeemedCodeLayout.Visibility = ViewStates.Gone;
            }


            ShowNextButton();
        }
        /// <summary>
        /// Json.NET builds a new AppointmentCreateViewModel from the string; GetIntentValue reads
        /// from that copy rather than from Vm.
        /// </summary>
        private AppointmentCreateViewModel DeserializeObject(string appointmentCreateViewModelObjectString)
        {
            AppointmentCreateViewModel appointmentCreateViewModelObject = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
            return appointmentCreateViewModelObject;
        }

        /// <summary>
        /// Produces indented JSON of the whole view model, the form DeserializeObject reads back.
        /// </summary>
        private String SerializeObject(AppointmentCreateViewModel Vm)
        {
            string appointmentCreateViewModelObjectString = JsonConvert.SerializeObject(Vm, Formatting.Indented);
            return appointmentCreateViewModelObjectString;
        }

    }
}
