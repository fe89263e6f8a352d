/*
 * Lists the bookings taken from the static BookingFeeds, grouped into bookings and placed under
 * one header row per day. OnCreate sets the layout and calls InitializeComponents, which finds the
 * views, creates Vm and adds spacer header and footer views. LoadData then fills the adapter; it
 * depends on Vm and BookingListView existing, so it must run after InitializeComponents. Tapping a
 * booking animates the row and, when the animation ends, opens a single or group appointment
 * detail screen. If a started screen returns Result.FirstUser for request code 1, this activity
 * finishes with Result.Ok.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;
using TalreRia.Core;
using Java.Lang;

namespace PrideRio.Droid
{
    [Activity(Label = "MonthViewAppointmentListActivity", Theme="@android:style/Theme.NoTitleBar")]
    public class MonthViewAppointmentListActivity : Activity
    {
        public HomeViewModel Vm;
        Button BackButton;
        Button BottomFloatingButton;
        ListView BookingListView;
        CustomAdapterForMonthViewAppointmentList CustomAdapter;
        /// <summary>
        /// Static fields that another screen sets before this activity starts; every instance of
        /// the activity shares them.
        /// </summary>
        public static Staff SelectedStaff;
        public static List<BookingFeed> BookingFeeds;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
			SetContentView (Resource.Layout.MonthViewClients);
            InitializeComponents();
            LoadData();

            BackButton.Click += delegate {
                this.Finish();
            };

            BottomFloatingButton.Click += delegate {
                Intent i = new Intent(this,typeof(AddAppointmentActivity));
                // The date comes from the first booking of the sorted list, which is the earliest
                // one. An empty list uses today's date.
                DateTime startDate = Vm.BookingList.Count > 0 ? Vm.BookingList[0].AppointmentStartTime : DateTime.Today;
                i.PutExtra("date", startDate.ToString("MM/dd/yyyy"));
                if(SelectedStaff !=null)
                {
                    i.PutExtra("staff", JsonConvertionHelper.SerializeObjectOfStaff(SelectedStaff));
                }
                this.StartActivityForResult(i, 1);
            };

			BookingListView.OnItemClickListener = new ListViewItemClickListener (this);
         }

        private void LoadData()
        {
            CustomAdapter = new CustomAdapterForMonthViewAppointmentList(this);
            Vm.BookingList = AppointmentHelper.GroupAppointment(BookingFeeds);

			if (Vm.BookingList == null) 
			{
				Vm.BookingList = new List<Booking> ();
			}

            // Sorting by start time puts the days and the bookings within each day in
            // chronological order. It also makes element 0 the earliest booking, which the add
            // button relies on.
            Vm.BookingList = Vm.BookingList.OrderBy(p => p.AppointmentStartTime).ToList();

			if (Vm.BookingList.Count > 0) 
			{
				// For each distinct day, a placeholder Booking carrying only that date is added as
				// a header, followed by that day's bookings. For example, bookings at 09:00 and
				// 14:00 on one day and 10:00 the next day produce the rows: header, 09:00, 14:00,
				// header, 10:00.
				List<DateTime> DateTimeHeaders = Vm.BookingList.Select (p => p.AppointmentStartTime.Date).Distinct ().ToList ();

				if (DateTimeHeaders != null) {

					foreach (var header in DateTimeHeaders) {
						var section = new Booking ();
						section.AppointmentStartTime = header;
						CustomAdapter.addSection (section);

						var bookings = Vm.BookingList.Where (k => k.AppointmentStartTime.Date == header).ToList ();

						foreach (var item in bookings) {
							CustomAdapter.addItem (item);
						}
					}
				}
			}

			BookingListView.Adapter = CustomAdapter;
        }
        private void InitializeComponents()
		{
            RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);

            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#212121"));
            }
            Vm = new HomeViewModel();
            Vm.BookingFeed = new List<BookingFeed>();

			BackButton = FindViewById<Button>(Resource.Id.backButton);
			BackButton.Typeface = Typeface.CreateFromAsset (Application.Context.Assets, "fonts/icomoon.ttf");

			BookingListView = FindViewById<ListView> (Resource.Id.appointmentListView);

			View header = new View (this);
			int height = (int)TypedValue.ApplyDimension (ComplexUnitType.Dip, 40, Resources.DisplayMetrics);
			header.SetMinimumHeight (height);
			// This non-selectable spacer occupies list position 0, so every list position is one
			// greater than its adapter index. The click listener subtracts one to compensate.
			this.BookingListView.AddHeaderView (header, null, false);

            View footer = new View(this);
            int footerHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 50, Resources.DisplayMetrics);
            footer.SetMinimumHeight(footerHeight);
            this.BookingListView.AddFooterView(footer, null, false);

			this.BookingListView.SetSelector(Resource.Drawable.RoundedCornerSelector);

            BottomFloatingButton = FindViewById<Button>(Resource.Id.addAppointmentBtn);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Request code 1 is used both for the add screen and for the detail screens, so a
            // FirstUser result from any of them closes this list with Result.Ok.
            if ((requestCode == 1) && (resultCode == Result.FirstUser))
            {
                SetResult(Result.Ok);
                this.Finish();
            }
        }
		private class ListViewItemClickListener : Java.Lang.Object, AdapterView.IOnItemClickListener{
			
			private MonthViewAppointmentListActivity _activity;
			private Booking item;

			public ListViewItemClickListener (MonthViewAppointmentListActivity activity)
			{
				_activity = activity;
			}

			public void OnItemClick (AdapterView parent, View v, int position, long id)
			{
				try {
					// Position minus one maps the list position past the header spacer to the
					// adapter index. Only rows whose booking has an Appointments list are animated
					// and opened, and any exception here is swallowed.
					item = _activity.CustomAdapter.BookingList [position-1];
					if (item.Appointments != null) {
						var section = (LinearLayout)v;
						// The final ScaleX and ScaleY calls set the targets, shrinking the row by
						// 0.07 horizontally and 0.10 vertically from its current scale.
						// EndAnimationRunnable then opens the details and restores scale 1.
						section.Animate ().ScaleXBy (section.ScaleX).ScaleX (section.ScaleX - 0.07f).ScaleYBy (section.ScaleY).ScaleY (section.ScaleY - 0.10f).WithEndAction (new EndAnimationRunnable (section,_activity,item));

					}
				} catch
				 {
				}
			}
		}

		private class EndAnimationRunnable : Java.Lang.Object, Java.Lang.IRunnable
		{
			private LinearLayout parentView;
			private Intent intent;
			private Booking item;
			private MonthViewAppointmentListActivity activity;

			public EndAnimationRunnable(LinearLayout parentView, MonthViewAppointmentListActivity activity, Booking booking)
			{
				this.parentView = parentView;
				this.item = booking;
				this.activity = activity;
			}

			public void Run ()
			{
				try
				{
					var ser = JsonConvertionHelper.SerializeObjectOfBooking(item);
					// Counts the appointments in the booking. More than one opens the group detail
					// screen, so a booking with two appointments goes to
					// GroupAppointmentDetailsActivity.
					int count = item.Appointments.Select(p => p.OrderId).Count();
					if (count > 1)
					{
						intent = new Intent (Android.App.Application.Context, typeof(GroupAppointmentDetailsActivity));
					}
					else
					{
						intent = new Intent (Android.App.Application.Context, typeof(AppointmentDetailsActivity));
					}
					intent.PutExtra ("object", ser);
					activity.StartActivityForResult(intent,1);
				}
				catch
				{ }
				// Runs after the try block, even if serializing or starting the activity failed,
				// so the shrunken row always returns to full size.
				parentView.Animate().ScaleX(1).ScaleY(1);
			}
		}
    }
}
