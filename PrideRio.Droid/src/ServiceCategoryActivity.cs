/*
 * Lists service categories for the user to pick one, and lets them add a category through a
 * slide-up form. OnCreate wires the views found by InitializeComponents. LoadData then fetches the
 * list through the view model on a background thread and hands it to an adapter on the UI thread.
 * Typing in the search bar filters that adapter, and tapping a row returns that row's name, id and
 * priority to the calling activity. Saving the form runs the view model's Submit on a background
 * thread and, on success, reloads the list through LoadData before sliding the form away.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Java.Lang;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PrideRio.Droid
{
    [Activity(Label = "ServiceCategoryActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ServiceCategoryActivity : Activity
    {
        public CustomAdapterForServiceCategory CustomAdapterForServiceCategory;
        public ServiceCategoryViewModel Vm;
        public ListView CategoryListView;
        public View MaskView;
        public Button BackButton;
        public Button BottomFloatingButton;
        public Button SearchButton;
        public LinearLayout SearchLayout;
        public EditText SearchText;
        public RelativeLayout LoadingLayout;
        public List<Category> CategoryList;
        /// <summary>
        /// These hold the form's current Cancel and Add handlers so ShowDialogForAddCategory can
        /// unsubscribe them before attaching new ones.
        /// </summary>
        System.EventHandler AddCategoryClick, CancelClick;
        /// <summary>
        /// This icon font is created when the activity instance is constructed and is applied only
        /// to the back button.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(2130903309);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Clearing the translucent status flag and adding DrawsSystemBarBackgrounds lets the
            // window paint its own status bar, so the SetStatusBarColor call in
            // InitializeComponents can take effect.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // The keyboard stays hidden on entry even though the layout holds an EditText; it is
            // shown only when the search field is touched.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);

            // This must run before the handlers below and before LoadData, because they
            // dereference the views, LoadingLayout and Vm that it assigns.
            InitializeComponents();


            LoadData();

            SearchText.TextChanged += (sender, e) =>
            {
                SearchButton.Visibility = ViewStates.Visible;
                // Vm.Category is set by the view model's constructor, so the filter runs from the
                // first load on.
                if (Vm.Category != null)
                {
                    CustomAdapterForServiceCategory.GetFilter(SearchText.Text);
                }
            };
            SearchText.Touch += (sender, e) =>
            {
                // The field starts in a light-gray, placeholder-like style, and the first touch
                // switches it to black, left-aligned editing with a visible cursor.
                InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm.ShowSoftInput(SearchText, 0);
                SearchText.RequestFocus();
                SearchText.SetTextColor(Android.Graphics.Color.Black);
                SearchText.Gravity = GravityFlags.Left;
                SearchText.SetCursorVisible(true);
            };
            SearchButton.Click += delegate
            {
                // Clearing the text fires TextChanged, which shows the search button and
                // re-filters with an empty string. The button is therefore hidden only after this
                // line; in the reverse order it would end up visible.
                SearchText.Text = "";
                SearchButton.Visibility = ViewStates.Gone;
                InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm.HideSoftInputFromWindow(SearchText.WindowToken, 0);
            };



            BottomFloatingButton.Click += (a, b) =>
            {
                // A fresh Category with Id 0 replaces the view model's current one, and the same
                // object is passed on. The Add handler then copies Id 0 and the typed name onto it
                // before Submit.
                Vm.Category = new Category();
                Vm.Category.Id = 0;
                ShowDialogForAddCategory(Vm.Category, "Add New");
            };

            CategoryListView.ItemClick += (sender, e) =>
            {
                Intent notes = new Intent(this, typeof(ServiceActivity));
                // The row's values come from the adapter's list at the tapped position. They
                // travel back to the starting activity as intent extras through SetResult, and
                // Finish then closes this screen.
                notes.PutExtra("SelectedItem", CustomAdapterForServiceCategory.list.ElementAt(e.Position).Name);
                notes.PutExtra("Id", CustomAdapterForServiceCategory.list.ElementAt(e.Position).Id);
                notes.PutExtra("Priority", CustomAdapterForServiceCategory.list.ElementAt(e.Position).Priority);
                SetResult(Result.Ok, notes);
                Finish();
            };
            BackButton.Click += (a, b) =>
            {
                Finish();
            };
        }
        private void InitializeComponents()
        {
            Vm = new ServiceCategoryViewModel();
            Vm.ServiceCategoryList = new List<Category>();
            // Vm.ServiceCategoryList starts as an empty list, so it is never null before the first
            // load finishes.
            CategoryListView = FindViewById<ListView>(Resource.Id.listView);
            MaskView = FindViewById<View>(Resource.Id.maskView);
            var actionBarTitle = FindViewById<TextView>(Resource.Id.actionBarTitle);
            actionBarTitle.Text = "Category";
            BackButton = FindViewById<Button>(Resource.Id.backButton);
            BackButton.Typeface = font;
            BottomFloatingButton = FindViewById<Button>(Resource.Id.bottomFloatingButton);
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            var toolbarLayout = FindViewById<RelativeLayout>(Resource.Id.toolbarLayout);
            toolbarLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);

            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
            }

            // Each link of the chain is checked so that a missing setting or alias keeps the plain
            // "Category" title. For example, a plural of "Services" gives "Services Category".
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
            {
                actionBarTitle.Text = MainApp.BusinessSetting.ServiceAlias.plural + " " + "Category";
            }

            SearchLayout = FindViewById<LinearLayout>(Resource.Id.searchBarLayout);
            SearchButton = SearchLayout.FindViewById<Button>(Resource.Id.searchButton);
            SearchText = SearchLayout.FindViewById<EditText>(Resource.Id.searchBarText);
            SearchText.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            SearchButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            SearchText.SetTextColor(Android.Graphics.Color.LightGray);
            SearchText.SetHintTextColor(Android.Graphics.Color.LightGray);
        }


        public void ShowDialogForAddCategory(Category category, string titleText)
        {


            RelativeLayout CustomDialog = FindViewById<RelativeLayout>(Resource.Id.details_popup);
            // The form is placed 1000 pixels below its resting spot and animated back to zero, so
            // it slides up from the bottom. Hiding reverses this.
            CustomDialog.TranslationY = 1000;
            CustomDialog.Animate().TranslationY(0);
            CustomDialog.Visibility = ViewStates.Visible;
            MaskView.Visibility = ViewStates.Visible;


            TextView title = CustomDialog.FindViewById<TextView>(Resource.Id.titleText);

            title.Text = titleText + " " + "Category";
            title.SetTypeface(null, TypefaceStyle.Normal);
            EditText categoryName = CustomDialog.FindViewById<EditText>(Resource.Id.categoryName);

            Button AddCategoryButton = CustomDialog.FindViewById<Button>(Resource.Id.addNewCategoryButton);

            // Only the exact text "Add New" selects add mode with an empty name. Any other title
            // switches the button to "Update" and prefills the category's name.
            if (titleText == "Add New")
            {
                AddCategoryButton.Text = "Add";
                categoryName.Text = "";
            }
            else
            {
                AddCategoryButton.Text = "Update";
                categoryName.Text = category.Name;
            }
            categoryName.SetSingleLine();
            categoryName.Gravity = GravityFlags.CenterHorizontal;

            Button CancelButton = CustomDialog.FindViewById<Button>(Resource.Id.creditHistoryDetailsCancelButton);
            CancelButton.Typeface = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/GillSansLight.ttf");
            // The Cancel and Add buttons are the same each time the form opens, so the handlers of
            // an earlier opening are taken off first and one tap runs only this opening's.
            CancelButton.Click -= CancelClick;
            AddCategoryButton.Click -= AddCategoryClick;
            CancelButton.Click += CancelClick = (a, b) =>
            {
                // Visibility becomes Gone only when the slide-down animation ends, via
                // DialogHideAnimation; the mask is hidden at once.
                CustomDialog.Animate().TranslationY(1000).WithEndAction(new DialogHideAnimation(CustomDialog));
                MaskView.Visibility = ViewStates.Gone;
                InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm.HideSoftInputFromWindow(categoryName.WindowToken, 0);
            };

            AddCategoryButton.Click += AddCategoryClick = delegate
            {
                // An empty name stops here with an alert, leaving the form open and nothing
                // submitted.
                if (string.IsNullOrEmpty(categoryName.Text))
                {
                    JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Enter category name.");
                    return;
                }

                // The name is read from the field on the UI thread before the worker thread
                // starts, so Submit sees the values as they were at the tap.
                Vm.Category.Id = category.Id;
                Vm.Category.Name = categoryName.Text;
                LoadingLayout.Visibility = ViewStates.Visible;

                new System.Threading.Thread(new ThreadStart(delegate
                {
                    try
                    {
                        Vm.Submit();
                    }
                    catch (System.Exception)
                    {
                        // On an exception the loading overlay is hidden here and the error shown;
                        // the result check below is skipped.
                        this.RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Unable to save. Please try again.");
                        });
                        return;
                    }

                    // Vm.Result is read here on the UI thread, after Submit has returned on the
                    // worker thread.
                    this.RunOnUiThread(() =>
                    {

                        if (Vm.Result.IsSuccess)
                        {
                            // LoadData shows the loading overlay again and hides it once the new
                            // list is bound, so the overlay set before Submit stays up through the
                            // reload.
                            LoadData();
                        }
                        else
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.Result.Message);
                            // On a failed result the form stays open with its text, so the user
                            // can correct it and tap again.
                            return;
                        }
                        CustomDialog.Animate().TranslationY(1000).WithEndAction(new DialogHideAnimation(CustomDialog));
                        MaskView.Visibility = ViewStates.Gone;
                        InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                        imm.HideSoftInputFromWindow(categoryName.WindowToken, 0);
                    });
                })).Start();
            };
        }
        void LoadData()
        {
            // The list is fetched only when a connection is reported. Without one the method does
            // nothing, and whatever adapter is bound stays as it is.
            InternetConnectionDetector internetConnectionDetector = new InternetConnectionDetector(this.ApplicationContext);
            bool isInternetPresent = internetConnectionDetector.isConnectingToInternet();
            if (isInternetPresent)
            {
                LoadingLayout.Visibility = ViewStates.Visible;
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        Vm.GetServicesCategory();
                        // CategoryList is assigned on the worker thread, while the adapter is
                        // created and bound only inside RunOnUiThread, as Android requires for
                        // view changes.
                        this.CategoryList = Vm.ServiceCategoryList;

                        this.RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            if (Vm.ServiceCategoryList != null)
                            {
                                // A new adapter is created on every load, so filtering from the
                                // search bar acts on the latest list.
                                CustomAdapterForServiceCategory = new CustomAdapterForServiceCategory(this, 0, Vm.ServiceCategoryList);
                                CategoryListView.Adapter = CustomAdapterForServiceCategory;
                            }
                        });
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception from the fetch is turned into a message on the worker
                        // thread and then shown as an alert on the UI thread, after the overlay is
                        // hidden.
                        string message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                        this.RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                        });
                    }
                }).Start();
            }
        }
        /// <summary>
        /// It derives from Java.Lang.Object so that it can implement the Java IRunnable interface
        /// that WithEndAction takes.
        /// </summary>
        private class DialogHideAnimation : Java.Lang.Object, IRunnable     //for hide animation of dialog box 
        {
            private RelativeLayout _layout;
            public DialogHideAnimation(RelativeLayout layout)
            {
                _layout = layout;
            }
            void IRunnable.Run()
            {
                _layout.Visibility = ViewStates.Gone;
            }
        }
    }
}
