/*
 * Runs the screen for adding or editing one intake-form question: its name, type, required flag,
 * option rows and the services it is asked on. OnCreate has InitializeComponents build fresh
 * view-model state and the views, then FillData loads an existing question from the launching
 * intent when a position is given, which switches to edit mode. A type chosen in the popup goes
 * through LoadCustomData into SelectedType. Services chosen in ServiceMultiSelectionActivity come
 * back through OnActivityResult into customFormMaster.ServiceIds. SaveIntakeForm checks the
 * inputs, copies them into Vm.CustomFormMaster and runs Vm.CRUD on a background thread before
 * returning Result.Ok.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Support.V7.App;
using PrideRio.Core.Data.Models;
using static Android.Views.View;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Provider;
using Android.Content.Res;
using Android.Views.InputMethods;
using Android.Text;

namespace PrideRio.Droid
{
    /// <summary>
    /// No system title bar is used; the layout's own title bar is filled in and made transparent in
    /// InitializeComponents.
    /// </summary>
    [Activity(Label = "AddIntakeFormActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddIntakeFormActivity : Activity
    {
        /// <summary>
        /// Holds the whole question list (IntakeFormList) and the question being saved
        /// (CustomFormMaster). In edit mode, SaveIntakeForm puts CustomFormMaster back into the
        /// list at SelectedPosition before calling CRUD.
        /// </summary>
        IntakeFormViewModel Vm;

        /// <summary>
        /// The loaded question, or a blank one, whose ServiceIds the service picker updates; on
        /// save only ServiceIds is copied from it, and the other fields are read from the views.
        /// </summary>
        CustomFormSubmit customFormMaster;
        public RelativeLayout ServiceLayout;
        public RelativeLayout DisplayLayout;

        public RelativeLayout LoadingLayout;

        public TextView ServiceText;
        public TextView ServiceTextArrowIcon;

        public TextView DispalyText;
        public TextView DispalyTextArrowIcon;
        public TextView NamePointerView;
        public TextView DisplayPointerView;

        public EditText NameText;

        public CheckBox RequiredCheckBox;

        public Button BackButton;
        public Button AddMoreButton;
        public Button AddButton;

        public LinearLayout OptionLayout;
        /// <summary>
        /// Two fixed option rows added in InitializeComponents. The first carries the "+" button
        /// and the second has its button hidden, so neither can be removed; rows added later get a
        /// "-" button.
        /// </summary>
        public View FirstOptionLayout,SecondOptionLayout;

        /// <summary>
        /// Passed to Vm.CRUD; only FillData sets it true, when a question exists at
        /// SelectedPosition.
        /// </summary>
        public bool IsEditMode;
        /// <summary>
        /// Starts true, is sent to the service picker, and becomes true again when the picker
        /// returns every service.
        /// </summary>
        public bool IsAllServiceSelected;

        /// <summary>
        /// Icon font used only for the service arrow; the other icon views load icomoon.ttf
        /// separately.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

        /// <summary>
        /// Type code to be saved. The picker can set HEADING, TEXT, CHECKBOX, LIST, NUMBER, DATE or
        /// ADDRESS, and FillData can also set RADIO. An empty string means no type is chosen, and
        /// the save is refused.
        /// </summary>
        string SelectedType;
        /// <summary>
        /// Index into Vm.IntakeFormList.Items of the question being edited, or -1 when adding.
        /// </summary>
        int SelectedPosition;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your application here
            SetContentView(Resource.Layout.AddIntakeForm);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            // Views must be looked up before FillData writes into them and before the handlers
            // below are attached.
            InitializeComponents();
            FillData();

            // When the name box gains focus, its pointer glyph is shown and animated toward 0 over
            // 100 ms. PointerEndAnimation1 and PointerEndAnimation2 then move it to -10 and back
            // to 0, giving a small bounce; it is hidden again on blur.
            NameText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e) {
                if (e.HasFocus)
                {
                    NamePointerView.Visibility = ViewStates.Visible;
                    ((View)NamePointerView).TranslationX = -20;
                    ((View)NamePointerView).Animate().TranslationXBy(-20).TranslationX(0)
                        .SetDuration(100).WithEndAction(new PointerEndAnimation1(NamePointerView));
                }
                else
                {
                    NamePointerView.Visibility = ViewStates.Invisible;
                }
            };
            // Same pointer bounce for the type row. InitializeComponents makes DisplayLayout
            // focusable in touch mode, so a tap gives it focus and fires this.
            DisplayLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e) {
                if (e.HasFocus)
                {
                    DisplayPointerView.Visibility = ViewStates.Visible;
                    ((View)DisplayPointerView).TranslationX = -20;
                    ((View)DisplayPointerView).Animate().TranslationXBy(-20).TranslationX(0)
                        .SetDuration(100).WithEndAction(new PointerEndAnimation1(DisplayPointerView));
                }
                else
                {
                    DisplayPointerView.Visibility = ViewStates.Invisible;
                }
            };
            // Opens the service picker with request code 0, which OnActivityResult matches. The
            // current selection and the all-selected flag are added only when a service list
            // exists, so the picker can start from them.
            ServiceText.Click += delegate
            {
                Intent intent = new Intent(this, typeof(ServiceMultiSelectionActivity));
                intent.PutExtra("IsIntakeForm", true);
                if (customFormMaster != null && customFormMaster.ServiceIds != null)
                {
                    intent.PutExtra("IsAllServiceSelected", IsAllServiceSelected);
                    intent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfCustomForm(customFormMaster));
                }
                StartActivityForResult(intent, 0);
            };

            // AddMoreButton is the "+" on the first fixed option row; each tap appends an empty,
            // removable row.
            AddMoreButton.Click += delegate
            {
                AddDynamicView("");
            };
            BackButton.Click += delegate
            {
                Finish();
            };
            AddButton.Click += delegate
            {
                
                SaveIntakeForm();
            };
        }

        /// <summary>
        /// Checks run in order: type, name, non-empty options for LIST, and services chosen. The
        /// first failure shows an alert and returns without saving. Fields copied into
        /// Vm.CustomFormMaster before a failed check stay there until the next attempt overwrites
        /// them.
        /// </summary>
        void SaveIntakeForm()
        {
            // The keyboard is hidden so it doesn't cover the alert or the loading overlay.
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(NameText.WindowToken, 0);
            // Assigns the same list object, so the 0 added further down also appears in
            // customFormMaster.ServiceIds.
            Vm.CustomFormMaster.ServiceIds = customFormMaster.ServiceIds;

            Vm.CustomFormMaster.Name = NameText.Text;

            if (!string.IsNullOrEmpty(SelectedType))
            {
                Vm.CustomFormMaster.Type = SelectedType;
            }
            else
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select Type");
                return;
            }

            if (string.IsNullOrEmpty(Vm.CustomFormMaster.Name))
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Name");
                return;
            }

            Vm.CustomFormMaster.IsRequired = RequiredCheckBox.Checked;
            // Options are rebuilt on every save. Types other than LIST are saved with an empty
            // list even if rows hold text.
            Vm.CustomFormMaster.Options = new List<string>();
            if (SelectedType == "LIST")
            {
                // Every row, the two fixed ones included, must have text. For example, three rows
                // with the third left blank stop the save with "Fields Can't be empty".
                for (int i = 0; i < OptionLayout.ChildCount; i++)
                {
                    LinearLayout view = (LinearLayout)OptionLayout.GetChildAt(i);
                    EditText OptionText = view.FindViewById<EditText>(Resource.Id.display_edit_text);
                    if (!string.IsNullOrEmpty(OptionText.Text))
                    {
                        Vm.CustomFormMaster.Options.Add(OptionText.Text);
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Fields Can't be empty");
                        return;
                    }
                }
            }
            // The service label reads "SELECT ..." only after the picker returned an empty
            // selection, and matching the label is how that case is caught.
            if(ServiceText.Text == "SELECT " + MainApp.BusinessSetting.ServiceAlias.plural)
            {
                JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select " + MainApp.BusinessSetting.ServiceAlias.plural);
                return;
            }
            // An empty list is stored as a single 0. That is the same marker OnActivityResult uses
            // for all services, and FillData shows it as "ASK ON ALL".
            if(Vm.CustomFormMaster.ServiceIds.Count==0)
            {
                Vm.CustomFormMaster.ServiceIds.Add(0);
            }
            LoadingLayout.Visibility = ViewStates.Visible;

            // CRUD runs off the UI thread, and view changes go back through RunOnUiThread. In edit
            // mode the list entry is replaced first, so the list held by Vm carries the edit when
            // CRUD runs.
            new System.Threading.Thread(new System.Threading.ThreadStart(() =>
            {
                try
                {
                    if (SelectedPosition != -1)
                    {
                        Vm.IntakeFormList.Items[SelectedPosition] = Vm.CustomFormMaster;
                    }
                    Vm.CRUD(IsEditMode, 0);
                }
                catch
                {
                    // After an exception the overlay is hidden here, and the block below still
                    // runs and reads Vm.Result.
                    this.RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                    }
                    );
                }
                this.RunOnUiThread(() =>
                {
                    LoadingLayout.Visibility = ViewStates.Gone;
                    // On failure the message from Vm.Result is shown and the screen stays open, so
                    // the user can try again.
                    if (!Vm.Result.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        return;
                    }
                    // On success the caller gets Result.Ok; the returned intent carries no extras.
                    var intentNew = new Intent(Application.Context, typeof(IntakeFormActivity));
                    SetResult(Result.Ok, intentNew);
                    Finish();
                    
                }
                );
            }
            )).Start();
        }

        /// <summary>
        /// Reads the serialized question list and the position from the launching intent. With both
        /// present, the question at that position fills the views and edit mode is turned on. With
        /// position -1 the list is still loaded into Vm, but the screen stays in add mode.
        /// </summary>
        private void FillData()
        {
            string customFormObject = Intent.GetStringExtra("IntakeFormObject");
            SelectedPosition = Intent.GetIntExtra("SelectedPosition", -1);
            if (!string.IsNullOrEmpty(customFormObject))
            {
                Vm.IntakeFormList = JsonConvertionHelper.DeserializeObjectOfIntakeForm(customFormObject);
                if(Vm.IntakeFormList.Items!=null && Vm.IntakeFormList.Items.Count>0 && SelectedPosition!=-1)
                {
                    customFormMaster = Vm.IntakeFormList.Items[SelectedPosition];
                    if(customFormMaster!=null)
                    {
                        IsEditMode = true;
                        // A null list is replaced so the Count reads below can't throw.
                        if (customFormMaster.ServiceIds == null)
                        {
                            customFormMaster.ServiceIds = new List<int>();
                        }
                        if(customFormMaster.ServiceIds!=null && customFormMaster.ServiceIds.Count>0)
                        {
                            IsAllServiceSelected = false;
                        }
                        // The label shows the count, so ServiceIds [4, 9] gives "ASK ON 2
                        // <plural>". A lone 0 is the all-services marker and is relabelled "ASK ON
                        // ALL" just below.
                        ServiceText.Text = "ASK ON " + customFormMaster.ServiceIds.Count.ToString()+ " "+ MainApp.BusinessSetting.ServiceAlias.plural;
                        NameText.Text = customFormMaster.Name;
                        if (customFormMaster.ServiceIds.Count == 1 && customFormMaster.ServiceIds[0] == 0)
                        {
                            ServiceText.Text = "ASK ON ALL " + MainApp.BusinessSetting.ServiceAlias.plural;
                        }
                        // Maps stored codes back to picker labels: CHECKBOX shows "MULTIPLE
                        // SELECTION", and LIST and RADIO show "SINGLE SELECTION". Only LIST and
                        // RADIO show the option rows. Any other code is displayed as is but leaves
                        // SelectedType empty, so saving asks for a type again.
                        if (customFormMaster.Type != null)
                        {
                            DispalyText.Text = customFormMaster.Type.ToString();
                            if (customFormMaster.Type == "ADDRESS")
                            {
                                SelectedType = "ADDRESS";
                                OptionLayout.Visibility = ViewStates.Gone;
                            }
                            if (customFormMaster.Type == "CHECKBOX")
                            {
                                SelectedType = "CHECKBOX";
                                DispalyText.Text = "MULTIPLE SELECTION";
                                OptionLayout.Visibility = ViewStates.Gone;
                            }
                            if (customFormMaster.Type == "DATE")
                            {
                                SelectedType = "DATE";
                                OptionLayout.Visibility = ViewStates.Gone;
                            }
                            if (customFormMaster.Type == "HEADING")
                            {
                                SelectedType = "HEADING";
                                OptionLayout.Visibility = ViewStates.Gone;
                            }
                            if (customFormMaster.Type == "LIST")
                            {
                                SelectedType = "LIST";
                                DispalyText.Text = "SINGLE SELECTION";
                                OptionLayout.Visibility = ViewStates.Visible;
                            }
                            if (customFormMaster.Type == "NUMBER")
                            {
                                SelectedType = "NUMBER";
                                OptionLayout.Visibility = ViewStates.Gone;
                            }
                            if (customFormMaster.Type == "RADIO")
                            {
                                SelectedType = "RADIO";
                                DispalyText.Text = "SINGLE SELECTION";
                                OptionLayout.Visibility = ViewStates.Visible;
                            }
                            if (customFormMaster.Type == "TEXT")
                            {
                                SelectedType = "TEXT";
                                OptionLayout.Visibility = ViewStates.Gone;
                            }
                        }
                        if (customFormMaster.IsRequired)
                        {
                            RequiredCheckBox.Checked = true;
                        }
                        else
                        {
                            RequiredCheckBox.Checked = false;
                        }
                        // The two fixed rows take the first two options, and each extra option
                        // gets a new row through AddDynamicView. For example, four options fill
                        // both fixed rows and add two removable rows.
                        if (customFormMaster.Options!=null && customFormMaster.Options.Count>0)
                        {
                            if (customFormMaster.Options.Count == 1)
                            {
                                EditText FirstOption = FirstOptionLayout.FindViewById<EditText>(Resource.Id.display_edit_text);
                                EditText FirstRemoveLayout = FirstOptionLayout.FindViewById<EditText>(2131428640);
                        
                                FirstRemoveLayout.Visibility = ViewStates.Gone;
                                FirstOption.Text = customFormMaster.Options[0];
                            }
                            else if (customFormMaster.Options.Count == 2)
                            {
                                EditText FirstOption = FirstOptionLayout.FindViewById<EditText>(Resource.Id.display_edit_text);
                                EditText FirstRemoveLayout = FirstOptionLayout.FindViewById<EditText>(2131428640);
                                FirstOption.Text = customFormMaster.Options[0];
                                FirstRemoveLayout.Visibility = ViewStates.Gone;

                                EditText SecondOption = SecondOptionLayout.FindViewById<EditText>(Resource.Id.display_edit_text);
                                EditText SecondRemoveLayout = SecondOptionLayout.FindViewById<EditText>(2131428640);
                                SecondOption.Text = customFormMaster.Options[1];
                                SecondRemoveLayout.Visibility = ViewStates.Gone;
                            }
                            else if (customFormMaster.Options.Count > 2)
                            {
                                EditText FirstOption = FirstOptionLayout.FindViewById<EditText>(Resource.Id.display_edit_text);
                                EditText FirstRemoveLayout = FirstOptionLayout.FindViewById<EditText>(2131428640);
                                FirstOption.Text = customFormMaster.Options[0];
                                FirstRemoveLayout.Visibility = ViewStates.Gone;

                                EditText SecondOption = SecondOptionLayout.FindViewById<EditText>(Resource.Id.display_edit_text);
                                EditText SecondRemoveLayout = SecondOptionLayout.FindViewById<EditText>(2131428640);
                                SecondOption.Text = customFormMaster.Options[1];
                                SecondRemoveLayout.Visibility = ViewStates.Gone;
                                for (int i = 2; i < customFormMaster.Options.Count; i++)
                                {
                                    AddDynamicView(customFormMaster.Options[i]);
                                }
                            }
                        }
                    }
                    // The button label changes whenever a list and a position were passed, even if
                    // no question sits at that index.
                    AddButton.Text = "Update";
                }
            }
        }
        /// <summary>
        /// Removes the whole option row holding the pressed button. The button's parent is taken as
        /// the row and removed from GiftLayout, which is OptionLayout, so the button must be a
        /// direct child of the row.
        /// </summary>
        private class DeleteButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            LinearLayout GiftLayout;
            public DeleteButtonClick(LinearLayout GiftLayout)
            {
                this.GiftLayout = GiftLayout;
            }
            public void OnClick(View v)
            {
                LinearLayout View = (LinearLayout)v.Parent;
                GiftLayout.RemoveView(View);
            }
        }

        /// <summary>
        /// Inflates a new option row, turns its button into "-" wired to DeleteButtonClick, and
        /// appends it to OptionLayout. Both callers pass non-null text, "" from "+" and a stored
        /// option from FillData, so the text is set and the row's extra element hidden.
        /// </summary>
        private void AddDynamicView(string item)
        {
            View GiftView = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.custom_form_option, null, true);
            Button GiftDeleteButton = GiftView.FindViewById<Button>(Resource.Id.itemdelete);
            GiftDeleteButton.Text = "-";
            GiftDeleteButton.SetOnClickListener(new DeleteButtonClick(OptionLayout));
            OptionLayout.AddView(GiftView);
            if(item!=null)
            {
                EditText FirstOption = GiftView.FindViewById<EditText>(Resource.Id.display_edit_text);
                RelativeLayout FirstRemoveLayout = GiftView.FindViewById<RelativeLayout>(2131428639);
                FirstRemoveLayout.Visibility = ViewStates.Gone;
                FirstOption.Text = item;
            }
        }
        /// <summary>
        /// Resets view-model state, finds the views, builds the type popup and adds the two fixed
        /// option rows. It has to run before FillData.
        /// </summary>
        private void InitializeComponents()
        {
            Vm = new IntakeFormViewModel();
            Vm.IntakeFormList = new IntakeFormSubmit();
            Vm.IntakeFormList.Items = new List<CustomFormSubmit>();
            Vm.CustomFormMaster.ServiceIds = new List<int>();
            Vm.CustomFormMaster.Options = new List<string>();

            // The object saved later is this new one; SaveIntakeForm assigns its ServiceIds, Name,
            // Type, IsRequired and Options.
            Vm.CustomFormMaster = new CustomFormSubmit();
            customFormMaster = new CustomFormSubmit();
            customFormMaster.ServiceIds = new List<int>();
            IsEditMode = false;
            IsAllServiceSelected = true;
            OptionLayout = FindViewById<LinearLayout>(Resource.Id.dynamicLayout);
            ServiceLayout = FindViewById<RelativeLayout>(Resource.Id.service_layout);
            DisplayLayout = FindViewById<RelativeLayout>(Resource.Id.display_layout);
            DisplayLayout.RequestFocus();
            DisplayLayout.FocusableInTouchMode=true;

            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingLayout);
            NamePointerView = FindViewById<TextView>(Resource.Id.edit_text_pointer);
            DisplayPointerView = FindViewById<TextView>(Resource.Id.display_text_pointer);
            ServiceText = FindViewById<TextView>(Resource.Id.service_text);
            ServiceTextArrowIcon = FindViewById<TextView>(Resource.Id.service_text_arrow_icon);
            ServiceTextArrowIcon.Typeface = font;

            DispalyText = FindViewById<TextView>(Resource.Id.display_text);
            DispalyTextArrowIcon = FindViewById<TextView>(Resource.Id.display_text_arrow_icon);
            DispalyTextArrowIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

            NameText = FindViewById<EditText>(Resource.Id.addintake_edit_text);
            NameText.FocusableInTouchMode = true;

            RequiredCheckBox = FindViewById<CheckBox>(Resource.Id.required_check_box);


            AddButton = FindViewById<Button>(Resource.Id.addbutton);

            BackButton = FindViewById<Button>(Resource.Id.back_button);
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

            NamePointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            DisplayPointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

            // The order must match the indexes in LoadCustomData: position 2, "MULTIPLE
            // SELECTION", maps to CHECKBOX, and position 3, "SINGLE SELECTION", maps to LIST.
            // Adding or moving an entry means changing both.
            List<string> TypeList = new List<string>();
            TypeList.Add("HEADING");
            TypeList.Add("TEXT");
            TypeList.Add("MULTIPLE SELECTION");
            TypeList.Add("SINGLE SELECTION");
            TypeList.Add("NUMBER");
            TypeList.Add("DATE");
            TypeList.Add("ADDRESS");


            SelectedType = string.Empty;
            ArrayAdapter<string> ServiceAdapter = new ArrayAdapter<string>(this, Resource.Layout.spinner_template, Resource.Id.text_view_company, TypeList);
            ListPopupWindow popupWindow = new ListPopupWindow(this);
            popupWindow.SetAdapter(ServiceAdapter);

            popupWindow.VerticalOffset = 4;
            popupWindow.AnchorView = DisplayLayout;
            popupWindow.Modal = true;
            DispalyText.Hint = "Type";

            ServiceText.Text = "ASK ON ALL "+ MainApp.BusinessSetting.ServiceAlias.plural;
            // SelectedType is set from the picked index before the label is updated.
            popupWindow.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                LoadCustomData(e.Position);

                DispalyText.Text = TypeList[e.Position];
                popupWindow.Dismiss();
            };
            // The popup opens from a tap on either the type text or its row, anchored under
            // DisplayLayout with a 4-pixel offset.
            DispalyText.Click += delegate
            {
                DisplayLayout.RequestFocus();
                DisplayLayout.FocusableInTouchMode = true;
                popupWindow.Show();
            };
            DisplayLayout.Click += delegate
            {
                DisplayLayout.RequestFocus();
                DisplayLayout.FocusableInTouchMode = true;
                popupWindow.Show();
            };
            // First fixed row: its button becomes the "+" AddMoreButton instead of a delete
            // button.
            FirstOptionLayout = LayoutInflater.Inflate(Resource.Layout.custom_form_option, null, true);


            AddMoreButton = FirstOptionLayout.FindViewById<Button>(Resource.Id.itemdelete);
            RelativeLayout FirstRemoveLayout = FirstOptionLayout.FindViewById<RelativeLayout>(2131428639);
            FirstRemoveLayout.Visibility = ViewStates.Gone;
            AddMoreButton.Text = "+";
            AddMoreButton.TextSize = 14;
            OptionLayout.AddView(FirstOptionLayout);

            // Second fixed row: its button is made invisible, so it keeps its space but the row
            // can't be removed.
            SecondOptionLayout = LayoutInflater.Inflate(Resource.Layout.custom_form_option, null, true);
            Button SecondRemoveButton  = SecondOptionLayout.FindViewById<Button>(Resource.Id.itemdelete);
            RelativeLayout SecondDeleteLayout = SecondOptionLayout.FindViewById<RelativeLayout>(2131428639);
            SecondDeleteLayout.Visibility = ViewStates.Gone;
            SecondRemoveButton.Visibility = ViewStates.Invisible;
            OptionLayout.AddView(SecondOptionLayout);

            TextView SupTitle = FindViewById<TextView>(Resource.Id.title_text);
            SupTitle.Text = "Intake Form";
            RelativeLayout TitleBar = FindViewById<RelativeLayout>(Resource.Id.titleBar);
            TitleBar.SetBackgroundColor(Color.Transparent);
            // SetStatusBarColor exists only from API 21, so it is gated on MainApp.IsLollipop.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }

        /// <summary>
        /// Turns a TypeList index into a type code. Only index 3, "SINGLE SELECTION", becomes LIST
        /// and shows the option rows; indexes outside 0 to 6 change nothing.
        /// </summary>
        private void LoadCustomData(int position)
        {
            if(position==0)
            {
                SelectedType = "HEADING";
                OptionLayout.Visibility = ViewStates.Gone;
            }
            if (position==1)
            {
                SelectedType = "TEXT";
                OptionLayout.Visibility = ViewStates.Gone;
            }
            if (position == 2)
            {
                SelectedType = "CHECKBOX";
                OptionLayout.Visibility = ViewStates.Gone;
            }
            if (position == 3)
            {
                SelectedType = "LIST";
                OptionLayout.Visibility = ViewStates.Visible;
            }
            if (position == 4)
            {
                SelectedType = "NUMBER";
                OptionLayout.Visibility = ViewStates.Gone;
            }
            if (position == 5)
            {
                SelectedType = "DATE";
                OptionLayout.Visibility = ViewStates.Gone;
            }
            if (position == 6)
            {
                SelectedType = "ADDRESS";
                OptionLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Second step of the pointer bounce, run when the first animation ends. It moves the glyph
        /// to -10 over 100 ms and then chains PointerEndAnimation2.
        /// </summary>
        private class PointerEndAnimation1 : Java.Lang.Object, Java.Lang.IRunnable
        {
            TextView layout;
            public PointerEndAnimation1(TextView layout)
            {
                this.layout = layout;
            }
            
            public void Run()
            {
                ((View)layout).Animate().TranslationXBy(0)
                    .TranslationX(-10f)
                    .SetDuration(100).WithEndAction(new PointerEndAnimation2(layout));
            }
        }
        /// <summary>
        /// Last step of the bounce: returns the glyph to 0 over 100 ms.
        /// </summary>
        private class PointerEndAnimation2 : Java.Lang.Object, Java.Lang.IRunnable
        {
            TextView layout;
            public PointerEndAnimation2(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                ((View)layout).Animate().TranslationXBy(-10)
                    .TranslationX(0)
                    .SetDuration(100);
            }
        }
        /// <summary>
        /// Handles the service picker result (request 0). Only the presence of data is checked, not
        /// resultCode. For example, with 5 services and 2 picked, ServiceIds gets those 2 ids and
        /// the label reads "ASK ON 2". With 5 of 5 picked, the list becomes [0] and the label "ASK
        /// ON ALL". With none picked, the label "SELECT ..." makes SaveIntakeForm refuse. An empty
        /// service list with an empty selection also counts as all.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 0 && data != null)
            {
                string jsonObject = data.GetStringExtra("ObjectString");
                if (!string.IsNullOrEmpty(jsonObject))
                {
                    ServiceSearchViewModel ServiceViewModel = JsonConvertionHelper.DeserializeObjectOfServiceSearchViewModel(jsonObject);
                    customFormMaster.ServiceIds = ServiceViewModel.ServiceSelectedList.Select(x => x.Id).ToList();

                    IsAllServiceSelected = false;
                    if (ServiceViewModel.ServiceSelectedList.Count > 0)
                    {
                        ServiceText.Text = "ASK ON " + ServiceViewModel.ServiceSelectedList.Count + " " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                    else
                    {

                        ServiceText.Text = "SELECT " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }

                    if (ServiceViewModel.ServiceList.Count == ServiceViewModel.ServiceSelectedList.Count)
                    {
                        IsAllServiceSelected = true;
                        customFormMaster.ServiceIds.Clear();
                        customFormMaster.ServiceIds.Add(0);
                        ServiceText.Text = "ASK ON ALL " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                }
            }

        }
    }
}
