using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Java.Text;
using Java.Util;
using MaterialCalendarLibrary;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using PrideRio.Core.Data;
using static Android.Support.V4.View.ViewPager;
using PrideRio.Core;
using Plugin.Connectivity;
using Square.Picasso;
using System.IO;
using System.Net.Http;
using System.Text;

using JsonSerializer = Newtonsoft.Json.JsonSerializer;
using System.Linq;
using static PrideRio.Droid.HomeActivity;
using Xamarin.Auth;
using Newtonsoft.Json;
using Uri = Android.Net.Uri;

namespace PrideRio.Droid
{
    public partial class HomeActivity : Activity
    {
        /// <summary>
        /// Subscribes to connectivity changes, then hides the admin-only menus for every role
        /// except GLOBALADMIN and ADMIN. The handler is kept in connectivityChanged and removed
        /// again when the screen is destroyed.
        /// </summary>
        void CheckInternetAndRole()
        {

            try
            {
                // The handler may be raised off the UI thread. Only the offline branch marshals
                // through RunOnUiThread, so the online branch touches views from whatever thread
                // raises the event.
                CrossConnectivity.Current.ConnectivityChanged += connectivityChanged = (sender, args) =>
                {

                    // On reconnect only the no-connection template is hidden; the add-appointment
                    // header button stays as the offline branch left it until other code changes
                    // it.
                    if (args.IsConnected)
                    {
                        HideInternetConnectionTemplate();
                    }
                    else
                    {
                        try
                        {
                            // View changes must run on the UI thread, so the offline template and
                            // the header button are updated inside RunOnUiThread.
                            RunOnUiThread(
                            () =>
                            {
                                ShowNoInternetConnectionTemplate();
                                HideAddAppointmentHeaderButton();
                            });

                        }
                        catch
                        {

                        }


                    }


                };
            }
            catch
            {
            }

            // The role is compared as an exact, case-sensitive string, so any other value,
            // including null, falls into the restricted branch.
            if (Vm.GetRole() != "GLOBALADMIN" && Vm.GetRole() != "ADMIN")
            {

                // The camera button is made Invisible, so it keeps its layout space. The menu
                // entries and badges are made Gone, so the remaining menu items close up.
                _logoCameraButton.Visibility = ViewStates.Invisible;
                _reviewsLinearLayout.Visibility = ViewStates.Gone;
                reviewView.Visibility = ViewStates.Gone;
                _reviewNotificationText.Visibility = ViewStates.Gone;
                _customersLinearLayout.Visibility = ViewStates.Gone;
                _marketingLinearLayout.Visibility = ViewStates.Gone;
                _reportLinearLayout.Visibility = ViewStates.Gone;
                _customerNotificationText.Visibility = ViewStates.Gone;
            }

        }
        /// <summary>
        /// Undoes the offline state by removing the overlay and restoring full alpha, enabled and
        /// clickable on the calendar, add-appointment buttons, filter button, container and date
        /// switchers.
        /// </summary>
        void HideInternetConnectionTemplate()
        {
            // Slides the overlay 300 px downward. Visibility is set to Gone right after the
            // animation starts, so the overlay may disappear before the slide is seen.
            var anim = new TranslateAnimation(0, 0, 0, 300);
            anim.Interpolator = new LinearInterpolator();

            _noInternetConnectionLayout.StartAnimation(anim);
            _noInternetConnectionLayout.Enabled = false;
            _noInternetConnectionLayout.Visibility = ViewStates.Gone;
            _calendarText.Alpha = 1f;
            _addAppointmentHeaderButton.Alpha = 1f;
            _addAppointmentImageButton.Alpha = 1f;
            _addAppointmentImageButton.Enabled = true;
            _addAppointmentHeaderButton.Enabled = true;
            _calendarText.Enabled = true;
            _calendarText.Clickable = true;
            _addAppointmentImageButton.Clickable = true;
            _addAppointmentHeaderButton.Clickable = true;
            filterButton.Clickable = true;
            filterButton.Enabled = true;
            _parentContainerRelativeLayout.Enabled = true;
            _parentContainerRelativeLayout.Clickable = true;
            _monthTextSwitcher.Enabled = true;
            _monthTextSwitcher.Clickable = true;
            _dayTextSwitcher.Clickable = true;
            _dayTextSwitcher.Enabled = true;
        }
        /// <summary>
        /// Encodes a bitmap as PNG and then as Base64 text, the form StringToBitMap reads back. PNG
        /// is lossless, so the quality argument of 0 has no effect on the output.
        /// </summary>
        private string BitMapToString(Bitmap bitmap)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bitmap.Compress(Bitmap.CompressFormat.Png, 0, ms);
            byte[] byteArray = ms.ToArray();
            string encoded = Android.Util.Base64.EncodeToString(byteArray, Android.Util.Base64Flags.Default);
            return encoded;

        }
        /// <summary>
        /// Reverses BitMapToString. Returns null when the text is not valid Base64. BitmapFactory
        /// also returns null for bytes it cannot decode, so callers must null-check the result.
        /// </summary>
        private Bitmap StringToBitMap(string encodedString)
        {
            try
            {
                byte[] encodeByte = Android.Util.Base64.Decode(encodedString, Android.Util.Base64Flags.Default);
                Bitmap bitmap = BitmapFactory.DecodeByteArray(encodeByte, 0, encodeByte.Length);
                return bitmap;
            }
            catch 
            
            {
                return null;
            }
        }
        /// <summary>
        /// Loads the user's Base64-encoded background from the "info" preferences into _imageView
        /// and MainApp, then tints the status bar from whatever image _imageView holds. That may be
        /// the layout's default image when nothing is saved.
        /// </summary>
        void FetchBackgroundImageFromSharedPreference()
        {
            Android.Content.ISharedPreferences pref = GetSharedPreferences("info", FileCreationMode.Private);
            // An empty string is the default, so a missing key and an empty saved value both skip
            // loading and keep the existing image.
            string imagePrefences = pref.GetString("ImagePath", "");
            if (!string.IsNullOrEmpty(imagePrefences))
            {
                // These decode options are never passed to a decode call, so they have no effect
                // on the bitmap below.
                var options = new Android.Graphics.BitmapFactory.Options
                {
                    InJustDecodeBounds = true,
                    InTempStorage = new byte[0x4000],
                };

                // MainApp.ImagePath holds the Base64 text itself, not a file path, despite its
                // name.
                MainApp.ImagePath = imagePrefences;
                Bitmap resultBitmap = StringToBitMap(MainApp.ImagePath);
                if(resultBitmap != null)
                {
                    // Only images larger than 1000 px on both sides are shrunk to 40%. For
                    // example, 3000x2000 becomes 1200x800, while 3000x900 is kept at full size.
                    if (resultBitmap.Width > 1000 && resultBitmap.Height > 1000)
                        resultBitmap = Bitmap.CreateScaledBitmap(resultBitmap, (int)(resultBitmap.Width * 0.4), (int)(resultBitmap.Height * 0.4), true);


                    if (resultBitmap != null)
                    {
                        // Scaling to the same width and height produces a separate bitmap at
                        // identical size. That copy is what MainApp and the view share.
                        var imageBitmap = Bitmap.CreateScaledBitmap(resultBitmap, resultBitmap.Width, resultBitmap.Height, false);
                        MainApp.ImageBitmap = imageBitmap;
                        _imageView.SetImageBitmap(imageBitmap);
                    }

                }
                
            }
            // This cast assumes _imageView holds a BitmapDrawable. Any other drawable type, or no
            // drawable, throws here. The caller in InitializeComponents swallows that, leaving the
            // status bar untinted.
            Bitmap bmp = ((BitmapDrawable)_imageView.Drawable).Bitmap;
            FillStatusBarColor(bmp);
        }
        /// <summary>
        /// Derives the status bar color from the top-left pixel of the background. The RGB values
        /// are kept and alpha is scaled to 40%, rounded. An opaque pixel with alpha 255 gives 102,
        /// so the bar shows the tint over a partly transparent fill.
        /// </summary>
        private void FillStatusBarColor(Bitmap bitmap)
        {
            int pixel = bitmap.GetPixel(0, 0);

            //get the ARGB values separately

            int alpha = (int) Math.Round(Color.GetAlphaComponent(pixel) * 0.4f);
            int red = Color.GetRedComponent(pixel);
            int green = Color.GetGreenComponent(pixel);
            int blue = Color.GetBlueComponent(pixel);
            backgroundColor = Color.Argb(alpha, red, green, blue);
            // SetStatusBarColor exists only from Lollipop on, so older devices just record the
            // color in MainApp.StatusBarColor.
            if (MainApp.IsLollipop)
            {
                window.SetStatusBarColor(backgroundColor);
            }
            MainApp.StatusBarColor = backgroundColor;
        }
        /// <summary>
        /// Instead of rebuilding state from the bundle, this relaunches the app's launch activity
        /// with ClearTop. That clears the activities above the launch activity when it is already
        /// in the task.
        /// </summary>
        protected override void OnRestoreInstanceState(Bundle savedInstanceState)  
        {  

            base.OnRestoreInstanceState(savedInstanceState); 
            Intent intent = BaseContext.PackageManager.GetLaunchIntentForPackage(BaseContext.PackageName);  
            intent.AddFlags(ActivityFlags.ClearTop);  
            StartActivity(intent);  

         }
        /// <summary>
        /// Builds the whole home screen: window flags, view models, list state, fonts, view
        /// lookups, list header and footer, calendar styling and the saved background. It must run
        /// after the content view is set, because every FindViewById here would otherwise return
        /// null.
        /// </summary>
        void InitializeComponents()
        {
            MainApp.IsAppOpen = true;
            RequestedOrientation = ScreenOrientation.Portrait;
            LocalNotification = new LocalNotification();
            window = Window;
            // The translucent-status flag must be cleared and the draw-system-bar-backgrounds flag
            // added before the window will honour SetStatusBarColor.
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            filterReminderOption = "";
            Vm = new HomeViewModel();
            LoginVm = new LoginViewModel();
            viewModelObject = new FilterViewModel();
            BackgroundImageVM = new BackgroundImageViewModel();
            _calendar = new GregorianCalendar();
            var notificationsFont = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            var iconFonts = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            var logoFont = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/BRADHITC.ttf");
            var textFont = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
            IsExitFromApp = false;
            isFilterList = false;
            IsFloatingAnimation = false;
            StatusType = null;
            IsCalendarShow = false;
            IsHamburgerMenuBarAnimated = false;
            DisplayMetrics displayMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            screenWidth = displayMetrics.WidthPixels;
            screenHeight = displayMetrics.HeightPixels;


            appointmentDayList = new List<DateTime>();
            bookingDateList = new List<DateTime>();
            _appointmentList = new List<Booking>();
            appointmentFeedList = new List<Booking>();
            reloadBookingList = new List<Booking>();
            FilterList = new List<Booking>();
            _sortedList = new List<Booking>();
            StaffFilterList = new List<PrideRio.Core.Data.Models.Staff>();
            ServiceFilterList = new List<PrideRio.Core.Data.Models.Service>();

            dayNameFormat = new SimpleDateFormat("EEEE");
            DATE_FORMAT =
                new SimpleDateFormat("MM/dd/yyyy");

            reviewView = FindViewById<View>(Resource.Id.reviewView);
            _calendarText = FindViewById<TextView>(Resource.Id.calendarText);
            _calendarText.Enabled = true;
            _bookingNotificationText = FindViewById<TextView>(Resource.Id.bookingNotificationText);
            _bookingNotificationText.BringToFront();
            _bookingNotificationText.Typeface = textFont;
            bottomAddAppointmentText = FindViewById<TextView>(Resource.Id.bottomAddAppointmentText);
            bottomAddAppointmentText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
            blockDateTimeText = FindViewById<TextView>(Resource.Id.blockDateTimeText);
            blockDateTimeText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
            _logoImageTextView = FindViewById<TextView>(Resource.Id.logoImageTextView);
            _logoImageTextView.Typeface = textFont;
            _logoImageTextViewLayout = FindViewById<TextView>(Resource.Id.logoImageTextViewLayout);
            _logoImageTextViewLayout.Typeface = textFont;
            _customerNotificationText = FindViewById<TextView>(Resource.Id.customerNotificationText);
            _customerNotificationText.BringToFront();
            _customerNotificationText.Typeface = textFont;
            _logoutButton = FindViewById<TextView>(Resource.Id.logoutButton);
            _logoutButton.Typeface = textFont;
            TextView _newSettingText = FindViewById<TextView>(Resource.Id.newSettingText);
            _newSettingText.SetText(Resource.String.settingsHomeMenuButtonText);
            _customerText = FindViewById<TextView>(Resource.Id.customerText);
            _customerText.Typeface = textFont;
            _reviewNotificationText = FindViewById<TextView>(Resource.Id.reviewNotificationText);
            _reviewNotificationText.Typeface = textFont;
            _reviewNotificationText.BringToFront();
            _reviewsImageText = FindViewById<TextView>(Resource.Id.reviewsImageText);
            _changeBackgroundImageText = FindViewById<TextView>(Resource.Id.changeBackgroundImageText);
            _changeBackgroundImageText.Typeface = textFont;
            _customersImageText = FindViewById<TextView>(Resource.Id.customersImageText);
            _customersImageText.Typeface = textFont;
            _bookingImageText = FindViewById<TextView>(Resource.Id.bookingImageText);
            _bookingImageText.Typeface = textFont;
            _feedBackImageText = FindViewById<TextView>(Resource.Id.feedbackImageText);
            _feedBackImageText.Typeface = textFont;
            _aboutImageText = FindViewById<TextView>(Resource.Id.aboutImageText);
            _aboutImageText.Typeface = textFont;
            _blinkingDot = FindViewById<TextView>(Resource.Id.blinkingDot);
            _blinkingDot.Typeface = iconFonts;
            _notificationImageText = FindViewById<TextView>(Resource.Id.notificationImageText);
            _notificationImageText.Typeface = notificationsFont;
            TextView _aboutNotificationImageText = FindViewById<TextView>(Resource.Id.aboutNotificationImageText);
            _aboutNotificationImageText.Typeface = notificationsFont;
            TextView _logoutNotificationImageText = FindViewById<TextView>(Resource.Id.logoutNotificationImageText);
            _logoutNotificationImageText.Typeface = notificationsFont;
            halfLayoutScrollView = FindViewById<ScrollView>(Resource.Id.halfLayoutScrollView);
            _maskView = FindViewById<ImageView>(Resource.Id.maskView);
            _maskView.Visibility = ViewStates.Gone;
            calendarBackgroundMask = FindViewById<ImageView>(Resource.Id.calendarBackgroundMask);
            _imageView = FindViewById<ImageView>(Resource.Id.imageView);
            _logoImage = FindViewById<ImageView>(Resource.Id.logoImage);
            _logoImage.SetScaleType(ImageView.ScaleType.CenterCrop);
            _logoImageLayout = FindViewById<ImageView>(Resource.Id.logoImageLayout);
            _halfLayoutImageView = FindViewById<ImageView>(Resource.Id.halfLayoutImageView);
            // The half-width menu panel and its image start one full screen width to the left,
            // fully offscreen, until they are slid in.
            _halfLayoutImageView.SetX(-screenWidth);
            bottomAddAppointmentRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.bottomAddAppointmentRelativeLayout);
            blockDateTimeRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.blockDateTimeRelativeLayout);
            _parentContainerRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.parentContainerRelativeLayout);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _loadingLayout.BringToFront();
            _loadingLayout.Enabled = false;
            _containerRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.containerRelativeLayout);
            _halfLayout = FindViewById<RelativeLayout>(Resource.Id.halfLayout);
            _halfLayout.SetX(-screenWidth);
            _halfLayout.BringToFront();
            _logoImageBorder = FindViewById<RelativeLayout>(Resource.Id.logoImageBorder);
            _logoImageBorder.Visibility = ViewStates.Gone;
            _listViewRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.listViewRelativeLayout);
            _noInternetConnectionLayout = FindViewById<RelativeLayout>(Resource.Id.noInternetConnectionLayout);
            _noInternetConnectionLayout.Visibility = ViewStates.Gone;
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            _addAppointmentButton = FindViewById<Button>(Resource.Id.addAppointmentButton);
            _dateBackButton = FindViewById<Button>(Resource.Id.dateBackButton);
            _addAppointmentImageButton = FindViewById<Button>(Resource.Id.addAppointmentImageButton);
            _blockDateTimeImageButton = FindViewById<Button>(Resource.Id.blockDateTimeImageButton);
            _bottomAddAppointmentButton = FindViewById<Button>(Resource.Id.bottomAddAppointmentButton);
            blockDateTimeRelativeLayout.Visibility = ViewStates.Gone;
            bottomAddAppointmentRelativeLayout.Visibility = ViewStates.Gone;
            _menuButton = FindViewById<Button>(Resource.Id.menuButton);
            _menuButton.SetTextColor(Color.ParseColor("#17A2C4"));
            _menuButtonGray = FindViewById<Button>(Resource.Id.menuButtonGray);
            _menuButtonGray.SetTextColor(Color.Gray);
            _dateBackButton.Typeface = textFont;
            // The retry button is found by position, as child index 1 of the no-connection layout.
            // Reordering that layout's children breaks this cast.
            _retryButton = (Button)(((ViewGroup)_noInternetConnectionLayout).GetChildAt(1));
            _logoCameraButton = FindViewById<Button>(Resource.Id.logoCameraButton);
            _logoCameraButton.Typeface = iconFonts;
            _loadingLinearLayout = FindViewById<LinearLayout>(Resource.Id.loadingLinearLayout);
            _customersLinearLayout = FindViewById<LinearLayout>(Resource.Id.customersLinearLayout);
            _reviewsLinearLayout = FindViewById<LinearLayout>(Resource.Id.reviewsLinearLayout);
            _bookingLinearLayout = FindViewById<LinearLayout>(Resource.Id.bookingLinearLayout);
            _settingsLinearLayout = FindViewById<LinearLayout>(Resource.Id.settingsLinearLayout);
            _aboutLinearLayout = FindViewById<LinearLayout>(Resource.Id.aboutLinearLayout);
            _notificationLinearLayout = FindViewById<LinearLayout>(Resource.Id.notificationLinearLayout);
            _changeBackgroundLinearLayout = FindViewById<LinearLayout>(Resource.Id.changeBackgroundLinearLayout);
            _feedbackLinearLayout = FindViewById<LinearLayout>(Resource.Id.feedbackLinearLayout);
            _marketingLinearLayout = FindViewById<LinearLayout>(Resource.Id.marketingLinearLayout);
            _reportLinearLayout = FindViewById<LinearLayout>(Resource.Id.reportLinearLayout);
            _appointmentListView = FindViewById<BouncableListViewClass>(Resource.Id.appointmentListView);
            _appointmentListView.SetSelector(Resource.Drawable.list_selector);
            _dayTextSwitcher = FindViewById<TextSwitcher>(Resource.Id.calendarLayout);
            _monthTextSwitcher = FindViewById<TextSwitcher>(Resource.Id.monthTextSwitcher);

            // SetStatusBarColor does not exist below Lollipop. This catch also swallows failures
            // from the two factory setups before it.
            try
            {
                _dayTextSwitcher.SetFactory(new Factory());
                _monthTextSwitcher.SetFactory(new MonthFactory());
                window.SetStatusBarColor(Color.Transparent);
            }
            catch
            {

            }

            _listViewAnimator = FindViewById<ViewAnimator>(Resource.Id.listViewAnimator);
            _buttonViewAnimator = FindViewById<ViewAnimator>(Resource.Id.buttonViewAnimator);
            materialCalendar = FindViewById<MaterialCalendarLibrary.MaterialCalendarView>(Resource.Id.calendarView);
            materialCalendar.SelectionMode = MaterialCalendarView.SelectionModeSingle;
            materialCalendar.SetDateTextAppearance(Resource.Style.TextAppearance_AppCompat_Small);
            materialCalendar.SetHeaderTextAppearance(Resource.Style.HeaderStyle);
            materialCalendar.SetWeekDayTextAppearance(Resource.Style.HeaderStyle);
            materialCalendar.ArrowColor = Color.ParseColor("#212121").ToArgb();
            materialCalendar.SetBackgroundColor(Color.ParseColor("#212121"));
            materialCalendar.AddDecorator(new CalendarDayDecorator());
            materialCalendar.SetClipToPadding(true);

            _bottomToTopAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.enter);
            _bottomToTopAnimation.Reset();

            _topToBottomAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.exit);
            _topToBottomAnimation.Reset();
            _addAppointmentImageButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _dateBackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _logoImageTextView.SetTypeface(logoFont, TypefaceStyle.Bold);
            _logoImageTextViewLayout.SetTypeface(logoFont, TypefaceStyle.Bold);
            _calendarText.Typeface = iconFonts;
            _calendarText.BringToFront();
            _menuButton.Typeface = iconFonts;
            _menuButtonGray.Typeface = iconFonts;
            _bookingImageText.Typeface = notificationsFont;
            _customersImageText.Typeface = notificationsFont;
            _reviewsImageText.Typeface = notificationsFont;
            _newSettingText.Typeface = iconFonts;
            _changeBackgroundImageText.Typeface = notificationsFont;
            _feedBackImageText.Typeface = notificationsFont;
            _blockDateTimeImageButton.Typeface = iconFonts;
            _addAppointmentImageButton.Typeface = iconFonts;
            _aboutImageText.Typeface = notificationsFont;

            LayoutInflater inflater = LayoutInflater;

            RelativeLayout tempHeaderBaseView = (RelativeLayout)inflater.Inflate(Resource.Layout.list_header, null);
            // The inflated views get fixed ids (15, 3, 10, 1) so the RelativeLayout rules below
            // can refer to them. These ids must stay distinct within tempParentView.
            tempHeaderBaseView.Id = 15;
            filterButton = (Button)tempHeaderBaseView.FindViewById(Resource.Id.filter_btn);
            filterButton.Id = 3;
            filterButton.Alpha = 0.5f;
            filterButton.Typeface = notificationsFont;
            filterButton.Visibility = ViewStates.Invisible;
            _clearFilterButton = (Button)tempHeaderBaseView.FindViewById(Resource.Id.clear_filter_btn);
            _clearFilterButton.Visibility = ViewStates.Gone;
            refreshListButton = (Button)tempHeaderBaseView.FindViewById(Resource.Id.refresh_list_btn);
            refreshListButton.Typeface = notificationsFont;
            refreshListButton.Visibility = ViewStates.Visible;

            ExpectedRevenueLayout = (RelativeLayout)tempHeaderBaseView.FindViewById(Resource.Id.ExpectedRevenueLayout);
            ExpectedRevenueLayout.Visibility = ViewStates.Gone;
            ExpectedRevenueText = (TextView)tempHeaderBaseView.FindViewById(Resource.Id.ExpectedRevenueText);

            // -2 is WrapContent and -1 is MatchParent.
            RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(-2, -2);
            RelativeLayout.LayoutParams param2 = new RelativeLayout.LayoutParams(-2, -2);
            RelativeLayout.LayoutParams param3 = new RelativeLayout.LayoutParams(-2, -2);
            RelativeLayout.LayoutParams param4 = new RelativeLayout.LayoutParams(-1, -2);
            // The right margin is 5.5% of screen height. On a 1920 px tall screen that is 105 px.
            param3.RightMargin = (int)(screenHeight * 0.055);
            param3.TopMargin = 10;
            RelativeLayout tempParentView = new RelativeLayout(this);
            view = new View(this);
            view.Id = 1;
            // The spacer is 60% of screen height, with integer division first. For 1920 px, 1920 /
            // 100 = 19, times 60 gives 1140, not 1152. Rows start below it so the top of the
            // screen stays clear.
            var heightInPixel = screenHeight / 100 * 60;
            view.SetMinimumHeight(heightInPixel);
            view.Visibility = ViewStates.Invisible;

            tempParentView.AddView(view);
            param3.AddRule(LayoutRules.AlignParentRight);
            // param3, param, and param2 are built but never attached to a view, so these rules
            // have no effect. Only param4 and param5 are used.
            param3.AddRule(LayoutRules.LeftOf, filterButton.Id);
            param3.AddRule(LayoutRules.Below, view.Id);

            param2.AddRule(LayoutRules.Below, view.Id);
            param2.AddRule(LayoutRules.AlignParentRight);

            param.AddRule(LayoutRules.Below, view.Id);
            param.AddRule(LayoutRules.AlignParentLeft);

            // The inner header sits below the filter header, which sits below the spacer, so the
            // stack is spacer, filter header, then inner header.
            param4.AddRule(LayoutRules.Below, tempHeaderBaseView.Id);

            RelativeLayout.LayoutParams param5 = new RelativeLayout.LayoutParams(-2, -2);
            param5.AddRule(LayoutRules.Below, view.Id);


            listHeaderView = (RelativeLayout)inflater.Inflate(Resource.Layout.list_inner_header, null);
            ((ViewGroup)listHeaderView).Id = 10;
            _addAppointmentHeaderButton = (Button)((ViewGroup)listHeaderView).GetChildAt(0);
            listHeaderView.Visibility = ViewStates.Gone;
            _addAppointmentHeaderButton.Enabled = true;

            _addAppointmentHeaderButton.Typeface = notificationsFont;


            tempParentView.AddView(tempHeaderBaseView, param5);
            tempParentView.AddView(listHeaderView, param4);

            // Header and footer are added as non-selectable. They still take list positions, so
            // adapter indexes from click events are offset by the header count.
            _appointmentListView.AddHeaderView(tempParentView, null, false);
            _appointmentListView.ChoiceMode = ChoiceMode.Single;
            View tempFooterView = new View(this);

            var footerResource = Resources;
            // The footer is 15 dp converted to pixels, for example about 45 px at density 3,
            // leaving room after the last appointment.
            var footerPixel = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, footerResource.DisplayMetrics);
            tempFooterView.SetMinimumHeight(footerPixel);
            tempFooterView.Visibility = ViewStates.Invisible;
            tempFooterView.Enabled = false;
            _appointmentListView.AddFooterView(tempFooterView, null, false);
            _appointmentListView.SetBackgroundColor(Color.Transparent);
            // Moves the container far above the screen as its starting hidden position.
            _containerRelativeLayout.Animate().Y(-2000);
            _imageView.Alpha = 0.5f;
            _calendarText.SetTextColor(Color.White);
            _parentContainerRelativeLayout.SetBackgroundColor(Color.Transparent);
            _maskView.Visibility = ViewStates.Gone;
            _calendarText.Enabled = true;

            // These pressed-state and rounded backgrounds are applied only on Lollipop and above;
            // older devices keep the layout defaults.
            if (MainApp.IsLollipop)
            {
                _bookingLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _reviewsLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _customersLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _aboutLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _settingsLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _notificationLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _feedbackLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _changeBackgroundLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _marketingLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _reportLinearLayout.SetBackgroundResource(Resource.Drawable.topleftbuttonspressed);
                _retryButton.SetBackgroundResource(Resource.Drawable.RoundedBlueButton);
                _menuButtonGray.SetBackgroundResource(Resource.Drawable.RoundedBlueButton);
                _menuButton.SetBackgroundResource(Resource.Drawable.RoundedBlueButton);
                _logoutButton.SetBackgroundResource(Resource.Drawable.RoundedBlueButton);
            }
            
            _appointmentListView.HomeActivity = this;
            ProfileImageView = FindViewById<ImageView>(Resource.Id.profileImageView);
            ProfileImageView.Visibility = ViewStates.Gone;
            HiddenProfileImageView = FindViewById<ImageView>(Resource.Id.HiddenProfileImageView);
            HiddenProfileImageView.Visibility = ViewStates.Gone;
            NewSettingLabel = FindViewById<TextView>(Resource.Id.labelSetting);

            WeekLabel = FindViewById<TextView>(Resource.Id.weekViewLabel);
            QuickLabel = FindViewById<TextView>(Resource.Id.quickViewLabel);
            MonthLabel = FindViewById<TextView>(Resource.Id.monthViewLabel);

            WeekLabel.Typeface = textFont;
            QuickLabel.Typeface = textFont;
            MonthLabel.Typeface = textFont;

            NewSettingLabel.Typeface = iconFonts;

            //default image will be used if user didnt select any image
            try
            {
                // A corrupt saved image or a non-bitmap default drawable must not stop screen
                // setup, so any failure here is ignored and the status bar keeps its current
                // color.
                FetchBackgroundImageFromSharedPreference();
            }
            catch { }
        }

        /// <summary>
        /// Signals a UI-hidden memory trim before the base OnStop runs.
        /// </summary>
        protected override void OnStop()
        {
            OnTrimMemory(TrimMemory.UiHidden);
            base.OnStop();
        }

        EventHandler<Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs> connectivityChanged;

        protected override void OnDestroy()
        {
            CrossConnectivity.Current.ConnectivityChanged -= connectivityChanged;
            base.OnDestroy();
        }

        /// <summary>
        /// Updates the three unread badges and the blinking dot from Vm.Notification. Each count of
        /// 0 hides its badge but keeps its space, because it is set Invisible rather than Gone.
        /// </summary>
        void CheckForUnReadNotication()
        {
            //Notifications
            if (Vm.Notification.NewBookings == 0)
            {
                _bookingNotificationText.Visibility = ViewStates.Invisible;
            }
            else
            {
                _bookingNotificationText.Visibility = ViewStates.Visible;
                // Counts of 100 and above show "99+", so a badge never shows more than two digits.
                // A count of 99 shows "99".
                if (Vm.Notification.NewBookings >= 100)
                {
                    _bookingNotificationText.Text = "99+";
                }
                else
                {
                    _bookingNotificationText.Text = Vm.Notification.NewBookings.ToString();
                }
            }
            if (Vm.Notification.NewReviews == 0)
            {
                _reviewNotificationText.Visibility = ViewStates.Invisible;
            }
            else
            {
                _reviewNotificationText.Visibility = ViewStates.Visible;
                if (Vm.Notification.NewReviews >= 100)
                {
                    _reviewNotificationText.Text = "99+";
                }
                else
                {
                    _reviewNotificationText.Text = Vm.Notification.NewReviews.ToString();
                }

            }
            if (Vm.Notification.NewUsers == 0)
            {
                _customerNotificationText.Visibility = ViewStates.Invisible;
            }
            else
            {
                _customerNotificationText.Visibility = ViewStates.Visible;
                if (Vm.Notification.NewUsers >= 100)
                {
                    _customerNotificationText.Text = "99+";
                }
                else
                {
                    _customerNotificationText.Text = Vm.Notification.NewUsers.ToString();
                }
            }
            // The dot is hidden only when all three counts are 0. Any nonzero count, including a
            // negative one, starts the blink.
            if (Vm.Notification.NewBookings == 0
                    && Vm.Notification.NewUsers == 0 && Vm.Notification.NewReviews == 0)
            {
                _blinkingDot.Visibility = ViewStates.Gone;
            }
            else
            {
                BlinkNotificationDot();
            }
        }

       
    }

}
