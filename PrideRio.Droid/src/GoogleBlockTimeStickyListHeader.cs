/*
 * Adapts a list of blocked time entries for a sticky-header list view, grouping rows under one
 * header per StaffId, where StaffId 0 stands for entries blocked by an admin. Tapping a row
 * toggles a selection flag on its entry. Each header reads the flags of its group to offer Select
 * All, Unselect and Delete, and every change calls NotifyDataSetChanged so rows and headers redraw
 * from those shared flags. Delete opens a confirmation dialog; a background thread then asks the
 * activity's Vm to delete the selected ids and, on success, swaps in the updated list on the UI
 * thread. A user whose role is STAFF cannot select admin entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using PrideRio.Core;
using Android.Graphics;
using System.Threading;
using StickyListHeaders;

namespace PrideRio.Droid
{
    public class GoogleBlockTimeStickyListHeader : BaseAdapter<FutureUnavailability>,
    IStickyListHeadersAdapter
    {
        /// <summary>
        /// Backing rows; the constructor adopts the caller's list itself, and the deletion path
        /// replaces it with a freshly sorted copy.
        /// </summary>
        public List<FutureUnavailability> mlist = new List<FutureUnavailability>();
        private const int TYPE_ITEM = 0;
        private const int TYPE_SEPARATOR = 1;
        /// <summary>
        /// Header/item flag per row, appended only by addSection and addItem; rows supplied through
        /// the constructor have no entry here.
        /// </summary>
        private List<int> totalCount = new List<int>();
        public bool IsAllSelected;
        private Typeface font = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/fontawesome-webfont.ttf");
        private Typeface icomoon = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/icomoon.ttf");
        private Typeface roboto = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/Roboto-Light.ttf");
        private Typeface nueue = Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "fonts/nueue_normal.ttf");
        public TabbedActivityForBlockDateTime mContext;
        public bool IsSelected;
        public int ItemPosition;
        public int ItemValue;
        /// <summary>
        /// Starts as the index given by the caller; after a deletion it becomes the position just
        /// past the last admin entry in the Id-sorted list.
        /// </summary>
        public int previousId;
        public bool staffAdded;
        /// <summary>
        /// Its staffId is overwritten with each row's StaffId as that row is bound, so it holds the
        /// value of the last bound row.
        /// </summary>
        public GoogleTimesHeader GoogleTimesHeader = new GoogleTimesHeader();
        public GoogleBlockTimeStickyListHeader(TabbedActivityForBlockDateTime mContext, List<FutureUnavailability> list, int index)
        {
            this.mContext = mContext;
            this.mlist = list;
            previousId = index;
            staffAdded = false;
        }

        #region StickyGridHeaders Adapter implementation

        public override long GetItemId(int position)
        {
            return position;
        }



        public override int Count
        {
            get
            {
                return mlist.Count;
            }
        }

        #endregion

        /// <summary>
        /// Appends a row and its flag together so totalCount stays aligned with mlist; 1 marks a
        /// section row, and addItem below uses 0.
        /// </summary>
        public void addSection(FutureUnavailability item)
        {
            this.mlist.Add(item);
            this.totalCount.Add(1);
        }

        public void addItem(FutureUnavailability item)
        {
            this.mlist.Add(item);
            this.totalCount.Add(0);
        }

        public override FutureUnavailability this[int index]
        {
            get
            {
                return this.mlist[index];
            }
        }

        public int getItemViewType(int position)
        {
            if (this.totalCount[position] == 0)
                return TYPE_ITEM;

            return TYPE_SEPARATOR;
        }

        /// <summary>
        /// The header id is the StaffId, so the rows of one staff member, or the admin rows at 0,
        /// come under one header.
        /// </summary>
        long IStickyListHeadersAdapter.GetHeaderId(int position)
        {
            var item = this.mlist[position];
            return item.StaffId;
        }

        View IStickyListHeadersAdapter.GetHeaderView(int position, View convertView, ViewGroup parent)
        {
            FutureUnavailability item = this[position];
            var holder = default(GoogleBlockDateViewSectionHolder);

            if (convertView == null)
            {
                holder = new GoogleBlockDateViewSectionHolder();
                convertView = ((Activity)mContext).LayoutInflater.Inflate(Resource.Layout.ListBlockDateViewSectionItem, parent, false);
                holder.EventLabel = convertView.FindViewById(Resource.Id.blockEventName) as TextView;
                holder.CheckedTextForGoogleBlockTime = convertView.FindViewById(Resource.Id.txtForSelectAllInHeaderForGoogleBlockTime) as TextView;
                holder.EventText = convertView.FindViewById(Resource.Id.txtForOnlyAdminInHeaderForGoogleBlockTime) as TextView;
                holder.DeleteButtonForGoogleBlockTime = convertView.FindViewById(Resource.Id.btn_delete_btnForGoogleBlockTime) as Button;
                holder.DeleteButtonForGoogleBlockTime.Typeface = font;
                holder.EventLabel.Typeface = roboto;
                if (MainApp.IsLollipop)
                {
                    holder.DeleteButtonForGoogleBlockTime.SetBackgroundResource(Resource.Drawable.btn);
                }

                convertView.Tag = holder;
            }
            else
            {
                holder = (GoogleBlockDateViewSectionHolder)convertView.Tag;
            }
            
            // The header remembers its group's StaffId, and the select text view's Id is set to
            // that StaffId as well.
            holder.id = item.StaffId;

            holder.CheckedTextForGoogleBlockTime.Id = item.StaffId;

            // StaffId 0 marks an admin block, and a STAFF user sees an extra note that only admin
            // can remove it; for staff groups the note text is only cleared, not hidden.
            if (item.StaffId == 0)
            {
                holder.EventLabel.Text = "Blocked by Admin";
                if (mContext.Vm.GetRole().Trim() == "STAFF")
                {
                    holder.EventText.Text = "(only admin can remove)";
                    holder.EventText.Visibility = ViewStates.Visible;
                }
            }
            else
            {
                holder.EventLabel.Text = "Blocked by Staff";
                holder.EventText.Text = "";
            }




            // getList always contains the header's own item, so it is never empty.
            var getList = mlist.FindAll(x => x.StaffId == item.StaffId);

            var getSelectedItems = getList.FindAll(x => x.IsSelected);

            // Select All and Delete appear only once at least one row in the group is selected.
            if (getSelectedItems.Count > 0)
            {
                holder.DeleteButtonForGoogleBlockTime.Visibility = ViewStates.Visible;
                holder.CheckedTextForGoogleBlockTime.Visibility = ViewStates.Visible;
                holder.CheckedTextForGoogleBlockTime.Text = "Select All";
                holder.CheckedTextForGoogleBlockTime.SetTextColor(Color.ParseColor("#B3FFFFFF"));
            }
            else
            {
                holder.DeleteButtonForGoogleBlockTime.Visibility = ViewStates.Gone;
                holder.CheckedTextForGoogleBlockTime.Visibility = ViewStates.Gone;
            }



            // When every row of the group is selected, the text flips to a green Unselect; because
            // getList holds at least one item, equal counts mean getSelectedItems is non-empty and
            // index 0 is valid.
            if (getSelectedItems.Count == getList.Count)
            {
                if (holder.id == getSelectedItems[0].StaffId)
                {
                    holder.CheckedTextForGoogleBlockTime.SetTextColor(Color.ParseColor("#5db238"));
                    holder.CheckedTextForGoogleBlockTime.Text = "Unselect";
                }
                else
                {
                    holder.CheckedTextForGoogleBlockTime.SetTextColor(Color.ParseColor("#B3FFFFFF"));
                    holder.CheckedTextForGoogleBlockTime.Text = "Select All";
                }
            }



            // Listeners are rebuilt on each bind so a recycled header acts on the group it now
            // shows.
            holder.DeleteButtonForGoogleBlockTime.SetOnClickListener(new DeleteButtonClick(this, item));

            holder.CheckedTextForGoogleBlockTime.SetOnClickListener(new CheckedTextViewClick(this, item));

            return convertView;
        }



        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            FutureUnavailability item = this[position];
            GoogleTimesHeader.staffId = item.StaffId;
            var holder = default(GoogleBlockDateViewHolder);
            if (convertView == null)
            {
                holder = new GoogleBlockDateViewHolder();
                convertView = ((Activity)mContext).LayoutInflater.Inflate(Resource.Layout.ListBlockDateViewItem, parent, false);
                holder.EventLabel = convertView.FindViewById(Resource.Id.blockEventName) as TextView;
                holder.EventTime = convertView.FindViewById(Resource.Id.blockEventTime) as TextView;
                holder.EventTimeOtherInfo = convertView.FindViewById(Resource.Id.btn_OtherInfoForBlockList) as TextView;

                holder.CheckLabel = convertView.FindViewById(Resource.Id.checkLabel) as TextView;
                holder.CheckLabel.Typeface = icomoon;
                holder.EventLabel.Typeface = roboto;
                holder.EventTime.Typeface = roboto;
                holder.EventTimeOtherInfo.Typeface = nueue;
                convertView.Tag = holder;
            }
            else
            {
                holder = (GoogleBlockDateViewHolder)convertView.Tag;
            }
            // Visibility is reset first because a recycled row may have had its check label
            // hidden; the rules below then hide it again where needed.
            holder.EventTime.Visibility = ViewStates.Visible;
            holder.EventTimeOtherInfo.Visibility = ViewStates.Visible;
            holder.CheckLabel.Visibility = ViewStates.Visible;

            holder.EventLabel.Text = FormatHelper.ProperCase(item.Reason);

            // BlockDescription gets the start and end twice; its result is split on spaces and
            // must have at least four words, or the indexing below throws.
            string formatDate = mContext.Vm.BlockDescription(item.StartDateTime, item.EndDateTime, item.StartDateTime, item.EndDateTime);

            string[] splittedString = formatDate.Split(' ');

            // Words 0 and 3 are wrapped in small grey font tags, words 1 and 2 stay plain, and any
            // further words follow with single spaces; Html.FromHtml turns the tags into styled
            // spans.
            string showDate = "<font color=#7c7e7e><small>" + splittedString[0] + " </small></font>" + splittedString[1] + " " + splittedString[2] + " <font color=#7c7e7e><small>" + splittedString[3] + "</small></font>";
            for (int i = 4; i < splittedString.Length; i++)
            {
                showDate = showDate + " " + splittedString[i];
            }
            holder.EventTime.SetText(Android.Text.Html.FromHtml(showDate), TextView.BufferType.Spannable);

            // The second line describes the recurrence, built from the entry's RecurringRule,
            // which is dereferenced here, so every entry needs one.
            var expando = mContext.Vm.BlockDetail(item.StartDateTime, item.RecurringRule.Until, item.RecurringRule.Freq, item.RecurringRule.RepeatEvery, item.RecurringRule.Byday, item.RecurringRule.Count);

            holder.EventTimeOtherInfo.Text = expando;



            // The check label's background shows whether this entry is selected.
            if (item.IsSelected)
            {
                holder.CheckLabel.SetBackgroundResource(Resource.Drawable.timecheck);
            }
            else
            {
                holder.CheckLabel.SetBackgroundResource(Resource.Drawable.timenocheck);
            }

            // Selection is scoped by kind. Once anything is selected, check labels show on admin
            // rows only if some admin entry is selected, and on staff rows only if some staff
            // entry is selected. Selecting a single StaffId 5 entry shows checks on staff rows and
            // hides them on admin rows. With nothing selected, no check label shows.
            var filteredList = mlist.FindAll(x => x.IsSelected);
            var anyAdminItemSelected = filteredList.Any(x => x.StaffId == 0);
            var anyStaffItemSelected = filteredList.Any(x => x.StaffId != 0);

            if (filteredList.Count > 0)
            {
                if (item.StaffId == 0)
                {

                    if (anyAdminItemSelected)
                    {
                        holder.CheckLabel.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        holder.CheckLabel.Visibility = ViewStates.Gone;
                    }
                }

                if (item.StaffId != 0)
                {
                    if (anyStaffItemSelected)
                    {
                        holder.CheckLabel.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        holder.CheckLabel.Visibility = ViewStates.Gone;
                    }
                }
            }
            else
            {
                holder.CheckLabel.Visibility = ViewStates.Gone;
            }


            // Applied last so it overrides the rules above: STAFF users never see a check on admin
            // entries, matching ViewClick, which does not toggle them for that role.
            if (mContext.Vm.GetRole().Trim() == "STAFF" && item.StaffId == 0)
            {
                holder.CheckLabel.Visibility = ViewStates.Gone;
            }

            // The listener captures the position, not the entry, and reads mlist at the time of
            // the tap.
            convertView.SetOnClickListener(new ViewClick(this, position, holder.CheckLabel, GoogleTimesHeader));

            return convertView;
        }
       
        /// <summary>
        /// Builds a non-cancelable confirmation dialog; it is shown only when the activity is not
        /// finishing and the list has entries, while its buttons are wired in either case. Yes
        /// dismisses it and starts deleting exactly the given entries; No only dismisses it.
        /// </summary>
        public void ShowMessageDialogForDeleteGoogleCalenadrList(List<FutureUnavailability> list)
        {
            Android.App.Dialog deleteMessageDialog = new Android.App.Dialog(mContext, Resource.Style.Theme_Build);
            deleteMessageDialog.SetContentView(Resource.Layout.DeleteMessageDialog);

            var headerTitle = (TextView)deleteMessageDialog.FindViewById(Resource.Id.messageHeader);
            headerTitle.Text = "Delete block time?";



            deleteMessageDialog.SetCancelable(false);
            deleteMessageDialog.Window.SetLayout(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            if (!mContext.IsFinishing)
            {
                if (list.Count > 0)
                {
                    deleteMessageDialog.Show();
                }
            }
            var yesButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.yesButton);
            yesButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
                deleteMessageDialog.Hide();
                DeleteGoogleCalendarBlockTime(list);
            };
            var noButton = (Button)deleteMessageDialog.FindViewById(Resource.Id.noButton);
            noButton.Click += delegate
            {
                deleteMessageDialog.Dismiss();
                deleteMessageDialog.Hide();

            };
        }
        /// <summary>
        /// Shows the loading overlay on the calling thread and runs the Vm call on a new thread, so
        /// it has to be called from the UI thread.
        /// </summary>
        public void DeleteGoogleCalendarBlockTime(List<FutureUnavailability> deletionList)
        {
            mContext._loadingLayout.Visibility = ViewStates.Visible;

            new Thread(() =>
            {
               
                // Only the Ids are passed to the Vm.
                List<int> ListOfId = deletionList.Select(k => k.Id).ToList();
                try
                {
                    mContext.Vm.DeleteGoogleTimeById(ListOfId);

                    // On failure the Vm's message is shown and the overlay hidden; the local lists
                    // are left as they were, so the selection remains.
                    if (!mContext.Vm.IntResult.IsSuccess)
                    {
                        JsonConvertionHelper.ShowAlertDialog(mContext, "Alert", mContext.Vm.IntResult.Message);

                        mContext.RunOnUiThread(() => { mContext._loadingLayout.Visibility = ViewStates.Gone; });

                    }
                    else
                    {

                        // On success the deleted ids are removed from the activity's Vm list,
                        // which is then copied, sorted by Id, for the adapter.
                        mContext.Vm.googleBlockTime.RemoveAll(x => ListOfId.Contains(x.Id));

                        var getList = mContext.Vm.googleBlockTime.OrderBy(o => o.Id).ToList();

                        // FindLastIndex gives -1 when no admin entry is left, so previousId
                        // becomes 0; with sorted StaffIds 0, 0, 5, 7 it returns 1, and previousId
                        // becomes 2.
                        int lastAdminIndex = getList.FindLastIndex(a => a.StaffId == 0);

                        lastAdminIndex++;

                        // Replaced on the UI thread just before NotifyDataSetChanged, so the list
                        // view never reads the new list ahead of the notice.
                        mContext.RunOnUiThread(() =>
                        {
                            mlist = getList;
                            previousId = lastAdminIndex;
                            NotifyDataSetChanged();
                            // After the swap, the empty-state layout is shown when the Vm list is
                            // null or empty, and the list layout otherwise.
                            if (mContext.Vm.googleBlockTime == null)
                            {
                                mContext.EmptyBlockDateLayoutForGoogleBlockTime.Visibility = ViewStates.Visible;
                                mContext.LayoutForGoogleBlockTime.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                if (mContext.Vm.googleBlockTime.Count == 0)
                                {
                                    mContext.EmptyBlockDateLayoutForGoogleBlockTime.Visibility = ViewStates.Visible;
                                    mContext.LayoutForGoogleBlockTime.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    mContext.EmptyBlockDateLayoutForGoogleBlockTime.Visibility = ViewStates.Gone;
                                    mContext.LayoutForGoogleBlockTime.Visibility = ViewStates.Visible;
                                }
                            }
                        });

                        // Posted after the swap, so the overlay is removed once the list has been
                        // refreshed.
                        mContext.RunOnUiThread(() => { mContext._loadingLayout.Visibility = ViewStates.Gone; });

                    }
                }
                catch (System.Exception)
                {
                    // Any exception from the Vm call or the list work hides the overlay and shows
                    // a generic retry alert on the UI thread.
                    mContext.RunOnUiThread(() =>
                    {

                        mContext._loadingLayout.Visibility = ViewStates.Gone;
                        JsonConvertionHelper.ShowAlertDialog(mContext, "Alert", "Something Went Wrong...\n Try After Sometime");

                    });
                }
            }).Start();
        }

        /// <summary>
        /// Cached child views of a row, kept in the view's Tag; deriving from Java.Lang.Object lets
        /// it be stored there.
        /// </summary>
        private class GoogleBlockDateViewHolder : Java.Lang.Object
        {
            public TextView EventLabel;
            public TextView EventTime;
            public TextView EventTimeOtherInfo;
            public TextView CheckLabel;
        }

        /// <summary>
        /// Cached child views of a header plus the StaffId of the group it last showed.
        /// </summary>
        private class GoogleBlockDateViewSectionHolder : Java.Lang.Object
        {
            public int id;
          public TextView EventLabel;
          public TextView CheckedTextForGoogleBlockTime;
          public TextView EventText;
          public Button DeleteButtonForGoogleBlockTime;
        }

        /// <summary>
        /// Row tap listener that toggles the selection of the entry at the captured position.
        /// </summary>
        private class ViewClick : Java.Lang.Object, View.IOnClickListener
        {
            private GoogleBlockTimeStickyListHeader adapter;
            int value;

            public ViewClick(GoogleBlockTimeStickyListHeader adapter, int value, TextView label, GoogleTimesHeader header)
            {
                this.adapter = adapter;
                this.value = value;
            }

            public void OnClick(View v)
            {
                FutureUnavailability item = adapter.mlist[value];

                // A STAFF user can toggle only staff entries, and taps on admin entries (StaffId
                // 0) change nothing; other roles toggle any entry.
                if (adapter.mContext.Vm.GetRole().Trim() == "STAFF")
                {
                    if (item.StaffId != 0)
                    {
                        if (item.IsSelected)
                        {
                            item.IsSelected = false;
                        }
                        else
                        {
                            item.IsSelected = true;
                        }

                    }


                }
                else
                {

                    if (item.IsSelected)
                    {
                        item.IsSelected = false;
                    }
                    else
                    {
                        item.IsSelected = true;
                    }

                }
                // Redraws rows and headers so the check labels, Select All and Delete reflect the
                // new flag.
                adapter.NotifyDataSetChanged();
            }


        }


        /// <summary>
        /// Delete listener that gathers only the selected entries of the header's own group, so
        /// selections under other headers are not deleted.
        /// </summary>
        private class DeleteButtonClick : Java.Lang.Object, View.IOnClickListener
        {
            private GoogleBlockTimeStickyListHeader adapter;
            private FutureUnavailability item;

            public DeleteButtonClick(GoogleBlockTimeStickyListHeader adapter, FutureUnavailability item)
            {
                this.adapter = adapter;
                this.item = item;
            }

            public void OnClick(View v)
            {
                List<FutureUnavailability> getStaffList = adapter.mlist.FindAll(x => x.StaffId == item.StaffId);

                var filteredList = getStaffList.FindAll(x => x.IsSelected);

                adapter.ShowMessageDialogForDeleteGoogleCalenadrList(filteredList);
            }
        }

        /// <summary>
        /// Header Select All / Unselect listener acting on every row that has the header item's
        /// StaffId.
        /// </summary>
        private class CheckedTextViewClick : Java.Lang.Object, View.IOnClickListener
        {
            private GoogleBlockTimeStickyListHeader adapter;
            private FutureUnavailability blockTimeValue;

            public CheckedTextViewClick(GoogleBlockTimeStickyListHeader adapter, FutureUnavailability blockTimeValue)
            {
                this.adapter = adapter;
                this.blockTimeValue = blockTimeValue;
            }

            public void OnClick(View v)
            {
                var adapter = this.adapter;
                var blockTimeValue = this.blockTimeValue;

                var getList = adapter.mlist.FindAll(x => x.StaffId == blockTimeValue.StaffId);
                var filteredList = getList.FindAll(x => x.IsSelected);
                // Two checks in sequence. If any row of the group is selected, every row of the
                // group is selected. Then, using counts taken before that step, if all rows were
                // already selected they are all cleared. So a partial selection becomes full, a
                // full one becomes empty, and an empty one stays empty.
                if (filteredList.Count > 0)
                {
                    foreach (var c in adapter.mlist)
                    {
                        if (c.StaffId == blockTimeValue.StaffId)
                        {
                            c.IsSelected = true;
                        }
                    }

                }

                if (getList.Count == filteredList.Count)
                {
                    foreach (var c in adapter.mlist)
                    {
                        if (c.StaffId == blockTimeValue.StaffId)
                        {
                            c.IsSelected = false;
                        }
                    }
                }





                adapter.NotifyDataSetChanged();
            }
        }
    }
}
