/*
 * Shows appointment statuses in a list with a search filter and a per-row delete button. The
 * adapter keeps the full list and the list currently shown. GetFilter rebuilds the shown list and
 * redraws the rows. GetView binds each row and gives its delete button a DeleteButtonClick for
 * that row's status. The click deletes the status through the owning ArrivalStatusListActivity's
 * view model on a worker thread, then updates both lists and the UI on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using PrideRio.Core.Data.Models;

namespace PrideRio.Droid
{
    public class CustomAdapterForAppointmentStatusList : BaseAdapter<AppointmentStatus>
    {
        public LayoutInflater inflater;
        public Activity context;
        public ArrivalStatusListActivity Activity;
        /// <summary>
        /// Both names start as the same list object. GetFilter later points StatusList at a new
        /// filtered copy, while FilterList keeps the list passed in, so each search starts from the
        /// full set.
        /// </summary>
        List<AppointmentStatus> StatusList, FilterList;
        /// <summary>
        /// Used in GetView only as a mode flag. Zero means a read-only list with centred text and
        /// no delete buttons; any other value means an editable list.
        /// </summary>
        int resource;
        /// <summary>
        /// Shared by every GetView call and overwritten on each bind, so it is only valid during
        /// the current call.
        /// </summary>
        AppointmentStatusViewHolder holder;
        public CustomAdapterForAppointmentStatusList(Activity context, int resource, List<AppointmentStatus> StatusList)
        {
            this.context = context;
            this.StatusList = StatusList;
            this.FilterList = StatusList;
            this.resource = resource;
            // The context passed in is the list activity; the delete flow reads its LoadingLayout,
            // view models and list.
            Activity = context as ArrivalStatusListActivity;
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }
        /// <summary>
        /// Matching ignores case and checks for a substring. For example, "BOOK" matches "Booked"
        /// because both become "book…". Empty text keeps every item, since Contains("") is true.
        /// </summary>
        public void GetFilter(string searchText)
        {
            StatusList = FilterList.Where(p => p.Status.ToLower().Contains(searchText.ToLower())).ToList();
            NotifyDataSetChanged();

        }

        public override AppointmentStatus this[int index]
        {
            get { return StatusList[index]; }
        }

        /// <summary>
        /// Ids are positions in the current (possibly filtered) list, so they change after a
        /// search.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get
            {
                return StatusList.Count;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            AppointmentStatus item = this[position];
            if (view == null)
            {
                // The layout is fixed here; the constructor's resource value does not choose it.
                view = context.LayoutInflater.Inflate(Resource.Layout.lookupitem_detail_layout, null, true);
                holder = new AppointmentStatusViewHolder();
                holder.StatusView = view.FindViewById(Resource.Id.txtLookupItemName) as TextView;
                holder.DeleteButton = view.FindViewById(Resource.Id.btnDeleteLookupList) as Button;
                holder.DeleteButton.Typeface = Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
                view.Tag = holder;
            }
            else
            {
                holder = (AppointmentStatusViewHolder)view.Tag;
            }
            // Every branch sets Gravity and Visibility explicitly, because a recycled row would
            // otherwise keep the settings from the status it showed before.
            if(resource == 0)
            {
                holder.StatusView.Gravity = GravityFlags.Center;
                holder.DeleteButton.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.StatusView.Gravity = GravityFlags.Left;
                if (item.IsCustom)
                {
                    holder.DeleteButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    holder.DeleteButton.Visibility = ViewStates.Gone;
                }
            }
            // A fresh listener is set on every bind, so a recycled button deletes the status it
            // now shows and not the earlier one.
            holder.DeleteButton.SetOnClickListener(new DeleteButtonClick(this, item));
            holder.StatusView.Text = item.Status;
            holder.StatusView.SetTypeface(Typeface.CreateFromAsset(global::Android.App.Application.Context.Assets, "fonts/Roboto-Regular.ttf"), TypefaceStyle.Normal);
            return view;
        }

        private class DeleteButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            CustomAdapterForAppointmentStatusList adapter;
            AppointmentStatus AppointmentStatus;
            public DeleteButtonClick(CustomAdapterForAppointmentStatusList adapter, AppointmentStatus AppointmentStatus)
            {
                this.adapter = adapter;
                this.AppointmentStatus = AppointmentStatus;
            }
            /// <summary>
            /// Shows the activity's loading overlay first. The delete call runs off the UI thread,
            /// and all view changes are posted back with RunOnUiThread.
            /// </summary>
            public void OnClick(View v)
            {
                adapter.Activity.LoadingLayout.Visibility = ViewStates.Visible;
                System.Threading.ThreadStart thr = new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        adapter.Activity.AppointmentStatusViewModel.DeleteById(AppointmentStatus.Id);
                    }
                    catch (Exception ex)
                    {
                        // After a failure the overlay is hidden here and the UI block below still
                        // runs, so the outcome is judged from IntResult, which now holds the failure.
                        adapter.Activity.AppointmentStatusViewModel.IntResult = new ResultHelper<object> { Message = ExceptionHandlerClass.CheckExceptionHandle(ex) };
                        adapter.Activity.RunOnUiThread(() =>
                        {
                            adapter.Activity.LoadingLayout.Visibility = ViewStates.Gone;
                        });

                    }
                    adapter.Activity.RunOnUiThread(() =>
                    {
                        adapter.Activity.LoadingLayout.Visibility = ViewStates.Gone;
                        if (adapter.Activity.AppointmentStatusViewModel.IntResult != null && adapter.Activity.AppointmentStatusViewModel.IntResult.IsSuccess)
                        {
                            // Removes the status from the view model's list and from the rows a
                            // search shows, marks the activity as updated and redraws the adapter.
                            adapter.Activity.Vm.AppointmentStatusList.Remove(AppointmentStatus);
                            // Before any search, StatusList and FilterList are one list, so this
                            // also removes the status from the search source. After a search, only
                            // the filtered copy loses it.
                            adapter.StatusList.Remove(AppointmentStatus);
                            adapter.Activity.IsUpdated = true;
                            adapter.NotifyDataSetChanged();
                        }
                        else
                        {
                            // IntResult may be null here, as the check above allows, and then the
                            // alert shows no message.
                            JsonConvertionHelper.ShowAlertDialog(adapter.Activity, "Alert", adapter.Activity.AppointmentStatusViewModel.IntResult?.Message);
                        }
                    });
                });
                // Each click starts its own thread. Two quick clicks therefore run two deletes at
                // the same time.
                System.Threading.Thread thread = new System.Threading.Thread(thr);
                thread.Start();
            }
        }
    }
    /// <summary>
    /// Stored in the row's Tag so recycled rows skip the FindViewById lookups and the font setup.
    /// </summary>
    class AppointmentStatusViewHolder : Java.Lang.Object
    {
        public TextView StatusView;
        public Button DeleteButton;
    }
}
