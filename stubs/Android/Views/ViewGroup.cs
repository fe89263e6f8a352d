// Stand-in for Android.Views.ViewGroup and its LayoutParams (Mono.Android): a view that holds child views in order.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View, IViewParent
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }

        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Empty here: Android would stop the ancestors from intercepting the following touch
        /// events.
        /// </summary>
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        public int ChildCount => Children.Count;
        public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            // A child that already has a parent is moved here, while Android throws an
            // IllegalStateException and asks for RemoveView on the old parent first.
            if (child.Parent is ViewGroup old) old.Children.Remove(child);
            child.Parent = this;
            if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
        }
        public virtual void AddView(View child, LayoutParams @params) { child.LayoutParameters = @params; AddView(child, -1); }
        public virtual void AddView(View child, int index, LayoutParams @params) { child.LayoutParameters = @params; AddView(child, index); }
        public virtual void AddView(View child, int width, int height) => AddView(child, new LayoutParams(width, height));
        public virtual void RemoveView(View view) { if (Children.Remove(view)) view.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in Children) c.Parent = null; Children.Clear(); }
        /// <summary>
        /// Ignored, as nothing is drawn or clipped here.
        /// </summary>
        public void SetClipToPadding(bool clipToPadding) { }

        // The children shown on screen (a pager or switcher shows one of them).
        internal virtual IEnumerable<View> ShownChildren => Children;

        // Every view of the tree, depth first, the root included.
        internal static IEnumerable<View> Walk(View root)
        {
            var stack = new Stack<View>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var v = stack.Pop();
                yield return v;
                if (v is ViewGroup g) for (int i = g.Children.Count - 1; i >= 0; i--) stack.Push(g.Children[i]);
            }
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public interface IOnGlobalLayoutListener : Android.Runtime.IJavaObject { void OnGlobalLayout(); }
        public class ScrollChangedEventArgs : EventArgs { }
        /// <summary>
        /// Never raised in this stub.
        /// </summary>
        public event EventHandler<ScrollChangedEventArgs> ScrollChanged;
    }
}
