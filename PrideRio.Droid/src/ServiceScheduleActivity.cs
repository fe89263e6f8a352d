/*
 * Shows one service's work schedules in two modes: a weekly regular view paged Monday to Sunday,
 * and a dated irregular list grouped under sticky headers. OnCreate calls InitializeComponents to
 * set state and look up views, then LoadData runs a batch load on a background thread and builds
 * seven per-day CustomScheduleAdapter instances; ViewPageAdapter attaches these to its pages when
 * the pager creates them. All screens share one WorkScheduleViewModel (Vm) and the
 * SelectedCategory field. Handlers read that field to choose between regular (1), irregular (2)
 * and category 0 behaviour. Nested listener classes handle select-all, delete and add for each
 * staff row. The add screens report back through OnActivityResult, which reloads the view that
 * matches the request code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Android.Support.V7.Widget;
using System.Threading;
using Square.Picasso;
using Android.Support.V4.View;
using StickyListHeaders;

namespace PrideRio.Droid
{
    /// <summary>
    /// The platform NoTitleBar theme removes the window title, so the screen header, back button
    /// and title text all come from the ServiceScheduleActivity layout.
    /// </summary>
    [Activity(Label = "ServiceScheduleActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ServiceScheduleActivity : Activity
    {
        /// <summary>
        /// Created fresh in InitializeComponents. Nested adapters and listeners reach it through
        /// their activity reference, so its day lists, StaffList and SelectedWorkScheduleList are
        /// what every part of the screen reads and changes.
        /// </summary>
        public WorkScheduleViewModel Vm;
        /// <summary>
        /// Icon font loaded once when the activity object is constructed, using the application
        /// context. It is applied to ScheduleDownArrow and to each staff row's delete button. The
        /// arrow buttons and the delete-by-day buttons load a separate icon font each time instead.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        /// <summary>
        /// Stepped one child at a time by the PageSelected handler in OnCreate, not set to an
        /// index, so its shown child moves in step with single page changes.
        /// </summary>
        public ViewAnimator DayLabel;
        /// <summary>
        /// Tab buttons. Regular and Irregular get click handlers in OnCreate, and the RegularLayout
        /// and IrregularLayout containers route to the same two handlers, so a tap anywhere on a
        /// tab acts the same.
        /// </summary>
        public Button IrregularButton;
        public Button RegularButton;
        public Button AllButton;
        /// <summary>
        /// Step the weekday pager one page back or forward through GetItem.
        /// </summary>
        public Button LeftArrow;
        public Button RightArrow;
        /// <summary>
        /// Both act only while SelectedCategory is 2, and each writes the text returned by the view
        /// model into StartDateText.
        /// </summary>
        public Button EndDateArrow;
        public Button StartDateArrow;
        /// <summary>
        /// One delete-by-day button per weekday. Each opens the confirmation dialog with its
        /// upper-case weekday name and a scheduleType derived from SelectedCategory.
        /// </summary>
        public Button MondayDeleteButton;
        public Button TuesdayDeleteButton;
        public Button WednesdayDeleteButton;
        public Button ThursdayDeleteButton;
        public Button FridayDeleteButton;
        public Button SaturdayDeleteButton;
        public Button SundayDeleteButton;
        /// <summary>
        /// Tab indicator strips. The active tab's strip gets the colour set on RegularView in
        /// InitializeComponents, the other gets the inactive colour, and AllView is kept invisible.
        /// </summary>
        public View IrregularView;
        public View RegularView;
        public View AllView;
        /// <summary>
        /// Replaced on every reload from a background thread, but only attached to viewPager inside
        /// RunOnUiThread.
        /// </summary>
        public ViewPageAdapter viewPageAdapter;
        /// <summary>
        /// Fills the schedule-group spinner from Vm.ScheduleGroupList and selects the current
        /// group. It dereferences Vm.SelectedScheduleGroup, so it must run after a batch load has
        /// set that. It also attaches an ItemSelected handler, so each extra call would add another
        /// handler; it is called once, from LoadData.
        /// </summary>
        void LoadListDropDown()
        {

            // Entries are built in the same order as Vm.ScheduleGroupList, so a spinner position
            // is used directly as an index into that list in the handler below.
            ScheduleTypeList = new List<string>();
            // When the view model has no group list, the spinner gets an empty adapter and IndexOf
            // below returns -1.
            if (Vm.ScheduleGroupList != null)
            {
                foreach (var item in Vm.ScheduleGroupList)
                {
                    // Each label is the group name followed by its start and end dates in
                    // parentheses. The "dd MMM yy" format gives a two-digit day, an abbreviated
                    // month name and a two-digit year.
                    ScheduleTypeList.Add(item.Name + " (" + item.StartDate.ToString("dd MMM yy") + " - " +
                        item.EndDate.ToString("dd MMM yy") + ")");
                }
            }
            // Uses the custom Spinner_item layout, with spinnerCustomText as the text view that
            // shows each label.
            ArrayAdapter adapter = new ArrayAdapter<String>(this, Resource.Layout.Spinner_item, Resource.Id.spinnerCustomText, ScheduleTypeList);
            ScheduleSpinner.Adapter = adapter;
            // The lookup key must use the same "Name (dd MMM yy - dd MMM yy)" format as the
            // entries built above, or IndexOf returns -1 and no matching entry is selected.
            var index = ScheduleTypeList.IndexOf(Vm.SelectedScheduleGroup.Name + " (" + Vm.SelectedScheduleGroup.StartDate.ToString("dd MMM yy") + " - " + Vm.SelectedScheduleGroup.EndDate.ToString("dd MMM yy") + ")");
            ScheduleSpinner.SetSelection(index);
            // The first ItemSelected event, raised when the adapter and initial selection are set,
            // is swallowed here because IsStartActivity starts false; only later user picks reload
            // the schedules. Resetting IsStartActivity to false elsewhere would skip the next real
            // selection.
            ScheduleSpinner.ItemSelected += delegate (object sender, AdapterView.ItemSelectedEventArgs e)
            {
                if (IsStartActivity)
                {
                    // Both the view-model copy and the local copy are updated, because ReloadData
                    // later restores Vm.SelectedScheduleGroup from the local field after a fresh
                    // batch load.
                    Vm.SelectedScheduleGroup = Vm.ScheduleGroupList[e.Position];
                    SelectedScheduleGroup = Vm.ScheduleGroupList[e.Position];
                    // Reloads the regular day lists for the newly picked group on a background
                    // thread.
                    UpdateDataOnScheduleGroupChange();
                }
                else
                {
                    IsStartActivity = true;
                }

            };

        }

        /// <summary>
        /// Reloads the regular weekly view after a schedule group is picked from the spinner. It
        /// forces category 1 and clears the shared selection, then calls Vm.GetRegularSchedule off
        /// the UI thread. Next it rebuilds all seven day adapters and a new pager adapter, and
        /// attaches them on the UI thread while keeping the current weekday page.
        /// </summary>
        void UpdateDataOnScheduleGroupChange()
        {
            // The current page is captured before the adapter is replaced, because assigning a new
            // adapter resets the pager; it is restored on the UI thread afterwards.
            int pos = viewPager.CurrentItem;
            // Forces the regular category, so from here on the delete buttons map to scheduleType
            // 0 and AddSchedule opens the regular add screen.
            SelectedCategory = 1;
            // Clearing the shared selection drops references to schedule objects that the rebuilt
            // adapters will no longer show.
            Vm.SelectedWorkScheduleList.Clear();
            loadingLayout.Visibility = ViewStates.Visible;
            // Data loading and adapter construction run off the UI thread; only the overlay and
            // the pager are touched inside RunOnUiThread.
            new Thread(new ThreadStart(delegate
            {
                try
                {
                    // A missing ServiceId extra reads as 0 and is passed through unchanged.
                    int ServiceId = Intent.GetIntExtra("ServiceId", 0);
                    Vm.GetRegularSchedule(ServiceId, 0);
                    // Each adapter stores the view-model list it is given, not a copy. A later
                    // Clear or RemoveAll on a Vm day list therefore shows up in the adapter's rows
                    // once it is redrawn.
                    SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SundayScheduleList);
                    MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_MondayScheduleList);
                    TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_TuesdayScheduleList);
                    WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_WednesdayScheduleList);
                    ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_ThursdayScheduleList);
                    FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_FridayScheduleList);
                    SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SaturdayScheduleList);
                    // ViewPageAdapter reads the activity's seven adapter fields when pages are
                    // created, so those fields must be assigned before it is attached, as they are
                    // above.
                    viewPageAdapter = new ViewPageAdapter(this);
                    RunOnUiThread(() =>
                    {
                        loadingLayout.Visibility = ViewStates.Gone;
                        try
                        {
                            // Setting the adapter and page is wrapped so a failure while rebinding
                            // still leaves the loading overlay hidden, since the overlay is hidden
                            // first.
                            viewPager.Adapter = viewPageAdapter;
                            // pos was read on the UI thread before loading began, so this returns
                            // the user to the weekday they were on.
                            viewPager.CurrentItem = pos;
                        }
                        catch
                        {

                        }
                    });
                }
                catch
                {
                    // Any exception during loading or adapter construction ends here: the overlay
                    // is hidden and a generic alert is shown.
                    RunOnUiThread(() =>
                    {
                        loadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }
            })).Start();
        }

        /// <summary>
        /// 1 means the regular weekly view and 2 the irregular dated list. Handlers also branch on
        /// 0, which maps to delete scheduleType 2.
        /// </summary>
        public int SelectedCategory;
        /// <summary>
        /// The previously selected pager page. The PageSelected handler compares it with the new
        /// page to choose the slide direction.
        /// </summary>
        public int LastScrollPosition;
        /// <summary>
        /// Incremented by MoreButton. It is reset to 0 whenever the irregular list restarts: on
        /// entering the tab, picking a date, or after a successful delete.
        /// </summary>
        public int PageIndex;
        /// <summary>
        /// Spinner labels, kept in the same order as Vm.ScheduleGroupList so positions line up.
        /// </summary>
        List<string> ScheduleTypeList;
        /// <summary>
        /// Full-screen loading overlay. Each background operation shows it before starting and
        /// hides it from RunOnUiThread when done.
        /// </summary>
        private RelativeLayout loadingLayout;
        private RelativeLayout CurrentScheduleLayout;
        private LinearLayout ScheduleDateLayout;
        private LinearLayout DateLayout;
        private LinearLayout RegularLayout;
        private LinearLayout IrregularLayout;
        private LinearLayout AllLayout;
        public TextView ScheduleDownArrow;
        public TextView CurrentScheduleText;
        public TextView StartDateText;
        public TextView DateText;
        public TextView BackText;
        public TextView EndDateText;
        public TextView MondayLabel;
        public TextView SundayLabel;
        public TextView SaturdayLabel;
        public TextView FridayLabel;
        public TextView ThursdayLabel;
        public TextView WednesdayLabel;
        public TextView TuesdayLabel;
        private ViewPager viewPager;
        private Button backButton;
        private Spinner ScheduleSpinner;
        /// <summary>
        /// Starts false. The spinner handler in LoadListDropDown flips it on its first call.
        /// </summary>
        bool IsStartActivity;
        private RelativeLayout IrregularListLayout;
        private RelativeLayout EmptyScheduleLayout;
        private Button AddScheduleButton;
        private Button MoreButton;
        private Button BottomFloatingButton;

        /// <summary>
        /// One adapter per weekday, always rebuilt together and read by
        /// ViewPageAdapter.InstantiateItem.
        /// </summary>
        private CustomScheduleAdapter MondayScheduleAdapter;
        private CustomScheduleAdapter TuesdayScheduleAdapter;
        private CustomScheduleAdapter WednesdayScheduleAdapter;
        private CustomScheduleAdapter FridayScheduleAdapter;
        private CustomScheduleAdapter ThursdayScheduleAdapter;
        private CustomScheduleAdapter SaturdayScheduleAdapter;
        private CustomScheduleAdapter SundayScheduleAdapter;

        /// <summary>
        /// Assigned by ViewPageAdapter.InstantiateItem when each weekday page is created.
        /// </summary>
        private ListView MondayScheduleListView;
        private ListView TuesdayScheduleListView;
        private ListView WednesdayScheduleListView;
        private ListView ThursdayScheduleListView;
        private ListView FridayScheduleListView;
        private ListView SaturdayScheduleListView;
        private ListView SundayScheduleListView;
        /// <summary>
        /// Sticky-header list used only in the irregular view, bound to
        /// CustomIrregularScheduleAdapter.
        /// </summary>
        private StickyListHeadersListView IrregularListView;
        /// <summary>
        /// Starts as today and is changed only by OnDateSet. Tab taps load today's list without
        /// touching it, so later reloads use the last date picked.
        /// </summary>
        private DateTime SelectedIrregularDate;
        /// <summary>
        /// Grouped irregular results. Adapters receive a ToList copy, so this list can be cleared
        /// without emptying what is on screen.
        /// </summary>
        private List<WorkScheduleGroup> IrregularScheduleList;
        private CustomIrregularScheduleAdapter IrregularScheduleAdapter;
        /// <summary>
        /// Activity-side copy of the picked group. ReloadData restores Vm.SelectedScheduleGroup
        /// from it after a fresh batch load.
        /// </summary>
        ScheduleGroup SelectedScheduleGroup;

        /// <summary>
        /// Sets the layout, locks portrait orientation and lets the app draw the status bar
        /// background, then initializes views before LoadData. LoadData needs loadingLayout and the
        /// intent extras. Handlers are wired after the load starts, which works because the load's
        /// UI work is posted through RunOnUiThread and cannot run until OnCreate returns.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ServiceScheduleActivity);
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // Removing translucent status and adding DrawsSystemBarBackgrounds is what lets the
            // SetStatusBarColor call in InitializeComponents take effect on Lollipop and later.
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            InitializeComponents();
            LoadData();


            // The day label is a ViewAnimator that moves one step per page change in the direction
            // of travel; LastScrollPosition remembers the previous page to decide the direction.
            viewPager.PageSelected += delegate (object sender, ViewPager.PageSelectedEventArgs e)
            {
                // Example: moving from page 2 to page 3 slides the new label in from the right and
                // calls ShowNext. A selection equal to the last page runs neither branch.
                if (e.Position > LastScrollPosition)
                {

                    DayLabel.InAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_in_right);
                    DayLabel.SetOutAnimation(this, Resource.Animation.slide_out_left);

                    DayLabel.ShowNext();
                }

                if (e.Position < LastScrollPosition)
                {

                    DayLabel.InAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_in_left);
                    DayLabel.SetOutAnimation(this, Resource.Animation.slide_out_right);

                    DayLabel.ShowPrevious();
                }
                // Updated after both comparisons, so the next page change is measured from this
                // page.
                LastScrollPosition = e.Position;
            };

            // Regular only rebuilds when it is not already the active view (see
            // RegularButtonClick). Irregular reloads today's list on every tap.
            RegularButton.Click += (a, b) =>
            {
                RegularButtonClick();
            };

            IrregularButton.Click += (a, b) =>
            {
                IrregularButtonClick(DateTime.Today);
            };
            RegularLayout.Click += (a, b) =>
            {
                RegularButtonClick();
            };

            IrregularLayout.Click += (a, b) =>
            {
                IrregularButtonClick(DateTime.Today);
            };


            LeftArrow.Click += (a, b) =>
            {
                // GetItem adds the offset to the current page; the pager clamps values below 0 or
                // above 6.
                viewPager.SetCurrentItem(GetItem(-1), true);
            };

            RightArrow.Click += (a, b) =>
            {
                viewPager.SetCurrentItem(GetItem(+1), true);
            };

            // Closes the activity without setting a result.
            backButton.Click += (a, b) =>
            {
                Finish();
            };

            MondayDeleteButton.Click += (a, b) =>
            {
                // SelectedCategory and the delete scheduleType use different numbering: category 1
                // (regular) maps to type 0, category 2 (irregular) to type 1, category 0 to type
                // 2. The same mapping appears in DeleteSchedule.OnClick.
                if (SelectedCategory == 1)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("MONDAY", 0);
                }
                if (SelectedCategory == 2)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("MONDAY", 1);
                }
                if (SelectedCategory == 0)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("MONDAY", 2);
                }
            };

            // Same category-to-type mapping as the Monday button, with the weekday given as the
            // upper-case name that DeleteScheduleByDay compares against.
            TuesdayDeleteButton.Click += (a, b) =>
            {
                if (SelectedCategory == 1)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("TUESDAY", 0);
                }
                if (SelectedCategory == 2)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("TUESDAY", 1);
                }
                if (SelectedCategory == 0)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("TUESDAY", 2);
                }
            };

            // Same mapping again, for Wednesday.
            WednesdayDeleteButton.Click += (a, b) =>
            {
                if (SelectedCategory == 1)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("WEDNESDAY", 0);
                }
                if (SelectedCategory == 2)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("WEDNESDAY", 1);
                }
                if (SelectedCategory == 0)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("WEDNESDAY", 2);
                }
            };

            // Same mapping again, for Thursday.
            ThursdayDeleteButton.Click += (a, b) =>
            {
                if (SelectedCategory == 1)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("THURSDAY", 0);
                }
                if (SelectedCategory == 2)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("THURSDAY", 1);
                }
                if (SelectedCategory == 0)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("THURSDAY", 2);
                }
            };

            // Same mapping again, for Friday.
            FridayDeleteButton.Click += (a, b) =>
            {
                if (SelectedCategory == 1)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("FRIDAY", 0);
                }
                if (SelectedCategory == 2)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("FRIDAY", 1);
                }
                if (SelectedCategory == 0)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("FRIDAY", 2);
                }
            };

            // Same mapping again, for Saturday.
            SaturdayDeleteButton.Click += (a, b) =>
            {
                if (SelectedCategory == 1)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("SATURDAY", 0);
                }
                if (SelectedCategory == 2)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("SATURDAY", 1);
                }
                if (SelectedCategory == 0)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("SATURDAY", 2);
                }
            };

            // Same mapping again, for Sunday.
            SundayDeleteButton.Click += (a, b) =>
            {
                if (SelectedCategory == 1)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("SUNDAY", 0);
                }
                if (SelectedCategory == 2)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("SUNDAY", 1);
                }
                if (SelectedCategory == 0)
                {
                    ShowMessageDialogForDeleteScheduleDayWise("SUNDAY", 2);
                }
            };

            // Both arrows only act in the irregular view; each updates the start-date text from
            // the view model.
            StartDateArrow.Click += (a, b) =>
            {
                if (SelectedCategory == 2)
                {
                    StartDateText.Text = Vm.SetBackDates();
                }
            };

            EndDateArrow.Click += (a, b) =>
             {
                 if (SelectedCategory == 2)
                 {
                     // This writes StartDateText, the same view LoadData fills with the week
                     // range, not EndDateText.
                     StartDateText.Text = Vm.SetFutureDates();
                 }
             };

            // Builds a new date-picker dialog on every tap. OnDateSet receives the chosen date.
            DateText.Click += delegate
            {
                onCreateDialog().Show();

            };


            // Opens the irregular add screen for this service. It sends a ServiceSchedule flag,
            // the service name as FirstName when present, and service and staff ids as
            // JSON-serialized integer lists.
            AddScheduleButton.Click += (a, b) =>
            {
                Intent intent = new Intent(this, typeof(AddIrregularWorkScheduleActivity));
                intent.PutExtra("ServiceSchedule", true);
                if (!string.IsNullOrEmpty(Intent.GetStringExtra("ServiceName")))
                {
                    intent.PutExtra("FirstName", Intent.GetStringExtra("ServiceName"));
                }
                var ServiceId = Intent.GetIntExtra("ServiceId", 0);
                // When no ServiceId extra is present (0), all services in the view model are sent
                // instead; if there are none, an empty list is serialized.
                List<int> ServiceIdList = new List<int>();
                if (ServiceId != 0)
                {
                    ServiceIdList.Add(ServiceId);
                }
                else
                if (Vm.ServiceList != null && Vm.ServiceList.Count > 0)
                {
                    ServiceIdList = Vm.ServiceList.Select(x => x.Id).ToList();
                }
                intent.PutExtra("ServiceId", JsonConvertionHelper.SerializeObjectOfListOfInt(ServiceIdList));
                // The StaffId extra is left out entirely when no staff are loaded.
                if (Vm.StaffList != null && Vm.StaffList.Count > 0)
                {
                    List<int> StaffIdList = Vm.StaffList.Select(x => x.Id).ToList();
                    intent.PutExtra("StaffId", JsonConvertionHelper.SerializeObjectOfListOfInt(StaffIdList));
                }
                // Request code 2 makes OnActivityResult reload the irregular view.
                StartActivityForResult(intent, 2);
            };

            // Builds exactly the same intent as AddScheduleButton and also uses request code 2, so
            // both routes return through the same irregular reload. A change to one should be
            // mirrored in the other.
            BottomFloatingButton.Click += (a, b) =>
            {
                Intent intent = new Intent(this, typeof(AddIrregularWorkScheduleActivity));
                intent.PutExtra("ServiceSchedule", true);
                if (!string.IsNullOrEmpty(Intent.GetStringExtra("ServiceName")))
                {
                    intent.PutExtra("FirstName", Intent.GetStringExtra("ServiceName"));
                }
                var ServiceId = Intent.GetIntExtra("ServiceId", 0);
                List<int> ServiceIdList = new List<int>();
                if (ServiceId != 0)
                {
                    ServiceIdList.Add(ServiceId);
                }
                else
                if (Vm.ServiceList != null && Vm.ServiceList.Count > 0)
                {
                    ServiceIdList = Vm.ServiceList.Select(x => x.Id).ToList();
                }
                intent.PutExtra("ServiceId", JsonConvertionHelper.SerializeObjectOfListOfInt(ServiceIdList));
                if (Vm.StaffList != null && Vm.StaffList.Count > 0)
                {
                    List<int> StaffIdList = Vm.StaffList.Select(x => x.Id).ToList();
                    intent.PutExtra("StaffId", JsonConvertionHelper.SerializeObjectOfListOfInt(StaffIdList));
                }
                StartActivityForResult(intent, 2);
            };

            MoreButton.Click += (a, b) =>
            {
                // The view model is expected to read PageIndex for the next page; the list is
                // reloaded for the currently selected date.
                PageIndex++;
                ReloadIrregularListData(SelectedIrregularDate);
            };
        }

        /// <summary>
        /// Passing 0 for both ids asks the view model to delete by weekday and schedule type alone,
        /// not for a single staff member as DeleteScheduleById does.
        /// </summary>
        private void DeleteScheduleByDay(string weekday, int scheduleType)
        {

            // The overlay stays visible until the UI-thread callback, which hides it before
            // checking the result.
            loadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(delegate
            {

                // The returned list is not used here. On success this method clears the whole day
                // list instead of removing the returned items.
                var DeletedSchedule = Vm.DeleteSchedule(0, 0, weekday, scheduleType);
                RunOnUiThread(() =>
                {
                    loadingLayout.Visibility = ViewStates.Gone;

                    // Vm.IntResult is read after DeleteSchedule returns, so it reflects the
                    // outcome of this call only when no other request has run in between.
                    if (Vm.IntResult.IsSuccess)
                    {
                        // Only regular (scheduleType 0) day lists are cleared locally. For types 1
                        // and 2, a successful delete changes nothing on screen here.
                        if (weekday == "MONDAY")
                        {
                            if (scheduleType == 0)
                            {
                                Vm.Reg_MondayScheduleList.Clear();
                            }

                        }
                        if (weekday == "TUESDAY")
                        {
                            if (scheduleType == 0)
                            {
                                Vm.Reg_TuesdayScheduleList.Clear();
                            }

                        }
                        if (weekday == "WEDNESDAY")
                        {
                            if (scheduleType == 0)
                            {
                                Vm.Reg_WednesdayScheduleList.Clear();
                            }

                        }

                        if (weekday == "THURSDAY")
                        {
                            if (scheduleType == 0)
                            {
                                Vm.Reg_ThursdayScheduleList.Clear();
                            }

                        }
                        if (weekday == "FRIDAY")
                        {
                            if (scheduleType == 0)
                            {
                                Vm.Reg_FridayScheduleList.Clear();
                            }

                        }

                        if (weekday == "SATURDAY")
                        {
                            if (scheduleType == 0)
                            {
                                Vm.Reg_SaturdayScheduleList.Clear();
                            }

                        }
                        if (weekday == "SUNDAY")
                        {
                            if (scheduleType == 0)
                            {
                                Vm.Reg_SundayScheduleList.Clear();
                            }

                        }

                        // For regular schedules the local day list is cleared first so the screen
                        // does not show removed rows, then the data is refiltered from the view
                        // model and the pager rebuilt.
                        if (scheduleType == 0)
                        {
                            // ServiceId is read again from the intent, with the same default of 0
                            // when absent.
                            var ServiceId = Intent.GetIntExtra("ServiceId", 0);
                            LoadRegularScheduleData(ServiceId);
                        }

                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                    }
                });

            })).Start();
        }

        /// <summary>
        /// Entering the irregular view always resets PageIndex to 0 and builds a fresh adapter for
        /// the given date.
        /// </summary>
        private void IrregularButtonClick(DateTime date)
        {
            // Called with DateTime.Today from the tabs and with SelectedIrregularDate from
            // ReloadData. The label and the query follow the argument, not the field.
            DateText.Text = date.ToString("dd MMM yyyy");
            // Swaps the weekly pager out for the irregular list container.
            viewPager.Visibility = ViewStates.Gone;
            IrregularListLayout.Visibility = ViewStates.Visible;
            // Sets category 2 before the thread starts, so handlers fired during loading already
            // act as irregular.
            FillIrregularHeaderList();
            PageIndex = 0;
            loadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(() =>
            {
                try
                {
                    var ServiceId = Intent.GetIntExtra("ServiceId", 0);
                    // Results are read back from Vm.IrregularWorkScheduleList after this call
                    // rather than returned.
                    Vm.GetIrregular(date, 0, 0, ServiceId);
                    // A null grouping result becomes an empty list so the adapter and empty view
                    // still work.
                    IrregularScheduleList = Vm.GroupAdditionalWorkSchedule(Vm.IrregularWorkScheduleList);
                    if (IrregularScheduleList == null)
                    {
                        IrregularScheduleList = new List<WorkScheduleGroup>();
                    }
                    // ToList gives the adapter its own list, so later Clear calls on
                    // IrregularScheduleList do not empty the adapter's data.
                    IrregularScheduleAdapter = new CustomIrregularScheduleAdapter(this, IrregularScheduleList.ToList());
                    RunOnUiThread(() =>
                    {
                        loadingLayout.Visibility = ViewStates.Gone;
                        // Each call attaches a brand new adapter, so groups from any earlier list
                        // are no longer referenced by the view.
                        IrregularListView.Adapter = IrregularScheduleAdapter;
                        // EmptyView makes the list show EmptyScheduleLayout when the adapter has
                        // no groups.
                        IrregularListView.EmptyView = EmptyScheduleLayout;
                    });
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        loadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }
            })).Start();
        }

        /// <summary>
        /// Unlike IrregularButtonClick this reuses the existing adapter, making one only if the
        /// first load failed.
        /// </summary>
        private void ReloadIrregularListData(DateTime date)
        {
            // Same visibility switch as IrregularButtonClick, but DateText and PageIndex are left
            // alone. Callers set those first: OnDateSet, DeleteButtonClick and MoreButton.
            viewPager.Visibility = ViewStates.Gone;
            IrregularListLayout.Visibility = ViewStates.Visible;

            FillIrregularHeaderList();
            loadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(() =>
            {
                try
                {
                    // Only the activity's list is emptied. The adapter holds its own copy, so the
                    // old rows stay on screen until the UI-thread update below.
                    if (IrregularScheduleList != null)
                    {
                        IrregularScheduleList.Clear();
                    }
                    var ServiceId = Intent.GetIntExtra("ServiceId", 0);
                    Vm.GetIrregular(date, 0, 0, ServiceId);
                    IrregularScheduleList = Vm.GroupAdditionalWorkSchedule(Vm.IrregularWorkScheduleList);
                    if (IrregularScheduleList == null)
                    {
                        IrregularScheduleList = new List<WorkScheduleGroup>();
                    }
                    // The new list is built on the background thread, but it is handed to the
                    // adapter and the view is told on the UI thread below.
                    var reloadedList = IrregularScheduleList.ToList();
                    RunOnUiThread(() =>
                    {
                        loadingLayout.Visibility = ViewStates.Gone;
                        if (IrregularScheduleAdapter == null)
                        {
                            IrregularScheduleAdapter = new CustomIrregularScheduleAdapter(this, reloadedList);
                            IrregularListView.Adapter = IrregularScheduleAdapter;
                        }
                        // Giving the existing adapter a new list keeps the same adapter instance
                        // on the ListView, so NotifyDataSetChanged redraws in place.
                        IrregularScheduleAdapter.ScheduleList = reloadedList;
                        IrregularScheduleAdapter.NotifyDataSetChanged();
                        // Visibility of the empty view is set by hand here from the raw list,
                        // covering both null and zero results.
                        if (Vm.IrregularWorkScheduleList == null)
                        {
                            EmptyScheduleLayout.Visibility = ViewStates.Visible;
                        }
                        else if (Vm.IrregularWorkScheduleList.Count == 0)
                        {
                            EmptyScheduleLayout.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            EmptyScheduleLayout.Visibility = ViewStates.Gone;
                        }

                    });

                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        loadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                    });
                }
            })).Start();
        }

        /// <summary>
        /// Puts the header into irregular mode. It clears the shared selection, gives the Irregular
        /// strip the active colour and the Regular strip the inactive one, shows the date row and
        /// hides the schedule-group spinner.
        /// </summary>
        private void FillIrregularHeaderList()
        {
            Vm.SelectedWorkScheduleList.Clear();

            AllView.Visibility = ViewStates.Invisible;


            IrregularView.SetBackgroundColor(Color.ParseColor("#17a2c4"));
            RegularView.SetBackgroundColor(Color.ParseColor("#f2f2f2"));
            DateLayout.Visibility = ViewStates.Visible;
            ScheduleSpinner.Visibility = ViewStates.Gone;

            // Category 2 marks the irregular view; the delete and date-arrow handlers branch on
            // this value.
            SelectedCategory = 2;
        }

        /// <summary>
        /// Switches back to the weekly pager. It resets the selection flags on every regular
        /// schedule and rebuilds the day adapters from data already held in the view model.
        /// </summary>
        private void RegularButtonClick()
        {
            // Switching to the regular tab only rebuilds when it is not already showing, so
            // repeated taps on the active tab do nothing.
            if (SelectedCategory != 1)
            {
                // Reverses the swap done in IrregularButtonClick: the pager is shown and the
                // irregular list hidden.
                viewPager.Visibility = ViewStates.Visible;
                IrregularListLayout.Visibility = ViewStates.Gone;


                FillRegularHeaderList();


                // Same pattern as the other reloads: remember the page, rebuild all seven
                // adapters, then restore the page once the new adapter is attached.
                int pos = viewPager.CurrentItem;
                loadingLayout.Visibility = ViewStates.Visible;

                new Thread(new ThreadStart(delegate
                {
                    try
                    {
                        // Select is lazy, so ToList is what actually runs the lambda and clears
                        // IsSelected on every regular schedule; the returned list is discarded.
                        Vm.Reg_MondayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                        Vm.Reg_TuesdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                        Vm.Reg_WednesdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                        Vm.Reg_ThursdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                        Vm.Reg_FridayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                        Vm.Reg_SaturdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                        Vm.Reg_SundayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();


                        // Nothing is fetched here. The adapters are rebuilt over the day lists
                        // already in the view model, so they show whatever the last load or delete
                        // left there.
                        SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SundayScheduleList);
                        MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_MondayScheduleList);
                        TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_TuesdayScheduleList);
                        WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_WednesdayScheduleList);
                        ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_ThursdayScheduleList);
                        FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_FridayScheduleList);
                        SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SaturdayScheduleList);
                        viewPageAdapter = new ViewPageAdapter(this);
                        RunOnUiThread(() =>
                        {
                            loadingLayout.Visibility = ViewStates.Gone;
                            try
                            {
                                viewPager.Adapter = viewPageAdapter;
                                viewPager.CurrentItem = pos;
                            }
                            catch
                            {

                            }
                        });


                    }
                    catch
                    {
                        RunOnUiThread(() =>
                        {
                            loadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");
                        });
                    }
                })).Start();
            }
        }

        /// <summary>
        /// Restores the regular header. It resets the seven day labels to upper-case weekday names,
        /// clears the shared selection and gives the Regular strip the active colour. It hides the
        /// date rows with Invisible, so their space stays in the layout, and shows the spinner
        /// again.
        /// </summary>
        private void FillRegularHeaderList()
        {

            SundayLabel.Text = "SUNDAY";
            MondayLabel.Text = "MONDAY";
            TuesdayLabel.Text = "TUESDAY";
            WednesdayLabel.Text = "WEDNESDAY";
            ThursdayLabel.Text = "THURSDAY";
            FridayLabel.Text = "FRIDAY";
            SaturdayLabel.Text = "SATURDAY";

            Vm.SelectedWorkScheduleList.Clear();

            IrregularView.SetBackgroundColor(Color.ParseColor("#f2f2f2"));
            RegularView.SetBackgroundColor(Color.ParseColor("#17a2c4"));


            AllView.Visibility = ViewStates.Invisible;
            ScheduleDateLayout.Visibility = ViewStates.Invisible;
            DateLayout.Visibility = ViewStates.Invisible;

            ScheduleSpinner.Visibility = ViewStates.Visible;


            // Category 1 marks the regular weekly view.
            SelectedCategory = 1;

        }

        /// <summary>
        /// Rebuilds the regular view from Vm.FilterScheduleByDay rather than a fresh batch. It is
        /// called on the UI thread after a by-day delete and after ReloadData's batch load. It
        /// reads viewPager.CurrentItem and the overlay directly, which is why callers run it on the
        /// UI thread.
        /// </summary>
        private void LoadRegularScheduleData(int ServiceId)
        {
            int pos = viewPager.CurrentItem;
            SelectedCategory = 1;


            Vm.SelectedWorkScheduleList.Clear();
            loadingLayout.Visibility = ViewStates.Visible;
            new Thread(new ThreadStart(delegate
            {
                Vm.FilterScheduleByDay(ServiceId, 0);
                SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SundayScheduleList);
                MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_MondayScheduleList);
                TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_TuesdayScheduleList);
                WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_WednesdayScheduleList);
                ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_ThursdayScheduleList);
                FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_FridayScheduleList);
                SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SaturdayScheduleList);
                viewPageAdapter = new ViewPageAdapter(this);
                RunOnUiThread(() =>
                {
                    loadingLayout.Visibility = ViewStates.Gone;
                    try
                    {
                        viewPager.Adapter = viewPageAdapter;
                        viewPager.CurrentItem = pos;
                    }
                    catch
                    {

                    }
                });

            })).Start();



        }

        /// <summary>
        /// Example: on page 3, GetItem(-1) returns 2 and GetItem(+1) returns 4. No bounds check is
        /// done here.
        /// </summary>
        private int GetItem(int i)
        {
            return viewPager.CurrentItem + i;
        }

        /// <summary>
        /// Pager adapter with seven fixed weekday pages. Each page is an inflated
        /// ServiceScheduleListLayout whose ListView gets the matching day adapter from the
        /// activity. Adapters are read when a page is created, so picking up rebuilt day adapters
        /// needs a new ViewPageAdapter, which every reload creates.
        /// </summary>
        public class ViewPageAdapter : PagerAdapter
        {
            ServiceScheduleActivity activity;
            LayoutInflater layoutInflater;
            /// <summary>
            /// Overwritten by each InstantiateItem call and used only as that call's return value.
            /// </summary>
            View item_view;
            public ViewPageAdapter(ServiceScheduleActivity activity)
            {
                // The inflater comes from the activity passed in, so pages inflate with the
                // activity's theme.
                layoutInflater = (LayoutInflater)activity.GetSystemService(LayoutInflaterService);
                this.activity = activity;
            }

            public override int Count
            {
                // Fixed page count, matching the seven day adapters and position cases below.
                get { return 7; }
            }

            /// <summary>
            /// Page positions are fixed: 0 is Monday through 6 is Sunday. DeleteSchedule,
            /// AddSchedule ("Day" extra) and the day label animator all rely on this mapping, so
            /// the order here must stay in step with them.
            /// </summary>
            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                if (position == 0)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ServiceScheduleListLayout, container, false);

                    activity.MondayScheduleListView = ((ListView)item_view.FindViewById(Resource.Id.ScheduleListView));
                    activity.MondayScheduleListView.Adapter = activity.MondayScheduleAdapter;
                    // Each page stores its ListView on the activity so the day lists can be
                    // reached later; this only holds while the page is instantiated, which
                    // OffscreenPageLimit of 7 keeps true for all pages.
                    container.AddView((RelativeLayout)item_view, 0);
                }



                if (position == 1)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ServiceScheduleListLayout, container, false);
                    activity.TuesdayScheduleListView = ((ListView)item_view.FindViewById(Resource.Id.ScheduleListView));
                    activity.TuesdayScheduleListView.Adapter = activity.TuesdayScheduleAdapter;
                    container.AddView((RelativeLayout)item_view, 1);
                }

                if (position == 2)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ServiceScheduleListLayout, container, false);
                    activity.WednesdayScheduleListView = ((ListView)item_view.FindViewById(Resource.Id.ScheduleListView));
                    activity.WednesdayScheduleListView.Adapter = activity.WednesdayScheduleAdapter;
                    container.AddView((RelativeLayout)item_view, 2);
                }
                if (position == 3)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ServiceScheduleListLayout, container, false);
                    activity.ThursdayScheduleListView = ((ListView)item_view.FindViewById(Resource.Id.ScheduleListView));
                    activity.ThursdayScheduleListView.Adapter = activity.ThursdayScheduleAdapter;
                    container.AddView((RelativeLayout)item_view, 3);
                }
                if (position == 4)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ServiceScheduleListLayout, container, false);
                    activity.FridayScheduleListView = ((ListView)item_view.FindViewById(Resource.Id.ScheduleListView));
                    activity.FridayScheduleListView.Adapter = activity.FridayScheduleAdapter;
                    container.AddView((RelativeLayout)item_view, 4);
                }
                if (position == 5)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ServiceScheduleListLayout, container, false);
                    activity.SaturdayScheduleListView = ((ListView)item_view.FindViewById(Resource.Id.ScheduleListView));
                    activity.SaturdayScheduleListView.Adapter = activity.SaturdayScheduleAdapter;
                    container.AddView((RelativeLayout)item_view, 5);
                }

                if (position == 6)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ServiceScheduleListLayout, container, false);
                    activity.SundayScheduleListView = ((ListView)item_view.FindViewById(Resource.Id.ScheduleListView));
                    activity.SundayScheduleListView.Adapter = activity.SundayScheduleAdapter;
                    container.AddView((RelativeLayout)item_view, 6);
                }
                // The page root returned here is the key object the pager later passes back to
                // IsViewFromObject and DestroyItem.
                return item_view;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {
                // The cast to RelativeLayout assumes the root of ServiceScheduleListLayout is a
                // RelativeLayout, the same cast used when the page is added.
                container.RemoveView((RelativeLayout)@object);
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object @object)
            {
                // The pager hands back the same inflated RelativeLayout returned by
                // InstantiateItem, so reference equality is enough to match a page to its view.
                return view == (RelativeLayout)@object;
            }
        }
        /// <summary>
        /// Loads the first batch only when a connection is detected; otherwise a dialog is shown
        /// and nothing is loaded.
        /// </summary>
        void LoadData()
        {
            // Connectivity is checked once, synchronously, before any thread starts.
            InternetConnectionDetector cd = new InternetConnectionDetector(Application.Context);
            Boolean isInternetPresent = cd.isConnectingToInternet();

            // check for Internet status
            if (isInternetPresent)
            {
                // The overlay is shown before the thread starts, and both the success path and the
                // catch hide it on the UI thread.
                loadingLayout.Visibility = ViewStates.Visible;
                new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        var ServiceId = Intent.GetIntExtra("ServiceId", 0);
                        // Fills staff, schedule groups and the seven regular day lists that the
                        // adapters below wrap.
                        Vm.GetWorkScheduleBatch(ServiceId, 0, SQLiteConnection.ConnectionString(), false, false);
                        SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SundayScheduleList);
                        MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_MondayScheduleList);
                        TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_TuesdayScheduleList);
                        WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_WednesdayScheduleList);
                        ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_ThursdayScheduleList);
                        FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_FridayScheduleList);
                        SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.StaffList, Vm.Reg_SaturdayScheduleList);
                        viewPageAdapter = new ViewPageAdapter(this);
                        RunOnUiThread(() =>
                        {
                            // The dropdown is built only after the batch load because it needs
                            // Vm.ScheduleGroupList and Vm.SelectedScheduleGroup.
                            LoadListDropDown();
                            // The pager adapter is attached only after the dropdown is built,
                            // within the same UI-thread callback.
                            viewPager.Adapter = viewPageAdapter;
                            var ServiceName = Intent.GetStringExtra("ServiceName");
                            if (!string.IsNullOrEmpty(ServiceName))
                            {
                                // The header title is replaced only when a ServiceName extra
                                // exists; otherwise the layout's own text stays.
                                BackText.Text = "Schedule for " + ServiceName;
                            }
                            // The week range shows an abbreviated month name and an unpadded day
                            // for each end, joined by " - ".
                            StartDateText.Text = Vm.WeekStart.ToString("MMM d") + " - " + Vm.WeekEnd.ToString("MMM d");

                            loadingLayout.Visibility = ViewStates.Gone;

                        });

                    }
                    catch
                    {
                        // A failed first load only hides the overlay, with no alert, leaving empty
                        // lists.
                        RunOnUiThread(() =>
                        {
                            loadingLayout.Visibility = ViewStates.Gone;

                        });
                    }
                })).Start();
            }
            else
            {
                // When offline, nothing is loaded and the overlay is never shown.
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

        }

        /// <summary>
        /// The parameter shadows the SelectedCategory field, so the caller's value decides which
        /// view reloads, not the current tab.
        /// </summary>
        void ReloadData(int SelectedCategory)
        {
            int Pos = viewPager.CurrentItem;
            InternetConnectionDetector cd = new InternetConnectionDetector(Application.Context);
            Boolean isInternetPresent = cd.isConnectingToInternet();

            // check for Internet status
            if (isInternetPresent)
            {
                loadingLayout.Visibility = ViewStates.Visible;
                new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        var ServiceId = Intent.GetIntExtra("ServiceId", 0);
                        // Example: OnActivityResult with request code 1 calls ReloadData(1), so
                        // this branch runs even if the user had switched tabs in between.
                        if (SelectedCategory == 1)
                        {
                            Vm.GetWorkScheduleBatch(ServiceId, 0, SQLiteConnection.ConnectionString(), false, false);
                            // The selected group is restored after the batch load, which may
                            // otherwise replace Vm.SelectedScheduleGroup.
                            if (SelectedScheduleGroup != null)
                            {
                                Vm.SelectedScheduleGroup = SelectedScheduleGroup;
                            }
                            // LoadRegularScheduleData reads viewPager and shows the overlay
                            // itself, so it is posted to the UI thread. It also hides the overlay
                            // this method showed.
                            RunOnUiThread(() => LoadRegularScheduleData(ServiceId));
                        }

                        // The parameter has a single value, so at most one of these branches runs
                        // per call.
                        if (SelectedCategory == 2)
                        {
                            // IrregularButtonClick touches views directly before starting its own
                            // thread, so it is run on the UI thread.
                            RunOnUiThread(() => IrregularButtonClick(SelectedIrregularDate));
                        }

                    }
                    catch
                    {
                        RunOnUiThread(() =>
                        {
                            loadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something Went Wrong...\n Try After Sometime");
                        });
                    }
                })).Start();
            }
            else
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

        }

        /// <summary>
        /// The dialog is shown before its buttons are wired; if the activity is finishing it is
        /// never shown but the handlers are still attached.
        /// </summary>
        public void ShowMessageDialogForDeleteScheduleDayWise(string weekday, int scheduleType)
        {
            // Uses the same SelectActionDialog layout and style as
            // DeleteSchedule.ShowMessageDialog. Only the Yes action differs.
            var dialog = new Dialog(this, Resource.Style.dialog_without_animation);
            dialog.SetContentView(Resource.Layout.SelectActionDialog);
            // Back and outside taps are ignored, so only the Yes and Cancel buttons close the
            // dialog.
            dialog.SetCancelable(false);
            // The size is set after SetContentView, so the window wraps the dialog layout's
            // content.
            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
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

            TextView TitleLabel = (TextView)dialog.FindViewById(Resource.Id.messageLabel);

            // The same prompt text is used for day-wide and per-staff deletes.
            TitleLabel.Text = "Are you sure you want to delete selected schedule?";

            Button YesButton = (Button)dialog.FindViewById(Resource.Id.btnOk);
            YesButton.Click += (a, b) =>
            {


                // The delete is started before the dialog is dismissed, so the loading overlay
                // appears under the closing dialog.
                DeleteScheduleByDay(weekday, scheduleType);
                dialog.Hide();
                // Hide and then Dismiss both run, after the delete has been started.
                dialog.Dismiss();

            };


            Button CancelButton = (Button)dialog.FindViewById(Resource.Id.btnCancel);
            CancelButton.Click += (a, b) =>
            {


                dialog.Hide();
                dialog.Dismiss();


            };



        }

        /// <summary>
        /// Sets initial state before any view lookup: regular category, page 0, today's date, and
        /// empty view-model lists so adapters and handlers never see null lists.
        /// </summary>
        void InitializeComponents()
        {
            LastScrollPosition = 0;
            SelectedCategory = 1;
            PageIndex = 0;
            SelectedIrregularDate = DateTime.Today;
            // Each activity instance gets its own view model, so no schedule data carries over
            // between separate openings of this screen.
            Vm = new WorkScheduleViewModel();
            Vm.StaffList = new List<Staff>();
            Vm.ScheduleGroupList = new List<ScheduleGroup>();
            IrregularScheduleList = new List<WorkScheduleGroup>();
            Vm.SelectedWorkScheduleList = new List<WorkSchedule>();

            CurrentScheduleLayout = FindViewById<RelativeLayout>(Resource.Id.CurrentScheduleLayout);
            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            RelativeLayout BottomButtonLayout = FindViewById<RelativeLayout>(Resource.Id.BottomButtonLayout);
            BottomButtonLayout.SetBackgroundColor(Color.Transparent);
            ScheduleDateLayout = FindViewById<LinearLayout>(Resource.Id.ScheduleDateLayout);
            // Both date rows start invisible; FillIrregularHeaderList later makes DateLayout
            // visible.
            ScheduleDateLayout.Visibility = ViewStates.Invisible;
            DateLayout = FindViewById<LinearLayout>(Resource.Id.DateLayout);
            DateLayout.Visibility = ViewStates.Invisible;
            RegularLayout = FindViewById<LinearLayout>(Resource.Id.RegularLayout);
            IrregularLayout = FindViewById<LinearLayout>(Resource.Id.IrregularLayout);
            AllLayout = FindViewById<LinearLayout>(Resource.Id.AllLayout);

            ScheduleDownArrow = FindViewById<TextView>(Resource.Id.ScheduleDownArrow);
            CurrentScheduleText = FindViewById<TextView>(Resource.Id.CurrentScheduleText);
            StartDateText = FindViewById<TextView>(Resource.Id.StartDateText);
            EndDateText = FindViewById<TextView>(Resource.Id.EndDateText);
            DateText = FindViewById<TextView>(Resource.Id.DateText);
            // Uses the same "dd MMM yyyy" format as IrregularButtonClick and OnDateSet, so the
            // label looks the same however it was set.
            DateText.Text = DateTime.Today.ToString("dd MMM yyyy");


            RegularView = FindViewById<View>(Resource.Id.RegularView);
            IrregularView = FindViewById<View>(Resource.Id.IrregularView);
            AllView = FindViewById<View>(Resource.Id.AllView);

            IrregularView.Visibility = ViewStates.Visible;
            RegularView.Visibility = ViewStates.Visible;

            IrregularView.SetBackgroundColor(Color.ParseColor("#f2f2f2"));
            // Starts with the Regular tab marked active, matching SelectedCategory 1 set above.
            RegularView.SetBackgroundColor(Color.ParseColor("#17a2c4"));

            IrregularButton = FindViewById<Button>(Resource.Id.IrregularButton);
            RegularButton = FindViewById<Button>(Resource.Id.RegularButton);
            AllButton = FindViewById<Button>(Resource.Id.AllButton);
            LeftArrow = FindViewById<Button>(Resource.Id.LeftArrow);
            RightArrow = FindViewById<Button>(Resource.Id.RightArrow);
            StartDateArrow = FindViewById<Button>(Resource.Id.StartDateArrow);
            EndDateArrow = FindViewById<Button>(Resource.Id.EndDateArrow);
            // Each line loads the icon font again from assets rather than sharing one Typeface.
            LeftArrow.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            RightArrow.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            StartDateArrow.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            EndDateArrow.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

            MondayDeleteButton = FindViewById<Button>(Resource.Id.MondayDeleteButton);
            TuesdayDeleteButton = FindViewById<Button>(Resource.Id.TuesdayDeleteButton);
            WednesdayDeleteButton = FindViewById<Button>(Resource.Id.WednesdayDeleteButton);
            ThursdayDeleteButton = FindViewById<Button>(Resource.Id.ThursdayDeleteButton);
            FridayDeleteButton = FindViewById<Button>(Resource.Id.FridayDeleteButton);
            SaturdayDeleteButton = FindViewById<Button>(Resource.Id.SaturdayDeleteButton);
            SundayDeleteButton = FindViewById<Button>(Resource.Id.SundayDeleteButton);

            MondayLabel = FindViewById<TextView>(Resource.Id.MondayLabel);
            SundayLabel = FindViewById<TextView>(Resource.Id.SundayLabel);
            SaturdayLabel = FindViewById<TextView>(Resource.Id.SaturdayLabel);
            FridayLabel = FindViewById<TextView>(Resource.Id.FridayLabel);
            ThursdayLabel = FindViewById<TextView>(Resource.Id.ThursdayLabel);
            WednesdayLabel = FindViewById<TextView>(Resource.Id.WednesdayLabel);
            TuesdayLabel = FindViewById<TextView>(Resource.Id.TuesdayLabel);

            BackText = FindViewById<TextView>(Resource.Id.BackText);
            ScheduleSpinner = FindViewById<Spinner>(Resource.Id.ScheduleSpinner);
            ScheduleSpinner.Prompt = "Schedule";
            viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);

            // A limit of 7 keeps every weekday page alive at once, so InstantiateItem runs for all
            // seven and none are destroyed while paging.
            viewPager.OffscreenPageLimit = 7;
            // Page 0 is Monday, which matches LastScrollPosition starting at 0.
            viewPager.CurrentItem = 0;

            DayLabel = FindViewById<ViewAnimator>(Resource.Id.DayLabel);
            backButton = FindViewById<Button>(Resource.Id.backButton);

            backButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            MondayDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            TuesdayDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            WednesdayDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            ThursdayDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            SaturdayDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            FridayDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
            SundayDeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");

            ScheduleDownArrow.Typeface = font;

            // The status bar colour is set only when MainApp reports Lollipop or later.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }

            IrregularListLayout = FindViewById<RelativeLayout>(Resource.Id.IrregularListLayout);
            EmptyScheduleLayout = FindViewById<RelativeLayout>(Resource.Id.EmptyScheduleLayout);
            // Hidden at start. IrregularListView's EmptyView and ReloadIrregularListData decide
            // when it shows.
            EmptyScheduleLayout.Visibility = ViewStates.Gone;

            AddScheduleButton = FindViewById<Button>(Resource.Id.AddScheduleButton);
            MoreButton = FindViewById<Button>(Resource.Id.MoreButton);
            // Hidden at start. Its click handler in OnCreate advances PageIndex.
            MoreButton.Visibility = ViewStates.Gone;
            BottomFloatingButton = FindViewById<Button>(Resource.Id.BottomFloatingButton);

            IrregularListView = FindViewById<StickyListHeadersListView>(Resource.Id.IrregularListView);
        }

        protected Dialog onCreateDialog()
        {
            // DatePickerDialog takes a 0-based month, hence Month - 1; for example March (3) is
            // passed as 2.
            DatePickerDialog dpd = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            dpd.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            // Back and outside taps do not close the picker; its own buttons do.
            dpd.SetCancelable(false);

            // An empty title removes the picker's default date heading.
            dpd.SetTitle("");
            return dpd;
        }
        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The picked date is kept so later reloads, including after deletes and returning from
            // add screens, use it.
            SelectedIrregularDate = e.Date;
            DateText.Text = e.Date.ToString("dd MMM yyyy");
            // A new date restarts paging from the first page.
            PageIndex = 0;
            // Reuses the existing irregular adapter instead of building a new one as
            // IrregularButtonClick does.
            ReloadIrregularListData(e.Date);

        }

        /// <summary>
        /// Request code 1 comes from the regular add screen and 2 from the irregular one; any
        /// result other than Ok leaves the screen unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {

            if (resultCode == Result.Ok)
            {
                if (requestCode == 1)
                {
                    // The request code, not the current tab, decides which view reloads.
                    ReloadData(1);
                }
                if (requestCode == 2)
                {
                    ReloadData(2);
                }
            }
        }

        /// <summary>
        /// Toggle for one staff row's grid. When every schedule in the grid is selected, it
        /// unselects them all and removes them from Vm.SelectedWorkScheduleList. Otherwise it
        /// selects all of them and adds those not already selected. CustomScheduleAdapter.GetView
        /// attaches it to holder.SelectAllButton and also passes that button in, so the clicked
        /// view and SelectAllButton are the same button.
        /// </summary>
        class SelectAllSchedule : Java.Lang.Object, View.IOnClickListener
        {
            CustomAdapterForServiceScheduleGridLayout adapter;
            ServiceScheduleActivity activity;
            Button SelectAllButton;


            public SelectAllSchedule(CustomAdapterForServiceScheduleGridLayout adapter, ServiceScheduleActivity activity, Button SelectAllButton)
            {
                this.adapter = adapter;
                this.activity = activity;
                this.SelectAllButton = SelectAllButton;

            }

            public void OnClick(View v)
            {
                // v is the select-all button itself, so the colour and visibility changes below
                // apply to that button.
                Button Button = (Button)v;
                // All returns true on an empty list, so an empty grid takes the unselect branch
                // and hides the button.
                if (adapter.ScheduleList.All(x => x.IsSelected))
                {
                    // Schedules are updated in place through Select, so the items shared with
                    // Vm.SelectedWorkScheduleList change as well; the new list holds the same
                    // objects.
                    adapter.ScheduleList = adapter.ScheduleList.Select(code =>
                    {
                        code.IsSelected = false;
                        return code;
                    }).ToList();
                    adapter.NotifyDataSetChanged();
                    Button.SetTextColor(Color.ParseColor("#dfdfdf"));
                    Button.Visibility = ViewStates.Gone;
                    // The three category branches run the same removal, so the result does not
                    // depend on SelectedCategory.
                    if (activity.SelectedCategory == 1)
                    {
                        // Only schedules of this grid that are in the shared selection are removed
                        // from it; selections in other staff rows stay.
                        List<int> SelectedWorkSchedule = adapter.ScheduleList.Where(x => activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x.Id).ToList();
                        // Example: the grid holds ids 4, 7 and 9, and the selection holds 7 and
                        // 12. Only id 7 is collected and removed, so 12 stays selected.
                        if (SelectedWorkSchedule.Count > 0)
                        {
                            activity.Vm.SelectedWorkScheduleList.RemoveAll(x => SelectedWorkSchedule.Contains(x.Id));
                        }
                    }
                    if (activity.SelectedCategory == 2)
                    {
                        List<int> SelectedWorkSchedule = adapter.ScheduleList.Where(x => activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x.Id).ToList();
                        if (SelectedWorkSchedule.Count > 0)
                        {
                            activity.Vm.SelectedWorkScheduleList.RemoveAll(x => SelectedWorkSchedule.Contains(x.Id));
                        }
                    }
                    if (activity.SelectedCategory == 0)
                    {
                        List<int> SelectedWorkSchedule = adapter.ScheduleList.Where(x => activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x.Id).ToList();
                        if (SelectedWorkSchedule.Count > 0)
                        {
                            activity.Vm.SelectedWorkScheduleList.RemoveAll(x => SelectedWorkSchedule.Contains(x.Id));
                        }
                    }
                    // The label returns to "Select All" once the grid is fully unselected.
                    SelectAllButton.Text = "Select All";
                }
                else
                {
                    adapter.ScheduleList = adapter.ScheduleList.Select(code =>
                    {
                        code.IsSelected = true;
                        return code;
                    }).ToList();
                    adapter.NotifyDataSetChanged();
                    Button.SetTextColor(Color.ParseColor("#17a2c4"));
                    Button.Visibility = ViewStates.Visible;
                    if (activity.SelectedCategory == 1)
                    {
                        // Only schedules not already in the shared selection are added, so
                        // pressing select-all twice does not add duplicates.
                        List<WorkSchedule> NotSelectedWorkSchedule = adapter.ScheduleList.Where(x => !activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x).ToList();
                        // Example: the grid holds ids 4 and 7, and 7 is already selected. Only 4
                        // is added.
                        if (NotSelectedWorkSchedule.Count > 0)
                        {
                            activity.Vm.SelectedWorkScheduleList.AddRange(NotSelectedWorkSchedule);
                        }
                    }
                    if (activity.SelectedCategory == 2)
                    {
                        List<WorkSchedule> NotSelectedWorkSchedule = adapter.ScheduleList.Where(x => !activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x).ToList();
                        if (NotSelectedWorkSchedule.Count > 0)
                        {
                            activity.Vm.SelectedWorkScheduleList.AddRange(NotSelectedWorkSchedule);
                        }
                    }
                    if (activity.SelectedCategory == 0)
                    {
                        List<WorkSchedule> NotSelectedWorkSchedule = adapter.ScheduleList.Where(x => !activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x).ToList();
                        if (NotSelectedWorkSchedule.Count > 0)
                        {
                            activity.Vm.SelectedWorkScheduleList.AddRange(NotSelectedWorkSchedule);
                        }
                    }
                    // The label flips to "Unselect" once the whole grid is selected.
                    SelectAllButton.Text = "Unselect";
                }
            }
        }

        /// <summary>
        /// Delete listener for one staff row. It holds the row's id, its grid adapter and the row's
        /// select-all and delete buttons. It maps the current category and pager page to a weekday
        /// and scheduleType, asks for confirmation, then deletes on a background thread.
        /// </summary>
        class DeleteSchedule : Java.Lang.Object, View.IOnClickListener
        {
            ServiceScheduleActivity activity;

            /// <summary>
            /// Taken from the row's Staff.Id. For rows that CustomScheduleAdapter filters by
            /// ServiceId, this is that row's id.
            /// </summary>
            int StaffId;
            CustomAdapterForServiceScheduleGridLayout adapter;
            Button SelectAllButton;
            Button DeleteButton;
            public DeleteSchedule(ServiceScheduleActivity activity, int StaffId, CustomAdapterForServiceScheduleGridLayout adapter, Button SelectAllButton, Button DeleteButton)
            {
                this.activity = activity;
                this.StaffId = StaffId;
                this.adapter = adapter;
                this.SelectAllButton = SelectAllButton;
                this.DeleteButton = DeleteButton;
            }
            /// <summary>
            /// The weekday passed on is taken from the current pager page (0 Monday to 6 Sunday),
            /// not from the schedules themselves. Categories 1 and 2 require at least one selected
            /// schedule; category 0 opens the dialog regardless.
            /// </summary>
            public void OnClick(View v)
            {
                // Example: category 1 on page 4 opens ShowMessageDialog("FRIDAY", 0).
                if (activity.SelectedCategory == 1 && activity.Vm.SelectedWorkScheduleList.Count > 0)
                {
                    if (activity.viewPager.CurrentItem == 0)
                    {
                        ShowMessageDialog("MONDAY", 0);
                    }
                    if (activity.viewPager.CurrentItem == 1)
                    {
                        ShowMessageDialog("TUESDAY", 0);
                    }

                    if (activity.viewPager.CurrentItem == 2)
                    {
                        ShowMessageDialog("WEDNESDAY", 0);
                    }
                    if (activity.viewPager.CurrentItem == 3)
                    {
                        ShowMessageDialog("THURSDAY", 0);
                    }

                    if (activity.viewPager.CurrentItem == 4)
                    {
                        ShowMessageDialog("FRIDAY", 0);
                    }

                    if (activity.viewPager.CurrentItem == 5)
                    {
                        ShowMessageDialog("SATURDAY", 0);
                    }
                    if (activity.viewPager.CurrentItem == 6)
                    {
                        ShowMessageDialog("SUNDAY", 0);
                    }

                }

                // Example: category 2 on page 0 opens ShowMessageDialog("MONDAY", 1).
                if (activity.SelectedCategory == 2 && activity.Vm.SelectedWorkScheduleList.Count > 0)
                {
                    if (activity.viewPager.CurrentItem == 0)
                    {
                        ShowMessageDialog("MONDAY", 1);
                    }
                    if (activity.viewPager.CurrentItem == 1)
                    {
                        ShowMessageDialog("TUESDAY", 1);
                    }

                    if (activity.viewPager.CurrentItem == 2)
                    {
                        ShowMessageDialog("WEDNESDAY", 1);
                    }
                    if (activity.viewPager.CurrentItem == 3)
                    {
                        ShowMessageDialog("THURSDAY", 1);
                    }

                    if (activity.viewPager.CurrentItem == 4)
                    {
                        ShowMessageDialog("FRIDAY", 1);
                    }

                    if (activity.viewPager.CurrentItem == 5)
                    {
                        ShowMessageDialog("SATURDAY", 1);
                    }
                    if (activity.viewPager.CurrentItem == 6)
                    {
                        ShowMessageDialog("SUNDAY", 1);
                    }

                }
                // Category 0 skips the selection count check, so the dialog opens even with
                // nothing selected.
                if (activity.SelectedCategory == 0)
                {
                    if (activity.viewPager.CurrentItem == 0)
                    {
                        ShowMessageDialog("MONDAY", 2);
                    }
                    if (activity.viewPager.CurrentItem == 1)
                    {
                        ShowMessageDialog("TUESDAY", 2);
                    }

                    if (activity.viewPager.CurrentItem == 2)
                    {
                        ShowMessageDialog("WEDNESDAY", 2);
                    }
                    if (activity.viewPager.CurrentItem == 3)
                    {
                        ShowMessageDialog("THURSDAY", 2);
                    }

                    if (activity.viewPager.CurrentItem == 4)
                    {
                        ShowMessageDialog("FRIDAY", 2);
                    }

                    if (activity.viewPager.CurrentItem == 5)
                    {
                        ShowMessageDialog("SATURDAY", 2);
                    }
                    if (activity.viewPager.CurrentItem == 6)
                    {
                        ShowMessageDialog("SUNDAY", 2);
                    }
                }

            }

            /// <summary>
            /// Deletes the schedules of one staff member for the given weekday and type, then
            /// removes them from both the view-model day list and this row's grid adapter so the
            /// view updates without a full reload.
            /// </summary>
            void DeleteScheduleById(string weekday, int scheduleType)
            {

                // The overlay is shown on the UI thread, before the background delete starts.
                activity.loadingLayout.Visibility = ViewStates.Visible;
                new Thread(new ThreadStart(() =>
                {

                    var DeletedSchedule = activity.Vm.DeleteSchedule(StaffId, 0, weekday, scheduleType);
                    activity.RunOnUiThread(() =>
                    {
                        activity.loadingLayout.Visibility = ViewStates.Gone;

                        // Success is read from Vm.IntResult, not from the returned list.
                        if (activity.Vm.IntResult.IsSuccess)
                        {
                            // A success result with nothing returned leaves the lists untouched;
                            // only returned schedules are removed from the local lists.
                            if (DeletedSchedule != null && DeletedSchedule.Count > 0)
                            {

                                // Only regular (type 0) lists are pruned locally. Other types keep
                                // their rows until a reload.
                                if (scheduleType == 0)
                                {
                                    if (weekday == "MONDAY")
                                    {

                                        // RemoveAll with Contains matches by the WorkSchedule
                                        // equality the model defines; if the returned objects are
                                        // distinct instances and equality is by reference, nothing
                                        // is removed here.
                                        activity.Vm.Reg_MondayScheduleList.RemoveAll(x => DeletedSchedule.Contains(x));

                                    }
                                    if (weekday == "TUESDAY")
                                    {

                                        activity.Vm.Reg_TuesdayScheduleList.RemoveAll(x => DeletedSchedule.Contains(x));

                                    }

                                    if (weekday == "WEDNESDAY")
                                    {

                                        activity.Vm.Reg_WednesdayScheduleList.RemoveAll(x => DeletedSchedule.Contains(x));

                                    }

                                    if (weekday == "THURSDAY")
                                    {

                                        activity.Vm.Reg_ThursdayScheduleList.RemoveAll(x => DeletedSchedule.Contains(x));

                                    }

                                    if (weekday == "FRIDAY")
                                    {

                                        activity.Vm.Reg_FridayScheduleList.RemoveAll(x => DeletedSchedule.Contains(x));

                                    }

                                    if (weekday == "SATURDAY")
                                    {


                                        activity.Vm.Reg_SaturdayScheduleList.RemoveAll(x => DeletedSchedule.Contains(x));

                                    }
                                    if (weekday == "SUNDAY")
                                    {

                                        activity.Vm.Reg_SundayScheduleList.RemoveAll(x => DeletedSchedule.Contains(x));
                                    }

                                    // The grid list is pruned by staff id and selection flag, not
                                    // by the returned schedules, so it drops exactly what the user
                                    // had ticked in this row.
                                    adapter.ScheduleList.RemoveAll(x => x.StaffId == StaffId && x.IsSelected);
                                    adapter.NotifyDataSetChanged();
                                }

                                // When the row has no schedules left, its select-all and delete
                                // buttons are hidden.
                                if (adapter.ScheduleList.Count == 0)
                                {
                                    SelectAllButton.Visibility = ViewStates.Gone;
                                    DeleteButton.Visibility = ViewStates.Gone;
                                }



                            }

                        }
                        else
                        {
                            // Failures show the view model's own message rather than a generic
                            // one.
                            JsonConvertionHelper.ShowAlertDialog(activity, "Alert", activity.Vm.IntResult.Message);
                        }
                    });

                })).Start();
            }
            /// <summary>
            /// Same dialog setup as ShowMessageDialogForDeleteScheduleDayWise, but Yes runs
            /// DeleteScheduleById for this row's staff member.
            /// </summary>
            public void ShowMessageDialog(string weekday, int scheduleType)
            {
                var dialog = new Dialog(activity, Resource.Style.dialog_without_animation);
                dialog.SetContentView(Resource.Layout.SelectActionDialog);
                dialog.SetCancelable(false);
                dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                if (!activity.IsFinishing)
                {
                    try
                    {
                        dialog.Show();
                    }
                    catch
                    {

                    }
                }

                TextView TitleLabel = (TextView)dialog.FindViewById(Resource.Id.messageLabel);

                TitleLabel.Text = "Are you sure you want to delete selected schedule?";

                Button YesButton = (Button)dialog.FindViewById(Resource.Id.btnOk);
                YesButton.Click += (a, b) =>
                {


                    DeleteScheduleById(weekday, scheduleType);
                    dialog.Hide();
                    dialog.Dismiss();

                };


                Button CancelButton = (Button)dialog.FindViewById(Resource.Id.btnCancel);
                CancelButton.Click += (a, b) =>
                {


                    dialog.Hide();
                    dialog.Dismiss();


                };
            }
        }

        /// <summary>
        /// Add listener for one staff row, carrying that row's Staff. It opens the regular or
        /// irregular add screen depending on SelectedCategory. Category 0 has no branch and does
        /// nothing.
        /// </summary>
        class AddSchedule : Java.Lang.Object, View.IOnClickListener
        {
            ServiceScheduleActivity activity;
            Staff staff;
            public AddSchedule(ServiceScheduleActivity activity, Staff staff)
            {
                this.activity = activity;
                this.staff = staff;
            }
            /// <summary>
            /// Regular adds send service ids and staff id as JSON lists and use request code 1;
            /// irregular adds send plain int extras under the same keys and use request code 2.
            /// </summary>
            public void OnClick(View v)
            {
                if (activity.SelectedCategory == 1)
                {
                    Intent intent = new Intent(activity, typeof(AddRegularScheduleActivity));
                    // The current pager page is passed as the day, so 0 means Monday and 6 Sunday.
                    intent.PutExtra("Day", activity.viewPager.CurrentItem);
                    intent.PutExtra("ServiceSchedule", true);
                    if (!string.IsNullOrEmpty(activity.Intent.GetStringExtra("ServiceName")))
                    {
                        intent.PutExtra("FirstName", activity.Intent.GetStringExtra("ServiceName"));
                    }
                    var ServiceId = activity.Intent.GetIntExtra("ServiceId", 0);
                    List<int> ServiceIdList = new List<int>();
                    if (ServiceId != 0)
                    {
                        ServiceIdList.Add(ServiceId);
                    }
                    else
                    if (activity.Vm.ServiceList != null && activity.Vm.ServiceList.Count > 0)
                    {
                        ServiceIdList = activity.Vm.ServiceList.Select(x => x.Id).ToList();
                    }
                    intent.PutExtra("ServiceId", JsonConvertionHelper.SerializeObjectOfListOfInt(ServiceIdList));
                    // Staff name and id are sent only when the row's staff has a non-empty name.
                    if (staff != null && !string.IsNullOrEmpty(staff.Name))
                    {
                        intent.PutExtra("SecondName", staff.Name);
                        List<int> StaffIdList = new List<int>();
                        StaffIdList.Add(staff.Id);
                        intent.PutExtra("StaffId", JsonConvertionHelper.SerializeObjectOfListOfInt(StaffIdList));
                    }
                    if (activity.Vm.SelectedScheduleGroup != null)
                    {
                        // The schedule group is sent only when one is selected, so the add screen
                        // works in the group shown in the spinner.
                        intent.PutExtra("ScheduleGroupId", activity.Vm.SelectedScheduleGroup.Id);
                    }
                    activity.StartActivityForResult(intent, 1);

                }

                if (activity.SelectedCategory == 2)
                {
                    Intent intent = new Intent(activity, typeof(AddIrregularWorkScheduleActivity));
                    intent.PutExtra("ServiceSchedule", true);
                    if (!string.IsNullOrEmpty(activity.Intent.GetStringExtra("ServiceName")))
                    {
                        intent.PutExtra("FirstName", activity.Intent.GetStringExtra("ServiceName"));
                    }
                    // Unlike the regular branch, the service id goes as a plain int and only when
                    // it is non-zero.
                    if (activity.Intent.GetIntExtra("ServiceId", 0) != 0)
                    {
                        intent.PutExtra("ServiceId", activity.Intent.GetIntExtra("ServiceId", 0));
                    }
                    if (staff != null && !string.IsNullOrEmpty(staff.Name))
                    {
                        intent.PutExtra("SecondName", staff.Name);
                        // StaffId is a plain int here, while the regular branch sends a JSON list
                        // under the same key.
                        intent.PutExtra("StaffId", staff.Id);
                    }
                    activity.StartActivityForResult(intent, 2);
                }
            }
        }

        /// <summary>
        /// Supplies centered text views for a ViewSwitcher, using the app's accent colour.
        /// </summary>
        class Factory : Java.Lang.Object, ViewSwitcher.IViewFactory
        {
            public View MakeView()
            {
                // Created with the application context rather than an activity, so the view is not
                // styled by the activity theme.
                TextView contributingGenres = new TextView(Application.Context);
                contributingGenres.SetTextColor(Color.ParseColor("#17a2c4"));
                // TextSize is in scaled pixels, so it follows the user's font-size setting.
                contributingGenres.TextSize = 14;
                contributingGenres.Gravity = GravityFlags.Center;

                return contributingGenres;
            }
        }
        /// <summary>
        /// One row per staff member (or service); each row holds a grid of that member's schedules
        /// for one weekday, taken from the shared day list.
        /// </summary>
        class CustomScheduleAdapter : BaseAdapter<Staff>
        {
            /// <summary>
            /// One row per entry; Count and the indexer both read this list.
            /// </summary>
            private List<Staff> StaffList;
            ServiceScheduleActivity activity;
            private List<WorkSchedule> ScheduleList;
            /// <summary>
            /// Overwritten on every GetView. The listeners capture the row's buttons directly, not
            /// this field, so a later overwrite does not affect earlier rows.
            /// </summary>
            ViewHolder holder;

            public CustomScheduleAdapter(ServiceScheduleActivity activity, List<Staff> StaffList, List<WorkSchedule> ScheduleList)
            {
                this.activity = activity;
                this.ScheduleList = ScheduleList;
                this.StaffList = StaffList;
            }

            public override Staff this[int position]
            {
                get { return StaffList[position]; }
            }

            public override int Count
            {
                // Count follows StaffList, so a day with schedules but no staff rows shows
                // nothing.
                get { return StaffList.Count; }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View v = convertView;
                if (v == null)
                {
                    // Inflated without a parent, so the row's root layout params come from the
                    // list when it is added.
                    v = activity.LayoutInflater.Inflate(Resource.Layout.ServiceScheduleByDayLayout, null, true);
                    holder = new ViewHolder();
                    holder.GridListView = (ExpandableGridView)v.FindViewById(Resource.Id.GridListView);
                    // Two columns per staff row; ExpandableGridView is nested inside a list row.
                    holder.GridListView.NumColumns = 2;

                    holder.StaffLabel = (TextView)v.FindViewById(Resource.Id.StaffLabel);
                    holder.StaffLabel.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
                    holder.UserNameTextImage = (TextView)v.FindViewById(Resource.Id.UserNameTextImage);
                    holder.DeleteButton = (Button)v.FindViewById(Resource.Id.DeleteButton);
                    holder.DeleteButton.Typeface = activity.font;
                    holder.DeleteButton.SetTextColor(Color.Red);
                    holder.SelectAllButton = (Button)v.FindViewById(Resource.Id.SelectAllButton);
                    holder.SelectAllButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Regular.ttf");
                    holder.AddButton = (Button)v.FindViewById(Resource.Id.AddButton);
                    holder.AddButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/Roboto-Light.ttf");
                    holder.LogoImage = (ImageView)v.FindViewById(Resource.Id.LogoImage);
                    v.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)v.Tag;

                }
                Staff staff = this[position];
                List<WorkSchedule> FilteredStaffList = new List<WorkSchedule>();
                // An exact Staff type filters by StaffId; any subclass of Staff is treated as a
                // service and filters by ServiceId. In both cases an id of 0 means the schedule
                // applies to everyone and is shown in every row.
                if (staff.GetType() == (new Staff()).GetType())
                {
                    // Example: with staff ids 3 and 5, a schedule with StaffId 0 appears under
                    // both rows, and one with StaffId 3 only under the first.
                    FilteredStaffList = ScheduleList.Where(x => x.StaffId == staff.Id || x.StaffId == 0).ToList();
                }
                else
                {
                    FilteredStaffList = ScheduleList.Where(x => x.ServiceId == staff.Id || x.ServiceId == 0).ToList();
                }
                // The staff name is set on every bind, so recycled rows never show a previous
                // member's name.
                holder.StaffLabel.Text = staff.Name;
                if (!string.IsNullOrEmpty(staff.ProfilePicture))
                {
                    try
                    {
                        // Image loading is fire-and-forget; an exception here is ignored and the
                        // image view is still made visible.
                        Picasso.With(activity).Load(staff.ProfilePicture).Transform(new CircleTransform()).Into(holder.LogoImage);

                    }
                    catch
                    {
                    }
                    holder.LogoImage.Visibility = ViewStates.Visible;
                    holder.UserNameTextImage.Visibility = ViewStates.Gone;
                }
                else
                {
                    holder.UserNameTextImage.Visibility = ViewStates.Visible;
                    // Invisible, not Gone, keeps the logo's space in the layout so the initials
                    // view sits in the same place.
                    holder.LogoImage.Visibility = ViewStates.Invisible;

                }
                if (!string.IsNullOrEmpty(staff.Name))
                {
                    try
                    {
                        // FormatHelper.FirstLetterString builds the fallback text. An exception
                        // there leaves whatever text the recycled view had.
                        holder.UserNameTextImage.Text = FormatHelper.FirstLetterString(staff.Name);
                    }
                    catch
                    {

                    }

                }

                // A new grid adapter and new click listeners are made on every GetView call, so
                // recycled rows always point to the current staff member and grid data.
                CustomAdapterForServiceScheduleGridLayout customGridAdapter = new CustomAdapterForServiceScheduleGridLayout(activity, FilteredStaffList, holder.SelectAllButton, holder.DeleteButton);
                holder.GridListView.Adapter = customGridAdapter;
                holder.DeleteButton.SetOnClickListener(new DeleteSchedule(activity, staff.Id, customGridAdapter, holder.SelectAllButton, holder.DeleteButton));
                holder.AddButton.SetOnClickListener(new AddSchedule(activity, staff));
                holder.SelectAllButton.SetOnClickListener(new SelectAllSchedule(customGridAdapter, activity, holder.SelectAllButton));

                return v;
            }

            /// <summary>
            /// Caches a row's child views in the row's Tag, so recycled rows skip FindViewById.
            /// </summary>
            private class ViewHolder : Java.Lang.Object
            {
                public ExpandableGridView GridListView;
                public TextView StaffLabel;
                public TextView UserNameTextImage;
                public Button DeleteButton;
                public Button SelectAllButton;
                public Button AddButton;
                public ImageView LogoImage;

            }
        }


        /// <summary>
        /// Lists grouped dated schedules with sticky headers keyed by start time; selection state
        /// lives on each WorkScheduleGroup.
        /// </summary>
        class CustomIrregularScheduleAdapter : BaseAdapter<WorkScheduleGroup>, IStickyListHeadersAdapter
        {
            /// <summary>
            /// Used to reach the layout inflater and the shared view model for descriptions and
            /// staff names.
            /// </summary>
            ServiceScheduleActivity activity;

            /// <summary>
            /// Public because ReloadIrregularListData swaps in a new list and DeleteButtonClick
            /// reads it.
            /// </summary>
            public List<WorkScheduleGroup> ScheduleList;
            private const int TYPE_ITEM = 0;
            private const int TYPE_SEPARATOR = 1;

            /// <summary>
            /// Filled only by addSection and addItem, one entry per item they add; 1 marks a
            /// separator and 0 an item.
            /// </summary>
            private List<int> totalCount = new List<int>();
            public CustomIrregularScheduleAdapter(ServiceScheduleActivity activity, List<WorkScheduleGroup> ScheduleList)
            {
                this.activity = activity;
                this.ScheduleList = ScheduleList;
            }

            public override WorkScheduleGroup this[int position]
            {
                get { return ScheduleList[position]; }
            }

            public override int Count
            {
                get { return ScheduleList.Count; }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// addSection and addItem keep totalCount parallel to ScheduleList; getItemViewType
            /// indexes totalCount, so items added any other way have no entry there.
            /// </summary>
            public void addSection(WorkScheduleGroup schedule)
            {
                ScheduleList.Add(schedule);
                totalCount.Add(1);
            }


            public WorkScheduleGroup getItem(int position)
            {
                return ScheduleList[position];
            }

            public void addItem(WorkScheduleGroup item)
            {
                ScheduleList.Add(item);
                totalCount.Add(0);
            }

            /// <summary>
            /// Example: after addSection then addItem, position 0 returns TYPE_SEPARATOR and
            /// position 1 returns TYPE_ITEM.
            /// </summary>
            public int getItemViewType(int position)
            {
                if (totalCount[position] == 0)
                {
                    return TYPE_ITEM;
                }
                else
                {
                    return TYPE_SEPARATOR;
                }
            }
            /// <summary>
            /// Header ids are the start time in ticks, so all groups sharing the exact same
            /// StartDateTime are shown under one sticky header; different times, even on the same
            /// day, get separate headers.
            /// </summary>
            long IStickyListHeadersAdapter.GetHeaderId(int position)
            {
                return this.ScheduleList[position].StartDateTime.Ticks;

            }


            /// <summary>
            /// Builds the sticky header for a position. It fills header and detail text from the
            /// first schedule's description, and shows the delete button when any group under the
            /// same start time is selected.
            /// </summary>
            View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
            {
                var item = this[position];
                HeaderViewHolder holder = null;
                if (convertView == null)
                {
                    holder = new HeaderViewHolder();
                    // Inflated against parent without attaching, so the sticky-list library adds
                    // the header itself.
                    convertView = activity.LayoutInflater.Inflate(Resource.Layout.WorkScheduleHeaderLayout, parent, false);
                    holder.HeaderText = (TextView)convertView.FindViewById(Resource.Id.HeaderText);
                    holder.FreqDetailText = (TextView)convertView.FindViewById(Resource.Id.FreqDetailText);

                    holder.DeleteButton = (Button)convertView.FindViewById(Resource.Id.DeleteButton);
                    holder.DeleteButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");


                    convertView.Tag = holder;
                }
                else
                {
                    holder = (HeaderViewHolder)convertView.Tag;
                }
               // The description is built from the first schedule of the group only, so all
               // schedules in a group are assumed to share the same recurrence rule and times.
               var textList = activity.Vm.IrregularScheduleDescription(item.WorkScheduleList[0].RecurringRule.Freq,  item.WorkScheduleList[0].StartDateTime, item.WorkScheduleList[0].EndDateTime, item.WorkScheduleList[0].RecurringRule.Until, item.WorkScheduleList[0].RecurringRule.RepeatEvery, item.WorkScheduleList[0].RecurringRule.Byday);

                // The description list length decides the layout: 2 items show the first as
                // header, 3 or 4 show "first - second" with the third as detail. Other lengths
                // leave the recycled header text unchanged.
                if (textList.Count > 0)
                {
                    if (textList.Count == 2)
                    {
                        holder.HeaderText.Text = textList[0]
                        ;
                        // With two description entries the detail line is cleared, so a recycled
                        // header does not keep old detail text.
                        holder.FreqDetailText.Text = "";
                    }
                    if (textList.Count == 3)
                    {
                        holder.HeaderText.Text = textList[0] + " - " + textList[1];
                        holder.FreqDetailText.Text = textList[2];
                    }
                    if (textList.Count == 4)
                    {
                        holder.HeaderText.Text = textList[0] + " - " + textList[1];
                        holder.FreqDetailText.Text = textList[2];
                    }
                }
               
                // Gathers every group under this header by matching start ticks, the same key as
                // GetHeaderId, so the delete button shows when any of them is selected.
                List<WorkScheduleGroup> ScheduleList = this.ScheduleList.FindAll(x => (x.StartDateTime.Ticks == item.StartDateTime.Ticks));
               
                List<WorkScheduleGroup> SelectedSchedule = ScheduleList.FindAll(x => x.IsSelected);

                if (SelectedSchedule.Count > 0)
                {
                    holder.DeleteButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    holder.DeleteButton.Visibility = ViewStates.Gone;
                }

                // A new listener on each bind captures this header's item, so a recycled header
                // deletes the groups of its current start time.
                holder.DeleteButton.SetOnClickListener(new DeleteButtonClick(activity, this, item));



                return convertView;
            }

            /// <summary>
            /// Builds one row per group from that group's first schedule. It shows the staff name,
            /// the last description entry as start time, an override tint and a check mark when the
            /// group is selected.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = this[position];
                ViewHolder holder = null;

                if (convertView == null)
                {
                    holder = new ViewHolder();
                    convertView = activity.LayoutInflater.Inflate(Resource.Layout.WorkScheduleSpaceLayout, parent, false);
                    holder.StartTimeText = (TextView)convertView.FindViewById(Resource.Id.StartTimeText);
                    holder.ServiceNameText = (TextView)convertView.FindViewById(Resource.Id.ServiceNameText);
                    holder.View = (RelativeLayout)convertView.FindViewById(Resource.Id.View);
                    holder.CheckButton = (Button)convertView.FindViewById(Resource.Id.CheckButton);
                    holder.CheckButton.Typeface = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/icomoon.ttf");
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }

                // StaffId 0 marks a schedule for all staff; those rows get the staff alias label
                // and a distinct background. Otherwise the name is looked up in Vm.StaffList and
                // left unchanged if not found.
                if (item.WorkScheduleList[0].StaffId != 0)
                {
                    if (activity.Vm.StaffList != null)
                    {
                        var staff = activity.Vm.StaffList.Find(x => (x.Id == item.WorkScheduleList[0].StaffId));
                        if (staff != null)
                        {
                            holder.ServiceNameText.Text = staff.Name;
                        }
                    }
                }
                else
                {
                    // Background is only set in this branch, so a recycled row keeps whatever
                    // colour it had before.
                    holder.ServiceNameText.Text = "All " + MainApp.BusinessSetting.StaffAlias.singular;
                    holder.View.SetBackgroundColor(Color.ParseColor("#638EDE"));
                }

                // Override blocks tint the start-time cell. Other rows reset it to white, so
                // recycled rows do not keep the tint.
                if (item.WorkScheduleList[0].IsOverrideBlock)
                {
                    holder.StartTimeText.SetBackgroundColor(Color.ParseColor("#d9ead5"));
                }
                else
                {
                    holder.StartTimeText.SetBackgroundColor(Color.White);
                }
                // Row text takes the last element of the description: index 1 for 2 items, 2 for
                // 3, 3 for 4.
                var textList = activity.Vm.IrregularScheduleDescription(item.WorkScheduleList[0].RecurringRule.Freq, item.WorkScheduleList[0].StartDateTime, item.WorkScheduleList[0].EndDateTime, item.WorkScheduleList[0].RecurringRule.Until, item.WorkScheduleList[0].RecurringRule.RepeatEvery, item.WorkScheduleList[0].RecurringRule.Byday);

                if (textList.Count > 0)
                {
                    if (textList.Count == 2)
                    {
                        holder.StartTimeText.Text = textList[1]
                        ;
                    }
                    if (textList.Count == 3)
                    {
                        holder.StartTimeText.Text = textList[2];
                    }
                    if (textList.Count == 4)
                    {
                        holder.StartTimeText.Text = textList[3];

                    }
                }

                // The check mark reflects the group's IsSelected, which CheckButtonClick toggles.
                if (item.IsSelected)
                {
                    holder.CheckButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    holder.CheckButton.Visibility = ViewStates.Gone;
                }
                // The whole row is the tap target. Its listener captures this position for
                // toggling.
                convertView.SetOnClickListener(new CheckButtonClick(this, position, holder.CheckButton));

                return convertView;
            }

            /// <summary>
            /// Header delete listener. It collects every selected group sharing the tapped header's
            /// start time, sends all their schedule ids in one request, and on success reloads the
            /// list for SelectedIrregularDate.
            /// </summary>
            class DeleteButtonClick : Java.Lang.Object, View.IOnClickListener
            {
                private ServiceScheduleActivity activity;
                private WorkScheduleGroup schedule;
                CustomIrregularScheduleAdapter adapter;
                public DeleteButtonClick(ServiceScheduleActivity activity, CustomIrregularScheduleAdapter adapter, WorkScheduleGroup schedule)
                {

                    this.activity = activity;
                    this.schedule = schedule;
                    this.adapter = adapter;
                }
                public void OnClick(View v)
                {

                    // Called from a click, so the overlay is shown on the UI thread before the
                    // request thread starts.
                    activity.loadingLayout.Visibility = ViewStates.Visible;
                    new Thread(new ThreadStart(() =>
                    {
                        try
                        {

                            // Deletes every selected group under the tapped header, gathering all
                            // WorkSchedule ids from each, in one request.
                            var DeleteSchedule = adapter.ScheduleList.FindAll(x => (x.StartDateTime.Ticks == schedule.StartDateTime.Ticks));
                            // Example: two groups share the tapped header's start ticks and only
                            // one is selected, holding three schedules. Three ids are sent.
                            var DeleteSelectedSchedule = DeleteSchedule.FindAll(x => (x.IsSelected));
                            List<int> DeleteSelectedIdsSchedule = new List<int>();
                            foreach (var schedul in DeleteSelectedSchedule)
                            {
                                DeleteSelectedIdsSchedule.AddRange(schedul.WorkScheduleList.Select(x => x.Id).ToList());
                            }

                            activity.Vm.DeleteIrregularScheduleList(DeleteSelectedIdsSchedule);
                            // IntResult is checked for null before use. The alert below falls back
                            // to a generic message in the same case.
                            if (activity.Vm.IntResult != null && activity.Vm.IntResult.IsSuccess)
                            {
                                // On success the list is cleared and paging reset before
                                // reloading, so the reload starts from the first page of the
                                // selected date.
                                activity.IrregularScheduleList.Clear();
                                activity.PageIndex = 0;
                                // ReloadIrregularListData touches views directly before starting
                                // its own thread, so it is run on the UI thread.
                                activity.RunOnUiThread(() => activity.ReloadIrregularListData(activity.SelectedIrregularDate));
                            }

                            else
                            {
                                activity.RunOnUiThread(() =>
                                {
                                    activity.loadingLayout.Visibility = ViewStates.Gone;
                                    // Uses the view model's message when there is one, else the
                                    // generic text.
                                    JsonConvertionHelper.ShowAlertDialog(activity, "Alert", activity.Vm.IntResult != null ? activity.Vm.IntResult.Message : "Something went wrong..");
                                });
                            }
                        }
                        catch
                        {
                            activity.RunOnUiThread(() =>
                            {
                                activity.loadingLayout.Visibility = ViewStates.Gone;
                                JsonConvertionHelper.ShowAlertDialog(activity, "Alert", "Something went wrong..");
                            });
                        }
                    })).Start();
                }

            }
            /// <summary>
            /// Row tap listener that flips one group's selection at a fixed position and redraws
            /// the list.
            /// </summary>
            class CheckButtonClick : Java.Lang.Object, View.IOnClickListener
            {
                CustomIrregularScheduleAdapter adapter;
                int position;
                Button CheckButton;


                public CheckButtonClick(CustomIrregularScheduleAdapter adapter, int position, Button CheckButton)
                {

                    this.adapter = adapter;
                    this.position = position;
                    this.CheckButton = CheckButton;

                }

                /// <summary>
                /// The position is fixed when the listener is made in GetView; selection toggles on
                /// the group itself and NotifyDataSetChanged redraws both rows and headers.
                /// </summary>
                public void OnClick(View v)
                {

                    var schedule = adapter.ScheduleList[position];


                    if (schedule.IsSelected)
                    {
                        schedule.IsSelected = false;
                    }
                    else
                    {
                        schedule.IsSelected = true;
                    }
                    adapter.NotifyDataSetChanged();
                }

            }
            /// <summary>
            /// Row view cache, stored in each row's Tag.
            /// </summary>
            private class ViewHolder : Java.Lang.Object
            {
                public TextView StartTimeText;
                public TextView ServiceNameText;
                public RelativeLayout View;
                public Button CheckButton;
            }

            /// <summary>
            /// Header view cache, stored in each header's Tag.
            /// </summary>
            private class HeaderViewHolder : Java.Lang.Object
            {
                public TextView HeaderText;
                public TextView FreqDetailText;
                public Button DeleteButton;
            }
        }
    }
}
