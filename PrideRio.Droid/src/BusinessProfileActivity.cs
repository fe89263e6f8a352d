/*
 * Lets the user edit the business profile and saves it through BusinessProfileViewModel. OnCreate
 * copies the app's profile into Vm.BusinessProfile and fills the fields from it. It also wires
 * taps that open picker screens under request codes 0 (profession), 1 (logo), 2 (country), 3
 * (state) and 4 (city), and OnActivityResult writes each picked value back into the copy. Loading
 * professions, saving and uploading the logo run on worker threads and come back through
 * RunOnUiThread to hide the loading overlay and show the outcome or an alert. A successful save
 * replaces MainApp.Businessprofile, while a successful logo upload writes the new URL into it
 * straight away.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Square.Picasso;

namespace PrideRio.Droid
{
    /// <summary>
    /// Edits the business profile: name, phone, description, address (line, country, state, city,
    /// zip code), business type (profession) and logo.
    /// </summary>
    [Activity(Label = "BusinessProfileActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class BusinessProfileActivity : Activity
    {
        /// <summary>
        /// Holds the editable profile copy, the loaded professions, the selected profession and the
        /// results of the last save and logo upload.
        /// </summary>
        public BusinessProfileViewModel Vm;
        private Button _backButton, _saveButton;
        private EditText _businessNameText, _businessPhoneText, _businessDescriptionText, _businessAddressText, _businessZipcodeText;
        private TextView _businessTypeText, _businessCountryText, _businessStateText, _businessCityText;
        private ImageView _logoImage;
        /// <summary>
        /// _loadingLayout is the overlay shown while a background call runs; each call hides it
        /// again on the UI thread when it ends.
        /// </summary>
        private RelativeLayout _businessTypeLayout, _businessCountryLayout, _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BusinessProfileLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new BusinessProfileViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _saveButton = FindViewById<Button>(Resource.Id.saveButton);
            _businessNameText = FindViewById<EditText>(Resource.Id.BusinessNameText);
            _businessPhoneText = FindViewById<EditText>(Resource.Id.BusinessPhoneText);
            _businessDescriptionText = FindViewById<EditText>(Resource.Id.BusinessDescriptionText);
            _businessTypeLayout = FindViewById<RelativeLayout>(Resource.Id.BusinessTypeLayout);
            _businessTypeText = FindViewById<TextView>(Resource.Id.BusinessTypeText);
            _businessAddressText = FindViewById<EditText>(Resource.Id.BusinessAddressText);
            _businessCountryLayout = FindViewById<RelativeLayout>(Resource.Id.BusinessCountryLayout);
            _businessCountryText = FindViewById<TextView>(Resource.Id.BusinessCountryText);
            _businessStateText = FindViewById<TextView>(Resource.Id.BusinessStateText);
            _businessCityText = FindViewById<TextView>(Resource.Id.BusinessCityText);
            _businessZipcodeText = FindViewById<EditText>(Resource.Id.BusinessZipcodeText);
            _logoImage = FindViewById<ImageView>(Resource.Id.Logo);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            // The profile is edited on a copy, so leaving without saving keeps the app's profile.
            Vm.BusinessProfile = MainApp.Businessprofile != null ? JsonConvert.DeserializeObject<BusinessProfile>(JsonConvert.SerializeObject(MainApp.Businessprofile)) : new BusinessProfile();
            _businessNameText.Text = Vm.BusinessProfile.BusinessName;
            _businessPhoneText.Text = Vm.BusinessProfile.BusinessPhone;
            _businessDescriptionText.Text = Vm.BusinessProfile.BusinessDescription;
            // Address is created here if missing, so the picker handlers, OnActivityResult and
            // SaveProfile can all use Address without null checks.
            if (Vm.BusinessProfile.Address == null)
            {
                Vm.BusinessProfile.Address = new Address();
            }
            _businessAddressText.Text = Vm.BusinessProfile.Address.Address1;
            // Country, state and city may each be unset; the ?. then gives a null name instead of
            // throwing.
            _businessCountryText.Text = Vm.BusinessProfile.Address.Country?.Name;
            _businessStateText.Text = Vm.BusinessProfile.Address.State?.Name;
            _businessCityText.Text = Vm.BusinessProfile.Address.City?.Name;
            _businessZipcodeText.Text = Vm.BusinessProfile.Address.ZipCode;
            // A logo is loaded only when a URL is stored, and CircleTransform crops it to a circle
            // before it reaches the image view.
            if (!string.IsNullOrEmpty(Vm.BusinessProfile.LogoImageURL))
            {
                Picasso.With(this).Load(Vm.BusinessProfile.LogoImageURL).Transform(new CircleTransform()).Into(_logoImage);
            }

            _backButton.Click += delegate
            {
                Finish();
            };

            _businessTypeLayout.Click += delegate
            {
                // Request code 0; OnActivityResult reads the chosen profession from the "object"
                // extra.
                StartActivityForResult(typeof(ProfessionListActivity), 0);
            };

            _businessCountryLayout.Click += delegate
            {
                // Request code 2; a new country also clears the state and city in
                // OnActivityResult.
                StartActivityForResult(typeof(SelectCountryActivity), 2);
            };

            // The states are those of the chosen country and the cities those of the chosen
            // state; until these are chosen the taps do nothing, as on the customer form.
            _businessStateText.Click += delegate
            {
                if (Vm.BusinessProfile.Address.Country != null)
                {
                    var intent = new Intent(this, typeof(SelectStateActivity));
                    // The country travels as JSON under "CountryObject"; the chosen state comes
                    // back under request code 3.
                    intent.PutExtra("CountryObject", JsonConvert.SerializeObject(Vm.BusinessProfile.Address.Country));
                    StartActivityForResult(intent, 3);
                }
            };

            _businessCityText.Click += delegate
            {
                if (Vm.BusinessProfile.Address.State != null)
                {
                    var intent = new Intent(this, typeof(SelectCityActivity));
                    // The state travels as JSON under "StateObject"; the chosen city comes back
                    // under request code 4.
                    intent.PutExtra("StateObject", JsonConvert.SerializeObject(Vm.BusinessProfile.Address.State));
                    StartActivityForResult(intent, 4);
                }
            };

            _saveButton.Click += delegate
            {
                SaveProfile();
            };

            // The logo is picked and cropped on the picture screen, as the customer photo is.
            _logoImage.Click += delegate
            {
                // Request code 1; OnActivityResult uploads the result only when the returned
                // intent has a non-empty "CropImage" extra.
                var intent = new Intent(this, typeof(ChangeBackgroundActivity));
                intent.PutExtra("CurrentActivity", "BusinessProfile");
                StartActivityForResult(intent, 1);
            };

            // Until this load ends, Vm.SelectedProfession stays null, so Save asks for a business
            // type unless one is picked on the profession screen first.
            LoadProfessions();
        }

        /// <summary>
        /// Fetches the professions and preselects the one whose Id equals the profile's
        /// ProfessionId, e.g. ProfessionId 5 picks the profession with Id 5 and shows its name;
        /// with no match or no list the type text is left as laid out.
        /// </summary>
        private void LoadProfessions()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                try
                {
                    Vm.GetProfessions();
                    // Vm.Profession may still be null after the call; the ?. then leaves
                    // SelectedProfession null instead of throwing.
                    Vm.SelectedProfession = Vm.Profession?.FirstOrDefault(p => p.Id == Vm.BusinessProfile.ProfessionId);
                }
                catch
                {
                }
                // Any failure above is caught without a message; the overlay is still hidden and
                // the type text only changes when a profession was found.
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (Vm.SelectedProfession != null)
                    {
                        _businessTypeText.Text = Vm.SelectedProfession.Name;
                    }
                });
            }).Start();
        }

        /// <summary>
        /// Checks that a name is entered and a type chosen, copies the text fields into the profile
        /// copy, then sends it on a worker thread. Name, phone, address line and zip code are
        /// trimmed; the description is kept as typed.
        /// </summary>
        private void SaveProfile()
        {
            // A name of only spaces counts as empty here.
            if (string.IsNullOrWhiteSpace(_businessNameText.Text))
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Business Name.");
                return;
            }
            if (Vm.SelectedProfession == null)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select Business Type.");
                return;
            }
            Vm.BusinessProfile.BusinessName = _businessNameText.Text.Trim();
            Vm.BusinessProfile.BusinessPhone = _businessPhoneText.Text.Trim();
            Vm.BusinessProfile.BusinessDescription = _businessDescriptionText.Text;
            Vm.BusinessProfile.Address.Address1 = _businessAddressText.Text.Trim();
            Vm.BusinessProfile.Address.ZipCode = _businessZipcodeText.Text.Trim();
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                // message stays null unless the call throws; it then holds the text from
                // ExceptionHandlerClass.
                string message = null;
                try
                {
                    Vm.UpdateBusinessProfile();
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    // Success needs both no exception and IsSuccess on the service result.
                    if (message == null && Vm.Result.IsSuccess)
                    {
                        // The profile returned by the service is preferred; with no result rows
                        // the local copy becomes the app's profile.
                        MainApp.Businessprofile = (Vm.Result.Result != null && Vm.Result.Result.Count > 0) ? Vm.Result.Result[0] : Vm.BusinessProfile;
                        // Result.Ok tells the calling screen that the profile was saved.
                        SetResult(Result.Ok);
                        Finish();
                    }
                    else
                    {
                        // When nothing was thrown, the service's own message is shown.
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message ?? Vm.Result.Message);
                    }
                });
            }).Start();
        }

        /// <summary>
        /// Each request code is handled only when the picker returned Ok with data, so a cancelled
        /// picker changes nothing.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 0 && resultCode == Result.Ok && data != null)
            {
                // SelectedProfession takes the parsed value even when it is null, but the label
                // only changes for a non-null profession.
                Vm.SelectedProfession = JsonConvertionHelper.DeserializeObjectOfProfession(data.GetStringExtra("object"));
                if (Vm.SelectedProfession != null)
                {
                    _businessTypeText.Text = Vm.SelectedProfession.Name;
                }
            }
            // A new country clears the state and city of the old one, and a new state the city.
            if (requestCode == 2 && resultCode == Result.Ok && data != null)
            {
                Vm.BusinessProfile.Address.Country = JsonConvert.DeserializeObject<Country>(data.GetStringExtra("object"));
                Vm.BusinessProfile.Address.State = null;
                Vm.BusinessProfile.Address.City = null;
                _businessCountryText.Text = Vm.BusinessProfile.Address.Country.Name;
                _businessStateText.Text = "";
                _businessCityText.Text = "";
            }
            if (requestCode == 3 && resultCode == Result.Ok && data != null)
            {
                Vm.BusinessProfile.Address.State = JsonConvert.DeserializeObject<State>(data.GetStringExtra("object"));
                Vm.BusinessProfile.Address.City = null;
                _businessStateText.Text = Vm.BusinessProfile.Address.State.Name;
                _businessCityText.Text = "";
            }
            if (requestCode == 4 && resultCode == Result.Ok && data != null)
            {
                Vm.BusinessProfile.Address.City = JsonConvert.DeserializeObject<City>(data.GetStringExtra("object"));
                _businessCityText.Text = Vm.BusinessProfile.Address.City.Name;
            }
            // The upload reads data.Data, the URI of the cropped picture; the "CropImage" extra
            // itself only has to be non-empty.
            if (requestCode == 1 && resultCode == Result.Ok && data != null && !string.IsNullOrEmpty(data.GetStringExtra("CropImage")))
            {
                UploadLogo(data.Data);
            }
        }

        /// <summary>
        /// Sends the cropped picture as the new logo; the home screen reloads it when it comes
        /// back (MainApp.IsLogoUpdate).
        /// </summary>
        private void UploadLogo(Android.Net.Uri uri)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // The whole picture is read into memory and sent as one byte array.
                    var image = new MemoryStream();
                    using (var stream = ContentResolver.OpenInputStream(uri))
                    {
                        stream.CopyTo(image);
                    }
                    Vm.UplaodBusinessLogo(image.ToArray());
                    // The upload counts as done only when the service reports success and returns
                    // at least one value; the first value, as a string, is the new logo URL.
                    if (Vm.ObjectResult.IsSuccess && Vm.ObjectResult.Result != null && Vm.ObjectResult.Result.Count > 0)
                    {
                        Vm.BusinessProfile.LogoImageURL = Vm.ObjectResult.Result[0].ToString();
                        // The app's profile, if one exists, gets the URL straight away, so the new
                        // logo is kept even if this screen is left without saving.
                        if (MainApp.Businessprofile != null)
                        {
                            MainApp.Businessprofile.LogoImageURL = Vm.BusinessProfile.LogoImageURL;
                        }
                        MainApp.IsLogoUpdate = true;
                    }
                    else
                    {
                        // A failed upload that threw nothing shows the service's message.
                        message = Vm.ObjectResult.Message;
                    }
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    else
                    {
                        // The logo is reloaded from the returned URL, not from the local picture.
                        Picasso.With(this).Load(Vm.BusinessProfile.LogoImageURL).Transform(new CircleTransform()).Into(_logoImage);
                    }
                });
            }).Start();
        }
    }
}
