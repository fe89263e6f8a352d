/*
 * Shows one gift certificate, received as a JSON string extra, and lets the user void or
 * reactivate it, mark it paid, or open its history. OnCreate runs InitializeComponents to bind
 * views and deserialize the certificate, LoadData to fill the texts, and then wires the buttons.
 * The void and paid actions run the view-model call on a background thread, then switch back to
 * the UI thread to hide the loading overlay and read Vm.StringResult for the outcome. On success
 * they update the in-memory GiftCertificate and the screen, and set Result.Ok for the calling
 * activity.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using Square.Picasso;

namespace PrideRio.Droid
{
    /// <summary>
    /// Orientation is locked to portrait in InitializeComponents, not through this attribute.
    /// </summary>
    [Activity(Label = "GiftCertificatePreviewActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class GiftCertificatePreviewActivity : Activity
    {
        /// <summary>
        /// Created in InitializeComponents; the void and paid handlers call it from worker threads
        /// and afterwards read its StringResult on the UI thread as the outcome of that call.
        /// </summary>
        public GiftCertificateViewModel Vm;

        /// <summary>
        /// Deserialized from the launching intent and null if the extra is missing or empty, in
        /// which case LoadData leaves every certificate field unset. The handlers change IsEnabled
        /// and PaymentStatus on this object after a successful call.
        /// </summary>
        private GiftCertificatePurchase GiftCertificate;
        Button CloseButton;Button HistoryButton;Button VoidButton;Button PaidButton;

        private ImageView LogoImageView;
        private ImageView CertificateLogoImageView;

        private TextView BusinessNameText;
        private TextView CodeText;
        private TextView CurrencyText;
        private TextView UserNameText;
        private TextView ToText;
        private TextView MessageText;
        private TextView FromText;
        /// <summary>
        /// Overlay shown while a background call runs; both the success and the failure paths hide
        /// it again.
        /// </summary>
        private RelativeLayout LoadingLayout;
        private TextView PurchasedByText;
        private TextView AmountText;
        private TextView PurchasedText;
        private TextView PurchasedOnText;
        private TextView BalanceText;
        private TextView StatusText;
        private TextView ExpireText;
        private TextView RecipientNameText;

        /// <summary>
        /// InitializeComponents must run first so the views and GiftCertificate exist before
        /// LoadData fills them; the click handlers are attached only after that first fill.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.GiftCertificatePreview);

            InitializeComponents();

            LoadData();

            this.CloseButton.Click += (a, b) =>
            {
                this.Finish();
            };

            this.VoidButton.Click += (a, b) =>
            {
                VoidButtonClick();
            };

            this.PaidButton.Click += (a, b) =>
            {
                PaidButtonClick();
            };
            this.HistoryButton.Click += (a, b) =>
            {
                Intent intent=new Intent(this,typeof(GiftCertificateListHistoryActivity));
                // The history screen gets the current in-memory object, including any void or paid
                // change made here, under the key GiftCertificate rather than the
                // GiftCertificateObject key this screen reads.
                intent.PutExtra("GiftCertificate", JsonConvertionHelper.SerializeObjectOfGiftCertificate(GiftCertificate));
                this.StartActivity(intent);
            };
        }

        /// <summary>
        /// Toggles the enabled flag: an enabled certificate goes to InActiveGC and a disabled one
        /// to ActiveGC, both by Code. The local flag is flipped only after a successful result, so
        /// the button text and colour follow the confirmed state.
        /// </summary>
        private void VoidButtonClick()
        {
            LoadingLayout.Visibility = ViewStates.Visible;

            new Thread((ThreadStart)delegate
            {
                try
                {
                    if (GiftCertificate.IsEnabled)
                    {
                        Vm.InActiveGC(GiftCertificate.Code);
                    }
                    else
                    {
                        Vm.ActiveGC(GiftCertificate.Code);

                    }
                }
                catch
                {
                    // An exception from the call hides the overlay and shows a generic alert; the
                    // return keeps the result handler below from running as well.
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;

                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                    return;
                }

                this.RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    // A null StringResult counts as failure and gets the generic message.
                    if (Vm.StringResult != null && Vm.StringResult.IsSuccess)
                    {
                        if (GiftCertificate.IsEnabled)
                        {
                            GiftCertificate.IsEnabled = false;
                            VoidButton.Text = "Mark as Active";
                            VoidButton.SetTextColor(Color.ParseColor("#17a2c4"));
                        }
                        else
                        {
                            GiftCertificate.IsEnabled = true;
                            VoidButton.Text = "Mark as Void";
                            VoidButton.SetTextColor(Color.ParseColor("#999999"));
                        }
                        // Status is rebuilt in priority order: the balance gives Consumed or
                        // Outstanding, and Void then overrides both. Example: zero balance and
                        // just voided shows Void.
                        if (GiftCertificate.Balance == 0)
                        {
                            StatusText.Text = "Status: Consumed";
                        }
                        else
                        {
                            StatusText.Text = "Status: Outstanding";
                        }
                        if (!GiftCertificate.IsEnabled)
                        {
                            StatusText.Text = "Status: Void";
                        }
                        SetResult(Result.Ok);

                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.StringResult != null ? Vm.StringResult.Message : "Something went wrong..");

                    }

                });

            }).Start();
        }

        /// <summary>
        /// Marks the certificate paid by Code; unlike the void path, success redraws the whole
        /// screen through LoadData.
        /// </summary>
        private void PaidButtonClick()
        {
            LoadingLayout.Visibility = ViewStates.Visible;

            new Thread((ThreadStart)delegate
            {
                try
                {
                    Vm.MarkPaidGiftCertificate(GiftCertificate.Code);
                }
                catch
                {
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;

                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                    return;
                }

                this.RunOnUiThread(() =>
                {
            
                    if (Vm.StringResult != null && Vm.StringResult.IsSuccess)
                    {
                        // Paid now: the status is shown again, and the calling list reads its
                        // rows again when this screen closes.
                        GiftCertificate.PaymentStatus = "Paid";
                        // With PaymentStatus now set, the Failed status no longer applies.
                        // LoadData also makes the Paid button visible when the balance is zero,
                        // and the next line then hides it.
                        LoadData();
                        PaidButton.Visibility = ViewStates.Gone;
                        SetResult(Result.Ok);
                    }
                    else
                    {
                        // The overlay is hidden before the alert here because the return skips the
                        // hide at the end of this block.
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.StringResult != null ? Vm.StringResult.Message : "Something went wrong..");
                        return;
                    }
                    LoadingLayout.Visibility = ViewStates.Gone;


                });

            }).Start();
        }

        /// <summary>
        /// Fills the header from MainApp.Businessprofile and the body from GiftCertificate,
        /// skipping each section whose source is null. Calling it again only overwrites texts,
        /// images and button states.
        /// </summary>
        private void LoadData()
        {
            if (MainApp.Businessprofile != null)
            {
                if (!string.IsNullOrEmpty(MainApp.Businessprofile.LogoImageURL))
                {
                    Picasso.With(this).Load(MainApp.Businessprofile.LogoImageURL).Transform(new CircleTransform()).Into(LogoImageView);

                }
                if (!string.IsNullOrEmpty(MainApp.Businessprofile.BusinessName))
                {
                    BusinessNameText.Text = MainApp.Businessprofile.BusinessName;
                    // The profile link is set only when a business name exists, even though it is
                    // built from UserName.
                    UserNameText.Text = "https://booking.mirevio.com/" + MainApp.Businessprofile.UserName;

                }
            }
            if (GiftCertificate != null)
            {
                this.CodeText.Text = GiftCertificate.Code;
                if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
                {
                    this.CurrencyText.Text = MainApp.CurrencySymbol;
                }
                if (!string.IsNullOrEmpty(GiftCertificate.ImageUrl))
                {
                    Picasso.With(this).Load(GiftCertificate.ImageUrl).Fit().Into(CertificateLogoImageView);
                }
                ToText.Text = GiftCertificate.RecipientName;
                FromText.Text = GiftCertificate.BuyerName;
                // A null note becomes empty, and each <br /> tag becomes two spaces so the
                // TextView shows spacing instead of the raw tag.
                MessageText.Text = (GiftCertificate.Note ?? string.Empty).Replace("<br />", "  ");

                if (GiftCertificate.IsEnabled)
                {
                    VoidButton.Text = "Mark as Void";
                    VoidButton.SetTextColor(Color.ParseColor("#999999"));
                }
                else
                {
                    VoidButton.Text = "Mark as Active";
                    VoidButton.SetTextColor(Color.ParseColor("#17a2c4"));

                }

                BalanceText.Text = "Balance: " + MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(GiftCertificate.Balance);

                AmountText.Text = "Paid: " + MainApp.CurrencySymbol + FormatHelper.SetDecimalFormat(GiftCertificate.PurchaseOption.SellingPrice);

                // This far-future expiry is shown as Never. Only the year, month and day are
                // compared here, so any time of day on that date matches.
                if (GiftCertificate.ExpiresOn.Year == 2070 && GiftCertificate.ExpiresOn.Month == 1 && GiftCertificate.ExpiresOn.Day == 1)
                {
                    ExpireText.Text = "Expires: Never";
                }
                else
                {
                    ExpireText.Text = "Expires: " + GiftCertificate.ExpiresOn.ToString("MMM dd, yyyy");

                } 
                PurchasedByText.Text = "By: " + GiftCertificate.BuyerName;

                RecipientNameText.Text = "For: " + GiftCertificate.RecipientName;

                string content = string.Empty;

                // PaymentType 1 is labelled Online; any other value, including 0, is labelled At
                // desk.
                if (GiftCertificate.PaymentType == 1)
                {
                    content = "Purchased: Online on " + GiftCertificate.PurchasedOn.ToString("d MMM yyyy");
                }
                else
                {
                    content = "Purchased: At desk on " + GiftCertificate.PurchasedOn.ToString("d MMM yyyy");
                }

                // Unlike the check above, this equality compares the full DateTime, so it matches
                // only at midnight on 1 Jan 2070. The date is built directly, independent of the
                // current culture.
                DateTime today = new DateTime(2070, 1, 1);

                string expireDate = string.Empty;

                if (GiftCertificate.ExpiresOn == today)
                {
                    expireDate = " and is valid indefinitely";
                }
                else
                {
                    expireDate = " and is valid till " + GiftCertificate.ExpiresOn.ToString("d MMM yyyy");
                }
                // Example: an online purchase with an ordinary expiry reads "Purchased: Online on
                // <date> and is valid till <date>".
                PurchasedText.Text = content + expireDate;

                PurchasedOnText.Text = "Purchased On: " + GiftCertificate.PurchasedOn.ToString("MMM dd, yyyy");


                // Status is written in rising priority, each later check overwriting the earlier
                // ones: Consumed or Outstanding from the balance, then Failed when PaymentStatus
                // is empty, then Expired, then Void. Example: zero balance, empty PaymentStatus
                // and disabled ends as Void.
                if (GiftCertificate.Balance == 0)
                {
                    StatusText.Text = "Status: Consumed";

                }
                else
                {
                    StatusText.Text = "Status: Outstanding";

                }

                // Compares the full ExpiresOn value against today's midnight: an expiry before
                // midnight today gives a negative result and counts as expired, while one later
                // today does not.
                int result = DateTime.Compare(GiftCertificate.ExpiresOn, DateTime.Today);

                if (string.IsNullOrEmpty(GiftCertificate.PaymentStatus))
                {
                    StatusText.Text = "Status: Failed";

                }

                if (result < 0)
                {
                    StatusText.Text = "Status: Expired";

                }

                if (!GiftCertificate.IsEnabled)
                {
                    StatusText.Text = "Status: Void";

                }

                // The Paid button is offered only when the balance is exactly zero.
                if (GiftCertificate.Balance == 0)
                {
                    PaidButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    PaidButton.Visibility = ViewStates.Gone;
                }
            }
            
        }

        /// <summary>
        /// Creates Vm, reads the certificate from the GiftCertificateObject extra and binds every
        /// view field, so it must run before LoadData or any click handler.
        /// </summary>
        private void InitializeComponents()
        {
            Vm = new GiftCertificateViewModel();

            RequestedOrientation = ScreenOrientation.Portrait;

            //Set Status Bar Style
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            // DrawsSystemBarBackgrounds is required for SetStatusBarColor to take effect.
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#fafafa"));
            }

            var stringObject = this.Intent.GetStringExtra("GiftCertificateObject");

            if (!string.IsNullOrEmpty(stringObject))
            {
                GiftCertificate = JsonConvertionHelper.DeserializeObjectOfGiftCertificate(stringObject);
            }

            CloseButton = this.FindViewById<Button>(Resource.Id.backButton);
            // Only the back button gets the custom font loaded from the app's assets.
            CloseButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
            PaidButton = this.FindViewById<Button>(Resource.Id.paidButton);
            VoidButton = this.FindViewById<Button>(Resource.Id.voidButton);
            HistoryButton = this.FindViewById<Button>(Resource.Id.historyButton);
            BusinessNameText = this.FindViewById<TextView>(Resource.Id.businessNameText);
            CodeText = this.FindViewById<TextView>(Resource.Id.codeText);
            CurrencyText = this.FindViewById<TextView>(Resource.Id.currencyText);
            UserNameText = this.FindViewById<TextView>(Resource.Id.userNameText);
            ToText = this.FindViewById<TextView>(Resource.Id.toText);
            FromText = this.FindViewById<TextView>(Resource.Id.fromText);
            MessageText = this.FindViewById<TextView>(Resource.Id.messageText);
            BalanceText = this.FindViewById<TextView>(Resource.Id.balanceText);
            PurchasedByText = this.FindViewById<TextView>(Resource.Id.purchasedByText);
            PurchasedOnText = this.FindViewById<TextView>(Resource.Id.purchasedOnText);
            AmountText = this.FindViewById<TextView>(Resource.Id.amountText);
            PurchasedText = this.FindViewById<TextView>(Resource.Id.purchasedText);
            StatusText = this.FindViewById<TextView>(Resource.Id.statusText);
            ExpireText = this.FindViewById<TextView>(Resource.Id.expireText);
            RecipientNameText = this.FindViewById<TextView>(Resource.Id.recipientNameText);

            LogoImageView = this.FindViewById<ImageView>(Resource.Id.logoImageView);
            CertificateLogoImageView = this.FindViewById<ImageView>(Resource.Id.certificateLogoImageView);

            LoadingLayout = this.FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            if (MainApp.IsLollipop)
            {
                // This second status bar colour replaces the one set at the start of the method,
                // so this is the colour that stays.
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }
    }
}
