/*
 * Lets the user pick a new background and hands the choice back to the calling activity through
 * SetResult: either a request for the default image or the URI of a cropped picture. The
 * default-image button and the browse layout appear only when the caller passed "HomeActivity" as
 * the CurrentActivity extra. The other two buttons both go through OpenCameraAndCheckPermission,
 * which gets storage and camera permission before it launches the image cropper. OnActivityResult
 * turns the cropper's result into this activity's own result and closes it. The caller's Intent
 * object is reused as the result, so its original extras travel back with the added ones.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using System;
using Android.Content;
using Android.Net;
using Android.Database;
using Android.Provider;
using Android.Content.PM;
using PrideRio.Core.Helpers;
using Xamarin.Android.ImageCropper;
using Android.Support.V4.Content;

namespace PrideRio.Droid
{
    [Activity(Label = "ChangeBackgroundActivity")]			
    public class ChangeBackgroundActivity : Activity
    {
        bool IsHomeActivity;
        ImageView BackgroundImageView;
        /// <summary>
        /// Both typefaces load from the app assets through the application context when the
        /// activity instance is constructed, before OnCreate runs.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        Typeface TextFont = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
        protected override void OnCreate(Bundle savedInstanceState)			
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ChangeBackgroundPage);

            RequestedOrientation = ScreenOrientation.Portrait;		


			// Any other value, or a missing extra, counts as not coming from the home screen.
			if(Intent.GetStringExtra("CurrentActivity")=="HomeActivity")	
                IsHomeActivity = true;
			else
                IsHomeActivity = false;						

            var TopBarTitle = FindViewById<TextView>(Resource.Id.navTitle);
            TopBarTitle.Text = "Take Picture";
            TopBarTitle.SetTextColor(Color.White);

            var TopBarLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            TopBarLayout.SetBackgroundColor(Color.Transparent);

            var Templatesstarticon = FindViewById<TextView>(Resource.Id.ImageTemplate_star);
            var TemplatesstarIcon = FindViewById<TextView>(Resource.Id.DefaultIcon);
            var CameraIcon = FindViewById<TextView>(Resource.Id.CameraIcon);

            Templatesstarticon.Typeface = font;
            TemplatesstarIcon.Typeface = font;
            CameraIcon.Typeface = font;
			
            Button Backbutton = FindViewById<Button>(Resource.Id.TopBarBackButton);
            Backbutton.Typeface = font;
            Backbutton.SetTextColor(Color.White);


            var LayoutBrowseForImage = FindViewById<RelativeLayout>(Resource.Id.LayoutBrowseForImage);

            BackgroundImageView = FindViewById<ImageView>(Resource.Id.backgroundImageView);
            if (MainApp.ImageBitmap != null)					
            {						
                BackgroundImageView.SetImageBitmap(MainApp.ImageBitmap);					
            }    

			Button LayoutDefaultImage = FindViewById<Button>(Resource.Id.LayoutDefaultImage);
			Button LayoutStartTemplate = FindViewById<Button>(Resource.Id.LayoutStartTemplate);			
			Button LayoutBrowseImage = FindViewById<Button>(Resource.Id.LayoutBrowseImage);
			LayoutDefaultImage.Typeface = TextFont;
			LayoutStartTemplate.Typeface = TextFont;
			LayoutBrowseImage.Typeface = TextFont;
			// Callers other than the home screen can only start the crop flow, because the default
			// image button and the browse layout are set to Gone.
			if (!IsHomeActivity)						
			{						
                LayoutDefaultImage.Visibility = ViewStates.Gone;									
                LayoutBrowseForImage.Visibility = ViewStates.Gone;					
			}						
				
            LayoutDefaultImage.Click += delegate
            {						
                // The "Default" extra marks this result as a reset to the default background; no
                // image URI is attached.
                var intent = Intent;						
                intent.PutExtra("Default", "Default");	
                SetResult(Result.Ok, intent);

                Finish();						
            }; 

            LayoutStartTemplate.Click += delegate
            {						
                // The template and browse buttons start the same permission-then-crop flow.
                OpenCameraAndCheckPermission();
            }; 

            LayoutBrowseImage.Click += delegate
            {
                OpenCameraAndCheckPermission();
            }; 

			Backbutton.Click += (a,b) => {
                OnBackPressed();
			};

        }

        #region Methods


        /// <summary>
        /// Permissions are requested one at a time, storage first and then camera, each with
        /// request code 1, and the method returns after each request without waiting. The cropper
        /// starts only on a call where neither permission is denied. With both denied, the first
        /// tap asks for storage, the second asks for camera, and the third opens the cropper.
        /// </summary>
        private void OpenCameraAndCheckPermission()
        {
            if (PackageManager.CheckPermission(Android.Manifest.Permission.ReadExternalStorage, PackageName) == Permission.Denied)
            {
                this.RequestPermissions(
                                new string[] {
                            Android.Manifest.Permission.ReadExternalStorage }, 1);
                return;
            }

            if (PackageManager.CheckPermission(Android.Manifest.Permission.Camera, PackageName) == Permission.Denied)
            {
                this.RequestPermissions(
                                new string[] {
                            Android.Manifest.Permission.Camera }, 1);
                return;
            }

            CropImage.Activity().SetGuidelines(CropImageView.Guidelines.On).Start(this);
        }

        /// <summary>
        /// Only a denial of the first permission under request code 1 is reported, as a short
        /// toast. A grant does nothing here, so the crop flow does not resume until the user taps
        /// again.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if ((requestCode == 1 && grantResults != null && grantResults.Length > 0 && grantResults[0] != Permission.Granted))
            {
                Toast.MakeText(this, "Permission Denied", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Builds a translucent popup from the InformationPopup layout that the back key cannot
        /// dismiss. It hides the title text when alertmessage is null or empty and shows the popup
        /// only while the activity is not finishing; the OK button hides and dismisses it.
        /// </summary>
        void ShowAlertDialog(string alertmessage, string message)
        {
            Dialog dialog = new Dialog(this, Resource.Style.Theme_Dialog_Translucent);
            dialog.SetContentView(Resource.Layout.InformationPopup);

            TextView AlertText = (TextView)dialog.FindViewById(Resource.Id.alertText);
            AlertText.Text = alertmessage;
            TextView CustomMessage = (TextView)dialog.FindViewById(Resource.Id.customMessage);
            CustomMessage.Text = message;

            dialog.SetCancelable(false);
            Android.Util.DisplayMetrics displayMetrics = new Android.Util.DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            var height = displayMetrics.HeightPixels;
            var width = displayMetrics.WidthPixels;
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            if (string.IsNullOrEmpty(alertmessage))
                AlertText.Visibility = ViewStates.Gone;

            if (!IsFinishing)
            {
                try
                {
                    // Any exception from Show is swallowed, so a failed display leaves no dialog
                    // and raises no error.
                    dialog.Show();
                }
                catch
                {
                }
            }

            Button OkBtn = (Button)dialog.FindViewById(Resource.Id.button1);
            OkBtn.Click += delegate
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }

        #endregion

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Portrait orientation is requested again when control returns from the cropper.
            RequestedOrientation = ScreenOrientation.Portrait;
            // Only request code 203 is handled, and its data is read with
            // CropImage.GetActivityResult.
            if (requestCode == 203)
            {
                CropImage.ActivityResult result = CropImage.GetActivityResult(data);

                if (resultCode == Result.Ok)
                {
                    BackgroundImageView.SetImageURI(result.Uri);

                    // The cropped image's URI goes into the result data and the "CropImage" extra
                    // marks it, so the caller can tell this result apart from the default-image
                    // one.
                    var imageData = Intent;
                    imageData.SetData(result.Uri);
                    imageData.PutExtra("CropImage", "CropImage");

                    SetResult(Result.Ok, imageData);
                    Finish();
                }
                else if (result != null)
                {
                    Toast.MakeText(this, "Cropping failed: " + result.Error, ToastLength.Long).Show();
                }
            }
        }
    }
}
