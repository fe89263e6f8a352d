/*
 * Shows the work schedules for the staff id passed in the intent, in one of two modes: a
 * seven-page week pager of regular schedules grouped per service or staff, or a sticky-header list
 * of irregular schedules for a picked date. OnCreate finds the views through InitializeComponents,
 * starts LoadData and attaches every click handler. Each load runs its Vm call on a new background
 * thread, builds adapters there, and then uses RunOnUiThread to attach them and hide
 * loadingLayout. SelectedCategory holds the current mode and decides what the delete, add and
 * date-arrow handlers do. The nested adapters and listeners read and write the activity's fields
 * directly, and child screens started with request codes 1 and 2 lead back to a reload through
 * OnActivityResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using Square.Picasso;
using StickyListHeaders;
using Service = PrideRio.Core.Data.Models.Service;
namespace PrideRio.Droid
{
    /// <summary>
    /// OnCreate locks the activity to portrait. The nested adapters and listeners below reach into
    /// this activity's fields directly, so those fields must stay in step with the mode shown on
    /// screen.
    /// </summary>
    [Activity(Label = "StaffScheduleActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class StaffScheduleActivity : Activity
    {
        /// <summary>
        /// Public so the nested classes can reach it through their activity reference.
        /// InitializeComponents assigns a fresh instance and gives it empty ServiceList,
        /// ScheduleGroupList and SelectedWorkScheduleList before any load starts.
        /// </summary>
        public WorkScheduleViewModel Vm;
        /// <summary>
        /// Holds the seven day pages made by ViewPageAdapter. The delete and add listeners read
        /// CurrentItem 0 to 6 as Monday to Sunday.
        /// </summary>
        ViewPager viewPager;
        Button backButton;

        RelativeLayout loadingLayout;
        /// <summary>
        /// Kept in step with the pager: the PageSelected handler moves it one child forward or
        /// back.
        /// </summary>
        ViewAnimator DayLabel;
        Button IrregularButton;
        Button RegularButton;
        Button AllButton;
        Button LeftArrow;
        Button StartDateArrow;
        Button EndDateArrow;
        Button RightArrow;
        Button MondayDeleteButton;
        Button TuesdayDeleteButton;
        Button WednesdayDeleteButton;
        Button ThursdayDeleteButton;
        Button FridayDeleteButton;
        Button SaturdayDeleteButton;
        Button SundayDeleteButton;

        View IrregularView;
        View RegularView;
        View AllView;

        /// <summary>
        /// Rebuilt on every reload, so the pages pick up whichever day adapters exist at that
        /// moment.
        /// </summary>
        ViewPageAdapter viewPageAdapter;

        List<String> ScheduleTypeList;
        Spinner ScheduleSpinner;
        LinearLayout ScheduleDateLayout;
        LinearLayout DateLayout;
        LinearLayout RegularLayout;
        LinearLayout IrregularLayout;
        LinearLayout AllLayout;


        TextView StartDateText;
        TextView DateText;

        TextView MondayLabel;
        TextView SundayLabel;
        TextView SaturdayLabel;
        TextView FridayLabel;
        TextView BackText;
        TextView ThursdayLabel;
        TextView WednesdayLabel;
        TextView TuesdayLabel;


        /// <summary>
        /// False until the spinner's first ItemSelected event. That first event only sets this
        /// flag, so filling the spinner does not start a second fetch.
        /// </summary>
        Boolean IsStartActivity;
        /// <summary>
        /// Loaded when the activity object is constructed, before OnCreate runs.
        /// CustomScheduleAdapter uses it as the typeface of each row's delete button.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");

        /// <summary>
        /// One adapter per weekday, each over the matching Reg_ list on Vm and the shared
        /// Vm.ServiceList. Every reload replaces them, and ViewPageAdapter binds whichever instance
        /// is current when it instantiates a page.
        /// </summary>
        CustomScheduleAdapter MondayScheduleAdapter;
        CustomScheduleAdapter TuesdayScheduleAdapter;
        CustomScheduleAdapter WednesdayScheduleAdapter;
        CustomScheduleAdapter FridayScheduleAdapter;
        CustomScheduleAdapter ThursdayScheduleAdapter;
        CustomScheduleAdapter SaturdayScheduleAdapter;
        CustomScheduleAdapter SundayScheduleAdapter;

        /// <summary>
        /// ViewPageAdapter.InstantiateItem sets these when it inflates each day page; they are null
        /// until then.
        /// </summary>
        ListView MondayScheduleListView;
        ListView TuesdayScheduleListView;
        ListView WednesdayScheduleListView;
        ListView ThursdayScheduleListView;
        ListView FridayScheduleListView;
        ListView SaturdayScheduleListView;
        ListView SundayScheduleListView;

        StickyListHeadersListView IrregularListView;
        CustomIrregularScheduleAdapter IrregularScheduleAdapter;

        /// <summary>
        /// Current mode: 1 while the regular week pager is showing and 2 while the irregular list
        /// is showing. The delete, add and date-arrow handlers branch on it, and the delete
        /// handlers also test for 0.
        /// </summary>
        public int SelectedCategory;
        /// <summary>
        /// The page index last reported by PageSelected. It is compared with the new index to
        /// choose the animation direction.
        /// </summary>
        public Int32 LastScrollPosition;
        /// <summary>
        /// Reset to 0 when irregular data is loaded from the tab, the date picker or a header
        /// delete, and raised by one by MoreButton before its reload.
        /// </summary>
        public Int32 PageIndex;

        RelativeLayout IrregularListLayout;
        RelativeLayout EmptyScheduleLayout;


        Button AddScheduleButton;
        Button MoreButton;

        Button BottomFloatingButton;

        /// <summary>
        /// The date used when the irregular list is reloaded. Outside InitializeComponents only
        /// OnDateSet changes it; IrregularButtonClick shows the date it is given without storing
        /// it.
        /// </summary>
        DateTime SelectedIrregularDate;

        /// <summary>
        /// The last irregular result fetched. The irregular adapter always receives its own ToList
        /// copy, so clearing this list does not empty what the list view shows.
        /// </summary>
        List<WorkSchedule> IrregularScheduleList;

        /// <summary>
        /// The group last picked in the spinner, kept so ReloadData can put it back on Vm after a
        /// batch fetch. It is null until the user picks a group.
        /// </summary>
        ScheduleGroup SelectedScheduleGroup;
        /// <summary>
        /// The order of calls matters. InitializeComponents must find the views before LoadData
        /// shows loadingLayout, and before any handler below is attached to a view field.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ActivityStaffScheduleLayout);
            // Fixing the orientation means a rotation does not recreate the activity.
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            // The status bar colour set in InitializeComponents only takes effect when the window
            // draws system bar backgrounds and the status bar is not translucent.
            this.Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            InitializeComponents();
            // LoadData returns at once and its data arrives later from a worker thread. The
            // handlers attached below can therefore run while the first load is still in progress.
            LoadData();

            //on scroll page next or previous change day label
            viewPager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
            {
                // Only a change of index moves the label. Example: going from page 2 to page 3
                // slides the label up to the next day, and going from 3 back to 2 slides it down
                // to the previous one.
                if (e.Position > LastScrollPosition)
                {
                    DayLabel.InAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.push_up_in);
                    DayLabel.SetOutAnimation(this, Resource.Animation.push_up_out);
                    DayLabel.ShowNext();
                }
                if (e.Position < LastScrollPosition)
                {
                    DayLabel.InAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.push_down_in);
                    DayLabel.SetOutAnimation(this, Resource.Animation.push_down_out);
                    DayLabel.ShowPrevious();
                }
                // Stored after the comparison, so the next event is compared against this page.
                LastScrollPosition = e.Position;
            };

            // The All tab has no action: both its button handler and its layout handler are empty.
            AllButton.Click += (a, b) =>
            {
            };
            // Tapping the tab area and tapping the tab's button do the same thing.
            RegularLayout.Click += (a, b) =>
            {
                RegularButtonClick();
            };
            AllLayout.Click += (a, b) =>
            {
            };
            IrregularLayout.Click += (a, b) =>
            {
                // The irregular tab always opens on today's date, whatever date was picked before.
                IrregularButtonClick(DateTime.Today);
            };
            RegularButton.Click += (a, b) =>
            {
                RegularButtonClick();
            };
            IrregularButton.Click += (a, b) =>
            {
                IrregularButtonClick(DateTime.Today);
            };
            LeftArrow.Click += (a, b) =>
            {
                // GetItem adds the step to the current page, and ViewPager clamps the target. On
                // Monday (0) the left arrow asks for -1 and stays on 0; on Sunday (6) the right
                // arrow asks for 7 and stays on 6.
                viewPager.SetCurrentItem(GetItem(-1), true);
            };
            RightArrow.Click += (a, b) =>
            {
                viewPager.SetCurrentItem(GetItem(+1), true);
            };
            backButton.Click += (a, b) =>
            {
                // Finishes without setting a result, so OnActivityResult in the caller does not
                // get Ok from this screen.
                this.Finish();
            };
            // Each weekday delete button maps the mode to a schedule type before asking for
            // confirmation: mode 1 sends type 0, mode 2 sends type 1 and mode 0 sends type 2. Any
            // other mode shows no dialog. The six handlers below repeat the same mapping.
            MondayDeleteButton.Click += (a, b) =>
            {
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
            // The week arrows only act in mode 2; in mode 1 a tap does nothing. The label shows
            // whatever string Vm.SetBackDates or Vm.SetFutureDates returns.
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
                    StartDateText.Text = Vm.SetFutureDates();
                }
            };
            // Creates a new date picker on every tap. The chosen date arrives in OnDateSet.
            DateText.Click += (a, b) =>
            {
                onCreateDialog().Show();
            };


            // The staff id list uses the intent's StaffId when it is non-zero, otherwise every id
            // in Vm.StaffList, and otherwise stays empty. Example: StaffId 12 gives [12]; StaffId
            // 0 with staff ids 3 and 5 gives [3, 5]. Request code 2 makes OnActivityResult reload
            // irregular data.
            AddScheduleButton.Click += (a, b) =>
            {

                var IntentToAddService = new Intent(this, typeof(AddIrregularWorkScheduleActivity));
                // A missing StaffId extra reads as 0, which takes the Vm.StaffList branch below.
                var StaffId = Intent.GetIntExtra("StaffId", 0);
                List<Int32> StaffIds = new List<int>();
                if (StaffId != 0)
                {
                    StaffIds.Add(StaffId);
                }
                else
                {
                    if (Vm.StaffList != null && Vm.StaffList.Count > 0)
                    {
                        StaffIds = Vm.StaffList.Select(x => x.Id).ToList();
                    }
                }
                IntentToAddService.PutExtra("StaffId", JsonConvertionHelper.SerializeObjectOfListOfInt(StaffIds));
                // SecondName is added only when the intent carried a non-empty StaffName.
                if (!String.IsNullOrEmpty(Intent.GetStringExtra("StaffName")))
                {
                    IntentToAddService.PutExtra("SecondName", Intent.GetStringExtra("StaffName"));
                }
                // Every service id is sent, serialized the same way as the staff ids. With no
                // services the extra is left out.
                if (Vm.ServiceList != null && Vm.ServiceList.Count > 0)
                {
                    List<Int32> ServiceIds = Vm.ServiceList.Select(x => x.Id).ToList();
                    IntentToAddService.PutExtra("ServiceId", JsonConvertionHelper.SerializeObjectOfListOfInt(ServiceIds));
                }


                StartActivityForResult(IntentToAddService, 2);
            };
            // Does the same as AddScheduleButton, so a change to one of these two handlers belongs
            // in both.
            BottomFloatingButton.Click += (a, b) =>
            {

                var IntentToAddService = new Intent(this, typeof(AddIrregularWorkScheduleActivity));

                var StaffId = Intent.GetIntExtra("StaffId", 0);
                List<Int32> StaffIds = new List<int>();
                if (StaffId != 0)
                {
                    StaffIds.Add(StaffId);
                }
                else
                {
                    if (Vm.StaffList != null && Vm.StaffList.Count > 0)
                    {
                        StaffIds = Vm.StaffList.Select(x => x.Id).ToList();
                    }
                }
                IntentToAddService.PutExtra("StaffId", JsonConvertionHelper.SerializeObjectOfListOfInt(StaffIds));
                if (!String.IsNullOrEmpty(Intent.GetStringExtra("StaffName")))
                {
                    IntentToAddService.PutExtra("SecondName", Intent.GetStringExtra("StaffName"));
                }
                if (Vm.ServiceList != null && Vm.ServiceList.Count > 0)
                {
                    List<Int32> ServiceIds = Vm.ServiceList.Select(x => x.Id).ToList();
                    IntentToAddService.PutExtra("ServiceId", JsonConvertionHelper.SerializeObjectOfListOfInt(ServiceIds));
                }


                StartActivityForResult(IntentToAddService, 2);
            };

            // Raises PageIndex and then reloads the irregular list for the stored
            // SelectedIrregularDate, not for today.
            MoreButton.Click += (a, b) =>
            {
                PageIndex++;
                ReloadIrregularListData(SelectedIrregularDate);
            };
        }
        /// <summary>
        /// Returns the page index i steps away from the current one. No range check happens here;
        /// the pager clamps the value when it is applied.
        /// </summary>
        int GetItem(int i)
        {
            return viewPager.CurrentItem + i;
        }
        //Delete Schedule on basis of week day
        void DeleteScheduleByDay(String weekday, Int32 scheduleType)
        {
            //loading layout
            loadingLayout.Visibility = ViewStates.Visible;
            // The delete runs off the UI thread, and its outcome is read on the UI thread through
            // RunOnUiThread. Only a successful type 0 delete changes local data: it empties that
            // weekday's Reg_ list and then fetches the regular week again for the intent's staff
            // id. On success, types 1 and 2 leave local lists as they are.
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                // The returned list is not read in this method; success is judged from
                // Vm.IntResult instead.
                List<WorkSchedule> DeletedSchedule = Vm.DeleteSchedule(0, 0, weekday, scheduleType);
                RunOnUiThread(() =>
                {
                    //disable loading layout
                    loadingLayout.Visibility = ViewStates.Gone;
                    // On failure the message from Vm.IntResult is shown and no list is touched.
                    if (Vm.IntResult.IsSuccess)
                    {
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

                        // The reload covers all seven days, not only the emptied one, and
                        // LoadRegularScheduleData keeps the current page.
                        if (scheduleType == 0)
                        {
                            var StaffId = Intent.GetIntExtra("StaffId", 0);
                            LoadRegularScheduleData(StaffId);

                        }
                    }
                    else
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", Vm.IntResult.Message);
                    }
                });

            })).Start();
        }

        //Button Click
        void RegularButtonClick()
        {
            // Does nothing when mode 1 is already active. A repeated tap therefore does not
            // rebuild the pager.
            if (SelectedCategory != 1)
            {
                viewPager.Visibility = ViewStates.Visible;
                IrregularListLayout.Visibility = ViewStates.Gone;
                // FillRegularHeaderList switches SelectedCategory to 1, so it has to run after the
                // mode check above.
                FillRegularHeaderList();
                // Captured before the adapter is swapped, because replacing a ViewPager's adapter
                // sends it back to the first page.
                int pos = viewPager.CurrentItem;
                //loading layout
                loadingLayout.Visibility = ViewStates.Visible;
        new System.Threading.Thread(new System.Threading.ThreadStart(delegate
        {
            try
            {
                //Unselect all the schedule
                Vm.Reg_MondayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                Vm.Reg_TuesdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                Vm.Reg_WednesdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                Vm.Reg_ThursdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                Vm.Reg_FridayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                Vm.Reg_SaturdayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();
                Vm.Reg_SundayScheduleList.Select(c => { c.IsSelected = false; return c; }).ToList();

                 // Nothing is fetched here. The seven day adapters and the pager adapter are
                 // rebuilt over the lists Vm already holds.
                 SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SundayScheduleList);
                 MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
                 TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
                 WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_WednesdayScheduleList);
                 ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_ThursdayScheduleList);
                 FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
                SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);

                viewPageAdapter = new ViewPageAdapter(this);
                RunOnUiThread(() =>
                {
                    //disable loading layout
                    loadingLayout.Visibility = ViewStates.Gone;
                    try
                    {
                        // An exception while attaching the adapter is swallowed, and loadingLayout
                        // has already been hidden.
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
                        // Runs only for exceptions thrown on the worker thread. The RunOnUiThread
                        // body executes later on the UI thread and has its own try.
                        RunOnUiThread(() =>
                        {
                            //disable loading layout
                            loadingLayout.Visibility = ViewStates.Gone;
                            JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");

                        });
            }

        })).Start();

            }
        }

        //Fill Regular Header List
        void FillRegularHeaderList()
        {
            // Resets the seven day labels, clears the selection shared with the row listeners,
            // highlights the regular tab, hides the date controls, shows the group spinner and
            // finally sets SelectedCategory to 1.
            SundayLabel.Text= "SUNDAY";
             MondayLabel.Text= "MONDAY";
            TuesdayLabel.Text= "TUESDAY";
            WednesdayLabel.Text= "WEDNESDAY";
            ThursdayLabel.Text= "THURSDAY";
             FridayLabel.Text= "FRIDAY";
             SaturdayLabel.Text= "SATURDAY";

            // SelectAllSchedule and DeleteSchedule read this list, so clearing it keeps selections
            // from one mode out of the other.
            Vm.SelectedWorkScheduleList.Clear();
            IrregularView.SetBackgroundColor(Android.Graphics.Color.ParseColor("#f2f2f2"));
            RegularView.SetBackgroundColor(Android.Graphics.Color.ParseColor("#17a2c4"));
            AllView.Visibility = ViewStates.Invisible;
            ScheduleDateLayout.Visibility = ViewStates.Invisible;
            DateLayout.Visibility = ViewStates.Invisible;
            ScheduleSpinner.Visibility = ViewStates.Visible;
            SelectedCategory = 1;
        }

        //Button Click
        void IrregularButtonClick(DateTime date)
        {
            // Written as dd MMM yyyy: a two-digit day, an abbreviated month name and a four-digit
            // year.
            DateText.Text = date.ToString("dd MMM yyyy");
            viewPager.Visibility = ViewStates.Gone;
            IrregularListLayout.Visibility = ViewStates.Visible;
            FillIrregularHeaderList();
           
            // Opening the irregular view always resets paging to 0.
            this.PageIndex = 0;
            //loading layout
            loadingLayout.Visibility = ViewStates.Visible;

            // Fetching and adapter creation happen off the UI thread. Only attaching the adapter
            // and its empty view happen inside RunOnUiThread.
            new System.Threading.Thread(new ThreadStart(() =>
            {
                try
                {
                    var StaffId = Intent.GetIntExtra("StaffId", 0);
                    // The result is read back from Vm.IrregularWorkScheduleList after this call. A
                    // null result becomes an empty list, so the adapter always has a list to
                    // count.
                    Vm.GetIrregular(date, 0, StaffId, 0);

                    IrregularScheduleList = Vm.IrregularWorkScheduleList;

                    if (IrregularScheduleList == null)
                        IrregularScheduleList = new List<WorkSchedule>();
                    // The adapter gets a ToList copy, so later changes to IrregularScheduleList do
                    // not reach it.
                    IrregularScheduleAdapter = new CustomIrregularScheduleAdapter(this, IrregularScheduleList.ToList());

                    RunOnUiThread(() =>
                    {
                        //disable loading layout
                        loadingLayout.Visibility = ViewStates.Gone;
                        try
                        {
                            IrregularListView.Adapter = IrregularScheduleAdapter;
                            // With EmptyView set, the list view switches to EmptyScheduleLayout by
                            // itself whenever the adapter has no items.
                            IrregularListView.EmptyView = EmptyScheduleLayout;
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
                        //disable loading layout
                        loadingLayout.Visibility = ViewStates.Gone;

                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");

                    });
                }
            })).Start();
        }
        //Reload irregular list data
        void ReloadIrregularListData(DateTime date)
        {
            // Unlike IrregularButtonClick, this keeps the existing adapter when there is one and
            // only swaps its list, and it sets EmptyScheduleLayout by hand. Its callers are the
            // date picker, MoreButton and the header delete; each runs it on the UI thread because
            // it touches views before starting its thread.
            viewPager.Visibility = ViewStates.Gone;
            IrregularListLayout.Visibility = ViewStates.Visible;
            FillIrregularHeaderList();
            loadingLayout.Visibility = ViewStates.Visible;

            new System.Threading.Thread(new ThreadStart(() =>
            {
                try
                {
                    // Cleared before the fetch, so a failed fetch leaves this field empty. The
                    // adapter is unaffected because it holds its own copy.
                    if (IrregularScheduleList != null)
                    {
                        IrregularScheduleList.Clear();
                    }
                    var StaffId = Intent.GetIntExtra("StaffId", 0);
                    Vm.GetIrregular(date, 0, StaffId, 0);

                    IrregularScheduleList = Vm.IrregularWorkScheduleList;

                    if (IrregularScheduleList == null)
                        IrregularScheduleList = new List<WorkSchedule>();
                    // The new list is built on this worker thread, but it is handed to the adapter
                    // and the ListView is told about it in the UI callback below.
                    var reloadedList = IrregularScheduleList.ToList();

                    RunOnUiThread(() =>
                    {
                        //disable loading layout
                        loadingLayout.Visibility = ViewStates.Gone;
                        // An adapter is created and attached only if none exists yet, for example
                        // when a date is picked before the irregular tab was ever opened.
                        if (IrregularScheduleAdapter == null)
                        {
                            IrregularScheduleAdapter = new CustomIrregularScheduleAdapter(this, reloadedList);
                            IrregularListView.Adapter = IrregularScheduleAdapter;
                        }
                        // Swapping ScheduleList and then calling NotifyDataSetChanged redraws both
                        // the rows and the sticky headers with the new data.
                        IrregularScheduleAdapter.ScheduleList = reloadedList;
                        IrregularScheduleAdapter.NotifyDataSetChanged();
                        // The empty layout follows Vm's result rather than the adapter: a null
                        // list or zero items show it, and one or more items hide it.
                        if (Vm.IrregularWorkScheduleList == null)
                            EmptyScheduleLayout.Visibility = ViewStates.Visible;
                        else
                        {
                            if (Vm.IrregularWorkScheduleList.Count == 0)
                                EmptyScheduleLayout.Visibility = ViewStates.Visible;
                            else
                                EmptyScheduleLayout.Visibility = ViewStates.Gone;
                        }

                    });
                }
                catch
                {
                    RunOnUiThread(() =>
                    {
                        //disable loading layout
                        loadingLayout.Visibility = ViewStates.Gone;

                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");

                    });
                }
            })).Start();
        }
        //Fill irregular header list
        void FillIrregularHeaderList()
        {
            // Counterpart of FillRegularHeaderList: clears the shared selection, highlights the
            // irregular tab, shows the date row, hides the group spinner and sets SelectedCategory
            // to 2. It leaves ScheduleDateLayout untouched.
            Vm.SelectedWorkScheduleList.Clear();
            IrregularView.SetBackgroundColor(Android.Graphics.Color.ParseColor("#17a2c4"));
            RegularView.SetBackgroundColor(Android.Graphics.Color.ParseColor("#f2f2f2"));
            AllView.Visibility = ViewStates.Invisible;
            SelectedCategory = 2;
            DateLayout.Visibility = ViewStates.Visible;
            ScheduleSpinner.Visibility = ViewStates.Gone;
        }

        //Load Regular schedule data
        void LoadRegularScheduleData(int StaffId)
        {
            // Captures the page and switches to mode 1 before fetching. It then rebuilds all seven
            // day adapters and a new pager adapter from the Reg_ lists.
            int pos = viewPager.CurrentItem;
            SelectedCategory = 1;
            Vm.SelectedWorkScheduleList.Clear();
            //loading layout
            loadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                // The Reg_ lists are read only after this call returns, so the adapters see its
                // result.
                Vm.FilterScheduleByDay(0, StaffId);

                 SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SundayScheduleList);
                 MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
                 TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
                 WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_WednesdayScheduleList);
                 ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_ThursdayScheduleList);
                 FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
                SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);

                // A new pager adapter is needed because ViewPageAdapter reads the activity's day
                // adapter fields only when it instantiates a page. The old pager adapter would
                // leave the pages bound to the old day adapters.
                viewPageAdapter = new ViewPageAdapter(this);

                RunOnUiThread(() =>
                {
                    //disable loading layout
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

        //Load Drop Down List==========================================================

        void LoadListDropDown()
        {
            // Builds one label per schedule group, in Vm.ScheduleGroupList order, as Name (dd MMM
            // yy - dd MMM yy). Spinner position n therefore maps to Vm.ScheduleGroupList[n] in the
            // handler below. With a null group list the spinner is empty.
            ScheduleTypeList = new List<string>();

            if (Vm.ScheduleGroupList != null)
            {
                foreach (var item in Vm.ScheduleGroupList)
                {
                    ScheduleTypeList.Add(item.Name + " ("+ item.StartDate.ToString("dd MMM yy") + " - " + item.EndDate.ToString("dd MMM yy") + ")");
                }
            }

            var dataAdapter = new ArrayAdapter<String>(this, Resource.Layout.App_Layout_SpinnerLayout, Resource.Id.text1, ScheduleTypeList);
            ScheduleSpinner.Adapter = dataAdapter;

            // The current group is found by rebuilding its label and searching for it. IndexOf
            // returns the first match, so two groups with the same name and dates select the first
            // one, and a label that is not in the list gives -1.
            int SelectedPosition = ScheduleTypeList.IndexOf(Vm.SelectedScheduleGroup.Name + " (" + Vm.SelectedScheduleGroup.StartDate.ToString("dd MMM yy") + " - " + Vm.SelectedScheduleGroup.EndDate.ToString("dd MMM yy") + ")");

            ScheduleSpinner.SetSelection(SelectedPosition);

            // LoadData is the only caller and runs once from OnCreate, so this handler is attached
            // a single time.
            ScheduleSpinner.ItemSelected += (sender, e) =>
            {
                // The spinner raises ItemSelected once by itself after the selection set above,
                // and that first event only sets IsStartActivity. Each later pick stores the group
                // on the activity, for ReloadData, and on Vm, then fetches again.
                if (IsStartActivity)
                {
                    SelectedScheduleGroup = Vm.ScheduleGroupList[e.Position];
                    Vm.SelectedScheduleGroup = Vm.ScheduleGroupList[e.Position];
                    UpdateDataOnScheduleGroupChange();
        }
        else
        {
            IsStartActivity = true;
        }
    };
}
        void UpdateDataOnScheduleGroupChange()
        {
            // Fetches the regular schedule again for the picked group and rebuilds the week,
            // keeping the current page. The fetch uses Vm.GetRegularSchedule, not the batch call
            // that LoadData uses.
            int pos = viewPager.CurrentItem;
            SelectedCategory = 1;
            // The rows about to be rebuilt belong to another group, so earlier selections are
            // dropped.
            Vm.SelectedWorkScheduleList.Clear();
            //loading layout
            loadingLayout.Visibility = ViewStates.Visible;
            new System.Threading.Thread(new System.Threading.ThreadStart(delegate
            {
                try
                {
                    // A missing StaffId extra reads as 0 and is passed on unchanged.
                    var StaffId = Intent.GetIntExtra("StaffId", 0);
                    Vm.GetRegularSchedule(0, StaffId);

                     SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SundayScheduleList);
                     MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
                     TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
                     WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_WednesdayScheduleList);
                     ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_ThursdayScheduleList);
                     FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
                    SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);

                    // A fresh pager adapter makes the pages bind the day adapters created just
                    // above.
                    viewPageAdapter = new ViewPageAdapter(this);
                    RunOnUiThread(() =>
                    {
                    //disable loading layout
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
                    // Runs only for exceptions thrown on the worker thread; the attach step has
                    // its own empty catch.
                    RunOnUiThread(() =>
                    {
                        //disable loading layout
                        loadingLayout.Visibility = ViewStates.Gone;

                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", "Something went wrong..");

                    });
                }

            })).Start();
        }

        //=====================================================
        //Load Data
        void LoadData()
        {
            // Checks connectivity first. Without a connection only the connection dialog is shown,
            // nothing is fetched, and the pager stays without an adapter.
            var internet = new InternetConnectionDetector(Android.App.Application.Context);
            var IsInternet = internet.isConnectingToInternet();
            if (IsInternet)
            {
                //loading layout
                loadingLayout.Visibility = ViewStates.Visible;
                // The worker fetches the batch and builds every adapter. The UI part fills the
                // spinner, binds the pager, writes the week range and the staff name header, and
                // then hides loadingLayout.
                new System.Threading.Thread(new ThreadStart(() =>
                {
                    try
                    {
                    var StaffId = Intent.GetIntExtra("StaffId", 0);
                    string StaffName = Intent.GetStringExtra("StaffName");
                    // After this returns, the code reads ServiceList, the seven Reg_ lists,
                    // ScheduleGroupList, SelectedScheduleGroup, WeekStart and WeekEnd from Vm.
                    Vm.GetWorkScheduleBatch(0, StaffId, SQLiteConnection.ConnectionString(), false, false);

                 SundayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SundayScheduleList);
                 MondayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
                 TuesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
                 WednesdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_WednesdayScheduleList);
                 ThursdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_ThursdayScheduleList);
                 FridayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
                SaturdayScheduleAdapter = new CustomScheduleAdapter(this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);

                viewPageAdapter = new ViewPageAdapter(this);

                // This lambda runs on the UI thread after the worker's try block has finished, so
                // the catch below does not cover LoadListDropDown or anything else here.
                RunOnUiThread(() =>
                    {
                    //Load drop down data
                    LoadListDropDown();
                    viewPager.Adapter = viewPageAdapter;
                    // Both ends use MMM dd, a short month name and a two-digit day, joined by " -
                    // ".
                    StartDateText.Text = Vm.WeekStart.ToString("MMM dd") + " - " + Vm.WeekEnd.ToString("MMM dd");

                    // Without a StaffName extra, BackText keeps the text it already has.
                    if (!String.IsNullOrEmpty(StaffName))
                        {
                            BackText.Text = "Schedule for " + StaffName;
                        }

                    //disable loading layout
                    loadingLayout.Visibility = ViewStates.Gone;
                    });
                }
                catch
                {
                    // A failure here only hides loadingLayout. Unlike the other loaders, it shows
                    // no message.
                    RunOnUiThread(() =>
                    {
                    //disable loading layout
                    loadingLayout.Visibility = ViewStates.Gone;
                });
                    }

                })).Start();

            }
            else
            {
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }
        }
        // LoadData on basis of category
        void ReloadData(int SelectedCategory)
        {
            // Called from OnActivityResult with the request code as the category: 1 after the
            // regular editor and 2 after the irregular editor. The parameter hides the field of
            // the same name, so the branch follows the request, not the mode on screen.
            int pos = viewPager.CurrentItem;
            var internet = new InternetConnectionDetector(Android.App.Application.Context);
            var IsInternet = internet.isConnectingToInternet();
            if (IsInternet)
            {
                //loading layout
                loadingLayout.Visibility = ViewStates.Visible;
                // The loading layout shown just above stays up until the chosen branch's own
                // loader hides it.
                new System.Threading.Thread(new ThreadStart(() =>
            {
                try
                {
                    var StaffId = Intent.GetIntExtra("StaffId", 0);
                    if (SelectedCategory == 1)
                        {
                            // A full batch fetch runs first. Then the group last picked in the
                            // spinner, if any, is put back on Vm before the week is rebuilt.
                            Vm.GetWorkScheduleBatch(0, StaffId, SQLiteConnection.ConnectionString(), false, false);

                            if (SelectedScheduleGroup != null)
                            {
                                Vm.SelectedScheduleGroup = SelectedScheduleGroup;
                            }
                            // LoadRegularScheduleData starts its own worker thread for the
                            // adapters and the pager.
                            LoadRegularScheduleData(StaffId);
                        }
                        // Category 2 reloads the irregular list for SelectedIrregularDate.
                        // IrregularButtonClick does its own fetch, resets PageIndex and attaches a
                        // new adapter.
                        if (SelectedCategory == 2)
                        {
                            // IrregularButtonClick touches views directly, so it is run on the UI
                            // thread.
                            RunOnUiThread(() => IrregularButtonClick(SelectedIrregularDate));
                        }
                    }
                catch
                {
                    // Shown only for exceptions thrown on this worker thread.
                    RunOnUiThread(() =>
                    {
                    //disable loading layout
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

        //Ask before deleting the schedule of a week day
        public void ShowMessageDialogForDeleteScheduleDayWise(string weekday, Int32 scheduleType)
        {
            // Builds a confirm dialog that cannot be cancelled, so only its OK and cancel buttons
            // close it. The dialog is shown only while the activity is not finishing, and any
            // exception from Show is ignored.
            var dialog = new Android.App.Dialog(this, Resource.Style.AppComapreThemeForDialog);
            dialog.SetContentView(Resource.Layout.AppMessageDialog);
            dialog.SetCancelable(false);

            dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            if (!IsFinishing)
            {
                try { dialog.Show(); }
                catch { }
            }

            // Wiring the buttons after Show still works, because a click can only be handled on
            // the UI thread after this method has returned.
            var message = (Android.Widget.TextView)dialog.FindViewById(Resource.Id.action_message);
            message.Text = "Are you sure you want to delete selected schedule?";
            Button dialogButton = (Button)dialog.FindViewById(Resource.Id.message_ok);

            dialogButton.Click += delegate
            {
                // The delete starts before the dialog closes. DeleteScheduleByDay returns as soon
                // as its thread has started.
                DeleteScheduleByDay(weekday, scheduleType);
                dialog.Hide();
                dialog.Dismiss();
            };

            Button DialogCancelButton = (Button)dialog.FindViewById(Resource.Id.message_cancel);

            DialogCancelButton.Click += delegate
            {
                dialog.Hide();
                dialog.Dismiss();
            };
        }

        //Initialize views and data
        void InitializeComponents()
        {
            // Sets the starting state: mode 1, first page, paging at 0 and today as the irregular
            // date. Vm and its lists are created empty, so handlers that run before the first load
            // finishes see empty lists.
            SelectedCategory = 1;
            LastScrollPosition = 0;
            PageIndex = 0;
            SelectedIrregularDate = DateTime.Today;

            Vm = new WorkScheduleViewModel();
            Vm.ServiceList = new List<Service>();
            Vm.ScheduleGroupList = new List<ScheduleGroup>();
            Vm.SelectedWorkScheduleList = new List<WorkSchedule>();
            IrregularScheduleList = new List<WorkSchedule>();

            loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
            var headerLayout = FindViewById<RelativeLayout>(Resource.Id.headerLayout);
            headerLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);

            ScheduleDateLayout = FindViewById<LinearLayout>(Resource.Id.ScheduleDateLayout);
            // Both date rows start invisible and keep their space. FillIrregularHeaderList makes
            // DateLayout visible in mode 2.
            ScheduleDateLayout.Visibility = ViewStates.Invisible;
            DateLayout = FindViewById<LinearLayout>(Resource.Id.DateLayout);
            DateLayout.Visibility = ViewStates.Invisible;
            RegularLayout = FindViewById<LinearLayout>(Resource.Id.RegularLayout);
            IrregularLayout = FindViewById<LinearLayout>(Resource.Id.IrregularLayout);
            AllLayout = FindViewById<LinearLayout>(Resource.Id.AllLayout);

            viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);
            // A limit of 7 with only seven pages keeps every day page instantiated, so each day's
            // ListView field is set once the pager lays out its pages.
            viewPager.OffscreenPageLimit = 7;
            viewPager.CurrentItem = 0;

            DayLabel = FindViewById<ViewAnimator>(Resource.Id.DayLabel);
            StartDateText = FindViewById<TextView>(Resource.Id.StartDateText);
            DateText = FindViewById<TextView>(Resource.Id.DateText);
            DateText.Text = DateTime.Today.ToString("dd MMM yyyy");

            RegularView = FindViewById<View>(Resource.Id.RegularView);
            IrregularView = FindViewById<View>(Resource.Id.IrregularView);
            AllView = FindViewById<View>(Resource.Id.AllView);
            IrregularView.Visibility = ViewStates.Visible;
            RegularView.Visibility = ViewStates.Visible;
            // The regular tab starts highlighted, matching SelectedCategory 1.
            IrregularView.SetBackgroundColor(Android.Graphics.Color.ParseColor("#f2f2f2"));
            RegularView.SetBackgroundColor(Android.Graphics.Color.ParseColor("#17a2c4"));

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
            IrregularButton = FindViewById<Button>(Resource.Id.IrregularButton);
            RegularButton = FindViewById<Button>(Resource.Id.RegularButton);
            AllButton = FindViewById<Button>(Resource.Id.AllButton);
            LeftArrow = FindViewById<Button>(Resource.Id.LeftArrow);
            RightArrow = FindViewById<Button>(Resource.Id.RightArrow);
            StartDateArrow = FindViewById<Button>(Resource.Id.StartDateArrow);
            EndDateArrow = FindViewById<Button>(Resource.Id.EndDateArrow);

            // Icon font for the arrows, the delete buttons and the back button. Each call loads
            // the asset again.
            LeftArrow.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            RightArrow.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            StartDateArrow.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            EndDateArrow.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            MondayDeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            TuesdayDeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            WednesdayDeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            ThursdayDeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            SaturdayDeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            FridayDeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            SundayDeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            backButton = FindViewById<Button>(Resource.Id.backButton);
            backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

            // The status bar colour call needs API 21, hence the MainApp.IsLollipop guard.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#bfbfbf"));
            }

            IrregularListLayout = FindViewById<RelativeLayout>(Resource.Id.IrregularListLayout);
            EmptyScheduleLayout = FindViewById<RelativeLayout>(Resource.Id.EmptyScheduleLayout);
            // Hidden until ReloadIrregularListData finds an empty result, or until the irregular
            // list view shows it as its empty view.
            EmptyScheduleLayout.Visibility = ViewStates.Gone;
            AddScheduleButton = FindViewById<Button>(Resource.Id.AddScheduleButton);
            MoreButton = FindViewById<Button>(Resource.Id.MoreButton);
            MoreButton.Visibility = ViewStates.Gone;
            BottomFloatingButton = FindViewById<Button>(Resource.Id.BottomFloatingButton);
            IrregularListView = FindViewById<StickyListHeadersListView>(Resource.Id.IrregularListView);
        }

        //Date picker for irregular schedule
        protected Android.App.Dialog onCreateDialog()
        {
            // DatePickerDialog counts months from 0, so the current month is passed minus one; for
            // example March (3) becomes 2. The picker always opens on today, not on
            // SelectedIrregularDate.
            var datePickerDialog = new DatePickerDialog(this, Android.Resource.Style.ThemeHoloLightDialog, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            datePickerDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            // Back presses and outside taps do not close it; only the picker's own buttons do.
            datePickerDialog.SetCancelable(false);
            datePickerDialog.SetTitle("");
            return datePickerDialog;
        }

        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The date is stored first, so later reloads from MoreButton, the header delete and
            // ReloadData use it. Then paging is reset and the list is reloaded.
            SelectedIrregularDate = e.Date;
            DateText.Text = e.Date.ToString("dd MMM yyyy");
            PageIndex = 0;
            ReloadIrregularListData(e.Date);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only Result.Ok leads to a reload. Request code 1 comes from AddSchedule in mode 1,
            // and code 2 comes from AddScheduleButton, BottomFloatingButton and AddSchedule in
            // mode 2. Any other code is ignored.
            if (resultCode == Result.Ok)
            {
                if (requestCode == 1)
                {
                    ReloadData(1);
                }
                if (requestCode == 2)
                {
                    ReloadData(2);
                }
            }
        }

        //Pager adapter for the week days
        public class ViewPageAdapter : PagerAdapter
        {
            /// <summary>
            /// Pages 0 to 6 are Monday to Sunday. Each page gets its own inflated
            /// ScheduleCalendarDailyLayout, whose ListView is stored on the activity and bound to
            /// that day's adapter when the page is created.
            /// </summary>
            StaffScheduleActivity activity;
            LayoutInflater layoutInflater;
            /// <summary>
            /// Holds the view made by the latest InstantiateItem call, which that call returns.
            /// </summary>
            View item_view;


            public ViewPageAdapter(StaffScheduleActivity activity)
            {
                // The inflater is looked up through its system service name.
                layoutInflater = (LayoutInflater)activity.GetSystemService("layout_inflater");
                this.activity = activity;

            }
            public override int Count
            {
                get
                {
                    // Fixed at seven: one page per weekday.
                    return 7;
                }
            }

            public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            {
                // Each branch inflates without attaching, stores the list view on the activity,
                // binds the current day adapter and adds the page at the child index equal to its
                // position.
                if (position == 0)
                {

                    item_view = layoutInflater.Inflate(Resource.Layout.ScheduleCalendarDailyLayout, container, false);
                    activity.MondayScheduleListView = (ListView)item_view.FindViewById(Resource.Id.ScheduleListView);
                    activity.MondayScheduleListView.Adapter = activity.MondayScheduleAdapter;

                    container.AddView(item_view, 0);
                }
                if (position == 1)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ScheduleCalendarDailyLayout, container, false);
                    activity.TuesdayScheduleListView = (ListView)item_view.FindViewById(Resource.Id.ScheduleListView);
                    activity.TuesdayScheduleListView.Adapter = activity.TuesdayScheduleAdapter;

                    container.AddView(item_view, 1);
                }
                if (position == 2)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ScheduleCalendarDailyLayout, container, false);
                    activity.WednesdayScheduleListView = (ListView)item_view.FindViewById(Resource.Id.ScheduleListView);
                    activity.WednesdayScheduleListView.Adapter = activity.WednesdayScheduleAdapter;

                    container.AddView(item_view, 2);
                }
                if (position == 3)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ScheduleCalendarDailyLayout, container, false);
                    activity.ThursdayScheduleListView = (ListView)item_view.FindViewById(Resource.Id.ScheduleListView);
                    activity.ThursdayScheduleListView.Adapter = activity.ThursdayScheduleAdapter;

                    container.AddView(item_view, 3);
                }
                if (position == 4)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ScheduleCalendarDailyLayout, container, false);
                    activity.FridayScheduleListView = (ListView)item_view.FindViewById(Resource.Id.ScheduleListView);
                    activity.FridayScheduleListView.Adapter = activity.FridayScheduleAdapter;
                    container.AddView(item_view, 4);
                }
                if (position == 5)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ScheduleCalendarDailyLayout, container, false);
                    activity.SaturdayScheduleListView = (ListView)item_view.FindViewById(Resource.Id.ScheduleListView);
                    activity.SaturdayScheduleListView.Adapter = activity.SaturdayScheduleAdapter;
                    container.AddView(item_view, 5);
                }
                if (position == 6)
                {
                    item_view = layoutInflater.Inflate(Resource.Layout.ScheduleCalendarDailyLayout, container, false);
                    activity.SundayScheduleListView = (ListView)item_view.FindViewById(Resource.Id.ScheduleListView);
                    activity.SundayScheduleListView.Adapter = activity.SundayScheduleAdapter;
                    container.AddView(item_view, 6);
                }

                return item_view;
            }

            public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            {
                // Pages are removed by casting the object back to RelativeLayout, so the root of
                // ScheduleCalendarDailyLayout must be a RelativeLayout. IsViewFromObject below
                // relies on the same cast.
                container.RemoveView((RelativeLayout)@object);
            }

            public override bool IsViewFromObject(View view, Java.Lang.Object @object)
            {
                // The page object and its view are the same instance, so the test is identity.
                return view == (RelativeLayout)@object;
            }
        }

        //Select ALl
        private class SelectAllSchedule : Java.Lang.Object, View.IOnClickListener
        {

            /// <summary>
            /// Toggles every item of one service row's grid: if all items are selected, it
            /// deselects them all; otherwise it selects them all. Vm.SelectedWorkScheduleList is
            /// kept in step in modes 0, 1 and 2; in any other mode only the items themselves
            /// change.
            /// </summary>
            CustomAdapterForStaffScheduleGridLayout adapter;
            StaffScheduleActivity activity;
            Button SelectAllButton;

            public SelectAllSchedule(CustomAdapterForStaffScheduleGridLayout adapter, StaffScheduleActivity activity, Button SelectAllButton)
            {
                //assign Variable
                this.adapter = adapter;
                this.activity = activity;
                this.SelectAllButton = SelectAllButton;
            }

            /// <summary>
            /// v is the button this listener is attached to, which CustomScheduleAdapter also
            /// passes in as SelectAllButton.
            /// </summary>
            public void OnClick(View v)
            {
                // All returns true for an empty list, so an empty row always takes the deselect
                // branch. Example: with three items of which two are selected, All is false and
                // the tap selects the third as well.
                var button = (Button)v;

                //If everything is selected
                if (adapter.ScheduleList.All(x => x.IsSelected))
                {
                    // Select with a side effect sets IsSelected on each item, and ToList gives the
                    // adapter a new list holding the same items.
                    adapter.ScheduleList = adapter.ScheduleList.Select(code =>
                    {
                        code.IsSelected = false;
                        return code;
                    }).ToList();
                    adapter.NotifyDataSetChanged();
                    button.SetTextColor(Android.Graphics.Color.ParseColor("#dfdfdf"));
                    button.Visibility = ViewStates.Gone;


                    if (activity.SelectedCategory == 1)
                    {
                        // The three mode checks here do the same removal: the ids of this row's
                        // items already in the selection are collected, then every selected entry
                        // with one of those ids is dropped. Example: the row holds ids 4 and 9 and
                        // the selection holds 4 and 7, so 4 is removed and 7 stays.
                        var WoringScheduleIdList = adapter.ScheduleList.Where(x => activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x.Id).ToList();
                        if (WoringScheduleIdList.Count > 0)
                            activity.Vm.SelectedWorkScheduleList.RemoveAll(x => WoringScheduleIdList.Contains(x.Id));
                    }
                    if (activity.SelectedCategory == 2)
                    {
                        var WoringScheduleIdList = adapter.ScheduleList.Where(x => activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x.Id).ToList();
                        if (WoringScheduleIdList.Count > 0)
                            activity.Vm.SelectedWorkScheduleList.RemoveAll(x => WoringScheduleIdList.Contains(x.Id));
                    }
                    switch (activity.SelectedCategory)
                    {
                        case 0:
                            var WoringScheduleIdList = adapter.ScheduleList.Where(x => activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x.Id).ToList();
                            if (WoringScheduleIdList.Count > 0)
                                activity.Vm.SelectedWorkScheduleList.RemoveAll(x => WoringScheduleIdList.Contains(x.Id));
                            break;
                        default:
                            break;
                    }
                    // The text is reset for the next round, while the button itself was hidden a
                    // few lines above.
                    SelectAllButton.Text = "Select All";
                    return;
                }

                //If nothing is selected
                adapter.ScheduleList = adapter.ScheduleList.Select(code =>
                {
                    code.IsSelected = true;
                    return code;
                }).ToList();
                adapter.NotifyDataSetChanged();
                button.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                button.Visibility = ViewStates.Visible;

                if (activity.SelectedCategory == 1)
                {
                    // Only items not yet in the selection are appended, so selecting a row twice
                    // adds no duplicates. Example: the row holds ids 4 and 9 and the selection
                    // already has 4, so only 9 is added.
                    var WoringScheduleList = adapter.ScheduleList.Where(x => !activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x).ToList();
                    if (WoringScheduleList.Count > 0)
                        activity.Vm.SelectedWorkScheduleList.AddRange(WoringScheduleList);
                }
                if (activity.SelectedCategory == 2)
                {
                    var WoringScheduleList = adapter.ScheduleList.Where(x => !activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x).ToList();
                    if (WoringScheduleList.Count > 0)
                        activity.Vm.SelectedWorkScheduleList.AddRange(WoringScheduleList);
                }
                switch (activity.SelectedCategory)
                {
                    case 0:
                        var WoringScheduleList = adapter.ScheduleList.Where(x => !activity.Vm.SelectedWorkScheduleList.Contains(x)).Select(x => x).ToList();
                        if (WoringScheduleList.Count > 0)
                            activity.Vm.SelectedWorkScheduleList.AddRange(WoringScheduleList);
                        break;
                    default:
                        break;
                }
                // The label flips so the next tap reads as a deselect.
                SelectAllButton.Text = "Unselect";
                return;
            }
        }
        //Delete schedule
        private class DeleteSchedule : Java.Lang.Object, View.IOnClickListener
        {

            /// <summary>
            /// Delete listener for one service row. ServiceId is the row's service id and adapter
            /// is its grid, so a successful delete updates both the weekday list on Vm and this
            /// row.
            /// </summary>
            StaffScheduleActivity activity;
            Int32 ServiceId;
            CustomAdapterForStaffScheduleGridLayout adapter;
            //Variable
            Button SelectAllButton;
            Button DeleteButton;

            public DeleteSchedule(StaffScheduleActivity activity, Int32 ServiceId, CustomAdapterForStaffScheduleGridLayout adapter, Button SelectAllButton, Button DeleteButton)
            {

                this.activity = activity;
                this.ServiceId = ServiceId;
                this.adapter = adapter;
                this.SelectAllButton = SelectAllButton;
                this.DeleteButton = DeleteButton;
            }

            public void OnClick(View v)
            {

                // Modes 1 and 2 need at least one selected item before asking; mode 0 asks
                // regardless. The page index picks the weekday, 0 Monday to 6 Sunday. The mode
                // picks the type with the same mapping as the weekday buttons in OnCreate: 1 gives
                // 0, 2 gives 1 and 0 gives 2.
                if (activity.SelectedCategory == 1)
                {
                    if (activity.Vm.SelectedWorkScheduleList.Count > 0)
                    {
                        if (this.activity.viewPager.CurrentItem == 0)
                        {
                            ShowMessageDialog("MONDAY", 0);
                        }
                        if (this.activity.viewPager.CurrentItem == 1)
                        {
                            ShowMessageDialog("TUESDAY", 0);
                        }
                        if (this.activity.viewPager.CurrentItem == 2)
                        {
                            ShowMessageDialog("WEDNESDAY", 0);
                        }
                        if (this.activity.viewPager.CurrentItem == 3)
                        {
                            ShowMessageDialog("THURSDAY", 0);
                        }
                        if (this.activity.viewPager.CurrentItem == 4)
                        {
                            ShowMessageDialog("FRIDAY", 0);
                        }
                        if (this.activity.viewPager.CurrentItem == 5)
                        {
                            ShowMessageDialog("SATURDAY", 0);
                        }
                        if (this.activity.viewPager.CurrentItem == 6)
                        {
                            ShowMessageDialog("SUNDAY", 0);
                        }
                    }
                }
                if (activity.SelectedCategory == 2)
                {
                    if (activity.Vm.SelectedWorkScheduleList.Count > 0)
                    {
                        if (this.activity.viewPager.CurrentItem == 0)
                        {
                            ShowMessageDialog("MONDAY", 1);
                        }
                        if (this.activity.viewPager.CurrentItem == 1)
                        {
                            ShowMessageDialog("TUESDAY", 1);
                        }
                        if (this.activity.viewPager.CurrentItem == 2)
                        {
                            ShowMessageDialog("WEDNESDAY", 1);
                        }
                        if (this.activity.viewPager.CurrentItem == 3)
                        {
                            ShowMessageDialog("THURSDAY", 1);
                        }
                        if (this.activity.viewPager.CurrentItem == 4)
                        {
                            ShowMessageDialog("FRIDAY", 1);
                        }
                        if (this.activity.viewPager.CurrentItem == 5)
                        {
                            ShowMessageDialog("SATURDAY", 1);
                        }
                        if (this.activity.viewPager.CurrentItem == 6)
                        {
                            ShowMessageDialog("SUNDAY", 1);
                        }
                    }
                }

                if (activity.SelectedCategory == 0)
                {
                    if (this.activity.viewPager.CurrentItem == 0)
                    {
                        ShowMessageDialog("MONDAY", 2);
                    }
                    if (this.activity.viewPager.CurrentItem == 1)
                    {
                        ShowMessageDialog("TUESDAY", 2);
                    }
                    if (this.activity.viewPager.CurrentItem == 2)
                    {
                        ShowMessageDialog("WEDNESDAY", 2);
                    }
                    if (this.activity.viewPager.CurrentItem == 3)
                    {
                        ShowMessageDialog("THURSDAY", 2);
                    }
                    if (this.activity.viewPager.CurrentItem == 4)
                    {
                        ShowMessageDialog("FRIDAY", 2);
                    }
                    if (this.activity.viewPager.CurrentItem == 5)
                    {
                        ShowMessageDialog("SATURDAY", 2);
                    }
                    if (this.activity.viewPager.CurrentItem == 6)
                    {
                        ShowMessageDialog("SUNDAY", 2);
                    }
                }
            }

            //Delete Schedule on basis of schedule id
            void DeleteScheduleById(string weekday, Int32 scheduleType)
            {
                //loading layout
                activity.loadingLayout.Visibility = ViewStates.Visible;
                // Vm.DeleteSchedule receives this row's ServiceId, and the items it returns are
                // what gets removed locally. A null or empty result leaves every list as it is,
                // even when the call succeeds.
                new System.Threading.Thread(new ThreadStart(() =>
                {

                    List<WorkSchedule> DeletedSchedule = activity.Vm.DeleteSchedule(0, ServiceId, weekday, scheduleType);
                    activity.RunOnUiThread(() =>
                    {
                    //disable loading layout
                    activity.loadingLayout.Visibility = ViewStates.Gone;
                        // On failure Vm.IntResult.Message is shown and nothing local changes.
                        if (activity.Vm.IntResult.IsSuccess)
                        {
                            if (DeletedSchedule != null && DeletedSchedule.Count > 0)
                            {
                                // Only type 0 touches local lists. The weekday list loses every
                                // item contained in the returned list, and the row's grid loses
                                // its selected items of this service.
                                if (scheduleType == 0)
                                {
                                    if (weekday == "MONDAY")
                                    {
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

                                    adapter.ScheduleList.RemoveAll(x => x.ServiceId == ServiceId && x.IsSelected == true);
                                    adapter.NotifyDataSetChanged();
                                }
                                // Checked for any type once something was returned: an emptied
                                // grid hides its select-all and delete buttons.
                                if (adapter.ScheduleList.Count == 0)
                                {
                                    SelectAllButton.Visibility = ViewStates.Gone;
                                    DeleteButton.Visibility = ViewStates.Gone;
                                }
                            }
                        }
                        else
                        {
                            JsonConvertionHelper.ShowAlertDialog(activity, "Alert", activity.Vm.IntResult.Message);
                        }
                    });


                })).Start();

            }
            /// <summary>
            /// The same confirm dialog as the activity's weekday version, but OK runs
            /// DeleteScheduleById for this row only.
            /// </summary>
            public void ShowMessageDialog(string weekday, Int32 scheduleType)
            {
                var dialog = new Android.App.Dialog(activity, Resource.Style.AppComapreThemeForDialog);
                dialog.SetContentView(Resource.Layout.AppMessageDialog);
                dialog.SetCancelable(false);

                dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                if (!activity.IsFinishing)
                {
                    try { dialog.Show(); }
                    catch (Exception e) { }
                }

                var message = (Android.Widget.TextView)dialog.FindViewById(Resource.Id.action_message);
                message.Text = "Are you sure you want to delete selected schedule?";
                Button dialogButton = (Button)dialog.FindViewById(Resource.Id.message_ok);
              
                dialogButton.Click += delegate
                {
                    DeleteScheduleById(weekday, scheduleType);
                    dialog.Hide();
                    dialog.Dismiss();

                };

                Button DialogCancelButton = (Button)dialog.FindViewById(Resource.Id.message_cancel);
              
                DialogCancelButton.Click += delegate
                {
                    dialog.Hide();
                    dialog.Dismiss();
                };
            }

        }

        //Regular Edit button Call
        private class AddSchedule : Java.Lang.Object, View.IOnClickListener
        {

            /// <summary>
            /// Add listener for one service row. It opens the regular editor in mode 1 and the
            /// irregular editor in mode 2, and does nothing in any other mode.
            /// </summary>
            StaffScheduleActivity activity;
            Service service;
            public AddSchedule(StaffScheduleActivity activity, Service service)
            {

                this.activity = activity;
                this.service = service;
            }

            public void OnClick(View v)
            {
                if (activity.SelectedCategory == 1)
                {
                    var IntentToRegularSchedule = new Intent(activity, typeof(AddRegularScheduleActivity));
                    // Day is the pager index, 0 for Monday through 6 for Sunday, as laid out by
                    // ViewPageAdapter.
                    IntentToRegularSchedule.PutExtra("Day", activity.viewPager.CurrentItem);
                    // The service name, and its id as a one-item serialized list, are added only
                    // when the row's service is set and has a title.
                    if (service != null && !String.IsNullOrEmpty(service.Title))
                    {
                        IntentToRegularSchedule.PutExtra("FirstName", service.Title);
                        List<Int32> ServiceIds = new List<int>();
                        ServiceIds.Add(service.Id);
                        IntentToRegularSchedule.PutExtra("ServiceId", JsonConvertionHelper.SerializeObjectOfListOfInt(ServiceIds));
                    }
                    // Staff ids follow the same rule as AddScheduleButton: the intent's id if it
                    // is non-zero, otherwise every staff id on Vm.
                    var StaffId = activity.Intent.GetIntExtra("StaffId", 0);
                    List<Int32> StaffIds = new List<int>();
                    if (StaffId != 0)
                    {
                        StaffIds.Add(StaffId);
                    }
                    else
                    {
                        if (activity.Vm.StaffList != null && activity.Vm.StaffList.Count > 0)
                        {
                            StaffIds = activity.Vm.StaffList.Select(x => x.Id).ToList();
                        }
                    }
                    IntentToRegularSchedule.PutExtra("StaffId", JsonConvertionHelper.SerializeObjectOfListOfInt(StaffIds));
                    if (!string.IsNullOrEmpty(activity.Intent.GetStringExtra("StaffName")))
                    {
                        IntentToRegularSchedule.PutExtra("SecondName", activity.Intent.GetStringExtra("StaffName"));
                    }
                    // The group id is sent only when Vm has a selected group.
                    if (activity.Vm.SelectedScheduleGroup != null)
                    {

                        IntentToRegularSchedule.PutExtra("ScheduleGroupId", activity.Vm.SelectedScheduleGroup.Id);
                    }
                    // Request code 1 makes OnActivityResult call ReloadData(1) when the editor
                    // returns Ok.
                    activity.StartActivityForResult(IntentToRegularSchedule, 1);
                }
                if (activity.SelectedCategory == 2)
                {
                    var IntentToAddService = new Intent(activity, typeof(AddIrregularWorkScheduleActivity));
                    if (service != null && !String.IsNullOrEmpty(service.Title))
                    {
                        IntentToAddService.PutExtra("FirstName", service.Title);
                        // In this branch ServiceId is put as a plain int, not as a serialized
                        // list.
                        IntentToAddService.PutExtra("ServiceId", service.Id);
                    }

                    var StaffId = activity.Intent.GetIntExtra("StaffId", 0);
                    List<Int32> StaffIds = new List<int>();
                    if (StaffId != 0)
                    {
                        StaffIds.Add(StaffId);
                    }
                    else
                    {
                        if (activity.Vm.StaffList != null && activity.Vm.StaffList.Count > 0)
                        {
                            StaffIds = activity.Vm.StaffList.Select(x => x.Id).ToList();
                        }
                    }
                    IntentToAddService.PutExtra("StaffId", JsonConvertionHelper.SerializeObjectOfListOfInt(StaffIds));


                    if (!string.IsNullOrEmpty(activity.Intent.GetStringExtra("StaffName")))
                    {
                        IntentToAddService.PutExtra("SecondName", activity.Intent.GetStringExtra("StaffName"));
                    }
                    // Request code 2 reloads the irregular list when the editor returns Ok.
                    activity.StartActivityForResult(IntentToAddService, 2);
                }
          
            }

        }

        //Factory
        private class Factory : Java.Lang.Object, ViewSwitcher.IViewFactory
        {
            /// <summary>
            /// Makes each child TextView for a ViewSwitcher: centred text, size 14, coloured
            /// #17a2c4 like the highlighted tab. It is built on the application context.
            /// </summary>
            public View MakeView()
            {
                var textView = new TextView(Android.App.Application.Context);
                textView.SetTextColor(Android.Graphics.Color.ParseColor("#17a2c4"));
                textView.TextSize = (14);
                textView.Gravity = GravityFlags.Center;
                return textView;
            }
        }
        //-----------------------------Custom Adpater
        private class CustomScheduleAdapter : BaseAdapter<Service>
        {
            /// <summary>
            /// Holds the row entries, services or staff as Service items, with one row per entry.
            /// Count and the indexer both read this list.
            /// </summary>
            List<Service> StaffList;
            StaffScheduleActivity activity;
            /// <summary>
            /// All schedules of one weekday. Each row shows only the subset that matches its entry.
            /// </summary>
            List<WorkSchedule> ScheduleList;
            ViewHolder holder;

            public CustomScheduleAdapter(StaffScheduleActivity activity, List<Service> StaffList, List<WorkSchedule> ScheduleList)
            {
                this.activity = activity;
                this.ScheduleList = ScheduleList;
                this.StaffList = StaffList;
            }

            /// <summary>
            /// Items are the row entries, not the schedules.
            /// </summary>
            public override Service this[int position]
            {
                get { return StaffList[position]; }
            }

            public override int Count
            {
                get { return StaffList.Count; }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Reuses a recycled row through its tagged ViewHolder, then filters the day's
            /// schedules for this entry. Each call gives the row a fresh grid adapter and fresh
            /// listeners bound to this entry, so a recycled row never keeps handlers from the entry
            /// it showed before.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View row = convertView;
                if (row == null)
                {
                    row = activity.LayoutInflater.Inflate(Resource.Layout.StaffScheduleLayout, null, true);
                    holder = new ViewHolder();
                    holder.GridListView = (ExpandableGridView)row.FindViewById(Resource.Id.gridview_listview);
                    holder.GridListView.NumColumns = 2;
                    holder.StaffLabel = (TextView)row.FindViewById(Resource.Id.StaffName);
                    holder.StaffLabel.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
                    holder.UserNameTextImage = (TextView)row.FindViewById(Resource.Id.ImgText);
                    holder.DeleteButton = (Button)row.FindViewById(Resource.Id.Delete);
                    holder.DeleteButton.Typeface = activity.font;
                    holder.DeleteButton.SetTextColor(Android.Graphics.Color.Red);
                    holder.SelectAllButton = (Button)row.FindViewById(Resource.Id.selectAllText);
                    holder.SelectAllButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
                    holder.AddButton = (Button)row.FindViewById(Resource.Id.AddButton);
                    holder.AddButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
                    holder.LogoImage = (ImageView)row.FindViewById(Resource.Id.Logo);

                    row.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)row.Tag;
                }
                var AllList = new List<WorkSchedule>();
                var service = this[position];

                // Only an entry whose runtime type is exactly Staff filters by StaffId; every
                // other entry filters by ServiceId. A schedule with 0 in that field matches every
                // row. Example: schedules with ServiceId 5, 0 and 7 give the row for service 5 the
                // first two.
                if(service.GetType()==new Staff().GetType())
                {
                    AllList = ScheduleList.Where(x => x.StaffId == service.Id || x.StaffId==0).ToList();
                }
                else
                {
                    AllList = ScheduleList.Where(x => x.ServiceId == service.Id || x.ServiceId == 0).ToList();
                }

                holder.StaffLabel.Text = service.Title;

                    //Load image
                    if (!String.IsNullOrEmpty(service.image.Cover))
                    {
                        // A non-empty cover is loaded with Picasso and passed through
                        // CircleTransform. Any exception from the call is ignored, and the image
                        // view is still shown.
                        try
                        {
                            Picasso.With(activity).Load(service.image.Cover).Transform(new CircleTransform()).Into(holder.LogoImage);
                        }
                        catch { }
                        holder.LogoImage.Visibility = ViewStates.Visible;
                        holder.UserNameTextImage.Visibility = ViewStates.Gone;

                    }
                    else
                    {
                    // Without a cover, the text badge is shown and the image keeps its space but
                    // stays hidden.
                    holder.UserNameTextImage.Visibility = ViewStates.Visible;
                    holder.LogoImage.Visibility = ViewStates.Invisible;
                }

                //Now Set Text
                if (!String.IsNullOrEmpty(service.Title))
                {
                    // The badge text comes from FirstLetterString on the title. With an empty
                    // title it is not set here.
                    holder.UserNameTextImage.Text = service.Title.FirstLetterString();
                }

                // The grid adapter also receives the row's select-all and delete buttons.
                var adapter = new CustomAdapterForStaffScheduleGridLayout(activity, AllList, holder.SelectAllButton, holder.DeleteButton);

                holder.GridListView.Adapter = adapter;

                //Each Delete Schedule
                holder.DeleteButton.SetOnClickListener(new DeleteSchedule(activity, service.Id, adapter, holder.SelectAllButton, holder.DeleteButton));

                //Each Add Schedule
                    holder.AddButton.SetOnClickListener(new AddSchedule(activity, service));

                //Each Select All Schedule
                holder.SelectAllButton.SetOnClickListener(new SelectAllSchedule(adapter, activity, holder.SelectAllButton));

                return row;
            }

            /// <summary>
            /// Caches a row's views in row.Tag, so recycled rows skip the FindViewById lookups.
            /// </summary>
            class ViewHolder : Java.Lang.Object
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
        /// A flat list of irregular schedules shown under sticky headers. Rows with the same
        /// StartDateTime tick count share one header, and that header deletes the selected rows in
        /// its group. Tapping a row toggles its IsSelected.
        /// </summary>
        private class CustomIrregularScheduleAdapter : BaseAdapter<WorkSchedule>, IStickyListHeadersAdapter
        {
            private class HeaderViewHolder : Java.Lang.Object
            {
                public TextView HeaderText;
                public TextView FreqDetailText;
                public Button DeleteButton;
            }

            private class ViewHolder : Java.Lang.Object
            {
                public TextView StartTimeText;
                public TextView ServiceNameText;
                public RelativeLayout View;
                public Button CheckButton;
            }

            private class DeleteButtonClick : Java.Lang.Object, View.IOnClickListener
            {
                /// <summary>
                /// The header delete action: collects the selected rows whose start equals the
                /// header item's start and deletes them by id through Vm.
                /// </summary>
                StaffScheduleActivity activity;
                WorkSchedule schedule;
                CustomIrregularScheduleAdapter adapter;
                public DeleteButtonClick(StaffScheduleActivity activity, CustomIrregularScheduleAdapter adapter, WorkSchedule schedule)
                {
                    this.activity = activity;
                    this.schedule = schedule;
                    this.adapter = adapter;
                }

                public void OnClick(View v)
                {
                    // On success loadingLayout stays visible here; ReloadIrregularListData hides
                    // it when its own load finishes.
                    activity.loadingLayout.Visibility = ViewStates.Visible;
                    new System.Threading.Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            // Grouping by exact Ticks matches GetHeaderId, so the deleted rows are
                            // the selected ones under this header. Example: rows at 09:00, 09:00
                            // and 14:00 with only the second selected delete a single id.
                            var EachSchedule = adapter.ScheduleList.FindAll(x => x.StartDateTime.Ticks == schedule.StartDateTime.Ticks);
                            var SelecteSchedule = EachSchedule.FindAll(x => x.IsSelected == true);
                            var CurrentSchedulelist = SelecteSchedule.Select(d => d.Id).ToList();

                            activity.Vm.DeleteIrregularScheduleList(CurrentSchedulelist);

                            // On success the cached list is cleared and paging reset before the
                            // list is fetched again for SelectedIrregularDate.
                            if (activity.Vm.IntResult != null && activity.Vm.IntResult.IsSuccess)
                            {
                                activity.IrregularScheduleList.Clear();
                                activity.PageIndex = 0;
                                // ReloadIrregularListData touches views directly before starting
                                // its own thread, so it is run on the UI thread.
                                activity.RunOnUiThread(() => activity.ReloadIrregularListData(activity.SelectedIrregularDate));
                            }
                            else
                            {
                                // Runs when the result is null or not successful. A null IntResult
                                // falls back to a generic message.
                                activity.RunOnUiThread(() =>
                                {
                                    activity.loadingLayout.Visibility = ViewStates.Gone;
                                    JsonConvertionHelper.ShowAlertDialog(activity, "Alert", activity.Vm.IntResult != null ? activity.Vm.IntResult.Message : "Something went wrong..");
                                });
                            }

                            activity.RunOnUiThread(() =>
                            {
                            });
                        }
                        catch
                        {
                            activity.RunOnUiThread(() =>
                            {
                                //disable loading layout
                                activity.loadingLayout.Visibility = ViewStates.Gone;

                                JsonConvertionHelper.ShowAlertDialog(activity, "Alert", "Something went wrong..");

                            });
                        }
                    })).Start();
                }
            }

            /// <summary>
            /// Row tap: flips IsSelected of the item at the position captured when the row was
            /// drawn.
            /// </summary>
            private class CheckButtonClick : Java.Lang.Object, View.IOnClickListener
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

                public void OnClick(View v)
                {
                    // GetView creates a new listener every time it draws a row, so this position
                    // matches the row as last drawn.
                    var EachScheduleList = adapter.ScheduleList[position];

                    //If Day is selected
                    if (EachScheduleList.IsSelected == true)
                    {
                        EachScheduleList.IsSelected = false;
                    }
                    else
                    {
                        EachScheduleList.IsSelected = true;
                    }
                    // Notifying redraws both rows and headers, so the check mark and the header's
                    // delete button follow the new state.
                    adapter.NotifyDataSetChanged();
                }
            }

            /// <summary>
            /// These are the two values getItemViewType returns, chosen from totalCount.
            /// </summary>
            const int TYPE_ITEM = 0;
            const int TYPE_SEPARATOR = 1;
            StaffScheduleActivity activity;
            /// <summary>
            /// Runs parallel to ScheduleList only for items added through addSection, which adds 1,
            /// and addItem, which adds 0. getItemViewType indexes it by position, so a position
            /// needs an entry here.
            /// </summary>
            private List<int> totalCount = new List<int>();
            /// <summary>
            /// Public so ReloadIrregularListData can replace it and the header delete can read it.
            /// Count and the indexer always follow the current list.
            /// </summary>
            public List<WorkSchedule> ScheduleList;

            public CustomIrregularScheduleAdapter(StaffScheduleActivity activity, List<WorkSchedule> ScheduleList)
            {
                this.activity = activity;
                this.ScheduleList = ScheduleList;
            }

            public override WorkSchedule this[int position]
            {
                get
                {
                    return ScheduleList[position];
                }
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
            /// Appends a separator: the schedule goes into ScheduleList and 1 into totalCount.
            /// addItem below does the same with 0.
            /// </summary>
            public void addSection(WorkSchedule schedule)
            {
                ScheduleList.Add(schedule);
                totalCount.Add(1);
            }
            public WorkSchedule getItem(int position)
            {
                return ScheduleList[position];
            }
            public void addItem(WorkSchedule item)
            {
                ScheduleList.Add(item);
                totalCount.Add(0);
            }
            /// <summary>
            /// Returns TYPE_ITEM for 0 and TYPE_SEPARATOR for any other value.
            /// </summary>
            public int getItemViewType(int position)
            {
                if (totalCount[position] == 0)
                {
                    return TYPE_ITEM;
                }
                return TYPE_SEPARATOR;
            }
            long IStickyListHeadersAdapter.GetHeaderId(int position)
            {
                // The header id is the start time in ticks, so only schedules with exactly the
                // same start share a header.
                return ScheduleList[position].StartDateTime.Ticks;
            }
            View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
            {
                // The header text is built from the description list of this position's item.
                var item = this[position];
                HeaderViewHolder headerViewHolder = null;

                if (convertView == null)
                {
                    headerViewHolder = new HeaderViewHolder();
                    convertView = activity.LayoutInflater.Inflate(Resource.Layout.IrregularScheduleDataHeaderLayout, parent, false);

                    headerViewHolder.HeaderText = convertView.FindViewById(Resource.Id.headerData) as TextView;
                    headerViewHolder.FreqDetailText = convertView.FindViewById(Resource.Id.freqDetail) as TextView;
                    headerViewHolder.DeleteButton = convertView.FindViewById(Resource.Id.Delete) as Button;
                    headerViewHolder.DeleteButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
                    convertView.Tag = headerViewHolder;
                }
                else
                {
                    headerViewHolder = (HeaderViewHolder)convertView.Tag;
                }

                var FreqDescription = activity.Vm.IrregularScheduleDescription(item.RecurringRule.Freq, item.StartDateTime, item.EndDateTime, item.RecurringRule.Until, item.RecurringRule.RepeatEvery, item.RecurringRule.Byday);

                // With two entries, entry 0 is the title and the detail is blank. With three or
                // four, the title is entry 0 and entry 1 joined by " - ", and the detail is entry
                // 2. Any other count sets no text.
                if (FreqDescription.Count > 0)
                {
                    if (FreqDescription.Count == 2)
                    {
                        headerViewHolder.HeaderText.Text = FreqDescription[0];

                        headerViewHolder.FreqDetailText.Text = "";
                    }
                    if (FreqDescription.Count == 3)
                    {
                        headerViewHolder.FreqDetailText.Text = FreqDescription[2];
                        headerViewHolder.HeaderText.Text = FreqDescription[0] + " - " + FreqDescription[1];
                    }
                    if (FreqDescription.Count == 4)
                    {
                        headerViewHolder.FreqDetailText.Text = FreqDescription[2];
                        headerViewHolder.HeaderText.Text = FreqDescription[0] + " - " + FreqDescription[1];
                    }
                }
                // The delete button shows only when at least one row sharing this start time is
                // selected.
                var EachScheduleList = ScheduleList.FindAll(x => x.StartDateTime.Ticks == item.StartDateTime.Ticks);
                var SelectedSchedule = EachScheduleList.FindAll(x => x.IsSelected == true);

                if (SelectedSchedule.Count > 0)
                {
                    headerViewHolder.DeleteButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    headerViewHolder.DeleteButton.Visibility = ViewStates.Gone;
                }

                // A new listener on each call binds the delete to this header's item.
                headerViewHolder.DeleteButton.SetOnClickListener(new DeleteButtonClick(activity, this, item));

                return convertView;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Each row shows the service name and colour, an override marker, a time string
                // from the description list and a check mark that mirrors IsSelected.
                var item = this[position];
                ViewHolder holder = null;
                
                if (convertView == null)
                {
                    holder = new ViewHolder();
                    convertView = activity.LayoutInflater.Inflate(Resource.Layout.IrregularWorkScheduleDataLayout, parent, false);

                    holder.StartTimeText = convertView.FindViewById(Resource.Id.startText) as TextView;
                    holder.ServiceNameText = convertView.FindViewById(Resource.Id.serviceName) as TextView;
                    holder.View = convertView.FindViewById(Resource.Id.view) as RelativeLayout;
                    holder.CheckButton = convertView.FindViewById(Resource.Id.check) as Button;
                    holder.CheckButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");

                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }

                // A service id of 0 means the schedule covers all services. The label then uses
                // the business's singular alias for a service when one is set, with a fixed colour.
                if (item.ServiceId != 0)
                {
                    // A service id not found in Vm.ServiceList leaves the text and the colour
                    // unchanged.
                    var service = activity.Vm.ServiceList.Find(x => x.Id == item.ServiceId);
                    if (service != null)
                    {
                        holder.ServiceNameText.Text = service.Title;
                        // service.Color must be a string that Color.ParseColor accepts, otherwise
                        // ParseColor throws.
                        holder.View.SetBackgroundColor(Color.ParseColor(service.Color));
                    }
                }
                else
                {
                    if (MainApp.BusinessSetting != null && MainApp.BusinessSetting.ServiceAlias != null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.singular))
                    {
                        holder.ServiceNameText.Text = "All " + MainApp.BusinessSetting.ServiceAlias.singular;
                    }
                    else
                    {
                        holder.ServiceNameText.Text = "All services";
                    }
                    //Special block
                    holder.View.SetBackgroundColor(Color.ParseColor("#638EDE"));
                }

                // Override blocks get a tinted time background and all others get white, so a
                // recycled row is reset either way.
                if (item.IsOverrideBlock)
                {
                    holder.StartTimeText.SetBackgroundColor(Color.ParseColor("#d9ead5"));
                }
                else
                {
                    holder.StartTimeText.SetBackgroundColor(Color.White);
                }

                // The time text is the last entry used: entry 1 of two, entry 2 of three, entry 3
                // of four. Any other count leaves it unset.
                var FreqDescription = activity.Vm.IrregularScheduleDescription(item.RecurringRule.Freq, item.StartDateTime, item.EndDateTime, item.RecurringRule.Until, item.RecurringRule.RepeatEvery, item.RecurringRule.Byday);

                if (FreqDescription.Count > 0)
                {
                    if (FreqDescription.Count == 2)
                    {
                        holder.StartTimeText.Text = FreqDescription[1];
                    }
                    if (FreqDescription.Count == 3)
                    {
                        holder.StartTimeText.Text = FreqDescription[2];
                    }
                    if (FreqDescription.Count == 4)
                    {
                        holder.StartTimeText.Text = FreqDescription[3];
                    }
                }


                // The check mark is hidden with Gone rather than Invisible, so it takes no space
                // when the row is not selected.
                if(item.IsSelected)
                {
                    holder.CheckButton.Visibility=ViewStates.Visible;
                }
                else
                {
                    holder.CheckButton.Visibility = ViewStates.Gone;
                }

                // The whole row receives the tap, not only the check button.
                convertView.SetOnClickListener(new CheckButtonClick(this, position, holder.CheckButton));

                return convertView;
            }
           
        }


    }
}
