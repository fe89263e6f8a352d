/*
 * Charges a Square Point of Sale payment for an order and reports the outcome to the server.
 * OnCreate reads the order, location, amount and currency extras and starts the charge at once.
 * StartTransaction then hands a ChargeRequest to the Point of Sale app with request code 10.
 * OnActivityResult parses the returned intent and either shows a failure locally or passes the ids
 * or error code to UpdateSquarePaymentOrder. That method reports on a worker thread and shows the
 * server's answer on the UI thread.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Com.Airbnb.Lottie;
using Com.Squareup.Sdk.Pos;
using Java.Util.Concurrent;
using System;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "PaymentDetailActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class PaymentDetailActivity : Activity
    {
        Button BackButton;
        Button OkButton;
        TextView PaymentStatusText;
        TextView LoadingText;
        IPosClient posClient;
        LottieAnimationView animationView;
        ImageView PaymentStatusImageView;
        string OrderId;
        string LocationId;
        RelativeLayout LoadingLayout;
        /// <summary>
        /// Read from the IsPaymentDetail extra. When it is true, a successful update returns
        /// Result.Ok and closes this screen; otherwise the screen stays on the success state.
        /// </summary>
        bool IsPaymentDetail;
        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Payment);
            InitializeCompoenets();
            // The OK button is hidden and stays hidden; the back button, status text and status
            // image each close the screen.
            OkButton.Visibility = ViewStates.Gone;
            OrderId = Intent.GetStringExtra("OrderId");
            LocationId = Intent.GetStringExtra("LocationId");
            // Amount comes in currency units with cents and is 0 when the extra is missing.
            var amount = Intent.GetDoubleExtra("Amount", 0);
            var currencySymbol = Intent.GetStringExtra("CurrencySymbol");
            IsPaymentDetail = Intent.GetBooleanExtra("IsPaymentDetail", false);
            posClient = Com.Squareup.Sdk.Pos.PosSdk.CreateClient(this, "YOUR_SQUARE_APPLICATION_ID");
            // The charge API takes the smallest currency unit, so a push amount of 25.50 becomes
            // 2550.
            StartTransaction(System.Convert.ToInt32(amount * 100), currencySymbol);
            BackButton.Click += delegate
            {
                Finish();
            };
            OkButton.Click += delegate
            {
                Finish();
            };
            PaymentStatusText.Click += delegate
            {
                Finish();
            };
            PaymentStatusImageView.Click += delegate
            {
                Finish();
            };
        }

        private void InitializeCompoenets()
        {
            RequestedOrientation = ScreenOrientation.Portrait;
            BackButton = FindViewById<Button>(Resource.Id.back_button);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
            OkButton = FindViewById<Button>(Resource.Id.ok_button);
            PaymentStatusText = FindViewById<TextView>(Resource.Id.payment_status);
            LoadingText = FindViewById<TextView>(Resource.Id.loading_text);
            animationView = FindViewById<LottieAnimationView>(Resource.Id.animation_view);
            PaymentStatusImageView = FindViewById<ImageView>(Resource.Id.status_image);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
        }

        private void StartTransaction(int Amount, string CurrencySymbol)
        {
            try
            {

                // CurrencyCode.ValueOf matches the enum constant name, so the code is upper-cased
                // first, for example usd becomes USD. AutoReturn asks Point of Sale to come back
                // to this app by itself after 3200 ms.
                ChargeRequest chargeRequest = new ChargeRequest.Builder(Amount, CurrencyCode.ValueOf(CurrencySymbol.ToUpper()))
                    .AutoReturn(3200, TimeUnit.Milliseconds)
                    .Note("Mirevio-" + OrderId)
                    .Build();
                chargeRequest.TotalAmount = Amount;
                // The order id goes along as request metadata. Point of Sale returns it with both
                // success and error results, and OnActivityResult reports against that value.
                chargeRequest.RequestMetadata = OrderId;
                chargeRequest.LocationId = LocationId;
                var intent = posClient.CreateChargeIntent(chargeRequest);
                StartActivityForResult(intent, 10);

            }
            catch (ActivityNotFoundException ex)
            {
                // Reached when no app handles the charge intent because Point of Sale is not
                // installed. The alert is shown and the Play Store listing opened, and any failure
                // there is swallowed.
                try
                {
                    LoadingText.Visibility = ViewStates.Gone;
                    JsonConvertionHelper.ShowAlertDialog(this, "Error",
                        "Square Point of Sale is not installed");
                    posClient.OpenPointOfSalePlayStoreListing();
                }
                catch { }
            }
        }

        /// <summary>
        /// Result code -1 is Result.Ok. The else branch at the bottom runs whenever data is null.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (data != null)
            {
                if ((int)resultCode == -1) // Transaction successful
                {
                    // Takes the server and client transaction ids and the metadata set in
                    // StartTransaction; no error string is sent.
                    ChargeRequest.Success success = posClient.ParseChargeSuccess(data);
                    UpdateSquarePaymentOrder(success.RequestMetadata, success.ServerTransactionId, success.ClientTransactionId, null);
                }
                else // Transaction failed or returned without a charge
                {
                    ChargeRequest.Error error = posClient.ParseChargeError(data);
                    // In-progress and cancelled charges are shown only on this screen; every other
                    // error code is reported to the server by its enum name.
                    if (error.Code == ChargeRequest.ErrorCode.TransactionAlreadyInProgress)
                    {
                        var message = "Please complete the current transaction in Point of Sale.";
                        PaymentStatusText.SetTextColor(Color.ParseColor("#c0392a"));
                        PaymentStatusText.Text = "A transaction is already in progress" + System.Environment.NewLine + message;
                        animationView.SetAnimation("failed.json");
                        animationView.PlayAnimation();
                        LoadingText.Visibility = ViewStates.Gone;
                    }
                    else if (error.Code == ChargeRequest.ErrorCode.TransactionCanceled)
                    {
                        PaymentStatusText.SetTextColor(Color.ParseColor("#c0392a"));
                        PaymentStatusText.Text = error.DebugDescription;
                        animationView.SetAnimation("failed.json");
                        animationView.PlayAnimation();
                        LoadingText.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        // The order id comes from the error's metadata, so the failure can be
                        // reported against the right order.
                        UpdateSquarePaymentOrder(error.RequestMetadata, null, null, error.Code.ToString());
                    }
                }
            }
            else // error
            {
                PaymentStatusText.Text = "Square Point of Sale was uninstalled or crashed";
                PaymentStatusText.SetTextColor(Color.ParseColor("#c0392a"));
                animationView.SetAnimation("failed.json");
                animationView.PlayAnimation();
            }
        }

        private void UpdateSquarePaymentOrder(string OrderId, string ServerTransactionId, string ClientTransactionId, string Error)
        {
            // The loading text stays visible until the worker posts either the server result or
            // the exception.
            LoadingText.Visibility = ViewStates.Visible;
            Thread thread = new Thread(() =>
            {
                try
                {
                    // Copies the stored credentials token into TokenHelper.TokenKey before the
                    // server call.
                    TokenHelper.TokenKey = CredentialsService.Token;
                    var result = SquareHelper.UpdateSquarePaymentOrder(OrderId, ServerTransactionId, ClientTransactionId, Error);
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, result.Message, ToastLength.Long).Show();
                        LoadingText.Visibility = ViewStates.Gone;
                        // On success the status turns green with the success animation; on failure
                        // the server's message is shown in red with the failed animation.
                        if (result.IsSuccess)
                        {
                            OkButton.Visibility = ViewStates.Gone;
                            PaymentStatusText.Text = "Payment Done";
                            PaymentStatusText.SetTextColor(Color.ParseColor("#30b552"));
                            animationView.SetAnimation("good_to_go.json");
                            animationView.PlayAnimation();
                            // Only callers that set IsPaymentDetail get Result.Ok back, with
                            // MainApp.IsSquarePayment set first as a shared flag.
                            if (IsPaymentDetail)
                            {
                                MainApp.IsSquarePayment = true;
                                SetResult(Result.Ok);
                                Finish();
                            }
                        }
                        else
                        {
                            PaymentStatusText.Text = result.Message;
                            PaymentStatusText.SetTextColor(Color.ParseColor("#c0392a"));
                            animationView.SetAnimation("failed.json");
                            animationView.PlayAnimation();
                            OkButton.Visibility = ViewStates.Gone;
                        }
                    });
                }
                catch (Exception ex)
                {
                    // On an exception, only a toast with its message appears and the loading text
                    // hides; the status text and animation keep their earlier state.
                    var result = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    RunOnUiThread(() =>
                    {
                        Toast.MakeText(this, ex.Message, ToastLength.Long).Show();
                        LoadingText.Visibility = ViewStates.Gone;

                    });
                }
            });
            thread.Start();
        }
    }
}
