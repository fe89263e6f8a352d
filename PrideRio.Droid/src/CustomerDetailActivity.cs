/*
 * Shows one customer's details and the actions on them: call, email, invite, verify, edit, delete,
 * tags, a note, booking restriction and a new profile photo. OnCreate runs InitializeComponents,
 * which finds the views and creates Vm, and then LoadCustomerData. Staff get only the Intent
 * extras. Other roles get RunnableImplementationForCustomerDetail, which fetches the record off
 * the UI thread and then calls SetValues. Most network actions show _loadingLayout, call Vm on a
 * new Thread, then read Vm.Result inside RunOnUiThread. Child screens report back through
 * OnActivityResult by request code, and back or cancel choose their result from
 * isAppointmentDetail and lastActivity.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Newtonsoft.Json;
using Square.Picasso;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace PrideRio.Droid
{
    /// <summary>
    /// The theme already removes the title bar. InitializeComponents also locks the screen to
    /// portrait and sets the status-bar flags at run time, so the attribute alone does not give the
    /// final look.
    /// </summary>
    [Activity(Label = "CustomerDetailActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class CustomerDetailActivity : Activity
    {
        #region Private Variables
        /// <summary>
        /// Assigned in InitializeComponents and then used by every handler and by the nested
        /// runnables. The background calls are followed by a read of Vm.Result on the UI thread, so
        /// each handler depends on the call it just made being the last one to set Vm.Result.
        /// </summary>
        public CustomerDetailViewModel Vm;
        /// <summary>
        /// Stays null until a non-staff load succeeds, and the staff path never sets it. While it
        /// is null, SetCroppedImage uploads nothing and the appointment return path adds no
        /// imageBitmap extra.
        /// </summary>
        public Customer customer;
        /// <summary>
        /// Holds the caller's "ActivityName" extra, read in LoadCustomerData. Null or empty selects
        /// the plain return path in back and cancel, where the incoming Intent is handed back as
        /// the result.
        /// </summary>
        string lastActivity;
        /// <summary>
        /// True when the screen was opened from an appointment. On return, this selects Result.Ok
        /// to AppointmentDetailsActivity over Result.FirstUser to the previous caller.
        /// </summary>
        bool isAppointmentDetail;
        /// <summary>
        /// Set to false in InitializeComponents and set to true only after SetCroppedImage gets a
        /// non-empty URL. Nothing resets it, so one successful upload marks every later return as
        /// carrying a new photo.
        /// </summary>
        bool isImageUpdate;
        bool infoLayoutClicksSet;
        Button _imageClickButton;
        Button _cancelButton;
        Button _backButton, _bottomFloatingButton;
        Button _inviteCustomerButton, _verifyCustomerButton, _editCustomerButton, _deleteCustomerButton;
        TextView _headerUserImage, _userImage, _phoneImage, _emailImage, _headerCustomerText, _customerText, _editCustomerText, _deleteCustomerText, _verifyCustomerText, _inviteCustomerText;
        RelativeLayout _backgroundMask, _verifyCustomerLayout, _inviteCustomerLayout, _editCustomerLayout, _deleteCustomerLayout, _phoneLayout, _emailLayout, _backButtonLayout, _loadingLayout;
        RelativeLayout CustomerInfoLayout;
        ImageView logoImage, headerLogoImage, ServiceColorImageView;
        Button InviteButton, VerifyButton, EditButton, DeleteButton, CustomerNoteEditButton;
        View CenterColorView, InfoTabView, AppointmentsTabView, GiftCertificateTabView, PaymentTabView, ReviewTabView, JourneyTabView, NoteTabView;
        LinearLayout NoteLayout, VerifiedLayout, TagLayout, LinearParentLayout, NoteTabLayout, JourneyTabLayout, ReviewTabLayout, PaymentTabLayout, GiftCertificateTabLayout, AppointmentsTabLayout, InfoTabLayout;
        ViewPager viewPager;
        TextView LeftArrowIcon, RightArrowIcon, NoteEditTextView, VerifyText, InviteText, BookingRestrictionText, BookingRestrictionIcon;
        RelativeLayout HeaderLayout;
        HorizontalScrollView TabScrollView;
        ScrollView scrollView;
        TabHost tabhost;
        /// <summary>
        /// The display height in pixels, captured once in InitializeComponents. It sizes the pager
        /// and the connection dialog, gives the note dialog its width, and sets the off-screen
        /// start offset of the tab host and pager.
        /// </summary>
        int screenHeight;
        List<BookingFeed> BookingFeedList;
        List<Review> ReviewList;
        List<Payment> PaymentList;
        List<CustomerJourney> JourneyList;
        List<CustomerNotes> CustomerNotesList;
        List<GiftCertificatePurchase> GiftCertificateList;
        /// <summary>
        /// A list copy of the comma-split Profile.UserTag. SetValues and InsertTag clear and refill
        /// it. TagDeleteButtonClick removes one entry and sends the rest joined. UpdateTag redraws
        /// the chips but does not refill this list.
        /// </summary>
        List<string> UserTags;
        TextView AppointmentLabel, AppointmentArrowIcon, GiftCertificateLabel, GiftCertificateArrowIcon, PaymentsLabel, PaymentsArrowIcon, ReviewsLabel, ReviewsArrowIcon, JourneyLabel, JourneyArrowIcon, NotesLabel, NotesArrowIcon;

        #endregion
        #region  Override Methods
        /// <summary>
        /// SetContentView must come before InitializeComponents, because the fields are looked up
        /// in the inflated layout. Both must come before LoadCustomerData and the handler wiring
        /// below, which use those fields. The non-staff load is posted, not run inline, so it runs
        /// only after every handler here is attached.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Replaces the process-wide uncaught-exception handler each time this screen is
            // created.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler = new CustomerExceptionHandler(this);
            SetContentView(Resource.Layout.CustomerDetailXml);
            // InitializeComponents creates Vm, and LoadCustomerData calls Vm.GetRole at once, so
            // these two calls cannot be swapped.
            InitializeComponents();
            LoadCustomerData();
            #region Click Events
            // The round icon, the photo view and the overlay button all lead to the same photo
            // picker. LoadDataOnStaffLogin disables all three for staff.
            _userImage.Click += (object sender, EventArgs e) =>
            {
                OpenCameraOnButtonClick();
            };

            logoImage.Click += (object sender, EventArgs e) =>
            {
                OpenCameraOnButtonClick();
            };

            _imageClickButton.Click += (object sender, EventArgs e) =>
            {
                OpenCameraOnButtonClick();
            };

            // Raises the cancel button to the top of its parent's drawing order so that
            // overlapping siblings do not take its taps.
            _cancelButton.BringToFront();
            _cancelButton.Click += (object sender, EventArgs e) =>
            {
                // Same return rules as OnBackPressed. Keep the two in step.
                if (isAppointmentDetail)
                {
                    // The appointment path always returns Result.Ok. The new picture URL is added
                    // only when this session uploaded a photo and a customer is loaded.
                    Intent intent = new Intent(this, typeof(AppointmentDetailsActivity));
                    if (customer != null)
                    {
                        if (isImageUpdate)
                        {
                            intent.PutExtra("imageBitmap", customer.ProfilePicture);
                        }
                    }
                    SetResult(Result.Ok, intent);
                    Finish();
                    OverridePendingTransition(0, 0);
                }
                else
                {
                    // With no caller name, the Intent that started this screen is handed back
                    // unchanged as the result, so the caller gets back the same extras it sent.
                    Intent intent = Intent;
                    if (!string.IsNullOrEmpty(lastActivity))
                    {
                        // Only "Review" and "Notification" close the screen; any other non-empty
                        // value leaves the cancel button doing nothing.
                        if (lastActivity == "Review")
                        {
                            intent = new Intent(this, typeof(ReviewActivity));
                            // This reads customer.ProfilePicture with no null check, unlike the
                            // appointment path.
                            intent.PutExtra("imageBitmap", customer.ProfilePicture);
                            SetResult(Result.FirstUser, intent);
                            Finish();
                            OverridePendingTransition(0, 0);
                        }
                        if (lastActivity == "Notification")
                        {
                            intent = new Intent(this, typeof(SelectExistingCustomerActivity));
                            if (isImageUpdate)
                            {
                                intent.PutExtra("imageUpdated", "image update");
                            }
                            SetResult(Result.FirstUser, intent);
                            Finish();
                            OverridePendingTransition(0, 0);
                        }
                    }
                    else
                    {
                        SetResult(Result.FirstUser, intent);
                        Finish();
                        OverridePendingTransition(0, 0);
                    }
                }
            };

            _phoneImage.Click += (sender, e) =>
            {
                // Without CALL_PHONE the first tap only asks for it. The user must tap again after
                // granting.
                var permission = PackageManager.CheckPermission("android.permission.CALL_PHONE", PackageName);
                if (permission == Permission.Denied)
                {
                    RequestPermissions(new[] { "android.permission.CALL_PHONE" }, 1);
                    return;
                }
                // Staff call the number passed in the Intent. Other roles use the loaded
                // customer's cell number.
                if (Vm.GetRole() == "STAFF")
                {
                    string phone = Intent.GetStringExtra("phone");
                    // Only an empty string is rejected. A missing extra is null and passes through
                    // to the dial.
                    if (phone == string.Empty)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Phone Number!");
                        return;
                    }
                    try
                    {
                        // ActionCall places the call straight away with no dialer step, which is
                        // why CALL_PHONE is checked first. If the activity cannot be started, the
                        // catch shows a generic alert and nothing is dialled.
                        var call = new Intent(Intent.ActionCall);
                        call.SetData(Android.Net.Uri.Parse("tel:" + phone));
                        StartActivity(call);
                    }
                    catch
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "something went wrong..");
                    }
                }
                else
                {
                    // Only the cell number is ever dialled from here. The work and home numbers
                    // shown in the info panel are not offered.
                    if (string.IsNullOrEmpty(Vm.Customer.ContactNumber.Cell))
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Phone Number!");
                    }
                    else
                    {
                        try
                        {
                            var call = new Intent(Intent.ActionCall);
                            call.SetData(Android.Net.Uri.Parse("tel:" + Vm.Customer.ContactNumber.Cell));
                            StartActivity(call);
                        }
                        catch
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "something went wrong..");
                        }
                    }
                }
            };

            // Follows the same split as the phone handler: staff use the "email" extra, and other
            // roles use the loaded customer's user name. No permission is needed because the user
            // picks the mail app through a chooser.
            _emailImage.Click += (sender, e) =>
            {
                if (Vm.GetRole() == "STAFF")
                {
                    string email = Intent.GetStringExtra("email");
                    if (email == string.Empty)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Phone Number!");
                        return;
                    }
                    try
                    {
                        Intent emailIntent = new Intent(Intent.ActionSend);
                        emailIntent.SetType("plain/text");
                        emailIntent.PutExtra(Intent.ExtraEmail, new string[] { email });
                        emailIntent.PutExtra(Intent.ExtraSubject, "Subject");
                        emailIntent.PutExtra(Intent.ExtraText, "");
                        // CreateChooser shows the system app picker every time, so a default mail
                        // app remembered by the system is not used silently.
                        StartActivity(Intent.CreateChooser(emailIntent, "Send Email"));
                    }
                    catch
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "something went wrong..");
                    }
                }
                else
                {
                    // The user name serves as the email address and must contain "@".
                    if (!Vm.Customer.UserName.Contains("@"))
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Email Address!");
                    }
                    else
                    {
                        try
                        {
                            Intent emailIntent = new Intent(Intent.ActionSend);
                            emailIntent.SetType("plain/text");
                            emailIntent.PutExtra(Intent.ExtraEmail, new string[] { Vm.Customer.UserName });
                            emailIntent.PutExtra(Intent.ExtraSubject, "Subject");
                            emailIntent.PutExtra(Intent.ExtraText, "");
                            StartActivity(Intent.CreateChooser(emailIntent, "Send Email"));
                        }
                        catch
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "something went wrong..");
                        }
                    }
                }
            };

            // The overlay is shown before the thread starts and hidden in the UI callback on every
            // outcome, so it cannot stay up after the call returns or throws.
            InviteButton.Click += (object sender, EventArgs e) =>
            {
                _loadingLayout.Visibility = ViewStates.Visible;
                // The network call runs off the UI thread. Errors are swallowed, and the result is
                // read from Vm.Result, so a thrown call shows whatever Vm.Result last held.
                new Thread(() =>
                {
                    try
                    {
                        // The id comes from Vm.Customer and not from the "Object" or
                        // "ObjectString" extras, so the customer record must already be in the
                        // view model.
                        Vm.InviteToScheduleOnline(Vm.Customer.Id);
                    }
                    catch { }
                    RunOnUiThread(() =>
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                        if (Vm.Result.IsSuccess)
                        {
                            Toast.MakeText(this, "Email sent successfully", ToastLength.Short).Show();
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        }
                    });
                }).Start();
            };

            // Duplicates InviteButton's handler line for line. A change to one needs the same
            // change in the other.
            InviteText.Click += (object sender, EventArgs e) =>
            {
                _loadingLayout.Visibility = ViewStates.Visible;
                new Thread(() =>
                {
                    try
                    {
                        Vm.InviteToScheduleOnline(Vm.Customer.Id);
                    }
                    catch { }
                    RunOnUiThread(() =>
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                        if (Vm.Result.IsSuccess)
                        {
                            Toast.MakeText(this, "Email sent successfully", ToastLength.Short).Show();
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        }
                    });
                }).Start();
            };

            // The button and the text both open the same confirmation dialog. Neither calls the
            // server until the user taps Yes there.
            VerifyButton.Click += (object sender, EventArgs e) =>
            {
                ShowMessageDialogForVerifyCustomer();
            };

            VerifyText.Click += (object sender, EventArgs e) =>
            {
                ShowMessageDialogForVerifyCustomer();
            };

            // Page indexes 0–6 follow the tab order: info, appointments, gift certificates,
            // payments, reviews, journey, notes.
            InfoTabLayout.Click += (object sender, EventArgs e) =>
            {
                viewPager.CurrentItem = 0;
            };

            AppointmentsTabLayout.Click += (object sender, EventArgs e) =>
            {
                viewPager.CurrentItem = 1;
            };

            GiftCertificateTabLayout.Click += (object sender, EventArgs e) =>
            {
                viewPager.CurrentItem = 2;
            };

            PaymentTabLayout.Click += (object sender, EventArgs e) =>
            {
                viewPager.CurrentItem = 3;
            };

            ReviewTabLayout.Click += (object sender, EventArgs e) =>
            {
                viewPager.CurrentItem = 4;
            };

            JourneyTabLayout.Click += (object sender, EventArgs e) =>
            {
                viewPager.CurrentItem = 5;
            };

            NoteTabLayout.Click += (object sender, EventArgs e) =>
            {
                viewPager.CurrentItem = 6;
            };

            // Fires on every scroll step. ScrollViewScrollChangedEvent recomputes the whole state
            // from the absolute ScrollY each time, so a skipped event cannot leave the header or
            // fades out of step.
            scrollView.ViewTreeObserver.ScrollChanged += (sender, e) =>
            {
                ScrollViewScrollChangedEvent();
            };

            AppointmentLabel.Click += (object sender, EventArgs e) =>
            {
                var intent = new Intent(this, typeof(CustomerAppointmentActivity));
                // Each sub-screen receives the current customer as JSON under "Customer".
                intent.PutExtra("Customer", JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer));
                StartActivity(intent);
            };

            GiftCertificateLabel.Click += (object sender, EventArgs e) =>
            {
                var intent = new Intent(this, typeof(CustomerGiftCertificateActivity));
                intent.PutExtra("Customer", JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer));
                StartActivity(intent);
            };

            PaymentsLabel.Click += (object sender, EventArgs e) =>
            {
                var intent = new Intent(this, typeof(CustomerPaymentActivity));
                intent.PutExtra("Customer", JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer));
                StartActivity(intent);
            };

            ReviewsLabel.Click += (object sender, EventArgs e) =>
            {
                var intent = new Intent(this, typeof(CustomerReviewActivity));
                intent.PutExtra("Customer", JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer));
                StartActivity(intent);
            };

            JourneyLabel.Click += (object sender, EventArgs e) =>
            {
                var intent = new Intent(this, typeof(CustomerJourneyActivity));
                intent.PutExtra("Customer", JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer));
                StartActivity(intent);
            };

            NotesLabel.Click += (object sender, EventArgs e) =>
            {
                var intent = new Intent(this, typeof(CustomerNoteActivity));
                intent.PutExtra("Customer", JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer));
                StartActivity(intent);
            };

            EditButton.Click += (object sender, EventArgs e) =>
            {
                // With Vm.Customer null, the CustomerObject extra is left out and AddNewCustomer
                // receives only the EditCustomer flag.
                var intent = new Intent(Application.Context, typeof(AddNewCustomer));
                intent.PutExtra("EditCustomer", true);
                if (Vm.Customer != null)
                {
                    var CustomerObj = JsonConvertionHelper.SerializeObjectOfCustomer(Vm.Customer);
                    intent.PutExtra("CustomerObject", CustomerObj);
                }
                // Request code 2; the edited customer comes back in OnActivityResult.
                StartActivityForResult(intent, 2);
            };

            DeleteButton.Click += (object sender, EventArgs e) =>
            {
                // The arguments are message, cancel label and confirm label, in that order.
                // ShowMessageDialog places the two labels on its buttons in reverse.
                ShowMessageDialog("Are you sure you want to delete?", "Close", "delete");
            };

            #endregion
        }
        #region onActivityResult
        /// <summary>
        /// Each request code has its own independent if. Codes 0 and 2 act on any result code as
        /// long as data is present. Code 1 acts only on Ok, whether or not data is null. Code 3
        /// acts with no data at all.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Request 2 comes back from AddNewCustomer. The edited customer arrives as JSON under
            // "customer" and is merged into the view model.
            if (requestCode == 2 && data != null)
            {
                // The key is a lowercase "customer", unlike the "Customer" key used for the
                // sub-screen extras.
                string objectString = data.GetStringExtra("customer");
                if (!string.IsNullOrEmpty(objectString))
                {
                    // This local shadows the customer field, so the field is not replaced.
                    // FillCustomerDetails copies selected values into Vm.Customer instead, and
                    // because the field points at the same object after a load, the field sees
                    // those copies too.
                    Customer customer = JsonConvertionHelper.DeserializeObjectOfCustomer(objectString);
                    FillCustomerDetails(customer);
                }
            }

            if (requestCode == 1 && resultCode == Result.Ok)
            {
                // Waits 100 ms before the runnable reads the returned "Objectstring" and saves its
                // note. The save runs on the UI thread through the view model, and it needs
                // customer to be set already.
                new Handler().PostDelayed(new RunnableImplementationOnActivityResult(this, data), 100);
            }
            // Request 0 comes back from ChangeBackgroundActivity. The image is uploaded only when
            // a "CropImage" extra is present.
            if (requestCode == 0 && data != null)
            {
                SetCroppedImage(data);
            }
            // Request 3 carries only the restriction state; no server call is made here. Results
            // other than Ok and FirstUser leave the state unchanged.
            if (requestCode == 3)
            {
                // If Vm.Customer, its Profile or the restriction views are null, the throw is
                // swallowed here, and the flag and the label keep their previous state.
                try
                {
                    if (resultCode == Result.Ok)
                    {
                        Vm.Customer.Profile.IsRestricted = true;
                        BookingRestrictionIcon.SetTextColor(Android.Graphics.Color.Red);
                        BookingRestrictionText.SetTextColor(Android.Graphics.Color.Red);
                        BookingRestrictionText.Text = " Restricted";
                    }
                    if (resultCode == Result.FirstUser)
                    {
                        Vm.Customer.Profile.IsRestricted = false;
                        BookingRestrictionIcon.SetTextColor(Android.Graphics.Color.Gray);
                        BookingRestrictionText.SetTextColor(Android.Graphics.Color.Gray);
                        BookingRestrictionText.Text = " Not Restricted";
                    }
                }
                catch
                { }
            }
        }
        #endregion
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Request 1 is CALL_PHONE. grantResults can be empty if the request is interrupted.
            if (requestCode == 1 && grantResults[0] != Permission.Granted)
            {
                Toast.MakeText(this, "Permission Denied", ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// Trims memory whenever the screen leaves view.
        /// </summary>
        protected override void OnStop()
        {
            // Clear the cache to save memory if the activity is stopped
            OnTrimMemory(TrimMemory.UiHidden);
            base.OnStop();
        }
        /// <summary>
        /// Never calls base.OnBackPressed. Each path that closes the screen calls Finish itself.
        /// When lastActivity is non-empty but neither "Review" nor "Notification", no branch runs
        /// and the back key does nothing.
        /// </summary>
        public override void OnBackPressed()
        {
            if (isAppointmentDetail)
            {
                Intent intent = new Intent(this, typeof(AppointmentDetailsActivity));
                if (customer != null)
                {
                    if (isImageUpdate)
                    {
                        intent.PutExtra("imageBitmap", customer.ProfilePicture);
                    }
                }
                SetResult(Result.Ok, intent);
                Finish();
                // Called right after Finish with both animations set to 0, so the screen closes
                // with no exit animation.
                OverridePendingTransition(0, 0);
            }
            else
            {
                Intent intent = Intent;
                if (!string.IsNullOrEmpty(lastActivity))
                {
                    if (lastActivity == "Review")
                    {
                        intent = new Intent(this, typeof(ReviewActivity));
                        intent.PutExtra("imageBitmap", customer.ProfilePicture);
                        SetResult(Result.FirstUser, intent);
                        Finish();
                        OverridePendingTransition(0, 0);
                    }
                    if (lastActivity == "Notification")
                    {
                        intent = new Intent(this, typeof(SelectExistingCustomerActivity));
                        if (isImageUpdate)
                        {
                            intent.PutExtra("imageUpdated", "image update");
                        }
                        SetResult(Result.FirstUser, intent);
                        Finish();
                        OverridePendingTransition(0, 0);
                    }
                }
                else
                {
                    SetResult(Result.FirstUser, intent);
                    Finish();
                    OverridePendingTransition(0, 0);
                }
            }
        }

        /// <summary>
        /// Full-screen message with a retry button. The back key finishes the activity. Retry
        /// closes the dialog only when a connection exists, and reloads the customer if isLoad is
        /// set.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message, bool isLoad)
        {
            Dialog dialog = new Dialog(this, Resource.Style.DialogTheme);
            dialog.SetContentView(Resource.Layout.IntenetConnectionXml);
            // The listener returns true for every key, so no key reaches the dialog's own cancel
            // handling. Only the retry button can close it.
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView internetMessageText = (TextView)dialog.FindViewById(Resource.Id.textView1);
            internetMessageText.Text = message;
            DisplayMetrics metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            var width = metrics.WidthPixels;
            // Full display width by the height captured at start, so the dialog covers the whole
            // screen.
            dialog.Window.SetLayout(width, screenHeight);
            // Showing is skipped while the activity is finishing, so no dialog window is attached
            // to a screen that is closing.
            if (!IsFinishing)
            {
                dialog.Show();
            }

            // The retry button's label is drawn with the icon font, so its text is a glyph code
            // and not words.
            Typeface Tf = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

            Button retryButton = (Button)dialog.FindViewById(Resource.Id.button2);
            retryButton.Typeface = Tf;
            retryButton.Click += (a, b) =>
            {
                // Connectivity is checked again at tap time. While still offline, the tap does
                // nothing and the dialog stays open.
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                bool isConnectingToInternet = cd.isConnectingToInternet();
                if (isConnectingToInternet)
                {
                    if (isLoad)
                    {
                        // Retry posts the full server loader whatever the role, rather than
                        // calling LoadCustomerData again. A staff user who retries after starting
                        // offline therefore gets the server fetch instead of the extras-only path.
                        new Handler().PostDelayed(new RunnableImplementationForCustomerDetail(this), 100);
                    }
                    dialog.Hide();
                    dialog.Dismiss();
                }
            };
        }
        #endregion
        #region Private Methods and Helper Methods

        /// <summary>
        /// Starts ChangeBackgroundActivity with request code 0 and tags the caller as
        /// "CustomerDetail". The Intent it returns goes to SetCroppedImage through
        /// OnActivityResult.
        /// </summary>
        private void OpenCameraOnButtonClick()
        {
            try
            {
                var intent = new Intent(this, typeof(ChangeBackgroundActivity));
                intent.PutExtra("CurrentActivity", "CustomerDetail");
                StartActivityForResult(intent, 0);
            }
            catch
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something Went Wrong...\n Try After Sometime");
            }
        }

        private void ScrollViewScrollChangedEvent()
        {
            // Scroll bands in pixels: 1–60, 61–90, 91–120, 121–180, 181–210 and over 210. As
            // ScrollY grows, the profile block fades (alpha 1 → .9 → .8 → .6 → .4 → .2 → 0) while
            // the colour image grows more opaque (0.5 → 1.0). For example, ScrollY 100 falls in
            // 91–120 and gives alpha .6 and 0.7.
            if (scrollView.ScrollY > 0 && scrollView.ScrollY <= 60)
            {
                LinearParentLayout.Alpha = .9f;
                ServiceColorImageView.Alpha = 0.5f;
                // The compact header stays hidden in every band up to 210 px. It appears only
                // above 210 px, when the profile block has fully faded out.
                HeaderLayout.Visibility = ViewStates.Gone;
                _backButton.SetTextColor(Android.Graphics.Color.White);
                if (MainApp.IsLollipop && MainApp.ServiceColor == Android.Graphics.Color.Transparent)
                {
                    this.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
                }
            }
            else if (scrollView.ScrollY > 60 && scrollView.ScrollY <= 90)
            {
                LinearParentLayout.Alpha = .8f;
                ServiceColorImageView.Alpha = 0.6f;
                HeaderLayout.Visibility = ViewStates.Gone;
                _backButton.SetTextColor(Android.Graphics.Color.White);
                if (MainApp.IsLollipop && MainApp.ServiceColor == Android.Graphics.Color.Transparent)
                {
                    this.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
                }
            }
            else if (scrollView.ScrollY > 90 && scrollView.ScrollY <= 120)
            {
                LinearParentLayout.Alpha = .6f;
                ServiceColorImageView.Alpha = 0.7f;
                HeaderLayout.Visibility = ViewStates.Gone;
                _backButton.SetTextColor(Android.Graphics.Color.White);
                if (MainApp.IsLollipop && MainApp.ServiceColor == Android.Graphics.Color.Transparent)
                {
                    this.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
                }
            }
            else if (scrollView.ScrollY > 120 && scrollView.ScrollY <= 180)
            {
                LinearParentLayout.Alpha = .4f;
                ServiceColorImageView.Alpha = 0.8f;
                HeaderLayout.Visibility = ViewStates.Gone;
                _backButton.SetTextColor(Android.Graphics.Color.White);
                if (MainApp.IsLollipop && MainApp.ServiceColor == Android.Graphics.Color.Transparent)
                {
                    this.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
                }
            }
            else if (scrollView.ScrollY > 180 && scrollView.ScrollY <= 210)
            {
                LinearParentLayout.Alpha = .2f;
                ServiceColorImageView.Alpha = 0.9f;
                HeaderLayout.Visibility = ViewStates.Gone;
                _backButton.SetTextColor(Android.Graphics.Color.White);
                if (MainApp.IsLollipop && MainApp.ServiceColor == Android.Graphics.Color.Transparent)
                {
                    this.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
                }
            }
            else if (scrollView.ScrollY > 210)
            {
                LinearParentLayout.Alpha = 0;
                ServiceColorImageView.Alpha = 1.0f;
                HeaderLayout.Visibility = ViewStates.Visible;
                // Raised above the header that has just become visible, and turned black so that
                // it stands out on that header.
                _backButton.BringToFront();
                _backButton.SetTextColor(Android.Graphics.Color.Black);
                if (MainApp.IsLollipop && MainApp.ServiceColor == Android.Graphics.Color.Transparent)
                {
                    // A grey status bar is used only when no service colour is set, because the
                    // header is white then. Otherwise the status bar keeps the service colour set
                    // in InitializeComponents.
                    Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
                }
            }
            else if (scrollView.ScrollY <= 0)
            {
                LinearParentLayout.Alpha = 1;
                ServiceColorImageView.Alpha = 0.5f;
                HeaderLayout.Visibility = ViewStates.Gone;
                _backButton.SetTextColor(Android.Graphics.Color.White);
                if (MainApp.IsLollipop && MainApp.ServiceColor == Android.Graphics.Color.Transparent)
                {
                    this.Window.SetStatusBarColor(Android.Graphics.Color.Transparent);
                }
            }
        }

        /// <summary>
        /// Sends a whole replacement tag string to the server and, on success, rebuilds the tag
        /// chips from Vm.Customer.Profile.UserTag. It does not rebuild them from the string that
        /// was sent.
        /// </summary>
        private void UpdateTag(string tag)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                try
                {
                    Vm.AddCustomerTags(Vm.Customer.Id, tag);
                }
                catch { }
                RunOnUiThread(() =>
                {
                    if (Vm.Result.IsSuccess)
                    {
                        // The chips are cleared first because every tag is inflated again. Without
                        // this the chips would repeat on each update.
                        TagLayout.RemoveAllViews();
                        if (Vm.Customer.Profile != null && !string.IsNullOrEmpty(Vm.Customer.Profile.UserTag))
                        {
                            string[] splitTags = Vm.Customer.Profile.UserTag.Split(',');
                            for (int i = 0; i < splitTags.Length; i++)
                            {
                                View item_view = LayoutInflater.Inflate(Resource.Layout.CustomerDetailTags, null, true);
                                TextView tagText = item_view.FindViewById<TextView>(Resource.Id.CustomerTagText);
                                tagText.Text = splitTags[i].Replace("<br />", "  ").Trim();
                                Button tagDeleteButton = item_view.FindViewById<Button>(Resource.Id.TagDeleteButton);
                                // The delete button is made unclickable so that taps fall through
                                // to the row. TagDeleteButtonClick needs the row, not the button,
                                // in order to find the tag text.
                                tagDeleteButton.Clickable = false;
                                tagDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
                                // Each row gets its own listener instance, which holds only the
                                // activity. The tag to remove is read from the tapped row when the
                                // click happens.
                                item_view.SetOnClickListener(new TagDeleteButtonClick(this));
                                LinearLayout.LayoutParams parms = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                                // The margin is 20 raw pixels to the right of each chip, not
                                // density-independent units, so the gap looks narrower on denser
                                // screens.
                                parms.SetMargins(0, 0, 20, 0);
                                TagLayout.Visibility = ViewStates.Visible;
                                TagLayout.AddView(item_view, parms);
                            }
                        }
                        else
                        {
                            TagLayout.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                    }
                    _loadingLayout.Visibility = ViewStates.Gone;
                });
            }).Start();
        }

        /// <summary>
        /// Appends one tag to the comma-separated UserTag and saves the whole string. An empty
        /// entry is ignored. The tag is added to the profile before the call, so if the save fails
        /// it stays added on this screen.
        /// </summary>
        void InsertTag(string tag)
        {
            if (!string.IsNullOrEmpty(tag))
            {
                if (!string.IsNullOrEmpty(Vm.Customer.Profile.UserTag))
                {
                    string tagString = Vm.Customer.Profile.UserTag;
                    // For example, "vip" plus "new" gives "vip,new". A tag that itself contains a
                    // comma becomes two tags when it is split.
                    Vm.Customer.Profile.UserTag = tagString + "," + tag;
                }
                else
                {
                    Vm.Customer.Profile.UserTag = tag;
                }
                _loadingLayout.Visibility = ViewStates.Visible;
                new Thread(() =>
                {
                    try
                    {
                        // The whole joined string is sent, not just the new tag, so the server
                        // receives the complete replacement list.
                        Vm.AddCustomerTags(Vm.Customer.Id, Vm.Customer.Profile.UserTag);
                    }
                    catch { }
                    RunOnUiThread(() =>
                    {
                        if (Vm.Result.IsSuccess)
                        {
                            if (Vm.Customer.Profile != null && !string.IsNullOrEmpty(Vm.Customer.Profile.UserTag))
                            {
                                TagLayout.RemoveAllViews();
                                string[] splitTags = Vm.Customer.Profile.UserTag.Split(',');
                                // UserTags is refilled from the same split so that delete clicks
                                // can find the current entries.
                                UserTags.Clear();
                                for (int i = 0; i < splitTags.Length; i++)
                                {
                                    UserTags.Add(splitTags[i]);
                                    View item_view = LayoutInflater.Inflate(Resource.Layout.CustomerDetailTags, null, true);
                                    TextView tagText = item_view.FindViewById<TextView>(Resource.Id.CustomerTagText);
                                    tagText.Text = splitTags[i].Replace("<br />", "  ").Trim();
                                    Button tagDeleteButton = item_view.FindViewById<Button>(Resource.Id.TagDeleteButton);
                                    tagDeleteButton.Clickable = false;
                                    tagDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
                                    item_view.SetOnClickListener(new TagDeleteButtonClick(this));
                                    LinearLayout.LayoutParams parms = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                                    parms.SetMargins(0, 0, 20, 0);
                                    TagLayout.Visibility = ViewStates.Visible;
                                    TagLayout.AddView(item_view, parms);
                                }
                            }
                            else
                            {
                                TagLayout.Visibility = ViewStates.Gone;
                            }
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        }
                        _loadingLayout.Visibility = ViewStates.Gone;
                    });
                }).Start();
            }
        }

        /// <summary>
        /// Saves the note through Vm.InsertPrivateNote on a background thread. A thrown call is
        /// swallowed, and the check below then reads whatever Vm.Result last held. On success
        /// nothing is redrawn, because the note dialog has already put the text on screen.
        /// </summary>
        void InsertNote(string note)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                try
                {
                    Vm.InsertPrivateNote(Vm.Customer.Id, note);
                }
                catch { }
                RunOnUiThread(() =>
                {
                    if (!Vm.Result.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                    }
                    _loadingLayout.Visibility = ViewStates.Gone;
                });
            }).Start();
        }

        /// <summary>
        /// Copies only name, address, phone numbers and user name into Vm.Customer, keeping the
        /// existing ContactNumber object. If Vm.Customer has no ContactNumber, the numbers are
        /// skipped. Any exception here leaves the screen partly updated.
        /// </summary>
        void FillCustomerDetails(Customer customer)
        {
            if (customer != null)
            {
                try
                {
                    // The shown name comes from the incoming object's FullName, so the name
                    // updates even though FullName is not one of the values copied into
                    // Vm.Customer.
                    _customerText.Text = FormatHelper.ProperCase(customer.FullName);
                    _headerCustomerText.Text = FormatHelper.ProperCase(customer.FullName);
                    Vm.Customer.FirstName = customer.FirstName;
                    Vm.Customer.LastName = customer.LastName;
                    Vm.Customer.Address = customer.Address;
                    if (Vm.Customer.ContactNumber != null)
                    {
                        Vm.Customer.ContactNumber.Cell = customer.ContactNumber.Cell;
                        Vm.Customer.ContactNumber.Work = customer.ContactNumber.Work;
                        Vm.Customer.ContactNumber.Home = customer.ContactNumber.Home;
                    }
                    Vm.Customer.UserName = customer.UserName;
                    // Redraws the info panel from the updated Vm.Customer. Because
                    // infoLayoutClicksSet is already true, this only refreshes the text and does
                    // not attach the handlers again.
                    LoadCustomerInfoLayout(CustomerInfoLayout);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Fills the screen from Intent extras only and never loads Vm.Customer. The phone and
        /// email handlers therefore read the "phone" and "email" extras on this path. The tab host
        /// and pager are not slid in here.
        /// </summary>
        public void LoadDataOnStaffLogin()
        {
            // For staff, only the "ObjectString" extra sets the appointment-detail flag. No server
            // load happens on this path.
            int isAppointmentbool = Intent.GetIntExtra("ObjectString", 0);
            if (isAppointmentbool != 0)
            {
                isAppointmentDetail = true;
            }
            else
            {
                isAppointmentDetail = false;
            }
            string image = Intent.GetStringExtra("image");
            if (!string.IsNullOrEmpty(image))
            {
                try
                {
                    // Visibility switches to the photo views right after the loads start, before
                    // the asynchronous fetch finishes. Unlike Target1, these loads have no
                    // callback that goes back to the icons.
                    Picasso.With(this)
    .Load(image)
    .Transform(new CircleTransform())
    .MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore)
    .NetworkPolicy(NetworkPolicy.NoCache)
    .Into(logoImage);
                    Picasso.With(this)
     .Load(image)
     .Transform(new CircleTransform())
     .MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore)
     .NetworkPolicy(NetworkPolicy.NoCache)
     .Into(headerLogoImage);
                    headerLogoImage.Visibility = ViewStates.Visible;
                    _headerUserImage.Visibility = ViewStates.Gone;
                    logoImage.Visibility = ViewStates.Visible;
                    _userImage.Visibility = ViewStates.Gone;
                }
                catch
                {
                }
            }
            // Staff cannot change the photo. All three photo entry points are disabled.
            _userImage.Enabled = false;
            logoImage.Enabled = false;
            _imageClickButton.Clickable = false;
            _imageClickButton.Enabled = false;
            string email = Intent.GetStringExtra("email");
            string phone = Intent.GetStringExtra("phone");
            // The email and phone rows start at alpha 0 and are shown only when the caller passed
            // a value for them.
            if (!string.IsNullOrEmpty(email))
            {
                _emailLayout.Visibility = ViewStates.Visible;
                _emailLayout.Alpha = 1;
            }
            if (!string.IsNullOrEmpty(phone))
            {
                _phoneLayout.Visibility = ViewStates.Visible;
                _phoneLayout.Alpha = 1;
            }
        }

        /// <summary>
        /// Returns a copy of the bitmap clipped to a circle whose radius is half the shorter side.
        /// SrcIn keeps source pixels only where the circle was drawn. For example, 200×100 gives a
        /// radius of 50.
        /// </summary>
        public static Bitmap getclip(Bitmap bitmap)
        {
            // Argb8888 keeps an alpha channel, which the transparent area outside the circle
            // needs.
            Bitmap output = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(output);

            Paint paint = new Paint();
            Rect rect = new Rect(0, 0, bitmap.Width, bitmap.Height);

            // This colour only marks the circle as covered. The SrcIn pass then draws the source
            // pixels over it, so the grey never shows where the source is opaque.
            paint.Color = Color.ParseColor("#DFDFDF");
            paint.AntiAlias = true;
            canvas.DrawARGB(0, 0, 0, 0);
            canvas.DrawCircle(bitmap.Width / 2, bitmap.Height / 2,
                    Java.Lang.Math.Min(bitmap.Width / 2, bitmap.Height / 2), paint);
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(bitmap, rect, rect, paint);

            return output;
        }

        /// <summary>
        /// Decodes the picked image, shrinks it, encodes it as PNG, uploads it through
        /// Vm.UplaodCustomerImage and, on a non-empty URL, shows the new picture in both photo
        /// views. Decoding, scaling and upload all run on one background thread. Only the view
        /// changes go back to the UI thread.
        /// </summary>
        private void SetCroppedImage(Intent data)
        {
            // The extra is read before data is checked for null. OnActivityResult only calls this
            // with non-null data.
            if (!string.IsNullOrEmpty(data.GetStringExtra("CropImage")))
            {
                if (data != null)
                {
                    _loadingLayout.Visibility = ViewStates.Visible;
                    new Thread(() =>
                    {
                        try
                        {
                            string imageUrl = String.Empty;
                            Bitmap bitmap;
                            var imageUri = data.Data;
                            // Reads the content URI through ContentResolver. A null URI or an
                            // unreadable stream throws into the catch below, which only hides the
                            // overlay and shows no message.
                            var ImageStream = this.ContentResolver.OpenInputStream(imageUri);
                            Bitmap rawBitmap = BitmapFactory.DecodeStream(ImageStream);
                            // Scales the longer side to 200 px and the other side in proportion.
                            // For example, 800×600 becomes 200×150.
                            if (rawBitmap.Width > rawBitmap.Height)
                            {
                                // Uses integer division, and Math.Max keeps the short side at
                                // least 1 px. For example, 2000×5 gives 5 × 200 / 2000 = 0, which
                                // is raised to 1, so the result is 200×1.
                                bitmap = Bitmap.CreateScaledBitmap(rawBitmap, 200, Math.Max(1, rawBitmap.Height * 200 / rawBitmap.Width), true);
                            }
                            else
                            {
                                bitmap = Bitmap.CreateScaledBitmap(rawBitmap, Math.Max(1, rawBitmap.Width * 200 / rawBitmap.Height), 200, true);
                            }
                            // An image that already fits within 200 px is kept as it is.
                            if (rawBitmap.Width <= 200 && rawBitmap.Height <= 200)
                            {
                                bitmap = rawBitmap;
                            }
                            MemoryStream stream = new MemoryStream();
                            // Lossless PNG; the quality value 100 has no effect for PNG.
                            bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                            byte[] bitmapData;
                            bitmapData = stream.ToArray();
                            // With no loaded customer, nothing is uploaded. imageUrl then stays
                            // empty and the pictures do not change.
                            if (customer != null)
                            {
                                // The returned URL is the only success signal used below. An empty
                                // or null return leaves both pictures and isImageUpdate unchanged.
                                imageUrl = Vm.UplaodCustomerImage(customer.Id, bitmapData);
                            }
                            RunOnUiThread(() =>
                            {
                                if (!string.IsNullOrEmpty(imageUrl))
                                {
                                    // Marks the photo as changed so that closing the screen tells
                                    // the caller to refresh it.
                                    isImageUpdate = true;
                                    if (customer != null)
                                    {
                                        customer.ProfilePicture = imageUrl;
                                    }
                                    // The caches are skipped so that the new upload is fetched
                                    // again and not served as the earlier image.
                                    Square.Picasso.Picasso.With(this).Load(imageUrl).Transform(new CircleTransform()).MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore).NetworkPolicy(NetworkPolicy.NoCache).Into(logoImage);
                                    Square.Picasso.Picasso.With(this).Load(imageUrl).Transform(new CircleTransform()).MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore).NetworkPolicy(NetworkPolicy.NoCache).Into(headerLogoImage);
                                    headerLogoImage.Visibility = ViewStates.Visible;
                                    _headerUserImage.Visibility = ViewStates.Gone;
                                    logoImage.Visibility = ViewStates.Visible;
                                    _userImage.Visibility = ViewStates.Gone;
                                }
                                _loadingLayout.Visibility = ViewStates.Gone;
                            });
                        }
                        catch
                        {
                            RunOnUiThread(() =>
                            {
                                _loadingLayout.Visibility = ViewStates.Gone;
                            });
                        }
                    }).Start();
                }
            }
        }
        
        /// <summary>
        /// Draws the verify state, the tag chips and the info layout from Vm.Customer, and hides
        /// the loading overlay. Tag chips are added without first clearing TagLayout.
        /// </summary>
        public void SetValues()
        {
            _loadingLayout.Visibility = ViewStates.Gone;
            if (Vm.Customer != null)
            {
                // A verified customer gets the badge. Otherwise both VerifyButton and VerifyText
                // are shown, because each has its own click handler that opens the verify dialog.
                if (Vm.Customer.IsEmailVerified)
                {
                    _verifyCustomerLayout.Visibility = ViewStates.Gone;
                    VerifyButton.Visibility = ViewStates.Gone;
                    VerifyText.Visibility = ViewStates.Gone;
                    VerifiedLayout.Visibility = ViewStates.Visible;
                }
                else
                {
                    VerifyButton.Visibility = ViewStates.Visible;
                    VerifyText.Visibility = ViewStates.Visible;
                    VerifiedLayout.Visibility = ViewStates.Gone;
                }
                // Only the header name is set here. The large name is set in LoadCustomerData from
                // the "name" extra, and in FillCustomerDetails after an edit.
                _headerCustomerText.Text = FormatHelper.ProperCase(Vm.Customer.FullName);
            }
            if ((Vm.Customer != null) && (Vm.Customer.Profile != null) && (!string.IsNullOrEmpty(Vm.Customer.Profile.UserTag)))
            {
                string[] splitTags = Vm.Customer.Profile.UserTag.Split(',');
                UserTags.Clear();
                for (int i = 0; i < splitTags.Length; i++)
                {
                    UserTags.Add(splitTags[i]);
                    View item_view = LayoutInflater.Inflate(Resource.Layout.CustomerDetailTags, null, true);
                    TextView tagText = item_view.FindViewById<TextView>(Resource.Id.CustomerTagText);
                    tagText.Text = splitTags[i].Replace("<br />", "  ").Trim();
                    Button tagDeleteButton = item_view.FindViewById<Button>(Resource.Id.TagDeleteButton);
                    tagDeleteButton.Clickable = false;
                    tagDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/GillSansLight.ttf");
                    item_view.SetOnClickListener(new TagDeleteButtonClick(this));
                    LinearLayout.LayoutParams parms = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
                    parms.SetMargins(0, 0, 20, 0);
                    TagLayout.Visibility = ViewStates.Visible;
                    TagLayout.AddView(item_view, parms);
                }
            }
            else
            {
                TagLayout.Visibility = ViewStates.Gone;
            }

            // Fills the info panel last, so the verify state and tags are drawn even if it throws
            // partway through.
            LoadCustomerInfoLayout(CustomerInfoLayout);
        }

        /// <summary>
        /// Runs once, from OnCreate. When offline, it shows the blocking connection dialog with
        /// isLoad set, so that retry starts the server load. When online, it first shows what the
        /// caller passed and then branches on the role.
        /// </summary>
        void LoadCustomerData()
        {
            InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
            bool isConnectingToInternet = cd.isConnectingToInternet();
            if (isConnectingToInternet)
            {
                ImageView image = FindViewById<ImageView>(Resource.Id.CustomerImage);
                if (MainApp.ImageBitmap != null)
                {
                    // MainApp.ImageBitmap is shared, app-wide state. It is shown before any
                    // network result, and only when it has been set.
                    image.SetImageBitmap(MainApp.ImageBitmap);
                }
                string name = Intent.GetStringExtra("name");
                if (!string.IsNullOrEmpty(name))
                {
                    _customerText.Text = FormatHelper.ProperCase(name);
                    _headerCustomerText.Text = FormatHelper.ProperCase(name);
                }
                string image_Url = Intent.GetStringExtra("image");
                if (!string.IsNullOrEmpty(image_Url))
                {
                    try
                    {
                        // This photo is provisional. For non-staff,
                        // RunnableImplementationForCustomerDetail loads the customer's own
                        // ProfilePicture when one exists.
                        Picasso.With(this)
      .Load(image_Url)
      .Transform(new CircleTransform())
      .MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore)
      .NetworkPolicy(NetworkPolicy.NoCache)
      .Into(logoImage);
                        Picasso.With(this)
         .Load(image_Url)
         .Transform(new CircleTransform())
         .MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore)
         .NetworkPolicy(NetworkPolicy.NoCache)
         .Into(headerLogoImage);
                        headerLogoImage.Visibility = ViewStates.Visible;
                        _headerUserImage.Visibility = ViewStates.Gone;
                        logoImage.Visibility = ViewStates.Visible;
                        _userImage.Visibility = ViewStates.Gone;
                    }
                    catch
                    {
                    }
                }

                lastActivity = Intent.GetStringExtra("ActivityName");
                // Staff get only the data passed in the Intent, and the photo is read-only for
                // them. Other roles load the full record from the server after a 100 ms delay.
                if (Vm.GetRole().Trim() == "STAFF")
                {
                    LoadDataOnStaffLogin();
                }
                else
                {
                    // Posted rather than run inline, so it runs only after OnCreate has attached
                    // every click handler and returned.
                    new Handler().PostDelayed(new RunnableImplementationForCustomerDetail(this), 100);
                }
            }
            else
            {
                ShowIntrenetConnectionDialog("Unable to Connect..\n are you connected to internet?\n\n Please Try Again.", true);
            }
        }

        /// <summary>
        /// If the call throws, the loading overlay is hidden and the error message is shown.
        /// </summary>
        void VerifyCustomer()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                try
                {
                    // Unlike the invite handlers, the UI update is queued inside the try. A throw
                    // therefore skips it, and the catch reports through ExceptionHandlerClass
                    // instead of Vm.Result.
                    Vm.VerifyCustomer(Vm.Customer.Id);
                    RunOnUiThread(() =>
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                        if (Vm.Result.IsSuccess)
                        {
                            // Only _verifyCustomerLayout is hidden. VerifyButton, VerifyText and
                            // the verified badge keep their state until SetValues runs again.
                            _verifyCustomerLayout.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        }
                    });
                }
                catch (Exception ex)
                {
                    string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    RunOnUiThread(() =>
                    {
                        _loadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", exceptionMessage);
                    });
                }
            }).Start();
        }

        /// <summary>
        /// Delete confirmation. "first" is the label of the cancel button and "second" labels the
        /// confirming button.
        /// </summary>
        public void ShowMessageDialog(string message, string first, string second)
        {
            Dialog dialog = new Dialog(this, Resource.Style.DialogTheme);
            dialog.SetContentView(Resource.Layout.YesNoXml);
            // Not cancelable, so the back key and taps outside leave it open. Only the two buttons
            // close it.
            dialog.SetCancelable(false);
            TextView messageText = (TextView)dialog.FindViewById(Resource.Id.CustomerText);
            messageText.Text = message;
            var window = dialog.Window;
            // -2 is the WrapContent value, so the dialog is sized to its contents in both
            // directions.
            window.SetLayout(-2, -2);
            if (!IsFinishing)
            {
                dialog.Show();
            }
            Button firstButton = (Button)dialog.FindViewById(Resource.Id.FirstButton);
            // The button labels are swapped here on purpose: FirstButton confirms and SecondButton
            // cancels.
            firstButton.Text = second;
            firstButton.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                bool isConnectingToInternet = cd.isConnectingToInternet();
                // When offline, the dialog just closes and nothing is deleted.
                if (isConnectingToInternet)
                {
                    _loadingLayout.Visibility = ViewStates.Visible;
                    new Thread(() =>
                    {
                        try
                        {
                            // The delete, the Vm.Result check and the choice of which
                            // RunOnUiThread to queue all happen on the background thread.
                            Vm.DeleteCustomerById(Vm.Customer.Id);
                            if (Vm.Result.IsSuccess)
                            {
                                RunOnUiThread(() =>
                                {
                                    _loadingLayout.Visibility = ViewStates.Gone;
                                    // Closes with Result.Canceled after a successful delete so the
                                    // caller can tell this apart from a normal return, which uses
                                    // Ok or FirstUser.
                                    SetResult(Result.Canceled);
                                    Finish();
                                    OverridePendingTransition(0, 0);
                                });
                            }
                            else
                            {
                                RunOnUiThread(() =>
                                {
                                    _loadingLayout.Visibility = ViewStates.Gone;
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                                });
                            }
                        }
                        catch
                        {
                            // A thrown delete only hides the overlay. No message is shown and the
                            // screen stays open.
                            RunOnUiThread(() =>
                            {
                                _loadingLayout.Visibility = ViewStates.Gone;
                            });
                        }
                    }).Start();
                }
            };

            Button secondButton = (Button)dialog.FindViewById(Resource.Id.SecondButton);
            secondButton.Text = first;
            secondButton.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Reuses the one-line email entry layout as a tag prompt. Set closes the dialog before
        /// calling InsertTag, which does nothing for empty text.
        /// </summary>
        private void ShowMessageDialogForAddTag()
        {
            // custom dialog
            Dialog dialog = new Dialog(this, Resource.Style.DialogTheme);
            dialog.SetContentView(Resource.Layout.EditTextEmailXml);
            dialog.SetCancelable(false);
            EditText text = (EditText)dialog.FindViewById(Resource.Id.CustomerText);
            text.Hint = "Enter Tag";
            // set the custom dialog components - text, image and button
            TextView messageText = (TextView)dialog.FindViewById(Resource.Id.messageText);
            messageText.SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);
            messageText.Text = "Add Customer Tag";
            DisplayMetrics metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            var width = metrics.WidthPixels;
            var window = dialog.Window;
            window.SetLayout(-2, -2);
            if (!IsFinishing)
            {
                if (!dialog.IsShowing)
                {
                    dialog.Show();
                }
            }
            Button Set = (Button)dialog.FindViewById(Resource.Id.FirstButton);
            Set.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
                InsertTag(text.Text);
            };

            Button Cancel = (Button)dialog.FindViewById(Resource.Id.SecondButton);
            Cancel.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Reuses the same entry layout but disables its EditText and uses it as a fixed label, and
        /// hides the title text. Yes starts VerifyCustomer, and the dialog then closes at once.
        /// </summary>
        private void ShowMessageDialogForVerifyCustomer()
        {
            // custom dialog
            Dialog dialog = new Dialog(this, Resource.Style.DialogTheme);
            dialog.SetContentView(Resource.Layout.EditTextEmailXml);
            dialog.SetCancelable(false);
            EditText firstText = (EditText)dialog.FindViewById(Resource.Id.CustomerText);
            firstText.Text = "Verify Customer";
            firstText.SetTextColor(Android.Graphics.Color.Black);
            firstText.TextSize = 16;
            firstText.Enabled = false;
            // set the custom dialog components - text, image and button
            TextView messageText = (TextView)dialog.FindViewById(Resource.Id.messageText);
            messageText.SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);
            messageText.Text = "";
            messageText.Visibility = ViewStates.Gone;
            DisplayMetrics metrics = new DisplayMetrics();
            var window = dialog.Window;
            window.SetLayout(-2, -2);
            if (!IsFinishing)
            {
                dialog.Show();
            }
            Button firstButton = (Button)dialog.FindViewById(Resource.Id.FirstButton);
            firstButton.Text = "Yes";
            firstButton.Click += (a, b) =>
            {
                VerifyCustomer();
                dialog.Hide();
                dialog.Dismiss();
            };
            Button secondButton = (Button)dialog.FindViewById(Resource.Id.SecondButton);
            secondButton.Text = "No";
            secondButton.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }

        private void ShowMessageDialogForAddNote(string note)
        {
            // custom dialog
            Dialog dialog = new Dialog(this, Resource.Style.DialogTheme);
            dialog.SetContentView(Resource.Layout.EditTextEmailMultilineXml);
            dialog.SetCancelable(false);
            EditText text = (EditText)dialog.FindViewById(Resource.Id.CustomerText);
            text.Text = note;
            text.Hint = "Enter Note";
            // ScrollingMovementMethod lets a long note scroll inside the input box instead of
            // growing the dialog.
            text.MovementMethod = new ScrollingMovementMethod();
            // set the custom dialog components - text, image and button
            TextView messageText = (TextView)dialog.FindViewById(Resource.Id.messageText);
            messageText.SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);
            messageText.Text = "Note";
            TextView ToolTipText = (TextView)dialog.FindViewById(Resource.Id.ToolTipText);
            // The counter counts down from 3000 and is only a hint. For example, a 120-character
            // note shows "2880 characters remaining". Nothing here stops longer input.
            ToolTipText.Text = (3000 - note.Length) + " characters remaining";
            text.AfterTextChanged += (a, b) =>
            {
                ToolTipText.Text = (3000 - text.Text.Length) + " characters remaining";
            };
            var window = dialog.Window;
            // The width is half the screen height. For example, a 1920 px tall screen gives a 960
            // px wide dialog.
            window.SetLayout(screenHeight / 2, -2);
            if (!IsFinishing)
            {
                dialog.Hide();
                dialog.Dismiss();
                if (!dialog.IsShowing)
                {
                    dialog.Show();
                }
            }
            Button Set = (Button)dialog.FindViewById(Resource.Id.FirstButton);
            Set.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
                // An empty note is never sent, so a note cannot be cleared from this dialog.
                if (!string.IsNullOrEmpty(text.Text))
                {
                    // The note text is shown before the server replies. A failed save shows an
                    // alert, but the text already set stays in place.
                    NoteEditTextView.Text = text.Text;
                    InsertNote(text.Text);
                }
            };

            Button Cancel = (Button)dialog.FindViewById(Resource.Id.SecondButton);
            Cancel.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Looks up the panel's views inside item_view on every call and fills them from
        /// Vm.Customer. Some views are stored in fields so that OnActivityResult and the note
        /// dialog can reach them; the others are locals. The text is refreshed on each call, but
        /// handlers are attached only on the first.
        /// </summary>
        void LoadCustomerInfoLayout(View item_view)
        {
            TextView CustomerInfoAddress = item_view.FindViewById<TextView>(Resource.Id.CustomerInfoAddress);
            TextView CustomerInfoPhoneNumber = item_view.FindViewById<TextView>(Resource.Id.CustomerInfoPhoneNumber);
            TextView CustomerInfoTimezone = item_view.FindViewById<TextView>(Resource.Id.CustomerInfoTimezone);
            BookingRestrictionText = item_view.FindViewById<TextView>(Resource.Id.BookingRestrictionText);
            BookingRestrictionIcon = item_view.FindViewById<TextView>(Resource.Id.BookingRestrictionIcon);
            Button _bookingRestrictionButton = item_view.FindViewById<Button>(Resource.Id.BookingRestrictionButton);
            TextView CustomerInfoLastAppointment = item_view.FindViewById<TextView>(Resource.Id.CustomerInfoLastAppointment);
            TextView CustomerInfoRegistered = item_view.FindViewById<TextView>(Resource.Id.CustomerInfoRegistered);
            TextView CustomerTagText = item_view.FindViewById<TextView>(Resource.Id.CustomerTagText);
            NoteEditTextView = item_view.FindViewById<TextView>(Resource.Id.NoteEditText);
            // Lets the note text scroll within its own bounds, which the touch listener below
            // keeps from being taken over by the outer ScrollView.
            NoteEditTextView.MovementMethod = new ScrollingMovementMethod();
            // Lets the note text scroll inside the outer ScrollView. The parent stops taking
            // touches until the finger lifts.
            NoteEditTextView.SetOnTouchListener(new EditTextTouchListener());
            CustomerNoteEditButton = item_view.FindViewById<Button>(Resource.Id.CustomerEditButton);
            // The note edit button and the restriction icon use the icon font, so their text is
            // glyph codes.
            CustomerNoteEditButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            BookingRestrictionIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            NoteLayout = item_view.FindViewById<LinearLayout>(Resource.Id.NoteLayout);
            // Managers do not get the booking restriction button. All other roles do.
            if (Vm.GetRole() == "MANAGER")
            {
                _bookingRestrictionButton.Visibility = ViewStates.Gone;
            }
            else
            {
                _bookingRestrictionButton.Visibility = ViewStates.Visible;
            }
            // The note from customer is set first, with "<br />" turned into spaces. The
            // Vm.Customer profile below then overwrites it with the raw note whenever that profile
            // is present.
            if ((customer != null) && (!string.IsNullOrEmpty(customer.Profile.Note)))
            {
                string note = customer.Profile.Note.Replace("<br />", " ");
                NoteEditTextView.Text = note;
            }
            if (Vm.Customer != null)
            {
                if (Vm.Customer.Address != null)
                {
                    if (!string.IsNullOrEmpty(Vm.Customer.Address.ZipCode))
                    {
                        // Every address part is read without a null check. A missing Address1,
                        // City, State or Country throws, and the callers' empty catches swallow
                        // that, leaving the rest of the info layout unfilled.
                        CustomerInfoAddress.Text = Vm.Customer.Address.Address1.Replace("<br />", "  ") + " " + Vm.Customer.Address.City.Name + " " + Vm.Customer.Address.State.Name + " " + Vm.Customer.Address.Country.Name + " -" + Vm.Customer.Address.ZipCode;
                    }
                    else
                    {
                        CustomerInfoAddress.Text = Vm.Customer.Address.Address1.Replace("<br />", "  ") + " " + Vm.Customer.Address.City.Name + " " + Vm.Customer.Address.State.Name + " " + Vm.Customer.Address.Country.Name;
                    }
                }
                if (Vm.Customer.ContactNumber != null)
                {
                    // Cell comes first, and work and home are appended with "(W)" and "(H)". For
                    // example, "555, 777(W)". If cell is empty, the text starts with ", ".
                    if (!string.IsNullOrEmpty(Vm.Customer.ContactNumber.Cell))
                    {
                        CustomerInfoPhoneNumber.Text = Vm.Customer.ContactNumber.Cell;
                    }
                    if (!string.IsNullOrEmpty(Vm.Customer.ContactNumber.Work))
                    {
                        CustomerInfoPhoneNumber.Text = CustomerInfoPhoneNumber.Text + ", " + Vm.Customer.ContactNumber.Work + "(W)";
                    }
                    if (!string.IsNullOrEmpty(Vm.Customer.ContactNumber.Home))
                    {
                        CustomerInfoPhoneNumber.Text = CustomerInfoPhoneNumber.Text + ", " + Vm.Customer.ContactNumber.Home + "(H)";
                    }
                }
                // With no Timezone, the field keeps whatever text it had before.
                if (Vm.Customer.Timezone != null)
                {
                    CustomerInfoTimezone.Text = Vm.Customer.Timezone.Description;
                }
                if (Vm.Customer.Profile != null)
                {
                    // A year of 1900 means the customer has no last appointment, so the field is
                    // left blank.
                    if (Vm.Customer.Profile.LastAppointmentDate.Year != 1900)
                    {
                        // dd MMM yyyy gives a two-digit day, the abbreviated month name and a
                        // four-digit year. hh:mmtt gives a 12-hour time with the AM/PM designator
                        // and no space between them. Both follow the current culture.
                        CustomerInfoLastAppointment.Text = Vm.Customer.Profile.LastAppointmentDate.ToString("dd MMM yyyy, hh:mmtt");
                    }
                    else
                    {
                        CustomerInfoLastAppointment.Text = "";
                    }
                    if (!string.IsNullOrEmpty(Vm.Customer.Profile.Note))
                    {
                        NoteEditTextView.Text = Vm.Customer.Profile.Note;
                    }
                    else
                    {
                        NoteEditTextView.Text = "";
                    }
                }
                // Only "ADMIN" and "SELF" write the registration line. Any other value leaves the
                // field as it was.
                if (Vm.Customer.RegisteredUsing == "ADMIN")
                {
                    CustomerInfoRegistered.Text = Vm.Customer.RegistrationDate.ToString("dd MMM yyyy, hh:mmtt") + System.Environment.NewLine + "Created By Admin";
                }
                if (Vm.Customer.RegisteredUsing == "SELF")
                {
                    CustomerInfoRegistered.Text = Vm.Customer.RegistrationDate.ToString("dd MMM yyyy, hh:mmtt") + System.Environment.NewLine + "Self Registered";
                }
                // Uses the same colours and texts as the request-3 branch of OnActivityResult. The
                // two need to stay in step.
                if (Vm.Customer.Profile.IsRestricted)
                {
                    BookingRestrictionIcon.SetTextColor(Android.Graphics.Color.Red);
                    BookingRestrictionText.SetTextColor(Android.Graphics.Color.Red);
                    BookingRestrictionText.Text = " Restricted";
                }
                else
                {
                    BookingRestrictionIcon.SetTextColor(Android.Graphics.Color.Gray);
                    BookingRestrictionText.SetTextColor(Android.Graphics.Color.Gray);
                    BookingRestrictionText.Text = " Not Restricted";
                }
            }
            // LoadCustomerInfoLayout runs again after each load and edit, so the Click handlers
            // below are added to the same views only on the first run.
            if (infoLayoutClicksSet)
            {
                return;
            }
            infoLayoutClicksSet = true;
            CustomerTagText.Click += (a, b) =>
                {
                    if (Vm.Customer.Profile != null && !string.IsNullOrEmpty(Vm.Customer.Profile.UserTag))
                    {
                        string[] splitTags = Vm.Customer.Profile.UserTag.Split(',');
                        // At most 10 tags. The add dialog opens only while fewer than 10 exist.
                        // For example, "a,b,c" splits into 3, so the dialog opens.
                        if (splitTags.Length < 10)
                        {
                            ShowMessageDialogForAddTag();
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Message", "Only 10 Tags can be added.");
                        }
                    }
                    else
                    {
                        // With a profile but no tags, the add dialog opens for the first tag. With
                        // no profile at all, the tap does nothing.
                        if (Vm.Customer.Profile != null)
                        {
                            ShowMessageDialogForAddTag();
                        }
                    }
                };

            // A tap on the note area also opens the add-tag dialog, but only when at least one tag
            // already exists and there are fewer than 10.
            NoteLayout.Click += (a, b) =>
                {
                    if (Vm.Customer.Profile != null && !string.IsNullOrEmpty(Vm.Customer.Profile.UserTag))
                    {
                        string[] splitTags = Vm.Customer.Profile.UserTag.Split(',');
                        if (splitTags.Length < 10)
                        {
                            ShowMessageDialogForAddTag();
                        }
                    }
                };

            // The note text and its edit button both open the note dialog, prefilled with the note
            // currently shown.
            NoteEditTextView.Click += (a, b) =>
            {
                ShowMessageDialogForAddNote(NoteEditTextView.Text);
            };

            CustomerNoteEditButton.Click += (a, b) =>
            {
                ShowMessageDialogForAddNote(NoteEditTextView.Text);
            };

            // Opens the restriction screen with request code 3. Its result sets the restricted
            // state in OnActivityResult: Ok means restricted and FirstUser means not restricted.
            _bookingRestrictionButton.Click += (a, b) =>
            {
                var intent = new Intent(this, typeof(CustomerRestrictionActivity));
                if (Vm.Customer != null)
                {
                    // Without a loaded customer, the restriction screen opens with no CustomerId
                    // extra.
                    intent.PutExtra("CustomerId", Vm.Customer.Id);
                }
                StartActivityForResult(intent, 3);
            };
        }

        /// <summary>
        /// Key listener for the connection dialog. It keeps a reference to the activity so that the
        /// back key can close the whole screen.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            CustomerDetailActivity activity;
            public KeyListenerImplementation(CustomerDetailActivity activity)
            {
                this.activity = activity;
            }
            /// <summary>
            /// Returning true consumes every key while the dialog is open. Back closes the whole
            /// screen.
            /// </summary>
            public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }

        /// <summary>
        /// Posted from OnActivityResult for request 1, together with the returned Intent. The
        /// Handler there is created on the UI thread, so Run executes on the UI thread.
        /// </summary>
        class RunnableImplementationOnActivityResult : Java.Lang.Object, Java.Lang.IRunnable
        {

            private CustomerDetailActivity _activity;
            private Intent _intent;
            public RunnableImplementationOnActivityResult(CustomerDetailActivity activity, Intent intent)
            {
                _activity = activity;
                _intent = intent;
            }

            /// <summary>
            /// Expects "Objectstring" to be a JSON CustomerDetailViewModel whose
            /// Customer.Profile.Note is the note to save for the current customer. An empty extra
            /// does nothing.
            /// </summary>
            public void Run()
            {
                string Objectstring = _intent.GetStringExtra("Objectstring");
                if (!string.IsNullOrEmpty(Objectstring))
                {
                    CustomerDetailViewModel customerObject = _activity.DeserializeObjectForCustomerDetail(Objectstring);
                    // The note comes from the deserialised view model, while the customer id comes
                    // from this screen's own customer field.
                    _activity.Vm.InsertPrivateNote(_activity.customer.Id, customerObject.Customer.Profile.Note);

                }
            }
        }

        /// <summary>
        /// Plain Json.NET deserialisation. It returns null for the JSON literal null and throws on
        /// malformed JSON. The caller only rejects an empty string beforehand.
        /// </summary>
        public CustomerDetailViewModel DeserializeObjectForCustomerDetail(string customerObjectString)
        {
            CustomerDetailViewModel customerObject = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomerDetailViewModel>(customerObjectString);

            return customerObject;
        }

        /// <summary>
        /// Runs on the UI thread when posted from LoadCustomerData or from the connection dialog's
        /// retry. It starts the slide-in animation, then loads the customer on a new thread and
        /// draws the result back on the UI thread.
        /// </summary>
        class RunnableImplementationForCustomerDetail : Java.Lang.Object, Java.Lang.IRunnable
        {
            CustomerDetailActivity _activity;
            public RunnableImplementationForCustomerDetail(CustomerDetailActivity activity)
            {
                _activity = activity;
            }

            public void Run()
            {
                // Both the tab host and the pager start one screen height below their place (set
                // in InitializeComponents); animating TranslationY back to 0 slides them up, and
                // only once the pager's slide ends does ShowScreenAnimation fade in the header
                // controls.
                _activity.tabhost.Animate().TranslationY(0);
                _activity.viewPager.Animate().TranslationY(0).WithEndAction(new ShowScreenAnimation(_activity));
                // Shown on the UI thread before the fetch starts. SetValues hides it again as its
                // first step once the fetch ends.
                _activity._loadingLayout.Visibility = ViewStates.Visible;
                new Thread(() =>
                {
                    try
                    {
                        // An "ObjectString" extra other than 0 is a batch id, and it marks the
                        // screen as opened from an appointment detail. That flag decides whether
                        // back and cancel return Result.Ok to AppointmentDetailsActivity or
                        // Result.FirstUser to the previous caller.
                        int fromWhichActivity = _activity.Intent.GetIntExtra("ObjectString", 0);
                        if (fromWhichActivity != 0)
                        {
                            int batchId = fromWhichActivity;
                            _activity.Vm.GetCustomerBatchDetails(batchId);
                            _activity.isAppointmentDetail = true;
                            // The customer field is what back, cancel and the image upload read.
                            // It points at the view model's customer here, so later changes to
                            // Vm.Customer also show through this field.
                            _activity.customer = _activity.Vm.Customer;
                        }
                        // An "Object" extra other than 0 loads by that id instead and clears the
                        // appointment-detail flag. When both extras are set, this block runs
                        // second, so its customer and its flag are the ones that remain.
                        int object1 = _activity.Intent.GetIntExtra("Object", 0);
                        if (object1 != 0)
                        {
                            _activity.isAppointmentDetail = false;
                            _activity.Vm.GetCustomerBatchDetails(object1);
                            _activity.customer = _activity.Vm.Customer;
                            if (!string.IsNullOrEmpty(_activity.Vm.Customer.Profile.Note))
                            {
                                _activity.customer.Profile.Note = _activity.Vm.Customer.Profile.Note;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string exceptionMessage = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        _activity.RunOnUiThread(() =>
                        {
                            // The dialog is opened with isLoad set, so retry posts this runnable
                            // again and repeats the whole fetch.
                            _activity.ShowIntrenetConnectionDialog(exceptionMessage, true);
                        });
                    }
                    // This runs on the UI thread even after a failed load. In that case customer
                    // is still null, so the image falls back to the "image" extra and SetValues
                    // draws whatever Vm.Customer holds.
                    _activity.RunOnUiThread(() =>
                    {
                        try
                        {
                            // A profile picture on the loaded customer takes precedence over the
                            // "image" extra passed in by the caller.
                            string image = _activity.Intent.GetStringExtra("image");
                            if (_activity.customer != null)
                            {
                                if (!string.IsNullOrEmpty(_activity.customer.ProfilePicture))
                                {
                                    image = _activity.customer.ProfilePicture;
                                }
                            }
                            if (!string.IsNullOrEmpty(image))
                            {
                                {
                                    // Loads into a Target1 instead of the ImageView. The callbacks
                                    // can then swap the round photo and the icon placeholder in
                                    // both the body and the header, depending on whether the load
                                    // succeeds.
                                    Picasso.With(_activity)
                                    .Load(image)
                                    .Transform(new CircleTransform())
                                    .MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore)
                                    .NetworkPolicy(NetworkPolicy.NoCache)
                                    .Into(new Target1(_activity, _activity.logoImage));
                                    Picasso.With(_activity)
                                     .Load(image)
                                     .Transform(new CircleTransform())
                                     .MemoryPolicy(MemoryPolicy.NoCache, MemoryPolicy.NoStore)
                                     .NetworkPolicy(NetworkPolicy.NoCache)
                                     .Into(new Target1(_activity, _activity.headerLogoImage));
                                }
                            }
                            // Any exception from the image loads or from SetValues is swallowed
                            // here. The screen then keeps whatever was drawn before the throw.
                            _activity.SetValues();
                        }
                        catch
                        {
                        }
                    });
                }).Start();
            }
        }

        /// <summary>
        /// End action of the pager's slide-in. It fades in the views that InitializeComponents
        /// started at alpha 0. The phone and email rows are part of this, so after a full load they
        /// become visible even though LoadDataOnStaffLogin never ran.
        /// </summary>
        class ShowScreenAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            CustomerDetailActivity activity;

            public ShowScreenAnimation(CustomerDetailActivity activity)
            {
                this.activity = activity;
            }

            public void Run()
            {
                activity._customerText.Animate().Alpha(1);
                activity._phoneLayout.Animate().Alpha(1);
                activity._emailLayout.Animate().Alpha(1);
                activity.InviteButton.Animate().Alpha(1);
                activity.RightArrowIcon.Animate().Alpha(1);
                activity.LeftArrowIcon.Animate().Alpha(1);
                activity.EditButton.Animate().Alpha(1);
                activity.DeleteButton.Animate().Alpha(1);
                activity.InviteText.Animate().Alpha(1);
            }
        }

        /// <summary>
        /// First half of a two-step overlay hide. The inner LoadingLinear grows to 1.5× while
        /// fading out over 100 ms, then HideLoading runs as the end action.
        /// </summary>
        class RunnableImplementationOnHideLoading : Java.Lang.Object, Java.Lang.IRunnable
        {
            CustomerDetailActivity _activity;
            public RunnableImplementationOnHideLoading(CustomerDetailActivity activity)
            {
                _activity = activity;
            }
            public void Run()
            {
                LinearLayout LoadingLinear = _activity.FindViewById<LinearLayout>(Resource.Id.LoadingLinear);
                LoadingLinear.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0.0f).SetDuration(100).WithEndAction(new HideLoading(_activity));
            }
        }

        /// <summary>
        /// Hides _loadingLayout, then animates LoadingLinear back to normal scale and full opacity,
        /// so the next time the overlay appears it starts at full size.
        /// </summary>
        class HideLoading : Java.Lang.Object, Java.Lang.IRunnable
        {
            CustomerDetailActivity _activity;
            public HideLoading(CustomerDetailActivity activity)
            {
                _activity = activity;
            }
            public void Run()
            {
                _activity._loadingLayout.Visibility = ViewStates.Gone;
                LinearLayout LoadingLinear = _activity.FindViewById<LinearLayout>(Resource.Id.LoadingLinear);
                LoadingLinear.Animate().ScaleX(1f).ScaleY(1f).Alpha(1f);
            }
        }

        /// <summary>
        /// Click listener for one tag row. It removes that row's text from activity.UserTags and
        /// saves what remains through UpdateTag.
        /// </summary>
        class TagDeleteButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            CustomerDetailActivity activity;
            List<string> list;
            public TagDeleteButtonClick(CustomerDetailActivity activity)
            {
                this.activity = activity;
                list = new List<string>();
            }

            /// <summary>
            /// The tapped view is the inflated tag row. Its text is the trimmed display text, with
            /// "&lt;br /&gt;" replaced, so Remove matches a UserTags entry only if the raw tag had
            /// no surrounding spaces or markup. If nothing matches, the unchanged list is sent
            /// again.
            /// </summary>
            public void OnClick(View v)
            {
                // Casts the clicked view to the root of CustomerDetailTags. If that root were a
                // different layout type, the cast would throw InvalidCastException.
                RelativeLayout item_view = (RelativeLayout)v;
                TextView tagText = (TextView)item_view.FindViewById(Resource.Id.CustomerTagText);
                activity.UserTags.Remove(tagText.Text);
                // Sends the full remaining list, comma-joined, as the new tag string. For example,
                // removing "vip" from [vip, new] sends "new", and removing the last tag sends "".
                string userTags = string.Join(",", activity.UserTags);
                activity.UpdateTag(userTags);
            }
        }

        /// <summary>
        /// Stops the parent from intercepting touches while a finger is down and gives them back on
        /// Up. Returns false, so the view still handles the touch itself.
        /// </summary>
        class EditTextTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                // Called for every event, not only Down, so the parent stays blocked from
                // intercepting throughout the move until Up releases it.
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                // Masking removes the pointer-index bits from the action value, so the comparison
                // matches the bare action code.
                switch (e.Action & MotionEventActions.Mask)
                {
                    case MotionEventActions.Up:
                        v.Parent.RequestDisallowInterceptTouchEvent(false);
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Behaves exactly like EditTextTouchListener: it blocks the parent from intercepting
        /// touches until Up and returns false.
        /// </summary>
        class NoteTextTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                switch (e.Action & MotionEventActions.Mask)
                {
                    case MotionEventActions.Up:
                        v.Parent.RequestDisallowInterceptTouchEvent(false);
                        break;
                }
                return false;
            }
        }
        /// <summary>
        /// Picasso target for one ImageView. On success it shows both photo views and hides both
        /// icon placeholders, then sets the bitmap on its own view only. On failure it goes back to
        /// the icons. Two targets run for each load, one for the body photo and one for the header
        /// photo.
        /// </summary>
        class Target1 : Java.Lang.Object, Square.Picasso.ITarget
        {
            private CustomerDetailActivity activity;
            /// <summary>
            /// The view that receives the bitmap. Visibility, by contrast, is set on all four photo
            /// and icon views by each target.
            /// </summary>
            private ImageView imageView;
            public Target1(CustomerDetailActivity activity, ImageView imageView)
            {
                this.activity = activity;
                this.imageView = imageView;
            }
            /// <summary>
            /// Both targets can reach this callback or the success one. Whichever callback runs
            /// last decides the visibility of all four views. For example, a header failure after a
            /// body success leaves the icons showing.
            /// </summary>
            public void OnBitmapFailed(Android.Graphics.Drawables.Drawable p0)
            {
                activity.logoImage.Visibility = ViewStates.Gone;
                activity._userImage.Visibility = ViewStates.Visible;
                activity.headerLogoImage.Visibility = ViewStates.Gone;
                activity._headerUserImage.Visibility = ViewStates.Visible;
            }

            public void OnBitmapLoaded(Bitmap p0, Square.Picasso.Picasso.LoadedFrom p1)
            {
                activity.logoImage.Visibility = ViewStates.Visible;
                activity._userImage.Visibility = ViewStates.Gone;
                activity.headerLogoImage.Visibility = ViewStates.Visible;
                activity._headerUserImage.Visibility = ViewStates.Gone;
                imageView.SetImageBitmap(p0);
            }

            /// <summary>
            /// No placeholder is set while loading, so the views keep their current state until a
            /// callback runs.
            /// </summary>
            public void OnPrepareLoad(Android.Graphics.Drawables.Drawable p0)
            {
            }
        }

        /// <summary>
        /// End-action runnable that hides _backgroundMask.
        /// </summary>
        class EndAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            readonly CustomerDetailActivity activity;

            public EndAnimation(CustomerDetailActivity activity)
            {
                this.activity = activity;
            }

            public void Run()
            {
                activity._backgroundMask.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// End-action runnable that makes the four floating action labels visible.
        /// </summary>
        class EndFloatingAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            readonly CustomerDetailActivity activity;

            public EndFloatingAnimation(CustomerDetailActivity activity)
            {
                this.activity = activity;
            }

            public void Run()
            {
                activity._editCustomerText.Visibility = ViewStates.Visible;
                activity._deleteCustomerText.Visibility = ViewStates.Visible;
                activity._verifyCustomerText.Visibility = ViewStates.Visible;
                activity._inviteCustomerText.Visibility = ViewStates.Visible;
            }
        }
        #endregion

        #region Initialize Components
        /// <summary>
        /// Must run after SetContentView and before anything else, because every other method uses
        /// the fields it assigns. It finds the views, applies the icon fonts, sets the start alphas
        /// and the off-screen offsets for the entry animation, applies the service colour and
        /// creates Vm.
        /// </summary>
        public void InitializeComponents()
        {
            // The app draws its own status bar colour, which needs DrawsSystemBarBackgrounds and
            // no translucent status.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            RequestedOrientation = ScreenOrientation.Portrait;
            BookingFeedList = new List<BookingFeed>();
            ReviewList = new List<Review>();
            PaymentList = new List<Payment>();
            GiftCertificateList = new List<GiftCertificatePurchase>();
            JourneyList = new List<CustomerJourney>();
            CustomerNotesList = new List<CustomerNotes>();
            UserTags = new List<string>();
            DisplayMetrics metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);

            screenHeight = (int)metrics.HeightPixels;
            isImageUpdate = false;
            // A new Vm is created on each OnCreate, so nothing loaded earlier carries over to this
            // instance.
            Vm = new CustomerDetailViewModel();
            _inviteCustomerLayout = FindViewById<RelativeLayout>(Resource.Id.InviteCustomerLayout);
            // The floating action layouts start hidden. No method in this class makes them visible
            // again.
            _inviteCustomerLayout.Visibility = ViewStates.Gone;
            _verifyCustomerLayout = FindViewById<RelativeLayout>(Resource.Id.VerifyCustomerLayout);
            _verifyCustomerLayout.Visibility = ViewStates.Gone;
            _editCustomerLayout = FindViewById<RelativeLayout>(Resource.Id.EditCustomerLayout);
            _editCustomerLayout.Visibility = ViewStates.Gone;
            _deleteCustomerLayout = FindViewById<RelativeLayout>(Resource.Id.DeleteCustomerLayout);
            _deleteCustomerLayout.Visibility = ViewStates.Gone;
            CustomerInfoLayout = FindViewById<RelativeLayout>(Resource.Id.CustomerInfoLayout);
            _backgroundMask = FindViewById<RelativeLayout>(Resource.Id.backgroundMask);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.InternetLodingLayout);
            _imageClickButton = FindViewById<Button>(Resource.Id.ImageClickButton);
            _imageClickButton.Visibility = ViewStates.Visible;
            _inviteCustomerButton = FindViewById<Button>(Resource.Id.InviteCustomerButton);
            _editCustomerButton = FindViewById<Button>(Resource.Id.EditCustomerButton);
            _deleteCustomerButton = FindViewById<Button>(Resource.Id.DeleteCustomerButton);
            _verifyCustomerButton = FindViewById<Button>(Resource.Id.VerifyCustomerButton);
            _bottomFloatingButton = FindViewById<Button>(Resource.Id.bottomFloatingButton);
            _cancelButton = FindViewById<Button>(Resource.Id.CancelButton);
            _backButton = FindViewById<Button>(Resource.Id.BackButton);
            _phoneLayout = FindViewById<RelativeLayout>(Resource.Id.PhoneLayout);
            _emailLayout = FindViewById<RelativeLayout>(Resource.Id.EmaiLayout);
            // The phone and email rows start fully transparent. LoadDataOnStaffLogin or
            // ShowScreenAnimation brings them to alpha 1.
            _phoneLayout.Alpha = 0;
            _emailLayout.Alpha = 0;
            _userImage = FindViewById<TextView>(Resource.Id.UserImage);
            _phoneImage = FindViewById<TextView>(Resource.Id.PhoneImage);
            _emailImage = FindViewById<TextView>(Resource.Id.EmailImage);
            _customerText = FindViewById<TextView>(Resource.Id.CustomerText);
            // The large name starts transparent and is faded in by ShowScreenAnimation once the
            // pager finishes sliding in.
            _customerText.Alpha = 0;
            _headerCustomerText = FindViewById<TextView>(Resource.Id.HeaderCustomerText);
            _headerUserImage = FindViewById<TextView>(Resource.Id.HeaderUserImage);
            _inviteCustomerText = FindViewById<TextView>(Resource.Id.InviteCustomerText);
            _verifyCustomerText = FindViewById<TextView>(Resource.Id.VerifyCustomerText);
            _editCustomerText = FindViewById<TextView>(Resource.Id.EditCustomerText);
            _deleteCustomerText = FindViewById<TextView>(Resource.Id.DeleteCustomerText);
            logoImage = FindViewById(Resource.Id.UsrImage) as ImageView;
            headerLogoImage = FindViewById<ImageView>(Resource.Id.HeaderUsrImage);
            ServiceColorImageView = FindViewById<ImageView>(Resource.Id.ServiceColorImageView);
            TagLayout = FindViewById<LinearLayout>(Resource.Id.TagLayout);
            _customerText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
            _headerCustomerText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
            HeaderLayout = FindViewById<RelativeLayout>(Resource.Id.HeaderLayout);
            // The compact header starts hidden. ScrollViewScrollChangedEvent shows it only once
            // ScrollY passes 210.
            HeaderLayout.Visibility = ViewStates.Gone;
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backbuttonlayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);
            //font awessome setting
            Typeface fontAwesome = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            _userImage.Typeface = fontAwesome;
            _phoneImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _emailImage.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _backButton.Typeface = fontAwesome;
            _imageClickButton.Typeface = fontAwesome;
            _verifyCustomerButton.Typeface = fontAwesome;
            _editCustomerButton.Typeface = fontAwesome;
            _deleteCustomerButton.Typeface = fontAwesome;
            _inviteCustomerButton.Typeface = fontAwesome;
            _bottomFloatingButton.Typeface = fontAwesome;
            _headerUserImage.Typeface = fontAwesome;
            InfoTabView = FindViewById<View>(Resource.Id.infoTabView);
            AppointmentsTabView = FindViewById<View>(Resource.Id.appointmentsTabView);
            GiftCertificateTabView = FindViewById<View>(Resource.Id.giftCertificateTabView);
            PaymentTabView = FindViewById<View>(Resource.Id.paymentsTabView);
            ReviewTabView = FindViewById<View>(Resource.Id.ReviewsTabView);
            JourneyTabView = FindViewById<View>(Resource.Id.journeyTabView);
            NoteTabView = FindViewById<View>(Resource.Id.notesTabView);
            CenterColorView = FindViewById<View>(Resource.Id.CenterColorView);

            // Transparent stands for "no service colour". In that case white and black are used.
            if (MainApp.ServiceColor == Android.Graphics.Color.Transparent)
            {
                CenterColorView.SetBackgroundColor(Android.Graphics.Color.White);
                ServiceColorImageView.SetBackgroundColor(Android.Graphics.Color.Black);
                HeaderLayout.SetBackgroundColor(Android.Graphics.Color.White);
                _headerCustomerText.SetTextColor(Android.Graphics.Color.Black);
            }
            else
            {
                CenterColorView.SetBackgroundColor(MainApp.ServiceColor);
                ServiceColorImageView.Visibility = ViewStates.Visible;
                ServiceColorImageView.SetBackgroundColor(MainApp.ServiceColor);
                HeaderLayout.SetBackgroundColor(MainApp.ServiceStatusBarColor);
                _headerCustomerText.SetTextColor(Android.Graphics.Color.White);
            }
            // SetStatusBarColor and the ripple drawable both need API 21. On older versions the
            // status bar and the button backgrounds keep their layout defaults.
            if (MainApp.IsLollipop)
            {
                if (MainApp.ServiceColor != Android.Graphics.Color.Transparent)
                {
                    this.Window.SetStatusBarColor(MainApp.ServiceStatusBarColor);
                }

                _backButton.SetBackgroundResource(Resource.Drawable.CircleRippleShape);
                _cancelButton.SetBackgroundResource(Resource.Drawable.CircleRippleShape);
            }
            // Only the info tab's indicator is visible at start, matching pager page 0.
            InfoTabView.Visibility = ViewStates.Visible;
            AppointmentsTabView.Visibility = ViewStates.Invisible;
            GiftCertificateTabView.Visibility = ViewStates.Invisible;
            PaymentTabView.Visibility = ViewStates.Invisible;
            ReviewTabView.Visibility = ViewStates.Invisible;
            JourneyTabView.Visibility = ViewStates.Invisible;
            NoteTabView.Visibility = ViewStates.Invisible;
            NoteTabLayout = FindViewById<LinearLayout>(Resource.Id.NoteTabLayout);
            JourneyTabLayout = FindViewById<LinearLayout>(Resource.Id.JourneyTabLayout);
            ReviewTabLayout = FindViewById<LinearLayout>(Resource.Id.ReviewTabLayout);
            GiftCertificateTabLayout = FindViewById<LinearLayout>(Resource.Id.GifThCertificateTabLayout);
            AppointmentsTabLayout = FindViewById<LinearLayout>(Resource.Id.AppointmentTabLayout);
            InfoTabLayout = FindViewById<LinearLayout>(Resource.Id.InfoTabLayout);
            PaymentTabLayout = FindViewById<LinearLayout>(Resource.Id.PaymentTabLayout);
            LinearParentLayout = FindViewById<LinearLayout>(Resource.Id.LinearParentLayout);
            VerifiedLayout = FindViewById<LinearLayout>(Resource.Id.verifyLinearLayout);
            viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            // Seven tabs, so all seven pages stay in memory.
            viewPager.OffscreenPageLimit = 7;
            var pagerParams = viewPager.LayoutParameters;
            // For example, a 1920 px screen gives a pager height of 1699 px.
            pagerParams.Height = (int)(screenHeight / 1.13);
            viewPager.LayoutParameters = pagerParams;
            VerifyText = FindViewById<TextView>(Resource.Id.VerifyText);
            // The verify controls start hidden. SetValues decides whether they show once the
            // customer is loaded.
            VerifyText.Visibility = ViewStates.Gone;
            InviteText = FindViewById<TextView>(Resource.Id.InviteText);
            InviteText.Alpha = 0;
            InviteButton = FindViewById<Button>(Resource.Id.InviteButton);
            // The invite, edit, delete and arrow controls start at alpha 0 and are faded in
            // together by ShowScreenAnimation.
            InviteButton.Alpha = 0;
            VerifyButton = FindViewById<Button>(Resource.Id.VerifyButton);
            VerifyButton.Visibility = ViewStates.Gone;
            VerifyButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            InviteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            EditButton = FindViewById<Button>(Resource.Id.EditButton);
            EditButton.Alpha = 0;
            // Edit and delete are raised above overlapping siblings so their taps are not taken by
            // views drawn on top of them.
            EditButton.BringToFront();
            DeleteButton = FindViewById<Button>(Resource.Id.DeleteButton);
            DeleteButton.Alpha = 0;
            DeleteButton.BringToFront();
            EditButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            DeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _cancelButton.Typeface = fontAwesome;
            scrollView = FindViewById<ScrollView>(Resource.Id.Scrollview);
            TabScrollView = FindViewById<HorizontalScrollView>(Resource.Id.TabScrollView);
            tabhost = FindViewById<TabHost>(Android.Resource.Id.TabHost);
            // Moves the tab host a full screen height down so it starts off screen;
            // RunnableImplementationForCustomerDetail slides it back to 0. A staff login skips
            // that runnable, so in that path the tab host and pager keep this offset.
            tabhost.TranslationY = screenHeight;
            viewPager.TranslationY = screenHeight;
            LeftArrowIcon = FindViewById<TextView>(Resource.Id.LeftArrowIcon);
            LeftArrowIcon.Alpha = 0;
            RightArrowIcon = FindViewById<TextView>(Resource.Id.RightArrowIcon);
            RightArrowIcon.Alpha = 0;
            LeftArrowIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            RightArrowIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            AppointmentLabel = FindViewById<TextView>(Resource.Id.AppointmentLabel);
            AppointmentArrowIcon = FindViewById<TextView>(Resource.Id.AppointmentArrowIcon);
            GiftCertificateLabel = FindViewById<TextView>(Resource.Id.GiftCertificateLabel);
            GiftCertificateArrowIcon = FindViewById<TextView>(Resource.Id.GiftCertificateArrowIcon);
            PaymentsLabel = FindViewById<TextView>(Resource.Id.PaymentsLabel);
            PaymentsArrowIcon = FindViewById<TextView>(Resource.Id.PaymentsArrowIcon);
            ReviewsLabel = FindViewById<TextView>(Resource.Id.ReviewsLabel);
            ReviewsArrowIcon = FindViewById<TextView>(Resource.Id.ReviewsArrowIcon);
            JourneyLabel = FindViewById<TextView>(Resource.Id.JourneyLabel);
            JourneyArrowIcon = FindViewById<TextView>(Resource.Id.JourneyArrowIcon);
            NotesLabel = FindViewById<TextView>(Resource.Id.NotesLabel);
            NotesArrowIcon = FindViewById<TextView>(Resource.Id.NotesArrowIcon);
            AppointmentArrowIcon.Typeface = fontAwesome;
            GiftCertificateArrowIcon.Typeface = fontAwesome;
            PaymentsArrowIcon.Typeface = fontAwesome;
            ReviewsArrowIcon.Typeface = fontAwesome;
            JourneyArrowIcon.Typeface = fontAwesome;
            NotesArrowIcon.Typeface = fontAwesome;
        }
        #endregion
    }
}
