/*
 * Lists the bookable resources, loading them on a worker thread and rebuilding the list adapter on
 * the UI thread once they arrive. OnCreate wires the buttons, the popup menu and the row taps,
 * then calls LoadData. State is shared through the IsSelected flags on the items of
 * Vm.ResourcesList: row taps in edit mode set them, and the menu button reads them to build its
 * entries. A bulk action, or an Ok result from AddResourceActivity, ends with SetEditMode(false)
 * and then LoadData, so the list is always read again rather than patched in place.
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

namespace PrideRio.Droid
{
    /// <summary>
    /// The bookable resources (rooms, equipment); a row opens it for editing in
    /// AddResourceActivity, the add button makes a new one. In edit mode taps select resources and
    /// the menu makes them active or inactive, or deletes them.
    /// </summary>
    [Activity(Label = "ResourceListActivity", Theme = "@android:style/Theme.NoTitleBar")]
    public class ResourceListActivity : Activity
    {
        /// <summary>
        /// Holds ResourcesList, which the adapter shows and whose items carry the IsSelected flags
        /// the menu reads; it is filled by GetResources on the worker thread.
        /// </summary>
        public ResourcesViewModel Vm;
        /// <summary>
        /// Decides whether a row tap toggles selection or opens the editor; it is changed through
        /// SetEditMode so that the selection flags get cleared with it.
        /// </summary>
        public bool IsEditable;
        /// <summary>
        /// Null until the first LoadData reaches the UI thread, and replaced by a new adapter on
        /// every reload.
        /// </summary>
        private CustomAdapterForResources _customAdapter;
        private ListView _resourceListView;
        private Button _backButton, _addButton, _editButton, _menuButton;
        private ListPopupWindow _menuPopup;
        private ArrayAdapter<string> _menuAdapter;
        private TextView _emptyView;
        private RelativeLayout _loadingLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ResourceListLayout);
            RequestedOrientation = ScreenOrientation.Portrait;

            Vm = new ResourcesViewModel();
            _backButton = FindViewById<Button>(Resource.Id.backButton);
            _backButton.Typeface = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
            _addButton = FindViewById<Button>(Resource.Id.addButton);
            _editButton = FindViewById<Button>(Resource.Id.EditButton);
            _menuButton = FindViewById<Button>(Resource.Id.MenuButton);
            _editButton.Text = "Edit";
            _menuButton.Visibility = ViewStates.Gone;
            // Starts empty because the menu entries are rebuilt on each tap of the menu button
            // from the current selection.
            _menuAdapter = new ArrayAdapter<string>(this, Resource.Layout.ListCustomDisplayLayout, Resource.Id.listCustomText, new List<string>());
            _menuPopup = new ListPopupWindow(this);
            _menuPopup.SetAdapter(_menuAdapter);
            _menuPopup.AnchorView = _menuButton;
            _menuPopup.Modal = true;
            _resourceListView = FindViewById<ListView>(Resource.Id.ResourceListView);
            _emptyView = FindViewById<TextView>(Resource.Id.Emptyview);
            _emptyView.Text = "No Resources";
            _loadingLayout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);

            _backButton.Click += delegate { Finish(); };
            // Request code 0 is the only code OnActivityResult reloads for.
            _addButton.Click += delegate { StartActivityForResult(typeof(AddResourceActivity), 0); };
            _editButton.Click += delegate { SetEditMode(!IsEditable); };

            _menuButton.Click += delegate
            {
                // The null check lets a tap before the first load find no selection and return
                // without showing the menu.
                var selected = (Vm.ResourcesList ?? new List<Resources>()).Where(r => r.IsSelected).ToList();
                if (selected.Count == 0)
                {
                    return;
                }
                _menuAdapter.Clear();
                // The entries follow the selection: one enabled and one disabled resource give
                // ACTIVE, INACTIVE, DELETE; all enabled give INACTIVE, DELETE. DELETE is always
                // last.
                if (selected.Any(r => !r.IsEnabled))
                {
                    _menuAdapter.Add("ACTIVE");
                }
                if (selected.Any(r => r.IsEnabled))
                {
                    _menuAdapter.Add("INACTIVE");
                }
                _menuAdapter.Add("DELETE");
                _menuPopup.Show();
            };

            _menuPopup.ItemClick += (sender, e) =>
            {
                _menuPopup.Dismiss();
                // The chosen entry text is the action string BulkOperation compares against, and
                // the selection is read again at click time.
                BulkOperation(_menuAdapter.GetItem(e.Position), Vm.ResourcesList.Where(r => r.IsSelected).ToList());
            };

            // The row's own edit button is kept hidden by the adapter, so a tap on the row opens it
            // (in edit mode, selects it).
            _resourceListView.ItemClick += (sender, e) =>
            {
                if (IsEditable)
                {
                    // Toggles the flag on the model object itself, so the menu button sees the
                    // change through Vm.ResourcesList.
                    var resource = _customAdapter.getItem(e.Position);
                    resource.IsSelected = !resource.IsSelected;
                    _customAdapter.NotifyDataSetChanged();
                    return;
                }
                var intent = new Intent(this, typeof(AddResourceActivity));
                // The resource travels to the editor as JSON under "ResourceObject"; request code
                // 0 makes an Ok answer trigger a reload.
                intent.PutExtra("ResourceObject", JsonConvertionHelper.SerializeObjectOfResources(_customAdapter.getItem(e.Position)));
                StartActivityForResult(intent, 0);
            };

            LoadData();
        }

        private void LoadData()
        {
            // The overlay is shown before the thread starts and hidden on the UI thread whether
            // the load succeeded or failed.
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    // Runs off the UI thread; any exception is turned into a message by
                    // ExceptionHandlerClass instead of escaping the thread.
                    Vm.GetResources(0);
                }
                catch (Exception e)
                {
                    message = ExceptionHandlerClass.CheckExceptionHandle(e);
                }
                // Views may only be touched on the UI thread, so alert, adapter and empty view are
                // handled here.
                RunOnUiThread(() =>
                {
                    _loadingLayout.Visibility = ViewStates.Gone;
                    if (message != null)
                    {
                        JsonConvertionHelper.ShowAlertDialog(this, "Alert", message);
                    }
                    // The adapter is rebuilt even after an error, over an empty list if
                    // ResourcesList is null, so the "No Resources" view shows instead of stale
                    // rows.
                    _customAdapter = new CustomAdapterForResources(this, Resource.Layout.singleresourcelistview, Vm.ResourcesList ?? new List<Resources>());
                    _resourceListView.Adapter = _customAdapter;
                    _emptyView.Visibility = _customAdapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
                });
            }).Start();
        }

        private void SetEditMode(bool isEditable)
        {
            IsEditable = isEditable;
            _editButton.Text = IsEditable ? "Done" : "Edit";
            _menuButton.Visibility = IsEditable ? ViewStates.Visible : ViewStates.Gone;
            // Selection is cleared on every mode change, entering or leaving, so edit mode always
            // starts with nothing selected.
            foreach (var resource in Vm.ResourcesList ?? new List<Resources>())
            {
                resource.IsSelected = false;
            }
            // The null-conditional call covers SetEditMode running before the first load has
            // created the adapter.
            _customAdapter?.NotifyDataSetChanged();
        }

        /// <summary>
        /// Active and inactive send the selected resources with IsEnabled set; delete removes them.
        /// </summary>
        private void BulkOperation(string action, List<Resources> selected)
        {
            _loadingLayout.Visibility = ViewStates.Visible;
            new Thread(() =>
            {
                string message = null;
                try
                {
                    if (action == "DELETE")
                    {
                        // Delete sends only the ids and reports through IntResult, while Update
                        // reports through Result.
                        Vm.Delete(selected.Select(r => r.Id).ToList());
                        message = Vm.IntResult.IsSuccess ? null : Vm.IntResult.Message;
                    }
                    else
                    {
                        // Each new Resources object gets only Id, Name and ServiceIds copied, with
                        // IsEnabled true for ACTIVE and false for INACTIVE; the listed items stay
                        // as they were until the reload.
                        Vm.Update(selected.Select(r => new Resources { Id = r.Id, Name = r.Name, ServiceIds = r.ServiceIds, IsEnabled = action == "ACTIVE" }).ToList());
                        message = Vm.Result.IsSuccess ? null : Vm.Result.Message;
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
                        // On failure, edit mode and the selection are left as they are so the user
                        // can try again.
                        return;
                    }
                    // On success edit mode ends first, clearing the flags, and then the list is
                    // read again.
                    SetEditMode(false);
                    LoadData();
                });
            }).Start();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // AddResourceActivity answers Ok after a save or a delete.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                SetEditMode(false);
                LoadData();
            }
        }
    }
}
