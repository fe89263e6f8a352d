/*
 * Shows a portrait feedback screen whose send button opens an email chooser. The email is
 * prefilled with a fixed recipient and subject, plus a body holding the device model, OS platform
 * and version, and the app version and build. When MainApp holds a business profile, its user name
 * and id are added to the body. InitializeComponents must run right after SetContentView, because
 * OnCreate uses _backButton immediately afterwards. Leaving by the back button or the system back
 * key re-enables the send button.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Helpers;

namespace PrideRio.Droid
{
    [Activity(Label = "FeedBackActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class FeedBackActivity : Activity
    {
        Button _sendButton, _backButton;
        TextView _addCommentText, _backTemplateText;
        RelativeLayout _backButtonLayout;
        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            SetContentView(Resource.Layout.FeedbackPage);

            InitializeComponents();

            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(MainApp.StatusBarColor);
                _backButton.SetBackgroundResource(Resource.Drawable.BackButtonLollipop);
            }

            var _imageView = FindViewById<ImageView>(Resource.Id.backgroundImageView);

            if (MainApp.ImageBitmap != null)
            {
                _imageView.SetImageBitmap(MainApp.ImageBitmap);
            }

            var uploadCommentButton = FindViewById<RelativeLayout>(Resource.Id.addCommentButton);

            _imageView.Click += (a, b) =>
            {
            };

            uploadCommentButton.Enabled = false;
            // The click handler captures lastClickTime, so the value persists across taps and any
            // tap less than 1000 ms after the last accepted one is ignored. Taps at 5000 and 5600
            // ms since boot open the chooser once; a tap at 6100 opens it again, because 6100
            // minus 5000 is 1100.
            long lastClickTime = 0;
            _sendButton.Click += (sender,e) =>
            {
                if (SystemClock.ElapsedRealtime() - lastClickTime < 1000)
                {
                    return;
                }
                lastClickTime = SystemClock.ElapsedRealtime();

                string model = CurrentDeviceInfo.Model();
                string versionNumber = CurrentDeviceInfo.VersionNumber();
                string platform = CurrentDeviceInfo.Platform();

                var ctx = this;
                PackageManager manager = ctx.PackageManager;
                PackageInfo info = manager.GetPackageInfo(ctx.PackageName, 0);
                string version = info.VersionName;
                int versioncode = info.VersionCode;

                string message=string.Empty;
                // The blank lines after the greeting leave room for the user's own text above the
                // diagnostic lines.
                if(MainApp.Businessprofile!=null)
                    message = "Hello\n\n\n\n\n\nUsername: "+ MainApp.Businessprofile.UserName+"\nBusinessId: "+ MainApp.Businessprofile.Id +"\n"+model+"\n"+platform+": "+versionNumber+"\nVersion: "+ version + " Build: "+versioncode;
                else
                    message = "Hello\n\n\n\n\n\n" + model + "\n" + platform + ": " + versionNumber + "\nVersion: " + version + " Build: " + versioncode;
                 

                // The recipient comes from a parsed mailto URI and is passed as a one-element
                // array, the form that ExtraEmail expects.
                Android.Net.MailTo mailTo = Android.Net.MailTo.Parse("mailto:contact@support.example");
                var emailClient = new Intent(Intent.ActionSend);
                emailClient.SetType("plain/text");
                emailClient.PutExtra(Intent.ExtraEmail, new string[] { mailTo.To });
                emailClient.PutExtra(Intent.ExtraSubject, "MirevioAndroidFeedback");
                emailClient.PutExtra(Intent.ExtraText, message);
                // Wrapping the send intent in a chooser lets the user pick which installed app
                // handles it.
                StartActivity(Intent.CreateChooser(emailClient, "Send Email"));
            };

            _backButton.Click += (a, b) =>
                {
                    // The button re-enables send before it calls OnBackPressed, which re-enables
                    // it again and then finishes the activity.
                    _sendButton.Enabled = true;
                    OnBackPressed();
                };
        }
        #region LifeCycle Methods

        protected override void OnStop()
        {

            base.OnStop();
        }

        public override void OnBackPressed()
        {
            _sendButton.Enabled = true;
            base.OnBackPressed();
        }

        #endregion

        public void InitializeComponents()
        {
            _backButton = FindViewById<Button>(Resource.Id.TopBarBackButton);
            _backButton.SetTextColor(Color.White);
            _sendButton = FindViewById<Button>(Resource.Id.sendButton);
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backButtonLayout);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);
            _addCommentText = FindViewById<TextView>(Resource.Id.add_comment_text);
            _backTemplateText = FindViewById<TextView>(Resource.Id.navTitle);
            _backTemplateText.SetTextColor(Color.White);

            // The icon font is applied to the back button and the add-comment text so their
            // characters render as glyphs.
            var font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            _backButton.Typeface = font;
            _addCommentText.Typeface = font;
            _backTemplateText.Text = "Feedback";
        }
    }
}
