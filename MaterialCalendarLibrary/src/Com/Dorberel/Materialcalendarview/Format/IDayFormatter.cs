/*
 * Binds a Java callback that turns a CalendarDay into a display string, so C# code can implement
 * it or call it through the Java interface named in the Register attribute.
 */
using System;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace Com.Dorberel.Materialcalendarview.Format
{
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/format/DayFormatter", "", "Com.Dorberel.Materialcalendarview.Format.IDayFormatterInvoker")]
	public partial interface IDayFormatter : global::Java.Lang.IObject
	{

		/// <summary>
		/// The JNI signature takes a CalendarDay and returns java.lang.String, which is surfaced as
		/// a .NET string; the connector names the handler that routes Java calls to the .NET
		/// implementation.
		/// </summary>
		[global::Android.Runtime.Register ("format", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Ljava/lang/String;", "GetFormat_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:Com.Dorberel.Materialcalendarview.Format.IDayFormatterInvoker, MaterialCalendarLibrary")]
		string Format (global::MaterialCalendarLibrary.CalendarDay p0);

	}
}
