/*
 * Shows one staff member's blocked dates, blocked times and Google calendar busy times in three
 * panels, one visible at a time. All three are loaded by a single FutureUnavailabilityViewModel
 * call on a background thread. ShowTab records the current tab in SelectedTab, which the add
 * button uses to open BlockDateTimeActivity or BlockTimeActivity with the staff id; when that
 * activity returns Ok, everything is reloaded. A delete runs in the view model on a background
 * thread and, on success, removes the row locally and rebuilds the lists without reloading.
 * FillLists is the single place that binds the three lists and their empty views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using PrideRio.Core.Data.Models;
using StickyListHeaders;

namespace PrideRio.Droid
{
    /// <summary>
    /// The unavailability of one staff member ("Selected Staff") in three tabs: blocked dates,
    /// blocked times and the busy times taken from the staff member's Google calendar. A tap on a
    /// blocked date or time offers to delete it.
    /// </summary>
    [Activity(Label = "TabbedActivityForBlockDateTime", Theme = "@android:style/Theme.NoTitleBar")]
    public class TabbedActivityForBlockDateTime : Activity
    {
        public FutureUnavailabilityViewModel Vm;
        public RelativeLayout _loadingLayout, LayoutForGoogleBlockTime, EmptyBlockDateLayoutForGoogleBlockTime;
        private RelativeLayout _blockDatePanel, _blockTimePanel, _googlePanel, _emptyBlockDateLayout, _emptyBlockTimeLayout;
        private TextView _blockDateTab, _blockTimeTab, _googleTab, _addBlockDateText, _addBlockTimeText;
        private ListView _blockDateListView, _blockTimeListView;
        private StickyListHeadersListView _googleBlockTimeListView;
        private Button _backButton, _addButton;
        /// <summary>
        /// StaffId comes from the "Selected Staff" extra and is 0 when the extra is absent.
        /// SelectedTab is 0 for block dates, 1 for block times and 2 for the Google calendar.
        /// </summary>
        private int StaffId, SelectedTab;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.TabbedScreenForBlockDateTime);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new FutureUnavailabilityViewModel();
            StaffId = Intent.GetIntExtra("Selected Staff", 0);
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.BlockAddButton);
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.LoadingRelativeLayout);
            _blockDateTab = FindViewById<TextView>(Resource.Id.BlockDateText);
            _blockTimeTab = FindViewById<TextView>(Resource.Id.BlockTimeText);
            _googleTab = FindViewById<TextView>(Resource.Id.GoogleCalendarText);
            _blockDatePanel = FindViewById<RelativeLayout>(Resource.Id.SearchBlockDateRelativeLayout);
            _blockTimePanel = FindViewById<RelativeLayout>(Resource.Id.SearchBlockTimeDateRelativeLayout);
            _googlePanel = FindViewById<RelativeLayout>(Resource.Id.SearchGoogleBlockTimeRelativeLayout);
            _blockDateListView = FindViewById<ListView>(Resource.Id.GridLayout);
            _emptyBlockDateLayout = FindViewById<RelativeLayout>(Resource.Id.EmptyBlockDateLayout);
            _addBlockDateText = FindViewById<TextView>(Resource.Id.AddBlockDateText);
            _blockTimeListView = FindViewById<ListView>(Resource.Id.GridLayoutForBlockTime);
            _emptyBlockTimeLayout = FindViewById<RelativeLayout>(Resource.Id.EmptyBlockDateTimeLayout);
            _addBlockTimeText = FindViewById<TextView>(Resource.Id.AddBlockDateTimeText);
            LayoutForGoogleBlockTime = FindViewById<RelativeLayout>(Resource.Id.LayoutForGoogleBlockTime);
            EmptyBlockDateLayoutForGoogleBlockTime = FindViewById<RelativeLayout>(Resource.Id.EmptyBlockDateLayoutForGoogleBlockTime);
            _googleBlockTimeListView = FindViewById<StickyListHeadersListView>(Resource.Id.GridLayoutForGoogleBlockTime);

            _blockDateTab.Text = "Block Date";
            _blockTimeTab.Text = "Block Time";
            _googleTab.Text = "Google Calendar";
            _addBlockDateText.Text = "+ Add Block Date";
            _addBlockTimeText.Text = "+ Add Block Time";

            _backButton.Click += delegate { Finish(); };
            _blockDateTab.Click += delegate { ShowTab(0); };
            _blockTimeTab.Click += delegate { ShowTab(1); };
            _googleTab.Click += delegate { ShowTab(2); };
            _addBlockDateText.Click += delegate { AddBlock(0); };
            _addBlockTimeText.Click += delegate { AddBlock(1); };
            _addButton.Click += delegate { AddBlock(SelectedTab); };

            // Row positions match list indices because FillLists builds each adapter from its list
            // in the same order without filtering. This handler always deletes as a block date,
            // and the next one always as a block time.
            _blockDateListView.ItemClick += (sender, e) =>
            {
                ShowDeleteDialog("Delete block date?", Vm.BlockDates[e.Position], true);
            };
            _blockTimeListView.ItemClick += (sender, e) =>
            {
                ShowDeleteDialog("Delete block time?", Vm.BlockTimeDate[e.Position], false);
            };

            // The first tab is shown before the load starts, so the panel visibility is already
            // set while the loading layout is up.
            ShowTab(0);
            LoadData();
        }

        private void ShowTab(int tab)
        {
            SelectedTab = tab;
            _blockDatePanel.Visibility = tab == 0 ? ViewStates.Visible : ViewStates.Gone;
            _blockTimePanel.Visibility = tab == 1 ? ViewStates.Visible : ViewStates.Gone;
            _googlePanel.Visibility = tab == 2 ? ViewStates.Visible : ViewStates.Gone;
            // The active tab's label gets the accent color and the others gray. A tab value
            // outside 0 to 2 would hide all three panels.
            _blockDateTab.SetTextColor(tab == 0 ? Android.Graphics.Color.ParseColor("#17a2c4") : Android.Graphics.Color.Gray);
            _blockTimeTab.SetTextColor(tab == 1 ? Android.Graphics.Color.ParseColor("#17a2c4") : Android.Graphics.Color.Gray);
            _googleTab.SetTextColor(tab == 2 ? Android.Graphics.Color.ParseColor("#17a2c4") : Android.Graphics.Color.Gray);
            // Google calendar times are only read here; they are added in the calendar itself.
            _addButton.Visibility = tab == 2 ? ViewStates.Gone : ViewStates.Visible;
        }

        private void AddBlock(int tab)
        {
            // Any tab other than 0 opens BlockTimeActivity. Request code 0 is what
            // OnActivityResult checks before reloading.
            var intent = new Intent(this, tab == 0 ? typeof(BlockDateTimeActivity) : typeof(BlockTimeActivity));
            intent.PutExtra("Selected Staff", StaffId);
            StartActivityForResult(intent, 0);
        }

        private void LoadData()
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // On failure the view model's lists keep whatever they held, and FillLists
                    // still runs afterwards.
                    Vm.GetCustomerBatchDetails(StaffId);
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // FillLists runs after an error too, so the panels show whatever the view
                    // model holds, or their empty layouts.
                    FillLists();
                });
            }).Start();
        }

        private void FillLists()
        {
            // Null lists are replaced with empty ones, so the adapters, the Count checks and later
            // Remove calls all work after a failed load.
            if (Vm.BlockDates == null) Vm.BlockDates = new List<FutureUnavailability>();
            if (Vm.BlockTimeDate == null) Vm.BlockTimeDate = new List<FutureUnavailability>();
            if (Vm.googleBlockTime == null) Vm.googleBlockTime = new List<FutureUnavailability>();

            // Each row shows the start date as the full month name, a two-digit day and a
            // four-digit year, followed by " - " and the reason when there is one.
            _blockDateListView.Adapter = new ArrayAdapter<string>(this, Resource.Layout.ListCustomDisplayLayout, Resource.Id.listCustomText,
                Vm.BlockDates.Select(p => p.StartDateTime.ToString("MMMM dd yyyy") + (string.IsNullOrEmpty(p.Reason) ? "" : " - " + p.Reason)).ToList());
            _emptyBlockDateLayout.Visibility = Vm.BlockDates.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

            // BlockDescription receives the block's start and end for both of its pairs of
            // arguments. The reason is appended as it is for block dates.
            _blockTimeListView.Adapter = new ArrayAdapter<string>(this, Resource.Layout.ListCustomDisplayLayout, Resource.Id.listCustomText,
                Vm.BlockTimeDate.Select(p => Vm.BlockDescription(p.StartDateTime, p.EndDateTime, p.StartDateTime, p.EndDateTime) + (string.IsNullOrEmpty(p.Reason) ? "" : " - " + p.Reason)).ToList());
            _emptyBlockTimeLayout.Visibility = Vm.BlockTimeDate.Count == 0 ? ViewStates.Visible : ViewStates.Gone;

            // The sticky list groups the rows by StaffId: the admin's rows (StaffId 0) come first.
            var googleList = Vm.googleBlockTime.OrderBy(o => o.Id).ToList();
            // The value is one past the last row with StaffId 0 after sorting by Id. With StaffIds
            // [0, 0, 7] it is 2; with no StaffId 0 it is 0, since FindLastIndex then gives -1.
            int lastAdminIndex = googleList.FindLastIndex(a => a.StaffId == 0) + 1;
            _googleBlockTimeListView.Adapter = new GoogleBlockTimeStickyListHeader(this, googleList, lastAdminIndex);
            EmptyBlockDateLayoutForGoogleBlockTime.Visibility = googleList.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            // Exactly one of the Google list and its empty layout is visible, depending on whether
            // any rows were loaded.
            LayoutForGoogleBlockTime.Visibility = googleList.Count == 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        private void ShowDeleteDialog(string title, FutureUnavailability item, bool isBlockDate)
        {
            // The dialog cannot be cancelled, so only its yes or no button closes it. It is not
            // shown when the activity is already finishing, but the button handlers are attached
            // either way.
            Dialog deleteMessageDialog = new Dialog(this, Resource.Style.Theme_Build);
            deleteMessageDialog.SetContentView(Resource.Layout.DeleteMessageDialog);
            var headerTitle = (TextView)deleteMessageDialog.FindViewById(Resource.Id.messageHeader);
            headerTitle.Text = title;
            deleteMessageDialog.SetCancelable(false);
            if (!IsFinishing)
            {
                deleteMessageDialog.Show();
            }
            var yesButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.yesButton);
            yesButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
                // The dialog closes first; the loading layout then covers the screen while the
                // delete runs.
                DeleteBlock(item, isBlockDate);
            };
            var noButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.noButton);
            noButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
            };
        }

        private void DeleteBlock(FutureUnavailability item, bool isBlockDate)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // Both delete calls take a list of ids; here the list always holds just the
                    // tapped block.
                    var ids = new List<int> { item.Id };
                    if (isBlockDate)
                    {
                        Vm.DeleteDateById(ids);
                    }
                    else
                    {
                        Vm.DeleteTimeById(ids);
                    }
                    // A delete that does not throw can still fail. IntResult carries that outcome,
                    // and its message goes to the same alert an exception would.
                    if (!Vm.IntResult.IsSuccess)
                    {
                        message = Vm.IntResult.Message;
                    }
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                        // On failure the row stays in the list, so the panel keeps matching what
                        // the view model last loaded.
                        return;
                    }
                    (isBlockDate ? Vm.BlockDates : Vm.BlockTimeDate).Remove(item);
                    FillLists();
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only the add screens are started for a result, both with code 0. A Canceled result,
            // for example after pressing back there, leaves the lists as they are.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                LoadData();
            }
        }
    }
}
