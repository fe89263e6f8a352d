// Stand-in for the StickyListHeaders binding (StickyListHeadersListView): a list whose rows come from the app's adapter, with a header row (the adapter's header view) above each run of rows that share a header id.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace StickyListHeaders
{
    public interface IStickyListHeadersAdapter : IListAdapter
    {
        View GetHeaderView(int position, View convertView, ViewGroup parent);
        long GetHeaderId(int position);
    }

    public class StickyListHeadersListView : FrameLayout, IPickable
    {
        public interface IOnHeaderClickListener : Android.Runtime.IJavaObject
        {
            void OnHeaderClick(StickyListHeadersListView l, View header, int itemPosition, long headerId, bool currentlySticky);
        }

        readonly Rows rows;
        readonly Dictionary<long, View> headers = new Dictionary<long, View>();

        public StickyListHeadersListView(Context context) : base(context) { rows = new Rows(this); }
        public StickyListHeadersListView(Context context, IAttributeSet attrs) : base(context, attrs) { rows = new Rows(this); }
        public StickyListHeadersListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { rows = new Rows(this); }
        protected StickyListHeadersListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { rows = new Rows(this); }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        public event EventHandler<AbsListView.ScrollEventArgs> Scroll;

        public IStickyListHeadersAdapter Adapter { get => (IStickyListHeadersAdapter)rows.Adapter; set { headers.Clear(); rows.Adapter = value; } }
        public AdapterView.IOnItemClickListener OnItemClickListener { get; set; }
        public View EmptyView { get => rows.EmptyView; set { rows.EmptyView = value; rows.Invalidate(); } }
        public int Count => rows.Adapter?.Count ?? 0;
        public void SetOnItemClickListener(AdapterView.IOnItemClickListener listener) => OnItemClickListener = listener;
        /// <summary>
        /// Ignores the listener, so no scroll callbacks arrive; the real list view forwards its
        /// scroll events to it.
        /// </summary>
        public void SetOnScrollListener(AbsListView.IOnScrollListener listener) { }
        /// <summary>
        /// Does nothing here; the real list view scrolls to the given row.
        /// </summary>
        public void SetSelection(int position) { }

        internal override bool DeviceLayout()
        {
            var adapter = Adapter;
            if (!rows.Update((i, old) => adapter.GetView(i, old, this))) return false;
            RemoveAllViews();
            long? last = null;
            for (int i = 0; i < rows.Views.Count; i++)
            {
                long id = adapter.GetHeaderId(i);
                if (id != last)
                {
                    headers.TryGetValue(id, out var old);
                    var header = adapter.GetHeaderView(i, old, this);
                    headers[id] = header;
                    AddView(header);
                    last = id;
                }
                AddView(rows.Views[i]);
            }
            return true;
        }

        List<View> IPickable.RowViews => rows.Views;

        public void Pick(int n)
        {
            if (n < 0 || n >= rows.Views.Count) throw new DeviceException("no row " + n + " (the list has " + rows.Views.Count + ")");
            long id = rows.Adapter.GetItemId(n);
            // Passes null as the parent view, where the real list passes its inner list view.
            OnItemClickListener?.OnItemClick(null, rows.Views[n], n, id);
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, rows.Views[n], n, id));
        }
    }
}
