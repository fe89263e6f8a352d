/*
 * Binds the Java week-day formatter, which produces a label for a weekday given as an integer.
 */
using System;
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Com.Dorberel.Materialcalendarview.Format
{
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/format/WeekDayFormatter", "", "Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatterInvoker")]
	public partial interface IWeekDayFormatter : global::Java.Lang.IObject
	{

		/// <summary>
		/// The int matches the (I) JNI signature. This interface does not set the int's valid range
		/// or which weekday each value stands for.
		/// </summary>
		[global::Android.Runtime.Register ("format", "(I)Ljava/lang/CharSequence;", "GetFormat_IHandler:Com.Dorberel.Materialcalendarview.Format.IWeekDayFormatterInvoker, MaterialCalendarLibrary")]
		global::Java.Lang.ICharSequence FormatFormatted (int p0);
	}
}
