/*
 * A ListView that sizes itself to the full height of all its rows instead of scrolling within a
 * bounded height. Every constructor only forwards to ListView.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace PrideRio.Droid
{
    public class NonScrollListView: ListView
    {
        public NonScrollListView(Context context)
            :base(context)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime when it wraps an existing Java instance.
        /// </summary>
        protected NonScrollListView(IntPtr javaReference, JniHandleOwnership transfer)
            :base(javaReference, transfer)
        {
        }

        public NonScrollListView(Context context, IAttributeSet attrs)
            :base(context, attrs)
        {
        }

        public NonScrollListView(Context context, IAttributeSet attrs, int defStyle)
            :base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // int.MaxValue >> 2 is the largest size a measure spec can hold. With AtMost, ListView
            // measures every child and takes their total height, up to that bound.
            int mExpandSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, mExpandSpec);
        }
    }
}
