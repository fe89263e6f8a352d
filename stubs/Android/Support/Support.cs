// Stand-in for the Android support libraries (Xamarin.Android.Support v4, v7 AppCompat, Design, RecyclerView): ViewPager makes its pages through the app's PagerAdapter and shows the current one; the compat helpers answer as the platform does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;
        public PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("InstantiateItem");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    // Keeps the current page and OffscreenPageLimit pages on each side instantiated, and shows the current one.
    public class ViewPager : ViewGroup, IPickable
    {
        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        public interface IOnPageChangeListener : Android.Runtime.IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();
        PagerAdapter adapter;
        int current;
        bool dirty;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null) { adapter.Changed -= Invalidate; foreach (var p in pages) adapter.DestroyItem(this, p.Key, p.Value); pages.Clear(); }
                adapter = value;
                current = 0;
                if (adapter != null) adapter.Changed += Invalidate;
                Invalidate();
            }
        }

        void Invalidate() => dirty = true;

        /// <summary>
        /// No lower bound is applied: 0 keeps only the current page and a negative value
        /// instantiates none, whereas the support ViewPager raises a limit below 1 to 1.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;
        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }

        /// <summary>
        /// smoothScroll is ignored and the page changes at once, with no animation.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            int count = adapter?.Count ?? 0;
            item = Math.Max(0, Math.Min(item, count - 1));
            if (item == current) return;
            current = item;
            Invalidate();
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }


        internal override bool DeviceLayout()
        {
            if (!dirty || adapter == null) return false;
            dirty = false;
            int count = adapter.Count;
            foreach (var p in pages.Where(p => p.Key >= count || Math.Abs(p.Key - current) > OffscreenPageLimit).ToList())
            {
                adapter.DestroyItem(this, p.Key, p.Value);
                pages.Remove(p.Key);
            }
            for (int i = Math.Max(0, current - OffscreenPageLimit); i <= Math.Min(count - 1, current + OffscreenPageLimit); i++)
                if (!pages.ContainsKey(i)) pages[i] = adapter.InstantiateItem(this, i);
            return true;
        }

        internal override IEnumerable<Android.Views.View> ShownChildren =>
            pages.TryGetValue(current, out var page) ? Children.Where(c => adapter.IsViewFromObject(c, page)).ToList() : Enumerable.Empty<Android.Views.View>();

        List<Android.Views.View> IPickable.RowViews => null;

        public void Pick(int n)
        {
            int count = adapter?.Count ?? 0;
            if (n < 0 || n >= count) throw new DeviceException("no page " + n + " (the pager has " + count + ")");
            SetCurrentItem(n, true);
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }
}

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object { }
    public class DialogFragment : Fragment { }
    public class FragmentActivity : Activity { }
    public class FragmentManager : Java.Lang.Object { }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        /// <summary>
        /// Always true, and Cancel does nothing, unlike the support library, which reports the
        /// user's notification setting and removes the shown notification.
        /// </summary>
        public bool AreNotificationsEnabled() => true;
        public void Cancel(int id) { }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity { }
    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }
    }
    public class ActionBar : Java.Lang.Object { }
}

namespace Android.Support.V7.Widget
{
    public class RecyclerView : ViewGroup
    {
        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
