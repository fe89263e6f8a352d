/*
 * An Android screen where the user picks several services from a list and returns the choice to
 * the screen that opened it. OnCreate builds the views through InitializeComponents, then LoadData
 * fetches services on a worker thread and rebuilds the preselection from Intent extras.
 * FillService then runs on the UI thread, marks the preselected rows and installs a fresh adapter
 * and click listener. Vm.ServiceSelectedList and each Service.IsSelected are shared state.
 * FillService, SelectAllService and ItemClickListenerForService.OnItemClick keep them in step. The
 * Done button serializes either the deal or the whole view model into the activity result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
    [Activity(Label = "ServiceMultiSelectionActivity", Theme = "@android:style/Theme.NoTitleBar")]

    public class ServiceMultiSelectionActivity : Activity
    {
        public Deal deal;
        public ServiceSearchViewModel Vm;
        public CustomAdapterForServiceMultiSelection ServiceListadapter;
        public RelativeLayout loadingLayout, SelectAllLayout;
        public ListView ServiceListView;
        public Button BackButton, DoneButton, SelectAllButton;
        private LinearLayout _searchLayout, _syncLayout;
        public Button _searchButton;
        public TextView BackTemplateText, SelectAllIcon;
        public TextView EmptyView;
        /// <summary>
        /// The caller-type flags are read from Intent extras inside LoadData, so they are false
        /// until the background load has run. isAllSelected tracks whether the Select All header is
        /// in its highlighted state.
        /// </summary>
        public bool isAllSelected, isDealActvity, isResourceActivity, isWorkScheduleActivity, isAddOnsActivity, isIntakeFormActivity;
        private EditText _searchServiceText;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ServiceMultiSelectionActivity);
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            Window.SetSoftInputMode(SoftInput.StateHidden);
            InitializeComponents();
            // The boolean is forwarded unchanged to Vm.GetAllServices. The sync row passes false
            // instead.
            LoadData(true);

            _searchServiceText.FocusableInTouchMode = true;
            _searchServiceText.RequestFocus();
            // Select All works on the whole Vm.ServiceList, not on the filtered rows. For that
            // reason the header is hidden while any filter text is present. The null check skips
            // filtering before the first load has produced a list and an adapter.
            _searchServiceText.TextChanged += (sender, e) =>
            {
                _searchButton.Visibility = ViewStates.Visible;
                if (Vm.ServiceList != null)
                {
                    ServiceListadapter.GetFilter(_searchServiceText.Text);
                    if (_searchServiceText.Text.Length > 0)
                        SelectAllLayout.Visibility = ViewStates.Gone;
                    else
                        SelectAllLayout.Visibility = ViewStates.Visible;
                }
            };
            // The soft input mode set above keeps the keyboard hidden at start even though the
            // field requests focus, so a touch opens it explicitly.
            _searchServiceText.Touch += (sender, e) =>
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(_searchServiceText, 0);
                _searchServiceText.SetTextColor(Color.Black);
                _searchServiceText.Gravity = GravityFlags.Left;
                _searchServiceText.SetCursorVisible(true);
            };
            // Setting Text to "" raises TextChanged synchronously, and that handler makes the
            // clear button visible again. Hiding it must therefore come after the text is cleared.
            _searchButton.Click += (sender, e) =>
            {
                _searchServiceText.Text = "";
                _searchButton.Visibility = ViewStates.Gone;
                InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(_searchServiceText.WindowToken, 0);

            };
            SelectAllButton.Click += (async,  b) => SelectAllService();
            // SetResult hands the intent back to whichever activity started this one, so the class
            // named in each Intent does not route the result. The work-schedule and fallback
            // branches send the serialized view model under "ObjectString". The deal branch sends
            // the updated deal under "DealString".
            DoneButton.Click += (a, b) =>
            {
                if (isWorkScheduleActivity)
                {
                    var intent = new Intent(this, typeof(AddRegularScheduleActivity));
                    var ObjectString = JsonConvertionHelper.SerializeObjectOfServiceSearchViewModel(Vm);
                    intent.PutExtra("ObjectString", ObjectString);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
                if (isDealActvity)
                {
                    // Only Id and Title are carried back, mapped into the deal's CollectionModel
                    // entries.
                    deal.AppliesOnService = Vm.ServiceSelectedList.Select(k => new CollectionModel { Id = k.Id, Name = k.Title }).ToList();
                    var intent = new Intent(this, typeof(DiscountActivity));
                    var ObjectString = JsonConvertionHelper.SerializeObjectOfDeal(deal);
                    intent.PutExtra("DealString", ObjectString);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
                else
                {
                    var intent = new Intent(this, typeof(AddResourceActivity));
                    var ObjectString = JsonConvertionHelper.SerializeObjectOfServiceSearchViewModel(Vm);
                    intent.PutExtra("ObjectString", ObjectString);
                    SetResult(Result.Ok, intent);
                    Finish();
                }
            };
            _syncLayout.Click += (a, b) => LoadData(false);
            BackButton.Click += (a, b) => Finish();
        }

        /// <summary>
        /// The work runs on a separate thread, and only the view updates are marshalled back
        /// through RunOnUiThread. Any exception in fetching or deserializing is caught without
        /// action. The loading overlay is still hidden and FillService still runs with whatever
        /// state was reached.
        /// </summary>
        private void LoadData(bool IsLoad)
        {
            loadingLayout.Visibility = ViewStates.Visible;
            var serviceThread = new Thread(() =>
            {
                try
                {
                    // The selection is emptied first because a sync tap reruns this method.
                    // Choices the user made in the list are then replaced by the selection derived
                    // again from the Intent extras.
                    Vm.ServiceSelectedList.Clear();
                    Vm.GetAllServices(SQLiteConnection.ConnectionString(), IsLoad, 0, false);

                    #region  To selected services in Work Schedule add/edit
                    isWorkScheduleActivity = Intent.GetBooleanExtra("IsWorkSchedule", false);
                    if (isWorkScheduleActivity)
                    {
                        var objectString = Intent.GetStringExtra("ObjectString");
                        if (!string.IsNullOrEmpty(objectString))
                        {
                            var serviceIds = JsonConvertionHelper.DeserializeObjectOfListOfInt(objectString);
                            // default(int) is 0, so this only requires at least one id.
                            if (serviceIds != null && serviceIds.Count > default(int))
                            {
                                // A single id of 0 means every service. For example, an extra
                                // holding [0] with services 4, 7 and 9 loaded selects all three.
                                // listdata then holds every loaded id, so the Where keeps the
                                // whole list.
                                if ((serviceIds.Count == 1) && serviceIds[0] == 0)
                                {
                                    List<int> listdata = Vm.ServiceList.Select(x => x.Id).ToList();
                                    Vm.ServiceSelectedList = Vm.ServiceList.Where(c => listdata.Any(x => x == c.Id)).ToList();
                                }
                                else
                                    Vm.ServiceSelectedList = Vm.ServiceList.Where(x => serviceIds.Contains(x.Id)).ToList();
                            }
                        }
                    }
                    #endregion

                    // The work-schedule check above is independent of what follows. If a later
                    // branch also matches, it overwrites the selection set there.
                    var stringExtra = Intent.GetStringExtra("DealObjectString");
                    #region To prefill service name in Deal form 
                    // The deal branch and the resource, add-on and intake-form branches are
                    // mutually exclusive. The latter three are only checked when IsDeal is false.
                    isDealActvity = Intent.GetBooleanExtra("IsDeal", false);
                    if (isDealActvity)
                    {
                        if (!string.IsNullOrEmpty(stringExtra))
                        {
                            deal = JsonConvertionHelper.DeserializeObjectOfDeal(stringExtra);
                            if (deal.AppliesOnService != null && deal.AppliesOnService.Count > 0)
                            {
                                // Services are matched to the deal's entries by Id alone, so
                                // stored names play no part.
                                Vm.ServiceSelectedList = Vm.ServiceList.Where(c => deal.AppliesOnService.Any(x => x.Id == c.Id)).ToList();
                            }
                        }
                        else
                        {
                            // A new deal with an empty list lets the Done handler assign
                            // AppliesOnService without a null check.
                            deal = new Deal();
                            deal.AppliesOnService = new List<CollectionModel>();
                        }
                    }
                    #endregion

                    #region To prefilled services in Resource form 
                    else
                    {
                        // This one extra feeds three branches. Each deserializes it as a different
                        // model type, chosen by its own boolean flag.
                        var obj = Intent.GetStringExtra("ObjectString");
                        isResourceActivity = Intent.GetBooleanExtra("IsResource", false);
                        if (isResourceActivity && !string.IsNullOrEmpty(obj))
                        {
                            var resource = JsonConvertionHelper.DeserializeObjectOfResources(obj);
                            if (resource.ServiceIds != null && resource.ServiceIds.Count > 0)
                            {
                                Vm.ServiceSelectedList = Vm.ServiceList.Where(c => resource.ServiceIds.Any(x => x == c.Id)).ToList();
                            }
                        }
                        #endregion

                        #region To show selected Services in Create AddOn
                        isAddOnsActivity = Intent.GetBooleanExtra("IsAddOns", false);
                        if (isAddOnsActivity && !string.IsNullOrEmpty(obj))
                        {
                            var addon = JsonConvertionHelper.DeserializeObjectOfAddOns(obj);
                            if(addon !=null && addon.ServiceIds != null)
                            {
                                // When IsAllServiceSelected is set, the passed ids are replaced by
                                // every loaded id. The selection then becomes the full list, but
                                // only if ServiceIds was non-null.
                                if (Intent.GetBooleanExtra("IsAllServiceSelected", false))
                                {
                                    addon.ServiceIds = Vm.ServiceList.Select(x=>x.Id).ToList();
                                }
                                Vm.ServiceSelectedList = Vm.ServiceList.Where(c => addon.ServiceIds.Any(x => x == c.Id)).ToList();
                            }
                        }
                        #endregion

                        #region To show selected Services in IntakeForm
                        isIntakeFormActivity = Intent.GetBooleanExtra("IsIntakeForm", false);
                        if (isIntakeFormActivity && !string.IsNullOrEmpty(obj))
                        {
                            var IntakeData = JsonConvertionHelper.DeserializeObjectOfCustomForm(obj);
                            if (IntakeData != null && IntakeData.ServiceIds != null)
                            {
                                if (Intent.GetBooleanExtra("IsAllServiceSelected", false))
                                {
                                    IntakeData.ServiceIds = Vm.ServiceList.Select(x => x.Id).ToList();
                                }
                                Vm.ServiceSelectedList = Vm.ServiceList.Where(c => IntakeData.ServiceIds.Any(x => x == c.Id)).ToList();
                            }
                        }
                        #endregion
                    }
                }
                catch (Exception exc)
                {
                }
                RunOnUiThread(() =>
                {
                    loadingLayout.Visibility = ViewStates.Gone;
                    FillService();
                    // The listener is rebuilt on each load because FillService replaces
                    // ServiceListadapter, and the listener keeps its own reference to the adapter.
                    ServiceListView.OnItemClickListener = new ItemClickListenerForService(this, ServiceListadapter);
                    ServiceListView.EmptyView = EmptyView;
                });
            });
            serviceThread.Start();

        }
        /// <summary>
        /// Toggles between selecting every service and clearing the selection. Afterwards the
        /// header colours and isAllSelected match the list state.
        /// </summary>
        public void SelectAllService()
        {
            if (!isAllSelected)
            {
                if (Vm.ServiceList != null)
                {
                    Vm.ServiceSelectedList.Clear();
                    // Select is used only for its side effect. The ToList call forces the lazy
                    // LINQ query to run; without it no service would be marked.
                    Vm.ServiceList.Select(arg =>
                    {
                        arg.IsSelected = true;
                        return arg;
                    }).ToList();
                    isAllSelected = true;
                    // The selected list then holds the same Service instances as ServiceList, not
                    // copies made here.
                    Vm.ServiceSelectedList.AddRange(Vm.ServiceList);

                    SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    ServiceListadapter.NotifyDataSetChanged();
                }
            }
            else
            {
                if (Vm.ServiceList != null)
                {
                    Vm.ServiceList = Vm.ServiceList.Select(arg =>
                     {
                         arg.IsSelected = false;
                         return arg;
                     }).ToList();
                    Vm.ServiceSelectedList.Clear();
                    isAllSelected = false;
                    // Only the deselect path rewrites the button text, using the business's plural
                    // alias when one is set.
                    if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
                    {
                        SelectAllButton.Text = "Select All " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                    else
                    {
                        SelectAllButton.Text = "Select All ";
                    }
                    SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
                    SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
                    ServiceListadapter.NotifyDataSetChanged();
                }
            }
        }
        /// <summary>
        /// Sets the header and IsSelected flags from Vm.ServiceSelectedList and binds a new adapter
        /// over Vm.ServiceList. LoadData calls it on the UI thread after every load.
        /// </summary>
        public void FillService()
        {
            #region  To Prefill SelectAll button when Service list is empty 
            // The grey colour is the default, and it is overwritten below when every service
            // counts as selected.
            SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
            SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
            #endregion
            this.isAllSelected = false;
            if (Vm.ServiceSelectedList != null && Vm.ServiceList != null)
            {
                // The decision uses counts only. With 5 services loaded and 5 selected, the header
                // turns blue. If both lists are empty, 0 equals 0 and the header also shows as all
                // selected.
                if (Vm.ServiceSelectedList.Count == Vm.ServiceList.Count)
                {
                    SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    this.isAllSelected = true;
                }
                // Rows are marked by Id match, comparing every service against every selected one.
                // Flags are only ever set to true here, never cleared.
                foreach (Service service in Vm.ServiceList)
                {
                    foreach (Service service1 in Vm.ServiceSelectedList)
                    {
                        if (service1.Id == service.Id)
                        {
                            service.IsSelected = true; ;
                        }
                    }
                }
                Vm.ServiceList = Vm.ServiceList;
                ServiceListadapter = new CustomAdapterForServiceMultiSelection(this, Resource.Layout.SingleRowService, Vm.ServiceList);
                ServiceListView.Adapter = ServiceListadapter;

            }
            else
            {
                // Without a selection list, the adapter is bound with no rows marked.
                if (Vm.ServiceList != null)
                {
                    ServiceListadapter = new CustomAdapterForServiceMultiSelection(this, Resource.Layout.SingleRowService, Vm.ServiceList);
                    ServiceListView.Adapter = ServiceListadapter;
                }
            }

        }
        /// <summary>
        /// Creates the view model and looks up every view. It must run before LoadData, which calls
        /// Clear on Vm.ServiceSelectedList and so needs the empty list created here.
        /// </summary>
        public void InitializeComponents()
        {
            Vm = new ServiceSearchViewModel();
            RelativeLayout layer = FindViewById<RelativeLayout>(Resource.Id.blocker);
            layer.SetBackgroundColor(Android.Graphics.Color.Transparent);
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            Vm.ServiceSelectedList = new List<Service>();
            this.isAllSelected = false;
            ServiceListView = FindViewById<ListView>(Resource.Id.ServiceListView);
            _syncLayout = FindViewById<LinearLayout>(Resource.Id.SyncLayout);
            _searchLayout = FindViewById<LinearLayout>(Resource.Id.SearchLayout);
            TextView SyncIcon = FindViewById<TextView>(Resource.Id.syncIcon);
            SyncIcon.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            ServiceListView.SetSelector(Resource.Drawable.Side_bar_long_list_view_backcolour);
            ServiceListView.Enabled = true;
            RelativeLayout mainlayout = new RelativeLayout(this);
            mainlayout.SetBackgroundColor(Android.Graphics.Color.White);
            mainlayout.SetPadding(0, 0, 25, 0);
            // The Select All row is inflated, with its add and sync buttons hidden, then wrapped
            // in a white right-aligned container.
            SelectAllLayout = (RelativeLayout)LayoutInflater.Inflate(Resource.Layout.ServiceMultiSelectionAllRow, null, true);
            SelectAllIcon = (TextView)SelectAllLayout.FindViewById(Resource.Id.SelectAllIcon);
            SelectAllIcon.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            SelectAllButton = (Button)SelectAllLayout.FindViewById(Resource.Id.SelectAllButton);
            Button addButton = (Button)SelectAllLayout.FindViewById(Resource.Id.addButton);
            addButton.Visibility = ViewStates.Gone;
            Button syncButton = SelectAllLayout.FindViewById<Button>(Resource.Id.syncButton);
            syncButton.Visibility = ViewStates.Gone;
            View view = new View(this);
            view.SetBackgroundColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
            ViewGroup.LayoutParams Viewlayout_params = new ViewGroup.LayoutParams(LinearLayout.LayoutParams.MatchParent, 5);
            view.LayoutParameters = Viewlayout_params;
            mainlayout.SetGravity(GravityFlags.Right);
            mainlayout.AddView(SelectAllLayout);
            // The header is added with isSelectable false. It still takes list position 0, which
            // is why the click listener subtracts one from the position.
            ServiceListView.AddHeaderView(mainlayout, null, false);
            _searchButton = (Button)_searchLayout.FindViewById(Resource.Id.SearchCloseButton);
            _searchServiceText = (EditText)_searchLayout.FindViewById(Resource.Id.searchService);
            BackButton = FindViewById<Button>(Resource.Id.backBtn);
            DoneButton = FindViewById<Button>(Resource.Id.DoneButton);
            _searchButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            _searchServiceText.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            SelectAllButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
            BackTemplateText = FindViewById<TextView>(Resource.Id.BackTemplateText);
            // When the business defines a plural alias for services, it replaces the default
            // wording in the title, the search hint and the Select All button.
            if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
            {
                BackTemplateText.Text = MainApp.BusinessSetting.ServiceAlias.plural;
                _searchServiceText.Hint = "Search " + MainApp.BusinessSetting.ServiceAlias.plural;
                SelectAllButton.Text = "Select All " + MainApp.BusinessSetting.ServiceAlias.plural;
            }
            else
            {
                SelectAllButton.Text = "Select All ";
                BackTemplateText.Text = "Service";
                _searchServiceText.Hint = "Search Service";
            }
            EmptyView = FindViewById<TextView>(Resource.Id.emptyListTextView);
            BackButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
            }
        }
        /// <summary>
        /// Toggles one service per row tap and keeps the Select All header in step with the
        /// selection. It updates the tapped row's label colour directly instead of refreshing the
        /// adapter.
        /// </summary>
        class ItemClickListenerForService : Java.Lang.Object, AdapterView.IOnItemClickListener
        {
            CustomAdapterForServiceMultiSelection Adapter;
            ServiceMultiSelectionActivity activity;
            public ItemClickListenerForService(ServiceMultiSelectionActivity activity, CustomAdapterForServiceMultiSelection Adapter)
            {
                this.activity = activity;
                this.Adapter = Adapter;
            }
            public void OnItemClick(AdapterView parent, View view, int position, long id)
            {
                // Position 0 is the Select All header, so tapping the first service gives position
                // 1, which maps to adapter item 0.
                Service Service = Adapter.getItem(position - 1);
                TextView label;
                RelativeLayout layout = (RelativeLayout)view;
                label = (TextView)layout.FindViewById(Resource.Id.BusinessTypeTitle);
                if (Service.IsSelected)
                {
                    label.SetTextColor(Android.Graphics.Color.ParseColor("#DFDFDF"));
                    Service.IsSelected = false;
                    // Removal is by Id, so every entry with that Id leaves the selected list.
                    activity.Vm.ServiceSelectedList.RemoveAll(l => l.Id == Service.Id);
                }
                else
                {
                    Service.IsSelected = true;
                    label.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    activity.Vm.ServiceSelectedList.Add(Service);

                }
                // As in FillService, "all selected" is decided by comparing counts. Selecting the
                // last unselected service therefore highlights the header without the user
                // pressing Select All.
                if (activity.Vm.ServiceList.Count == activity.Vm.ServiceSelectedList.Count)
                {
                    activity.isAllSelected = true;
                    activity.SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                    activity.SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                }
                else
                {
                    activity.isAllSelected = false;

                    if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural))
                    {
                        // Text is reset on the deselect path, and it uses the same alias fallback
                        // as the activity's other paths.
                        activity.SelectAllButton.Text = "Select All " + MainApp.BusinessSetting.ServiceAlias.plural;
                    }
                    else
                    {
                        activity.SelectAllButton.Text = "Select All ";
                    }
                    activity.SelectAllIcon.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
                    activity.SelectAllButton.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
                }
            }
        }
    }
}
