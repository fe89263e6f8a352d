/*
 * Lets the user read and edit three business policy texts (cancellation, additional information
 * and terms and conditions) in a panel that slides up over the list, then saves them to the
 * server. OnCreate wires the clicks. Each of the three rows fills the panel from
 * MainApp.Businessprofile.Policy and sets one of three flags. UpdateBusinessPolicy reads those
 * flags to decide which policy takes the edited text, sends all three on a worker thread, and on
 * success copies the returned policy back into the shared profile. Closing the panel slides it
 * down by the screen height, and EndAnimation then hides it and brings back the Back button.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using Environment = System.Environment;

namespace PrideRio.Droid
{
    [Activity(Label = "BookingPolicyActivity", Theme = "@style/ThemeMaterial")]
    public class BookingPolicyActivity : Activity
    {
        /// <summary>
        /// Created in InitializeComponents; after UpdateBusinessPolicy runs it holds the server
        /// reply in PolicyResult.
        /// </summary>
        BusinessSettingViewModel Vm;
        Button BackButton;
        Button DialogCloseButton;
        Button PolicySaveButton;
        TextView CancellationPolicyArrowIcon;
        TextView AdditionalInformationArrowIcon;
        TextView TermsAndConditionsArrowIcon;
        TextView DetailLabel;
        RelativeLayout LoadingLayout;
        RelativeLayout CancellationPolicyLayout;
        RelativeLayout AdditionalInformationLayout;
        RelativeLayout TermsAndConditionsLayout;
        RelativeLayout DialogLayout;
        EditText DetailText;
        /// <summary>
        /// Full display height in pixels, measured once; used as the off-screen offset that parks
        /// the panel below the visible area.
        /// </summary>
        int screenHeight;

        /// <summary>
        /// After a row click exactly one of these is true; before any click all three are false.
        /// </summary>
        bool IsCancellation;
        bool IsAppointment;
        bool IsTermsConditions;

        /// <summary>
        /// Filled on the UI thread by UpdateBusinessPolicy and read afterwards by its worker
        /// thread; each save sends all three.
        /// </summary>
        string cancellation;
        string appointment;
        string termsConditions;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BookingPolicy);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // Must run before the handlers below, because they use the views and screenHeight that
            // it assigns.
            InitializeComponents();

            BackButton.Click += (a, b) =>
            {
                Finish();
            };

            CancellationPolicyLayout.Click += (a, b) =>
            {
                // Back is hidden while the panel is open and made visible again by EndAnimation
                // once the panel has slid away.
                BackButton.Visibility = ViewStates.Invisible;
                DetailLabel.Text = "Cancellation Policy";
                DialogLayout.Visibility = ViewStates.Visible;
                // The panel rests at TranslationY = screenHeight, so animating to 0 slides it up
                // into view.
                DialogLayout.Animate().TranslationY(0);
                IsCancellation = true;
                IsAppointment = IsTermsConditions = false;
                // Stored policy text uses "<br />" as its line break, so it is turned into real
                // newlines for editing in the EditText.
                DetailText.Text = MainApp.Businessprofile.Policy.Cancellation.Replace("<br />", Environment.NewLine);
            };

            AdditionalInformationLayout.Click += (a, b) =>
            {
                BackButton.Visibility = ViewStates.Invisible;
                DetailLabel.Text = "Additional Information";
                DialogLayout.Visibility = ViewStates.Visible;
                DialogLayout.Animate().TranslationY(0);
                IsAppointment = true;
                IsCancellation = IsTermsConditions = false;
                DetailText.Text = MainApp.Businessprofile.Policy.Appointment.Replace("<br />", Environment.NewLine);
            };

            TermsAndConditionsLayout.Click += (a, b) =>
            {
                BackButton.Visibility = ViewStates.Invisible;
                DetailLabel.Text = "Terms and Conditions";
                DialogLayout.Visibility = ViewStates.Visible;
                DialogLayout.Animate().TranslationY(0);
                IsTermsConditions = true;
                IsCancellation = IsAppointment = false;
                DetailText.Text = MainApp.Businessprofile.Policy.TermsAndCondition.Replace("<br />", Environment.NewLine);
            };

            DialogCloseButton.Click += (a, b) =>
            {
                // Slides the panel back below the screen; WithEndAction runs EndAnimation only
                // after the slide ends, so the panel is hidden only once it is out of view.
                DialogLayout.Animate().TranslationY(screenHeight).WithEndAction(new EndAnimation(this));
            };

            PolicySaveButton.Click += (a, b) =>
            {
                UpdateBusinessPolicy();
            };
        }

        /// <summary>
        /// Sends the currently open policy text with the other two unchanged from the shared
        /// profile. If no row has been opened, no flag is set, so the fields keep their earlier
        /// values, which are null on the first save.
        /// </summary>
        public void UpdateBusinessPolicy()
        {
            if (IsCancellation)
            {
                cancellation = DetailText.Text;
                appointment = MainApp.Businessprofile.Policy.Appointment;
                termsConditions = MainApp.Businessprofile.Policy.TermsAndCondition;
            }

            if (IsAppointment)
            {
                appointment = DetailText.Text;
                termsConditions = MainApp.Businessprofile.Policy.TermsAndCondition;
                cancellation = MainApp.Businessprofile.Policy.Cancellation;
            }

            if (IsTermsConditions)
            {
                termsConditions = DetailText.Text;
                cancellation = MainApp.Businessprofile.Policy.Cancellation;
                appointment = MainApp.Businessprofile.Policy.Appointment;
            }

            // The loading overlay is shown here, and every path on the worker thread hides it
            // again on the UI thread.
            LoadingLayout.Visibility = ViewStates.Visible;
            // Vm.UpdateBusinessPolicy runs off the UI thread, so every view change after it is
            // posted back with RunOnUiThread.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    Vm.UpdateBusinessPolicy(appointment, cancellation, termsConditions);
                }
                catch (Exception ex)
                {
                    // The exception becomes a readable message for the alert; the return skips the
                    // success handling, so the profile is left unchanged.
                    string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    });
                    return;
                }
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    // A reply that arrives but reports failure shows the server's message and also
                    // leaves the stored profile untouched.
                    if (!Vm.PolicyResult.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.PolicyResult.Message);
                        return;
                    }
                    // The first element of the result is taken as the saved policy. Copying it
                    // into the shared profile means the next row click shows the saved text.
                    Policy policy = Vm.PolicyResult.Result[0];
                    if (policy != null)
                    {
                        MainApp.Businessprofile.Policy.Appointment = policy.Appointment;
                        MainApp.Businessprofile.Policy.Cancellation = policy.Cancellation;
                        MainApp.Businessprofile.Policy.TermsAndCondition = policy.TermsAndCondition;
                    }
                });
            })).Start();
        }

        /// <summary>
        /// Finds every view, creates the view model, loads the icon and text fonts, and parks the
        /// panel off-screen; OnCreate relies on it running before any click.
        /// </summary>
        void InitializeComponents()
        {
            Vm = new BusinessSettingViewModel();
            BackButton = FindViewById<Button>(Resource.Id.Back);
            PolicySaveButton = FindViewById<Button>(Resource.Id.ServiceSaveButton);
            DialogCloseButton = FindViewById<Button>(Resource.Id.DialogCloseButton);
            // icomoon and fontawesome are glyph fonts, so the icons are drawn from the text of
            // these buttons and arrows.
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            DialogCloseButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
            DetailText = FindViewById<EditText>(Resource.Id.DetailText);
            DetailText.MovementMethod = new ScrollingMovementMethod();
            DetailLabel = FindViewById<TextView>(Resource.Id.DetailLabel);
            CancellationPolicyArrowIcon = FindViewById<TextView>(Resource.Id.CancellationPolicyArrowIcon);
            AdditionalInformationArrowIcon = FindViewById<TextView>(Resource.Id.AdditionalInformationArrowIcon);
            TermsAndConditionsArrowIcon = FindViewById<TextView>(Resource.Id.TermsAndConditionsArrowIcon);
            CancellationPolicyArrowIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            AdditionalInformationArrowIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            TermsAndConditionsArrowIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);
            CancellationPolicyLayout = FindViewById<RelativeLayout>(Resource.Id.CancellationPolicyLayout);
            AdditionalInformationLayout = FindViewById<RelativeLayout>(Resource.Id.AdditionalInformationLayout);
            TermsAndConditionsLayout = FindViewById<RelativeLayout>(Resource.Id.TermsAndConditionsLayout);
            DialogLayout = FindViewById<RelativeLayout>(Resource.Id.DialogLayout);
            if (MainApp.IsLollipop)
            {
                // Applied only when MainApp.IsLollipop is set.
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
            DisplayMetrics displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            screenHeight = displaymetrics.HeightPixels;
            // Starting one full screen-height down hides the panel until a row opens it.
            // BringToFront makes it draw above the rows when it slides up.
            DialogLayout.TranslationY = screenHeight;
            DialogLayout.BringToFront();
        }

        /// <summary>
        /// Passed to WithEndAction as the runnable that ends the close animation. It keeps a
        /// reference to the activity so it can reach the activity's private views.
        /// </summary>
        class EndAnimation : Java.Lang.Object, Java.Lang.IRunnable
        {
            BookingPolicyActivity activity;

            public EndAnimation(BookingPolicyActivity activity)
            {
                this.activity = activity;
            }

            public void Run()
            {
                activity.DialogLayout.Visibility = ViewStates.Gone;
                activity.BackButton.Visibility = ViewStates.Visible;
            }
        }
    }
}
