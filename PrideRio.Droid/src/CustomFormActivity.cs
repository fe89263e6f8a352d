/*
 * Builds a data-entry form at run time from a list of field definitions carried in a
 * JSON-serialized appointment view model, checks the required fields on save, and returns the
 * updated model to the calling screen. OnCreate sets up the window, deserializes the model from
 * the intent, and has CreateCustomView append one view per field to a single LinearLayout. On
 * save, SetValue copies what the user entered back into the field list by child position. The two
 * list-style field types get their values from ItemClickListener instead, when an option is
 * picked. If every required field passes, the model is serialized again and handed back as the
 * activity result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Newtonsoft.Json;
using Android.Views.InputMethods;
using System.Globalization;
using Android.Provider;
using Android.Graphics.Drawables;

using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;


namespace PrideRio.Droid
{
    [Activity(Label = "Custom Form", Theme = "@style/MaterialLightTheme")]
    public class CustomFormActivity : Activity

    {
        /// <summary>
        /// Shared scratch holder for the type being handled; CreateCustomView and SetValue both
        /// overwrite it for each item, so after either call it holds the last item's type.
        /// </summary>
        public CustomFormType customFormType;
        public AppointmentCreateViewModel Vm;
        /// <summary>
        /// Set to true just before an alert returns from the save handler, and back to false by
        /// each checked field that passes; the result is sent only when it is false after the loop.
        /// </summary>
        public bool isEmpty;
        public static int selectedPosition;
        /// <summary>
        /// Next id given to a created checkbox, starting at 0, so checkboxes get 0, 1, 2 in form
        /// order.
        /// </summary>
        int index;
        LinearLayout _linearLayout;
        RelativeLayout _backButtonLayout;
        TextView _heading;
        /// <summary>
        /// Each of these holds only the most recently created box of its type; SetValue reads
        /// values through the layout's children, not through these fields.
        /// </summary>
        EditText _nameText;
        EditText _addressText;
        EditText _dateText;
        EditText _numberText;
        Spinner spinner;
        /// <summary>
        /// Outcome of the date check last run by SetValue; the save handler runs its own check with
        /// IsValid.
        /// </summary>
        public bool isvalid;
        Button _saveButton, _backButton, saveButton;
        /// <summary>
        /// The field definitions, in the same order as the views built from them; SetValue relies
        /// on child i of the layout belonging to item i.
        /// </summary>
        List<CustomFormMaster> _cutomFormList;
        /// <summary>
        /// Used by the DropDown and Picker rows to hide the soft keyboard before their option list
        /// opens.
        /// </summary>
        InputMethodManager mgr;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Must run first: it calls RequestWindowFeature before SetContentView, as Android
            // requires. It also finds the layout the form is built into and gives Vm a fresh
            // model, so Vm is not null when the intent carries no model.
            InitializeComponents();
            mgr = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // The caller passes the model as JSON under this key; the result goes back under a
            // different key, object1.
            string vmObjectString = Intent.GetStringExtra("ObjectString");
            if (!string.IsNullOrEmpty(vmObjectString))
            {
                Vm = DeserializeObject(vmObjectString);
            }

            // When no model was passed, Vm is the one InitializeComponents created, so this is
            // whatever list that model starts with.
            _cutomFormList = Vm.CustomFormMasterList;

            if (_cutomFormList != null)
            {
                // Views are appended in list order, which SetValue later depends on.
                CreateCustomView(_cutomFormList);
            }

            // Appended after the field views, so it sits past the positions SetValue reads; it
            // starts disabled and gray.
            _saveButton = new Button(this);
            _saveButton.TextSize = 18;
            _saveButton.Enabled = false;
            _saveButton.Clickable = false;
            _saveButton.SetTextColor(Color.Gray);
            _saveButton.Gravity = GravityFlags.Center;
            _saveButton.SetBackgroundColor(Color.Transparent);

            // 400 by 80 pixels, centered, with 20-pixel side and bottom margins.
            LinearLayout.LayoutParams viewlpNew = new LinearLayout.LayoutParams(400, 80);
            viewlpNew.Gravity = GravityFlags.Center;
            viewlpNew.SetMargins(20, 0, 20, 20);
            ScrollView sv = new ScrollView(this);
            sv.SetBackgroundColor(Color.Transparent);
            _linearLayout.AddView(_saveButton, viewlpNew);

            // Walks the fields in order and stops at the first required one that is missing,
            // naming it in an alert. Each checked case calls SetValue again, which rereads every
            // field from the views, and the test then looks at the refreshed Value. Text fields
            // count as empty on an empty string. Picker and dropdown fields count as empty on
            // null, meaning nothing was picked. Checkboxes count as empty on No, meaning
            // unchecked, and dates on null.
            saveButton.Click += delegate
            {
                for (int i = 0; i <= _cutomFormList.Count - 1; i++)
                {
                    switch (_cutomFormList[i].Type)
                    {
                        case CustomFormType.Email:
                        case CustomFormType.NumberInput:
                        case CustomFormType.Address:
                            SetValue(_linearLayout);
                            // Example: a required Email field left blank gets an empty string from
                            // SetValue, so the alert reads Please fill followed by that field's
                            // name.
                            if (_cutomFormList[i].IsRequired == true && _cutomFormList[i].Value == "")
                            {
                                ShowAlertDialog("Please fill " + _cutomFormList[i].Name);
                                isEmpty = true;
                                return;
                            }
                            isEmpty = false;
                            continue;

                        case CustomFormType.Picker:
                        case CustomFormType.DropDown:
                            SetValue(_linearLayout);
                            // SetValue writes nothing for these two types; Value is set only when
                            // ItemClickListener handles a pick, so null means no option was
                            // chosen.
                            if (_cutomFormList[i].IsRequired == true && _cutomFormList[i].Value == null)
                            {
                                ShowAlertDialog("Please fill " + _cutomFormList[i].Name);
                                isEmpty = true;
                                return;
                            }
                            isEmpty = false;
                            continue;

                        case CustomFormType.Checkbox:
                            SetValue(_linearLayout);
                            // SetValue stores Yes or No, so a required checkbox must be ticked to
                            // pass.
                            if (_cutomFormList[i].IsRequired == true && _cutomFormList[i].Value == "No")
                            {
                                ShowAlertDialog("Please fill " + _cutomFormList[i].Name);
                                isEmpty = true;
                                return;
                            }
                            isEmpty = false;
                            continue;
                        case CustomFormType.Date:
                            SetValue(_linearLayout);
                            // SetValue turns an empty date box into null, so this catches a blank
                            // required date.
                            if (_cutomFormList[i].IsRequired == true && _cutomFormList[i].Value == null)
                            {
                                ShowAlertDialog("Please fill " + _cutomFormList[i].Name);
                                isEmpty = true;
                                return;
                            }
                            // IsValid is true for an empty date, so an optional date left blank
                            // still passes.
                            if (IsValid(_cutomFormList[i].Value) == false)
                            {
                                ShowAlertDialog("Please fill valid date");
                                isEmpty = true;
                                return;
                            }
                            isEmpty = false;
                            continue;

                        // Labels and any other types are not checked and leave isEmpty as it is.
                        default:
                            continue;
                    }
                }
                if (!isEmpty)
                {
                    // Marks the model as edited and puts the field list, now holding the entered
                    // values, back on it before serializing.
                    Vm.IsCustomFromUpdated = true;
                    Vm.CustomFormMasterList = _cutomFormList;
                    vmObjectString = SerializeObject(Vm);
                    // Passed to SetResult, so the caller receives the JSON in its activity result
                    // under object1; Finish then returns to the caller.
                    Intent intent = new Intent(this, typeof(AddAppointmentActivity));
                    intent.PutExtra("object1", vmObjectString);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
                else
                {
                    SetValue(_linearLayout);
                }

            };
            // Finishes without SetResult, so the caller gets a cancelled result and none of the
            // edits. The flag set here stays on this activity's copy of the model. The button is
            // hidden in InitializeComponents.
            _backButton.Click += delegate
            {
                Vm.IsCustomFromUpdated = false;
                Finish();
            };


        }

        /// <summary>
        /// Returns true for null or empty input and for text that parses exactly as
        /// month/day/four-digit year in en-US; any other text makes ParseExact throw
        /// FormatException and yields false. Example: 01/31/2020 passes, 13/01/2020 fails because
        /// there is no month 13.
        /// </summary>
        public bool IsValid(string dateString)
        {
            try
            {
                if (!string.IsNullOrEmpty(dateString))
                {
                    DateTime time = DateTime.ParseExact(dateString, "MM/dd/yyyy", new CultureInfo("en-US"));
                }

                return (true);
            }
            catch (FormatException)
            {
                return (false);
            }
        }
        /// <summary>
        /// Appends one view per item to _linearLayout in list order. Address, Email, Date and
        /// NumberInput get single-line text boxes, Label a centered heading, Checkbox a checkbox,
        /// and DropDown and Picker a tappable row with a popup option list. Each of these types
        /// adds exactly one child, which lets SetValue find an item's view at the same index. An
        /// empty list adds nothing.
        /// </summary>
        public void CreateCustomView(List<CustomFormMaster> _cutomFormList)
        {
            if (_cutomFormList.Count > 0)
            {
                foreach (var item in _cutomFormList)
                {

                    // Kept in the shared field; SetValue overwrites it the same way.
                    customFormType = item.Type;

                    if (customFormType == CustomFormType.Address)
                    {
                        _nameText = new EditText(this);
                        // The field name is shown only as a hint, so the box starts empty.
                        _nameText.Hint = item.Name;
                        _nameText.SetSingleLine();
                        _nameText.SetHintTextColor(Color.Gray);
                        _nameText.SetTextSize(ComplexUnitType.Sp, 14);
                        _nameText.SetPadding(40, 20, 20, 20);
                        _nameText.SetCursorVisible(true);
                        _nameText.SetBackgroundResource(Resource.Drawable.DropDownDrawable);


                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        viewlp.SetMargins(30, 10, 30, 30);
                        _linearLayout.AddView(_nameText, viewlp);
                    }
                    // Not focusable or clickable; SetValue copies its text back into Value, and
                    // the save check ignores it.
                    if (customFormType == CustomFormType.Label)
                    {
                        _heading = new TextView(this);
                        _heading.Text = item.Name;
                        _heading.SetPadding(10, 20, 10, 20);
                        _heading.SetTextSize(ComplexUnitType.Sp, 16);
                        _heading.Gravity = GravityFlags.Center;
                        _heading.Focusable = false;
                        _heading.Clickable = false;
                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        viewlp.SetMargins(20, 20, 20, 20);
                        _linearLayout.AddView(_heading, viewlp);
                    }
                    if (customFormType == CustomFormType.Email)
                    {
                        _addressText = new EditText(this);
                        _addressText.Hint = item.Name;
                        _addressText.SetHintTextColor(Color.Gray);
                        _addressText.SetSingleLine();
                        _addressText.SetPadding(40, 20, 20, 20);
                        _addressText.SetTextSize(ComplexUnitType.Sp, 14);
                        _addressText.SetTextColor(Color.Black);
                        _addressText.SetBackgroundResource(Resource.Drawable.DropDownDrawable);

                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        viewlp.SetMargins(30, 10, 30, 30);
                        _linearLayout.AddView(_addressText, viewlp);
                    }
                    if (customFormType == CustomFormType.Date)
                    {
                        _dateText = new EditText(this);
                        // The hint shows the expected format, the same one IsValid parses, rather
                        // than the field name.
                        _dateText.Hint = "MM/DD/YYYY";
                        _dateText.SetSingleLine();
                        _dateText.SetHintTextColor(Color.Gray);
                        _dateText.SetPadding(40, 20, 20, 20);
                        _dateText.SetTextSize(ComplexUnitType.Sp, 14);
                        _dateText.SetTextColor(Color.Black);
                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        _dateText.SetBackgroundResource(Resource.Drawable.DropDownDrawable);
                        viewlp.SetMargins(30, 10, 30, 30);
                        _linearLayout.AddView(_dateText, viewlp);
                    }
                    if (customFormType == CustomFormType.NumberInput)
                    {
                        _numberText = new EditText(this);
                        // Brings up a numeric keyboard; the entered text is still stored as a
                        // string.
                        _numberText.InputType = Android.Text.InputTypes.ClassNumber;
                        _numberText.Hint = item.Name;
                        _numberText.SetPadding(40, 20, 20, 20);
                        _numberText.SetSingleLine();
                        _numberText.SetHintTextColor(Color.Gray);
                        _numberText.SetTextSize(ComplexUnitType.Sp, 14);
                        _numberText.SetTextColor(Color.Black);
                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        _numberText.SetBackgroundResource(Resource.Drawable.DropDownDrawable);
                        viewlp.SetMargins(30, 10, 30, 30);
                        _linearLayout.AddView(_numberText, viewlp);
                    }
                    if (customFormType == CustomFormType.Checkbox)
                    {
                        CheckBox checkBox = new CheckBox(this);
                        checkBox.Id = index++;
                        checkBox.Text = item.Name;
                        checkBox.SetPadding(5, 5, 5, 5);
                        checkBox.SetTextSize(ComplexUnitType.Sp, 14);
                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        viewlp.SetMargins(20, 0, 20, 20);
                        _linearLayout.AddView(checkBox, viewlp);
                    }

                    if (customFormType == CustomFormType.DropDown)
                    {
                        // Horizontal row with the field name as a hint on the left and a drop-down
                        // arrow on the right, drawn as a glyph from the icon font loaded below.
                        LinearLayout linearLayout = new LinearLayout(this);
                        TextView textview = new TextView(this);
                        textview.SetTextColor(Color.Black);
                        textview.SetHintTextColor(Color.Gray);
                        textview.Hint = item.Name;
                        textview.TextSize = 14;
                        ViewGroup.LayoutParams param1 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                        textview.LayoutParameters = param1;
                        textview.SetPadding(40, 20, 40, 20);
                        TextView textview1 = new TextView(this);
                        textview1.SetTextColor(Color.Black);
                        textview1.TextSize = 18;
                        textview1.SetText(Resource.String.ic_drop_down);
                        textview1.SetPadding(20, 20, 30, 20);
                        ViewGroup.LayoutParams param2 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        textview1.LayoutParameters = param2;
                        textview1.Gravity = Android.Views.GravityFlags.Right;
                        linearLayout.AddView(textview);
                        Typeface font1 = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                        textview1.Typeface = font1;
                        linearLayout.AddView(textview1);
                        linearLayout.Orientation = Orientation.Horizontal;
                        linearLayout.SetBackgroundResource(Resource.Drawable.DropDownDrawable);


                        // Options are shown through the Spinner_item_selection layout, with each
                        // string placed in its spinnertext view.
                        var adapter = new ArrayAdapter<String>(this, Resource.Layout.Spinner_item_selection, Resource.Id.spinnertext, item.Options);

                        // Modal, so it takes all touch and key input while shown; it opens 6
                        // pixels below the name text view.
                        ListPopupWindow listPopupWindow = new ListPopupWindow(this);
                        listPopupWindow.SetAdapter(adapter);
                        DisplayMetrics outMetrics = new DisplayMetrics();
                        WindowManager.DefaultDisplay.GetMetrics(outMetrics);
                        int width = outMetrics.WidthPixels;
                        listPopupWindow.AnchorView = textview;
                        listPopupWindow.Modal = true;
                        listPopupWindow.VerticalOffset = 6;
                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        viewlp.SetMargins(30, 0, 30, 30);
                        // Screen width minus the row's 30-pixel side margins, so the list lines up
                        // with the row; on a 1080-pixel-wide screen it is 1020 pixels wide.
                        listPopupWindow.Width = width - viewlp.LeftMargin - viewlp.RightMargin;
                        _linearLayout.AddView(linearLayout, viewlp);
                        // Both the name text and the whole row open the list; focus moves to the
                        // tapped view and the keyboard is hidden first.
                        textview.Click += (object sender, EventArgs e) =>
                        {
                            textview.RequestFocus();
                            mgr.HideSoftInputFromWindow(textview.WindowToken, 0);
                            listPopupWindow.Show();
                        };
                        linearLayout.Click += (object sender, EventArgs e) =>
                        {
                            linearLayout.RequestFocus();
                            mgr.HideSoftInputFromWindow(linearLayout.WindowToken, 0);
                            listPopupWindow.Show();

                        };
                        // Writes the chosen option into the row's text and into this item's Value,
                        // which is the only place this type gets a value.
                        listPopupWindow.SetOnItemClickListener(new ItemClickListener(listPopupWindow, textview, item));


                    }
                    // Built the same way as the DropDown row and filled the same way, through
                    // ItemClickListener.
                    if (customFormType == CustomFormType.Picker)
                    {
                        LinearLayout linearLayout = new LinearLayout(this);
                        spinner = new Spinner(this);
                        TextView textview = new TextView(this);
                        textview.SetTextColor(Color.Black);
                        textview.SetHintTextColor(Color.Gray);
                        textview.Hint = item.Name;
                        textview.TextSize = 14;
                        ViewGroup.LayoutParams param1 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                        textview.LayoutParameters = param1;
                        textview.SetPadding(40, 20, 40, 20);
                        TextView textview1 = new TextView(this);
                        textview1.SetTextColor(Color.Black);
                        textview1.TextSize = 18;
                        textview1.SetText(Resource.String.ic_drop_down);
                        textview1.SetPadding(20, 20, 30, 20);
                        ViewGroup.LayoutParams param2 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        textview1.LayoutParameters = param2;
                        textview1.Gravity = Android.Views.GravityFlags.Right;
                        linearLayout.AddView(textview);
                        Typeface font1 = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                        textview1.Typeface = font1;
                        linearLayout.AddView(textview1);
                        linearLayout.Orientation = Orientation.Horizontal;
                        linearLayout.SetBackgroundResource(Resource.Drawable.DropDownDrawable);


                        var adapter = new ArrayAdapter<String>(this, Resource.Layout.Spinner_item_selection, Resource.Id.spinnertext, item.Options);

                        ListPopupWindow listPopupWindow = new ListPopupWindow(this);
                        listPopupWindow.SetAdapter(adapter);
                        DisplayMetrics outMetrics = new DisplayMetrics();
                        WindowManager.DefaultDisplay.GetMetrics(outMetrics);
                        int width = outMetrics.WidthPixels;
                        listPopupWindow.AnchorView = textview;
                        listPopupWindow.Modal = true;
                        listPopupWindow.VerticalOffset = 6;
                        spinner.Prompt = item.Name;
                        spinner.Selected = false;
                        LinearLayout.LayoutParams viewlp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        viewlp.SetMargins(30, 0, 30, 30);
                        listPopupWindow.Width = width - viewlp.LeftMargin - viewlp.RightMargin;
                        _linearLayout.AddView(linearLayout, viewlp);
                        textview.Click += (object sender, EventArgs e) =>
                        {
                            textview.RequestFocus();
                            mgr.HideSoftInputFromWindow(textview.WindowToken, 0);
                            listPopupWindow.Show();
                        };
                        linearLayout.Click += (object sender, EventArgs e) =>
                        {
                            linearLayout.RequestFocus();
                            mgr.HideSoftInputFromWindow(linearLayout.WindowToken, 0);
                            listPopupWindow.Show();

                        };

                        listPopupWindow.SetOnItemClickListener(new ItemClickListener(listPopupWindow, textview, item));
                    }
                }
            }

        }

        /// <summary>
        /// Parses the JSON into a model and also stores it in Vm, so the field changes even if the
        /// return value is ignored.
        /// </summary>
        public AppointmentCreateViewModel DeserializeObject(string objectstring)
        {
            Vm = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(objectstring);

            return Vm;
        }
        /// <summary>
        /// Produces indented JSON; the save handler passes this back under object1.
        /// </summary>
        public string SerializeObject(AppointmentCreateViewModel Vm)
        {
            var objectstring = JsonConvert.SerializeObject(Vm, Formatting.Indented);

            return objectstring;
        }
        /// <summary>
        /// Sets up the window and header, looks up the layout and buttons, and resets the form
        /// state to a fresh model and empty list. Runs before the intent is read, so the values set
        /// here are defaults that OnCreate then replaces.
        /// </summary>
        public void InitializeComponents()
        {
            // Window requests must come before SetContentView; any exception from these calls is
            // caught and setup carries on.
            try
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.CustomForm);
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            }
            catch
            {

            }
            _linearLayout = FindViewById<LinearLayout>(Resource.Id.linearLayout);
            _cutomFormList = new List<CustomFormMaster>();
            Vm = new AppointmentCreateViewModel();
            customFormType = CustomFormType.skip;
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backbuttonlayout);
            _backButtonLayout.SetBackgroundColor(Color.White);
            TextView headingTextView = FindViewById<TextView>(Resource.Id.mainheadingtxt);
            headingTextView.Text = "Custom Form";
            headingTextView.SetTextColor(Color.Gray);
            // Reuses the header's existing RelativeLayout parameters and adds a centre rule so the
            // title sits in the middle.
            RelativeLayout.LayoutParams viewlp = (RelativeLayout.LayoutParams)headingTextView.LayoutParameters;
            viewlp.AddRule(LayoutRules.CenterInParent);
            headingTextView.LayoutParameters = viewlp;
            saveButton = FindViewById<Button>(Resource.Id.savebutton);
            _backButton = FindViewById<Button>(Resource.Id.btnback);
            _backButton.SetTextColor(Color.Gray);
            _backButton.Visibility = ViewStates.Gone;
            Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            _backButton.Typeface = font;
            _backButton.SetTextColor(Color.Gray);
            Typeface face = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            saveButton.Typeface = face;

            // Applied only when MainApp.IsLollipop is true; SetStatusBarColor needs API level 21.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                _backButton.SetBackgroundResource(Resource.Drawable.appointment_back_button_layout);
            }

        }
        /// <summary>
        /// Copies what the user entered from each child view back into the matching item's Value,
        /// pairing item i with child i of the given layout. Blank dates become null and dates are
        /// checked with IsValid. Checkboxes become Yes or No, and Email, Address, NumberInput and
        /// Label copy their text. DropDown and Picker are left alone because ItemClickListener sets
        /// them. The casts assume child i is the view CreateCustomView made for item i.
        /// </summary>
        public void SetValue(ViewGroup linearLayout)
        {
            for (int i = 0; i <= _cutomFormList.Count - 1; i++)
            {
                customFormType = _cutomFormList[i].Type;
                // Example: for items Label then Email, the Email text is read from child 1, the
                // box created right after the heading.
                var childView = linearLayout.GetChildAt(i);

                if (customFormType != CustomFormType.DropDown)
                {
                    if (customFormType == CustomFormType.Date)
                    {

                        EditText Value = (EditText)childView;
                        // An empty box clears the stored date, so the required check sees it as
                        // missing.
                        _cutomFormList[i].Value = string.IsNullOrEmpty(Value.Text) ? null : Value.Text;
                        // Validates the stored value, which always matches the box text after
                        // the read above.
                        isvalid = IsValid(_cutomFormList[i].Value);
                    }
                    else if (customFormType == CustomFormType.Checkbox)
                    {
                        CheckBox Value = (CheckBox)childView;
                        if (Value.Checked == true)
                        {
                            _cutomFormList[i].Value = "Yes";
                        }
                        else
                        {
                            _cutomFormList[i].Value = "No";
                        }
                    }
                    else if (customFormType == CustomFormType.Email)
                    {

                        EditText Value = (EditText)childView;
                        _cutomFormList[i].Value = Value.Text;
                    }
                    else if (customFormType == CustomFormType.Address)
                    {

                        EditText Value = (EditText)childView;
                        _cutomFormList[i].Value = Value.Text;
                    }
                    else if (customFormType == CustomFormType.Label)
                    {

                        TextView Value = (TextView)childView;
                        _cutomFormList[i].Value = Value.Text;
                    }
                    else if (customFormType == CustomFormType.NumberInput)
                    {

                        EditText Value = (EditText)childView;
                        _cutomFormList[i].Value = Value.Text;
                    }
                }

            }
        }
        /// <summary>
        /// Shows a dialog titled Alert with the message and a cancel button that dismisses it; a
        /// new dialog is built on each call.
        /// </summary>
        public void ShowAlertDialog(string message)
        {
            Dialog message_dialog = new Dialog(this, Resource.Style.AppTheme_Dialog);
            message_dialog.SetContentView(Resource.Layout.CommonDialogNew);
            TextView txtTitle = (TextView)message_dialog.FindViewById(Resource.Id.txtTitle);
            txtTitle.Text = "Alert";

            TextView txtMessage = (TextView)message_dialog.FindViewById(Resource.Id.txtMessage);
            txtMessage.Text = message;

            DisplayMetrics outMetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(outMetrics);
            int width = outMetrics.WidthPixels;
            int height = outMetrics.HeightPixels;

            // -2 is WrapContent for both width and height, so the dialog sizes to its content.
            message_dialog.Window.SetLayout(-2, -2);

            // Skipped while the activity is finishing, so no dialog is opened on a screen that is
            // closing.
            if (!IsFinishing)
            {
                message_dialog.Show();
            }

            // The handler is attached after Show; the dialog's views already exist from
            // SetContentView, so the lookup works either way.
            Button cancelbutton = (Button)message_dialog.FindViewById(Resource.Id.btnCancel);
            cancelbutton.Click += delegate
            {
                message_dialog.Dismiss();
            };
        }

        /// <summary>
        /// Handles a pick from one DropDown or Picker popup; it holds the popup, the row's name
        /// text view and the item whose Value it fills.
        /// </summary>
        class ItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            ListPopupWindow spinner;
            TextView textview;
            CustomFormMaster customformitem;
            public ItemClickListener(ListPopupWindow spinner, TextView textview, CustomFormMaster customformitem)
            {
                this.spinner = spinner;
                this.textview = textview;
                this.customformitem = customformitem;
            }

            /// <summary>
            /// Uses position to index the item's Options, the same list the adapter displays, so
            /// position 2 shows and stores the third option. It also sets the text view's id to
            /// that position and closes the popup.
            /// </summary>
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {

                textview.Id = position;
                textview.Text = customformitem.Options.ElementAt(position);
                customformitem.Value = textview.Text;
                spinner.Dismiss();


            }


        }
    }
}
