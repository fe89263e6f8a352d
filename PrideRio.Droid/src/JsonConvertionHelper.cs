/*
 * Converts app models to and from JSON text with Newtonsoft.Json and shows the app's message and
 * connection dialogs. Most model types have a Serialize and Deserialize pair. Timezone, Currency,
 * Profession and City can only be read here, and Booking can only be written. The no-internet bar
 * lives in one static field, so ShowNoInternetDialog must run before HideNoInternetDialog has
 * anything to close. The full-screen connection prompt uses KeyListenerImplementation to close its
 * activity on Back, and its button asks InternetConnectionDetector again on each tap.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Android.App;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.Text.Method;
using Android.OS;
using Android.Util;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using System.Diagnostics;
using PrideRio.Core.ViewModel;
using Android.Content;
using Service = PrideRio.Core.Data.Models.Service;
using Activity = Android.App.Activity;

namespace PrideRio.Droid
{
    /// <summary>
    /// Thin wrappers over Newtonsoft.Json for passing models between screens as strings. Each
    /// Deserialize method must get text written by the Serialize method for the same type. Invalid
    /// JSON throws, and the text "null" gives back null.
    /// </summary>
    public class JsonConvertionHelper
    {
        #region StaffSearchViewModel
        /// <summary>
        /// Default settings give compact text with every public property under its own name, nulls
        /// included. A null Vm gives the text "null", and an object graph that refers back to
        /// itself throws instead of looping.
        /// </summary>
        public static string SerializeObjectOfStaffSearchViewModel(StaffSearchViewModel Vm)
        {
            string modelObject = JsonConvert.SerializeObject(Vm);

            return modelObject;
        }

        public static StaffSearchViewModel DeserializeObjectOfStaffSearchViewModel(string modelObjectString)
        {
            // A null string throws ArgumentNullException. Properties missing from the text keep
            // the defaults of a new instance, and JSON properties with no matching member are
            // ignored.
            var modelObject = JsonConvert.DeserializeObject<StaffSearchViewModel>(modelObjectString);
            return modelObject;
        }
        #endregion

        #region ServiceSearchViewModel
        /// <summary>
        /// Same default settings as the other compact writers, so the result can be stored or
        /// passed on and read back unchanged by the matching Deserialize method.
        /// </summary>
        public static string SerializeObjectOfServiceSearchViewModel(ServiceSearchViewModel Vm)
        {
            string modelObject = JsonConvert.SerializeObject(Vm);

            return modelObject;
        }

        public static ServiceSearchViewModel DeserializeObjectOfServiceSearchViewModel(string modelObjectString)
        {
            var modelObject = JsonConvert.DeserializeObject<ServiceSearchViewModel>(modelObjectString);
            return modelObject;
        }
        #endregion

        #region WorkScheduleViewModel
        /// <summary>
        /// As with the other view models, only public properties that Newtonsoft can reach are
        /// written, so state held only in fields or private members is lost on the way back.
        /// </summary>
        public static string SerializeObjectOfWorkScheduleViewModel(WorkScheduleViewModel Vm)
        {
            string modelObject = JsonConvert.SerializeObject(Vm);

            return modelObject;
        }

        public static WorkScheduleViewModel DeserializeObjectOfWorkScheduleViewModel(string modelObjectString)
        {
            var modelObject = JsonConvert.DeserializeObject<WorkScheduleViewModel>(modelObjectString);
            return modelObject;
        }
        #endregion

        #region AppointmentDetailViewModel
        public static string SerializeObjectOfAppointmentDetailViewModel(AppointmentDetailViewModel Vm)
        {
            string modelObject = JsonConvert.SerializeObject(Vm);

            return modelObject;
        }

        public static AppointmentDetailViewModel DeserializeObjectOfAppointmentDetailViewModel(string modelObjectString)
        {
            var modelObject = JsonConvert.DeserializeObject<AppointmentDetailViewModel>(modelObjectString);
            return modelObject;
        }
        #endregion

        #region AddOns
        /// <summary>
        /// Unlike most writers here, this one and the Deal and FilterViewModel writers add line
        /// breaks and indentation, so their strings are longer than the compact ones.
        /// </summary>
        public static string SerializeObjectOfAddOns(AddOns addOns)
        {
            // Indented output is the same data with whitespace, so it reads back with the same
            // Deserialize method.
            string objectString = JsonConvert.SerializeObject(addOns, Formatting.Indented);
            return objectString;
        }
        public static AddOns DeserializeObjectOfAddOns(string objectString)
        {
            var addOns = JsonConvert.DeserializeObject<AddOns>(objectString);
            return addOns;
        }

        #endregion

        #region PostalCodes
        /// <summary>
        /// The method name is singular but the type is PostalCodes. The matching reader is
        /// DeserializeObjectOfPostalCode.
        /// </summary>
        public static string SerializeObjectOfPostalCode(PostalCodes PostalCodes)
        {
            string modelObject = JsonConvert.SerializeObject(PostalCodes);

            return modelObject;
        }

        public static PostalCodes DeserializeObjectOfPostalCode(string modelObjectString)
        {
            var modelObject = JsonConvert.DeserializeObject<PostalCodes>(modelObjectString);
            return modelObject;
        }
        #endregion

        #region Staff
        public static string SerializeObjectOfStaff(Staff staff)
        {
            string modelObject = JsonConvert.SerializeObject(staff);

            return modelObject;
        }

        public static Staff DeserializeObjectOfStaff(string ObjectString)
        {
            var modelObject = JsonConvert.DeserializeObject<Staff>(ObjectString);
            return modelObject;
        }
        #endregion

        #region IntakeForm

        /// <summary>
        /// IntakeFormSubmit and CustomFormSubmit each have their own pair. Text from one read with
        /// the other's method does not throw; only properties whose names match are filled, and the
        /// rest keep their defaults.
        /// </summary>
        public static string SerializeObjectOfIntakeForm(IntakeFormSubmit intakeForm)
        {
            string modelObject = JsonConvert.SerializeObject(intakeForm);
            return modelObject;
        }

        public static string SerializeObjectOfCustomForm(CustomFormSubmit intakeForm)
        {
            string modelObject = JsonConvert.SerializeObject(intakeForm);
            return modelObject;
        }

        public static IntakeFormSubmit DeserializeObjectOfIntakeForm(string objectString)
        {
            var modelObject = JsonConvert.DeserializeObject<IntakeFormSubmit>(objectString);
            return modelObject;
        }

        public static CustomFormSubmit DeserializeObjectOfCustomForm(string objectString)
        {
            var modelObject = JsonConvert.DeserializeObject<CustomFormSubmit>(objectString);
            return modelObject;
        }
        #endregion

        #region AppointmentCreateViewModel
        public static string SerializeObjectOfAppointmentCreateViewModel(AppointmentCreateViewModel Vm)
        {
            string modelObject = JsonConvert.SerializeObject(Vm);
            return modelObject;
        }

        public static AppointmentCreateViewModel DeserializeObjectOfAppointmentCreateViewModel(string objectstring)
        {
            var modelObject = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(objectstring);
            return modelObject;
        }

        #endregion           

        #region Deal
        /// <summary>
        /// Indented output like AddOns, read back by DeserializeObjectOfDeal with no special
        /// settings, since the reader ignores whitespace.
        /// </summary>
        public static string SerializeObjectOfDeal(Deal modelObject)
        {
            string objectstring = JsonConvert.SerializeObject(modelObject, Formatting.Indented);
            return objectstring;
        }

        public static Deal DeserializeObjectOfDeal(string objectString)
        {
            Deal modelObject = JsonConvert.DeserializeObject<Deal>(objectString);
            return modelObject;
        }

        #endregion

        #region Service
        /// <summary>
        /// The Service type here is the one from PrideRio.Core.Data.Models, chosen by the using
        /// alias at the top, so a clash with another Service type in scope is avoided.
        /// </summary>
        public static string SerializeObjectOfService(Service modelObject)
        {
            string objectstring = JsonConvert.SerializeObject(modelObject);
            return objectstring;
        }

        public static Service DeserializeObjectOfService(string objectString)
        {
            Service modelObject = JsonConvert.DeserializeObject<Service>(objectString);
            return modelObject;
        }
        #endregion

        #region Resources
        public static string SerializeObjectOfResources(Resources modelObject)
        {
            string objectstring = JsonConvert.SerializeObject(modelObject);
            return objectstring;
        }

        public static Resources DeserializeObjectOfResources(string objectString)
        {
            Resources modelObject = JsonConvert.DeserializeObject<Resources>(objectString);
            return modelObject;
        }
        #endregion

        #region Country
        public static string SerializeObjectOfCountry(Country modelObject)
        {
            string objectstring = JsonConvert.SerializeObject(modelObject);
            return objectstring;
        }

        public static Country DeserializeObjectOfCountry(string objectString)
        {
            Country modelObject = JsonConvert.DeserializeObject<Country>(objectString);
            return modelObject;
        }
        #endregion

        #region State
        public static string SerializeObjectOfState(State modelObject)
        {
            string objectstring = JsonConvert.SerializeObject(modelObject);
            return objectstring;
        }

        public static State DeserializeObjectOfState(string objectString)
        {
            State modelObject = JsonConvert.DeserializeObject<State>(objectString);
            return modelObject;
        }
        #endregion

        #region Timezone
        /// <summary>
        /// With no writer for Timezone in this class, the text read here must use the same property
        /// names the Timezone type expects, or those members stay at their defaults.
        /// </summary>
        public static Timezone DeserializeObjectOfTimezone(string objectString)
        {
            Timezone modelObject = JsonConvert.DeserializeObject<Timezone>(objectString);
            return modelObject;
        }
        #endregion

        #region Currency
        public static Currency DeserializeObjectOfCurrency(string objectString)
        {
            Currency modelObject = JsonConvert.DeserializeObject<Currency>(objectString);
            return modelObject;
        }
        #endregion

        #region Profession
        public static Profession DeserializeObjectOfProfession(string objectString)
        {
            Profession modelObject = JsonConvert.DeserializeObject<Profession>(objectString);
            return modelObject;
        }
        #endregion

        #region city
        public static City DeserializeObjectOfCity(string objectString)
        {
            City modelObject = JsonConvert.DeserializeObject<City>(objectString);
            return modelObject;
        }
        #endregion

        #region Customer
        /// <summary>
        /// Customer has both directions, so a Customer written by SerializeObjectOfCustomer reads
        /// back here with the same property values.
        /// </summary>
        public static Customer DeserializeObjectOfCustomer(string objectString)
        {
            Customer modelObject = JsonConvert.DeserializeObject<Customer>(objectString);
            return modelObject;
        }
        public static string SerializeObjectOfCustomer(Customer Customer)
        {
            string modelObject = JsonConvert.SerializeObject(Customer);

            return modelObject;
        }

        #endregion

        #region GiftCertificatePurchase
        /// <summary>
        /// Reader and writer names say GiftCertificate while the type is GiftCertificatePurchase.
        /// Both use default settings, so they round-trip.
        /// </summary>
        public static GiftCertificatePurchase DeserializeObjectOfGiftCertificate(string objectString)
        {
            GiftCertificatePurchase modelObject = JsonConvert.DeserializeObject<GiftCertificatePurchase>(objectString);
            return modelObject;
        }

        public static string SerializeObjectOfGiftCertificate(GiftCertificatePurchase certificate)
        {
            string modelObject = JsonConvert.SerializeObject(certificate);
            return modelObject;
        }

        #endregion

        #region Order
        public static Order DeserializeObjectOfOrder(string objectString)
        {
            Order modelObject = JsonConvert.DeserializeObject<Order>(objectString);
            return modelObject;
        }

        public static string SerializeObjectOfOrder(Order certificate)
        {
            string modelObject = JsonConvert.SerializeObject(certificate);
            return modelObject;
        }

        #endregion

        #region RecurringModel
        public static RecurringModel DeserializeObjectOfRecurringModel(string objectString)
        {
            RecurringModel modelObject = JsonConvert.DeserializeObject<RecurringModel>(objectString);
            return modelObject;
        }

        public static string SerializeObjectOfRecurringModel(RecurringModel list)
        {
            string modelObject = JsonConvert.SerializeObject(list);

            return modelObject;
        }

        #endregion

        #region List<Int>
        /// <summary>
        /// Example: "[3,7]" gives a list of two ints, 3 and 7. "[]" gives an empty list, not null,
        /// while the text "null" gives null.
        /// </summary>
        public static List<int> DeserializeObjectOfListOfInt(string objectString)
        {
            List<int> modelObject = JsonConvert.DeserializeObject<List<int>>(objectString);
            return modelObject;
        }

        public static string SerializeObjectOfListOfInt(List<int> list)
        {
            string modelObject = JsonConvert.SerializeObject(list);

            return modelObject;
        }

        #endregion

        #region List<Appointments>
        public static List<Appointment> DeserializeObjectOfListOfAppointment(string objectString)
        {
            List<Appointment> modelObject = JsonConvert.DeserializeObject<List<Appointment>>(objectString);
            return modelObject;
        }

        /// <summary>
        /// An empty list gives "[]" and a null list gives "null", and the matching reader turns
        /// these back into an empty list and null.
        /// </summary>
        public static string SerializeObjectOfListOfAppointment(List<Appointment> list)
        {
            string modelObject = JsonConvert.SerializeObject(list);

            return modelObject;
        }

        #endregion

        #region Booking
        /// <summary>
        /// Only a writer exists for Booking here, so its text is read elsewhere or not at all.
        /// </summary>
        public static string SerializeObjectOfBooking(Booking Vm)
        {
            string modelObject = JsonConvert.SerializeObject(Vm);

            return modelObject;
        }

        #endregion

        #region FilterViewModel

        public static string SerializeObjectOfFilterVm(FilterViewModel modelObject)
		{
			string objectstring = JsonConvert.SerializeObject(modelObject, Formatting.Indented);
			return objectstring;
		}

		public static FilterViewModel DeserializeObjectOfFilterVm(string objectString)
		{
			FilterViewModel modelObject = JsonConvert.DeserializeObject<FilterViewModel>(objectString);
			return modelObject;
		}

		#endregion

        #region Nointernetconnectiondialog 
        /// <summary>
        /// One dialog shared by the whole app. Each call to ShowNoInternetDialog dismisses any
        /// dialog still showing, then creates a new dialog and overwrites this field.
        /// </summary>
        private static Dialog NoInternetDialog;
        /// <summary>
        /// Shows a bar across the full width, 200 pixels high and pinned to the bottom, that the
        /// user cannot close. Its OK button is hidden, so only HideNoInternetDialog removes it. All
        /// errors are swallowed.
        /// </summary>
        public static void ShowNoInternetDialog(Activity context)
        {
            #region ErrorDialogCode
            try
            {

                // Only a dialog that is still visible is dismissed. A dialog already closed by
                // HideNoInternetDialog is simply replaced. Dismiss is wrapped on its own because
                // it can throw once the activity that owned the old dialog has been destroyed.
                if (NoInternetDialog != null && NoInternetDialog.IsShowing)
                {
                    try
                    {
                        NoInternetDialog.Dismiss();
                    }
                    catch
                    {
                    }
                }
                // The new dialog belongs to the activity passed in, so after this call the shared
                // field points at a dialog of the latest caller.
                NoInternetDialog = new Dialog(context, Resource.Style.CustomDialogTheme);
                NoInternetDialog.SetContentView(Resource.Layout.CustomNoInternetConnectionDialog);
                // The height is 200 raw pixels, not density-independent units, so the bar looks
                // shorter on denser screens.
                NoInternetDialog.Window.SetLayout(WindowManagerLayoutParams.MatchParent, 200);
                NoInternetDialog.SetCanceledOnTouchOutside(false);
                // A transparent window background leaves only the layout's own views visible
                // around the bar.
                NoInternetDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                // If the layout has no view with this id, FindViewById returns null, the next line
                // throws, and the outer catch leaves the bar unshown.
                Button btn = NoInternetDialog.FindViewById<Button>(Resource.Id.Message_btnOk);
                btn.Visibility = ViewStates.Gone;
                // With Bottom gravity, Y is the offset from the bottom edge, so 0 places the bar
                // flush against it.
                WindowManagerLayoutParams wmlp = NoInternetDialog.Window.Attributes;
                wmlp.Gravity = GravityFlags.Bottom;
                wmlp.Y = 0;

                // The dialog was just created, so it is not showing yet and this check always
                // passes. Show can throw if the activity window is gone, so that error is caught
                // on its own.
                if (!NoInternetDialog.IsShowing)
                {
                    try
                    {
                        NoInternetDialog.Show();
                    }
                    catch
                    {
                    }
                }
                #endregion
            }
            catch
            {
            }
        }

        #endregion

		/// <summary>
		/// Does nothing if no dialog was ever shown. The field is not cleared, so later calls work
		/// on the same dialog that was already dismissed.
		/// </summary>
		public static void HideNoInternetDialog(Activity context)
		{
			if (NoInternetDialog != null)
			{
				// Unlike ShowNoInternetDialog, nothing here is caught, so an exception from Hide
				// or Dismiss reaches the caller.
				NoInternetDialog.Hide();
				NoInternetDialog.Dismiss();
				
			}
		}



        /// <summary>
        /// Shows a modal message with an OK button that closes it. alertmessage is the heading and
        /// is hidden when it is empty. message can scroll. Any error while building or showing it
        /// is swallowed.
        /// </summary>
        public static void ShowAlertDialog(Activity context, string alertmessage, string message)
        {
			try{
			// Each call builds its own dialog and keeps no reference to it, so several calls in a
			// row stack several dialogs, each closed by its own OK button.
			Dialog dialog = new Dialog(context, Resource.Style.CustomDialogTheme);
			dialog.SetContentView(Resource.Layout.CustomDialogMessageBox);

			// A missing view id gives null here and the Text assignment throws, which the outer
			// catch swallows before the dialog is shown.
			TextView errorMessage = (TextView)dialog.FindViewById(Resource.Id.lblErrorMessage);
			errorMessage.Text = alertmessage;

			TextView dialogMessage = (TextView)dialog.FindViewById(Resource.Id.lblMessage);
			dialogMessage.Text = message;
			// The message scrolls inside its TextView when the layout limits its height, so long
			// text stays reachable.
			dialogMessage.MovementMethod = new ScrollingMovementMethod();
			// Not cancelable means Back and taps outside leave it open, so the OK button is the
			// only way to close it.
			dialog.SetCancelable(false);
			dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // A null or empty heading is set to Gone, which also removes its space from the
            // layout.
            if(string.IsNullOrEmpty(alertmessage))
            {
                errorMessage.Visibility = ViewStates.Gone;
            }
            // Showing a dialog over a finishing activity can fail, so it is skipped then. The OK
            // handler below is still attached to the dialog that was never shown.
            if (!context.IsFinishing)
            {
				try
				{
					dialog.Show();
				}
				catch
				{ 
				}
            }

            // The handler is attached after Show. That works because Show returns at once and the
            // tap is handled later on the UI thread.
            Button btnOk = (Button)dialog.FindViewById(Resource.Id.Message_btnOk);

            btnOk.Click += (object sender, EventArgs e) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
			}
			catch {

			}
        }


		/// <summary>
		/// Shows a full-screen prompt that closes only once a connection is found. Pressing Back
		/// closes the host activity instead of the prompt. Unlike ShowAlertDialog, errors here are
		/// not caught.
		/// </summary>
		public static void ShowIntrenetConnectionDialog(Activity context, string message)
		{
			Dialog dialog = new Dialog(context, Resource.Style.CustomDialogTheme);
			dialog.SetContentView(Resource.Layout.CustomIntrenetConnectivityAlert);
			// The listener gets the same activity as the dialog, so Back closes the screen that
			// opened the prompt.
			dialog.SetOnKeyListener(new KeyListenerImplementation(context));
			TextView dialogMessage = (TextView)dialog.FindViewById(Resource.Id.lblMessage);
			dialogMessage.Text = message;

			// Example: a display reporting 1080 by 1920 pixels gives SetLayout(1080, 1920).
			var metrics = new DisplayMetrics();
			context.WindowManager.DefaultDisplay.GetMetrics(metrics);
			int width = metrics.WidthPixels;
			int height = metrics.HeightPixels;
			// The screen size in pixels is used so the dialog covers the whole display.
			dialog.Window.SetLayout(width, height);

			// Show is not wrapped in try here, so if it throws, the exception reaches the caller.
			// When the activity is finishing, the dialog is built and wired but never shown.
			if (!context.IsFinishing)
			{
			dialog.Show();
			}
			// The typeface is loaded from assets on every call, after the dialog is already shown.
			// A missing font file throws here and leaves the dialog on screen.
			Android.Graphics.Typeface font = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

			Button btnOk = (Button)dialog.FindViewById(Resource.Id.Message_btnOk);
			// The button label is an icon-font glyph, so it needs this font.
			btnOk.Typeface = font;

			// The connection is checked on each tap. While still offline the tap does nothing and
			// the dialog stays open.
			btnOk.Click += (object sender, EventArgs e) =>
			{
				// A new detector is made on each tap, so the connection state is read fresh every
				// time and not cached.
				InternetConnectionDetector _intentConnectionDetector = new InternetConnectionDetector(context);
				bool haveConnection = _intentConnectionDetector.isConnectingToInternet();
				if (haveConnection)
				{
					// The dialog closes only on this path. Back never closes it, and taps outside
					// do nothing useful, so a connection is the only way to leave it open-free.
					dialog.Hide();
					dialog.Dismiss();

				}
			};
		}

		/// <summary>
		/// Handles every key sent to the dialog. Back finishes the activity, and returning true
		/// marks each key as handled, so the dialog never closes by itself on a key.
		/// </summary>
		public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
		{
			//press back button it will close the alertbox as well as activity.
			Activity activity;
			/// <summary>
			/// The activity is kept for the life of the dialog so that OnKey can finish it later.
			/// </summary>
			public KeyListenerImplementation(Activity activity)
			{
				this.activity = activity;
			}
			public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
			{
				// OnKey is called for both key down and key up, so one Back press calls Finish
				// twice on the same activity.
				if (keyCode == Keycode.Back)
				{
					activity.Finish();
				}
				return true;
			}
		}

    }
}
