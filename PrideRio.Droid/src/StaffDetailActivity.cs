/*
 * Shows one staff member's details, received as JSON under the "StaffObject" extra, and lets users
 * change them. InitializeComponents binds the views and creates the view model, FillData fills
 * them from the staff object, and OnCreate then wires every click handler. Server changes run on
 * background threads through StaffSearchViewModel. Each one reads the outcome from the shared
 * Vm.IntResult on the UI thread, then reverts the control on failure or sets IsStaffUpdate on
 * success. That flag decides whether leaving the screen reports Result.Ok to the caller. Child
 * screens send their results back through OnActivityResult, keyed by request codes 0, 1 and 2.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using ME.Grantland.Widget;
using Square.Picasso;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace PrideRio.Droid
{
    /// <summary>
    /// Portrait-only screen with no title bar; OnCreate sets the orientation and changes the window
    /// flags so the layout can draw under the status bar.
    /// </summary>
    [Activity(Label = "StaffDetailActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class StaffDetailActivity : Activity
    {
        /// <summary>
        /// View model behind every server call here; each call leaves its outcome in Vm.IntResult,
        /// which the handlers read after the call returns.
        /// </summary>
        public StaffSearchViewModel Vm;
        public TextView NameText;
        public TextView EmailText;
        public TextView PhoneText;
        public TextView VisibilityText;
        public TextView ScheduleLabel;
        public TextView PostalCodeLabel;
        public TextView UserNameTextImage;
        public TextView SmsText;
        public TextView AuthenticationText;
        public TextView BlockTimeLabel;
        public TextView ScheduleLabelArrowIcon, BlockTimeArrowIcon, PostalCodeArrowIcon;
        public TextView StaffDescriptionText;
        public TextView StaffDescriptionLabel;
        public TextView UrlCopyText;
        public TextView EmailNotVerifiedText, SmsNotVerifiedText;
        public TextView EmailVerificationText;
        public TextView EditLoginText;
        public TextView SendEmailText, SendSmsText;
        public TextView BookLabel, ServiceLabel, ServiceArrowIcon;
        public TextView IntegrationText;
        public TextView ManageNotificationLabel, ManageNotificationArrowIcon;
        public AutofitTextView UrlText;
        public ImageView LogoImage;
        /// <summary>
        /// LoadingLayout is the busy overlay shown while a background call runs; the other layouts
        /// are rows that FillData hides for users whose role is neither ADMIN nor GLOBALADMIN.
        /// </summary>
        public RelativeLayout LoadingLayout,EditLoginDetailLayout,ActiveLayout,BookLayout,LoginAllowedLayout,
            UrlLayout,IntegrationLayout,EmailLayout,SMSayout,AuthenticationLayout;
        public Switch LoginAllowedCheckBox,BookCheckBox,ActiveCheckBox;
        public EditText SingularText, PluralText;
        /// <summary>
        /// The staff member on screen; InitializeComponents starts it as an empty Staff, FillData
        /// and request code 2 replace it, and the switch handlers update its flags after a server
        /// change succeeds.
        /// </summary>
        private Staff staff;
        private Button backButton;
        private Button deleteButton;
        private Button editButton;
        private Button imageClickButton;
        /// <summary>
        /// Created as a field initializer, so it uses the application context's assets before
        /// OnCreate runs; InitializeComponents applies it to the arrow and edit icons.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        /// <summary>
        /// Set after any server change succeeds; the back button and OnBackPressed return Result.Ok
        /// only when it is true, so the caller knows to reload.
        /// </summary>
        private bool IsStaffUpdate = false;
        /// <summary>
        /// Shared id list for the switch handlers' bulk view model calls; each handler clears it
        /// and then adds only the current staff id.
        /// </summary>
        private List<Int32> IdsList;
        /// <summary>
        /// Builds the screen, fills it from the launching intent, then attaches all handlers; the
        /// handlers read the staff field when clicked, so they see later replacements of it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)

        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.template_and_integration_layout);

            this.RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.LayoutNoLimits);
            // Must run before FillData, which uses the view fields and Vm that
            // InitializeComponents assigns.
            this.InitializeComponents();
            this.FillData(Intent);
            // Opens the schedule screen for this staff member, passing the name and id as separate
            // extras.
            this.ScheduleLabel.Click += delegate
            {
                Intent intent = new Intent(this, typeof(StaffScheduleActivity));
                intent.PutExtra("StaffName", staff.Name);
                intent.PutExtra("StaffId", staff.Id);
                this.StartActivity(intent);
            };
            // The postal code screen receives the whole staff object serialized to JSON, not just
            // the id.
            this.PostalCodeLabel.Click += delegate
            {
                Intent intent = new Intent(this, typeof(PostalCodeMultipleSelectionActivity));
                var objectString = JsonConvertionHelper.SerializeObjectOfStaff(staff);
                intent.PutExtra("objectString", objectString);
                StartActivity(intent);
            };
            // Only the staff id is passed, under the key "Selected Staff", including its space.
            this.BlockTimeLabel.Click += delegate
            {
                Intent intent = new Intent(this, typeof(TabbedActivityForBlockDateTime));
                intent.PutExtra("Selected Staff", staff.Id);
                this.StartActivity(intent);
            };
            // Request code 1; OnActivityResult refills the screen from the returned StaffObject
            // when the result is Ok.
            this.editButton.Click += delegate
            {
                Intent intent = new Intent(this, typeof(StaffActivity));
                var staffObject = JsonConvertionHelper.SerializeObjectOfStaff(staff);
                intent.PutExtra("StaffObject", staffObject);
                StartActivityForResult(intent, 1);
            };
            // Same exit logic as OnBackPressed: the caller gets Result.Ok only if something
            // changed here.
            backButton.Click += delegate
            {
                if (IsStaffUpdate)
                {
                    SetResult(Result.Ok);
                    Finish();
                    return;
                }
                else
                {
                    Finish();
                    return;
                }
            };
            // Deletion only happens after the user taps yes in ShowMessageDialog, which then calls
            // DeleteStaff.
            deleteButton.Click += delegate
            {
                ShowMessageDialog("Are you sure you want to delete?");
            };
            // The camera button, the photo and the initials view all open the same image picker
            // with request code 0.
            imageClickButton.Click += delegate
            {
                CameraButtonClick();
            };
            LogoImage.Click += delegate
            {
                CameraButtonClick();
            };
            UserNameTextImage.Click += delegate
            {
                CameraButtonClick();
            };
            // Copies the booking URL text as plain text; if FillData never set the URL, whatever
            // text the view holds is copied.
            UrlCopyText.Click += delegate
            {
                ClipboardManager clipboard = (ClipboardManager)GetSystemService(ClipboardService);
                ClipData clip = ClipData.NewPlainText("label", UrlText.Text);
                clipboard.PrimaryClip = clip;
                Toast.MakeText(this, "Copied", ToastLength.Short).Show();

            };
            // Opens the booking URL with any app that can view it; an empty text does nothing.
            this.UrlText.Click += delegate
            {
                if (string.IsNullOrEmpty(UrlText.Text))
                {
                    return;
                }
                else
                {
                    var uri = Android.Net.Uri.Parse(UrlText.Text);
                    Intent i = new Intent(Intent.ActionView, uri);

                    StartActivity(i);
                }
               
                
            };
            EditLoginText.Click += delegate
            {
                ShowEditDetailDialog();
            };
            // ActionCall dials at once, without a confirm step; the number is taken from SmsText,
            // which FillData fills with staff.Mobile. Any exception, for example when the call
            // can't be started, shows the invalid number alert.
            this.PhoneText.Click += delegate
            {
                try
                {
                    var callIntent = new Intent(Intent.ActionCall);
                    callIntent.SetData(Android.Net.Uri.Parse("tel:" + SmsText.Text));
                    StartActivity(callIntent);

                }
                catch (Exception ex)
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Phone Number");
                }
            };
            // Builds a send intent addressed to the address in EmailVerificationText, which
            // FillData fills with staff.Email, and lets the user pick the mail app from a chooser.
            this.EmailText.Click += delegate
            {
                try
                {
                    var email = new Intent(Android.Content.Intent.ActionSend);
                    email.SetType("plain/text");
                    email.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { EmailVerificationText.Text });
                    email.PutExtra(Android.Content.Intent.ExtraSubject, "Subject");
                    email.PutExtra(Android.Content.Intent.ExtraText, "");
                    StartActivity(Intent.CreateChooser(email, "Send Email"));

                }
                catch (Exception ex)
                {
                    JsonConvertionHelper.ShowAlertDialog(this,"Alert","Invalid Email Address");
                }
            };
            // The Click event fires after the switch has already toggled, so Checked holds the
            // requested new state. Checked maps to Vm.ActiveStaff and unchecked to
            // Vm.InActiveStaff, with the server call made off the UI thread.
            ActiveCheckBox.Click += delegate
            {

                IdsList.Clear();
                
                this.LoadingLayout.Visibility = ViewStates.Visible;
                // The view model call blocks, so it runs on a new thread; all view changes go back
                // through RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    
                    try
                    {
                        if (ActiveCheckBox.Checked)
                        {
                            
                            IdsList.Add(staff.Id);
                             Vm.ActiveStaff(IdsList);
                        }
                        else
                        {
                            
                            IdsList.Add(staff.Id);
                            Vm.InActiveStaff(IdsList);
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        // Turns the exception into a failed result so the UI block below shows its
                        // message and reverts the switch.
                        Vm.IntResult = new ResultHelper<object> { Message = ExceptionHandlerClass.CheckExceptionHandle(ex) };
                        RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                    }
                    // Runs after both success and failure, reading whatever Vm.IntResult the try
                    // or catch left.
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        if (!Vm.IntResult.IsSuccess)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                            // On failure the switch is flipped back, so it again matches the
                            // server state.
                            if (ActiveCheckBox.Checked)
                            {
                                ActiveCheckBox.Checked = false;
                               
                            }
                            else
                            {
                                ActiveCheckBox.Checked = true;
                                
                            }
                            return;
                        }
                        IsStaffUpdate = true;
                        // Active is stored inverted: checked means IsHiddenFromAdmin is false,
                        // matching how FillData sets the switch.
                        if (ActiveCheckBox.Checked)
                        {
                            staff.IsHiddenFromAdmin = false;
                        }
                        else
                        {
                            
                        staff.IsHiddenFromAdmin = true;

                        }
                    });
                })).Start();
            };
            // Same flow as the active switch. Here checked (private) maps to Vm.PrivateStaff and
            // unchecked to Vm.PublicStaff.
            BookCheckBox.Click += delegate
            {
               

                IdsList.Clear();
                this.LoadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    
                    try
                    {
                        if (BookCheckBox.Checked)
                        {
                            
                            IdsList.Add(staff.Id);
                            Vm.PrivateStaff(IdsList);
                        }
                        else
                        {
                            
                            IdsList.Add(staff.Id);
                            Vm.PublicStaff(IdsList);
                        }
                        
                    }
                    catch (Exception ex)
                    {
                        Vm.IntResult = new ResultHelper<object> { Message = ExceptionHandlerClass.CheckExceptionHandle(ex) };
                        RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        if (!Vm.IntResult.IsSuccess)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                            if (BookCheckBox.Checked)
                            {
                                BookCheckBox.Checked = false;
                                
                            }
                            else
                            {
                                BookCheckBox.Checked = true;
                                
                            }
                            return;
                        }
                        // On success both the private flag and the Private/Public state are
                        // tracked in IsDisable; the VisibilityText label is only set by FillData.
                        IsStaffUpdate = true;
                        if (BookCheckBox.Checked)
                        {
                       
                            staff.IsDisable = true;
                        }
                        else
                        {
                     
                            staff.IsDisable = false;
                        }
                        // Either change of visibility also clears IsHiddenFromAdmin in the local
                        // copy.
                        staff.IsHiddenFromAdmin = false;
                    });
                })).Start();
            };
            // Enables or disables the staff login through the view model, with the same background
            // call, revert-on-failure and success handling as the other switches.
            LoginAllowedCheckBox.Click += (sender, e) =>
            {
                

                IdsList.Clear();

                this.LoadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    
                    try
                    {
                        if (LoginAllowedCheckBox.Checked)
                        {
                            
                            IdsList.Add(staff.Id);
                            Vm.EnableStaffLogin(IdsList);
                        }
                        else
                        {
                           
                            IdsList.Add(staff.Id);
                            Vm.DisableStaffLogin(IdsList);
                        }


                    }
                    catch (Exception ex)
                    {
                        Vm.IntResult = new ResultHelper<object> { Message = ExceptionHandlerClass.CheckExceptionHandle(ex) };
                        RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        if (!Vm.IntResult.IsSuccess)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                            
                            if (LoginAllowedCheckBox.Checked)
                            {
                                LoginAllowedCheckBox.Checked = false;
                                
                            }
                            else
                            {
                                LoginAllowedCheckBox.Checked = true;
                                
                            }
                            return;
                        }
                        IsStaffUpdate = true;
                        // The edit-login row appears only when login is now enabled and the user's
                        // role is ADMIN or GLOBALADMIN; disabling login hides it for any role.
                        staff.IsLoginEnable = LoginAllowedCheckBox.Checked;
                        if (staff.IsLoginEnable)
                        {
                            if(Vm.GetRole() == "ADMIN" || Vm.GetRole() == "GLOBALADMIN")
                            EditLoginDetailLayout.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            EditLoginDetailLayout.Visibility = ViewStates.Gone;
                        }

                    });
                })).Start();
            };
            // Asks the server to send a verification email. The server's message is shown whether
            // the call fails or succeeds, and a success also marks the screen as changed.
            SendEmailText.Click += delegate
            {
                this.LoadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                       
                        Vm.VerifyStaffEmail(staff.Id);

                    }
                    catch (Exception ex)
                    {
                        Vm.IntResult = new ResultHelper<object> { Message = ExceptionHandlerClass.CheckExceptionHandle(ex) };
                        RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        if (!Vm.IntResult.IsSuccess)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                            return;
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "", Vm.IntResult.Message);
                            IsStaffUpdate = true;
                        }

                    });
                })).Start();
            };
            // Request code 2; a returned StaffObject replaces the staff field but is not redrawn
            // on screen.
            ServiceLabel.Click += delegate
            {
                Intent intent = new Intent(this, typeof(AssignedServiceListActivity));
                var staffObject = JsonConvertionHelper.SerializeObjectOfStaff(staff);
                intent.PutExtra("StaffObject", staffObject);
                StartActivityForResult(intent, 2);
            };
            // Starts notification settings without passing any staff data.
            this.ManageNotificationLabel.Click += delegate
            {
                this.StartActivity(typeof(NotificationSettingsActivity));
            };
           
        }

        /// <summary>
        /// Opens ChangeBackgroundActivity, telling it the caller is "StaffDetail"; the picked image
        /// comes back in OnActivityResult with request code 0.
        /// </summary>
        private void CameraButtonClick()
        {
            try
            {
                Intent intent = new Intent(this, typeof(ChangeBackgroundActivity));
                intent.PutExtra("CurrentActivity", "StaffDetail");
                StartActivityForResult(intent, 0);
            }
            catch (Exception ex)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
            }

        }
        /// <summary>
        /// Checks connectivity first; offline, it shows the retry dialog and makes no call. Online,
        /// it deletes by staff id on a background thread. Success ends the screen with Result.Ok,
        /// and failure shows the server message and stays.
        /// </summary>
        private void DeleteStaff()
        {
            InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
            Boolean isInternetPresent = cd.isConnectingToInternet();
            if (isInternetPresent)
            {
                
                
                this.LoadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        Vm.DeleteStaffById(this.staff.Id);

                    }
                    catch (Exception ex)
                    {
                        Vm.IntResult = new ResultHelper<object> { Message = ExceptionHandlerClass.CheckExceptionHandle(ex) };
                        RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        if (!Vm.IntResult.IsSuccess)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                            return;
                        }
                        else
                        {
                            IsStaffUpdate = true;
                            // The result intent targets the list activity class; only the Ok
                            // result code and the intent are handed back to the caller.
                            Intent returnIntent = new Intent(Android.App.Application.Context, typeof(StaffDetailListActivity));
                            SetResult(Result.Ok, returnIntent);
                            Finish();
                        }
                    });
                })).Start();
            }
            else
            {
                this.ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
        }
        /// <summary>
        /// Overrides back so the caller gets Result.Ok only after a successful change; otherwise
        /// the screen just finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (IsStaffUpdate)
            {
                SetResult(Result.Ok);
                Finish();
                return;
            }
            else
            {
                Finish();
                return;
            }
             
        }
        /// <summary>
        /// Called from OnCreate with the launching intent and again with the edit screen's result.
        /// It applies role-based visibility and replaces staff when the intent has a non-empty
        /// StaffObject. With that object it fills every field and toggle, and loads the photo or
        /// initials when online.
        /// </summary>
        private void FillData(Intent intent)
        {
            // Users whose role is neither ADMIN nor GLOBALADMIN lose all management rows, and the
            // delete button becomes invisible but still takes up its space.
            if(Vm.GetRole() != "ADMIN" && Vm.GetRole() != "GLOBALADMIN")
            {
                BookLayout.Visibility = ViewStates.Gone;
                LoginAllowedLayout.Visibility = ViewStates.Gone;
                ActiveLayout.Visibility = ViewStates.Gone;
                UrlLayout.Visibility = ViewStates.Gone;
                EditLoginDetailLayout.Visibility = ViewStates.Gone;
                IntegrationLayout.Visibility = ViewStates.Gone;
                EmailLayout.Visibility = ViewStates.Gone;
                SMSayout.Visibility = ViewStates.Gone;
                AuthenticationLayout.Visibility = ViewStates.Gone;
                deleteButton.Visibility = ViewStates.Invisible;
                ManageNotificationLabel.Visibility = ViewStates.Gone;
                ManageNotificationArrowIcon.Visibility = ViewStates.Gone;
            }else
            {
                // The notification settings row is hidden for every role in this method.
                ManageNotificationLabel.Visibility = ViewStates.Gone;
                ManageNotificationArrowIcon.Visibility = ViewStates.Gone;
            }
            // When the extra is missing or empty, staff keeps its previous value, which on first
            // load is the empty Staff from InitializeComponents.
            string staffObject = intent.GetStringExtra("StaffObject");
            if (!string.IsNullOrEmpty(staffObject))
            {
                staff = JsonConvertionHelper.DeserializeObjectOfStaff(staffObject);
            }
            if (staff != null)
            {
                // Loads the integration summary in the background. An exception is ignored, and
                // the label then shows whatever Vm.StaffIntegrations holds.
                new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                {
                    try
                    {

                        Vm.GetStaffIntegration(staff.Id);
                    }
                    catch (Exception ex)
                    {
                    }
                    RunOnUiThread(() =>
                    {
                        IntegrationText.Text = Vm.StaffIntegrations;
                    });
                })).Start();

                NameText.Text = staff.Name;
                EmailVerificationText.Text = staff.Email;
                SmsText.Text = staff.Mobile;
                
                LoginAllowedCheckBox.Checked = staff.IsLoginEnable;
                // The active switch is the inverse of IsHiddenFromAdmin.
                if (staff.IsHiddenFromAdmin)
                {
                    ActiveCheckBox.Checked = false;
                }
                else
                {
                    ActiveCheckBox.Checked = true;
                }
                
                if(!string.IsNullOrEmpty(staff.Description))
                {
                    StaffDescriptionLabel.Visibility = ViewStates.Visible;
                    StaffDescriptionText.Visibility = ViewStates.Visible;
                    // Turns HTML line breaks written exactly as "<br />" into spaces; any other
                    // markup is shown as it is.
                    string text = staff.Description.Replace("<br />", " ");
                    StaffDescriptionText.Text = text;
                }
                else
                {
                    StaffDescriptionLabel.Visibility = ViewStates.Gone;
                    StaffDescriptionText.Visibility = ViewStates.Gone;
                }
         
                // The private switch mirrors IsDisable directly, so true means private.
                if (!staff.IsDisable)
                {
                 
                    BookCheckBox.Checked = false;
                }
                if (staff.IsDisable)
                {
              
                    BookCheckBox.Checked = true;
                }

                // The booking link is the business user name plus "?st=" and the staff id; for
                // user name "salon" and id 42 it ends in "/salon?st=42". Without a business
                // profile or user name, UrlText keeps its old text.
                if (MainApp.Businessprofile != null && !string.IsNullOrEmpty(MainApp.Businessprofile.UserName))
                {
                    this.UrlText.Text = "https://booking.example/" + MainApp.Businessprofile.UserName + "?st=" + staff.Id;
                }

                // Repeats the rule from the login switch handler, so reloads and toggles agree on
                // when the edit-login row shows.
                if (staff.IsLoginEnable)
                {
                    if (Vm.GetRole() == "ADMIN" || Vm.GetRole() == "GLOBALADMIN")
                    {
                        EditLoginDetailLayout.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    EditLoginDetailLayout.Visibility = ViewStates.Gone;
                }

               
                // Staff alias fields show the business-wide singular and plural names, with the
                // cursor placed at the end of each.
                if (MainApp.BusinessSetting!= null && MainApp.BusinessSetting.StaffAlias != null)
                {
                    SingularText.Text = MainApp.BusinessSetting.StaffAlias.singular;
                    SingularText.SetSelection(SingularText.Text.Length);
                    PluralText.Text = MainApp.BusinessSetting.StaffAlias.plural;
                    PluralText.SetSelection(PluralText.Text.Length);
                }
               // Verified emails get a green badge and hide the send button, while unverified ones
               // get a burgundy badge and keep it.
               if (staff.EmailVerified)
                {
                    EmailNotVerifiedText.SetBackgroundResource(Resource.Drawable.status_radius_green);
                    EmailNotVerifiedText.Text = "Verified";
                    SendEmailText.Visibility = ViewStates.Gone;
                }
                else
                {
                    EmailNotVerifiedText.SetBackgroundResource(Resource.Drawable.status_radius_burgundy);
                    EmailNotVerifiedText.Text = "Not Verified";
                    SendEmailText.Visibility = ViewStates.Visible;
                }

                if (staff.IsDisable)
                {
                    VisibilityText.Text = "Private";
                }
                else
                {
                    VisibilityText.Text = "Public";
                }
               
               

                // The photo or initials are only set when a connection is present; offline, the
                // image views keep their current state.
                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                Boolean isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    if (!string.IsNullOrEmpty(staff.ProfilePicture))
                    {
                        try
                        {
                            // Picasso loads the URL asynchronously and crops it to a circle; any
                            // exception thrown while starting the request is ignored.
                            Picasso.With(this).Load(staff.ProfilePicture).Transform(new CircleTransform()).Into(LogoImage);
                        }
                        catch (Exception ex)
                        {
                            
                        }
                    }
                    else if (!string.IsNullOrEmpty(staff.Name))
                    {
                        try
                        {
                            // Without a picture URL, the initials view shows the text
                            // FormatHelper.FirstLetterString builds from the name.
                            UserNameTextImage.Text = FormatHelper.FirstLetterString(staff.Name);
                        }
                        catch(Exception ex)
                        {
                         
                        }
                    }
                }
            }

           
           
        }

        /// <summary>
        /// Non-cancelable dialog for a new username and password. Fields are checked when they lose
        /// focus and again in order on save, stopping at the first error. Username needs 3 or more
        /// characters, the password must match the pattern, and both passwords must be equal. Only
        /// then is the update sent.
        /// </summary>
        public void ShowEditDetailDialog()
        {
            Dialog dialog = new Dialog(this, Resource.Style.FullHeightDialog);
            dialog.SetContentView(Resource.Layout.login_detail_dialog_layout);
            dialog.SetCancelable(false);
            //get screen sizes
            DisplayMetrics metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);

            var width = metrics.WidthPixels;
            var height = metrics.HeightPixels;
            // The dialog spans the full width and is as tall as its content; the width and height
            // read above are not used for it.
            dialog.Window.SetLayout(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);

            // Showing a dialog on a finishing activity can throw, so it is skipped then and any
            // failure just hides the overlay.
            if (!IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                }
            }

            TextView StaffNameText = dialog.FindViewById<TextView>(Resource.Id.StaffNameText);
                
            TextView PasswordText = dialog.FindViewById<TextView>(Resource.Id.PasswordText);
            TextView ConfirmPasswordText = dialog.FindViewById<TextView>(Resource.Id.ConfirmPasswordText);
            CheckBox SendEmailCheckBox = dialog.FindViewById<CheckBox>(Resource.Id.SendEmailCheckBox);
            // An empty username is allowed on focus loss; the empty case is only reported by the
            // save button.
            StaffNameText.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                if (!e.HasFocus)
                {
                    if (StaffNameText.Text.Length > 0 && StaffNameText.Text.Length < 3)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Username should be 3 characters long");
                    }
                }
            };
            PasswordText.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
            {
                if (!e.HasFocus)
                {
                    if (PasswordText.Text.Length > 0 && !Regex.Match(PasswordText.Text, "(?!^[0-9]*$)(?!^[a-zA-Z]*$)^([a-zA-Z0-9]{2,})$").Success)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Password should be alpha-numeric, and 8 characters long.");
                    }
                }
            };
            TextView crossText = dialog.FindViewById<TextView>(Resource.Id.crossText);
            TextView lockText1 = dialog.FindViewById<TextView>(Resource.Id.lockText1);
            TextView lockText2 = dialog.FindViewById<TextView>(Resource.Id.lockText2);
            crossText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            lockText1.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            lockText2.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            // The save action is looked up under the id CancelButton and the closing action under
            // cancelButton; these are two separate ids that differ only in case.
            Button saveButton = dialog.FindViewById<Button>(Resource.Id.CancelButton);
            
            saveButton.Click += (a, b) =>
            {
                if (string.IsNullOrEmpty(StaffNameText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Username can't be empty.");
                    return;
                }
                else if (StaffNameText.Text.Length > 0 && StaffNameText.Text.Length < 3)
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Username should be 3 characters long");
                    return;
                }
                else if (string.IsNullOrEmpty(PasswordText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Password can't be empty.");
                    return;
                }
                else if (PasswordText.Text.Length > 0 && !Regex.Match(PasswordText.Text, "(?!^[0-9]*$)(?!^[a-zA-Z]*$)^([a-zA-Z0-9]{2,})$").Success)
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Password should be alpha-numeric, and 8 characters long.");
                    return;
                }
                else if (string.IsNullOrEmpty(ConfirmPasswordText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Confirm Password can't be empty.");
                    return;
                }
                else if (PasswordText.Text != ConfirmPasswordText.Text)
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Passwords must match.");
                    return;
                }
                // The dialog closes before the network check, so offline the entry is discarded
                // without sending anything or showing a message.
                dialog.Hide();
                dialog.Dismiss();
                string username = StaffNameText.Text;
                string password = PasswordText.Text;

                InternetConnectionDetector cd = new InternetConnectionDetector(this.ApplicationContext);
                Boolean isInternetPresent = cd.isConnectingToInternet();
                if (isInternetPresent)
                {
                    this.LoadingLayout.Visibility = ViewStates.Visible;
                    new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        try
                        {
                            // The send-email checkbox is read on the background thread together
                            // with the username and password captured above.
                            Vm.UpdateStaffLoginDetails(staff.Id, username, password , SendEmailCheckBox.Checked);

                        }
                        catch (Exception ex)
                        {
                            Vm.IntResult = new ResultHelper<object> { Message = ExceptionHandlerClass.CheckExceptionHandle(ex) };
                            RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                        }
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            if (!Vm.IntResult.IsSuccess)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                                return;
                            }
                            else
                            {
                                IsStaffUpdate = true;
                                
                            }
                        });
                    })).Start();
                }
                // Second close after an already dismissed dialog; it runs on every path through
                // the save handler.
                dialog.Hide();
                dialog.Dismiss();
            };
            Button CancelButton = dialog.FindViewById<Button>(Resource.Id.cancelButton);
            CancelButton.FindViewById<TextView>(Resource.Id.cancelButton).Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            CancelButton.Click += (a, b) =>
            {

                dialog.Hide();
                dialog.Dismiss();

            };
        }
    

        /// <summary>
        /// Yes/no confirmation dialog; this screen uses it only for deletion, and yes always calls
        /// DeleteStaff.
        /// </summary>
        public void ShowMessageDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.FullHeightDialog);
            dialog.SetContentView(Resource.Layout.message_dialog_layout);
            dialog.SetCancelable(false);
            dialog.Window.SetLayout(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);

            if (!IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                }
            }
            TextView text = dialog.FindViewById<TextView>(Resource.Id.MessageText);
            text.Text = message;
            Button yesButton = dialog.FindViewById<Button>(Resource.Id.yesButton);
            // DeleteStaff runs before the dialog closes, so the overlay or the offline dialog
            // appears behind it first.
            yesButton.Click += (a, b) =>
            {

                DeleteStaff();
                dialog.Hide();
                dialog.Dismiss();

            };
            Button noButton = dialog.FindViewById<Button>(Resource.Id.noButton);
            noButton.Click += (a, b) =>
            {

                dialog.Hide();
                dialog.Dismiss();

            };
        }

        /// <summary>
        /// Full-screen offline dialog. The retry button closes it only once a connection is
        /// detected, and the Back key finishes the whole activity through
        /// KeyListenerImplementation.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.FullHeightDialog);
            dialog.SetContentView(Resource.Layout.no_internet_dialog_layout);
            dialog.SetOnKeyListener(new KeyListenerImplementation(this));
            TextView text = dialog.FindViewById<TextView>(Resource.Id.text);
            text.Text = message;
            //get screen sizes
            DisplayMetrics metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);

            var width = metrics.WidthPixels;
            var height = metrics.HeightPixels;
            // Sized to the display's pixel width and height, so it covers the screen.
            dialog.Window.SetLayout(width, height);
            if (!IsFinishing)
                dialog.Show();
            Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            Button redo = dialog.FindViewById<Button>(Resource.Id.redo_again);
            redo.FindViewById<TextView>(Resource.Id.redo_again).Typeface = font;
            redo.Click += (a, b) =>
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
        /// Key listener for the offline dialog that keeps a reference to the activity so Back can
        /// finish it.
        /// </summary>
        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            StaffDetailActivity activity;

            public KeyListenerImplementation(StaffDetailActivity activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// Returns true for every key, so the dialog never handles keys itself; Back finishes
            /// the activity instead of only closing the dialog.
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
        /// Creates the view model, the id list and an empty Staff, binds every view by id, applies
        /// icon fonts, and sets alias text and status bar color. All of this must happen before
        /// FillData or any handler runs.
        /// </summary>
        private void InitializeComponents()
        {
            Vm = new StaffSearchViewModel();
            IdsList = new List<Int32>();
            staff = new Staff();
            NameText = FindViewById<TextView>(Resource.Id.NameText);
            EmailText = FindViewById<TextView>(Resource.Id.EmailText);
            PhoneText = FindViewById<TextView>(Resource.Id.PhoneText);
            VisibilityText = FindViewById<TextView>(Resource.Id.VisibilityText);
            ScheduleLabel = FindViewById<TextView>(Resource.Id.ScheduleLabel);
            PostalCodeLabel = FindViewById<TextView>(Resource.Id.PostalCodeLabel);
            UserNameTextImage = FindViewById<TextView>(Resource.Id.UserNameTextImage);
            AuthenticationText = FindViewById<TextView>(Resource.Id.AuthenticationText);
            this.UrlText = FindViewById<AutofitTextView>(Resource.Id.UrlText);
            UrlCopyText = FindViewById<TextView>(Resource.Id.UrlCopyText);
            SmsText = FindViewById<TextView>(Resource.Id.SmsText);
            BlockTimeLabel = FindViewById<TextView>(Resource.Id.BlockTimeLabel);
            PostalCodeArrowIcon = FindViewById<TextView>(Resource.Id.PostalCodeArrowIcon);
            BlockTimeArrowIcon = FindViewById<TextView>(Resource.Id.BlockTimeArrowIcon);
            ScheduleLabelArrowIcon = FindViewById<TextView>(Resource.Id.ScheduleLabelArrowIcon);
            StaffDescriptionText = FindViewById<TextView>(Resource.Id.StaffDescriptionText);
            // Scrolling movement plus the touch listener below let a long description scroll
            // inside its own box.
            StaffDescriptionText.MovementMethod = new Android.Text.Method.ScrollingMovementMethod();
            StaffDescriptionText.SetOnTouchListener(new EditTextTouchListener());
            StaffDescriptionLabel = FindViewById<TextView>(Resource.Id.StaffDescriptionLabel);
            EmailNotVerifiedText = FindViewById<TextView>(Resource.Id.EmailNotVerifiedText);
            SmsNotVerifiedText = FindViewById<TextView>(Resource.Id.SmsNotVerifiedText);
            // The SMS verification badge is always hidden.
            SmsNotVerifiedText.Visibility = ViewStates.Gone;
            EmailVerificationText = FindViewById<TextView>(Resource.Id.EmailVerificationText);
            EditLoginText = FindViewById<TextView>(Resource.Id.EditLoginText);
            SendEmailText = FindViewById<TextView>(Resource.Id.SendEmailText);
            SendSmsText = FindViewById<TextView>(Resource.Id.SendSmsText);
            BookLabel = FindViewById<TextView>(Resource.Id.BookLabel);
            ServiceLabel = FindViewById<TextView>(Resource.Id.ServiceLabel);
            // With a plural service alias, for example "Classes", the label reads "Assign
            // Classes"; otherwise the layout's text is kept.
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
            {
                ServiceLabel.Text = "Assign " + MainApp.BusinessSetting.ServiceAlias.plural;
            }
            ServiceArrowIcon = FindViewById<TextView>(Resource.Id.ServiceArrowIcon);
            IntegrationText = FindViewById<TextView>(Resource.Id.IntegrationText);
            ManageNotificationArrowIcon = FindViewById<TextView>(Resource.Id.ManageNotificationArrowIcon);
            ManageNotificationLabel = FindViewById<TextView>(Resource.Id.ManageNotificationLabel);
            SingularText = FindViewById<EditText>(Resource.Id.SingularText);
            PluralText = FindViewById<EditText>(Resource.Id.PluralText);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);
            EditLoginDetailLayout = FindViewById<RelativeLayout>(Resource.Id.EditLoginDetailLayout);
            ActiveLayout = FindViewById<RelativeLayout>(Resource.Id.ActiveLayout);
            BookLayout = FindViewById<RelativeLayout>(Resource.Id.BookLayout);
            LoginAllowedLayout = FindViewById<RelativeLayout>(Resource.Id.LoginAllowedLayout);
            UrlLayout = FindViewById<RelativeLayout>(Resource.Id.UrlLayout);
            IntegrationLayout = FindViewById<RelativeLayout>(Resource.Id.IntegrationLayout);
            EmailLayout = FindViewById<RelativeLayout>(Resource.Id.EmailLayout);
            SMSayout = FindViewById<RelativeLayout>(Resource.Id.SMSayout);
            AuthenticationLayout = FindViewById<RelativeLayout>(Resource.Id.AuthenticationLayout);
            LogoImage = FindViewById<ImageView>(Resource.Id.LogoImage);
            imageClickButton = FindViewById<Button>(Resource.Id.imageClickButton);
            deleteButton = FindViewById<Button>(Resource.Id.deleteButton);
            editButton = FindViewById<Button>(Resource.Id.editButton);
            backButton = FindViewById<Button>(Resource.Id.backButton);
            ActiveCheckBox = FindViewById<Switch>(Resource.Id.ActiveCheckBox);
            LoginAllowedCheckBox = FindViewById<Switch>(Resource.Id.LoginAllowedCheckBox);
            BookCheckBox = FindViewById<Switch>(Resource.Id.BookCheckBox);
            // Icon fonts: icomoon glyphs for action icons and the shared Font Awesome typeface for
            // arrows and the edit and camera buttons.
            UrlCopyText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            EditLoginText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            EmailText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            PhoneText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            backButton.FindViewById<TextView>(Resource.Id.backButton).Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            SendEmailText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            deleteButton.FindViewById<TextView>(Resource.Id.deleteButton).Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            editButton.FindViewById<TextView>(Resource.Id.editButton).Typeface = font;
            ScheduleLabelArrowIcon.Typeface = font;
            PostalCodeArrowIcon.Typeface = font;
            BlockTimeArrowIcon.Typeface = font;
            ServiceArrowIcon.Typeface = font;
            imageClickButton.FindViewById<TextView>(Resource.Id.imageClickButton).Typeface = font;
            ManageNotificationArrowIcon.Typeface = font;
            RelativeLayout topLayout = FindViewById<RelativeLayout>(Resource.Id.topLayout);
            topLayout.SetBackgroundColor(Color.Transparent);
            // The status bar color is only set when MainApp reports Lollipop or later.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }

        /// <summary>
        /// Routes child results by request code: 0 is the image picker, 1 the edit screen and 2 the
        /// assigned services screen.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 0)
            {
                // Any returned data is passed on whatever the result code; SetCroppedImage then
                // checks for a CropImage extra.
                if (data != null)
                {
                    this.SetCroppedImage(data);

                }
            }
            else if (requestCode == 1)
            {
                // Only an Ok result with data counts as an edit, and the screen is refilled from
                // the returned intent's StaffObject.
                if (data != null && resultCode == Result.Ok)
                {
                    IsStaffUpdate = true;
                 
                    FillData(data);
                }

            }
            else if (requestCode == 2)
            {
                // The updated staff is stored and the change flag set, but no view is refreshed.
                if (resultCode == Result.Ok)
                {
                    if (data != null)
                    {
                        IsStaffUpdate = true;
                        string staffObject = data.GetStringExtra("StaffObject");
                        if (!string.IsNullOrEmpty(staffObject))
                        {
                            staff = JsonConvertionHelper.DeserializeObjectOfStaff(staffObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the picked image from data.Data, shrinks it and uploads it as PNG bytes on a
        /// background thread. On success it shows the returned picture URL in the round logo view.
        /// Nothing happens unless the intent carries a non-empty CropImage extra.
        /// </summary>
        private void SetCroppedImage(Intent data)
        {
           
            if (!string.IsNullOrEmpty(data.GetStringExtra("CropImage")))
            {
                if (data != null)
                {


                    this.LoadingLayout.Visibility = ViewStates.Visible;
                    new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        try
                        {
                            Bitmap bm;

                            // The image itself comes from the intent's content URI; the CropImage
                            // extra is only checked for being non-empty.
                            var imageStream = ContentResolver.OpenInputStream(data.Data);
                            Bitmap originalBitmap = BitmapFactory.DecodeStream(imageStream);
                            // Scales the longer side to 200 and the other side in proportion. For
                            // example, 800x600 ends at 200x150; an image that already fits within
                            // 200 is kept as it is.
                            if (originalBitmap.Width > originalBitmap.Height)
                            {
                                bm = Bitmap.CreateScaledBitmap(originalBitmap, 200, Math.Max(1, originalBitmap.Height * 200 / originalBitmap.Width), true);

                            }
                            else
                            {
                                bm = Bitmap.CreateScaledBitmap(originalBitmap, Math.Max(1, originalBitmap.Width * 200 / originalBitmap.Height), 200, true);
                            }
                            if (originalBitmap.Width <= 200 && originalBitmap.Height <= 200)
                            {
                                bm = originalBitmap;
                            }
                            // PNG is lossless, so the bytes keep the scaled pixels exactly.
                            MemoryStream stream = new MemoryStream();
                            bm.Compress(Bitmap.CompressFormat.Png, 100, stream);
                            var image = stream.ToArray();
                            // If the upload throws, a generic failure result replaces Vm.IntResult
                            // so the UI block below reports it.
                            if (this.staff != null)
                            {
                                try
                                {
                                    Vm.UplaodStaffImage(this.staff.Id, image);

                                }
                                catch (Exception ex)
                                {
                                    // The failed result is shown by the block below.
                                    Vm.IntResult = new ResultHelper<object> { Message = "Something went wrong.." };
                                }
                            }

                            RunOnUiThread(() =>
                            {
                                if (!Vm.IntResult.IsSuccess)
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                                }
                                else
                                {
                                    IsStaffUpdate = true;
                                    // On success the first element of the result is read as the
                                    // new picture URL.
                                    string profilePicture = (string)Vm.IntResult.Result[0];
                                    if (!string.IsNullOrEmpty(profilePicture))
                                    {
                                        Picasso.With(Android.App.Application.Context).Load(profilePicture).Transform(new CircleTransform()).Into(LogoImage);
                                        LogoImage.Visibility = ViewStates.Visible;
                                    }
                                }
                                LoadingLayout.Visibility = ViewStates.Gone;
                            });
                        }
                        catch (Exception ex)
                        {
                            // Any failure while decoding, scaling or compressing hides the overlay
                            // without showing a message.
                            RunOnUiThread(() => { LoadingLayout.Visibility = ViewStates.Gone; });
                        }

                    })).Start();
                }
            }
        }
        
        /// <summary>
        /// Handles only request code 1: when the first permission is denied, a toast reports it and
        /// nothing else happens.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == 1)
            {
                if (grantResults != null && grantResults.Length > 0 && grantResults[0] != Permission.Granted)
                {
                    Toast.MakeText(this, "Permission Denied", ToastLength.Short).Show();
                    return;
                }
            }
        }
        /// <summary>
        /// Touch listener that lets the description box scroll inside a scrolling parent.
        /// </summary>
        private class EditTextTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                // Stops the parent from taking over the gesture while the finger is down and
                // releases it on Up.
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                switch (e.Action & MotionEventActions.Mask)
                {
                    case MotionEventActions.Up:
                        v.Parent.RequestDisallowInterceptTouchEvent(false);
                        break;
                }
                // Returning false leaves the event to the view, so the scrolling movement method
                // still scrolls the text.
                return false;
            }
        }

    }
}
