/*
 * Shows a form for adding or editing one staff record, checks the fields, and saves them through a
 * view model on a worker thread. OnCreate sets up the window, then calls InitializeComponents,
 * which creates the view model with a blank Staff, finds the views and sets an "Add" title. It
 * then calls FillStaff, which switches to edit mode when the launching intent carries a serialized
 * "StaffObject". The Add button validates the fields and calls InsertStaff, which submits and
 * then, back on the UI thread, hands the saved record to the caller through SetResult. Focus
 * handlers slide a pointer glyph beside whichever field has focus.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;

using PrideRio.Core.Helpers;
using Android.Text;
using Android.Text.Method;
using Android.Provider;
using Android.Net;
using Android.Content;
using AndroidBitmap = Android.Graphics.Bitmap;
using Android.Util;
using PrideRio.Core;

namespace PrideRio.Droid
{
	[Activity(Label = "StaffActivity", Theme = "@android:style/Theme.NoTitleBar")]
	public class StaffActivity : Activity
	{
        #region "Variable declaration"
        /// <summary>
        /// Created in InitializeComponents with an empty Staff. In edit mode FillStaff replaces
        /// that Staff with the deserialized one, so an update writes into the loaded record. Result
        /// is read only after Submit returns.
        /// </summary>
        public Core.ViewModel.StaffSearchViewModel Vm;
        public RelativeLayout StaffNameLayout, DescriptionLayout, EmailLayout, MobileLayout,
                              LoadingLayout;
        public TextView StaffNameIcon, DescriptionIcon, MobileIcon, EmailIcon,
                        StaffNamePointerView, EmailPointerView, MobilePointerView, DescriptionNotePointerView,
                        DescriptionToolTip, EmailToolTip;
        public EditText StaffNameText, DescriptionText, MobileText,
                        EmailText;
        public Button BackButton, AddButton, DescriptionInfoButton;
        public TextView BackTemplateText;
        /// <summary>
        /// Set to true only by FillStaff when a StaffObject extra is present. It decides whether a
        /// successful save finishes at once or first shows the confirmation popup.
        /// </summary>
        public bool IsEditMode;       

        

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.StaffLayout);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window.SetSoftInputMode(SoftInput.MaskState);
            // The later call sets the mode that takes effect, so the keyboard is hidden when the
            // screen opens.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            // InitializeComponents must run first, because FillStaff writes into the Vm and the
            // views that it creates.
            InitializeComponents();
            FillStaff();
            BackButton.Click += delegate
            {
                Finish();
            };

            // The keyboard is hidden before the checks so it does not cover the alert. The checks
            // run in order: name, mobile and email must be non-empty, then the email must pass the
            // format check. The first check that fails shows its alert and stops. Description is
            // optional, and mobile is only checked for being empty.
            AddButton.Click += delegate
            {
                InputMethodManager inputManager;
                inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(StaffNameText.WindowToken, HideSoftInputFlags.None);
                if (string.IsNullOrEmpty(StaffNameText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Name");
                    return;
                }
                if (string.IsNullOrEmpty(MobileText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", (string.Format("Enter Mobile Number")));
                    return;
                }
                if (string.IsNullOrEmpty(EmailText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Email");                    
                    return;
                }
                if (!ValidationHelper.CheckEmailAddress(EmailText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Invalid Email");
                    return;
                }               
                InsertStaff();
            };
            // On focus the pointer jumps 20 pixels left and slides back to 0 over 100 ms.
            // PointerEndAnimation1 then adds a small bounce. On blur the pointer is hidden without
            // animation.
            StaffNameText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    StaffNamePointerView.Visibility = ViewStates.Visible;
                    StaffNamePointerView.TranslationX = -20;
                    StaffNamePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(StaffNamePointerView));
                }
                else
                {
                    StaffNamePointerView.Visibility = ViewStates.Invisible;
                }
            };
            // Same slide as the name field. The email field also shows its tooltip only while it
            // has focus.
            EmailText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    EmailPointerView.Visibility = ViewStates.Visible;
                    EmailPointerView.TranslationX = -20;
                    EmailPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(EmailPointerView));
                    EmailToolTip.Visibility = ViewStates.Visible;
                }
                else
                {
                    EmailToolTip.Visibility = ViewStates.Invisible;
                    EmailPointerView.Visibility = ViewStates.Invisible;
                }
            };
            // Same slide as the name field. The mobile field has no tooltip.
            MobileText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    MobilePointerView.Visibility = ViewStates.Visible;
                    MobilePointerView.TranslationX = -20;
                    MobilePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(MobilePointerView));
                }
                else
                {                    
                    MobilePointerView.Visibility = ViewStates.Invisible;                    
                    
                }
            };
            DescriptionText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    DescriptionNotePointerView.Visibility = ViewStates.Visible;
                    DescriptionNotePointerView.TranslationX = -20;
                    DescriptionNotePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(DescriptionNotePointerView));
                    DescriptionToolTip.Visibility = ViewStates.Visible;
                    // The remaining count is 1000 minus the current length. For example, 250
                    // characters shows "750 characters remaining".
                    DescriptionToolTip.Text = "HTML tags not allowed. " + (1000 - DescriptionText.Text.Length) + " characters remaining ";
                }
                else
                {
                    DescriptionToolTip.Visibility = ViewStates.Invisible;
                    DescriptionNotePointerView.Visibility = ViewStates.Invisible;
                }
            };
            // This recomputes the same text on every edit, so the count follows typing. The focus
            // handler only sets it when the tooltip appears.
            DescriptionText.TextChanged += (sender, e) =>
            {
                DescriptionToolTip.Text = "HTML tags not allowed. " + (1000 - DescriptionText.Text.Length) + " characters remaining ";
            };
        }
        private void FillStaff()
        {
            // A missing or empty extra leaves the form in add mode, with the blank Staff and the
            // "Add" title.
            string obj = Intent.GetStringExtra("StaffObject");
            if (!string.IsNullOrEmpty(obj))
            {
                Vm.Staff = JsonConvertionHelper.DeserializeObjectOfStaff(obj);
                StaffNameText.Text = Vm.Staff.Name;
                EmailText.Text = Vm.Staff.Email;
                MobileText.Text = Vm.Staff.Mobile;
                // Stored line breaks are shown as spaces. InsertStaff sends back the text as it is
                // in the field, so those breaks are not restored.
                var desc = Vm.Staff.Description.Replace("<br />", " ");
                DescriptionText.Text = desc;
                IsEditMode = true;
                AddButton.Text = "Update";
                // When a singular staff alias is set, the title uses it. For example, the alias
                // "Trainer" gives "Edit Trainer". Otherwise the title falls back to "Edit Staff".
                if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.StaffAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.singular))
                {
                    BackTemplateText.Text = "Edit " + MainApp.BusinessSetting.StaffAlias.singular;
                }
                else
                {
                    BackTemplateText.Text = "Edit Staff";
                }
            }
        }        
        private void InsertStaff()
        {
            // Connectivity is checked before the overlay appears. Without a connection only an
            // alert is shown and nothing is submitted.
            var isConnected = new InternetConnectionDetector(ApplicationContext);
            bool isInternetPresent = isConnected.isConnectingToInternet();
            if (isInternetPresent)
            {
                LoadingLayout.Visibility = ViewStates.Visible;
                // Submit runs off the UI thread so the screen stays responsive. Every view change
                // afterwards goes back through RunOnUiThread.
                new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                {
                    try
                    {
                        // In edit mode only these four fields are overwritten. Any other
                        // properties of the deserialized record are sent as they were loaded.
                        Vm.Staff.Name = StaffNameText.Text;
                        Vm.Staff.Email = EmailText.Text;
                        Vm.Staff.Mobile = MobileText.Text;
                        Vm.Staff.Description = DescriptionText.Text;
                        Vm.Submit();
                    }
                    catch
                    {
                        // Any exception from copying or submitting hides the overlay and shows a
                        // generic message. The return skips the result handling below.
                        this.RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Unable to save. Please try again.");
                        });
                        return;
                    }
                    // This runs after Submit returns, whether it succeeded or failed. It is the single
                    // place that hides the overlay and either reports the result message or
                    // returns the saved record.
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone; 
                        // A failed result shows the message from the view model and keeps the form
                        // open, so the user can correct the fields and retry.
                        if (!Vm.Result.IsSuccess)
                        {
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                            return;
                        }
                        if(IsEditMode)
                        {
                            // The first result item is serialized under the same "StaffObject" key
                            // that FillStaff reads. If Result is empty or null, the indexing
                            // throws and the empty catch swallows it, so the intent goes back
                            // without the extra.
                            Intent returnIntent = new Intent(Android.App.Application.Context, typeof(StaffDetailListActivity));
                            try
                            {
                                if (Vm.Result.Result[0] != null)
                                {
                                    var objSer = JsonConvertionHelper.SerializeObjectOfStaff(Vm.Result.Result[0]);
                                    returnIntent.PutExtra("StaffObject", objSer);
                                }
                            }
                            catch
                            {

                            }
                            // SetResult must come before Finish so the caller receives Ok together
                            // with the intent.
                            this.SetResult(Result.Ok, returnIntent);
                            Finish();
                        }
                        else
                        {
                            // In add mode the record is returned only when the user presses OK in
                            // the popup.
                            ShowAlertDialog(Vm.Result.Message);
                        }                        
                    });
                })).Start();
            }
            else
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "No Internet Connection..");
            }
        }
        /// <summary>
        /// Builds a full-screen translucent dialog from the BookConfirmPopup layout with the title
        /// "Message". Its OK button returns the saved record to the caller, the same way the edit
        /// path does.
        /// </summary>
        public void ShowAlertDialog(string message)
        {
            Dialog builder = new Dialog(this, Android.Resource.Style.ThemeTranslucentNoTitleBar);
            builder.SetContentView(Resource.Layout.BookConfirmPopup);
            TextView titleTextView = (TextView)builder.FindViewById(Resource.Id.txtPopUpTitle);
            titleTextView.Text = "Message";
            TextView txtPopUpMessage1 = (TextView)builder.FindViewById(Resource.Id.txtPopUpMessage);
            txtPopUpMessage1.Text = message;
            var metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            var width = metrics.WidthPixels;
            var height = metrics.HeightPixels;
            builder.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // The dialog is shown only while the activity is not finishing, and any exception from
            // Show is ignored.
            if (!IsFinishing)
            {
                try
                {
                    builder.Show();
                }
                catch
                {

                }
            }
            // The click handler is attached even when Show was skipped. Pressing OK packs the
            // first result item, sets Ok, finishes the activity and then dismisses the dialog.
            Button btnOk = (Button)builder.FindViewById(Resource.Id.btnOk);
            btnOk.Click += delegate
            {
                Intent returnIntent = new Intent(Android.App.Application.Context, typeof(StaffDetailListActivity));
                try
                {
                    if (Vm.Result.Result[0] != null)
                    {
                        var objSer = JsonConvertionHelper.SerializeObjectOfStaff(Vm.Result.Result[0]);
                        returnIntent.PutExtra("StaffObject", objSer);
                    }
                }
                catch
                {

                }
                this.SetResult(Result.Ok, returnIntent);
                Finish();
                builder.Dismiss();
            };
        }
        public void InitializeComponents()
        {
            // A blank Staff is created here so that add mode has an object for InsertStaff to
            // fill. Edit mode replaces it in FillStaff.
            Vm = new Core.ViewModel.StaffSearchViewModel();
            Vm.Staff = new Core.Data.Models.Staff();
            StaffNameLayout = FindViewById<RelativeLayout>(Resource.Id.frmExtNameBottomLine);
            DescriptionLayout = FindViewById<RelativeLayout>(Resource.Id.frmDescription);
            EmailLayout = FindViewById<RelativeLayout>(Resource.Id.frmExtEmailBottomLine);
            MobileLayout = FindViewById<RelativeLayout>(Resource.Id.frmMobilebottomLine);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.retLoading);
            var mainLayout = FindViewById<RelativeLayout>(Resource.Id.retMain);
            mainLayout.SetBackgroundColor(Color.Transparent);
            StaffNameIcon = FindViewById<TextView>(Resource.Id.medicExtName);
            DescriptionIcon = FindViewById<TextView>(Resource.Id.txtTaglineIcon);
            MobileIcon = FindViewById<TextView>(Resource.Id.medicMobile);
            EmailIcon = FindViewById<TextView>(Resource.Id.medicExtEmail);
            StaffNamePointerView = FindViewById<TextView>(Resource.Id.txtStaffNamePointer);
            DescriptionNotePointerView = FindViewById<TextView>(Resource.Id.txtDescriptionPointer);
            MobilePointerView = FindViewById<TextView>(Resource.Id.txtMobilePointer);
            EmailPointerView = FindViewById<TextView>(Resource.Id.txtEmailPointer);
            DescriptionToolTip = FindViewById<TextView>(Resource.Id.txtTaglineToolPopUp);
            // Both tooltips start hidden. The focus handlers show them only while their field has
            // focus.
            DescriptionToolTip.Visibility = ViewStates.Invisible;
            EmailToolTip = FindViewById<TextView>(Resource.Id.txtEmailNotetipPopUp);
            EmailToolTip.Visibility = ViewStates.Invisible;
            StaffNameText = FindViewById<EditText>(Resource.Id.txtextname);
            DescriptionText = FindViewById<EditText>(Resource.Id.txtTagline);
            // Scrolling movement plus the touch listener let a long description scroll inside its
            // own field.
            DescriptionText.MovementMethod = new ScrollingMovementMethod();
            DescriptionText.SetOnTouchListener(new EditTextTouchListener());
            MobileText = FindViewById<EditText>(Resource.Id.txtMobile);
            EmailText = FindViewById<EditText>(Resource.Id.txtextEmail);
            BackButton = FindViewById<Button>(Resource.Id.btnBack);
            AddButton = FindViewById<Button>(Resource.Id.btnAdd);
            DescriptionInfoButton = FindViewById<Button>(Resource.Id.txtTaglineInfoPopUp);
            StaffNameText.FocusableInTouchMode = true;
            DescriptionText.FocusableInTouchMode = true;
            MobileText.FocusableInTouchMode = true;
            EmailText.FocusableInTouchMode = true;
            // Text fields use the Roboto face. The pointer, icon and button views use the icomoon
            // face, which draws their glyphs.
            var tf = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            StaffNameText.Typeface = tf;
            DescriptionText.Typeface = tf;
            MobileText.Typeface = tf;
            EmailText.Typeface = tf;
            DescriptionInfoButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            EmailPointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MobilePointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            DescriptionNotePointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            StaffNamePointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            EmailIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MobileIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            DescriptionIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            StaffNameIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            BackTemplateText = FindViewById<TextView>(Resource.Id.txtTitle);
            // This sets the add-mode title. FillStaff overwrites it with "Edit ..." when a record
            // is loaded.
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.StaffAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.singular))
            {
                BackTemplateText.Text = "Add " + MainApp.BusinessSetting.StaffAlias.singular;
            }
            else
            {
                BackTemplateText.Text = "Add Staff";
            }
            // The status bar colour is set only when MainApp.IsLollipop is true.
            // Window.SetStatusBarColor exists only from API 21.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }

        /// <summary>
        /// Runs when the first 100 ms slide ends. It moves the pointer to -10 and chains
        /// PointerEndAnimation2. Together they give the 0, -10, 0 bounce after the slide in.
        /// </summary>
        private class PointerEndAnimation1 : Java.Lang.Object, Java.Lang.IRunnable
        {
            TextView layout;
            public PointerEndAnimation1(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                this.layout.Animate().TranslationXBy(0).TranslationX(-10).SetDuration(100).WithEndAction(new PointerEndAnimation2(this.layout));
            }
        }
        /// <summary>
        /// Final step of the bounce: it returns the pointer to 0 over 100 ms and chains nothing
        /// further.
        /// </summary>
        private class PointerEndAnimation2 : Java.Lang.Object, Java.Lang.IRunnable
        {
            TextView layout;
            public PointerEndAnimation2(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                this.layout.Animate().TranslationXBy(-10).TranslationX(0).SetDuration(100);
            }
        }

        /// <summary>
        /// Stops the parent layout from taking over touches on the description field, so dragging
        /// scrolls the field's text.
        /// </summary>
        private class EditTextTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                // While a finger is down, the request goes up the parent chain so no ancestor
                // intercepts the gesture.
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                // Masking removes the pointer-index bits, so Up is matched whichever finger lifts.
                switch (e.Action & MotionEventActions.Mask)
                {
                    case MotionEventActions.Up:
                        // On lift the parents may intercept again, so the rest of the screen
                        // scrolls normally.
                        v.Parent.RequestDisallowInterceptTouchEvent(false);
                        break;
                }
                // Returning false lets the EditText still handle the touch itself, for focus,
                // cursor placement and scrolling.
                return false;
            }
        }
    }

}
