/*
 * Closes one customer-detail activity and ends the process when an uncaught Java throwable reaches
 * this handler, ignoring the thread and the throwable itself.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using PrideRio.Core;

namespace PrideRio.Droid
{
    internal class CustomerExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
    {
        private CustomerDetailActivity activity;

        public CustomerExceptionHandler(CustomerDetailActivity activity)
        {
            this.activity = activity;
        }

        public void UncaughtException(Java.Lang.Thread thread, Java.Lang.Throwable ex)
        {
            // Finish is requested first because Exit below ends the process, so nothing after it
            // runs.
            activity.Finish();
            System.Environment.Exit(0);
        }
    }
}
