/*
 * Shows a portrait-only screen where the user enters a schedule name and picks a start and an end
 * date. OnCreate inflates the layout, binds the views to fields, then wires taps on the two date
 * rows to one shared date picker. Because a single callback serves both rows, the
 * isStartDateSelected flag is set before the picker opens and is read in OnDateSet to choose which
 * label gets the picked date. The back button closes the activity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace PrideRio.Droid
{

    [Activity(Label = "AddNewSchedule", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddNewScheduleGroupActivity : Activity
    {
        public EditText ScheduleNameText;
        public TextView StartDateText;
        public TextView EndDateText;
        public Button CreateButton;
        public Button BackButton;
        public RelativeLayout ScheduleNameLayout;
        public RelativeLayout StartDateLayout;
        public RelativeLayout EndDateLayout;
        /// <summary>
        /// Holds which date row opened the picker: true for start, false for end. It is written by
        /// the click handlers and read by OnDateSet.
        /// </summary>
        private bool isStartDateSelected;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.RequestedOrientation = ScreenOrientation.Portrait;
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            SetContentView(Resource.Layout.AddNewScheduleGroup_Layout);

            // Must run after SetContentView, because FindViewById only finds views in the inflated
            // layout. Run earlier, the fields would stay null and the Click subscriptions below
            // would throw.
            InitializeComaponents();

            StartDateLayout.Click += delegate
            {
                isStartDateSelected = true;
                // The flag is set before Show, so OnDateSet writes to the matching label.
                onCreateDialog(0).Show();
            };

            EndDateLayout.Click += delegate
            {
                isStartDateSelected = false;
                onCreateDialog(0).Show();
            };

            BackButton.Click += delegate
            {
                Finish();
            };

        }

        /// <summary>
        /// A new dialog is built on every call. Only id 0 is handled, and any other id returns
        /// null.
        /// </summary>
        protected Dialog onCreateDialog(int id)
        {
            if (id == 0)
            {
                // DateTime.Month runs from 1 to 12, but the picker takes a zero-based month.
                // Subtracting 1 preselects today, so month 3 is passed as 2.
                DatePickerDialog datePickerDialog = new DatePickerDialog(this, 16973939, OnDateSet, System.DateTime.Now.Year, System.DateTime.Now.Month - 1, System.DateTime.Now.Day);
                datePickerDialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                // Because the dialog is not cancelable, the back key and taps outside it do not
                // dismiss it.
                datePickerDialog.SetCancelable(false);
                datePickerDialog.SetTitle("");
                return datePickerDialog;
            }
            return null;
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // Both labels use a two-digit day and month and a four-digit year, separated by
            // slashes.
            if (isStartDateSelected)
                StartDateText.Text = e.Date.ToString("dd/MM/yyyy");
            else
                EndDateText.Text = e.Date.ToString("dd/MM/yyyy");
        }

        void InitializeComaponents()
        {
            ScheduleNameText = FindViewById<EditText>(Resource.Id.ScheduleGroup_txtScheduleName);
            StartDateText = FindViewById<TextView>(Resource.Id.ScheduleGroup_lblFromDate);
            EndDateText = FindViewById<TextView>(Resource.Id.ScheduleGroup_lblToDate);
            CreateButton = FindViewById<Button>(Resource.Id.AddHoliday_Create);
            BackButton = FindViewById<Button>(Resource.Id.wokFlowHeaderBackButton);
            ScheduleNameLayout = FindViewById<RelativeLayout>(Resource.Id.scheduleGroup_scheduleNameLayout);
            StartDateLayout = FindViewById<RelativeLayout>(Resource.Id.scheduleGroup_fromDateLayout);
            EndDateLayout = FindViewById<RelativeLayout>(Resource.Id.scheduleGroup_toDateLayout);
        }


    }
}
