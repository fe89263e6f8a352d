using System;

namespace PrideRio.Droid
{
    /// <summary>
    /// Installed by the home screen as the uncaught-exception handler; like the splash screen's
    /// handler it ends the process on any uncaught Java exception.
    /// </summary>
    public class HomeExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
    {
        public void UncaughtException(Java.Lang.Thread thread, Java.Lang.Throwable ex)
        {
            System.Environment.Exit(0);
        }
    }
}
