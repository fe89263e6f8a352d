// Stand-in for the list widgets and adapters of Mono.Android (Android.Widget AdapterView, AbsListView, ListView, GridView, Spinner, BaseAdapter, ArrayAdapter, ListPopupWindow): lists make their rows by calling the app's adapter in the device's layout pass; the device picks rows by number.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        // Lists showing this adapter's rows; told when its data changes.
        internal event Action Changed;

        public BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool IsEnabled(int position) => true;
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public class ArrayAdapter : BaseAdapter
    {
        internal readonly List<object> Items;
        readonly Context context;
        readonly int resource, textViewId;

        internal ArrayAdapter(Context context, int resource, int textViewResourceId, IEnumerable items)
        {
            this.context = context; this.resource = resource; textViewId = textViewResourceId;
            Items = items?.Cast<object>().ToList() ?? new List<object>();
        }

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, null) { }

        public Context Context => context;
        public override int Count => Items.Count;
        public override Java.Lang.Object GetItem(int position) => Items[position] as Java.Lang.Object;
        public override long GetItemId(int position) => position;
        public void Clear() { Items.Clear(); NotifyDataSetChanged(); }
        public override View GetView(int position, View convertView, ViewGroup parent) => Row(resource, position, convertView, parent);
        
        // A row of the given layout with the item's text in its text view (a platform layout is a single TextView).
        View Row(int layout, int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
            {
                if (Android.Resource.Layout.IsPlatform(layout)) view = new TextView(context) { Id = Android.Resource.Id.Text1 };
                else view = LayoutInflater.From(context).Inflate(layout, parent, false);
            }
            // Android's ArrayAdapter throws when the row, or the view found by textViewResourceId,
            // is not a TextView; here such a row keeps whatever text it had.
            var text = textViewId != 0 ? view.FindViewById<TextView>(textViewId) : view as TextView;
            if (text != null) text.Text = Convert.ToString(Items[position]);
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource, 0, null) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, objects) { }

        public new T GetItem(int position) => (T)Items[position];
        public void Add(T item) { Items.Add(item); NotifyDataSetChanged(); }
        public void Insert(T item, int index) { Items.Insert(index, item); NotifyDataSetChanged(); }
        public void Remove(T item) { Items.Remove(item); NotifyDataSetChanged(); }
    }

    // The rows a list makes from its adapter: rebuilt in the device's layout pass after the adapter is set or its data changes.
    internal sealed class Rows
    {
        readonly ViewGroup owner;
        IAdapter adapter;
        bool dirty;
        public readonly List<View> Views = new List<View>();

        public Rows(ViewGroup owner) { this.owner = owner; }

        public IAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter oldBase) oldBase.Changed -= Invalidate;
                // As on Android, a new adapter gets no rows of the old one to reuse.
                if (value != adapter) Views.Clear();
                adapter = value;
                if (adapter is BaseAdapter newBase) newBase.Changed += Invalidate;
                Invalidate();
            }
        }

        public void Invalidate() { dirty = true; ShowEmpty(); }

        // The list's empty view, if it has one: as on Android, the empty view or the list shows as soon as the adapter is set or its data change.
        public View EmptyView;

        void ShowEmpty()
        {
            if (EmptyView == null) return;
            bool empty = (Adapter?.Count ?? 0) == 0;
            EmptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            owner.Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }

        public bool Update(Func<int, View, View> make)
        {
            if (!dirty) return false;
            dirty = false;
            int count = adapter?.Count ?? 0;
            var old = Views.ToList();
            Views.Clear();
            // Every row is made at once, one GetView call per adapter item, while an Android list
            // only makes the rows that fit on screen; an old row is offered back only to the same
            // position.
            for (int i = 0; i < count; i++) Views.Add(make(i, i < old.Count ? old[i] : null));
            return true;
        }
    }

    public abstract class AdapterView : ViewGroup, IPickable
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }

        public interface IOnItemClickListener : Android.Runtime.IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }

        internal readonly Rows Rows;
        internal readonly List<View> Headers = new List<View>();
        internal readonly List<View> Footers = new List<View>();

        protected AdapterView(Context context) : base(context) { Rows = new Rows(this); }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { Rows = new Rows(this); }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Rows = new Rows(this); }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Rows = new Rows(this); }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public IOnItemClickListener OnItemClickListener { get; set; }
        public void SetOnItemClickListener(IOnItemClickListener listener) => OnItemClickListener = listener;

        public View EmptyView { get => Rows.EmptyView; set { Rows.EmptyView = value; Rows.Invalidate(); } }
        public int Count => (Rows.Adapter?.Count ?? 0) + Headers.Count + Footers.Count;
        /// <summary>
        /// Always 0 here, as nothing scrolls; on Android it is the adapter position of the topmost
        /// row on screen.
        /// </summary>
        public int FirstVisiblePosition => 0;
        internal Java.Lang.Object GetItemAtPosition(int position) => Rows.Adapter?.GetItem(position - Headers.Count);

        public virtual int SelectedItemPosition { get; protected set; } = -1;
        public Java.Lang.Object SelectedItem => SelectedItemPosition < 0 ? null : GetItemAtPosition(SelectedItemPosition);
        public virtual void SetSelection(int position) => SelectedItemPosition = position;

        public bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (OnItemClickListener != null) { OnItemClickListener.OnItemClick(this, view, position, id); handled = true; }
            if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
            return handled;
        }

        protected void RaiseItemSelected(View view, int position, long id)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));
        }

        internal override bool DeviceLayout()
        {
            if (!Rows.Update((i, old) => Rows.Adapter.GetView(i, old, this))) return false;
            RemoveAllViews();
            foreach (var v in Headers.Concat(Rows.Views).Concat(Footers)) AddView(v, -1);
            return true;
        }

        List<View> IPickable.RowViews => Rows.Views;

        // Row n of the adapter (headers not counted) is clicked.
        public virtual void Pick(int n)
        {
            if (n < 0 || n >= Rows.Views.Count) throw new DeviceException("no row " + n + " (the list has " + Rows.Views.Count + ")");
            PerformItemClick(Rows.Views[n], n + Headers.Count, Rows.Adapter.GetItemId(n));
        }
    }

    public abstract class AbsListView : AdapterView
    {
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) { View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount; }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }

        public interface IOnScrollListener : Android.Runtime.IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState);
        }

        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Never raised in this stub, and SetOnScrollListener ignores its listener; an Android list
        /// reports scrolling through both.
        /// </summary>
        public event EventHandler<ScrollEventArgs> Scroll;

        public void SetOnScrollListener(IOnScrollListener l) { }
        /// <summary>
        /// Only stored: unlike Android, no checked rows are kept whatever the mode.
        /// </summary>
        public ChoiceMode ChoiceMode { get; set; }
        public bool SmoothScrollbarEnabled { get; set; }
        /// <summary>
        /// Both overloads ignore the selector that Android would draw behind the pressed or
        /// selected row.
        /// </summary>
        public void SetSelector(int resID) { }
        public void SetSelector(Drawable sel) { }
    }

    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }
    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IListAdapter Adapter { get => (IListAdapter)Rows.Adapter; set => Rows.Adapter = value; }
        public int HeaderViewsCount => Headers.Count;
        public Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
        public void AddHeaderView(View v) { Headers.Add(v); Rows.Invalidate(); }
        /// <summary>
        /// On Android these set the header's item data and whether it can be clicked; here both are
        /// ignored.
        /// </summary>
        public void AddHeaderView(View v, Java.Lang.Object data, bool isSelectable) => AddHeaderView(v);
        public void AddFooterView(View v) { Footers.Add(v); Rows.Invalidate(); }
        public void AddFooterView(View v, Java.Lang.Object data, bool isSelectable) => AddFooterView(v);
        public bool RemoveHeaderView(View v) { bool r = Headers.Remove(v); Rows.Invalidate(); return r; }
        /// <summary>
        /// Both divider switches are ignored; Divider and DividerHeight are also only stored and
        /// never drawn.
        /// </summary>
        public void SetHeaderDividersEnabled(bool headerDividersEnabled) { }
        public void SetFooterDividersEnabled(bool footerDividersEnabled) { }
        /// <summary>
        /// The offset from the top is ignored, since nothing scrolls here; Android places the row
        /// that many pixels below the list's top.
        /// </summary>
        public void SetSelectionFromTop(int position, int y) => SetSelection(position);
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IListAdapter Adapter { get => (IListAdapter)Rows.Adapter; set => Rows.Adapter = value; }
        /// <summary>
        /// Stored only; rows are not arranged into columns here.
        /// </summary>
        public int NumColumns { get; set; } = 1;
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Stored only; Android shows it as the title of the spinner's dialog.
        /// </summary>
        public string Prompt { get; set; }
    }

    // A spinner shows its selected row; choosing another one (or setting an adapter, as Android forgets the old selection then) raises ItemSelected in the next layout pass.
    public abstract class AbsSpinner : AdapterView
    {
        int reported = -1;

        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ISpinnerAdapter Adapter { get => (ISpinnerAdapter)Rows.Adapter; set { Rows.Adapter = value; reported = -1; SelectedItemPosition = value != null && value.Count > 0 ? 0 : -1; } }
        public override void SetSelection(int position) { SelectedItemPosition = position; Rows.Invalidate(); }
        public void SetSelection(int position, bool animate) => SetSelection(position);

        internal override bool DeviceLayout()
        {
            int count = Rows.Adapter?.Count ?? 0;
            if (SelectedItemPosition >= count) SelectedItemPosition = count - 1;
            if (SelectedItemPosition < 0 && count > 0) SelectedItemPosition = 0;
            bool changed = Rows.Update((i, old) => old);
            if (changed)
            {
                var shown = SelectedItemPosition >= 0 ? Rows.Adapter.GetView(SelectedItemPosition, GetChildAt(0), this) : null;
                RemoveAllViews();
                if (shown != null) AddView(shown, -1);
            }
            if (reported != SelectedItemPosition)
            {
                reported = SelectedItemPosition;
                if (reported >= 0) RaiseItemSelected(GetChildAt(0), reported, Rows.Adapter.GetItemId(reported));
                return true;
            }
            return changed;
        }

        public override void Pick(int n)
        {
            int count = Rows.Adapter?.Count ?? 0;
            if (n < 0 || n >= count) throw new DeviceException("no row " + n + " (the spinner has " + count + ")");
            SetSelection(n);
        }
    }

    // A drop-down list shown over the screen; the device shows it as a dialog whose list has the anchor's id, so `pick ANCHOR N` picks from it.
    public class ListPopupWindow : Java.Lang.Object
    {
        readonly Context context;
        readonly ListView list;
        Dialog dialog;

        public ListPopupWindow(Context context) { this.context = context; list = new ListView(context); list.ItemClick += (s, e) => ItemClick?.Invoke(this, e); }
        public ListPopupWindow(Context context, IAttributeSet attrs) : this(context) { }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        public View AnchorView { get; set; }
        /// <summary>
        /// Width, Height, Modal and VerticalOffset are only stored: the list is shown as a dialog,
        /// not sized or placed under the anchor as Android's popup is.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Modal { get; set; }
        public int VerticalOffset { get; set; }
        public bool IsShowing => dialog?.IsShowing ?? false;
        public ListView ListView => list;
        public void SetAdapter(IListAdapter adapter) => list.Adapter = adapter;
        public void SetOnItemClickListener(AdapterView.IOnItemClickListener listener) => list.OnItemClickListener = listener;
        /// <summary>
        /// Ignored, unlike Android, which draws the popup over it.
        /// </summary>
        public void SetBackgroundDrawable(Drawable d) { }

        public void Show()
        {
            if (dialog == null) { dialog = new Dialog(context); dialog.SetContentView(list); }
            list.Id = AnchorView?.Id ?? -1;
            dialog.Show();
        }

        public void Dismiss() => dialog?.Dismiss();
    }

    /// <summary>
    /// Has no members, so none of Android's PopupWindow calls exist here.
    /// </summary>
    public class PopupWindow : Java.Lang.Object { }
}
