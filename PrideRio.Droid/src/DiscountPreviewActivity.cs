/*
 * Shows one deal, which arrives as JSON in the DealObject intent extra, and lets the user delete
 * it, switch it between enabled and disabled, or set its booking limit. OnCreate runs
 * InitializeComponents before LoadData because LoadData needs the view model, the deal and the
 * views. It also reads the label text, which InitializeComponents sets to OFFER when the Offer
 * extra is true. Each action goes through a confirm or input dialog, then calls the view model on
 * a new thread and reads its IntResult back on the UI thread. LoadingLayout stays visible during
 * the call. A successful delete returns Result.Ok and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Java.Lang;
using static Android.Widget.TextView;
using CheckBox = Android.Widget.CheckBox;

namespace PrideRio.Droid
{
    [Activity(Label = "DiscountPreviewActivity"
        ,Theme = "@android:style/Theme.NoTitleBar"
        )]
    public class DiscountPreviewActivity : Activity
    {
        #region Variables
        /// <summary>
        /// Null when the DealObject extra is missing or empty. LoadData then skips every deal
        /// field.
        /// </summary>
        Deal Deal;
        /// <summary>
        /// Created in InitializeComponents. Its IntResult holds the outcome of the most recent call
        /// and is read after each action.
        /// </summary>
        DealViewModel Vm;
        Button CloseButton;
        Button DisableButton;
        Button DeleteButton;
        Button EditBookingLimitButton;
        ImageView LogoImageView;
        TextView BusinessNameText;
        TextView CodeText;
        TextView CurrencyText;
        TextView DiscountText;
        TextView TermsText;
        TextView AddressText;
        TextView CreatedOnText;
        TextView LabelText;
        TextView DisableText;
        RelativeLayout LoadingLayout;
        RelativeLayout CodeLayout;
        #endregion

        #region Methods

        #region Events
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.lyt_preview_design);
            InitializeComponents();
            LoadData();

            // Close finishes the activity and passes no result.
            CloseButton.Click += (a, b) =>
            {
                Finish();
            };
            DeleteButton.Click += (a, b) =>
            {
                // Delete and Disable share one confirm dialog, and the flag picks which action its
                // confirm button runs.
                ShowMessageDialog(true);
            };
            DisableButton.Click += (a, b) =>
            {
                ShowMessageDialog(false);
            };
            EditBookingLimitButton.Click += (a, b) =>
            {
                // The current UsageLimit is passed as text, so a limit of 0 arrives as "0".
                ShowMessageDialogForBookingLimit(Deal.UsageLimit.ToString());
            };
        }
        /// <summary>
        /// Switches the deal's state: InActiveDeal runs when the deal is enabled, and ActiveDeal
        /// runs otherwise. The choice reads Deal.IsEnabled before the call, and the flag changes
        /// only after a successful result.
        /// </summary>
        void DisableClick()
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                try
                {
                    if (Deal.IsEnabled)
                    { Vm.InActiveDeal(Deal.Id); }
                    else
                    {
                        Vm.ActiveDeal(Deal.Id);
                    }

                }
                catch
                {

                    // After a failure the loader is hidden here, and the thread returns without
                    // reading IntResult.
                    this.RunOnUiThread(() => {
                        LoadingLayout.Visibility = ViewStates.Gone;
                    });
                    return;
                }
                // The local flag flips only when IntResult reports success. The button's icon and
                // color are then set for the new state.
                this.RunOnUiThread(() => {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    if ((Vm.IntResult != null) && (Vm.IntResult.IsSuccess))
                    {
                       
                        if (Deal.IsEnabled)
                        {
                            Deal.IsEnabled = false;
                            DisableButton.SetText(Resource.String.big_circle_check);

                            DisableButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                        }
                        else
                        {
                            Deal.IsEnabled = true;
                            DisableButton.SetText(Resource.String.big_circle_close);
                            DisableButton.SetTextColor(Color.ParseColor("#17a2c4"));
                        }
                        
                    }
                   
                });
            })).Start();
        }
        /// <summary>
        /// Deletes this one deal by passing a one-element id list to Vm.Delete.
        /// </summary>
        void DeleteClick()
        {
            LoadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                try
                {
                    List<int> Ids = new List<int>();
                    Ids.Add(Deal.Id);
                    Vm.Delete(Ids);
                }
                catch
                {
                    // This catch does not return, so the result block below also runs after an
                    // exception.
                    this.RunOnUiThread(() => {
                        LoadingLayout.Visibility = ViewStates.Gone;
                    });
                }
                this.RunOnUiThread(() => {
                    LoadingLayout.Visibility = ViewStates.Gone;

                    if ((Vm.IntResult != null) && (Vm.IntResult.IsSuccess))
                    {
                        // Sets Result.Ok for the activity that started this one, then closes this
                        // screen.
                        this.SetResult(Result.Ok);
                        Finish();
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                    }
                });
                    
            })).Start();
        }
        void LoadData()
        {
            // Loads services before any text is built, because DiscountCouponDescription and
            // ServiceNameString are read from the view model further down.
            Vm.GetAllServices(SQLiteConnection.ConnectionString(),true);
            if ((MainApp.Businessprofile != null) && (!string.IsNullOrEmpty(MainApp.Businessprofile.BusinessName)))
            {
                BusinessNameText.Text = MainApp.Businessprofile.BusinessName;
            }
            if (Deal != null)
            {
                CodeText.Text = Deal.Code;
                // The discount text is picked in order. An offer shows the deal title. A
                // PERCENTAGE deal with value 15 shows "15%". Any other type puts the currency
                // symbol first, so "$" and 15 give "$15".
                if (LabelText.Text == "OFFER")
                {
                    DiscountText.Text = Deal.Title;
                }
                else if (Deal.DiscountType == "PERCENTAGE")
                {
                    DiscountText.Text = Deal.DiscountValue + "%";
                }
                else
                {
                    DiscountText.Text = MainApp.CurrencySymbol + Deal.DiscountValue;
                }
                TermsText.Text = Vm.DiscountCouponDescription(Deal, MainApp.CurrencySymbol);
                // Service names are listed only when the deal names at least one service. A null
                // or empty list shows the all-services text.
                if ((Deal.AppliesOnService != null) && (Deal.AppliesOnService.Count > 0))
                {
                    AddressText.Text = "Applies to " + string.Join(",",Vm.ServiceNameString);
                }
                else
                {
                    AddressText.Text = "Applies to all Services";
                }
                // Two-digit day, abbreviated month name and four-digit year, formatted in the
                // current culture.
                CreatedOnText.Text = Deal.CreatedOn.ToString("dd MMM yyyy"); 
                // A disabled deal gets big_circle_close in blue with the label Enable. An enabled
                // deal gets big_circle_check in gray with the label Disable.
                if (!Deal.IsEnabled)
                {
                    DisableButton.SetText(Resource.String.big_circle_close);
                    DisableButton.SetTextColor(Color.ParseColor("#17a2c4"));
                    DisableText.Text = "Enable";
                }
                else
                {
                    DisableButton.SetText(Resource.String.big_circle_check);
                    DisableButton.SetTextColor(Color.ParseColor("#dfdfdf"));
                    DisableText.Text = "Disable";
                }
                
            }
        }
        /// <summary>
        /// One confirm dialog serves both delete and enable/disable, and IsDelete picks the message
        /// and the action.
        /// </summary>
        void ShowMessageDialog(bool IsDelete)
        {
            Android.App.Dialog dialog = new Android.App.Dialog(this, Resource.Style.Theme_Dialog_Translucent);
            dialog.SetContentView(Resource.Layout.layout_error_dialog);
            dialog.SetCancelable(false);
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (!this.IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch { }
            }
            TextView Message_Box = (TextView)dialog.FindViewById(Resource.Id.txt_dialog);
            // For the toggle, the text follows the current state: an enabled deal asks "Disable
            // Coupon?".
            if(IsDelete)
                  Message_Box.Text = "Delete Coupon?";
            else if(Deal.IsEnabled)
                Message_Box.Text = "Disable Coupon?";
            else
                Message_Box.Text = "Enable Coupon?";

            // The btn_yes view starts the chosen action. The dialog closes right after, while the
            // work continues on its own thread.
            Button No_Button = (Button)dialog.FindViewById(Resource.Id.btn_yes);
            No_Button.Click += (a, b) =>
            {
                if (IsDelete)
                {
                    DeleteClick();
                }
                else
                {
                    DisableClick();
                }
                dialog.Hide();
                dialog.Dismiss();
            };

            // The btn_no view is relabeled CANCEL and only closes the dialog.
            Button Yes_Button = (Button)dialog.FindViewById(Resource.Id.btn_no);
            Yes_Button.Text = "CANCEL";
            Yes_Button.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }
        #endregion
        #region Function
        void InitializeComponents()
        {
            Vm = new DealViewModel();
            RequestedOrientation = ScreenOrientation.Portrait;
            // Clearing TranslucentStatus and adding DrawsSystemBarBackgrounds lets
            // SetStatusBarColor take effect on Lollipop and later.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
            // When this extra is missing or empty, Deal stays null and LoadData leaves the deal
            // fields untouched.
            string deal = Intent.GetStringExtra("DealObject");
            if (!string.IsNullOrEmpty(deal))
            {
                Deal = JsonConvertionHelper.DeserializeObjectOfDeal(deal);
            }
            CloseButton = FindViewById<Button>(Resource.Id.btn_close);
            DisableButton = FindViewById<Button>(Resource.Id.btn_disable);
            DeleteButton = FindViewById<Button>(Resource.Id.btn_delete);
            EditBookingLimitButton = FindViewById<Button>(Resource.Id.btn_editbookinglimit);
            // Delete and Disable use the icomoon icon font, so their text resources render as
            // glyphs.
            CloseButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
            DisableButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            DeleteButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            LogoImageView = FindViewById<ImageView>(Resource.Id.img_logo);
            BusinessNameText = FindViewById<TextView>(Resource.Id.txt_businessname);
            CodeText = FindViewById<TextView>(Resource.Id.txt_code);
            CurrencyText = FindViewById<TextView>(Resource.Id.txt_currency);
            DiscountText = FindViewById<TextView>(Resource.Id.txt_discount);
            TermsText = FindViewById<TextView>(Resource.Id.txt_terms);
            AddressText = FindViewById<TextView>(Resource.Id.txt_address);
            CreatedOnText = FindViewById<TextView>(Resource.Id.txt_createdon);
            LabelText = FindViewById<TextView>(Resource.Id.txt_code_label);
            DisableText = FindViewById<TextView>(Resource.Id.txt_disable);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.progressbar_Layout);
            CodeLayout = FindViewById<RelativeLayout>(Resource.Id.codell);
            // The Offer extra defaults to false. Without it the code area gets the discount
            // background and the label keeps the text from its layout.
            if (Intent.GetBooleanExtra("Offer", false))
            {
                LabelText.Text = "OFFER";
                CodeLayout.SetBackgroundResource(Resource.Drawable.code_offer);
            }
            else
            {
                CodeLayout.SetBackgroundResource(Resource.Drawable.code_discount);
            }
           
        }

       
        /// <summary>
        /// Edits the deal's usage limit in a number-only text box seeded with the current limit.
        /// The new value is applied locally only after the view model reports success.
        /// </summary>
        void ShowMessageDialogForBookingLimit(string message)
        {
            Android.App.Dialog dialog = new Android.App.Dialog(this, Resource.Style.Theme_Dialog_Translucent);
            dialog.SetContentView(Resource.Layout.layout_edittext_dialog);
            dialog.SetCancelable(false);
            EditText Message_Box = (EditText)dialog.FindViewById(Resource.Id.txt_dialog);
            // A limit of 0 starts as an empty box instead of showing 0.
            if (message == "0")
            {
                Message_Box.Text = "";
            }
            else
            {
                Message_Box.Text = message;
            }
            Message_Box.InputType = Android.Text.InputTypes.ClassNumber;
            // Puts the cursor after the seeded text, so a limit of "25" leaves it after the 5.
            Message_Box.SetSelection(Message_Box.Text.Length);
            Message_Box.SetMinLines(1);
            TextView Title_Box = (TextView)dialog.FindViewById(Resource.Id.Title);
            Title_Box.SetTypeface(null, TypefaceStyle.Normal);
            Title_Box.Text = "Set Booking Limit";
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (!IsFinishing)
            {
                dialog.Show();
            }
            Button Yes_Button = (Button)dialog.FindViewById(Resource.Id.btn_yes);
            Yes_Button.Text = "Save";
            // The btn_yes view is relabeled Save and closes the dialog before any work starts.
            Yes_Button.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
                // An empty box saves nothing and the dialog just closes. ClassNumber allows only
                // digits, but a value above int.MaxValue makes Convert.ToInt32 throw inside the
                // try, and that path only hides the loader.
                if (!string.IsNullOrEmpty(Message_Box.Text))
                {
                    LoadingLayout.Visibility = ViewStates.Visible;
                    new System.Threading.Thread(new System.Threading.ThreadStart(delegate
                    {
                        try
                        {
                            Vm.SetDealLimit(Deal.Id, Convert.ToInt32(Message_Box.Text));
                            this.RunOnUiThread(() => {
                                LoadingLayout.Visibility = ViewStates.Gone;
                                if ((Vm.IntResult != null) && (Vm.IntResult.IsSuccess))
                                {
                                    // The text is parsed again here. The local limit and the terms
                                    // text change only after a successful call, so a failure
                                    // leaves the screen showing the old limit.
                                    Deal.UsageLimit = Convert.ToInt32(Message_Box.Text);
                                    TermsText.Text = Vm.DiscountCouponDescription(Deal, MainApp.CurrencySymbol);
                                }
                                else
                                {
                                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                                }
                            });
                        }
                        catch
                        {
                            this.RunOnUiThread(() => {
                                LoadingLayout.Visibility = ViewStates.Gone;
                            });
                        }
                    })).Start();
                }
            };
            // The btn_no view closes the dialog without saving.
            Button No_Button = (Button)dialog.FindViewById(Resource.Id.btn_no);
            No_Button.Click += (a, b) =>
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }
        #endregion
        #endregion
    }
}
