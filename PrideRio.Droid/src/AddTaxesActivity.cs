/*
 * Lets the user add a tax through a form with a name field, a percentage field, a spinner of
 * existing taxes and a save button. OnCreate sets up the window, binds views through
 * InitializeComponents and wires the handlers. Picking a spinner entry fills the percentage box.
 * Save validates the fields, builds a new Tax on the view model and inserts it on a background
 * thread, returning Result.Ok on success, which TaxesListActivtiy uses as its cue to reload.
 * LoadData fills the spinner from Vm.GetTaxes on a worker thread after a connectivity check.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using PrideRio.Core;
using System.Threading;
using Android.Views.InputMethods;
using PrideRio.Core.Data.Models;
using Square.Picasso;
using Android.Content.PM;
using Java.Lang;
using Android.Util;


namespace PrideRio.Droid
{
    [Activity(Label = "AddTaxesActivity", Theme = "@android:style/Theme.NoTitleBar")]

    public class AddTaxesActivity : Activity
    {
        /// <summary>
        /// View model shared by the load and save paths; InitializeComponents gives it an empty
        /// TaxList so the spinner handler indexes a list, not null.
        /// </summary>
        TaxViewModel Vm;

        CustomAdapterForTaxesList CustomAdapter;
        Spinner TaxListSpinner;
        RelativeLayout LoadingLayout;
        RelativeLayout TaxListLayout;
        EditText TaxNameText;
        EditText TaxAmountText;
        Button SaveButton;
        Button BackButton;
        Button ShowListButton;
        /// <summary>
        /// Last spinner choice; it starts as a blank Tax from InitializeComponents so the save
        /// handler can read TaxId before anything is selected.
        /// </summary>
        Core.Data.Models.Tax Tax;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            RequestedOrientation = ScreenOrientation.Portrait;
            // Clearing translucent status and drawing system bar backgrounds lets the status bar
            // color set in InitializeComponents take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            SetContentView(Resource.Layout.popup_inputbox_tax);

            // Must run before the handlers below, which attach to the fields it assigns.
            InitializeComponents();

            BackButton.Click += (a, b) =>
            {
                this.Finish();
            };

            TaxListSpinner.ItemSelected += (sender, e) =>
            {
                // e.Position indexes Vm.TaxList directly, so this relies on the spinner adapter
                // being built from that same list, as LoadData does.
                Tax = Vm.TaxList[e.Position];
                // Only the percentage box is filled; the name box keeps whatever the user typed.
                TaxAmountText.Text = FormatHelper.SetDecimalFormat(Tax.Percentage) + "";
            };

            SaveButton.Click += (a, b) =>
            {
                // Moving focus to the button before hiding the keyboard ends editing in the text
                // fields.
                SaveButton.RequestFocus();

                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(SaveButton.WindowToken, HideSoftInputFlags.None);

                // A name is required only when the current Tax has TaxId 0, as the blank one set
                // at start does; a selected tax with a nonzero id lets an empty name through.
                if (Tax.TaxId == 0 && string.IsNullOrEmpty(TaxNameText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Tax Name");
                    return;
                }
                if (string.IsNullOrEmpty(TaxAmountText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Tax Percentage");
                    return;
                }

                // The overlay stays up until the worker thread posts back, on both the success and
                // the failure path.
                LoadingLayout.Visibility = ViewStates.Visible;

                new System.Threading.Thread(() =>
                {
                    try
                    {
                        // A fresh Tax is built on each save from the text boxes alone; the spinner
                        // choice only affects the name check above.
                        Vm.Tax = new Core.Data.Models.Tax();
                        Vm.Tax.Name = TaxNameText.Text;
                        if (!string.IsNullOrEmpty(TaxAmountText.Text))
                        {
                            // Convert.ToDecimal uses the current culture; text that isn't a number
                            // throws FormatException, which lands in the catch below and only
                            // hides the overlay, with no message.
                            Vm.Tax.Percentage = Convert.ToDecimal(TaxAmountText.Text);
                        }
                        Vm.Tax.isCustom = false;

                        Vm.Insert();

                        // Result handling touches views, so it is posted back to the UI thread.
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;

                            // A null Result reaches the else branch, which shows a general message
                            // instead of reading Message.
                            if (Vm.Result != null && Vm.Result.IsSuccess == true)
                            {
                                // Ok is what TaxesListActivtiy.OnActivityResult checks before
                                // reloading its list.
                                SetResult(Result.Ok);
                                this.Finish();
                            }
                            else
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result != null ? Vm.Result.Message : "Unable to save tax.\n\n Please Try Again.");
                            }
                        });
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception from building or inserting the tax ends here; the overlay
                        // is hidden and the form stays open for another try.
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;

                        });
                    }
                }).Start();
            };
        }

        /// <summary>
        /// Checks connectivity, then calls Vm.GetTaxes and builds the adapter on a worker thread,
        /// assigning it to the spinner on the UI thread. Without a connection it shows an alert and
        /// leaves the spinner as it was.
        /// </summary>
        private void LoadData()
        {
            InternetConnectionDetector cd = new InternetConnectionDetector(Android.App.Application.Context);
            bool isInternetPresent = cd.isConnectingToInternet();

            if (isInternetPresent)
            {
                LoadingLayout.Visibility = ViewStates.Visible;

                new System.Threading.Thread(() =>
                {
                    try
                    {
                        Vm.GetTaxes();

                        // The adapter wraps Vm.TaxList itself, which is what lets the ItemSelected
                        // handler map a position back to a Tax.
                        CustomAdapter = new CustomAdapterForTaxesList(this, Vm.TaxList);

                        RunOnUiThread(() =>
                        {
                            TaxListSpinner.Adapter = CustomAdapter;
                            LoadingLayout.Visibility = ViewStates.Gone;
                        });
                    }
                    catch (System.Exception ex)
                    {
                        // On failure only the overlay is hidden; the spinner keeps any earlier
                        // adapter.
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;

                        });
                    }
                }).Start();
            }
            else
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
        }

        private void InitializeComponents()
        {
            // The view model and placeholder Tax are created before the view lookups so the
            // handlers never meet a null Vm or Tax.
            Vm = new TaxViewModel();
            Vm.TaxList = new List<Core.Data.Models.Tax>();
            Tax = new Core.Data.Models.Tax();

            TaxListSpinner = FindViewById<Spinner>(Resource.Id.spinner_taxlist);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loading_layout);
            TaxListLayout = FindViewById<RelativeLayout>(Resource.Id.taxlist_layout);
            TaxAmountText = FindViewById<EditText>(Resource.Id.textview_taxamount);
            TaxNameText = FindViewById<EditText>(Resource.Id.textview_taxname);
            SaveButton = FindViewById<Button>(Resource.Id.button_save);
            BackButton = FindViewById<Button>(Resource.Id.button_back);
            ShowListButton = FindViewById<Button>(Resource.Id.button_showlist);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            // Window.SetStatusBarColor needs API 21 or later; the call is made only when
            // MainApp.IsLollipop is true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
            }
        }
    }
}
