/*
 * Lets a user create or edit an add-on: a titled set of options with costs, of one selection type,
 * attached to an order or an appointment and limited to chosen services. OnCreate first builds the
 * views and default state in InitializeComponents, then FillData loads an add-on passed in as JSON
 * when one is being edited. The shared addons object and view model are then changed by the type
 * popup through LoadCustomData, by the service picker's reply in OnActivityResult, and last by
 * SaveAddOn. SaveAddOn checks the form, reads each option row into Vm.Items and submits on a
 * background thread. A service-id list holding only 0 is shown as all services.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.Helpers;
using PrideRio.Core.ViewModel;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    /// <summary>
    /// Locked to portrait in OnCreate; the theme hides the system title bar, and the layout
    /// supplies its own toolbar with a close button.
    /// </summary>
    [Activity(Label = "AddAddOnsActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddAddOnsActivity : Activity
    {
        /// <summary>
        /// The add-on being built or edited, shared by FillData, OnActivityResult and SaveAddOn;
        /// InitializeComponents creates it with empty lists, and FillData may replace it with the
        /// deserialized one.
        /// </summary>
        AddOns addons;
        /// <summary>
        /// Holds the rows and selected services collected here; SaveAddOn hands it the add-on and
        /// calls Submit, then reads Result.
        /// </summary>
        public AddOnViewModel Vm;
        public TextView DispalyText;
        public TextView DispalyTextArrowIcon;
        public TextView ServiceTextArrowIcon;
        public TextView ServiceText;
        public TextView NamePointerView;
        public TextView DisplayPointerView;
        public TextView CheckBoxOptionPointerView;
        public EditText CheckBoxOptionText;
        public EditText AddOnsNameText;
        public Button AddMoreButton;
        public Button BackButton;
        public Button AddButton;
        public LinearLayout OptionLayout;
        public RelativeLayout DisplayLayout;
        public RelativeLayout ServiceLayout;
        public RelativeLayout LoadingLayout;
        public RadioButton AppointmentRadioButton;
        public RadioButton OrderRadioButton;
        public View FirstOptionLayout;
        public View SecondOptionLayout;
        /// <summary>
        /// True until a specific set of services is loaded or picked, and true again when the
        /// picker returns every service; it is passed back to the picker on the next visit.
        /// </summary>
        public Boolean IsAllServiceSelected;
        /// <summary>
        /// One of "RADIO", "CHECK BOX" or "LIST", set by LoadCustomData or FillData; it stays null
        /// until a type is chosen, which SaveAddOn rejects.
        /// </summary>
        private String SelectedType;


        /// <summary>
        /// The order matters: InitializeComponents must run before FillData and before the handlers
        /// below, because both use the views, addons and Vm that it creates.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_addonlist);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window.SetSoftInputMode(SoftInput.StateHidden | SoftInput.AdjustResize);
            InitializeComponents();
            FillData();
            // Each focus handler shows that field's pointer icon, starts it 20 px to the left and
            // slides it to 0 over 100 ms; the end actions then nudge it to -10 and back to 0.
            // Losing focus hides the icon again.
            AddOnsNameText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    NamePointerView.Visibility = ViewStates.Visible;
                    NamePointerView.TranslationX = -20;
                    NamePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(NamePointerView));

                }
                else
                {
                    NamePointerView.Visibility = ViewStates.Invisible;
                }

            };
            DisplayLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    DisplayPointerView.Visibility = ViewStates.Visible;
                    DisplayPointerView.TranslationX = -20;
                    DisplayPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(DisplayPointerView));
                }
                else
                {
                    DisplayPointerView.Visibility = ViewStates.Invisible;
                }

            };
            CheckBoxOptionText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    CheckBoxOptionPointerView.Visibility = ViewStates.Visible;
                    CheckBoxOptionPointerView.TranslationX = -20;
                    CheckBoxOptionPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(CheckBoxOptionPointerView));
                }
                else
                {
                    CheckBoxOptionPointerView.Visibility = ViewStates.Invisible;
                }

            };
            // Appends an empty, deletable option row below the existing ones.
            AddMoreButton.Click += delegate (object a, EventArgs b)
             {
                 AddDynamicView(null);
             };
            // Opens the service picker with request code 0, which OnActivityResult matches; when
            // the add-on has a ServiceIds list, the current selection goes along as JSON so the
            // picker can show it.
            ServiceText.Click += delegate (object a, EventArgs b)
            {
                Intent intent = new Intent(this, typeof(ServiceMultiSelectionActivity));
                intent.PutExtra("IsAddOns", true);
                if (addons.ServiceIds != null)
                {
                    intent.PutExtra("IsAllServiceSelected", IsAllServiceSelected);
                    intent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfAddOns(addons));
                }
                StartActivityForResult(intent, 0);
            };
            BackButton.Click += delegate (object a, EventArgs b)
             {
                 Finish();
             };
            AddButton.Click += delegate (object a, EventArgs b)
             {
                 SaveAddOn();
             };
        }
        /// <summary>
        /// Validates in this order: type, name, each row's cost, then services. The first failure
        /// shows an alert and returns with nothing submitted.
        /// </summary>
        private void SaveAddOn()
        {
            // Cleared first so that a save retried after an alert or a failed submit does not add
            // the rows a second time.
            Vm.Items.Clear();
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(AddOnsNameText.WindowToken, 0);
            // The rows are collected into Vm.Items, not here; addons.Items is sent as a new empty
            // list.
            addons.Items = new System.Collections.Generic.List<Item>();
            addons.Title = AddOnsNameText.Text.Trim();
            // The radio pair gives one of two AttachOn values; FillData sets the checked button
            // from the same strings.
            if (OrderRadioButton.Checked)
            {
                addons.AttachOn = "Order";
            }
            else
            {
                addons.AttachOn = "Appointment";
            }
            addons.Type = SelectedType;
            // SelectedType is null until the popup or FillData sets it, so a new add-on with no
            // type chosen stops here.
            if (String.IsNullOrEmpty(addons.Type))
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select Type");
                return;
            }
            if (String.IsNullOrEmpty(addons.Title))
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Name");
                return;
            }
            // Index 0 of OptionLayout is FirstOptionLayout, whose button is the "+" AddMoreButton,
            // and index 1 is SecondOptionLayout; every row is read, these two and those added
            // later by AddDynamicView.
            for (int i = 0; i < OptionLayout.ChildCount; i++)
            {
                // Each child is cast to LinearLayout, so every row inflated from AddOnOptionItems
                // must have a LinearLayout root.
                LinearLayout OptionLayouts = (LinearLayout)OptionLayout.GetChildAt(i);
                EditText OptionText = OptionLayouts.FindViewById<EditText>(Resource.Id.optionnameText);
                EditText OptionCostText = OptionLayouts.FindViewById<EditText>(Resource.Id.optioncostText);
                Item item = new Item();
                // A row with an empty name or cost still produces an Item; those properties just
                // stay at their defaults.
                if (!String.IsNullOrEmpty(OptionText.Text))
                {
                    item.Title = OptionText.Text;
                }
                if (!String.IsNullOrEmpty(OptionCostText.Text))
                {
                    // A cost that is not a number in the current culture stops the save with an
                    // alert instead of being taken.
                    if (!decimal.TryParse(OptionCostText.Text, out decimal cost))
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter a valid cost");
                        return;
                    }
                    item.Cost = cost;
                }
                // Example: the two fixed rows plus one added with "+" give three Items, in
                // on-screen order, whether or not they were filled in.
                Vm.Items.Add(item);
            }
            // The label reads "SELECT …" only after the picker returned no services, so this
            // catches an explicitly empty selection.
            if (ServiceText.Text == "SELECT " + MainApp.BusinessSetting.ServiceAlias.plural)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select " + MainApp.BusinessSetting.ServiceAlias.plural);
                return;
            }
            // An empty list is saved as a single 0, the value that FillData and OnActivityResult
            // show as all services.
            if (addons.ServiceIds.Count == 0)
            {
                addons.ServiceIds.Add(0);
            }
            Vm.AddOn = addons;
            LoadingLayout.Visibility = ViewStates.Visible;
            // Submit runs off the UI thread with the loading overlay shown; every view change
            // afterwards goes through RunOnUiThread.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    Vm.Submit();
                }
                catch
                {
                    // An exception from Submit hides the overlay, shows a generic alert and leaves
                    // the form open as it was, so the user can try again.
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Unable to save. Please try again.");
                    });
                    return;
                }
                // This block runs only when Submit returned, so the outcome comes from the
                // Vm.Result it set.
                RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    if (!Vm.Result.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        return;
                    }
                    // On success the caller gets Result.Ok and this screen closes; the intent
                    // carries no extras.
                    Intent intent = new Intent(Android.App.Application.Context, typeof(AddOnsListActivity));
                    SetResult(Result.Ok, intent);
                    Finish();
                });
            })).Start();
        }
        /// <summary>
        /// Runs only in edit mode: with no "AddOnsObject" extra, or one that gives null, the
        /// defaults from InitializeComponents stay.
        /// </summary>
        private void FillData()
        {
            var abc = this.Intent.GetStringExtra("AddOnsObject");
            if (!String.IsNullOrEmpty(abc))
            {
                // From here on, addons is the deserialized object rather than the one
                // InitializeComponents created, so its Items and ServiceIds can be null until
                // checked below.
                addons = JsonConvertionHelper.DeserializeObjectOfAddOns(abc);
                if (addons != null)
                {
                    AddButton.Text = "Update";
                    // Each stored id becomes a Service holding only an Id in Vm.ServiceList. A
                    // non-empty list, even [0], sets IsAllServiceSelected to false.
                    if (addons.ServiceIds != null)
                    {
                        if (addons.ServiceIds.Count > 0)
                        {
                            foreach (var item in addons.ServiceIds)
                            {
                                Vm.ServiceList.Add(new Service() { Id = item });
                            }
                            IsAllServiceSelected = false;
                        }
                    }
                    // An add-on without a ServiceIds list gets an empty one, read below and on save.
                    addons.ServiceIds = addons.ServiceIds ?? new System.Collections.Generic.List<int>();
                    // Example: ids [4, 7] show "ASK ON 2" and the plural alias; an empty list
                    // shows a count of 0 and is saved as [0].
                    ServiceText.Text = "ASK ON " + addons.ServiceIds.Count + " " + MainApp.BusinessSetting.ServiceAlias.plural;
                    AddOnsNameText.Text = addons.Title;
                    // A single 0 overrides the count label, so [0] reads "ASK ON ALL" instead of
                    // "ASK ON 1".
                    if (addons.ServiceIds.Count == 1 && addons.ServiceIds[0] == 0)
                    {
                        ServiceText.Text = "ASK ON ALL " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                    // The stored type picks the label and calls LoadCustomData with the position
                    // that sets the same SelectedType. An unknown type leaves SelectedType null
                    // and the option rows hidden.
                    if (addons.Type == "CHECK BOX")
                    {
                        SelectedType = "CHECK BOX";
                        DispalyText.Text = "MULTIPLE SELECTION";
                        LoadCustomData(1);
                    }
                    if (addons.Type == "LIST")
                    {
                        SelectedType = "LIST";
                        DispalyText.Text = "LIST";
                        OptionLayout.Visibility = ViewStates.Visible;
                        LoadCustomData(2);
                    }
                    if (addons.Type == "RADIO")
                    {
                        SelectedType = "RADIO";
                        DispalyText.Text = "SINGLE SELECTION";
                        OptionLayout.Visibility = ViewStates.Visible;
                        LoadCustomData(0);
                    }
                    if (addons.AttachOn == "Order")
                    {
                        OrderRadioButton.Checked = true;
                    }
                    else
                    {
                        AppointmentRadioButton.Checked = true;
                    }
                    // The first two items go into the fixed rows and any others into new rows.
                    // Example: 4 items fill both fixed rows and add 2 deletable ones. Costs are
                    // written with ToString, which SaveAddOn parses back in the same culture.
                    if (addons.Items != null)
                    {
                        if (addons.Items.Count > 0)
                        {
                            if (addons.Items.Count == 1)
                            {
                                EditText OptionText = FirstOptionLayout.FindViewById<EditText>(Resource.Id.optionnameText);
                                EditText OptionCostText = FirstOptionLayout.FindViewById<EditText>(Resource.Id.optioncostText);
                                OptionText.Text = addons.Items[0].Title;
                                OptionCostText.Text = (addons.Items[0].Cost).ToString();
                                if (addons.Type == "CHECK BOX")
                                {
                                    CheckBoxOptionText.Text = (addons.Items[0].Cost).ToString();
                                }
                            }
                            else if (addons.Items.Count == 2)
                            {
                                EditText FirstOptionText = FirstOptionLayout.FindViewById<EditText>(Resource.Id.optionnameText);
                                EditText FirstOptionCostText = FirstOptionLayout.FindViewById<EditText>(Resource.Id.optioncostText);
                                FirstOptionText.Text = addons.Items[0].Title;
                                FirstOptionCostText.Text = (addons.Items[0].Cost).ToString();

                                EditText SecondOptionText = SecondOptionLayout.FindViewById<EditText>(Resource.Id.optionnameText);
                                EditText SecondOptionCostText = SecondOptionLayout.FindViewById<EditText>(Resource.Id.optioncostText);
                                SecondOptionText.Text = addons.Items[1].Title;
                                SecondOptionCostText.Text = (addons.Items[1].Cost).ToString();
                            }
                            else if (addons.Items.Count > 2)
                            {
                                // The third and later items need rows that do not exist yet, so
                                // they come from AddDynamicView, in order.
                                EditText FirstOptionText = FirstOptionLayout.FindViewById<EditText>(Resource.Id.optionnameText);
                                EditText FirstOptionCostText = FirstOptionLayout.FindViewById<EditText>(Resource.Id.optioncostText);
                                FirstOptionText.Text = addons.Items[0].Title;
                                FirstOptionCostText.Text = (addons.Items[0].Cost).ToString();

                                EditText SecondOptionText = SecondOptionLayout.FindViewById<EditText>(Resource.Id.optionnameText);
                                EditText SecondOptionCostText = SecondOptionLayout.FindViewById<EditText>(Resource.Id.optioncostText);
                                SecondOptionText.Text = addons.Items[1].Title;
                                SecondOptionCostText.Text = (addons.Items[1].Cost).ToString();

                                for (int i = 2; i < addons.Items.Count; i++)
                                {
                                    AddDynamicView(addons.Items[i]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inflates one option row, gives it a "-" button that removes it, appends it to
        /// OptionLayout, and fills in the item's title and cost when one is given. A null item
        /// leaves the row blank.
        /// </summary>
        private void AddDynamicView(Item item)
        {
            LinearLayout GiftLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.AddOnOptionItems, null, true);
            Button DeleteButton = GiftLayout.FindViewById<Button>(Resource.Id.DeleteButton);
            DeleteButton.Text = "-";
            // The listener holds OptionLayout, the container the row is removed from.
            DeleteButton.SetOnClickListener(new DeleteButtonClick(OptionLayout));
            OptionLayout.AddView(GiftLayout);
            if (item != null)
            {
                EditText OptionText = GiftLayout.FindViewById<EditText>(Resource.Id.optionnameText);
                EditText OptionCostText = GiftLayout.FindViewById<EditText>(Resource.Id.optioncostText);
                OptionText.Text = item.Title;
                OptionCostText.Text = (item.Cost).ToString();
            }
        }
        /// <summary>
        /// Click listener for a dynamic row's "-" button. It removes the button's parent view from
        /// the container it was given.
        /// </summary>
        private class DeleteButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            LinearLayout GiftLayout;
            public DeleteButtonClick(LinearLayout GiftLayout)
            {
                this.GiftLayout = GiftLayout;
            }
            /// <summary>
            /// Depends on the button being a direct child of the row's root LinearLayout; the cast
            /// fails if the button sits elsewhere in the row.
            /// </summary>
            public void OnClick(View v)
            {
                LinearLayout vwParentRow = (LinearLayout)v.Parent;
                GiftLayout.RemoveView(vwParentRow);
            }
        }
        /// <summary>
        /// Creates the model objects and finds the views, sets up the type popup, and adds the two
        /// fixed option rows. OptionLayout is hidden until a type is chosen.
        /// </summary>
        private void InitializeComponents()
        {
            // A new add-on starts with empty Items and ServiceIds, and IsAllServiceSelected is
            // true, which matches the "ASK ON ALL" label set below.
            Vm = new AddOnViewModel();
            addons = new AddOns();
            addons.Items = new System.Collections.Generic.List<Item>();
            addons.ServiceIds = new System.Collections.Generic.List<int>();
            Vm.ServiceList = new System.Collections.Generic.List<Service>();
            Vm.Items = new System.Collections.Generic.List<Item>();
            IsAllServiceSelected = true;
            CheckBoxOptionPointerView = FindViewById<TextView>(Resource.Id.AddonsCheckBoxtextPointer);
            NamePointerView = FindViewById<TextView>(Resource.Id.AddonsNametextPointer);
            DisplayPointerView = FindViewById<TextView>(Resource.Id.addonsdisplaythreepointer);
            ServiceTextArrowIcon = FindViewById<TextView>(Resource.Id.addonsservicetextpointer);
            ServiceText = FindViewById<TextView>(Resource.Id.addonsservicetext);
            // font is a field initializer, so it is already loaded when the constructor finishes,
            // before OnCreate reaches this line.
            ServiceTextArrowIcon.Typeface = font;
            DispalyTextArrowIcon = FindViewById<TextView>(Resource.Id.AddOnsTypeDisplaytextpointer);
            DispalyTextArrowIcon.Typeface = font;
            DispalyText = FindViewById<TextView>(Resource.Id.AddOnsTypeDisplayText);
            CheckBoxOptionText = FindViewById<EditText>(Resource.Id.AddonsCheckBoxText);
            CheckBoxOptionText.FocusableInTouchMode = true;
            AddOnsNameText = FindViewById<EditText>(Resource.Id.AddOnsNameText);
            AddOnsNameText.FocusableInTouchMode = true;
            OrderRadioButton = FindViewById<RadioButton>(Resource.Id.orderradiobutton);
            AppointmentRadioButton = FindViewById<RadioButton>(Resource.Id.appradiobutton);
            // Appointment is the default attachment; FillData switches to Order only when the
            // stored add-on says so.
            AppointmentRadioButton.Checked = true;
            AddButton = FindViewById<Button>(Resource.Id.Savebutton);
            ServiceLayout = FindViewById<RelativeLayout>(Resource.Id.addonsserviceRelativelayout);
            DisplayLayout = FindViewById<RelativeLayout>(Resource.Id.addonsdisplay);
            DisplayLayout.RequestFocus();
            DisplayLayout.FocusableInTouchMode = true;
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            CheckBoxOptionPointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            NamePointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            DisplayPointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            // The popup shows each option's text. Its position goes to LoadCustomData, which reads
            // 0, 1 and 2 as radio, check box and list.
            var alllist = FilterHelper.GetAddonTypeOption();
            var arrayspinner1 = alllist.Select(x => x.Option).ToList();
            ArrayAdapter<string> listAdapter = new ArrayAdapter<string>(this, Resource.Layout.filldowntext_items, Resource.Id.TheTextView, arrayspinner1);
            ListPopupWindow listPopupWindow = new ListPopupWindow(this);
            listPopupWindow.SetAdapter(listAdapter);
            listPopupWindow.VerticalOffset = 4;
            listPopupWindow.AnchorView = DisplayLayout;
            listPopupWindow.Modal = true;
            DispalyText.Hint = "Type";
            ServiceText.Text = "ASK ON ALL " + MainApp.BusinessSetting.ServiceAlias.plural;
            // The position sets SelectedType and shows the rows; the label then shows the chosen
            // text from the same list.
            listPopupWindow.ItemClick += (sender, e) =>
            {
                LoadCustomData(e.Position);
                DispalyText.Text = arrayspinner1[e.Position];
                listPopupWindow.Dismiss();
            };
            DispalyText.Click += delegate (object a, EventArgs b)
            {
                DisplayLayout.RequestFocus();
                DisplayLayout.FocusableInTouchMode = true;
                listPopupWindow.Show();
            };
            DisplayLayout.Click += delegate (object a, EventArgs b)
            {
                DisplayLayout.RequestFocus();
                DisplayLayout.FocusableInTouchMode = true;
                listPopupWindow.Show();
            };
            OptionLayout = FindViewById<LinearLayout>(Resource.Id.AddOnsOptionLayout);
            // The first fixed row turns its delete button into the "+" AddMoreButton, so it cannot
            // be removed.
            FirstOptionLayout = LayoutInflater.Inflate(Resource.Layout.AddOnOptionItems, null, true);
            AddMoreButton = FirstOptionLayout.FindViewById<Button>(Resource.Id.DeleteButton);
            AddMoreButton.Text = "+";
            AddMoreButton.TextSize = 14;
            OptionLayout.AddView(FirstOptionLayout);
            // The second fixed row hides its button. These two rows are always the first two
            // children of OptionLayout, which SaveAddOn and FillData rely on.
            SecondOptionLayout = LayoutInflater.Inflate(Resource.Layout.AddOnOptionItems, null, true);
            Button DeleteButton = SecondOptionLayout.FindViewById<Button>(Resource.Id.DeleteButton);
            DeleteButton.Visibility = ViewStates.Invisible;
            OptionLayout.AddView(SecondOptionLayout);

            TextView title = FindViewById<TextView>(Resource.Id.toolbar_title);
            title.Text = "Add-On";

            BackButton = FindViewById<Button>(Resource.Id.closebutton);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            RelativeLayout toolbar = FindViewById<RelativeLayout>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(Color.Transparent);
            // CheckBoxOptionText starts hidden, and every branch of LoadCustomData keeps it
            // hidden.
            CheckBoxOptionText.Visibility = ViewStates.Gone;
            OptionLayout.Visibility = ViewStates.Gone;
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }

        }
        /// <summary>
        /// Each of positions 0, 1 and 2 shows the option rows, keeps the single check-box field
        /// hidden and records the type string. Any other position changes nothing.
        /// </summary>
        private void LoadCustomData(int position)
        {
            if (position == 0) //RADIO
            {
                CheckBoxOptionText.Visibility = ViewStates.Gone;
                OptionLayout.Visibility = ViewStates.Visible;
                SelectedType = "RADIO";
            }
            if (position == 1) // CHECK_BOX
            {
                CheckBoxOptionText.Visibility = ViewStates.Gone;
                OptionLayout.Visibility = ViewStates.Visible;
                SelectedType = "CHECK BOX";
            }
            if (position == 2) //LIST
            {
                CheckBoxOptionText.Visibility = ViewStates.Gone;
                OptionLayout.Visibility = ViewStates.Visible;
                SelectedType = "LIST";
            }
        }

        /// <summary>
        /// Takes the service picker's reply. resultCode is not checked; a reply with no data, or no
        /// "ObjectString" extra, leaves the selection unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Request code 0 is the one used when the picker is started from ServiceText.
            if (requestCode == 0 && data != null)
            {
                string jsonBusiness = data.GetStringExtra("ObjectString");
                if (!string.IsNullOrEmpty(jsonBusiness))
                {
                    var files = JsonConvertionHelper.DeserializeObjectOfServiceSearchViewModel(jsonBusiness);
                    // The picked services replace the add-on's ids and Vm.ServiceList.
                    // IsAllServiceSelected is false unless the check below finds every service
                    // picked.
                    addons.ServiceIds = files.ServiceSelectedList.Select(x => x.Id).ToList();
                    IsAllServiceSelected = false;
                    Vm.ServiceList = files.ServiceSelectedList;
                    if (files.ServiceSelectedList.Count > 0)
                    {
                        ServiceText.Text = "ASK ON " + files.ServiceSelectedList.Count + " " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                    else
                    {
                        ServiceText.Text = "SELECT " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                    // When every listed service was picked, the ids collapse to [0]. Example: 5 of
                    // 5 picked gives [0] and "ASK ON ALL"; 3 of 5 gives three ids and "ASK ON 3".
                    // An empty list with nothing picked also counts as all.
                    if (files.ServiceList.Count == files.ServiceSelectedList.Count)
                    {
                        IsAllServiceSelected = true;
                        addons.ServiceIds.Clear();
                        addons.ServiceIds.Add(0);
                        ServiceText.Text = "ASK ON ALL " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                }
            }
        }
        /// <summary>
        /// Icon font for the service and type arrow icons, loaded through the application context.
        /// </summary>
        private Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        /// <summary>
        /// End action for the pointer slide-in: it moves the icon to -10 over 100 ms, then hands
        /// off to PointerEndAnimation2.
        /// </summary>
        class PointerEndAnimation1 : Java.Lang.Object, Java.Lang.IRunnable
        {
            TextView layout;
            public PointerEndAnimation1(TextView layout)
            {
                this.layout = layout;
            }

            public void Run()
            {
                layout.Animate().TranslationXBy(0).TranslationX(-10).SetDuration(100).WithEndAction(new PointerEndAnimation2(layout));
            }
        }
        /// <summary>
        /// Last step of the pointer nudge: it moves the icon back to 0 over 100 ms, with no further
        /// end action.
        /// </summary>
        class PointerEndAnimation2 : Java.Lang.Object, Java.Lang.IRunnable
        {
            TextView layout;
            public PointerEndAnimation2(TextView layout)
            {
                this.layout = layout;
            }

            public void Run()
            {
                layout.Animate().TranslationXBy(-10).TranslationX(0).SetDuration(100);
            }
        }
    }
}
