/*
 * Binds the Java title formatter callback, which maps a CalendarDay to a Java character sequence
 * instead of a plain string.
 */
using System;
using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Com.Dorberel.Materialcalendarview.Format
{
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/format/TitleFormatter", "", "Com.Dorberel.Materialcalendarview.Format.ITitleFormatterInvoker")]
	public partial interface ITitleFormatter : global::Java.Lang.IObject
	{
		/// <summary>
		/// The return type is ICharSequence because the JNI signature ends in
		/// java/lang/CharSequence. Callers that need a .NET string must convert the result, for
		/// example with ToString.
		/// </summary>
		[global::Android.Runtime.Register ("format", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Ljava/lang/CharSequence;", "GetFormat_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:Com.Dorberel.Materialcalendarview.Format.ITitleFormatterInvoker, MaterialCalendarLibrary")]
		global::Java.Lang.ICharSequence FormatFormatted (global::MaterialCalendarLibrary.CalendarDay p0);

	}
}
