/*
 * Shows the business settings menu. Each row opens its own screen, and the staff, service and
 * resource headings take their names from the plural aliases in MainApp.BusinessSetting. OnCreate
 * locks portrait and inflates SettingLayout. It then calls InitializeComponents, which finds every
 * row and icon view, applies the icon font and sets the headings. Only after that does it attach
 * click handlers, because the fields are null until then. LoadSettingLayout builds a generic
 * editor instead: it reads each public property of MainApp.BusinessSetting by reflection and
 * appends one inflated row per property to TopLayout, picking the row layout from the property's
 * type name.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using System.Reflection;
using PrideRio.Core.Data.Models;
using Android.Content.PM;

namespace PrideRio.Droid
{
    /// <summary>
    /// Registers the screen with Android under the label "Setting" and the ThemeMaterial style.
    /// StartActivity(typeof(...)) in other screens resolves it through this registration.
    /// </summary>
    [Activity(Label = "Setting", Theme = "@style/ThemeMaterial")]
    public class SettingsActivity : Activity
    {
        /// <summary>
        /// Gets a fresh instance on each InitializeComponents call, so each activity instance holds
        /// its own view model.
        /// </summary>
        BusinessSettingViewModel Vm;
        Button BackButton;
        /// <summary>
        /// These TextViews show icon glyphs rather than words. Each one gets icomoon_font in
        /// InitializeComponents so that its character maps to an icon.
        /// </summary>
        TextView BusinessHourIcon, StaffIcon, ServiceIcon, ResourceIcon, PostalCodeIcon, BusinessIcon, LocalizationIcon, LocationIcon, BookingRulesIcon, LeadAndCancelationIcon, PaymentRulesIcon, BookingRestrictionIcon, AdvanceBookingIcon, NotificationSettingIcon, BookingPolicyIcon, CustomizeMailIcon, AddOnsIcon, IntakeFormIcon, LookAndFeelIcon;
        TextView PostalCodeLabel, ResourceLabel, ServiceLabel, StaffLabel,TaxIcon;
        LinearLayout TopLayout;
        RelativeLayout BusinessHourLayout, StaffLayout, ServiceLayout, ResourceLayout, PostalCodeLayout, BusinessLayout, LocationLayout, TaxLayout, LocalizationLayout, AccessRulesLayout, LeadCancellationLayout, PaymentRulesLayout, BookingRestrictionLayout, AdvanceBookingOptionLayout, BookingPolicyLayout, NotificationSettingLayout, CustomizeMailLayout, AddOnsLayout, IntakeFormLayout, LookAndFeelLayout;

        /// <summary>
        /// Field initializers run when the object is constructed, before OnCreate, so the fonts
        /// load from the application context's assets rather than the activity's. This font
        /// supplies the dropdown arrow glyph in LoadSettingLayout's AppointmentAllocationType row.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        /// <summary>
        /// Applied to every icon TextView and to the back button in InitializeComponents.
        /// </summary>
        Typeface icomoon_font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Fixes the orientation, so rotation never recreates the activity and rebuilds the
            // rows.
            RequestedOrientation = ScreenOrientation.Portrait;
            SetContentView(Resource.Layout.SettingLayout);
               // Must run before any of the Click subscriptions below. Each layout field is null
               // until it is found here, and subscribing on null would throw
               // NullReferenceException.
               InitializeComponents();

            // Finish closes this screen, and Android returns to whichever activity started it.
            BackButton.Click += (sender, e) =>
            {
                Finish();
            };


            // Each row handler starts its target activity with an explicit intent and no extras.
            // This screen stays on the back stack, so finishing the target returns here.
            BusinessLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(BusinessProfileActivity));



            };

            LocalizationLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(LocalizationActivity));




            };
            AccessRulesLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(BookingRulesActivity));

            };

            LeadCancellationLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(LeadAndCancellationActivity));
            };

            PaymentRulesLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(PaymentRulesActivity));
            };

            BookingRestrictionLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(BookingRestrictionActivity));
            };

            AdvanceBookingOptionLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(AdvanceBookingOptionActivity));
            };

            BookingPolicyLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(BookingPolicyActivity));
            };

            StaffLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(StaffDetailListActivity));
            };

            ServiceLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(ServiceDetailListActivity));
            };

            ResourceLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(ResourceListActivity));
            };

            PostalCodeLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(PostalCodeMultipleSelectionActivity));
            };

            AddOnsLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(AddOnsListActivity));
            };

            IntakeFormLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(IntakeFormActivity));
            };

            // LocationLayout is set to Gone in InitializeComponents, and a Gone view receives no
            // touches, so this handler fires only if the row is made visible again.
            LocationLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(LocationListActivity));
            };

            BusinessHourLayout.Click += (sender, e) =>
            {
                StartActivity(typeof(BusinessHourActivity));
            };

            TaxLayout.Click += (sender, e) =>
            {

                StartActivity(typeof(TaxesListActivtiy));
            };
        }

        /// <summary>
        /// Reads MainApp.BusinessSetting, so that must be non-null, or GetType throws. Every call
        /// appends new rows to TopLayout without clearing it, so calling it twice shows each
        /// property twice. The rows are bound only to the values read at build time.
        /// </summary>
        void LoadSettingLayout()
        {


            // GetProperties with no flags returns the public properties of the runtime type.
            // Reflection does not guarantee their order, so the row order can differ from the
            // declaration order.
            var properties = MainApp.BusinessSetting.GetType().GetProperties();
            var settings = new System.Collections.Generic.List<SettingsInfo>();

            foreach (PropertyInfo field in properties)
            {
                SettingsInfo info = new SettingsInfo();

                info.Name = field.Name;
                info.Type = field.PropertyType.Name;
                // GetValue runs each getter and boxes the result. The getter runs even for the
                // properties filtered out just below, because the check comes after the read.
                info.Value = field.GetValue(MainApp.BusinessSetting);

                // Five bookkeeping properties are excluded by exact, case-sensitive name. A
                // renamed property would slip past this filter and get a row.
                if (field.Name != "BookingLastViewed" && field.Name != "CustomerLastViewed" && field.Name != "ReviewLastViewed" && field.Name != "IsAccountReady" && field.Name != "WizardStep")
                {
                    settings.Add(info);
                }



            }

            foreach (SettingsInfo par in settings)
            {
                // Compares the CLR short type name. For example, string gives "String" and int
                // gives "Int32". A nullable int reports "Nullable`1", and enums and class types
                // report their own names, so all of them fall through to the final else branch.
                if (par.Type == "String")
                {
                    if (par.Name != "AppointmentAllocationType")
                    {
                        // With a null root, the attach flag has no effect, and the XML root's
                        // layout attributes are not applied. AddView then gives the row
                        // TopLayout's default layout parameters.
                        var view = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.NameValueLayout, null, true);

                        var ValueText = view.FindViewById<EditText>(Resource.Id.ValueText);
                        var PropNameText = view.FindViewById<TextView>(Resource.Id.PropNameText);

                        PropNameText.Text = par.Name;

                        // A null string value casts to null, which leaves the EditText empty.
                        ValueText.Text = (string)par.Value;

                        TopLayout.AddView(view);
                    }
                    else
                    {
                        // AppointmentAllocationType is the one string property shown as a dropdown
                        // instead of a free-text field.
                        var view = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.SettingWithArrowLayout, null, true);

                        var ValueText = view.FindViewById<TextView>(Resource.Id.ValueText);
                        var PropNameText = view.FindViewById<TextView>(Resource.Id.PropNameText);
                        var DropDwonText = view.FindViewById<TextView>(Resource.Id.dropdown);
                        DropDwonText.Typeface = font;
                        PropNameText.Text = par.Name;

                        ValueText.Text = (string)par.Value;


                        // The display labels, in the same order as the codes tested below. A popup
                        // selection indexes this list, so its order and the popup's order must
                        // match.
                        var model = new System.Collections.Generic.List<string>();
                        model.Add("Most free staff (Timewise)");
                        model.Add("Most free staff (Appointmentwise)");
                        model.Add("Most busy staff (Timewise)");
                        model.Add("Most busy staff (Appointmentwise)");
                        model.Add("Order in which staff are displayed");
                        // Maps the stored code to its label. For example, "BUSY_TIMEWISE" becomes
                        // "Most busy staff (Timewise)". A code matching none of the five keeps the
                        // raw string written to ValueText just above.
                        string allocationType = (string)par.Value;
                        if (allocationType == "FREE_TIMEWISE")
                        {
                            ValueText.Text = "Most free staff (Timewise)";
                        }
                        if (allocationType == "FREE_BOOKINGWISE")
                        {
                            ValueText.Text = "Most free staff (Appointmentwise)";
                        }
                        if (allocationType == "BUSY_TIMEWISE")
                        {
                            ValueText.Text = "Most busy staff (Timewise)";
                        }
                        if (allocationType == "BUSY_BOOKINGWISE")
                        {
                            ValueText.Text = "Most busy staff (Appointmentwise)";
                        }
                        if (allocationType == "ORDERWISE")
                        {
                            ValueText.Text = "Order in which staff are displayed";
                        }
                        var adapter1 = new ArrayAdapter<string>(this, Resource.Layout.SmallItemView, Resource.Id.SmallItemViewText, model);
                        var dropListView = new ListPopupWindow(this);
                        dropListView.SetAdapter(adapter1);
                        // Width is in pixels, not dp, so the popup's physical size varies with
                        // screen density.
                        dropListView.Width = 400;
                        dropListView.AnchorView = ValueText;
                        // A modal popup takes the focus, and a touch outside it dismisses it
                        // without making a selection.
                        dropListView.Modal = true;

                        // Each inflated row builds its own popup and model list, and both are
                        // captured by these lambdas. Rows therefore never share a selection.
                        ValueText.Click += delegate
                        {
                            dropListView.Show();
                        };


                        dropListView.ItemClick += (sender, e) =>
                        {

                            // Writes the chosen label, not its code. Tapping the third entry
                            // (index 2) shows "Most busy staff (Timewise)".
                            ValueText.Text = model[e.Position];
                            dropListView.Dismiss();
                        };
                        TopLayout.AddView(view);
                    }

                }
                else if (par.Type == "Int32")
                {
                    // The Int32 row is not cast to LinearLayout, because only FindViewById and
                    // AddView are needed, and both work on any View.
                    var view = LayoutInflater.Inflate(Resource.Layout.NumberLayout, null, true);

                    var ValueText = view.FindViewById<EditText>(Resource.Id.ValueText);
                    var PropNameText = view.FindViewById<TextView>(Resource.Id.PropNameText);
                    PropNameText.Text = par.Name;

                    // ToString on the boxed int uses the current culture, which gives plain digits
                    // such as "15".
                    ValueText.Text = par.Value.ToString();

                    // Only AdminTimeSlot gets fixed choices. Other Int32 properties stay as
                    // free-entry number fields.
                    if (par.Name == "AdminTimeSlot")
                    {

                        var model = new System.Collections.Generic.List<string>();
                        model.Add("5");
                        model.Add("10");
                        model.Add("15");
                        model.Add("20");
                        model.Add("30");
                        model.Add("60");

                        // No width is set here, unlike the allocation popup, so ListPopupWindow
                        // falls back to its default sizing against the anchor.
                        var adapter1 = new ArrayAdapter<string>(this, Resource.Layout.SmallItemView, Resource.Id.SmallItemViewText, model);
                        var dropListView = new ListPopupWindow(this);
                        dropListView.SetAdapter(adapter1);
                        dropListView.AnchorView = ValueText;
                        dropListView.Modal = true;

                        ValueText.Click += delegate
                        {
                            dropListView.Show();
                        };


                        dropListView.ItemClick += (sender, e) =>
                        {

                            // Choosing "30" writes the text "30" straight into the field. The
                            // model strings are the same values the field displays.
                            ValueText.Text = model[e.Position];
                            dropListView.Dismiss();
                        };
                    }
                    TopLayout.AddView(view);
                }
                else if (par.Type == "Boolean")
                {
                    var view = LayoutInflater.Inflate(Resource.Layout.ToggleLayout, null, true);

                    // The checkbox is looked up under the same ValueText id that other layouts use
                    // for their EditText, so ToggleLayout must give that id to a CheckBox.
                    var ValueCheckBox = view.FindViewById<CheckBox>(Resource.Id.ValueText);
                    var PropNameText = view.FindViewById<TextView>(Resource.Id.PropNameText);
                    PropNameText.Text = par.Name;

                    // Unboxing is safe here because the type name was "Boolean", which excludes
                    // bool? (that reports "Nullable`1").
                    ValueCheckBox.Checked = (bool)par.Value;

                    TopLayout.AddView(view);
                }
                else if (par.Type == "DateTime")
                {
                    var view = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.NameValueLayout, null, true);

                    var ValueText = view.FindViewById<EditText>(Resource.Id.ValueText);
                    // DateTime.ToString never returns an empty string, so this hint shows only
                    // after the user clears the field. The text itself follows the current
                    // culture's date format, which may not be DD/MM/YYYY.
                    ValueText.Hint = "DD/MM/YYYY";
                    var PropNameText = view.FindViewById<TextView>(Resource.Id.PropNameText);

                    PropNameText.Text = par.Name;

                    ValueText.Text = par.Value.ToString();

                    TopLayout.AddView(view);
                }
                else
                {
                    // Any other property type gets a label with an arrow glyph. The property's
                    // value is not displayed for these rows.
                    var view = LayoutInflater.Inflate(Resource.Layout.SettingWithLabelAndArrow, null, true);

                    var lableName = view.FindViewById<TextView>(Resource.Id.PropNameText);
                    lableName.Text = par.Name;
                    
                    var DropDwonText = view.FindViewById<TextView>(Resource.Id.ValueText);
                    // The FontAwesome font maps ValueText's character to an arrow icon, just as
                    // the font field does for the allocation row.
                    DropDwonText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

                    TopLayout.AddView(view);
                }


            }

        }

        void InitializeComponents()
        {
            Vm = new BusinessSettingViewModel();
            // SetStatusBarColor takes effect only when the window draws system bar backgrounds and
            // the status bar is not translucent. Both flags must therefore be set before the color
            // is applied.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // SetStatusBarColor exists from API 21 (Lollipop), so the call is guarded for older
            // devices.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }

            // The header view is found only to make it transparent. The back button and title live
            // inside SettingLayout's shared header.
            var header = FindViewById<RelativeLayout>(Resource.Id.BusinessHeader);
            BackButton = FindViewById<Button>(Resource.Id.backButton);
            TopLayout = FindViewById<LinearLayout>(Resource.Id.TopLinearLayout);

            header.SetBackgroundColor(Color.Transparent);

            TextView HeaderTitle = FindViewById<TextView>(Resource.Id.HeaderText);
            HeaderTitle.Text = "Business Settings";

            // FindViewById returns null when an id is absent from SettingLayout, and the Typeface
            // assignments below would then throw. Each id used here must therefore exist in that
            // layout.
            BusinessHourIcon = FindViewById<TextView>(Resource.Id.BusinessHourIcon);
            StaffIcon = FindViewById<TextView>(Resource.Id.StaffIcon);
            ServiceIcon = FindViewById<TextView>(Resource.Id.ServiceIcon);
            ResourceIcon = FindViewById<TextView>(Resource.Id.ResourceIcon);
            PostalCodeIcon = FindViewById<TextView>(Resource.Id.PostalcodeIcon);
            BusinessIcon = FindViewById<TextView>(Resource.Id.BusinessIcon);
            LocalizationIcon = FindViewById<TextView>(Resource.Id.LocalizationIcon);
            LocationIcon = FindViewById<TextView>(Resource.Id.LocationIcon);
            BookingRulesIcon = FindViewById<TextView>(Resource.Id.BookingRulesIcon);
            LeadAndCancelationIcon = FindViewById<TextView>(Resource.Id.LeadAndCancelationIcon);
            PaymentRulesIcon = FindViewById<TextView>(Resource.Id.PaymentRulesIcon);
            BookingRestrictionIcon = FindViewById<TextView>(Resource.Id.BookingRestrictionIcon);
            AdvanceBookingIcon = FindViewById<TextView>(Resource.Id.AdvancebookingIcon);
            NotificationSettingIcon = FindViewById<TextView>(Resource.Id.NotificationSettingsIcon);
            BookingPolicyIcon = FindViewById<TextView>(Resource.Id.BookingPolicyIcon);
            CustomizeMailIcon = FindViewById<TextView>(Resource.Id.CustomizeMailIcon);
            AddOnsIcon = FindViewById<TextView>(Resource.Id.AddOnsIcon);
            IntakeFormIcon = FindViewById<TextView>(Resource.Id.IntakeFormIcon);
            LookAndFeelIcon = FindViewById<TextView>(Resource.Id.LookAndFeelIcon);
            PostalCodeLabel = FindViewById<TextView>(Resource.Id.PostalcodeLabel);
            ResourceLabel = FindViewById<TextView>(Resource.Id.ResourceLabel);
            ServiceLabel = FindViewById<TextView>(Resource.Id.ServiceLabel);
            StaffLabel = FindViewById<TextView>(Resource.Id.StaffLabel);
            TaxIcon = FindViewById<TextView>(Resource.Id.TaxesIcon);

            BusinessHourLayout = FindViewById<RelativeLayout>(Resource.Id.BusinessHourLayout);
            StaffLayout = FindViewById<RelativeLayout>(Resource.Id.StaffLayout);
            ServiceLayout = FindViewById<RelativeLayout>(Resource.Id.ServiceLayout);
            ResourceLayout = FindViewById<RelativeLayout>(Resource.Id.ResourceLayout);
            PostalCodeLayout = FindViewById<RelativeLayout>(Resource.Id.PostalcodeLayout);

            NotificationSettingLayout = FindViewById<RelativeLayout>(Resource.Id.NotificationSettingsLayout);
            CustomizeMailLayout = FindViewById<RelativeLayout>(Resource.Id.CustomizeMailLayout);
            AdvanceBookingOptionLayout = FindViewById<RelativeLayout>(Resource.Id.AdvanceBookingLayout);
            AddOnsLayout = FindViewById<RelativeLayout>(Resource.Id.AddOnsLayout);
            IntakeFormLayout = FindViewById<RelativeLayout>(Resource.Id.IntakeFormLayout);
            LookAndFeelLayout = FindViewById<RelativeLayout>(Resource.Id.LookAndFeelLayout);

            BusinessLayout = FindViewById<RelativeLayout>(Resource.Id.BusinessLayout);
            LocalizationLayout = FindViewById<RelativeLayout>(Resource.Id.LocalizationLayout);
            AccessRulesLayout = FindViewById<RelativeLayout>(Resource.Id.AccessRulesLayout);
            LeadCancellationLayout = FindViewById<RelativeLayout>(Resource.Id.LeadCancelationLayout);
            PaymentRulesLayout = FindViewById<RelativeLayout>(Resource.Id.PaymentRulesLayout);
            BookingRestrictionLayout = FindViewById<RelativeLayout>(Resource.Id.BookingRestictionLayout);
            AdvanceBookingOptionLayout = FindViewById<RelativeLayout>(Resource.Id.AdvanceBookingLayout);
            BookingPolicyLayout = FindViewById<RelativeLayout>(Resource.Id.BookingPolicyLayout);
            LocationLayout = FindViewById<RelativeLayout>(Resource.Id.LocationLayout);
            // Gone both hides the location row and removes its space from the layout.
            LocationLayout.Visibility = ViewStates.Gone;
            TaxLayout = FindViewById<RelativeLayout>(Resource.Id.TaxesLayout);

            // The back button also uses this font, so its text is an icon glyph rather than a
            // word.
            StaffIcon.Typeface = icomoon_font;
            ServiceIcon.Typeface = icomoon_font;
            ResourceIcon.Typeface = icomoon_font;
            PostalCodeIcon.Typeface = icomoon_font;
            BusinessIcon.Typeface = icomoon_font;
            LocalizationIcon.Typeface = icomoon_font;
            LocationIcon.Typeface = icomoon_font;
            BookingRulesIcon.Typeface = icomoon_font;
            LeadAndCancelationIcon.Typeface = icomoon_font;
            PaymentRulesIcon.Typeface = icomoon_font;
            BookingRestrictionIcon.Typeface = icomoon_font;
            AdvanceBookingIcon.Typeface = icomoon_font;
            NotificationSettingIcon.Typeface = icomoon_font;
            BookingPolicyIcon.Typeface = icomoon_font;
            CustomizeMailIcon.Typeface = icomoon_font;
            AddOnsIcon.Typeface = icomoon_font;
            IntakeFormIcon.Typeface = icomoon_font;
            LookAndFeelIcon.Typeface = icomoon_font;
            BackButton.Typeface = icomoon_font;
            BusinessHourIcon.Typeface = icomoon_font;
            TaxIcon.Typeface = icomoon_font;

            // Without loaded settings, the three headings keep whatever text SettingLayout gives
            // them.
            if(MainApp.BusinessSetting != null)
            {
                // Uses the plural alias in upper case, so "Therapists" becomes "THERAPISTS". The
                // fixed default applies when the alias object is null or its plural is null or
                // empty. ToUpper follows the current culture.
                if (MainApp.BusinessSetting.ResourceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ResourceAlias.plural))
                {
                    ResourceLabel.Text = MainApp.BusinessSetting.ResourceAlias.plural.ToUpper();
                }
                else
                {
                    ResourceLabel.Text = "RESOURCES";
                }
                if (MainApp.BusinessSetting.StaffAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
                {
                    StaffLabel.Text = MainApp.BusinessSetting.StaffAlias.plural.ToUpper();
                }
                else
                {
                    StaffLabel.Text = "STAFFS";
                }
                if (MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
                {
                    ServiceLabel.Text = MainApp.BusinessSetting.ServiceAlias.plural.ToUpper();
                }
                else
                {
                    ServiceLabel.Text = "SERVICES";
                }
            }

            


        }

    }
}
