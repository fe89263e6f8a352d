/*
 * Binds the Java decorator contract that lets .NET code restyle chosen calendar days.
 * ShouldDecorate tests one CalendarDay, and Decorate applies changes through a DayViewFacade. The
 * interface keeps no state and enforces no order between the two calls.
 */
using System;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace MaterialCalendarLibrary
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dorberel.materialcalendarview']/interface[@name='DayViewDecorator']"
	[global::Android.Runtime.Register("com/dorberel/materialcalendarview/DayViewDecorator", "", "MaterialCalendarLibrary.IDayViewDecoratorInvoker")]
	public partial interface IDayViewDecorator : global::Java.Lang.IObject
	{
		/// <summary>
		/// The signature ends in V, so nothing is returned. Any effect must be made on the
		/// DayViewFacade that is passed in.
		/// </summary>
		[global::Android.Runtime.Register ("decorate", "(Lcom/dorberel/materialcalendarview/DayViewFacade;)V", "GetDecorate_Lcom_dorberel_materialcalendarview_DayViewFacade_Handler:MaterialCalendarLibrary.IDayViewDecoratorInvoker, MaterialCalendarLibrary")]
		void Decorate (global::MaterialCalendarLibrary.DayViewFacade p0);
		/// <summary>
		/// Z in the JNI signature is a Java boolean, which is mapped to a .NET bool.
		/// </summary>
		[global::Android.Runtime.Register ("shouldDecorate", "(Lcom/dorberel/materialcalendarview/CalendarDay;)Z", "GetShouldDecorate_Lcom_dorberel_materialcalendarview_CalendarDay_Handler:MaterialCalendarLibrary.IDayViewDecoratorInvoker, MaterialCalendarLibrary")]
		bool ShouldDecorate (global::MaterialCalendarLibrary.CalendarDay p0);
	}
}
