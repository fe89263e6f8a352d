/*
 * Shows and edits the business's prepayment rule. It reads the rule from the cached
 * MainApp.BusinessSetting and writes changes back through BusinessSettingViewModel. OnCreate finds
 * the views and fills them from the cached charge type and value, and only then attaches the
 * handlers, so loading the screen sends nothing. The switch and the radio buttons save
 * paymentOption.chargeType as soon as they change, while the Save button sends
 * paymentOption.chargeValue. Every save goes through UpdateSetting, which reads the shared key and
 * value fields on a worker thread and, on success, copies the value into the cached settings on
 * the UI thread.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using PrideRio.Core;

namespace PrideRio.Droid
{
    [Activity(Label = "PaymentRulesActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class PaymentRulesActivity : Activity
    {
        
        /// <summary>
        /// Created in InitializeComponents. After each call, its Result holds the success flag and
        /// message of the last UpdateSetting call.
        /// </summary>
        private BusinessSettingViewModel Vm;
        Switch AcceptPrePaymentSwitchButton;
        /// <summary>
        /// MiddleLayout holds the charge options and is visible only while the prepayment switch is
        /// on.
        /// </summary>
        RelativeLayout MiddleLayout,TaxLayout, LoadingLayout;
        RadioButton FullServiceAmountRadioButton, FixedBookingFeeRadioButton, ServiceValueRadioButton;
        TextView TaxIcon, TaxArrowView;
        EditText FixedBookingFeeText, ServiceValueText;
        Button BackButton, SaveButton;
        /// <summary>
        /// These flags record which charge option is active. Only IsFixedBookingFee and
        /// IsServiceValue are read, by the Save handler, to decide whether a charge value is sent
        /// and which field it comes from.
        /// </summary>
        Boolean IsFullServiceAmount, IsServiceValue, IsFixedBookingFee;
        /// <summary>
        /// Each handler sets key and value before it calls UpdateSetting. The worker thread and the
        /// UI callback read these fields when they run, not when the call is made.
        /// </summary>
        string key, value;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.PaymentRules);
            RequestedOrientation = ScreenOrientation.Portrait;
            // Android draws a colour set by SetStatusBarColor only when the status bar is not
            // translucent and the window draws the system bar backgrounds.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            InitializeComponents();
            // FillData runs before any handler is attached, so setting Checked on the switch and
            // radios here does not trigger a save.
            FillData();
            TaxLayout.Click += (a, b) =>
            {
                StartActivity(typeof(TaxesListActivtiy));
            };

            BackButton.Click += (a, b) =>
            {
                Finish();
            };

            FixedBookingFeeRadioButton.Click += (a, b) =>
            {
                IsFixedBookingFee = true;
                IsFullServiceAmount = IsServiceValue = false;
                FixedBookingFeeText.Visibility = ViewStates.Visible;
                ServiceValueText.Visibility = ViewStates.Invisible;
                // Picking the fixed fee saves only the charge type. The amount typed into
                // FixedBookingFeeText is sent later by the Save button.
                key = "paymentOption.chargeType";
                value = "FIXED";
                UpdateSetting();
            };

            ServiceValueRadioButton.Click += (a, b) =>
            {
                IsServiceValue = true;
                IsFullServiceAmount = IsFixedBookingFee = false;
                FixedBookingFeeText.Visibility = ViewStates.Invisible;
                ServiceValueText.Visibility = ViewStates.Visible;
                key = "paymentOption.chargeType";
                value = "PERCENTAGE";
                UpdateSetting();
            };

            FullServiceAmountRadioButton.Click += (a, b) =>
            {
                IsFullServiceAmount = true;
                IsFixedBookingFee = IsServiceValue = false;
                FixedBookingFeeText.Visibility = ViewStates.Invisible;
                ServiceValueText.Visibility = ViewStates.Invisible;
                key = "paymentOption.chargeType";
                value = "FULL";
                UpdateSetting();
            };

            AcceptPrePaymentSwitchButton.CheckedChange += (sender, e) =>
            {
                key = "paymentOption.chargeType";
                // Turning the switch on always sends FULL, whatever option was chosen before.
                // Turning it off sends NONE. The radio buttons keep their checked state.
                if (AcceptPrePaymentSwitchButton.Checked)
                {
                    value = "FULL";
                }
                else
                {
                    value = "NONE";
                }
                    
                IsServiceValue = IsFixedBookingFee = false;
                IsFullServiceAmount = AcceptPrePaymentSwitchButton.Checked;
                UpdateSetting();
            };

            // The charge value is sent as the raw text of the visible field, with no parsing; with
            // FULL selected no charge value is sent.
            SaveButton.Click += (a, b) =>
            {
                // The flags come from FillData or from the last radio click, so Save does nothing
                // until the fixed fee or the percentage option is active.
                if (!IsFixedBookingFee && !IsServiceValue)
                    return;
                key = "paymentOption.chargeValue";
                if (IsFixedBookingFee)
                    value = FixedBookingFeeText.Text;
                if (IsServiceValue)
                    value = ServiceValueText.Text;
                UpdateSetting();
            };
        }

        private void UpdateSetting()
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            // Vm.UpdateSetting runs off the UI thread. Every view change is passed back through
            // RunOnUiThread, and LoadingLayout stays visible until one of the two callbacks hides
            // it.
            Thread t = new Thread(new ThreadStart(() =>
            {
                try
                {
                    Vm.UpdateSetting(key, value);
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                    return;
                }
                // This runs only when the call returned without an exception.
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    // Vm.Result is read here, after the worker's call has returned. A failed
                    // result shows its message and leaves the cached settings unchanged.
                    if (!Vm.Result.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        return;
                    }else
                    {
                        // The cached settings take the saved value, so the screen shows it when
                        // opened again.
                        if (key == "paymentOption.chargeType")
                            MainApp.BusinessSetting.PaymentOption.ChargeType = value;
                        else
                            MainApp.BusinessSetting.PaymentOption.ChargeValue = Convert.ToInt32(value);
                        // The middle layout follows the switch only after the server accepts the
                        // change. For example, switching off hides the options only once the NONE
                        // save succeeds.
                        if (AcceptPrePaymentSwitchButton.Checked)
                        {
                            MiddleLayout.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            MiddleLayout.Visibility = ViewStates.Gone;
                        }
                    }
                });
            }));
            t.Start();
        }

        private void FillData()
        {
            // ChargeType is compared with exact strings. NONE unchecks the switch, and every other
            // value checks it. For example, PERCENTAGE with ChargeValue 10 checks the switch and
            // the percentage radio, puts 10 in ServiceValueText and shows the middle layout. A
            // type that matches none of the three options keeps the defaults from
            // InitializeComponents: the full amount radio checked and both fields hidden.
            if (MainApp.BusinessSetting.PaymentOption.ChargeType == "NONE")
                AcceptPrePaymentSwitchButton.Checked = false;
            else
                AcceptPrePaymentSwitchButton.Checked = true;

            // The FULL case sets no flag, so IsFixedBookingFee and IsServiceValue stay false and
            // Save sends nothing.
            if (MainApp.BusinessSetting.PaymentOption.ChargeType == "FULL")
            {
                FullServiceAmountRadioButton.Checked = true;
                FixedBookingFeeText.Visibility = ViewStates.Invisible;
                ServiceValueText.Visibility = ViewStates.Invisible;

            }

            if (MainApp.BusinessSetting.PaymentOption.ChargeType == "FIXED")
            {
                FixedBookingFeeRadioButton.Checked = true;
                IsFixedBookingFee = true;
                FixedBookingFeeText.Text = MainApp.BusinessSetting.PaymentOption.ChargeValue.ToString();
                FixedBookingFeeText.Visibility = ViewStates.Visible;
                ServiceValueText.Visibility = ViewStates.Invisible;

            }

            if (MainApp.BusinessSetting.PaymentOption.ChargeType == "PERCENTAGE")
            {
                ServiceValueRadioButton.Checked = true;
                IsServiceValue = true;
                ServiceValueText.Text = MainApp.BusinessSetting.PaymentOption.ChargeValue.ToString();
                FixedBookingFeeText.Visibility = ViewStates.Invisible;
                ServiceValueText.Visibility = ViewStates.Visible;
            }

            if (AcceptPrePaymentSwitchButton.Checked)
            {
                MiddleLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                MiddleLayout.Visibility = ViewStates.Gone;
            }
                
        }
        private void InitializeComponents()
        {
            // Must run before FillData, which reads every view found here and overrides the
            // default radio and field states set at the end of this method.
            Vm = new BusinessSettingViewModel();
            AcceptPrePaymentSwitchButton = FindViewById<Switch>(Resource.Id.phone_blocked_switchButton);
            MiddleLayout = FindViewById<RelativeLayout>(Resource.Id.middleLayoutView);
            TaxLayout = FindViewById<RelativeLayout>(Resource.Id.bottomVodafrelLayout);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayoutPayment);
            FullServiceAmountRadioButton = FindViewById<RadioButton>(Resource.Id.paymentruleServiceFullAmountRadioButton);
            FixedBookingFeeRadioButton = FindViewById< RadioButton > (Resource.Id.paymentruleBookingFeeRadioButton);
            ServiceValueRadioButton = FindViewById<RadioButton>(Resource.Id.paymentruleServiceValueRadioButton);
            TaxIcon = FindViewById<TextView>(Resource.Id.taxesSettingIconView);
            // The tax icon, the tax arrow and the back button draw their text with the icomoon
            // font from the app assets.
            TaxIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            TaxArrowView = FindViewById<TextView>(Resource.Id.taxesSettingArrowView);
            TaxArrowView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            BackButton = FindViewById<Button>(Resource.Id.back);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            SaveButton = FindViewById<Button>(Resource.Id.paymentSaveButton);
            FixedBookingFeeText = FindViewById<EditText>(Resource.Id.paymentruleBookingFeeEditText);
            // The hints mark the units: the currency symbol for the fixed fee and a percent sign
            // for the percentage value.
            FixedBookingFeeText.Hint = MainApp.CurrencySymbol;
            ServiceValueText = FindViewById<EditText>(Resource.Id.paymentruleServiceValueEditText);
            ServiceValueText.Hint = "%";

            // The status bar colour is set only when MainApp.IsLollipop is true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
            FullServiceAmountRadioButton.Checked = true;
            FixedBookingFeeText.Visibility = ViewStates.Invisible;
            ServiceValueText.Visibility = ViewStates.Invisible;
        }
    }
}
