/*
 * Shows a searchable list of staff and returns the tapped one to the calling screen as an activity
 * result. OnCreate finds the views and wires the handlers, then FillValues checks connectivity,
 * shows a loading layout and posts a runnable that fetches staff on a background thread. When the
 * fetch ends, LoadData runs on the UI thread to bind the adapter and fade out the loader. Tapping
 * a row plays a shrink animation, then ImplementRunnable puts either the serialized Staff or the
 * updated appointment view model into the result intent and finishes. Vm and the adapter field are
 * shared by the activity, its background thread and its nested listeners.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using PrideRio.Core.ViewModel;
using PrideRio.Core.Data.Models;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Views;
using System.Collections.Generic;
using System.Threading;
using Android.Text;
using Android.Util;
using Android.Runtime;
using Newtonsoft.Json;

namespace PrideRio.Droid
{
    [Activity(Label = "SelectStaffActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class SelectStaffActivity : Activity
    {
        /// <summary>
        /// Created in InitializeComponents; the background thread fills its StaffList, and the UI
        /// thread reads it in LoadData and in the search handler.
        /// </summary>
        public StaffSearchViewModel Vm;
        private EditText _searchStaffText;
        ListView _staffListView;
        /// <summary>
        /// Holds the list last handed to the adapter and is replaced on each LoadData that sees a
        /// non-null Vm.StaffList.
        /// </summary>
        private System.Collections.Generic.List<Staff> _staffList;
        TextView _backTemplateText, _noStaffTextView, _syncIcon;
        /// <summary>
        /// Holds the "BlockDate" extra; ImplementRunnable compares it with "BlockDateActivity" to
        /// choose which result to return.
        /// </summary>
        public string LastActivity; 
        ImageView _maskView;
        Button _backButton, _searchStaffButton;
        /// <summary>
        /// Stays null until LoadData first sees a non-null Vm.StaffList; the search handler filters
        /// through it and the item click listener reads rows from it.
        /// </summary>
        CustomAdapterForSelectStaff _customAdapterforSelectedStaff;
        RelativeLayout _backButtonLayout, _loadingLayout;
        LinearLayout _searchLayout, _syncLayout;
        protected override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);
            // The layout must be set before InitializeComponents, because every FindViewById there
            // searches this content view.
            SetContentView(Resource.Layout.SelectStaffLayout);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            InitializeComponents();
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // The status bar colour and the ripple background are applied only when
            // MainApp.IsLollipop is true.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
                _backButton.SetBackgroundResource(Resource.Drawable.ripple_effect);
            }
            Window.SetSoftInputMode(SoftInput.StateHidden);
            Window.SetSoftInputMode(SoftInput.AdjustPan);
            LastActivity = Intent.GetStringExtra("BlockDate");
            // Starts the first fetch as soon as the views and extras are ready.
            FillValues(false);
            _searchStaffText.FocusableInTouchMode = true;
            _searchStaffText.RequestFocus();
           
            // Typing hides the mask, shows the clear button and filters the adapter by the full
            // current text, but only once a staff list has been loaded.
            _searchStaffText.TextChanged += (sender, e) =>
            {
                _maskView.Visibility = ViewStates.Gone;
                _searchStaffButton.Visibility = ViewStates.Visible;
                if (Vm.StaffList != null)
                {
                    _customAdapterforSelectedStaff.GetFilter(_searchStaffText.Text);
                }

            };
            // Clearing the text raises TextChanged again, so the filter reruns with an empty
            // string before the button and the keyboard are hidden.
            _searchStaffButton.Click += (sender, e) =>
            {
                _searchStaffText.Text = "";
                _searchStaffButton.Visibility = ViewStates.Gone;
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(_searchStaffText.WindowToken, 0);
            };
            // Switches the box from the centred light-grey look set in InitializeComponents to
            // black, left-aligned text with a visible cursor.
            _searchStaffText.Touch += (sender, e) =>
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(_searchStaffText, 0);
                _searchStaffText.SetTextColor(Color.Black);
                _searchStaffText.Gravity = GravityFlags.Left;
                _searchStaffText.SetCursorVisible(true);

            };
            _staffListView.OnItemClickListener = new ListViewItemClickListener(this);
            _staffListView.SmoothScrollbarEnabled = true;

            _backButton.Click += (a, b) =>
            {
                Finish();
            };
            // Tapping the sync area repeats the whole connectivity check and fetch.
            _syncLayout.Click += (a, b) =>
            {
                FillValues(false);
            };


        }

        /// <summary>
        /// When online, it shows the loading layout and schedules the fetch; when offline, it shows
        /// the error dialog and no fetch starts.
        /// </summary>
        private void FillValues(bool isload)
        {
            var internetConnectionObject = new InternetConnectionDetector(this.ApplicationContext);
            var status = internetConnectionObject.isConnectingToInternet();
            if (status)
            {
                var mask = FindViewById<ImageView>(Resource.Id.MaskViewfor_app);
                if (MainApp.ImageBitmap != null)
                {
                    mask.SetImageBitmap(MainApp.ImageBitmap);
                }
                _loadingLayout.Visibility = ViewStates.Visible;
                // The Handler is created on the UI thread, so Run executes there after about 100
                // ms, and it then starts its own thread for the fetch.
                new Handler().PostDelayed(new RunnableImplementationForStaff(this), 100);
            }

            else
            {
                ShowIntrenetConnectionDialog("Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// This must run on the UI thread because it touches views. It is called after each fetch.
        /// </summary>
        public void LoadData()
        {
            // A null StaffList leaves the visibility and the adapter as they were, but the loader
            // below still fades out.
            if (Vm.StaffList != null)
            {
                if (Vm.StaffList.Count == 0)
                {
                    _staffListView.Visibility = ViewStates.Gone;
                    _noStaffTextView.Visibility = ViewStates.Visible;
                } 
                else
                {
                    _staffListView.Visibility = ViewStates.Visible;
                    _noStaffTextView.Visibility = ViewStates.Gone;
                }
                _staffList = Vm.StaffList;
                _customAdapterforSelectedStaff = new CustomAdapterForSelectStaff(this, _staffList);
            }
            // Reassigned even when the list is null, which reattaches the previous adapter, or
            // null before any load.
            _staffListView.Adapter = _customAdapterforSelectedStaff;

            LinearLayout animationLayout = FindViewById<LinearLayout>(Resource.Id.LoadingLayoutId);
            // Scales LoadingLayoutId up to 1.5 and fades it to alpha 0 over 200 ms, and only then
            // does HideLoading set the separate _loadingLayout to Gone.
            animationLayout.Animate().ScaleX(1.5f).ScaleY(1.5f).Alpha(0.0f).SetDuration(200).WithEndAction(new HideLoading(_loadingLayout));
        }

        /// <summary>
        /// Builds the label from the title text, for example "No Staff Available" when no staff
        /// alias is configured.
        /// </summary>
        public TextView CreateCustomEmptyView()
        {
            var textviewEmpty = new TextView(this)
            {
                Text = "No " + _backTemplateText.Text + " Available"
            };
            textviewEmpty.SetTextColor(Color.Black);
            textviewEmpty.TextSize = 15F;
            textviewEmpty.SetBackgroundColor(Color.LightGray);
            return textviewEmpty;
        }

        /// <summary>
        /// Shows a full-screen error dialog; its key listener finishes the activity on Back, and OK
        /// retries only when a connection is found.
        /// </summary>
        public void ShowIntrenetConnectionDialog(string message)
        {
  
            var errorDialog = new Dialog(this, Resource.Style.ThemeDialogCustom);
            errorDialog.SetContentView(Resource.Layout.ErrorAlertBox);
            errorDialog.SetOnKeyListener(new KeyListenerImplementation(this));

            var messageText = (TextView)errorDialog.FindViewById(Resource.Id.errorMessageText);
            messageText.Text = message;

            DisplayMetrics metrics = new DisplayMetrics();
            WindowManager.DefaultDisplay.GetMetrics(metrics);
            int width = metrics.WidthPixels;
            int height = metrics.HeightPixels;
            errorDialog.Window.SetLayout(width, height);
            // Shown only while the activity is not finishing, since a window cannot be shown for
            // an activity that is going away.
            if (!(this).IsFinishing)
                errorDialog.Show();

            Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
            var ok = (Button)errorDialog.FindViewById(Resource.Id.okErrorId);
            ok.Typeface = font;
            // When still offline, the handler does nothing and the dialog stays open for another
            // try.
            ok.Click += (a, b) =>
            {
                var internetConnectionObject = new InternetConnectionDetector(this.ApplicationContext);
                var status = internetConnectionObject.isConnectingToInternet();
                if (status)
                {
                    // Retrying here repeats the connection check and the full fetch.
                    FillValues(false);
                    errorDialog.Hide();
                    errorDialog.Dismiss();
                }
            };
        }
        /// <summary>
        /// The appointment view model travels between screens as a JSON string in the
        /// "ObjectString" extra and comes back in "object1".
        /// </summary>
        public AppointmentCreateViewModel DeserializeObject(string appointmentCreateViewModelObjectString)
        {
            AppointmentCreateViewModel appointmentCreateViewModel = JsonConvert.DeserializeObject<AppointmentCreateViewModel>(appointmentCreateViewModelObjectString);
            return appointmentCreateViewModel;
        }
        public string SerializeObject(AppointmentCreateViewModel appointmentCreateViewModel)
        {
            string jsonObject = JsonConvert.SerializeObject(appointmentCreateViewModel, Formatting.Indented);
            return jsonObject;
        }

        public string SerializeObjectOfStaff(Staff staff)
        {
            string jsonObject = JsonConvert.SerializeObject(staff, Formatting.Indented);
            return jsonObject;


        }

        /// <summary>
        /// Must run before any handler is wired, because OnCreate and the nested listeners use the
        /// fields set here.
        /// </summary>
        void InitializeComponents()
        {
            Vm = new StaffSearchViewModel();
            _noStaffTextView = FindViewById<TextView>(Resource.Id.NoStaffTextViewId);
            _syncIcon = FindViewById<TextView>(Resource.Id.SyncIconId);
            _maskView = FindViewById<ImageView>(Resource.Id.MaskViewfor_app);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.AnimatedLoadingLayout);
            _backButton = FindViewById<Button>(Resource.Id.backButtonselect);
            _staffListView = FindViewById<ListView>(Resource.Id.StaffListView);
            _staffListView.SetSelector(Resource.Drawable.list_selector);
            _staffListView.Enabled = true;
            _searchLayout = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.SearchLayout, null);
            // The search bar is added as a list header, which shifts every row position by one;
            // the item click listener subtracts that one.
            _staffListView.AddHeaderView(_searchLayout);
            _syncLayout = FindViewById<LinearLayout>(Resource.Id.SyncLayoutId);
            _searchStaffButton = (Button)_searchLayout.FindViewById(Resource.Id.searchButtonId);
            _searchStaffText = (EditText)_searchLayout.FindViewById(Resource.Id.searchTextId);
            _searchStaffText.Gravity = GravityFlags.Center;
            _searchStaffText.SetTextColor(Color.LightGray);
            _searchStaffText.SetHintTextColor(Color.LightGray);
            _searchStaffText.Hint = "Search Staff";
            View view = new View(this);
            view.SetMinimumHeight(100);
            view.SetBackgroundColor(Color.Transparent);
            // Adds a transparent 100-pixel spacer below the last row; the false argument makes it
            // unselectable.
            _staffListView.AddFooterView(view, null, false);
            _backTemplateText = FindViewById<TextView>(Resource.Id.backTextTemplateId);

            _backButtonLayout = FindViewById<RelativeLayout>(Resource.Id.backLayoutTemplateId);
            _backButtonLayout.SetBackgroundColor(Color.Transparent);
            _syncIcon.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _backButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            _searchStaffText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchStaffButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            // When a plural staff alias is configured, it sets both the title and the hint;
            // otherwise the title is "Staff" and the hint keeps "Search Staff".
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.StaffAlias != null
                                                && !string.IsNullOrEmpty(MainApp.BusinessSetting.StaffAlias.plural))
            {
                _backTemplateText.Text = MainApp.BusinessSetting.StaffAlias.plural;
                _searchStaffText.Hint = "Search " + MainApp.BusinessSetting.StaffAlias.plural;
            }
            else
            {
                _backTemplateText.Text = "Staff";
            }
        }

        #region RunnableImplementations

        

        /// <summary>
        /// Posted by FillValues; it moves the network or database work off the UI thread and hands
        /// the result back through RunOnUiThread.
        /// </summary>
        class RunnableImplementationForStaff : Java.Lang.Object, Java.Lang.IRunnable
        {
            private SelectStaffActivity _activity;
            public RunnableImplementationForStaff(SelectStaffActivity activity)
            {
                _activity = activity;
            }


            public void Run()
            {
                try
                {


                    new Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            string appointmentCreateViewModelString = _activity.Intent.GetStringExtra("ObjectString");
                            // A role other than STAFF fetches a batch for the passed appointment's
                            // selected service, or 0 when none is selected, and fetches nothing
                            // when no appointment string was passed; the STAFF role loads all
                            // staff instead.
                            if (_activity.Vm.GetRole().Trim() != "STAFF")
                            {
                                if (!string.IsNullOrEmpty(appointmentCreateViewModelString))
                                {
                                    AppointmentCreateViewModel appointmentCreateViewModel = _activity.DeserializeObject(appointmentCreateViewModelString);
                                    if (appointmentCreateViewModel.SelectedService != null)
                                    {
                                        _activity.Vm.GetStaffBatch(appointmentCreateViewModel.SelectedService.Id);
                                    }
                                    else
                                    {
                                        _activity.Vm.GetStaffBatch(0);
                                    }
                                }

                            }
                            else
                            {
                                _activity.Vm.GetAllStaff(SQLiteConnection.ConnectionString(), true, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error turns into a message shown on the UI thread, and execution
                            // then falls through to LoadData as well.
                            var message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                            _activity.RunOnUiThread(() =>
                            {
                                _activity.ShowIntrenetConnectionDialog(message);

                            });
                        }

                        // Posted after both success and failure, so the loader is always
                        // dismissed.
                        _activity.RunOnUiThread(() =>
                        {
                            _activity.LoadData();
                        });
                    })).Start();

                }
                catch (Exception ex)
                {
                    // This catch runs on the UI thread and covers only the creation and start of
                    // the worker thread.
                    var message = ExceptionHandlerClass.CheckExceptionHandle(ex);
                    _activity.ShowIntrenetConnectionDialog(message);
                }
            }
        }


        /// <summary>
        /// Used as the end action of the loader fade, so the layout is hidden only after the
        /// animation completes.
        /// </summary>
        class HideLoading : Java.Lang.Object, Java.Lang.IRunnable
        {
            private RelativeLayout _loadingLayout;

            public HideLoading(RelativeLayout loadingLayout)
            {
                _loadingLayout = loadingLayout;
            }

            public void Run()
            {
                _loadingLayout.Visibility = ViewStates.Gone;
            }

        }

        /// <summary>
        /// Handles row taps: it resolves the tapped Staff, locks the list and plays a shrink
        /// animation whose end action returns the result.
        /// </summary>
        class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            private SelectStaffActivity _activity;
            Android.Views.View parentView;
            public ListViewItemClickListener(SelectStaffActivity activity)
            {
                _activity = activity;
            }

            public void OnItemClick(AdapterView parent, Android.Views.View view, int position, long id)
            {
                try
                {
                    // Position 0 is the search header, so tapping the first staff row (position 1)
                    // reads adapter index 0.
                    var selectedItem = _activity._customAdapterforSelectedStaff.getItem(position - 1);

                    // Disabling the list stops a second tap from starting another animation and
                    // result while this one runs.
                    _activity._staffListView.Enabled = false;
                    parentView = (RelativeLayout)view;
                    // From a scale of 1.0, the row shrinks to 0.93 wide and 0.9 tall, and
                    // ImplementRunnable runs when the animation ends.
                    parentView.Animate()
                  .ScaleXBy(parentView.ScaleX)
                  .ScaleX(parentView.ScaleX - 0.07f)
                  .ScaleYBy(parentView.ScaleY)
                  .ScaleY(parentView.ScaleY - 0.1f)
                  .WithEndAction(new ImplementRunnable(_activity, selectedItem, parentView));
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Builds the result intent for the tapped staff member, finishes the activity and resets
        /// the tapped row's scale.
        /// </summary>
        class ImplementRunnable : Java.Lang.Object, Java.Lang.IRunnable
        {
            private SelectStaffActivity _activity;
            Staff _selectedItem;
            Android.Views.View _parentView;

            public ImplementRunnable(SelectStaffActivity activity, Staff selectedItem, Android.Views.View parentView)
            {
                _activity = activity;
                _selectedItem = selectedItem;
                _parentView = parentView;
            }

            public void Run()
            {
                // When the caller passed "BlockDateActivity", only the serialized Staff is
                // returned, under "object1".
                if (_activity.LastActivity == "BlockDateActivity")
                {
                    Intent listIntent = new Intent();
                    string _staffSelectedString = _activity.SerializeObjectOfStaff(_selectedItem);
                    listIntent.PutExtra("object1", _staffSelectedString);
                    _activity.SetResult(Result.Ok, listIntent);
                    _activity.Finish();
                }
                else
                {
                    // This intent is only handed to SetResult and is never started; the caller
                    // receives it in its result callback.
                    Intent listIntent = new Intent(Application.Context, typeof(AddAppointmentActivity));
                    string appointmentCreateViewModelString = _activity.Intent.GetStringExtra("ObjectString");
                    // Without an appointment string, the result carries no "object1" extra at all.
                    if (!string.IsNullOrEmpty(appointmentCreateViewModelString))
                    {
                        AppointmentCreateViewModel appointmentCreateViewModel = _activity.DeserializeObject(appointmentCreateViewModelString);

                        appointmentCreateViewModel.SelectedStaff = _selectedItem;
                        appointmentCreateViewModelString = _activity.SerializeObject(appointmentCreateViewModel);
                        listIntent.PutExtra("object1", appointmentCreateViewModelString);
                    }
                    _activity.SetResult(Result.Ok, listIntent);
                    _activity.Finish();
                }
                // Resets the tapped row to full size after SetResult and Finish have been called.
                _parentView.Animate()
                        .ScaleX(1f)
                        .ScaleY(1f);
            }

        }

        #endregion

        public class KeyListenerImplementation : Java.Lang.Object, IDialogInterfaceOnKeyListener
        {
            SelectStaffActivity activity;
            public KeyListenerImplementation(SelectStaffActivity activity)
            {
                this.activity = activity;
            }

            /// <summary>
            /// Back finishes the whole activity, and returning true for every key consumes all key
            /// events, so Back never simply dismisses the dialog.
            /// </summary>
            public bool OnKey(IDialogInterface dialog, [GeneratedEnum] Keycode keyCode, KeyEvent e)
            {
                if (keyCode == Keycode.Back)
                {
                    activity.Finish();
                }
                return true;
            }
        }

        /// <summary>
        /// Finishes without setting a result, so the caller receives the default cancelled result.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }
    }
}
