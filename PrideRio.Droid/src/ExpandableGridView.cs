using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PrideRio.Droid
{
    /// <summary>
    /// A grid that sits inside a list row (the work-schedule rows) and so takes the full height of
    /// all its cells instead of scrolling itself, like NonScrollListView does for lists.
    /// </summary>
    public class ExpandableGridView : GridView
    {
        public ExpandableGridView(Context context)
            : base(context)
        {
        }

        protected ExpandableGridView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public ExpandableGridView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ExpandableGridView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int expandSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, expandSpec);
        }
    }
}
