/*
 * Shows the business's localization settings read from the cached MainApp.BusinessSetting, and
 * opens a picker screen for time zone, currency or language when the matching text is tapped.
 * InitializeComponents binds the views and puts the icon font on the arrow icons; OnCreate then
 * attaches the click handlers and fills the texts. Nothing is written back to the settings here.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Plugin.Connectivity;

namespace PrideRio.Droid
{
    [Activity(Label = "LocalizationActivity", Theme = "@style/ThemeMaterial")]
    public class LocalizationActivity : Activity
    {
        TextView TimezoneText, CurrencySymbol, LanguageText, TimezoneArrowIcon, CurrencyArrowIcon, LanguageArrowIcon, TimeFormat, DateFormat, CustomerLanguageText, CurrencyFormat;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Localization);
            this.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            InitializeComponents();

            // All three pickers are started with the same request code, 0.
            TimezoneText.Click += delegate
            {
                StartActivityForResult(typeof(SelectTimezoneActivity), 0);
            };
            CurrencySymbol.Click += delegate
            {
                StartActivityForResult(typeof(CurrencyListActivity), 0);
            };
            LanguageText.Click += delegate
            {
                StartActivityForResult(typeof(SelectLanguageActivity), 0);
            };

            // Only BusinessSetting and Localization are null-checked; Timezone and Language are
            // read without a check. Without settings, the texts keep their layout defaults.
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.Localization != null)
            {
                this.TimezoneText.Text = MainApp.BusinessSetting.Localization.Timezone.Description;
                // IsMilitaryTime selects the sample shown: true shows "24:00", false shows
                // "12:00".
                if (MainApp.BusinessSetting.Localization.IsMilitaryTime)
                {
                    this.TimeFormat.Text = "24:00";
                }
                else
                {
                    this.TimeFormat.Text = "12:00";
                }
                this.DateFormat.Text = MainApp.BusinessSetting.Localization.DateFormat;
                this.CurrencySymbol.Text = MainApp.BusinessSetting.Localization.CurrencySymbol;
                this.CurrencyFormat.Text = MainApp.BusinessSetting.Localization.CurrencyFormat;
                this.LanguageText.Text = MainApp.BusinessSetting.Localization.Language.Culture;
                // Both language labels show the same Localization.Language.Culture value.
                this.CustomerLanguageText.Text = MainApp.BusinessSetting.Localization.Language.Culture;
            }
        }
        /// <summary>
        /// Loaded through the application context when the activity object is constructed, so it is
        /// ready before OnCreate calls InitializeComponents.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        void InitializeComponents()
        {
            CustomerLanguageText = FindViewById<TextView>(Resource.Id.CustomerLanguageText);
            CurrencyFormat = FindViewById<TextView>(Resource.Id.CurrencyFormat);
            TimeFormat = FindViewById<TextView>(Resource.Id.TimeFormat);
            DateFormat = FindViewById<TextView>(Resource.Id.DateFormat);
            TimezoneText = FindViewById<TextView>(Resource.Id.TimezoneText);
            CurrencySymbol = FindViewById<TextView>(Resource.Id.CurrencySymbol);
            LanguageText = FindViewById<TextView>(Resource.Id.LanguageText);
            LanguageArrowIcon = FindViewById<TextView>(Resource.Id.LanguageArrowIcon);
            CurrencyArrowIcon = FindViewById<TextView>(Resource.Id.CurrencyArrowIcon);
            TimezoneArrowIcon = FindViewById<TextView>(Resource.Id.TimezoneArrowIcon);
            LanguageArrowIcon.Typeface = font;
            CurrencyArrowIcon.Typeface = font;
            TimezoneArrowIcon.Typeface = font;
        }
    }
}
