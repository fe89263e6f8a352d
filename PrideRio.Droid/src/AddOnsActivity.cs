/*
 * Builds an add-on form at runtime from a view model's list. OnCreate runs InitializeComponents
 * first, which sets up the window, finds the parent layout, gets the input method manager and
 * creates the view model. It then loads add-ons with Vm.GetAddOn(0) and hands Vm.AddOnList to
 * CreateCustomView. CreateCustomView appends one control per entry according to its Type string: a
 * heading text, a checkbox, or, for "RADIO" and "LIST", a dropdown-style row that opens a
 * ListPopupWindow of the entry's Items. ItemClickListener writes the picked item back into that
 * row. ShowAlertDialog separately shows a one-button message dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Content.PM;
using PrideRio.Core;
using Android.Graphics;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    /// <summary>
    /// The attribute registers the activity with Android under this label and applies the
    /// MaterialLightTheme style from resources.
    /// </summary>
    [Activity(Label = "AddOnsActivity", Theme = "@style/MaterialLightTheme")]
    public class AddOnsActivity : Android.App.Activity
    {
        /// <summary>
        /// Created in InitializeComponents; OnCreate fills its AddOnList by calling GetAddOn(0), so
        /// it must exist before that call.
        /// </summary>
        public AddOnViewModel Vm;
        /// <summary>
        /// InitializeComponents sets this to an empty list, and OnCreate then replaces it with
        /// Vm.AddOnList before any controls are built.
        /// </summary>
        public List<AddOns> AddOnsList;
        /// <summary>
        /// This is the customaddonView container from AddonActivityLayout, and every generated
        /// control is appended to it, so it must be found before CreateCustomView runs.
        /// </summary>
        private LinearLayout _linearLayout;//To take the parent layout
        /// <summary>
        /// Looked up from backbuttonLayout in InitializeComponents.
        /// </summary>
        private RelativeLayout _backButtonLayout;//To take the linear Layout
        /// <summary>
        /// Reassigned for each HEADING entry, so once building is done it refers only to the last
        /// heading added.
        /// </summary>
        private TextView _heading;//To set up Heading in Add-ons
        public bool isvalid;//For validation of add-ons spinner
        private Button _backButton,saveButton;
        /// <summary>
        /// Set in InitializeComponents; the dropdown click handlers use it to hide the soft
        /// keyboard before opening a popup.
        /// </summary>
        private InputMethodManager mgr;//To hide the Keypad
        /// <summary>
        /// Holds the Type of the entry being processed in CreateCustomView's loop, and keeps the
        /// last entry's type after the loop ends.
        /// </summary>
        string AddOnsType = null;//To create dynamically the controls

        /// <summary>
        /// The order matters: the content view and fields come first, then data loading, then
        /// control generation into the found layout.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Runs first because it sets the content view, creates Vm and resolves _linearLayout,
            // which the next steps depend on.
            InitializeComponents();
            //To get the particular add-on based on id
            Vm.GetAddOn(0);

            // Take the list and create the controls for it
            AddOnsList = Vm.AddOnList;
            {
                // Controls are built once here; with an empty list CreateCustomView adds nothing
                // and the form stays blank.
                CreateCustomView(AddOnsList);
            }

        }
        //Used to create controls dynamically
        public void CreateCustomView(List<AddOns> addOnsList)
        {
            //To compare the whether addons contains any
            //using first level nested for loop to get type of controls needs to be created
            if (addOnsList.Count > 0)
            {
                // Each entry is compared against the exact, case-sensitive strings "HEADING",
                // "CHECK BOX", "RADIO" and "LIST"; an entry whose Type matches none of them adds
                // no view.
                foreach (var addons in addOnsList)
                {
                    AddOnsType = addons.Type;
                    //Checks whether Heading or not 
                    if (AddOnsType == "HEADING")
                    {
                        // A new heading view is made per HEADING entry, and it is neither
                        // focusable nor clickable, so it acts only as a section label.
                        _heading = new TextView(this);
                        _heading.Text = addons.Title;
                        _heading.SetPadding(10, 20, 10, 20);
                        _heading.SetTextSize(ComplexUnitType.Sp, 16);
                        _heading.Gravity = GravityFlags.CenterHorizontal;
                        _heading.Focusable = false;
                        _heading.Clickable = false;
                        // The shared linearlayout_background drawable gives headings, checkboxes
                        // and dropdown rows the same framed look.
                        _heading.SetBackgroundResource(Resource.Drawable.linearlayout_background);
                        LinearLayout.LayoutParams headingParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        // Margins are in pixels, 20 on every side, so headings are spaced away
                        // from the controls above and below them.
                        headingParam.SetMargins(20, 20, 20, 20);
                        _linearLayout.AddView(_heading, headingParam);
                    }

                    //Checks whether CHECK BOX or not
                    if (AddOnsType == "CHECK BOX")
                    {
                        // The checkbox shows the entry's Title as its label and starts unchecked.
                        CheckBox box = new CheckBox(this);
                        box.Text = addons.Title;
                        box.SetPadding(5, 5, 5, 5);
                        box.SetTextSize(ComplexUnitType.Sp, 16);
                        LinearLayout.LayoutParams checkparam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                        // A top margin of 0 keeps the checkbox directly under the preceding
                        // heading, while 20 px separate it from what follows.
                        checkparam.SetMargins(20, 0, 20, 20);
                        box.SetBackgroundResource(Resource.Drawable.linearlayout_background);
                        _linearLayout.AddView(box, checkparam);

                    }

                    //Checks whether RADIO BUTTON or not
                    if (AddOnsType == "RADIO")
                    {
                        // To show the popup base don clicking the view holder.
                        //For that we created a linear layout ot take the text view and one image view.
                        //Clicking based on that layout popup will trigger..
                        LinearLayout layout = new LinearLayout(this);
                        // This text view acts as the holder: it shows the entry's Title until a
                        // popup selection replaces that text.
                        TextView spinner = new TextView(this);//For Holder
                        spinner.SetTextColor(Color.Black);
                        spinner.SetHintTextColor(Color.Gray);
                        spinner.Text = addons.Title;

                        spinner.TextSize = 14;
                        ViewGroup.LayoutParams lp1 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                        spinner.LayoutParameters = lp1;
                        spinner.SetPadding(20, 20, 40, 20);
                        TextView arrow = new TextView(this);//For Dropdown arrow
                        arrow.SetTextColor(Color.Black);
                        arrow.TextSize = 18;
                        // The down-chevron glyph comes from a string resource and only renders as
                        // an icon once the Font Awesome typeface is applied below.
                        arrow.SetText(Resource.String.fa_chevron_down);
                        arrow.SetPadding(20, 20, 30, 20);
                        ViewGroup.LayoutParams lp = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        arrow.LayoutParameters = lp;
                        arrow.Gravity = GravityFlags.Right;
                        layout.AddView(spinner);
                        // The font is loaded from app assets each time a dropdown row is built.
                        Typeface icomoon = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                        arrow.Typeface = icomoon;
                        layout.AddView(arrow);
                        layout.Orientation = Orientation.Horizontal;
                        layout.SetBackgroundResource(Resource.Drawable.linearlayout_background);
                        // The adapter lists addons.Items, so popup positions are indexes into that
                        // same list.
                        CustomAdapterForAddOnItem _adapters = new CustomAdapterForAddOnItem(this, addons.Items);
                        ListPopupWindow _popup = new ListPopupWindow(this);
                        _popup.SetAdapter(_adapters);
                        // Screen width in pixels is read here to size the popup.
                        DisplayMetrics displayMetrics = new DisplayMetrics();
                        WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                        int width = displayMetrics.WidthPixels;
                        // Anchoring to the holder opens the popup just below it with a 6 px
                        // offset, and modal mode keeps touches outside the popup from reaching
                        // views behind it.
                        _popup.AnchorView = spinner;
                        _popup.Modal = true;
                        _popup.VerticalOffset = 6;
                        LinearLayout.LayoutParams linearparam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        linearparam.SetMargins(30, 0, 30, 30);
                        // The popup is the screen width minus the 30 px left and right margins
                        // given to the row, for example 1080 − 30 − 30 = 1020 px, so it matches
                        // the row's width.
                        _popup.Width = width - linearparam.LeftMargin - linearparam.RightMargin;
                        _linearLayout.AddView(layout, linearparam);

                        // Both the holder text and its surrounding row open the popup, so a tap on
                        // the arrow area works as well. Focus moves and the keyboard is hidden
                        // before showing it.
                        spinner.Click += delegate
                        {
                            spinner.RequestFocus();
                            mgr.HideSoftInputFromWindow(spinner.WindowToken, 0);
                            _popup.Show();
                        };

                        layout.Click += delegate
                        {
                            layout.RequestFocus();
                            mgr.HideSoftInputFromWindow(layout.WindowToken, 0);
                            _popup.Show();
                        };

                        // when click on popup items
                        //We are using class concept for listenin click
                        _popup.SetOnItemClickListener(new ItemClickListener(_popup, spinner, addons));
                    }

                    //Checks whther LIST BUTTON or not
                    if (AddOnsType == "LIST")
                    {



                        // The LIST branch builds the same holder, arrow and popup as the RADIO
                        // branch, so the two types look and behave alike here.
                        LinearLayout layout = new LinearLayout(this);
                        TextView spinner = new TextView(this);//For Holder
                        spinner.SetTextColor(Color.Black);
                        spinner.SetHintTextColor(Color.Gray);
                        spinner.Text = addons.Title;

                        spinner.TextSize = 14;
                        ViewGroup.LayoutParams lp1 = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                        spinner.LayoutParameters = lp1;
                        spinner.SetPadding(20, 20, 40, 20);
                        TextView arrow = new TextView(this);//For Dropdown arrow
                        arrow.SetTextColor(Color.Black);
                        arrow.TextSize = 18;
                        arrow.SetText(Resource.String.fa_chevron_down);
                        arrow.SetPadding(20, 20, 30, 20);
                        ViewGroup.LayoutParams lp = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        arrow.LayoutParameters = lp;
                        arrow.Gravity = GravityFlags.Right;
                        layout.AddView(spinner);
                        Typeface icomoon = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
                        arrow.Typeface = icomoon;
                        layout.AddView(arrow);
                        layout.Orientation = Orientation.Horizontal;
                        layout.SetBackgroundResource(Resource.Drawable.linearlayout_background);
                        CustomAdapterForAddOnItem _adapters = new CustomAdapterForAddOnItem(this, addons.Items);
                        ListPopupWindow _popup = new ListPopupWindow(this);
                        _popup.SetAdapter(_adapters);
                        DisplayMetrics displayMetrics = new DisplayMetrics();
                        WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
                        int width = displayMetrics.WidthPixels;
                        _popup.AnchorView = spinner;
                        _popup.Modal = true;
                        _popup.VerticalOffset = 6;
                        LinearLayout.LayoutParams linearparam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                        linearparam.SetMargins(30, 0, 30, 30);
                        _popup.Width = width - linearparam.LeftMargin - linearparam.RightMargin;
                        _linearLayout.AddView(layout, linearparam);

                        spinner.Click += delegate
                        {
                            spinner.RequestFocus();
                            mgr.HideSoftInputFromWindow(spinner.WindowToken, 0);
                            _popup.Show();
                        };

                        layout.Click += delegate
                        {
                            layout.RequestFocus();
                            mgr.HideSoftInputFromWindow(layout.WindowToken, 0);
                            _popup.Show();
                        };

                        // The listener gets this entry's popup and holder, so picking an item
                        // updates only this row.
                        _popup.SetOnItemClickListener(new ItemClickListener(_popup, spinner, addons));
                    }

                }
            }
        }

        //Class to implement Click in dyncamically created spinner
        class ItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            // declare local variables
            ListPopupWindow spinner;
            /// <summary>
            /// The holder whose Id and Text the selection overwrites: Id becomes the picked
            /// position, so choosing the third row sets Id to 2.
            /// </summary>
            TextView textview;
            /// <summary>
            /// Its Items list is the one the popup's adapter shows, which is why a popup position
            /// maps directly to an item title.
            /// </summary>
            AddOns Addons;

            // Consturcotor TO assign all given parameters for onClick Listener.
            public ItemClickListener(ListPopupWindow spinner, TextView textview, AddOns Addons)
            {
                // References are kept so OnItemClick can update the holder and dismiss the popup
                // that fired it.
                this.spinner = spinner;
                this.textview = textview;
                this.Addons = Addons;
            }
            //Method to implement Item click from the dynamically created spinner(ListPopUpWindow)
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                // To set parent text view id
                textview.Id = position;
                //To show the chosen entry's title in the holder
                textview.Text = Addons.Items[position].Title;

                // To dismiss minor dialog
                spinner.Dismiss();
            }
        }

        /// <summary>
        /// To initialize required variables
        /// </summary>
        public void InitializeComponents()
        {
            // Obtained before the try block, so it is set even if window setup throws.
            mgr = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Exceptions from these window calls are caught and ignored, so the view lookups below
            // still run.
            try
            {
                // Android requires window features to be requested before SetContentView, which is
                // why this call comes first.
                RequestWindowFeature(WindowFeatures.NoTitle);
                this.RequestedOrientation = ScreenOrientation.Portrait;
                SetContentView(Resource.Layout.AddonActivityLayout);
                // Clearing translucent status and enabling system bar backgrounds lets the status
                // bar color set below take effect.
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                // Keeps the soft keyboard hidden when the activity opens.
                Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            }
            catch
            { }

            //To initialize the linear Layout(Parent View in xml)
            _linearLayout = FindViewById<LinearLayout>(Resource.Id.customaddonView);
            // Created here, so OnCreate's GetAddOn call must come after InitializeComponents.
            Vm = new AddOnViewModel();
            AddOnsList = new List<AddOns>();
            //Back button Layout
            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backbuttonLayout);
            // back button text view and make it as icon
            var heading = FindViewById<TextView>(Resource.Id.dashboard_text);
            heading.Text = "Add-Ons";
            heading.SetTextColor(Android.Graphics.Color.White);
            saveButton = FindViewById<Button>(Resource.Id.addonSave);
            _backButton = FindViewById<Button>(Resource.Id.dashboard_iconarrow);
            Typeface icon = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            _backButton.Typeface = icon;
            _backButton.SetTextColor(Android.Graphics.Color.White);
            Typeface typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            saveButton.Typeface = typeface;
            // SetStatusBarColor exists only from Lollipop onward, hence the version guard.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(MainApp.StatusBarColor);
                _backButton.SetBackgroundResource(Resource.Drawable.button_background);
            }
        }

        /// <summary>
        /// Builds a custom dialog with the fixed title "Alert" and the given message, sized to its
        /// content. The OK button dismisses it.
        /// </summary>
        public void ShowAlertDialog(string message)
        {
            Android.App.Dialog dialog = new Android.App.Dialog(this, Resource.Style.ThemeWithCorners);
            dialog.SetContentView(Resource.Layout.alert_dialog_layout);

            TextView diagTextView = (TextView)dialog.FindViewById(Resource.Id.dialogText);
            diagTextView.Text = "Alert";

            TextView diagBody = (TextView)dialog.FindViewById(Resource.Id.dialogBody);
            diagBody.Text = message;
            DisplayMetrics displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;

            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent,
                                     ViewGroup.LayoutParams.WrapContent);
            // The dialog is shown only while the activity is not finishing, since showing a window
            // for a finishing activity can fail.
            if (!IsFinishing)
                dialog.Show();
            // The OK handler is attached even when the dialog was not shown.
            Button dalogButton = (Button)dialog.FindViewById(Resource.Id.ok_button);

            dalogButton.Click += delegate
            {
                dialog.Dismiss();
            };
        }
    }
}
