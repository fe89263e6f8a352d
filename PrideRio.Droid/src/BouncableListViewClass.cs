using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace PrideRio.Droid
{
    /// <summary>
    /// A list that can be pulled a little past its top and bottom and springs back (the home
    /// booking feed, orders, reviews).
    /// </summary>
    public class BouncableListViewClass : ListView
    {
        // How far, in dp, the list may be pulled past either end.
        private const int MAX_Y_OVERSCROLL_DISTANCE = 200;

        private int mMaxYOverscrollDistance;

        /// <summary>
        /// The home screen that shows this list, when it is the booking feed.
        /// </summary>
        public HomeActivity HomeActivity { get; set; }

        public BouncableListViewClass(Context context)
            : base(context)
        {
            InitBounceListView(context);
        }

        protected BouncableListViewClass(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public BouncableListViewClass(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            InitBounceListView(context);
        }

        public BouncableListViewClass(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            InitBounceListView(context);
        }

        private void InitBounceListView(Context context)
        {
            // The distance scales with the screen density so the pull looks the same on every
            // screen.
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            float density = metrics.Density;
            mMaxYOverscrollDistance = (int)(density * MAX_Y_OVERSCROLL_DISTANCE);
        }

        protected override bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
        {
            return base.OverScrollBy(deltaX, deltaY, scrollX, scrollY, scrollRangeX, scrollRangeY, maxOverScrollX, mMaxYOverscrollDistance, isTouchEvent);
        }
    }
}
