/*
 * Collects a service's category, title, duration, price, capacity and description, checks them,
 * and submits them through a view model on a worker thread, then returns the saved service to the
 * calling activity. OnCreate loads the layout, and InitializeComponents binds the views and
 * creates the view model. FillService then fills the form when a serialized service is passed in,
 * and only after that are the event handlers attached. Duration is entered either as hours plus
 * minutes or as a single minutes value. The Hours, Mins and TotalMins fields are shared by the two
 * conversion methods and by the limit check, and focus moves out of the duration area, the mode
 * toggle and the add button all run conversion first and then the check. Category selection goes
 * through a second activity whose result arrives in OnActivityResult, and small runnable classes
 * chain the pointer nudge animation.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Util;
using Android.Graphics;
using Plugin.Connectivity;
using PrideRio.Core.ViewModel;
using Android.Text.Method;
using System.Threading;

namespace PrideRio.Droid
{
    /// <summary>
    /// Screen for adding a bookable service or, when the starting intent carries a "ServiceObject"
    /// extra, editing one. It hands the saved service back to the caller through SetResult before
    /// it finishes.
    /// </summary>
    [Activity(Label = "ServiceActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ServiceActivity : Activity
    {
        /// <summary>
        /// Holds the service being created or edited, the chosen category and the result of the
        /// last Submit. It is created in InitializeComponents, so that method has to run before
        /// FillService or any handler touches Vm.
        /// </summary>
        public ServiceSearchViewModel Vm;
        public RelativeLayout CategoryLayout;
        public RelativeLayout ServiceTitleLayout;
        public RelativeLayout ServiceDurationRelativeLayout;
        public RelativeLayout PriceLayout;
        public RelativeLayout CapacityLayout;
        public RelativeLayout BackButtonLayout;
        public RelativeLayout DurationTypeLinearLayout;
        /// <summary>
        /// Overlay shown while the worker thread saves. It is hidden again on the UI thread whether
        /// the save succeeds, fails or throws.
        /// </summary>
        public RelativeLayout LoadingLayout;
        public LinearLayout PopUpLayout;
        /// <summary>
        /// Contains the separate hours and minutes boxes. The toggle shows it, and hides
        /// DurationLinearLayout, when switching into hours mode.
        /// </summary>
        public LinearLayout DurationTypeLayout;
        /// <summary>
        /// Contains the single minutes box. The toggle shows it, and hides DurationTypeLayout, when
        /// switching into minutes mode.
        /// </summary>
        public LinearLayout DurationLinearLayout;
        public LinearLayout ServiceDescriptionLayout;
        public TextView CategoryIcon;
        public TextView CategoryText;
        public TextView CategoryArrowImage;
        public TextView ServiceTitleIcon;
        public TextView ServiceDescriptionIcon;
        public TextView DurationHourIcon;
        public TextView DurationMinIcon;
        public TextView DurationIcon;
        public TextView DescriptionToolTip;
        public TextView PriceIcon;
        public TextView CapacityIcon;
        public TextView TypeArrowIcon;
        /// <summary>
        /// Pointer glyphs, one per row. A row's pointer is made visible and nudged when its field
        /// gains focus, and hidden when it loses focus.
        /// </summary>
        public TextView ServiceDescriptionPointerView;
        public TextView CapacityPointerView;
        public TextView PricePointerView;
        public TextView ServiceDurationPointerView;
        public TextView ServiceTitlePointerView;
        public TextView CategoryPointerView;
        public TextView BackTemplateText;
        public TextView DurationTooltipText;
        /// <summary>
        /// Unit labels next to the hours and minutes boxes. Each is visible only while its box
        /// holds text.
        /// </summary>
        public TextView HoursLabel;
        public TextView MinsLabel;
        public EditText DurationHourText;
        public EditText DurationMinText;
        public EditText ServiceTitleText;
        public EditText ServiceDescriptionText;
        public EditText DurationText;
        public EditText CapacityText;
        public EditText PriceText;
        public Button BackButton;
        public Button AddButton;
        public Button NoPriceButton;
        public Button DurationTypeButton;
        public List<string> TypeList;
        public bool IsPopupVisible;
        /// <summary>
        /// Chooses which duration input is read. True reads DurationHourText and DurationMinText
        /// through CalculateMinToHours; false reads DurationText through CalculateHoursToMins. It
        /// starts false in InitializeComponents, and only the toggle button flips it.
        /// </summary>
        public bool IsDurationInHours;
        /// <summary>
        /// Set by FillService when a service was passed in. It decides whether a successful save
        /// returns at once or only after the message dialog.
        /// </summary>
        public bool IsEditMode;
        /// <summary>
        /// Scratch state written by the two conversion methods and read by ShowDurationLimitAlert,
        /// the toggle and InsertService. The unit of Hours depends on which method wrote it last.
        /// </summary>
        int Hours;
        int Mins;
        int TotalMins;
        /// <summary>
        /// InitializeComponents must bind the views before FillService writes into them. The
        /// handlers are attached after FillService, so the text it sets does not pass through the
        /// TextChanged handlers below.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.service);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Clearing translucent status and allowing the window to draw system bar backgrounds
            // is what lets SetStatusBarColor in InitializeComponents take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window.SetSoftInputMode(SoftInput.MaskState);
            InitializeComponents();
            FillService();
			
            // Focus on a duration input only moves the pointer, and no recalculation runs. The
            // limit is applied when focus reaches another field, on Done, or on the toggle.
            DurationText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Visible;
                    // The pointer starts 20 pixels left and ends this 100 ms animation at 0. Its
                    // end action then runs the two-step nudge in PointerEndAnimation1 and
                    // PointerEndAnimation2. The same pattern repeats in every focus handler below.
                    ServiceDurationPointerView.TranslationX = -20;
                    ServiceDurationPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServiceDurationPointerView));
                }
                else
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Invisible;
                }
            };
            // Behaves the same as the minutes box handler, so all three duration inputs share one
            // pointer.
            DurationHourText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Visible;
                    ServiceDurationPointerView.TranslationX = -20;
                    ServiceDurationPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServiceDurationPointerView));
                }
                else
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Invisible;
                }

            };
            DurationMinText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Visible;
                    ServiceDurationPointerView.TranslationX = -20;
                    ServiceDurationPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServiceDurationPointerView));

                }
                else
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Invisible;
                }

            };
            // Moving focus to a field other than duration recalculates the duration and applies
            // the limit for the current mode. This way an invalid duration is caught as soon as
            // the user leaves the duration fields.
            CategoryLayout.FocusChange += (sender, e) =>
             {
                 if (e.HasFocus)
                 {
                     if (IsDurationInHours)
                     {
                         // In hours mode this reads both boxes into TotalMins. For example, an
                         // empty hours box and a minutes box of 3 give 3, which the limit check
                         // then rejects, clearing the boxes.
                         CalculateMinToHours();
                         ShowDurationLimitAlert();
                     }
                     else
                     {
                         // In minutes mode an empty box leaves TotalMins at its previous value, so
                         // the limit check runs against that earlier total.
                         CalculateHoursToMins();
                         ShowDurationLimitAlert();
                     }
                     CategoryPointerView.Visibility = ViewStates.Visible;
                     CategoryPointerView.TranslationX = -20;
                     CategoryPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(CategoryPointerView));
                 }
                 else
                 {
                     CategoryPointerView.Visibility = ViewStates.Invisible;
                 }

             };
            // The title, price, capacity and description handlers repeat the category row's steps:
            // convert for the active mode, check the limit, then show their own pointer.
            ServiceTitleText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    if (IsDurationInHours)
                    {
                        CalculateMinToHours();
                        ShowDurationLimitAlert();
                    }
                    else
                    {
                        CalculateHoursToMins();
                        ShowDurationLimitAlert();
                    }
                    ServiceTitlePointerView.Visibility = ViewStates.Visible;
                    ServiceTitlePointerView.TranslationX = -20;
                    ServiceTitlePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServiceTitlePointerView));

                }
                else
                {
                    ServiceTitlePointerView.Visibility = ViewStates.Invisible;
                }

            };
            // The duration container takes focus when the mode toggle is pressed. Like the
            // duration inputs, it only shows the pointer.
            ServiceDurationRelativeLayout.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Visible;
                    ServiceDurationPointerView.TranslationX = -20;
                    ServiceDurationPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServiceDurationPointerView));


                }
                else
                {
                    ServiceDurationPointerView.Visibility = ViewStates.Invisible;

                }

            };
            PriceText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    if (IsDurationInHours)
                    {
                        CalculateMinToHours();
                        ShowDurationLimitAlert();
                    }
                    else
                    {
                        CalculateHoursToMins();
                        ShowDurationLimitAlert();
                    }
                    PricePointerView.Visibility = ViewStates.Visible;
                    PricePointerView.TranslationX = -20;
                    PricePointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(PricePointerView));

                }
                else
                {
                    PricePointerView.Visibility = ViewStates.Invisible;

                }
            };
            CapacityText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    if (IsDurationInHours)
                    {
                        CalculateMinToHours();
                        ShowDurationLimitAlert();
                    }
                    else
                    {
                        CalculateHoursToMins();
                        ShowDurationLimitAlert();
                    }
                    CapacityPointerView.Visibility = ViewStates.Visible;
                    CapacityPointerView.TranslationX = -20;
                    CapacityPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(CapacityPointerView));

                }
                else
                {
                    CapacityPointerView.Visibility = ViewStates.Invisible;

                }
            };
            ServiceDescriptionText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    if (IsDurationInHours)
                    {
                        CalculateMinToHours();
                        ShowDurationLimitAlert();
                    }
                    else
                    {
                        CalculateHoursToMins();
                        ShowDurationLimitAlert();
                    }
                    ServiceDescriptionPointerView.Visibility = ViewStates.Visible;
                    ServiceDescriptionPointerView.TranslationX = -20;
                    ServiceDescriptionPointerView.Animate().TranslationXBy(-20).TranslationX(0).SetDuration(100).WithEndAction(new PointerEndAnimation1(ServiceDescriptionPointerView));
                    // The tooltip is visible only while the description box has focus. It shows
                    // 1000 minus the current length, so 60 typed characters read as 940 remaining.
                    // With more than 1000 characters the count goes negative.
                    DescriptionToolTip.Visibility = ViewStates.Visible;
                    // The 1000 here only sets the count shown in the tooltip. The text in the box
                    // is not limited by this code.
                    DescriptionToolTip.Text = "HTML tags not allowed. " + ((1000) - ServiceDescriptionText.Text.Length) + " characters remaining ";
                }
                else
                {
                    DescriptionToolTip.Visibility = ViewStates.Invisible;
                    ServiceDescriptionPointerView.Visibility = ViewStates.Invisible;

                }

            };
            // Keeps the remaining-character count up to date while the user types.
            ServiceDescriptionText.TextChanged += (sender, e) =>
            {
                // This runs on every change, including text set in code after this handler is
                // attached. FillService runs earlier, so its fill only shows up in the count once
                // focus arrives.
                DescriptionToolTip.Text = "HTML tags not allowed. " + ((1000) - ServiceDescriptionText.Text.Length) + " characters remaining ";
            };
            // Request code 0 is the value OnActivityResult checks for the category pick.
            CategoryLayout.Click += (a, b) =>
            {
                // Focus is moved to the category row first. If focus was elsewhere, the row's
                // focus handler runs the duration conversion and check before the picker opens.
                CategoryLayout.RequestFocus();
                CategoryLayout.FocusableInTouchMode = true;
                StartActivityForResult(typeof(ServiceCategoryActivity), 0);
            };
            // Tapping the category text opens the same picker with the same request code as the
            // row.
            CategoryText.Click += (a, b) =>
            {
                CategoryLayout.RequestFocus();
                CategoryLayout.FocusableInTouchMode = true;
                StartActivityForResult(typeof(ServiceCategoryActivity), 0);
            };
            BackButton.Click += (a, b) =>
            {
                // Finishing here sets no result, so the caller receives the default canceled
                // result.
                this.Finish();
            };
            AddButton.Click += (a, b) =>
            {
                InputMethodManager imm;
                imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                // Any view's window token identifies this window, so the title box's token closes
                // the keyboard whichever field has focus.
                imm.HideSoftInputFromWindow(ServiceTitleText.WindowToken, 0);
                // The checks run in a fixed order and stop at the first failure, each with its own
                // alert: category, name, duration, price, capacity present, capacity nonzero.
                if (Vm.SelectedServiceCategory == null)
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Select Category");
                    return;
                }
                if (string.IsNullOrEmpty(ServiceTitleText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Name");
                    return;
                }
                // Recalculates and applies the limit before the empty-duration check. An
                // out-of-range value has already cleared the boxes at that point, so it ends up
                // being reported as "Enter Duration".
                if (IsDurationInHours)
                {
                    CalculateMinToHours();
                    ShowDurationLimitAlert();
                }
                else
                {
                    CalculateHoursToMins();
                    ShowDurationLimitAlert();
                }
                if (IsDurationInHours)
                {
                    // In hours mode a duration counts as missing only when both boxes are empty.
                    // One filled box is enough.
                    if (string.IsNullOrEmpty(DurationHourText.Text) && string.IsNullOrEmpty(DurationMinText.Text))
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Duration");
                        return;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(DurationText.Text))
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Duration");
                        return;
                    }
                }
                
                // The price only has to be non-empty here. Whether it parses as a decimal shows up
                // in InsertService.
                if (string.IsNullOrEmpty(PriceText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Price");
                    return;
                }
                if (string.IsNullOrEmpty(CapacityText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Capacity");
                    return;
                }
                // Convert.ToInt32 throws on text that isn't numeric. Zero is rejected because a
                // service needs room for at least one booking.
                if (Convert.ToInt32(CapacityText.Text) == 0)
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter a valid capacity");
                    return;
                }
                InsertService();
            };
            // This puts non-numeric text in the price field. Convert.ToDecimal in InsertService
            // will then throw, and that exception is caught there.
            NoPriceButton.Click += (a, b) =>
            {
                PriceText.Text = "No Price";

            };
            // Done as the IME action gives each duration box a Done key. The editor action
            // handlers below use it to convert, check and close the keyboard.
            DurationHourText.ImeOptions = ImeAction.Done;
            DurationMinText.ImeOptions = ImeAction.Done;
            DurationText.ImeOptions = ImeAction.Done;
            DurationHourText.EditorAction += (sender, e) =>
            {
                // e.Event can be null for IME actions. The first two tests short-circuit for Done
                // and Next, but any other action without a key event would dereference null here.
                if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Next || e.Event.Action == KeyEventActions.Down)
                {
                    // Done in either hours-mode box converts the pair together. For example, "1"
                    // and "10" give TotalMins 70, which passes the check.
                    CalculateMinToHours();
                    ShowDurationLimitAlert();
                    InputMethodManager imm;
                    imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                    imm.HideSoftInputFromWindow(DurationHourText.WindowToken, 0);
                }
            };
            DurationMinText.EditorAction += (sender, e) =>
             {
                 if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Next || e.Event.Action == KeyEventActions.Down)
                 {
                     CalculateMinToHours();
                     ShowDurationLimitAlert();
                     InputMethodManager imm;
                     imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                     imm.HideSoftInputFromWindow(DurationMinText.WindowToken, 0);
                 }
             };
            // The single minutes box uses the other conversion. For example, Done on "90" gives
            // TotalMins 90, Hours 1 and Mins 30, and the check passes.
            DurationText.EditorAction += (sender, e) =>
              {
                  if (e.ActionId == ImeAction.Done || e.ActionId == ImeAction.Next || e.Event.Action == KeyEventActions.Down)
                  {
                      CalculateHoursToMins();
                      ShowDurationLimitAlert();
                      InputMethodManager imm;
                      imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                      imm.HideSoftInputFromWindow(DurationText.WindowToken, 0);
                  }
              };
            DurationHourText.TextChanged += (a, b) =>
              {
                  // When the limit check clears this box, it hides the label again, because
                  // setting the text raises TextChanged.
                  if (DurationHourText.Text.Length > 0)
                  {
                      HoursLabel.Visibility = ViewStates.Visible;
                  }
                  else
                  {
                      HoursLabel.Visibility = ViewStates.Invisible;
                  }

              };
            DurationMinText.TextChanged += (a, b) =>
              {
                  if (DurationMinText.Text.Length > 0)
                  {
                      MinsLabel.Visibility = ViewStates.Visible;
                  }
                  else
                  {
                      MinsLabel.Visibility = ViewStates.Invisible;
                  }
              };
            // Switches between the two duration modes. The first branch runs while hours mode is
            // shown and moves the combined total into the minutes box. The second splits the
            // minutes box back into hours and minutes. Each box is left empty when its part is
            // zero.
            DurationTypeButton.Click += (a, b) =>
              {
                  // Focus moves to the duration container first. Another field losing focus only
                  // hides its pointer, so this focus change triggers no recalculation.
                  ServiceDurationRelativeLayout.RequestFocus();
                  ServiceDurationRelativeLayout.FocusableInTouchMode = true;
                  if (IsDurationInHours)
                  {
                      // After this call, TotalMins holds the combined minutes, for example 1 hour
                      // 45 minutes gives 105.
                      CalculateMinToHours();
                      if (TotalMins > 0)
                      {
                          // Hours "25" with an empty minutes box gives 1500. That value is written
                          // here, then cleared with a toast by the limit check below, so minutes
                          // mode opens with an empty box.
                          DurationText.Text = TotalMins.ToString();
                      }
                      else
                      {
                          DurationText.Text = "";
                      }
                      ShowDurationLimitAlert();
                      IsDurationInHours = false;
                      DurationTypeButton.Text = "In hours?";
                      DurationTypeLayout.Visibility = ViewStates.Gone;
                      DurationLinearLayout.Visibility = ViewStates.Visible;
                  }
                  else
                  {
                      // After this call, Hours holds whole hours (not minutes) and Mins holds the
                      // remainder. Both are used as shown values.
                      CalculateHoursToMins();
                      // For example, "135" gives 2 and 15, and "60" gives 1 with an empty minutes
                      // box.
                      if (Hours > 0)
                      {
                          DurationHourText.Text = Hours.ToString();
                      }
                      else
                      {
                          DurationHourText.Text = "";
                      }
                      if (Mins > 0)
                      {
                          DurationMinText.Text = Mins.ToString();
                      }
                      else
                      {
                          DurationMinText.Text = "";
                      }
                      ShowDurationLimitAlert();
                      IsDurationInHours = true;
                      // The button text offers the opposite mode: "In mins?" while hours are
                      // shown, "In hours?" while minutes are shown.
                      DurationTypeButton.Text = "In mins?";
                      DurationTypeLayout.Visibility = ViewStates.Visible;
                      DurationLinearLayout.Visibility = ViewStates.Gone;
                  }
              };
            
             
        }
        /// <summary>
        /// Works out the total from the hours and minutes boxes. Despite its name, Hours holds
        /// minutes after this runs: "2" hours and "30" mins gives Hours = 120, Mins = 30, TotalMins
        /// = 150. Convert.ToInt32 throws on text that isn't an integer.
        /// </summary>
        void CalculateMinToHours()
        {
            // Hours and Mins are cleared every time, but TotalMins is set again in every branch
            // below, so no stale total survives.
            Hours = Mins = 0;
            // Minutes are not folded into hours. Hours "1" with minutes "90" gives 60 + 90 = 150,
            // not an error.
            if (!string.IsNullOrEmpty(DurationHourText.Text) && !string.IsNullOrEmpty(DurationMinText.Text))
            {
                Hours = Convert.ToInt32(DurationHourText.Text) * 60;
                Mins = Convert.ToInt32(DurationMinText.Text);
                TotalMins = Hours + Mins;
            }
            else if (!string.IsNullOrEmpty(DurationHourText.Text))
            {
                Hours = Convert.ToInt32(DurationHourText.Text) * 60;
                TotalMins = Hours;
            }
            else if (!string.IsNullOrEmpty(DurationMinText.Text))
            {
                // Hours is still 0 from the reset above, so TotalMins equals the minutes alone,
                // for example 45.
                Mins = Convert.ToInt32(DurationMinText.Text);
                TotalMins = Hours + Mins;
            }
            else
            {
                Hours = 0;
                Mins = 0;
                TotalMins = 0;
            }
        }
        /// <summary>
        /// Applies the 5 to 1440 minute limit to TotalMins. When the value is out of range, it
        /// shows a toast and clears all three duration boxes. TotalMins itself is left as it was,
        /// so it has to be recalculated before it is used again.
        /// </summary>
        void ShowDurationLimitAlert()
        {
            // 1440 itself is allowed, and 1441 is rejected. Clearing the boxes of both modes means
            // a rejected value cannot reappear through a later toggle.
            if (TotalMins > 1440)
            {
                Toast.MakeText(this, "Minutes cannot exceed 1440 min", ToastLength.Short).Show();
                this.DurationHourText.Text = "";
                this.DurationMinText.Text = "";
                this.DurationText.Text = "";
                return;
            }
            // A total of zero means no duration was entered. It is not flagged here; the add
            // handler reports it as a missing duration instead.
            if (TotalMins > 0)
            {
                // Totals from 1 to 4 are rejected, and 5 passes. A total at or below zero passes
                // both checks unchanged.
                if (TotalMins < 5)
                {
                    Toast.MakeText(this, "Enter a valid duration, minimum should be 5 min", ToastLength.Short).Show();
                    this.DurationText.Text = "";
                    this.DurationMinText.Text = "";
                    this.DurationHourText.Text = "";
                    return;
                }
            }
        }
        /// <summary>
        /// Works out hours and minutes from the single minutes box. 150 gives TotalMins = 150,
        /// Hours = 2, Mins = 30, so here Hours is in whole hours. When the box is empty, all three
        /// fields keep their previous values.
        /// </summary>
        void CalculateHoursToMins()
        {
            // Integer division splits the minutes. For example, 59 gives Hours 0 and Mins 59, and
            // 1440 gives Hours 24 and Mins 0.
            if (!string.IsNullOrEmpty(DurationText.Text))
            {
                TotalMins = Convert.ToInt32(DurationText.Text);
                Hours = TotalMins / 60;
                Mins = TotalMins % 60;
            }
        }
        /// <summary>
        /// Capacity defaults to 1 for a new service. In edit mode, the form is filled from the
        /// serialized service, and the activity switches to Update and edit mode.
        /// </summary>
        void FillService()
        {
            // This is set before the extra is read, so a new service starts at capacity 1 and an
            // edited one overwrites it with its stored capacity.
            this.CapacityText.Text = "1";
            // The same key is the one under which this screen returns its saved service. A missing
            // or empty extra keeps add mode.
            var Serializedobject = Intent.GetStringExtra("ServiceObject");
            if (!string.IsNullOrEmpty(Serializedobject))
            {
                Vm.Service = JsonConvertionHelper.DeserializeObjectOfService(Serializedobject);
                ServiceTitleText.Text = Vm.Service.Title;
                // Stored descriptions use "<br />" line breaks. They are shown as spaces, so the
                // text that is saved back has no breaks.
                var Description = Vm.Service.Description.Replace("<br />", " ");
                ServiceDescriptionText.Text = Description;
                // The price is shown through FormatHelper.SetDecimalFormat. On save it is parsed
                // back with Convert.ToDecimal, so the displayed text must still parse.
                PriceText.Text = FormatHelper.SetDecimalFormat(Vm.Service.Price) + "";
                DurationText.Text = Vm.Service.DurationInMinutes + "";
                // Fills both duration modes so that either one can be shown. For example, 90
                // minutes becomes 1 and 30. These locals hide the Hours and Mins fields.
                var Hours = Vm.Service.DurationInMinutes / 60;
                var Mins = Vm.Service.DurationInMinutes % 60;
                // Unlike the toggle, a zero part is written as "0" here, so 45 minutes fills the
                // hours box with "0". These assignments come before the label handlers are
                // attached, so HoursLabel and MinsLabel are not updated by them.
                DurationHourText.Text = Hours + "";
                DurationMinText.Text = Mins + "";
                CapacityText.Text = Vm.Service.Capacity + "";
				// The stored category is reused as the selection, so the add handler's category
				// check passes without opening the picker.
				Vm.SelectedServiceCategory = Vm.Service.Category;
                CategoryText.Text = Vm.Service.Category.Name;
                AddButton.Text = "Update";
                IsEditMode = true;
                // This uses the same alias check as InitializeComponents and replaces its "Add"
                // heading with "Edit".
                if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.singular))
                {
                    BackTemplateText.Text = "Edit " + MainApp.BusinessSetting.ServiceAlias.singular;
                }
                else
                {
                    BackTemplateText.Text = "Edit Service";
                }
            }
        }
        /// <summary>
        /// Saves in a background thread, and only when a connection is detected; with no connection
        /// the method does nothing. Vm.Service must already exist, because only its properties are
        /// set here.
        /// </summary>
        void InsertService()
        {
            var connectivity = new InternetConnectionDetector(ApplicationContext);
            if (connectivity.isConnectingToInternet())
            {
                // The overlay is shown on the UI thread before the worker starts.
                LoadingLayout.Visibility = ViewStates.Visible;
                // A separate Thread runs the conversions and Submit. Every later view change goes
                // through RunOnUiThread.
                var res = new Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            Vm.Service.Title = ServiceTitleText.Text;
                            Vm.Service.Category = Vm.SelectedServiceCategory;
                            // Uses whatever TotalMins the most recent recalculation left behind.
                            // The add handler recalculates right before calling this method.
                            Vm.Service.DurationInMinutes = TotalMins;
                            // A failed conversion here or below skips Submit, and the catch shows
                            // the exception's message. Fields assigned before the failing line
                            // keep their new values on Vm.Service.
                            Vm.Service.Price = Convert.ToDecimal(PriceText.Text);
                            Vm.Service.Capacity = Convert.ToInt32(CapacityText.Text);
                            Vm.Service.Description = ServiceDescriptionText.Text;
                            // After Submit returns, the UI callback reads Vm.Result for IsSuccess,
                            // Message and the first returned service.
                            Vm.Submit();
                        }
                        catch (Exception ex)
                        {
                            RunOnUiThread(() =>
                            {
                                LoadingLayout.Visibility = ViewStates.Gone;
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", ex.Message);
                            });
                            // Returning here skips the success callback, so only one of the two UI
                            // updates runs.
                            return;
                        }
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            if (!Vm.Result.IsSuccess)
                            {
                                JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                            }
                            else
                            {
                                // In edit mode, the returned service is sent straight back to the
                                // caller. In add mode, a message dialog is shown first, and its OK
                                // button returns the service.
                                if (this.IsEditMode)
                                {
                                    // The intent only carries the extras back through SetResult.
                                    // Its target class does not decide where the result is
                                    // delivered.
                                    Intent Int = new Intent(Application.Context, typeof(ServiceDetailListActivity));
                                    try
                                    {
                                        // Any failure while reading the first result is swallowed.
                                        // In that case, the caller gets Ok with no "ServiceObject"
                                        // extra.
                                        if (Vm.Result.Result[0] != null)
                                        {
                                            var Response = JsonConvertionHelper.SerializeObjectOfService(Vm.Result.Result[0]);
                                            Int.PutExtra("ServiceObject", Response);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // Finishing right after SetResult hands control back to the
                                    // caller with Ok.
                                    this.SetResult(Result.Ok, Int);
                                    this.Finish();
                                }
                                else
                                {
                                    // In add mode the success message uses this class's own
                                    // dialog, whose OK button returns the result.
                                    ShowAlertDialog(Vm.Result.Message);
                                }
                            }
                        });
                    }));
                res.Start();
            }
        }
        public void ShowAlertDialog(string message)
        {
            // Builds the message dialog from the alert layout, with the title fixed to "Message"
            // and the body set to the given text.
            Dialog dialog = new Dialog(this, Resource.Style.DialogStyle);
            dialog.SetContentView(Resource.Layout.alert);
            TextView Alert = (TextView)dialog.FindViewById(Resource.Id.alert);
            Alert.Text = "Message";
            TextView Message = (TextView)dialog.FindViewById(Resource.Id.message);
            Message.Text = message;
            DisplayMetrics displaymetrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int width = displaymetrics.WidthPixels;
            int height = displaymetrics.HeightPixels;
            // -2 is WRAP_CONTENT for both dimensions.
            dialog.Window.SetLayout(-2, -2);
            // The dialog is not shown while the activity is finishing. Show can still throw if the
            // window is gone, and that exception is ignored.
            if (!IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch
                {
                }
            }
            // The OK handler is attached whether or not the dialog was shown.
            Button Ok = (Button)dialog.FindViewById(Resource.Id.alertOk);
            Ok.Click += (a, b) =>
            {
                // Packages the result the same way as the edit-mode path in InsertService. The
                // first returned service is serialized under "ServiceObject", errors reading it
                // are ignored, and then the screen sets Ok and finishes.
                Intent Int = new Intent(Application.Context, typeof(ServiceDetailListActivity));
                try
                {
                    if (Vm.Result.Result[0] != null)
                    {
                        var Response = JsonConvertionHelper.SerializeObjectOfService(Vm.Result.Result[0]);
                        Int.PutExtra("ServiceObject", Response);
                    }
                }
                catch
                {
                }
                this.SetResult(Result.Ok, Int);
                this.Finish();
                // The dialog is dismissed after Finish has been requested.
                dialog.Dismiss();
            };
        }
        public void InitializeComponents()
        {
            // Vm is created here, before FillService reads or writes Vm.Service.
            Vm = new ServiceSearchViewModel();
            TypeList = new List<string>();
            TypeList.Add("Minute");
            TypeList.Add("Hour");
            // The shared duration state starts at zero, so a check before any input sees TotalMins
            // 0 and does nothing.
            this.Hours = this.Mins = this.TotalMins = 0;
            CategoryLayout = FindViewById<RelativeLayout>(Resource.Id.category);
            ServiceTitleLayout = FindViewById<RelativeLayout>(Resource.Id.serviceTitle);
            ServiceDurationRelativeLayout = FindViewById<RelativeLayout>(Resource.Id.serviceDuration);
            PriceLayout = FindViewById<RelativeLayout>(Resource.Id.serviceBasePrice);
            CapacityLayout = FindViewById<RelativeLayout>(Resource.Id.serviceCapacity);
            BackButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backbuttonlayout);
            BackButtonLayout.SetBackgroundColor(Color.Transparent);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            ServiceDescriptionLayout = FindViewById<LinearLayout>(Resource.Id.serviceDescription);
            PopUpLayout = FindViewById<LinearLayout>(Resource.Id.popup);
            PopUpLayout.Visibility = ViewStates.Gone;
            DurationTypeLayout = FindViewById<LinearLayout>(Resource.Id.durationtype);
            DurationLinearLayout = FindViewById<LinearLayout>(Resource.Id.durationlayout);
            CategoryIcon = FindViewById<TextView>(Resource.Id.categoryicon);
            CategoryText = FindViewById<TextView>(Resource.Id.categoryText);
            CategoryArrowImage = FindViewById<TextView>(Resource.Id.arrow_image);
            ServiceTitleIcon = FindViewById<TextView>(Resource.Id.serviceTitleIcon);
            ServiceDescriptionIcon = FindViewById<TextView>(Resource.Id.serviceDescriptionIcon);
            DurationIcon = FindViewById<TextView>(Resource.Id.durationIcon);
            DurationHourIcon = FindViewById<TextView>(Resource.Id.durationHourIcon);
            DurationMinIcon = FindViewById<TextView>(Resource.Id.durationMinIcon);
            PriceIcon = FindViewById<TextView>(Resource.Id.priceIcon);
            CapacityIcon = FindViewById<TextView>(Resource.Id.capacityIcon);
            ServiceDescriptionPointerView = FindViewById<TextView>(Resource.Id.serviceDescriptionPointerView);
            CapacityPointerView = FindViewById<TextView>(Resource.Id.capacityPointerView);
            PricePointerView = FindViewById<TextView>(Resource.Id.pricePointerView);
            ServiceDurationPointerView = FindViewById<TextView>(Resource.Id.serviceDurationPointerView);
            ServiceTitlePointerView = FindViewById<TextView>(Resource.Id.serviceTitlePointerView);
            CategoryPointerView = FindViewById<TextView>(Resource.Id.categoryPointerView);
            DescriptionToolTip = FindViewById<TextView>(Resource.Id.descriptionTooltip);
            DescriptionToolTip.Visibility = ViewStates.Invisible;
            DurationTooltipText = FindViewById<TextView>(Resource.Id.durationTooltipText);
            MinsLabel = FindViewById<TextView>(Resource.Id.toMinLabel);
            HoursLabel = FindViewById<TextView>(Resource.Id.toHourLabel);
            DurationHourText = FindViewById<EditText>(Resource.Id.durationInHour);
            DurationMinText = FindViewById<EditText>(Resource.Id.durationInMin);
            CapacityText = FindViewById<EditText>(Resource.Id.serviceCapacityText);
            ServiceTitleText = FindViewById<EditText>(Resource.Id.serviceTitleText);
            ServiceDescriptionText = FindViewById<EditText>(Resource.Id.serviceDescriptionText);
            // ScrollingMovementMethod lets the description scroll inside its own bounds. The touch
            // listener keeps the parent from taking those scroll gestures.
            ServiceDescriptionText.MovementMethod = new ScrollingMovementMethod();
            ServiceDescriptionText.SetOnTouchListener(new EditTextTouchListener());
            DurationText = FindViewById<EditText>(Resource.Id.serviceDurationText);
            PriceText = FindViewById<EditText>(Resource.Id.serviceBasePriceText);
            BackTemplateText = FindViewById<TextView>(Resource.Id.templateName);
            // The heading uses the business setting's singular alias when one is configured.
            // FillService may later replace this heading with an "Edit" one.
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.singular))
            {
                BackTemplateText.Text = "Add " + MainApp.BusinessSetting.ServiceAlias.singular;
            }
            else
            {
                BackTemplateText.Text = "Add Service";
            }
            BackButton = FindViewById<Button>(Resource.Id.backbutton);
            AddButton = FindViewById<Button>(Resource.Id.add);
            NoPriceButton = FindViewById<Button>(Resource.Id.noPricebutton);
            DurationTypeButton = FindViewById<Button>(Resource.Id.durationType);
            // The fontawesome face is used only for the category arrow. Icon glyphs, pointers and
            // the back button use icomoon, loaded separately for each view, and inputs and the add
            // button use Roboto.
            Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            CategoryPointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            ServiceTitlePointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            ServiceDurationPointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            PricePointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            CapacityPointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            ServiceDescriptionPointerView.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            CategoryIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            CapacityIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            DurationIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            DurationHourIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            DurationMinIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            ServiceTitleIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            ServiceDescriptionIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            CategoryArrowImage.Typeface = font;
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            Typeface RobotoFont = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            CapacityText.Typeface = RobotoFont;
            ServiceTitleText.Typeface = RobotoFont;
            ServiceDescriptionText.Typeface = RobotoFont;
            DurationText.Typeface = RobotoFont;
            PriceText.Typeface = RobotoFont;
            AddButton.Typeface = RobotoFont;
            // The price icon shows the configured currency symbol. Without one it keeps the text
            // from the layout.
            if (!string.IsNullOrEmpty(MainApp.CurrencySymbol))
            {
                this.PriceIcon.Text = MainApp.CurrencySymbol;
            }
            // Minutes mode is the starting mode even when FillService also fills the hours boxes.
            this.IsDurationInHours = false;
            if (MainApp.IsLollipop)
            {
                // The status bar color is set only when the flag reports Lollipop, because
                // SetStatusBarColor needs API level 21.
                Window.SetStatusBarColor(Color.ParseColor("#BFBFBF"));
            }
            // Focus starts on the category row rather than a text field, so no keyboard opens on
            // entry.
            CategoryLayout.RequestFocus();
            CategoryLayout.FocusableInTouchMode = true;
            // Each input is focusable in touch mode, so the first tap gives it focus and runs its
            // focus handler.
            ServiceTitleText.FocusableInTouchMode = true;
            PriceText.FocusableInTouchMode = true;
            CapacityText.FocusableInTouchMode = true;
            ServiceDescriptionText.FocusableInTouchMode = true;
            DurationText.FocusableInTouchMode = true;
            DurationHourText.FocusableInTouchMode = true;
            DurationMinText.FocusableInTouchMode = true;
        }
        /// <summary>
        /// Handles the category picker. The picker returns a name, an Id and a Priority, with 0
        /// used for any that are missing. A category object is built from these values, and nothing
        /// changes when the name is empty.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // With null data, such as when the picker closes without returning an intent, the
            // current category stays as it is. The result code is not examined.
            if (data != null)
            {
                if (requestCode == 0)
                {
                    var category = data.GetStringExtra("SelectedItem");
                    // Missing integer extras default to 0, so a category can be built with Id 0
                    // and Priority 0.
                    var Id = data.GetIntExtra("Id", 0);
					var priority = data.GetIntExtra("Priority", 0);
                    if (!string.IsNullOrEmpty(category))
                    {
                        this.CategoryText.Text = category;
						// A new Category with only Id, Name and Priority set replaces any category
						// loaded by FillService.
						PrideRio.Core.Data.Models.Category CatObject = new PrideRio.Core.Data.Models.Category();
                        CatObject.Id = Id;
                        CatObject.Name = category;
                        CatObject.Priority = priority;
                        this.Vm.SelectedServiceCategory = CatObject;
                    }
                }
                
            }
        }

        /// <summary>
        /// First step of the pointer nudge. It moves the pointer to -10 and then chains to the
        /// second step, which moves it back to 0.
        /// </summary>
        class PointerEndAnimation1 : Java.Lang.Object, Java.Lang.IRunnable
        {
            /// <summary>
            /// The pointer view this step animates. It is passed on to the next step.
            /// </summary>
            private TextView layout;
            public PointerEndAnimation1(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                // Moves the pointer to -10 over 100 ms, where TranslationX(-10) sets the end
                // value, then queues the return step.
                layout.Animate().TranslationXBy(0).TranslationX(-10).SetDuration(100).WithEndAction(new PointerEndAnimation2(layout));
            }
        }
        class PointerEndAnimation2 : Java.Lang.Object, Java.Lang.IRunnable
        {
            private TextView layout;
            public PointerEndAnimation2(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                // Last step, with no end action, so the chain stops at rest at 0. The whole nudge
                // is -20 to 0, then 0 to -10, then -10 to 0, 100 ms each.
                layout.Animate().TranslationXBy(-10).TranslationX(0).SetDuration(100);
            }
        }

        /// <summary>
        /// Stops the parent from intercepting touches while a finger is on the description box, so
        /// the box scrolls on its own. Returning false leaves the normal EditText handling in
        /// place.
        /// </summary>
        class EditTextTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            public bool OnTouch(View v, MotionEvent e)
            {
                // Set at the start of every touch event, so the parent cannot take over the
                // gesture partway through.
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                // Masking strips the pointer-index bits, so the Up comparison also matches actions
                // encoded for multi-touch.
                switch (e.Action & MotionEventActions.Mask)
                {
                    case MotionEventActions.Up:
                        v.Parent.RequestDisallowInterceptTouchEvent(false);
                        break;
                }
                // Returning false leaves the event unconsumed, so the EditText still handles the
                // tap, cursor placement and scrolling.
                return false;
            }
        }
    }
}
