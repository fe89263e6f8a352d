/*
 * Shows the recurring appointment occurrences from an appointment model and lets the user attach
 * add-ons to each one. The model arrives as JSON in the "ServiceAddOns" extra. It is deserialized
 * on a background thread, and the entries whose IsRemoved is false become the rows of
 * AddOnAppointmentListAdapter. Tapping a row remembers its position and sends the whole model to
 * AddAppointmentAddOnList with request code 1. When that activity returns, OnActivityResult writes
 * the returned add-on list and its summed cost onto the tapped entry and redraws the list. The
 * back button serializes the model, including those edits, into "AddOnsObject" and finishes with
 * Result.Ok. The row objects are shared by recurringList, Vm.recurringOptionList and the adapter's
 * list, so an edit made through any one of them is seen by the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Android.Content;
using Android.Runtime;
using PrideRio.Core.Model;
using Android.Text;
using Android.Support.V4.View;
using PrideRio.Core;
using Android.Content.PM;
using PrideRio.Core.Data.Models;
using PrideRio.Core.ViewModel;

namespace PrideRio.Droid
{
    [Activity(Label = "AddOnAppointmentListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class AddOnAppointmentListActivity : Activity
    {
        Button backButton;
        ListView AppointmentListView;
        AddOnAppointmentListAdapter adapter;
        /// <summary>
        /// Loaded through the application context when the activity object is constructed, before
        /// OnCreate runs; used so the back button can draw an icon-font glyph.
        /// </summary>
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        RelativeLayout LoadingLayout;
        /// <summary>
        /// Starts as an empty list in InitializeComponents and is replaced on the background thread
        /// by the filtered options; row taps index into it.
        /// </summary>
        List<RecurringModel> recurringList;
        /// <summary>
        /// Starts as an empty model; it stays empty when no extra arrives, and the back button then
        /// serializes that empty model.
        /// </summary>
        AppointmentCreateViewModel Vm;
        /// <summary>
        /// Index of the last tapped row in the filtered list; OnActivityResult uses it to find
        /// which entry receives the returned add-ons.
        /// </summary>
        int SelectedPosition;
        RecurringModel SelectedRecurringModel;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AppointmentAddOnListScreen);
            Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            // Must run before the loader thread and the handlers below, because they use
            // LoadingLayout, AppointmentListView, backButton and the initial Vm and recurringList.
            InitializeComponents();

            var connection = new InternetConnectionDetector(ApplicationContext);
            if (connection.isConnectingToInternet())
            {
                LoadingLayout.Visibility = ViewStates.Visible;
                // Deserialization and filtering run off the UI thread; every view change is posted
                // back through RunOnUiThread, because Android views may only be touched on the UI
                // thread.
                new Thread(delegate ()
                {
                    try
                    {
                        string AddOn = Intent.GetStringExtra("ServiceAddOns");
                        // A missing or empty extra leaves Vm and recurringList as the empty
                        // defaults, so the adapter is built over zero rows.
                        if (!String.IsNullOrEmpty(AddOn))
                        {
                            Vm = JsonConvertionHelper.DeserializeObjectOfAppointmentCreateViewModel(AddOn);
                            // Filtering changes positions: if option 0 is removed, row 0 shows
                            // option 1. Row indexes therefore refer to this list and not to
                            // Vm.recurringOptionList.
                            recurringList = Vm.recurringOptionList.Where(x=> x.IsRemoved == false).ToList();
                        }
                        // The adapter keeps this same list instance, so later edits to its
                        // elements appear after NotifyDataSetChanged.
                        adapter = new AddOnAppointmentListAdapter(this, Resource.Layout.AppointmentAddOnRowListScreen, recurringList);
                    }
                    catch
                    {
                        // On an exception only the spinner is hidden here; the code after the
                        // catch still runs and assigns whatever adapter currently holds.
                        RunOnUiThread(() =>
                        {
                            LoadingLayout.Visibility = ViewStates.Gone;
                        });
                    }
                    RunOnUiThread(() =>
                    {
                        LoadingLayout.Visibility = ViewStates.Gone;
                        AppointmentListView.Adapter = adapter;
                    });
                }).Start();
            }
            else
            {
                // When offline nothing is loaded and no adapter is set, but the click handlers
                // below are still attached.
                JsonConvertionHelper.ShowIntrenetConnectionDialog(this, "Unable to Connect\n are you connected to internet?\n\n Please Try Again.");
            }

            AppointmentListView.ItemClick += (sender, e) =>
            {
                Intent ServiceIntent = new Intent(this, typeof(AddAppointmentAddOnList));
                SelectedRecurringModel = recurringList[e.Position];
                SelectedPosition = e.Position;
                // The whole model is sent, not just the tapped entry; the add-on screen is
                // expected to answer with a model in "AddOnsObject".
                string json = JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm);
                ServiceIntent.PutExtra("ServiceAddOns", json);
                // Request code 1 is the only code OnActivityResult acts on.
                StartActivityForResult(ServiceIntent, 1);
            };
            backButton.Click += (s, e) =>
            {
                // Because the rows share objects with Vm.recurringOptionList, add-ons applied in
                // OnActivityResult are already part of the returned JSON.
                string json = JsonConvertionHelper.SerializeObjectOfAppointmentCreateViewModel(Vm);
                Intent returnIntent = new Intent(this, typeof(AddAppointmentActivity));
                returnIntent.PutExtra("AddOnsObject", json);
                SetResult(Result.Ok, returnIntent);
                Finish();
            };
        }

        /// <summary>
        /// Acts only on request code 1, a result of -1 (Android's RESULT_OK), non-null data and a
        /// non-empty "AddOnsObject" extra; every other case leaves the rows unchanged.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == 1)
            {
                if ((int)resultCode == -1)
                {
                    if (data != null)
                    {
                        string AppointmentAddOns = data.GetStringExtra("AddOnsObject");
                        if (!String.IsNullOrEmpty(AppointmentAddOns))
                        {
                            AppointmentCreateViewModel SelectedLocationContract = JsonConvertionHelper.DeserializeObjectOfAppointmentCreateViewModel(AppointmentAddOns);
                            // Each Cost string is parsed with decimal.Parse under the current
                            // culture and the results are summed. For example, costs "10.50" and
                            // "4.50" give 15.00. An empty add-on list gives 0, which hides the
                            // amount in the row. A Cost that cannot be parsed throws here, and
                            // nothing in this method catches it.
                            decimal totalAddOnAmount = (from p in SelectedLocationContract.AppointmentAddonList.ToList()
                                                        select decimal.Parse(p.Cost)).Sum();
                            // SelectedPosition comes from the filtered list, so it indexes
                            // recurringList, whose entries are the same objects held in
                            // Vm.recurringOptionList.
                            recurringList[SelectedPosition].Addonamount = totalAddOnAmount;
                            recurringList[SelectedPosition].AddonList = SelectedLocationContract.AppointmentAddonList;
                            SelectedRecurringModel.Addonamount = totalAddOnAmount;
                            SelectedRecurringModel.AddonList = SelectedLocationContract.AppointmentAddonList;
                            adapter.RecurringModelList[SelectedPosition].Addonamount = totalAddOnAmount;
                            // Redraws the visible rows so the new amount appears.
                            adapter.NotifyDataSetChanged();
                        }
                    }
                }
            }
        }
      
        /// <summary>
        /// Finds the views, styles the header, and resets Vm, recurringList and
        /// SelectedRecurringModel to empty defaults before OnCreate starts loading.
        /// </summary>
        void InitializeComponents()
        {
            RequestedOrientation = ScreenOrientation.Portrait;
            Vm = new AppointmentCreateViewModel();
            LoadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingPanel);
            backButton = FindViewById<Button>(Resource.Id.backButton);
            backButton.Typeface = font;
            backButton.SetTextColor(Color.Black);
            recurringList = new List<RecurringModel>();
            SelectedRecurringModel = new RecurringModel();
            AppointmentListView = FindViewById<ListView>(Resource.Id.ServiceList);
            TextView Header = FindViewById<TextView>(Resource.Id.ServiceHeader);
            Header.Text = "Appointments List";
            Header.SetTextColor(Color.Black);
            RelativeLayout HeaderLayout = FindViewById<RelativeLayout>(Resource.Id.HeaderLayout);
            HeaderLayout.SetBackgroundColor(Color.Transparent);
            ImageView LogoImage = FindViewById<ImageView>(Resource.Id.logoImage);
            // The logo is set only when MainApp already holds a bitmap; otherwise the layout's own
            // image stays.
            if (MainApp.ImageBitmap != null)
            {
                LogoImage.SetImageBitmap(MainApp.ImageBitmap);
            }

            // Window.SetStatusBarColor exists only from API level 21, hence the guard.
            if (MainApp.IsLollipop)
            {
                Window.SetStatusBarColor(Color.ParseColor("#bfbfbf"));
            }
        }
    }

    /// <summary>
    /// Binds each RecurringModel to a row showing the service title, the date and time, and the
    /// summed add-on amount.
    /// </summary>
    public class AddOnAppointmentListAdapter : BaseAdapter<RecurringModel>
    {

        //values to be passed via this adapter
        public LayoutInflater inflater;
        public Activity context;
        public List<RecurringModel> RecurringModelList;
        int resource;
        Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf");
        Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        public AddOnAppointmentListAdapter(Activity context, int resource, List<RecurringModel> RecurringModelList)
        {
            this.context = context;
            this.RecurringModelList = RecurringModelList;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            this.resource = resource;
        }

        public override RecurringModel this[int index]
        {
            get { return RecurringModelList[index]; }
        }

        /// <summary>
        /// The row position doubles as the id, so ids are stable only while the list order does not
        /// change.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return RecurringModelList.Count; }
        }

        public RecurringModel getItem(int position)
        {
            return RecurringModelList[position];
        }

        /// <summary>
        /// Uses the view-holder pattern: a new row is inflated once and its TextViews are cached in
        /// Tag, and a recycled row reuses that holder. Every field is rewritten on each call, so a
        /// recycled row never keeps values from an earlier item.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            AddOnAppointmentViewHolder holder = null;

            var item = this[position];
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(resource, null);

                holder = new AddOnAppointmentViewHolder();
                holder.Name = view.FindViewById(Resource.Id.TitleText) as TextView;
                holder.Name.Typeface = roboto;
                holder.Time = view.FindViewById(Resource.Id.PriceText) as TextView;
                holder.Time.Typeface = roboto;
                holder.AmountText = view.FindViewById(Resource.Id.TimeText) as TextView;
                holder.ArrowIcon = view.FindViewById(Resource.Id.ArrowText) as TextView;
                holder.ArrowIcon.Typeface = font;
                view.Tag = holder;
            }
            else
            {
                holder = (AddOnAppointmentViewHolder)view.Tag;
            }
            holder.Name.Text = item.Service.Title;
            // Shows the day, abbreviated month and four-digit year, then " @ ", then 12-hour time
            // with the AM/PM designator.
            holder.Time.Text = item.Date.ToString("dd MMM yyyy") + " @ " + item.Date.ToString("h:mm tt");
            // Only a positive amount is shown; zero or negative leaves the text empty.
            if (item.Addonamount > 0)
            {
                holder.AmountText.Text = MainApp.CurrencySymbol + " "+item.Addonamount.SetDecimalFormat().ToString();
            }
            else
            {
                // Clearing is required because a recycled row may still hold another item's
                // amount.
                holder.AmountText.Text = "";
            }
           
            return view;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag, which holds Java objects.
    /// </summary>
    class AddOnAppointmentViewHolder : Java.Lang.Object
    {
        public TextView Name;
        public TextView Time;
        public TextView ArrowIcon;
        public TextView AmountText;
    }
}
