/*
 * Shows a business's booking options and sends each change to the server. The options are
 * recurring booking for customers and for admins, back-to-back (multiple service) booking,
 * quantity booking and the singular quantity alias. OnCreate finds the views, fills them from
 * MainApp.BusinessSetting through SetRecurringOption, and then wires the click handlers. Each
 * handler that saves a setting sets one Is* flag to true, clears the others, and calls
 * UpdateBusinessPolicy with a setting key and a value. When the server call succeeds,
 * UpdateBusinessPolicy uses that flag to copy the change into MainApp.BusinessSetting and then
 * refreshes the views.
 */
using System.Threading;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Android.Views;
using PrideRio.Core;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    [Activity(Label = "AdvanceBookingOptionActivity", Theme = "@style/ThemeMaterial")]
    public class AdvanceBookingOptionActivity : Activity
    {
        /// <summary>
        /// The view model that performs the server update; its Result and PolicyResult are read
        /// after UpdateSetting returns.
        /// </summary>
        private BusinessSettingViewModel Vm;
        private Button BackButton;
        private Button QuantityBookingSaveButton;
        private Switch BackToBackBookingSwitch;
        private Switch RecurringBookingSwitch;
        private Switch QuantityBookingSwitch;
        private CheckBox CustomerCheckBox;
        private CheckBox AdminCheckBox;
        private LinearLayout CheckBoxLayout;
        private RelativeLayout LoadingLayout;
        private EditText QuantityText;
        /// <summary>
        /// These flags record which control started the latest update, so the success callback
        /// knows which cached setting to change.
        /// </summary>
        private bool IsQuantityAlias, IsBackToBack, IsRecurring, IsRecurringCustomer, IsRecurringAdmin, IsQuantity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.AdvanceBookingOptionLayout);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            InitializeComponents();
            // This must run after InitializeComponents, because it writes into the views found
            // there.
            SetRecurringOption();

            BackButton.Click += delegate
            {
                Finish();
            };

            RecurringBookingSwitch.Click += delegate
            {
            };

            AdminCheckBox.Click += delegate
            {
                IsRecurringAdmin = true;
                IsRecurring = IsBackToBack = IsRecurringCustomer = IsQuantity = IsQuantityAlias = false;
                // The inverse of the cached value is sent, not the checkbox state. For example, a
                // cached true sends false. The cache itself is flipped only after the server call
                // succeeds.
                if (MainApp.BusinessSetting.BookingOption.IsRecurringBookingForAdminEnable)
                {
                    UpdateBusinessPolicy("bookingOption.isRecurringBookingForAdminEnable", false);
                }
                else
                {
                    UpdateBusinessPolicy("bookingOption.isRecurringBookingForAdminEnable", true);
                }
            };

            CustomerCheckBox.Click += delegate
            {
                IsRecurringCustomer = true;
                IsRecurring = IsBackToBack = IsRecurringAdmin = IsQuantity = IsQuantityAlias = false;
                // This mirrors the admin case: the inverse of the cached client flag is sent.
                if (MainApp.BusinessSetting.BookingOption.IsRecurringBookingForClientEnable)
                {
                    UpdateBusinessPolicy("bookingOption.isRecurringBookingForClientEnable", false);
                }
                else
                {
                    UpdateBusinessPolicy("bookingOption.isRecurringBookingForClientEnable", true);
                }
            };

            BackToBackBookingSwitch.Click += delegate
            {
                IsBackToBack = true;
                IsRecurring = IsRecurringCustomer = IsRecurringAdmin = IsQuantity = IsQuantityAlias = false;

                // By the time Click fires, a Switch has already toggled, so Checked holds the new
                // position and can be sent as is.
                UpdateBusinessPolicy("bookingOption.isMultipleServiceSelectionEnable", BackToBackBookingSwitch.Checked);
            };


            QuantityBookingSwitch.Click += delegate
            {
                IsQuantity = true;
                IsRecurring = IsRecurringCustomer = IsRecurringAdmin = IsBackToBack = IsQuantityAlias = false;
                UpdateBusinessPolicy("bookingOption.isQuantityBookingEnable", QuantityBookingSwitch.Checked);
            };
            QuantityBookingSaveButton.Click += delegate
            {
                // Empty text sends nothing and leaves the flags as they were. Otherwise only the
                // singular form changes, and the plural is copied from the cached alias.
                if (!string.IsNullOrEmpty(QuantityText.Text))
                {
                    IsQuantityAlias = true;
                    IsBackToBack = IsRecurringCustomer = IsRecurringAdmin = IsRecurring = IsQuantity = false;
                    QuantityAlias quantityAlias = new QuantityAlias
                    {
                        plural = MainApp.BusinessSetting.QuantityAlias.plural,
                        singular = QuantityText.Text
                    };
                        UpdateBusinessPolicy("quantityAlias", quantityAlias);
                }
            };
        }


        /// <summary>
        /// Copies the cached settings into the controls. It runs at startup and again after every
        /// successful update, so the views follow the cache and not the user's last click.
        /// </summary>
        public void SetRecurringOption()
        {
            if (MainApp.BusinessSetting.BookingOption.IsRecurringBookingForClientEnable)
            {
                CustomerCheckBox.Checked = true;
            }
            else
            {
                CustomerCheckBox.Checked = false;
            }

            if (MainApp.BusinessSetting.BookingOption.IsRecurringBookingForAdminEnable)
            {
                AdminCheckBox.Checked = true;
            }
            else
            {
                AdminCheckBox.Checked = false;
            }

            // The alias text box is shown only while quantity booking is enabled in the cache.
            if (MainApp.BusinessSetting.BookingOption.IsQuantityBookingEnable)
            {
                QuantityText.Visibility = ViewStates.Visible;
            }
            else
            {
                QuantityText.Visibility = ViewStates.Gone;
            }

            BackToBackBookingSwitch.Checked = MainApp.BusinessSetting.BookingOption.IsMultipleServiceSelectionEnable;
            QuantityBookingSwitch.Checked = MainApp.BusinessSetting.BookingOption.IsQuantityBookingEnable;
            QuantityText.Text = MainApp.BusinessSetting.QuantityAlias.singular;
        }


        /// <summary>
        /// Shows the loading overlay and runs Vm.UpdateSetting on a new thread. Every view change
        /// then goes through RunOnUiThread, because Android views may only be touched on the UI
        /// thread. If the call throws, the handled message is shown in an alert, the overlay is
        /// hidden, and the return skips the success path.
        /// </summary>
        private void UpdateBusinessPolicy(string key, object valueType)
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(() =>
            {
                try
                {
                    Vm.UpdateSetting(key, valueType);
                }
                catch (System.Exception ex)
                {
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

                    // Success is judged from Vm.Result. On failure the cache is left unchanged and
                    // SetRecurringOption is not called, so the clicked control keeps its new
                    // visual state.
                    if (!Vm.Result.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.PolicyResult.Message);
                    }
                    else
                    {
                        if (IsBackToBack)
                        {
                            MainApp.BusinessSetting.BookingOption.IsMultipleServiceSelectionEnable = BackToBackBookingSwitch.Checked;
                        }
                        // The cached client flag is flipped, which matches the inverse value the
                        // click handler sent.
                        if (IsRecurringCustomer)
                        {
                            if (MainApp.BusinessSetting.BookingOption.IsRecurringBookingForClientEnable)
                            {
                                MainApp.BusinessSetting.BookingOption.IsRecurringBookingForClientEnable = false;
                            }
                            else
                            {
                                MainApp.BusinessSetting.BookingOption.IsRecurringBookingForClientEnable = true;
                            }
                        }
                        if (IsRecurringAdmin)
                        {
                            if (MainApp.BusinessSetting.BookingOption.IsRecurringBookingForAdminEnable)
                            {
                                MainApp.BusinessSetting.BookingOption.IsRecurringBookingForAdminEnable = false;
                            }
                            else
                            {
                                MainApp.BusinessSetting.BookingOption.IsRecurringBookingForAdminEnable = true;
                            }
                        }

                        if (IsQuantity)
                        {
                            // The switch state is read now, on the UI thread, rather than taken
                            // from the value that was sent.
                            MainApp.BusinessSetting.BookingOption.IsQuantityBookingEnable = QuantityBookingSwitch.Checked;
                        }

                        if (IsQuantityAlias)
                        {
                            // The singular form is taken from the text box at the time of success,
                            // not from the object that was sent.
                            MainApp.BusinessSetting.QuantityAlias.singular = QuantityText.Text;
                        }
                        // Brings the controls back in line with the updated cache, for example
                        // showing or hiding the alias text box after quantity booking changes.
                        SetRecurringOption();
                    }
                });
            })).Start();
        }


        private void InitializeComponents()
        {
            // The view model is created here, so Vm exists before any click handler can call
            // UpdateBusinessPolicy.
            Vm = new BusinessSettingViewModel();
            BackToBackBookingSwitch = FindViewById<Switch>(Resource.Id.BackToBackBookingSwitch);
            RecurringBookingSwitch = FindViewById<Switch>(Resource.Id.RecurringBookingSwitch);
            QuantityBookingSwitch = FindViewById<Switch>(Resource.Id.QuantityBookingSwitch);
            CustomerCheckBox = FindViewById<CheckBox>(Resource.Id.CustomerCheckBox);
            AdminCheckBox = FindViewById<CheckBox>(Resource.Id.AdminCheckBox);
            QuantityText = FindViewById<EditText>(Resource.Id.QuantityTextLayout);
            CheckBoxLayout = FindViewById<LinearLayout>(Resource.Id.CheckBoxLayout);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.Loadinglayout);
            BackButton = FindViewById<Button>(Resource.Id.LeftSideButtonLayout);
            // The back button's text is drawn with the icon font from the app assets.
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            QuantityBookingSaveButton = FindViewById<Button>(Resource.Id.QuantityBookingSaveButton);
            // SetStatusBarColor needs Lollipop or later, so the call is guarded by
            // MainApp.IsLollipop.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }
    }
}
