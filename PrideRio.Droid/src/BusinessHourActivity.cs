/*
 * Displays and edits work schedules in two views. Regular weekly hours appear in a seven-page
 * ViewPager, with page 0 for Monday through page 6 for Sunday. Irregular, date-based schedules
 * appear in a sticky-header list. Vm holds the fetched staff, services and schedule groups, plus
 * seven per-day regular lists. Most reloads run on a worker thread, build one adapter per day,
 * then set a pager adapter through RunOnUiThread and restore the visible page. IsStaffLayout
 * chooses staff rows or service rows, SelectedCategory (1 regular, 2 irregular) chooses the view,
 * and child activities report back through request codes 1 to 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using PrideRio.Core;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

using StickyListHeaders;
using Service = PrideRio.Core.Data.Models.Service;

namespace PrideRio.Droid
{
	/// <summary>
	/// Registered with a theme that has no title bar, so the only header controls are those in the
	/// BusinessHourView layout, such as backButton.
	/// </summary>
	[Activity (Label = "BusinessHourActivity", Theme = "@android:style/Theme.NoTitleBar")]			
	public class BusinessHourActivity : Activity
	{
		#region properties
		/// <summary>
		/// Font Awesome typeface loaded once when the activity object is constructed, before
		/// OnCreate runs. ScheduleDownArrow and the red delete buttons inflated by both row
		/// adapters read it through activity.font instead of loading it per row.
		/// </summary>
		Typeface font = Typeface.CreateFromAsset(Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
		/// <summary>
		/// IsStartActivity is true from OnCreate until the first spinner ItemSelected event, which
		/// that handler swallows; it also sends LoadData down the first-load path through
		/// LoadListDropDown. IsStaffLayout is true when pager rows are staff members showing
		/// grouped schedules, and false when rows are services shown for the single SelectedStaff.
		/// Every rebuild method branches on it.
		/// </summary>
		bool IsStartActivity,IsStaffLayout;

		/// <summary>
		/// Shared view model created in InitializeComponents. It is read and written both from
		/// worker threads and from the UI thread, and its IntResult reports the outcome of the last
		/// delete call.
		/// </summary>
		public WorkScheduleViewModel Vm;

		/// <summary>
		/// loadingLayout is the busy overlay shown before each background job and hidden when that
		/// job's results are posted back. The other layouts are swapped in and out when moving
		/// between the regular and irregular views.
		/// </summary>
		RelativeLayout loadingLayout,CurrentScheduleLayout,IrregularStaffServiceListSelectionLayout,RegularStaffServiceListSelectionLayout,
		IrregularListLayout,EmptyScheduleLayout;
		LinearLayout DateLayout,RegularLayout,IrregularLayout,AllLayout,StaffServiceLayout,StaffServiceListSelectionLayout;
		ViewPager viewPager;
		Button backButton;
		Button AddScheduleButton,BottomFloatingButton;

		Spinner ScheduleSpinner;

		/// <summary>
		/// Public so the nested listener and adapter classes can reach these controls through their
		/// activity reference.
		/// </summary>
		public Button IrregularButton,RegularButton,AllButton,LeftArrow,RightArrow,EndDateArrow,StartDateArrow,MondayDeleteButton,TuesdayDeleteButton,
		WednesdayDeleteButton,ThursdayDeleteButton,FridayDeleteButton,SaturdayDeleteButton,SundayDeleteButton,
		StaffButton,ServiceButton,ChangeButton,IrregularChangeButton;
		public TextView ScheduleDownArrow,CurrentScheduleText, StartDateText,EndDateText;
		public View IrregularView,RegularView,AllView;
		/// <summary>
		/// Shows the weekday name above the pager. The PageSelected handler steps it one child at a
		/// time, so its children must be in pager order, Monday first.
		/// </summary>
		public ViewAnimator DayLabel;
		public ViewPageAdapter viewPageAdapter;
		public ViewPageAdapterForService viewPageAdapterForService;

		/// <summary>
		/// One staff-row adapter per weekday. ViewPageAdapter reads these fields when it
		/// instantiates a page, so all seven must be assigned before a new ViewPageAdapter is set
		/// on the pager.
		/// </summary>
		public CustomScheduleGroupAdapter MondayScheduleGroupAdapter,TuesdayScheduleGroupAdapter,WednesdayScheduleGroupAdapter,FridayScheduleGroupAdapter,ThursdayScheduleGroupAdapter,SaturdayScheduleGroupAdapter,SundayScheduleGroupAdapter;

		/// <summary>
		/// Service-row counterparts of the adapters above, read by ViewPageAdapterForService in the
		/// same way.
		/// </summary>
		CustomServiceScheduleAdapter MondayServiceScheduleAdapter,TuesdayServiceScheduleAdapter,WednesdayServiceScheduleAdapter,FridayServiceScheduleAdapter,ThursdayServiceScheduleAdapter,SaturdayServiceScheduleAdapter,SundayServiceScheduleAdapter;

		/// <summary>
		/// SelectedCategory is 1 in the regular view and 2 in the irregular view; the selection,
		/// deletion and add listeners all test it. LastScrollPosition is the previous pager
		/// position, compared with the new one to choose the label animation direction.
		/// </summary>
		public int SelectedCategory,LastScrollPosition;

		/// <summary>
		/// Set to 0 at start and again after an irregular delete.
		/// </summary>
		public int PageIndex;

		/// <summary>
		/// Spinner labels in the same order as Vm.ScheduleGroupList. A spinner position therefore
		/// indexes that list directly, and the current group can be found again by rebuilding its
		/// label.
		/// </summary>
		private List<string> ScheduleTypeList;

		/// <summary>
		/// Reassigned by the pager adapters each time a page is instantiated, so each field points
		/// at the ListView of the most recently created page for that day.
		/// </summary>
		ListView MondayScheduleListView,TuesdayScheduleListView,WednesdayScheduleListView,ThursdayScheduleListView,FridayScheduleListView,SaturdayScheduleListView,SundayScheduleListView;
		StickyListHeadersListView IrregularListView;

		TextView DateText;
		TextView StaffText, ServiceText,SelectionText,IrregularSelectionText,MondayLabel,SundayLabel,SaturdayLabel,FridayLabel,ThursdayLabel,WednesdayLabel,TuesdayLabel;

		/// <summary>
		/// Date of the irregular list. It starts as today and changes only through the date picker;
		/// reloads after a staff change or a delete use it.
		/// </summary>
		DateTime SelectedIrregularDate;

		CustomIrregularScheduleAdapter IrregularScheduleAdapter;

		/// <summary>
		/// Last fetched irregular list. It may be the very list object held by
		/// Vm.IrregularWorkScheduleList, but the adapter always receives a ToList copy, so clearing
		/// this field does not empty the rows on screen.
		/// </summary>
		List<WorkSchedule> IrregularScheduleList;

		/// <summary>
		/// Staff member whose schedules the service layout and the irregular list show. An Id of 0
		/// is read as no particular staff member, and the add buttons then send the ids of every
		/// loaded staff member.
		/// </summary>
		Staff SelectedStaff;
		/// <summary>
		/// Services chosen for the staff layout. Their ids are passed to the service
		/// multi-selection screen as the current choice.
		/// </summary>
		List<Service> SelectedServiceList;

		/// <summary>
		/// Schedule groups ticked in the staff layout, across every row. DeleteScheduleForGroup
		/// flattens them into Vm.SelectedWorkScheduleList before asking for confirmation.
		/// </summary>
		public List<WorkScheduleGroup> SelectedWorkScheduleGroupList;
		public List<WorkScheduleGroup> MondayWorkScheduleGroupList,TuesdayWorkScheduleGroupList,WednesdayWorkScheduleGroupList,ThursdayWorkScheduleGroupList,FridayWorkScheduleGroupList,SaturdayWorkScheduleGroupList,SundayWorkScheduleGroupList;

		/// <summary>
		/// Group last chosen in the spinner. SetStaff, SetService and LoadData copy it back into
		/// Vm.SelectedScheduleGroup before filtering, so a reload keeps the user's choice.
		/// </summary>
		ScheduleGroup SelectedScheduleGroup;
		#endregion

		#region ViewPageAdapter
		/// <summary>
		/// Pager adapter for the staff layout with a fixed seven pages. Each page inflates
		/// BusinessHourPagerView, stores its list view in the matching day field of the activity,
		/// and binds that day's CustomScheduleGroupAdapter. Position 0 is Monday and position 6 is
		/// Sunday.
		/// </summary>
		public class ViewPageAdapter : PagerAdapter
		{
			private BusinessHourActivity activity;
			private LayoutInflater layoutInflater;
			/// <summary>
			/// Holds the page inflated by the latest InstantiateItem call; it is also the key
			/// object returned to the ViewPager.
			/// </summary>
			private View item_view;

			public ViewPageAdapter (BusinessHourActivity activity)
			{
				layoutInflater = (LayoutInflater)activity.GetSystemService (Context.LayoutInflaterService);
				this.activity = activity;
			}

			public override int Count {
				get {
					// Always seven, one page per weekday. DayLabel, the weekday strings in the
					// delete listeners and the "Day" extra in AddSchedule all rely on the same 0
					// to 6 numbering.
					return 7;
				}
			}

			/// <summary>
			/// Only one of the seven branches matches a given position, since Count limits
			/// positions to 0 through 6. A fresh page is inflated on every call; no view is reused.
			/// </summary>
			public override Java.Lang.Object InstantiateItem (ViewGroup container, int position)
			{
				if (position == 0) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.MondayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.MondayScheduleListView.Adapter = activity.MondayScheduleGroupAdapter;
					// The root of BusinessHourPagerView is cast to RelativeLayout here, in
					// DestroyItem and in IsViewFromObject. The layout root must stay a
					// RelativeLayout or these casts throw.
					container.AddView ((RelativeLayout)item_view, 0);
				}
				if (position == 1) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.TuesdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.TuesdayScheduleListView.Adapter = activity.TuesdayScheduleGroupAdapter;
					container.AddView ((RelativeLayout)item_view, 1);
				}
				if (position == 2) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.WednesdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.WednesdayScheduleListView.Adapter = activity.WednesdayScheduleGroupAdapter;
					container.AddView ((RelativeLayout)item_view, 2);
				}
				if (position == 3) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.ThursdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.ThursdayScheduleListView.Adapter = activity.ThursdayScheduleGroupAdapter;
					container.AddView ((RelativeLayout)item_view, 3);
				}
				if (position == 4) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.FridayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.FridayScheduleListView.Adapter = activity.FridayScheduleGroupAdapter;
					container.AddView ((RelativeLayout)item_view, 4);
				}
				if (position == 5) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.SaturdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.SaturdayScheduleListView.Adapter = activity.SaturdayScheduleGroupAdapter;
					container.AddView ((RelativeLayout)item_view, 5);
				}
				if (position == 6) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.SundayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.SundayScheduleListView.Adapter = activity.SundayScheduleGroupAdapter;
					container.AddView ((RelativeLayout)item_view, 6);
				}
				// The returned view is the key the ViewPager later hands to IsViewFromObject and
				// DestroyItem.
				return item_view;
			}

			public override void DestroyItem (ViewGroup container, int position, Java.Lang.Object @object)
			{
				container.RemoveView ((RelativeLayout)@object);
			}

			public override bool IsViewFromObject (View view, Java.Lang.Object @object)
			{
				// A reference comparison suffices because InstantiateItem returns the page view
				// itself as its key.
				return view == (RelativeLayout)@object;
			}
		}

		/// <summary>
		/// Pager adapter for the service layout. It is identical to ViewPageAdapter except that
		/// each page binds the day's CustomServiceScheduleAdapter, so the two must change together.
		/// </summary>
		public class ViewPageAdapterForService : PagerAdapter
		{
			private BusinessHourActivity activity;
			private LayoutInflater layoutInflater;
			private View item_view;

			public ViewPageAdapterForService (BusinessHourActivity activity)
			{
				layoutInflater = (LayoutInflater)activity.GetSystemService (Context.LayoutInflaterService);
				this.activity = activity;
			}

			public override int Count {
				get {
					return 7;
				}
			}

			public override Java.Lang.Object InstantiateItem (ViewGroup container, int position)
			{
				if (position == 0) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.MondayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.MondayScheduleListView.Adapter = activity.MondayServiceScheduleAdapter;
					container.AddView ((RelativeLayout)item_view, 0);
				}
				if (position == 1) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.TuesdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.TuesdayScheduleListView.Adapter = activity.TuesdayServiceScheduleAdapter;
					container.AddView ((RelativeLayout)item_view, 1);
				}
				if (position == 2) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.WednesdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.WednesdayScheduleListView.Adapter = activity.WednesdayServiceScheduleAdapter;
					container.AddView ((RelativeLayout)item_view, 2);
				}
				if (position == 3) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.ThursdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.ThursdayScheduleListView.Adapter = activity.ThursdayServiceScheduleAdapter;
					container.AddView ((RelativeLayout)item_view, 3);
				}
				if (position == 4) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.FridayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.FridayScheduleListView.Adapter = activity.FridayServiceScheduleAdapter;
					container.AddView ((RelativeLayout)item_view, 4);
				}
				if (position == 5) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.SaturdayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.SaturdayScheduleListView.Adapter = activity.SaturdayServiceScheduleAdapter;
					container.AddView ((RelativeLayout)item_view, 5);
				}
				if (position == 6) {
					item_view = layoutInflater.Inflate (Resource.Layout.BusinessHourPagerView, container, false);
					activity.SundayScheduleListView = (ListView)item_view.FindViewById (Resource.Id.categoryListView);
					activity.SundayScheduleListView.Adapter = activity.SundayServiceScheduleAdapter;
					container.AddView ((RelativeLayout)item_view, 6);
				}
				return item_view;
			}

			public override void DestroyItem (ViewGroup container, int position, Java.Lang.Object @object)
			{
				container.RemoveView ((RelativeLayout)@object);
			}

			public override bool IsViewFromObject (View view, Java.Lang.Object @object)
			{
				return view == (RelativeLayout)@object;
			}
		}
		#endregion

		#region OnCreate
		/// <summary>
		/// Order matters here. InitializeComponents finds the views and creates Vm before LoadData
		/// touches them, and IsStartActivity is raised before LoadData. The handlers below are
		/// attached after LoadData starts its worker; the worker's UI updates are queued to this
		/// thread and run only after OnCreate returns.
		/// </summary>
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.BusinessHourView);

			// Locks the screen to portrait.
			this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
			Window.ClearFlags (WindowManagerFlags.TranslucentStatus);
			// Clearing the translucent flag and drawing system bar backgrounds lets the status bar
			// colour set in InitializeComponents take effect on Android 5.0 and later.
			Window.AddFlags (WindowManagerFlags.DrawsSystemBarBackgrounds);
			InitializeComponents ();
			IsStartActivity = true;
			LoadData ();

			#region viewPager_PageSelected
			// Keeps DayLabel in step with the pager. Moving to a higher position slides the label
			// left and shows the next weekday, and a lower position slides it right; for example,
			// swiping from page 2 to page 3 shows the next label. Each event moves the label by
			// exactly one child whatever the distance, and an equal position leaves it alone.
			viewPager.PageSelected += new EventHandler<ViewPager.PageSelectedEventArgs> (delegate(object sender, ViewPager.PageSelectedEventArgs e) {
				if (e.Position > LastScrollPosition) {
					DayLabel.InAnimation = AnimationUtils.LoadAnimation (this, Resource.Animation.anim_left_in);
					DayLabel.SetOutAnimation (this, Resource.Animation.anim_left_out);
					DayLabel.ShowNext ();
				}
				if (e.Position < LastScrollPosition) {
					DayLabel.InAnimation = AnimationUtils.LoadAnimation (this, Resource.Animation.anim_right_in);
					DayLabel.SetOutAnimation (this, Resource.Animation.anim_right_out);
					DayLabel.ShowPrevious ();
				}
				// Recorded after both comparisons so the next event compares against this page.
				LastScrollPosition = e.Position;
			});
			#endregion

			#region RegularButton_Click
			// Both the Regular tab button and its surrounding layout switch to the regular view.
			// RegularButtonClick does nothing when that view is already shown.
			RegularButton.Click += delegate {
				RegularButtonClick ();
			};
			#endregion

			#region IrregularButton_Click
			// The irregular view always opens on today's date, whatever date was picked earlier.
			IrregularButton.Click += delegate {
				IrregularButtonClick (DateTime.Today);
			};
			#endregion

			#region RegularLayout_Click
			RegularLayout.Click += delegate {
				RegularButtonClick ();
			};
			#endregion

			#region IrregularLayout_Click
			IrregularLayout.Click += delegate {
				IrregularButtonClick (DateTime.Today);
			};
			#endregion

			#region LeftArrow_Click
			LeftArrow.Click += delegate {
				// GetItem adds the offset to the current page. At Monday, -1 gives -1, which
				// ViewPager clamps to page 0, so the arrows stop at the first and last day.
				viewPager.SetCurrentItem (GetItem (-1), true);
			};
			#endregion

			#region RightArrow_Click
			RightArrow.Click += delegate {
				// From Sunday, page 6, adding one gives 7, which ViewPager clamps back to 6.
				viewPager.SetCurrentItem (GetItem (+1), true);
			};
			#endregion

			#region backButton_Click
			// Closes the screen without returning a result.
			backButton.Click += delegate {
				Finish ();
			};
			#endregion

			#region MondayDeleteButton_Click
			// Each weekday delete button maps the current category to a schedule type for
			// DeleteScheduleByDay. Category 1 sends 0, category 2 sends 1 and category 0 sends 2,
			// so in the regular view this button calls DeleteScheduleByDay("MONDAY", 0). The six
			// handlers below repeat this mapping with their own weekday string.
			MondayDeleteButton.Click += delegate {
				if (SelectedCategory == 1) {
					DeleteScheduleByDay ("MONDAY", 0);
				}
				if (SelectedCategory == 2) {
					DeleteScheduleByDay ("MONDAY", 1);
				}
				if (SelectedCategory == 0) {
					DeleteScheduleByDay ("MONDAY", 2);
				}
			};
			#endregion

			#region TuesdayDeleteButton_Click
			TuesdayDeleteButton.Click += delegate {
				if (SelectedCategory == 1) {
					DeleteScheduleByDay ("TUESDAY", 0);
				}
				if (SelectedCategory == 2) {
					DeleteScheduleByDay ("TUESDAY", 1);
				}
				if (SelectedCategory == 0) {
					DeleteScheduleByDay ("TUESDAY", 2);
				}
			};
			#endregion

			#region WednesDayDeleteButton_Click
			WednesdayDeleteButton.Click += delegate {
				if (SelectedCategory == 1) {
					DeleteScheduleByDay ("WEDNESDAY", 0);
				}
				if (SelectedCategory == 2) {
					DeleteScheduleByDay ("WEDNESDAY", 1);
				}
				if (SelectedCategory == 0) {
					DeleteScheduleByDay ("WEDNESDAY", 2);
				}
			};
			#endregion

			#region ThursdayDeleteButton_Click
			ThursdayDeleteButton.Click += delegate {
				if (SelectedCategory == 1) {
					DeleteScheduleByDay ("THURSDAY", 0);
				}
				if (SelectedCategory == 2) {
					DeleteScheduleByDay ("THURSDAY", 1);
				}
				if (SelectedCategory == 0) {
					DeleteScheduleByDay ("THURSDAY", 2);
				}
			};
			#endregion

			#region FridayDeleteButton_Click
			FridayDeleteButton.Click += delegate {
				if (SelectedCategory == 1) {
					DeleteScheduleByDay ("FRIDAY", 0);
				}
				if (SelectedCategory == 2) {
					DeleteScheduleByDay ("FRIDAY", 1);
				}
				if (SelectedCategory == 0) {
					DeleteScheduleByDay ("FRIDAY", 2);
				}
			};
			#endregion

			#region SaturdayDeleteButton_Click
			SaturdayDeleteButton.Click += delegate {
				if (SelectedCategory == 1) {
					DeleteScheduleByDay ("SATURDAY", 0);
				}
				if (SelectedCategory == 2) {
					DeleteScheduleByDay ("SATURDAY", 1);
				}
				if (SelectedCategory == 0) {
					DeleteScheduleByDay ("SATURDAY", 2);
				}
			};
			#endregion

			#region SundayDeleteButton_Click
			SundayDeleteButton.Click += delegate {
				if (SelectedCategory == 1) {
					DeleteScheduleByDay ("SUNDAY", 0);
				}
				if (SelectedCategory == 2) {
					DeleteScheduleByDay ("SUNDAY", 1);
				}
				if (SelectedCategory == 0) {
					DeleteScheduleByDay ("SUNDAY", 2);
				}
			};
			#endregion

			#region StaffButton_Click
			// Switches to staff rows, with blue marking the active toggle and grey the other. The
			// summary counts every loaded service, using the business's plural service alias when
			// one is set; with 3 services and no alias it reads "3 service selected". With no
			// services loaded the text is left unchanged. SetService then shows schedules for all
			// services, replacing any earlier custom selection.
			StaffButton.Click += delegate {
				StaffButton.SetTextColor(Color.ParseColor("#17a2c4"));
				ServiceButton.SetTextColor(Color.ParseColor("#85858b"));
				IsStaffLayout = true;
				if(Vm.ServiceList!=null && Vm.ServiceList.Count>0){
					if(MainApp.BusinessSetting!=null && MainApp.BusinessSetting.ServiceAlias!=null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural)){
						SelectionText.Text=Vm.ServiceList.Count + " " + MainApp.BusinessSetting.ServiceAlias.plural + " selected"; 
					}else{
						SelectionText.Text=Vm.ServiceList.Count  + " service selected"; 
					}
				}
				// IsStaffLayout must already be true here, because SetService rebuilds the pager
				// only in the staff layout.
				SetService (Vm.ServiceList);
			};
			#endregion

			#region StaffText_Click
			// Tapping the staff label behaves exactly like StaffButton; the two handlers are
			// copies and must be kept in step.
			StaffText.Click+= delegate {
				StaffButton.SetTextColor(Color.ParseColor("#17a2c4"));
				ServiceButton.SetTextColor(Color.ParseColor("#85858b"));
				IsStaffLayout = true;
				if(Vm.ServiceList!=null && Vm.ServiceList.Count>0){
					if(MainApp.BusinessSetting!=null && MainApp.BusinessSetting.ServiceAlias!=null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural)){
						SelectionText.Text=Vm.ServiceList.Count + " " + MainApp.BusinessSetting.ServiceAlias.plural + " selected"; 
					}else{
						SelectionText.Text=Vm.ServiceList.Count  + " service selected"; 
					}
				}
				SetService (Vm.ServiceList);
			};
			#endregion

			#region ServiceButton_Click
			// IsStaffLayout is cleared before SetStaff is called, because SetStaff rebuilds the
			// pager only when it is false.
			ServiceButton.Click += delegate {
				StaffButton.SetTextColor(Color.ParseColor("#85858b"));
				ServiceButton.SetTextColor(Color.ParseColor("#17a2c4"));
				IsStaffLayout = false;
				// In the service layout the rows are services shown for one staff member, and the
				// first staff member is the default; while no staff is loaded the selection is left
				// as it is.
				if(Vm.StaffList!=null && Vm.StaffList.Count>0){
					SelectionText.Text =Vm.StaffList[0].Name  ;
					SetStaff (Vm.StaffList[0]);
				}
			};
			#endregion

			#region ServiceText_Click
			// Same as the ServiceButton handler, for taps on the service label.
			ServiceText.Click+= delegate {
				StaffButton.SetTextColor(Color.ParseColor("#85858b"));
				ServiceButton.SetTextColor(Color.ParseColor("#17a2c4"));
				IsStaffLayout = false;
				if(Vm.StaffList!=null && Vm.StaffList.Count>0){
					SelectionText.Text = Vm.StaffList[0].Name ;
					SetStaff (Vm.StaffList[0]);
				}
			};
			#endregion

			#region DateText_Click
			// Opens the date picker; its OnDateSet callback reloads the irregular list for the
			// chosen date.
			DateText.Click += delegate {
				onCreateDialog ().Show ();
			};
			#endregion

			#region ChangeButton_Click
			// Opens a picker whose result arrives in OnActivityResult. In the staff layout it
			// picks services with request 4, passing the current choice as a JSON list of ids. In
			// the service layout it picks one staff member with request 3.
			ChangeButton.Click+= delegate {
				if(IsStaffLayout){
					Intent serviceSelectionIntent=new Intent(this,typeof(ServiceMultiSelectionActivity));
					serviceSelectionIntent.PutExtra("IsWorkSchedule",true);
					var SelectedServiceIdList =SelectedServiceList.Select(x=>x.Id).ToList(); 
					// An empty choice sends no ObjectString extra at all.
					if (SelectedServiceIdList != null && SelectedServiceIdList.Count > 0) {
						serviceSelectionIntent.PutExtra("ObjectString", JsonConvertionHelper.SerializeObjectOfListOfInt (SelectedServiceIdList));
					} 
					StartActivityForResult (serviceSelectionIntent,4);
				}else{
					Intent staffDetailIntent=new Intent(this,typeof(StaffDetailListActivity));
					staffDetailIntent.PutExtra("BusinessHour",true);
					StartActivityForResult (staffDetailIntent,3);
				}
			};
			#endregion

			#region IrregularChangeButton_Click
			// Uses request code 5 rather than 3, so the chosen staff member reloads the irregular
			// list instead of the regular pager.
			IrregularChangeButton.Click+=delegate {
				Intent staffDetailIntent=new Intent(this,typeof(StaffDetailListActivity));
				staffDetailIntent.PutExtra("BusinessHour",true);
				StartActivityForResult (staffDetailIntent,5);
			};
			#endregion

			#region AddScheduleButton
			// Opens the irregular-schedule editor with request code 2, whose result triggers a
			// full LoadData. Staff ids hold only SelectedStaff when its Id is non-zero, otherwise
			// every loaded staff id. Service ids always hold every loaded service, never
			// SelectedServiceList. Both are sent as JSON lists built by JsonConvertionHelper.
			AddScheduleButton.Click += delegate {
				var intent = new Intent (this, typeof(AddIrregularWorkScheduleActivity));
				
				#region Initial setting
				List<int> SelectedStaffList=new List<int>();
				if(SelectedStaff.Id!=0){
					SelectedStaffList.Add(SelectedStaff.Id);
				}else{
					if(Vm.StaffList!=null && Vm.StaffList.Count>0){
						SelectedStaffList=Vm.StaffList.Select(x=>x.Id).ToList();
					}
				}
				
				intent.PutExtra("StaffId",JsonConvertionHelper.SerializeObjectOfListOfInt(SelectedStaffList));
				
				if(Vm.ServiceList!=null && Vm.ServiceList.Count>0 ){
					List<int> SelectedServiceList=Vm.ServiceList.Select (x => x.Id).ToList();
					intent.PutExtra("ServiceId",JsonConvertionHelper.SerializeObjectOfListOfInt(SelectedServiceList));
				}
				intent.PutExtra("SecondName",SelectedStaff.Name);						
				
				#endregion
				
				StartActivityForResult (intent, 2);
			};
			#endregion

			#region BottomFloatingButton
			// Identical to the AddScheduleButton handler; keep the extras of both in step.
			BottomFloatingButton.Click+=delegate {
				var intent = new Intent (this, typeof(AddIrregularWorkScheduleActivity));
				
				#region Initial setting
				List<int> SelectedStaffList=new List<int>();
				if(SelectedStaff.Id!=0){
					SelectedStaffList.Add(SelectedStaff.Id);
				}else{
					if(Vm.StaffList!=null && Vm.StaffList.Count>0){
						SelectedStaffList=Vm.StaffList.Select(x=>x.Id).ToList();
					}
				}
				
				intent.PutExtra("StaffId",JsonConvertionHelper.SerializeObjectOfListOfInt(SelectedStaffList));
				
				if(Vm.ServiceList!=null && Vm.ServiceList.Count>0 ){
					List<int> SelectedServiceList=Vm.ServiceList.Select (x => x.Id).ToList();
					intent.PutExtra("ServiceId",JsonConvertionHelper.SerializeObjectOfListOfInt(SelectedServiceList));
				}
				intent.PutExtra("SecondName",SelectedStaff.Name);						
				
				#endregion
				
				StartActivityForResult (intent, 2);
			};
			#endregion

			#region ScheduleSpinner_ItemSelected
			// The first ItemSelected event after start only lowers IsStartActivity and starts no
			// reload. Later events store the chosen group both in Vm and in the field, then
			// rebuild the pager for it.
			ScheduleSpinner.ItemSelected += delegate(object sender, AdapterView.ItemSelectedEventArgs e) {

				if (!IsStartActivity) {
					// e.Position indexes Vm.ScheduleGroupList directly. This holds because
					// SetScheduleGroupSpinner builds the labels in that list's order.
					Vm.SelectedScheduleGroup = Vm.ScheduleGroupList [e.Position];
					SelectedScheduleGroup = Vm.ScheduleGroupList [e.Position];
					UpdateDataOnScheduleGroupChange ();
				} else {		
					IsStartActivity = false;		
				}
			};
			#endregion
		}
		#endregion

		#region SetStaff
		/// <summary>
		/// Shows regular schedules for one staff member in the service layout.
		/// Vm.FilterScheduleByDay refreshes the seven Reg_ day lists for that staff id and
		/// selection flags are cleared. The seven service adapters are rebuilt and set on the pager
		/// only when IsStaffLayout is false. The method runs on the calling thread, which for every
		/// caller here is the UI thread.
		/// </summary>
		private void SetStaff(Staff staff){
			if(SelectedScheduleGroup!=null){
				Vm.SelectedScheduleGroup=SelectedScheduleGroup;
			}
			SelectedStaff=staff;
			// Captured before the adapter swap, because setting a new adapter on a ViewPager moves
			// it back to the first page.
			var pos =viewPager.CurrentItem;

			Vm.FilterScheduleByDay (0, staff.Id);
			// Select with ToList is used for its side effect: the lambda sets IsSelected false on
			// each schedule, and ToList forces the otherwise deferred query to run. The resulting
			// list is thrown away; without ToList nothing would be cleared.
			Vm.Reg_MondayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_TuesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_WednesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_ThursdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_FridayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_SaturdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_SundayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();

			#region Reload
			//Reload
			if(!IsStaffLayout){
			// All seven must be assigned before ViewPageAdapterForService is set, since its
			// InstantiateItem reads these fields. The Sunday-first order makes no difference.
			SundayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_SundayScheduleList);
			MondayServiceScheduleAdapter= new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
			TuesdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this,Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
			WednesdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_WednesdayScheduleList);
			ThursdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_ThursdayScheduleList);
			FridayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
			SaturdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);
			viewPageAdapterForService = new ViewPageAdapterForService (this);
			// Called from the UI thread here, so RunOnUiThread runs the block at once. It hides
			// the busy overlay and returns the pager to the captured page.
			RunOnUiThread (() => {
				viewPager.Adapter=viewPageAdapterForService;
				loadingLayout.Visibility = ViewStates.Gone;
				viewPager.CurrentItem=pos;
			});
			}
			#endregion
		}
		#endregion

		#region SetService
		/// <summary>
		/// Staff-layout counterpart of SetStaff for a chosen set of services.
		/// Vm.FilterRegularScheduleForBusinessHours refreshes the Reg_ day lists for those
		/// services, and Vm.GroupRegularWorkSchedule groups each day. One
		/// CustomScheduleGroupAdapter per day is then built over the full staff list. The pager is
		/// replaced only when IsStaffLayout is true.
		/// </summary>
		private void SetService(List<Service> ServiceList){
			if(SelectedScheduleGroup!=null){
				Vm.SelectedScheduleGroup=SelectedScheduleGroup;
			}
			// Stored before filtering so the ChangeButton picker later opens with this same
			// choice.
			SelectedServiceList=ServiceList;
			int pos =viewPager.CurrentItem;
			Vm.FilterRegularScheduleForBusinessHours (ServiceList);
			Vm.Reg_MondayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_TuesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_WednesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_ThursdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_FridayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_SaturdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			Vm.Reg_SundayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
			#region Reload
			//Reload
			if(IsStaffLayout){
			MondayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_MondayScheduleList);
			TuesdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_TuesdayScheduleList);
			WednesdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_WednesdayScheduleList);
			ThursdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_ThursdayScheduleList);
			FridayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_FridayScheduleList);
			SaturdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_SaturdayScheduleList);
			SundayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_SundayScheduleList);
			
			// Rows are every loaded staff member; each row's grid then keeps only the groups that
			// belong to that member.
			SundayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this,Vm.StaffList, SundayWorkScheduleGroupList);
			MondayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this,Vm.StaffList, MondayWorkScheduleGroupList);
			TuesdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, TuesdayWorkScheduleGroupList);
			WednesdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, WednesdayWorkScheduleGroupList);
			ThursdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, ThursdayWorkScheduleGroupList);
			FridayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, FridayWorkScheduleGroupList);
			SaturdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, SaturdayWorkScheduleGroupList);
			viewPageAdapter = new ViewPageAdapter (this);
			RunOnUiThread (() => {
				viewPager.Adapter=viewPageAdapter;
				loadingLayout.Visibility = ViewStates.Gone;
				viewPager.CurrentItem=pos;
			});
			}
			#endregion
		}
		#endregion

		#region DeleteScheduleByDay
		/// <summary>
		/// Asks Vm.DeleteSchedule, on a worker thread, to delete one weekday's schedules of one
		/// type, with the staff and service arguments both 0. On success with type 0, the matching
		/// Reg_ list is emptied locally and LoadRegularScheduleData redraws that day empty without
		/// a new fetch; other types refresh nothing. On failure Vm.IntResult.Message is shown. For
		/// example, ("FRIDAY", 0) empties Reg_FridayScheduleList and redraws page 4.
		/// </summary>
		private void DeleteScheduleByDay(string weekday,int scheduleType){
				loadingLayout.Visibility = ViewStates.Visible;

				new System.Threading.Thread (new System.Threading.ThreadStart (delegate {
						var list = Vm.DeleteSchedule (0, 0, weekday, scheduleType);
						// Result handling is posted to the UI thread because it touches views and
						// the lists the adapters read.
						RunOnUiThread (() => {
								loadingLayout.Visibility = ViewStates.Gone;
								if (Vm.IntResult.IsSuccess) {
										//List Refresh
				if (weekday == "MONDAY") {
					if (scheduleType == 0) {
						Vm.Reg_MondayScheduleList.Clear();
					}
				}
				if (weekday == "TUESDAY") {
					if (scheduleType == 0) {
						Vm.Reg_TuesdayScheduleList.Clear();
					}
				}
				if (weekday == "WEDNESDAY") {
					if (scheduleType == 0) {
						Vm.Reg_WednesdayScheduleList.Clear();
					}
				}
				if (weekday == "THURSDAY") {
					if (scheduleType == 0) {
						Vm.Reg_ThursdayScheduleList.Clear();
					}
				}
				if (weekday == "FRIDAY") {
					if (scheduleType == 0) {
						Vm.Reg_FridayScheduleList.Clear();
					}
				}
				if (weekday == "SATURDAY") {
					if (scheduleType == 0) {
						Vm.Reg_SaturdayScheduleList.Clear();
					}
				}
				if (weekday == "SUNDAY") {
					if (scheduleType == 0) {
						Vm.Reg_SundayScheduleList.Clear();
					}
				}
										// Runs after the day list has been cleared, so the rebuilt
										// adapter for that day is empty.
										if (scheduleType == 0) {
												//Regular Refresh
						LoadRegularScheduleData();
										}			
								} else {
										JsonConvertionHelper.ShowAlertDialog (this, "Alert", Vm.IntResult.Message);
								}

						});
				})).Start ();
		}
		#endregion

		#region IrregularButtonClick
		/// <summary>
		/// Switches to the irregular view and loads schedules for the given date and the first
		/// staff member. It does nothing when the irregular view is already shown, so repeated taps
		/// do not refetch. The visible bars, tab colours, date row and spinner are set on the UI
		/// thread first. The fetch and adapter creation then run on a worker thread, and only
		/// setting the adapter on IrregularListView is posted back.
		/// </summary>
		private void IrregularButtonClick(DateTime date){
			
			// The date row shows a two-digit day, short month name and four-digit year.
			DateText.Text=date.ToString("dd MMM yyyy");

			if(SelectedCategory!=2){
				viewPager.Visibility=ViewStates.Gone;
				IrregularListLayout.Visibility=ViewStates.Visible;
				StaffServiceLayout.Visibility=ViewStates.Invisible;
				IrregularStaffServiceListSelectionLayout.Visibility=ViewStates.Visible;
				RegularStaffServiceListSelectionLayout.Visibility=ViewStates.Gone;
				
				
				// The irregular list always starts with the first staff member. With no staff
				// loaded, SelectedStaff keeps its previous value.
				if(Vm.StaffList!=null && Vm.StaffList.Count>0){
					SelectedStaff=Vm.StaffList[0];
					IrregularSelectionText.Text=SelectedStaff.Name;
				}

				// Regular selections are dropped when leaving the regular view.
				Vm.SelectedWorkScheduleList.Clear ();
				int pos =viewPager.CurrentItem;
				IrregularView.Visibility=ViewStates.Visible;
				RegularView.Visibility=ViewStates.Visible;
				IrregularView.SetBackgroundColor (Color.ParseColor ("#17a2c4"));
				RegularView.SetBackgroundColor (Color.ParseColor ("#f2f2f2"));
				AllView.Visibility=ViewStates.Invisible;
				DateLayout.Visibility=ViewStates.Visible;
				ScheduleSpinner.Visibility=ViewStates.Gone;
				// Set before the worker starts, so a second tap during loading finds category 2
				// and returns.
				SelectedCategory=2;
				loadingLayout.Visibility=ViewStates.Visible;

				new System.Threading.Thread (new System.Threading.ThreadStart (()=>{
					try {
						// The result is read back from Vm.IrregularWorkScheduleList. A null result
						// is replaced by an empty list so the adapter always has a list to count.
						Vm.GetIrregular (date, 0, SelectedStaff.Id, 0);
						IrregularScheduleList=Vm.IrregularWorkScheduleList;
						if (IrregularScheduleList == null) {
							IrregularScheduleList=new List<WorkSchedule>();
						}
						// The adapter gets its own copy of the list, so later Clear calls on
						// IrregularScheduleList leave the rows alone until the adapter's list is
						// replaced.
						IrregularScheduleAdapter = new CustomIrregularScheduleAdapter (this, IrregularScheduleList.ToList());
						// Both branches post the same update; the irregular list does not differ
						// between the staff and service layouts.
						if(IsStaffLayout){
							RunOnUiThread (() => {
								loadingLayout.Visibility=ViewStates.Gone;
								try{
									IrregularListView.Adapter =IrregularScheduleAdapter ;
									// The list view shows EmptyScheduleLayout in place of the rows
									// whenever the adapter has no items.
									IrregularListView.EmptyView=EmptyScheduleLayout;
								}catch{
								}

							});
						}else{
							
							RunOnUiThread (() => {
								loadingLayout.Visibility=ViewStates.Gone;
								try{
									IrregularListView.Adapter = IrregularScheduleAdapter ;
									IrregularListView.EmptyView=EmptyScheduleLayout;
								}catch{
								}

							});
						}
					}catch{
						// Any failure in the fetch hides the overlay and shows a generic alert;
						// the list keeps its previous adapter.
						RunOnUiThread(()=>{
							loadingLayout.Visibility=ViewStates.Gone;
							JsonConvertionHelper.ShowAlertDialog(this,"Alert", "Something Went Wrong...\n Try After Sometime");
						});
					}
				})).Start();
			}
		}
		#endregion
		
		#region Reload_IrregularListData
		/// <summary>
		/// Refetches the irregular list for the date and SelectedStaff without changing the view
		/// mode. It can be called from any thread because it posts every view change; its callers
		/// are LoadData, OnDateSet, OnActivityResult for request 5 and the irregular delete
		/// listener. It reuses IrregularScheduleAdapter by replacing its ScheduleList, so
		/// IrregularButtonClick must have created that adapter first. If it has not, the inner
		/// catch swallows the error and only the overlay is hidden.
		/// </summary>
		private void ReloadIrregularListData(DateTime date){
			RunOnUiThread(()=>{
				viewPager.Visibility=ViewStates.Gone;
				IrregularListLayout.Visibility=ViewStates.Visible;
				loadingLayout.Visibility=ViewStates.Visible;
			});
			new System.Threading.Thread (new System.Threading.ThreadStart (()=>{
				try {
					// The field may be the same list object as the previous
					// Vm.IrregularWorkScheduleList. The adapter holds a copy, so clearing here
					// does not change the rows shown.
					if(IrregularScheduleList!=null){
						IrregularScheduleList.Clear();
					}
					Vm.GetIrregular (date, 0, SelectedStaff.Id, 0);
					IrregularScheduleList=Vm.IrregularWorkScheduleList;
					if (IrregularScheduleList == null) {
						IrregularScheduleList=new List<WorkSchedule>();
					}
					// The snapshot is taken on the worker thread, so the UI thread receives a list
					// that no other code writes to.
					var fetchedList=IrregularScheduleList.ToList();
					RunOnUiThread (() => {
						loadingLayout.Visibility=ViewStates.Gone;
						try{
							IrregularScheduleAdapter.ScheduleList=fetchedList;
							// NotifyDataSetChanged also redraws the sticky headers, whose delete
							// buttons depend on which rows are selected.
							IrregularScheduleAdapter.NotifyDataSetChanged();
							}catch{
						}

					});
				}catch{
					RunOnUiThread(()=>{
						loadingLayout.Visibility=ViewStates.Gone;
						JsonConvertionHelper.ShowAlertDialog(this,"Alert", "Something Went Wrong...\n Try After Sometime");
					});
				}
			})).Start();
		}
		#endregion

		#region RegularButtonClick
		/// <summary>
		/// Returns to the regular pager from the irregular view, doing nothing when it is already
		/// shown. It resets the weekday labels, tab colours and spinner, and makes the first staff
		/// member current. On a worker thread it then rebuilds the seven adapters from the Reg_
		/// lists Vm already holds, without refetching, and restores the page on the UI thread.
		/// </summary>
		private void RegularButtonClick(){
			if (SelectedCategory != 1) {
				viewPager.Visibility=ViewStates.Visible;
				IrregularListLayout.Visibility=ViewStates.Gone;
				StaffServiceLayout.Visibility=ViewStates.Visible;
				IrregularStaffServiceListSelectionLayout.Visibility=ViewStates.Gone;
				RegularStaffServiceListSelectionLayout.Visibility=ViewStates.Visible;
			FillRegularHeaderList();
			Vm.SelectedWorkScheduleList.Clear ();
			// Captured on the UI thread before the adapter swap resets the pager to page 0.
			int pos =viewPager.CurrentItem;
				IrregularView.Visibility=ViewStates.Visible;
				RegularView.Visibility=ViewStates.Visible;
				IrregularView.SetBackgroundColor (Color.ParseColor ("#f2f2f2"));
				RegularView.SetBackgroundColor (Color.ParseColor ("#17a2c4"));
				AllView.Visibility=ViewStates.Invisible;
				DateLayout.Visibility=ViewStates.Invisible;
				ScheduleSpinner.Visibility=ViewStates.Visible;
				SelectedCategory = 1;
					if(Vm.StaffList!=null && Vm.StaffList.Count>0){
						SelectedStaff=Vm.StaffList[0];
					}
			loadingLayout.Visibility=ViewStates.Visible;
			new System.Threading.Thread (new System.Threading.ThreadStart (delegate {
					try{
						// Selection flags are cleared with the same Select and ToList idiom as in
						// SetStaff.
						Vm.Reg_MondayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
						Vm.Reg_TuesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
						Vm.Reg_WednesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
						Vm.Reg_ThursdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
						Vm.Reg_FridayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
						Vm.Reg_SaturdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
						Vm.Reg_SundayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
				
				// In the staff layout the method ends at the return below; the service-row rebuild
				// that follows runs only when IsStaffLayout is false.
				if(IsStaffLayout){
					MondayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_MondayScheduleList);
					TuesdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_TuesdayScheduleList);
					WednesdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_WednesdayScheduleList);
					ThursdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_ThursdayScheduleList);
					FridayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_FridayScheduleList);
					SaturdayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_SaturdayScheduleList);
					SundayWorkScheduleGroupList=Vm.GroupRegularWorkSchedule (Vm.Reg_SundayScheduleList);
					SundayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this,Vm.StaffList, SundayWorkScheduleGroupList);
					MondayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this,Vm.StaffList, MondayWorkScheduleGroupList);
					TuesdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, TuesdayWorkScheduleGroupList);
					WednesdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, WednesdayWorkScheduleGroupList);
					ThursdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, ThursdayWorkScheduleGroupList);
					FridayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, FridayWorkScheduleGroupList);
					SaturdayScheduleGroupAdapter  = new CustomScheduleGroupAdapter (this,Vm.StaffList, SaturdayWorkScheduleGroupList);
					viewPageAdapter = new ViewPageAdapter (this);
					RunOnUiThread (() => {
									loadingLayout.Visibility=ViewStates.Gone;
									try{
											viewPager.Adapter=viewPageAdapter;
											viewPager.CurrentItem=pos;
									}catch{
									}
							});
					return;
				}
						SundayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_SundayScheduleList);
						MondayServiceScheduleAdapter= new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
						TuesdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this,Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
						WednesdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_WednesdayScheduleList);
						ThursdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_ThursdayScheduleList);
						FridayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
						SaturdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);
						viewPageAdapterForService = new ViewPageAdapterForService (this);
						RunOnUiThread (() => {
							loadingLayout.Visibility=ViewStates.Gone;
							try{
							viewPager.Adapter=viewPageAdapterForService;
							viewPager.CurrentItem=pos;
							}catch{
							}
						});
					}catch{
						// Any failure while grouping or building adapters hides the overlay and
						// shows a generic alert; the pager keeps its old adapter.
						RunOnUiThread(()=>{
							loadingLayout.Visibility=ViewStates.Gone;
							JsonConvertionHelper.ShowAlertDialog(this,"Alert", "Something Went Wrong...\n Try After Sometime");
						});
					}
			})).Start ();
			}
		}
		#endregion
		
		#region FillRegularHeaderList
		/// <summary>
		/// Resets the seven DayLabel children to fixed uppercase weekday names. The order of these
		/// assignments does not matter, only the order of the children in the layout.
		/// </summary>
		private void FillRegularHeaderList(){
			SundayLabel.Text="SUNDAY";
			MondayLabel.Text="MONDAY";
			TuesdayLabel.Text="TUESDAY";
			WednesdayLabel.Text="WEDNESDAY";
			ThursdayLabel.Text="THURSDAY";
			FridayLabel.Text="FRIDAY";
			SaturdayLabel.Text="SATURDAY";
		}
		#endregion

		#region LoadRegularScheduleData
		/// <summary>
		/// Rebuilds the pager from Vm's current Reg_ lists without fetching or filtering, and
		/// forces the regular category. DeleteScheduleByDay uses it after a day's list has been
		/// cleared. Grouping and adapter creation run on a worker thread, and the page captured
		/// first is restored after the swap.
		/// </summary>
		private void LoadRegularScheduleData(){
				int pos = viewPager.CurrentItem;
				
				SelectedCategory = 1;
				Vm.SelectedWorkScheduleList.Clear ();
				loadingLayout.Visibility=ViewStates.Visible;

				new System.Threading.Thread (new System.Threading.ThreadStart (delegate {
						if (IsStaffLayout) {
								MondayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_MondayScheduleList);
								TuesdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_TuesdayScheduleList);
								WednesdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_WednesdayScheduleList);
								ThursdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_ThursdayScheduleList);
								FridayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_FridayScheduleList);
								SaturdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_SaturdayScheduleList);
								SundayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_SundayScheduleList);

								SundayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, SundayWorkScheduleGroupList);
								MondayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, MondayWorkScheduleGroupList);
								TuesdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, TuesdayWorkScheduleGroupList);
								WednesdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, WednesdayWorkScheduleGroupList);
								ThursdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, ThursdayWorkScheduleGroupList);
								FridayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, FridayWorkScheduleGroupList);
								SaturdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, SaturdayWorkScheduleGroupList);
								viewPageAdapter = new ViewPageAdapter (this);

								RunOnUiThread (() => {
										loadingLayout.Visibility = ViewStates.Gone;
										try{
												viewPager.Adapter = viewPageAdapter;
												viewPager.CurrentItem = pos;
										}catch{
										}

								});
								return;
						}
						
						//Reload
						SundayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_SundayScheduleList);
						MondayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
						TuesdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
						WednesdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_WednesdayScheduleList);
						ThursdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_ThursdayScheduleList);
						FridayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
						SaturdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);
						viewPageAdapterForService = new ViewPageAdapterForService (this);
						RunOnUiThread (() => {		
				loadingLayout.Visibility=ViewStates.Gone;
				try{
											viewPager.Adapter = viewPageAdapterForService;
											viewPager.CurrentItem = pos;
				}catch{
				}
						});
				})).Start ();
		}
		#endregion
		
		#region GetItem
		/// <summary>
		/// Returns the page that is the given number of steps from the current one. The result is
		/// not bounded here; the ViewPager clamps it.
		/// </summary>
		private int GetItem(int i){
			return viewPager.CurrentItem+i;
		}
		#endregion
		
		#region onCreateDialog
		/// <summary>
		/// Builds a non-cancelable date picker starting at today's date, not at
		/// SelectedIrregularDate. The month is passed minus one because the Android date picker
		/// counts months from 0, so March is passed as 2. The transparent background and empty
		/// title leave only the picker. This is not an Android override; DateText's click handler
		/// calls it directly.
		/// </summary>
		protected Dialog onCreateDialog(){
				Android.App.DatePickerDialog builder = new Android.App.DatePickerDialog (this, Android.Resource.Style.ThemeHoloLightDialog,
						                                 new EventHandler<DatePickerDialog.DateSetEventArgs> (OnDateSet), DateTime.Now.Year, (DateTime.Now.Month - 1), DateTime.Now.Day);
				builder.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
				builder.SetCancelable (false);
				builder.SetTitle("");
				return builder;
		}
		#endregion
		
		#region OnDateSet
		/// <summary>
		/// e.Date already holds the chosen day as a DateTime, so no month adjustment is needed on
		/// the way back.
		/// </summary>
		private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e){
			SelectedIrregularDate=e.Date;
			DateText.Text=e.Date.ToString("dd MMM yyyy");
			ReloadIrregularListData(e.Date);
		}
		#endregion
		
		#region LoadData
		/// <summary>
		/// Starts a load only when InternetConnectionDetector reports a connection; otherwise an
		/// alert is shown and the overlay is not shown. In the irregular view it hands off to
		/// ReloadIrregularListData. Otherwise it fetches everything with Vm.GetWorkScheduleBatch,
		/// rebuilds the spinner and re-applies the chosen group. It then either builds the pager on
		/// the first load or only re-selects the spinner entry on later loads.
		/// </summary>
		private void LoadData(){
				InternetConnectionDetector icd = new InternetConnectionDetector (Application.Context);
				Boolean isInternetPresent = icd.isConnectingToInternet ();
				if (isInternetPresent) {
						loadingLayout.Visibility = ViewStates.Visible;
						new System.Threading.Thread (new System.Threading.ThreadStart (() => {
						       

								try {
										// ReloadIrregularListData starts its own worker, so in
										// this case this worker ends almost at once.
										if (SelectedCategory == 2) {
												ReloadIrregularListData (SelectedIrregularDate);
										} else {
												// The code below reads the staff, service, group and
												// Reg_ lists that Vm holds after this call.
												Vm.GetWorkScheduleBatch (0, 0, SQLiteConnection.ConnectionString (), false, false);
												SetScheduleGroupSpinner ();
												// Re-applied after the batch so a reload keeps the
												// group the user picked in the spinner.
												if (SelectedScheduleGroup != null) {
														Vm.SelectedScheduleGroup = SelectedScheduleGroup;
												}
												if (IsStartActivity) {
														LoadListDropDown ();
												} else {
														// Later loads only re-select the spinner entry. Any
														// pager redraw is left to the spinner's ItemSelected
														// handler, which calls
														// UpdateDataOnScheduleGroupChange now that
														// IsStartActivity is false.
														ReloadListDropDown ();
												}
										}
								} catch {
										RunOnUiThread (() => {
												loadingLayout.Visibility = ViewStates.Gone;
												JsonConvertionHelper.ShowAlertDialog (this, "Alert", "Something Went Wrong...\n Try After Sometime");
										});
								}
						})).Start ();
				} else {
						JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
				}
		}
		#endregion
		
		#region SetScheduleGroupSpinner
		/// <summary>
		/// Rebuilds the spinner items from Vm.ScheduleGroupList. Each label is the group name
		/// followed by its start and end dates in parentheses, each as a two-digit day, short month
		/// and two-digit year. A null group list gives an empty spinner. The adapter is built on
		/// the calling worker thread and only assigned to the spinner on the UI thread.
		/// </summary>
		private void SetScheduleGroupSpinner(){
				ScheduleTypeList = new List<string> ();
				if (Vm.ScheduleGroupList != null) {
						// This label format must match the one LoadListDropDown and
						// ReloadListDropDown rebuild for IndexOf, or the lookup returns -1.
						foreach (var client in Vm.ScheduleGroupList) {
								ScheduleTypeList.Add (client.Name + " (" + client.StartDate.ToString ("dd MMM yy") + " - " + client.EndDate.ToString ("dd MMM yy") + ")");
						}
				}
				
				ArrayAdapter<string> adapter = new ArrayAdapter<string> (this,
						                               	Resource.Layout.CustomSpinnerItem, 
						                               	Resource.Id.textWrapper,
						                               	ScheduleTypeList);
				
				RunOnUiThread (() => {
						ScheduleSpinner.Adapter = adapter;
				});
		}
		#endregion
		
		#region Initial_settings
		/// <summary>
		/// Sets the starting state before OnCreate loads anything: staff layout, regular category,
		/// page 0 and today's irregular date. It creates empty lists for every collection the UI
		/// reads before the first fetch, including those inside Vm, so early Count checks find
		/// empty lists rather than null. It then finds every view and sets fonts, colours and the
		/// business's aliases.
		/// </summary>
		private void InitializeComponents () {
				IsStaffLayout = true;
				LastScrollPosition = 0;
				SelectedCategory = 1;
				PageIndex=0;
				
				SelectedIrregularDate=DateTime.Today;
				IrregularScheduleList=new List<WorkSchedule>();
				SelectedWorkScheduleGroupList=new List<WorkScheduleGroup>();
				
				MondayWorkScheduleGroupList=new List<WorkScheduleGroup>();
				TuesdayWorkScheduleGroupList=new List<WorkScheduleGroup>();
				WednesdayWorkScheduleGroupList=new List<WorkScheduleGroup>();
				ThursdayWorkScheduleGroupList=new List<WorkScheduleGroup>();
				FridayWorkScheduleGroupList=new List<WorkScheduleGroup>();
				SaturdayWorkScheduleGroupList=new List<WorkScheduleGroup>();
				SundayWorkScheduleGroupList=new List<WorkScheduleGroup>();
				
				// A fresh view model for each activity instance; LoadData fills its lists.
				Vm = new WorkScheduleViewModel ();
				Vm.StaffList = new List<Staff>();
				Vm.ScheduleGroupList = new List<ScheduleGroup>();
				Vm.SelectedWorkScheduleList = new List<WorkSchedule> ();

				// An empty Staff, so AddScheduleButton and the irregular fetch can read
				// SelectedStaff before any staff member is loaded.
				SelectedStaff=new Staff();
				SelectedServiceList=new List<Service>();

				CurrentScheduleLayout=FindViewById<RelativeLayout>(Resource.Id.currentScheduleLayout);

				loadingLayout = FindViewById <RelativeLayout> (Resource.Id.loadingLayout);
				RelativeLayout ShowSearch = FindViewById <RelativeLayout> (Resource.Id.searchbrand);
				ShowSearch.SetBackgroundColor(Color.Transparent);

				DateLayout=FindViewById<LinearLayout>(Resource.Id.dateLayout);
				// The date row belongs to the irregular view, which is not shown at start.
				DateLayout.Visibility=ViewStates.Invisible;

				RegularLayout=FindViewById<LinearLayout>(Resource.Id.regularLayout);
				IrregularLayout=FindViewById<LinearLayout>(Resource.Id.irregularLayout);
				AllLayout=FindViewById<LinearLayout>(Resource.Id.allLayout);

				StaffServiceLayout=FindViewById<LinearLayout>(Resource.Id.parentStaffServiceLayout);
				StaffServiceListSelectionLayout=FindViewById<LinearLayout>(Resource.Id.staffServiceListParentSelectionLayout);

				RegularStaffServiceListSelectionLayout=FindViewById<RelativeLayout>(Resource.Id.regularStaffServiceListSelectionLayout);
				IrregularStaffServiceListSelectionLayout=FindViewById<RelativeLayout>(Resource.Id.irregularStaffServiceListSelectionLayout);
				// The irregular selection bar stays hidden until IrregularButtonClick shows it.
				IrregularStaffServiceListSelectionLayout.Visibility=ViewStates.Gone;

				ScheduleDownArrow = FindViewById <TextView> (Resource.Id.scheduleDownArrow);

				CurrentScheduleText = FindViewById <TextView> (Resource.Id.currentScheduleText);

				DateText = FindViewById <TextView> (Resource.Id.dateText);
				DateText.Text=DateTime.Today.ToString("dd MMM yyyy");

				RegularView = FindViewById <View> (Resource.Id.regularView);
				IrregularView = FindViewById <View> (Resource.Id.irregularView);
				AllView = FindViewById <View> (Resource.Id.allView);

				IrregularButton = FindViewById <Button> (Resource.Id.irregularButton);
				RegularButton = FindViewById <Button> (Resource.Id.regularButton);
				AllButton = FindViewById <Button> (Resource.Id.allButton);

				LeftArrow = FindViewById <Button> (Resource.Id.leftArrow);
				RightArrow = FindViewById <Button> (Resource.Id.rightArrow);

				// The icomoon glyph font is used for the arrows, toggle buttons, back button and
				// delete buttons; each call loads its own Typeface from the assets.
				LeftArrow.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				RightArrow.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");

				StaffButton = FindViewById <Button> (Resource.Id.staffButton);
				ServiceButton = FindViewById <Button> (Resource.Id.serviceButton);
				StaffButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				ServiceButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				// The staff toggle starts highlighted because IsStaffLayout starts true.
				StaffButton.SetTextColor(Color.ParseColor ("#17a2c4"));
				ServiceButton.SetTextColor(Color.ParseColor ("#85858b"));
				IsStaffLayout = true;

				MondayDeleteButton = FindViewById <Button> (Resource.Id.mondayDeleteButton);
				TuesdayDeleteButton = FindViewById <Button> (Resource.Id.tuesdayDeleteButton);
				WednesdayDeleteButton = FindViewById <Button> (Resource.Id.wednesdayDeleteButton);
				ThursdayDeleteButton = FindViewById <Button> (Resource.Id.thursdayDeleteButton);
				FridayDeleteButton = FindViewById <Button> (Resource.Id.fridayDeleteButton);
				SaturdayDeleteButton = FindViewById <Button> (Resource.Id.saturdayDeleteButton);
				SundayDeleteButton = FindViewById <Button> (Resource.Id.sundayDeleteButton);

				ChangeButton=FindViewById<Button>(Resource.Id.changeButton);
				IrregularChangeButton=FindViewById<Button>(Resource.Id.irregularChangeButton);

				MondayLabel=FindViewById<TextView>(Resource.Id.mondayLabel);
				SundayLabel=FindViewById<TextView>(Resource.Id.sundayLabel);
				SaturdayLabel=FindViewById<TextView>(Resource.Id.saturdayLabel);
				FridayLabel=FindViewById<TextView>(Resource.Id.fridayLabel);
				ThursdayLabel=FindViewById<TextView>(Resource.Id.thursdayLabel);
				WednesdayLabel=FindViewById<TextView>(Resource.Id.wednesdayLabel);
				TuesdayLabel=FindViewById<TextView>(Resource.Id.tuesdayLabel);
				StaffText=FindViewById<TextView>(Resource.Id.staffText);
				ServiceText=FindViewById<TextView>(Resource.Id.serviceText);

				SelectionText=FindViewById<TextView>(Resource.Id.selectionText);
				IrregularSelectionText=FindViewById<TextView>(Resource.Id.irregularSelectionText);

				ScheduleSpinner = FindViewById <Spinner> (Resource.Id.scheduleSpinner);
				ScheduleSpinner.Prompt = "Schedule";

				viewPager = (ViewPager)FindViewById (Resource.Id.viewPager);
				// With seven pages and a limit of seven, every page is kept once created. None is
				// destroyed while swiping, and the day ListView fields stay attached.
				viewPager.OffscreenPageLimit = 7;
				viewPager.CurrentItem=0;

				DayLabel = (ViewAnimator)FindViewById<ViewAnimator> (Resource.Id.dayLabel);

				backButton = FindViewById <Button> (Resource.Id.backButton);

				backButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");

				MondayDeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				TuesdayDeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				WednesdayDeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				ThursdayDeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				SaturdayDeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				FridayDeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				SundayDeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
				ScheduleDownArrow.Typeface=font;
				// Window.SetStatusBarColor exists only from Android 5.0 (API 21), hence the guard.
				if (MainApp.IsLollipop) {
						Window.SetStatusBarColor (Color.ParseColor ("#bfbfbf"));
				}

				IrregularListLayout=FindViewById<RelativeLayout>(Resource.Id.irregularListLayout);
				IrregularListView=FindViewById<StickyListHeadersListView>(Resource.Id.irregularListView);
				EmptyScheduleLayout=FindViewById<RelativeLayout>(Resource.Id.emptyScheduleLayout);
				// Stays hidden until IrregularListView uses it as its empty view.
				EmptyScheduleLayout.Visibility=ViewStates.Gone;
				ScheduleSpinner.Visibility=ViewStates.Visible;
				AddScheduleButton=FindViewById<Button>(Resource.Id.addScheduleButton);
				BottomFloatingButton=FindViewById<Button>(Resource.Id.bottomButton);
				// When the business sets its own names for services and staff, they replace the
				// default toggle labels.
				if(MainApp.BusinessSetting!=null && MainApp.BusinessSetting.ServiceAlias!=null && !string.IsNullOrEmpty( MainApp.BusinessSetting.ServiceAlias.singular)){
					ServiceText.Text= MainApp.BusinessSetting.ServiceAlias.singular;
				}
				if(MainApp.BusinessSetting!=null && MainApp.BusinessSetting.StaffAlias!=null && !string.IsNullOrEmpty( MainApp.BusinessSetting.StaffAlias.singular)){
					StaffText.Text= MainApp.BusinessSetting.StaffAlias.singular;
				}
		}
		#endregion
		
		#region LoadListDropDown
		/// <summary>
		/// First-load path, called from LoadData's worker thread. It makes the first staff member
		/// and all services current, and posts the spinner selection for Vm.SelectedScheduleGroup.
		/// It then clears selection flags, builds the adapters for the current layout, and posts
		/// the new pager adapter and the summary text. The pager starts at page 0, so no position
		/// is restored.
		/// </summary>
		private void LoadListDropDown(){
			if (Vm.StaffList != null && Vm.StaffList.Count > 0) {
				SelectedStaff = Vm.StaffList [0];
			}
			if(Vm.ServiceList!=null && Vm.ServiceList.Count>0){
				SelectedServiceList=Vm.ServiceList;
			}
				RunOnUiThread(()=>{
					// Finds the spinner position by rebuilding the group's label exactly as
					// SetScheduleGroupSpinner built it. Vm.SelectedScheduleGroup must be set by
					// this point.
					int positionIndex = ScheduleTypeList.IndexOf (Vm.SelectedScheduleGroup.Name + " (" + Vm.SelectedScheduleGroup.StartDate.ToString ("dd MMM yy") + " - " + Vm.SelectedScheduleGroup.EndDate.ToString ("dd MMM yy") + ")");
					ScheduleSpinner.SetSelection (positionIndex);
				});

				Vm.Reg_MondayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
				Vm.Reg_TuesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
				Vm.Reg_WednesdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
				Vm.Reg_ThursdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
				Vm.Reg_FridayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
				Vm.Reg_SaturdayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();
				Vm.Reg_SundayScheduleList.Select (c => {c.IsSelected=false ; return c;}).ToList ();

				if (IsStaffLayout) {

						MondayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_MondayScheduleList);
						TuesdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_TuesdayScheduleList);
						WednesdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_WednesdayScheduleList);
						ThursdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_ThursdayScheduleList);
						FridayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_FridayScheduleList);
						SaturdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_SaturdayScheduleList);
						SundayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_SundayScheduleList);

						SundayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, SundayWorkScheduleGroupList);
						MondayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, MondayWorkScheduleGroupList);
						TuesdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, TuesdayWorkScheduleGroupList);
						WednesdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, WednesdayWorkScheduleGroupList);
						ThursdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, ThursdayWorkScheduleGroupList);
						FridayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, FridayWorkScheduleGroupList);
						SaturdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, SaturdayWorkScheduleGroupList);

						viewPageAdapter = new ViewPageAdapter (this);
			// The summary counts every loaded service, matching the service selection made above.
			RunOnUiThread (() => {
							viewPager.Adapter=viewPageAdapter;
							loadingLayout.Visibility = ViewStates.Gone;
							if(Vm.ServiceList!=null && Vm.ServiceList.Count>0){
								if(MainApp.BusinessSetting!=null && MainApp.BusinessSetting.ServiceAlias!=null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural)){
									SelectionText.Text=Vm.ServiceList.Count + " " + MainApp.BusinessSetting.ServiceAlias.plural + " selected"; 
								}else{
									SelectionText.Text=Vm.ServiceList.Count  + " service selected"; 
								}
							}
			});
					// The staff layout is complete here; the service-row setup below runs only
					// when IsStaffLayout is false.
					return;
				}
				SundayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_SundayScheduleList);
				MondayServiceScheduleAdapter= new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
				TuesdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this,Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
				WednesdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_WednesdayScheduleList);
				ThursdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList,Vm.Reg_ThursdayScheduleList);
				FridayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
				SaturdayServiceScheduleAdapter  = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);
				viewPageAdapterForService = new ViewPageAdapterForService (this);
				RunOnUiThread (() => {
						viewPager.Adapter=viewPageAdapterForService;
			loadingLayout.Visibility = ViewStates.Gone;
			// In the service layout the summary shows the first staff member, who was made current
			// above.
			if(Vm.StaffList!=null && Vm.StaffList.Count>0){
			SelectionText.Text=Vm.StaffList[0].Name;
			}
			});
		}
		#endregion
		
		#region ReloadListDropDown
		/// <summary>
		/// Later-load path from LoadData. It resets the current staff and services like
		/// LoadListDropDown, but only posts the spinner selection. It builds no adapters and does
		/// not hide the busy overlay itself.
		/// </summary>
		private void ReloadListDropDown(){
			if (Vm.StaffList != null && Vm.StaffList.Count > 0) {
				SelectedStaff = Vm.StaffList [0];
			}
			if(Vm.ServiceList!=null && Vm.ServiceList.Count>0){
				SelectedServiceList=Vm.ServiceList;
			}
				RunOnUiThread(()=>{
						int positionIndex = ScheduleTypeList.IndexOf (Vm.SelectedScheduleGroup.Name + " (" + Vm.SelectedScheduleGroup.StartDate.ToString ("dd MMM yy") + " - " + Vm.SelectedScheduleGroup.EndDate.ToString ("dd MMM yy") + ")");
						ScheduleSpinner.SetSelection (positionIndex);
		});
		}
		#endregion

		#region UpdateDataOnScheduleGroupChange
		/// <summary>
		/// Refreshes the pager after the spinner picks another schedule group. On a worker thread
		/// it re-filters the Reg_ lists, for every loaded service in the staff layout or for
		/// SelectedStaff in the service layout. It then clears selection flags, rebuilds the seven
		/// adapters for the current layout and restores the page on the UI thread. Any failure
		/// hides the overlay and shows a generic alert.
		/// </summary>
		private void UpdateDataOnScheduleGroupChange(){
			int pos = viewPager.CurrentItem;
			SelectedCategory = 1;
			Vm.SelectedWorkScheduleList.Clear ();
			loadingLayout.Visibility = ViewStates.Visible;

			new System.Threading.Thread (new System.Threading.ThreadStart (delegate {
				try{
					if (IsStaffLayout) {
						// Filters with every loaded service, not with SelectedServiceList.
						Vm.FilterRegularScheduleForBusinessHours (Vm.ServiceList);
					} else {
						Vm.FilterScheduleByDay (0, SelectedStaff.Id);
					}

					// The seven day lists in pager order. ForEach clears the flags directly, with
					// the same effect as the Select and ToList idiom used elsewhere.
					var dayScheduleLists = new List<List<WorkSchedule>> {
						Vm.Reg_MondayScheduleList, Vm.Reg_TuesdayScheduleList, Vm.Reg_WednesdayScheduleList, Vm.Reg_ThursdayScheduleList,
						Vm.Reg_FridayScheduleList, Vm.Reg_SaturdayScheduleList, Vm.Reg_SundayScheduleList
					};
					foreach (var dayScheduleList in dayScheduleLists) {
						dayScheduleList.ForEach (c => c.IsSelected = false);
					}

					if (IsStaffLayout) {
						MondayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_MondayScheduleList);
						TuesdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_TuesdayScheduleList);
						WednesdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_WednesdayScheduleList);
						ThursdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_ThursdayScheduleList);
						FridayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_FridayScheduleList);
						SaturdayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_SaturdayScheduleList);
						SundayWorkScheduleGroupList = Vm.GroupRegularWorkSchedule (Vm.Reg_SundayScheduleList);

						SundayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, SundayWorkScheduleGroupList);
						MondayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, MondayWorkScheduleGroupList);
						TuesdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, TuesdayWorkScheduleGroupList);
						WednesdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, WednesdayWorkScheduleGroupList);
						ThursdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, ThursdayWorkScheduleGroupList);
						FridayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, FridayWorkScheduleGroupList);
						SaturdayScheduleGroupAdapter = new CustomScheduleGroupAdapter (this, Vm.StaffList, SaturdayWorkScheduleGroupList);
						viewPageAdapter = new ViewPageAdapter (this);

						RunOnUiThread (() => {
							loadingLayout.Visibility = ViewStates.Gone;
							try{
								viewPager.Adapter = viewPageAdapter;
								viewPager.CurrentItem = pos;
							}catch{
							}
						});
					} else {
						SundayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_SundayScheduleList);
						MondayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_MondayScheduleList);
						TuesdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_TuesdayScheduleList);
						WednesdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_WednesdayScheduleList);
						ThursdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_ThursdayScheduleList);
						FridayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_FridayScheduleList);
						SaturdayServiceScheduleAdapter = new CustomServiceScheduleAdapter (this, Vm.ServiceList, Vm.Reg_SaturdayScheduleList);
						viewPageAdapterForService = new ViewPageAdapterForService (this);

						RunOnUiThread (() => {
							loadingLayout.Visibility = ViewStates.Gone;
							try{
								viewPager.Adapter = viewPageAdapterForService;
								viewPager.CurrentItem = pos;
							}catch{
							}
						});
					}
				}catch{
					RunOnUiThread(()=>{
						loadingLayout.Visibility=ViewStates.Gone;
						JsonConvertionHelper.ShowAlertDialog(this,"Alert", "Something Went Wrong...\n Try After Sometime");
					});
				}
			})).Start ();
		}
		#endregion

		#region OnActivityResult
		/// <summary>
		/// Only Result.Ok is handled; a cancelled child leaves the screen untouched. Requests 1
		/// (from AddSchedule in the regular view) and 2 (from the irregular editors) both reload
		/// everything. Request 3 returns a staff member for the service layout, 4 a service choice
		/// for the staff layout, and 5 a staff member for the irregular list; results 3 to 5 must
		/// carry data.
		/// </summary>
		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			if (resultCode == Result.Ok) {
				if (requestCode == 1 || requestCode == 2) {
					// Lowered so LoadData takes the reload path and later spinner selections are
					// acted on.
					IsStartActivity = false;
					LoadData ();
				}
				if (requestCode == 3 && data != null) {
					var staffObject = data.GetStringExtra ("StaffObject");
					if (!string.IsNullOrEmpty (staffObject)) {
						// The staff member arrives as a JSON string under "StaffObject".
						var staff = JsonConvertionHelper.DeserializeObjectOfStaff (staffObject);
						SelectionText.Text = staff.Name;
						SetStaff (staff);
					}
				}
				if (requestCode == 4 && data != null) {
					var objectString = data.GetStringExtra ("ObjectString");
					if (!string.IsNullOrEmpty (objectString)) {
						// The service choice arrives as a serialized ServiceSearchViewModel. An
						// empty selection leaves the summary text unchanged but is still passed on
						// to SetService.
						ServiceSearchViewModel serviceSearch = JsonConvertionHelper.DeserializeObjectOfServiceSearchViewModel (objectString);
						if (serviceSearch.ServiceSelectedList != null && serviceSearch.ServiceSelectedList.Count > 0) {
							if(MainApp.BusinessSetting!=null && MainApp.BusinessSetting.ServiceAlias!=null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.plural)){
								SelectionText.Text = serviceSearch.ServiceSelectedList.Count + " " + MainApp.BusinessSetting.ServiceAlias.plural + " selected";
							}else{
								SelectionText.Text = serviceSearch.ServiceSelectedList.Count + " service selected";
							}
						}
						SetService (serviceSearch.ServiceSelectedList);
					}
				}
				if (requestCode == 5 && data != null) {
					var staffObject = data.GetStringExtra ("StaffObject");
					if (!string.IsNullOrEmpty (staffObject)) {
						var staff = JsonConvertionHelper.DeserializeObjectOfStaff (staffObject);
						// Only the irregular list is reloaded, for the date already picked; the
						// regular pager is not touched.
						SelectedStaff = staff;
						IrregularSelectionText.Text = staff.Name;
						ReloadIrregularListData (SelectedIrregularDate);
					}
				}
			}
		}
		#endregion

				#region InnerClass

				/// <summary>
				/// View factory for a ViewSwitcher that makes centred teal 14sp labels. Each
				/// MakeView call returns a new TextView built on the application context.
				/// </summary>
				private class Factory : Java.Lang.Object, ViewSwitcher.IViewFactory
				{
						public View MakeView()
						{
								var textView = new TextView(Application.Context);
								textView.SetTextColor(Color.ParseColor("#17a2c4"));
								textView.TextSize = 14;
								textView.Gravity = GravityFlags.Center;
				return textView;
				}
				}

				/// <summary>
				/// Select-all toggle for one service row in the service layout. If every schedule
				/// in the row is selected, all are cleared, the button is hidden and their ids are
				/// removed from Vm.SelectedWorkScheduleList. Otherwise all are selected, the button
				/// shows "Unselect" and schedules not yet in that list are added. The shared list
				/// is only updated in the regular category, and an empty row counts as all
				/// selected, so it takes the clearing branch.
				/// </summary>
				private class SelectAllSchedule:Java.Lang.Object,View.IOnClickListener
				{
						private CustomAdapterForBusinessHour adapter;
						private BusinessHourActivity activity;
						private Button SelectAllButton;
						private List<WorkSchedule> ScheduleList;

						public SelectAllSchedule(CustomAdapterForBusinessHour adapter,BusinessHourActivity activity, Button SelectAllButton, List<WorkSchedule> ScheduleList)
						{
								this.adapter = adapter;
								this.activity=activity;
								this.SelectAllButton = SelectAllButton;
								this.ScheduleList = ScheduleList;
						}
			public void OnClick(View v) {
								// The clicked view is this row's select-all button, so the local
								// variable shadows the field with the same button.
								Button SelectAllButton = (Button)v;
								if (ScheduleList.All (x => x.IsSelected == true)) {
										// The schedule objects are shared with the grid adapter,
										// so setting IsSelected here is what the redraw shows. The
										// new list only replaces this listener's own reference.
										ScheduleList = ScheduleList.Select (code => {
												code.IsSelected = false;
												return code;
										}).ToList ();
			adapter.NotifyDataSetChanged ();
										SelectAllButton.SetTextColor (Color.ParseColor ("#dfdfdf"));
										SelectAllButton.Visibility = ViewStates.Gone;
										if (activity.SelectedCategory == 1) {
												// Removal is by Id, so every entry in the shared
												// list with one of these ids goes, even a different
												// object with the same Id. For example, a row
												// holding ids 4 and 9 removes all selected entries
												// with Id 4 or 9.
												var RemoveList = ScheduleList.Where (x => activity.Vm.SelectedWorkScheduleList.Contains (x)).Select (x => x.Id).ToList ();
												if (RemoveList.Count > 0) {
														activity.Vm.SelectedWorkScheduleList.RemoveAll (x => RemoveList.Contains (x.Id));
												}
										}
										SelectAllButton.Text = "Select All";
								} else {
										ScheduleList = ScheduleList.Select (code => {
												code.IsSelected = true;
												return code;
										}).ToList ();
										adapter.NotifyDataSetChanged ();
				SelectAllButton.SetTextColor (Color.ParseColor ("#17a2c4"));
										SelectAllButton.Visibility = ViewStates.Visible;
										if (activity.SelectedCategory == 1) {
												// Contains compares by WorkSchedule equality, so a
												// schedule already in the shared list is not added
												// twice.
												var InsertList = ScheduleList.Where (x => !activity.Vm.SelectedWorkScheduleList.Contains (x)).Select (x => x).ToList ();
												if (InsertList.Count > 0) {
														activity.Vm.SelectedWorkScheduleList.AddRange (InsertList);
												}
										}
										SelectAllButton.Text = "Unselect";
								}
				}
		}

				/// <summary>
				/// Staff-layout counterpart of SelectAllSchedule. It toggles the groups in one
				/// staff row and keeps activity.SelectedWorkScheduleGroupList in step, with the
				/// same rules for an empty row and the regular category.
				/// </summary>
				private class SelectAllScheduleForGroup:Java.Lang.Object,View.IOnClickListener
				{
						private CustomAdapterForBusinessHourForStaffView adapter;
						private BusinessHourActivity activity;
						private Button SelectAllButton;
						private List<WorkScheduleGroup> ScheduleList;
						public SelectAllScheduleForGroup(CustomAdapterForBusinessHourForStaffView adapter,BusinessHourActivity activity, Button SelectAllButton, List<WorkScheduleGroup> ScheduleList)
						{
								this.adapter = adapter;
								this.activity=activity;
								this.SelectAllButton = SelectAllButton;
								this.ScheduleList = ScheduleList;
						}
		public void OnClick(View v) {
								Button SelectAllButton = (Button)v;
								if (ScheduleList.All (x => x.IsSelected == true)) {
										ScheduleList = ScheduleList.Select (code => {
												code.IsSelected = false;
												return code;
										}).ToList ();
			adapter.NotifyDataSetChanged ();
										SelectAllButton.SetTextColor (Color.ParseColor ("#dfdfdf"));
										SelectAllButton.Visibility = ViewStates.Gone;
										if (activity.SelectedCategory == 1) {
												var RemoveList = ScheduleList.Where (x => activity.SelectedWorkScheduleGroupList.Contains (x)).Select (x => x.Id).ToList ();
												if (RemoveList.Count > 0) {
														activity.SelectedWorkScheduleGroupList.RemoveAll (x => RemoveList.Contains (x.Id));
												}
										}
										SelectAllButton.Text = "Select All";
								} else {
										ScheduleList = ScheduleList.Select (code => {
												code.IsSelected = true;
												return code;
										}).ToList ();
										adapter.NotifyDataSetChanged ();
				SelectAllButton.SetTextColor (Color.ParseColor ("#17a2c4"));
										SelectAllButton.Visibility = ViewStates.Visible;
										if (activity.SelectedCategory == 1) {
												var InsertList = ScheduleList.Where (x => !activity.SelectedWorkScheduleGroupList.Contains (x)).Select (x => x).ToList ();
												if (InsertList.Count > 0) {
														activity.SelectedWorkScheduleGroupList.AddRange (InsertList);
												}
										}
										SelectAllButton.Text = "Unselect";
								}
				}
		}

				/// <summary>
				/// Delete button on a staff row. In the regular category, when any group is
				/// selected, it replaces Vm.SelectedWorkScheduleList with the schedules of every
				/// selected group across all rows. It then asks for confirmation with the weekday
				/// of the current page. After confirmation, DeleteScheduleById calls
				/// Vm.DeleteSchedule with this row's staff id.
				/// </summary>
				private class DeleteScheduleForGroup : Java.Lang.Object, View.IOnClickListener
				{
						BusinessHourActivity activity;
						int StaffId;
						CustomScheduleGroupAdapter adapter;
						public DeleteScheduleForGroup(BusinessHourActivity activity, int StaffId, CustomScheduleGroupAdapter adapter)
						{
								this.activity=activity;
								this.StaffId = StaffId;
				this.adapter = adapter;
						}
						public void OnClick(View v)
						{
								if (activity.SelectedCategory == 1) {
										if (activity.SelectedWorkScheduleGroupList.Count > 0) {
												// Cleared first so the list holds only the schedules
												// of the groups selected now.
												activity.Vm.SelectedWorkScheduleList.Clear ();
												foreach (var list in activity.SelectedWorkScheduleGroupList) {
														activity.Vm.SelectedWorkScheduleList.AddRange (list.WorkScheduleList);
												}
				// Page 0 is Monday through page 6 Sunday, the same order as the pager adapters.
				// Type 0 is the regular schedule type used throughout this file.
				if (activity.viewPager.CurrentItem==0) {
													ShowMessageDialog("MONDAY", 0);
								}
				if (activity.viewPager.CurrentItem==1) {
													ShowMessageDialog("TUESDAY", 0);
												}
				if (activity.viewPager.CurrentItem==2) {
													ShowMessageDialog("WEDNESDAY", 0);
												}
				if (activity.viewPager.CurrentItem==3) {
													ShowMessageDialog("THURSDAY", 0);
												}
				if (activity.viewPager.CurrentItem==4) {
													ShowMessageDialog("FRIDAY", 0);
												}
				if (activity.viewPager.CurrentItem==5) {
													ShowMessageDialog("SATURDAY", 0);
												}
				if (activity.viewPager.CurrentItem==6) {
													ShowMessageDialog("SUNDAY", 0);
												}
										}
								}
				}
				/// <summary>
				/// Runs the delete on a worker thread with this row's staff id and no service id.
				/// On success, Vm.FilterForRegular refreshes the Reg_ day lists and the list for
				/// this weekday is regrouped. The result is stored in the activity's day field and
				/// given to the day adapter, which redraws every staff row of that page. On failure
				/// the alert shows Vm.IntResult.Message.
				/// </summary>
				void DeleteScheduleById (string weekday, int scheduleType)
						{
								activity.loadingLayout.Visibility = ViewStates.Visible;

								new System.Threading.Thread (new System.Threading.ThreadStart (delegate {
										var list = activity.Vm.DeleteSchedule (StaffId, 0, weekday, scheduleType);
										activity.RunOnUiThread (() => {
												activity.loadingLayout.Visibility = ViewStates.Gone;
												if (activity.Vm.IntResult.IsSuccess) {
													//List Refresh
														activity.Vm.FilterForRegular ();
														// Only type 0 refreshes the page; other types leave
														// it as it was.
														if (scheduleType == 0) {
																if (weekday == "MONDAY") {
																		activity.MondayWorkScheduleGroupList = activity.Vm.GroupRegularWorkSchedule (activity.Vm.Reg_MondayScheduleList);
																		adapter.ScheduleList = activity.MondayWorkScheduleGroupList;
																}
																if (weekday == "TUESDAY") {
																		activity.TuesdayWorkScheduleGroupList = activity.Vm.GroupRegularWorkSchedule (activity.Vm.Reg_TuesdayScheduleList);
																		adapter.ScheduleList = activity.TuesdayWorkScheduleGroupList;
																}
																if (weekday == "WEDNESDAY") {
																		activity.WednesdayWorkScheduleGroupList = activity.Vm.GroupRegularWorkSchedule (activity.Vm.Reg_WednesdayScheduleList);
																		adapter.ScheduleList = activity.WednesdayWorkScheduleGroupList;
																}
																if (weekday == "THURSDAY") {
																		activity.ThursdayWorkScheduleGroupList = activity.Vm.GroupRegularWorkSchedule (activity.Vm.Reg_ThursdayScheduleList);
																		adapter.ScheduleList = activity.ThursdayWorkScheduleGroupList;
													}
																if (weekday == "FRIDAY") {
																		activity.FridayWorkScheduleGroupList = activity.Vm.GroupRegularWorkSchedule (activity.Vm.Reg_FridayScheduleList);
																		adapter.ScheduleList = activity.FridayWorkScheduleGroupList;
																}
																if (weekday == "SATURDAY") {
																		activity.SaturdayWorkScheduleGroupList = activity.Vm.GroupRegularWorkSchedule (activity.Vm.Reg_SaturdayScheduleList);
																		adapter.ScheduleList = activity.SaturdayWorkScheduleGroupList;
																}
																if (weekday == "SUNDAY") {
																		activity.SundayWorkScheduleGroupList = activity.Vm.GroupRegularWorkSchedule (activity.Vm.Reg_SundayScheduleList);
																		adapter.ScheduleList = activity.SundayWorkScheduleGroupList;
																}
																adapter.NotifyDataSetChanged ();
														}
												} else {
														JsonConvertionHelper.ShowAlertDialog (activity, "Alert", activity.Vm.IntResult.Message);
												}
										});
								})).Start ();
						}
			/// <summary>
			/// Shows a themed, non-cancelable yes/no confirmation, only while the activity is not
			/// finishing; a failure to show it is swallowed. Its buttons are found and wired after
			/// Show, which works because the content view was already set. Yes starts the delete
			/// and then closes the dialog; No only closes it.
			/// </summary>
			public void ShowMessageDialog(string weekday,int scheduleType) {

								var deleteDialog = new Dialog (activity, Resource.Style.CustomDialogTheme);
								deleteDialog.SetContentView (Resource.Layout.deleteConfirmation);
								deleteDialog.SetCancelable (false);
								deleteDialog.Window.SetLayout (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
								if(!activity.IsFinishing){
									try{
									deleteDialog.Show ();
									}catch{
									}
								}
								TextView confirmationMessage = (TextView)deleteDialog.FindViewById (Resource.Id.confirmationMessage);
								confirmationMessage.Text = "Are you sure you want to delete selected schedule?";

								Button yesButton = (Button)deleteDialog.FindViewById (Resource.Id.yesButton);
								yesButton.Click += delegate {
										DeleteScheduleById (weekday,scheduleType);
										deleteDialog.Hide();
										deleteDialog.Dismiss();
								};
								Button noButton = (Button)deleteDialog.FindViewById (Resource.Id.noButton);
								noButton.Click += delegate {
										deleteDialog.Hide();
										deleteDialog.Dismiss();
								};
						}
				}

				/// <summary>
				/// Delete button on a service row, following the same flow as
				/// DeleteScheduleForGroup. It needs Vm.SelectedWorkScheduleList to be non-empty
				/// already, and it deletes with this row's service id and no staff id. On success
				/// the day adapter gets the refreshed Reg_ day list directly, without grouping.
				/// </summary>
				private class DeleteSchedule : Java.Lang.Object, View.IOnClickListener
				{
						BusinessHourActivity activity;
						int ServiceId;
						CustomServiceScheduleAdapter adapter;
						public DeleteSchedule(BusinessHourActivity activity, int ServiceId, CustomServiceScheduleAdapter adapter)
						{
								this.activity=activity;
								this.ServiceId = ServiceId;
				this.adapter = adapter;
						}
						public void OnClick(View v)
						{
								if (activity.SelectedCategory == 1) {
										if (activity.Vm.SelectedWorkScheduleList.Count > 0) {
												if (activity.viewPager.CurrentItem==0) {
													ShowMessageDialog("MONDAY", 0);
								}
				if (activity.viewPager.CurrentItem==1) {
													ShowMessageDialog("TUESDAY", 0);
												}
				if (activity.viewPager.CurrentItem==2) {
													ShowMessageDialog("WEDNESDAY", 0);
												}
				if (activity.viewPager.CurrentItem==3) {
													ShowMessageDialog("THURSDAY", 0);
												}
				if (activity.viewPager.CurrentItem==4) {
													ShowMessageDialog("FRIDAY", 0);
												}
				if (activity.viewPager.CurrentItem==5) {
													ShowMessageDialog("SATURDAY", 0);
												}
				if (activity.viewPager.CurrentItem==6) {
													ShowMessageDialog("SUNDAY", 0);
												}
										}
								}
				}
				/// <summary>
				/// Worker-thread delete for this service id. Success refreshes Vm's day lists and
				/// points the day adapter at the list for the weekday; failure shows
				/// Vm.IntResult.Message.
				/// </summary>
				void DeleteScheduleById (string weekday, int scheduleType)
						{
								activity.loadingLayout.Visibility = ViewStates.Visible;

								new System.Threading.Thread (new System.Threading.ThreadStart (delegate {
										var list = activity.Vm.DeleteSchedule (0, ServiceId, weekday, scheduleType);
										activity.RunOnUiThread (() => {
												activity.loadingLayout.Visibility = ViewStates.Gone;
												if (activity.Vm.IntResult.IsSuccess) {
													//List Refresh
														activity.Vm.FilterForRegular ();
														// As in the staff version, only type 0 refreshes the
														// page.
														if (scheduleType == 0) {
																if (weekday == "MONDAY") {
										adapter.ScheduleList = activity.Vm.Reg_MondayScheduleList;
																}
																if (weekday == "TUESDAY") {
										adapter.ScheduleList = activity.Vm.Reg_TuesdayScheduleList;
																}
																if (weekday == "WEDNESDAY") {
										adapter.ScheduleList = activity.Vm.Reg_WednesdayScheduleList;
																}
																if (weekday == "THURSDAY") {
										adapter.ScheduleList = activity.Vm.Reg_ThursdayScheduleList;
													}
																if (weekday == "FRIDAY") {
										adapter.ScheduleList = activity.Vm.Reg_FridayScheduleList;
																}
																if (weekday == "SATURDAY") {
										adapter.ScheduleList = activity.Vm.Reg_SaturdayScheduleList;
																}
																if (weekday == "SUNDAY") {
										adapter.ScheduleList = activity.Vm.Reg_SundayScheduleList;
																}
																adapter.NotifyDataSetChanged ();
														}
												} else {
														JsonConvertionHelper.ShowAlertDialog (activity, "Alert", activity.Vm.IntResult.Message);
												}
										});
								})).Start ();
						}
			/// <summary>
			/// Same confirmation dialog as in DeleteScheduleForGroup, wired to this class's delete.
			/// </summary>
			public void ShowMessageDialog(string weekday,int scheduleType) {

								var deleteDialog = new Dialog (activity, Resource.Style.CustomDialogTheme);
								deleteDialog.SetContentView (Resource.Layout.deleteConfirmation);
								deleteDialog.SetCancelable (false);
								deleteDialog.Window.SetLayout (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
								if(!activity.IsFinishing){
									try{
									deleteDialog.Show ();
									}catch{
									}
								}
								TextView confirmationMessage = (TextView)deleteDialog.FindViewById (Resource.Id.confirmationMessage);
								confirmationMessage.Text = "Are you sure you want to delete selected schedule?";

								Button yesButton = (Button)deleteDialog.FindViewById (Resource.Id.yesButton);
								yesButton.Click += delegate {
										DeleteScheduleById (weekday,scheduleType);
										deleteDialog.Hide();
										deleteDialog.Dismiss();
								};
								Button noButton = (Button)deleteDialog.FindViewById (Resource.Id.noButton);
								noButton.Click += delegate {
										deleteDialog.Hide();
										deleteDialog.Dismiss();
								};
						}
				}

				/// <summary>
				/// Add button on a row. In the regular category it opens AddRegularScheduleActivity
				/// for the current page's weekday with request 1. In the irregular category it
				/// opens AddIrregularWorkScheduleActivity with request 2. Both results make the
				/// activity reload through LoadData.
				/// </summary>
				private class AddSchedule : Java.Lang.Object, View.IOnClickListener
				{
						BusinessHourActivity activity;
						Staff staff;
						Service service;
						public AddSchedule(BusinessHourActivity activity,Staff staff,Service service)
						{
								this.activity=activity;
								this.staff = staff;
								this.service = service;
						}
						public void OnClick(View v)
						{
								if (activity.SelectedCategory == 1) {
										var intent = new Intent (activity, typeof(AddRegularScheduleActivity));
										// "Day" carries the pager index itself, so Monday is 0 and
										// Sunday is 6.
										intent.PutExtra ("Day", activity.viewPager.CurrentItem);
										if(staff!=null && !string.IsNullOrEmpty(staff.Name)){
											intent.PutExtra ("SecondName", staff.Name);						
										}
										
										// A missing staff member, or one with Id 0, stands for
										// every loaded staff member. For example, a row for staff
										// Id 7 sends [7], while an empty Staff sends every staff
										// id.
										List<int> SelectedStaffList=new List<int>();
										if(staff!=null && staff.Id!=0){
											SelectedStaffList.Add(staff.Id);
										}else{
											if(activity.Vm.StaffList!=null && activity.Vm.StaffList.Count>0){
												SelectedStaffList=activity.Vm.StaffList.Select(x=>x.Id).ToList();
											}
										}
										intent.PutExtra("StaffId",JsonConvertionHelper.SerializeObjectOfListOfInt(SelectedStaffList));
										
										if(service!=null && !string.IsNullOrEmpty(service.Title)){
											intent.PutExtra ("FirstName", service.Title);						
										}
										
										// The same rule applies to services. The staff rows pass a
										// Service with Id 0, so from the staff layout every loaded
										// service id is sent.
										List<int> SelectedServiceList=new List<int>();
										if(service!=null && service.Id!=0){
											SelectedServiceList.Add(service.Id);
										}else{
											if(activity.Vm.ServiceList!=null && activity.Vm.ServiceList.Count>0 ){
												SelectedServiceList=activity.Vm.ServiceList.Select (x => x.Id).ToList();
											}
										}
										intent.PutExtra("ServiceId",JsonConvertionHelper.SerializeObjectOfListOfInt(SelectedServiceList));
										
										// The chosen schedule group is passed on when one is set.
										if(activity.Vm.SelectedScheduleGroup!=null){
												intent.PutExtra("ScheduleGroupId",activity.Vm.SelectedScheduleGroup.Id);						
										}
										
										activity.StartActivityForResult (intent, 1);
								}
								if (activity.SelectedCategory == 2) {
										var intent = new Intent (activity, typeof(AddIrregularWorkScheduleActivity));
										
										#region Initial set-ting
										intent.PutExtra ("ServiceSchedule", true);
										
										// In this branch the service name and id come from extras
										// of the Intent that opened this activity, not from the
										// row.
										if(activity.Intent.GetStringExtra("ServiceName")!=null && !string.IsNullOrEmpty(activity.Intent.GetStringExtra("ServiceName"))){
											intent.PutExtra ("FirstName", activity.Intent.GetStringExtra("ServiceName"));						
										}
										
										if(activity.Intent.GetIntExtra("ServiceId",0)!=0){
											intent.PutExtra("ServiceId",activity.Intent.GetIntExtra("ServiceId",0));
										}
										if(staff!=null && !string.IsNullOrEmpty(staff.Name)){
											intent.PutExtra ("SecondName", staff.Name);
											// Here StaffId is a plain int extra rather than the
											// JSON list sent by the other add paths.
											intent.PutExtra ("StaffId", staff.Id);
										}
										
										#endregion
										
										activity.StartActivityForResult (intent, 2);
								}
				}
		}

				#region RawClass
				/// <summary>
				/// Staff-row adapter for one weekday page in the staff layout. Rows are all staff
				/// in StaffList. Each row shows, in a two-column grid, the groups from ScheduleList
				/// whose first schedule belongs to that staff member or has StaffId 0. Each row
				/// also has a photo or initial, plus select-all, delete and add buttons.
				/// ScheduleList is public so DeleteScheduleForGroup can replace it after a delete.
				/// </summary>
				public class CustomScheduleGroupAdapter : BaseAdapter<Staff>
		{
						List<Staff> StaffList;
			BusinessHourActivity activity;
						/// <summary>
						/// Holder of the row currently being bound; reassigned on every GetView
						/// call.
						/// </summary>
						ViewHolder holder;
			public List<WorkScheduleGroup> ScheduleList;

			public CustomScheduleGroupAdapter(BusinessHourActivity activity,List<Staff> StaffList,List<WorkScheduleGroup> ScheduleList) {
								this.activity=activity;
				this.ScheduleList = ScheduleList;
								this.StaffList=StaffList;
			}

			public override Staff this[int position] {
								get {
										return StaffList [position];
								}
			}

			public override int Count {
				get {
										return StaffList.Count;
				}
			}

			public override long GetItemId(int position) {
				return position;
			}

			public override View GetView(int position, View convertView, ViewGroup parent) {
								View row = convertView;

				if (row == null) {
										// With a null parent the attach flag is ignored and the
										// row gets default layout parameters.
										row = activity.LayoutInflater.Inflate (Resource.Layout.CustomBusinessHourView, null, true);
										holder = new ViewHolder ();
					
										holder.GridListView = (ExpandableGridView)row.FindViewById (Resource.Id.workScheduleGridView);
				    holder.GridListView.NumColumns = 2;
					    holder.StaffLabel = (TextView)row.FindViewById (Resource.Id.staffLabel);
									holder.StaffLabel.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/Roboto-Regular.ttf");
					    holder.UserNameTextImage = (TextView)row.FindViewById (Resource.Id.userName_text_image);
					    holder.DeleteButton =(Button) row.FindViewById(Resource.Id.deleteSchedule);
										holder.DeleteButton.Typeface=activity.font;
										holder.DeleteButton.SetTextColor(Color.Red);
					    holder.SelectAllButton =(Button) row.FindViewById(Resource.Id.selectAllSchedule);
										holder.SelectAllButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/Roboto-Regular.ttf");
									    holder.AddButton = row.FindViewById<Button> (Resource.Id.addButton);
										holder.AddButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/Roboto-Light.ttf");
									    holder.LogoImage = (ImageView)row.FindViewById (Resource.Id.staffImage);

					    row.Tag = holder;
				}else {
										// A recycled row already carries its holder in Tag, so its
										// views are not looked up again.
										holder = (ViewHolder)row.Tag;
				}
				
								var staff = this [position];
								// Each group is matched on its first schedule only, so every group
								// must hold at least one schedule. Groups with StaffId 0 appear
								// under every staff row: with group staff ids 3, 0 and 5, the row
								// for staff 3 shows the first two groups.
								var staffScheduleGroup = ScheduleList.Where (x => x.WorkScheduleList [0].StaffId == staff.Id || x.WorkScheduleList [0].StaffId == 0).ToList ();

				holder.StaffLabel.Text = staff.Name;
				// Picasso loads the photo into a circle. Load errors are swallowed and the photo
				// view is shown anyway; without a photo the initial letter is shown instead.
				if (!string.IsNullOrEmpty (staff.ProfilePicture)) {
										try{
				    Square.Picasso.Picasso.With (activity).Load (staff.ProfilePicture).Transform(new CircleTransform()).Into (holder.LogoImage);
										}catch{
										}
				    holder.LogoImage.Visibility=ViewStates.Visible;
				    holder.UserNameTextImage.Visibility=ViewStates.Gone;
				} else {
				    holder.UserNameTextImage.Visibility=ViewStates.Visible;
				    holder.LogoImage.Visibility=ViewStates.Invisible;
				}
				
				if (!string.IsNullOrEmpty (staff.Name)) {
										try{
				    holder.UserNameTextImage.Text=FormatHelper.FirstLetterString (staff.Name);
										}catch{
										}
				}
								// A new grid adapter is made on every bind; it receives this row's
								// groups along with its select-all and delete buttons.
								var Adapter = new CustomAdapterForBusinessHourForStaffView(this,activity, staffScheduleGroup, holder.SelectAllButton, holder.DeleteButton);

								holder.GridListView.Adapter = Adapter;
								// Listeners are recreated on every bind, so a recycled row acts on
								// the staff member it now shows. The delete listener gets this day
								// adapter so it can swap in the regrouped list.
								holder.DeleteButton.SetOnClickListener (new DeleteScheduleForGroup(activity, staff.Id,this));

								// A Service with Id 0 makes AddSchedule send every loaded service
								// id.
								var newService = new Service();
								newService.Id = 0;
								holder.AddButton.SetOnClickListener (new AddSchedule (activity,staff,newService));

								holder.SelectAllButton.SetOnClickListener (new SelectAllScheduleForGroup(Adapter,activity, holder.SelectAllButton, staffScheduleGroup));
								// The select-all and delete buttons appear only when at least one
								// group in the row is selected. With all groups selected the
								// button reads "Unselect" in blue; otherwise it reads "Select All"
								// in grey. For example, 1 of 3 selected gives a visible grey
								// "Select All".
								if (staffScheduleGroup.Count == 0) {
					holder.SelectAllButton.Visibility=ViewStates.Gone;
					holder.DeleteButton.Visibility=ViewStates.Gone;
								}else{
										if (staffScheduleGroup.Any (x => x.IsSelected)) {
												var isSelected = staffScheduleGroup.All (x => x.IsSelected == true);
												holder.SelectAllButton.Visibility = ViewStates.Visible;
												holder.DeleteButton.Visibility=ViewStates.Visible;
												if (isSelected) {
														holder.SelectAllButton.SetTextColor (Color.ParseColor ("#17a2c4"));
														holder.SelectAllButton.Text = "Unselect";
												} else {
														holder.SelectAllButton.SetTextColor (Color.ParseColor ("#dfdfdf"));
														holder.SelectAllButton.Text = "Select All";
												}
										}else{
												holder.SelectAllButton.Visibility=ViewStates.Gone;
					holder.DeleteButton.Visibility=ViewStates.Gone;
										}
								}

				return row;
			}

			class ViewHolder : Java.Lang.Object
			{
								public  ExpandableGridView GridListView ;
				public TextView StaffLabel ;
				public TextView UserNameTextImage;
				public Button DeleteButton ;
				public Button SelectAllButton ;
				public  Button AddButton ;
				public ImageView LogoImage ;
			}
		}
		#endregion
		
		#region RawClass
		/// <summary>
		/// Service-row adapter for one weekday page in the service layout. Rows are all services in
		/// ServiceList. Each row lists the schedules in ScheduleList whose ServiceId is that
		/// service's id or 0, so schedules for all services appear in every row. The add button
		/// uses the activity's current SelectedStaff.
		/// </summary>
		public class CustomServiceScheduleAdapter : BaseAdapter<Service>
		{
						List<Service> ServiceList;
			BusinessHourActivity activity;
						ViewHolder holder;
			public List<WorkSchedule> ScheduleList;

			public CustomServiceScheduleAdapter(BusinessHourActivity activity,List<Service> ServiceList,List<WorkSchedule> ScheduleList) {
								this.activity=activity;
				this.ScheduleList = ScheduleList;
								this.ServiceList=ServiceList;
			}

			public override Service this[int position] {
								get {
										return ServiceList [position];
								}
			}

			public override int Count {
				get {
										return ServiceList.Count;
				}
			}

			public override long GetItemId(int position) {
				return position;
			}

			public override View GetView(int position, View convertView, ViewGroup parent) {
								View row = convertView;

				if (row == null) {
										row = activity.LayoutInflater.Inflate (Resource.Layout.CustomBusinessHourView, null, true);
										holder = new ViewHolder ();

										holder.GridListView = (ExpandableGridView)row.FindViewById (Resource.Id.workScheduleGridView);
				    holder.GridListView.NumColumns = 2;
					    holder.StaffLabel = (TextView)row.FindViewById (Resource.Id.staffLabel);
									holder.StaffLabel.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/Roboto-Regular.ttf");
					    holder.UserNameTextImage = (TextView)row.FindViewById (Resource.Id.userName_text_image);
					    holder.DeleteButton =(Button) row.FindViewById(Resource.Id.deleteSchedule);
										holder.DeleteButton.Typeface=activity.font;
										holder.DeleteButton.SetTextColor(Color.Red);
					    holder.SelectAllButton =(Button) row.FindViewById(Resource.Id.selectAllSchedule);
										holder.SelectAllButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/Roboto-Regular.ttf");
									    holder.AddButton = row.FindViewById<Button> (Resource.Id.addButton);
										holder.AddButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/Roboto-Light.ttf");
									    holder.LogoImage = (ImageView)row.FindViewById (Resource.Id.staffImage);

					    row.Tag = holder;
				}else {
										holder = (ViewHolder)row.Tag;
				}
				
								var service = this [position];
								var serviceScheduleGroup = ScheduleList.Where (x => x.ServiceId == service.Id || x.ServiceId == 0).ToList ();

								holder.StaffLabel.Text = service.Title;

								// service.image must be non-null; an empty Cover falls back to the
								// initial letter.
								if (!string.IsNullOrEmpty (service.image.Cover)) {
										try{
										Square.Picasso.Picasso.With (activity).Load (service.image.Cover).Transform (new CircleTransform ()).Into (holder.LogoImage);
										}catch{
										}
										holder.LogoImage.Visibility=ViewStates.Visible;
										holder.UserNameTextImage.Visibility=ViewStates.Gone;
								} else {
										holder.UserNameTextImage.Visibility=ViewStates.Visible;
										holder.LogoImage.Visibility=ViewStates.Invisible;
								}
				
								if (!string.IsNullOrEmpty (service.Title)) {
										try{
										holder.UserNameTextImage.Text=FormatHelper.FirstLetterString (service.Title);
										}catch{
										}
								}

								// Each row gets a fresh CustomAdapterForBusinessHour over its own
								// filtered schedules, together with this row's buttons.
								var Adapter = new CustomAdapterForBusinessHour(this,activity, serviceScheduleGroup, holder.SelectAllButton, holder.DeleteButton);

								holder.GridListView.Adapter = Adapter;
								holder.DeleteButton.SetOnClickListener (new DeleteSchedule(activity, service.Id,this));
								holder.AddButton.SetOnClickListener (new AddSchedule (activity, activity.SelectedStaff,service));
								holder.SelectAllButton.SetOnClickListener (new SelectAllSchedule (Adapter, activity, holder.SelectAllButton, serviceScheduleGroup));
								if (serviceScheduleGroup.Count == 0) {
					holder.SelectAllButton.Visibility=ViewStates.Gone;
					holder.DeleteButton.Visibility=ViewStates.Gone;
								}else{
										if (serviceScheduleGroup.Any (x => x.IsSelected)) {
												var isSelected = serviceScheduleGroup.All (x => x.IsSelected == true);
												holder.SelectAllButton.Visibility = ViewStates.Visible;
												holder.DeleteButton.Visibility=ViewStates.Visible;
												if (isSelected) {
														holder.SelectAllButton.SetTextColor (Color.ParseColor ("#17a2c4"));
														holder.SelectAllButton.Text = "Unselect";
												} else {
														holder.SelectAllButton.SetTextColor (Color.ParseColor ("#dfdfdf"));
														holder.SelectAllButton.Text = "Select All";
												}
										}else{
												holder.SelectAllButton.Visibility=ViewStates.Gone;
					holder.DeleteButton.Visibility=ViewStates.Gone;
										}
								}

				return row;
			}

			class ViewHolder : Java.Lang.Object
			{
								public  ExpandableGridView GridListView ;
				public TextView StaffLabel ;
				public TextView UserNameTextImage;
				public Button DeleteButton ;
				public Button SelectAllButton ;
				public  Button AddButton ;
				public ImageView LogoImage ;
			}
		}
		#endregion

		#region CustomScheduleAdapter
		/// <summary>
		/// Adapter for the irregular list, with one row per schedule. Sticky headers group adjacent
		/// rows with the same StartDateTime to the tick, show the schedule description, and offer a
		/// delete button for the selected rows under that header. Tapping a row toggles its
		/// selection.
		/// </summary>
		private class CustomIrregularScheduleAdapter:BaseAdapter<WorkSchedule>,IStickyListHeadersAdapter
		{
			/// <summary>
			/// Gets one entry per addSection or addItem call: 1 marks a section and 0 an item.
			/// Lists passed to the constructor get no entries, so getItemViewType is valid only for
			/// positions added through those two methods.
			/// </summary>
			List<int> totalCount=new List<int>();
			BusinessHourActivity activity;
			public List<WorkSchedule> ScheduleList;

			const int TYPE_ITEM = 0;
			const int TYPE_SEPARATOR = 1;

			public CustomIrregularScheduleAdapter(BusinessHourActivity activity,List<WorkSchedule> ScheduleList)  {
				this.activity=activity;
				this.ScheduleList = ScheduleList;
			}

			public override WorkSchedule this[int position] {
				get {
					return ScheduleList [position];
				}
			}

			public override int Count {
				get {
					return ScheduleList.Count;
				}
			}

			public override long GetItemId(int position) {
				return position;
			}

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

			public int getItemViewType(int position)
			{
				if (totalCount[position] == 0)
					return TYPE_ITEM;
				else
					return TYPE_SEPARATOR;
			}

			/// <summary>
			/// StickyListHeaders shows one header per run of adjacent rows with the same id. Rows
			/// that start at the same instant therefore share a header as long as they are
			/// adjacent.
			/// </summary>
			long IStickyListHeadersAdapter.GetHeaderId(int position)
			{
				return ScheduleList[position].StartDateTime.Ticks;
			}

			/// <summary>
			/// Fills the header text from Vm.IrregularScheduleDescription. With 2 parts the header
			/// shows the first part and no detail; with 3 or 4 parts it shows the first two joined
			/// by " - " and the third as detail. The delete button is visible when any schedule
			/// with this start time is selected. Its listener is replaced on every bind.
			/// </summary>
			Android.Views.View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
			{
				var item = this[position];
				HeaderViewHolder holder = null;

				if (convertView == null)
				{
					holder = new HeaderViewHolder();
					convertView = activity.LayoutInflater.Inflate(Resource.Layout.ServiceHeaderView, parent, false);
					holder.HeaderText = convertView.FindViewById(Resource.Id.headerText) as TextView;
					holder.FreqDetailText = convertView.FindViewById(Resource.Id.freqDetailText) as TextView;
										holder.DeleteButton=convertView.FindViewById (Resource.Id.deleteSchedule) as Button;
										holder.DeleteButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
					convertView.Tag = holder;
				}
				else
					holder = (HeaderViewHolder)convertView.Tag;

				//Header Text
				var description = activity.Vm.IrregularScheduleDescription (item.RecurringRule.Freq, item.StartDateTime, item.EndDateTime, item.RecurringRule.Until, item.RecurringRule.RepeatEvery, item.RecurringRule.Byday);
				if (description.Count > 0) {
					if (description.Count == 2) {
						holder.HeaderText.Text = description [0];
						holder.FreqDetailText.Text="";
					}
					if (description.Count == 3) {
						holder.HeaderText.Text = description [0] + " - " + description[1];
						holder.FreqDetailText.Text=description [2];
					}
					if (description.Count == 4) {
						holder.HeaderText.Text = description [0] + " - " + description [1];
						holder.FreqDetailText.Text=description [2];
					}
				}

				// Searches the whole list, not only adjacent rows, for schedules with the same
				// start.
				var ScheduleListWithSameStartDateTime=ScheduleList.FindAll(x=>x.StartDateTime.Ticks == item.StartDateTime.Ticks);
				var OnlySelectedSchedules=ScheduleListWithSameStartDateTime.FindAll(x=>x.IsSelected == true);

										if(OnlySelectedSchedules.Count>0){
				holder.DeleteButton.Visibility=ViewStates.Visible;
			}else{
					holder.DeleteButton.Visibility=ViewStates.Gone;
			}

				holder.DeleteButton.SetOnClickListener(new DeleteButtonClick(activity,this, item));
				
				return convertView;
			}

			/// <summary>
			/// Deletes every selected schedule sharing the header's start time. On a worker thread
			/// it collects their ids and calls Vm.DeleteIrregularScheduleList. On success it clears
			/// the activity's list and calls ReloadIrregularListData, which hides the overlay when
			/// its own fetch finishes. On failure or any exception the overlay is hidden and an
			/// alert shows the result message or a generic one.
			/// </summary>
			private class DeleteButtonClick:Java.Lang.Object,View.IOnClickListener
			{
				BusinessHourActivity activity;
				WorkSchedule schedule;
				CustomIrregularScheduleAdapter adapter;
				public DeleteButtonClick(BusinessHourActivity activity,CustomIrregularScheduleAdapter adapter,WorkSchedule schedule)
				{
					this.activity=activity;
					this.schedule=schedule;
					this.adapter = adapter;
				}
				public void OnClick(View v)
				{
					activity.loadingLayout.Visibility=ViewStates.Visible;
					new System.Threading.Thread (new System.Threading.ThreadStart (() => {
						try {
							// Read from the adapter's list, so only schedules currently shown are
							// considered.
							var ScheduleListWithSameStartDateTime=adapter.ScheduleList.FindAll(x=>x.StartDateTime.Ticks == schedule.StartDateTime.Ticks);
							var OnlySelectedSchedules=ScheduleListWithSameStartDateTime.FindAll(x=>x.IsSelected == true);
							var RemoveList=OnlySelectedSchedules.Select(d=>d.Id).ToList();
							activity.Vm.DeleteIrregularScheduleList(RemoveList);
							if(activity.Vm.IntResult!=null && activity.Vm.IntResult.IsSuccess){
								// The adapter holds its own copy, so this Clear does not change
								// the rows until the reload replaces them.
								activity.IrregularScheduleList.Clear();
								activity.PageIndex=0;
								activity.ReloadIrregularListData (activity.SelectedIrregularDate);
							}else{
								activity.RunOnUiThread(()=>{
									activity.loadingLayout.Visibility=ViewStates.Gone;
									JsonConvertionHelper.ShowAlertDialog(activity,"Alert", activity.Vm.IntResult!=null ? activity.Vm.IntResult.Message : "Something went wrong..");
								});
							}
						} catch {
							activity.RunOnUiThread(()=>{
								activity.loadingLayout.Visibility=ViewStates.Gone;
								JsonConvertionHelper.ShowAlertDialog(activity,"Alert","Something went wrong..");
							});
						}
					})).Start();
				}
			}

			/// <summary>
			/// Binds one schedule. The service name and colour come from Vm.ServiceList, or an
			/// "All" label and a fixed colour are used for ServiceId 0. Override blocks get a green
			/// tint, and the time text is the last part of the description (part 1 of 2, part 2 of
			/// 3, part 3 of 4). The check mark is shown when the schedule is selected.
			/// </summary>
			public override View GetView(int position, View convertView, ViewGroup parent)
			{
				var item = this[position];
				ViewHolder holder = null;

				if (convertView == null)
				{
					holder = new ViewHolder();
					convertView = activity.LayoutInflater.Inflate(Resource.Layout.IrregularScheduleView, parent, false);
					holder.StartTimeText = convertView.FindViewById(Resource.Id.startTimeText) as TextView;
					holder.ServiceNameText = convertView.FindViewById(Resource.Id.serviceNameText) as TextView;
					holder.View= convertView.FindViewById(Resource.Id.indexView) as RelativeLayout;
					holder.CheckButton = convertView.FindViewById(Resource.Id.checkButton) as Button;
										holder.CheckButton.Typeface=Typeface.CreateFromAsset(Application.Context.Assets,"fonts/icomoon.ttf");
					convertView.Tag = holder;
				}
				else
					holder = (ViewHolder)convertView.Tag;
				
				if(item.ServiceId!=0){
					// Vm.ServiceList must be loaded, and service.Color must be a colour string
					// that Color.ParseColor accepts.
					var service = activity.Vm.ServiceList.Find (x => x.Id == item.ServiceId);
					if (service != null) {
						holder.ServiceNameText.Text = service.Title;
												holder.View.SetBackgroundColor(Color.ParseColor(service.Color));
					}
				}else{
					// ServiceId 0 stands for all services. The label is built from the business's
					// singular service alias when one is set.
					if(MainApp.BusinessSetting!=null && MainApp.BusinessSetting.ServiceAlias!=null && !string.IsNullOrEmpty(MainApp.BusinessSetting.ServiceAlias.singular)){
						holder.ServiceNameText.Text = "All "+MainApp.BusinessSetting.ServiceAlias.singular;
					}else{
						holder.ServiceNameText.Text = "All services";
					}
							holder.View.SetBackgroundColor(Color.ParseColor("#638EDE"));
				}

				if(item.IsOverrideBlock){
					holder.StartTimeText.SetBackgroundColor(Color.ParseColor ("#d9ead5"));
				}else{
					holder.StartTimeText.SetBackgroundColor(Color.White);
				}
				
				var description = activity.Vm.IrregularScheduleDescription (item.RecurringRule.Freq, item.StartDateTime, item.EndDateTime, item.RecurringRule.Until, item.RecurringRule.RepeatEvery, item.RecurringRule.Byday);
				if (description.Count > 0) {
					if (description.Count == 2) {
						holder.StartTimeText.Text = description [1];
					}
					if (description.Count == 3) {
						holder.StartTimeText.Text=description [2];
					}
					if (description.Count == 4) {
						holder.StartTimeText.Text = description [3];
					}
				}

				if (item.IsSelected) {
					holder.CheckButton.Visibility=ViewStates.Visible;
				}else{
					holder.CheckButton.Visibility=ViewStates.Gone;
				}

				// The listener is bound with the current position on every bind, so a recycled row
				// toggles the schedule it now shows.
				convertView.SetOnClickListener (new CheckButtonClick(this, position, holder.CheckButton));
				return convertView;
			}

			class ViewHolder : Java.Lang.Object
			{
				public TextView StartTimeText;
				public TextView ServiceNameText;
				public RelativeLayout View;
				public Button CheckButton;
			}
			class HeaderViewHolder : Java.Lang.Object
			{
				public TextView HeaderText;
				public TextView FreqDetailText;
				public Button DeleteButton;
			}
			/// <summary>
			/// Toggles IsSelected on the schedule at the stored position and redraws the list,
			/// which also updates the header delete buttons.
			/// </summary>
			private class CheckButtonClick:Java.Lang.Object,View.IOnClickListener
			{
				CustomIrregularScheduleAdapter adapter;
				int position;
				Button CheckButton;
				public CheckButtonClick(CustomIrregularScheduleAdapter adapter,int position, Button CheckButton)
				{
					this.adapter = adapter;
					this.position=position;
					this.CheckButton = CheckButton;
				}
				public void OnClick(View v)
				{
					var item=adapter.ScheduleList[position];
					if(item.IsSelected){
						item.IsSelected=false;
					}else{
						item.IsSelected=true;
					}
					adapter.NotifyDataSetChanged();
				}
			}
		}
		#endregion
		#endregion
	}
}
