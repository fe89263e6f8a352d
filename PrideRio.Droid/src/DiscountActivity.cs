/*
 * One activity serves as both the deal list and the add form, chosen by the "Add" extra before the
 * layout is set. The form path returns early from OnCreate, so list fields stay null on the form
 * and form fields stay null on the list. The list loads on a worker thread and reloads when the
 * preview or the form answers Ok; both are started with request code 0. The form keeps its draft
 * in Vm.Deal. The type button, title, week days and the two pickers (request codes 1 and 2) update
 * the draft and redraw the terms. Save sends the draft, then answers Ok to the list that opened
 * the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// The deals of one type: discount coupons, or offers when the "Offer" extra is set. A deal
    /// opens its preview, where it can be disabled, limited or deleted. With the "Add" extra set, the
    /// screen is the form that creates a deal of that type.
    /// </summary>
    [Activity(Label = "DiscountActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class DiscountActivity : Activity
    {
        /// <summary>
        /// Carries DealList and NextUrl for the list, and Deal, WeekDayList and Result for the
        /// form. Worker threads write it and the UI thread reads it after they post back.
        /// </summary>
        public DealViewModel Vm;
        private CustomAdapterForDiscountList _customAdapter;
        private ListView _discountListView;
        private Button _backButton, _getMoreButton, _typeButton;
        private TextView _headerLabel, _emptyView, _termsText;
        private EditText _codeText, _valueText, _titleText;
        private ListView _weekDayListView;
        private RelativeLayout _loadingLayout;
        /// <summary>
        /// IsOffer picks the type string "OFFER" or "DISCOUNT" used for both loading and creating
        /// deals. IsAdd picks which layout and which setup run.
        /// </summary>
        private bool IsOffer, IsAdd;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            IsAdd = Intent.GetBooleanExtra("Add", false);
            SetContentView(IsAdd ? Resource.Layout.DiscountLayout : Resource.Layout.DiscountListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new DealViewModel();
            IsOffer = Intent.GetBooleanExtra("Offer", false);
            if (IsAdd)
            {
                InitializeForm();
                return;
            }
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _headerLabel = FindViewById<TextView>(Resource.Id.headerLabel);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _discountListView = FindViewById<ListView>(Resource.Id.DiscountListView);
            _getMoreButton = FindViewById<Button>(Resource.Id.GetMoreButton);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            _headerLabel.Text = IsOffer ? "Offers" : "Discount Coupons";
            _emptyView.Text = IsOffer ? "No Offers" : "No Discount Coupons";
            // Stays hidden until a load reports a non-empty NextUrl.
            _getMoreButton.Visibility = ViewStates.Gone;

            _backButton.Click += delegate
            {
                Finish();
            };

            // Calls the same load as the first page; which page comes back rests on Vm.NextUrl,
            // which OnActivityResult clears to start over.
            _getMoreButton.Click += delegate
            {
                LoadDeals();
            };

            // The form is this same activity with "Add" set, carrying over the deal type. It
            // answers on request code 0 like the preview, so either one triggers a reload.
            FindViewById<Button>(Resource.Id.AddButton).Click += delegate
            {
                var intent = new Intent(this, typeof(DiscountActivity));
                intent.PutExtra("Offer", IsOffer);
                intent.PutExtra("Add", true);
                StartActivityForResult(intent, 0);
            };

            _discountListView.ItemClick += (sender, e) =>
            {
                var intent = new Intent(this, typeof(DiscountPreviewActivity));
                // The tapped deal goes to the preview as JSON, so the preview works on a copy; the
                // list changes only after it answers Ok and reloads.
                intent.PutExtra("DealObject", JsonConvertionHelper.SerializeObjectOfDeal(_customAdapter[e.Position]));
                intent.PutExtra("Offer", IsOffer);
                StartActivityForResult(intent, 0);
            };

            LoadDeals();
        }

        /// <summary>
        /// On failure only the alert is shown: the adapter, empty view and Get More button keep
        /// their previous state. On success the adapter is rebuilt from DealList (an empty list
        /// when it is null).
        /// </summary>
        private void LoadDeals()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            Thread thread = new Thread(delegate ()
            {
                string message = null;
                try
                {
                    Vm.GetAllDeals(IsOffer ? "OFFER" : "DISCOUNT");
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
                        return;
                    }
                    _customAdapter = new CustomAdapterForDiscountList(this, Vm.DealList ?? new List<Deal>(), Vm);
                    _discountListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                    _getMoreButton.Visibility = string.IsNullOrEmpty(Vm.NextUrl) ? ViewStates.Gone : ViewStates.Visible;
                });
            });
            thread.Start();
        }

        /// <summary>
        /// The form: a new deal of the list's type, enabled from today and never expiring (the list
        /// shows 1 Jan 2070 as "Never"), for any service, staff and day until some are chosen. The
        /// terms text shows the deal as the preview will.
        /// </summary>
        private void InitializeForm()
        {
            Vm.Deal.Type = IsOffer ? "OFFER" : "DISCOUNT";
            Vm.Deal.DiscountType = "PERCENTAGE";
            Vm.Deal.IsEnabled = true;
            Vm.Deal.StartDateTime = DateTime.Today;
            // With ExpiresOn at midnight on 1 Jan 2070, EndDateTime comes out one minute earlier:
            // 31 Dec 2069, 23:59.
            Vm.Deal.ExpiresOn = new DateTime(2070, 1, 1);
            Vm.Deal.EndDateTime = Vm.Deal.ExpiresOn.AddMinutes(-1);
            Vm.WeekDayList = new WeekdayViewModel().GetWeekdayList();
            // Runs here on the UI thread, unlike the list's load, before any view of the form is
            // looked up.
            Vm.GetAllServices(SQLiteConnection.ConnectionString(), true);
            _codeText = FindViewById<EditText>(Resource.Id.CouponTypeText);
            _valueText = FindViewById<EditText>(Resource.Id.DiscountValueText);
            _typeButton = FindViewById<Button>(Resource.Id.DiscountType);
            _titleText = FindViewById<EditText>(Resource.Id.DiscountTitleText);
            _termsText = FindViewById<TextView>(Resource.Id.DiscountDescriptionText);
            _weekDayListView = FindViewById<ListView>(Resource.Id.WeekDayLayout);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            // Starts on % to match the PERCENTAGE type set above; the click handler keeps the
            // label and the type in step.
            _typeButton.Text = "%";
            _weekDayListView.Adapter = new CustomAdapterForWeekDay(this, Vm.WeekDayList);

            // The value is a percentage or an amount off in the business's currency.
            _typeButton.Click += delegate
            {
                Vm.Deal.DiscountType = Vm.Deal.DiscountType == "PERCENTAGE" ? "AMOUNT" : "PERCENTAGE";
                _typeButton.Text = Vm.Deal.DiscountType == "PERCENTAGE" ? "%" : MainApp.CurrencySymbol;
            };
            // Every keystroke copies the title into the draft and redraws the terms.
            _titleText.TextChanged += delegate
            {
                Vm.Deal.Title = _titleText.Text;
                ShowTerms();
            };
            // The whole draft is sent because OnActivityResult replaces Vm.Deal with the deal the
            // picker returns, not just its services.
            FindViewById<TextView>(Resource.Id.ForServiceText).Click += delegate
            {
                var intent = new Intent(this, typeof(ServiceMultiSelectionActivity));
                intent.PutExtra("IsDeal", true);
                intent.PutExtra("DealObjectString", JsonConvertionHelper.SerializeObjectOfDeal(Vm.Deal));
                StartActivityForResult(intent, 1);
            };
            FindViewById<TextView>(Resource.Id.ByStaffText).Click += delegate
            {
                // The staff picker is sent nothing from the draft, and its answer overwrites
                // AppliesOnStaff.
                StartActivityForResult(new Intent(this, typeof(StaffMultiSelectionActivity)), 2);
            };
            _weekDayListView.ItemClick += (sender, e) =>
            {
                Vm.WeekDayList[e.Position].IsSelected = !Vm.WeekDayList[e.Position].IsSelected;
                // BYDAY is rebuilt from every selected day after each toggle, so it follows the
                // week list's order, not the tap order. Unselecting all days leaves it empty.
                Vm.Deal.BYDAY = Vm.WeekDayList.Where(d => d.IsSelected).Select(d => d.Title).ToList();
                ((CustomAdapterForWeekDay)_weekDayListView.Adapter).NotifyDataSetChanged();
                ShowTerms();
            };
            FindViewById<Button>(Resource.Id.SaveButton).Click += delegate
            {
                SaveDeal();
            };
            // Draws the terms once so the text is there before any edit.
            ShowTerms();
        }

        private void ShowTerms()
        {
            _termsText.Text = Vm.DiscountCouponDescription(Vm.Deal, MainApp.CurrencySymbol);
        }

        /// <summary>
        /// Sends the deal with the code and value as typed; the server's answer decides. On success the
        /// list gets Ok and loads again.
        /// </summary>
        private void SaveDeal()
        {
            decimal value;
            // A value that fails to parse, such as an empty field, leaves value at 0, and the deal
            // is still sent. Parsing uses the device's current culture.
            decimal.TryParse(_valueText.Text, out value);
            // Only the code is trimmed; the title goes as typed.
            Vm.Deal.Code = _codeText.Text.Trim();
            Vm.Deal.DiscountValue = value;
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(delegate ()
            {
                string message = null;
                try
                {
                    Vm.Insert();
                    // A refusal from the server takes the same path as an exception: an alert,
                    // with the form left open.
                    message = Vm.Result.IsSuccess ? null : Vm.Result.Message;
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
                        return;
                    }
                    // Ok makes the list that opened this form reload from the first page.
                    SetResult(Result.Ok);
                    Finish();
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The preview and the form answer Ok after a change; the list starts again from the first page.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                Vm.NextUrl = null;
                LoadDeals();
            }
            // The service picker hands back the whole deal with its services; the staff picker its view model.
            if (requestCode == 1 && resultCode == Result.Ok)
            {
                Vm.Deal = JsonConvertionHelper.DeserializeObjectOfDeal(data.GetStringExtra("DealString"));
                ShowTerms();
            }
            if (requestCode == 2 && resultCode == Result.Ok)
            {
                // Keeps only the Id and Name of each selected staff member and replaces any
                // earlier selection.
                Vm.Deal.AppliesOnStaff = JsonConvertionHelper.DeserializeObjectOfStaffSearchViewModel(data.GetStringExtra("ObjectString")).StaffSelectedList.Select(s => new CollectionModel { Id = s.Id, Name = s.Name }).ToList();
                ShowTerms();
            }
        }
    }
}
