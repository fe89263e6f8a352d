/*
 * Lets the user create a new resource, or edit one passed in as JSON, with a name, an enabled flag
 * and a set of linked services picked on a separate multi-selection screen. OnCreate wires the
 * views through InitializeComponents, fills them from the intent in LoadData, then attaches
 * handlers. Selected services come back through OnActivityResult into Vm.ServiceList and
 * Vm.Resources.ServiceIds. Saving runs Vm.Submit on a background thread, then returns to the UI
 * thread to finish (edit) or to show a dialog that clears the form for another entry (add). The
 * result sent back on Back depends on IsUpdate, which each submit sets.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "AddResourceActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddResourceActivity : Activity
    {
        /// <summary>
        /// Holds the resource being built and the selected services; Vm.ServiceList is what a
        /// submit turns into Vm.Resources.ServiceIds.
        /// </summary>
        public ResourcesViewModel Vm;
        public EditText ResourceNameText;
        public TextView LinkedServiceText;
        public TextView LinkedServiceArrowIcon;
        public TextView ResourceTextPointerView;
        public TextView LinkedServicePointerView;
        public TextView BackText;
        public RelativeLayout LinkedServiceLayout;
        public RelativeLayout BackButtonLayout;
        public RelativeLayout LoadingLayout;
        public CheckBox ActiveCheckBox;
        public Button AddButton;
        public Button BackButton;
        /// <summary>
        /// Plural service label from the business settings; it stays null when none is configured,
        /// and string concatenation then treats it as empty, so three links read "3  Linked".
        /// </summary>
        private string ServiceAlias;
        /// <summary>
        /// Set only by LoadData when a resource was passed in; it makes a successful submit finish
        /// the screen instead of resetting the form.
        /// </summary>
        private bool IsEditMode;
        /// <summary>
        /// Holds the outcome of the most recent add-mode submit only: a later failure sets it back
        /// to false, so Back then reports Canceled.
        /// </summary>
        private bool IsUpdate;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AddResources);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // InitializeComponents must run first: LoadData writes to the views and Vm it creates
            // and reads ServiceAlias, and it overwrites the "Add" title with "Edit".
            InitializeComponents();
            LoadData();
            // When the name field gains focus its pointer icon appears and plays a short sideways
            // nudge; losing focus hides it again.
            ResourceNameText.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    ResourceTextPointerView.Visibility = ViewStates.Visible;
                    // Starts the pointer 20 pixels to the left so the animation below slides it
                    // back toward 0; the end action then chains PointerEndAnimation1 and
                    // PointerEndAnimation2 for the follow-up bounce.
                    ResourceTextPointerView.TranslationX = -20;
                    ResourceTextPointerView.Animate().
                       TranslationXBy(-20).
                       TranslationX(0).SetDuration(100).
                       WithEndAction(new PointerEndAnimation1(ResourceTextPointerView));
                }
                else
                {
                    ResourceTextPointerView.Visibility = ViewStates.Invisible;
                }
            };


            // Same pointer behaviour as the name field, for the linked-services row.
            LinkedServiceLayout.FocusChange += delegate (object sender, View.FocusChangeEventArgs e)
            {
                if (e.HasFocus)
                {
                    LinkedServicePointerView.Visibility = ViewStates.Visible;
                    LinkedServicePointerView.TranslationX = -20;
                    LinkedServicePointerView.Animate().
                       TranslationXBy(-20).
                       TranslationX(0).SetDuration(100).
                       WithEndAction(new PointerEndAnimation1(LinkedServicePointerView));
                }
                else
                {
                    LinkedServicePointerView.Visibility = ViewStates.Invisible;
                }
            };


            // Focusing the row first triggers its pointer animation, then opens the
            // multi-selection screen with request code 0, which OnActivityResult checks.
            LinkedServiceLayout.Click += delegate
            {
                LinkedServiceLayout.RequestFocus();
                LinkedServiceLayout.FocusableInTouchMode = true;
                Intent intent = new Intent(this, typeof(ServiceMultiSelectionActivity));
                intent.PutExtra("IsResource", true);
                // The current resource is sent only when it already has linked services, so the
                // picker can show them as selected; on a fresh form no object is passed.
                if (Vm.Resources.ServiceIds.Count > 0)
                {
                    intent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfResources(Vm.Resources));
                }
                StartActivityForResult(intent, 0);
            };
            // Duplicates the row's click handler so tapping the label itself behaves the same as
            // tapping the row.
            LinkedServiceText.Click += delegate
            {
                LinkedServiceLayout.RequestFocus();
                LinkedServiceLayout.FocusableInTouchMode = true;
                Intent intent = new Intent(this, typeof(ServiceMultiSelectionActivity));
                intent.PutExtra("IsResource", true);
                if (Vm.Resources.ServiceIds.Count > 0)
                {
                    intent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfResources(Vm.Resources));
                }
                StartActivityForResult(intent, 0);
            };

            AddButton.Click += delegate
            {
                // Hides the keyboard before validation so an alert or the loading overlay is not
                // covered.
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                inputManager.HideSoftInputFromWindow(ResourceNameText.WindowToken, 0);

                // Only null or empty text is rejected; a name of only spaces passes here and
                // becomes empty after the Trim below.
                if (string.IsNullOrEmpty(ResourceNameText.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter Resource Name");
                    return;
                }
                // The overlay stays visible until one of the RunOnUiThread callbacks below hides
                // it, on both success and exception.
                LoadingLayout.Visibility = ViewStates.Visible;
                new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        Vm.Resources.Name = ResourceNameText.Text.Trim();
                        // ServiceIds is rebuilt from ServiceList on every submit, so any service
                        // must be in ServiceList to be saved; LoadData adds stub entries for this
                        // reason.
                        Vm.Resources.ServiceIds = Vm.ServiceList.Select(k =>
                         {
                             return k.Id;
                         }).ToList();
                        Vm.Resources.IsEnabled = ActiveCheckBox.Checked;
                        Vm.Submit();
                    }
                    catch (Exception ex)
                    {
                        // Converts the exception to a user-facing message; the early return skips
                        // the success/failure callback, so Vm.Result is not read after a throw.
                        string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        RunOnUiThread(new Action(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                        }));
                        return;
                    }
                    // This runs only when the try block completed, so the UI reads the Vm.Result
                    // set by this submit.
                    RunOnUiThread(new Action(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        if (Vm.Result.IsSuccess)
                        {
                            // In edit mode a success returns Ok to the caller and closes
                            // immediately, without the confirmation dialog.
                            if (IsEditMode)
                            {
                                var intent = new Intent(Android.App.Application.Context, typeof(ResourceListActivity));
                                SetResult(Result.Ok, intent);
                                Finish();
                                return;
                            }
                            // In add mode the screen stays open; the dialog's OK button resets the
                            // form for another resource.
                            IsUpdate = true;
                            ShowAlertDialog(Vm.Result.Message);
                        }
                        else
                        {
                            // A failed result keeps the entered values on screen so the user can
                            // correct and resubmit.
                            IsUpdate = false;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                        }
                    }));
                })).Start();
            };
            // Reports Ok only if the last add-mode submit succeeded, letting the caller decide
            // whether to reload; the intent is only the result data and is not started.
            BackButton.Click += delegate
            {
                var intent = new Intent(Android.App.Application.Context, typeof(ResourceListActivity));
                if (IsUpdate)
                {
                    SetResult(Result.Ok, intent);
                }
                else
                {
                    SetResult(Result.Canceled, intent);
                }
                Finish();
            };
        }

        /// <summary>
        /// Puts the screen into edit mode when the caller supplies a "ResourceObject" JSON extra;
        /// without it the form stays in add mode with empty lists.
        /// </summary>
        private void LoadData()
        {
            string objectString = Intent.GetStringExtra("ResourceObject");
            if (!string.IsNullOrEmpty(objectString))
            {
                Vm.Resources = JsonConvertionHelper.DeserializeObjectOfResources(objectString);
                ResourceNameText.Text = Vm.Resources.Name;
                ActiveCheckBox.Checked = Vm.Resources.IsEnabled;
                if (Vm.Resources.ServiceIds.Count > 0)
                {
                    // Each linked id becomes a Service holding only its Id, so that a resubmit,
                    // which rebuilds ServiceIds from ServiceList, keeps the existing links.
                    foreach (var item in Vm.Resources.ServiceIds)
                    {
                        Vm.ServiceList.Add(new Core.Data.Models.Service()
                        {
                            Id = item
                        });
                    }
                    // Example: two linked ids with ServiceAlias "Services" gives "2 Services
                    // Linked".
                    this.LinkedServiceText.Text = Vm.Resources.ServiceIds.Count + " " + ServiceAlias + " Linked";

                }
                else
                {
                    this.LinkedServiceText.Text = "Select " + ServiceAlias;
                }
                AddButton.Text = "Update";
                IsEditMode = true;
                // Replaces the "Add" title set in InitializeComponents, falling back to "Edit
                // Resource" when no singular alias is configured.
                if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ResourceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ResourceAlias.singular))
                {
                    BackText.Text = "Edit " + MainApp.BusinessSetting.ResourceAlias.singular;
                }
                else
                {
                    BackText.Text = "Edit Resource";
                }
            }
        }
        /// <summary>
        /// Shows the success confirmation in the custom dialog layout; its OK button also clears
        /// the form and Vm state.
        /// </summary>
        public void ShowAlertDialog(string message)
        {
            var dialog = new Dialog(this, Resource.Style.DialogAnimation);
            dialog.SetContentView(Resource.Layout.Dialog);
            var title = (TextView)dialog.FindViewById(Resource.Id.dialogTitleText);
            title.Text = "Message";
            var msg = (TextView)dialog.FindViewById(Resource.Id.dialogMessageText);
            msg.Text = message;
            DisplayMetrics displaymetrics = new DisplayMetrics();
            this.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            var width = displaymetrics.WidthPixels;
            var height = displaymetrics.HeightPixels;
            // -2 is the platform's wrap-content value, so the dialog sizes to its content; the
            // display width and height read above do not affect it.
            dialog.Window.SetLayout(-2, -2);
            // Showing a dialog on a finishing activity can throw, so it is skipped then, and any
            // exception from Show is swallowed.
            if (!this.IsFinishing)
            {
                try
                {
                    dialog.Show();
                }
                catch
                {
                }
            }
            var okButton = (Button)dialog.FindViewById(Resource.Id.okButton);
            okButton.Click += delegate
            {
                // Replaces Vm.Resources with a new object and empties both lists, so the next
                // submit starts from a fresh resource and an empty selection.
                Vm.Resources = new Core.Resources();
                Vm.ServiceList = new List<Core.Data.Models.Service>();
                Vm.Resources.ServiceIds = new List<int>();
                ResourceNameText.Text = "";
                LinkedServiceText.Text = "";
                ActiveCheckBox.Checked = true;
                dialog.Dismiss();
            };
        }

        /// <summary>
        /// Handles the picker's reply; the result code is not checked, so any reply carrying a
        /// non-empty "ObjectString" updates the selection.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == 0)
            {
                // A null intent or missing extra, for example when the picker is closed without
                // sending data, leaves the current selection unchanged.
                if (data != null)
                {
                    string value = data.GetStringExtra("ObjectString");
                    if (!string.IsNullOrEmpty(value))
                    {
                        ServiceSearchViewModel resultObject = JsonConvertionHelper.DeserializeObjectOfServiceSearchViewModel(value);
                        // The picker's selected list fully replaces ServiceList, so deselected
                        // services are dropped.
                        Vm.ServiceList = resultObject.ServiceSelectedList;
                        if (Vm.Resources != null)
                        {

                            // Kept in step with ServiceList so a later tap on the row passes the
                            // updated ids back to the picker.
                            Vm.Resources.ServiceIds = Vm.ServiceList.Select(x=> 
                            {
                                return x.Id;
                            }).ToList();
                        }
                        // An empty selection restores the "Select ..." prompt instead of showing
                        // "0 ... Linked".
                        if (Vm.ServiceList.Count > 0)
                        {
                            this.LinkedServiceText.Text = Vm.ServiceList.Count + " " + ServiceAlias + " Linked";
                        }
                        else
                        {
                            this.LinkedServiceText.Text = "Select " + ServiceAlias;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Creates Vm with empty ServiceIds and ServiceList so the Count checks elsewhere never
        /// meet null, then binds views and applies icon fonts and alias labels.
        /// </summary>
        private void InitializeComponents()
        {
            IsUpdate = false;
            Vm = new ResourcesViewModel();
            Vm.Resources = new Core.Resources();
            Vm.Resources.ServiceIds = new List<int>();
            Vm.ServiceList = new List<Core.Data.Models.Service>();
            ResourceNameText = FindViewById<EditText>(Resource.Id.addResourceNameText);
            ResourceNameText.FocusableInTouchMode = true;
            LinkedServiceText = FindViewById<TextView>(Resource.Id.addResourceLinkedServicesText);
            LinkedServiceArrowIcon = FindViewById<TextView>(Resource.Id.addLinkedServicesArrowIcon);
            AddButton = FindViewById<Button>(Resource.Id.addResourceAddButton);
            ActiveCheckBox = FindViewById<CheckBox>(Resource.Id.addResourceActiveCheckBox);
            LinkedServiceLayout = FindViewById<RelativeLayout>(Resource.Id.addResourcelinkedServicesLayout);
            LinkedServiceLayout.FocusableInTouchMode = true;
            BackButtonLayout = FindViewById<RelativeLayout>(Resource.Id.addResourceBackButtonLayout);
            BackButtonLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.resourceLoadingLayout);
            // Icon glyphs come from asset fonts: the arrow uses this font, while the back button,
            // field icons and pointers use icomoon.
            var font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            BackButton = FindViewById<Button>(Resource.Id.leftMenuButton);
            BackButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            LinkedServiceArrowIcon.Typeface = font;
            LinkedServicePointerView = FindViewById<TextView>(Resource.Id.addPointerViewForResources);
            ResourceTextPointerView = FindViewById<TextView>(Resource.Id.addResourceTextPointerView);
            var resourceIconText = FindViewById<TextView>(Resource.Id.addResourceNameIcon);
            var resourceServiceIcon = FindViewById<TextView>(Resource.Id.addResourceLinkedServicesIcon);
            resourceIconText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            resourceServiceIcon.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            LinkedServicePointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            ResourceTextPointerView.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            ImageView backgroundImage = FindViewById<ImageView>(Resource.Id.addResourceBackgroundImageView);
            // Uses the shared background bitmap only when one is loaded; otherwise the layout's
            // own background remains.
            if (MainApp.ImageBitmap != null)
            {
                backgroundImage.SetImageBitmap(MainApp.ImageBitmap);
            }
            BackText = FindViewById<TextView>(Resource.Id.addResourceBackText);
            if (MainApp.BusinessSetting != null)
            {
                if (MainApp.BusinessSetting.ResourceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ResourceAlias.singular))
                {
                    BackText.Text = "Add " + MainApp.BusinessSetting.ResourceAlias.singular;
                }
                else
                {
                    BackText.Text = "Add Resource";
                }

                // Without a plural service alias the field keeps its layout hint and ServiceAlias
                // stays null.
                if (MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
                {
                    ServiceAlias = MainApp.BusinessSetting.ServiceAlias.plural;
                    LinkedServiceText.Hint = "Select " + MainApp.BusinessSetting.ServiceAlias.plural;
                }
            }
            // Colouring the status bar needs the DrawsSystemBarBackgrounds flag set in OnCreate
            // and is applied only when MainApp.IsLollipop is true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }

        /// <summary>
        /// Implements Java's Runnable so it can be passed to WithEndAction; it runs after the first
        /// slide and nudges the pointer to -10 before chaining the return step.
        /// </summary>
        private class PointerEndAnimation1 : Java.Lang.Object,Java.Lang.IRunnable
        {
            TextView layout;
            public PointerEndAnimation1(TextView layout)
            {
                this.layout = layout;
            }
            public void Run()
            {
                layout.Animate().
                        TranslationXBy(0).
                        TranslationX(-10).SetDuration(100).
                        WithEndAction(new PointerEndAnimation2(layout));
            }
        }
        /// <summary>
        /// Final step of the pointer bounce: slides the view from its nudged position back to 0
        /// over 100 ms, with no further end action.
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
                layout.Animate().
                        TranslationXBy(-10).
                        TranslationX(0).SetDuration(100);
            }
        }
    }
}
